// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { throw new System.NotImplementedException(); }
        public static RenderTexture active { get; set; }
        public RenderTextureFormat format { get; set; }
    }
}
