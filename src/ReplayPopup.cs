/*
 * Replay and sharing popup for an illustration. StartLayer takes the character from intData_1 and
 * the episode from intData_2, shows the matching illustration, and wires the replay button to
 * restart that story. InstaReward and TwitterReward receive the sharing result; on success they
 * record the share and pay gold, and either way they show a notice. UI_OnOff hides or shows the
 * overlay controls so the illustration can be viewed alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayPopup : Layer
{
    [SerializeField]
    private Button replayBtn;
    [SerializeField]
    private Button twitterBtn;
    [SerializeField]
    private Button instaBtn;
    [SerializeField]
    private Button uiGroupBtn;
    [SerializeField]
    private Text twitterGoldText;
    [SerializeField]
    private Text instaGoldText;
    [SerializeField]
    private Image illust;
    [SerializeField]
    private CanvasGroup uiGroup;

    private bool twitterFlag;
    private bool instaFlag;

    private CharacterType boyFriend;
    private EPISODE sharingEpisode;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);

        boyFriend = (CharacterType)ds.intData_1;
        sharingEpisode = (EPISODE)ds.intData_2;

        // 다시보기 버튼
        replayBtn.onClick.RemoveAllListeners();
        replayBtn.onClick.AddListener(() =>
        {
            SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);

            // The replay target is stored in UserData before the scene is replaced, so StoryScene
            // can read it.
            UserData.ReplayCharacterType = boyFriend;
            UserData.ReplayIdx = sharingEpisode;
            UserData.IsReplay = true;

            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "StoryScene");
        });

        #region 일러스트 세팅
        // Illustrations are numbered in blocks of seven per character, and the episode chooses the
        // offset. Character 2 gets bg_111 for Date, bg_112 for Happy_Ending and bg_110 for
        // EP_7_Selection. Any other episode keeps the current sprite.
        if (sharingEpisode == EPISODE.Date)
        {
            illust.sprite = Singleton<rBundleManager>.Instance.getObjectSubAssets(string.Format("bg_{0}", 97 + 7 * ds.intData_1), typeof(Sprite)) as Sprite;
        }
        else if (sharingEpisode == EPISODE.Happy_Ending)
        {
            illust.sprite = Singleton<rBundleManager>.Instance.getObjectSubAssets(string.Format("bg_{0}", 98 + 7 * ds.intData_1), typeof(Sprite)) as Sprite;
        }
        else if (sharingEpisode == EPISODE.EP_7_Selection)
        {
            illust.sprite = Singleton<rBundleManager>.Instance.getObjectSubAssets(string.Format("bg_{0}", 96 + 7 * ds.intData_1), typeof(Sprite)) as Sprite;
        }
        #endregion
    }

    public void InstaReward(bool _success)
    {
        if (_success == true)
        {
            // On success the share is recorded for this character, episode and platform, and the
            // button is hidden so the reward can't be claimed again from this popup.
            UserData.SetSharingIllust(boyFriend, sharingEpisode, SNS_SHARING_TYPE.INSTAGRAM);
            SoundManager.Instance.PlayUISfx("BUTTON_5", 0.35f);
            instaBtn.gameObject.SetActive(false);
            Singleton<CoinManager>.Instance.GetCoin(Values.IllustSharingGold, true);
            Singleton<NoticePopup>.Instance.PopupNotice
                (
                    string.Format("<color=#FFE970FF>\"{0}골드\"</color>{1}", Values.IllustSharingGold, Localization.GetString("Label_72"))
                );
        }
        else
        {
            // Failure only shows a message; nothing is recorded or paid.
            Singleton<NoticePopup>.Instance.PopupNotice
                (
                    Localization.GetString("Label_273")
                );
        }
    }

    public void TwitterReward(bool _success)
    {
        if (_success == true)
        {
            UserData.SetSharingIllust(boyFriend, sharingEpisode, SNS_SHARING_TYPE.TWITTER);
            SoundManager.Instance.PlayUISfx("BUTTON_5", 0.35f);
            twitterBtn.gameObject.SetActive(false);
            Singleton<CoinManager>.Instance.GetCoin(Values.IllustSharingGold, true);
            Singleton<NoticePopup>.Instance.PopupNotice
                (
                    string.Format("<color=#FFE970FF>\"{0}골드\"</color>{1}", Values.IllustSharingGold, Localization.GetString("Label_72"))
                );
        }
        else
        {
            // A Twitter failure uses its own message label, different from the Instagram one.
            Singleton<NoticePopup>.Instance.PopupNotice
                (
                    Localization.GetString("Label_187")
                );
        }

        twitterFlag = false;
    }

    public void UI_OnOff()
    {
        // Only an alpha of exactly 1 counts as shown; any other value switches the overlay back
        // on.
        if (uiGroup.alpha == 1.0f)
        {
            uiGroup.alpha = 0.0f;
            uiGroup.blocksRaycasts = false;
        }
        else
        {
            uiGroup.alpha = 1.0f;
            uiGroup.blocksRaycasts = true;
        }
    }
}
