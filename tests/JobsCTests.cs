using System;
using System.Reflection;
using Xunit;

// Jobs J22-J29 (own and private rooms, quick play, Sit & Go, tournaments) run through the program
// against the server stand-in (default account player1, 1000000 chips). J25 (OFC) opens only from a
// table option of game kind 6 in the lobby's list, which the stand-in doesn't offer: its test covers
// the hand rule the OFC table plays by. J26 (seven-card) is reached by no code path: no test.
public class JobsCTests
{
    // J22: the gold lobby's create-table popup (as GoldBottomController.OnClickMakeTable opens it),
    // Hold'em tab: the highest stake the player's gold affords (option 102, seed 500, 50 big blinds =
    // 25000) goes to the lobby, and the room the lobby opens is created on the game server with it.
    [Fact]
    public void J22_CreateRoomAsksTheLobbyThenCreatesTheRoomOnTheGameServer()
    {
        using (var run = new ProgramRun())
        {
            StartWithTableOptions(run);
            run.Type("GlobalData").GetProperty("lAccountGold").SetValue(null, 30000L);   // the stand-in's login gives no gold
            FillPopupPrefab(run, "_makeRoom", 3);
            dynamic popup = OpenPopup(run, "MAKE_ROOM_POPUP");
            run.Run(() => false, 3);
            dynamic holdem = ProgramRun.Field(popup, "_toggle_GameKind_Holdem");
            holdem.name = "GameKind.0";
            holdem.group = 82;
            holdem.value = true;
            run.Click(ProgramRun.Field(popup, "_btn_OK"));

            byte[] pk = RunUntilPacket(run, 20484, 20481);
            Assert.NotNull(pk);
            Assert.Equal(24, pk[10]);                                   // bSINo: gold Hold'em
            Assert.Equal(102, BitConverter.ToUInt16(pk, 11));           // wTableOptionNo
            Assert.Equal(0, pk[13]);                                    // bOptionType: no turbo, no password
            Assert.Equal(0xFF, pk[10 + 31 + 1]);                        // cSeat -1

            pk = RunUntilPacket(run, 17, 5);
            Assert.NotNull(pk);                                         // MPCS_CreateRoomReq on the game connection
            Assert.Equal("player1", Ascii(pk, 10 + 36, 51));
            Assert.Equal(102, BitConverter.ToUInt16(pk, 10 + 122 + 4));
        }
    }

    // J23: Social popup, private-match tab: the limits come from the web, "create" checks the daily
    // loss limit and asks the lobby for a free room, and the client opens it on the game server.
    [Fact]
    public void J23_PrivateMatchCreateChecksTheLimitsAndOpensAFreeRoom()
    {
        using (var run = new ProgramRun())
        {
            StartWithTableOptions(run);
            dynamic social = OpenPopup(run, "SOCIAL_POPUP");
            run.Run(() => false, 3);
            dynamic tab = social.btn_toggle_private;
            tab.name = "2_private";
            run.Click(tab);
            Assert.True(run.RunUntilServerSaw("api_FreeTableSitOpenMoney_get.asp?USN=1001"));
            dynamic page = social.social_private;
            Assert.True(run.Run(() => (string)page._lblBuyinMoney.text != "", 60));
            long shown = 70000L * (long)run.Static("FPDefine", "MD_MULTIPLY_CHIPS");
            Assert.Equal(shown.ToString("###,##0"), (string)page._lblBuyinMoney.text);   // the max limit, in chips shown

            run.Click(page.btn_create);
            Assert.True(run.RunUntilServerSaw("userDailyLossLimitRemainCntGet.asp?usn=1001"));
            byte[] pk = RunUntilPacket(run, 20484, 20483);
            Assert.NotNull(pk);
            Assert.Equal(new byte[] { 1, 0, 0, 32, 9 }, pk[10..15]);    // Hold'em, option 0, free room, 9 seats
            Assert.Equal(1000000L, (long)run.Find("LobbyManager")._lFriendMatchBuyinMoney);
            pk = RunUntilPacket(run, 17, 5);
            Assert.NotNull(pk);
            Assert.Equal(32, pk[10 + 122 + 6]);
        }
    }

