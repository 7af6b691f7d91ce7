// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public Transform transform { get { throw new System.NotImplementedException(); } }
        public GameObject gameObject { get { throw new System.NotImplementedException(); } }
        public Renderer renderer { get { throw new System.NotImplementedException(); } }
        public AudioSource audio { get { throw new System.NotImplementedException(); } }
        public Collider collider { get { throw new System.NotImplementedException(); } }
        public Camera camera { get { throw new System.NotImplementedException(); } }
        public GUIText guiText { get { throw new System.NotImplementedException(); } }
        public T GetComponent<T>() where T : Component { throw new System.NotImplementedException(); }
        public T[] GetComponents<T>() where T : Component { throw new System.NotImplementedException(); }
        public void SendMessage(string methodName) { throw new System.NotImplementedException(); }
    }
}
