// Stand-in for the Unity engine: Time (each frame is 1/30 s of game time times timeScale, so runs repeat exactly) and Screen (1024 x 768).
using System;

namespace UnityEngine
{
    public sealed class Time
    {
        const float FrameSeconds = 1f / 30f;
        internal static float fixedTime;

        public static float time { get; private set; }
        public static float deltaTime { get { return FrameSeconds * timeScale; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// Counted from frames in this stub, while Unity's reads the real clock, so slow frames
        /// never show in it.
        /// </summary>
        public static float realtimeSinceStartup { get { return frameCount * FrameSeconds; } }

        internal static void Advance()
        {
            time += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            time = 0f;
            frameCount = 0;
            fixedTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }

    public sealed class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
        public static bool fullScreen { get; set; } = true;
    }
}