    // J24: quick play with no saved setting opens the setting popup; with a saved cash-table setting
    // it joins the saved option (daily loss check, then the table info request); with a saved stake
    // the chips can't cover (40 big blinds, beyond int range here) it says so instead.
    [Fact]
    public void J24_QuickPlayOpensTheSettingOrJoinsTheSavedTable()
    {
        using (var run = new ProgramRun())
        {
            StartWithTableOptions(run);
            dynamic bottom = Controller(run, "BottomController");
            bottom.OnClick_btnQuickPlay();
            Assert.True(run.Run(() => run.Find("GameQuickStart") != null, 10));

            SetPref(run, "GameQuickStart_bSINo", 1);
            SetPref(run, "GameQuickStart_wOptionNo", 102);
            SetPref(run, "GameQuickStart_nSeedMoney", 30000000);          // 40 big blinds: 2.4e9 chips
            bottom.OnClick_btnQuickPlay();
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = run.Find("CommonPopup")) != null, 10));
            Assert.Equal("STRING_TN_MONEY", (string)popup.lblMessage.text);
            Assert.False(run.ServerSaw("userDailyLossLimitRemainCntGet.asp"));

            SetPref(run, "GameQuickStart_nSeedMoney", 500);
            bottom.OnClick_btnQuickPlay();
            byte[] pk = RunUntilPacket(run, 20490, 45061);
            Assert.NotNull(pk);
            Assert.True(run.ServerSaw("userDailyLossLimitRemainCntGet.asp"));
            Assert.Equal(102, BitConverter.ToUInt16(pk, 11));
        }
    }

    // J25: how many dealt cards the OFC player must place this turn: 13 of a 14-card fantasy-land
    // hand, all of the first 5, else 2 (of the 3 pineapple cards); none placed yet, so the hand isn't done.
    [Theory]
    [InlineData(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 }, 13)]
    [InlineData(new byte[] { 17, 18, 19, 20, 21 }, 5)]
    [InlineData(new byte[] { 33, 34, 35 }, 2)]
    public void J25_OfcCardsToPlaceFollowTheDealtHand(byte[] hand, int toPlace)
    {
        OFCCardArea area = new UnityEngine.GameObject("OFCCardArea").AddComponent<OFCCardArea>();
        area.SetHandListReg(new System.Collections.Generic.List<byte>(hand));
        Assert.Equal(toPlace, area.GetBoardDeployCnt());
        Assert.Equal(1, area.CheckHandCard());
    }

    // J27: the Sit & Go tab lists the server's options (3, 5 and 9 seats); the 3-seat row, with the
    // account short of its 5500 on the server, brings the "no money" message; the 5-seat row then
    // registers with chips (11000 paid, the registration kept) and the client joins that tournament
    // on the game server.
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
            Assert.Null(Packet(run, 33, 1));

            account.Money = 20000L;
            run.Click(ProgramRun.Field(SitAndGoRow(run, 5), "_btnEnter"));
            byte[] pk = RunUntilPacket(run, 33, 1);                     // MPCS_T_ConnectReq on the game connection
            Assert.NotNull(pk);
            Assert.Equal(9000L, (long)account.Money);
            int tournamentNo = BitConverter.ToInt32(pk, 18);
            Assert.Equal(new[] { tournamentNo }, ((System.Collections.Generic.List<int>)account.Registrations).ToArray());
            Assert.Equal(tournamentNo, (int)run.Find("LobbyManager").iTournaRoomNo);
        }
    }

    // J28: the Tournament tab lists the server's tournament 9001; its register button first opens the
    // detail (the server's tournament info), then registers: with the account short of 11000 the
    // server says "no money"; with chips it takes 11000 and keeps the registration; the same button
    // then unregisters, and the chips come back.
    [Fact]
    public void J28_TournamentTabRegistersAndUnregisters()
    {
        using (var run = new ProgramRun())
        {
            StartWithTableOptions(run);
            run.Press(run.LobbyTab(3));
            dynamic row = null;
            Assert.True(run.Run(() => (row = Row(run, "_tournaListController", "Item_Tournament")) != null, 100));
            run.Run(() => false, 10);                                   // the row appears
            Assert.Equal(9001, (int)row.TournaNo);
            dynamic register = ProgramRun.Field(row, "_btn_Register");
            run.Click(register);
            Assert.True(run.RunUntilServerSaw("packet 20490/45057"));
            Assert.True(run.Run(() => (bool)row.isOpen, 100));          // the detail with the server's info

            dynamic account = run.Server.FindAccount("player1");
            account.Money = 10999L;
            run.Click(register);
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = run.Find("CommonPopup")) != null, 60));
            Assert.Equal("STRING_TN_MONEY", (string)popup.lblMessage.text);
            Assert.Empty(account.Registrations);
            popup.OnOkButton();

            account.Money = 50000L;
            run.Click(register);
            Assert.True(run.Run(() => account.Registrations.Count == 1, 60));
            Assert.Equal(39000L, (long)account.Money);
            Assert.True(run.Run(() => (popup = run.Find("CommonPopup")) != null && (string)popup.lblMessage.text == "STRING_TN_SUCCESS", 60));
            popup.OnOkButton();
            run.Run(() => false, 10);

            run.Click(register);                                        // now the unregister button
            Assert.True(run.Run(() => account.Registrations.Count == 0, 60));
            Assert.Equal(50000L, (long)account.Money);
        }
    }

    // J29: a 3-seat Sit & Go from its lobby row to its end: the table opens with the tournament's
    // option and level (blinds 500/1000 on 1000 chips), hands are dealt until the player is out or
    // alone, and the result popup shows the rank the server paid (70/30 of 15000).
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
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = run.Find("TournamentResultPopup")) != null, 1500));
            dynamic account = run.Server.FindAccount("player1");
            Assert.Empty(account.Registrations);
            int rank = (int)ProgramRun.Field(popup, "_iRank");
            Assert.Equal(rank == 1 ? 1009500L : 994500L, (long)account.Money);   // 5500 paid, 15000 to the winner
            Assert.Equal(rank.ToString(), (string)((dynamic)ProgramRun.Field(popup, "_subGroup"))._lblRank.text);
            popup.OnClick_Ok();                                          // the popup's OK: leave the table
            Assert.True(run.Run(() => run.OpenScene == "Lobby", 600), "open scene " + run.OpenScene);
        }
    }

    // ---- helpers ----

    // The Sit & Go list's row of an option, as the lobby's list shows it (null until it does).
    static dynamic SitAndGoRow(ProgramRun run, int optionNo)
    {
        foreach (dynamic item in Rows(run, "_sitandgoListController", "item_SitAndGo"))
        {
            object option = ProgramRun.Field(item, "_option");
            if (option != null && (int)((dynamic)option).wQuarevanOptionNo == optionNo)
                return item;
        }
        return null;
    }

    // The first row a list of the lobby's main view shows (null until it does).
    static dynamic Row(ProgramRun run, string list, string script)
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
    static void StartWithTableOptions(ProgramRun run)
    {
        run.StartInLobby();
        Assert.True(run.RunUntilServerSaw("packet 20490/45063"));
        run.Run(() => false, 10);
    }

    // The open lobby's controller of that type.
    static dynamic Controller(ProgramRun run, string type)
    {
        object lobby = run.Find("LobbyScene");
        return lobby.GetType().GetMethod("GetController").MakeGenericMethod(run.Type(type)).Invoke(lobby, null);
    }

    // The first packet the server stand-in got with these words, running frames until it comes.
    static byte[] RunUntilPacket(ProgramRun run, int hWord, int lWord, int maxFrames = 300)
    {
        byte[] found = null;
        run.Run(() => (found = Packet(run, hWord, lWord)) != null, maxFrames);
        return found;
    }

    static byte[] Packet(ProgramRun run, int hWord, int lWord)
    {
        foreach (byte[] pk in run.Server.Packets)
            if (BitConverter.ToUInt16(pk, 2) == hWord && BitConverter.ToUInt16(pk, 4) == lWord)
                return pk;
        return null;
    }

    static string Ascii(byte[] pk, int at, int length)
    {
        return System.Text.Encoding.ASCII.GetString(pk, at, length).TrimEnd('\0');
    }

    static void SetPref(ProgramRun run, string key, int value)
    {
        run.EngineType("PlayerPrefs").GetMethod("SetInt").Invoke(null, new object[] { key, value });
    }

    // A popup opened as the code opens it: PopupManager.CreatePopup.
    static dynamic OpenPopup(ProgramRun run, string popupType)
    {
        object popups = run.Find("PopupManager");
        Type kinds = run.Type("PopupManager+Popup_Type");
        Type actions = run.Type("PopupManager+Popup_ActionType");
        MethodInfo create = Array.Find(popups.GetType().GetMethods(), m => m.Name == "CreatePopup" && !m.IsGenericMethodDefinition && m.GetParameters().Length == 2);
        return create.Invoke(popups, new[] { Enum.Parse(kinds, popupType), Enum.ToObject(actions, 0) });
    }

    // What the popup's prefab in PopupManager's field holds beyond placeholders: each empty widget
    // list given `items` entries named "field.i".
    static void FillPopupPrefab(ProgramRun run, string field, int items)
    {
        object popups = run.Find("PopupManager");
        object popup = popups.GetType().GetField(field).GetValue(popups);
        dynamic prefab = ((dynamic)popup).gameObject;
        for (Type t = popup.GetType(); t.Assembly == popup.GetType().Assembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Type element = f.FieldType.GetElementType();
                if (element == null || !run.EngineType("Component").IsAssignableFrom(element))
                    continue;
                Array list = Array.CreateInstance(element, items);
                for (int i = 0; i < items; i++)
                {
                    dynamic go = Activator.CreateInstance(run.EngineType("GameObject"), f.Name + "." + i);
                    go.transform.SetParent(prefab.transform, false);
                    list.SetValue(go.AddComponent(element), i);
                }
                f.SetValue(popup, list);
            }
        }
    }

}
