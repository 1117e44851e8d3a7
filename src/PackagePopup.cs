/*
 * Shows two purchasable packages and a "today" check box. For each package, SetUI reads ownership
 * from UserData. An unowned package gets the buy sprite, a price in won and a purchase listener;
 * an owned one gets the other sprite, a localized label and no listener. SetUI runs on start and
 * on every RefreshLayer, so the buttons follow current ownership.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackagePopup : Layer
{
    [SerializeField]
    private Text allClearPriceText;
    [SerializeField]
    private Text spinOffPriceText;
    [SerializeField]
    private Image checkImg;
    [SerializeField]
    private Image allClearBuyBtnImg;
    [SerializeField]
    private Image spinOffBuyBtnImg;
    [SerializeField]
    private Button allClearBtn;
    [SerializeField]
    private Button spinOffBtn;
    [SerializeField]
    private GameObject removeAd;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);

        SetUI();
    }

    /// <summary>
    /// Flips the stored flag and mirrors it on the check image.
    /// </summary>
    public void TodayPackageCheck()
    {
        UserData.TodayPackageCheck = !UserData.TodayPackageCheck;
        checkImg.enabled = UserData.TodayPackageCheck;
    }

    private void SetUI()
    {
        checkImg.enabled = UserData.TodayPackageCheck;

        // Both buttons are cleared because SetUI can run more than once. An owned package's button
        // ends up with no listener, so tapping it does nothing.
        allClearBtn.onClick.RemoveAllListeners();
        spinOffBtn.onClick.RemoveAllListeners();

        if (UserData.HaveProduct(ProductType.ALL_PACKAGE) == false)
        {
            allClearBuyBtnImg.sprite = Resources.Load<Sprite>("UI/btn_package01");
            // The price uses thousands separators: 12345 becomes "12,345 won".
            allClearPriceText.text = string.Format("{0} won", Values.AllClearPackagePrice.ToString("#,##0"));
            allClearBtn.onClick.AddListener(() =>
            {
                Singleton<Day7InappManager>.Instance.InappPurchase("lovediary_pr_all_11000");
            });
        }
        else
        {
            allClearBuyBtnImg.sprite = Resources.Load<Sprite>("UI/btn_package02");
            allClearPriceText.text = Localization.GetString("Label_237");
        }


        if (UserData.HaveProduct(ProductType.PREMIUM_PACKAGE) == false)
        {
            spinOffBuyBtnImg.sprite = Resources.Load<Sprite>("UI/btn_package01");
            spinOffPriceText.text = string.Format("{0} won", Values.SpinOffClearPackagePrice.ToString("#,##0"));
            spinOffBtn.onClick.AddListener(() =>
            {
                Singleton<Day7InappManager>.Instance.InappPurchase("lovediary_pr_event_3300");
            });
        }
        else
        {
            spinOffBuyBtnImg.sprite = Resources.Load<Sprite>("UI/btn_package02");
            spinOffPriceText.text = Localization.GetString("Label_237");
        }
    }

    public override void RefreshLayer()
    {
        base.RefreshLayer();

        SetUI();
    }
}
