/*
 * Plays the top bar's entry animation: the back button, then each free-event button, then the coin
 * button, each starting 0.15s after the one before and fading in while dropping 15 units into
 * place. Input stays blocked until the coin tween calls CompleteFunc. BackBtnFunc plays a sound
 * and replaces the scene with MainScene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TopUI : MonoBehaviour
{
    public Image backBtn;
    public FreeEventBtn[] freeEventBtns;
    public CoinPlusBtn coinPlusBtn;
    public CanvasGroup canvasGroup;

    // Start is called before the first frame update
    IEnumerator Start()
    {
        backBtn.color = new Color(1, 1, 1, 0);
        canvasGroup.blocksRaycasts = false;
        yield return new WaitForSeconds(0.15f);
        iTween.ColorTo(backBtn.gameObject, iTween.Hash("alpha", 1f, "time", 0.25f, "easetype", iTween.EaseType.easeInSine));
        // MoveFrom starts 15 local units higher and tweens back to the current position.
        iTween.MoveFrom(backBtn.gameObject, iTween.Hash("y", 15f, "islocal", true, "time", 0.25f, "easetype", iTween.EaseType.easeInSine));

        yield return new WaitForSeconds(0.15f);

        for (int i = 0; i < freeEventBtns.Length; i++)
        {
            iTween.ColorTo(freeEventBtns[i].gameObject, iTween.Hash("alpha", 1f, "time", 0.25f, "easetype", iTween.EaseType.easeInSine));
            iTween.MoveFrom(freeEventBtns[i].gameObject, iTween.Hash("y", 15f, "islocal", true, "time", 0.25f, "easetype", iTween.EaseType.easeInSine));

            // Example with two free-event buttons: back starts at 0.15s, the buttons at 0.3s and
            // 0.45s, coin at 0.6s, and clicks are allowed at about 0.85s.
            yield return new WaitForSeconds(0.15f);
        }

        iTween.ColorTo(coinPlusBtn.gameObject, iTween.Hash("alpha", 1f, "time", 0.25f, "easetype", iTween.EaseType.easeInSine));
        // iTween calls CompleteFunc by name on this object, so it must stay public under that
        // name.
        iTween.MoveFrom(coinPlusBtn.gameObject, iTween.Hash("y", 15f, "islocal", true, "time", 0.25f, "easetype", iTween.EaseType.easeInSine,
                                                            "oncomplete", "CompleteFunc", "oncompletetarget", gameObject));
    }

    public void CompleteFunc()
    {
        canvasGroup.blocksRaycasts = true;
    }

    public void BackBtnFunc()
    {
        SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "MainScene", null);
    }
}
