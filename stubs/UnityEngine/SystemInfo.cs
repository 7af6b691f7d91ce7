// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class SystemInfo
    {
        public static string operatingSystem { get { throw new System.NotImplementedException(); } }
        public static int processorCount { get { throw new System.NotImplementedException(); } }
        public static int systemMemorySize { get { throw new System.NotImplementedException(); } }
        public static int graphicsMemorySize { get { throw new System.NotImplementedException(); } }
        public static string graphicsDeviceName { get { throw new System.NotImplementedException(); } }
        public static string graphicsDeviceVendor { get { throw new System.NotImplementedException(); } }
        public static int graphicsDeviceID { get { throw new System.NotImplementedException(); } }
        public static string graphicsDeviceVersion { get { throw new System.NotImplementedException(); } }
        public static int graphicsShaderLevel { get { throw new System.NotImplementedException(); } }
        public static int graphicsPixelFillrate { get { throw new System.NotImplementedException(); } }
        public static bool supportsShadows { get { throw new System.NotImplementedException(); } }
        public static bool supportsRenderTextures { get { throw new System.NotImplementedException(); } }
        public static bool supportsImageEffects { get { throw new System.NotImplementedException(); } }
        public static bool supportsVertexPrograms { get { throw new System.NotImplementedException(); } }
    }
}
