// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AndroidJNIHelper
    {
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { throw new System.NotImplementedException(); }
        public static jvalue[] CreateJNIArgArray(object[] args) { throw new System.NotImplementedException(); }
    }
}
