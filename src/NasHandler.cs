/*
 * Bridges the Nas offerwall. Init sets the GameObject name to NasHandler, the same name given to
 * the plugin. Closing the wall queries the user's points, and a positive balance is granted to the
 * game and then spent through purchaseItem.
 */
using System;
using UnityEngine;
using Nas;

public class NasHandler : Nas.EventHandler
{
	private string _userId;

	public void InitOfferwall(string userId)
	{
		_userId = userId;

		_handlerName = "NasHandler";
		gameObject.name = _handlerName;

		Nas.Plugin.Instance.init(false, userId, "NasHandler");
	}

	public void ShowOfferwall()
	{
		Nas.Plugin.Instance.open(_userId);
	}
	
	public override void OnNASWallClose()
	{
		// 오퍼월 페이지에서 닫혔음.
		//현재 포인트를 체크하여 충전해준다. 구매 처리
		Nas.Plugin.Instance.getUserPoint();
	}

	public override void OnUserPointSuccess(int point, string unit)
	{
		//충전한 현재 포인트로 banana point를 충전한다.
		if(point > 0)
		{
			// If nobody is listening, the point is not spent, so it is still there at the next
			// query.
			if(Day7OfferwallAds.Instance.GivePointForUser(point) == false)
			{
				return;
			}
			Singleton<AppsFlyerManager>.Instance.SendEvent("af_Nas_Reward", "Nas", "OfferwallReward");
			Nas.Plugin.Instance.purchaseItem(Day7SDKSettings.Instance.OfferwallNasItemId, point);
		}
	}
}
