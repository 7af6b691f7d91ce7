// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Time
    {
        public static float time { get { throw new System.NotImplementedException(); } }
        public static float deltaTime { get { throw new System.NotImplementedException(); } }
        public static float fixedDeltaTime { get; set; }
        public static float timeScale { get; set; }
    }
}
