/*
 * The coin shop, with tabs for packages, coin packs and events, plus a video reward box and
 * offerwall buttons. GoldChargeTapClickFunc picks a tab and remembers it in currentType.
 * RefreshLayer, which also runs when the app regains focus, redraws the coin balance, the video
 * box and only the current tab. Purchases and offerwalls set PressGoldChargePageEvents, which
 * StartLayer clears, and purchases go through the in-app manager by product id string.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldChargePopup : Layer
{
    public VideoBox videoBox;
    public SNSEventBtn[] snsEventbtns;
    public GoldChargeTap[] goldChargeTaps;


    //돈 text
    public Text gold;

    /// <summary>
    /// The tab last shown; RefreshLayer reads it to redraw only that tab.
    /// </summary>
    private GoldChargeTap.TapType currentType;

    /// <summary>
    /// False until the first tab is picked, so the first call always draws even if currentType's
    /// default matches the request.
    /// </summary>
    private bool tapChosen ;

    public Button allClearBtn;
    public Button spinOffBtn;

    public Text allClearBtnText;
    public Text spinOffBtnText;

    public Image allClearBtnImg;
    public Image SpinOffBtnImg;

    public GameObject[] revmoeAdGo;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);
        videoBox.Init();
        // The opening tab comes from intData_1, read as a TapType value.
        GoldChargeTapClickFunc(ds.intData_1);
        UserData.PressGoldChargePageEvents = false;

        UserData.isVideoClickFlag = false;

        // When isUseDay7Ad returns false, every object in revmoeAdGo is hidden.
        if(Day7ADLib.Instance.isUseDay7Ad() == false)
        {
            for(int i =0 ;i < revmoeAdGo.Length; i++)
            {
                revmoeAdGo[i].SetActive(false);
            }
        }
    }

    public override void EndLayer()
    {
        base.EndLayer();
    }

    public override void Init()
    {
        base.Init();
        gold.text = CoinManager.Instance.Coin.ToString("#,##0");
    }

    public override void RefreshLayer()
    {
        base.RefreshLayer();
        videoBox.Refresh();

        gold.text = CoinManager.Instance.Coin.ToString("#,##0");

        // GOLD_CHARGE has nothing extra to redraw beyond the balance and video box above.
        switch (currentType)
        {
            case GoldChargeTap.TapType.Package:
                SetGoldChargeTapUI();
                break;

			case GoldChargeTap.TapType.GOLD_CHARGE:
                break;

            case GoldChargeTap.TapType.GOLD_EVENT:
                SnsInit();
                break;
        }
    }

    private void SnsInit()
    {
        for (int i = 0; i < snsEventbtns.Length; i++)
        {
            snsEventbtns[i].SetUI();
        }
    }

    public void GoldChargeTapClickFunc(int _type)
    {
        // Picking the tab already shown does nothing, not even the sound.
        if (tapChosen == true)
        {
            if ((int)currentType == _type)
                return;
        }

        tapChosen = true;

        // Every tap gets SetUI with the chosen type, so each can draw itself as selected or not.
        // Only the matching tap plays the sound.
        for (int i = 0; i < goldChargeTaps.Length; i++)
        {
            if ((int)goldChargeTaps[i].tapType == _type)
            {
                goldChargeTaps[i].SetUI(_type);
                SoundManager.Instance.PlayUISfx("BUTTON_6",0.15f);
            }
            else
                goldChargeTaps[i].SetUI(_type);
        }
        
        switch ((GoldChargeTap.TapType)_type)
        {
            case GoldChargeTap.TapType.Package:
                SetGoldChargeTapUI();
                break;

			case GoldChargeTap.TapType.GOLD_CHARGE:
				break;

            case GoldChargeTap.TapType.GOLD_EVENT:
                SnsInit();
                break;
        }

        // Stored last, after drawing, so later refreshes and repeat clicks compare against the tab
        // now on screen.
        currentType = (GoldChargeTap.TapType)_type;
    }

    /// <summary>
    /// Redraws on regaining focus, so changes made while the app was in the background show up.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if (focus == true)
        {
            RefreshLayer();
        }
    }

    public void ShowOfferwall(int _type)
    {
        SoundManager.Instance.PlayUISfx("BUTTON_12", 0.35f);

		// Index 0 to 3 opens offerwall 1 to 4; any other index falls back to offerwall 1.
		switch(_type)
        {
            case 0:
            Day7OfferwallAds.Instance.ShowOfferwall1();
                break;
            case 1:
            Day7OfferwallAds.Instance.ShowOfferwall2();
                break;
            case 2:
            Day7OfferwallAds.Instance.ShowOfferwall3();
                break;
            case 3:
            Day7OfferwallAds.Instance.ShowOfferwall4();
                break;
            default:
            Day7OfferwallAds.Instance.ShowOfferwall1();
                break;
        }

		UserData.PressGoldChargePageEvents = true;
    }

    private void OnEnable()
    {
        Day7VideoAdManager.Instance.ResetAction();
        // videoBox.Reward is hooked while the popup is enabled and unhooked in OnDisable.
        Day7VideoAdManager.Instance.Day7VideoAdFinished += videoBox.Reward;
    }
    private void OnDisable()
    {
        Day7VideoAdManager.Instance.Day7VideoAdFinished -= videoBox.Reward;
    }

    public void PurchaseItem(int _idx)
    {
        SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
        UserData.PressGoldChargePageEvents = true;

        // Indexes 0 to 3 map to four coin products. Any other index plays the sound and sets the
        // flag but buys nothing.
        switch (_idx)
        {
            case 0:
                Singleton<Day7InappManager>.Instance.InappPurchase("lovediary_gold_3300");
                break;
            case 1:
				Singleton<Day7InappManager>.Instance.InappPurchase("lovediary_gold_5500");
                break;
            case 2:
				Singleton<Day7InappManager>.Instance.InappPurchase("lovediary_gold_11000");
                break;
            case 3:
				Singleton<Day7InappManager>.Instance.InappPurchase("lovediary_gold_16500");
                break;
        }
    }

    private void SetGoldChargeTapUI()
    {

        // This runs on every package-tab refresh, so old listeners are removed first. An owned
        // package gets no listener and shows Label_237.
        allClearBtn.onClick.RemoveAllListeners();
        spinOffBtn.onClick.RemoveAllListeners();

        if (UserData.HaveProduct(ProductType.ALL_PACKAGE) == false)
        {
            allClearBtnImg.sprite = Resources.Load<Sprite>("UI/btn_package01");
            // The price is formatted with thousands separators; 11000 shows as "11,000 won".
            allClearBtnText.text = string.Format("{0} won",Values.AllClearPackagePrice.ToString("#,##0"));
            allClearBtn.onClick.AddListener(() =>
            {
                UserData.PressGoldChargePageEvents = true;
                SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
                Singleton<Day7InappManager>.Instance.InappPurchase("lovediary_pr_all_11000");
            });
        }
        else
        {
            allClearBtnImg.sprite = Resources.Load<Sprite>("UI/btn_package02");
            allClearBtnText.text = Localization.GetString("Label_237");
        }

        if (UserData.HaveProduct(ProductType.PREMIUM_PACKAGE) == false)
        {
            SpinOffBtnImg.sprite = Resources.Load<Sprite>("UI/btn_package01");
            spinOffBtnText.text = string.Format("{0} won", Values.SpinOffClearPackagePrice.ToString("#,##0"));
            spinOffBtn.onClick.AddListener(() =>
            {
                UserData.PressGoldChargePageEvents = true;
                SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
                Singleton<Day7InappManager>.Instance.InappPurchase("lovediary_pr_event_3300");
            });
        }
        else
        {
            SpinOffBtnImg.sprite = Resources.Load<Sprite>("UI/btn_package02");
            spinOffBtnText.text = Localization.GetString("Label_237");
        }
    }
}
