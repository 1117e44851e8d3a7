/*
 * Base scene component that keeps a key-value data dictionary handed in at start and routes layer
 * requests and back presses to the LayerManager singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class BCScene : MonoBehaviour {
    Dictionary<string, object> _datas;

    Coroutine _waitLayerCoroutine;

    public float waitLayerTime = 0.1f;

    public virtual void StartWithData(Dictionary<string, object> datas) {
        _datas = datas;
    }

    /// <summary>
    /// Returns null both when no data was given and when the key is absent, so callers cannot tell
    /// a stored null from a missing key.
    /// </summary>
    public virtual object GetData(string key) {
        if (_datas == null) {
            return null;
        }

        if (_datas.ContainsKey(key) == true) {
            return _datas[key];
        }


        return null;
    }

    public virtual void AddLayer(LayerType _layerType, DataStruct _dataStruct) {
        LayerManager.Instance.UseLayer(_layerType, _dataStruct);
    }

    public virtual void RemoveLayer() {
        LayerManager.Instance.ReturnLayer();
    }

    public void RemoveLayerAll() {
    }

    public virtual void BackPressed() {
        if (LayerManager.Instance.ActiveLayerCount() > 0) {
            LayerManager.Instance.BackPressed();
        } else {
            EndScene();
        }
    }

    public virtual void EndScene() { }

    public virtual void RefreshScene() { }

}
