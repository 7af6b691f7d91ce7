// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        public GameObject() { throw new System.NotImplementedException(); }
        public GameObject(string name) { throw new System.NotImplementedException(); }
        public GameObject(string name, params Type[] components) { throw new System.NotImplementedException(); }
        public Transform transform { get { throw new System.NotImplementedException(); } }
        public Renderer renderer { get { throw new System.NotImplementedException(); } }
        public AudioSource audio { get { throw new System.NotImplementedException(); } }
        public Camera camera { get { throw new System.NotImplementedException(); } }
        public int layer { get; set; }
        public bool active { get; set; }
        public T AddComponent<T>() where T : Component { throw new System.NotImplementedException(); }
        public Component AddComponent(string className) { throw new System.NotImplementedException(); }
        public T GetComponent<T>() where T : Component { throw new System.NotImplementedException(); }
        public T GetComponentInChildren<T>() where T : Component { throw new System.NotImplementedException(); }
        public T[] GetComponentsInChildren<T>() where T : Component { throw new System.NotImplementedException(); }
        public T[] GetComponents<T>() where T : Component { throw new System.NotImplementedException(); }
        public void SendMessage(string methodName, object value) { throw new System.NotImplementedException(); }
        public static GameObject Find(string name) { throw new System.NotImplementedException(); }
    }
}
