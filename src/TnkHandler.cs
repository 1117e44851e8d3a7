using System;
using UnityEngine;
using TnkAd;

public class TnkHandler : TnkAd.EventHandler
{
	public int lastPoint = 0;

	public void InitOfferwall(string userId)
	{
		handlerName = "TnkHandler";
		gameObject.name = handlerName;
		
		TnkAd.Plugin.Instance.initInstance();
			TnkAd.Plugin.Instance.applicationStarted();
		TnkAd.Plugin.Instance.setUserName(userId);
	}

	public void ShowOfferwall()
	{
		TnkAd.Plugin.Instance.showAdList();
	}

	/// <summary>
	/// Arrives after queryPoint, which runs on every resume, including the return from the offer
	/// list.
	/// </summary>
	public override void onReturnQueryPoint(int point)
	{
		if(lastPoint == point)
			return;

		//충전한 현재 포인트로 banana point를 충전한다.
		if(point > 0)
		{
			if(Day7OfferwallAds.Instance.GivePointForUser(point) == false)
			{
				return;
			}
			Singleton<AppsFlyerManager>.Instance.SendEvent("af_TNK_Reward", "af_offerwall", "OfferwallReward");
			// Spends the granted points so the next resume does not grant them again; until the
			// spend is answered, lastPoint keeps a query of the same balance from granting it twice.
			lastPoint = point;
			TnkAd.Plugin.Instance.purchaseItem(point, "item01", handlerName);
		}
	}

	public override void onReturnPurchaseItem(long curPoint, long seqId)
	{
		lastPoint = 0;
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus == false)
		{
			TnkAd.Plugin.Instance.queryPoint(handlerName);
		}
	}
}
