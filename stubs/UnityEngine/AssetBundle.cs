// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        public bool Contains(string name) { throw new System.NotImplementedException(); }
        public Object Load(string name) { throw new System.NotImplementedException(); }
    }
}
