// Stand-in for the Unity engine: what shows something (Renderer, MeshRenderer, MeshFilter, TextMesh, GUIElement, GUIText) and colliders.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material shared;
        [NonSerialized] bool ownsMaterial;

        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;

        public Material sharedMaterial
        {
            get { return shared; }
            set
            {
                shared = value;
                ownsMaterial = false;
            }
        }

        /// <summary>On first access the renderer takes its own copy of the shared material, as Unity does.</summary>
        public Material material
        {
            get
            {
                if (!ownsMaterial)
                {
                    shared = shared == null ? new Material { name = "Default-Material" } : new Material(shared);
                    shared.name += " (Instance)";
                    ownsMaterial = true;
                }
                return shared;
            }
            set { sharedMaterial = value; }
        }

        /// <summary>
        /// In this stub a renderer holds a single material: the getter returns a one-element array
        /// built from the material property, and the setter keeps only the first entry. Unity keeps
        /// every material slot.
        /// </summary>
        public Material[] materials
        {
            get { return new[] { material }; }
            set { sharedMaterial = value.FirstOrDefault(); }
        }

        /// <summary>
        /// World box of the mesh, of the text (line height = characterSize, a character half as wide) or else of a
        /// unit quad, through the transform.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                TextMesh text = GetComponent<TextMesh>();
                Bounds local = filter != null && filter.sharedMesh != null && filter.sharedMesh.vertices.Length > 0
                    ? Bounds.Around(filter.sharedMesh.vertices)
                    : text != null ? text.LocalBounds() : new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
                Vector3 lo = local.min, hi = local.max;
                Vector3[] corners = new Vector3[8];
                for (int i = 0; i < 8; i++)
                {
                    corners[i] = transform.TransformPoint(new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z));
                }
                return Bounds.Around(corners);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        Mesh shared;
        [NonSerialized] bool ownsMesh;

        public Mesh sharedMesh
        {
            get { return shared; }
            set
            {
                shared = value;
                ownsMesh = false;
            }
        }

        /// <summary>On first access the filter takes its own copy of the shared mesh (or a new one).</summary>
        public Mesh mesh
        {
            get
            {
                if (!ownsMesh)
                {
                    shared = shared == null ? new Mesh() : (Mesh)shared.Copy();
                    ownsMesh = true;
                }
                return shared;
            }
            set
            {
                shared = value;
                ownsMesh = true;
            }
        }
    }

    [RequireComponent(typeof(MeshRenderer))]
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public float characterSize { get; set; } = 1f;
        public float lineSpacing { get; set; } = 1f;
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }

        internal Bounds LocalBounds()
        {
            string[] lines = (text ?? "").Split('\n');
            float h = lines.Length * characterSize * lineSpacing;
            float w = lines.Max(l => l.Length) * characterSize * 0.5f;
            int column = (int)anchor % 3, row = (int)anchor / 3;
            return new Bounds(new Vector3((1 - column) * w / 2f, (row - 1) * h / 2f, 0f), new Vector3(w, h, 0f));
        }
    }

    public class GUIElement : Behaviour
    {
    }

    /// <summary>Text placed in viewport coordinates: the transform's x and y from 0 to 1.</summary>
    public sealed class GUIText : GUIElement
    {
        Material textMaterial;

        public string text { get; set; } = "";

        public Material material
        {
            get { return textMaterial ?? (textMaterial = new Material { name = "Font Material" }); }
            set { textMaterial = value; }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
}
