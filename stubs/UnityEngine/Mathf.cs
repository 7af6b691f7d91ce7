// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Mathf
    {
        public static float Acos(float f) { throw new System.NotImplementedException(); }
        public static int Abs(int value) { throw new System.NotImplementedException(); }
        public static float Min(float a, float b) { throw new System.NotImplementedException(); }
        public static int Min(int a, int b) { throw new System.NotImplementedException(); }
        public static float Max(float a, float b) { throw new System.NotImplementedException(); }
        public static float Floor(float f) { throw new System.NotImplementedException(); }
        public static float Ceil(float f) { throw new System.NotImplementedException(); }
        public static int CeilToInt(float f) { throw new System.NotImplementedException(); }
        public static int RoundToInt(float f) { throw new System.NotImplementedException(); }
        public static float Clamp(float value, float min, float max) { throw new System.NotImplementedException(); }
        public static float Clamp01(float value) { throw new System.NotImplementedException(); }
        public static float Lerp(float from, float to, float t) { throw new System.NotImplementedException(); }
        public static bool Approximately(float a, float b) { throw new System.NotImplementedException(); }
    }
}
