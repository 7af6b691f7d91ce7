// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoreKitManager
{
    public static event Action<List<StoreKitProduct>> productListReceived;
    public static event Action<string, string, int> purchaseSuccessful;
    public static event Action<string> purchaseCancelled;
    public static event Action<string> purchaseFailed;
    public static event Action receiptValidationSuccessful;
    public static event Action<string> receiptValidationFailed;
}
