// Stand-in for the IGAWorks Unity plugin (Adbrix analytics and LiveOps popups): Adbrix records what is
// sent; the LiveOps listener types are plain; the two imported sub-namespaces exist but hold nothing used.
using System.Collections.Generic;

namespace IgaworksUnityAOS
{
    public class IgaworksUnityPluginAOS
    {
        public static class Adbrix
        {
            public static readonly List<string> sent = new List<string>();

            public static void firstTimeExperience(string name) => sent.Add("firstTimeExperience " + name);
            public static void firstTimeExperience(string name, string param) => sent.Add("firstTimeExperience " + name + " " + param);
            public static void buy(string name) => sent.Add("buy " + name);
            public static void buy(string name, string param) => sent.Add("buy " + name + " " + param);
            public static void purchase(string orderId, string productId, string productName, double price) =>
                sent.Add("purchase " + orderId + " " + productId + " " + productName + " " + price);
            public static void retention(string name) => sent.Add("retention " + name);
            public static void retention(string name, string param) => sent.Add("retention " + name + " " + param);
        }
    }

    /// <summary>Kept in IgaworksUnityAOS itself: src's LiveOps files reach it from a nested namespace.</summary>
    public interface IgawLiveOpsPopupUnityEventListener
    {
        void onPopupClick();
        void onCancelPopupBtnClick();
    }

    public class AJPLiveOpsPopupUnityEventListener
    {
        public readonly IgawLiveOpsPopupUnityEventListener listener;

        public AJPLiveOpsPopupUnityEventListener(IgawLiveOpsPopupUnityEventListener listener)
        {
            this.listener = listener;
        }
    }
}

namespace IgaworksUnityAOS.IgawDeferredDeeplink
{
    internal static class NamespaceMarker { }
}

namespace IgaworksUnityAOS.IgawLiveOpsPopupEventManager
{
    internal static class NamespaceMarker { }
}
