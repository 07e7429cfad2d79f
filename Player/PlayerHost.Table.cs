// The host's part of MainScene for table play (J17-J21): the table screen's prefab as the code reads it,
// the table scene with its three games, the seats, cards, chips and the table UI (GameUI), with blank art.
using System;
using UnityEngine;

public partial class PlayerHost
{
    partial void BuildTable(GameObject[] __screens, GameObject[] __managers)
    {
        GameObject screen = __screens[2];
        GameSceneManager scene = screen.GetComponent<GameSceneManager>();

        // The card every seat and the board deal from (AssignManager.goCard). The manager objects are
        // blank (a lookup adds what it asks for), so each is picked by its name.
        AssignManager assign = Array.Find(__managers, m => m.name == "AssignManager").GetComponent<AssignManager>();
        assign.goCard = CardPrefab("Card");
        // The seats' emoticons, one a message GameManager knows ((hi!) ... (sad!)), each an animated sprite.
        for (int i = 0; i < 16; i++)
            assign.listEmoticon.Add(Prefab("Emoticon" + i, typeof(UISpriteAnimation)));
        PopupManager popups = Array.Find(__managers, m => m.name == "PopupManager").GetComponent<PopupManager>();
        BuyinKeyPad(popups._buyinPopup.gameObject);
        // The daily-loss notice (a table join above the day's limit) closes by its OK.
        Button(popups._dailyLoss_Notice, "Btn_OK", "OnClick_OK");
        HandHistory(popups._handHistoryPopup.gameObject);
        // The user box's play-style radar: an icon for each trend (cold ... hot).
        GameObject radar = Prefab("ProfileRadar", typeof(ProfileRadar));
        radar.GetComponent<ProfileRadar>()._IconBottom = Array.ConvertAll(new object[5], o => new IconBottom());
        SetField(popups._userBoxPopup, "_refProfileRadarGraph", radar);

        // The table scene: HoldemGame, OmahaGame and SevenGame on one prefab, each disabled until
        // AddGameKind keeps one; they share the scene's parts.
        GameObject game = EngineHost.NewPrefab("BaseGame");
        UserSlot slot = UserSlot(game);
        UserChip chips = Part<UserChip>(game, "UserChip");
        chips._refBetChip = ChipPrefab("BetChip", typeof(BetChip));
        chips._refBetAni = ChipPrefab("BetChipAni", typeof(BetChipAni));
        chips._refBetDealerTipChip = ChipPrefab("BetDealerTipChip", typeof(BetDealerTipChip));
        chips._refBetDealerTipAni = ChipPrefab("BetDealerTipAni", typeof(BetDealerTipAni));
        chips._objsBetPos = Positions(chips.gameObject, "BetPos");
        chips._objsDealerPos = Positions(chips.gameObject, "DealerPos");
        chips._objsUserPos = Positions(chips.gameObject, "UserPos");
        chips._objsDealerTipPos = Positions(chips.gameObject, "DealerTipPos");
        chips._chipPots_Normal = Parts<PotMoney>(chips.gameObject, "PotNormal", 2);
        chips._chipPots_2 = Parts<PotMoney>(chips.gameObject, "Pot2", 2);
        chips._chipTwicePots = Parts<PotMoney>(chips.gameObject, "TwicePot", 2);
        TableCard board = Part<TableCard>(game, "TableCard");
        board._trCardPos = Transforms(board.gameObject, "CardPos", 5);
        board._trRunitTwiceTopCardPos = Transforms(board.gameObject, "TopCardPos", 5);
        board._trRunitTwiceBottomCardPos = Transforms(board.gameObject, "BottomCardPos", 5);
        // The 3D card opening: the 52 faces, the card backs (an index per back the shop sells) and its materials.
        CardOpenAction open = Part<CardOpenAction>(game, "CardOpenAction");
        open.textures = Textures(52);
        open.texCardBack = Textures(9);
        open._matA = new Material((Shader)null);
        open._matB = new Material((Shader)null);
        open._matBack = new Material((Shader)null);
        // The hand-rank display: an animator per rank (high card ... royal flush).
        JokboAnimController jokbo = Part<JokboAnimController>(game, "JokboAnim");
        SetField(jokbo, "_animators", Parts<Animator>(jokbo.gameObject, "Rank", 10));
        foreach (Type kind in new[] { typeof(HoldemGame), typeof(OmahaGame), typeof(SevenGame) })
        {
            BaseGame b = (BaseGame)game.AddComponent(kind);
            b.enabled = false;
            b._goUserSlot = slot;
            b._goUserChip = chips;
            b._goTableCard = board;
            b._cardOpenAction = open;
            b._jokboAnimCon = jokbo;
            b._refTexTableHoldem = Textures(3);
            b._refTexTableHoldem_Dealer = Textures(3);
            b._refTexTableOmaha = Textures(3);
            b._refTexTableOmaha_Dealer = Textures(3);
            b._refTexTable_MonthlyArena = Textures(3);
            b._refTexTableBG = Textures(2);
            b._refTexTableTournament = Textures(2);
            b._refTexTableTournament_Dealer = Textures(2);
            b._refTexTableGold = Textures(1);
            b._refTexTableGold_Dealer = Textures(1);
            b._refTexTableSitAndGo_Dealer = Textures(1);
        }
        slot._objGameScene = game;
        scene.refBaseGameScene = game;
        // The community popup (its language's copy): three tabs, each a scroll view with its grid, and
        // the send button that submits the typed chat.
        GameObject community = Prefab("CommunityPopup", typeof(CommunityPopup));
        CommunityPopup chat = community.GetComponent<CommunityPopup>();
        UIRadioObject radio = Part<UIRadioObject>(community, "Tabs");
        GameObject[] tabs = { Node(radio.gameObject, "Tab0"), Node(radio.gameObject, "Tab1"), Node(radio.gameObject, "Tab2") };
        UIGrid[] grids = Array.ConvertAll(tabs, tab => Part<UIGrid>(Part<UIScrollView>(tab, "ScrollView").gameObject, "Grid"));
        SetField(radio, "_arrGoRadioObject", tabs);
        SetField(chat, "_ro", radio);
        // The bottom buttons, named by their tab's index, switch the tabs.
        for (int i = 0; i < tabs.Length; i++)
            Button(chat, i.ToString(), "OnClick_BottomButton");
        // The first tab's emoticons, named by their number in the game's emoticon messages.
        for (int i = 0; i < 16; i++)
            Part<UIEventTrigger>(grids[0].gameObject, i.ToString()).onClick.Add(new EventDelegate(chat, "OnEmoticonIconClick"));
        // The third tab's phrases: a bubble button with its label for each phrase of the server's list.
        GameObject phrase = Prefab("Bubble", typeof(CommunityBubble));
        phrase.AddComponent<UISprite>();
        phrase.AddComponent<UIButton>();
        phrase.GetComponent<CommunityBubble>().lblCommunityMSG = Part<UILabel>(phrase, "Label");
        chat.ref_BtnBubble = phrase.GetComponent<CommunityBubble>();
        chat.grid_CommunityBubble = grids[2];
        Button(chat, "Btn_Send", "OnChatSubmit");
        SetField(scene, "_refCommunityPopupGlobal", community);
        scene.getCommunityPopup = null;     // made from the prefab when first opened
        SetField(scene, "_refCommunityPopupKorea", community);

        // The table UI: GameSceneManagerAddOn spawns GameUI under the screen and hands it the main
        // camera (whose first child is the culling camera).
        GameObject ui = EngineHost.NewPrefab("GameUI");
        GameUI gameUI = ui.AddComponent<GameUI>();
        // The top notice (the arena's rule line, the private match's seed notice), shown as the
        // prefab holds it: its Start hides its own background until a notice comes.
        gameUI._objTopNotification.gameObject.SetActive(true);
        EventBetButtonController bet = Part<EventBetButtonController>(ui, "EventBetButtonController");
        // The fold, check and call buttons, each calling its handler.
        bet._objFold = BetButton(bet, "Fold", "OnFoldButton");
        bet._objCheck = BetButton(bet, "Check", "OnCheckButton");
        bet._objCall = BetButton(bet, "Call", "OnCallButton");
        // Bet, raise and all-in; bet and raise open the slider, whose amount the confirm button sends.
        bet._objBet = BetButton(bet, "Bet", "OnBetButton");
        bet._objRaise = BetButton(bet, "Raise", "OnRaiseButton");
        bet._objAllin = BetButton(bet, "Allin", "OnAllinButton");
        bet._objConfirm = BetButton(bet, "Confirm", "OnConfirmButton");
        // The slider: dragged (pressed, moved, released) it sets the amount; its plus and minus
        // buttons (named as the handler reads them) step it by a big blind.
        bet._objSlider = Node(bet.gameObject, "Slider");
        bet._objSlider.SetActive(false);
        bet._Slider = Part<UISlider>(bet._objSlider, "Bar");
        bet._Slider.onChange.Add(new EventDelegate(bet, "OnSliderValueChange"));
        UIEventTrigger drag = bet._Slider.gameObject.AddComponent<UIEventTrigger>();
        drag.onPress.Add(new EventDelegate(bet, "OnSliderPress"));
        drag.onRelease.Add(new EventDelegate(bet, "OnSliderRelease"));
        bet._objPlus = StepButton(bet, "btnPlus");
        bet._objMinus = StepButton(bet, "btnMinus");
        // Beside the slider its quick buttons, named as the handlers read them, each with its light:
        // the multiples before the flop (their labels, which the code names) and the pot shares after it.
        bet._qbtnBet = QuickButtons(bet, "btnBet", "OnSliderBet");
        bet._qbtnPot = QuickButtons(bet, "btnPot", "OnSliderPot");
        bet._qbtnLabel = Array.ConvertAll(bet._qbtnBet, q => Part<UILabel>(q.gameObject, "Label"));
        // I'm back, and the menu (its button opens it) with the sit-out reservation button and its label.
        bet._objImBack = BetButton(bet, "ImBack", "OnImBackButton");
        // The wait-list button (the code leaves it as the prefab shows it) with its waiting players' label.
        UIButton wait = Part<UIButton>(bet.gameObject, "JoinWaitList");
        wait.onClick.Add(new EventDelegate(bet, "OnClickJoinWaitList"));
        bet._objJoinWaitList = wait.gameObject;
        bet._lblWaitPlayer = Part<UILabel>(wait.gameObject, "Label");
        // The time bank button (enabled once the server offers the bank) with its seconds.
        bet._btnTimeBank = BetButton(bet, "TimeBank", "OnTimeBank").GetComponent<UIButton>();
        bet._lblTimeBankTime = Part<UILabel>(bet._btnTimeBank.gameObject, "Label");
        gameUI.eventBetController = bet;
        bet.gameUI = gameUI;
        GameObject menuNode = Node(ui, "MenuPopup");
        MenuPopup menu = menuNode.AddComponent<MenuPopup>();
        menu._objDayLimit = Node(menuNode, "DayLimit");
        menu._lblChips = Part<UILabel>(menuNode, "Chips");
        menu._lblDiamond = Part<UILabel>(menuNode, "Diamond");
        UIButton sitOut = Part<UIButton>(menuNode, "SitOutResv");
        sitOut.onClick.Add(new EventDelegate(menu, "OnClick_SitOutResv"));
        menu.lblSitOutResv = Part<UILabel>(sitOut.gameObject, "Label");
        menuNode.SetActive(false);
        Part<UIButton>(ui, "Btn_Menu").onClick.Add(new EventDelegate(menu, "ActivePopup"));
        // The change-table panel, its up and down buttons' sprites named as the prefab shows them.
        ChildPrefabSystem change = Part<ChildPrefabSystem>(ui, "ChangeTable");
        GameObject panel = Prefab("UI_ChangeTable", typeof(UI_ChangeTable));
        foreach (string sprite in new[] { "_spr_btn_Up", "_spr_btn_Down" })
            ((UISprite)FieldOf(panel.GetComponent<UI_ChangeTable>(), sprite)).spriteName = "ingame_tableChange_btn_normal";
        change.listChildPrefabModel.Add(new ChildPrefabSystem.ChildPrefabModel { refPrefab = panel });
        gameUI.obj_ChangeTable = change.gameObject;
        change.gameObject.SetActive(false);
        GameObject camera = Node(screen, "MainCamera");
        Node(camera, "CullingCamera").AddComponent<Camera>();
        scene._goMainCamera = camera;
        GameSceneManagerAddOn addOn = screen.AddComponent<GameSceneManagerAddOn>();
        addOn.listChildPrefabModel.Add(new ChildPrefabSystem.ChildPrefabModel { refPrefab = ui, trsParent = screen.transform });
        SetField(addOn, "goMainCamera", camera);
    }

