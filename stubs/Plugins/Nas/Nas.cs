// Stand-in for the NAS offerwall Unity plugin: opening the wall is counted and it closes at once; the
// point balance is 0 unless a test sets it; answers go to the live handler named at init.
using UnityEngine;

namespace Nas
{
    public class EventHandler : MonoBehaviour
    {
        public string _handlerName;

        public virtual void OnNASWallClose() { }

        public virtual void OnUserPointSuccess(int point, string unit) { }
    }

    public class Plugin
    {
        public static Plugin Instance { get; } = new Plugin();

        /// <summary>Test hook: the player's points on the wall's side.</summary>
        public static int balance;
        public static int openCount;
        static string handlerName;

        public void init(bool isDebug, string userId, string handlerObjectName) => handlerName = handlerObjectName;

        public void open(string userId)
        {
            openCount++;
            Handler()?.OnNASWallClose();
        }

        public void getUserPoint() => Handler()?.OnUserPointSuccess(balance, "point");

        public void purchaseItem(string itemId, int point) => balance -= point;

        static EventHandler Handler()
        {
            var handler = Object.FindObjectOfType(typeof(EventHandler)) as EventHandler;
            return handler != null && handler._handlerName == handlerName ? handler : null;
        }
    }
}
