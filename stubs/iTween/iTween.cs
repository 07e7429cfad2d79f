// Stand-in for iTween: a small working replacement. Each call adds an iTween component that moves a value over "time" (after "delay") in Update on the engine frame loop, then sends oncomplete by SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only part of iTween's ease names are listed; names such as easeInQuart or spring are
    /// missing, and a string naming one of them falls back to easeOutExpo in ReadEnum.
    /// </summary>
    public enum EaseType
    {
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeInCubic,
        easeOutCubic,
        easeOutQuart,
        easeOutQuint,
        easeInSine,
        easeOutSine,
        easeInOutSine,
        easeInExpo,
        easeOutExpo,
        easeInOutCirc,
        linear,
        easeInBounce,
        easeOutBounce,
        easeInBack,
        easeOutBack,
        easeInOutBack,
        easeOutElastic,
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong,
    }

    enum Kind
    {
        Move,
        Scale,
        ScaleFrom,
        RotateTo,
        RotateBy,
        Value,
        PunchScale,
        PunchRotation,
        Shake,
    }

    Kind _kind;
    Hashtable _args;
    float _time;
    float _delay;
    float _elapsed;
    bool _running;
    bool _done;
    bool _isLocal;
    EaseType _ease;
    LoopType _loop;
    Vector3 _from;
    Vector3 _to;
    Vector3[] _path;
    float _fromValue;
    float _toValue;
    bool _intValue;

    /// <summary>
    /// An odd last argument is dropped without notice here, while iTween logs an error and returns
    /// null when the count is odd.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleFrom); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateTo); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchScale); }
    public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchRotation); }

    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Hash("amount", amount, "time", time), Kind.PunchScale);
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Hash("amount", amount, "time", time), Kind.Shake);
    }

    /// <summary>Stops every tween running on the object where it stands; no oncomplete is sent.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
            tween.Finish();
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        // Keys are read without regard to case ("isLocal" and "islocal" are the same key).
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry entry in args)
            table[entry.Key] = entry.Value;

        // A new tween of the same kind replaces the one running on that object.
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old._kind == kind && !old._done)
                old.Finish();
        }

        iTween tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._args = table;
        tween._time = table.Contains("time") ? Convert.ToSingle(table["time"]) : 1f;
        tween._delay = table.Contains("delay") ? Convert.ToSingle(table["delay"]) : 0f;
        tween._isLocal = table.Contains("islocal") && (bool)table["islocal"];
        tween._ease = ReadEnum(table["easetype"], EaseType.easeOutExpo);
        tween._loop = ReadEnum(table["looptype"], LoopType.none);
        if (kind == Kind.ScaleFrom)
        {
            // The object takes the given scale at once and grows back to its own after the delay.
            tween._to = target.transform.localScale;
            target.transform.localScale = tween.ReadVector("scale", target.transform.localScale);
        }
    }

    static T ReadEnum<T>(object value, T fallback) where T : struct
    {
        if (value is T)
            return (T)value;
        T parsed;
        if (value is string && Enum.TryParse((string)value, true, out parsed))
            return parsed;
        return fallback;
    }

    Vector3 ReadVector(string key, Vector3 current)
    {
        if (_args[key] is Vector3)
            return (Vector3)_args[key];
        if (_args.Contains("x"))
            current.x = Convert.ToSingle(_args["x"]);
        if (_args.Contains("y"))
            current.y = Convert.ToSingle(_args["y"]);
        if (_args.Contains("z"))
            current.z = Convert.ToSingle(_args["z"]);
        return current;
    }

    Vector3 Position
    {
        get { return _isLocal ? transform.localPosition : transform.position; }
        set
        {
            if (_isLocal)
                transform.localPosition = value;
            else
                transform.position = value;
        }
    }

    Vector3 Euler
    {
        get { return _isLocal ? transform.localEulerAngles : transform.eulerAngles; }
        set
        {
            if (_isLocal)
                transform.localEulerAngles = value;
            else
                transform.eulerAngles = value;
        }
    }

    // Start values are read when the tween begins, after its delay.
    void Begin()
    {
        switch (_kind)
        {
            case Kind.Move:
                _from = Position;
                if (_args["path"] is Vector3[])
                {
                    _path = (Vector3[])_args["path"];
                    if (!(_args["movetopath"] is bool) || (bool)_args["movetopath"])
                    {
                        Vector3[] path = new Vector3[_path.Length + 1];
                        path[0] = _from;
                        _path.CopyTo(path, 1);
                        _path = path;
                    }
                    _to = _path[_path.Length - 1];
                }
                else
                {
                    _to = ReadVector("position", _from);
                }
                if (_args.Contains("speed"))
                    _time = Vector3.Distance(_from, _to) / Convert.ToSingle(_args["speed"]);
                break;
            case Kind.Scale:
                _from = transform.localScale;
                _to = ReadVector("scale", _from);
                break;
            case Kind.ScaleFrom:
                _from = transform.localScale;
                break;
            case Kind.RotateTo:
                _from = Euler;
                _to = ReadVector("rotation", _from);
                // Each axis turns the short way round.
                _to = new Vector3(Near(_from.x, _to.x), Near(_from.y, _to.y), Near(_from.z, _to.z));
                break;
            case Kind.RotateBy:
                _from = Euler;
                _to = _from + ReadVector("amount", Vector3.zero) * 360f;
                break;
            case Kind.Value:
                _intValue = _args["from"] is int;
                _fromValue = Convert.ToSingle(_args["from"]);
                _toValue = Convert.ToSingle(_args["to"]);
                break;
            case Kind.PunchScale:
                _from = transform.localScale;
                _to = ReadVector("amount", Vector3.zero);
                break;
            case Kind.PunchRotation:
                _from = transform.localEulerAngles;
                _to = ReadVector("amount", Vector3.zero);
                break;
            case Kind.Shake:
                _from = transform.localPosition;
                _to = ReadVector("amount", Vector3.zero);
                break;
        }
    }

    static float Near(float from, float to)
    {
        float d = (to - from) % 360f;
        if (d > 180f)
            d -= 360f;
        else if (d < -180f)
            d += 360f;
        return from + d;
    }

    void Update()
    {
        // A tween that no call launched (one a prefab or a placeholder holds) has nothing to move.
        if (_done || _args == null)
            return;
        if (!_running)
        {
            _delay -= Time.deltaTime;
            if (_delay > 0f)
                return;
            Begin();
            _running = true;
        }
        else
        {
            _elapsed += Time.deltaTime;
        }
        float t = _time <= 0f ? 1f : Mathf.Clamp01(_elapsed / _time);
        Apply(t);
        if (t < 1f)
            return;
        if (_loop == LoopType.none)
        {
            Finish();
            SendCallback("oncomplete", "oncompletetarget", _args["oncompleteparams"]);
            return;
        }
        _elapsed = 0f;
        if (_loop == LoopType.pingPong)
        {
            Vector3 v = _from;
            _from = _to;
            _to = v;
            float f = _fromValue;
            _fromValue = _toValue;
            _toValue = f;
        }
        else if (_kind == Kind.RotateBy)
        {
            Vector3 turn = _to - _from;
            _from = _to;
            _to = _from + turn;
        }
    }

    void Apply(float t)
    {
        float e = Ease(_ease, t);
        // Punch and shake swing around the start and settle back on it.
        float swing = Mathf.Sin(t * Mathf.PI * 4f) * (1f - t);
        switch (_kind)
        {
            case Kind.Move:
                Position = _path != null ? OnPath(e) : Vector3.LerpUnclamped(_from, _to, e);
                break;
            case Kind.Scale:
            case Kind.ScaleFrom:
                transform.localScale = Vector3.LerpUnclamped(_from, _to, e);
                break;
            case Kind.RotateTo:
            case Kind.RotateBy:
                Euler = Vector3.LerpUnclamped(_from, _to, e);
                break;
            case Kind.Value:
                float value = _fromValue + (_toValue - _fromValue) * e;
                object onUpdate = _args["onupdate"];
                if (onUpdate is Action<object>)
                    ((Action<object>)onUpdate)(value);
                else
                    SendCallback("onupdate", "onupdatetarget", _intValue ? (object)(int)Math.Round(value) : value);
                break;
            case Kind.PunchScale:
                transform.localScale = _from + _to * swing;
                break;
            case Kind.PunchRotation:
                transform.localEulerAngles = _from + _to * swing;
                break;
            case Kind.Shake:
                float k = 1f - t;
                transform.localPosition = t >= 1f ? _from : _from + new Vector3(
                    UnityEngine.Random.Range(-_to.x, _to.x) * k, UnityEngine.Random.Range(-_to.y, _to.y) * k, UnityEngine.Random.Range(-_to.z, _to.z) * k);
                break;
        }
    }

    /// <summary>
    /// The object moves along straight segments between the path points, at a pace even by length,
    /// while iTween's MoveTo with a path follows a smooth curve through the points.
    /// </summary>
    Vector3 OnPath(float e)
    {
        float length = 0f;
        for (int i = 1; i < _path.Length; i++)
            length += Vector3.Distance(_path[i - 1], _path[i]);
        float left = length * e;
        for (int i = 1; i < _path.Length; i++)
        {
            float step = Vector3.Distance(_path[i - 1], _path[i]);
            if (left <= step && step > 0f)
                return Vector3.LerpUnclamped(_path[i - 1], _path[i], left / step);
            left -= step;
        }
        return _path[_path.Length - 1];
    }

    void SendCallback(string nameKey, string targetKey, object value)
    {
        string method = _args[nameKey] as string;
        if (string.IsNullOrEmpty(method))
            return;
        object target = _args[targetKey];
        GameObject receiver = target is Component ? ((Component)target).gameObject : target as GameObject;
        if (receiver == null)
            receiver = gameObject;
        if (value == null)
            receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        else
            receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }

    void Finish()
    {
        _done = true;
        Destroy(this);
    }

    static float Ease(EaseType ease, float t)
    {
        const float back = 1.70158f;
        float u = t - 1f;
        switch (ease)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * u * u;
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutCubic: return u * u * u + 1f;
            case EaseType.easeOutQuart: return 1f - u * u * u * u;
            case EaseType.easeOutQuint: return u * u * u * u * u + 1f;
            case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case EaseType.easeInOutSine: return (1f - Mathf.Cos(Mathf.PI * t)) / 2f;
            case EaseType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * u);
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.easeInOutCirc:
                return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - 4f * u * u) + 1f) / 2f;
            case EaseType.easeInBounce: return 1f - Bounce(1f - t);
            case EaseType.easeOutBounce: return Bounce(t);
            case EaseType.easeInBack: return t * t * ((back + 1f) * t - back);
            case EaseType.easeOutBack: return 1f + u * u * ((back + 1f) * u + back);
            case EaseType.easeInOutBack:
                const float b = back * 1.525f;
                return t < 0.5f ? 2f * t * t * ((b + 1f) * 2f * t - b) : 1f + 2f * u * u * ((b + 1f) * 2f * u + b);
            case EaseType.easeOutElastic:
                return t <= 0f || t >= 1f ? t : Mathf.Pow(2f, -10f * t) * Mathf.Sin((10f * t - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
            default: return t;
        }
    }

    static float Bounce(float t)
    {
        if (t < 1f / 2.75f)
            return 7.5625f * t * t;
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
