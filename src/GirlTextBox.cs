/*
 * Pops up a speech box with the given text at one of three preset places, driven by Animator
 * triggers. State stops the Popup and End triggers from repeating.
 */
using UnityEngine;
using UnityEngine.UI;

public class GirlTextBox : MonoBehaviour
{

    private enum State
    {
        NONE,
        POPUP
    }

    private Animator anim;

    public Text text;

    State state;

    RectTransform rectTrans;

    // Use this for initialization
    void Awake()
    {
        anim = GetComponent<Animator>();
        rectTrans = GetComponent<RectTransform>();

    }

    /// <summary>
    /// _fileName picks the place: "Left" x -162, "Center" x 30, "Right" x 162, all at y 444. Any
    /// other string leaves the box where it was, and null only logs. If the box is already up, the
    /// text and place change without firing Popup again.
    /// </summary>
    public void Popup(string _stringValue, string _fileName)
    {
        if (state == State.POPUP)
        {
            if (_fileName == null)
            {
                CommonFunc.BraravoDebug("FileName에 Left, Center, Right의 명령어가 입력되지 않았습니다.");
            }
            else if (_fileName.CompareTo("Left") == 0)
            {
                rectTrans.anchoredPosition = new Vector2(-162f, 444f);
            }
            else if (_fileName.CompareTo("Center") == 0)
            {
                rectTrans.anchoredPosition = new Vector2(30, 444f);
            }
            else if (_fileName.CompareTo("Right") == 0)
            {
                rectTrans.anchoredPosition = new Vector2(162f, 444f);
            }

            text.text = _stringValue;
        }
        else
        {
            if (_fileName == null)
            {
                CommonFunc.BraravoDebug("FileName에 Left, Center, Right의 명령어가 입력되지 않았습니다.");
            }
            else if (_fileName.CompareTo("Left") == 0)
            {
                rectTrans.anchoredPosition = new Vector2(-162f, 444f);
            }
            else if (_fileName.CompareTo("Center") == 0)
            {
                rectTrans.anchoredPosition = new Vector2(30, 444f);
            }
            else if (_fileName.CompareTo("Right") == 0)
            {
                rectTrans.anchoredPosition = new Vector2(162f, 444f);
            }

            state = State.POPUP;
            text.text = _stringValue;
            anim.SetTrigger("Popup");
        }
    }

    public void EndPopup()
    {
        // Fires End only once per popup. Calling it while hidden does nothing.
        if (state == State.POPUP)
        {
            state = State.NONE;
            anim.SetTrigger("End");
        }
    }
}
