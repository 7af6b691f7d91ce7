// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlurryLibBinding
{
    public static void Init() { throw new System.NotImplementedException(); }
    public static void LogEvent(string eventName) { throw new System.NotImplementedException(); }
    public static void LogEventWithParameters(string eventName, Hashtable parameters) { throw new System.NotImplementedException(); }
    public static void LogTimedEvent(string eventName) { throw new System.NotImplementedException(); }
    public static void LogEndTimedEvent(string eventName) { throw new System.NotImplementedException(); }
}
