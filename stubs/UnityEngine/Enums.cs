// Stand-in for the Unity engine: its enumerations and attributes.
using System;

namespace UnityEngine
{
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public enum FilterMode { Point, Bilinear, Trilinear }
    /// <summary>
    /// Only a few keys are listed, and they are numbered in order from zero, unlike Unity's
    /// KeyCode, where Return is 13 and Escape 27.
    /// </summary>
    public enum KeyCode { None, Return, Escape, KeypadEnter, UpArrow, DownArrow, E, Q, W }
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RenderTextureFormat { ARGB32, Depth, ARGBHalf }
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public enum TextureFormat { Alpha8, ARGB4444, RGB24, RGBA32, ARGB32, RGB565, DXT1, DXT5, PVRTC_RGB2, PVRTC_RGBA2, PVRTC_RGB4, PVRTC_RGBA4, ETC_RGB4 }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum TouchScreenKeyboardType { Default, ASCIICapable }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, Hungarian, Unknown
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type requiredType;

        public RequireComponent(Type requiredComponent)
        {
            requiredType = requiredComponent;
        }
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water" };
        static readonly System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>(builtIn);

        internal static void Reset()
        {
            names.Clear();
            names.AddRange(builtIn);
        }

        /// <summary>Unity's built-in layers; any other name gets the next free user layer (8 on) the first time it is asked for.</summary>
        public static int NameToLayer(string layerName)
        {
            // A name that is not yet listed is added as a new layer here, while Unity returns -1
            // for a layer name the project does not define.
            int i = names.IndexOf(layerName);
            if (i < 0)
            {
                while (names.Count < 8)
                {
                    names.Add("");
                }
                names.Add(layerName);
                i = names.Count - 1;
            }
            return i;
        }
    }
}
