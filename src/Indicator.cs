/*
 * Runs a loading overlay: a CanvasGroup over a full-screen image, faded by iTween, with OnUpdate
 * writing each value to alpha. OnAnimation and OffAnimation show a black screen with a
 * frame-by-frame indicator. OnColorFade and OffColorFade fade a plain colour with the indicator
 * hidden. The On routines leave raycasts blocked and only the Off routines release them, so each
 * On should be followed by its Off.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Indicator : Singleton<Indicator>
{
    public Image indicator;
    public Image fadeBG;
    public Sprite[] indicatorSpt;
    public CanvasGroup canvasGroup;

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
    }

    public IEnumerator OnAnimation()
    {
        canvasGroup.blocksRaycasts = true;
        fadeBG.color = Color.black;
        indicator.gameObject.SetActive(true);
        iTween.ValueTo(canvasGroup.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", .8f, "easetype", iTween.EaseType.easeOutSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdate"));
        // Frames start 0.4 s into the 0.8 s fade-in, then play forward and back at 0.025 s each.
        // With 10 sprites that is 0.25 s each way. The routine ends with the overlay still up.
        yield return new WaitForSeconds(.4f);

        for (int i = 0; i < indicatorSpt.Length; i++)
        {
            indicator.sprite = indicatorSpt[i];
            yield return new WaitForSeconds(.025f);
        }

        yield return null;

        for (int i = indicatorSpt.Length - 1; i >= 0; i--)
        {
            indicator.sprite = indicatorSpt[i];
            yield return new WaitForSeconds(.025f);
        }
    }

    public IEnumerator OffAnimation()
    {

        iTween.ValueTo(canvasGroup.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "easetype", iTween.EaseType.easeOutSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdate"));
        yield return new WaitForSeconds(1f);

        canvasGroup.blocksRaycasts = false;
    }

    public IEnumerator OnColorFade(float _time, Color _color)
    {
        canvasGroup.blocksRaycasts = true;
        canvasGroup.alpha = 0;
        fadeBG.color = _color;
        indicator.gameObject.SetActive(false);
        iTween.ValueTo(canvasGroup.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", _time, "easetype", iTween.EaseType.easeOutSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdate"));

        // Returns after one frame while the tween keeps running, so a caller yielding on this
        // routine doesn't wait for the fade.
        yield return null;
    }

    public IEnumerator OffColorFade(float _time, Color _color)
    {
        canvasGroup.blocksRaycasts = true;
        canvasGroup.alpha = 1;
        fadeBG.color = _color;
        indicator.gameObject.SetActive(false);
        iTween.ValueTo(canvasGroup.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", _time, "easetype", iTween.EaseType.easeOutSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdate"));

        yield return new WaitForSeconds(_time);

        canvasGroup.blocksRaycasts = false;
    }

    public void OnUpdate(float _dt)
    {
        canvasGroup.alpha = _dt;
    }
}
