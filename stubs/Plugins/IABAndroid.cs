// Stand-in for Prime31 In-App Billing for Android: billing is supported; every purchase ends cancelled (unpaid) unless a test called AnswerNextPurchasePaidForTest; restore has nothing to restore.
using UnityEngine;

public static class IABAndroid
{
    private static bool nextPurchasePaid;

    public static void init(string publicKey)
    {
        Debug.Log("IAB: init");
        IABAndroidManager.PostBillingSupported(true);
    }

    public static void purchaseProduct(string productId)
    {
        Debug.Log("IAB: purchaseProduct " + productId + (nextPurchasePaid ? " (paid, for a test)" : " (cancelled)"));
        IABAndroidManager.PostPurchase(productId, nextPurchasePaid);
        nextPurchasePaid = false;
    }

    public static void restoreTransactions()
    {
        Debug.Log("IAB: restoreTransactions (none)");
        IABAndroidManager.PostTransactionsRestored();
    }

    public static void stopBillingService()
    {
        Debug.Log("IAB: stopBillingService");
    }

    /// <summary>
    /// For tests only: the next purchaseProduct answers purchaseSucceededEvent instead of
    /// purchaseCancelledEvent.
    /// </summary>
    public static void AnswerNextPurchasePaidForTest()
    {
        nextPurchasePaid = true;
    }
}
