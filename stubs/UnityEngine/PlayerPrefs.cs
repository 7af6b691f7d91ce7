// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue) { throw new System.NotImplementedException(); }
        public static void SetInt(string key, int value) { throw new System.NotImplementedException(); }
        public static void Save() { throw new System.NotImplementedException(); }
    }
}
