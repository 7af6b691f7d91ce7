// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        public WWW(string url) { throw new System.NotImplementedException(); }
        public void Dispose() { throw new System.NotImplementedException(); }
        public bool isDone { get { throw new System.NotImplementedException(); } }
        public string error { get { throw new System.NotImplementedException(); } }
        public string text { get { throw new System.NotImplementedException(); } }
        public Texture2D texture { get { throw new System.NotImplementedException(); } }
    }
}
