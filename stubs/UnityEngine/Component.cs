// Stand-in for the Unity engine: Component and Behaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        internal bool started;

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public Transform transform { get { return owner.transform; } }
        public GameObject gameObject { get { return owner; } }
        public Renderer renderer { get { return owner.renderer; } }
        public AudioSource audio { get { return owner.audio; } }
        public Collider collider { get { return owner.collider; } }
        public Camera camera { get { return owner.camera; } }
        public GUIText guiText { get { return owner.guiText; } }

        public T GetComponent<T>() where T : Component
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return owner.GetComponents<T>();
        }

        public void SendMessage(string methodName)
        {
            owner.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            owner.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled)
                {
                    return;
                }
                isEnabled = value;
                if (awoken && !destroyed && gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        Engine.Enabled(this);
                    }
                    else
                    {
                        Engine.Send(this, "OnDisable");
                    }
                }
            }
        }
    }
}
