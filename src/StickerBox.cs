/*
 * Runs the sticker drawer, which slides between UP (local y 0) and DOWN (local y -208) in 0.5s,
 * with the scroll bar moving to x 320 or -320 along with it. After each slide, boxBtn's listener
 * and sprite are rewired so the next click moves the other way: btn1 lowers it and btn2 raises it.
 * BoxUpAnimation and BoxDownAnimation track their coroutine in boxCo, while button clicks start
 * slides directly. SetStoreSticker fills the StickerStore slots for one character.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StickerBox : MonoBehaviour
{
    /// <summary>
    /// Local y of the lowered drawer; BoxDown moves to it and BoxUp starts from it.
    /// </summary>
    float targetPos = -208f;

    public CanvasGroup boxCanvasGroup;
    public CanvasGroup canvasGroup;
    public bool isOn = false;
    public RectTransform moveObj;
    public CanvasGroup commonCanvasGroup;
    public Image scrollBar;
    public Button boxBtn;
    public StickerStore[] stickerBoxes;

    private Coroutine boxCo = null;

    public State currentState = State.UP;

    IEnumerator Start()
    {
        // Wires the button only after the first frame has ended.
        yield return new WaitForEndOfFrame();

        boxBtn.onClick.RemoveAllListeners();
        boxBtn.onClick.AddListener(() =>
        {
            StartCoroutine(BoxDown());
        });
        boxBtn.image.sprite = Resources.Load<Sprite>("UI/box_p4_01_btn1");
    }

    public void Init()
    {
        isOn = false;
        canvasGroup.alpha = 0;
        currentState = State.UP;
        canvasGroup.blocksRaycasts = false;
        // Snaps back to the raised position without animation, matching State.UP.
        moveObj.anchoredPosition = Vector2.zero;
        // The raised drawer's button lowers it again, as at Start.
        boxBtn.onClick.RemoveAllListeners();
        boxBtn.onClick.AddListener(() =>
        {
            StartCoroutine(BoxDown());
        });
        boxBtn.image.sprite = Resources.Load<Sprite>("UI/box_p4_01_btn1");
        // Fills the slots for the character of the last selected diary page.
        SetStoreSticker(UserData.LastSelectDiaryPageCharacter);
        boxCanvasGroup.alpha = 0;
    }

    /// <summary>
    /// A running slide the other way is stopped first; the state check keeps a second call from
    /// replaying, or stopping, the same direction.
    /// </summary>
    public void BoxUpAnimation()
    {
        if(boxCo != null && currentState == State.DOWN)
        {
            StopCoroutine(boxCo);
            boxCo = null;
        }

        if (currentState == State.DOWN)
        {
            boxCo = StartCoroutine(BoxUp());
        }
    }

    public void BoxDownAnimation()
    {
        if (boxCo != null && currentState == State.UP)
        {
            StopCoroutine(boxCo);
            boxCo = null;
        }

        if (currentState == State.UP)
        {
            boxCo = StartCoroutine(BoxDown());
        }
    }

    IEnumerator BoxDown()
    {
        // The state flips when a slide starts, so a call made during the 0.5s slide already sees
        // the new direction.
        currentState = State.DOWN;
        canvasGroup.blocksRaycasts = false;
        // Jumps to the start point before tweening, so a slide that was cut short still runs over
        // the full distance.
        moveObj.anchoredPosition = Vector2.zero;
        iTween.MoveTo(moveObj.gameObject, iTween.Hash("y", targetPos, "time", 0.5f, "islocal", true,
            "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(scrollBar.gameObject, iTween.Hash("x", -320, "time", 0.5f, "islocal", true,
            "easetype", iTween.EaseType.easeOutSine));
        yield return new WaitForSeconds(0.5f);
        boxBtn.onClick.RemoveAllListeners();
        boxBtn.onClick.AddListener(() =>
        {
            SoundManager.Instance.PlayUISfx("BUTTON_8", 0.35f);
            StartCoroutine(BoxUp());
        });
        boxBtn.image.sprite = Resources.Load<Sprite>("UI/box_p4_01_btn2");
        // Clicks come back one frame after the listener swap, so the drawer is unclickable for the
        // whole slide.
        yield return null; canvasGroup.blocksRaycasts = true;
    }

    IEnumerator BoxUp()
    {
        currentState = State.UP;
        canvasGroup.blocksRaycasts = false;
        moveObj.anchoredPosition = new Vector2(0, targetPos);
        iTween.MoveTo(moveObj.gameObject, iTween.Hash("y", 0, "time", 0.5f, "islocal", true,
            "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(scrollBar.gameObject, iTween.Hash("x", 320, "time", 0.5f, "islocal", true,
            "easetype", iTween.EaseType.easeOutSine));
        yield return new WaitForSeconds(0.5f);
        boxBtn.onClick.RemoveAllListeners();
        boxBtn.onClick.AddListener(() =>
        {
            SoundManager.Instance.PlayUISfx("BUTTON_8", 0.35f);
            StartCoroutine(BoxDown());
        });
        boxBtn.image.sprite = Resources.Load<Sprite>("UI/box_p4_01_btn1");
        yield return null; canvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// All slots are hidden, then the first N are filled; the character's sticker count must not
    /// exceed stickerBoxes.Length or the index throws.
    /// </summary>
    public void SetStoreSticker(CharacterType _type)
    {
        for (int i = 0; i < stickerBoxes.Length; i++)
        {
            stickerBoxes[i].gameObject.SetActive(false);
        }

        List<StickerInfo> infoList = Singleton<StickerManager>.Instance.GetStickerList(_type);
        for (int i = 0; i < infoList.Count; i++)
        {
            stickerBoxes[i].SetUI(infoList[i]);
        }
    }

    public enum State
    {
        UP,
        DOWN
    }
}
