/*
 * ScriptableObject that holds ad SDK configuration: enable flags, app keys, placement names, the
 * video ad key and URL schemes. The Android and iOS subclasses share it. Handlers read these
 * fields at runtime through the settings singletons.
 */
using UnityEngine;

public class Day7SDKDataSettings : ScriptableObject
{
	public static string DEFINE_TNK = "Tnk";
	public static string DEFINE_ADPOPCORN = "Adpopcorn";
	public static string DEFINE_NAS = "Nas";
	public static string DEFINE_TAPJOY = "Tapjoy";
	public static string DEFINE_VIDEOAD = "VideoAd";

	// Offerwll
	public bool OfferwallsAdGroup = true;

	public bool OfferwallsAPI = true;

	// TNK
	public bool OfferwallTnkAPI;
	public string OfferwallTnkKey = "Tnk App ID를 입력하세요.";

	// Adpopcorn
	public bool OfferwallAdpopcornAPI;
	public bool OfferwallAdpopcornLiveOps;
	public string OfferwallAdpopcornAppKey = "Igaworks App Key를 입력하세요.";
	public string OfferwallAdpopcornHashKey = "Igaworks Hash Key를 입력하세요.";

	// Adpopcorn Notice Popup
	public bool OfferwallAdpopcornNotiPopup;
	/// <summary>
	/// Passed to Adpopcorn ShowPopup, but only while OfferwallAdpopcornNotiPopup is true.
	/// </summary>
	public string OfferwallAdpopcornNotiPopupKey = "Igaworks 공지 팝업 Key를 입력하세요.";

	// Nas
	public bool OfferwallNasAPI;
	public string OfferwallNasAppKey = "Nas App Key를 입력하세요.";
	/// <summary>
	/// Item id used by NasHandler when it spends granted points with purchaseItem.
	/// </summary>
	public string OfferwallNasItemId = "Nas ItemId를 입력하세요.";

	// Tapjoy
	public bool OfferwallTapjoyAPI;
	/// <summary>
	/// TapjoyHandler creates its placement with this name and shows content only when the
	/// placement's name equals it.
	/// </summary>
	public string OfferwallTapjoyPlacementName = "offerwall_unit";

	// VideoAd
	public bool VideoAdGroup = true;

	public bool VideoAdAPI;
	public string VideoAdKey = "애드몹 광고 Key를 입력하세요.";

	// URL Schemes
	public bool URLSchemesGroup = true;
	public string URLSchemes = "URLSchemes를 입력하세요.";
}
