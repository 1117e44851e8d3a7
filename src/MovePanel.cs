/*
 * Slides this panel horizontally with iTween to local x 360 or -360, first playing a button sound
 * and switching background music, except in RightToLeftMain, which is silent and uses mainTime.
 * Input through canvasGroup is blocked until the tween finishes and CompleteFunc restores it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovePanel : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public iTween.EaseType type;
    public float time;
    public float mainTime;

	private IEnumerator Start()
	{
        yield return null;
	}

    public void LeftToRight()
    {
        SoundManager.Instance.PlayUISfx("BUTTON_6", 0.15f);
        SoundManager.Instance.PlayBGM("4", 1f);
        canvasGroup.blocksRaycasts = false;
        // iTween finds CompleteFunc by name on this gameObject when the tween ends, so renaming it
        // would leave raycasts blocked.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 360f, "time", this.time, "easetype", this.type, "islocal", true, "oncomplete", "CompleteFunc", "oncompletetarget", this.gameObject));
    }

    public void RightToLeft()
    {
        SoundManager.Instance.PlayUISfx("BUTTON_6", 0.15f);
        // The track chosen depends on UserData.FirstStartMyPage.
        if (UserData.FirstStartMyPage) SoundManager.Instance.PlayBGM("2", 1f);
        else SoundManager.Instance.PlayBGM("3", 1f);
        canvasGroup.blocksRaycasts = false;
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -360f, "time", this.time, "easetype", this.type, "islocal", true, "oncomplete", "CompleteFunc", "oncompletetarget", this.gameObject));
    }

    public void RightToLeftMain()
    {
        canvasGroup.blocksRaycasts = false;
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -360f, "time", this.mainTime, "easetype", this.type, "islocal", true, "oncomplete", "CompleteFunc", "oncompletetarget", this.gameObject));
    }

    public void CompleteFunc()
    {
        canvasGroup.blocksRaycasts = true;
    }
}
