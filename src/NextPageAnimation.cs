/*
 * Plays a page turn as a timed flip-book on one Image: it swaps sprites and positions about every
 * 0.1 s and ends on the first frame behind its siblings. isRight mirrors every x offset, so the
 * same sequence turns either way. Callers yield on HandOverAnimation to wait for the whole turn,
 * which takes about 0.62 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NextPageAnimation : MonoBehaviour
{
    /// <summary>
    /// At least five sprites are needed, because indices 0 to 4 are read.
    /// </summary>
    public Sprite[] pages;
    public Image page;

    public bool isRight = true;

    public IEnumerator HandOverAnimation()
    {
        page.sprite = pages[0];
        page.SetNativeSize();
        page.rectTransform.anchoredPosition = new Vector2(isRight == false ? -22.6f : 22.6f, -57f);
        // As first sibling, the resting page sits behind the other children; later frames move it
        // to last so the turning page covers them.
        page.rectTransform.SetAsFirstSibling();

        yield return new WaitForSeconds(0.1f);

        page.sprite = pages[1];
        page.SetNativeSize();
        page.rectTransform.anchoredPosition = new Vector2(isRight == false ? -375f : 375f, -57f);
        page.rectTransform.SetAsLastSibling();

        yield return new WaitForSeconds(0.12f);

        page.sprite = pages[2];
        page.SetNativeSize();
        page.rectTransform.anchoredPosition = new Vector2(isRight == false ? -110f : 110f, -57f);
        page.rectTransform.SetAsLastSibling();

        yield return new WaitForSeconds(0.1f);

        page.sprite = pages[3];
        page.SetNativeSize();
        // From this frame the x sign flips compared with the first three frames. With isRight
        // true, the page goes 22.6, 375, 110, then -220, -450 and -1000.
        page.rectTransform.anchoredPosition = new Vector2(isRight == false ? 220f : -220f, -57f);
        page.rectTransform.SetAsLastSibling();

        yield return new WaitForSeconds(0.1f);

        page.sprite = pages[4];
        page.SetNativeSize();
        page.rectTransform.anchoredPosition = new Vector2(isRight == false ? 450f : -450f, -57f);
        page.rectTransform.SetAsLastSibling();

        yield return new WaitForSeconds(0.1f);

        // The last sprite is reused and moved far to the side before the final reset.
        page.sprite = pages[4];
        page.SetNativeSize();
        page.rectTransform.anchoredPosition = new Vector2(isRight == false ? 1000f : -1000f, -57f);

        yield return new WaitForSeconds(0.1f);

        // The page is restored to its starting frame, so the next call begins from the same state.
        page.sprite = pages[0];
        page.SetNativeSize();
        page.rectTransform.anchoredPosition = new Vector2(isRight == false ? -22.6f : 22.6f, -57f);
        page.rectTransform.SetAsFirstSibling();
    }
}
