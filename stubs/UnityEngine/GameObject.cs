// Stand-in for UnityEngine.GameObject: hierarchy, components, active state, tags, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _asset;
        internal int _placeholderDepth;
        internal bool _blank;   // stands for scene or prefab content: missing children (and, unless _made, components) appear on demand
        internal bool _made;   // made by a scene or the host: holds the components it was given and no other
        internal bool _heldInactive;   // a placeholder's game script waiting for the code to show it (or a copy of it)
        internal string _tag = "Untagged";
        Transform _transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            _name = name ?? "";
            _transform = new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            EngineHost.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public bool isStatic { get; set; }

        public string tag
        {
            get { return _tag; }
            // Any string is stored here; Unity throws a UnityException when the tag is not defined
            // in the tag manager.
            set { _tag = value; }
        }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed) return false;
                for (Transform t = _transform; t != null; t = t._parent)
                    if (!t._gameObject._activeSelf || t._gameObject._asset) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            _heldInactive = false;
            if (_activeSelf == value || _destroyed) return;
            if (!value)
            {
                bool was = activeInHierarchy;
                _activeSelf = false;
                if (was) Deactivate(this);
            }
            else
            {
                _activeSelf = true;
                if (activeInHierarchy) Activate(this, new HashSet<Component>());
            }
        }

        // Awake / OnEnable for the behaviours of a hierarchy that has just become active.
        internal static void Activate(GameObject go, HashSet<Component> done)
        {
            if (!go._activeSelf || go._destroyed) return;
            foreach (Component c in go._components.ToArray())
            {
                if (c is Behaviour b && !b._destroyed && done.Add(b)) b.OnBecameActive();
                if (!go.activeInHierarchy) return;
            }
            foreach (Transform child in go._transform._children.ToArray())
                Activate(child._gameObject, done);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Transform child in go._transform._children.ToArray())
                if (child._gameObject._activeSelf) Deactivate(child._gameObject);
            foreach (Component c in go._components.ToArray())
                if (c is Behaviour b && !b._destroyed) b.OnBecameInactive();
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c._gameObject = this;
            _components.Add(c);
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            if (EngineHost.Placeholders) UnityEngine.Placeholders.Fill(c);
            if (c is Behaviour b && activeInHierarchy) b.OnBecameActive();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
                if (!c._destroyed && type.IsInstanceOfType(c)) return c;
            // Unity returns null when no component matches; here a blank object that was not made
            // by a scene or the host creates the component instead, and GetComponentInChildren
            // falls back to this.
            if (_blank && !_made && EngineHost.Placeholders && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return AddComponent(type);
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in _components)
                if (!c._destroyed && c.GetType().Name == type) return c;
            return null;
        }

        public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }

        public Component[] GetComponents(Type type)
        {
            var res = new List<Component>();
            foreach (Component c in _components)
                if (!c._destroyed && type.IsInstanceOfType(c)) res.Add(c);
            return res.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            Collect(this, type, includeInactive, list, true);
            if (list.Count == 0 && _blank && (includeInactive || activeInHierarchy)) return GetComponent(type);
            return list.Count > 0 ? list[0] : null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }

        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            Collect(this, type, includeInactive, list, false);
            return list.ToArray();
        }

        static bool Collect(GameObject go, Type type, bool includeInactive, List<Component> list, bool firstOnly)
        {
            if (!includeInactive && !go.activeInHierarchy) return false;
            foreach (Component c in go._components)
                if (!c._destroyed && type.IsInstanceOfType(c))
                {
                    list.Add(c);
                    if (firstOnly) return true;
                }
            foreach (Transform child in go._transform._children)
                if (!child._destroyed && Collect(child._gameObject, type, includeInactive, list, firstOnly)) return true;
            return false;
        }

        public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }
        public T GetComponentInParent<T>(bool includeInactive) { return (T)(object)GetComponentInParent(typeof(T), includeInactive); }
        public Component GetComponentInParent(Type type) { return GetComponentInParent(type, false); }

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (Transform t = _transform; t != null; t = t._parent)
            {
                if (!includeInactive && !t._gameObject.activeInHierarchy) continue;
                Component c = t._gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        internal static T[] Cast<T>(Component[] src)
        {
            var res = new T[src.Length];
            for (int i = 0; i < src.Length; i++) res[i] = (T)(object)src[i];
            return res;
        }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (Component c in _components.ToArray())
                if (c is MonoBehaviour mb && !mb._destroyed) any |= EngineHost.CallMessage(mb, methodName, value, true);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            // The options argument is ignored, because every send passes DontRequireReceiver, so
            // no error is logged when nothing in the hierarchy receives; Unity logs one under
            // RequireReceiver.
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in _transform._children.ToArray())
                child._gameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in EngineHost.AllGameObjects())
            {
                if (!go.activeInHierarchy || go._name != parts[parts.Length - 1]) continue;
                Transform t = go._transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t._parent;
                    ok = t != null && t._gameObject._name == parts[i];
                }
                if (ok && (!rooted || t._parent == null)) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Any tag string is accepted here, and an unknown one gives an empty array; Unity
            // throws a UnityException for a tag that is not defined.
            var res = new List<GameObject>();
            foreach (GameObject go in EngineHost.AllGameObjects())
                if (go.activeInHierarchy && go._tag == tag) res.Add(go);
            return res.ToArray();
        }
    }
}
