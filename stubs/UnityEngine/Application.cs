// Stand-in for UnityEngine.Application: an Android player with paths on this machine; scene loads go to EngineHost.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8, Dutch = 9,
        English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19,
        Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
        Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39,
        ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }

    public static class Application
    {
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        static string s_data;

        // Set by the host or a test; defaults are an Android phone on Wi-Fi, English.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string identifier { get; set; } = "com.unity.stub";
        public static string absoluteURL { get; set; } = "";
        public static bool isPlaying { get { return true; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static bool isQuitting { get; private set; }

        // The last url given to OpenURL (nothing is opened).
        public static string lastOpenedURL { get; private set; }

        public static event Action<string> deepLinkActivated;

        // env UNITY_STUB_DATA, else a folder under the temp directory.
        public static string persistentDataPath
        {
            get
            {
                if (s_data == null)
                {
                    s_data = Environment.GetEnvironmentVariable("UNITY_STUB_DATA");
                    if (string.IsNullOrEmpty(s_data)) s_data = Path.Combine(Path.GetTempPath(), "unity_stub_data");
                    Directory.CreateDirectory(s_data);
                }
                return s_data;
            }
        }

        /// <summary>
        /// Here this is a folder inside persistentDataPath, whereas an Android player in Unity
        /// gives the path of the installed APK.
        /// </summary>
        public static string dataPath { get { return Path.Combine(persistentDataPath, "Data"); } }

        public static void OpenURL(string url) { lastOpenedURL = url; Debug.Log("Application.OpenURL " + url); }

        /// <summary>
        /// Only the function name is logged, and the arguments are dropped, whereas a WebGL player
        /// in Unity calls the named JavaScript function on the page with those arguments.
        /// </summary>
        public static void ExternalCall(string functionName, params object[] args) { Debug.Log("Application.ExternalCall " + functionName); }

        public static void Quit()
        {
            if (isQuitting) return;
            isQuitting = true;
            EngineHost.Quit();
        }

        public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.LoadScene(name); }

        // No advertising id here: answers with an empty id, tracking off.
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
        {
            delegateMethod?.Invoke("", false, "not supported");
            return false;
        }

        // Lets a host or test deliver a deep link as the OS would.
        public static void ActivateDeepLink(string url) { absoluteURL = url; deepLinkActivated?.Invoke(url); }

        internal static void ResetState()
        {
            isQuitting = false;
            s_data = null;
        }
    }
}
