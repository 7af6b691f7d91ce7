// Stand-in for the Unity engine: the host side (scene loading, the frame loop, injected input), driven by the player and the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static Func<string, bool> SceneBuilder;
        public static List<string> SceneNames = new List<string>();
        public static List<Exception> Exceptions = new List<Exception>();
        public static Action<string> Output = Console.WriteLine;
        public static List<NativeDialog> Dialogs = new List<NativeDialog>();
        public static bool QuitRequested;

        internal static string levelName = "";
        internal static int levelIndex = -1;
        internal static string pendingLevel;
        static readonly List<Action> posted = new List<Action>();

        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Application.logCallback = null;
            AudioListener.volume = 1f;
            Random.Reset();
            LayerMask.Reset();
            AndroidJavaObject.Reset();
            Dialogs.Clear();
            Exceptions.Clear();
            posted.Clear();
            levelName = "";
            levelIndex = -1;
            pendingLevel = null;
            QuitRequested = false;
        }

        public static void LoadScene(string name)
        {
            LoadNow(name, false);
        }

        internal static bool Known(string name)
        {
            return SceneNames == null || SceneNames.Count == 0 || SceneNames.Contains(name);
        }

        internal static void LoadNow(string name, bool sendLoaded)
        {
            if (!Known(name))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded: the player has no such scene.");
                return;
            }
            foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList())
            {
                Engine.DestroyNow(root);
            }
            levelName = name;
            levelIndex = SceneNames == null ? -1 : SceneNames.IndexOf(name);
            Output("[Scene] " + name + " loaded");
            Engine.deferAwake = true;
            bool known = false;
            Engine.Guard(() => known = SceneBuilder != null && SceneBuilder(name));
            Engine.FlushDeferred();
            if (!known)
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded: the player has no such scene.");
            }
            if (sendLoaded)
            {
                Engine.Broadcast("OnLevelWasLoaded", levelIndex);
            }
        }

        public static void RunFrame()
        {
            List<Action> actions = posted.ToList();
            posted.Clear();
            foreach (Action action in actions)
            {
                Engine.Guard(action);
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadNow(level, true);
            }
            Engine.StartNew();
            if (Time.fixedDeltaTime > 0f)
            {
                while (Time.fixedTime <= Time.time)
                {
                    Engine.Broadcast("FixedUpdate");
                    Time.fixedTime += Time.fixedDeltaTime;
                }
            }
            Engine.Broadcast("Update");
            Engine.StepCoroutines(false);
            Engine.Broadcast("LateUpdate");
            GUI.BeginFrame();
            // Each behaviour's OnGUI runs once per frame here, with one event from Event.ForFrame,
            // whereas Unity calls OnGUI at least twice a frame (a layout event and a repaint
            // event) and again for each input event.
            Engine.Broadcast("OnGUI");
            GUI.EndFrame();
            Engine.StepCoroutines(true);
            Engine.DestroyMarked();
            AudioSource.AdvanceAll(Time.deltaTime);
            Input.EndFrame();
            Time.Advance();
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !QuitRequested; i++)
            {
                RunFrame();
            }
        }

        public static void Click(float x, float y)
        {
            Hold(x, y);
            Release();
        }

        /// <summary>A finger pressed at the point and kept down through the frames that follow, until Release.</summary>
        public static void Hold(float x, float y)
        {
            Input.Press(new Vector3(x, y, 0f), true);
            RunFrame();
        }

        /// <summary>The finger lifted where it is.</summary>
        public static void Release()
        {
            Input.Press(Input.mousePosition, false);
            RunFrame();
        }

        /// <summary>A finger (and the mouse button) pressed at the first point, moved in equal steps over the frames, lifted at the second.</summary>
        public static void Drag(float x1, float y1, float x2, float y2, int frames)
        {
            Input.Press(new Vector3(x1, y1, 0f), true);
            RunFrame();
            Vector2 step = new Vector2((x2 - x1) / frames, (y2 - y1) / frames);
            for (int i = 1; i <= frames; i++)
            {
                Input.Move(new Vector3(x1 + step.x * i, y1 + step.y * i, 0f), step);
                RunFrame();
            }
            Input.Press(new Vector3(x2, y2, 0f), false);
            RunFrame();
        }

        public static bool ClickText(string text)
        {
            return OnText(text, Click);
        }

        public static bool HoldText(string text)
        {
            return OnText(text, Hold);
        }

        /// <summary>Gives the screen centre of the visible object whose label text or name is text to the gesture; false when there is none.</summary>
        static bool OnText(string text, Action<float, float> gesture)
        {
            List<Shown> shown = Visible();
            Shown target = shown.FirstOrDefault(s => s.text == text) ?? shown.FirstOrDefault(s => s.obj.name == text);
            if (target == null)
            {
                return false;
            }
            gesture(target.screen.x, target.screen.y);
            return true;
        }

        /// <summary>Returns false when neither a dialog nor a GUI button drawn in the frame took the press.</summary>
        public static bool Press(string text)
        {
            NativeDialog dialog = Dialogs.FirstOrDefault(d => d.Buttons != null && d.Buttons.Contains(text));
            if (dialog != null)
            {
                Dialogs.Remove(dialog);
                if (dialog.OnButton != null)
                {
                    Engine.Guard(() => dialog.OnButton(text, dialog.Text));
                }
                return true;
            }
            GUI.pendingPress = text;
            RunFrame();
            bool taken = GUI.pendingPress == null;
            GUI.pendingPress = null;
            return taken;
        }

        /// <summary>Returns false when no dialog, touch keyboard or GUI text field took the text.</summary>
        public static bool Type(string text)
        {
            NativeDialog dialog = Dialogs.FirstOrDefault(d => d.HasTextField);
            if (dialog != null)
            {
                dialog.Text = text;
                return true;
            }
            TouchScreenKeyboard keyboard = TouchScreenKeyboard.open;
            if (keyboard != null && keyboard.active)
            {
                keyboard.text = text;
                RunFrame();
                return true;
            }
            GUI.pendingType = text;
            RunFrame();
            bool taken = GUI.pendingType == null;
            GUI.pendingType = null;
            return taken;
        }

        public static void Key(KeyCode key)
        {
            Input.keys.Add(key);
            RunFrame();
        }

        public static bool Send(string objectName, string method, string text)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null)
            {
                return false;
            }
            go.SendMessage(method, text);
            return true;
        }

        public static GameObject Spawn(string name)
        {
            Type type = Engine.FindType(name);
            if (type != null && typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name);
                go.AddComponent(type);
                return go;
            }
            GameObject prefab = Resources.Load(name, typeof(GameObject)) as GameObject;
            return prefab == null ? null : (GameObject)Object.Instantiate(prefab);
        }

        /// <summary>Sends OnApplicationQuit to every behaviour and saves PlayerPrefs, as the end of a run does.</summary>
        public static void Quit()
        {
            Engine.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        public static List<string> Screen()
        {
            List<string> lines = new List<string> { "scene " + levelName };
            foreach (NativeDialog d in Dialogs)
            {
                string line = "dialog " + Quote(d.Title) + " " + Quote(d.Message);
                foreach (string b in d.Buttons ?? new string[0])
                {
                    line += " [" + b + "]";
                }
                lines.Add(d.HasTextField ? line + " text " + Quote(d.Text) : line);
            }
            if (TouchScreenKeyboard.open != null && TouchScreenKeyboard.open.active)
            {
                lines.Add("keyboard " + Quote(TouchScreenKeyboard.open.text));
            }
            List<Shown> shown = Visible();
            foreach (Shown s in shown)
            {
                string line = s.obj.name + " (" + Num(s.screen.x) + ", " + Num(s.screen.y) + ")";
                lines.Add(s.text == null ? line : line + " " + Quote(s.text));
            }
            // Then each shown object's rotation (in whole degrees, if not none) and its renderer's material and texture.
            foreach (Shown s in shown)
            {
                Vector3 r = s.obj.transform.eulerAngles;
                string angles = "(" + Num(r.x) + ", " + Num(r.y) + ", " + Num(r.z) + ")";
                if (angles != "(0, 0, 0)")
                {
                    lines.Add("rotation " + s.obj.name + " " + angles);
                }
                Material m = s.obj.renderer == null ? null : s.obj.renderer.sharedMaterial;
                if (m != null)
                {
                    Color c = m.color;
                    string color = c.r == 1f && c.g == 1f && c.b == 1f && c.a == 1f ? "" : " color " + string.Join(" ", new[] { c.r, c.g, c.b, c.a }.Select(f => f.ToString("0.##", CultureInfo.InvariantCulture)));
                    lines.Add("material " + s.obj.name + " " + m.name + (string.IsNullOrEmpty(m.mainTexture?.name) ? "" : " texture " + m.mainTexture.name) + color);
                }
            }
            foreach (Camera c in Camera.allCameras)
            {
                Vector3 p = c.transform.position;
                lines.Add("camera " + c.name + " (" + Num(p.x) + ", " + Num(p.y) + ", " + Num(p.z) + ") " + (c.orthographic ? "size " + Num(c.orthographicSize) : "fov " + Num(c.fieldOfView)));
            }
            lines.AddRange(AudioSource.Playing());
            lines.AddRange(GUI.drawn);
            return lines;
        }

        public static void ShowDialog(NativeDialog dialog)
        {
            Dialogs.Add(dialog);
        }

        public static void Post(Action action)
        {
            posted.Add(action);
        }

        internal static void Print(string line)
        {
            Output?.Invoke(line);
        }

        internal static string Quote(string s)
        {
            return "\"" + (s ?? "").Replace("\n", "\\n") + "\"";
        }

        static string Num(float f)
        {
            return Mathf.RoundToInt(f).ToString(CultureInfo.InvariantCulture);
        }

        sealed class Shown
        {
            public GameObject obj;
            public Vector3 screen;
            public string text;
        }

        /// <summary>Active objects that show something, with their screen position through the first camera that sees them.</summary>
        static List<Shown> Visible()
        {
            List<Shown> result = new List<Shown>();
            Camera[] cameras = Camera.allCameras;
            foreach (GameObject go in Engine.Objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                GUIText guiText = go.GetComponent<GUIText>();
                if (guiText != null && guiText.enabled && !string.IsNullOrEmpty(guiText.text))
                {
                    Vector3 p = go.transform.position;
                    result.Add(new Shown { obj = go, screen = new Vector3(p.x * UnityEngine.Screen.width, p.y * UnityEngine.Screen.height, 0f), text = guiText.text });
                    continue;
                }
                Renderer renderer = go.GetComponent<Renderer>();
                if (renderer == null || !renderer.enabled)
                {
                    continue;
                }
                Vector3 center = renderer.bounds.center;
                Camera camera = cameras.FirstOrDefault(c => c.Sees(center) && (c.cullingMask & (1 << go.layer)) != 0);
                if (camera == null)
                {
                    continue;
                }
                // A text or sprite faded out to nothing (its material's alpha 0 in 32-bit colour) shows nothing.
                if (renderer.sharedMaterial != null && renderer.sharedMaterial.color.a * 255f < 0.5f)
                {
                    continue;
                }
                TextMesh mesh = go.GetComponent<TextMesh>();
                string text = mesh != null && !string.IsNullOrEmpty(mesh.text) ? mesh.text : null;
                result.Add(new Shown { obj = go, screen = camera.WorldToScreenPoint(center), text = text });
            }
            return result;
        }
    }

    /// <summary>An SDK stand-in's alert, prompt or store sheet: listed by `screen`, answered by `press`/`type`.</summary>
    public class NativeDialog
    {
        public string Title, Message;
        public string[] Buttons;
        public bool HasTextField;
        public string Text = "";
        public Action<string, string> OnButton;
    }
}
