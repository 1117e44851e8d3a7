/*
 * Covers the screen with a black or white image and fades it by tweening the CanvasGroup alpha,
 * with OnUpdateCallBack writing each tweened value. Raycasts are blocked while each fade runs and
 * released once it ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FadeBG : MonoBehaviour
{
    public enum color
    {
        Black,
        White
    }
    public Image img;
    private CanvasGroup group;
    private float defaultTime = 1.0f;

    void Awake()
    {
        group = GetComponent<CanvasGroup>();
        group.blocksRaycasts = false;
    }

    public void FadeInOut(color _color, float _time, System.Action _action)
    {
        StartCoroutine(FadeInOutCo(_color, _time, _action));
    }

    /// <summary>
    /// _time is the whole cycle: half of it fades to full cover, then _action runs while the screen
    /// is covered, then the other half fades back. Example: _time 2 gives 1 s in, the action, then
    /// 1 s out. _action must be non-null, since it is invoked directly.
    /// </summary>
    IEnumerator FadeInOutCo(color _color, float _time, System.Action _action)
    {
        group.blocksRaycasts = true;
        Color color = (_color == FadeBG.color.White) ? Color.white : ((_color == FadeBG.color.Black) ? Color.black : Color.black);
        group.alpha = 0;
        img.color = color;
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", _time * 0.5f, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack"));

        yield return new WaitForSeconds(_time * 0.5f);
        _action();
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", _time * 0.5f, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack"));

        yield return new WaitForSeconds(_time * 0.5f);
        group.blocksRaycasts = false;
    }

    void OnUpdateCallBack(float _dt)
    {
        group.alpha = _dt;
    }

    /// <summary>
    /// Fades in over _time and leaves the cover at full alpha, but stops blocking raycasts when
    /// done. FadeOutCo removes the cover later.
    /// </summary>
    public IEnumerator FadeInCo(color _color, float _time)
    {
        group.blocksRaycasts = true;
        Color color = (_color == FadeBG.color.White) ? Color.white : ((_color == FadeBG.color.Black) ? Color.black : Color.black);
        group.alpha = 0;
        img.color = color;
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", _time, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack"));

        yield return new WaitForSeconds(_time);
        group.blocksRaycasts = false;
    }

    /// <summary>
    /// Starts from full alpha and keeps whatever colour the image last had.
    /// </summary>
    public IEnumerator FadeOutCo(float _time)
    {
        group.blocksRaycasts = true;
        group.alpha = 1;
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", _time, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack"));

        yield return new WaitForSeconds(_time);
        group.blocksRaycasts = false;
    }
}
