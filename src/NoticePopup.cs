/*
 * A singleton notice popup that fades a message in and out, with iTween driving the CanvasGroup's
 * alpha. PopupNotice and PopupOfferwallNotice show it, and the button starts EndPopup's fade-out.
 * When that fade ends, OffObject resets the state and runs the caller's callback.
 * SceneChangeEndPopup hides the popup at once without a callback. isUse reports whether a notice
 * is showing, and coin adds up offerwall rewards until the popup closes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class NoticePopup : Singleton<NoticePopup>
{
    public Button btn;
    public Text message;
    public CanvasGroup canvasGroup;

    private RectTransform rectTrans;
    private UnityAction btnEvent;
    private bool isClosing;
    private float animationTime = 0.3f;

    /// <summary>
    /// 사용중인지 체크
    /// </summary>
    public bool isUse;

    /// <summary>
    /// Running total of offerwall coins shown by PopupOfferwallNotice; it is cleared whenever the
    /// popup closes.
    /// </summary>
    private int coin;

    /// <summary>
    /// The popup starts hidden and lets clicks pass through; the button is bound to EndPopup once,
    /// here.
    /// </summary>
    private void Awake()
    {
        canvasGroup.alpha = 0.0f;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;

        rectTrans = GetComponent<RectTransform>();

        isClosing = false;

        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(EndPopup);

        coin = 0;
    }

    public void PopupNotice(string _text, UnityAction _btnEvent = null)
    {
        isUse = true;

        SoundManager.Instance.PlayUISfx("BUTTON_7", 0.35f);

        isClosing = false;

        // Moving to the last sibling draws the popup above its siblings. Raycasts are blocked at
        // once, so clicks can't reach the UI underneath during the fade-in.
        rectTrans.SetAsLastSibling();
        canvasGroup.blocksRaycasts = true;

        // The button becomes interactable only when the fade-in completes, through OnInterectable.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0.0f, "to", 1.0f, "time", animationTime, "easetype", iTween.EaseType.easeInSine,
            "onupdatetarget", gameObject, "onupdate", "OnUpdateCallBack", "oncompletetarget", gameObject, "oncomplete", "OnInterectable"));

        message.text = _text;

        btnEvent = _btnEvent;
    }

    public void PopupOfferwallNotice(int _coin, UnityAction _btnEvent = null)
    {
        // Rewards add up while the notice stays open: 50 and then 30 before it closes shows 80.
        coin += _coin;

        SoundManager.Instance.PlayUISfx("BUTTON_7", 0.35f);

        isClosing = false;

        rectTrans.SetAsLastSibling();
        canvasGroup.blocksRaycasts = true;

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0.0f, "to", 1.0f, "time", animationTime, "easetype", iTween.EaseType.easeInSine,
            "onupdatetarget", gameObject, "onupdate", "OnUpdateCallBack", "oncompletetarget", gameObject, "oncomplete", "OnInterectable"));

        message.text = string.Format(Localization.GetString("Label_188"), coin);

        btnEvent = _btnEvent;
    }

    public void SceneChangeEndPopup()
    {
        // A fade-in still running would raise the hidden notice again.
        iTween.Stop(gameObject);
        isUse = false;
        coin = 0;

        canvasGroup.alpha = 0.0f;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;

        isClosing = false;

        btnEvent = null;
    }

    private void EndPopup()
    {
        // Taps during the fade-out are ignored, so only one fade-out runs.
        if (isClosing == true)
            return;

        isClosing = true;

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 1.0f, "to", 0.0f, "time", animationTime, "easetype", iTween.EaseType.easeInSine,
            "onupdatetarget", gameObject, "onupdate", "OnUpdateCallBack", "oncompletetarget", gameObject, "oncomplete", "OffObject"));
    }

    private void OnUpdateCallBack(float _dt)
    {
        canvasGroup.alpha = _dt;
    }

    private void OnInterectable()
    {
        canvasGroup.interactable = true;
    }

    private void OffObject()
    {
        isUse = false;
        coin = 0;

        canvasGroup.alpha = 0.0f;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;

        isClosing = false;

        // State is reset before the callback runs, so the callback finds the popup already closed.
        if (btnEvent != null)
        {
            btnEvent();
        }
    }
}
