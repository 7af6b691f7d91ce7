// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Event
    {
        public static Event current { get; set; }
        public static Event KeyboardEvent(string key) { throw new System.NotImplementedException(); }
    }
}
