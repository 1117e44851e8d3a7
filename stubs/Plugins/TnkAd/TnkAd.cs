// Stand-in for the TNK offerwall Unity plugin: opening the list is counted; the point balance is 0 unless
// a test sets it; queries and purchases answer the live handler with that handlerName.
using UnityEngine;

namespace TnkAd
{
    public class EventHandler : MonoBehaviour
    {
        public string handlerName;

        public virtual void onReturnQueryPoint(int point) { }

        public virtual void onReturnPurchaseItem(long curPoint, long seqId) { }
    }

    public class Plugin
    {
        public static Plugin Instance { get; } = new Plugin();

        /// <summary>Test hook: the player's points on the wall's side.</summary>
        public static int balance;
        public static int openCount;
        static long seq;

        public void initInstance() { }

        public void applicationStarted() { }

        public void setUserName(string name) { }

        public void showAdList() => openCount++;

        public void queryPoint(string handlerName) => Handler(handlerName)?.onReturnQueryPoint(balance);

        public void purchaseItem(int point, string itemId, string handlerName)
        {
            balance -= point;
            Handler(handlerName)?.onReturnPurchaseItem(balance, ++seq);
        }

        static EventHandler Handler(string handlerName)
        {
            var handler = Object.FindObjectOfType(typeof(EventHandler)) as EventHandler;
            return handler != null && handler.handlerName == handlerName ? handler : null;
        }
    }
}
