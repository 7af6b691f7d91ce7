// Stand-in for the Unity engine: Application (an Android player whose data is the repository's Assets folder).
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        static string assets;
        internal static LogCallback logCallback;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }

        /// <summary>The language of the machine's setting (LANG, e.g. fr_FR.UTF-8), as a device reports its own; Unknown when none is set.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string code = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('_', '.', '@')[0];
                int i = Array.IndexOf(LanguageCodes.Split(' '), code);
                return i < 0 ? SystemLanguage.Unknown : (SystemLanguage)i;
            }
        }

        /// <summary>The ISO 639-1 code of each SystemLanguage, in its order.</summary>
        const string LanguageCodes = "af ar eu be bg ca zh cs da nl en et fo fi fr de el he - is id it ja ko lv lt no pl pt ro ru sh sk sl es sv th tr uk vi hu";

        /// <summary>The Assets folder beside Assembly-CSharp.csproj, found upward from the program's folder.</summary>
        public static string dataPath
        {
            get
            {
                if (assets == null)
                {
                    DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
                    while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Assembly-CSharp.csproj")))
                    {
                        dir = dir.Parent;
                    }
                    assets = Path.Combine(dir == null ? Directory.GetCurrentDirectory() : dir.FullName, "Assets");
                }
                return assets;
            }
        }

        /// <summary>The folder named by GAME_SAVE_DIR (read on each access), else Saves under the working folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "Saves" : dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static NetworkReachability internetReachability
        {
            get
            {
                return Environment.GetEnvironmentVariable("GAME_OFFLINE") != null
                    ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        public static string loadedLevelName { get { return EngineHost.levelName; } }

        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= EngineHost.SceneNames.Count)
            {
                Debug.LogError("Level " + index + " couldn't be loaded: the player has no such scene.");
                return;
            }
            EngineHost.pendingLevel = EngineHost.SceneNames[index];
        }

        /// <summary>The scene is built at the start of the next frame, after this frame's objects are destroyed.</summary>
        public static void LoadLevel(string name)
        {
            if (!EngineHost.Known(name))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded: the player has no such scene.");
                return;
            }
            EngineHost.pendingLevel = name;
        }

        public static void OpenURL(string url)
        {
            EngineHost.Print("[OpenURL] " + url);
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallback = handler;
        }

        internal static void Notify(string condition, string stackTrace, LogType type)
        {
            LogCallback callback = logCallback;
            if (callback != null)
            {
                logCallback = null;
                try
                {
                    callback(condition, stackTrace ?? "", type);
                }
                finally
                {
                    logCallback = callback;
                }
            }
        }
    }
}
