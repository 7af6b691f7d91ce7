// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = null;
            Engine.Guard(() => routine = (IEnumerator)GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(this, null));
            return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
        }

        /// <summary>Stops this behaviour's coroutines that run the method of that name.</summary>
        public void StopCoroutine(string methodName)
        {
            // Also stops coroutines started from an IEnumerator of that method; Unity's string
            // overload stops only those started by name.
            Engine.StopCoroutines(co => ReferenceEquals(co.owner, this) && co.invoke == null && (co.name == methodName || Engine.IteratorName(co.routine) == methodName));
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(co => ReferenceEquals(co.owner, this) && co.invoke == null);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.StartCoroutine(this, Later(methodName, time), null).invoke = methodName;
        }

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }

        public void CancelInvoke()
        {
            Engine.StopCoroutines(co => ReferenceEquals(co.owner, this) && co.invoke != null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.StopCoroutines(co => ReferenceEquals(co.owner, this) && co.invoke == methodName);
        }
    }
}
