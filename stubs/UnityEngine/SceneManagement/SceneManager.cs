// Stand-in for UnityEngine.SceneManagement: scene loads by name go through EngineHost.LoadScene (and its SceneLoader hook).
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded { get { return !string.IsNullOrEmpty(name); } }
        /// <summary>
        /// Always -1 in this stub; in Unity a scene included in the build settings reports its
        /// index there.
        /// </summary>
        public int buildIndex { get { return -1; } }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { name = EngineHost.ActiveScene }; }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = EngineHost.LoadScene(sceneName);
            op.completed += o => sceneLoaded?.Invoke(new Scene { name = sceneName }, mode);
            return op;
        }
    }
}
