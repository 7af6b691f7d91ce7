// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;
        public Vector2(float x, float y) { throw new System.NotImplementedException(); }
        public static Vector2 zero { get { throw new System.NotImplementedException(); } }
        public static Vector2 up { get { throw new System.NotImplementedException(); } }
        public static Vector2 right { get { throw new System.NotImplementedException(); } }
        public Vector2 normalized { get { throw new System.NotImplementedException(); } }
        public float magnitude { get { throw new System.NotImplementedException(); } }
        public float sqrMagnitude { get { throw new System.NotImplementedException(); } }
        public static Vector2 Scale(Vector2 a, Vector2 b) { throw new System.NotImplementedException(); }
        public static float Dot(Vector2 lhs, Vector2 rhs) { throw new System.NotImplementedException(); }
        public static Vector2 operator +(Vector2 a, Vector2 b) { throw new System.NotImplementedException(); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { throw new System.NotImplementedException(); }
        public static Vector2 operator *(Vector2 a, float d) { throw new System.NotImplementedException(); }
        public static Vector2 operator *(float d, Vector2 a) { throw new System.NotImplementedException(); }
        public static bool operator ==(Vector2 lhs, Vector2 rhs) { throw new System.NotImplementedException(); }
        public static bool operator !=(Vector2 lhs, Vector2 rhs) { throw new System.NotImplementedException(); }
        public static implicit operator Vector2(Vector3 v) { throw new System.NotImplementedException(); }
        public static implicit operator Vector3(Vector2 v) { throw new System.NotImplementedException(); }
    }
}
