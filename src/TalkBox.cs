/*
 * Dialogue box with a speaker name tag and a line of text. SetTalkBox fades the box in when
 * needed. It colors and skins the tag by speaker group (the heroine, the four boys, or anyone
 * else) and shows the line either at once or letter by letter. TalkBoxOff fades the box out, and
 * its update callback deactivates the object on reaching zero alpha. TalkBoxOffNow does the same
 * at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TalkBox : MonoBehaviour
{
    public Image nameTagImg;
    public Text nameText;
    public Text mentText;
    public GameObject nextSign;

    private Color heroineNameColor;
    private Color partnerNameColor;
    private Color extraNameColor;

    private CanvasGroup canvasGroup;
    /// <summary>
    /// Handle to the running typing coroutine, or null when no line is being typed.
    /// </summary>
    private Coroutine typingCoroutine;

    private void Awake()
    {
        heroineNameColor = CommonFunc.GetColor("58300AFF");
        partnerNameColor = CommonFunc.GetColor("265F55FF");
        extraNameColor = CommonFunc.GetColor("4E5F26FF");
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void SetTalkBox(string _name, string _ment, bool _useNameTag = true, bool isTypingEffect = false)
    {
        // Fades in only when hidden or fading. A box that is fully visible just has its text
        // swapped, with no flicker.
        if (gameObject.activeSelf.Equals(false) || canvasGroup.alpha < 1)
        {
            // Stops a running fade-out, whose OnUpdate would otherwise deactivate the box at alpha
            // 0; the fade-in goes on from the alpha it has reached.
            iTween.Stop(gameObject);
            // An inactive box starts from 0 whatever alpha it kept. An active, partly faded box
            // continues from its current alpha.
            float from = gameObject.activeSelf ? canvasGroup.alpha : 0f;

            gameObject.SetActive(true);

            iTween.ValueTo(gameObject, iTween.Hash(
                "from", from,
                "to", 1f,
                "time", 0.2f,
                "easetype", iTween.EaseType.easeInOutCubic,
                "onupdatetarget", gameObject,
                "onupdate", "OnUpdate2"
                ));
        }

        // The tag follows _useNameTag, but a null name hides it regardless.
        nameText.enabled = _useNameTag;
        nameTagImg.enabled = _useNameTag;

        if (_name == null)
        {
            nameText.enabled = false;
            nameTagImg.enabled = false;
        }
        else
        {
            // The text color and the tag sprite are both chosen by matching the name against the
            // heroine and the four boy names.
            nameText.text = _name;
            nameText.color = GetTextColor(_name);
            nameTagImg.sprite = GetTagSprite(_name);
        }

        // A line still being typed is stopped, so it can't overwrite the new one.
        if (typingCoroutine != null)
        {
            StopCoroutine(typingCoroutine);
            typingCoroutine = null;
        }

        if (isTypingEffect)
            typingCoroutine = StartCoroutine(TypingText(_ment));
        else
            mentText.text = _ment;
    }

    /// <summary>
    /// Shows the line one letter more at a time.
    /// </summary>
    private IEnumerator TypingText(string _ment)
    {
        // i runs up to and including Length, so the last step shows the whole line. For example,
        // "abc" shows "", "a", "ab" and "abc" over four 0.036 s waits, about 0.14 s in total.
        for (int i = 0; i <= _ment.Length; i++)
        {
            mentText.text = _ment.Substring(0, i);
            yield return new WaitForSeconds(0.036f);
        }
        // Cleared when the typing ends so SetTalkBox won't stop a finished coroutine.
        typingCoroutine = null;
    }

    public void NextSignOnOff(bool active)
    {
        nextSign.SetActive(active);
    }

    public Color GetTextColor(string _name)
    {
        // Needs an exact match. Any name that is neither the heroine nor one of the four boys gets
        // the extra color.
        if (_name.CompareTo(Strings.GetCharacterName(CharacterType.Heroine)) == 0)
            return heroineNameColor;
        else if (_name.CompareTo(Strings.Boy1_Name) == 0 ||
                _name.CompareTo(Strings.Boy2_Name) == 0 ||
                _name.CompareTo(Strings.Boy3_Name) == 0 ||
                _name.CompareTo(Strings.Boy4_Name) == 0)
            return partnerNameColor;

        return extraNameColor;
    }

    public Sprite GetTagSprite(string _name)
    {
        if (_name.CompareTo(Strings.GetCharacterName(CharacterType.Heroine)) == 0)
            return Resources.Load<Sprite>("UI/talk_p8_02_1");
        else if (_name.CompareTo(Strings.Boy1_Name) == 0 ||
            _name.CompareTo(Strings.Boy2_Name) == 0 ||
            _name.CompareTo(Strings.Boy3_Name) == 0 ||
            _name.CompareTo(Strings.Boy4_Name) == 0)
            return Resources.Load<Sprite>("UI/talk_p8_02_2");

        return Resources.Load<Sprite>("UI/talk_p8_02_3");
    }

    public void TalkBoxOff()
    {
        // A box that is already transparent is left alone. Otherwise the fade always starts from
        // 1, not from the current alpha.
        if (canvasGroup.alpha == 0) return;

        // Stops a fade-in that is still running so it cannot pull the alpha back up.
        iTween.Stop(gameObject);

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 1f,
            "to", 0f,
            "time", 0.3f,
            "easetype", iTween.EaseType.easeInSine,
            "onupdatetarget", gameObject,
            "onupdate", "OnUpdate"
            ));
    }

    public void TalkBoxOffNow()
    {
        iTween.Stop(gameObject);

        canvasGroup.alpha = 0f;
        gameObject.SetActive(false);
    }

    private void OnUpdate(float _value)
    {
        canvasGroup.alpha = _value;
        // The object is deactivated only when the alpha lands exactly on 0, which happens on the
        // tween's last update.
        if (canvasGroup.alpha == 0) gameObject.SetActive(false);
    }

    private void OnUpdate2(float _value)
    {
        // Used for fading in; unlike OnUpdate, it never deactivates the box.
        canvasGroup.alpha = _value;
    }
}
