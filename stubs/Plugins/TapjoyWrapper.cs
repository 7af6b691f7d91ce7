// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TapjoyWrapper
{
    public static event Action<int> GotPointsCountEvent;
    public static event Action<string> GotPointsCountFailedEvent;
    public static event Action<int> PointsAddedEvent;
    public static event Action<string> PointsAddedFailedEvent;
    public static event Action<List<KeyValuePair<string, int>>> PurchasedItemsListReceivedEvent;
    public static event Action AdReceivedEvent;
    public static event Action<string> AdReceivedFailedEvent;
    public static event Action<Hashtable> FeaturedAppReceivedEvent;
    public static event Action<string> FeaturedAppReceivedFailedEvent;
    public static event Action ViewClosedEvent;
    public static event Action PurchaseDownloadedEvent;
    public static event Action VideoCompleteEvent;
    public static event Action<string> VideoErrorEvent;
    public static int VideoCacheCount;
    public static int TransitionEffect;
    public static Color32 UserDefinedColor;
    public static TapjoyAdContentSize AdContentSize;
    public static TapjoyAdPlacement AdPlacement;
    public static int Points;
    public static bool IsFeaturedAppReady;
    public static void GetTapPoints() { throw new System.NotImplementedException(); }
    public static void AwardTapPoints(int points) { throw new System.NotImplementedException(); }
    public static void SpendTapPoints(int points) { throw new System.NotImplementedException(); }
    public static void ActionComplete(string actionId) { throw new System.NotImplementedException(); }
    public static void GetPurchasedItems() { throw new System.NotImplementedException(); }
    public static void ShowVirtualGoods() { throw new System.NotImplementedException(); }
    public static void ShowOffers() { throw new System.NotImplementedException(); }
    public static void CreateBanner() { throw new System.NotImplementedException(); }
    public static void RefreshBanner() { throw new System.NotImplementedException(); }
    public static void DestroyBanner() { throw new System.NotImplementedException(); }
    public static void ShowFeaturedApp() { throw new System.NotImplementedException(); }
}