    // The buy-in popup's keypad: its digit buttons (the digit is the third part of the name), the
    // back, clear and double-zero keys and Enter.
    static void BuyinKeyPad(GameObject __popup)
    {
        Buyin_KeyPad keypad = Part<Buyin_KeyPad>(__popup, "KeyPad");
        keypad.btnNumber = new UIButton[10];
        for (int i = 0; i < 10; i++)
            keypad.btnNumber[i] = Part<UIButton>(keypad.gameObject, "Btn_Num_" + i);
        keypad.btnSpecial = Parts<UIButton>(keypad.gameObject, "Btn_Special", 3);
        keypad.btnEnter = Part<UIButton>(keypad.gameObject, "Btn_Enter");
        keypad.input_code = Part<UIInput_Event>(keypad.gameObject, "Input");
        SetField(__popup.GetComponent<BuyinPopup>(), "_keypad", keypad);
    }

    // A bet button, hidden until a turn shows it.
    static GameObject BetButton(MonoBehaviour __controller, string __name, string __handler)
    {
        GameObject button = Button(__controller, __name, __handler).gameObject;
        button.SetActive(false);
        return button;
    }

    // A slider button whose click calls the step handler with the button itself.
    static GameObject StepButton(EventBetButtonController __bet, string __name)
    {
        UIButton button = Part<UIButton>(__bet._objSlider, __name);
        Pass(button, __bet, "OnSliderStep", button.gameObject);
        return button.gameObject;
    }

