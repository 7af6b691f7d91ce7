// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color { get; set; }
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; }
        public void SetTexture(string propertyName, Texture texture) { throw new System.NotImplementedException(); }
        public void SetTextureScale(string propertyName, Vector2 scale) { throw new System.NotImplementedException(); }
        public Texture GetTexture(string propertyName) { throw new System.NotImplementedException(); }
        public bool HasProperty(string propertyName) { throw new System.NotImplementedException(); }
    }
}
