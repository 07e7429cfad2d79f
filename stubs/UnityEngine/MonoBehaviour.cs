// Stand-in for UnityEngine.MonoBehaviour: coroutines, Invoke and print; its messages are found by reflection (EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _started;
        internal List<Coroutine> _coroutines = new List<Coroutine>();

        /// <summary>
        /// Defaults to false in this stub and nothing here reads it; in Unity it defaults to true.
        /// </summary>
        public bool useGUILayout { get; set; }

        internal override void ResetForClone()
        {
            base.ResetForClone();
            _started = false;
            _coroutines = new List<Coroutine>();
        }

        internal override void OnBecameInactive()
        {
            base.OnBecameInactive();
            if (!_gameObject.activeInHierarchy || _destroyed) StopAllCoroutines();
        }

        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (_gameObject == null || !_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine, null);
            _coroutines.Add(co);
            EngineHost.AddCoroutine(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var method = EngineHost.FindMethod(GetType(), methodName, value?.GetType());
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object r = method.Invoke(this, method.GetParameters().Length == 1 ? new[] { value } : null);
            if (!(r is IEnumerator e)) return null;
            Coroutine co = StartCoroutine(e);
            if (co != null) co._methodName = methodName;
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine == null) return;
            foreach (Coroutine co in _coroutines.ToArray())
                if (co._root == routine) co.Stop();
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in _coroutines.ToArray())
                if (co._methodName == methodName) co.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in _coroutines.ToArray()) co.Stop();
            _coroutines.Clear();
        }

        // ---- Invoke ----
        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineHost.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }
        public bool IsInvoking() { return EngineHost.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return EngineHost.IsInvoking(this, methodName); }
    }
}
