// Stand-in for the SDK's Adpopcorn offerwall handler: opening the wall is counted and it closes at once,
// granting the point balance (0 unless a test sets it) as its sibling handlers do; popups are recorded.
using System.Collections.Generic;
using UnityEngine;

public class AdpopcornHandler : MonoBehaviour
{
    /// <summary>Test hook: the player's points on the wall's side.</summary>
    public static int balance;
    public static int openCount;
    public static readonly List<string> popups = new List<string>();

    public void InitOfferwall(string userId) { }

    /// <summary>Points are spent only once the game has taken them.</summary>
    public void ShowOfferwall()
    {
        openCount++;
        if (balance > 0 && Day7OfferwallAds.Instance.GivePointForUser(balance)) balance = 0;
    }

    public void ShowPopup(string popupKey) => popups.Add(popupKey);
}
