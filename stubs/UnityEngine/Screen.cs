// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width { get { throw new System.NotImplementedException(); } }
        public static int height { get { throw new System.NotImplementedException(); } }
        public static bool fullScreen { get; set; }
    }
}
