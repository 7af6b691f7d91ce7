// Stand-in for the Unity engine: Debug (prints [Log], [Warning] and [Error] lines) and SystemInfo.
using System;

namespace UnityEngine
{
    public sealed class Debug
    {
        /// <summary>
        /// Fixed at false here, whereas Unity reports true in the Editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message)
        {
            Write("[Log] ", message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write("[Warning] ", message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write("[Error] ", message, LogType.Error);
        }

        static void Write(string prefix, object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            EngineHost.Print(prefix + text);
            Application.Notify(text, "", type);
        }
    }

    /// <summary>What the stand-in device reports about itself.</summary>
    public sealed class SystemInfo
    {
        public static string operatingSystem { get { return "Android OS (engine stand-in)"; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        /// <summary>
        /// The memory sizes are fixed numbers here, whereas Unity reports the device's own.
        /// </summary>
        public static int systemMemorySize { get { return 1024; } }
        public static int graphicsMemorySize { get { return 256; } }
        public static string graphicsDeviceName { get { return "Engine stand-in"; } }
        public static string graphicsDeviceVendor { get { return "Engine stand-in"; } }
        public static int graphicsDeviceID { get { return 0; } }
        public static string graphicsDeviceVersion { get { return "OpenGL ES 2.0"; } }
        public static int graphicsShaderLevel { get { return 20; } }
        public static int graphicsPixelFillrate { get { return -1; } }
        public static bool supportsShadows { get { return false; } }
        public static bool supportsRenderTextures { get { return true; } }
        public static bool supportsImageEffects { get { return false; } }
        public static bool supportsVertexPrograms { get { return true; } }
    }
}
