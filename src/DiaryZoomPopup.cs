/*
 * Shows a diary picture full screen, loaded by name from rBundleManager. It is either a minicut
 * over a fade background or an illustration, and a toggle hides or shows the surrounding UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiaryZoomPopup : Layer 
{
    [SerializeField] private Image minicut;
    [SerializeField] private Image fadeBG;
    [SerializeField] private Image illust;
    [SerializeField] private CanvasGroup backCanvas;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);

        // Every opening starts with the UI visible, whatever state the last toggle left.
        backCanvas.alpha = 1;
        backCanvas.blocksRaycasts = true;

        // "m" loads minicut_<stringData_2> and "i" loads bg_<stringData_2>. Any other value leaves
        // the images as they were.
        if(ds.stringData_1 == "m")
        {
            minicut.gameObject.SetActive(true);
            fadeBG.gameObject.SetActive(true);
            illust.gameObject.SetActive(false);
            minicut.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("minicut_{0}",ds.stringData_2)
                , typeof(Sprite)) as Sprite;
        }
        else if(ds.stringData_1 == "i")
        {
            minicut.gameObject.SetActive(false);
            fadeBG.gameObject.SetActive(false);
            illust.gameObject.SetActive(true);
            illust.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("bg_{0}", ds.stringData_2)
                , typeof(Sprite)) as Sprite;
        }
    }

    public void UIOnOff()
    {
        // The exact compare to 1 holds because alpha is only ever set to 0 or 1 here; raycasts are
        // blocked only while the UI is visible.
        if(backCanvas.alpha == 1)
        {
            backCanvas.alpha = 0;
            backCanvas.blocksRaycasts = false;
        }
        else
        {
            backCanvas.alpha = 1;
            backCanvas.blocksRaycasts = true;
        }
    }
}
