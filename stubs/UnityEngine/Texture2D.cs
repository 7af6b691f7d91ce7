// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { throw new System.NotImplementedException(); }
        public TextureFormat format { get { throw new System.NotImplementedException(); } }
        public void Apply() { throw new System.NotImplementedException(); }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { throw new System.NotImplementedException(); }
    }
}
