/*
 * Shows one illustration overlay at a time for a span of story lines. A command picks the sprite
 * and a preset screen position, and the overlay slides and fades in. OnMinicut opens it and
 * records the end index. OffMinicut is polled with the current index and starts the fade-out once
 * that index is reached. EndComplete, called by the fade-out tween, returns the overlay to Idle so
 * the next command is accepted. Alpha is driven through OnUpdateCallBack by iTween value tweens on
 * this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IllustMinicut : MonoBehaviour {

    public enum State { Idle, Poup }

    [SerializeField] Image minicut;
    [SerializeField] CanvasGroup canvasGroup;

    State currentState = State.Idle;

    /// <summary>
    /// Anchored positions keyed by "minicut_{version}_{position}". OnMinicut indexes this directly,
    /// so a version and position pair not added in Start throws.
    /// </summary>
    Dictionary<string,Vector2> minicutPos = new Dictionary<string, Vector2>();

    float animationTime = 1f;
    /// <summary>
    /// EndComplete restores 9999 as the value held while nothing is shown.
    /// </summary>
    int endIdx = 9999;

    private void Start() {

        minicutPos.Add("minicut_96_0", new Vector2(0, 320f));
        minicutPos.Add("minicut_96_1", new Vector2(0, 160f));
        minicutPos.Add("minicut_96_2", new Vector2(0, 0));
        minicutPos.Add("minicut_96_3", new Vector2(0, -160));
        minicutPos.Add("minicut_96_4", new Vector2(0, -320));
        minicutPos.Add("minicut_96_5", new Vector2(0, -420));


        minicutPos.Add("minicut_97_0", new Vector2(-185, 185));
        minicutPos.Add("minicut_97_1", new Vector2(-145, 185));
        minicutPos.Add("minicut_97_2", new Vector2(145, 185));
        minicutPos.Add("minicut_97_3", new Vector2(185, 185));
        minicutPos.Add("minicut_97_4", new Vector2(-185, -300));
        minicutPos.Add("minicut_97_5", new Vector2(-145, -300));
        minicutPos.Add("minicut_97_6", new Vector2(145, -300));
        minicutPos.Add("minicut_97_7", new Vector2(185, -300));



        minicutPos.Add("minicut_98_0", new Vector2(60f, 320f));
        minicutPos.Add("minicut_98_1", new Vector2(60f, 160f));
        minicutPos.Add("minicut_98_2", new Vector2(60f, 0));
        minicutPos.Add("minicut_98_3", new Vector2(60f, -160));
        minicutPos.Add("minicut_98_4", new Vector2(60f, -320));
        minicutPos.Add("minicut_98_5", new Vector2(60f, -420));



        minicutPos.Add("minicut_99_0", new Vector2(-150, 230));
        minicutPos.Add("minicut_99_1", new Vector2(0, 230));
        minicutPos.Add("minicut_99_2", new Vector2(150, 230));
        minicutPos.Add("minicut_99_3", new Vector2(-150, 0));
        minicutPos.Add("minicut_99_4", new Vector2(0, 0));
        minicutPos.Add("minicut_99_5", new Vector2(150, 0));
        minicutPos.Add("minicut_99_6", new Vector2(-150, -300));
        minicutPos.Add("minicut_99_7", new Vector2(0, -300));
        minicutPos.Add("minicut_99_8", new Vector2(150, -300));


    }

    //"version|position|endLine"
    //version: 미니컷 이미지 버전
    //position: 이미지 위치 인덱스
    //endLine: 종료될 문장 수
    public void OnMinicut(string _command, int _currentIdx) {

        // While the overlay is shown, and during its fade-out until EndComplete runs, further
        // commands are dropped.
        if (_command == null || currentState == State.Poup) {
            return;
        }

        var value = _command.Split(Values.split);
        minicut.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("minicut_{0}", value[0]), typeof(Sprite)) as Sprite;
        minicut.SetNativeSize();
        minicut.rectTransform.anchoredPosition = minicutPos[string.Format("minicut_{0}_{1}", value[0],value[1])];

        // For parts 97, 2 and 3 at current index 10, endIdx becomes 13.
        endIdx = _currentIdx + int.Parse(value[2]);

        // MoveFrom starts the image 5 units above its table position and eases it down to that
        // position over animationTime.
        iTween.MoveFrom(minicut.gameObject, iTween.Hash("y", minicut.rectTransform.anchoredPosition.y + 5, "islocal", true, "time", animationTime, "easetype", iTween.EaseType.easeInOutSine));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", animationTime, "easetype", iTween.EaseType.easeInOutSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack"));

        currentState = State.Poup;

    }

    public float OffMinicut(int _endIdx) {

        if (currentState == State.Idle) return 0;

        // With endIdx 13, a call with 12 returns 0 and leaves the overlay shown. A call with 13 or
        // more starts the fade-out and returns 1.15 seconds, which is the fade time plus 0.15.
        if (endIdx <= _endIdx) {

            // Stopping first keeps a still-running fade-in from competing with the fade-out for
            // the alpha.
            iTween.Stop(this.gameObject);
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", animationTime, "easetype", iTween.EaseType.easeInOutSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack", "oncompletetarget", this.gameObject, "oncomplete", "EndComplete"));

            return animationTime + 0.15f;
        }

        return 0;
    }

    public void EndComplete() {
        currentState = State.Idle;
        endIdx = 9999;
    }

    public void OnUpdateCallBack(float _dt) {
        canvasGroup.alpha = _dt;
    }
}
