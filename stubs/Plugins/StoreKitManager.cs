// Stand-in for Prime31 StoreKit's event manager: the StoreKit stand-in's purchase answers, raised at the start of the next frame as a native callback would be.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StoreKitManager
{
    public static event Action<List<StoreKitProduct>> productListReceived;
    public static event Action<string, string, int> purchaseSuccessful;
    public static event Action<string> purchaseCancelled;
    public static event Action<string> purchaseFailed;
    public static event Action receiptValidationSuccessful;
    public static event Action<string> receiptValidationFailed;

    internal static void PostPurchase(string productIdentifier, int quantity, bool paid)
    {
        EngineHost.Post(() =>
        {
            if (paid)
            {
                purchaseSuccessful?.Invoke(productIdentifier, string.Empty, quantity);
            }
            else
            {
                purchaseCancelled?.Invoke("Payment cancelled");
            }
        });
    }
}
