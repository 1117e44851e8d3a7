/*
 * Works like the illustration cell but for a minicut sprite. It is loaded by name from the bundle
 * manager at Start and opened in the diary zoom layer with the tag m.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiaryMinicut : MonoBehaviour {

    [SerializeField]
    private Image minicut;

    [SerializeField]
    private string minicutIndex;

    void Start()
    {
        minicut.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("minicut_{0}", minicutIndex), typeof(Sprite)) as Sprite;
    }

    public void ExecuteMinicut()
    {
        Singleton<LayerManager>.Instance.UseLayer(LayerType.DIARY_ZOOMIN, new DataStruct(0, 0, "m", minicutIndex));
    }
}
