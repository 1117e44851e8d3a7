/*
 * Jitters a RectTransform around its resting anchored position while a shake timer counts down,
 * then puts it back and switches itself off.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
    public RectTransform camTransform;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;
    public float shake;

    void Awake() {
        if (camTransform == null) {
            camTransform = GetComponent(typeof(RectTransform)) as RectTransform;
        }
    }

    void OnEnable() {
        originalPos = camTransform.anchoredPosition;
    }

    void Update() {
        if (shake > 0) {
            camTransform.anchoredPosition = originalPos + (Vector3)Random.insideUnitCircle * shakeAmount;

            // Unscaled time keeps the shake decaying even when timeScale is zero; for example,
            // shake 0.3 with decreaseFactor 1 lasts about 0.3 seconds.
            shake -= Time.unscaledDeltaTime * decreaseFactor;
        } else {
            shake = 0f;
            camTransform.anchoredPosition = originalPos;
            enabled = false;
        }
    }
    public void setShake(float shakeValue = 0.3f) {
        shake = shakeValue;
        enabled = true;
    }
}
