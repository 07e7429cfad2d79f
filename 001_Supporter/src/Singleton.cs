/*
 * Lazy per-type singleton for scene components: Instance returns a component of T already in the
 * scene, or creates one on a new GameObject kept across scene loads and calls its Initialize.
 * Initialize runs only for created instances, not found ones.
 */
using UnityEngine;

public class SingletonInitialize : MonoBehaviour
{
    public virtual void Initialize() { }
}

public class Singleton<T> : SingletonInitialize where T : SingletonInitialize
{
    private static object _lock = new object();
    private static T _instance;

    static bool _applicationIsQuitting = false;

    public static T Instance {

        get
        {
            if (_applicationIsQuitting)
            {
                return null;
            }

            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));
                    // Logs when more than one exists and returns the first one found.
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        Debug.LogError("[Singleton] Something went really wrong " +
                            " - there should never be more than 1 singleton!" +
                            " Reopening the scene might fix it.");
                        return _instance;
                    }

                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = (typeof(T)).ToString() + "(singleton)";
                        DontDestroyOnLoad(singleton);

                        _instance.Initialize();
                    }
                }
                return _instance;
            }

            
        }
    }
    

    /// <summary>
    /// Once the instance is destroyed, Instance returns null for this T from then on, which also
    /// covers application shutdown.
    /// </summary>
    public virtual void OnDestroy()
    {
        _applicationIsQuitting = true;
    }
}
