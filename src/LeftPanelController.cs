using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeftPanelController : MonoBehaviour
{
    public CanvasGroup leftPanelCanvas;
    public CommonBtns commonBtns;
    public NextPageAnimation nextPageAnimation;
    bool shownOnce;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(PageChangeAnimation());
    }

    /// <summary>
    /// Input on the left panel stays blocked until the buttons finish animating; the first run
    /// skips the off and page-turn steps, since shownOnce is only set after one full pass.
    /// </summary>
    public IEnumerator PageChangeAnimation()
    {
        leftPanelCanvas.blocksRaycasts = false;
        if (shownOnce)
        {
            yield return StartCoroutine(commonBtns.PageOffAnimation());
            yield return StartCoroutine(nextPageAnimation.HandOverAnimation());
        }
        yield return StartCoroutine(commonBtns.PageChangeAnimation());
        leftPanelCanvas.blocksRaycasts = true;
        shownOnce = true;
    }
}
