// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class MetricsManagerScript
{
    public static int Version;
    public static event Action<bool> ClientConfigReceivedEvent;
    public static Dictionary<string, int> GetCoupons() { throw new System.NotImplementedException(); }
    public static void RedeemCoupon(string coupon, Action<string, int> onSuccess, Action<string> onError) { throw new System.NotImplementedException(); }
    public static void Trigger(Metrics.Event e) { throw new System.NotImplementedException(); }
    public static void Trigger(Metrics.Float e, float value, int level) { throw new System.NotImplementedException(); }
    public static void Trigger(Metrics.Integer e, int value) { throw new System.NotImplementedException(); }
}
