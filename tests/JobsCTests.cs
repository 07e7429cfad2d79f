using System;
using System.Linq;
using System.Reflection;
using Xunit;

// Jobs J22-J29 (own and private rooms, quick play, Sit & Go, tournaments) run through the program
// against the server stand-in (default account player1, 1000000 chips). J25 (OFC) is listed by no
// lobby tab: its test reaches the OFC tournament by the ticket list. J26 (seven-card) is reached by no code path: no test.
public class JobsCTests
{
    // J22: in the gold lobby (the account holds gold), the Omaha tab's create-table popup makes a
    // secret Omaha room (the gold Omaha stake picked from its stake list, password 4321): the stand-in opens it as a table of its
    // two seats and the maker enters it (the table's top notice tells the seed money); back in the
    // lobby (via the Hold'em tab) the room is listed, a wrong password is refused and the right one joins it.
    [Fact]
    public void J22_AnOwnSecretRoomIsMadeListedAndJoinedWithItsPassword()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby(beforeLobby: () => run.Server.FindAccount("player1").Gold = 300000L);
            run.Run(() => false, 60);
            Press(run, ProgramRun.Field(run.Controller("BottomController").viewBase, "_btnLand"));
            run.Run(() => false, 60);
            GoldTab(run, 1);
            Assert.True(run.RunUntilServerSaw("packet 20482/8193"));
            run.Run(() => false, 20);
            Press(run, ProgramRun.Field(run.GoldController("GoldBottomController").viewBase, "_BtnMakeTable"));
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = run.Find("MakeRoomPopup")) != null, 10));
            run.Run(() => false, 2);
            // The stake button opens the closed stake list; a stake picked is set and closes it.
            dynamic list = ProgramRun.Field(popup, "_obj_Buyin_List_Root");
            Assert.False((bool)list.activeSelf);
            run.Click(ProgramRun.Field(popup, "_btn_Buyin"));
            dynamic stakes = ProgramRun.Field(popup, "_grid_Buyin_List").transform;
            Assert.True(run.Run(() => (bool)list.activeSelf && (int)stakes.childCount > 0, 10));
            run.Click(stakes.GetChild(0));                              // the one gold Omaha stake, $ 5
            Assert.True(run.Run(() => !(bool)list.activeSelf, 10));
            Assert.Equal(5000L, (long)ProgramRun.Field(popup, "_selected_Buyin"));
            Assert.Equal("$ 5", (string)ProgramRun.Field(popup, "_lbl_Buyin_Money").text);
            ProgramRun.Field(popup, "_input_Password").value = "4321";
            run.Click(ProgramRun.Field(popup, "_btn_OK"));
            Assert.True(run.Run(() => run.OpenScene == "OmahaGame", 300));
            // The two-seat room's toast shows its heads-up key (as the code spells it, its space included).
            dynamic toast = null;
            Assert.True(run.Run(() => (toast = run.Find("Toast")) != null, 60));
            Assert.Equal("STRING_HEADSUP_WATCHING_GETOUT ", (string)ProgramRun.Field(toast, "_lbl").text);
            dynamic room = Rooms(run)[0];
            Assert.Equal(25, (int)room.SINo);                            // gold Omaha
            Assert.Equal(2501, (int)room.OptionNo);
            Assert.Equal("4321", (string)room.Password);
            Assert.Equal(8, (int)room.OptionType);                       // the password bit
            dynamic notice = run.Find("GameSceneManager").gameUI._objTopNotification;     // a private room's seed notice at the top
            Assert.True(run.Run(() => (string)notice.lbl_NotifLabel.text == "FRIENDMATCH_ALERT 1.75K" && (bool)notice.spr_NotifBg.gameObject.activeInHierarchy, 60));
            // A gold room (of two seats) buys in in gold (the free seat's button, the buy-in popup's OK) and pays the seat's gold back at leaving.
            dynamic account = run.Server.FindAccount("player1");
            dynamic buyin = run.Sit(1, 2);                              // two seats: the house's and this one
            run.Run(() => false, 2);
            run.Click(ProgramRun.Field(buyin, "_btn_OK"));
            Assert.True(run.RunUntilServerSaw("packet 19/53"));
            long paid = BitConverter.ToInt64(run.Packets(19, 53).FirstOrDefault(), 11);
            Assert.True(run.Run(() => (long)account.Gold == 300000L - paid, 100));
            Assert.Equal(1000000L, (long)account.Money);

            run.LeaveTable();
            Assert.InRange((long)account.Gold, 300000L - paid + 1, 300000L);
            Assert.Equal(1000000L, (long)account.Money);
            run.Run(() => false, 40);
            // Back in the lobby the chips read as chips again, not at the gold room's scale.
            Assert.True(run.Run(() => (string)ProgramRun.Field(ProgramRun.Field(run.Find("LobbyScene"), "_ProfileInfo"), "_lblGoodsDown").text == "$ 10M", 60));
            // The Hold'em tab hides the Omaha list; back on the Omaha tab its row is made while the list is still hidden.
            GoldTab(run, 0);
            run.Run(() => false, 40);
            GoldTab(run, 1);
            dynamic rows = null;
            Assert.True(run.Run(() => (rows = ProgramRun.Field(run.GoldController("GoldCenterController").viewBase, "_arrSuperScrollListWrapper")[1].transform).childCount == 1
                && rows.GetChild(0).GetChild(0).gameObject.activeInHierarchy, 100));      // the list has slid in
            dynamic row = rows.GetChild(0).GetComponent(run.Type("Item_GoldOmaha"));
            Assert.Equal((int)room.TableNo, (int)row.GetTableNumber());
            ProgramRun.Field(row, "_Btn_Join").SendMessage("OnClick");
            dynamic secret = null;
            Assert.True(run.Run(() => (secret = run.Find("SecretRoomPassword_Popup")) != null, 60));
            run.Run(() => false, 2);
            ProgramRun.Field(secret, "_input_Password").value = "1111";
            run.Click(ProgramRun.Field(secret, "_btn_OK"));
            run.Run(() => false, 10);
            Assert.True((bool)ProgramRun.Field(secret, "_is_PasswordWrong"));
            Assert.Null(run.Packets(17, 1).FirstOrDefault());
            ProgramRun.Field(secret, "_input_Password").value = "4321";
            run.Click(ProgramRun.Field(secret, "_btn_OK"));
            Assert.True(run.Run(() => run.OpenScene == "OmahaGame", 300));
            byte[] connect = run.Packets(17, 1).FirstOrDefault();
            Assert.Equal((int)room.TableNo, BitConverter.ToUInt16(connect, 18));
            Assert.Equal("4321", ProgramRun.Ascii(connect, 20, 26));
        }
    }

    // J23: the sub-menu's social button, private-match tab: "create" (limits from the web, the daily
    // loss check) opens a free room, a table of nine seats whose join code the table shows; back in
    // the lobby a wrong code is refused and the room's code joins it.
    [Fact]
    public void J23_APrivateMatchIsMadeAndJoinedByItsCode()
    {
        using (var run = new ProgramRun())
        {
            StartWithTableOptions(run);
            dynamic page = OpenPrivateMatch(run);
            run.Click(page.btn_create);
            Assert.True(run.RunUntilServerSaw("userDailyLossLimitRemainCntGet.asp?usn=1001"));
            Assert.True(run.Run(() => run.OpenScene == "HoldemGame", 300));
            dynamic room = Rooms(run)[0];
            int code = (int)room.Code;
            Assert.InRange(code, 10000, 99999);
            Assert.Equal(32, (int)room.OptionType);                      // a free room
            Assert.True(run.Run(() => run.Find("UserSlot") != null && ProgramRun.Field(run.Find("UserSlot"), "lSit").Count == 9, 100));   // its nine seats
            Assert.True(run.Run(() => run.Find("SocialManager") != null && (int)run.Find("SocialManager").GetRoomPw() == code, 60));

            run.LeaveTable();
            run.Run(() => false, 30);
            page = OpenPrivateMatch(run);
            page.input_code.value = (code == 99999 ? 10000 : code + 1).ToString();
            run.Click(page.btn_join);
            Assert.True(run.RunUntilServerSaw("packet 20485/24609"));
            dynamic toast = null;
            Assert.True(run.Run(() => (toast = run.Find("Toast")) != null, 30));
            Assert.Equal("STRING_POPUP_SOCIAL_PRIVATE_ALERT_ERROR_WORNG_NUMBER", (string)ProgramRun.Field(toast, "_lbl").text);
            Assert.Equal("Lobby", run.OpenScene);
            page.input_code.value = code.ToString();
            run.Click(page.btn_join);
            Assert.True(run.Run(() => run.OpenScene == "HoldemGame", 300));
            Assert.Equal((int)room.TableNo, BitConverter.ToUInt16(run.Packets(17, 1).FirstOrDefault(), 18));
        }
    }

    // The private-match page of the social popup, opened by the sub-menu's social button and its tab.
    static dynamic OpenPrivateMatch(ProgramRun run)
    {
        run.PressSubMenu("_btnSocial");
        dynamic social = null;
        Assert.True(run.Run(() => (social = run.Find("SocialPopup")) != null, 30));
        run.Run(() => false, 3);
        run.Click(social.btn_toggle_private);
        Assert.True(run.Run(() => (string)social.social_private._lblBuyinMoney.text != "", 60));
        return social.social_private;
    }

    // J24: quick play with no saved setting opens the setting popup; each step of its slider saves
    // that step's stake of the chosen game (the lobby's six Hold'em, Sit & Go and Omaha stakes, lowest
    // first). Omaha's last step (option 302) started, it joins that Omaha table; back in the lobby
    // the setting button reopens the popup, whose plus and minus step the stake, and quick play joins
    // the saved Omaha table at once.
    [Fact]
    public void J24_QuickPlaySavesTheChosenOmahaSettingAndJoinsItsTable()
    {
        using (var run = new ProgramRun())
        {
            StartWithTableOptions(run);
            // The popup starts on Hold'em, whose stakes the lobby's first tab has asked for.
            Assert.True(run.Run(() => run.Packets(20490, 45059).Any(p => p[10] == 1), 100));
            run.Run(() => false, 10);
            dynamic button = ProgramRun.Field(run.Controller("BottomController").viewBase, "_btnQuickPlay");
            Press(run, button);
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = run.Find("GameQuickStart")) != null, 10));
            run.Run(() => false, 3);
            foreach ((string kind, int siNo, int[] options) in new[] { ("STRING_HOLDEM_U", 1, new[] { 103, 104, 105, 106, 101, 102 }),
                ("STRING_SITANDGO_U", 16, new[] { 3, 5, 13, 15, 9, 19 }), ("STRING_OMAHA_U", 3, new[] { 303, 304, 305, 306, 301, 302 }) })
            {
                popup.GameKindPopupList.value = kind;
                Assert.Equal(siNo, (int)run.Prefs("GetInt", "GameQuickStart_bSINo"));
                for (int step = 0; step < options.Length; step++)
                {
                    popup.sliderUI.value = step * 0.2f;                    // the slider dragged to the step
                    Assert.Equal(options[step], (int)run.Prefs("GetInt", "GameQuickStart_wOptionNo"));
                }
            }
            run.Click(popup.btnOk);
            Assert.True(run.Run(() => run.OpenScene == "OmahaGame", 300));
            Assert.Equal(302, BitConverter.ToUInt16(run.Packets(17, 1).FirstOrDefault(), 18));

            run.LeaveTable();
            run.Run(() => false, 30);
            // The setting button reopens the popup, under its feature explainer (ended by its skip), on Omaha at
            // the step its last close kept (the table's opening closed it unasked: the first, 303); the plus
            // steps the stake up (304), the minus back (303), and closing keeps it.
            popup = ReopenQuickStart(run);
            Assert.Equal(303, (int)run.Prefs("GetInt", "GameQuickStart_wOptionNo"));
            run.Click(popup.transform.Find("btnPlus"));
            Assert.Equal(304, (int)run.Prefs("GetInt", "GameQuickStart_wOptionNo"));
            run.Click(popup.transform.Find("btnMinus"));
            Assert.Equal(303, (int)run.Prefs("GetInt", "GameQuickStart_wOptionNo"));
            run.BackKey();
            Assert.True(run.Run(() => run.Find("GameQuickStart") == null, 60));
            int joins = run.ServerSawCount("packet 20490/45061");
            Press(run, ProgramRun.Field(run.Controller("BottomController").viewBase, "_btnQuickPlay"));
            Assert.True(run.Run(() => run.ServerSawCount("packet 20490/45061") > joins, 100));
            Assert.Equal(303, BitConverter.ToUInt16(run.Packets(20490, 45061).LastOrDefault(), 11));
            Assert.True(run.Run(() => run.OpenScene == "OmahaGame", 300));
            // The seat kept for the player at the table left unseated went with that table.
            run.Run(() => false, 10);
            Assert.Single((object[])run.EngineType("Object").GetMethod("FindObjectsOfType", new[] { typeof(Type) }).Invoke(null, new object[] { run.Type("PlayableUser") }));
        }
    }

    // J24, short of chips: with 30,000 the popup's highest Hold'em stake (seed 500, 40,000 to sit,
    // option 102) offers chips instead of the start; saved, quick play asks for chips and joins no table.
    [Fact]
    public void J24_QuickPlayShortOfChipsJoinsNoTable()
    {
        Environment.SetEnvironmentVariable("STUB_MONEY", "30000");
        try
        {
            using (var run = new ProgramRun())
            {
                StartWithTableOptions(run);
                Assert.True(run.Run(() => run.Packets(20490, 45059).Any(p => p[10] == 1), 100));
                run.Run(() => false, 10);
                Press(run, ProgramRun.Field(run.Controller("BottomController").viewBase, "_btnQuickPlay"));
                dynamic popup = null;
                Assert.True(run.Run(() => (popup = run.Find("GameQuickStart")) != null, 10));
                run.Run(() => false, 3);
                popup.sliderUI.value = 1f;                                 // the slider dragged to its last step
                Assert.Equal(102, (int)run.Prefs("GetInt", "GameQuickStart_wOptionNo"));
                Assert.Contains("STRING_POPUP_TOURNAMENT_ADDON_GETCHIP_BUTTON", (string)popup.lblOk.text);
                run.BackKey();
                Assert.True(run.Run(() => run.Find("GameQuickStart") == null, 60));
                // Reopened by the setting button (its explainer skipped), at that last step: its stake and buy-in show.
                popup = ReopenQuickStart(run);
                dynamic money = run.Find("GameManager");
                dynamic chips = Enum.ToObject(run.Type("Define+eMoneyType"), 0);
                Assert.Equal(money.ToStringMoney(500L, chips, true, false, true) + "/" + money.ToStringMoney(1000L, chips, true, false, true), (string)popup.lblBuyInContents.text);
                Assert.Equal(money.ToStringMoney(40000L, chips, true, false, true), (string)popup.lblBuyIn.text);
                run.BackKey();
                Assert.True(run.Run(() => run.Find("GameQuickStart") == null, 60));
                Press(run, ProgramRun.Field(run.Controller("BottomController").viewBase, "_btnQuickPlay"));
                dynamic message = null;
                Assert.True(run.Run(() => (message = run.Find("CommonPopup")) != null, 60));
                Assert.Equal("STRING_TN_MONEY", (string)message.lblMessage.text);
                run.Run(() => false, 30);
                Assert.False(run.ServerSaw("packet 20490/45061"));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_MONEY", null);
        }
    }

    // J24, short of chips (30,000) with a Sit & Go ticket: the Sit & Go stake that the ticket pays
    // (10,000) offers it, and picked it starts; then on Hold'em at its highest stake (40,000 to sit)
    // the popup offers chips instead of the start, and its button joins no table.
    [Fact]
    public void J24_ASitAndGoTicketPickedDoesNotStartAHoldemStakeShortOfChips()
    {
        Environment.SetEnvironmentVariable("STUB_MONEY", "30000");
        try
        {
            using (var run = new ProgramRun())
            {
                StartWithTableOptions(run);
                run.Server.FindAccount("player1").Tickets[1001] = 1;          // a ticket of 10,000
                run.PressSubMenu("_btnTicket");                              // the ticket list asks for the account's tickets
                Assert.True(run.Run(() => run.Static("LobbyManager", "Instance")._listTicket.Count == 1, 100));
                run.BackKey();
                Assert.True(run.Run(() => run.Find("TicketListPopup") == null, 60));
                Press(run, ProgramRun.Field(run.Controller("BottomController").viewBase, "_btnQuickPlay"));
                dynamic popup = null;
                Assert.True(run.Run(() => (popup = run.Find("GameQuickStart")) != null, 10));
                run.Run(() => false, 3);
                popup.GameKindPopupList.value = "STRING_SITANDGO_U";
                popup.sliderUI.value = 0.2f;                               // the second step: option 5, 10,000
                Assert.Equal(5, (int)run.Prefs("GetInt", "GameQuickStart_wOptionNo"));
                Assert.Equal(1, (int)popup.BuyInPopupList.items.IndexOf("STRING_TICKET_U"));   // the ticket entry after the money
                popup.BuyInPopupList.value = "STRING_TICKET_U";
                Assert.Contains("STRING_QUICKSTART_START", (string)popup.lblOk.text);
                popup.GameKindPopupList.value = "STRING_HOLDEM_U";
                popup.sliderUI.value = 1f;                                 // the last step: option 102
                Assert.Equal(102, (int)run.Prefs("GetInt", "GameQuickStart_wOptionNo"));
                Assert.Contains("STRING_POPUP_TOURNAMENT_ADDON_GETCHIP_BUTTON", (string)popup.lblOk.text);
                run.Click(popup.btnOk);
                run.Run(() => false, 60);
                Assert.False(run.ServerSaw("packet 20490/45061"));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_MONEY", null);
        }
    }

    // J25: no lobby list shows an OFC table (the client's filters keep kind 6 out); the ticket list
    // lists what a ticket pays for. With an OFC ticket (20000) given, its row's tournament list shows
    // the OFC tournament; its join and the confirm register by the ticket (spent), and the start
    // notice (kind 106) connects the player to the tournament's OFC table (9003), seated against the
    // house. The player asks to sit out by the away toggle and sorts the dealt five by the hand's
    // sort buttons; it places each turn's cards with the auto-move and confirm buttons, the
    // stand-in scores the thirteen-card boards row by row, and the table closes: a first place
    // (not behind the house) wins the prize (50000), and the client is back in the lobby.
    [Fact]
    public void J25_AnOfcTournamentByTicketIsPlacedAndScored()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            dynamic account = run.Server.FindAccount("player1");
            account.Tickets[20000] = 1;
            run.PressSubMenu("_btnTicket");
            dynamic row = null;
            Assert.True(run.Run(() => (row = TicketRow(run, 20000L)) != null && (bool)ProgramRun.Field(row, "_btnList").isEnabled, 200));
            run.Click(ProgramRun.Field(row, "_btnList"));                    // the row's tournament list button
            dynamic tourna = null;
            Assert.True(run.Run(() => (tourna = run.Find("itemTournaListArea")) != null, 100));
            run.Run(() => false, 5);
            Assert.Equal(9003, (int)tourna.nTournaNo);
            run.Click(ProgramRun.Field(tourna, "_btnJoin"));
            dynamic confirm = ProgramRun.Field(run.Find("TicketListPopup"), "_TicketRegPopup");
            run.Click(ProgramRun.Field(confirm, "_btnOK"));
            Assert.True(run.Run(() => run.OpenScene == "OFC", 600), "open scene " + run.OpenScene);
            Assert.False(account.Tickets.ContainsKey(20000));
            Assert.Equal(new[] { 9003 }, ((System.Collections.Generic.List<int>)account.Registrations).ToArray());
            long money = (long)account.Money;
            dynamic game = null;
            Assert.True(run.Run(() => (game = run.Find("OFCGame")) != null && (int)game.bMySeat == 1, 100));
            dynamic buttons = game._ButtonController;
            // The away toggle asks to sit out (4102/258); the table's answer shows the away panel,
            // whose tea reason is told to the table (19/81: type 0, reason 3).
            Assert.True(run.Run(() => (bool)buttons._tglAway.gameObject.activeInHierarchy, 100));
            run.Run(() => false, 2);
            Assert.False((bool)buttons._tpAway.gameObject.activeSelf);
            run.Click(buttons._tglAway);
            Assert.True(run.RunUntilServerSaw("packet 4102/258", 60));
            Assert.Equal(new byte[] { 2, 1 }, run.Packets(4102, 258).LastOrDefault().Skip(10).Take(2).ToArray());
            Assert.True(run.Run(() => (bool)buttons._tpAway.gameObject.activeSelf, 60));
            run.Click(buttons._tpAway.transform.Find("tglTea"));
            Assert.True(run.Run(() => run.Packets(19, 81).Any(p => p[10] == 0 && p[11] == 3), 60));
            // The dealt five sorted by number (aces first, then down), then by suit, by the hand's sort buttons.
            dynamic area = game._UserManager._arrUserData[1]._CardArea;
            Func<int, int[]> hand = by => ((System.Collections.IEnumerable)area._gridHand.GetChildList()).Cast<dynamic>()
                .Select(t => (int)t.GetComponent(run.Type("OFCCard"))._bCardNum).Select(c => by == 0 ? ((c - 1) % 13 == 0 ? 13 : (c - 1) % 13) : (c - 1) / 13).ToArray();
            Assert.True(run.Run(() => (bool)area._objSortNum.activeSelf && hand(0).Length == 5, 200));
            run.Click(area._objSortNum);
            Assert.Equal(hand(0).OrderByDescending(n => n), hand(0));
            Assert.True((bool)area._objSortPattern.activeSelf);
            run.Click(area._objSortPattern);
            Assert.Equal(hand(1).OrderByDescending(n => n), hand(1));
            for (int turn = 1; turn <= 5; turn++)
            {
                Assert.True(run.Run(() => buttons._btnAutoMove.gameObject.activeSelf, 200), "turn " + turn);
                run.Click(buttons._btnAutoMove);
                Assert.True(run.Run(() => buttons._btnConfirm.gameObject.activeSelf, 60), "confirm " + turn);
                run.Click(buttons._btnConfirm);
                Assert.True(run.Run(() => run.ServerSawCount("packet 4102/273") == turn, 60));
            }
            // The board of the last turn the stand-in took (the last MPCS_OFC_MakingHandRes: action id,
            // remaining time, state, count, the 13 places) is the one the seat shows, all 13 places filled.
            dynamic users = game._UserManager;
            byte[] board = run.Packets(4102, 273).LastOrDefault().Skip(18).Take(13).ToArray();
            Assert.Equal(13, board.Distinct().Count(c => c != 0));
            for (int i = 0; i < 13; i++)
                Assert.Equal(board[i], (byte)users._arrUserData[1]._CardArea._arrBCard[i]._bCardNum);
            // The result: my rows against the house (bottom, middle, top, scoop bonus), shown on my
            // score board (panel 0) once the result has played.
            Assert.True(run.Run(() => (bool)users.GetResutAnimation(), 100));
            // These rows foul the board (a row stronger than the row below it): it shows fouled, and
            // the seat is not marked for the next hand's fantasy land.
            Assert.True((bool)users._arrUserData[1].IsFoul() && (bool)users._arrUserData[1]._CardArea._objCrash.activeSelf);
            Assert.False((bool)users._arrUserData[1]._UserArea._objNextFantasy.activeSelf);
            Assert.True(run.Run(() => !(bool)users.GetResutAnimation(), 300));
            int total = (int)users._nScore[1, 0, 0] + (int)users._nScore[1, 0, 1] + (int)users._nScore[1, 0, 2] + (int)users._nScore[1, 0, 3];
            Assert.Equal(total > 0 ? "+" + total : total.ToString(), (string)users._arrUserScore[0]._lblTotalScore.text);
            Assert.True(run.Run(() => run.OpenScene == "Lobby", 300), "open scene " + run.OpenScene);
            Assert.Empty(account.Registrations);
            Assert.Equal(money + (total >= 0 ? 50000 : 0), (long)account.Money);
        }
    }

    // The ticket list popup's row of the tickets of that buy-in (null until it shows).
    static dynamic TicketRow(ProgramRun run, long buyin)
    {
        object popup = run.Find("TicketListPopup");
        if (popup == null)
            return null;
        foreach (dynamic item in (System.Collections.IEnumerable)ProgramRun.Field(ProgramRun.Field(popup, "_TicketArea"), "_listItem"))
            if ((long)item.lBuyin == buyin)
                return item;
        return null;
    }

    // J27: the Sit & Go tab lists the server's options (3, 5 and 9 seats); the 3-seat row, with the
    // account short of its 5500 on the server, brings the "no money" message; the 5-seat row's ticket
    // toggle (the account's two tickets pay its 10000) then registers by a ticket (spent, no chips
    // paid, the registration kept) and the client joins that tournament on the game server.
    [Fact]
    public void J27_SitAndGoRegistersAndJoinsTheTournament()
    {
        using (var run = new ProgramRun())
        {
            StartWithTableOptions(run);
            run.Press(run.LobbyTab(4));
            Assert.True(run.RunUntilServerSaw("packet 33280/33297"));
            Assert.True(run.Run(() => SitAndGoRow(run, 9) != null, 60));
            run.Run(() => false, 5);                                    // the rows start
            dynamic account = run.Server.FindAccount("player1");
            account.Money = 5000L;
            run.Click(ProgramRun.Field(SitAndGoRow(run, 3), "_btnEnter"));
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = run.Find("CommonPopup")) != null, 60));
            Assert.Equal("STRING_TN_MONEY", (string)popup.lblMessage.text);
            Assert.Equal(5000L, (long)account.Money);
            Assert.Null(run.Packets(33, 1).FirstOrDefault());

            account.Money = 20000L;
            dynamic ticket = ProgramRun.Field(SitAndGoRow(run, 5), "_togCheckTicket");
            Assert.True(run.Run(() => (bool)ticket.enabled, 60));
            run.Click(ticket);
            Assert.True((bool)ProgramRun.Field(SitAndGoRow(run, 5), "_option").isTicketUse);
            run.Click(ProgramRun.Field(SitAndGoRow(run, 5), "_btnEnter"));
            byte[] pk = RunUntilPacket(run, 33, 1);                     // MPCS_T_ConnectReq on the game connection
            Assert.NotNull(pk);
            Assert.Equal(20000L, (long)account.Money);
            Assert.Equal(1, (int)account.Tickets[1001]);
            int tournamentNo = BitConverter.ToInt32(pk, 18);
            Assert.Equal(new[] { tournamentNo }, ((System.Collections.Generic.List<int>)account.Registrations).ToArray());
            Assert.Equal(tournamentNo, (int)run.Find("LobbyManager").iTournaRoomNo);

            // At the table the waiting popup counts the seats as the house players sit down; meanwhile
            // its card-matching game (its button, then its start) is played: a pair turned up stays
            // matched, two other cards turn back. It closes when the last seat fills and the hand starts.
            dynamic waiting = null;
            Assert.True(run.Run(() => (waiting = run.Find("PopupWaitingQuarevan")) != null, 600));
            dynamic count = run.Find("UI_SitAndGo")._SitAndGoMessage._lblUserCnt;
            System.Collections.Generic.HashSet<string> counts = new System.Collections.Generic.HashSet<string>();
            Func<bool> counting = () => { counts.Add((string)count.text); return false; };
            run.Run(counting, 3);
            run.Click(waiting._goCenterMenu.transform.Find("Btn_onClickCardMatching"));
            dynamic game = ProgramRun.Field(waiting, "miniGame");
            Assert.True((bool)game.gameObject.activeInHierarchy);
            run.Run(counting, 2);
            run.Click(ProgramRun.Field(game, "btnRemainTime"));
            System.Collections.Generic.List<dynamic> cards = ((System.Collections.IEnumerable)ProgramRun.Field(game, "cardList")).Cast<dynamic>().ToList();
            Type listener = run.EngineType("GameObject").Assembly.GetType("UIEventListener");
            Assert.True(run.Run(() => counting() || cards[17].objCard.GetComponent(listener).onClick != null, 300));
            dynamic first = cards[0];
            dynamic pair = cards.Skip(1).First(c => (string)c.sprFrontName == (string)first.sprFrontName);
            run.Click(first.objCard);
            run.Click(pair.objCard);
            dynamic other = cards.First(c => !(bool)c.onHit);
            dynamic miss = cards.First(c => !(bool)c.onHit && (string)c.sprFrontName != (string)other.sprFrontName);
            run.Run(counting, 5);
            run.Click(other.objCard);
            run.Click(miss.objCard);
            Type sprite = listener.Assembly.GetType("UISprite");
            Assert.True(run.Run(() => counting() || (string)other.objCard.GetComponent(sprite).spriteName == (string)other.sprFrontName, 30));
            Assert.True(run.Run(() => counting() || (string)other.objCard.GetComponent(sprite).spriteName == "card_back_009", 60));
            Assert.True((bool)first.onHit && (bool)pair.onHit);
            Assert.False((bool)other.onHit || (bool)miss.onHit);
            Assert.True((bool)waiting.gameObject.activeSelf);
            Assert.True(run.Run(() => counting() || !(bool)waiting.gameObject.activeSelf, 600));
            Assert.Equal("5/5", (string)count.text);
            Assert.Equal(new[] { "1/5", "2/5", "3/5", "4/5" }, counts.Where(c => c != "" && c != "5/5").OrderBy(c => c));
            Assert.True(run.Run(() => (bool)run.Find("EventBetButtonController")._objFold.activeSelf, 300));
        }
    }

    // J28: the Tournament tab lists the server's tournament 9001, its row without the re-entry mark
    // or the password pad; its register button first opens the detail (the server's tournament
    // info), then registers: with the account short of 11000 the server says "no money"; with chips
    // it takes 11000 and keeps the registration; the same button then unregisters, and the chips
    // come back; the top bar and the row's entrant count follow each change.
    [Fact]
    public void J28_TournamentTabRegistersAndUnregisters()
    {
        using (var run = new ProgramRun())
        {
            dynamic row = OpenTournament(run);
            Assert.Equal(9001, (int)row.TournaNo);
            Assert.False((bool)ProgramRun.Field(row, "_objRevenge").activeInHierarchy);
            Assert.False((bool)row._page_Tournament_Password.gameObject.activeInHierarchy);
            Assert.True(run.ServerSaw("packet 20490/45057"));          // the detail with the server's info
            dynamic register = ProgramRun.Field(row, "_btn_Register");

            dynamic account = run.Server.FindAccount("player1");
            account.Money = 10999L;
            run.Click(register);
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = run.Find("CommonPopup")) != null, 60));
            Assert.Equal("STRING_TN_MONEY", (string)popup.lblMessage.text);
            Assert.Empty(account.Registrations);
            run.Click(popup.goButtons[0]);

            account.Money = 50000L;
            run.Click(register);
            Assert.True(run.Run(() => account.Registrations.Count == 1, 60));
            Assert.Equal(39000L, (long)account.Money);
            Assert.True(run.Run(() => (popup = run.Find("CommonPopup")) != null && (string)popup.lblMessage.text == "STRING_TN_SUCCESS", 60));
            Assert.True(run.Run(() => (long)run.Static("GlobalData", "lAccountMoney") == 39000L, 30));
            Assert.True(run.Run(() => (string)ProgramRun.Field(row, "_lbl_wTotalEntrantCnt").text == "1", 30));
            run.Click(popup.goButtons[0]);
            run.Run(() => false, 10);

            run.Click(register);                                        // now the unregister button
            Assert.True(run.Run(() => account.Registrations.Count == 0, 60));
            Assert.Equal(50000L, (long)account.Money);
            Assert.True(run.Run(() => (long)run.Static("GlobalData", "lAccountMoney") == 50000L, 30));
            Assert.True(run.Run(() => (string)ProgramRun.Field(row, "_lbl_wTotalEntrantCnt").text == "0", 30));
        }
    }

    // J28, by ticket: with the ticket toggle on, a registration whose ticket the account no longer
    // holds on the server brings "no ticket"; with one, the ticket is spent and no chips.
    [Fact]
    public void J28_TournamentRegistrationByTicketSpendsOne()
    {
        using (var run = new ProgramRun())
        {
            dynamic row = OpenTournament(run);
            dynamic register = ProgramRun.Field(row, "_btn_Register");
            dynamic toggle = ProgramRun.Field(row, "_toggle_Ticket");
            Assert.True(run.Run(() => (int)ProgramRun.Field(row, "_iTicketCnt") == 2 && (bool)toggle.GetComponent(run.EngineType("BoxCollider")).enabled, 100));
            run.Click(toggle);
            Assert.True((bool)ProgramRun.Field(row, "_toggle_Ticket").value);

            dynamic account = run.Server.FindAccount("player1");
            account.Tickets.Clear();
            run.Click(register);
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = run.Find("CommonPopup")) != null, 60));
            Assert.Equal("STRING_TNRES_NO_TICKET", (string)popup.lblMessage.text);
            run.Click(popup.goButtons[0]);

            account.Tickets[1001] = 2;
            Assert.True(run.Run(() => (bool)toggle.GetComponent(run.EngineType("BoxCollider")).enabled, 100));
            run.Click(toggle);                                          // the failed registration turned it off
            Assert.True((bool)ProgramRun.Field(row, "_toggle_Ticket").value);
            run.Click(register);
            Assert.True(run.Run(() => account.Registrations.Count == 1, 60));
            Assert.Equal(1, (int)account.Tickets[1001]);
            Assert.Equal(1000000L, (long)account.Money);
        }
    }

    // J28/J29, the start and the play to the result: the stand-in's tournament (made to start 20 s
    // after the server) sends the registered player its start notice and the client connects to
    // its table. The player folds at each turn. Out of chips in the rebuy period (two hands), the
    // rebuy popup offers the double rebuy: chosen, the account pays two buy-ins for twice the
    // starting chips (the top bar told); in the next hand, its stack no more than the least bet,
    // it goes all in by the all-in button. At the period's end the add-on popup opens: refused by
    // the server while the account is short (the table's add-on button stays), then bought from
    // the table's add-on button (10000 for 1500 chips). Out of chips again, the result offers the
    // re-entry: its popup registers again (buy-in and fee) and the player is seated anew; out once
    // more, the result offers none and the tournament is over for the account.
    [Fact]
    public void J28_RegisteredTournamentIsPlayedToItsResult()
    {
        Environment.SetEnvironmentVariable("STUB_TOURNAMENT_START", "20");
        try
        {
            using (var run = new ProgramRun())
            {
                dynamic row = OpenTournament(run);
                run.Click(ProgramRun.Field(row, "_btn_Register"));
                dynamic account = run.Server.FindAccount("player1");
                Assert.True(run.Run(() => account.Registrations.Count == 1, 60));
                byte[] pk = RunUntilPacket(run, 33, 1, 900);                // the notice's MPCS_T_ConnectReq
                Assert.NotNull(pk);
                Assert.Equal(9001, BitConverter.ToInt32(pk, 18));
                dynamic tournament = run.Server.GetType().Assembly.GetType("StubServer.JobsC").GetField("Scheduled", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

                dynamic rebuy = FoldUntil(run, "TournamentRebuyPopup", 1500);
                Assert.NotNull(rebuy);
                run.Run(() => false, 5);
                Assert.True((bool)ProgramRun.Field(rebuy, "_roDoubleRebuy").gameObject.activeSelf);
                run.Click(ProgramRun.Field(rebuy, "_roDoubleRebuy"));
                run.Click(ProgramRun.Field(rebuy, "_arrBtnOkButton")[0]);
                Assert.True(run.Run(() => (long)account.Money == 1000000L - 11000 - 20000, 100));
                Assert.True(run.Run(() => (long)run.Static("GlobalData", "lAccountMoney") == 1000000L - 11000 - 20000, 30));   // the top bar told
                Assert.Equal(2, run.Packets(35, 132).LastOrDefault()[10]);               // ReBuy_Double
                Assert.Equal(1, (int)ProgramRun.Field(tournament, "Rebought")[account]);
                // The next hand, with the big blind (1000) posted and 1000 behind, short of more
                // than the least bet: the all-in button (2000 in all) is offered and sends the stack.
                dynamic buttons = run.Find("EventBetButtonController");
                int selects = run.ServerSawCount("packet 4097/280");
                Assert.True(run.Run(() => (bool)buttons._objFold.activeSelf, 600));
                Assert.True((bool)buttons._objAllin.activeSelf);
                Assert.False((bool)buttons._objBet.activeSelf);
                run.Click(buttons._objAllin);
                Assert.True(run.Run(() => run.ServerSawCount("packet 4097/280") > selects, 100));
                byte[] allIn = run.Packets(4097, 280).LastOrDefault();
                Assert.Equal(0x200u, BitConverter.ToUInt32(allIn, 10));
                Assert.Equal(1000L, BitConverter.ToInt64(allIn, 14));

                dynamic addOn = FoldUntil(run, "TournamentAddOnPopup", 900);
                Assert.NotNull(addOn);
                run.Run(() => false, 5);
                dynamic bet = run.Find("EventBetButtonController");
                Assert.True((bool)bet._objAddOn.activeSelf);
                account.Money = 9999L;
                run.Click(ProgramRun.Field(addOn, "_arrBtnOkButton")[0]);
                Assert.True(run.RunUntilServerSaw("packet 35/132"));
                run.Run(() => false, 10);
                Assert.Equal(9999L, (long)account.Money);
                Assert.True((bool)bet._objAddOn.activeSelf);
                account.Money = 969000L;
                run.Click(bet._objAddOn);
                Assert.True(run.Run(() => (addOn = run.Find("TournamentAddOnPopup")) != null, 30));
                run.Run(() => false, 5);
                Assert.True((bool)ProgramRun.Field(addOn, "_arrBtnOkButton")[0].gameObject.activeInHierarchy);
                run.Click(ProgramRun.Field(addOn, "_arrBtnOkButton")[0]);
                dynamic popup = null;
                Assert.True(run.Run(() => (popup = run.Find("CommonPopup")) != null && (string)popup.lblMessage.text == "STRING_TOURNAMENT_ADDON_COMPLETE1", 100));
                Assert.Equal(959000L, (long)account.Money);
                Assert.False((bool)bet._objAddOn.activeSelf);
                run.Click(popup.goButtons[0]);

                dynamic result = FoldUntil(run, "TournamentResultPopup", 3000);
                Assert.NotNull(result);
                Assert.Empty(account.Registrations);
                Assert.True((bool)((dynamic)ProgramRun.Field(result, "_subGroup"))._goBtnReEntry.activeInHierarchy);
                run.Click(((dynamic)ProgramRun.Field(result, "_subGroup"))._goBtnReEntry);
                dynamic reEntry = null;
                Assert.True(run.Run(() => (reEntry = run.Find("TournamentReEntryPopup")) != null, 30));
                run.Run(() => false, 10);
                Assert.True((bool)ProgramRun.Field(reEntry, "_arrBtnOkButton")[0].gameObject.activeInHierarchy);
                run.Click(ProgramRun.Field(reEntry, "_arrBtnOkButton")[0]);
                Assert.True(run.Run(() => run.ServerSawCount("packet 33/1") == 2, 300));   // seated anew
                Assert.Equal(948000L, (long)account.Money);
                Assert.Single(account.Registrations);

                result = FoldUntil(run, "TournamentResultPopup", 1500);
                Assert.NotNull(result);
                Assert.False((bool)((dynamic)ProgramRun.Field(result, "_subGroup"))._goBtnReEntry.activeSelf);
                Assert.Equal(((int)ProgramRun.Field(result, "_iRank")).ToString(), (string)((dynamic)ProgramRun.Field(result, "_subGroup"))._lblRank.text);
                Assert.Empty(account.Registrations);
                Assert.True((bool)ProgramRun.Field(tournament, "Finished"));
                run.Click(result.transform.Find("Btn_OK"));                  // the tournament's end, then the lobby
                Assert.True(run.Run(() => run.OpenScene == "Lobby", 600), "open scene " + run.OpenScene);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_TOURNAMENT_START", null);
        }
    }

    // Plays on at the table, folding at each turn with the bet controller's fold button, until a
    // popup of that type opens (null if none does).
    internal static dynamic FoldUntil(ProgramRun run, string popup, int maxFrames)
    {
        dynamic found = null;
        run.Run(() =>
        {
            if ((found = run.Find(popup)) != null)
                return true;
            dynamic bet = run.Find("EventBetButtonController");
            if (bet != null && (bool)bet._objFold.activeSelf)
                run.Click(bet._objFold);
            return false;
        }, maxFrames);
        return found;
    }

    // J29: a 3-seat Sit & Go from its lobby row to its end: the table opens with the tournament's
    // option and level (blinds 500/1000 on 1000 chips), its house players sit down, hands are dealt
    // (the player folds) until the player is out or alone, and the result popup shows the rank the
    // server paid (all of 15000 to the winner; the top bar told). Its "again" button leaves the
    // table (its chips are the tournament's, not the account's) and registers for the same option
    // (5500 paid): seated anew. Played to its result again with the account short of the 5500 on the
    // server, "again" is refused ("no money"), and the table's exit then reaches the lobby.
    [Fact]
    public void J29_SitAndGoIsPlayedToItsResult()
    {
        using (var run = new ProgramRun())
        {
            StartWithTableOptions(run);
            run.Press(run.LobbyTab(4));
            Assert.True(run.Run(() => SitAndGoRow(run, 3) != null, 60));
            run.Run(() => false, 5);
            run.Click(ProgramRun.Field(SitAndGoRow(run, 3), "_btnEnter"));
            Assert.True(run.Run(() => run.OpenScene == "HoldemGame", 600), "open scene " + run.OpenScene);
            dynamic popup = FoldUntil(run, "TournamentResultPopup", 1500);
            Assert.NotNull(popup);
            dynamic account = run.Server.FindAccount("player1");
            Assert.Empty(account.Registrations);
            int rank = (int)ProgramRun.Field(popup, "_iRank");
            long paid = rank == 1 ? 1009500L : 994500L;                  // 5500 paid, 15000 to the winner
            Assert.Equal(paid, (long)account.Money);
            Assert.True(run.Run(() => (long)run.Static("GlobalData", "lAccountMoney") == paid, 30));    // the top bar told
            Assert.Equal(rank.ToString(), (string)((dynamic)ProgramRun.Field(popup, "_subGroup"))._lblRank.text);
            run.Run(() => false, 5);
            run.Click(((dynamic)ProgramRun.Field(popup, "_subGroup"))._goBtnAgain);
            Assert.True(run.Run(() => run.ServerSawCount("packet 33/1") == 2, 600));
            Assert.Equal(3, BitConverter.ToUInt16(run.Packets(33280, 33285).LastOrDefault(), 10));
            Assert.Equal(paid - 5500L, (long)account.Money);
            Assert.True(run.Run(() => (long)run.Static("GlobalData", "lAccountMoney") == paid - 5500L, 30));
            Assert.Single(account.Registrations);
            Assert.Equal("HoldemGame", run.OpenScene);

            Assert.True(run.Run(() => run.Find("TournamentResultPopup") == null, 300));
            popup = FoldUntil(run, "TournamentResultPopup", 1500);
            Assert.NotNull(popup);
            account.Money = 5000L;
            run.Run(() => false, 5);
            run.Click(((dynamic)ProgramRun.Field(popup, "_subGroup"))._goBtnAgain);
            dynamic box = null;
            Assert.True(run.Run(() => (box = run.Find("CommonPopup")) != null, 300));
            Assert.Equal("STRING_TN_MONEY", (string)box.lblMessage.text);
            run.Click(box.goButtons[0]);
            Assert.True(run.Run(() => run.Find("CommonPopup") == null, 60));
            run.LeaveTable();
        }
    }

    // ---- helpers ----

    // The Sit & Go list's row of an option, as the lobby's list shows it (null until it does).
    internal static dynamic SitAndGoRow(ProgramRun run, int optionNo)
    {
        foreach (dynamic item in Rows(run, "_sitandgoListController", "item_SitAndGo"))
        {
            object option = ProgramRun.Field(item, "_option");
            if (option != null && (int)((dynamic)option).wQuarevanOptionNo == optionNo)
                return item;
        }
        return null;
    }

    // From the lobby: the Tournament tab, its row, whose register button opens the detail.
    internal static dynamic OpenTournament(ProgramRun run)
    {
        StartWithTableOptions(run);
        run.Press(run.LobbyTab(3));
        dynamic row = null;
        Assert.True(run.Run(() => (row = Row(run, "_tournaListController", "Item_Tournament")) != null, 100));
        run.Run(() => false, 10);                                       // the row appears
        run.Click(ProgramRun.Field(row, "_btn_Register"));
        Assert.True(run.Run(() => (bool)row.isOpen, 100));
        return row;
    }

    // The first row a list of the lobby's main view shows (null until it does).
    internal static dynamic Row(ProgramRun run, string list, string script)
    {
        foreach (dynamic item in Rows(run, list, script))
            return item;
        return null;
    }

    static System.Collections.Generic.IEnumerable<dynamic> Rows(ProgramRun run, string list, string script)
    {
        dynamic wrapper = ProgramRun.Field(run.Find("View_Main"), list).wrapper;
        foreach (dynamic row in wrapper.transform)
        {
            dynamic item = row.gameObject.GetComponent(run.Type(script));
            if (!run.IsNull(item))
                yield return item;
        }
    }

    // The saved login's start up to the open lobby, until the table options and game servers the
    // lobby asks for on opening have come.
    internal static void StartWithTableOptions(ProgramRun run)
    {
        run.StartInLobby();
        Assert.True(run.RunUntilServerSaw("packet 20490/45063"));
        run.Run(() => false, 10);
    }

    // A press on a lobby button (its first child holds the trigger).
    internal static void Press(ProgramRun run, dynamic button)
    {
        run.Press(button.transform.GetChild(0));
    }

    // The setting button reopens the quick start, under its feature explainer, which its skip ends.
    static dynamic ReopenQuickStart(ProgramRun run)
    {
        run.Click(run.Controller("BottomController").transform.Find("btnQuickPlaySetting"));
        dynamic popup = null, explainer = null;
        Assert.True(run.Run(() => (popup = run.Find("GameQuickStart")) != null && (explainer = run.Find("FunctionExplainController")) != null
            && (bool)explainer.widget_QuickPlaySetting.gameObject.activeInHierarchy, 100));
        run.Click(explainer.btn_Skip[3]);
        return popup;
    }

    // The rooms the server stand-in opened.
    static dynamic Rooms(ProgramRun run)
    {
        return ((object)run.Server).GetType().Assembly.GetType("StubServer.JobsRooms").GetField("Rooms").GetValue(null);
    }

    // A press on a tab of the gold lobby's tab bar (0 Hold'em, 1 Omaha, 2 tournament).
    internal static void GoldTab(ProgramRun run, int index)
    {
        dynamic tabs = ProgramRun.Field(run.GoldController("GoldCenterController").viewBase, "_TabGoldType");
        run.Press(ProgramRun.Field(ProgramRun.Field(tabs, "_arrTabGame")[index], "_tf"));
    }

    // The first packet the server stand-in got with these words, running frames until it comes.
    static byte[] RunUntilPacket(ProgramRun run, int hWord, int lWord, int maxFrames = 300)
    {
        byte[] found = null;
        run.Run(() => (found = run.Packets(hWord, lWord).FirstOrDefault()) != null, maxFrames);
        return found;
    }
}
