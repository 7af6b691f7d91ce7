// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AndroidJNI
    {
        public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { throw new System.NotImplementedException(); }
    }
}
