// Stand-in for the Unity engine: the object registry, messages sent by name, coroutines and deferred destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static bool deferAwake;
        static readonly List<Component> deferred = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> marked = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> timed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static void Reset()
        {
            // Unity sends OnDisable and OnDestroy to the behaviours it destroys, but this marks
            // every object and component destroyed without sending either message.
            foreach (GameObject go in Objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            Objects.Clear();
            Behaviours.Clear();
            deferred.Clear();
            coroutines.Clear();
            marked.Clear();
            timed.Clear();
            deferAwake = false;
        }

        // ---- Awake / OnEnable ----

        internal static void Track(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Behaviours.Add(mb);
            }
        }

        internal static void WakeOrDefer(Component c)
        {
            if (deferAwake)
            {
                deferred.Add(c);
            }
            else
            {
                Wake(c);
            }
        }

        internal static void FlushDeferred()
        {
            deferAwake = false;
            List<Component> list = deferred.ToList();
            deferred.Clear();
            list.ForEach(Wake);
        }

        static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.destroyed)
            {
                Enabled(b);
            }
        }

        internal static void Enabled(Behaviour b)
        {
            Send(b, "OnEnable");
            if (b is AudioSource a && a.playOnAwake && a.clip != null)
            {
                a.Play();
            }
        }

        internal static void StartNew()
        {
            foreach (MonoBehaviour mb in Behaviours.ToList())
            {
                if (!mb.started && mb.awoken && Live(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
        }

        static bool Live(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        // ---- messages ----

        internal static void Broadcast(string message, params object[] args)
        {
            bool frameMessage = args.Length == 0 && message != "OnApplicationQuit";
            foreach (MonoBehaviour mb in Behaviours.ToList())
            {
                if (Live(mb) && mb.awoken && (mb.started || !frameMessage))
                {
                    Send(mb, message, args);
                }
            }
        }

        static MethodInfo Method(Type type, string name, int argc)
        {
            (Type, string, int) key = (type, name, argc);
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; found == null && t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
                }
                methods[key] = found;
            }
            return found;
        }

        /// <summary>Calls the method of that name (any access level); false when the component has none.</summary>
        internal static bool Send(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name, args.Length);
            if (m == null && args.Length == 1)
            {
                m = Method(c.GetType(), name, 0);
                args = new object[0];
            }
            if (m == null)
            {
                return false;
            }
            try
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb)
                {
                    StartCoroutine(mb, routine, name);
                }
            }
            catch (Exception e)
            {
                Report(e);
            }
            return true;
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            EngineHost.Exceptions.Add(e);
            EngineHost.Print("[Exception] " + e.GetType().Name + ": " + e.Message);
            foreach (string frame in (e.StackTrace ?? "").Split('\n').TakeWhile(f => !f.Contains(" System.Reflection.")).Take(3))
            {
                EngineHost.Print("  " + frame.Trim());
            }
            Application.Notify(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
        }

        /// <summary>A component type by its name: the game's, the SDK stand-ins' or the engine's.</summary>
        internal static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out Type type))
            {
                type = Type.GetType(name + ", Assembly-CSharp") ?? Type.GetType(name + ", Assembly-CSharp-firstpass")
                    ?? Type.GetType("UnityEngine." + name + ", UnityEngine")
                    ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
                types[name] = type;
            }
            return type;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more || co.done)
            {
                Stop(co);
                return;
            }
            object y = co.routine.Current;
            co.frame = Time.frameCount;
            co.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : float.MinValue;
            co.endOfFrame = y is WaitForEndOfFrame;
            co.waitingOn = y as Coroutine ?? (y is IEnumerator nested ? StartCoroutine(co.owner, nested, null) : null);
        }

        internal static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || co.endOfFrame != endOfFrame)
                {
                    continue;
                }
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy)
                {
                    Stop(co);
                }
                else if ((endOfFrame || co.frame < Time.frameCount) && (co.waitingOn == null || co.waitingOn.done) && Time.time >= co.resumeAt)
                {
                    Step(co);
                }
            }
        }

        static void Stop(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            coroutines.Where(which).ToList().ForEach(Stop);
        }

        /// <summary>The method an iterator comes from, from the compiler's name for it (&lt;Name&gt;d__N).</summary>
        internal static string IteratorName(IEnumerator routine)
        {
            string n = routine.GetType().Name;
            int end = n.IndexOf('>');
            return n.StartsWith("<") && end > 0 ? n.Substring(1, end - 1) : n;
        }

        // ---- destruction ----

        internal static void Mark(Object o, float delay)
        {
            if (delay > 0f)
            {
                timed.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
            }
            else
            {
                marked.Add(o);
            }
        }

        internal static void DestroyMarked()
        {
            foreach (KeyValuePair<Object, float> t in timed.ToList())
            {
                if (Time.time >= t.Value)
                {
                    timed.Remove(t);
                    marked.Add(t.Key);
                }
            }
            List<Object> list = marked.ToList();
            marked.Clear();
            list.ForEach(DestroyNow);
        }

        internal static void DestroyNow(Object o)
        {
            // Destroying a Transform is silently ignored here, whereas Unity refuses it and logs
            // an error.
            if (o == null || o is Transform)
            {
                return;
            }
            if (o is Component c)
            {
                Farewell(c);
                Gone(c);
                c.gameObject.components.Remove(c);
                return;
            }
            if (!(o is GameObject go))
            {
                o.destroyed = true;
                return;
            }
            List<GameObject> tree = go.Tree();
            tree.ForEach(g => g.components.ToList().ForEach(Farewell));
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                g.components.ForEach(Gone);
                Objects.Remove(g);
            }
            go.transform.Detach();
        }

        static void Farewell(Component c)
        {
            if (c.awoken && !c.destroyed && c is MonoBehaviour mb)
            {
                if (Live(mb))
                {
                    Send(mb, "OnDisable");
                }
                Send(mb, "OnDestroy");
            }
        }

        static void Gone(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                Behaviours.Remove(mb);
                StopCoroutines(co => ReferenceEquals(co.owner, mb));
            }
        }
    }
}
