// Stand-in for UnityEngine.Component and Behaviour: a part of a GameObject, forwarding lookups to it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject?.transform; } }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        internal virtual void ResetForClone() { _destroyed = false; _dontDestroyOnLoad = false; }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return _gameObject.GetComponents(type); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type type) { return _gameObject.GetComponentInChildren(type); }
        public Component GetComponentInChildren(Type type, bool includeInactive) { return _gameObject.GetComponentInChildren(type, includeInactive); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(List<T> results) { _gameObject.GetComponentsInChildren(results); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { _gameObject.GetComponentsInChildren(includeInactive, results); }
        public Component[] GetComponentsInChildren(Type type) { return _gameObject.GetComponentsInChildren(type); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return _gameObject.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
        public T GetComponentInParent<T>(bool includeInactive) { return _gameObject.GetComponentInParent<T>(includeInactive); }
        public Component GetComponentInParent(Type type) { return _gameObject.GetComponentInParent(type); }

        public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { _gameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { _gameObject.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, parameter, options); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool _awoken;
        internal bool _onEnabled;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (_gameObject == null || !_gameObject.activeInHierarchy) return;
                if (value) OnBecameActive(); else OnBecameInactive();
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; } }

        internal override void ResetForClone()
        {
            base.ResetForClone();
            _awoken = false;
            _onEnabled = false;
        }

        // Called when the object becomes active in the hierarchy (or the behaviour enabled): Awake once, then OnEnable.
        internal virtual void OnBecameActive()
        {
            if (!_awoken)
            {
                _awoken = true;
                // Unlike Unity, which calls Awake with the values its serializer set, this stub
                // first lets Placeholders.Wake fill unset references with blank placeholders, but
                // only when EngineHost.Placeholders is on and the object sits at or below the
                // placeholder depth limit.
                Placeholders.Wake(this);
                EngineHost.CallMessage(this, "Awake", null, false);
                if (_destroyed || !_gameObject.activeInHierarchy) return;
            }
            if (_enabled && !_onEnabled)
            {
                _onEnabled = true;
                EngineHost.CallMessage(this, "OnEnable", null, false);
            }
        }

        internal virtual void OnBecameInactive()
        {
            if (_onEnabled)
            {
                _onEnabled = false;
                EngineHost.CallMessage(this, "OnDisable", null, false);
            }
        }
    }
}
