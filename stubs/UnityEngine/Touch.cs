// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get { throw new System.NotImplementedException(); } }
        public Vector2 position { get { throw new System.NotImplementedException(); } }
        public Vector2 deltaPosition { get { throw new System.NotImplementedException(); } }
        public TouchPhase phase { get { throw new System.NotImplementedException(); } }
    }
}
