// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUILayout and their styles). Nothing is drawn: each label, box, button and text field is recorded for `screen`; `press` and `type` answer buttons and text fields.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUI
    {
        internal static List<string> drawn = new List<string>();
        static List<string> drawing = new List<string>();
        internal static string pendingPress;
        internal static string pendingType;
        static string nextControl;
        static string focused;
        static GUISkin currentSkin;

        public static GUISkin skin
        {
            get { return currentSkin ?? (currentSkin = new GUISkin()); }
            set { currentSkin = value; }
        }

        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        internal static void Reset()
        {
            drawn = new List<string>();
            drawing = new List<string>();
            pendingPress = pendingType = nextControl = focused = null;
            currentSkin = null;
            matrix = Matrix4x4.identity;
            Event.current = null;
        }

        internal static void BeginFrame()
        {
            drawing = new List<string>();
            Event.current = Event.ForFrame();
        }

        internal static void EndFrame()
        {
            drawn = drawing;
            Event.current = null;
        }

        static void Record(string kind, string text)
        {
            drawing.Add(kind + " " + EngineHost.Quote(text));
            nextControl = null;
        }

        public static void Label(Rect position, string text)
        {
            Record("label", text);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Record("label", text);
        }

        public static void Box(Rect position, string text)
        {
            Record("box", text);
        }

        /// <summary>True once, in the frame the host's press names this text.</summary>
        public static bool Button(Rect position, string text)
        {
            // Whether the button fires depends only on its text matching the pressed text, never
            // on its position, while in Unity a button returns true when the mouse is released
            // inside its rect.
            Record("button", text);
            if (pendingPress != null && pendingPress == text)
            {
                pendingPress = null;
                return true;
            }
            return false;
        }

        public static bool Button(Rect position, GUIContent content)
        {
            return Button(position, content.text);
        }

        /// <summary>Returns what the host typed, if this field has the focus (or no field has it).</summary>
        public static string TextField(Rect position, string text, GUIStyle style)
        {
            if (pendingType != null && (focused == null || focused == nextControl))
            {
                text = pendingType;
                pendingType = null;
            }
            Record("textfield", text);
            return text;
        }

        public static void SetNextControlName(string name)
        {
            nextControl = name;
        }

        public static void FocusControl(string name)
        {
            focused = name;
        }
    }

    public sealed class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(new Rect(), text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(new Rect(), text); }
        /// <summary>
        /// These Begin and End calls keep no layout state, so unmatched pairs pass silently, while
        /// Unity reports an error when its GUILayout groups do not pair up.
        /// </summary>
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(); }
    }

    public sealed class GUILayoutOption
    {
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text)
        {
            this.text = text;
        }
    }

    public sealed class GUIStyle
    {
        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
        public string name { get; set; } = "";
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        public GUIStyleState focused { get; set; } = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public sealed class GUISkin : ScriptableObject
    {
        public GUISettings settings { get; } = new GUISettings();
    }

    public sealed class GUISettings
    {
        public Color cursorColor { get; set; }
        public float cursorFlashSpeed { get; set; }
        public Color selectionColor { get; set; }
    }
}
