// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Color
    {
        public float a;
        public Color(float r, float g, float b, float a) { throw new System.NotImplementedException(); }
        public Color(float r, float g, float b) { throw new System.NotImplementedException(); }
        public static Color white { get { throw new System.NotImplementedException(); } }
        public static Color black { get { throw new System.NotImplementedException(); } }
        public static Color red { get { throw new System.NotImplementedException(); } }
        public static Color green { get { throw new System.NotImplementedException(); } }
        public static Color yellow { get { throw new System.NotImplementedException(); } }
        public static Color magenta { get { throw new System.NotImplementedException(); } }
        public static implicit operator Color32(Color c) { throw new System.NotImplementedException(); }
    }
}
