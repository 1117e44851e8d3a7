/*
 * Sequences the right panel between the my page and his page views. Start hides both views, waits
 * for a page turn, then opens the view chosen by UserData.FirstStartMyPage. MoveMyPage and
 * MoveHisPage store the new choice, change the music and fade out the other view. They then wait
 * for the left buttons to animate off and the page to turn before starting the new view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RightPanelController : MonoBehaviour
{
    public MyPageAnimator myPageAnimator;
    public HisPage hisPage;

    public LeftCommonBtns leftCommonBtns;
    public NextPageAnimation nextPageAnimation;

    // Start is called before the first frame update
    IEnumerator Start()
    {
        // Start returns IEnumerator, so Unity runs it as a coroutine and the page turn finishes
        // before either view appears.
        myPageAnimator.gameObject.SetActive(false);
        hisPage.gameObject.SetActive(false);

        leftCommonBtns.Init();
        yield return StartCoroutine(nextPageAnimation.HandOverAnimation());
        // The left buttons animate in without being awaited, alongside the view's entrance.
        StartCoroutine(leftCommonBtns.Animation());

        if (UserData.FirstStartMyPage)
        {
            myPageAnimator.gameObject.SetActive(true);
            yield return StartCoroutine(myPageAnimator.MyPageAnimation());
        }
        else
        {
            leftCommonBtns.myPageTab.isMyPage = false;
            hisPage.gameObject.SetActive(true);
            yield return StartCoroutine(hisPage.HisPageInitializeAnimation());
        }
    }

    public IEnumerator MoveMyPage()
    {
        // Input on the left buttons is blocked for the transition, and the choice is saved before
        // any animation runs.
        leftCommonBtns.canvasGroup.blocksRaycasts = false;
        UserData.FirstStartMyPage = true;
        SoundManager.Instance.PlayBGM("2");

        // The old view's fade starts without being awaited and runs alongside the buttons' off
        // animation.
        if (hisPage.gameObject.activeSelf)
            StartCoroutine(hisPage.HisPageOffAnimation());

        // The target view is deactivated here and reactivated below, so its entrance starts from
        // hidden.
        myPageAnimator.gameObject.SetActive(false);

        yield return StartCoroutine(leftCommonBtns.BtnsOffAnimation());
        yield return StartCoroutine(nextPageAnimation.HandOverAnimation());

        StartCoroutine(leftCommonBtns.Animation());
        myPageAnimator.gameObject.SetActive(true);
        StartCoroutine(myPageAnimator.MyPageAnimation());
    }

    public IEnumerator MoveHisPage()
    {
        leftCommonBtns.canvasGroup.blocksRaycasts = false;
        UserData.FirstStartMyPage = false;
        SoundManager.Instance.PlayBGM("3");

        // myPageOffAnimation blocks the my page's input and fades it to alpha 0 over 0.25 s.
        if (myPageAnimator.gameObject.activeSelf)
            StartCoroutine(myPageAnimator.myPageOffAnimation());

        // As in MoveMyPage, the target view is deactivated here and reactivated below, so its
        // entrance starts from hidden.
        hisPage.gameObject.SetActive(false);

        yield return StartCoroutine(leftCommonBtns.BtnsOffAnimation());
        yield return StartCoroutine(nextPageAnimation.HandOverAnimation());

        StartCoroutine(leftCommonBtns.Animation());
        hisPage.gameObject.SetActive(true);
        StartCoroutine(hisPage.HisPageInitializeAnimation());
    }
}
