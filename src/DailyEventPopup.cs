/*
 * Grants the daily event coins as soon as the popup opens, with one of three random
 * message-and-picture pairs. It also offers a video ad that pays the same amount again.
 * isVideoClickFlag blocks repeated ad requests until Reward clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyEventPopup : Layer
{
    public Text infoText;

    public Image minicutImg;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);

        // Random.Range with ints excludes the upper bound, so _rand is 0, 1 or 2. For 1, the text
        // is Label_176 and the picture is minicut_29.
        int _rand = Random.Range(0, 3);

        infoText.text = string.Format(Localization.GetString(string.Format("Label_{0}", 175 + _rand)), Values.DailyEvent);
        minicutImg.sprite = Resources.Load<Sprite>(string.Format("UI/minicut_{0}", 28 + _rand));

        UserData.DailyEventClear = true;
        CoinManager.Instance.GetCoin(Values.DailyEvent, true);
        UserData.isVideoClickFlag = false;
    }

    public override void EndLayer()
    {
        base.EndLayer();
    }

    public void CloseBtn()
    {
        LayerManager.Instance.BackPressed();
    }

    public void ViewVideoBtn()
    {
        if (UserData.isVideoClickFlag)
            return;

        UserData.isVideoClickFlag = true;

        Day7VideoAdManager.Instance.ResetAction();
        Day7VideoAdManager.Instance.Day7VideoAdFinished += Reward;
        Day7VideoAdManager.Instance.ShowVideoAd();
    }

    //보상
    private void Reward()
    {
        UserData.isVideoClickFlag = false;
        CoinManager.Instance.GetCoin(Values.DailyEvent, true);
        // Once the notice is closed, BackPressed closes this popup as well.
        NoticePopup.Instance.PopupNotice(string.Format("<color=#FFE970FF>\"{0}골드\"</color>{1}",
            Values.DailyEvent,
            Localization.GetString("Label_72")), () => LayerManager.Instance.BackPressed());
    }
}
