/*
 * Offers up to five rewarded videos, each paying DailyVideoGold coins. ShowVideoAd starts an ad
 * while FreeVideoCount is below 5. The ad manager's finish event, hooked in OnEnable, calls
 * Reward, which pays, counts and redraws the counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeChargePopup : Layer 
{
    public Text viewBtnText;
    public Text rewardGoldText;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);
        RefreshLayer();
        
        rewardGoldText.text = Values.DailyVideoGold.ToString();

        // Clears a flag that an earlier opening may have left set, so the button works again.
        UserData.isVideoClickFlag = false;
    }

    public void Reward()
    {
        UserData.isVideoClickFlag = false;
        UserData.VideoCount++;
        UserData.FreeVideoCount++;

        CoinManager.Instance.GetCoin(Values.DailyVideoGold, true);
        RefreshLayer();

        NoticePopup.Instance.PopupNotice(string.Format("<color=#FFE970FF>\"{0}골드\"</color>{1}",
            Values.DailyVideoGold,
            Localization.GetString("Label_72")), null);
    }

    public override void RefreshLayer()
    {
        base.RefreshLayer();

        // Label_27 is filled with the videos watched and the cap; for example 3 and 5.
        viewBtnText.text = string.Format(Localization.GetString("Label_27"), UserData.FreeVideoCount, 5);
    }

    public void ShowVideoAd()
    {
        if (UserData.isVideoClickFlag)
            return;

        UserData.isVideoClickFlag = true;
        SoundManager.Instance.PlayUISfx("BUTTON_12",0.35f);

        // Past the cap no ad is shown, and the flag stays set until StartLayer or Reward clears
        // it. Closing the notice closes the popup.
        if (UserData.FreeVideoCount < 5)
        {
            Day7VideoAdManager.Instance.ShowVideoAd();
        }
        else
        {
            NoticePopup.Instance.PopupNotice(Localization.GetString("Label_80")
                , BackBtn);
        }
    }

    public void ExecuteOfferwall()
    {
        BackBtn();
        Day7OfferwallAds.Instance.ShowOfferwall1();
    }

    private void OnEnable()
    {
        Day7VideoAdManager.Instance.ResetAction();
        Day7VideoAdManager.Instance.Day7VideoAdFinished += Reward;
    }
    private void OnDisable()
    {
        Day7VideoAdManager.Instance.Day7VideoAdFinished -= Reward;
    }
}
