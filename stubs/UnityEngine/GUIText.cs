// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUIText : GUIElement
    {
        public string text { get; set; }
        public Material material { get; set; }
    }
}
