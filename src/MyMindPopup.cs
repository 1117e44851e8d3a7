/*
 * Popup listing character rows; every exit replaces the scene with DiaryScene starting from
 * MyPage, and the two page buttons differ only in FirstStartMyPage.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MyMindPopup : Layer
{
	public MyMindBoyBox[] myMindBoyBox;

	public override void StartLayer(DataStruct ds)
	{
		base.StartLayer(ds);
		for(int i=0;i<myMindBoyBox.Length;i++){
			myMindBoyBox[i].SetUI();
		}
	}

	public void GoMyPage(){
		SoundManager.Instance.PlayUISfx("BUTTON_12");
		UserData.FirstStartMyPage = true;
		UserData.DiaryStartPoint = StartPoint.MyPage;
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene");
	}

	public void GoHisPage(){
		SoundManager.Instance.PlayUISfx("BUTTON_12");
		UserData.FirstStartMyPage = false;
		UserData.DiaryStartPoint = StartPoint.MyPage;
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene");
	}

	public override void EndLayer()
	{
		// EndLayer skips the base close and leaves by scene swap; raycasts are blocked first so no
		// further taps land during the switch.
		canvasGroup.blocksRaycasts = false;
		BackBtnFunc();
	}

	public void BackBtnFunc(){
		UserData.DiaryStartPoint = StartPoint.MyPage;
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene");
	}
}
