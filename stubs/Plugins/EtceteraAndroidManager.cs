// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EtceteraAndroidManager
{
    public static event Action askForReviewWillOpenMarketEvent;
    public static event Action askForReviewRemindMeLaterEvent;
    public static event Action askForReviewDontAskAgainEvent;
    public static event Action<string> promptFinishedWithTextEvent;
    public static event Action promptCancelledEvent;
    public static event Action<string> alertButtonClickedEvent;
}
