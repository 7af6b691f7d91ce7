// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class TextAsset : Object
    {
        public string text { get { throw new System.NotImplementedException(); } }
    }
}
