// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera[] allCameras { get { throw new System.NotImplementedException(); } }
        public float fieldOfView { get; set; }
        public float nearClipPlane { get; set; }
        public float orthographicSize { get; set; }
        public bool orthographic { get; set; }
        public Rect pixelRect { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { throw new System.NotImplementedException(); }
        public void Render() { throw new System.NotImplementedException(); }
        public void RenderDontRestore() { throw new System.NotImplementedException(); }
    }
}
