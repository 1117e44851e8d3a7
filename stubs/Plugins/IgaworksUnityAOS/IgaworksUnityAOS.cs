// Stand-in for the IGAWorks Unity plugin (Adbrix analytics, the Adpopcorn offerwall and LiveOps popups):
// Adbrix records what is sent; opening the wall is counted and it closes at once, the point balance (0
// unless a test sets it) pending as one reward until it is reported given; shown popups are recorded; the
// LiveOps listener types are plain; the two imported sub-namespaces exist but hold nothing used.
using System;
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
            public static readonly List<string> popups = new List<string>();

            public static void showPopUp(string popupKey) => popups.Add(popupKey);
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
