// Stand-in for UnityEngine.Resources: loads answer blank placeholders.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        // A blank object of the asked type: a GameObject asset (a prefab, outside the scene), a 2x2 texture, else a new instance.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string name = path == null ? "" : path.Substring(path.LastIndexOf('/') + 1);
            Object o;
            if (systemTypeInstance == null || systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
            {
                return EngineHost.NewAsset(name);
            }
            if (typeof(Texture2D).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(Texture)) o = new Texture2D(2, 2);
            else if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return ((GameObject)Load(path, typeof(GameObject))).AddComponent(systemTypeInstance);
            else o = (Object)Activator.CreateInstance(systemTypeInstance, true);
            o.name = name;
            return o;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        public static void UnloadAsset(Object assetToUnload) { }
    }
}
