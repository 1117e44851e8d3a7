/*
 * Shows a character's message with the player's names filled in. GoHisPage jumps from it to that
 * character's page in the main view, using the CommonBtns and MovePanel objects found by name on
 * start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DatePopup : Layer 
{
    private MyPageTab myPageTab;
    private MovePanel movePanel;

    [SerializeField]
    private Text popupMent;

    [SerializeField]
    private LocalizationText tableText;

    [SerializeField]
    private CharacterType type;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);
        myPageTab = GameObject.Find("CommonBtns").GetComponent<MyPageTab>();
        movePanel = GameObject.Find("MovePanel").GetComponent<MovePanel>();

        // The label key is 36 plus the character's enum value; value 2 gives Label_38.
        popupMent.text = Localization.GetString(string.Format("Label_{0}", 36 + (int)type));
        // "Full " is replaced before "Name", so "Full Name" becomes UserName_1 followed by
        // UserName_2. ReplaceJosa runs last so the particles fit the inserted names.
        popupMent.text = popupMent.text.Replace("Full ", UserData.UserName_1);
        popupMent.text = popupMent.text.Replace("Name", UserData.UserName_2);
        popupMent.text = Myevan.Korean.ReplaceJosa(popupMent.text);
    }
    
    public void GoHisPage()
    {
        LayerManager.Instance.ClearOderAction();
        BackBtn();
        SoundManager.Instance.PlayUISfx("BUTTON_35", 0.35f);
        movePanel.RightToLeftMain();
        // The character comes from layerType, not from the serialized type field.
        UserData.LastSelectHisPageCharacter = (CharacterType)layerType;
        myPageTab.rightPanelController.hisPage.lockCharacterTap = true;
        myPageTab.HisPageBtnFunc();
    }
}
