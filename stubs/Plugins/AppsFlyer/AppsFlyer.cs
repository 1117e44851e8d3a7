// Stand-in for the AppsFlyer Unity plugin (legacy API): records initialization and each event sent.
using System.Collections.Generic;

public static class AFInAppEvents
{
    public const string CONTENT_ID = "af_content_id";
    public const string CURRENCY = "af_currency";
    public const string REVENUE = "af_revenue";
    public const string QUANTITY = "af_quantity";
    public const string CONTENT_TYPE = "af_content_type";
}

public static class AppsFlyer
{
    public static bool initialized;
    public static readonly List<(string name, Dictionary<string, string> values)> events = new List<(string, Dictionary<string, string>)>();

    /// <summary>
    /// Key and ID are ignored, unlike the plugin; events are listed, never sent.
    /// </summary>
    public static void setAppsFlyerKey(string key) { }
    public static void setAppID(string id) { }
    public static void init(string key) => initialized = true;
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) => events.Add((eventName, eventValues));
}
