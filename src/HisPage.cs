/*
 * Runs the hero page: a row of toggles picks a character, and SetUI shows that character's
 * picture, name, story buttons and two shop boxes. SetUI also saves the choice in
 * UserData.LastSelectHisPageCharacter. SetStoryBtn rebuilds five buttons whose art and action
 * depend on owned products and cleared episodes: cleared ones open the ILLUST_SHARING replay
 * layer, and locked ones show a notice. HisPageInitializeAnimation fades and slides everything in,
 * and tab changes go through RefreshCharacterTap, which crossfades the content in ObjRefresh.
 * Input on hisPageCanvasGroup is blocked while these animations run and reopened when they end.
 */
using NorvaVik;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class HisPage : MonoBehaviour
{
    private CharacterType currentType;

    public Button date;

    public Button observe;

    public Button happyEnding;

    public Button spinOff;

    public GameObject spinOffLockObj;

    public Text chaName;

    public Image chaImg;

    public Image sign;

    public GameObject shop;

    public GameObject picture;

    public GameObject characterTab;

    public Button nomalEnding;

    public CanvasGroup hisPageCanvasGroup;

    public CanvasGroup objCanvasGroup;

    public Toggle[] toggles;

    public BoyItemBox boyItemBox;
    public BoyItemBox boyAccItemBox;

    /// <summary>
    /// Collected once in Awake, so ColorInit only touches graphics that were children at that time.
    /// </summary>
    private Graphic[] grahpics;

    /// <summary>
    /// False until the first RefreshCharacterTap call, which only sets it. So the first tab change
    /// plays no sound and starts no ObjRefresh.
    /// </summary>
    public bool flag;

    /// <summary>
    /// Last character number passed to RefreshCharacterTap. A call with the same number does
    /// nothing.
    /// </summary>
    private int lastType = 999;

    /// <summary>
    /// While true, RefreshCharacterTap ignores tab changes and leaves lastType unchanged.
    /// </summary>
    public bool lockCharacterTap;

    private void Awake()
    {
        grahpics = this.GetComponentsInChildren<Graphic>();
        // Input stays off until HisPageInitializeAnimation finishes.
        hisPageCanvasGroup.blocksRaycasts = false;
        // The tabs are one group: a tab turned on first turns the others off, then each reports
        // its character, tab 1 being Boy_1.
        for (int i = 0; i < toggles.Length; i++)
        {
            Toggle tab = toggles[i];
            // Copied on each loop pass, because a C# for variable is shared across passes. This
            // way each listener keeps its own number rather than the final i.
            int type = i + 1;
            tab.onValueChanged.AddListener(isOn =>
            {
                // A tab being turned off calls RefreshCharacterTap with lastType's number, which
                // does nothing. E.g. switching from tab 1 to tab 2 calls it with 1 (no change),
                // then with 2 (crossfade).
                foreach (Toggle other in toggles) if (isOn && other != tab) other.isOn = false;
                RefreshCharacterTap(type);
            });
        }
    }

    /// <summary>
    /// The shop boxes read the just-saved LastSelectHisPageCharacter, e.g. character 2 shows
    /// products 10 and 25.
    /// </summary>
    public void SetUI(CharacterType _type)
    {
        currentType = _type;
        SetStoryBtn(_type);

        // The sprite path is the prefix plus the number, e.g. character 3 loads
        // "UI/picture_p5_03".
        chaImg.sprite = Resources.Load<Sprite>(string.Format("{0}{1}", "UI/picture_p5_0", (int)_type));
        chaName.text = Strings.GetCharacterName(_type);
        UserData.LastSelectHisPageCharacter = _type;

        boyItemBox.SetUI((ProductType)(UserData.LastSelectHisPageCharacter + 8), UserData.LastSelectHisPageCharacter);
        boyAccItemBox.SetAccUI((ProductType)(UserData.LastSelectHisPageCharacter + 23), UserData.LastSelectHisPageCharacter);
    }

    /// <summary>
    /// Runs on every SetUI and RefreshStoryBtn, so removing the runtime listeners first keeps
    /// handlers from piling up. Product 8 + type unlocks the date button and 23 + type unlocks the
    /// spin-off, the same products the two shop boxes show.
    /// </summary>
    public void SetStoryBtn(CharacterType _type)
    {
        date.onClick.RemoveAllListeners();
        observe.onClick.RemoveAllListeners();
        happyEnding.onClick.RemoveAllListeners();
        spinOff.onClick.RemoveAllListeners();
        nomalEnding.onClick.RemoveAllListeners();

        // The normal ending is checked against the heroine's clear record, not the selected
        // character's, so it behaves the same on every tab.
        if (Singleton<EpisodeManager>.Instance.GetEpisodeClear((int)EPISODE.Nomal_Ending, CharacterType.Heroine))
        {
            this.nomalEnding.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
                Singleton<LayerManager>.Instance.UseLayer(LayerType.ILLUST_SHARING, new DataStruct(0, (int)EPISODE.Nomal_Ending, "replay"));
            });
        }
        else
        {
            this.nomalEnding.onClick.AddListener(() => {
                SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
                Singleton<NoticePopup>.Instance.PopupNotice(Localization.GetString("Label_248"));
            });
        }

        // Owning the date product shows unlocked art. A cleared date then opens the illustration
        // replay, and an uncleared one starts the episode in StoryScene.
        if (UserData.HaveProduct((ProductType)(8 + (int)_type)))
        {
            date.image.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("date1_p5_b{0}", (int)_type), typeof(Sprite)) as Sprite;
            if (Singleton<EpisodeManager>.Instance.GetEpisodeClear((int)EPISODE.Date, _type))
            {
                date.onClick.AddListener(() =>
                {
                    SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
                    Singleton<LayerManager>.Instance.UseLayer(LayerType.ILLUST_SHARING, new DataStruct((int)_type, (int)EPISODE.Date, "replay"));
                });
            }
            else
            {
                date.onClick.AddListener(() =>
                {
                    SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
                    // The replay character, episode and IsReplay flag are written before the scene
                    // is replaced, so they are already set when StoryScene loads.
                    UserData.ReplayCharacterType = _type;
                    UserData.ReplayIdx = EPISODE.Date;
                    UserData.IsReplay = true;
                    BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "StoryScene");
                });
            }

        }
        else
        {
            date.image.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("date1_p5_b{0}_lock", (int)_type), typeof(Sprite)) as Sprite;
            date.onClick.AddListener(() =>
            {
                // Locked buttons play BUTTON_37 instead of BUTTON_19. This notice names the
                // product still needed.
                SoundManager.Instance.PlayUISfx("BUTTON_37", 0.35f);
                Singleton<NoticePopup>.Instance.PopupNotice(string.Format(Localization.GetString("Label_249"), Singleton<ProductTable>.Instance.GetProduct((ProductType)(8 + (int)_type)).name));
            });
        }

        // The observe button unlocks by clearing EP_7_Selection, not by a purchase.
        if (Singleton<EpisodeManager>.Instance.GetEpisodeClear((int)EPISODE.EP_7_Selection, _type))
        {
            observe.image.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("date2_p5_b{0}", (int)_type), typeof(Sprite)) as Sprite;
            observe.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
                Singleton<LayerManager>.Instance.UseLayer(LayerType.ILLUST_SHARING, new DataStruct((int)_type, (int)EPISODE.EP_7_Selection, "replay"));
            });
        }
        else
        {
            observe.image.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("date2_p5_b{0}_lock", (int)_type), typeof(Sprite)) as Sprite;
            observe.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayUISfx("BUTTON_37", 0.35f);
                Singleton<NoticePopup>.Instance.PopupNotice(Localization.GetString("Label_251"));
            });
        }

        if (Singleton<EpisodeManager>.Instance.GetEpisodeClear((int)EPISODE.Happy_Ending, _type))
        {
            happyEnding.image.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("ending_p5_b{0}", (int)_type), typeof(Sprite)) as Sprite;
            happyEnding.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
                Singleton<LayerManager>.Instance.UseLayer(LayerType.ILLUST_SHARING, new DataStruct((int)_type, (int)EPISODE.Happy_Ending, "replay"));
            });
        }
        else
        {
            happyEnding.image.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("ending_p5_b{0}_lock", (int)_type), typeof(Sprite)) as Sprite;
            happyEnding.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayUISfx("BUTTON_37", 0.35f);
                Singleton<NoticePopup>.Instance.PopupNotice(Localization.GetString("Label_250"));
            });
        }

        // The spin-off only needs the product and has no cleared-episode branch. Without the
        // product, the lock overlay covers the button.
        if (UserData.HaveProduct((ProductType)(23 + (int)_type)))
        {
            spinOffLockObj.SetActive(false);
            spinOff.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
                UserData.ReplayCharacterType = _type;
                UserData.ReplayIdx = EPISODE.SpinOff;
                UserData.IsReplay = true;
                BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "StoryScene");
            });
        }
        else
        {
            spinOff.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayUISfx("BUTTON_37", 0.35f);
                Singleton<NoticePopup>.Instance.PopupNotice(string.Format(Localization.GetString("Label_249"), Singleton<ProductTable>.Instance.GetProduct((ProductType)(23 + (int)_type)).name));
            });
            spinOffLockObj.SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds the story buttons for the saved character without touching the picture, name or
    /// shop.
    /// </summary>
    public void RefreshStoryBtn()
    {
        SetStoryBtn(UserData.LastSelectHisPageCharacter);
    }

    /// <summary>
    /// Redraws only the two shop boxes for the saved character, using the same +8 and +23 offsets
    /// as SetUI.
    /// </summary>
    public void RefreshShop()
    {
        boyItemBox.SetUI((ProductType)(UserData.LastSelectHisPageCharacter + 8), UserData.LastSelectHisPageCharacter);
        boyAccItemBox.SetAccUI((ProductType)(UserData.LastSelectHisPageCharacter + 23), UserData.LastSelectHisPageCharacter);
    }

    /// <summary>
    /// Zeroes only alpha and keeps each graphic's RGB, so the ColorTo tweens that follow fade the
    /// graphics back in.
    /// </summary>
    public void ColorInit()
    {
        for (int i = 0; i < grahpics.Length; i++)
        {
            grahpics[i].color = new Color(grahpics[i].color.r, grahpics[i].color.g, grahpics[i].color.b, 0f);
        }
    }

    /// <summary>
    /// Run as a coroutine; a caller can yield on it to wait until input reopens.
    /// </summary>
    public IEnumerator HisPageInitializeAnimation()
    {
        ColorInit();
        hisPageCanvasGroup.alpha = 1f;
        hisPageCanvasGroup.blocksRaycasts = false;
        objCanvasGroup.alpha = 1f;
        // The tab index is the character number minus one, the inverse of the mapping in Awake. If
        // this actually turns the toggle on, its listener reaches RefreshCharacterTap, which only
        // sets flag if flag is still false.
        toggles[(int)UserData.LastSelectHisPageCharacter - 1].isOn = true;

        // Fills the page at once, without waiting for a tab crossfade.
        SetUI(UserData.LastSelectHisPageCharacter);

        lockCharacterTap = false;

        iTween.ColorTo(characterTab.gameObject,
                iTween.Hash(
                "alpha", 1f,
                "time", 2f,
                "easetype", iTween.EaseType.easeOutSine
                )
            );

        iTween.ColorTo(nomalEnding.gameObject,
                iTween.Hash(
                "alpha", 1f,
                "time", 2f,
                "easetype", iTween.EaseType.easeOutSine
                )
            );

        iTween.ColorTo(sign.gameObject,
            iTween.Hash(
            "alpha", 1f,
            "delay", 1f,
            "time", 1f,
            "easetype", iTween.EaseType.easeOutSine
            )
        );

        iTween.ColorTo(date.gameObject,
            iTween.Hash(
            "alpha", 1f,
            "time", 1f,
            "easetype", iTween.EaseType.easeOutSine
            )
        );
        // MoveFrom starts the button at local x -110 and slides it back to its laid-out position
        // while it fades in.
        iTween.MoveFrom(date.gameObject,
            iTween.Hash(
                "x", -110f,
                "islocal", true,
                "time", 1f,
                "easetype", iTween.EaseType.easeOutSine
                )
            );

        // The four story buttons start 0, 0.35, 0.7 and 1.05 seconds apart.
        iTween.ColorTo(observe.gameObject,
            iTween.Hash(
            "alpha", 1f,
            "delay", 0.35f,
            "time", 1f,
            "easetype", iTween.EaseType.easeOutSine
            )
        );
        iTween.MoveFrom(observe.gameObject,
           iTween.Hash(
               "x", -82f,
               "delay", 0.35f,
               "islocal", true,
               "time", 1f,
               "easetype", iTween.EaseType.easeOutSine
               )
           );

        iTween.ColorTo(happyEnding.gameObject,
            iTween.Hash(
            "alpha", 1f,
            "delay", 0.7f,
            "time", 1f,
            "easetype", iTween.EaseType.easeOutSine
            )
        );
        iTween.MoveFrom(happyEnding.gameObject,
            iTween.Hash(
                "x", -110f,
                "delay", 0.7f,
                "islocal", true,
                "time", 1f,
                "easetype", iTween.EaseType.easeOutSine
                )
            );

        iTween.ColorTo(spinOff.gameObject,
            iTween.Hash(
            "alpha", 1f,
            "delay", 1.05f,
            "time", 1f,
            "easetype", iTween.EaseType.easeOutSine
            )
        );
        iTween.MoveFrom(spinOff.gameObject,
            iTween.Hash(
                "y", -512f,
                "delay", 1.05f,
                "islocal", true,
                "time", 0.5f,
                "easetype", iTween.EaseType.easeOutSine
                )
            );

        iTween.ColorTo(shop.gameObject,
            iTween.Hash(
            "alpha", 1f,
            "delay", 1f,
            "time", 1.5f,
            "easetype", iTween.EaseType.easeOutSine
            )
        );

        iTween.ColorTo(picture.gameObject,
        iTween.Hash(
            "alpha", 1f,
            "delay", 1f,
            "time", 1.5f,
            "easetype", iTween.EaseType.easeOutSine
            )
        );

        // 2.5 s matches the longest tweens, shop and picture (1 s delay plus 1.5 s), so clicks
        // reopen only once everything is visible.
        yield return new WaitForSeconds(2.5f);

        hisPageCanvasGroup.blocksRaycasts = true;
    }

    public IEnumerator HisPageOffAnimation()
    {
        // Fades the whole page out over 0.25 s. The coroutine waits the same time, so a caller can
        // yield until the page is gone.
        hisPageCanvasGroup.blocksRaycasts = false;

        // iTween calls OnUpdateCallBack by name on this object each frame with the current value,
        // so renaming that method breaks the fade.
        iTween.ValueTo(hisPageCanvasGroup.gameObject,
            iTween.Hash(
                "from", 1f,
                "to", 0f,
                "time", 0.25f,
                "easetype", iTween.EaseType.easeOutSine,
                "onupdatetarget", this.gameObject,
                "onupdate", "OnUpdateCallBack"
                )
            );

        yield return new WaitForSeconds(0.25f);
    }

    /// <summary>
    /// Plays the switch sound and crossfades only when the tab differs from the last one. lastType
    /// is updated on every unlocked call, including calls from tabs being turned off.
    /// </summary>
    public void RefreshCharacterTap(int _type)
    {
        if (lockCharacterTap) return;

        if (flag)
        {
            if (lastType != _type)
            {
                SoundManager.Instance.PlayUISfx("BUTTON_11", 0.35f);
                StartCoroutine(ObjRefresh(_type));
            }
        }
        else
        {
            flag = true;
        }

        lastType = _type;
    }

    /// <summary>
    /// Fades only objCanvasGroup out over 0.45 s and swaps the content while it is invisible. It
    /// then fades back in over 0.45 s, so page input stays blocked for the full 0.9 s.
    /// </summary>
    private IEnumerator ObjRefresh(int _type)
    {
        hisPageCanvasGroup.blocksRaycasts = false;

        iTween.ValueTo(objCanvasGroup.gameObject,
            iTween.Hash(
                "from", 1f,
                "to", 0f,
                "time", 0.45f,
                "easetype", iTween.EaseType.easeOutSine,
                "onupdatetarget", this.gameObject,
                "onupdate", "OnUpdateCallBack2"
                )
            );

        yield return new WaitForSeconds(0.45f);

        SetUI((CharacterType)_type);

        iTween.ValueTo(objCanvasGroup.gameObject,
            iTween.Hash(
                "from", 0f,
                "to", 1f,
                "time", 0.45f,
                "easetype", iTween.EaseType.easeOutSine,
                "onupdatetarget", this.gameObject,
                "onupdate", "OnUpdateCallBack2"
                )
            );

        yield return new WaitForSeconds(0.45f);
        hisPageCanvasGroup.blocksRaycasts = true;
    }

    public void OnUpdateCallBack(float _dt)
    {
        hisPageCanvasGroup.alpha = _dt;
    }

    /// <summary>
    /// A name-based callback like OnUpdateCallBack, but for the character content group used by
    /// ObjRefresh.
    /// </summary>
    public void OnUpdateCallBack2(float _dt)
    {
        objCanvasGroup.alpha = _dt;
    }
}
