/*
 * Sends a typed coupon code to CouponManager and grants whatever rewards come back. UseCoupon
 * starts the request and locks input with isAction and a non-interactable field. The manager's
 * OnReward or OnFailed event then unlocks it, either after applying every reward or after showing
 * a notice for the failure code. The handlers are hooked in OnEnable and unhooked in OnDisable, so
 * callbacks reach the popup only while it is active.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Pattern;
using Day7GameCore;

public class CouponPopup : Layer
{
    [SerializeField]
    private InputField inputField;

    /// <summary>
    /// True while a check is pending; it blocks a second submit until a callback or StartLayer
    /// clears it.
    /// </summary>
    private bool isAction = false;
    private void OnEnable()
    {
        SA.Common.Pattern.Singleton<CouponManager>.Instance.OnReward += GetReward;
        SA.Common.Pattern.Singleton<CouponManager>.Instance.OnFailed += Onfailed;
    }
    private void OnDisable()
    {
        SA.Common.Pattern.Singleton<CouponManager>.Instance.OnReward -= GetReward;
        SA.Common.Pattern.Singleton<CouponManager>.Instance.OnFailed -= Onfailed;
    }
    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);
        isAction = false;
        inputField.interactable = true;
        inputField.text = string.Empty;
    }
	
    public void UseCoupon()
    {
        SoundManager.Instance.PlayUISfx("BUTTON_14", 0.35f);

        string code = inputField.text;
        // An empty code returns after the click sound, with no request sent and the field still
        // editable.
        if (code == string.Empty)
        {
            return;
        }

        if (!isAction)
        {
            isAction = true;
            inputField.interactable = false;
            SA.Common.Pattern.Singleton<CouponManager>.Instance.CouponCheck(code);
        }
    }

    /// <summary>
    /// This is the OnReward handler. It applies each reward through the single-reward overload,
    /// then unlocks and clears the field.
    /// </summary>
    private void GetReward(CouponServerData.Reward[] _rewards)
    {
        for (int i = 0; i < _rewards.Length; i++)
        {
            GetReward(_rewards[i]);
        }
        inputField.interactable = true;
        isAction = false;
        inputField.text = string.Empty;
    }

    private void GetReward(CouponServerData.Reward _reward)
    {
        //보상
        //0 : 골드
        //1 : 사전예약
        //2 : 광고 제거
        //3 : 올클벗기기 패키지
        //4 : 스핀오프 패키지

        int type = _reward.compIdx;
        // compCnt becomes a string so it can go into the notice text; for coins it is parsed back
        // to an int.
        string amount = _reward.compCnt.ToString();

        if (type == 0)
        {
            CoinManager.Instance.GetCoin(int.Parse(amount), true);
            NoticePopup.Instance.PopupNotice(string.Format(Localization.GetString("Label_188"), amount),
                null);
        }
        else if (type == 1)
        {
            //에피소드 클리어도 해줘야 한다.
            EpisodeManager.Instance.SetEpisodeClear(99, CharacterType.Heroine, true);
            // Type 1 pays a fixed 2000 coins whatever compCnt holds, after marking episode 99
            // cleared for Heroine.
            CoinManager.Instance.GetCoin(2000,true);
            NoticePopup.Instance.PopupNotice(
                "사전예약 보상을 획득했습니다.\n스티커 4종 & 2000골드 획득!",
                null);
        }
        else if (type == 2)
        {
            Day7ADLib.Instance.SetAdFree();
            Day7ADLib.Instance.HideADMainIcon();
            NoticePopup.Instance.PopupNotice(Localization.GetString("Label_192"), null);
        }
        else if (type == 3)
        {
            //올클벗기기 패키지
            ProductTable.Instance.GetItem(ProductTable.Instance.GetProduct(ProductType.ALL_PACKAGE));
        }
        else if (type == 4)
        {
            //스핀오프 패키지
            ProductTable.Instance.GetItem(ProductTable.Instance.GetProduct(ProductType.PREMIUM_PACKAGE));
            NoticePopup.Instance.PopupNotice(Localization.GetString("Label_194"),null);
        }

        // Runs after every reward, including a type that matched no branch.
        BackBtn();
    }

    private void Onfailed(string code,string des)
    {

        // The lock is released and the field cleared before the notice appears, so the user can
        // type a new code at once.
        isAction = false;
        inputField.interactable = true;
        inputField.text = string.Empty;

        // Each known failure code gets its own notice. "N" and any unknown code share the same
        // retry message.
        switch(code)
        {
            case "N":
                NoticePopup.Instance.PopupNotice("쿠폰 사용에 실패했습니다.\n다시 시도해주세요.", null);
                break;
            case "IC":
                NoticePopup.Instance.PopupNotice("쿠폰 번호가 잘 못 되었습니다.", null);
                break;
            case "CUA":
                NoticePopup.Instance.PopupNotice("이미 사용된 쿠폰입니다.", null);
                break;
            case "CUBU":
                NoticePopup.Instance.PopupNotice("이미 보상을 지급받으셨습니다.", null);
                break;
            case "CEA":
                NoticePopup.Instance.PopupNotice("쿠폰이 이미 만료되었습니다.", null);
                break;
            default:
                NoticePopup.Instance.PopupNotice("쿠폰 사용에 실패했습니다.\n다시 시도해주세요.", null);
                break;
        }
    }
}
