using UnityEngine;
using UnityEngine.UI;

public class PhoneCallTextBox : MonoBehaviour {

    CanvasGroup canvasGroup;

    /// <summary>
    /// Bubble for one side of the call; hidden means alpha 0.
    /// </summary>
    public Text text;   //sorting layer order setting
    public Image textBox;

    Color newColor;

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        newColor = CommonFunc.GetColor("FFFCD5FF");
    }

    public void ChangeMent(string _ment)
    {
        // Fades in only from fully hidden; if partly visible or in the middle of a fade-out, that
        // fade is stopped and it snaps to full opacity.
        if(canvasGroup.alpha == 0) {

            iTween.Stop(this.gameObject);
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.3f, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack"));
        }
        else {
            iTween.Stop(this.gameObject);
            canvasGroup.alpha = 1f;
        }

        text.text = _ment;
        // Every new line resets the box to the active colour, undoing a dimmed colour.
        ColorChange(newColor);     
    }

    public void ColorChange(Color _color, bool alpha = false) {

        // Dims by alpha as well as colour, used for the speaker who is not talking.
        if (alpha)
            canvasGroup.alpha = 0.8f;

        textBox.color = _color;
    }

    public void OffBox() {

        if (canvasGroup.alpha == 0f)
            return;

        iTween.Stop(this.gameObject);
        // Fades out from the current alpha so an interrupted fade does not jump.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", canvasGroup.alpha, "to", 0f, "time", 0.3f, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack"));
    }

    public void OnUpdateCallBack(float _value)
    {
        canvasGroup.alpha = _value;
    }
}
