/*
 * Shows a line of text in a box set above or below. Repeat calls for the same place fade the text
 * out and back in with the new line. A call for a new place lays out the box and shows the text at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class GradationTextBox : MonoBehaviour
{
    public State currentState = State.NONE;
    public enum State
    {
        UP,
        DOWN,
        NONE
    }

    public Text ment;
    public RectTransform textBox;

    string mentTemp;

    public void SetGradationTextBox(string _ment, State _state)
    {
        this.gameObject.SetActive(true);

        // The new line waits in mentTemp until the 0.4 s fade-out ends, and then FadeIn shows it
        // over 0.8 s. A second call during the fade replaces mentTemp, so only the latest line
        // appears.
        if (currentState == _state)
        {
            mentTemp = _ment;
            iTween.FadeTo(ment.gameObject, iTween.Hash("alpha", 0f, "time", 0.4f, "oncomplete", "FadeIn", "oncompletetarget", this.gameObject));
        }
        else
        {
            // New place: layout is set and the text changes at once with no fade. A fade still
            // running for the old place is stopped, so its FadeIn can't bring back the earlier text.
            iTween.Stop(ment.gameObject);
            ment.color = new Color(ment.color.r, ment.color.g, ment.color.b, 1f);
            switch (_state)
            {
                case State.UP:
                    textBox.anchoredPosition = new Vector2(0, 416);
                    textBox.localRotation = Quaternion.Euler(Vector3.zero);
                    ment.rectTransform.sizeDelta = new Vector2(720, 248);
                    ment.rectTransform.anchoredPosition = new Vector2(0, 457);
                    break;
                case State.DOWN:
                    textBox.anchoredPosition = new Vector2(0, -416);
                    // DOWN flips the box 180 degrees about x and uses a taller text area below the
                    // centre.
                    textBox.localRotation = Quaternion.Euler(new Vector3(180, 0, 0));
                    ment.rectTransform.sizeDelta = new Vector2(720, 307);
                    ment.rectTransform.anchoredPosition = new Vector2(0, -486.475f);
                    break;
                default:
                    break;
            }
            ment.text = _ment;
        }
        currentState = _state;
    }

    public void OffGradationTextBox()
    {
        // Resetting to NONE makes the next UP or DOWN call take the immediate layout path.
        currentState = State.NONE;
        ment.text = null;
        this.gameObject.SetActive(false);
    }

    public void FadeIn()
    {
        ment.text = mentTemp;
        iTween.FadeTo(ment.gameObject, iTween.Hash("alpha", 1f, "time", 0.8f));
    }
}
