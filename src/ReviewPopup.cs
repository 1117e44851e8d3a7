/*
 * OpenReview marks the review as used, plays a sound, opens the store page and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviewPopup : Layer
{
    public void OpenReview()
    {
        SoundManager.Instance.PlayUISfx("BUTTON_14", 0.35f);
        UserData.UseReview = true;
        Application.OpenURL(DevInfo.AndroidUrl);
        Singleton<LayerManager>.Instance.BackPressed();
    }
}
