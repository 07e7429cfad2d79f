// The host's part of the start (Unity's part, no more): runs the engine stand-in's frame loop, loads the
// first scene and builds MainScene as the scene would hold it. Scenes and art are not written: the
// references a scene or prefab would set get blank placeholders (EngineHost.Placeholders).
using System;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Threading;
using StubServer;
using UnityEngine;

public class PlayerHost : IDisposable
{
    public GameServerHost Server;

    // Starts the server stand-in (unless UNITY_STUB_WEB names one), points the engine at it and loads LoadingScene.
    public void Start()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_STUB_WEB")))
        {
            Server = new GameServerHost();
            Server.Start();
            Environment.SetEnvironmentVariable("UNITY_STUB_WEB", Server.WebUrl);
        }
        EngineHost.Reset();
        EngineHost.Placeholders = true;
        EngineHost.SceneLoader = LoadScene;
        Debug.Log("[player] loading scene LoadingScene");
        GameObject root = new GameObject("LoadingScene");
        root.SetActive(false);
        EngineHost.MarkBlank(root);
        ControlMovie movie = root.AddComponent<ControlMovie>();
        root.AddComponent<LoadingScene>().m_ControlVideo = movie;
        root.SetActive(true);
    }

    // Runs frames in real time, as a device would (the code times some waits with the clock), until
    // done() holds or maxFrames pass; each frame's open scene change is logged.
    public bool Run(Func<bool> done, int maxFrames)
    {
        Stopwatch clock = Stopwatch.StartNew();
        for (int i = 0; i < maxFrames; i++)
        {
            if (done())
                return true;
            EngineHost.Frame();
            string now = OpenScene();
            if (now != _openScene)
            {
                _openScene = now;
                Debug.Log("[player] frame " + i + ": open scene " + now);
            }
            int wait = (int)((i + 1) * EngineHost.FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
                Thread.Sleep(wait);
        }
        return done();
    }

    string _openScene = "";

    // The screen SceneManager has open, or the engine's scene before MainScene is loaded.
    public static string OpenScene()
    {
        SceneManager scene = UnityEngine.Object.FindObjectOfType<SceneManager>();
        return scene == null ? EngineHost.ActiveScene : scene._eOpenScene.ToString();
    }

    void LoadScene(string name)
    {
        Debug.Log("[player] loading scene " + name);
        if (name == "MainScene")
            BuildMainScene();
    }

    // MainScene: the managers on their objects, and SceneManager's screen prefabs (Login, Lobby, table).
    void BuildMainScene()
    {
        GameObject[] screens =
        {
            Prefab("Login", typeof(LoginScene)),
            Prefab("Lobby", typeof(LobbyScene)),
            Prefab("HoldemGame", typeof(GameSceneManager)),
        };
        Type[] managers =
        {
            typeof(UnityThread), typeof(GameManager), typeof(NetworkManager), typeof(PopupManager),
            typeof(LobbyManager), typeof(AssignManager), typeof(EffectManager), typeof(DirectionManager),
            typeof(SceneManager),
        };
        GameObject[] objects = new GameObject[managers.Length];
        for (int i = 0; i < managers.Length; i++)
        {
            objects[i] = new GameObject(managers[i].Name);
            objects[i].SetActive(false);
            EngineHost.MarkBlank(objects[i]);
            Component c = objects[i].AddComponent(managers[i]);
            if (c is PopupManager popups)
            {
                // The message boxes' prefabs hold the popup scripts.
                popups._goPopup = Prefab("CommonPopup", typeof(CommonPopup));
                popups._goPopupNonClose = Prefab("CommonPopupNonClose", typeof(CommonPopup));
                popups._goPopupSend = Prefab("SendPopUp", typeof(SendPopUp));
            }
            if (c is SceneManager scene)
            {
                // The scene sets the screen prefabs; the open screen is the code's own, None in the scene.
                scene.goScene = screens;
                scene._goOpenScene = null;
                scene.goTempScene = null;
            }
        }
        foreach (GameObject go in objects)
            go.SetActive(true);
    }

    static GameObject Prefab(string name, Type root)
    {
        GameObject go = EngineHost.NewPrefab(name);
        go.AddComponent(root);
        return go;
    }

    public void Dispose()
    {
        EngineHost.Reset();
        EngineHost.Placeholders = false;
        if (Server != null)
        {
            Server.Stop();
            Environment.SetEnvironmentVariable("UNITY_STUB_WEB", null);
        }
    }
}
