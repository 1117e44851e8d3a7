using UnityEngine;
using TapjoyUnity;

/// <summary>
/// The flow is: ShowOfferwall requests content, the request callback shows it, dismissing queries
/// the balance, and a positive balance is granted and then spent.
/// </summary>
public class TapjoyHandler : MonoBehaviour 
{
	public TJPlacement offerwallPlacement;

	// Initialize a TJPlacement to track offerwall availability.
	// An offerwall placement should be set in your Tapjoy account first.
	// When this offerwall placement is ready, offerwallPlacement.isContentAvailable() returns true.
	public void InitOfferwall(string userId)
	{
		// Keeps an existing placement, because HandleConnectSuccess may already have created one.
		if(offerwallPlacement == null)
		{
			offerwallPlacement = TJPlacement.CreatePlacement (Day7SDKSettings.Instance.OfferwallTapjoyPlacementName);
		}
	}

	// Once the ad content is available, present it to the user as needed.
	// Here, the ad content is presented as soon as it becomes available.
	public void ShowOfferwall()
	{
		if (offerwallPlacement != null) 
		{
			// Asynchronously prepares placement content for display.
			offerwallPlacement.RequestContent();
		}
	}

	/// <summary>
	/// Tapjoy events are static, so handlers must be removed in OnDisable. Otherwise a disabled
	/// object would still receive callbacks.
	/// </summary>
	void OnEnable()
	{
		// Register for Tapjoy currency callback notifications.
		Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;

		// Register for TJPlacement callback notifications.
		TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
		TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;

		// Register for the connection callback to get notified when a connection to Tapjoy's servers succeeds.
		Tapjoy.OnConnectSuccess += HandleConnectSuccess;
	}

	void OnDisable()
	{
		// Unregister from currency callback notifications.
		Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;

		// Unregister from TJPlacement callback notifications.
		TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
		TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;

		// Unregister from connection callbacks.
		Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
	}



	// The event handler for Tapjoy currency response.
	public void HandleGetCurrencyBalanceResponse (string currencyName, int balance)
	{
		if(balance > 0)
		{
			if(Day7OfferwallAds.Instance.GivePointForUser(balance) == false)
			{
				return;
			}
			Singleton<AppsFlyerManager>.Instance.SendEvent("af_Tapjoy_Reward", "Tapjoy", "OfferwallReward");
			// Spending the whole granted balance brings it back to zero, so the next dismiss does
			// not pay it again.
			Tapjoy.SpendCurrency(balance);
		}
	}

	// The event handler for when a placement request succeeds.
	public void HandlePlacementRequestSuccess (TJPlacement placement)
	{
		// If ad content for the placement is available, present it to the user.
		if (placement.IsContentAvailable()  && placement.GetName().Equals(Day7SDKSettings.Instance.OfferwallTapjoyPlacementName)) 
		{
			// This event fires for every placement, so the name check keeps other placements from
			// being shown here.
			placement.ShowContent();
		}
	}

	// The event handler for when offerwall content is closed.
	public void HandlePlacementContentDismiss (TJPlacement placement)
	{
		// Offerwall dismissing notification
		Tapjoy.GetCurrencyBalance();
	}

	// The event handler for when a connection to Tapjoy's servers succeeds.
	public void HandleConnectSuccess()
	{
		// Replaces any placement created in InitOfferwall after each successful connection.
		offerwallPlacement = TJPlacement.CreatePlacement (Day7SDKSettings.Instance.OfferwallTapjoyPlacementName);
	}
}
