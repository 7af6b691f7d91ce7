// Stand-in for Prime31 Etcetera's Android event manager: the events through which the Etcetera dialogs answer, raised at the start of the next frame as a native callback would be.
using System;
using UnityEngine;

public static class EtceteraAndroidManager
{
    public static event Action askForReviewWillOpenMarketEvent;
    public static event Action askForReviewRemindMeLaterEvent;
    public static event Action askForReviewDontAskAgainEvent;
    public static event Action<string> promptFinishedWithTextEvent;
    public static event Action promptCancelledEvent;
    public static event Action<string> alertButtonClickedEvent;

    internal static void PostAskForReviewWillOpenMarket()
    {
        EngineHost.Post(() => askForReviewWillOpenMarketEvent?.Invoke());
    }

    internal static void PostAskForReviewRemindMeLater()
    {
        EngineHost.Post(() => askForReviewRemindMeLaterEvent?.Invoke());
    }

    internal static void PostAskForReviewDontAskAgain()
    {
        EngineHost.Post(() => askForReviewDontAskAgainEvent?.Invoke());
    }

    internal static void PostPromptFinishedWithText(string text)
    {
        EngineHost.Post(() => promptFinishedWithTextEvent?.Invoke(text));
    }

    internal static void PostPromptCancelled()
    {
        EngineHost.Post(() => promptCancelledEvent?.Invoke());
    }

    internal static void PostAlertButtonClicked(string button)
    {
        EngineHost.Post(() => alertButtonClickedEvent?.Invoke(button));
    }
}
