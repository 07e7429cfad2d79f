using System;
using System.Linq;
using System.Text;
using Xunit;

// Lobby and cash-table jobs (J15-J21) run from the lobby, against the server stand-in (whose lobby
// listener is also the game server the lobby names).
public class JobsBTests
{
    // What DataHelper keeps of the game's type name (DataHelper.Instance().Find<T>()).
    static dynamic Data(ProgramRun run, string typeName)
    {
        object helper = run.Type("DataHelper").GetMethod("Instance").Invoke(null, null);
        return helper.GetType().GetMethod("Find").MakeGenericMethod(run.Type(typeName)).Invoke(helper, null);
    }

    // Enters the lobby and joins the option's table by its row's play button.
    static void JoinTable(ProgramRun run, int optionNo, string scene)
    {
        run.StartInLobby();
        run.Click(ProgramRun.Field(Row(run, optionNo), "_btn_PlayNow_default"));
        Assert.True(run.Run(() => run.OpenScene == scene, 600), "open scene " + run.OpenScene);
    }

    // The option's row of the hold'em (or Omaha) tab, pressed once the first tab's lists went out;
    // the tab's first-visit tutorial offer is declined by its cancel button. The tab shows its rows
    // and makes them again from the list it asks for (a later visit has no offer).
    static dynamic Row(ProgramRun run, int optionNo, bool firstVisit = true)
    {
        bool omaha = optionNo / 100 == 3;
        Assert.True(run.RunUntilServerSaw("packet 20486/28673", 100));
        int asked = run.ServerSawCount("packet 20490/45059");
        run.Press(run.LobbyTab(omaha ? 2 : 1));
        dynamic offer = null;
        if (firstVisit)
        {
            Assert.True(run.Run(() => (offer = run.Find("TutorialStartPopup")) != null, 100));
            run.Run(() => false, 2);
            run.Press(offer.btnCancel);
        }
        dynamic view = run.Find("View_Main");
        dynamic rows = (omaha ? view._omahaListController : view._holdemListController).wrapper.transform;
        Func<dynamic> find = () =>
        {
            for (int i = 0; i < rows.childCount; i++)
            {
                dynamic item = rows.GetChild(i).GetComponent(run.Type("Item_Chanel"));
                if ((int)item.GetOptionNo() == optionNo && ProgramRun.Field(item, "_btn_PlayNow_default").gameObject.activeInHierarchy)
                    return item;
            }
            return null;
        };
        Assert.True(run.Run(() => run.ServerSawCount("packet 20490/45059") > asked && find() != null, 100));
        run.Run(() => false, 5);                                    // the rows made from the answer start
        dynamic row = null;
        Assert.True(run.Run(() => (row = find()) != null, 100));
        return row;
    }

