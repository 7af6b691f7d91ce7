// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; }
        public bool castShadows { get; set; }
        public bool receiveShadows { get; set; }
        public Material material { get; set; }
        public Material sharedMaterial { get; set; }
        public Material[] materials { get; set; }
        public Bounds bounds { get { throw new System.NotImplementedException(); } }
    }
}
