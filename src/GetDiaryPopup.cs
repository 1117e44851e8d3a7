/*
 * Announces a diary unlocked for the character in intData_1, with that character's picture and
 * line. Its button replays that character's SpinOff episode in StoryScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetDiaryPopup : Layer 
{
    public Image character;
    public Text talkBoxtext;
    public Text infoText;

    public Button closeBtn;
    public Button viewDateBtn;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);

        string s = string.Format(Localization.GetString("Label_117"), 
            Strings.GetCharacterName((CharacterType)ds.intData_1));

        // Quotes are stripped so ReplaceJosa sees the bare name; the name is then quoted again
        // wherever it appears.
        s = s.Replace("'", string.Empty);
        s = Myevan.Korean.ReplaceJosa(s);

        s = s.Replace(Strings.GetCharacterName((CharacterType)ds.intData_1), 
            string.Format("'{0}'", Strings.GetCharacterName((CharacterType)ds.intData_1)));

        infoText.text = s;
        character.sprite = Resources.Load<Sprite>(string.Format("UI/popup_c_b{0}", ds.intData_1));

        // The number is appended as text after the digits 21, so intData_1 2 gives "21" + "3",
        // i.e. Label_213.
        talkBoxtext.text = Localization.GetString(string.Format("Label_21{0}", 1 + ds.intData_1));

        viewDateBtn.onClick.RemoveAllListeners();
        viewDateBtn.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayUISfx("BUTTON_14", 0.35f);
                UserData.ReplayCharacterType = (CharacterType)ds.intData_1;
                UserData.ReplayIdx = EPISODE.SpinOff;
                UserData.IsReplay = true;
                
                BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "StoryScene", null);
            });
    }
}
