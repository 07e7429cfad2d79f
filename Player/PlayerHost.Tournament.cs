// The host's part of MainScene for the tournament jobs (J25, J27-J30): the table screen's tournament parts
// (the tournament row's toggle group, the Sit & Go row's ticket toggle, the seats'
// tournament badges, the table's tournament info and add-on buttons, the rebuy/add-on/re-entry choices and
// OK buttons, the Sit & Go header with its prize list, the tournament message with its child prefabs, the
// break popup's prefab and the Sit & Go waiting popup's with its buttons and card-matching game), the
// result popup's groups and buttons, the table's tournament detail's ranking and prize lists, and the
// ticket list's row with its tournament list button, with blank art.
using System.Reflection;
using UnityEngine;

public partial class PlayerHost
{
    partial void BuildTournament(GameObject[] __screens, GameObject[] __managers)
    {
        GameSceneManager scene = __screens[2].GetComponent<GameSceneManager>();
        SetField(scene, "_refPopupBreakTime", Prefab("PopupBreakTime", typeof(PopupBreakTime), typeof(UIPanel)));
        // The Sit & Go waiting popup: its center menu's card-matching button, its top menu's back
        // button and the restart question's (hidden) OK, restart and close buttons; the card-matching
        // game (shown with the top menu), its card and its tooltip button.
        GameObject waitingPrefab = Prefab("PopupWaitingQuarevan", typeof(PopupWaitingQuarevan), typeof(UIPanel));
        SetField(scene, "_refPopupWaitingQuarevan", waitingPrefab);
        PopupWaitingQuarevan waiting = waitingPrefab.GetComponent<PopupWaitingQuarevan>();
        waiting._goRestart.SetActive(false);
        foreach ((GameObject parent, string handler) in new[] { (waiting._goCenterMenu, "onClickCardMatching"), (waiting._goTopMenu, "onClickBackTable"),
            (waiting._goRestart, "onClickOK"), (waiting._goRestart, "onClickRestart"), (waiting._goRestart, "closeRestartPopup") })
            Part<UIButton>(parent, "Btn_" + handler).onClick.Add(new EventDelegate(waiting, handler));
        WaitingQuarevan_MiniGame cards = (WaitingQuarevan_MiniGame)FieldOf(waiting, "miniGame");
        waiting._goMiniGame = cards.gameObject;
        SetField(cards, "miniGameCard", Prefab("WaitingQuarevan_MiniGameCard", typeof(WaitingQuarevan_MiniGameCard), typeof(UIWidget)).GetComponent<WaitingQuarevan_MiniGameCard>());
        Button(cards, "Btn_ToolTip", "OnClick_ToolTip");

        // The tournament message: its three child prefabs in the order TournamentGameUI.Start takes
        // them (message, blind-up, situation animation); the message's radio object holds a part per
        // E_UIIndex.
        GameObject game = scene.refBaseGameScene;
        TournamentGameUI message = Part<TournamentGameUI>(game, "TournamentGameUI");
        ChildPrefabSystem parts = message.gameObject.AddComponent<ChildPrefabSystem>();
        GameObject msg = Prefab("TournamentMessage", typeof(TournamentMessage));
        SetField(msg.AddComponent<UIRadioObject>(), "_arrGoRadioObject", new[] { Node(msg, "TableBalancing"), Node(msg, "Small"), Node(msg, "Large") });
        foreach (GameObject prefab in new[] { msg, Prefab("TournamentBlindUp", typeof(TournamentBlindUp)), Prefab("TournamentSituationallyMsg", typeof(TournamentSituationallyMsgAnimController), typeof(Animation), typeof(UIRadioObject)) })
            parts.listChildPrefabModel.Add(new ChildPrefabSystem.ChildPrefabModel { refPrefab = prefab, trsParent = message.transform });

        // The Sit & Go header: a prize label (on its row) for each place of the largest game (9 seats).
        UI_SitAndGo sitAndGo = Part<UI_SitAndGo>(game, "SitAndGo");
        // Its header, hidden until InitUI shows it at a Sit & Go table (a cash table's disconnect then leaves it be).
        GameObject header = Node(sitAndGo.gameObject, "Header");
        header.SetActive(false);
        SetField(sitAndGo, "_objHeader", header);
        sitAndGo._lblListPrize = new UILabel[9];
        for (int i = 0; i < sitAndGo._lblListPrize.Length; i++)
            sitAndGo._lblListPrize[i] = Part<UILabel>(Node(sitAndGo.gameObject, "PrizeRow" + i), "Prize");
        foreach (BaseGame b in game.GetComponents<BaseGame>())
        {
            b._goTournamentMsg = message;
            b._SitAndGo = sitAndGo;
        }

        // Each seat's tournament badges (chip leader, table boss, table killer), a child prefab it makes on Start.
        UserSlot slot = game.GetComponent<HoldemGame>()._goUserSlot;
        foreach (GameObject seat in new[] { slot._ref_Player, slot._ref_Enemy })
        {
            GameObject badges = Prefab("TournamentBadge", typeof(TournamentBadgeController));
            badges.GetComponent<TournamentBadgeController>()._arrGoBadge = new[] { Node(badges, "ChipLeader"), Node(badges, "TableBoss"), Node(badges, "TableKiller") };
            SetField(seat.GetComponent<UserBase>(), "_cpmTournamentSituationallyMsgIconController", new ChildPrefabSystem.ChildPrefabModel { refPrefab = badges, trsParent = seat.transform });
        }

        // The tournament list's row holds its double and ticket toggles in a group (Update_MoreInfo
        // hides the group).
        View_Main lobby = LobbyPart(__screens[1].GetComponent<LobbyScene>(), 0, typeof(MainController)).GetComponent<View_Main>();
        GameObject row = lobby._tournaListController.ref_ListItem;
        GameObject toggles = Node(row.transform.GetChild(0).gameObject, "Toggles");
        foreach (string toggle in new[] { "_toggle_Double", "_toggle_Ticket" })
            ((UIToggle)typeof(Item_Tournament).GetField(toggle, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(row.GetComponent<Item_Tournament>())).transform.SetParent(toggles.transform, false);

        // The Sit & Go row's ticket toggle tells the row of its change (its buy-in label then says "ticket").
        item_SitAndGo sitAndGoRow = lobby._sitandgoListController.ref_ListItem.GetComponent<item_SitAndGo>();
        ((UIToggle)FieldOf(sitAndGoRow, "_togCheckTicket")).onChange.Add(new EventDelegate(sitAndGoRow, "OnToggleTicket"));

        // The table's tournament info (shown at a tournament's table): a press tells the kept game (BaseGame.OnClickTournaInfo).
        UIButtonMessage info = Part<UIButtonMessage>(game, "TournaInfo");
        info.target = game;
        info.functionName = "OnClickTournaInfo";
        foreach (BaseGame b in game.GetComponents<BaseGame>())
            b._objTournaInfo = info.gameObject;
        // The table UI's add-on button (shown while the add-on is offered) opens the add-on popup.
        EventBetButtonController bet = __screens[2].GetComponent<GameSceneManagerAddOn>().listChildPrefabModel[0].refPrefab.GetComponent<GameUI>().eventBetController;
        bet._objAddOn = BetButton(bet, "AddOn", "OnAddonButton");

        // The result popup's groups, as SetSubGroup picks them: places 1-3, a prize beyond, no prize;
        // each group's again and re-entry buttons, and the popup's OK.
        PopupManager popups = System.Array.Find(__managers, m => m.name == "PopupManager").GetComponent<PopupManager>();
        TournamentResultPopup result = (TournamentResultPopup)popups._tournamentResultPopup;
        GameObject[] groups = new GameObject[5];
        for (int i = 0; i < groups.Length; i++)
        {
            TournamentResultSubGroup group = Part<TournamentResultSubGroup>(result.gameObject, "SubGroup" + i);
            group._goBtnAgain.AddComponent<UIButton>().onClick.Add(new EventDelegate(result, "OnClick_Again"));
            group._goBtnReEntry.AddComponent<UIButton>().onClick.Add(new EventDelegate(result, "OnClick_ReEntry"));
            groups[i] = group.gameObject;
        }
        SetField(result, "_arrSubGroup", groups);
        Button(result, "Btn_OK", "OnClick_Ok");

        // The rebuy, add-on and re-entry popups' choices (double, ticket, OK), shown (the popup hides
        // what it does not offer): each radio object holds its off and on parts, which a choice steps through.
        foreach (Component popup in new Component[] { popups._tournamentRebuyPopup, popups._tournamentAddOnPopup, popups._tournamentReEntryPopup })
            for (System.Type t = popup.GetType(); t != typeof(PopupBase); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.FieldType == typeof(UIRadioObject) && f.GetValue(popup) is UIRadioObject choice)
                    {
                        choice.gameObject.SetActive(true);
                        SetField(choice, "_arrGoRadioObject", new[] { Node(choice.gameObject, "Off"), Node(choice.gameObject, "On") });
                    }
        // A press on a choice calls its handler; the OK button (the one the popup disables once it
        // has asked) calls the popup's OK; the add-on's and the re-entry's OK radio shows it (0) or the
        // get-chips button (1, the re-entry's own, whose click the popup sets).
        TournamentRebuyPopup rebuy = (TournamentRebuyPopup)popups._tournamentRebuyPopup;
        Choice(rebuy, "_roDoubleRebuy", "OnClickDoubleRebuy");
        Choice(rebuy, "_roUseTicket", "OnClickUseTikcet");
        SetField(rebuy, "_arrBtnOkButton", new[] { Button(rebuy, "Btn_OK", "OnClick_OkButton") });
        TournamentAddOnPopup addOn = (TournamentAddOnPopup)popups._tournamentAddOnPopup;
        Choice(addOn, "_roUseTicket", "OnClickUseTikcet");
        UIRadioObject addOnOk = (UIRadioObject)FieldOf(addOn, "_roOkButton_AddOn_GetChip");
        UIButton addOnButton = Button(addOn, "Btn_AddOn", "OnClick_OkButton");
        addOnButton.transform.SetParent(addOnOk.transform, false);
        UIButton getChip = Button(addOn, "Btn_GetChip", "OnClick_GetChip");
        getChip.transform.SetParent(addOnOk.transform, false);
        SetField(addOnOk, "_arrGoRadioObject", new[] { addOnButton.gameObject, getChip.gameObject });
        SetField(addOn, "_arrBtnOkButton", new[] { addOnButton });
        TournamentReEntryPopup reEntry = (TournamentReEntryPopup)popups._tournamentReEntryPopup;
        Choice(reEntry, "_roDoubleReEntry", "OnClick_DoubleReEntry");
        Choice(reEntry, "_roUseTicket", "OnClick_UseTicket");
        UIRadioObject reEntryOk = (UIRadioObject)FieldOf(reEntry, "_roOkButton_ReEntry_GetChip");
        UIButton reEntryButton = Button(reEntry, "Btn_ReEntry", "OnClick_OkButton");
        reEntryButton.transform.SetParent(reEntryOk.transform, false);
        GameObject reEntryGetChip = (GameObject)FieldOf(reEntry, "_go_ReEntry_GetChip");
        reEntryGetChip.AddComponent<UIButton>();
        SetField(reEntryOk, "_arrGoRadioObject", new[] { reEntryButton.gameObject, reEntryGetChip });
        SetField(reEntry, "_arrBtnOkButton", new[] { reEntryButton });

        // The ticket list popup's ticket area (where the popup finds it) and its row: the row's list
        // button lists the tournaments that its ticket pays for.
        GameObject area = popups._ticketListPopup.gameObject;
        foreach (string part in "Anchor(Bottom)/Popup_Container(NonAnchored)/panelListArea/trMove/TicketListArea".Split('/'))
            area = Node(area, part);
        GameObject ticketRow = Prefab("itemTicketListArea", typeof(itemTicketListArea));
        Part<UIButton>(Node(ticketRow, "Grp_Label"), "btn_Info").onClick.Add(new EventDelegate(ticketRow.GetComponent<itemTicketListArea>(), "OnClickInfo"));
        Script<TicketListArea>(area)._refItem = ticketRow.GetComponent<itemTicketListArea>();

        // The table's tournament detail: its players' ranking list, and its prize list's row prefab
        // and grid (the list's first child model).
        SetField(popups._tournamentDetailInfoPopup, "_scrViewRanking", WrapperList<TournamentDetailInfoScrollView_Ranking>(popups._tournamentDetailInfoPopup.gameObject, typeof(TournamentDetailInfoScrollItem_Ranking)));
        TournamentDetailInfoScrollView_PrizePool pool = (TournamentDetailInfoScrollView_PrizePool)FieldOf(popups._tournamentDetailInfoPopup, "_scrViewPrizePool");
        pool.gameObject.AddComponent<UIScrollView>();
        GameObject grid = Node(pool.gameObject, "Grid");
        grid.AddComponent<UIGrid>();
        pool.gameObject.AddComponent<ChildPrefabSystem>().listChildPrefabModel.Add(new ChildPrefabSystem.ChildPrefabModel
            { refPrefab = Prefab("PrizePoolRow", typeof(TournamentDetailInfoScrollItem_PrizePool), typeof(UISprite)), trsParent = grid.transform, bCreateOnAwake = false });
    }

    // A choice of a popup (its radio object): a press on it calls the popup's handler.
    static void Choice(MonoBehaviour __popup, string __radio, string __handler)
    {
        ((UIRadioObject)FieldOf(__popup, __radio)).gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(__popup, __handler));
    }
}
