// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        public string text { get; set; }
        public Font font { get; set; }
        public float characterSize { get; set; }
        public float lineSpacing { get; set; }
    }
}
