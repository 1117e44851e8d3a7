/*
 * Controls the shared controls of the diary page: the back and front page buttons, the character
 * toggles, the page counter and the sticker box. The selected character and its last viewed page
 * are kept in UserData. Each navigation step writes there first. RefreshToggleList then rebuilds
 * the toggles, the counter and the diary prefab from that data, and the sticker area is reloaded
 * for the same page. Init hides everything and PageChangeAnimation fades it back in on a staggered
 * schedule. The iTween value tweens report progress through the OnUpdateCallBack methods, which
 * copy it into CanvasGroup alphas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CommonBtns : MonoBehaviour {

    public LeftPanelController lpc;
    public CanvasGroup commonCanvas;

    public Image backBtn;
    public Image frontBtn;

    public CanvasGroup characterTap;
    public MoveObserveTab myObserveTab;
    public InitColor diaryTap;
    public StickerBox stickerBox;
    public Text pageNum;
    public Text pageNumText;
    public LoadDiaryPrefab loadDiaryPrefab;
    public CanvasGroup diaryCanvasGroup;
    public StickerArea stickerArea;

    public GameObject movePanelParticle;

    public List<ToggleTap> toggleGroup;

    /// <summary>
    /// Holds the toggle that matched the selected character at the last refresh. If no toggle
    /// matches, it keeps its previous value.
    /// </summary>
    private ToggleTap onToggle;

    void Start()
    {
        Init();
        ToggleInit();
        movePanelParticle.SetActive(false);
    }

    public void Init()
    {
        // Everything starts at alpha 0 so that PageChangeAnimation can fade each piece in from
        // zero.
        commonCanvas.alpha = 0f;
        characterTap.alpha = 0f;
        diaryCanvasGroup.alpha = 0f;
        backBtn.color = new Color(1f, 1f, 1f, 0f);
        frontBtn.color = new Color(1f, 1f, 1f, 0f);
        myObserveTab.InitMyPage();
        diaryTap.Init();
        stickerBox.Init();
        movePanelParticle.SetActive(false);
    }

    public IEnumerator PageChangeAnimation()
    {
        Init();
        ToggleInit();
        commonCanvas.alpha = 1f;

        // The delays stagger the reveal: the buttons start at 0 and .15 s, the diary and character
        // tab at .3 s, the sticker box at .45 s and the observe tab at .75 s.
        iTween.ColorTo(backBtn.gameObject, iTween.Hash("alpha", 1f, "time", .5f, "easetype", iTween.EaseType.easeOutSine));
        iTween.ColorTo(frontBtn.gameObject, iTween.Hash("alpha", 1f, "time", .5f, "delay", .15f, "easetype", iTween.EaseType.easeOutSine));
        iTween.ColorTo(diaryTap.gameObject, iTween.Hash("alpha", 1f, "time", .5f, "delay", .3f, "easetype", iTween.EaseType.easeOutSine));
        // CanvasGroup alpha is driven through ValueTo, which sends each tweened value to a method
        // on this object named by string. Renaming an OnUpdateCallBack method breaks its tween
        // without a compile error.
        iTween.ValueTo(characterTap.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", .5f, "delay", .3f, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack"));
        iTween.ValueTo(diaryCanvasGroup.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", .5f, "delay", .3f, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack4"));
        iTween.ValueTo(stickerBox.boxCanvasGroup.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", .5f, "delay", .45f, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack3"));
        iTween.ColorTo(myObserveTab.gameObject, iTween.Hash("alpha", 1f, "time", .5f, "delay", .75f, "easetype", iTween.EaseType.easeInSine));
        iTween.MoveFrom(myObserveTab.gameObject, iTween.Hash("y", -140f, "islocal", true, "time", .5f, "delay", .75f, "easetype", iTween.EaseType.easeInSine));

        // The last tweens end at .75 + .5 = 1.25 s. The extra .3 s wait passes before the particle
        // is shown and the sticker box drops.
        yield return new WaitForSeconds(1.25f);
        yield return new WaitForSeconds(.3f);
        movePanelParticle.SetActive(true);
        stickerBox.BoxDownAnimation();
        
    }

    public IEnumerator PageOffAnimation()
    {
        movePanelParticle.SetActive(false);
        // Only the common canvas is faded out. The child groups keep their alpha until the next
        // Init.
        iTween.ValueTo(commonCanvas.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", .5f, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack2"));
        yield return new WaitForSeconds(.5f);
        
    }

    public void SetPageNum(CharacterType _type)
    {
        pageNum.text = UserData.GetLastViewDiaryPage(_type).ToString();
        // For page 3 of 12 owned diary pages this shows 3 and / 12.
        pageNumText.text = string.Format("/ {0}", Singleton<EpisodeManager>.Instance.HaveDiaryCount(_type));
    }

    public void ToggleInit()
    {
        RefreshToggleList();

        stickerArea.LoadStickerData(UserData.LastSelectDiaryPageCharacter, UserData.GetLastViewDiaryPage(UserData.LastSelectDiaryPageCharacter));
    }

    public void RefreshToggleList()
    {
        for (int i = 0; i < toggleGroup.Count; i++)
        {
            if (toggleGroup[i].chaType == UserData.LastSelectDiaryPageCharacter)
            {
                toggleGroup[i].SetUI(true);
                onToggle = toggleGroup[i];
            }
            else
            {
                toggleGroup[i].SetUI(false);
            }
        }

        SetPageNum(UserData.LastSelectDiaryPageCharacter);
        // The diary prefab is recreated for the selected character's saved page on every refresh,
        // including each page turn.
        loadDiaryPrefab.CreatePrefab(UserData.LastSelectDiaryPageCharacter, UserData.GetLastViewDiaryPage(UserData.LastSelectDiaryPageCharacter));
    }

    public void ToggleClick(CharacterType _type)
    {
        // Converts the character's saved page to a diary index with a per-character offset:
        // Heroine uses page - 1, Boy_5 uses page + 50 and the others use page + 3. For example,
        // another boy on page 4 gives index 7, which is then mapped to an episode.
        int diaryIdx = 0;

        if (_type == CharacterType.Heroine)
        {
            diaryIdx = UserData.GetLastViewDiaryPage(_type) - 1;
        }

        else if (_type == CharacterType.Boy_5)
        {
            diaryIdx = UserData.GetLastViewDiaryPage(_type) + 50;
        }

        else
        {
            diaryIdx = UserData.GetLastViewDiaryPage(_type) + 3;
        }

        // If that episode is not cleared, a notice naming the character is shown and the selection
        // stays unchanged.
        if (!Singleton<EpisodeManager>.Instance.GetEpisodeClear((int)Singleton<EpisodeManager>.Instance.DiaryIndexToEpisodeIndex(diaryIdx), _type))
        {
            Singleton<NoticePopup>.Instance.PopupNotice(string.Format(Localization.GetString("Label_158"), Strings.GetCharacterName(_type)), null);
            return;
        }

        // Tapping the character that is already selected does nothing. A new character is saved
        // before the left panel's page change animation starts.
        if (_type != UserData.LastSelectDiaryPageCharacter)
        {
            SoundManager.Instance.PlayUISfx("BUTTON_11", 0.35f);
            UserData.LastSelectDiaryPageCharacter = _type;
            StartCoroutine(lpc.PageChangeAnimation());
        }
    }

    public void OnUpdateCallBack(float _dt)
    {
        characterTap.alpha = _dt;
    }

    public void OnUpdateCallBack2(float _dt)
    {
        commonCanvas.alpha = _dt;
    }

    public void OnUpdateCallBack3(float _dt)
    {
        stickerBox.boxCanvasGroup.alpha = _dt;
        stickerBox.canvasGroup.alpha = _dt;
    }

    public void OnUpdateCallBack4(float _dt)
    {
        diaryCanvasGroup.alpha = _dt;
    }

    public void FrontBtnFunc()
    {
        // The front button stops at the last owned diary page, so on page 5 of 5 it returns
        // without a sound.
        if (UserData.GetLastViewDiaryPage(UserData.LastSelectDiaryPageCharacter) >= Singleton<EpisodeManager>.Instance.HaveDiaryCount(UserData.LastSelectDiaryPageCharacter))
            return;

        SoundManager.Instance.PlayUISfx("BUTTON_32", 1f);
        UserData.SetLastViewDiaryPage(UserData.LastSelectDiaryPageCharacter, UserData.GetLastViewDiaryPage(UserData.LastSelectDiaryPageCharacter) + 1);
        RefreshToggleList();
        stickerArea.LoadStickerData(UserData.LastSelectDiaryPageCharacter, UserData.GetLastViewDiaryPage(UserData.LastSelectDiaryPageCharacter));
    }

    public void BackBtnFunc()
    {
        // Page 1 is the lower bound. The page is saved before the refresh so that both the toggle
        // list and the sticker load read the new value.
        if (UserData.GetLastViewDiaryPage(UserData.LastSelectDiaryPageCharacter) > 1)
        {
            SoundManager.Instance.PlayUISfx("BUTTON_32", 1f);
            UserData.SetLastViewDiaryPage(UserData.LastSelectDiaryPageCharacter, UserData.GetLastViewDiaryPage(UserData.LastSelectDiaryPageCharacter) - 1);
            RefreshToggleList();
            stickerArea.LoadStickerData(UserData.LastSelectDiaryPageCharacter, UserData.GetLastViewDiaryPage(UserData.LastSelectDiaryPageCharacter));
        }
    }
}
