// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float left, float top, float width, float height) { throw new System.NotImplementedException(); }
        public float xMin { get; set; }
        public float yMin { get; set; }
        public float xMax { get; set; }
        public float yMax { get; set; }
        public bool Contains(Vector3 point) { throw new System.NotImplementedException(); }
    }
}
