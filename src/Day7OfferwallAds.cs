/*
 * Sets up offerwalls for four ad networks: Tnk, Adpopcorn, Nas and Tapjoy. Each network gets a
 * handler on its own child object, and every handler is given the same persistent user id. Reward
 * callbacks from the handlers reach the game through the static Event_OfferwallSuccess event. The
 * Show* methods may only be used after Start has finished, because the handler fields stay unset
 * until then. Purchase, retention and first-time events are passed straight to the Igaworks Adbrix
 * plugin.
 */
using System;
using UnityEngine;
using System.Collections;
using TapjoyUnity;
using IgaworksUnityAOS;

public class Day7OfferwallAds : MonoBehaviour
{
	private static Day7OfferwallAds _instance;

	public static Day7OfferwallAds Instance
	{
		get
		{
			// The instance is found in the scene on first access and then cached. If no such
			// component exists, this returns null.
			if(_instance == null)
			{
				_instance = (Day7OfferwallAds)FindObjectOfType(typeof(Day7OfferwallAds));
			}
			
			return _instance;
		}
	}

	 // tnk
	private TnkHandler _tnkHandler;

	// adpopcorn
	private AdpopcornHandler _adpopcornHandler;

	// nas
	private NasHandler _nasHandler;

	// tapjoy
	private TapjoyHandler _tapjoyHandler;

	public static event Action<int> Event_OfferwallSuccess;

	/// <summary>
	/// Returns true only when some listener has subscribed. On false the Nas handler returns early
	/// and skips purchaseItem, so the points are not spent until a listener exists.
	/// </summary>
	public bool GivePointForUser(int point)
	{
		if(Event_OfferwallSuccess != null)
		{
			Event_OfferwallSuccess(point);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Creates an empty child named after the handler. The caller adds the component to it.
	/// </summary>
	GameObject AddChildObject(string componentName)
	{
		GameObject go = new GameObject();
		go.transform.parent = gameObject.transform;
		go.name = componentName;
		return go;
	}

	/// <summary>
	/// Runs as a coroutine and waits one second before any handler is created or initialized.
	/// </summary>
	IEnumerator Start()
	{
		yield return new WaitForSeconds(1f);
		
		string userId = getUserId();

		_tnkHandler = AddChildObject("TnkHandler").AddComponent<TnkHandler>();
		_tnkHandler.InitOfferwall(userId);

		_adpopcornHandler = AddChildObject("AdpopcornHandler").AddComponent<AdpopcornHandler>();
		_adpopcornHandler.InitOfferwall(userId);

		_nasHandler = AddChildObject("NasHandler").AddComponent<NasHandler>();
		_nasHandler.InitOfferwall(userId);

		_tapjoyHandler = AddChildObject("TapjoyHandler").AddComponent<TapjoyHandler>();
		_tapjoyHandler.InitOfferwall(userId);
	}

	public void ShowPopup()
	{
		// The notice popup opens only when the settings flag is on. It then uses the configured
		// popup key.
		if(Day7SDKAndroidSettings.Instance.OfferwallAdpopcornNotiPopup == false)
			return;

		_adpopcornHandler.ShowPopup(Day7SDKAndroidSettings.Instance.OfferwallAdpopcornNotiPopupKey);
	}

	public void ShowOfferwall1()
	{
          // If READ_PHONE_STATE has not been granted, the permission layer is shown instead of the
          // Tnk wall. The user has to open the wall again afterwards.
          if (Day7AdPlugin.AndroidInterface.checkPermission(Day7AdPlugin.PERMISSION.READ_PHONE_STATE) == false) {
               // 혹시 권한 체크 받지 않았으면 권한 체크 UI 띄우기.
               Singleton<LayerManager>.Instance.UseLayer(LayerType.PERMISSION, default(DataStruct));
          }
          else {
               ShowOfferwallTnk();
          }
	}

	public void ShowOfferwall2()
	{
          ShowOfferwallTapjoy();
	}

	public void ShowOfferwall3()
	{
		ShowOfferwallAdpopcorn();
	}

	public void ShowOfferwall4()
	{
		ShowOfferwallNas();
	}

	// tnk
	public void ShowOfferwallTnk()
	{
		_tnkHandler.ShowOfferwall();
	}

	// adpopcorn
	public void ShowOfferwallAdpopcorn()
	{
		_adpopcornHandler.ShowOfferwall();
	}

	// nas
	public void ShowOfferwallNas()
	{
		_nasHandler.ShowOfferwall();
	}

	// tapjoy
	public void ShowOfferwallTapjoy()
	{
		_tapjoyHandler.ShowOfferwall();
	}

	public void SendFirstTimeExperience(string name)
	{
		IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(name);
	}

	public void SendFirstTimeExperience(string name, string param)
	{
		IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(name, param);
	}

	[Obsolete("9월 1일 부터 해당 함수 사용 불가!")]
	public void SendBuy(string name)
	{
		IgaworksUnityPluginAOS.Adbrix.buy(name);
	}

	[Obsolete("9월 1일 부터 해당 함수 사용 불가!")]
	public void SendBuy(string name, string param)
	{
		IgaworksUnityPluginAOS.Adbrix.buy(name, param);
	}

	/// <summary>
	/// This overload calls Adbrix purchase with order details. The obsolete overloads call buy.
	/// </summary>
	public void SendBuy(string orderID, string productID, string productName, double price)
	{
		IgaworksUnityPluginAOS.Adbrix.purchase(orderID, productID, productName, price);
	}
	
	public void SendRetention(string name)
	{
		IgaworksUnityPluginAOS.Adbrix.retention(name);
	}
	
	public void SendRetention(string name, string param)
	{
		IgaworksUnityPluginAOS.Adbrix.retention(name, param);
	}

	/// <summary>
	/// Reads a GUID stored under SYSTEM_GUID. On the first run the string is empty, so a new GUID
	/// is created and saved. The id then stays the same across launches until PlayerPrefs are
	/// cleared.
	/// </summary>
	public string getUserId()
	{
		string _key = "SYSTEM_GUID";
		string result = PlayerPrefs.GetString(_key, string.Empty);
		if (result.Length == 0) {
			result = System.Guid.NewGuid().ToString ();
			PlayerPrefs.SetString (_key, result);
			PlayerPrefs.Save ();
		}
		return result;
	}

 }
