/*
 * Fades a small picture in over the story for a number of lines and fades it out when EndMinicut
 * sees the end index reached. The picture is either a static sprite or a four-frame loop.
 * PopupMinicut parses a name and an optional line count separated by '_', picks the sprite,
 * records endIdx and starts the slide and fade. EndMinicut stops any loop and fades the picture
 * out. EndComplete, fired by that tween, resets position, state and endIdx.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Minicut : MonoBehaviour {

    public enum State { Idle, Poup }

    public Image minicutImg;
    public CanvasGroup canvasGroup;

    State currentState = State.Idle;

    Coroutine gifCoroutine;

    float animationTime = 0.35f;
    int endIdx = 9999;

    char[] split = new char[] { '_' };

    private void Start() {
        // Starts hidden so the first PopupMinicut fades in from zero.
        canvasGroup.alpha = 0f;
    }

    //미니컷 이름_종료될 문장 수
    public void PopupMinicut(string _command, int _currentIdx) {

        if (currentState == State.Poup)
            return;

        var value = _command.Split(split);

        // A bare name with no count lasts one line: at index 4, endIdx is 5.
        if(value.Length < 2) {

            minicutImg.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("minicut_{0}", value[0]), typeof(Sprite)) as Sprite;
            endIdx = _currentIdx + 1;
        }
        else if (value[0].ToLower() == "gif") {

            minicutImg.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("gif_0_{0}", 1), typeof(Sprite)) as Sprite;
            endIdx = _currentIdx + int.Parse(value[1]);
            gifCoroutine = StartCoroutine(GifAnimation());

        } else {
            minicutImg.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("minicut_{0}", value[0]), typeof(Sprite)) as Sprite;
            
            endIdx = _currentIdx + int.Parse(value[1]);
        }
        
        // The image slides down from local y 180 to its current position, which EndComplete sets
        // back to (0, 130) after each close.
        iTween.MoveFrom(minicutImg.gameObject, iTween.Hash("y", 180, "islocal", true, "time", animationTime, "easetype", iTween.EaseType.easeInSine));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", animationTime, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack"));

        currentState = State.Poup;


    }

    public float EndMinicut(int _endIdx) {

        if (currentState == State.Idle) return 0;

        if (endIdx <= _endIdx) {

            iTween.Stop(this.gameObject);

            if (gifCoroutine != null)
                StopCoroutine(gifCoroutine);

            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", animationTime, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack", "oncompletetarget", this.gameObject, "oncomplete", "EndComplete"));

            // The 0.35 second fade plus 0.15 gives 0.5 seconds.
            return animationTime + 0.15f;
        }

        return 0;
    }

    public void OnUpdateCallBack(float _dt) {
        canvasGroup.alpha = _dt;
    }

    public void EndComplete() {
        minicutImg.rectTransform.anchoredPosition = new Vector2(0, 130f);
        currentState = State.Idle;
        endIdx = 9999;
    }

    IEnumerator GifAnimation() {

        // Waits out the fade-in before cycling frames.
        yield return new WaitForSeconds(animationTime);

        while (true) {

            // Frames 1 to 4 repeat at 0.2 second intervals until EndMinicut stops the coroutine.
            for (int i = 1; i < 5; i++) {
                minicutImg.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("gif_0_{0}", i), typeof(Sprite)) as Sprite;
                yield return new WaitForSeconds(0.2f);
            }
        }
    }
}
