/*
 * Drives an in-game phone chat panel: commands from ExecuteCommand open the panel, add chat
 * bubbles, fade in a received-message notice or scroll to a marked bubble. PageUP and PageDown
 * animate the panel with iTween, routing its alpha through OnUpdateCallBack2 and switching NextBtn
 * between drag and normal modes. Every bubble created is kept in talkList, which ReturnKeyTalk
 * searches to find the scroll target. currentState stops a repeated open or close from restarting
 * its animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhoneTalk : MonoBehaviour
{
    public GameObject boyTalk;
    public GameObject girlTalk;
    public Transform texts;
    public ScrollRect scrollRect;
    public GameObject receiveMessage;

    private CanvasGroup rmCanvasGroup;
    private CanvasGroup canvasGroup;
    private RectTransform rectTrans;
    /// <summary>
    /// Separates the parts of a bubble command "type_name_text".
    /// </summary>
    private char[] splitChar = { '_' };

    /// <summary>
    /// Bubbles in creation order; ReturnKeyTalk returns the first one whose isKey is set.
    /// </summary>
    private List<TalkObj> talkList = new List<TalkObj>();

    public State currentState = State.PageDown;

    void Awake()
    {
        rmCanvasGroup = receiveMessage.GetComponent<CanvasGroup>();
        canvasGroup = GetComponent<CanvasGroup>();
        rectTrans = GetComponent<RectTransform>();
    }

    /// <summary>
    /// Grows the panel from zero scale and fades it in over 0.75s; StartDrag runs only when the
    /// fade completes, so a Stop before then leaves NextBtn in its normal mode.
    /// </summary>
    public void PageUP()
    {
        if (currentState == State.PageUp) return;
        iTween.Stop(gameObject, true);
        rectTrans.localScale = Vector3.zero;
        rmCanvasGroup.alpha = 0f;
        // Zero is the bottom of the scroll view, where the newest bubble sits.
        scrollRect.verticalNormalizedPosition = 0f;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.75f));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.75f, "onupdatetarget", gameObject, "onupdate", "OnUpdateCallBack2",
            "oncompletetarget", gameObject, "oncomplete", "StartDrag"));
        currentState = State.PageUp;
    }

    public void PageDown()
    {
        if (currentState == State.PageDown)
            return;
        iTween.Stop(gameObject, true);
        // Returns NextBtn to normal mode before the close animation starts.
        EndDrag();
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.75f));
        // Alpha fades in 0.35s while scale takes 0.75s, so the panel turns invisible and stops
        // blocking raycasts before it finishes shrinking.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.35f, "onupdatetarget", gameObject, "onupdate", "OnUpdateCallBack2"));
        currentState = State.PageDown;
    }

    public void ResetValues()
    {
        rmCanvasGroup.alpha = 0f;
        scrollRect.verticalNormalizedPosition = 0f;
    }

    /// <summary>
    /// Only the first non-null of left, right and center is used. Center is upper-cased first, so
    /// "scroll" and "SCROLL" match alike. isSkip suppresses both opening the panel and the message
    /// sound.
    /// </summary>
    public void ExecuteCommand(string _left, string _right, string _center, string _key, bool isSkip = false)
    {
        if (_center != null)
            _center = _center.ToUpper();
        if (currentState == State.PageDown && !isSkip)
            PageUP();
        if (_left != null)
        {
            StartCoroutine(AddTalkCo(_left, _key , isSkip));
        }
        else if (_right != null)
        {
            StartCoroutine(AddTalkCo(_right, _key , isSkip));
        }
        else if (_center != null)
        {
            if (_center.CompareTo("NULL") == 0)
            {
                iTween.ValueTo(receiveMessage, iTween.Hash("from", 0f, "to", 1f, "time", 0.75f, "easetype", iTween.EaseType.easeInSine,
                    "onupdatetarget", gameObject, "onupdate", "OnUpdateCallBack"));
            }
            else if (_center.CompareTo("SCROLL") == 0)
            {
                // The key bubble's y is negated and offset by 360, minus 100, floored at -100. For
                // a key at y = -500: 500 + 360 = 860 ≥ 0, giving 760. For y = 400: -40 < 0, giving
                // -100. With no key bubble the position is zero, giving 260.
                iTween.MoveTo(texts.gameObject, iTween.Hash("y", (-ReturnKeyTalk().y + 360f >= 0f) ? -ReturnKeyTalk().y + 360f - 100 : -100f, "islocal", true, "time", 0.7f));
            }
        }
        else
        {
            CommonFunc.BraravoDebug("입력된 명령어가 없습니다.");
        }
    }

    /// <summary>
    /// Synchronous form of AddTalkCo: no sound, and the scroll reset happens at once rather than at
    /// the end of the frame.
    /// </summary>
    void AddTalk(string _command, string _key)
    {
        string[] talk = _command.Split(splitChar);
        switch ((CharacterType)int.Parse(talk[0]))
        {
            case CharacterType.Heroine:
                GameObject girletalk = Instantiate(girlTalk, texts);
                talkList.Add(girletalk.GetComponent<TalkObj>());
                talkList[talkList.Count - 1].SetType((CharacterType)int.Parse(talk[0]), talk[1], talk[2], _key);
                break;
            case CharacterType.Boy_1:
            case CharacterType.Boy_2:
            case CharacterType.Boy_3:
            case CharacterType.Boy_4:
                GameObject boytalk = Instantiate(boyTalk, texts);
                talkList.Add(boytalk.GetComponent<TalkObj>());
                talkList[talkList.Count - 1].SetType((CharacterType)int.Parse(talk[0]), talk[1], talk[2], _key);
                break;
            default:
                CommonFunc.BraravoDebug("폰톡에 캐릭터이름 정상적으로 입력되지 않음");
                break;
        }
        scrollRect.verticalNormalizedPosition = 0f;
    }

    /// <summary>
    /// Adds one bubble from a command "type_name_text", where type is the integer CharacterType.
    /// Throws if the type part is not an integer or, for a known type, the command has fewer than
    /// three parts.
    /// </summary>
    IEnumerator AddTalkCo(string _command, string _key, bool isSkip = false)
    {
        string[] talk = _command.Split(splitChar);
        switch ((CharacterType)int.Parse(talk[0]))
        {
            case CharacterType.Heroine:
                GameObject girletalk = Instantiate(girlTalk, texts);
                talkList.Add(girletalk.GetComponent<TalkObj>());
                talkList[talkList.Count - 1].SetType((CharacterType)int.Parse(talk[0]), talk[1], talk[2], _key);
                break;
            case CharacterType.Boy_1:
            case CharacterType.Boy_2:
            case CharacterType.Boy_3:
            case CharacterType.Boy_4:
                GameObject boytalk = Instantiate(boyTalk, texts);
                talkList.Add(boytalk.GetComponent<TalkObj>());
                talkList[talkList.Count - 1].SetType((CharacterType)int.Parse(talk[0]), talk[1], talk[2], _key);
                break;
            default:
                CommonFunc.BraravoDebug("폰톡에 캐릭터이름 정상적으로 입력되지 않음");
                break;
        }

        // A skipped command adds its bubble silently.
        if (!isSkip)
        {
            SoundManager.Instance.PlayUISfx("Message_1",0.35f) ;
        }
        
        // Delays the scroll reset until the end of the frame, after the new bubble has been laid
        // out.
        yield return new WaitForEndOfFrame();
        scrollRect.verticalNormalizedPosition = 0f;
    }

    /// <summary>
    /// Falls back to Vector2.zero and logs a message if no bubble is marked as the key.
    /// </summary>
    Vector2 ReturnKeyTalk()
    {
        for (int i = 0; i < talkList.Count; i++)
        {
            if (talkList[i].isKey)
            {
                return talkList[i].GetComponent<RectTransform>().anchoredPosition;
            }
        }
        CommonFunc.BraravoDebug("Scroll Key 값을 가진 명령어가 없습니다. Key 명령어를 입력해주세요.");

        return Vector2.zero;
    }

    /// <summary>
    /// Receives the receive-message fade value; the tween runs on receiveMessage but reports to
    /// this object.
    /// </summary>
    void OnUpdateCallBack(float _dt)
    {
        rmCanvasGroup.alpha = _dt;
    }

    void OnUpdateCallBack2(float _dt)
    {
        canvasGroup.alpha = _dt;
        // Raycasts are blocked only at full opacity, so the panel ignores input throughout both
        // fades.
        if (_dt >= 1f)
        {
            canvasGroup.blocksRaycasts = true;
        }
        else
        {
            canvasGroup.blocksRaycasts = false;
        }
    }

    public void VerticalNomalSetZero() { scrollRect.verticalNormalizedPosition = 0f; }
    void StartDrag()
    {
        Singleton<NextBtn>.Instance.SetDragNext();
    }

    void EndDrag()
    {
        Singleton<NextBtn>.Instance.SetNext();
    }

    /// <summary>
    /// PageUp means the panel is shown; PageDown means it is hidden.
    /// </summary>
    public enum State
    {
        PageUp,
        PageDown
    }
}
