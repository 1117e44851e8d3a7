/*
 * Wraps AppsFlyer SDK calls. Initialize sets the key and app id before starting the SDK, and each
 * sender builds a parameter dictionary and sends it as a rich in-app event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class AppsFlyerManager : Singleton<AppsFlyerManager>
{
    private readonly string packageName = "YOUR_APP_ID";
    private readonly string devKey = "YOUR_APPSFLYER_DEV_KEY";

    public void Initialize()
    {

        AppsFlyer.setAppsFlyerKey(devKey);
        AppsFlyer.setAppID(packageName);
        AppsFlyer.init(devKey);
    }

    /// <summary>
    /// Records one unit in KRW with the price as revenue text; the event name is "af_" plus the
    /// item name, so item "gem" gives "af_gem".
    /// </summary>
    public void SendPurchase(string itemName, int price)
    {
        var e = new Dictionary<string, string>();

        e.Add(AFInAppEvents.CONTENT_ID, itemName);
        e.Add(AFInAppEvents.CURRENCY, "KRW");
        e.Add(AFInAppEvents.REVENUE, price.ToString());
        e.Add(AFInAppEvents.QUANTITY, "1");

        AppsFlyer.trackRichEvent("af_" + itemName, e);
    }


    // eventType [NOT EMPTY STRING]
    // contentId [NOT EMPTY STRING]
    // contentCategory [EMPTY STRING]
    public void SendEvent(string eventType, string contentId, string contentCategory = "")
    {
        var e = new Dictionary<string, string>();

        e.Add(AFInAppEvents.CONTENT_ID, contentId);
        // A null category is not equal to string.Empty, so it is still added.
        if (contentCategory != string.Empty)
        {
            e.Add(AFInAppEvents.CONTENT_TYPE, contentCategory);
        }
        e.Add(AFInAppEvents.QUANTITY, "1");
        
        AppsFlyer.trackRichEvent(eventType, e);
    }
}
