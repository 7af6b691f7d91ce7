// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IABAndroid
{
    public static void init(string publicKey) { throw new System.NotImplementedException(); }
    public static void purchaseProduct(string productId) { throw new System.NotImplementedException(); }
    public static void restoreTransactions() { throw new System.NotImplementedException(); }
    public static void stopBillingService() { throw new System.NotImplementedException(); }
}
