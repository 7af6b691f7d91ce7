// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public Vector3(float x, float y, float z) { throw new System.NotImplementedException(); }
        public Vector3(float x, float y) { throw new System.NotImplementedException(); }
        public static Vector3 zero { get { throw new System.NotImplementedException(); } }
        public static Vector3 one { get { throw new System.NotImplementedException(); } }
        public static Vector3 forward { get { throw new System.NotImplementedException(); } }
        public static Vector3 down { get { throw new System.NotImplementedException(); } }
        public static Vector3 Scale(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
        public static Vector3 operator *(Vector3 a, float d) { throw new System.NotImplementedException(); }
        public static Vector3 operator /(Vector3 a, float d) { throw new System.NotImplementedException(); }
    }
}
