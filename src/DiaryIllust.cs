/*
 * Loads an illustration sprite named from illustIndex from the bundle manager at Start. When
 * invoked, it opens the diary zoom layer for that index with the tag i.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiaryIllust : MonoBehaviour
{
    [SerializeField]
    private Image illust;

    [SerializeField]
    private string illustIndex;

    void Start()
    {
        illust.sprite = Singleton<rBundleManager>.Instance.getObjectSubAssets(string.Format("bg_{0}", illustIndex), typeof(Sprite), 1) as Sprite;
    }

    public void ExecuteIllust()
    {
        Singleton<LayerManager>.Instance.UseLayer(LayerType.DIARY_ZOOMIN, new DataStruct(0, 0, "i", illustIndex));
    }
}
