/*
 * Gets the Reporter on this object in Awake, then passes each OnGUI call to its OnGUIDraw.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour
{
    Reporter reporter;

    void Awake ()
    {
        reporter = gameObject.GetComponent<Reporter>();
    }

    void OnGUI ()
    {
        reporter.OnGUIDraw();
    }
}
