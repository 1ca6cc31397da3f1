// Stand-in for the in-app billing service: no store here, so every purchase answers unpaid
// (failed). Only a test's own call can make a purchase pay.
using System;
using UnityEngine;

public static class UnityIAPManager
{
    /// <summary>Set only by tests (internal, visible to the tests assembly).</summary>
    internal static bool paysForTests;

    public static void BuyProducts(string productId, Action<string> success, Action failed)
    {
        if (paysForTests)
        {
            success(productId);
            return;
        }
        Debug.Log("Purchase " + productId + ": no billing service, not paid");
        failed();
    }
}
