// Stand-in for the Facebook plug-in's event manager: the login and graph answers of the Facebook stand-in, raised at the start of the next frame as a native callback would be.
using System;
using System.Collections;
using UnityEngine;

public static class FacebookWrapperManager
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

    internal static void PostAuthDidSucceed()
    {
        EngineHost.Post(() => authDidSucceedEvent?.Invoke());
    }

    internal static void PostAuthDidFail(string error)
    {
        EngineHost.Post(() => authDidFailedEvent?.Invoke(error));
    }

    internal static void PostGraphRequestDidSucceed(object result)
    {
        EngineHost.Post(() => graphRequestDidSucceedEvent?.Invoke(result));
    }

    internal static void PostGraphRequestDidFail(string error)
    {
        EngineHost.Post(() => graphRequestDidFailEvent?.Invoke(error));
    }
}
