/*
 * Resets a tab's label to one of two hex colors and sets its image to transparent white; Init and
 * InitMyPage differ only in the label color.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveObserveTab : MonoBehaviour
{
    public Text text;
    public Image img;

    public void Init()
    {
        text.color = CommonFunc.GetColor("3B555400");
        img.color = new Color(1.0f, 1.0f, 1.0f, 0f);
    }

    public void InitMyPage()
    {
        text.color = CommonFunc.GetColor("8D405700");
        img.color = new Color(1.0f, 1.0f, 1.0f, 0f);
    }
}
