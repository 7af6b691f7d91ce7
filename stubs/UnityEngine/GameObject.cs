// Stand-in for the Unity engine: GameObject (components, activity, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool isAsset;
        readonly Transform ownTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            ownTransform = (Transform)AddRaw(typeof(Transform));
            if (!asset)
            {
                Engine.Objects.Add(this);
            }
        }

        /// <summary>An object of a prefab asset: outside the scene, never awoken.</summary>
        internal static GameObject Asset(string name)
        {
            return new GameObject(name, true);
        }

        public Transform transform { get { return ownTransform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and logs an error for
        /// any other value.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return !isAsset && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            SetActive(new List<GameObject> { this }, value);
        }

        public void SetActiveRecursively(bool state)
        {
            SetActive(Tree(), state);
        }

        /// <summary>Sets the flags, then sends Awake/OnEnable or OnDisable to each object whose activity changed.</summary>
        static void SetActive(List<GameObject> targets, bool value)
        {
            List<GameObject> tree = targets[0].Tree();
            List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
            targets.ForEach(g => g.activeSelf = value);
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (now == before[i])
                {
                    continue;
                }
                foreach (Component c in tree[i].components.ToList())
                {
                    if (now)
                    {
                        Engine.WakeOrDefer(c);
                    }
                    else if (c.awoken && c is Behaviour b && b.enabled)
                    {
                        Engine.Send(b, "OnDisable");
                    }
                }
                if (!now)
                {
                    GameObject g = tree[i];
                    Engine.StopCoroutines(co => ReferenceEquals(co.owner.gameObject, g));
                }
            }
        }

        internal Component AddRaw(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (!isAsset)
            {
                Engine.Track(c);
            }
            return c;
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(r.requiredType) == null)
                {
                    AddComponent(r.requiredType);
                }
            }
            Component c = AddRaw(componentType);
            if (!isAsset)
            {
                Engine.WakeOrDefer(c);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(string className)
        {
            Type type = Engine.FindType(className);
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent: no component type named '" + className + "'");
                return null;
            }
            return AddComponent(type);
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public void SendMessage(string methodName)
        {
            Deliver(methodName, new object[0]);
        }

        public void SendMessage(string methodName, object value)
        {
            Deliver(methodName, new[] { value });
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Deliver(methodName, new object[0], options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Deliver(methodName, new[] { value }, options);
        }

        void Deliver(string methodName, object[] args, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                received |= Engine.Send(mb, methodName, args);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>An active object by name; a name with '/' must match the names of its parents too.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.Objects)
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = go.transform.parent;
                int i = parts.Length - 2;
                while (i >= 0 && t != null && t.name == parts[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>This object and all below it, parents first.</summary>
        internal List<GameObject> Tree()
        {
            List<GameObject> list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++)
            {
                list.AddRange(list[i].transform.children.Select(t => t.gameObject));
            }
            return list;
        }
    }
}
