/*
 * Sets each graphic in target to targetAlpha, keeping its RGB, whenever Init is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitColor : MonoBehaviour
{
    public Graphic[] target;

    public float targetAlpha;

    public void Init()
    {
        for (int i = 0; i < target.Length; i++)
        {
            target[i].color = new Color(target[i].color.r, target[i].color.g, target[i].color.b, targetAlpha);
        }
    }
}
