/*
 * Holds a button's image and label and resets them, the image to transparent white and the label
 * to a fixed hex color.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackageBtn : MonoBehaviour
{
    public Image img;
    public Text text;

    private void Awake()
    {
    }
    
    public void InitColor()
    {
        img.color = new Color(1.0f, 1.0f, 1.0f, 0f);
        text.color = CommonFunc.GetColor("58300A00");
    }
}
