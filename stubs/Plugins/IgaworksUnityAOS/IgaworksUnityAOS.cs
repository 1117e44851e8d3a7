// Stand-in for the IGAWorks Unity plugin (Adbrix analytics and LiveOps popups): Adbrix takes what is sent
// and does nothing; the LiveOps listener types are plain; the two imported sub-namespaces exist but hold nothing used.
namespace IgaworksUnityAOS
{
    public class IgaworksUnityPluginAOS
    {
        public static class Adbrix
        {
            public static void firstTimeExperience(string name) { }
            public static void firstTimeExperience(string name, string param) { }
            public static void buy(string name) { }
            public static void buy(string name, string param) { }
            public static void purchase(string orderId, string productId, string productName, double price) { }
            public static void retention(string name) { }
            public static void retention(string name, string param) { }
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
