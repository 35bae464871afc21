// Stand-in for the in-app billing store: answers unpaid (every purchase fails, no price, nothing to restore) unless a test sets TestPays.
using System;
using UnityEngine;

public static class BillingService
{
    // Set only by a test's own call: purchases then succeed.
    public static bool TestPays = false;

    public static void Buy(string productId, Action<bool> onResult)
    {
        Debug.Log(string.Format("Billing: buy {0}: {1}", productId, TestPays ? "paid" : "failed"));
        if (null != onResult)
            onResult(TestPays);
    }

    public static string GetPriceString(string productId)
    {
        return string.Empty;
    }

    public static void Restore()
    {
        Debug.Log("Billing: restore, nothing to restore");
    }
}
