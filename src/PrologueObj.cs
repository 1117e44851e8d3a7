/*
 * Runs a scripted prologue cutscene one numbered step at a time, with name entry at the start.
 * Execute is a coroutine: it disables the story's next button, plays the step's iTween animations
 * and letter-by-letter text reveals, then re-enables the button for the player to advance. Step
 * "0" waits for NameOkayBtn instead, which stores the two name parts in UserData and calls
 * storyScene.Next(). iTween value tweens report back by method name to small callbacks that write
 * alpha or fill amounts. The minicut image and the speech box are reused across steps, so each
 * step relies on the previous one having faded them out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Myevan;

/// <summary>
/// All UI references are assigned in the inspector and never created here, so a missing assignment
/// shows up only when a step that uses it runs.
/// </summary>
public class PrologueObj : MonoBehaviour
{
    [SerializeField]
    private GameObject prologue_1;
    [SerializeField]
    private GameObject prologue_2;
    [SerializeField]
    private GameObject prologue_3;
    [SerializeField]
    private GameObject snow_1;
    [SerializeField]
    private GameObject snow_2;
    [SerializeField]
    private Text p2_text_1;
    [SerializeField]
    private Text p2_text_2;
    [SerializeField]
    private Text endPartText_1;
    [SerializeField]
    private Text endPartText_2;
    [SerializeField]
    private Text p3_BoxText;
    [SerializeField]
    private Text placeHold_1;
    [SerializeField]
    private Text placeHold_2;
    [SerializeField]
    private Image p2_bg;
    [SerializeField]
    private Image coverLine;
    [SerializeField]
    private Image diaryButton;
    [SerializeField]
    private Image page_1;
    [SerializeField]
    private Image page_2;
    [SerializeField]
    private Image ring_1;
    [SerializeField]
    private Image ring_2;
    [SerializeField]
    private Image cover;
    [SerializeField]
    private Image bg_2;
    [SerializeField]
    private Image minicut;
    [SerializeField]
    private Image p3_bgGirl_1;
    [SerializeField]
    private Image p3_bgGirl_2;
    [SerializeField]
    private Image p3_boxImg;
    [SerializeField]
    private TextMeshProUGUI nameText;
    [SerializeField]
    private TextMeshProUGUI phoneText;
    [SerializeField]
    private TextMeshProUGUI descText;
    [SerializeField]
    private TextMeshProUGUI text_1;
    [SerializeField]
    private TextMeshProUGUI text_2;
    [SerializeField]
    private TextMeshProUGUI text_3;
    [SerializeField]
    private TextMeshProUGUI coverText_1;
    [SerializeField]
    private TextMeshProUGUI coverText_2;
    [SerializeField]
    private InputField username_1;
    [SerializeField]
    private InputField username_2;
    [SerializeField]
    private CanvasGroup namePart;
    [SerializeField]
    private CanvasGroup coverPart;
    [SerializeField]
    private CanvasGroup endPart;
    [SerializeField]
    private CanvasGroup prologue_3_bg;
    [SerializeField]
    private CanvasGroup p3_Box;
    [SerializeField]
    private RectTransform diary;
    [SerializeField]
    private RectTransform p3_Box_rect;
    /// <summary>
    /// Supplies the next-button control, talk box, text boxes and top bar that the steps drive.
    /// </summary>
    public StoryScene storyScene;
    /// <summary>
    /// Only Part_1 is ever assigned in this class, and OffPrologueObj acts only on Part_1.
    /// </summary>
    public enum State
    {
        Part_1,//이름부터
        Part_2,
    }
    public State currentState;

    /// <summary>
    /// Delay in seconds per revealed character. Name-card texts use it as is; the other texts use
    /// 2.5 times it, so a 20-character line takes 20 × 0.09 = 1.8 s to type out.
    /// </summary>
    private float textAnimationTime = 0.036f;
    /// <summary>
    /// Opaque white with zero alpha. ChangeGirlBG_2 resets the overlay to this so every crossfade
    /// starts fully transparent.
    /// </summary>
    private Color alphaColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);

    /// <summary>
    /// Each case ends with yield break, so one call plays exactly one step. An unknown command does
    /// nothing and leaves the next button disabled, because the disable call runs before the
    /// switch.
    /// </summary>
    public IEnumerator Execute(string _command)
    {
        storyScene.DisableNextBtn();
        switch(_command)
        {
            // Name entry step. It leaves the next button disabled; only NameOkayBtn moves the
            // story on.
            case "0":
                currentState = State.Part_1;
                if (!prologue_1.activeSelf) prologue_1.SetActive(true);
                // Clearing the listeners before adding them keeps a repeated step "0" from
                // stacking duplicate handlers on each field.
                username_1.onValueChanged.RemoveAllListeners();
                username_2.onValueChanged.RemoveAllListeners();
                username_1.onValueChanged.AddListener(UserNameValueChanged_1);
                username_2.onValueChanged.AddListener(UserNameValueChanged_2);
                // The listeners are attached before prefilling. If a stored name differs from the
                // field's text, the change handler runs and updates the placeholders.
                username_1.text = UserData.UserName_1;
                username_2.text = UserData.UserName_2;
                namePart.gameObject.SetActive(true);
                // Hides the talk box at once, with no fade, so it does not cover the name form.
                storyScene.talkBox.TalkBoxOffNow();

                yield break;
            case "1":
                nameText.text = Strings.GetCharacterName(CharacterType.Heroine);
                nameText.gameObject.SetActive(true);
                // Reveals one more character per tick by raising maxVisibleCharacters. With a
                // character count of 0, the loop is skipped and there is no delay.
                for(int i = 0; i < nameText.textInfo.characterCount; ++i)
                {
                    nameText.maxVisibleCharacters = i + 1;
                    yield return new WaitForSeconds(textAnimationTime);
                }
                phoneText.gameObject.SetActive(true);
                for (int i = 0; i < phoneText.textInfo.characterCount; ++i)
                {
                    phoneText.maxVisibleCharacters = i + 1;
                    yield return new WaitForSeconds(textAnimationTime);
                }
                descText.gameObject.SetActive(true);
                for (int i = 0; i < descText.textInfo.characterCount; ++i)
                {
                    descText.maxVisibleCharacters = i + 1;
                    yield return new WaitForSeconds(textAnimationTime);
                }
                snow_1.SetActive(true);
                snow_2.SetActive(true);
                // The name card is complete here. After a one-second pause the whole name form
                // fades out.
                yield return new WaitForSeconds(1f);
                // Tweens a number from 1 to 0 over one second. Each frame it calls NamePartUpdate
                // on this object, which writes the value into namePart's alpha.
                iTween.ValueTo(namePart.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 1.0f, "onupdatetarget", gameObject, "onupdate", "NamePartUpdate", "easeType", iTween.EaseType.easeInOutCubic));
                yield return new WaitForSeconds(1f);
                // Move, scale and rotate all run for 1.5 s. The 1.55 s wait below lets all three
                // finish before the diary text starts typing.
                iTween.MoveTo(diary.gameObject, iTween.Hash("position", new Vector3(-7.0f, -105.0f, 0.0f), "islocal", true, "time", 1.5f, "easeType", iTween.EaseType.easeInOutCubic));
                iTween.ScaleTo(diary.gameObject, iTween.Hash("scale", new Vector3(1.25f, 1.25f, 1.25f), "time", 1.5f, "easeType", iTween.EaseType.easeInOutCubic));
                iTween.RotateTo(diary.gameObject, iTween.Hash("z", 9.0f, "time", 1.5f, "easeType", iTween.EaseType.easeInOutCubic));
                yield return new WaitForSeconds(1.55f);
                text_1.gameObject.SetActive(true);
                for(int i = 0; i < text_1.textInfo.characterCount; ++i)
                {
                    text_1.maxVisibleCharacters = i + 1;
                    yield return new WaitForSeconds(textAnimationTime * 2.5f);
                }
                text_2.gameObject.SetActive(true);
                for (int i = 0; i < text_2.textInfo.characterCount; ++i)
                {
                    text_2.maxVisibleCharacters = i + 1;
                    yield return new WaitForSeconds(textAnimationTime * 2.5f);
                }
                // Slides the whole first prologue panel up to local y 420. The talk line waits
                // 1.55 s so the slide finishes first.
                iTween.MoveTo(prologue_1.gameObject, iTween.Hash("y", 420.0f, "islocal", true, "time", 1.5f, "easeType", iTween.EaseType.easeInOutCubic));
                yield return new WaitForSeconds(1.55f);
                storyScene.talkBox.SetTalkBox(Strings.GetCharacterName(CharacterType.Heroine), "마지막 장이네.", isTypingEffect: true);
                storyScene.enableNextBtn();

                yield break;
            case "2":
                storyScene.talkBox.SetTalkBox(Strings.GetCharacterName(CharacterType.Heroine), "끝이라고 써둘까?", isTypingEffect: true);
                storyScene.enableNextBtn();

                yield break;
            case "3":
                text_3.gameObject.SetActive(true);
                for (int i = 0; i < text_3.textInfo.characterCount; ++i)
                {
                    text_3.maxVisibleCharacters = i + 1;
                    yield return new WaitForSeconds(textAnimationTime * 2.5f);
                }
                storyScene.enableNextBtn();
                
                yield break;
            case "4":
                // Unlike TalkBoxOffNow, this is the non-immediate variant, used before a text box
                // is pushed.
                storyScene.talkBox.TalkBoxOff();
                storyScene.textBoxes.PushBox("S_M_1", "졸업식 당일 아침");
                storyScene.enableNextBtn();

                yield break;
            case "5":
                snow_1.SetActive(false);
                snow_2.SetActive(false);
                // Snow is turned off before the second panel is shown, so it does not carry over
                // into that scene.
                prologue_2.SetActive(true);
                storyScene.talkBox.TalkBoxOffNow();
                // Fades the text to an opaque dark color over 2 s. The next button is enabled
                // without waiting, so the player can advance mid-fade.
                iTween.ColorTo(p2_text_1.gameObject, CommonFunc.GetColor("1C1C1CFF"), 2f);
                storyScene.enableNextBtn();

                yield break;
            case "6":
                // Pans the background 360 units left over 3 s. The second text then fades in over
                // 1 s, and each wait matches its tween's duration.
                iTween.MoveTo(p2_bg.gameObject, iTween.Hash("x", -360.0f, "islocal", true, "time", 3f, "easetype", iTween.EaseType.easeInOutCubic));
                yield return new WaitForSeconds(3f);
                iTween.ColorTo(p2_text_2.gameObject, CommonFunc.GetColor("1C1C1CFF"), 1f);
                yield return new WaitForSeconds(1f);
                storyScene.enableNextBtn();

                yield break;
            case "7":
                storyScene.textBoxes.PushBox("S_B_2", "찍는다!");
                storyScene.enableNextBtn();

                yield break;
            case "8":
                // Clears every dialogue box and returns to the first panel for the cover sequence.
                storyScene.talkBox.TalkBoxOffNow();
                storyScene.textBoxes.OffNowBoxes();
                prologue_1.SetActive(true);
                prologue_2.SetActive(false);
                coverPart.gameObject.SetActive(true);
                // Zeroing visible characters here hides the cover texts until step "9" types them
                // out.
                coverText_1.maxVisibleCharacters = 0;
                coverText_2.maxVisibleCharacters = 0;
                storyScene.enableNextBtn();

                yield break;
            case "9":
                for (int i = 0; i < coverText_1.textInfo.characterCount; ++i)
                {
                    coverText_1.maxVisibleCharacters = i + 1;
                    yield return new WaitForSeconds(textAnimationTime * 2.5f);
                }
                for (int i = 0; i < coverText_2.textInfo.characterCount; ++i)
                {
                    coverText_2.maxVisibleCharacters = i + 1;
                    yield return new WaitForSeconds(textAnimationTime * 2.5f);
                }
                yield return new WaitForSeconds(0.3f);
                // Draws the cover line by tweening fillAmount from 0 to 1 over 0.5 s through
                // OnUpdate. The wait that follows matches it.
                iTween.ValueTo(coverLine.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic, "onupdatetarget", gameObject, "onupdate", "OnUpdate"));
                yield return new WaitForSeconds(0.5f);
                // The second cover text is replaced only after the line is fully drawn. The new
                // text uses a rich-text color tag.
                coverText_2.text = "- 그 중에서도 특별한 <color=#C51D50FF>'너'</color>와 함께";
                yield return new WaitForSeconds(0.1f);
                storyScene.enableNextBtn();

                yield break;
            case "10":
                // A null speaker name is passed for this line, unlike the other talk-box lines in
                // this method.
                storyScene.talkBox.SetTalkBox(null, "하지만 그 때, 내 세상의 전부는 너였어.", isTypingEffect: true);
                yield return new WaitForSeconds(0.25f);
                storyScene.enableNextBtn();

                yield break;
            case "11":
                storyScene.talkBox.TalkBoxOffNow();
                prologue_2.SetActive(false);
                prologue_3.SetActive(true);
                // The top bar switches to the left-episode layout for the third panel. Step "25"
                // switches it back.
                storyScene.topUI.ChangeUI(StoryTopUI.State.LEFT_EPISODE_UI);
                storyScene.enableNextBtn();

                yield break;
            case "12":
                // MinicutOn returns its tween time (1.0 s). Adding 0.1 s gives a 1.1 s wait, so
                // the fade and slide finish before the button returns.
                yield return new WaitForSeconds(MinicutOn(new Vector2(-165.0f, 340.0f), "1", 1.0f) + 0.1f);
                storyScene.enableNextBtn();

                yield break;
            case "13":
                // The previous minicut fades out fully before the next sprite is loaded. The same
                // Image is reused, so loading first would swap the picture mid-fade.
                yield return new WaitForSeconds(MinicutOff(0.3f));
                yield return new WaitForSeconds(MinicutOn(new Vector2(110.0f, -305.0f), "2", 1.0f) + 0.1f);
                storyScene.enableNextBtn();

                yield break;
            case "14":
                yield return new WaitForSeconds(MinicutOff(0.3f));
                // Pans the third-panel background to local y -120 over 1.75 s before the speech
                // box appears.
                iTween.MoveTo(prologue_3_bg.gameObject, iTween.Hash("y", -120.0f, "time", 1.75f, "easetype", iTween.EaseType.easeInOutCubic, "islocal", true));
                yield return new WaitForSeconds(1.75f);
                // TextBoxOn returns its 0.4 s fade time, so the wait ends as the box reaches full
                // alpha.
                yield return new WaitForSeconds(TextBoxOn(new Vector2(-28.0f, -354.0f), "또 떨어트렸네?", 0.4f, true));
                storyScene.enableNextBtn();

                yield break;
            case "15":
                yield return new WaitForSeconds(TextBoxOff(0.2f));
                yield return new WaitForSeconds(MinicutOn(new Vector2(97.0f, -305.0f), "3", 1.0f) + 0.1f);
                storyScene.enableNextBtn();

                yield break;
            case "16":
                // Crossfade: the overlay fades in with the new picture over 1 s. The base image is
                // then set underneath while the overlay is opaque, so the swap is not visible.
                yield return new WaitForSeconds(ChangeGirlBG_2(1.0f, 2));
                ChangeGirlBG_1(2);
                storyScene.enableNextBtn();

                yield break;
            case "17":
                yield return new WaitForSeconds(TextBoxOn(new Vector2(-100.0f, -440.0f), "오래 기다렸어?", 0.4f, true));
                storyScene.enableNextBtn();

                yield break;
            case "18":
                // Not awaited. This 0.2 s box fade runs alongside the awaited 0.3 s minicut fade.
                TextBoxOff(0.2f);
                yield return new WaitForSeconds(MinicutOff(0.3f));
                yield return new WaitForSeconds(ChangeGirlBG_2(1.0f, 3));
                ChangeGirlBG_1(2);
                iTween.MoveTo(prologue_3_bg.gameObject, iTween.Hash("y", 110.0f, "time", 1.75f, "easetype", iTween.EaseType.easeInOutCubic, "islocal", true));
                yield return new WaitForSeconds(1.75f);
                storyScene.enableNextBtn();

                yield break;
            case "19":
                yield return new WaitForSeconds(TextBoxOn(new Vector2(200.0f, 340.0f), "아니!\n별로 안 기다렸어.", 0.4f, true));
                storyScene.enableNextBtn();

                yield break;
            case "20":
                yield return new WaitForSeconds(TextBoxOff(0.2f));
                // Joins both stored name parts with no separator.
                yield return new WaitForSeconds(TextBoxOn(new Vector2(120.0f, -374.0f), $"아, 진짜 귀엽네.\n{UserData.UserName_1}{UserData.UserName_2}", 0.4f, true));
                storyScene.enableNextBtn();

                yield break;
            case "21":
                yield return new WaitForSeconds(TextBoxOff(0.2f));
                iTween.MoveTo(prologue_3_bg.gameObject, iTween.Hash("y", 320.0f, "time", 1.75f, "easetype", iTween.EaseType.easeInOutCubic, "islocal", true));
                yield return new WaitForSeconds(1.75f);
                yield return new WaitForSeconds(MinicutOn(new Vector2(-5.0f, 375.0f), "4", 1.0f) + 0.1f);
                storyScene.enableNextBtn();

                yield break;
            case "22":
                yield return new WaitForSeconds(TextBoxOn(new Vector2(120.0f, -374.0f), "자, 이거.", 0.4f, true));
                storyScene.enableNextBtn();

                yield break;
            case "23":
                yield return new WaitForSeconds(TextBoxOff(0.2f));
                // ReplaceJosa adjusts the particle marker after the second name part to suit that
                // name.
                yield return new WaitForSeconds(TextBoxOn(new Vector2(120.0f, -374.0f), $"{UserData.UserName_2}(이)  너한테\n중요한 거잖아.".ReplaceJosa(), 0.4f, true));
                storyScene.enableNextBtn();

                yield break;
            case "24":
                // The minicut and box fades both last 0.5 s and run together; only the box fade is
                // awaited.
                MinicutOff(0.5f);
                yield return new WaitForSeconds(TextBoxOff(0.5f));
                yield return new WaitForSeconds(0.25f);
                // At the panel's center, with the non-square box sprite and a slower 1 s fade.
                yield return new WaitForSeconds(TextBoxOn(Vector2.zero, "아직도 나는\n너를 보면 설레.", 1.0f, false));
                storyScene.enableNextBtn();

                yield break;
            case "25":
                storyScene.talkBox.TalkBoxOff();
                storyScene.topUI.ChangeUI(StoryTopUI.State.EPISODE_UI);
                // Returns from the third panel to the diary on the first panel.
                prologue_3.SetActive(false);
                prologue_1.SetActive(true);
                storyScene.enableNextBtn();

                yield break;
            case "26":
                iTween.ColorTo(p2_text_2.gameObject, UnityEngine.Color.white, 1.5f);
                // Lowers the diary to local y -355 while the text fades to white. It waits 1.55 s
                // for the 1.5 s move to finish.
                iTween.MoveTo(diary.gameObject, iTween.Hash("position", new Vector3(-7.0f, -355.0f, 0.0f), "islocal", true, "time", 1.5f, "easeType", iTween.EaseType.easeInOutCubic));
                yield return new WaitForSeconds(1.55f);
                // Each flip frame holds for 0.125 s. Five frames per page gives 0.625 s per page.
                float pageTime = 0.125f;
                page_1.gameObject.SetActive(true);
                // Frame-by-frame page turn: each step swaps the sprite and sets a new width and
                // position to fake the page bending. The rotation is the same every frame.
                page_1.sprite = Resources.Load<Sprite>("UI/diary_page_05");
                page_1.rectTransform.sizeDelta = new Vector2(540.0f, 859.88f);
                page_1.rectTransform.localRotation = Quaternion.Euler(0, 180, -180f);
                page_1.rectTransform.anchoredPosition = new Vector2(-507f, -48.0f);
                yield return new WaitForSeconds(pageTime);
                page_1.sprite = Resources.Load<Sprite>("UI/diary_page_04");
                page_1.rectTransform.sizeDelta = new Vector2(418.0f, 859.88f);
                page_1.rectTransform.localRotation = Quaternion.Euler(0, 180, -180f);
                page_1.rectTransform.anchoredPosition = new Vector2(-326.4f, -48.8f);
                yield return new WaitForSeconds(pageTime);
                page_1.sprite = Resources.Load<Sprite>("UI/diary_page_03");
                page_1.rectTransform.sizeDelta = new Vector2(292.0f, 859.88f);
                page_1.rectTransform.localRotation = Quaternion.Euler(0, 180, -180f);
                page_1.rectTransform.anchoredPosition = new Vector2(-64.7f, -47.1f);
                yield return new WaitForSeconds(pageTime);
                page_1.sprite = Resources.Load<Sprite>("UI/diary_page_02");
                page_1.rectTransform.sizeDelta = new Vector2(370.0f, 859.88f);
                page_1.rectTransform.localRotation = Quaternion.Euler(0, 180, -180f);
                page_1.rectTransform.anchoredPosition = new Vector2(-21f, -47.0f);
                yield return new WaitForSeconds(pageTime);
                page_1.sprite = Resources.Load<Sprite>("UI/diary_page_01");
                page_1.rectTransform.sizeDelta = new Vector2(540.87f, 859.88f);
                page_1.rectTransform.localRotation = Quaternion.Euler(0, 180, -180f);
                page_1.rectTransform.anchoredPosition = new Vector2(5.7f, -47.7f);
                // Taking ring_1's sibling index puts the turned page just before the ring in
                // drawing order, so the ring draws over it.
                page_1.rectTransform.SetSiblingIndex(ring_1.rectTransform.GetSiblingIndex());
                yield return new WaitForSeconds(pageTime);
                // Moved to the end of the sibling list so the second page draws on top of
                // everything while it turns.
                page_2.rectTransform.SetAsLastSibling();
                page_2.sprite = Resources.Load<Sprite>("UI/diary_page_05");
                page_2.rectTransform.sizeDelta = new Vector2(540.0f, 859.88f);
                page_2.rectTransform.localRotation = Quaternion.Euler(0, 180, -180f);
                page_2.rectTransform.anchoredPosition = new Vector2(-507f, -48.0f);
                yield return new WaitForSeconds(pageTime);
                page_2.sprite = Resources.Load<Sprite>("UI/diary_page_04");
                page_2.rectTransform.sizeDelta = new Vector2(418.0f, 859.88f);
                page_2.rectTransform.localRotation = Quaternion.Euler(0, 180, -180f);
                page_2.rectTransform.anchoredPosition = new Vector2(-326.4f, -48.8f);
                yield return new WaitForSeconds(pageTime);
                page_2.sprite = Resources.Load<Sprite>("UI/diary_page_03");
                page_2.rectTransform.sizeDelta = new Vector2(292.0f, 859.88f);
                page_2.rectTransform.localRotation = Quaternion.Euler(0, 180, -180f);
                page_2.rectTransform.anchoredPosition = new Vector2(-64.7f, -47.1f);
                yield return new WaitForSeconds(pageTime);
                page_2.sprite = Resources.Load<Sprite>("UI/diary_page_02");
                page_2.rectTransform.sizeDelta = new Vector2(370.0f, 859.88f);
                page_2.rectTransform.localRotation = Quaternion.Euler(0, 180, -180f);
                page_2.rectTransform.anchoredPosition = new Vector2(-21f, -47.0f);
                yield return new WaitForSeconds(pageTime);
                page_2.sprite = Resources.Load<Sprite>("UI/diary_page_01");
                page_2.rectTransform.sizeDelta = new Vector2(540.87f, 859.88f);
                page_2.rectTransform.localRotation = Quaternion.Euler(0, 180, -180f);
                page_2.rectTransform.anchoredPosition = new Vector2(5.7f, -47.7f);
                page_2.rectTransform.SetSiblingIndex(ring_1.rectTransform.GetSiblingIndex());
                // With both pages turned, the rings are hidden. The cover is repositioned and
                // drawn last, so it closes over the pages.
                ring_1.gameObject.SetActive(false);
                ring_2.gameObject.SetActive(false);
                cover.rectTransform.anchoredPosition = new Vector2(17.97f, -30.02f);
                cover.rectTransform.SetAsLastSibling();
                yield return new WaitForSeconds(pageTime);
                diaryButton.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.2f);
                endPart.gameObject.SetActive(true);
                endPart.transform.SetAsLastSibling();
                // Fades endPart's alpha from 0 to 1 over 1.25 s through OnUpdate2. It is drawn
                // last so it covers the diary.
                iTween.ValueTo(endPart.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 1.25f, "easetype", iTween.EaseType.easeInOutCubic, "onupdatetarget", gameObject, "onupdate", "OnUpdate2"));
                yield return new WaitForSeconds(1.51f);
                endPartText_1.gameObject.SetActive(true);
                endPartText_1.text = "18살, 가을";
                // ColorTo with only an alpha key fades the text in without changing its color.
                iTween.ColorTo(endPartText_1.gameObject, iTween.Hash("alpha", 1.0f, "time", 1.0f, "easetype", iTween.EaseType.easeInOutCubic));
                yield return new WaitForSeconds(1.55f);
                iTween.ColorTo(endPartText_1.gameObject, iTween.Hash("alpha", 0.0f, "time", 1.0f, "easetype", iTween.EaseType.easeInOutCubic));
                // The wait outlasts the 1 s fade-out, so the text is replaced below while fully
                // transparent.
                yield return new WaitForSeconds(1.41f);
                endPartText_1.text = "너를 만나 내 짝사랑 관찰 일기가\n처음으로 펼쳐졌다.";
                endPartText_2.gameObject.SetActive(true);
                iTween.ColorTo(endPartText_1.gameObject, iTween.Hash("alpha", 1.0f, "time", 1.0f, "easetype", iTween.EaseType.easeInOutCubic));
                yield return new WaitForSeconds(2.55f);
                // The first line fades out while the second fades in, so the two crossfade over
                // the same second.
                iTween.ColorTo(endPartText_1.gameObject, iTween.Hash("alpha", 0.0f, "time", 1.0f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.ColorTo(endPartText_2.gameObject, iTween.Hash("alpha", 1.0f, "time", 1.0f, "easetype", iTween.EaseType.easeInOutCubic));
                yield return new WaitForSeconds(1.41f);
                storyScene.enableNextBtn();

                yield break;
            default:
                yield break;
        }
    }

    /// <summary>
    /// Both fields empty: the default name parts are used. Exactly one empty: a notice is shown and
    /// the form stays open. Otherwise the typed names are stored. Whitespace-only input counts as
    /// empty because the change handlers trim it.
    /// </summary>
    public void NameOkayBtn()
    {
        if (username_1.text == string.Empty && username_2.text == string.Empty)
        {
            // Blocking raycasts and locking the fields before Next() stops a second press from
            // submitting again.
            namePart.blocksRaycasts = false;
            username_1.interactable = false;
            username_2.interactable = false;
            UserData.UserName_1 = "최";
            UserData.UserName_2 = "서리";
            storyScene.Next();
            return;
        }
        else if(username_1.text == string.Empty || username_2.text == string.Empty)
        {
            Singleton<NoticePopup>.Instance.PopupNotice("잘못된 이름을 입력하셨습니다.");
            return;
        }
        else
        {
            namePart.blocksRaycasts = false;
            username_1.interactable = false;
            username_2.interactable = false;
            UserData.UserName_1 = username_1.text;
            UserData.UserName_2 = username_2.text;
            storyScene.Next();
        }
    }

    /// <summary>
    /// Trims the field on every edit. Assigning the trimmed text raises the event again, but the
    /// second pass changes nothing. Both placeholders show the defaults only while both fields are
    /// empty; otherwise only this field's placeholder is cleared.
    /// </summary>
    public void UserNameValueChanged_1(string _name)
    {
        username_1.text = username_1.text.Trim();
        if (username_1.text == string.Empty && username_2.text == string.Empty)
        {
            placeHold_1.text = "최";
            placeHold_2.text = "서리";
        }
        else placeHold_1.text = string.Empty;
    }

    /// <summary>
    /// Mirror of the first handler. For example, with field 1 empty and "A" typed here, only
    /// placeHold_2 is cleared and placeHold_1 keeps its default.
    /// </summary>
    public void UserNameValueChanged_2(string _name)
    {
        username_2.text = username_2.text.Trim();
        if (username_2.text == string.Empty && username_1.text == string.Empty)
        {
            placeHold_1.text = "최";
            placeHold_2.text = "서리";
        }
        else placeHold_2.text = string.Empty;
    }

    /// <summary>
    /// iTween calls this by its string name. Renaming it silently stops the name-form fade.
    /// </summary>
    void NamePartUpdate(float _dt)
    {
        namePart.alpha = _dt;
    }

    /// <summary>
    /// In Part_1 it hides the first prologue panel. In Part_2 it leaves everything as is.
    /// </summary>
    public void OffPrologueObj()
    {
        switch(currentState)
        {
            case State.Part_1:
                prologue_1.SetActive(false);
                break;
            case State.Part_2:
                break;
        }
    }
    /// <summary>
    /// iTween callback for the cover line; the tweened value is used directly as fillAmount.
    /// </summary>
    void OnUpdate(float dt)
    {
        coverLine.fillAmount = dt;
    }

    /// <summary>
    /// iTween callback that drives the end overlay's alpha.
    /// </summary>
    void OnUpdate2(float dt)
    {
        endPart.alpha = dt;
    }

    /// <summary>
    /// Places and loads the minicut sprite from the given name and resizes it to the sprite's
    /// native size. It then fades alpha to 1 while MoveFrom slides it in from 15 units to the
    /// right. The fade starts from the current alpha, so the minicut should already be faded out.
    /// Returns _time so callers can wait for it.
    /// </summary>
    float MinicutOn(Vector2 _pos, string _minicutName, float _time)
    {
        minicut.rectTransform.anchoredPosition = _pos;
        minicut.sprite = Resources.Load<Sprite>($"UI/mini_{_minicutName}");
        minicut.SetNativeSize();
        iTween.ColorTo(minicut.gameObject, iTween.Hash("alpha", 1.0f, "time", _time, "easetype", iTween.EaseType.easeInOutCubic));
        iTween.MoveFrom(minicut.gameObject, iTween.Hash("x", minicut.rectTransform.anchoredPosition.x + 15.0f, "islocal", true, "time", _time, "easetype", iTween.EaseType.easeInOutCubic));
        return _time;
    }
    /// <summary>
    /// Fades only alpha to 0; position and sprite are left for the next MinicutOn to replace.
    /// Returns _time.
    /// </summary>
    float MinicutOff(float _time)
    {
        iTween.ColorTo(minicut.gameObject, iTween.Hash("alpha", 0.0f, "time", _time, "easetype", iTween.EaseType.easeInOutCubic));
        return _time;
    }
    /// <summary>
    /// Chooses the square or round box sprite, sets the text and position at once, then fades the
    /// box group from 0 to 1. Callers fade the box out first so the jump to the new position is not
    /// seen. Returns _time.
    /// </summary>
    float TextBoxOn(Vector2 _pos, string _ment, float _time, bool _isSqure = false)
    {
        if(!_isSqure)
        {
            p3_boxImg.sprite = Resources.Load<Sprite>("UI/talk_p8_05");
        }
        else
        {
            p3_boxImg.sprite = Resources.Load<Sprite>("UI/talk_p8_04");
        }
        p3_BoxText.text = _ment;
        p3_Box_rect.anchoredPosition = _pos;
        iTween.ValueTo(p3_BoxText.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", _time, "easetype", iTween.EaseType.easeInOutCubic, "onupdatetarget", gameObject, "onupdate", "OnUpdateText"));
        return _time;
    }
    /// <summary>
    /// Fades the box group from 1 to 0 through the same callback. The text and sprite stay until
    /// the next TextBoxOn.
    /// </summary>
    float TextBoxOff(float _time)
    {
        iTween.ValueTo(p3_BoxText.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", _time, "easetype", iTween.EaseType.easeInOutCubic, "onupdatetarget", gameObject, "onupdate", "OnUpdateText"));
        return _time;
    }
    /// <summary>
    /// Shared iTween callback for both box fades. The value goes to the whole CanvasGroup, so the
    /// sprite and text fade together.
    /// </summary>
    void OnUpdateText(float _dt)
    {
        p3_Box.alpha = _dt;
    }

    /// <summary>
    /// Resets the overlay to transparent before loading the indexed picture, then fades it to full
    /// alpha over _time. Returns _time for the caller's wait.
    /// </summary>
    float ChangeGirlBG_2(float _time, int _idx)
    {
        p3_bgGirl_2.color = alphaColor;
        p3_bgGirl_2.sprite = Resources.Load<Sprite>($"UI/prologue{_idx}");
        iTween.ColorTo(p3_bgGirl_2.gameObject, iTween.Hash("alpha", 1.0f, "time", _time, "easetype", iTween.EaseType.easeInOutCubic));
        return _time;
    }

    /// <summary>
    /// Sets the base picture instantly. It is called after the overlay is opaque, so the change is
    /// hidden.
    /// </summary>
    void ChangeGirlBG_1(int _idx)
    {
        p3_bgGirl_1.sprite = Resources.Load<Sprite>($"UI/prologue{_idx}");
    }
}
