// Stand-in for the SDK's in-app billing: every purchase request is recorded and answers unpaid; a restore
// finds nothing.
using System.Collections.Generic;
using UnityEngine;

public class Day7InappManager : MonoBehaviour
{
    public static readonly List<string> requests = new List<string>();

    public void InappPurchase(string productId)
    {
        requests.Add(productId);
        Debug.Log("Day7InappManager: " + productId + " not paid (no billing here)");
    }

    public void RestorePurchasedItem()
    {
        Debug.Log("Day7InappManager: nothing to restore");
    }
}
