// Stand-in for Prime31 StoreKit: payments are allowed; every purchase ends cancelled (unpaid) unless a test called AnswerNextPurchasePaidForTest; there are no saved transactions.
using System.Collections.Generic;
using UnityEngine;

public static class StoreKitBinding
{
    private static bool nextPurchasePaid;

    public static bool canMakePayments()
    {
        return true;
    }

    public static void purchaseProduct(string productIdentifier, int quantity)
    {
        Debug.Log("StoreKit: purchaseProduct " + productIdentifier + " x" + quantity + (nextPurchasePaid ? " (paid, for a test)" : " (cancelled)"));
        StoreKitManager.PostPurchase(productIdentifier, quantity, nextPurchasePaid);
        nextPurchasePaid = false;
    }

    public static List<StoreKitTransaction> getAllSavedTransactions()
    {
        Debug.Log("StoreKit: getAllSavedTransactions (none)");
        return new List<StoreKitTransaction>();
    }

    /// <summary>
    /// For tests only: the next purchaseProduct answers purchaseSuccessful instead of
    /// purchaseCancelled.
    /// </summary>
    public static void AnswerNextPurchasePaidForTest()
    {
        nextPurchasePaid = true;
    }
}
