// The host's part of MainScene for the tournament jobs (J27-J30): the table screen's tournament parts
// (the tournament row's toggle group, the seats' tournament badges, the rebuy/add-on/re-entry choices, the Sit & Go header with its prize list, the tournament message with its child prefabs, the break
// and Sit & Go waiting popups' prefabs) and the result popup's groups, with blank art.
using System.Reflection;
using UnityEngine;

public partial class PlayerHost
{
    partial void BuildTournament(GameObject[] __screens, GameObject[] __managers)
    {
        GameSceneManager scene = __screens[2].GetComponent<GameSceneManager>();
        SetField(scene, "_refPopupBreakTime", Prefab("PopupBreakTime", typeof(PopupBreakTime), typeof(UIPanel)));
        SetField(scene, "_refPopupWaitingQuarevan", Prefab("PopupWaitingQuarevan", typeof(PopupWaitingQuarevan), typeof(UIPanel)));

        // The tournament message: its three child prefabs in the order TournamentGameUI.Start takes
        // them (message, blind-up, situation animation); the message's radio object holds a part per
        // E_UIIndex.
        GameObject game = scene.refBaseGameScene;
        TournamentGameUI message = Part<TournamentGameUI>(game, "TournamentGameUI");
        ChildPrefabSystem parts = message.gameObject.AddComponent<ChildPrefabSystem>();
        GameObject msg = Prefab("TournamentMessage", typeof(TournamentMessage));
        SetField(msg.AddComponent<UIRadioObject>(), "_arrGoRadioObject", new[] { Child(msg, "TableBalancing"), Child(msg, "Small"), Child(msg, "Large") });
        foreach (GameObject prefab in new[] { msg, Prefab("TournamentBlindUp", typeof(TournamentBlindUp)), Prefab("TournamentSituationallyMsg", typeof(TournamentSituationallyMsgAnimController), typeof(Animation), typeof(UIRadioObject)) })
            parts.listChildPrefabModel.Add(new ChildPrefabSystem.ChildPrefabModel { refPrefab = prefab, trsParent = message.transform });

        // The Sit & Go header: a prize label (on its row) for each place of the largest game (9 seats).
        UI_SitAndGo sitAndGo = Part<UI_SitAndGo>(game, "SitAndGo");
        // Its header, hidden until InitUI shows it at a Sit & Go table (a cash table's disconnect then leaves it be).
        GameObject header = Child(sitAndGo.gameObject, "Header");
        header.SetActive(false);
        SetField(sitAndGo, "_objHeader", header);
        sitAndGo._lblListPrize = new UILabel[9];
        for (int i = 0; i < sitAndGo._lblListPrize.Length; i++)
            sitAndGo._lblListPrize[i] = Part<UILabel>(Child(sitAndGo.gameObject, "PrizeRow" + i), "Prize");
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
            badges.GetComponent<TournamentBadgeController>()._arrGoBadge = new[] { Child(badges, "ChipLeader"), Child(badges, "TableBoss"), Child(badges, "TableKiller") };
            SetField(seat.GetComponent<UserBase>(), "_cpmTournamentSituationallyMsgIconController", new ChildPrefabSystem.ChildPrefabModel { refPrefab = badges, trsParent = seat.transform });
        }

        // The tournament list's row holds its double and ticket toggles in a group (Update_MoreInfo
        // hides the group).
        View_Main lobby = LobbyPart(__screens[1].GetComponent<LobbyScene>(), 0, typeof(MainController)).GetComponent<View_Main>();
        GameObject row = lobby._tournaListController.ref_ListItem;
        GameObject toggles = Node(row, "Toggles");
        foreach (string toggle in new[] { "_toggle_Double", "_toggle_Ticket" })
            ((UIToggle)typeof(Item_Tournament).GetField(toggle, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(row.GetComponent<Item_Tournament>())).transform.SetParent(toggles.transform, false);

        // The result popup's groups, as SetSubGroup picks them: places 1-3, a prize beyond, no prize.
        PopupManager popups = System.Array.Find(__managers, m => m.name == "PopupManager").GetComponent<PopupManager>();
        GameObject result = popups._tournamentResultPopup.gameObject;
        GameObject[] groups = new GameObject[5];
        for (int i = 0; i < groups.Length; i++)
            groups[i] = Part<TournamentResultSubGroup>(result, "SubGroup" + i).gameObject;
        SetField(popups._tournamentResultPopup, "_arrSubGroup", groups);

        // The rebuy, add-on and re-entry popups' choices (double, ticket, OK): each radio object holds
        // its off and on parts, which a choice steps through.
        foreach (Component popup in new Component[] { popups._tournamentRebuyPopup, popups._tournamentAddOnPopup, popups._tournamentReEntryPopup })
            for (System.Type t = popup.GetType(); t != typeof(PopupBase); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.FieldType == typeof(UIRadioObject) && f.GetValue(popup) is UIRadioObject choice)
                        SetField(choice, "_arrGoRadioObject", new[] { Child(choice.gameObject, "Off"), Child(choice.gameObject, "On") });
    }
}