    [Fact]
    public void J15_LobbyAsksForItsListsAndKeepsTheOfferedTableOptions()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            Assert.True(run.RunUntilServerSaw("packet 20490/45063"));
            Assert.True(run.Run(() => Data(run, "GameServerList") != null, 300));
            dynamic holdem = Data(run, "TableOptions").Find(101u);
            Assert.Equal(1, (int)holdem.bSINo);
            Assert.Equal(50L * 2 * 20, (long)holdem.n64EnterFee);
            Assert.NotNull(Data(run, "TableOptions").Find(301u));
            Assert.Equal((int)run.Server.LobbyPort, (int)Data(run, "GameServerList").Find((byte)1).wGSPort);
        }
    }

    // The tab bar asks for its tab's lists once its slide ends: the first tab (event) by itself at the
    // start, the omaha tab when pressed, whose list rows then slide in showing the offered options (301-306);
    // the land button then switches to the gold lobby, which asks for its hold'em list.
    [Fact]
    public void J15_ALobbyTabFillsItsRowsAndTheLandButtonOpensTheGoldLobby()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby(3000);
            Assert.True(run.RunUntilServerSaw("packet 20486/28673", 100));
            dynamic view = run.Find("View_Main");
            int asked = run.ServerSawCount("packet 20490/45059");
            run.Press(run.LobbyTab(2));
            // (With the monthly arena on, the first tab's arena info asks for the arena's list too.)
            Assert.True(run.Run(() => run.Packets(20490, 45059).Skip(asked).Any(p => p[10] == 3), 100));
            dynamic rows = view._omahaListController.wrapper.transform;
            Assert.True(run.Run(() => rows.childCount == 6 && rows.GetChild(0).GetChild(0).gameObject.activeSelf, 100));
            // The highest stake the chips give first (305), then 304; those they fall short of last (306, 301, 302).
            dynamic row = rows.GetChild(1).GetComponent(run.Type("Item_Chanel"));
            Assert.Equal(304, (int)row.GetOptionNo());
            dynamic money = run.Find("GameManager");
            dynamic chips = Enum.ToObject(run.Type("Define+eMoneyType"), 0);
            Assert.Equal(money.ToStringMoney(20L, chips) + " / " + money.ToStringMoney(40L, chips), (string)ProgramRun.Field(row, "_lblStake_value").text);
            // Once they slid in, 302 (20,000 to sit) shows its lock, 304 (800) its play button; no hot badge.
            run.Run(() => false, 60);
            dynamic locked = rows.GetChild(5).GetComponent(run.Type("Item_Chanel"));
            Assert.Equal(302, (int)locked.GetOptionNo());
            Assert.True((bool)ProgramRun.Field(locked, "Group_Lock").activeInHierarchy);
            Assert.False((bool)ProgramRun.Field(locked, "_btn_PlayNow_default").gameObject.activeInHierarchy);
            Assert.False((bool)ProgramRun.Field(row, "Group_Lock").activeInHierarchy);
            Assert.True((bool)ProgramRun.Field(row, "_btn_PlayNow_default").gameObject.activeInHierarchy);
            Assert.False((bool)ProgramRun.Field(row, "_obj_EffHot").activeInHierarchy);

            dynamic land = ProgramRun.Field(run.Controller("BottomController").viewBase, "_btnLand");
            run.Press(land.transform.GetChild(0));
            dynamic gold = ProgramRun.Field(run.Find("LobbyScene"), "_GoldViewManager");
            Assert.True(run.Run(() => gold.gameObject.activeSelf && run.ServerSaw("packet 20490/45059"), 100));
            Assert.True(run.Run(() => run.Packets(20490, 45059).LastOrDefault()[10] == 24, 100));
            Assert.Equal("GOLD", run.Find("LobbyManager").CUR_VIEW_STATE.ToString());
        }
    }

    [Fact]
    public void J16_JoiningARecommendedHoldemTableConnectsToTheGameServerAndOpensTheTable()
    {
        using (var run = new ProgramRun())
        {
            JoinTable(run, 101, "HoldemGame");
            Assert.True(run.ServerSaw("userDailyLossLimitRemainCntGet.asp?usn=1001"));
            byte[] info = run.Packets(20490, 45061).LastOrDefault();
            Assert.Equal(101, BitConverter.ToUInt16(info, 11));
            byte[] connect = run.Packets(17, 1).LastOrDefault();
            Assert.Equal(1, BitConverter.ToUInt16(connect, 10));
            Assert.Equal(101, BitConverter.ToUInt16(connect, 18));
            Assert.Equal("player1", ProgramRun.Ascii(connect, 46, 51));
            Assert.Equal(3, connect[130]);
        }
    }

    [Fact]
    public void J16_AJoinAboveTheDailyLossLimitShowsTheNoticeAndAsksForNoTable()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            dynamic row = Row(run, 101);
            run.Server.FindAccount("player1").Money = 1999L;
            run.Click(ProgramRun.Field(row, "_btn_PlayNow_default"));
            dynamic notice = null;
            Assert.True(run.Run(() => (notice = run.Find("DailyLoss_Notice_Popup")) != null, 300));
            Assert.False(run.ServerSaw("packet 20490/45061"));
            Assert.Equal(1999L, (long)run.Static("GlobalData", "lLimitChips"));
            run.Run(() => false, 5);
            run.Click(notice.transform.Find("Btn_OK"));                  // the notice's OK closes it
            Assert.True(run.Run(() => run.Find("DailyLoss_Notice_Popup") == null, 60));
        }
    }

    // Joins the option's table and sits at a seat by its sit button (after the daily-loss check),
    // then waits for the buy-in popup the seat-down opens.
    static dynamic SitDown(ProgramRun run, int optionNo, string scene, int seat)
    {
        JoinTable(run, optionNo, scene);
        return run.Sit(seat);
    }

    [Fact]
    public void J17_SittingWithABuyinTakesTheClampedAmountFromTheAccount()
    {
        using (var run = new ProgramRun())
        {
            dynamic popup = SitDown(run, 102, "HoldemGame", 4);
            byte[] req = run.Packets(19, 49).LastOrDefault();
            Assert.Equal(new byte[] { 1, 4 }, new[] { req[10], req[12] });
            Assert.Equal(2, run.ServerSawCount("userDailyLossLimitRemainCntGet.asp"));
            // 200 000 typed on the keypad (entered in tenths) is above the table's 100 big blinds: the popup clamps it.
            dynamic keypad = ProgramRun.Field(popup, "_keypad");
            run.Run(() => false, 2);
            foreach (int digit in new[] { 2, 0, 0, 0, 0, 0, 0 })
                run.Click(keypad.btnNumber[digit]);
            run.Click(keypad.btnEnter);
            Assert.Equal(100000L, (long)ProgramRun.Field(popup, "_CurrentBuyin"));
            run.Click(ProgramRun.Field(popup, "_btn_OK"));
            Assert.True(run.RunUntilServerSaw("packet 19/53"));
            Assert.Equal(100000L, BitConverter.ToInt64(run.Packets(19, 53).LastOrDefault(), 11));
            Assert.True(run.Run(() => (long)run.Server.FindAccount("player1").Money == 1000000L - 100000L, 100));
            Assert.True(run.Run(() => (long)run.Static("GlobalData", "lAccountMoney") == 900000L, 200));
        }
    }

    // J17: with nothing left of the daily loss allowance (no limit set: the account's chips, spent
    // after the join) the sit button brings the daily-loss notice, asks for no seat, and takes the
    // loading indicator it put up away.
    [Fact]
    public void J17_SittingWithNoDailyAllowanceLeftShowsTheNoticeWithoutTheLoading()
    {
        using (var run = new ProgramRun())
        {
            JoinTable(run, 101, "HoldemGame");
            run.Server.FindAccount("player1").Money = 0L;
            dynamic sits = null;
            Assert.True(run.Run(() => run.Find("UserSlot") != null && (sits = ProgramRun.Field(run.Find("UserSlot"), "lSit")).Count == 6
                && ProgramRun.Field(sits[3], "_objButton").activeInHierarchy, 200));
            run.Run(() => false, 30);                                   // the table's info shown (it clears the loading)
            run.Click(ProgramRun.Field(sits[3], "_objButton"));
            Assert.True(run.Run(() => run.Find("DailyLoss_Notice_Popup") != null, 300));
            Assert.Null(run.Packets(19, 49).LastOrDefault());
            Assert.Equal(0, (int)run.Find("PopupManager").LoadingCount);
        }
    }

    // Sits at seat 3 with the default buy-in (the popup's OK): the bet controller.
    static dynamic SitWithBuyin(ProgramRun run, int optionNo, string scene)
    {
        JoinTable(run, optionNo, scene);
        return run.SitWithBuyin();
    }

    // Sits and plays the dealt hand: at each turn the call or check button, or fold; returns once the hand is settled.
    static dynamic PlayHand(ProgramRun run, int optionNo, string scene, bool fold)
    {
        dynamic bet = SitWithBuyin(run, optionNo, scene);
        PlayUntilHandEnd(run, bet, 1, fold);
        return bet;
    }

    // The hand just played, as the table's hand history fixed it at the stage clear.
    static dynamic LastHand(ProgramRun run)
    {
        Assert.True(run.Run(() => (int)run.Static("HandHistoryData", "GetFixedHandHistoryCount") > 0, 200));
        return run.Static("HandHistoryData", "fixedHandHistoryDatas").GetItem(0);
    }

    // Folds (or checks and calls) at each turn until the client has answered the given number of hands' end requests.
    internal static void PlayUntilHandEnd(ProgramRun run, dynamic bet, int hands, bool fold)
    {
        int turns = 0;
        Assert.True(run.Run(() =>
        {
            if (run.ServerSawCount("packet 3/70") >= hands)
                return true;
            foreach (string button in fold ? new[] { "_objFold" } : new[] { "_objCheck", "_objCall" })
            {
                dynamic go = ProgramRun.Field(bet, button);
                if (go.activeSelf)
                {
                    turns++;
                    run.Click(go);
                    break;
                }
            }
            return false;
        }, 900), "turns " + turns);
    }

    // Plays a hand checked down: seat 0 (the house) deals, posts the small blind and calls; the
    // player at seat 3 checks the big blind and each street (four answers of the game's group).
    // The hand is kept with its full board and the player's ranked hand.
    static dynamic CheckedDown(ProgramRun run, int optionNo, string scene, int hWord)
    {
        PlayHand(run, optionNo, scene, false);
        Assert.Equal(4, run.ServerSawCount("packet " + hWord + "/280"));
        dynamic hand = LastHand(run);
        Assert.DoesNotContain((byte)0, (byte[])hand.bArrBCard);
        Assert.True(hand.arrHistoryUserInfo[3].IsMe);
        Assert.NotEqual(0u, (uint)hand.arrHistoryUserInfo[3].board1.dwHand);
        return hand;
    }

    // The player (the big blind, its stack 4,900 after it) is offered a bet of a big blind; it bets
    // with the slider dragged halfway, where it stops at the x4 quick amount (400 in all: 300 more);
    // the house calls. At the flop it bets by the "Pot" quick button (the 800 in the pot), the house
    // calls and the hand is checked down to its result: a pot of 2 x 1,200. In the next hand, the
    // small blind, it raises by the slider's plus button: the least raise (50 to call and a big
    // blind) and a big blind more, 250; the pot is 2 x 300.
    [Fact]
    public void J18_AHoldemHandIsBetAndRaisedByTheSliderAndSettled()
    {
        using (var run = new ProgramRun())
        {
            dynamic bet = SitWithBuyin(run, 101, "HoldemGame");
            dynamic bets = ProgramRun.Field(bet, "_objBet");
            Assert.True(run.Run(() => (bool)bets.activeSelf, 300));
            dynamic money = run.Find("GameManager");
            dynamic ingame = Enum.Parse(run.Type("Define+eMoneyType"), "MONEY_INGAME");
            Assert.Equal((string)money.ToStringMoney(200L, ingame), (string)bet._lblBetMoney.text);     // the big blind and the bet
            run.Click(bets);
            run.Run(() => false, 2);
            Assert.Equal(new[] { "x3", "x4", "x6" }, ((object[])bet._qbtnLabel).Select(l => (string)((dynamic)l).text));
            dynamic slider = bet._Slider;
            run.Press(slider);
            slider.value = 0.5f;
            run.Release(slider);
            run.Click(bet._objConfirm);
            Assert.True(run.RunUntilServerSaw("packet 4097/280"));
            byte[] select = run.Packets(4097, 280).LastOrDefault();
            Assert.Equal(32u, BitConverter.ToUInt32(select, 10));
            Assert.Equal(300L, BitConverter.ToInt64(select, 14));
            Assert.True(run.Run(() => (bool)bets.activeSelf, 300));
            run.Click(bets);
            run.Run(() => false, 2);
            run.Click(bet._qbtnPot[2]);
            run.Click(bet._objConfirm);
            Assert.True(run.Run(() => run.ServerSawCount("packet 4097/280") == 2, 100));
            select = run.Packets(4097, 280).LastOrDefault();
            Assert.Equal(32u, BitConverter.ToUInt32(select, 10));
            Assert.Equal(800L, BitConverter.ToInt64(select, 14));
            PlayUntilHandEnd(run, bet, 1, false);
            dynamic hand = LastHand(run);
            Assert.Equal(2400L, (long)hand.lTotalPot);
            Assert.DoesNotContain((byte)0, (byte[])hand.bArrBCard);
            Assert.NotEqual("NONE", hand.arrHistoryUserInfo[3].board1.eResult.ToString());

            dynamic raise = ProgramRun.Field(bet, "_objRaise");
            Assert.True(run.Run(() => (bool)raise.activeSelf, 300));
            int selects = run.ServerSawCount("packet 4097/280");
            run.Click(raise);
            run.Click(bet._objPlus);
            run.Click(bet._objConfirm);
            Assert.True(run.Run(() => run.ServerSawCount("packet 4097/280") > selects, 100));
            select = run.Packets(4097, 280).LastOrDefault();
            Assert.Equal(128u, BitConverter.ToUInt32(select, 10));
            Assert.Equal(250L, BitConverter.ToInt64(select, 14));
            PlayUntilHandEnd(run, bet, 2, false);
            Assert.True(run.Run(() => (long)LastHand(run).lTotalPot == 600L, 100));
        }
    }

    [Fact]
    public void J20_AFoldedHandLostTheBlindAndLeavingReturnsTheRestToTheAccount()
    {
        using (var run = new ProgramRun())
        {
            PlayHand(run, 101, "HoldemGame", true);
            dynamic hand = LastHand(run);
            Assert.Equal("FOLD", hand.arrHistoryUserInfo[3].board1.eResult.ToString());
            Assert.Equal(1000000L - 5000L, (long)run.Server.FindAccount("player1").Money);
            run.Click(run.Find("GameSceneManager").gameUI.btn_Exit);
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = run.Find("CommonPopup")) != null, 100));
            Assert.Equal("STRING_BASEGAME_EXIT", (string)popup.lblMessage.text);          // the string table's text: its key
            run.Click(popup.goButtons[0]);
            Assert.True(run.Run(() => run.OpenScene == "Lobby", 300));
            Assert.True(run.ServerSaw("packet 1/3"));
            // The lobby's views went with the old lobby: the main view found is the new lobby's.
            Assert.Same(run.Find("LobbyScene").gameObject, run.Find("View_Main").transform.root.gameObject);
            // The next hand had started: the player, now the dealer, left its small blind too.
            Assert.Equal(1000000L - 100L - 50L, (long)run.Server.FindAccount("player1").Money);
            // Back at the table, whose hand the house ended with no one there: sat and bought in, the next hand is dealt.
            run.Click(ProgramRun.Field(Row(run, 101, false), "_btn_PlayNow_default"));
            Assert.True(run.Run(() => run.OpenScene == "HoldemGame", 600), "open scene " + run.OpenScene);
            PlayUntilHandEnd(run, run.SitWithBuyin(), 2, true);
        }
    }


    [Fact]
    public void J20_SittingOutFromTheMenuKeepsThePlayerOutOfTheHandsUntilImBack()
    {
        using (var run = new ProgramRun())
        {
            dynamic bet = PlayHand(run, 101, "HoldemGame", true);
            // The menu's sit-out reservation, while the next hand runs: that hand is still played.
            dynamic gameUI = run.Find("GameSceneManager").gameUI;
            run.Click(gameUI.gameObject.transform.Find("Btn_Menu"));
            dynamic menu = null;
            Assert.True(run.Run(() => (menu = run.Find("MenuPopup")) != null, 50));
            run.Click(menu.lblSitOutResv.transform.parent);
            Assert.True(run.RunUntilServerSaw("packet 4097/258"));
            Assert.True(run.Run(() => (bool)run.Static("PopupManager", "Instance").isEvtSitout, 300));
            // The seat's state comes back sitting out the next hand: "I'm back" shows.
            Assert.True(run.Run(() => (bool)ProgramRun.Field(bet, "_objImBack").activeSelf, 50));
            PlayUntilHandEnd(run, bet, 2, true);
            // No third hand is dealt while the player sits out.
            run.Run(() => false, 150);
            Assert.Equal(2, run.ServerSawCount("packet 3/70"));
            Assert.False((bool)ProgramRun.Field(bet, "_objFold").activeSelf);
            run.Click(ProgramRun.Field(bet, "_objImBack"));
            Assert.True(run.Run(() => run.ServerSawCount("packet 4097/258") == 2, 100));
            Assert.False((bool)run.Static("PopupManager", "Instance").isEvtSitout);
            PlayUntilHandEnd(run, bet, 3, true);
            // Still seated: the exit closes the seat and the table chips go back to the account, less
            // the blinds lost (100, 50, 100, and the next hand's small blind, 50).
            run.LeaveTable();
            Assert.True(run.ServerSaw("packet 1/3"));
            Assert.Equal(1000000L - 300L, (long)run.Server.FindAccount("player1").Money);
        }
    }

    // A turn left to run out (turns and banks of 2 s): the time bank offered with the turn is taken
    // by its button, runs out too, and the server checks for the player, who is still in the hand at
    // the flop, whose turn runs out without the bank used up.
    [Fact]
    public void J20_ATurnLeftToRunOutUsesTheTimeBankThenIsCheckedForThePlayer()
    {
        Environment.SetEnvironmentVariable("STUB_TURN_TIME", "2");
        Environment.SetEnvironmentVariable("STUB_TIME_BANK", "2");
        try
        {
            using (var run = new ProgramRun())
            {
                dynamic popup = SitDown(run, 101, "HoldemGame", 3);
                run.Run(() => false, 2);
                run.Click(ProgramRun.Field(popup, "_btn_OK"));
                dynamic bet = null;
                Assert.True(run.Run(() => (bet = run.Find("EventBetButtonController")) != null, 100));
                dynamic bank = ProgramRun.Field(bet, "_btnTimeBank");
                Assert.True(run.Run(() => bank.gameObject.activeSelf && bank.isEnabled, 300));
                run.Click(bank);
                Assert.True(run.RunUntilServerSaw("packet 3/131", 100));
                Assert.True(run.RunUntilServerSaw("packet 3/67", 150));
                Assert.Equal(0, run.Packets(3, 132).LastOrDefault()[10]);
                // Checked, the player has the flop's turn, which runs out without a bank.
                Assert.True(run.Run(() => (bool)ProgramRun.Field(bet, "_objCheck").activeSelf, 150));
                Assert.True(run.Run(() => run.ServerSawCount("packet 3/67") == 2, 150));
                Assert.Equal(1, run.ServerSawCount("packet 3/131"));
                Assert.Equal(0, run.ServerSawCount("packet 4097/280"));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_TURN_TIME", null);
            Environment.SetEnvironmentVariable("STUB_TIME_BANK", null);
        }
    }

    // The change-table panel's up button (after the daily-loss check) moves a seated player, who
    // folded a hand, from the 50/100 table to the next stake's table (500/1,000), which the panel
    // then names; the table chips back in the account, the client shows the account as it holds them.
    [Fact]
    public void J20_TheChangeTablePanelMovesThePlayerToTheNextStakesTable()
    {
        using (var run = new ProgramRun())
        {
            PlayHand(run, 101, "HoldemGame", true);
            dynamic panel = null;
            Assert.True(run.Run(() => (panel = run.Find("UI_ChangeTable")) != null && ((string)ProgramRun.Field(panel, "_lbl_curBlind").text).Contains("/"), 200));
            string blind = (string)ProgramRun.Field(panel, "_lbl_curBlind").text;
            run.Run(() => false, 2);
            run.Click(ProgramRun.Field(panel, "_btn_ChangeTable"));
            run.Click(ProgramRun.Field(panel, "_btn_Up"));
            Assert.True(run.Run(() => BitConverter.ToUInt16(run.Packets(17, 1).LastOrDefault(), 18) == 102, 300));
            Assert.True(run.Run(() => (string)ProgramRun.Field(panel, "_lbl_curBlind").text != blind && run.Find("HoldemGame") != null, 200));
            Assert.Equal(102, BitConverter.ToUInt16(run.Packets(20490, 45061).LastOrDefault(), 11));
            Assert.False(run.ServerSaw("packet 33280/33285"));
            Assert.Equal("HoldemGame", run.OpenScene);
            dynamic account = run.Server.FindAccount("player1");
            Assert.True((long)account.Money > 1000000L - 5000L);
            Assert.True(run.Run(() => (long)run.Static("GlobalData", "lAccountMoney") == (long)account.Money, 100), "shown " + run.Static("GlobalData", "lAccountMoney"));
        }
    }

    // After a folded hand, a click on the house player's seat asks the lobby and then the table for
    // its profile: the user box shows the one hand it played and won.
    [Fact]
    public void J20_ClickingAnotherSeatOpensItsUserBoxWithItsPlay()
    {
        using (var run = new ProgramRun())
        {
            PlayHand(run, 101, "HoldemGame", true);
            dynamic house = ProgramRun.Field(run.Find("UserSlot"), "lUser")[0];
            run.Click(house.transform.Find("UserArea"));
            dynamic box = null;
            Assert.True(run.Run(() => (box = run.Find("UserBoxPopup")) != null && run.ServerSaw("packet 3/1810"), 200));
            Assert.Equal(999, BitConverter.ToInt32(run.Packets(3, 1810).LastOrDefault(), 10));
            Assert.True(run.Run(() => ((string)ProgramRun.Field(box, "_lbl_WinningAvg").text) == "100.00 %", 100));
            Assert.Equal("1 STRING_HANDS_U", (string)ProgramRun.Field(box, "_lbl_TotalPlayCount").text);
        }
    }

    // The table's wait-list button puts the watching player on the table's wait list (asked twice,
    // the second is refused as already added); taking a seat there takes the player off it.
    [Fact]
    public void J20_TheWaitListButtonWaitsForTheTableUntilThePlayerSits()
    {
        using (var run = new ProgramRun())
        {
            JoinTable(run, 101, "HoldemGame");
            dynamic bet = null;
            dynamic sits = null;
            Assert.True(run.Run(() => (bet = run.Find("EventBetButtonController")) != null && run.Find("UserSlot") != null
                && (sits = ProgramRun.Field(run.Find("UserSlot"), "lSit")).Count == 6, 200));
            dynamic waits = run.Server.FindAccount("player1").WaitTables;
            run.Click(ProgramRun.Field(bet, "_objJoinWaitList"));
            Assert.True(run.Run(() => waits.ContainsKey(101), 100));
            byte[] req = run.Packets(20483, 16385).LastOrDefault();
            Assert.Equal(new byte[] { 1, 1 }, new[] { req[10], req[11] });
            Assert.Equal(101, BitConverter.ToUInt16(req, 13));
            run.Click(ProgramRun.Field(bet, "_objJoinWaitList"));
            Assert.True(run.Run(() => run.ServerSawCount("packet 20483/16385") == 2, 100));
            Assert.Equal(1, (int)waits.Count);
            run.Click(ProgramRun.Field(sits[4], "_objButton"));
            Assert.True(run.Run(() => run.ServerSaw("packet 19/49") && waits.Count == 0, 300));
        }
    }

    // Seated, the table's emoticon button opens the community popup; a chat typed in its input and
    // sent goes to the server (2/34), which passes it on as a player's chat: the seat shows it in a bubble
    // (and the greeting emoticon the seat-down sent before).
    [Fact]
    public void J20_AChatTypedInTheCommunityPopupShowsInTheSeatsBubble()
    {
        using (var run = new ProgramRun())
        {
            dynamic popup = SitDown(run, 101, "HoldemGame", 3);
            run.Run(() => false, 2);
            run.Click(ProgramRun.Field(popup, "_btn_OK"));
            dynamic gameUI = null;
            Assert.True(run.Run(() => (gameUI = run.Find("GameSceneManager").gameUI) != null && run.Find("EventBetButtonController") != null, 100));
            // The greeting the seat-down sends, (hi!), comes back as the seat's first emoticon for 3 s.
            dynamic panel = ((dynamic)run.Find("PlayableUser"))._panelEmoticon.transform;
            Assert.True(run.Run(() => panel.childCount == 1, 150));
            Assert.Equal("Emoticon0(Clone)", (string)panel.GetChild(0).name);
            Assert.True(run.Run(() => panel.childCount == 0, 150));
            run.Click(gameUI.btn_Emoticon);
            dynamic community = null;
            Assert.True(run.Run(() => (community = run.Find("GameSceneManager").getCommunityPopup) != null && community.gameObject.activeSelf, 50));
            dynamic input = ProgramRun.Field(community, "_input");
            input.value = "nice hand";
            run.Click(community.transform.Find("Btn_Send"));
            Assert.True(run.Run(() => run.ServerSawCount("packet 2/34") == 2, 100));    // the first: the greeting the seat-down sends
            Assert.Equal("nice hand", Encoding.Unicode.GetString(run.Packets(2, 34).LastOrDefault(), 16, 18));
            // The player's seat shows the chat in a bubble under its emoticon panel.
            Assert.True(run.Run(() => panel.childCount == 1, 150), "children " + panel.childCount);
            Assert.Equal("nice hand", (string)panel.GetChild(0).GetComponent(run.Type("ChatBubble"))._lblString.text);
        }
    }

    // A chat typed in the form of a phrase number with letters inside, <hi~>, is no phrase: the seat's
    // bubble shows it as typed.
    [Fact]
    public void J20_AChatLikeAPhraseNumberShowsAsTypedInTheSeatsBubble()
    {
        using (var run = new ProgramRun())
        {
            SitWithBuyin(run, 101, "HoldemGame");
            dynamic gameUI = run.Find("GameSceneManager").gameUI;
            dynamic panel = ((dynamic)run.Find("PlayableUser"))._panelEmoticon.transform;
            Assert.True(run.Run(() => panel.childCount == 1, 150));       // the seat-down's greeting, (hi!), for 3 s
            Assert.True(run.Run(() => panel.childCount == 0, 150));
            run.Click(gameUI.btn_Emoticon);
            dynamic community = null;
            Assert.True(run.Run(() => (community = run.Find("GameSceneManager").getCommunityPopup) != null && community.gameObject.activeSelf, 50));
            ProgramRun.Field(community, "_input").value = "<hi~>";
            run.Click(community.transform.Find("Btn_Send"));
            Assert.True(run.Run(() => run.ServerSawCount("packet 2/34") == 2, 100));
            Assert.True(run.Run(() => panel.childCount == 1, 150), "children " + panel.childCount);
            Assert.Equal("<hi~>", (string)panel.GetChild(0).GetComponent(run.Type("ChatBubble"))._lblString.text);
            Assert.Empty(run.Exceptions);
        }
    }

    // Seated, the community popup's first tab (its bottom button) offers the emoticons: the one
    // picked, (goodluck!), shows at the seat; its third tab the server's phrases: the first picked
    // is sent by its number and the seat's bubble shows its text.
    [Fact]
    public void J20_AnEmoticonAndAPhrasePickedInTheCommunityPopupShowAtTheSeat()
    {
        using (var run = new ProgramRun())
        {
            SitWithBuyin(run, 101, "HoldemGame");
            dynamic gameUI = run.Find("GameSceneManager").gameUI;
            dynamic panel = ((dynamic)run.Find("PlayableUser"))._panelEmoticon.transform;
            Assert.True(run.Run(() => panel.childCount == 1, 150));       // the seat-down's greeting, (hi!), for 3 s
            Assert.True(run.Run(() => panel.childCount == 0, 150));
            run.Click(gameUI.btn_Emoticon);
            dynamic community = null;
            Assert.True(run.Run(() => (community = run.Find("GameSceneManager").getCommunityPopup) != null && community.gameObject.activeSelf, 50));
            run.Run(() => false, 2);
            run.Click(community.transform.Find("0"));
            dynamic tabs = ProgramRun.Field(community, "_ro");
            run.Click(ProgramRun.Field(tabs, "_arrGoRadioObject")[0].transform.Find("ScrollView/Grid/7"));
            Assert.True(run.Run(() => panel.childCount == 1, 150));
            Assert.Equal("Emoticon7(Clone)", (string)panel.GetChild(0).name);
            Assert.True(run.Run(() => panel.childCount == 0, 150));

            run.Click(gameUI.btn_Emoticon);
            Assert.True(run.Run(() => community.gameObject.activeSelf, 50));
            run.Click(community.transform.Find("2"));
            dynamic phrases = community.grid_CommunityBubble.transform;
            Assert.Equal(4, (int)phrases.childCount);
            run.Click(phrases.GetChild(0));
            Assert.True(run.Run(() => panel.childCount == 1, 150));
            Assert.Equal("<1~>", Encoding.Unicode.GetString(run.Packets(2, 34).LastOrDefault(), 16, 8));
            Assert.Equal("Nice hand!", (string)panel.GetChild(0).GetComponent(run.Type("ChatBubble"))._lblString.text);
        }
    }

    [Fact]
    public void J19_AnOmahaHandIsDealtFourHoleCardsAndPlayedToItsResult()
    {
        using (var run = new ProgramRun())
        {
            dynamic hand = CheckedDown(run, 301, "OmahaGame", 4099);
            Assert.DoesNotContain((byte)0, (byte[])hand.arrHistoryUserInfo[3].bArrPCard);
        }
    }

    // The board's cards as the popup's first row shows them.
    static string ShownBoard(ProgramRun run, dynamic grid)
    {
        dynamic board = ProgramRun.Field(grid.GetChild(0).GetComponent(run.Type("itemHandHistory")), "_arrSprBCard");
        return string.Join(",", Enumerable.Range(0, 5).Select(i => (string)board[i].spriteName));
    }

    // Two hands checked down: the popup shows the newer; its right button pages to the older one,
    // whose page button is then the one pressed.
    [Fact]
    public void J21_TheHandHistoryShowsTheHandJustPlayedAndPagesToTheOneBefore()
    {
        using (var run = new ProgramRun())
        {
            dynamic bet = SitWithBuyin(run, 101, "HoldemGame");
            PlayUntilHandEnd(run, bet, 2, false);
            Assert.True(run.Run(() => (int)run.Static("HandHistoryData", "GetFixedHandHistoryCount") == 2, 200));
            dynamic gameUI = run.Find("GameSceneManager").gameUI;
            run.Click(gameUI.btn_HandHistory);
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = run.Find("HandHistoryPopup")) != null, 100));
            run.Run(() => false, 2);
            // A row for each of the two players, with its hole cards and the board.
            dynamic grid = ProgramRun.Field(popup, "_grid");
            Assert.Equal(2, (int)grid.childCount);
            // Faces, not the card back: the cards of the showdown.
            string back = (string)run.Static("GameManager", "Instance").strCardBackFileName;
            for (int i = 0; i < 2; i++)
            {
                dynamic row = grid.GetChild(i).GetComponent(run.Type("itemHandHistory"));
                dynamic cards = ProgramRun.Field(row, "_arrSprPCard");
                Assert.True((bool)cards[1].gameObject.activeSelf);
                Assert.NotEqual(back, (string)cards[1].spriteName);
                Assert.NotEmpty((string)cards[1].spriteName);
                dynamic board = ProgramRun.Field(row, "_arrSprBCard");
                Assert.NotEqual(back, (string)board[4].spriteName);
                Assert.NotEmpty((string)board[4].spriteName);
            }
            string newer = ShownBoard(run, grid);
            dynamic right = ProgramRun.Field(popup, "_goBtnToRight");
            Assert.True((bool)right.activeSelf);
            run.Click(right);
            Assert.True(run.Run(() => grid.childCount == 2 && ShownBoard(run, grid) != newer, 100));
            Assert.Equal(1, (int)ProgramRun.Field(popup, "_iPageIndex"));
            Assert.False((bool)right.activeSelf);
        }
    }

    // J18/J19: the hand meter's ranking of five cards (HandRanking_Calculator.checker); cards are
    // 1-13 clubs A..K, 14-26 hearts, 27-39 diamonds, 40-52 spades.
    [Theory]
    [InlineData(new[] { 10, 11, 12, 13, 1 }, HandRanking_Calculator.HAND_RANKING.ROYAL_STRAIGHT_FLUSH)]
    [InlineData(new[] { 22, 23, 24, 25, 26 }, HandRanking_Calculator.HAND_RANKING.STRAIGHT_FLUSH)]
    [InlineData(new[] { 5, 18, 31, 44, 2 }, HandRanking_Calculator.HAND_RANKING.FOUR_OF_A_KINDS)]
    [InlineData(new[] { 5, 18, 31, 3, 16 }, HandRanking_Calculator.HAND_RANKING.FULL_HOUSE)]
    [InlineData(new[] { 2, 5, 7, 9, 12 }, HandRanking_Calculator.HAND_RANKING.FLUSH)]
    [InlineData(new[] { 5, 19, 33, 47, 9 }, HandRanking_Calculator.HAND_RANKING.STRAIGHT)]
    [InlineData(new[] { 1, 14, 3, 16, 5 }, HandRanking_Calculator.HAND_RANKING.TWO_FAIR)]
    [InlineData(new[] { 1, 14, 27, 3, 18 }, HandRanking_Calculator.HAND_RANKING.THREE_OF_A_KINDS)]
    [InlineData(new[] { 1, 14, 3, 18, 33 }, HandRanking_Calculator.HAND_RANKING.ONE_FAIR)]
    [InlineData(new[] { 1, 16, 31, 46, 10 }, HandRanking_Calculator.HAND_RANKING.HIGH_CARD)]
    public void J18_FiveCardsAreRankedByThePokerOrder(int[] cards, HandRanking_Calculator.HAND_RANKING expected)
    {
        int result = -1;
        int[] modi = new int[5];
        Assert.True(new HandRanking_Calculator().checker(cards, ref result, ref modi));
        Assert.Equal(expected, (HandRanking_Calculator.HAND_RANKING)result);
    }

    // J19: of four Omaha hole cards, the pre-flop meter picks a pair over higher unpaired cards.
    [Fact]
    public void J19_OmahaPreflopPicksThePairOfTheFourHoleCards()
    {
        byte[] best = new HandRanking_Calculator().Check_FreFlopOmahaHand(new[] { 2, 13, 15, 40 });
        Assert.Equal(new byte[] { 2, 15 }, best.OrderBy(b => b));
    }

    // J21: the viewer keeps the five newest hands, newest first, as copies; a hand is kept only when
    // it started and has a pot.
    [Fact]
    public void J21_HandHistoryKeepsTheFiveNewestStartedHandsWithAPot()
    {
        HandHistoryData.Clear();
        HandHistoryData.SetGameInfo(1, 9, 50, 100);
        HandHistoryData.currentHandHistoryData.lTotalPot = 500;
        HandHistoryData.SetFixGameInfo();
        Assert.Equal(0, HandHistoryData.GetFixedHandHistoryCount());
        HandHistoryData.Starting = true;
        HandHistoryData.SetFixGameInfo();
        Assert.Equal(0, HandHistoryData.GetFixedHandHistoryCount());
        for (int pot = 1; pot <= 6; pot++)
        {
            HandHistoryData.Starting = true;
            HandHistoryData.currentHandHistoryData.lTotalPot = pot;
            HandHistoryData.SetFixGameInfo();
        }
        Assert.False(HandHistoryData.Starting);
        Assert.Equal(0, HandHistoryData.currentHandHistoryData.lTotalPot);
        Assert.Equal(new long[] { 6, 5, 4, 3, 2 }, HandHistoryData.fixedHandHistoryDatas.listInfo.Select(h => h.lTotalPot));
        HandHistoryData.Clear();
    }
}
