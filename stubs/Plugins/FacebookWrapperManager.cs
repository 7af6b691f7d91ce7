// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FacebookWrapperManager
{
    public static event Action authDidSucceedEvent;
    public static event Action<string> authDidFailedEvent;
    public static event Action<string> dialogDidSucceedEvent;
    public static event Action dialogWasCancelledEvent;
    public static event Action<string> dialogDidFailEvent;
    public static event Action<object> graphRequestDidSucceedEvent;
    public static event Action<string> graphRequestDidFailEvent;
    public static event Action<object> restRequestDidSucceedEvent;
    public static event Action<string> restRequestDidFailEvent;
    public static event Action<Hashtable> imageUploadDidSucceedEvent;
    public static event Action<string> imageUploadDidFailEvent;
    public static event Action extendAccessTokenSucceededEvent;
    public static event Action<string> extendAccessTokenFailedEvent;
}
