// Stand-in for Prime31 In-App Billing's event manager (a MonoBehaviour, placed by the IABAndroidManager prefab): the billing stand-in's answers, raised at the start of the next frame as a native callback would be.
using System;
using UnityEngine;

public class IABAndroidManager : MonoBehaviour
{
    public static event Action<bool> billingSupportedEvent;
    public static event Action<string, string> purchaseSignatureVerifiedEvent;
    public static event Action<string> purchaseSucceededEvent;
    public static event Action<string> purchaseCancelledEvent;
    public static event Action<string> purchaseRefundedEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action transactionsRestoredEvent;
    public static event Action<string> transactionRestoreFailedEvent;

    /// <summary>
    /// Binding to the billing service takes a while: this answer comes a frame later than the
    /// others, once the behaviours made in the calling frame have started and subscribed.
    /// </summary>
    internal static void PostBillingSupported(bool supported)
    {
        EngineHost.Post(() => EngineHost.Post(() => billingSupportedEvent?.Invoke(supported)));
    }

    internal static void PostPurchase(string productId, bool paid)
    {
        EngineHost.Post(() =>
        {
            if (paid)
            {
                purchaseSucceededEvent?.Invoke(productId);
            }
            else
            {
                purchaseCancelledEvent?.Invoke(productId);
            }
        });
    }

    internal static void PostTransactionsRestored()
    {
        EngineHost.Post(() => transactionsRestoredEvent?.Invoke());
    }
}
