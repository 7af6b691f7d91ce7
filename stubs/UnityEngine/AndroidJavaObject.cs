// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected AndroidJavaObject() { }
        public AndroidJavaObject(string className, params object[] args) { throw new System.NotImplementedException(); }
        public void Dispose() { throw new System.NotImplementedException(); }
        public void Call(string methodName, params object[] args) { throw new System.NotImplementedException(); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { throw new System.NotImplementedException(); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { throw new System.NotImplementedException(); }
        public FieldType GetStatic<FieldType>(string fieldName) { throw new System.NotImplementedException(); }
        public IntPtr GetRawObject() { throw new System.NotImplementedException(); }
        public IntPtr GetRawClass() { throw new System.NotImplementedException(); }
    }
}
