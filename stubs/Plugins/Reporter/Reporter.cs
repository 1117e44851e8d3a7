// Stand-in for the Unity Logs Viewer's Reporter component: nothing to draw without a screen.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public void OnGUIDraw() { }
}
