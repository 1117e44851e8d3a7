/*
 * Base component for a layer that can point back to a parent scene; ending the layer clears that
 * link, and a back press ends it by default.
 */
using UnityEngine;

public class BCLayer : MonoBehaviour {
    public int groupId = 0;

    BCScene _parentScene;

    public BCScene parentScene {
        get {
            return _parentScene;
        }
        set {
            _parentScene = value;
        }
    }

    public bool backKeyEnable = true;

    public virtual void StartLayer() { }

    public virtual void EndLayer() {
        if (parentScene != null) {
            parentScene = null;
        }
    }

    public virtual void BackPressed() {
        EndLayer();
    }


}
