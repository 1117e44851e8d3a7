/*
 * Animates a child Character between fixed stage slots with iTween, tweening local position, scale
 * and the CanvasGroup's alpha. MoveDirection is the entry point. It snaps straight to the target
 * slot when an earlier move is still flagged as running or when asked for "now", and otherwise
 * picks a tween from the (from, to) pair. isMove marks a running move: it is set when a move
 * starts and cleared by the MoveFalse or CompleteFunc callbacks that iTween calls by name when a
 * tween ends. Exits end in CompleteFunc, which blanks the portrait and parks it at Values.leftOut,
 * and each call brings the object to the front and records its target in prevDirection.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterAnimator : MonoBehaviour
{
    public AnimationType type;

    [HideInInspector]
    public Character character;

    /// <summary>
    /// True from the start of a move until a completion callback clears it; MoveDirection reads it
    /// to decide whether to cut a running move short.
    /// </summary>
    public bool isMove;

    private RectTransform rectTrans;

    private CanvasGroup canvasGroup;

    [SerializeField]
    private AnimationController controller;

    /// <summary>
    /// Awake lowers this to 1.5 - 0.35 = 1.15, the duration in seconds of most position and scale
    /// tweens here.
    /// </summary>
    private float speed = 1.5f;

    /// <summary>
    /// Last target given to MoveDirection; it is NONE until the first call, so that call can never
    /// take the interrupt branch.
    /// </summary>
    private Direction prevDirection = Direction.NONE;

    /// <summary>
    /// Reads and writes the child Character's type, so it works only after Awake has found that
    /// Character.
    /// </summary>
    public CharacterType chaType
    {
        set { character.type = value; }
        get { return character.type; }
    }

    void Awake()
    {
        character = GetComponentInChildren<Character>();
        rectTrans = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();

        speed -= 0.35f;
    }

    /// <summary>
    /// Tweens local position; MoveFalse on this object clears isMove when the tween ends.
    /// </summary>
    public void Move(Vector3 _pos, float _delay, iTween.EaseType _type)
    {
        isMove = true;
        //최종위치로 이동합니다.
        iTween.MoveTo(gameObject, iTween.Hash("position", _pos, "islocal", true, "delay", _delay, "time", speed, "easeType", _type, "oncomplete", "MoveFalse", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// The caller picks the completion callback and its target, so isMove is cleared only if that
    /// callback does it, as CompleteFunc does.
    /// </summary>
    public void Move(Vector3 _pos, float _delay, string _func, GameObject _go, iTween.EaseType _type)
    {
        isMove = true;
        //최종위치로 이동합니다.
        iTween.MoveTo(gameObject, iTween.Hash("position", _pos, "delay", _delay, "islocal", true, "time", speed, "easeType", _type, "oncomplete", _func, "oncompletetarget", _go));
    }

    /// <summary>
    /// Has no completion callback and leaves isMove alone.
    /// </summary>
    public void ScaleTo(Vector3 _scale, float _time, float _delay, iTween.EaseType _easeType = iTween.EaseType.easeInOutCubic)
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", _scale, "time", _time, "delay", _delay, "easeType", _easeType));
    }

    /// <summary>
    /// Invoked by iTween through the "MoveFalse" oncomplete name.
    /// </summary>
    private void MoveFalse()
    {
        isMove = false;
    }

    /// <summary>
    /// End point of the exits: blanks the sprites, restores scale and parks at Values.leftOut even
    /// after a right-side exit; alpha stays where the fade left it.
    /// </summary>
    public void CompleteFunc()
    {
        character.ResetCharacter();
        rectTrans.localScale = Vector3.one;
        rectTrans.anchoredPosition = Values.leftOut;
        isMove = false;
    }

    /// <param name="_from">현재 위치</param>
    /// <param name="_to">타겟 위치</param>
    /// <param name="_now">"now"이면 즉시 실행</param>
    /// <param name="_delay">딜레이 시간</param>
    public void MoveDirection(Direction _from, Direction _to, string _now, float _delay = 0f, bool _zoomIn = false)
    {
        //이동중일때 (각 위치로 이동시)
        if (prevDirection != Direction.NONE && isMove)
        {
            // Runs when a previous move is still flagged: stops the iTweens on this object and its
            // children, then jumps straight to the target, ignoring _from and _now; CenterOut
            // parks at Values.leftOut with alpha 0.
            iTween.Stop(gameObject, true);
            switch (_to)
            {
                case Direction.LeftOut:
                    canvasGroup.alpha = 0;
                    rectTrans.localScale = Vector3.one;
                    rectTrans.anchoredPosition = Values.leftOut;
                    break;
                case Direction.Left:
                    canvasGroup.alpha = 1;
                    rectTrans.localScale = Vector3.one;
                    rectTrans.anchoredPosition = Values.left;
                    break;
                case Direction.Center:
                    canvasGroup.alpha = 1;

                    if (_zoomIn)
                    {
                        // A zoomed centre sits lower by a tenth of the body height: an 800-unit
                        // body puts it 80 units below Values.center, at 1.35 scale.
                        rectTrans.anchoredPosition = Values.center + new Vector2(0f, character.GetBodyHeight * -0.1f);
                        rectTrans.localScale = new Vector3(1.35f, 1.35f, 1.35f);
                    }
                    else
                    {
                        rectTrans.localScale = Vector3.one;
                        rectTrans.anchoredPosition = Values.center;
                    }
                    break;
                case Direction.Right:
                    canvasGroup.alpha = 1;
                    rectTrans.localScale = Vector3.one;
                    rectTrans.anchoredPosition = Values.right;
                    break;
                case Direction.RightOut:
                    canvasGroup.alpha = 0;
                    rectTrans.localScale = Vector3.one;
                    rectTrans.anchoredPosition = Values.rightOut;
                    break;
                case Direction.CenterOut:
                    canvasGroup.alpha = 0;
                    rectTrans.localScale = Vector3.one;
                    rectTrans.anchoredPosition = Values.leftOut;
                    break;
            }
            isMove = false;
        }
        //이동이 끝났을때
        else if (_now == null)
        {
            // Set before the pair is matched, so a (from, to) pair that matches no case starts no
            // tween, isMove stays true, and the next call takes the interrupt branch.
            isMove = true;

            #region 등장
            if (_from == Direction.LeftOut && _to == Direction.Left)
            {
                rectTrans.anchoredPosition = Values.leftOut;
                Move(Values.left, _delay, iTween.EaseType.easeInOutCubic);
                // The fade-in uses its own fixed 0.25 second delay and 0.5 second length, whatever
                // _delay is.
                iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "delay", 0.25f, "onupdatetarget", gameObject, "onupdate", "OnUpdate",
                    "easeType", iTween.EaseType.easeInOutCubic));
            }
            else if (_from == Direction.RightOut && _to == Direction.Right)
            {
                rectTrans.anchoredPosition = Values.rightOut;
                Move(Values.right, _delay, iTween.EaseType.easeInOutCubic);
                iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "delay", 0.25f, "onupdatetarget", gameObject, "onupdate", "OnUpdate",
                    "easeType", iTween.EaseType.easeInOutCubic));
            }
            #endregion
            #region 이동
            else if (_from == Direction.Left && _to == Direction.Right)
            {
                rectTrans.anchoredPosition = Values.left;
                Move(Values.right, _delay, iTween.EaseType.easeInOutCubic);
            }
            else if (_from == Direction.Right && _to == Direction.Left)
            {
                rectTrans.anchoredPosition = Values.right;
                Move(Values.left, _delay, iTween.EaseType.easeInOutCubic);
            }
            #endregion
            #region 센터로 이동
            else if (_from == Direction.Left && _to == Direction.Center)
            {
                rectTrans.anchoredPosition = Values.left;
                if (_zoomIn)
                {
                    // The zoomed approach ignores _delay, and scale and move run together for
                    // speed seconds; only the move's completion clears isMove.
                    ScaleTo(new Vector3(1.35f, 1.35f, 1.35f), speed, 0f);
                    iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(Values.center.x, Values.center.y + (character.GetBodyHeight * -0.1f), 0f), "time", speed, "easetype", iTween.EaseType.easeInOutCubic,
                            "islocal", true, "oncomplete", "MoveFalse", "oncompletetarget", gameObject));
                }
                else
                {
                    Move(Values.center, _delay, iTween.EaseType.easeInOutCubic);
                }
            }
            else if (_from == Direction.Right && _to == Direction.Center)
            {
                rectTrans.anchoredPosition = Values.right;
                if (_zoomIn)
                {
                    ScaleTo(new Vector3(1.35f, 1.35f, 1.35f), speed, 0f);
                    iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(Values.center.x, Values.center.y + character.GetBodyHeight * -0.1f, 0f), "time", speed, "easetype", iTween.EaseType.easeInOutCubic,
                        "islocal", true, "oncomplete", "MoveFalse", "oncompletetarget", gameObject));
                }
                else
                {
                    Move(Values.center, _delay, iTween.EaseType.easeInOutCubic);
                }
            }
            #endregion
            #region 센터에서의 이동
            else if (_from == Direction.Center && _to == Direction.Left)
            {
                // Scale returns to one in step with the move, undoing any zoom from the centre.
                Move(Values.left, _delay, iTween.EaseType.easeInOutCubic);
                ScaleTo(Vector3.one, speed, _delay);
            }
            else if (_from == Direction.Center && _to == Direction.Right)
            {
                Move(Values.right, _delay, iTween.EaseType.easeInOutCubic);
                ScaleTo(Vector3.one, speed, _delay);
            }
            #endregion
            #region 퇴장
            else if (_from == Direction.CenterOut && _to == Direction.Center)
            {
                // The character appears at the centre fully transparent and in front of its
                // siblings.
                rectTrans.anchoredPosition = Values.center;
                canvasGroup.alpha = 0;
                rectTrans.SetAsLastSibling();
                if (_zoomIn)
                {
                    iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.35f, 1.35f, 1.35f), "time", speed, "easeType", iTween.EaseType.easeInOutCubic));
                    // Tweens only y, to -0.1 times the body height on its own rather than added to
                    // Values.center.y; x stays where it is.
                    iTween.MoveTo(gameObject, iTween.Hash("y", character.GetBodyHeight * -0.1f, "islocal", true, "time", speed
                        , "easeType", iTween.EaseType.easeInOutCubic, "oncomplete", "MoveFalse", "oncompletetarget", gameObject));
                }
                else
                {
                    // ScaleFrom grows the object from 0.9 up to its current scale.
                    iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0.9f, 0.9f, 0.9f), "time", speed, "easeType", iTween.EaseType.easeInOutCubic));
                }
                // Runs alpha from 0 to speed (1.15) in 0.35 seconds; its MoveFalse clears isMove
                // then, while the 1.15 second scale tween is still running.
                iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", speed, "time", 0.35f, "onupdatetarget", gameObject, "onupdate", "OnUpdate", "oncomplete", "MoveFalse",
                    "oncompletetarget", gameObject, "easeType", iTween.EaseType.easeInOutCubic));
            }
            else if (_from == Direction.Center && _to == Direction.CenterOut)
            {
                if (_zoomIn)
                {
                    iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", speed, "easeType", iTween.EaseType.easeInOutCubic, "oncomplete", "CompleteFunc",
                        "oncompletetarget", gameObject));
                    // Goes back up to the centre's height, undoing the lowered zoom position before
                    // the reset.
                    iTween.MoveTo(gameObject, iTween.Hash("y", Values.center.y, "islocal", true, "time", speed
                        , "easeType", iTween.EaseType.easeInOutCubic, "oncomplete", "MoveFalse", "oncompletetarget", gameObject));
                }
                else
                {
                    iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", speed, "easeType", iTween.EaseType.easeInOutCubic, "oncomplete", "CompleteFunc",
                        "oncompletetarget", gameObject));
                }
                // The fade-out finishes in 0.35 seconds and clears isMove early; CompleteFunc on
                // the scale tween does the reset once scale reaches one.
                iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.35f, "onupdatetarget", gameObject, "onupdate", "OnUpdate", "oncomplete", "MoveFalse",
                    "oncompletetarget", gameObject, "easeType", iTween.EaseType.easeInOutCubic));
            }
            else if (_from == Direction.Right && _to == Direction.RightOut)
            {
                rectTrans.anchoredPosition = Values.right;

                // CompleteFunc replaces MoveFalse here, so reaching the off-screen slot also
                // blanks and parks the character.
                Move(Values.rightOut, _delay, "CompleteFunc", gameObject, iTween.EaseType.easeInOutCubic);
                iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.35f, "onupdatetarget", gameObject, "onupdate", "OnUpdate",
                    "easeType", iTween.EaseType.easeInOutCubic));
            }
            else if (_from == Direction.Left && _to == Direction.LeftOut)
            {
                rectTrans.anchoredPosition = Values.left;

                Move(Values.leftOut, _delay, "CompleteFunc", gameObject, iTween.EaseType.easeInOutCubic);
                iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.35f, "onupdatetarget", gameObject, "onupdate", "OnUpdate",
                    "easeType", iTween.EaseType.easeInOutCubic));
            }
            #endregion
        }
        //바로 이동
        else if (_now.ToLower() == "now")
        {
            // Reached only for a non-null _now equal to "now", ignoring case; any other non-null
            // string changes nothing but the sibling order and prevDirection below.
            iTween.Stop(gameObject, true);
            switch (_to)
            {
                case Direction.LeftOut:
                    canvasGroup.alpha = 0;
                    rectTrans.localScale = Vector3.one;
                    rectTrans.anchoredPosition = Values.leftOut;
                    break;
                case Direction.Left:
                    canvasGroup.alpha = 1;
                    rectTrans.localScale = Vector3.one;
                    rectTrans.anchoredPosition = Values.left;
                    break;
                case Direction.Center:
                    canvasGroup.alpha = 1;

                    if (_zoomIn)
                    {
                        rectTrans.anchoredPosition = Values.center + new Vector2(0f, character.GetBodyHeight * -0.1f);
                        rectTrans.localScale = new Vector3(1.35f, 1.35f, 1.35f);
                    }
                    else
                    {
                        rectTrans.localScale = Vector3.one;
                        rectTrans.anchoredPosition = Values.center;
                    }

                    break;
                case Direction.Right:
                    canvasGroup.alpha = 1;
                    rectTrans.localScale = Vector3.one;
                    rectTrans.anchoredPosition = Values.right;
                    break;
                case Direction.RightOut:
                    canvasGroup.alpha = 0;
                    rectTrans.localScale = Vector3.one;
                    rectTrans.anchoredPosition = Values.rightOut;
                    break;
                case Direction.CenterOut:
                    canvasGroup.alpha = 0;
                    rectTrans.localScale = Vector3.one;
                    rectTrans.anchoredPosition = Values.leftOut;
                    break;
            }
            isMove = false;
        }
        // Runs on each call, so the character directed last draws above its siblings.
        rectTrans.SetAsLastSibling();
        prevDirection = _to;
    }

    /// <summary>
    /// Takes each frame's value from the ValueTo fades as the CanvasGroup alpha.
    /// </summary>
    public void OnUpdate(float _value)
    {
        canvasGroup.alpha = _value;
    }
}
