// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoreKitBinding
{
    public static bool canMakePayments() { throw new System.NotImplementedException(); }
    public static void purchaseProduct(string productIdentifier, int quantity) { throw new System.NotImplementedException(); }
    public static List<StoreKitTransaction> getAllSavedTransactions() { throw new System.NotImplementedException(); }
}
