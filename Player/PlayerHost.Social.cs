// MainScene's part for the competition and social jobs (J42-J52): what the ranking, arena, profile,
// report, event reward, opening banner, social, inbox, option and quick start popups' prefabs (the profiles' league
// trophy), the lobby's arena, league and quick start setting buttons, process object and feature explainer hold beyond
// the blank placeholders.
using System.Linq;
using UnityEngine;

public partial class PlayerHost
{
    partial void BuildSocial(GameObject[] __screens, GameObject[] __managers)
    {
        PopupManager popups = null;
        foreach (GameObject go in __managers)
            if (go.name == typeof(PopupManager).Name)
                popups = (PopupManager)go.GetComponent(typeof(PopupManager));
        BuildRanking(popups._rankingPopup as RankingPopup);
        BuildArena(popups._monthlyArena as MonthlyArenaPopup);
        // The bottom view's arena button waits hidden until the lobby finds the arena on; the lobby's
        // process object (the game-mark user list) runs.
        LobbyScene lobby = __screens[1].GetComponent<LobbyScene>();
        View_Bottom bottom = LobbyPart(lobby, 0, typeof(BottomController)).GetComponent<View_Bottom>();
        ((GameObject)FieldOf(bottom, "_btnArena")).SetActive(false);
        // The league button: its first child takes the press, its collider switched off while a request waits.
        Node(bottom.btnLeagueRanking, "Button").AddComponent<BoxCollider>();
        // The quick start's setting button, and the quick start's minus and plus (its stake slider's steps); the slider
        // off its steps (at its middle), so that the step the popup sets at its start (the first at a first opening)
        // moves it.
        Button(bottom.GetComponent<BottomController>(), "btnQuickPlaySetting", "OnClick_btnQuickPlaySetting");
        foreach (string step in new[] { "Minus", "Plus" })
            Button(popups._gameQuickStart, "btn" + step, "onClick" + step);
        ((GameQuickStart)popups._gameQuickStart).sliderUI.value = 0.5f;
        lobby._goProcess.gameObject.SetActive(true);
        // The profiles' league trophy opens the league.
        foreach (PopupBase profile in new[] { popups._profilePopup, popups._goldprofilePopup })
            ((UISprite)FieldOf(profile, "_sprLeagueTrophy")).gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(profile, "OnClickLeague"));
        FunctionExplainController chip = LobbyPart(lobby, 0, typeof(FunctionExplainController)).GetComponent<FunctionExplainController>();
        chip.btn_Skip = BuildExplainer(chip, chip.root_Function_Explain, chip.widget_Cancel, new[] { chip.con_LobbyExplain, chip.con_TounamentExplain,
            chip.con_SitandGoExplain, chip.widget_QuickPlaySetting }, new[] { "Lobby", "Tournament", "SitAndGo", "QuickPlaySetting" }, "OnClick_Skip");
        GoldExplainController gold = LobbyPart(lobby, 1, typeof(GoldExplainController)).GetComponent<GoldExplainController>();
        gold.btn_Skip = BuildExplainer(gold, gold.root_Function_Explain, gold.widget_Cancel, new[] { gold.widget_LobbyGold, gold.widget_CreateTable },
            new[] { "LobbyGold", "CreateTable" }, null);
        BuildUserBox(popups._userBoxPopup as UserBoxPopup);
        BuildProfileConfig(((ProfilePopup)popups._profilePopup).profileConfigPanel);
        BuildReport(popups._reportPopup as ReportPopup);
        // The event game's reward popup: its prize label shown, its collect button (the sprite that fades in).
        ((MonoBehaviour)FieldOf(popups._royalHoldem_RewardPopup, "_lblChips")).gameObject.SetActive(true);
        UISprite collect = (UISprite)FieldOf(popups._royalHoldem_RewardPopup, "_sprClearColorOnStart");
        collect.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(popups._royalHoldem_RewardPopup, "OnClick_Collect"));
        // The opening banner's picture follows its link.
        OpenBannerPopup banner = (OpenBannerPopup)popups._openBannerPopup;
        banner._texImg.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(banner, "OnClickEvent"));
        BuildSocialList(popups._socialPopup as SocialPopup);
        BuildInbox(popups._inboxPopup as InBoxPopup);
        BuildOptions(popups._optionPopup as OptionPopup);
    }

    // The ranking popup's two views (0 the season notice, 1 the league), made when it wakes; the
    // zone colours (promotion, safe, relegation), the top three rows and the list's row, each with its
    // own-row mark hidden (the code shows it on the player's row alone).
    static void BuildRanking(RankingPopup __popup)
    {
        Color[] zones = { new Color(0.2f, 0.6f, 1f), Color.white, new Color(1f, 0.3f, 0.3f) };
        View_RankingMain main = (View_RankingMain)ChildViews(__popup.childs, typeof(View_RankingNotice), typeof(View_RankingMain))[1];
        main.subview_MainInfo.promocolors = zones;
        SubView_MyLeagueRanking league = main.subview_MyLeague;
        league.color_Zone = zones;
        league.item_SpecialRanker = new Item_LeagueRanker[3];
        for (int i = 0; i < 3; i++)
            league.item_SpecialRanker[i] = Part<Item_LeagueRanker>(league.gameObject, "Ranker" + (i + 1));
        league.ref_Item_LeagueRanker = (Item_LeagueRanker)Prefab("Item_LeagueRanker", typeof(Item_LeagueRanker)).GetComponent(typeof(Item_LeagueRanker));
        foreach (Item_LeagueRanker ranker in league.item_SpecialRanker.Append(league.ref_Item_LeagueRanker))
            ranker.spr_overay.gameObject.SetActive(false);
    }

    // The arena popup's container makes its views by EMONTHLY_POPUP's order: the main view when it
    // wakes, the daily points, rank, rule and reward views when asked for.
    static void BuildArena(MonthlyArenaPopup __popup)
    {
        ChildPrefabSystem views = (ChildPrefabSystem)__popup._container.gameObject.AddComponent(typeof(ChildPrefabSystem));
        MonoBehaviour rank = ChildViews(views, typeof(VMonthlyArenaMain), typeof(VMonthlyArena_DailyPointPopup), typeof(VMonthlyArena_RankPopup),
            typeof(VMonthlyArena_RulePopup), typeof(VMonthlyArena_RewardInfoPopup))[2];
        for (int i = 1; i < views.listChildPrefabModel.Count; i++)
            views.listChildPrefabModel[i].bCreateOnAwake = false;
        // The rank view's top three: a press on a ranker's background opens that user's profile.
        GameObject frame = Node(rank.gameObject, "trPopup");
        GameObject area = Node(Node(frame, "trLeft"), "trRankArea");
        for (int i = 1; i <= 3; i++)
            Part<UIEventTrigger>(Node(area, "Ranker" + i), "sprBG" + i).onClick.Add(new EventDelegate(rank, "OnClickUserInfo"));
        // The list of the ranks below the top three.
        WrapperList<MontylyArenaRankListView_Lobby>(Node(Node(frame, "trRight"), "trRankArea"), typeof(itemMonthlyArenaRank)).gameObject.name = "MonthlyArenaRankListView";
    }

    // A lobby's feature explainer (the chip lobby's, the gold lobby's), hidden until asked for, on its panel (which
    // the quick start's and the make-table explanations raise above the popups): each explanation's animation with a
    // clip a page, two pages (named by their page from 0, as next plays them), and a skip button in each, wired to
    // __skip (the gold one wires its own as it wakes).
    static UIButton[] BuildExplainer(ControllerBase __explainer, UIWidget __root, UIWidget __cancel, UIWidget[] __explanations, string[] __clips, string __skip)
    {
        __root.transform.parent.gameObject.AddComponent<UIPanel>();
        __root.gameObject.SetActive(false);
        __cancel.gameObject.SetActive(false);
        UIButton[] skips = new UIButton[__explanations.Length];
        for (int i = 0; i < __explanations.Length; i++)
        {
            __explanations[i].gameObject.SetActive(false);
            Animation animation = __explanations[i].gameObject.AddComponent<Animation>();
            for (int page = 0; page < 2; page++)
                Clip(animation, "Anim_Explain_" + __clips[i] + "_" + page, 0.5f, null);
            skips[i] = Part<UIButton>(__explanations[i].gameObject, "Skip");
            if (__skip != null)
                skips[i].onClick.Add(new EventDelegate(__explainer, __skip));
        }
        return skips;
    }

    // Another user's profile: the play counts by mode (holdem, omaha, tournament, sit & go) and the
    // fold rates by street (pre-flop, flop, turn, river).
    static void BuildUserBox(UserBoxPopup __popup)
    {
        LabelsUnder(__popup, "_lbl_GamePlayCount", "_objGamePlayCountRoot", 4);
        LabelsUnder(__popup, "_lbl_Fold", "_objFoldRoot", 4);
        ((UIButton)FieldOf(__popup, "_btn_Report")).onClick.Add(new EventDelegate(__popup, "OnClickReport"));
    }

    // The profile's config panel (shown with the popup, its window slides in when asked for): the
    // avatar row's prefab, a row picked by its toggle (on its background, which takes the press), one
    // of the list at a time; the status input holds 20 characters, its counter follows each change.
    static void BuildProfileConfig(ProfileConfigPanel __panel)
    {
        item_Avatar row = Prefab("item_Avatar", typeof(item_Avatar)).GetComponent<item_Avatar>();
        SetField(__panel, "_ref_item_Avatar", row);
        __panel.gameObject.SetActive(true);
        UIToggle pick = row._sprBG.gameObject.AddComponent<UIToggle>();
        pick.group = 1;
        pick.onChange.Add(new EventDelegate(row, "OnToggle"));
        UIInput status = (UIInput)FieldOf(__panel, "_input_TodaySay");
        status.characterLimit = 20;
        status.onChange.Add(new EventDelegate(__panel, "OnChagneInputTodaySay"));
    }

    // The report popup: the category button slides out the category list, whose items (as
    // OnClickCategorizeItem knows them by name) are toggles of one group; the submit button.
    static readonly string[] ReportCategories = { "item_Chat", "item_UserName", "item_ProfilePictures", "item_Cheating", "item_Other" };

    static void BuildReport(ReportPopup __popup)
    {
        GameObject main = (GameObject)FieldOf(__popup, "_goMainView");
        Part<UIButton>(main, "btnCategorize").onClick.Add(new EventDelegate(__popup, "OnClickCategorize"));
        Part<UIButton>(main, "btnSubmit").onClick.Add(new EventDelegate(__popup, "OnClickSubmit"));
        foreach (string name in ReportCategories)
        {
            UIToggle item = Part<UIToggle>((GameObject)FieldOf(__popup, "_goCategorize"), name);
            item.group = 2;
            item.onChange.Add(new EventDelegate(__popup, "OnClickCategorizeItem"));
        }
    }

    // The friend tab's list shows, and its row prefab holds the row script.
    static void BuildSocialList(SocialPopup __popup)
    {
        Social_FriendList friends = __popup.social_friend;
        friends._listWrapper.gameObject.SetActive(true);
        friends._ref_Item_SocialUser = Prefab("Item_SocialUser", typeof(Item_SocialUser));
    }

    // The inbox's gift tab, shown on open: its object holds only the rows it lists, what it refers
    // to (labels, the present popup, the collect-all button, the row prefab with its five post-type
    // layouts: the gift's collect button, the friend request's accept and refusal buttons) sits beside it.
    static readonly string[] MessageTypes = { "typeMessage", "typeInviteFriend", "typeFriendWar", "typeSpecial", "typeGift" };

    static void BuildInbox(InBoxPopup __popup)
    {
        GiftTabInbox gift = Part<GiftTabInbox>(__popup.gameObject, "Tab_Gift");
        GameObject beside = Node(__popup.gameObject, "Tab_Gift_Parts");
        while (gift.transform.childCount > 0)
            gift.transform.GetChild(0).SetParent(beside.transform, false);
        Part<UIButton>(beside, "btnCollectAll").onClick.Add(new EventDelegate(gift, "OnClickDeleteAll"));
        itemMessage row = (itemMessage)Prefab("itemMessage", typeof(itemMessage), typeof(UIWidget)).GetComponent(typeof(itemMessage));
        row._arrOjbectType = new GameObject[MessageTypes.Length];
        for (int i = 0; i < row._arrOjbectType.Length; i++)
        {
            row._arrOjbectType[i] = Node(row.gameObject, MessageTypes[i]);
            row._arrOjbectType[i].SetActive(false);
        }
        Part<UIButton>(row._arrOjbectType[4], "btnCollect").onClick.Add(new EventDelegate(row, "OnClickCollect"));
        Part<UIButton>(row._arrOjbectType[1], "sprAccept").onClick.Add(new EventDelegate(row, "OnClickAccept"));
        Part<UIButton>(row._arrOjbectType[1], "sprRefusal").onClick.Add(new EventDelegate(row, "OnClickRefusal"));
        gift.refMessage = row;
        __popup._arrTab = new BaseTabInbox[] { gift };
    }

    // The options' two pages (game support, account) behind the tab radio, which shows the first when
    // it wakes, a tab button for each page, and the game support page's radio buttons, in
    // E_ButtonType's order, each an on and an off object, a click sending the button to
    // OnClickGameOption; its tutorial, function explanation and link buttons.
    static readonly string[] OptionButtons =
    {
        "@SoundEffect", "@BGM", "@Notification", "@Vibration", "@HideMyProfile", "@AutoRebuy", "@4ColorDeck",
        "@CardOpenAni", "@Voice", "@HandRanking", "@QuestNotice", "@DeductChip", "@Straddle",
    };

    static void BuildOptions(OptionPopup __popup)
    {
        OptionPopup_LeftTab left = (OptionPopup_LeftTab)FieldOf(__popup, "leftTab");
        OptionPopup_RightTab right = (OptionPopup_RightTab)FieldOf(__popup, "rightTab");
        UIRadioObject pages = (UIRadioObject)FieldOf(__popup, "toggleTab");
        RadioObjects(pages, left.gameObject, right.gameObject);
        pages.gameObject.SetActive(true);
        foreach (string tab in new[] { "OnClickTabGameSupport", "OnClickTabAccount" })
            Button(__popup, "Btn_" + tab.Substring(10), tab);
        ((UIButton)FieldOf(left, "_btnTutorial")).onClick.Add(new EventDelegate(left, "OnClick_Tutorail"));
        ((UIButton)FieldOf(left, "_btnFunctionExplain")).onClick.Add(new EventDelegate(left, "OnClick_FunctionExplain"));
        foreach (string link in new[] { "OnClickCustomerService", "OnClickPrivacyPolicy", "OnClickTermsOfService", "OnClickOfficialCafe", "OnClickRandomDealing" })
            Button(left, "Btn_" + link.Substring(7), link);
        UIRadioObject[] buttons = new UIRadioObject[OptionButtons.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i] = Part<UIRadioObject>(left.gameObject, OptionButtons[i]);
            RadioObjects(buttons[i], Node(buttons[i].gameObject, "On"), Node(buttons[i].gameObject, "Off"));
            Pass(buttons[i].gameObject.AddComponent<UIButton>(), left, "OnClickGameOption", buttons[i].gameObject);
        }
        SetField(left, "arrGameOptionRadioObjectButton", buttons);
    }

    const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

    static object FieldOf(object __o, string __name)
    {
        return __o.GetType().GetField(__name, Private).GetValue(__o);
    }

    static void RadioObjects(UIRadioObject __radio, params GameObject[] __objects)
    {
        SetField(__radio, "_arrGoRadioObject", __objects);
    }

    // A prefab's array of labels, each a child of the object that shows them.
    static void LabelsUnder(object __script, string __field, string __root, int __count)
    {
        GameObject root = (GameObject)FieldOf(__script, __root);
        UILabel[] labels = new UILabel[__count];
        for (int i = 0; i < __count; i++)
            labels[i] = Part<UILabel>(root, __field + i);
        SetField(__script, __field, labels);
    }

    // A ChildPrefabSystem that makes one prefab per view under itself when it wakes; the views' scripts.
    static MonoBehaviour[] ChildViews(ChildPrefabSystem __system, params System.Type[] __views)
    {
        __system.gameObject.SetActive(true);
        MonoBehaviour[] scripts = new MonoBehaviour[__views.Length];
        for (int i = 0; i < __views.Length; i++)
        {
            System.Type view = __views[i];
            ChildPrefabSystem.ChildPrefabModel model = new ChildPrefabSystem.ChildPrefabModel();
            model.refPrefab = Prefab(view.Name, view);
            model.trsParent = __system.transform;
            scripts[i] = (MonoBehaviour)model.refPrefab.GetComponent(view);
            __system.listChildPrefabModel.Add(model);
        }
        return scripts;
    }
}
