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

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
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

    // Clips are known by name (AddClip or a first Play); a played clip counts as finished at once.
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get { return false; } }
        public string lastPlayed { get; private set; }

        public AnimationState this[string name] { get { return State(name); } }

        AnimationState State(string name)
        {
            if (name == null) return null;
            if (!_states.TryGetValue(name, out AnimationState s)) _states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
            return s;
        }

        public void AddClip(AnimationClip clip, string newName) { _states[newName] = new AnimationState { name = newName, clip = clip }; }
        public void RemoveClip(string clipName) { _states.Remove(clipName); }
        public AnimationClip GetClip(string name) { return _states.TryGetValue(name, out AnimationState s) ? s.clip : null; }
        public int GetClipCount() { return _states.Count; }

        public bool Play() { return Play(clip != null ? clip.name : null); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation, PlayMode mode) { return Play(animation); }

        public bool Play(string animation)
        {
            if (animation == null) return false;
            State(animation).time = 0f;
            lastPlayed = animation;
            return true;
        }

        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return State(animation); }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void Rewind() { }
        public void Rewind(string name) { }
        public void Sample() { }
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
        public float length { get { return 1f; } }
        public float speed { get { return 1f; } }
        public int fullPathHash { get { return _name == null ? 0 : _name.GetHashCode(); } }
        public int shortNameHash { get { return fullPathHash; } }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    // Each state lasts one second of game time (times speed); parameters are kept for reading back.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> _params = new Dictionary<string, object>();
        string _state;
        float _stateStart;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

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

        public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

        public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName); }

        public void SetBool(string name, bool value) { _params[name] = value; }
        public bool GetBool(string name) { return _params.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetInteger(string name, int value) { _params[name] = value; }
        public int GetInteger(string name) { return _params.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void SetFloat(string name, float value) { _params[name] = value; }
        public float GetFloat(string name) { return _params.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetTrigger(string name) { _params[name] = true; }
        public void ResetTrigger(string name) { _params.Remove(name); }
        public void Rebind() { _state = null; }
    }
}
