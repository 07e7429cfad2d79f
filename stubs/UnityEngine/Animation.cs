// Stand-in for Unity's Animation and Animator: clips and states as their assets hold them (a clip's length, its events and
// the objects it shows; a controller's states and the parameters that lead to them), played on the frame loop; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        // Stepped: the value of the last key at or before time (the first key's before it).
        public float Evaluate(float time)
        {
            float v = keys.Length > 0 ? keys[0].value : 0f;
            foreach (Keyframe k in keys)
                if (k.time <= time) v = k.value;
            return v;
        }
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> _events = new List<AnimationEvent>();
        internal readonly List<(string path, AnimationCurve curve)> _shows = new List<(string, AnimationCurve)>();

        public float length { get; set; }

        public void AddEvent(AnimationEvent evt) { _events.Add(evt); }

        // Only a GameObject's m_IsActive is animated (the objects a clip shows or hides).
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            if (type == typeof(GameObject) && propertyName == "m_IsActive") _shows.Add((relativePath, curve));
        }
    }

    public class AnimationState
    {
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float weight { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
    }

    // A clip plays once at its state's speed, from its state's time, on the frame loop: its curves are sampled and its
    // events sent to this object as time passes them; at its end (0 played backwards) it stops and rewinds. A clip
    // the host gave none is known by name from its first use, empty: it ends as it starts.
    public class Animation : Behaviour, IEnumerable
    {
        static readonly List<Animation> s_playing = new List<Animation>();

        Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get { foreach (AnimationState s in _states.Values) if (s.enabled) return true; return false; } }

        public AnimationState this[string name] { get { return State(name); } }

        AnimationState State(string name)
        {
            if (name == null) return null;
            if (!_states.TryGetValue(name, out AnimationState s)) _states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
            return s;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            _states[newName] = new AnimationState { name = newName, clip = clip };
        }

        public int GetClipCount() { return _states.Count; }

        public bool Play() { return Play(clip != null ? clip.name : null); }

        // Stops the other clips; the state plays on from its time (Stop rewinds it).
        public bool Play(string animation)
        {
            if (animation == null) return false;
            AnimationState played = State(animation);
            foreach (AnimationState s in _states.Values)
                if (s != played && s.enabled) Stop(s.name);
            if (played.length <= 0f) return true;
            played.enabled = true;
            if (!s_playing.Contains(this)) s_playing.Add(this);
            return true;
        }

        public AnimationState PlayQueued(string animation) { Play(animation); return State(animation); }

        public void Stop()
        {
            foreach (AnimationState s in _states.Values) Stop(s.name);
        }

        public void Stop(string name)
        {
            AnimationState s = State(name);
            s.enabled = false;
            s.time = 0f;
        }

        public bool IsPlaying(string name) { return _states.TryGetValue(name, out AnimationState s) && s.enabled; }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(_states.Values).GetEnumerator(); }

        // A copy of a prefab's animation has states of its own.
        internal override void ResetForClone()
        {
            base.ResetForClone();
            Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
            foreach (AnimationState s in _states.Values)
                states[s.name] = new AnimationState { name = s.name, clip = s.clip, speed = s.speed };
            _states = states;
        }

        // One frame of every playing animation whose object is active (after the behaviours' Update).
        internal static void Step(float __dt)
        {
            foreach (Animation a in s_playing.ToArray())
            {
                if (a._destroyed || !a.isPlaying)
                    s_playing.Remove(a);
                else if (a.isActiveAndEnabled)
                    foreach (AnimationState s in new List<AnimationState>(a._states.Values))
                        if (s.enabled) a.Step(s, __dt);
            }
        }

        internal static void Clear() { s_playing.Clear(); }

        void Step(AnimationState __s, float __dt)
        {
            float from = __s.time, to = from + __dt * __s.speed, length = __s.length;
            bool end = __s.speed >= 0f ? to >= length : to <= 0f;
            if (end) to = __s.speed >= 0f ? length : 0f;
            List<string> passed = new List<string>();
            foreach (AnimationEvent e in __s.clip._events)
                if (__s.speed >= 0f ? e.time >= from && (e.time < to || end) : e.time <= from && (e.time > to || end))
                    passed.Add(e.functionName);
            foreach ((string path, AnimationCurve curve) in __s.clip._shows)
            {
                Transform target = path == "" ? transform : transform.Find(path);
                if (target != null) target.gameObject.SetActive(curve.Evaluate(to) > 0.5f);
            }
            __s.time = to;
            if (end) Stop(__s.name);
            foreach (string f in passed)
                gameObject.SendMessage(f);
        }
    }

    // What an animator controller asset holds: its states (the first is the entry) with their lengths, and the
    // transitions between them on a parameter's value (from null: from any state).
    public class RuntimeAnimatorController : Object
    {
        internal readonly Dictionary<string, float> _lengths = new Dictionary<string, float>();
        internal readonly List<(string from, string to, string parameter, object value)> _transitions = new List<(string, string, string, object)>();
        internal string _entry;

        public void AddState(string name, float length)
        {
            _lengths[name] = length;
            if (_entry == null) _entry = name;
        }

        public void AddTransition(string from, string to, string parameter, object value) { _transitions.Add((from, to, parameter, value)); }
    }

    public struct AnimatorStateInfo
    {
        internal string _name;
        internal float _normalizedTime;

        // The state's name, alone or after its layer's ("Base Layer.Idle").
        public bool IsName(string name) { return _name == name || "Base Layer." + _name == name; }
        public float normalizedTime { get { return _normalizedTime; } }
    }

    // A state lasts its controller's length for it (one second without one) times speed; a parameter set takes the
    // controller's transitions that it meets at once.
    public class Animator : Behaviour
    {
        Dictionary<string, object> _params = new Dictionary<string, object>();
        RuntimeAnimatorController _controller;
        string _state;
        float _stateStart;

        public float speed { get; set; } = 1f;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return _controller; }
            set
            {
                _controller = value;
                Enter(value?._entry);
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float length = 1f;
            if (_state != null && _controller != null) _controller._lengths.TryGetValue(_state, out length);
            return new AnimatorStateInfo { _name = _state, _normalizedTime = _state == null ? 1f : (Time.time - _stateStart) * speed / Math.Max(length, 1e-5f) };
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            _state = stateName;
            _stateStart = Time.time - (float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
        }

        public void Play(int stateNameHash, int layer, float normalizedTime) { Play(stateNameHash == 0 ? _state : stateNameHash.ToString(), layer, normalizedTime); }

        public void SetBool(string name, bool value) { Set(name, value); }
        public void SetInteger(string name, int value) { Set(name, value); }

        void Set(string __name, object __value)
        {
            _params[__name] = __value;
            for (int moves = 0; _controller != null && moves < 8; moves++)
            {
                var t = _controller._transitions.Find(x => (x.from == null || x.from == _state) && x.to != _state && _params.TryGetValue(x.parameter, out object v) && v.Equals(x.value));
                if (t.to == null) break;
                Enter(t.to);
            }
        }

        void Enter(string __state)
        {
            _state = __state;
            _stateStart = Time.time;
        }

        // A copy of a prefab's animator has parameters of its own.
        internal override void ResetForClone()
        {
            base.ResetForClone();
            _params = new Dictionary<string, object>(_params);
        }
    }
}
