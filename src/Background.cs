/*
 * Shows backgrounds loaded from the bundle manager by the name "bg_" plus a command. A normal
 * change fades a new sprite in on the back image. When that fade completes, OnComplete moves the
 * sprite to the front image and clears the back layer. A phone panel slides in or out along local
 * x, and currentState records the mode last set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Background : MonoBehaviour
{
    public Image backgroundImg;
    public Image backgroundBackImg;
    public Image phoneBackgroundImg;
    public GameObject phoneBackground;
    public float transitionTime = 0.15f;
    public State currentState;

    public enum State
    {
        NOMAL, PHONE
    }

    public void ChangeNomalBackground(string _command)
    {
        iTween.Stop(this.gameObject);
        backgroundBackImg.color = new Color(1, 1, 1, 0);
        backgroundBackImg.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("bg_{0}", _command), typeof(Sprite)) as Sprite;
        iTween.ColorTo(backgroundBackImg.gameObject, iTween.Hash("alpha", 1f, "time", transitionTime, "oncomplete", "OnComplete", "oncompletetarget", this.gameObject));
        currentState = State.NOMAL;
    }

    public void ChangeNowNomalBackground(string _command)
    {
        iTween.Stop(this.gameObject);
        // Shows the new sprite at full alpha at once. No tween starts, so OnComplete doesn't run
        // and the front image keeps its old sprite.
        backgroundBackImg.color = new Color(1, 1, 1, 1);
        backgroundBackImg.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("bg_{0}", _command), typeof(Sprite)) as Sprite;
        currentState = State.NOMAL;
    }

    public void ModeChange(State _state, string _command = null)
    {
        // Only a real mode switch acts. Asking for the current mode does nothing, so the phone
        // sprite isn't reloaded.
        if (_state == State.NOMAL && currentState == State.PHONE)
        {
            iTween.MoveTo(phoneBackground, iTween.Hash("x", 720f, "islocal", true, "time", 1.15f, "easetype", iTween.EaseType.easeInOutCubic));
            currentState = State.NOMAL;
        }
        else if (_state == State.PHONE && currentState == State.NOMAL)
        {
            phoneBackgroundImg.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("bg_{0}", _command), typeof(Sprite)) as Sprite;
            iTween.MoveTo(phoneBackground, iTween.Hash("x", 340f, "islocal", true, "time", 1.1f, "easetype", iTween.EaseType.easeInOutCubic));
            currentState = State.PHONE;
        }
    }

    public void ModeChangeNormalNow()
    {
        currentState = State.NOMAL;
        // Snaps the panel to the same x 720 that the slide-out targets, then moves any back sprite
        // to the front at once.
        phoneBackground.GetComponent<RectTransform>().anchoredPosition = new Vector2(720, 0);
        OnComplete();
    }

    /// <summary>
    /// Moves the faded-in back sprite to the front image, shown opaque, then clears the back layer
    /// and hides it at alpha 0.
    /// </summary>
    void OnComplete()
    {
        backgroundImg.sprite = backgroundBackImg.sprite;
        backgroundBackImg.sprite = null;
        backgroundImg.color = Color.white;
        backgroundBackImg.color = new Color(1, 1, 1, 0);
    }
}
