// Stand-in for the Unity engine: the Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI, AndroidJNIHelper, jvalue), with the Java classes the scripts name as small C# objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>The C# object doing the Java object's (or, for a class, its static members') work.</summary>
        internal object java;

        static Dictionary<string, object> classes;
        static readonly List<object> handles = new List<object>();

        protected AndroidJavaObject()
        {
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            if (className != "java.util.HashSet")
            {
                // Any other class name fails here, where Unity would create an instance of any
                // class on the app's classpath.
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
            java = new JavaHashSet();
        }

        internal static void Reset()
        {
            classes = null;
            handles.Clear();
        }

        /// <summary>The static side of each Java class the scripts name.</summary>
        internal static object Class(string className)
        {
            if (classes == null)
            {
                classes = new Dictionary<string, object>
                {
                    { "com.unity3d.player.UnityPlayer", new UnityPlayer() },
                    { "com.urbanairship.push.PushManager", new PushManagerClass() },
                    { "com.fentera.urbanairship.BBIntentReceiver", new IntentReceiverClass() },
                };
            }
            return classes.TryGetValue(className, out object c) ? c : throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        /// <summary>
        /// Empty: no Java reference is held, where Unity's releases the object's global reference.
        /// </summary>
        public void Dispose()
        {
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(java, methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Wrap<ReturnType>(Invoke(java, methodName, args));
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Wrap<ReturnType>(Invoke(java, methodName, args));
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            FieldInfo field = java.GetType().GetField(fieldName) ?? throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
            return Wrap<FieldType>(field.GetValue(java));
        }

        public IntPtr GetRawObject()
        {
            return Handle(java);
        }

        public IntPtr GetRawClass()
        {
            return Handle(java.GetType());
        }

        internal static object Invoke(object target, string methodName, object[] args)
        {
            // Unlike JNI, which picks a method by its signature, this takes the first public
            // method with the name and argument count, so same-count overloads are not told apart.
            MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)
                ?? throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            try
            {
                return method.Invoke(target, args.Select(a => a is AndroidJavaObject o ? o.java : a).ToArray());
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        static T Wrap<T>(object result)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)(result == null ? null : new AndroidJavaObject { java = result });
            }
            return (T)result;
        }

        internal static IntPtr Handle(object o)
        {
            int i = handles.IndexOf(o);
            if (i < 0)
            {
                handles.Add(o);
                i = handles.Count - 1;
            }
            // A handle is a list position plus one, not a JNI reference: the first object gets 1,
            // an object equal to one already listed gets that one's handle, and none is freed
            // before Reset.
            return new IntPtr(i + 1);
        }

        internal static object Resolve(IntPtr handle)
        {
            return handles[(int)handle - 1];
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            java = Class(className);
        }
    }

    public sealed class AndroidJNIHelper
    {
        /// <summary>A method id stands for the method's name.</summary>
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature)
        {
            // The class and signature are ignored, unlike Unity's lookup.
            return AndroidJavaObject.Handle(methodName);
        }

        public static jvalue[] CreateJNIArgArray(object[] args)
        {
            return args.Select(a => new jvalue { l = AndroidJavaObject.Handle(a is AndroidJavaObject o ? o.java : a) }).ToArray();
        }
    }

    public sealed class AndroidJNI
    {
        public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
            AndroidJavaObject.Invoke(AndroidJavaObject.Resolve(obj), (string)AndroidJavaObject.Resolve(methodID), args.Select(a => AndroidJavaObject.Resolve(a.l)).ToArray());
        }
    }

    /// <summary>A JNI argument; the stand-in passes every argument as an object reference.</summary>
    public struct jvalue
    {
        public IntPtr l;
    }

    // ---- the Java side ----

    sealed class UnityPlayer
    {
        public readonly Activity currentActivity = new Activity();
    }

    sealed class Activity
    {
        /// <summary>The stand-in device has stored no preferences: every store starts empty.</summary>
        public JavaPreferences getSharedPreferences(string name, int mode)
        {
            return new JavaPreferences();
        }

        public bool moveTaskToBack(bool nonRoot)
        {
            EngineHost.Print("[Android] the activity moves to the background");
            return true;
        }
    }

    sealed class JavaPreferences
    {
        public int getInt(string key, int defValue)
        {
            return defValue;
        }
    }

    sealed class JavaHashSet
    {
        readonly List<object> items = new List<object>();

        public bool add(object item)
        {
            if (items.Contains(item))
            {
                return false;
            }
            items.Add(item);
            return true;
        }

        public string[] toArray()
        {
            return items.Select(i => i.ToString()).ToArray();
        }
    }

    sealed class PushManagerClass
    {
        readonly PushManager manager = new PushManager();

        public PushManager shared()
        {
            return manager;
        }
    }

    /// <summary>The push service's manager: keeps the tags it is given.</summary>
    sealed class PushManager
    {
        JavaHashSet tags = new JavaHashSet();

        public JavaHashSet getTags()
        {
            return tags;
        }

        public void setTags(JavaHashSet set)
        {
            tags = set;
        }
    }

    sealed class IntentReceiverClass
    {
        /// <summary>No notification opened the app on the stand-in device, so its extras are empty.</summary>
        public Bundle getPushExtras()
        {
            return new Bundle();
        }
    }

    /// <summary>Empty extras.</summary>
    sealed class Bundle
    {
        public JavaHashSet keySet()
        {
            return new JavaHashSet();
        }

        public string get(string key)
        {
            return null;
        }
    }
}
