/*
 * Reads the sticker table from the "StickerInfo" XML once in Awake and answers lookups by
 * character. StickerInfo mirrors one XML record. GetStickerList filters the records by character
 * type, keeping file order. GetStickerSprite loads a sticker's image from Resources/Sticker by its
 * FileName.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class StickerInfo
{
	public int id;
	public int CharacterType;
	/// <summary>
	/// Episode tied to the sticker; StickerStore unlocks the sticker when that episode is cleared
	/// and picks its locked notice from this value.
	/// </summary>
	public int GetEpisode;
	public string StickerName_1;
	public string StickerName_2;

	public string FileName;
}

public class StickerManager : Singleton<StickerManager>
{
    private List<StickerInfo> stickerList;

    void Awake()
    {
        stickerList = XmlParser.Read<StickerInfo>("StickerInfo", false, false);

        StringBuilder sb = new StringBuilder();
        sb.Append("StickerInfo.Xml -> Load Complete\n====== StickerList ======");
        for(int i = 0; i < stickerList.Count; i++)
        {
            sb.Append(string.Format("\nid: {0}, ChaType: {1}, GetEpisode: {2}, Name: {3}, FileName:{4}",
                stickerList[i].id,
                stickerList[i].CharacterType,
                stickerList[i].GetEpisode,
                stickerList[i].StickerName_1,
                stickerList[i].FileName));
        }
    }

    public List<StickerInfo> GetStickerList(CharacterType _type)
    {
        List<StickerInfo> resultList = new List<StickerInfo>();
        for (int i = 0; i < stickerList.Count; i++)
        {
            // CharacterType is stored as an int, so the enum is cast to compare; an empty list
            // comes back when nothing matches.
            if(stickerList[i].CharacterType == (int)_type)
            {
                resultList.Add(stickerList[i]);
            }
        }
        return resultList;
    }

    /// <summary>
    /// Scans every record, and if several match the last one wins; returns null when no record has
    /// that type and id.
    /// </summary>
    public Sprite GetStickerSprite(CharacterType _type, int _id)
    {
        Sprite _resultSprite = null;
        for(int i = 0; i < stickerList.Count; i++)
        {
            if(stickerList[i].CharacterType == (int)_type && stickerList[i].id == _id)
            {
                _resultSprite = Resources.Load<Sprite>(string.Format("Sticker/{0}", stickerList[i].FileName));
            }
        }
        return _resultSprite;
    }
}
