/*
 * Shows a bundle background named "bg_" plus an index on one image, with isUse tracking whether it
 * is showing. OffBG clears the sprite and hides the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class HorizontalDirect : MonoBehaviour
{
    //백그라운드 이미지
    [SerializeField]
    Image bg;

    //사용중인지 확인
    public bool isUse;

    //백그라운드를 바꾼다.
    public void ChangeBG(int _bgIdx)
    {
        bg.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("bg_{0}", _bgIdx), typeof(Sprite)) as Sprite;
        bg.enabled = true;
        isUse = true;
    }

    //백그라운드를 꺼준다.
    public void OffBG()
    {
        isUse = false;
        bg.sprite = null;
        bg.enabled = false;
    }
}
