// The host's part of the start (Unity's part, no more): runs the engine stand-in's frame loop, loads the
// first scene and builds MainScene as the scene would hold it. Scenes and art are not written: the
// references a scene or prefab would set get blank placeholders (EngineHost.Placeholders).
using System;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Threading;
using StubServer;
using UnityEngine;

public partial class PlayerHost : IDisposable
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
        LoadingScene loading = root.AddComponent<LoadingScene>();
        loading.m_ControlVideo = movie;
        AddButtons(loading._messagePopup);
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

    // PopupManager's popup prefabs (fields typed PopupBase) and the script each prefab holds (with its panel).
    static readonly string[] PopupPrefabs =
    {
        "_RecommendTournamentPopup", "RecommendTournamentPopup",
        "_miniGame", "MiniGamePopup",
        "_MiniGameHelpPopup", "MiniGameHelpPopup",
        "_MiniGameRewardPopup", "MiniGameRewardPopup",
        "_dailyBonusPopup", "DailyBonusPopup",
        "_newbieBonusPopup", "NewbieBonusPopup",
        "_oldbieBonusPopup", "OldbieBonusPopup",
        "_optionPopup", "OptionPopup",
        "_rewardPopup", "RewardPopup",
        "_storeConfirm", "StoreConfirmPopup",
        "_storePopup", "StorePopup",
        "_tutorialPopup", "TutorialPopup",
        "_profilePopup", "ProfilePopup",
        "_userBoxPopup", "UserBoxPopup",
        "_changePasswordPopup", "ChangePassword",
        "_changeEmailPopup", "ChangeEmail",
        "_firstNickNamePopup", "FirstNickName",
        "_inboxPopup", "InBoxPopup",
        "_dailyQuestPopupGame", "DailyQuestPopupGame",
        "_dailyQuestPopupLobby", "DailyQuestPopupLobby",
        "_questPopup", "DailyQuestPopup",
        "_loginPopup", "LoginPopup",
        "_socialPopup", "SocialPopup",
        "_invitePopup", "InvitePopup",
        "_shopPopup", "ShopPopup",
        "_welcomPopup", "WelcomePopup",
        "_cheerupPopup", "CheerupPopup",
        "_bonusBoosterPopup", "BonusBoosterPopup",
        "_ticketListPopup", "TicketListPopup",
        "_shopInGamePopup", "ShopPopup",
        "_handHistoryPopup", "HandHistoryPopup",
        "_tournamentRebuyPopup", "TournamentRebuyPopup",
        "_tournamentAddOnPopup", "TournamentAddOnPopup",
        "_tournamentReEntryPopup", "TournamentReEntryPopup",
        "_tournamentDetailInfoPopup", "TournamentDetailInfoPopup",
        "_tournamentResultPopup", "TournamentResultPopup",
        "_tournamentEndPopup", "TournamentEnd",
        "_reportPopup", "ReportPopup",
        "_evaluationPopup", "EvaluationPopup",
        "_openBannerPopup", "OpenBannerPopup",
        "_royalHoldem_RewardPopup", "RewardPopup_EventGame",
        "_bonusSpinPopup", "BonusSpinPopup",
        "_rankingPopup", "RankingPopup",
        "_functionExpPopup", "FunctionExplainPopup",
        "_tutorialStartPopup", "TutorialStartPopup",
        "_newbieBonus", "NewbieBonusOkPopup",
        "_oldbieBonus", "OldbieBonusOkPopup",
        "_bonusPackage", "BonusPackagePopup",
        "_monthlyArena", "MonthlyArenaPopup",
        "_monthlyArena_RankList", "Arena_Popup_RankList",
        "_ticketProduction", "TicketProdPopup",
        "_ticketProductionReslut", "TicketProdResultPopup",
        "_productConfirmPopup", "ProductListPopup",
        "_tournaBreakRankingPopup", "Tourna_BreakRankingPopup",
        "_makeRoom", "MakeRoomPopup",
        "_secretRoom_Password", "SecretRoomPassword_Popup",
        "_buyinPopup", "BuyinPopup",
        "_goldprofilePopup", "GoldProfilePopup",
        "_goldUserBoxPopup", "GoldUserBoxPopup",
        "_safeBox", "SafeBox_Popup",
        "_dailyLoss_Config", "DailyLoss_Config_Popup",
        "_dailyLoss_Notice", "DailyLoss_Notice_Popup",
        "_goldVoucherList", "VoucherListPopup",
        "_goldTournaInfo", "TournamentInfoPopup",
        "_gameQuickStart", "GameQuickStart",
        "_advertisingPopup", "AdvertisingPopup",
        "_referralPopup", "ReferralPopup",
    };

    // The lobby prefab's parts: the chip and the gold view manager, each holding one prefab per
    // controller with its view, and the feature explainer fifth (made when it is asked for).
    static readonly string[][] LobbyViews =
    {
        new[] { "TopController", "View_Top", "BottomController", "View_Bottom", "MainController", "View_Main",
            "Controller_Background", "View_Background", "FunctionExplainController", null },
        new[] { "GoldTopController", "GoldView_Top", "GoldBottomController", "GoldView_Bottom", "GoldBGController", "GoldView_BG",
            "GoldCenterController", "GoldView_Center", "GoldExplainController", null },
    };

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
        // The login buttons wait hidden until the login screen's start-up shows them.
        LoginScene login = screens[0].GetComponent<LoginScene>();
        foreach (GameObject button in new[] { login.goBtnGoogle, login.goBtnFacebook, login.goBtnFulPot, login.goBtnSigninWithApple, login.goBtnGamecenter })
            button.SetActive(false);
        LobbyScene lobby = screens[1].GetComponent<LobbyScene>();
        foreach (string[] views in LobbyViews)
            lobby.listChildPrefabModel.Add(ViewManager(views, lobby.transform));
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
                popups._goPopup = MessageBox("CommonPopup", typeof(CommonPopup));
                popups._goPopupNonClose = MessageBox("CommonPopupNonClose", typeof(CommonPopup_NonClose));
                popups._goPopupSend = Prefab("SendPopUp", typeof(SendPopUp));
                // DirectionManager's effect prefabs: the plain one (label, sprite) and the FX one.
                popups.m_PrefabsDir = new[] { Prefab("DirPrefabs", typeof(DirPrefabs)), Prefab("DirPrefabs_FX", typeof(DirPrefabs)) };
                for (int p = 0; p < PopupPrefabs.Length; p += 2)
                {
                    Type script = typeof(PopupManager).Assembly.GetType(PopupPrefabs[p + 1]);
                    typeof(PopupManager).GetField(PopupPrefabs[p]).SetValue(popups, Prefab(PopupPrefabs[p + 1], script, typeof(UIPanel)).GetComponent(script));
                }
            }
            if (c is SceneManager scene)
            {
                // The scene sets the screen prefabs; the open screen is the code's own, None in the scene.
                scene.goScene = screens;
                scene._goOpenScene = null;
                scene.goTempScene = null;
            }
        }
        // Each job group's part of MainScene and its prefabs (PlayerHost.*.cs), before the scene wakes.
        BuildCommon(screens, objects);
        BuildLobby(screens, objects);
        BuildTable(screens, objects);
        // After the table's: the account part puts the reconnect panel into the table UI too.
        BuildAccount(screens, objects);
        BuildRooms(screens, objects);
        BuildTournament(screens, objects);
        BuildBreak(screens, objects);
        BuildEconomy(screens, objects);
        BuildSocial(screens, objects);
        foreach (GameObject go in objects)
            go.SetActive(true);
    }

    partial void BuildCommon(GameObject[] __screens, GameObject[] __managers);
    partial void BuildAccount(GameObject[] __screens, GameObject[] __managers);
    partial void BuildLobby(GameObject[] __screens, GameObject[] __managers);
    partial void BuildTable(GameObject[] __screens, GameObject[] __managers);
    partial void BuildRooms(GameObject[] __screens, GameObject[] __managers);
    partial void BuildTournament(GameObject[] __screens, GameObject[] __managers);
    partial void BuildBreak(GameObject[] __screens, GameObject[] __managers);
    partial void BuildEconomy(GameObject[] __screens, GameObject[] __managers);
    partial void BuildSocial(GameObject[] __screens, GameObject[] __managers);

    // A view manager prefab under its screen: a child prefab per controller, under the manager, holding the controller and its view.
    static ChildPrefabSystem.ChildPrefabModel ViewManager(string[] views, Transform __parent)
    {
        ChildPrefabSystem.ChildPrefabModel manager = new ChildPrefabSystem.ChildPrefabModel();
        manager.refPrefab = Prefab("ViewManager", typeof(ViewManager));
        manager.trsParent = __parent;
        ViewManager system = manager.refPrefab.GetComponent<ViewManager>();
        for (int i = 0; i < views.Length; i += 2)
        {
            ChildPrefabSystem.ChildPrefabModel part = new ChildPrefabSystem.ChildPrefabModel();
            part.refPrefab = Prefab(views[i], typeof(PopupManager).Assembly.GetType(views[i]));
            part.trsParent = system.transform;
            if (views[i + 1] != null)
                part.refPrefab.GetComponent<ControllerBase>().viewBase = (ViewBase)part.refPrefab.AddComponent(typeof(PopupManager).Assembly.GetType(views[i + 1]));
            else
                part.bCreateOnAwake = false;
            system.listChildPrefabModel.Add(part);
        }
        return manager;
    }

    // A prefab holding its script (and the components beside it).
    static GameObject Prefab(string name, Type root, params Type[] __beside)
    {
        GameObject go = EngineHost.NewPrefab(name);
        go.AddComponent(root);
        foreach (Type t in __beside)
            go.AddComponent(t);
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
