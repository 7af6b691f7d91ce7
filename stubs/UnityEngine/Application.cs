// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Application
    {
        public static RuntimePlatform platform { get { throw new System.NotImplementedException(); } }
        public static bool isEditor { get { throw new System.NotImplementedException(); } }
        public static string dataPath { get { throw new System.NotImplementedException(); } }
        public static NetworkReachability internetReachability { get { throw new System.NotImplementedException(); } }
        public static void LoadLevel(int index) { throw new System.NotImplementedException(); }
        public static void LoadLevel(string name) { throw new System.NotImplementedException(); }
        public static void OpenURL(string url) { throw new System.NotImplementedException(); }
        public static void RegisterLogCallback(Application.LogCallback handler) { throw new System.NotImplementedException(); }
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
    }
}
