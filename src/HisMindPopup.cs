/*
 * Refreshes every character row on open; the date button closes the popup, then calls
 * HisPageBtnFunc with lockCharacterTap set.
 */
using UnityEngine;
using UnityEngine.UI;

public class HisMindPopup : Layer
{
	public HisMindBoyBox[] hisMindBoyBox;

	private MyPageTab myPageTab;

	public override void StartLayer(DataStruct ds)
	{
		base.StartLayer(ds);
		// DateBtn uses this lookup, so StartLayer must have run before that button is pressed.
		myPageTab = GameObject.Find("CommonBtns").GetComponent<MyPageTab>();
		for(int i=0;i<hisMindBoyBox.Length;i++){
			hisMindBoyBox[i].SetUI();
		}
	}

	public void DateBtn(){
		SoundManager.Instance.PlayUISfx("BUTTON_12");
		BackBtn();
		UserData.FirstStartMyPage = false;
		myPageTab.rightPanelController.hisPage.lockCharacterTap = true;
		myPageTab.HisPageBtnFunc();
	}
}
