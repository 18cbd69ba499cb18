// Stand-in for UnityEngine.MonoBehaviour: life-cycle state, coroutines, Invoke (engine stand-in; not Unity's code).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Forwards coroutine and Invoke calls to the Coroutines and Invokes helpers, keyed by this
    /// behaviour. It also holds the life-cycle flags, which Serialization clears on every cloned
    /// behaviour.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_OnEnabled;
        internal bool m_Started;
        internal bool m_Pending;

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            return Coroutines.Start(this, (IEnumerator)m.Invoke(this, args), methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutines.Stop(this, c => c.m_Root == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Coroutines.Stop(this, c => c == routine);
        }

        public void StopCoroutine(string methodName)
        {
            Coroutines.Stop(this, c => c.m_MethodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Coroutines.Stop(this, c => true);
        }

        // ---- Invoke ----

        public void Invoke(string methodName, float time)
        {
            Invokes.Add(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Invokes.Add(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Invokes.Cancel(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Invokes.Cancel(this, methodName);
        }

        public bool IsInvoking()
        {
            return Invokes.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return Invokes.IsInvoking(this, methodName);
        }
    }
}
