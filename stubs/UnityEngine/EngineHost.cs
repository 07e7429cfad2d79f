// Stand-in for the Unity player loop: the host runs frames (lifecycle, coroutines, Invoke, destroy queue) one at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        sealed class InvokeEntry
        {
            public MonoBehaviour Target;
            public string Method;
            public float Time;
            public float Repeat;
        }

        sealed class DestroyEntry
        {
            public Object Target;
            public float Time;
        }

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<DestroyEntry> s_destroy = new List<DestroyEntry>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> s_methods = new Dictionary<(Type, string, Type), MethodInfo>();
        static readonly List<string> s_sceneLoads = new List<string>();
        static readonly List<AsyncOperation> s_sceneOps = new List<AsyncOperation>();
        static readonly List<Action> s_later = new List<Action>();

        // Seconds of game time per frame (default 1/30 s).
        public static float FrameTime = 1f / 30f;

        // Called when the code loads a scene by name (after the old scene's objects are destroyed).
        public static Action<string> SceneLoader;

        // The host's scene stand-in: scripts added from now on get blank placeholders for their unset references (see Placeholders).
        public static bool Placeholders;

        // Where Debug.Log and friends go; default the console.
        public static Action<string> Log = Console.WriteLine;

        public static string ActiveScene { get; internal set; } = "";

        // Runs one frame.
        public static void Frame()
        {
            WebTransfer.WaitPending();
            Time.Advance(FrameTime);
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour b in all)
            {
                if (b._started || b._destroyed || !b.isActiveAndEnabled || !b._awoken) continue;
                b._started = true;
                object r = CallMessage(b, "Start", null, false, out bool _);
                if (r is IEnumerator e && b.isActiveAndEnabled) b.StartCoroutine(e);
            }
            foreach (MonoBehaviour b in all)
                if (b._started && !b._destroyed && b.isActiveAndEnabled) CallMessage(b, "Update", null, false);
            Animation.Step(Time.deltaTime);
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour b in all)
                if (b._started && !b._destroyed && b.isActiveAndEnabled) CallMessage(b, "LateUpdate", null, false);
            RunCoroutines(true);
            RunDestroyQueue();
            RunSceneLoads();
            Input.EndFrame();
            Action[] later = s_later.ToArray();
            s_later.Clear();
            foreach (Action a in later) a();
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        // Runs frames until cond() holds (checked before each frame); false if maxFrames pass first.
        public static bool RunUntil(Func<bool> cond, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (cond()) return true;
                Frame();
            }
            return cond();
        }

        // Destroys every object and clears all state (time, queues, hooks stay as set).
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
                if (go != null && go.transform._parent == null) DestroyNow(go);
            s_objects.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_destroy.Clear();
            s_sceneLoads.Clear();
            s_sceneOps.Clear();
            s_later.Clear();
            Animation.Clear();
            ActiveScene = "";
            Time.ResetClock();
            Input.EndFrame();
            Application.ResetState();
        }

        // Sends OnApplicationPause(paused) to every behaviour.
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Behaviours()) CallMessage(b, "OnApplicationPause", paused, false);
        }

        // Sends OnApplicationFocus(focus) to every behaviour.
        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour b in Behaviours()) CallMessage(b, "OnApplicationFocus", focus, false);
        }

        // Sends OnApplicationQuit to every behaviour.
        public static void Quit()
        {
            foreach (MonoBehaviour b in Behaviours()) CallMessage(b, "OnApplicationQuit", null, false);
        }

        // Loads a scene by name at the end of the current frame: destroys the objects not kept by DontDestroyOnLoad, then calls SceneLoader.
        public static AsyncOperation LoadScene(string sceneName)
        {
            var op = new AsyncOperation();
            s_sceneLoads.Add(sceneName);
            s_sceneOps.Add(op);
            return op;
        }

        static void RunSceneLoads()
        {
            while (s_sceneLoads.Count > 0)
            {
                string scene = s_sceneLoads[0];
                AsyncOperation op = s_sceneOps[0];
                s_sceneLoads.RemoveAt(0);
                s_sceneOps.RemoveAt(0);
                foreach (GameObject go in s_objects.ToArray())
                    if (go != null && go.transform._parent == null && !go._dontDestroyOnLoad) DestroyNow(go);
                ActiveScene = scene;
                SceneLoader?.Invoke(scene);
                op.Complete();
            }
        }

        // ---- registry ----
        internal static void Register(GameObject go) { s_objects.Add(go); }

        // An asset (a loaded prefab) is no part of the scene: not found, not updated, not unloaded.
        internal static void MarkAsset(GameObject go)
        {
            go._asset = true;
            s_objects.Remove(go);
        }

        // A prefab asset for the host's scenes: outside the scene, never woken; Instantiate makes its live copies.
        public static GameObject NewPrefab(string name)
        {
            GameObject go = NewAsset(name);
            go._made = true;
            return go;
        }

        // A loaded asset of unknown content: a blank placeholder.
        internal static GameObject NewAsset(string name)
        {
            var go = new GameObject(name);
            MarkAsset(go);
            go._blank = true;
            return go;
        }

        // Marks a scene object the host builds as blank content: what the code finds under it appears on
        // demand, but it holds only the components the host gives it.
        public static void MarkBlank(GameObject go)
        {
            go._blank = true;
            go._made = true;
        }

        // Runs a after the end of the current frame.
        internal static void Later(Action a) { s_later.Add(a); }

        internal static List<GameObject> AllGameObjects()
        {
            var res = new List<GameObject>();
            foreach (GameObject go in s_objects)
                if (!go._destroyed) res.Add(go);
            return res;
        }

        internal static List<Object> FindAll(Type type, bool includeInactive)
        {
            var res = new List<Object>();
            foreach (GameObject go in AllGameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) res.Add(go);
                foreach (Component c in go._components)
                    if (!c._destroyed && type.IsInstanceOfType(c)) res.Add(c);
            }
            return res;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var res = new List<MonoBehaviour>();
            foreach (GameObject go in AllGameObjects())
                foreach (Component c in go._components)
                    if (c is MonoBehaviour mb && !mb._destroyed) res.Add(mb);
            return res;
        }

        // ---- messages by reflection ----
        // Of the overloads (none or one parameter) on the nearest class that has the name, the one whose
        // parameter takes the argument's type, else the parameterless one, else the first.
        internal static MethodInfo FindMethod(Type type, string name, Type argType = null)
        {
            if (s_methods.TryGetValue((type, name, argType), out MethodInfo m)) return m;
            m = null;
            int best = -1;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = mi.GetParameters();
                    if (mi.Name != name || ps.Length > 1 || mi.IsGenericMethodDefinition) continue;
                    int rank = ps.Length == 0 ? 1 : argType != null && ps[0].ParameterType.IsAssignableFrom(argType) ? 2 : 0;
                    if (rank > best)
                    {
                        m = mi;
                        best = rank;
                    }
                }
            s_methods[(type, name, argType)] = m;
            return m;
        }

        internal static bool CallMessage(Object target, string name, object arg, bool passArg)
        {
            CallMessage(target, name, arg, passArg, out bool found);
            return found;
        }

        // Calls target's method `name` (with arg if it takes one); exceptions are logged as Unity does.
        internal static object CallMessage(Object target, string name, object arg, bool passArg, out bool found)
        {
            MethodInfo m = FindMethod(target.GetType(), name, arg?.GetType());
            found = m != null;
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 1 ? new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) } : null;
            try
            {
                return m.Invoke(m.IsStatic ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // ---- coroutines ----
        internal static void AddCoroutine(Coroutine co) { s_coroutines.Add(co); }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co._done) continue;
                if (endOfFrame ? !co.WaitsForEndOfFrame : co._frame == Time.frameCount) continue;
                if (!co.Waiting(endOfFrame)) co.Step();
            }
            s_coroutines.RemoveAll(c => c._done);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            s_invokes.Add(new InvokeEntry { Target = target, Method = method, Time = UnityEngine.Time.time + Math.Max(0f, time), Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_invokes.RemoveAll(e => ReferenceEquals(e.Target, target) && (method == null || e.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return s_invokes.Exists(e => ReferenceEquals(e.Target, target) && (method == null || e.Method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (!s_invokes.Contains(e)) continue;
                if (e.Target._destroyed)
                {
                    s_invokes.Remove(e);
                    continue;
                }
                if (UnityEngine.Time.time + 1e-5f < e.Time) continue;
                if (e.Repeat > 0f) e.Time += e.Repeat;
                else s_invokes.Remove(e);
                CallMessage(e.Target, e.Method, null, false);
            }
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, float t)
        {
            s_destroy.Add(new DestroyEntry { Target = obj, Time = UnityEngine.Time.time + t });
        }

        static void RunDestroyQueue()
        {
            foreach (DestroyEntry e in s_destroy.ToArray())
            {
                if (e.Time > UnityEngine.Time.time + 1e-5f) continue;
                s_destroy.Remove(e);
                if (e.Target != null) DestroyNow(e.Target);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                if (active) GameObject.Deactivate(go);
                DestroyTree(go);
                go.transform._parent?._children.Remove(go.transform);
                go.transform._parent = null;
            }
            else if (obj is Transform tr)
            {
                DestroyNow(tr._gameObject);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && c._gameObject.activeInHierarchy) b.OnBecameInactive();
                KillComponent(c);
                c._gameObject?._components.Remove(c);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform._children.ToArray()) DestroyTree(child._gameObject);
            foreach (Component c in go._components.ToArray()) KillComponent(c);
            go._destroyed = true;
            s_objects.Remove(go);
        }

        static void KillComponent(Component c)
        {
            if (c._destroyed) return;
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                CancelInvoke(mb, null);
                if (mb._awoken) CallMessage(mb, "OnDestroy", null, false);
            }
            c._destroyed = true;
        }
    }
}
