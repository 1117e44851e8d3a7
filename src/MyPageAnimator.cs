/*
 * Drives the my page panel: the go-to-school button chosen by episode, an entrance sequence of
 * iTween tweens, costume refreshes and a fade out. MyPageAnimation calls Init to reset the gauge
 * and fades. It then starts the solo or couple character animation according to UserData.IsSolo
 * and tweens the slider, love text, shop and button in while input is blocked. Each ValueTo
 * reports back through a public method on this object named by string, so those method names must
 * not change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyPageAnimator : MonoBehaviour
{
    public SoloObj soloObj;
    public CoupleObj coupleObj;

    public Slider slider;
    public Text lovePercent;
    
    public CanvasGroup loveGageText;
    public CanvasGroup goToSchool;
    public Image goToSchoolBtnImg;
    public Text goToSchoolBtnText;

    public CanvasGroup shop;
    public ScrollRect shopScrollRect;
    public GameObject shopScroll;

    public GirlItemBox[] girlITemBox;

    public CanvasGroup myPageCanvasGroup;

    void Start()
    {
        // Episode 7 in any of its three variants, either ending, and every other episode each get
        // their own button sprite and label.
        if(UserData.EpisodeIndex == EPISODE.EP_7 || UserData.EpisodeIndex == EPISODE.EP_7_NonSelection || UserData.EpisodeIndex == EPISODE.EP_7_Selection)
        {
            goToSchoolBtnImg.sprite = Resources.Load<Sprite>("UI/btn_p3_04_2");
            goToSchoolBtnText.text = Localization.GetString("Label_167");
        }
        else if (UserData.EpisodeIndex == EPISODE.Happy_Ending || UserData.EpisodeIndex == EPISODE.Nomal_Ending)
        {
            goToSchoolBtnImg.sprite = Resources.Load<Sprite>("UI/btn_p3_04_3");
            goToSchoolBtnText.text = Localization.GetString("Label_168");
        }
        else
        {
            goToSchoolBtnImg.sprite = Resources.Load<Sprite>("UI/btn_p3_04_1");
            goToSchoolBtnText.text = Localization.GetString("Label_169");
        }
    }

    public void Init()
    {
        slider.gameObject.SetActive(false);
        slider.value = 0f;
        // The percent text truncates, so a CharmingPointPercent of 0.456 shows as 45%.
        lovePercent.text = string.Format("{0}%", ((int)(UserData.CharmingPointPercent * 100f)).ToString());
        loveGageText.alpha = 0f;
        goToSchool.alpha = 0f;
        shop.alpha = 0f;
        SetGirlShopUI();

        // The panel is made opaque again because myPageOffAnimation leaves it at alpha 0.
        myPageCanvasGroup.alpha = 1f;
    }

    public IEnumerator MyPageAnimation()
    {
        Init();
        // Input stays blocked until the end of this coroutine, after the whole entrance has
        // played.
        myPageCanvasGroup.blocksRaycasts = false;
        if (UserData.IsSolo)
        {
            soloObj.gameObject.SetActive(true);
            coupleObj.gameObject.SetActive(false);
            // The character animation is started without being awaited, so it runs alongside the
            // tweens below.
            StartCoroutine(soloObj.StartAnimation());
        }
        else
        {
            soloObj.gameObject.SetActive(false);
            coupleObj.gameObject.SetActive(true);
            StartCoroutine(coupleObj.StartAnimation());
        }

        yield return new WaitForSeconds(0.4f);

        slider.gameObject.SetActive(true);
        // Timeline from this point: the slider fills over 0.75 s, and the love text fades in over
        // 0.75 s after a 0.5 s delay. The shop fades in over 0.5 s while its scroll content rises
        // from y -780 over 1.25 s. The school button rises from -530 and fades in after a 1 s
        // delay.
        iTween.ValueTo(slider.gameObject, iTween.Hash("from", 0f, "to", UserData.CharmingPointPercent, "time", 0.75f, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", gameObject, "onupdate", "SliderUpdate"));
        iTween.ValueTo(loveGageText.gameObject, iTween.Hash("from", 0f, "delay", 0.5f, "to", 1f, "time", 0.75f, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", gameObject, "onupdate", "LoveTextUpdate"));
        iTween.ValueTo(shop.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", gameObject, "onupdate", "ShopUpdate"));
        // Scrolling is off while MoveFrom moves the scroll content, and it is turned back on after
        // the wait below.
        shopScrollRect.enabled = false;
        iTween.MoveFrom(shopScroll.gameObject, iTween.Hash("y", -780f, "islocal", true, "time", 1.25f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveFrom(goToSchool.gameObject, iTween.Hash("y", -530f, "islocal", true, "time", 0.5f, "delay", 1f, "easetype", iTween.EaseType.easeInSine));
        iTween.ValueTo(goToSchool.gameObject, iTween.Hash("from", 0f, "delay", 1f, "to", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", gameObject, "onupdate", "SchoolUpdate"));

        // The 1.75 s wait covers the longest tween, the school button's 1 s delay plus 0.5 s,
        // before scrolling and input are restored.
        yield return new WaitForSeconds(1.75f);

        shopScrollRect.enabled = true;
        myPageCanvasGroup.blocksRaycasts = true;
    }

    public void SliderUpdate(float _dt)
    {
        slider.value = _dt;
    }

    public void LoveTextUpdate(float _dt)
    {
        loveGageText.alpha = _dt;
    }

    public void ShopUpdate(float _dt)
    {
        shop.alpha = _dt;
    }

    public void SchoolUpdate(float _dt)
    {
        goToSchool.alpha = _dt;
    }

    public void ChangeCostume()
    {
        if (UserData.IsSolo)
        {
            // The shop canvas group goes to whichever character object MyPageAnimation activated.
            StartCoroutine(soloObj.CostumeChangeAnimation(shop));
        }
        else
        {
            StartCoroutine(coupleObj.CostumeChangeAnimation(shop));
        }
    }

    public void SetGirlShopUI()
    {
        // Every shop item box refreshes its own UI; Init calls this on each entrance.
        for (int i = 0; i < girlITemBox.Length; i++)
        {
            girlITemBox[i].SetUI();
        }
    }

    public IEnumerator myPageOffAnimation()
    {
        myPageCanvasGroup.blocksRaycasts = false;
        // The 0.25 s fade matches the wait below, so a caller that yields on this coroutine
        // resumes once the panel is at alpha 0. Input stays blocked until MyPageAnimation runs
        // again.
        iTween.ValueTo(myPageCanvasGroup.gameObject, iTween.Hash("from", 1.0f, "to", 0f, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine, "onupdatetarget", gameObject, "onupdate", "OnUpdateCallBack"));

        yield return new WaitForSeconds(0.25f);
    }

    public void OnUpdateCallBack(float _dt)
    {
        myPageCanvasGroup.alpha = _dt;
    }

    public void Refresh()
    {
        if (UserData.IsSolo)
        {
            soloObj.CostumeChange();
        }
        else
        {
            coupleObj.CostumeChange();
        }

        // The gauge is tweened again only when the stored percent changed, from the current slider
        // value over 0.3 s, and the percent text updates in the same branch.
        if (slider.value != UserData.CharmingPointPercent)
        {
            iTween.ValueTo(slider.gameObject, iTween.Hash("from", slider.value, "to", UserData.CharmingPointPercent, "time", 0.3f, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", gameObject, "onupdate", "SliderUpdate"));
            lovePercent.text = string.Format("{0}%", ((int)(UserData.CharmingPointPercent * 100f)).ToString());
        }
    }

    public void GoToSchoolBtnFunc()
    {
        // In either ending episode, the button opens ENDING_CHECK with 1 when EndingPossible holds
        // for the current boyfriend and 0 otherwise, then resets CurrentSaveLine.
        if (UserData.EpisodeIndex == EPISODE.Happy_Ending || UserData.EpisodeIndex == EPISODE.Nomal_Ending)
        {
            if (UserData.EndingPossible(UserData.boyFriend))
                Singleton<LayerManager>.Instance.UseLayer(LayerType.ENDING_CHECK, new DataStruct(1, 0, string.Empty, string.Empty));
            else
                Singleton<LayerManager>.Instance.UseLayer(LayerType.ENDING_CHECK, new DataStruct(0, 0, string.Empty, string.Empty));

            UserData.CurrentSaveLine = 0;
        }
        else
        {
            SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
            // Any other episode clears the layer manager's order actions, marks the play as not a
            // replay and replaces the scene with StoryScene.
            Singleton<LayerManager>.Instance.ClearOderAction();
            UserData.IsReplay = false;
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "StoryScene", null);
        }
    }
}
