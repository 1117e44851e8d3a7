using UnityEngine;

/// <summary>
/// Base of every popup. LayerManager opens it with StartLayer and closes it with EndLayer; the
/// prefab under Resources/POPUP/ sets layerType.
/// </summary>
public class Layer : BCLayer
{
    public LayerType layerType;

    public RectTransform rectTrans
    {
        get { return transform as RectTransform; }
    }

    public CanvasGroup canvasGroup
    {
        get { return GetComponent<CanvasGroup>(); }
    }

    /// <summary>
    /// Shows the popup on top of the others. Init runs first on every open, so a popup that sets
    /// its view there (GoldChargePopup's gold) shows current values.
    /// </summary>
    public virtual void StartLayer(DataStruct ds)
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        Init();
    }

    public override void EndLayer()
    {
        gameObject.SetActive(false);
        base.EndLayer();
    }

    /// <summary>
    /// Closes this popup as the back key does: LayerManager.BackPressed honours backKeyEnable and
    /// moves it from activeLayer to waitLayer. Only the top popup is closed, so a second call, or
    /// a call from a popup already closed, leaves the others open.
    /// </summary>
    public virtual void BackBtn()
    {
        var active = Singleton<LayerManager>.Instance.activeLayer;
        if (active.Count > 0 && active[active.Count - 1] == this)
        {
            Singleton<LayerManager>.Instance.BackPressed();
        }
    }

    public virtual void RefreshLayer()
    {
    }

    public virtual void Init()
    {
    }
}
