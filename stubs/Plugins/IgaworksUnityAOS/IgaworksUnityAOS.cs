// Stand-in for the IGAWorks Unity plugin (Adbrix analytics, the Adpopcorn offerwall and LiveOps popups):
// Adbrix and LiveOps popups take what is sent and do nothing; opening the wall is counted and it closes at
// once, the point balance (0 unless a test sets it) pending as one reward until it is reported given; the
// LiveOps listener types are plain; the imported IgawDeferredDeeplink namespace exists but holds nothing used.
using System;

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

        /// <summary>The offerwall's answers: the wall closed; a reward not yet given (campaign key and name, quantity, cv, reward key).</summary>
        public static Action OnClosedOfferwallPage;
        public static Action<string, string, string, string, string> OnGetRewardInfo;

        public static class Common
        {
            public static void setUserId(string userId) { }
            public static void setClientRewardEventListener() { }

            public static void getClientPendingRewardItems()
            {
                if (Adpopcorn.balance > 0) OnGetRewardInfo?.Invoke("offerwall", "Adpopcorn", Adpopcorn.balance.ToString(), "cv", "reward");
            }

            public static void didGiveRewardItem(string cv, string rewardKey) => Adpopcorn.balance = 0;
        }

        public static class Adpopcorn
        {
            /// <summary>Test hook: the player's points on the wall's side.</summary>
            public static int balance;
            public static int openCount;

            public static void setAdpopcornOfferwallEventListener() { }

            public static void openOfferwall()
            {
                openCount++;
                OnClosedOfferwallPage?.Invoke();
            }
        }

        public static class LiveOps
        {
            public static void showPopUp(string popupKey) { }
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
