// Stand-in for the Unity engine: Object (null semantics, Destroy, Instantiate, DontDestroyOnLoad, FindObjectsOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                Engine.Mark(obj, t);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        public static Object Instantiate(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The thing you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // Objects other than GameObjects and components get a shallow member copy here, so
                // lists and other reference fields stay shared with the original; Unity copies
                // them by serialization.
                Object copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToList())
            {
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            clone.name = source.name + "(Clone)";
            foreach (GameObject go in clone.Tree())
            {
                go.components.ForEach(Engine.WakeOrDefer);
            }
            return map[original];
        }

        internal virtual Object Copy()
        {
            return (Object)MemberwiseClone();
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.activeSelf = source.activeSelf;
            go.layer = source.layer;
            map[source] = go;
            foreach (Component c in source.components)
            {
                map[c] = c is Transform ? go.transform : go.AddRaw(c.GetType());
            }
            go.transform.Attach(parent);
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        /// <summary>
        /// Copies what Unity serializes: every field of the engine's components, and the public fields of the
        /// game's components whose types Unity can serialize. References into the cloned hierarchy go to the clones.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields marked SerializeField are skipped for game types here, though
                    // Unity copies them.
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (engine || (f.IsPublic && !f.IsInitOnly && Serializable(f.FieldType))))
                    {
                        f.SetValue(to, CloneValue(f.GetValue(from), map));
                    }
                }
            }
        }

        static bool Serializable(Type t)
        {
            // Custom structs marked Serializable count as not serializable here, so such fields
            // keep their defaults in the clone; Unity copies them.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Assembly == typeof(Object).Assembly)
                || (t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType()))
                || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]))
                || (t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
                    && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t));
        }

        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object clone) ? clone : o;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            Type t = value?.GetType();
            // A null field of a Serializable class stays null in the clone; Unity's serializer
            // fills such a field with a new instance.
            if (t == null || t.IsValueType || value is string || !Serializable(t))
            {
                return value;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                {
                    copy.Add(CloneValue(item, map));
                }
                return copy;
            }
            object fresh = Activator.CreateInstance(t, true);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!f.IsInitOnly && Serializable(f.FieldType))
                {
                    f.SetValue(fresh, CloneValue(f.GetValue(value), map));
                }
            }
            return fresh;
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            IEnumerable<GameObject> active = Engine.Objects.Where(go => go.activeInHierarchy);
            return active.Cast<Object>().Concat(active.SelectMany(go => go.components))
                .Where(o => type.IsInstanceOfType(o) && !o.destroyed).ToArray();
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            return IsNull(x) ? IsNull(y) : !IsNull(y) && ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override string ToString()
        {
            return destroyed ? "null" : name + " (" + GetType().FullName + ")";
        }
    }
}
