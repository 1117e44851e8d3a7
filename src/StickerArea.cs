/*
 * Keeps the stickers placed on one diary page and stores them in SecurityPlayerPrefs as text under
 * the key "ssd" plus the character type name plus a page index. Records are joined by '@', and
 * each record holds stickerIdx/idx/characterType/x/y joined by '/'. LoadStickerData clears the
 * page and instantiates one prefab per record, while SaveStickerData writes out stickerList.
 * AddSticker(type, id) creates a new sticker and hands it to useSticker in EDIT state without
 * putting it in stickerList. The LoadStickerSaveData overload and DeleteSticker change list
 * membership.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class StickerArea : MonoBehaviour
{
    [SerializeField] private UseSticker useSticker;
    public List<LoadStickerSaveData> stickerList = new List<LoadStickerSaveData>();
    [SerializeField] private GameObject stickerPrefab;
    /// <summary>
    /// Both separators must match the characters SaveStickerData writes.
    /// </summary>
    private char[] classSplitChar = { '@' };
    private char[] variableSplitChar = { '/' };
    /// <summary>
    /// Upper limit of stickers per page, checked in AddSticker; it can be changed in the inspector.
    /// </summary>
    [SerializeField] private int useStickerCount = 15;

    /// <summary>
    /// Inside this class currentState is only ever set to EDIT, by AddSticker.
    /// </summary>
    public State currentState = State.NONE;

    /// <summary>
    /// Example key: Heroine with _idx 2 gives "ssdHeroine2". A missing key returns string.Empty.
    /// </summary>
    private string GetStickerSaveData(CharacterType _type, int _idx)
    {
        return SecurityPlayerPrefs.GetString(string.Format("ssd{0}{1}", _type.ToString(), _idx), string.Empty);
    }

    private void SetStickerSaveData(CharacterType _type, int _idx, string _value)
    {
        SecurityPlayerPrefs.SetString(string.Format("ssd{0}{1}", _type.ToString(), _idx), _value);
    }

    public void LoadStickerData(CharacterType _type, int _idx)
    {
        string loadStr = GetStickerSaveData(_type, _idx);
        // Both paths clear the current stickers first, so loading replaces the page rather than
        // merging; an empty value means a page with no stickers.
        if (loadStr == string.Empty)
        {
            AllClear();
            return;
        }

        AllClear();

        // Example: "1/5/0/12.5/-3@2/7/0/0/0" makes two stickers. A record with fewer than five
        // fields throws IndexOutOfRangeException, and a non-numeric field makes Parse throw.
        string[] loadClassStr = loadStr.Split(classSplitChar);
        for (int i = 0; i < loadClassStr.Length; i++)
        {
            string[] loadVariableStr = loadClassStr[i].Split(variableSplitChar);
            StickerSaveData saveData = new StickerSaveData();
            saveData.stickerIdx = int.Parse(loadVariableStr[0]);
            saveData.idx = int.Parse(loadVariableStr[1]);
            saveData.characterType = int.Parse(loadVariableStr[2]);
            // Numbers are read and written (SaveStickerData) in the invariant culture, so a change
            // of the device's locale keeps them.
            saveData.x = float.Parse(loadVariableStr[3], CultureInfo.InvariantCulture);
            saveData.y = float.Parse(loadVariableStr[4], CultureInfo.InvariantCulture);

            GameObject sticker = Instantiate(stickerPrefab, transform);
            stickerList.Add(sticker.GetComponent<LoadStickerSaveData>());
            // The sticker just added is the last list item, and it gets the parsed data.
            stickerList[stickerList.Count - 1].LoadData(saveData);
        }
    }

    public void SaveStickerData(CharacterType _type, int _idx)
    {
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < stickerList.Count; i++)
        {
            StringBuilder splitSb = new StringBuilder();
            // '@' goes before every record except the first, so there is no leading separator. An
            // empty list saves an empty string, which LoadStickerData reads as no stickers.
            if (i != 0)
            {
                splitSb.Append('@');
            }

            splitSb.Append(stickerList[i].saveData.stickerIdx);
            splitSb.Append('/');
            splitSb.Append(stickerList[i].saveData.idx);
            splitSb.Append('/');
            splitSb.Append(stickerList[i].saveData.characterType);
            splitSb.Append('/');
            splitSb.Append(stickerList[i].saveData.x.ToString(CultureInfo.InvariantCulture));
            splitSb.Append('/');
            splitSb.Append(stickerList[i].saveData.y.ToString(CultureInfo.InvariantCulture));

            sb.Append(splitSb);
        }

        SetStickerSaveData(_type, _idx, sb.ToString());
    }

    public bool AddSticker(CharacterType _type, int _stickerIdx)
    {
        // Only one sticker can be edited at a time, and the page holds at most useStickerCount; in
        // either blocked case a notice is shown and nothing is created.
        if (currentState == State.EDIT || stickerList.Count >= useStickerCount)
        {
            Singleton<NoticePopup>.Instance.PopupNotice(Localization.GetString("Label_160"), null);
            return false;
        }

        currentState = State.EDIT;
        StickerSaveData saveData = new StickerSaveData();
        // Numbering follows the current count: on an empty page the new sticker gets 1, with three
        // placed it gets 4.
        saveData.stickerIdx = stickerList.Count + 1;
        saveData.idx = _stickerIdx;
        saveData.characterType = (int)_type;
        saveData.x = 0f;
        saveData.y = 0f;

        // The new sticker is not added to stickerList here; useSticker.Use takes it for placement.
        LoadStickerSaveData sticker = Instantiate(stickerPrefab, transform).GetComponent<LoadStickerSaveData>();
        sticker.LoadData(saveData);

        useSticker.Use(sticker);
        return true;
    }

    public void RefreshSticker()
    {
        for (int i = 0; i < stickerList.Count; i++)
        {
            // Reapplies each sticker's own saveData, for example after its values change.
            stickerList[i].LoadData(stickerList[i].saveData);
        }
    }

    public void AllClear()
    {
        for (int i = 0; i < stickerList.Count; i++)
        {
            stickerList[i].Clear();
            // Destroy only removes the object at frame end, so clearing the list after the loop is
            // what drops the references at once.
            Destroy(stickerList[i].gameObject);
        }
        stickerList.Clear();
        // Ends any edit in progress, so a page load never leaves a sticker from the old page in
        // edit.
        useSticker.EndEditMode();
    }

    public bool ContainSticker(LoadStickerSaveData _sticker)
    {
        return stickerList.Contains(_sticker);
    }

    public void DeleteSticker(LoadStickerSaveData _sticker)
    {
        // Only removes the sticker from the list; its GameObject is left in place.
        stickerList.Remove(_sticker);
    }

    public void AddSticker(LoadStickerSaveData _sticker)
    {
        stickerList.Add(_sticker);
    }

    public enum State
    {
        NONE,
        EDIT
    }
}
