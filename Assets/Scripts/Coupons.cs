/*
 * Applies coupons received from the metrics service. When a client config arrives, RefreshCoupons
 * fetches every coupon and routes each name through a lazily created singleton's table of actions.
 * Known names mark a DLC slot purchased and save; unknown ones only log a warning in debug builds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Coupons {

    private static Coupons _instance;
    /// <summary>
    /// Keys must match coupon names exactly, since the dictionary uses the default case-sensitive
    /// string comparer; each action receives the coupon's int value.
    /// </summary>
    private Dictionary<string, System.Action<int>> mCouponActions = new Dictionary<string, System.Action<int>>();
    
    private Coupons()
    {
        mCouponActions["PR1_FULLGAME"] = ApplyCouponFullgame;
        mCouponActions["PR1_CAOS"] = ApplyCouponCaos;
    }

    private static Coupons Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new Coupons();
            }

            return _instance;    
        }
    }

    //----------------------------------------------------------------------
    // STATIC API

    public static void ApplyCoupon(string config, int val)
    {
        Instance.ApplyCouponImpl(config, val);
    }

    public static void RefreshCoupons()
    {
        if(UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("Refreshing coupons");
        }

        // Applying the same coupon again just sets the same flag and saves again, so repeated
        // refreshes leave the same result.
        var coupons = MetricsManagerScript.GetCoupons();
        foreach(var coupon in coupons)
        {
            Coupons.ApplyCoupon(coupon.Key, coupon.Value);
        }
    }

    public static void OnClientConfigReceived(bool cached)
    {
        Debug.Log("Got client config from " + (cached ? "cache" : "server"));
        RefreshCoupons();
    }
    //----------------------------------------------------------------------
    // IMPL

    void ApplyCouponImpl(string config, int val)
    {
        if(mCouponActions.ContainsKey(config))
        {
            mCouponActions[config].Invoke(val);
        }
        else
        {
            ApplyCouponDefault(config, val);
        }
    }

    void ApplyCouponDefault(string config, int val)
    {
        if(UnityEngine.Debug.isDebugBuild)
        {
            Debug.LogWarning("Don't know what to do with " + config + " = " + val);
        }
    }

    void ApplyCouponFullgame(int val)
    {
        if(UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("Coupon 'PR1_FULLGAME' applied, val " + val);
        }
        // The value is only logged; slot 0 is set to 1 whatever val is, even 0.
        SaveGameGlobals.Instance.DLCPurchased[0] = 1;
        SaveGameGlobals.Instance.Save();
    }

    void ApplyCouponCaos(int val)
    {
        if(UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("Coupon 'PR1_CAOS' applied, val " + val);
        }
        // Same rule as the full-game coupon, for DLC slot 1.
        SaveGameGlobals.Instance.DLCPurchased[1] = 1;
        SaveGameGlobals.Instance.Save();
    }

    void ApplyCouponOther(int val)
    {
        if(UnityEngine.Debug.isDebugBuild)
        {
            Debug.Log("Coupon 'other' applied, val " + val);
        }
    }
}
