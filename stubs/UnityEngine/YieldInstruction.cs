// Stand-in for Unity's yield instructions and Coroutine: what a coroutine waits for, stepped by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float _seconds;

        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float _until = -1f;

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (_until < 0f) _until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < _until) return true;
                _until = -1f;
                return false;
            }
        }

        public override void Reset() { _until = -1f; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate) { _predicate = predicate; }

        public override bool keepWaiting { get { return !_predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;

        public WaitWhile(Func<bool> predicate) { _predicate = predicate; }

        public override bool keepWaiting { get { return _predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> _isDone;
        internal bool _done;
        int _priority;

        public bool isDone { get { return _done || (_isDone != null && _isDone()); } }
        /// <summary>
        /// Only 0 or 1, and allowSceneActivation never holds completion back, whereas Unity reports
        /// partial progress and stops at 0.9 until activation is allowed.
        /// </summary>
        public virtual float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;

        public int priority
        {
            get { return _priority; }
            // Only stored; it never orders operations here.
            set { _priority = value; }
        }

        /// <summary>
        /// A handler added after completion is never called, whereas Unity calls it at once when
        /// the operation is already done.
        /// </summary>
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            _done = true;
            completed?.Invoke(this);
        }
    }

    // A running coroutine: a stack of enumerators (nested IEnumerator yields run inside it).
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _root;
        internal string _methodName;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        object _wait;
        float _waitUntil;
        internal bool _done;
        internal int _frame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            _owner = owner;
            _root = routine;
            _methodName = methodName;
            _stack.Push(routine);
        }

        internal void Stop()
        {
            _done = true;
            _owner?._coroutines.Remove(this);
        }

        // True while the current wait holds.
        internal bool Waiting(bool endOfFrame)
        {
            object w = _wait;
            if (w == null) return false;
            if (w is WaitForEndOfFrame) return !endOfFrame;
            if (w is WaitForSeconds) return Time.time + 1e-5f < _waitUntil;
            if (w is Coroutine c) return !c._done;
            if (w is AsyncOperation op) return !op.isDone;
            if (w is CustomYieldInstruction cy) return cy.keepWaiting;
            return false;
        }

        internal bool WaitsForEndOfFrame { get { return _wait is WaitForEndOfFrame; } }

        // Runs the coroutine until its next yield.
        internal void Step()
        {
            _wait = null;
            _frame = Time.frameCount;
            while (!_done)
            {
                if (_owner != null && (_owner._destroyed || _owner._gameObject == null || !_owner._gameObject.activeInHierarchy))
                {
                    Stop();
                    return;
                }
                if (_stack.Count == 0)
                {
                    Stop();
                    return;
                }
                IEnumerator top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    _stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    _stack.Push(nested);
                    continue;
                }
                _wait = y is WaitForSecondsRealtime rt && !rt.keepWaiting ? null : y;
                if (y is WaitForSeconds ws) _waitUntil = Time.time + ws._seconds;
                return;
            }
        }
    }
}
