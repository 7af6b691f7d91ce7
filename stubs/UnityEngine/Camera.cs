// Stand-in for the Unity engine: Camera (orthographic arithmetic between screen and world; rendering does nothing).
using System;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }

        /// <summary>The layers the camera draws (all by default); `screen` lists an object through a camera that draws its layer.</summary>
        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }

        /// <summary>The viewport as fractions of the screen.</summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }

        public float aspect { get { return pixelRect.width / pixelRect.height; } }

        /// <summary>The enabled cameras of active objects, in the order they were made.</summary>
        public static Camera[] allCameras
        {
            get { return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Camera>()).Where(c => c.enabled).ToArray(); }
        }

        public static Camera main { get { return allCameras.FirstOrDefault(); } }

        Vector2 HalfView { get { return new Vector2(orthographicSize * aspect, orthographicSize); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect r = pixelRect;
            Vector2 half = HalfView;
            Vector3 offset = new Vector3((position.x - r.x) / r.width * 2f * half.x - half.x, (position.y - r.y) / r.height * 2f * half.y - half.y, position.z);
            return transform.position + transform.rotation * offset;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            Vector2 half = HalfView;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(r.x + (local.x + half.x) / (2f * half.x) * r.width, r.y + (local.y + half.y) / (2f * half.y) * r.height, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.rotation * Vector3.forward);
        }

        /// <summary>Whether a world point lies in this camera's view, in front of its near plane.</summary>
        internal bool Sees(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return pixelRect.Contains(s) && s.z >= nearClipPlane;
        }

        public void Render()
        {
        }

        public void RenderDontRestore()
        {
        }
    }
}
