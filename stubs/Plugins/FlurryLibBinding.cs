// Stand-in for the Flurry Analytics native binding: each call is logged; nothing is sent.
using System.Collections;
using UnityEngine;

public static class FlurryLibBinding
{
    public static void Init()
    {
        Debug.Log("Flurry: Init");
    }

    public static void LogEvent(string eventName)
    {
        Debug.Log("Flurry: LogEvent " + eventName);
    }

    public static void LogEventWithParameters(string eventName, Hashtable parameters)
    {
        Debug.Log("Flurry: LogEventWithParameters " + eventName + " " + ResultLogger.Format(parameters));
    }

    /// <summary>
    /// No timing is kept here; Flurry measures the time until LogEndTimedEvent.
    /// </summary>
    public static void LogTimedEvent(string eventName)
    {
        Debug.Log("Flurry: LogTimedEvent " + eventName);
    }

    public static void LogEndTimedEvent(string eventName)
    {
        Debug.Log("Flurry: LogEndTimedEvent " + eventName);
    }
}
