// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUI
    {
        public static GUISkin skin { get; set; }
        public static Matrix4x4 matrix { get; set; }
        public static void Label(Rect position, string text, GUIStyle style) { throw new System.NotImplementedException(); }
        public static void Box(Rect position, string text) { throw new System.NotImplementedException(); }
        public static bool Button(Rect position, string text) { throw new System.NotImplementedException(); }
        public static bool Button(Rect position, GUIContent content) { throw new System.NotImplementedException(); }
        public static string TextField(Rect position, string text, GUIStyle style) { throw new System.NotImplementedException(); }
        public static void SetNextControlName(string name) { throw new System.NotImplementedException(); }
        public static void FocusControl(string name) { throw new System.NotImplementedException(); }
    }
}
