// Stand-in for the Unity engine: assets (TextAsset, Font, Texture, Texture2D, RenderTexture, Material, Mesh, ScriptableObject, AssetBundle); art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public sealed class TextAsset : Object
    {
        internal string content = "";

        public string text { get { return content; } }
    }

    public sealed class Font : Object
    {
    }

    public class Texture : Object
    {
        public int width { get; set; } = 256;
        public int height { get; set; } = 256;
        public FilterMode filterMode { get; set; }
        public int anisoLevel { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        TextureFormat textureFormat = TextureFormat.ARGB32;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// The mipmap argument is ignored here, whereas Unity gives the texture a mipmap chain when
        /// it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
            textureFormat = format;
        }

        public TextureFormat format { get { return textureFormat; } }

        /// <summary>
        /// Does nothing in this stub, whereas Unity uploads the texture's changed pixels to the
        /// graphics card.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// Does nothing here, whereas Unity copies the pixels of the active render target into the
        /// texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }
        public RenderTextureFormat format { get; set; }
    }

    public class Material : Object
    {
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            renderQueue = source.renderQueue;
            textures = new Dictionary<string, Texture>(source.textures);
            scales = new Dictionary<string, Vector2>(source.scales);
        }

        internal override Object Copy()
        {
            return new Material(this);
        }

        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; } = 2000;

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            textures[propertyName] = texture;
        }

        public Texture GetTexture(string propertyName)
        {
            return textures.TryGetValue(propertyName, out Texture t) ? t : null;
        }

        public void SetTextureScale(string propertyName, Vector2 scale)
        {
            scales[propertyName] = scale;
        }

        public bool HasProperty(string propertyName)
        {
            // Unity asks the material's shader, but here only _Color, _MainTex and textures
            // already set count as present.
            return propertyName == "_Color" || propertyName == "_MainTex" || textures.ContainsKey(propertyName);
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; }
        public Color[] colors { get; set; }
        public int[] triangles { get; set; }
        public Bounds bounds { get; set; }

        public void RecalculateBounds()
        {
            bounds = vertices.Length == 0 ? new Bounds() : Bounds.Around(vertices);
        }

        internal override Object Copy()
        {
            Mesh m = (Mesh)base.Copy();
            m.vertices = (Vector3[])vertices.Clone();
            m.uv = (Vector2[])uv?.Clone();
            m.colors = (Color[])colors?.Clone();
            m.triangles = (int[])triangles?.Clone();
            return m;
        }
    }

    /// <summary>The stand-in ships no bundles: a bundle holds no assets.</summary>
    public sealed class AssetBundle : Object
    {
        public bool Contains(string name)
        {
            return false;
        }

        public Object Load(string name)
        {
            return null;
        }
    }
}
