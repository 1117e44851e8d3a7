/*
 * Fades an image in or out in response to the commands "RON" and "ROFF", which are matched without
 * regard to case. Each change is tweened over transitionTime or applied at once when _now is set.
 * Awake makes the image fully transparent, so it starts hidden. Any other command is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemindFX : MonoBehaviour
{
    public Image fxImg;

    private enum State
    {
        ON,
        OFF,
    }
    private State currentState = State.OFF;

    public float transitionTime = 0.25f;

    private void Awake()
    {
        fxImg.color = new Color(1f, 1f, 1f, 0f);
    }

    /// <summary>
    /// _command must not be null, since ToUpper is called on it before any check.
    /// </summary>
    public void ExecuteCommand(string _command, bool _now = false)
    {
        if (_command.ToUpper() == "RON")
        {
            if (!_now)
            {
                // Stops a fade still running (here and in the immediate form) so a quick ON/OFF
                // pair cannot leave two tweens fighting over the alpha.
                iTween.Stop(gameObject);
                iTween.ColorTo(gameObject, iTween.Hash(
                    "alpha", 1f,
                    "time", transitionTime,
                    "easetype", iTween.EaseType.easeInOutSine
                    ));
            }
            else
            {
                iTween.Stop(gameObject);
                // Color.white sets alpha to 1 and also resets the tint to white.
                fxImg.color = Color.white;
            }

            currentState = State.ON;
        }
        else if (_command.ToUpper() == "ROFF")
        {
            if (!_now)
            {
                iTween.Stop(gameObject);
                iTween.ColorTo(gameObject, iTween.Hash(
                    "alpha", 0f,
                    "time", transitionTime,
                    "easetype", iTween.EaseType.easeInOutSine
                    ));
            }
            else
            {
                iTween.Stop(gameObject);
                // The immediate off state matches the one set in Awake: a white tint with zero
                // alpha.
                fxImg.color = new Color(1f, 1f, 1f, 0);
            }

            currentState = State.OFF;
        }
    }
}
