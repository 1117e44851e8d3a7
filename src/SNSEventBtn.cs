/*
 * Shows one social-sharing reward button and pays Values.SNSPrice coins once per SNS_TYPE, storing
 * the paid flag in SecurityPlayerPrefs. SetUI draws either the completed state or an active button
 * whose click runs ExecuteSNSEvent. The INSTAGRAM case pays through InstagramManager's success
 * event. The KAKAOSTORY and YELLOWID cases open a URL, store SNSSharingReward in reward, and pay
 * when OnApplicationFocus sees the app regain focus. SNSSharingReward sets the flag and asks
 * LayerManager to refresh the open layers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SNSEventBtn : MonoBehaviour
{
	public SNS_TYPE eventType;
	public Text price;
    public GameObject priceObj;
	public Button btn;
	public Text completeText;
	public Text joinText;
	public Image completeImg;
	public Text itemName;
	public Text itemDesc;

    private System.Action<bool> reward;

    /// <summary>
    /// The flag is keyed by eventType.ToString() and defaults to false, so renaming an SNS_TYPE
    /// member loses that member's stored paid state.
    /// </summary>
    public bool getReward
    {
        get
        {
            return SecurityPlayerPrefs.GetBool(eventType.ToString(), false) ;
        }
        set
        {
            SecurityPlayerPrefs.SetBool(eventType.ToString(), value);
        }
    }

    public void SetUI()
    {
        itemName.text = GetItemName(eventType);
        itemDesc.text = GetItemDesc(eventType);

        if (getReward)
        {
            priceObj.SetActive(false);
            completeText.enabled = true;
            completeImg.enabled = true;
            joinText.enabled = false;
            // Turning off raycastTarget on the button image stops the completed button from
            // receiving clicks, on top of removing its listeners.
            btn.image.raycastTarget = false;
            btn.image.sprite = Resources.Load<Sprite>("UI/btn_01");
            btn.onClick.RemoveAllListeners();
        }
        else
        {
            completeText.enabled = false;
			completeImg.enabled = false;
			joinText.enabled = true;
            priceObj.SetActive(true);
            price.text = Values.SNSPrice.ToString();
			btn.image.sprite = Resources.Load<Sprite>("UI/btn_02");
			// Listeners are cleared first so that calling SetUI again does not stack a second
			// click handler.
			btn.onClick.RemoveAllListeners ();
			
            btn.onClick.AddListener(() => {
                UserData.PressGoldChargePageEvents = true;
                ExecuteSNSEvent(eventType);
			});
        }
    }

    private string GetItemName(SNS_TYPE _type)
    {
        switch (_type)
        {
            case SNS_TYPE.INSTAGRAM:
                return Localization.GetString("Label_66");
            case SNS_TYPE.KAKAOSTORY:
                return Localization.GetString("Label_68");
            case SNS_TYPE.YELLOWID:
                return Localization.GetString("Label_69");
        }

        // SNS_TYPE values other than these three get empty text, and GetItemDesc below does the
        // same.
        return string.Empty;
    }

    private string GetItemDesc(SNS_TYPE _type)
    {
        switch (_type)
        {
            case SNS_TYPE.INSTAGRAM:
                return Localization.GetString("Label_70");
            case SNS_TYPE.KAKAOSTORY:
                return Localization.GetString("Label_71");
            case SNS_TYPE.YELLOWID:
                // YELLOWID reuses the KAKAOSTORY description label.
                return Localization.GetString("Label_71");
        }

        return string.Empty;
    }

    private void ExecuteSNSEvent(SNS_TYPE _type)
    {
        SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);

        switch (_type)
        {
            case SNS_TYPE.INSTAGRAM:
                // The success event is reset before SNSSharingReward is added. The post text is
                // the localized label followed by DevInfo.ShortPath, with the share_00 texture as
                // the image.
                Singleton<InstagramManager>.Instance.ResetSuccessAction();
                Singleton<InstagramManager>.Instance.OnInstagramPostSuccess += SNSSharingReward;
                Singleton<InstagramManager>.Instance.InstagramPostSend(Localization.GetString("Label_189") + DevInfo.ShortPath, Resources.Load<Texture2D>("ShareImage/share_00"));
                break;
            case SNS_TYPE.KAKAOSTORY:
                if (getReward == false)
                {
                    // reward is nulled before the handler is added, so it holds exactly one
                    // SNSSharingReward however many times the button was clicked.
                    reward = null;
                    reward += SNSSharingReward;
                }
                Application.OpenURL(DevInfo.KakaoStoryURL);
                break;
            case SNS_TYPE.YELLOWID:
                if (getReward == false)
                {
                    reward = null;
                    reward += SNSSharingReward;
                }
                Application.OpenURL(DevInfo.YellowIDURL);
                break;
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        // The getReward check blocks a second payout: reward stays assigned after paying, so
        // without the check every later focus regain would pay again.
        if(focus && reward != null && getReward == false)
        {
            reward(true);
        }
    }

    /// <summary>
    /// On failure only a notice is shown and the paid flag is left false, so the button stays
    /// active; both outcomes end with RefreshLayers.
    /// </summary>
    public void SNSSharingReward(bool _success)
    {
        if(_success)
        {
            getReward = true;
            Singleton<CoinManager>.Instance.GetCoin(Values.SNSPrice, false);
            Singleton<NoticePopup>.Instance.PopupNotice(string.Format(Localization.GetString("Label_188"), Values.SNSPrice));
        }
        else
        {
            Singleton<NoticePopup>.Instance.PopupNotice(Localization.GetString("Label_274"));
        }

        Singleton<LayerManager>.Instance.RefreshLayers();
    }
}
