// Stand-in for the Unity engine: Resources.Load from Assets/Resources (text as .txt, prefabs as a plain .prefab text, art as blank placeholders).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        /// <summary>Prefabs that name an object of the loaded scene: read again at each load, as each placement is the author's own.</summary>
        static readonly HashSet<string> sceneBound = new HashSet<string>();

        internal static void Reset()
        {
            loaded.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>The same asset object for the same path and type, until the engine is reset.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // An untyped load here only tries a prefab and then a text file, while Unity returns
            // whatever asset sits at the path, so a texture or material needs the typed overload
            // in this stub.
            if (systemTypeInstance == typeof(Object))
            {
                return Load(path, typeof(GameObject)) ?? Load(path, typeof(TextAsset));
            }
            string key = systemTypeInstance.FullName + "|" + path;
            if (!loaded.TryGetValue(key, out Object asset))
            {
                asset = Make(path, systemTypeInstance);
                if (asset != null && !sceneBound.Contains(path))
                {
                    loaded[key] = asset;
                }
            }
            return asset;
        }

        static Object Make(string path, Type type)
        {
            string file = Path.Combine(Application.dataPath, "Resources", path);
            string name = Path.GetFileName(path);
            if (type == typeof(TextAsset))
            {
                // Only a .txt file is read as text here, whereas Unity also loads .bytes, .json,
                // .xml, .csv and other text extensions as a TextAsset.
                return File.Exists(file + ".txt") ? new TextAsset { name = name, content = File.ReadAllText(file + ".txt") } : null;
            }
            if (type == typeof(GameObject))
            {
                return File.Exists(file + ".prefab") ? Prefab(name, File.ReadAllLines(file + ".prefab"), path) : null;
            }
            // Textures, materials, fonts and audio clips come back as fresh blank objects named
            // after the path, whether or not a file exists. Unity instead returns the real asset,
            // or null when it is missing. Any other type gives null here.
            Object art = type == typeof(Texture) || type == typeof(Texture2D) ? new Texture2D(256, 256)
                : type == typeof(RenderTexture) ? new RenderTexture(256, 256, 0)
                : type == typeof(Material) ? new Material { mainTexture = new Texture2D(256, 256) }
                : type == typeof(Font) || type == typeof(AudioClip) ? (Object)Activator.CreateInstance(type)
                : null;
            if (art != null)
            {
                art.name = name;
            }
            return art;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Unloads nothing in this stub, unlike Unity, which frees unreferenced assets; the
            // returned operation is already done.
            return new AsyncOperation();
        }

        /// <summary>
        /// A prefab file: one line a component type name, `.field = value` lines under a component (`.list[i].field` for
        /// an element of an array; an object field takes a Resources path, else the name of an object of the loaded scene), `@position`
        /// and `@scale` for the object's transform, `child Name` with the child's lines indented under it; `#` comments.
        /// </summary>
        static GameObject Prefab(string name, string[] lines, string path)
        {
            List<KeyValuePair<int, string>> items = lines.Select(l => new KeyValuePair<int, string>(l.Length - l.TrimStart().Length, l.Trim()))
                .Where(l => l.Value.Length > 0 && !l.Value.StartsWith("#")).ToList();
            GameObject root = GameObject.Asset(name);
            int i = 0;
            Body(root, items, ref i, -1, path);
            return root;
        }

        static void Body(GameObject go, List<KeyValuePair<int, string>> items, ref int i, int parentIndent, string path)
        {
            Component last = null;
            while (i < items.Count && items[i].Key > parentIndent)
            {
                int indent = items[i].Key;
                string line = items[i++].Value;
                if (line.StartsWith("child "))
                {
                    GameObject child = GameObject.Asset(line.Substring(6).Trim());
                    child.transform.Attach(go.transform);
                    Body(child, items, ref i, indent, path);
                }
                else if (line.StartsWith("@"))
                {
                    Assign(go.transform, "local" + char.ToUpperInvariant(line[1]) + line.Substring(2), path);
                }
                else if (line.StartsWith("."))
                {
                    Assign(last ?? throw new FormatException(path + ".prefab: '" + line + "' follows no component"), line.Substring(1), path);
                }
                else
                {
                    Type type = Engine.FindType(line);
                    if (type == null || !typeof(Component).IsAssignableFrom(type))
                    {
                        throw new FormatException(path + ".prefab: no component type named '" + line + "'");
                    }
                    last = type == typeof(Transform) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
                }
            }
        }

        /// <summary>`member = value` on a field or property of any access level.</summary>
        static void Assign(object target, string assignment, string path)
        {
            int eq = assignment.IndexOf('=');
            string member = eq < 0 ? assignment.Trim() : assignment.Substring(0, eq).Trim();
            string value = eq < 0 ? "" : assignment.Substring(eq + 1).Trim();
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            int open = member.IndexOf('[');
            if (open > 0)
            {
                // `list[i].member = value`: an element of an array of plain objects, the array grown to hold it.
                FieldInfo list = null;
                for (Type t = target.GetType(); list == null && t != null; t = t.BaseType)
                {
                    list = t.GetField(member.Substring(0, open), all | BindingFlags.DeclaredOnly);
                }
                int close = member.IndexOf(']');
                int index = int.Parse(member.Substring(open + 1, close - open - 1), CultureInfo.InvariantCulture);
                Type itemType = list?.FieldType.GetElementType() ?? throw new FormatException(path + ".prefab: " + target.GetType().Name + " has no array '" + member + "'");
                Array items = (Array)list.GetValue(target);
                if (items == null || items.Length <= index)
                {
                    Array grown = Array.CreateInstance(itemType, index + 1);
                    items?.CopyTo(grown, 0);
                    list.SetValue(target, items = grown);
                }
                items.SetValue(items.GetValue(index) ?? Activator.CreateInstance(itemType), index);
                Assign(items.GetValue(index), member.Substring(close + 2) + " = " + value, path);
                return;
            }
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(member, all | BindingFlags.DeclaredOnly);
                PropertyInfo property = t.GetProperty(member, all | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    field.SetValue(target, Parse(value, field.FieldType, path));
                    return;
                }
                if (property != null && property.CanWrite)
                {
                    property.SetValue(target, Parse(value, property.PropertyType, path));
                    return;
                }
            }
            throw new FormatException(path + ".prefab: " + target.GetType().Name + " has no member '" + member + "'");
        }

        static object Parse(string value, Type type, string path)
        {
            float[] f = value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0f).ToArray();
            if (type == typeof(string)) return value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"' ? value.Substring(1, value.Length - 2) : value;
            if (type == typeof(int)) return int.Parse(value, CultureInfo.InvariantCulture);
            if (type == typeof(float)) return float.Parse(value, CultureInfo.InvariantCulture);
            if (type == typeof(bool)) return bool.Parse(value);
            if (type.IsEnum) return Enum.Parse(type, value, true);
            if (type == typeof(Vector2) && f.Length == 2) return new Vector2(f[0], f[1]);
            if (type == typeof(Vector3) && f.Length == 3) return new Vector3(f[0], f[1], f[2]);
            if (type == typeof(Color) && f.Length == 4) return new Color(f[0], f[1], f[2], f[3]);
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object asset = Load(value, type);
                if (asset != null || (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)))
                {
                    return asset;
                }
                // Not under Resources: the scene author's reference to the loaded scene's object of that name.
                sceneBound.Add(path);
                GameObject found = GameObject.Find(value);
                return type == typeof(GameObject) || found == null ? found : found.GetComponent(type);
            }
            throw new FormatException(path + ".prefab: cannot read '" + value + "' as " + type.Name);
        }
    }
}
