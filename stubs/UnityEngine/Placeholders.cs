// Stand-in for what a Unity scene or prefab sets in the inspector: blank placeholders for the references a script holds.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    // When EngineHost.Placeholders is on, a script added to an object gets, before it wakes, what Unity's
    // serializer would hand it: a blank child object (holding the field's component) for each unset
    // GameObject, Transform or component reference (a game script's one inactive), empty arrays and lists, "" for strings and a new
    // instance for [Serializable] classes; a stand-in widget gets the parts its vendor's prefabs always hold ([PrefabPart]).
    // Placeholders nest MaxDepth deep when added; a script deeper gets its references when it wakes.
    internal static class Placeholders
    {
        const int MaxDepth = 3;

        internal static void Fill(Component c)
        {
            Fill(c, c.gameObject._placeholderDepth < MaxDepth);
        }

        // Before a script's Awake: the references it was not given for its depth.
        internal static void Wake(Component c)
        {
            if (EngineHost.Placeholders && c.gameObject._placeholderDepth >= MaxDepth) Fill(c, true);
        }

        static void Fill(Component c, bool references)
        {
            GameObject owner = c.gameObject;
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                bool standIn = t.Assembly == typeof(Placeholders).Assembly;
                if (!standIn && !references) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (standIn ? !f.IsDefined(typeof(PrefabPartAttribute), false)
                        : f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                    if (f.GetValue(c) == null) f.SetValue(c, Make(f.FieldType, f.Name, owner));
                }
            }
        }

        // A blank child object standing for scene content the code looks for.
        internal static GameObject Child(GameObject owner, string name)
        {
            var go = new GameObject(name);
            go._blank = true;
            go._placeholderDepth = owner._placeholderDepth + 1;
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        static object Make(Type type, string name, GameObject owner)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && typeof(IList).IsAssignableFrom(type)) return Activator.CreateInstance(type);
            if (type == typeof(GameObject) || type == typeof(Transform) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract))
            {
                GameObject go = Child(owner, name);
                if (type == typeof(GameObject)) return go;
                if (type == typeof(Transform)) return go.transform;
                // A script of the game's own (a popup, a panel) waits inactive until the code shows it.
                if (type.Assembly != typeof(Placeholders).Assembly) go.SetActive(false);
                return go.AddComponent(type);
            }
            if (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(IDictionary).IsAssignableFrom(type)
                && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(type);
            return null;
        }
    }
}
