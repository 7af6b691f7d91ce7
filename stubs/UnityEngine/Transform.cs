// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        public Vector3 position { get; set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; }
        public Quaternion rotation { get; set; }
        public Quaternion localRotation { get; set; }
        public Vector3 eulerAngles { get; set; }
        public Transform parent { get; set; }
        public int GetChildCount() { throw new System.NotImplementedException(); }
        public Transform FindChild(string name) { throw new System.NotImplementedException(); }
        public Transform GetChild(int index) { throw new System.NotImplementedException(); }
        public void Translate(Vector3 translation) { throw new System.NotImplementedException(); }
        public void Translate(float x, float y, float z) { throw new System.NotImplementedException(); }
        public void Translate(float x, float y, float z, Space relativeTo) { throw new System.NotImplementedException(); }
        public void Rotate(float xAngle, float yAngle, float zAngle) { throw new System.NotImplementedException(); }
        public IEnumerator GetEnumerator() { throw new System.NotImplementedException(); }
    }
}
