/*
 * Announces a date unlocked for the character in intData_1, with that character's picture and
 * line. Its button replays the Date episode in StoryScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetDatePopup : Layer 
{
    public Image character;
    public Text talkBoxtext;

    public Text infoText;

    public Button closeBtn;
    public Button viewDateBtn;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);


        string s = string.Format(Localization.GetString("Label_121"),
            Strings.GetCharacterName((CharacterType)ds.intData_1));

        // Quotes are removed before ReplaceJosa so they do not affect the particle choice. Every
        // occurrence of the name is then wrapped in single quotes again.
        s = Myevan.Korean.ReplaceJosa(s.Replace("'",string.Empty));

        s = s.Replace(Strings.GetCharacterName((CharacterType)ds.intData_1),
            string.Format("'{0}'", Strings.GetCharacterName((CharacterType)ds.intData_1)));

        infoText.text = s;
        character.sprite = Resources.Load<Sprite>(string.Format("UI/popup_c_b{0}", ds.intData_1));
        
        // The talk line key is 207 plus the character value; 3 gives Label_210.
        talkBoxtext.text = Localization.GetString(string.Format("Label_{0}", 207 + ds.intData_1));

        // Old listeners are removed so the lambda, which captures this ds, is the only one.
        viewDateBtn.onClick.RemoveAllListeners();
        viewDateBtn.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayUISfx("BUTTON_14", 0.35f);
                UserData.ReplayCharacterType = (CharacterType)ds.intData_1;
                UserData.ReplayIdx = EPISODE.Date;
                UserData.IsReplay = true;

                BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "StoryScene", null);
            });
        
    }
}
