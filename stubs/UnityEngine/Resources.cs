// Stand-in for UnityEngine.Resources, ScriptableObject and TextAsset: loads answer blank placeholders.
using System;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        // A blank object of the asked type: an inactive GameObject (a prefab), a 2x2 texture, else a new instance.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string name = path == null ? "" : path.Substring(path.LastIndexOf('/') + 1);
            Object o;
            if (systemTypeInstance == null || systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
            {
                var go = new GameObject(name);
                EngineHost.MarkAsset(go);
                return go;
            }
            if (typeof(Texture2D).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(Texture)) o = new Texture2D(2, 2);
            else if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance)) o = ScriptableObject.CreateInstance(systemTypeInstance);
            else if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return ((GameObject)Load(path, typeof(GameObject))).AddComponent(systemTypeInstance);
            else if (systemTypeInstance == typeof(TextAsset)) o = new TextAsset("");
            else o = (Object)Activator.CreateInstance(systemTypeInstance, true);
            o.name = name;
            return o;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var r = new ResourceRequest { asset = Load(path, type) };
            r.Complete();
            return r;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        public static void UnloadAsset(Object assetToUnload) { }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            EngineHost.CallScriptable(o, "Awake");
            EngineHost.CallScriptable(o, "OnEnable");
            return o;
        }

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public class TextAsset : Object
    {
        readonly byte[] _bytes;

        public TextAsset() : this("") { }
        public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text ?? ""); }

        public string text { get { return Encoding.UTF8.GetString(_bytes); } }
        public byte[] bytes { get { return _bytes; } }
    }
}