    // The slider's three quick buttons of a kind (name1-3), whose click calls the handler with the button itself.
    static UIQuickBetButton[] QuickButtons(EventBetButtonController __bet, string __name, string __handler)
    {
        UIQuickBetButton[] buttons = new UIQuickBetButton[3];
        for (int i = 0; i < 3; i++)
        {
            UIButton button = Part<UIButton>(__bet._objSlider, __name + (i + 1));
            Pass(button, __bet, __handler, button.gameObject);
            buttons[i] = button.gameObject.AddComponent<UIQuickBetButton>();
            buttons[i]._objActiveBG = Node(button.gameObject, "ActiveBG");
        }
        return buttons;
    }

    // The hand-history popup: the rows' grid, the row prefab (a player's 4 hole cards and the 5 board
    // cards), the left and right buttons and a page button for each of the 5 hands it keeps (named
    // by its page, as the handler reads it).
    static void HandHistory(GameObject __popup)
    {
        HandHistoryPopup popup = __popup.GetComponent<HandHistoryPopup>();
        foreach (string side in new[] { "ToLeft", "ToRight" })
        {
            UIButton arrow = Part<UIButton>(__popup, "Btn_" + side);
            arrow.onClick.Add(new EventDelegate(popup, "OnClick_" + side));
            SetField(popup, "_goBtn" + side, arrow.gameObject);
        }
        SetField(popup, "_grid", Node(__popup, "Grid").transform);
        GameObject row = EngineHost.NewPrefab("itemHandHistory");
        itemHandHistory item = row.AddComponent<itemHandHistory>();
        SetField(item, "_arrSprPCard", Parts<UISprite>(row, "PCard", 4));
        SetField(item, "_arrSprBCard", Parts<UISprite>(row, "BCard", 5));
        SetField(popup, "_refItemHandHistory", item);
        GameObject pages = Node(__popup, "PageGrid");
        pages.AddComponent<UIGrid>();
        GameObject[] buttons = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            buttons[i] = Node(pages, i.ToString());
            buttons[i].AddComponent<UISprite>();
            Pass(buttons[i].AddComponent<UIButton>(), popup, "OnClick_Page", buttons[i]);
        }
        SetField(popup, "_goPageGrid", pages);
        SetField(popup, "_arrGoBtnPage", buttons);
    }

    // The seats: positions per table size (2/3/5/6/9 seats), the player's and the others' seat
    // prefabs, the sit and invite buttons.
    static UserSlot UserSlot(GameObject __game)
    {
        UserSlot slot = Part<UserSlot>(__game, "UserSlot");
        slot.gameObject.AddComponent<ChildPrefabSystem>().listChildPrefabModel.Add(new ChildPrefabSystem.ChildPrefabModel { refPrefab = EngineHost.NewPrefab("FinalTable") });
        slot._objsUserPos = Positions(slot.gameObject, "UserPos");
        slot._ref_Player = SeatPrefab("User(M)", typeof(PlayableUser));
        slot._ref_Enemy = SeatPrefab("User(E)", typeof(EnemyUser));
        GameObject sit = EngineHost.NewPrefab("SitButton");
        sit.AddComponent<TweenPosition>();
        SitButton button = sit.AddComponent<SitButton>();
        // The seat's button (shown, hidden once the seat is taken) sits the player there.
        UIButton sitDown = Part<UIButton>(sit, "Button");
        sitDown.onClick.Add(new EventDelegate(button, "OnSitButtonClick"));
        button._objButton = sitDown.gameObject;
        slot._SitButton = sit;
        slot._refInvite = Prefab("UserInvite", typeof(UserInvite), typeof(TweenPosition));
        return slot;
    }

    // A seat: the card positions, the fold cards.
    static GameObject SeatPrefab(string __name, Type __script)
    {
        GameObject seat = EngineHost.NewPrefab(__name);
        seat.AddComponent<TweenPosition>();
        UserBase user = (UserBase)seat.AddComponent(__script);
        user._trBackCard = new Transform[4];
        user._trOpenCard = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            user._trBackCard[i] = Node(seat, "BackCard" + i).transform;
            user._trOpenCard[i] = Node(seat, "OpenCard" + i).transform;
        }
        for (int i = 0; i < 2; i++)
            user._FoldCard[i] = Node(seat, "FoldCard" + i).AddComponent<Card>();
        // The turn timer (its ring sprite and colour tween) and the two run-it-twice boards' banners, hands and kickers.
        GameObject turn = Node(seat, "TurnKey");
        turn.AddComponent<UISprite>();
        turn.AddComponent<TweenColor>();
        user._TurnKey = turn.AddComponent<UserTurnAniKey>();
        // The turn's pulsing side effect and its water waves.
        UserTurnEffect effect = Part<UserTurnEffect>(seat, "TurnEffect");
        SetField(effect, "_taSideEffect", Part<TweenAlpha>(effect.gameObject, "SideEffect"));
        SetField(effect, "_tsSideEffectScale", effect.transform.Find("SideEffect").gameObject.AddComponent<TweenScale>());
        SetField(effect, "_panelWater", Part<UIPanel>(effect.gameObject, "Water"));
        GameObject[] waves = { Node(effect.gameObject, "Wave0"), Node(effect.gameObject, "Wave1") };
        foreach (GameObject wave in waves)
        {
            wave.AddComponent<UISpriteAnimation>();
            wave.AddComponent<Animation>();
        }
        SetField(effect, "_goWaterWave", waves);
        SetField(effect, "_goWaterGradion", Part<Animation>(effect.gameObject, "Gradation").gameObject);
        user._UserTurnEffect = effect;
        user._RIT_goWinner = new[] { Node(seat, "RITWinner0"), Node(seat, "RITWinner1") };
        user._RIT_sprShowDownHand = Parts<UISprite>(seat, "RITHand", 2);
        user._RIT_lblKicker = Parts<UILabel>(seat, "RITKicker", 2);
        // The emoticon panel and the chat bubbles shown in it (ChatBubble.SetChat).
        user._panelEmoticon = Part<UIPanel>(seat, "PanelEmoticon").gameObject;
        user._ref_BubbleL = Prefab("ChatBubbleL", typeof(ChatBubble));
        user._ref_BubbleR = Prefab("ChatBubbleR", typeof(ChatBubble));
        // The seat's user area: a click asks for the player's profile (the user box).
        Part<UIButton>(seat, "UserArea").onClick.Add(new EventDelegate(user, "OnClickUserArea_Press"));
        if (user is PlayableUser player)
        {
            player.btn_Community = Parts<CommunityBubble>(seat, "Community", 6);
            player.spr_HandRankKind = Parts<UISprite>(seat, "HandRankKind", 2);
        }
        return seat;
    }

    static GameObject CardPrefab(string __name)
    {
        GameObject card = EngineHost.NewPrefab(__name);
        card.AddComponent<Card>();
        return card;
    }

    // A stack of chips: the chip images it shows (BetChip, BetChipAni).
    static GameObject ChipPrefab(string __name, Type __script)
    {
        GameObject chip = EngineHost.NewPrefab(__name);
        Component c = chip.AddComponent(__script);
        GameObject[] images = new GameObject[20];
        for (int i = 0; i < images.Length; i++)
        {
            images[i] = Node(chip, "Chip" + i);
            images[i].AddComponent<UISprite>();
            images[i].AddComponent<TweenPosition>();
        }
        __script.GetField("_goChips").SetValue(c, images);
        return chip;
    }

    // One position object per table size the code maps (2, 3, 5, 6, 9 seats); the seats under
    // each are found by their numbers.
    static GameObject[] Positions(GameObject __parent, string __name)
    {
        GameObject[] positions = new GameObject[5];
        int[] sizes = { 2, 3, 5, 6, 9 };
        for (int i = 0; i < 5; i++)
        {
            positions[i] = Node(__parent, __name + sizes[i]);
            for (int s = 0; s < sizes[i]; s++)
                Node(positions[i], s.ToString());
        }
        return positions;
    }

    static T Part<T>(GameObject __parent, string __name) where T : Component
    {
        return Node(__parent, __name).AddComponent<T>();
    }

    static T[] Parts<T>(GameObject __parent, string __name, int __count) where T : Component
    {
        T[] parts = new T[__count];
        for (int i = 0; i < __count; i++)
            parts[i] = Part<T>(__parent, __name + i);
        return parts;
    }

    static Transform[] Transforms(GameObject __parent, string __name, int __count)
    {
        Transform[] parts = new Transform[__count];
        for (int i = 0; i < __count; i++)
            parts[i] = Node(__parent, __name + i).transform;
        return parts;
    }

    static Texture2D[] Textures(int __count)
    {
        Texture2D[] textures = new Texture2D[__count];
        for (int i = 0; i < __count; i++)
            textures[i] = new Texture2D(1, 1);
        return textures;
    }
}
