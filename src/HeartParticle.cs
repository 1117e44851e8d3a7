/*
 * Plays a heart that rises with a "+score" label, then shrinks it away. For example, score 5 shows
 * "+5".
 */
using UnityEngine.UI;
using UnityEngine;

public class HeartParticle : MonoBehaviour
{
    public Image particle;
    public Text text;
    public void StartParticle(int _score)
    {
        // Position and scale are set back each time because the previous run ends with the heart
        // scaled to zero. MoveFrom starts it 100 units lower and ScaleFrom starts it from zero,
        // both after 0.2 s and over 1.25 s.
        particle.rectTransform.anchoredPosition = new Vector2(202, 53);
        particle.rectTransform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        text.text = string.Format("+{0}", _score);
        SoundManager.Instance.PlayUISfx("SUCCESS_BUTTON_5", 0.35f);
        iTween.MoveFrom(particle.gameObject, iTween.Hash("y", particle.rectTransform.anchoredPosition.y - 100f, "delay", 0.2f, "islocal", true, "time", 1.25f, "easeType", iTween.EaseType.easeInOutBack,
            "oncomplete", "Disappear", "oncompletetarget", this.gameObject));
        iTween.ScaleFrom(particle.gameObject, iTween.Hash("scale", Vector3.zero, "delay", 0.2f, "time", 1.25f, "easeType", iTween.EaseType.easeInOutBack));
    }

    public void Disappear()
    {
        iTween.ScaleTo(particle.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.75f, "delay", 0.8f, "easeType", iTween.EaseType.easeInOutBack));
    }
}
