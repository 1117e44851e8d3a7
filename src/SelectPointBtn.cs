/*
 * One answer button in a point choice. SetType gives it a label, a score type, the default sprite
 * and colors, and a fresh set of click handlers. Hint highlights the 15-point button only.
 * ResetValue clears the type and label but leaves the handlers in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectPointBtn : MonoBehaviour
{
    private Text text;
    private Image img;
    private Button btn;
    public Image left;
    public Image right;

    public enum Type
    {
        Point_15,
        Point_5,
        Point_3,
        None,
    }
    public Type currentType = Type.None;

    private void Awake()
    {
        text = GetComponentInChildren<Text>();
        img = GetComponent<Image>();
        btn = GetComponent<Button>();
    }

    public void SetType(Type _type, string _text, UnityEngine.Events.UnityAction btnFunc)
    {
        img.sprite = Resources.Load<Sprite>("UI/btn_p8_02");

        currentType = _type;
        text.text = _text;

        left.color = CommonFunc.GetColor("AE986DFF");
        right.color = CommonFunc.GetColor("AE986DFF");

        btn.onClick.RemoveAllListeners();
        // Listeners run in the order they were added, so StoryScene.spType already holds this
        // button's type when btnFunc reads it through SelectPoint.PushBtn.
        btn.onClick.AddListener(() =>
        {
            StoryScene.spType = currentType;
        });
        btn.onClick.AddListener(btnFunc);
    }

    public void Hint()
    {
        // Only the 15-point button changes its look. The others keep their default sprite and
        // colors.
        if (currentType.Equals(Type.Point_15))
        {
            img.sprite = Resources.Load<Sprite>("UI/btn_p8_03");
            left.color = CommonFunc.GetColor("A86C81FF");
            right.color = CommonFunc.GetColor("A86C81FF");
        }
    }

    public void ResetValue()
    {
        currentType = Type.None;
        text.text = string.Empty;
    }
}
