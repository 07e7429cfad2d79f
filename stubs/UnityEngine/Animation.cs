// Stand-in for Unity's Animation and Animator: which clip or state plays and since when; nothing is animated.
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

    public class AnimationClip : Object
    {
        public float length { get; set; }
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

    // Clips are known by name from their first use; a played clip counts as finished at once.
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get { return false; } }

        public AnimationState this[string name] { get { return State(name); } }

        AnimationState State(string name)
        {
            if (name == null) return null;
            if (!_states.TryGetValue(name, out AnimationState s)) _states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
            return s;
        }

        public int GetClipCount() { return _states.Count; }

        public bool Play() { return Play(clip != null ? clip.name : null); }

        public bool Play(string animation)
        {
            if (animation == null) return false;
            State(animation).time = 0f;
            return true;
        }

        public AnimationState PlayQueued(string animation) { Play(animation); return State(animation); }
        public void Stop() { }
        public void Stop(string name) { }
        public bool IsPlaying(string name) { return false; }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(_states.Values).GetEnumerator(); }
    }

    public struct AnimatorStateInfo
    {
        internal string _name;
        internal float _normalizedTime;

        public bool IsName(string name) { return _name == name; }
        public float normalizedTime { get { return _normalizedTime; } }
    }

    // Each state lasts one second of game time (times speed); parameters are only kept.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> _params = new Dictionary<string, object>();
        string _state;
        float _stateStart;

        public float speed { get; set; } = 1f;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { _name = _state, _normalizedTime = _state == null ? 1f : (Time.time - _stateStart) * speed };
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            _state = stateName;
            _stateStart = Time.time - (float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
        }

        public void Play(int stateNameHash, int layer, float normalizedTime) { Play(stateNameHash == 0 ? _state : stateNameHash.ToString(), layer, normalizedTime); }

        public void SetBool(string name, bool value) { _params[name] = value; }
        public void SetInteger(string name, int value) { _params[name] = value; }
    }
}
