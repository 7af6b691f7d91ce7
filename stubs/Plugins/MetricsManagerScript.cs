// Stand-in for the publisher's analytics and coupon service client: each event is logged (nothing is sent), no coupon is handed out and every redemption is refused.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MetricsManagerScript
{
    private static int mVersion;

    public static int Version
    {
        get { return mVersion; }
        set { mVersion = value; Debug.Log("Metrics: client version " + value); }
    }

    /// <summary>
    /// Never raised: there is no server to send a client config.
    /// </summary>
    public static event Action<bool> ClientConfigReceivedEvent;

    public static Dictionary<string, int> GetCoupons()
    {
        Debug.Log("Metrics: GetCoupons (none)");
        return new Dictionary<string, int>();
    }

    /// <summary>
    /// The refusal comes back through onError on the next frame, as the server's answer would.
    /// </summary>
    public static void RedeemCoupon(string coupon, Action<string, int> onSuccess, Action<string> onError)
    {
        Debug.Log("Metrics: RedeemCoupon " + coupon + " (refused)");
        EngineHost.Post(() => onError("Coupon " + coupon + " refused"));
    }

    public static void Trigger(Metrics.Event e)
    {
        Debug.Log("Metrics: Trigger " + e);
    }

    public static void Trigger(Metrics.Float e, float value, int level)
    {
        Debug.Log("Metrics: Trigger " + e + " " + value + " level " + level);
    }

    public static void Trigger(Metrics.Integer e, int value)
    {
        Debug.Log("Metrics: Trigger " + e + " " + value);
    }
}
