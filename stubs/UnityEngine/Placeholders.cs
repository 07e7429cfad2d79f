// Stand-in for what a Unity scene or prefab sets in the inspector: blank placeholders for the references a script holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    // When EngineHost.Placeholders is on, a script added to an object gets, before it wakes, what Unity's
    // serializer would hand it: a blank child object (holding the field's component) for each unset
    // GameObject, Transform or component reference (a game script's one inactive), empty arrays and lists, "" for strings and a new
    // instance for [Serializable] classes; a stand-in widget gets the parts its vendor's prefabs always hold ([PrefabPart]).
    // Placeholders nest MaxDepth deep when added; a script deeper gets its references when it wakes. A reference
    // that the script's own code tests for null and then sets (`if (x == null) x = ...`) is the code's to make:
    // Unity leaves it None in the inspector, and so do placeholders.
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
                        : f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) || SelfFilled(c.GetType()).Contains((f.Module, f.MetadataToken))) continue;
                    if (f.GetValue(c) == null) f.SetValue(c, Make(f.FieldType, f.Name, owner));
                }
            }
        }

        static readonly Dictionary<Type, HashSet<(Module, int)>> s_selfFilled = new Dictionary<Type, HashSet<(Module, int)>>();
        static Dictionary<short, OpCode> s_opCodes;

        // The object references that a method of the script's classes (or of their lambdas and coroutines)
        // tests for null and also sets to something other than null.
        static HashSet<(Module, int)> SelfFilled(Type type)
        {
            if (s_selfFilled.TryGetValue(type, out HashSet<(Module, int)> found)) return found;
            found = new HashSet<(Module, int)>();
            var classes = new Stack<Type>();
            for (Type t = type; t != null && t.Assembly != typeof(Placeholders).Assembly; t = t.BaseType) classes.Push(t);
            while (classes.Count > 0)
            {
                Type t = classes.Pop();
                foreach (Type nested in t.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic)) classes.Push(nested);
                foreach (MethodBase m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    FindSelfFilled(m, found);
            }
            s_selfFilled[type] = found;
            return found;
        }

        static void FindSelfFilled(MethodBase m, HashSet<(Module, int)> found)
        {
            byte[] il = m.GetMethodBody()?.GetILAsByteArray();
            if (il == null) return;
            if (s_opCodes == null)
            {
                s_opCodes = new Dictionary<short, OpCode>();
                foreach (FieldInfo f in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
                    if (f.GetValue(null) is OpCode op) s_opCodes[op.Value] = op;
            }
            var code = new List<(OpCode op, int token)>();
            for (int i = 0; i < il.Length;)
            {
                short value = il[i] == 0xFE ? (short)(0xFE00 | il[i + 1]) : il[i];
                i += il[i] == 0xFE ? 2 : 1;
                if (!s_opCodes.TryGetValue(value, out OpCode op)) return;
                int token = op.OperandType == OperandType.InlineNone ? 0 : BitConverter.ToInt32(il, Math.Min(i, il.Length - 4));
                code.Add((op, token));
                switch (op.OperandType)
                {
                    case OperandType.InlineNone: break;
                    case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: i += 1; break;
                    case OperandType.InlineVar: i += 2; break;
                    case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
                    case OperandType.InlineSwitch: i += 4 + 4 * token; break;
                    default: i += 4; break;
                }
            }
            var tested = new HashSet<(Module, int)>();
            var set = new HashSet<(Module, int)>();
            for (int i = 0; i < code.Count; i++)
            {
                bool load = code[i].op == OpCodes.Ldfld, store = code[i].op == OpCodes.Stfld && i > 0 && code[i - 1].op != OpCodes.Ldnull;
                if (!load && !store) continue;
                FieldInfo f = Resolve(() => m.Module.ResolveField(code[i].token, GenericArguments(m.DeclaringType), null));
                if (f == null || !typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                if (store) set.Add((f.Module, f.MetadataToken));
                else if (NullTest(m, code, i + 1) || (i + 2 < code.Count && code[i + 1].op == OpCodes.Ldnull && NullTest(m, code, i + 2))) tested.Add((f.Module, f.MetadataToken));
            }
            tested.IntersectWith(set);
            found.UnionWith(tested);
        }

        // A branch on the value, or Unity's comparison or bool conversion of an Object.
        static bool NullTest(MethodBase m, List<(OpCode op, int token)> code, int at)
        {
            if (at >= code.Count) return false;
            OpCode op = code[at].op;
            if (op == OpCodes.Brtrue || op == OpCodes.Brtrue_S || op == OpCodes.Brfalse || op == OpCodes.Brfalse_S) return true;
            if (op != OpCodes.Call) return false;
            MethodBase called = Resolve(() => m.Module.ResolveMethod(code[at].token, GenericArguments(m.DeclaringType), null));
            return called != null && called.DeclaringType == typeof(Object) && (called.Name == "op_Equality" || called.Name == "op_Inequality" || called.Name == "op_Implicit");
        }

        static Type[] GenericArguments(Type t) { return t != null && t.IsGenericType ? t.GetGenericArguments() : null; }

        static T Resolve<T>(Func<T> resolve) where T : class
        {
            try
            {
                return resolve();
            }
            catch (ArgumentException)
            {
                return null;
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
                // A script of the game's own (a popup, a panel) waits inactive until the code shows it or a copy of it.
                if (type.Assembly != typeof(Placeholders).Assembly)
                {
                    go.SetActive(false);
                    go._heldInactive = true;
                }
                return go.AddComponent(type);
            }
            if (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(IDictionary).IsAssignableFrom(type)
                && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(type);
            return null;
        }
    }
}
