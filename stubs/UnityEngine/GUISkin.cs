// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUISkin : ScriptableObject
    {
        public GUISettings settings { get { throw new System.NotImplementedException(); } }
    }
}
