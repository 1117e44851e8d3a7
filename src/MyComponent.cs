/*
 * On start, appends a line holding MyName and JustSomething to the text of the GUIText on the
 * object named "GUI Text".
 */
using UnityEngine;

public class MyComponent : MonoBehaviour
{
    public int JustSomething = 0;
    public string MyName;


    void Start ()
    {
        GUIText objText = GameObject.Find("GUI Text").GetComponent<GUIText>();
        string strDetails = objText.text;
        // Appends to the existing text rather than replacing it.
        objText.text = strDetails + "\nComponent started! " + MyName + " [" + JustSomething + "]";
    }

}
