// Stand-in for Unity's device APIs (Screen, Input, SystemInfo, keyboard, vibration, cursor, Ping, Java bridge): plain state, no device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
        Landscape = 3
    }

    public static class Screen
    {
        /// <summary>
        /// These are settable and start at a fixed size here; Unity's Screen.width and height are
        /// read-only and report the actual window.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        // A stable id for this machine's stand-in device; a host or test may set another.
        public static string deviceUniqueIdentifier { get; set; } = "unity-stub-device-0001";
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27
    }

    // Input set by a host or test: keys pressed this frame (cleared after each frame), touches, acceleration.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();

        /// <summary>
        /// This is one mutable list here, and touches stay in it until a host removes them; Unity's
        /// Input.touches returns a new array each frame.
        /// </summary>
        public static List<Touch> touches { get; } = new List<Touch>();
        public static int touchCount { get { return touches.Count; } }
        public static Vector3 acceleration { get; set; }
        public static bool multiTouchEnabled { get; set; } = true;

        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }

        // Presses a key for the next frame.
        public static void PressKey(KeyCode key)
        {
            s_down.Add(key);
        }

        internal static void EndFrame()
        {
            s_down.Clear();
        }
    }

    public static class TouchScreenKeyboard
    {
        public static bool hideInput { get; set; }
    }

    public static class Handheld
    {
        /// <summary>
        /// This does nothing here; Unity vibrates the device on handheld platforms.
        /// </summary>
        public static void Vibrate() { }
    }

    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    // Contacts nothing: done at once, no answer (time -1).
    public sealed class Ping
    {
        public Ping(string address) { ip = address; }

        public string ip { get; private set; }
        public bool isDone { get { return true; } }
        public int time { get { return -1; } }
    }

    // No Java here: every call answers its type's default (a Java object answers a new blank one).
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// The constructor arguments are ignored here; Unity passes them to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public string className { get; private set; }

        static T Blank<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
            if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass("java.lang.Object");
            return default;
        }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return Blank<T>(); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return Blank<T>(); }
        public T Get<T>(string fieldName) { return Blank<T>(); }
        public void Set<T>(string fieldName, T val) { }
        public T GetStatic<T>(string fieldName) { return Blank<T>(); }
        public void SetStatic<T>(string fieldName, T val) { }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
