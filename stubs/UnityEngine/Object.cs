// Stand-in for UnityEngine.Object: names, Unity's null for destroyed objects, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }

    public class Object
    {
        static int s_nextId;
        internal string _name = "";
        internal bool _destroyed;
        internal bool _dontDestroyOnLoad;
        readonly int _id = ++s_nextId;

        public HideFlags hideFlags { get; set; }

        public string name
        {
            get { return this is Component c ? (c._gameObject != null ? c._gameObject._name : "") : _name; }
            set { if (this is Component c) { if (c._gameObject != null) c._gameObject._name = value; } else _name = value; }
        }

        public int GetInstanceID() { return _id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other)
        {
            if (other == null) return this == null;
            return other is Object o && this == o;
        }

        public override int GetHashCode() { return _id; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a._destroyed;
            bool bn = b is null || b._destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o == null); }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object { return (T)CloneObject(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)CloneObject(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object { return (T)CloneObject(original, parent, instantiateInWorldSpace, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)CloneObject(original, null, false, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)CloneObject(original, parent, false, position, rotation); }
        public static Object Instantiate(Object original) { return CloneObject(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return CloneObject(original, parent, false, null, null); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return CloneObject(original, parent, instantiateInWorldSpace, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return CloneObject(original, null, false, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return CloneObject(original, parent, false, position, rotation); }

        static Object CloneObject(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?._gameObject;
            if (srcGo == null)
            {
                // A shallow copy, so arrays, lists and other reference fields stay shared with the
                // original; Unity's Instantiate copies an asset's serialized data into the new
                // object.
                Object copy = (Object)original.MemberwiseClone();
                copy._destroyed = false;
                copy._dontDestroyOnLoad = false;
                copy._name = original._name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<Component>();
            GameObject go = CloneTree(srcGo, map, pairs);
            foreach (Component c in pairs) RemapFields(c, map);
            go._name = srcGo._name + "(Clone)";
            // A placeholder's script stands for a prefab, whose copy comes active.
            if (srcGo._heldInactive) go._activeSelf = true;
            Transform t = go.transform;
            if (parent != null) t.SetParent(parent, worldSpace);
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            if (go.activeInHierarchy) GameObject.Activate(go, new HashSet<Component>());
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> comps)
        {
            var go = new GameObject(src._name);
            go._activeSelf = src._activeSelf;
            go._tag = src._tag;
            go._blank = src._blank;
            go._made = src._made;
            go._placeholderDepth = src._placeholderDepth;
            go.layer = src.layer;
            go.hideFlags = src.hideFlags;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t._localPosition = st._localPosition;
            t._localRotation = st._localRotation;
            t._localScale = st._localScale;
            foreach (Component comp in src._components)
            {
                if (comp is Transform || comp._destroyed) continue;
                var c = (Component)comp.MemberwiseClone();
                c._gameObject = go;
                c.ResetForClone();
                go._components.Add(c);
                map[comp] = c;
                comps.Add(c);
            }
            foreach (Transform child in st._children.ToArray())
            {
                if (child._destroyed) continue;
                GameObject cgo = CloneTree(child._gameObject, map, comps);
                cgo.transform._parent = t;
                t._children.Add(cgo.transform);
            }
            return go;
        }

        // The fields a clone copies (with references into the copied hierarchy remapped) and, for the game's own classes,
        // those Unity does not serialize, which a clone takes fresh from the constructor as in Unity.
        static readonly Dictionary<Type, (FieldInfo[] copy, FieldInfo[] fresh)> s_fields = new Dictionary<Type, (FieldInfo[], FieldInfo[])>();
        static readonly MethodInfo s_memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static bool EngineType(Type t) { return t.Assembly == typeof(Object).Assembly && (t.Namespace ?? "").StartsWith("UnityEngine"); }

        static (FieldInfo[] copy, FieldInfo[] fresh) FieldsOf(Type type)
        {
            if (s_fields.TryGetValue(type, out var fs)) return fs;
            var copy = new List<FieldInfo>();
            var fresh = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && !EngineType(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && SerializedType(f.FieldType);
                    (serialized || t.Assembly == typeof(Object).Assembly ? copy : fresh).Add(f);
                }
            fs = (copy.ToArray(), fresh.ToArray());
            s_fields[type] = fs;
            return fs;
        }

        static bool SerializedType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializedType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializedType(t.GetGenericArguments()[0]);
            if (t.IsAbstract || t.IsInterface || t.IsGenericType || typeof(Delegate).IsAssignableFrom(t)) return false;
            return EngineType(t) ? t.IsValueType : t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(Object).Assembly;
        }

        static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            var (copy, fresh) = FieldsOf(c.GetType());
            foreach (FieldInfo f in copy) f.SetValue(c, CopyValue(f.GetValue(c), map, 0));
            if (fresh.Length == 0) return;
            object blank;
            try
            {
                blank = Activator.CreateInstance(c.GetType(), true);
            }
            catch (Exception)
            {
                return;
            }
            foreach (FieldInfo f in fresh) f.SetValue(c, f.GetValue(blank));
        }

        // Copies a serialized value: object references are remapped, arrays, lists and serializable classes are copied.
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // Null stays null in this stub; after Unity's serializer copies a field of a
            // serializable class, an array or a list that was null, the clone holds a new empty
            // instance.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            Type t = v.GetType();
            // Beyond a nesting depth of 7, a value is returned as it is and stays shared with the
            // original; Unity's serializer copies nested serializable classes down to ten levels.
            if (t.IsPrimitive || t.IsEnum || v is string || depth > 7 || !SerializedType(t)) return v;
            if (v is Array arr)
            {
                var a = (Array)arr.Clone();
                if (!t.GetElementType().IsPrimitive)
                    for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return a;
            }
            if (v is IList list)
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (object e in list) l.Add(CopyValue(e, map, depth + 1));
                return l;
            }
            if (t.IsValueType) return v;
            object c = s_memberwise.Invoke(v, null);
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(c, CopyValue(f.GetValue(c), map, depth + 1));
            return c;
        }

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            EngineHost.QueueDestroy(obj, t);
        }

        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        /// <summary>
        /// allowDestroyingAssets is ignored in this stub; Unity refuses to destroy an asset unless
        /// it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (obj == null) return;
            EngineHost.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (target == null) return;
            GameObject go = target as GameObject ?? (target as Component)?._gameObject;
            if (go != null)
            {
                // A child object is moved to the scene root in this stub; Unity leaves a child
                // where it is and only warns that DontDestroyOnLoad works for root objects.
                go.transform.SetParent(null);
                go._dontDestroyOnLoad = true;
            }
            target._dontDestroyOnLoad = true;
        }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T), false); }
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object { return (T)FindObjectOfType(typeof(T), includeInactive); }
        public static Object FindObjectOfType(Type type) { return FindObjectOfType(type, false); }

        public static Object FindObjectOfType(Type type, bool includeInactive)
        {
            foreach (Object o in EngineHost.FindAll(type, includeInactive)) return o;
            return null;
        }

        public static Object[] FindObjectsOfType(Type type) { return EngineHost.FindAll(type, false).ToArray(); }
        public static Object[] FindObjectsOfType(Type type, bool includeInactive) { return EngineHost.FindAll(type, includeInactive).ToArray(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType<T>(false); }

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            List<Object> all = EngineHost.FindAll(typeof(T), includeInactive);
            var res = new T[all.Count];
            for (int i = 0; i < res.Length; i++) res[i] = (T)all[i];
            return res;
        }
    }
}
