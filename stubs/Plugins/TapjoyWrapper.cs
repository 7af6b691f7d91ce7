// Stand-in for the Tapjoy plug-in's wrapper: tap points kept in memory (get, award and spend answer through its events); no offers or virtual goods (their walls are NativeDialogs), no banner and no featured app.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class TapjoyWrapper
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

    /// <summary>
    /// Lives only in this process and starts at 0 each run, where Tapjoy keeps the user's balance
    /// on its server.
    /// </summary>
    public static int Points { get; private set; }

    public static bool IsFeaturedAppReady
    {
        // Always false here, so a featured app is never ready, where Tapjoy reports true once one
        // has been fetched.
        get { return false; }
    }

    public static void GetTapPoints()
    {
        Debug.Log("Tapjoy: GetTapPoints");
        int balance = Points;
        EngineHost.Post(() => GotPointsCountEvent?.Invoke(balance));
    }

    public static void AwardTapPoints(int points)
    {
        Debug.Log("Tapjoy: AwardTapPoints " + points);
        Points += points;
        EngineHost.Post(() => PointsAddedEvent?.Invoke(points));
    }

    /// <summary>
    /// Answers the new balance, or a failure when the balance is too low.
    /// </summary>
    public static void SpendTapPoints(int points)
    {
        Debug.Log("Tapjoy: SpendTapPoints " + points);
        if (points > Points)
        {
            EngineHost.Post(() => GotPointsCountFailedEvent?.Invoke("Balance too low"));
            return;
        }
        Points -= points;
        int balance = Points;
        EngineHost.Post(() => GotPointsCountEvent?.Invoke(balance));
    }

    public static void ActionComplete(string actionId)
    {
        Debug.Log("Tapjoy: ActionComplete " + actionId);
    }

    public static void GetPurchasedItems()
    {
        Debug.Log("Tapjoy: GetPurchasedItems (none)");
        EngineHost.Post(() => PurchasedItemsListReceivedEvent?.Invoke(new List<KeyValuePair<string, int>>()));
    }

    public static void ShowVirtualGoods()
    {
        Debug.Log("Tapjoy: ShowVirtualGoods");
        ShowView("Virtual goods", "No virtual goods on offer.");
    }

    public static void ShowOffers()
    {
        Debug.Log("Tapjoy: ShowOffers");
        ShowView("Offers", "No offers available.");
    }

    public static void CreateBanner()
    {
        Debug.Log("Tapjoy: CreateBanner");
        // No banner is ever shown: every request fails, where Tapjoy would load one.
        EngineHost.Post(() => AdReceivedFailedEvent?.Invoke("No ad available"));
    }

    public static void RefreshBanner()
    {
        Debug.Log("Tapjoy: RefreshBanner");
        EngineHost.Post(() => AdReceivedFailedEvent?.Invoke("No ad available"));
    }

    public static void DestroyBanner()
    {
        Debug.Log("Tapjoy: DestroyBanner");
    }

    /// <summary>
    /// A null table means there is no featured app.
    /// </summary>
    public static void ShowFeaturedApp()
    {
        Debug.Log("Tapjoy: ShowFeaturedApp");
        EngineHost.Post(() => FeaturedAppReceivedEvent?.Invoke(null));
    }

    private static void ShowView(string title, string message)
    {
        EngineHost.ShowDialog(new NativeDialog
        {
            Title = title,
            Message = message,
            Buttons = new[] { "Close" },
            OnButton = (button, text) => EngineHost.Post(() => ViewClosedEvent?.Invoke())
        });
    }
}
