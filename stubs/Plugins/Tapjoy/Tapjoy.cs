// Stand-in for the Tapjoy Unity plugin's offerwall: a placement request succeeds at once; showing the
// wall is counted and it is dismissed right away; the currency balance is 0 unless a test sets it.
using System;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        /// <summary>Test hook: the player's currency balance on the wall's side.</summary>
        public static int balance;
        public static int openCount;

        public static event Action<string, int> OnGetCurrencyBalanceResponse;
#pragma warning disable CS0067 // the game never connects, so this is never raised
        public static event Action OnConnectSuccess;
#pragma warning restore CS0067

        public static void GetCurrencyBalance() => OnGetCurrencyBalanceResponse?.Invoke("Points", balance);

        public static void SpendCurrency(int amount) => balance -= amount;
    }

    public class TJPlacement
    {
        readonly string name;
        bool available;

        public static event Action<TJPlacement> OnRequestSuccess;
        public static event Action<TJPlacement> OnContentDismiss;

        TJPlacement(string name) { this.name = name; }

        public static TJPlacement CreatePlacement(string placementName) => new TJPlacement(placementName);

        public string GetName() => name;

        public bool IsContentAvailable() => available;

        public void RequestContent()
        {
            available = true;
            OnRequestSuccess?.Invoke(this);
        }

        public void ShowContent()
        {
            Tapjoy.openCount++;
            OnContentDismiss?.Invoke(this);
        }
    }
}
