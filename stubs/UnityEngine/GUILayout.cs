// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { throw new System.NotImplementedException(); }
        public static bool Button(string text, params GUILayoutOption[] options) { throw new System.NotImplementedException(); }
        public static void BeginHorizontal(params GUILayoutOption[] options) { throw new System.NotImplementedException(); }
        public static void EndHorizontal() { throw new System.NotImplementedException(); }
        public static void BeginVertical(params GUILayoutOption[] options) { throw new System.NotImplementedException(); }
        public static void EndVertical() { throw new System.NotImplementedException(); }
        public static void BeginArea(Rect screenRect) { throw new System.NotImplementedException(); }
        public static void EndArea() { throw new System.NotImplementedException(); }
        public static GUILayoutOption MaxWidth(float maxWidth) { throw new System.NotImplementedException(); }
        public static GUILayoutOption MaxHeight(float maxHeight) { throw new System.NotImplementedException(); }
    }
}
