using UnityEngine;
using IgaworksUnityAOS;

/// <summary>
/// The flow is: closing the wall asks for the rewards not yet given; each one is granted and then
/// reported as given.
/// </summary>
public class AdpopcornHandler : MonoBehaviour
{
	public void InitOfferwall(string userId)
	{
		IgaworksUnityPluginAOS.Common.setUserId(userId);

		// 리워드 지급 정보와 오퍼월 닫힘을 받을 리스너 등록
		IgaworksUnityPluginAOS.Common.setClientRewardEventListener();
		IgaworksUnityPluginAOS.Adpopcorn.setAdpopcornOfferwallEventListener();
		IgaworksUnityPluginAOS.OnClosedOfferwallPage = OnClosedOfferwallPage;
		IgaworksUnityPluginAOS.OnGetRewardInfo = OnGetRewardInfo;
	}

	public void ShowOfferwall()
	{
		IgaworksUnityPluginAOS.Adpopcorn.openOfferwall();
	}

	public void ShowPopup(string popupKey)
	{
		IgaworksUnityPluginAOS.LiveOps.showPopUp(popupKey);
	}

	void OnClosedOfferwallPage()
	{
		// 오퍼월 페이지에서 닫혔음. 아직 지급하지 않은 리워드를 요청한다.
		IgaworksUnityPluginAOS.Common.getClientPendingRewardItems();
	}

	void OnGetRewardInfo(string campaignKey, string campaignName, string quantity, string cv, string rewardKey)
	{
		int point = int.Parse(quantity);
		if(point > 0)
		{
			if(Day7OfferwallAds.Instance.GivePointForUser(point) == false)
			{
				return;
			}
			// Reports the reward as given, so the next request does not grant it again.
			IgaworksUnityPluginAOS.Common.didGiveRewardItem(cv, rewardKey);
		}
	}
}
