// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Input
    {
        public static Vector3 mousePosition { get { throw new System.NotImplementedException(); } }
        public static Touch[] touches { get { throw new System.NotImplementedException(); } }
        public static bool GetKeyDown(KeyCode key) { throw new System.NotImplementedException(); }
        public static bool GetMouseButtonDown(int button) { throw new System.NotImplementedException(); }
        public static bool GetMouseButtonUp(int button) { throw new System.NotImplementedException(); }
    }
}
