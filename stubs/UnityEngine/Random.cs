// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Random
    {
        public static int Range(int min, int max) { throw new System.NotImplementedException(); }
    }
}
