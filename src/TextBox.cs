/*
 * Speech box placed from a command of the form "Shape_Row_Column". SetBox sets the sprite and size
 * for a square or circle and positions the box, rotated by -90 degrees when _isRight is set. It
 * then sets the text and fades the box in. ResetBox fades it out and calls ResetValue, which Awake
 * also uses, to clear the type, text and sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextBox : MonoBehaviour
{
    public Text text;
    public Image textBox;
    public CanvasGroup group;

    public enum Type
    {
        None,
        Circle,
        Square,
    }
    public Type currentType = Type.None;

    private Vector2 squareSize = new Vector2(255f, 180f);
    private Vector2 circleSize = new Vector2(340f, 206f);
    /// <summary>
    /// Column offsets chosen by the third field. pos gives x in the normal layout, and pos2 gives y
    /// in the rotated layout.
    /// </summary>
    private int[] pos = { -190, 0, 190 };
    private int[] pos2 = { 440, 0, -440 };
    private char[] splitChar = { '_' };

    private void Awake()
    {
        ResetValue();
    }

    public void SetBox(string _command, string _stringValue, bool _isRight = false)
    {
        string[] commands = _command.Split(splitChar);

        // A wrong part count is only logged, and the code still goes on to read commands[1] and
        // commands[2].
        if (commands.Length != 3)
            CommonFunc.BraravoDebug(string.Format("텍스트 박스 XML 문자열이 정확하게 입력되지 않았습니다.\n 입력 문자열 : {0}", _command));

        // For example, "S_T_0" gives a 255x180 square at (-190, 440).
        if (commands[0] == "S")
        {
            textBox.sprite = Resources.Load<Sprite>("UI/talk_p8_04");
            textBox.rectTransform.sizeDelta = squareSize;
            text.rectTransform.sizeDelta = squareSize - new Vector2(10f, 10f);
            currentType = Type.Square;
        }
        else if (commands[0] == "C")
        {
            textBox.sprite = Resources.Load<Sprite>("UI/talk_p8_05");
            textBox.rectTransform.sizeDelta = circleSize;
            text.rectTransform.sizeDelta = circleSize - new Vector2(10f, 10f);
            // Resets the box to the sprite's native size, replacing the circleSize set just above;
            // the text area keeps its size.
            textBox.SetNativeSize();
            currentType = Type.Circle;
        }
        else
            CommonFunc.BraravoDebug("S 또는 C의 문자열이 입력되지 않았습니다.");


        if (!_isRight)
        {
            textBox.rectTransform.localRotation = Quaternion.Euler(0, 0, 0);

            if (commands[1] == "T")
                textBox.rectTransform.anchoredPosition = new Vector2(pos[int.Parse(commands[2])], 440f);
            else if (commands[1] == "M")
                textBox.rectTransform.anchoredPosition = new Vector2(pos[int.Parse(commands[2])], 180f);
            else if (commands[1] == "B")
                textBox.rectTransform.anchoredPosition = new Vector2(pos[int.Parse(commands[2])], -80f);
            else
                CommonFunc.BraravoDebug("T 또는 M또는 B의 문자열이 입력되지 않았습니다.");
        }
        else
        {
            // Rotated, the row picks x (T 190, M 0, B -190) and the column picks y from pos2. For
            // example, "C_M_2" goes to (0, -440).
            textBox.rectTransform.localRotation = Quaternion.Euler(0, 0, -90);

            if (commands[1] == "T")
                textBox.rectTransform.anchoredPosition = new Vector2(190f, pos2[int.Parse(commands[2])]);
            else if (commands[1] == "M")
                textBox.rectTransform.anchoredPosition = new Vector2(0, pos2[int.Parse(commands[2])]);
            else if (commands[1] == "B")
                textBox.rectTransform.anchoredPosition = new Vector2(-190f, pos2[int.Parse(commands[2])]);
            else
                CommonFunc.BraravoDebug("T 또는 M또는 B의 문자열이 입력되지 않았습니다.");
        }

        // A null text is logged, and the previous text stays in place.
        if (_stringValue != null)
            text.text = _stringValue;
        else
            CommonFunc.BraravoDebug("StringValue의 문자열이 입력되지 않았습니다.");

        // Stopping the running tweens, children included, cancels a fade-out and its ResetValue
        // before the fade-in starts from 0.
        iTween.Stop(gameObject, true);
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0f,
            "to", 1f,
            "time", 0.5f,
            "easetype", iTween.EaseType.easeInSine,
            "onupdatetarget", gameObject,
            "onupdate", "OnUpdateCallBack"
            ));
    }

    public void ResetBox()
    {
        iTween.Stop(gameObject, true);
        // ResetValue runs only if this fade finishes; a later SetBox stops it first.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 1f,
            "to", 0f,
            "time", 0.3f,
            "easetype", iTween.EaseType.easeInSine,
            "oncomplete", "ResetValue",
            "oncompletetarget", gameObject,
            "onupdatetarget", gameObject,
            "onupdate", "OnUpdateCallBack"
            ));
    }

    public void ResetValue()
    {
        currentType = Type.None;
        text.text = null;
        textBox.sprite = null;
        group.alpha = 0f;
    }

    private void OnUpdateCallBack(float _value)
    {
        group.alpha = _value;
    }
}
