// Stand-in for the Unity engine: Input (the mouse, touches and keys the host injects for a frame), Touch, Event and TouchScreenKeyboard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static Vector3 mouse;
        static bool down, up, held;
        static Touch[] current = new Touch[0];

        public static Vector3 mousePosition { get { return mouse; } }
        public static Touch[] touches { get { return current.ToArray(); } }
        public static bool anyKeyDown { get { return keys.Count > 0 || down; } }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }

        /// <summary>A finger at the point: pressed (mouse down, touch began) or lifted (mouse up, touch ended) this frame.</summary>
        internal static void Press(Vector3 position, bool pressed)
        {
            mouse = position;
            down = pressed;
            up = !pressed;
            held = pressed;
            current = new[] { new Touch(0, position, pressed ? TouchPhase.Began : TouchPhase.Ended) };
        }

        /// <summary>The finger held down and moved by delta to the point this frame (a drag's middle).</summary>
        internal static void Move(Vector3 position, Vector2 delta)
        {
            mouse = position;
            current = new[] { new Touch(0, position, TouchPhase.Moved) { deltaPosition = delta } };
        }

        internal static void EndFrame()
        {
            keys.Clear();
            down = up = false;
            current = new Touch[0];
        }

        internal static void Reset()
        {
            EndFrame();
            held = false;
            mouse = Vector3.zero;
            TouchScreenKeyboard.open = null;
        }
    }

    public struct Touch
    {
        internal Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            this.fingerId = fingerId;
            this.position = position;
            this.phase = phase;
            deltaPosition = Vector2.zero;
        }

        public int fingerId { get; }
        public Vector2 position { get; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; }
    }

    /// <summary>The GUI event of the frame: a key down when the host pressed a key, else a repaint.</summary>
    public sealed class Event
    {
        bool isKey;

        public KeyCode keyCode { get; private set; }
        public static Event current { get; set; }

        /// <summary>A key name as Unity writes it: "return", "escape", "[enter]" for the keypad's Enter.</summary>
        public static Event KeyboardEvent(string key)
        {
            KeyCode code;
            if (key == "[enter]")
            {
                code = KeyCode.KeypadEnter;
            }
            else if (!Enum.TryParse(key, true, out code))
            {
                code = KeyCode.None;
            }
            return new Event { isKey = true, keyCode = code };
        }

        internal static Event ForFrame()
        {
            return Input.keys.Count > 0 ? new Event { isKey = true, keyCode = Input.keys.First() } : new Event();
        }

        public override bool Equals(object obj)
        {
            return obj is Event e && e.isKey == isKey && e.keyCode == keyCode;
        }
    }

    public sealed class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard open;

        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }

        public string text { get; set; } = "";
        public bool active { get; set; }

        /// <summary>The open keyboard is listed by `screen`; `type` sets its text.</summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            open = new TouchScreenKeyboard { text = text ?? "", active = true };
            return open;
        }
    }
}
