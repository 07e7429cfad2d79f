using System;
using System.Linq;
using Xunit;

// J29's break and the remaining parts of J28 and J30, run through the program against the server
// stand-in (default account player1, 1000000 chips, two tickets).
public class JobsTournamentTests
{
    // J29, the break: the stand-in's tournament (made to start 20 s after the server, its break due
    // at once) deals a hand, the player out of chips takes the rebuy, and the tournament breaks. The
    // break screen's center opens the player's play so far (one hand, one rebuy made, none left);
    // the top bar's memory-game tab opens the memory game, its start deals the cards, each pair
    // turned up clears the game (every pair a combo), and the ranking button shows the server's
    // ranking with the cleared score. Left during the break and back by the tournament's row, the
    // player finds the break screen again and no hand dealt.
    [Fact]
    public void J29_TheBreakShowsThePlaySoFarAndTheMemoryGameRanking()
    {
        Environment.SetEnvironmentVariable("STUB_BREAK_EVERY", "0");
        Environment.SetEnvironmentVariable("STUB_TOURNAMENT_START", "20");
        try
        {
            using (var run = new ProgramRun())
            {
                dynamic row = JobsCTests.OpenTournament(run);
                run.Click(ProgramRun.Field(row, "_btn_Register"));
                PressRebuyOk(run);
                dynamic popup = null;
                Assert.True(run.Run(() => (popup = run.Find("GameSceneManager").GetPopupBreakTime()) != null && (bool)popup._CenterBreakTime.gameObject.activeSelf, 300));

                run.Click(popup._CenterBreakTime.transform.Find("btn_UserInfo"));
                Assert.True(run.RunUntilServerSaw("packet 35/151", 30));
                dynamic info = null;
                Assert.True(run.Run(() => (info = ProgramRun.Field(popup._ContentsBreakTime, "_Tourna_UserInfo")) != null && (bool)info.gameObject.activeSelf, 60));
                Assert.Equal("1", (string)info._ArrCenterLabels[5].text);           // hands
                Assert.Equal("1/0", (string)info._ArrCenterLabels[2].text);         // rebuys made, left

                run.Click(popup._TopBreakTime.transform.Find("btn_MiniGame"));
                dynamic game = null;
                Assert.True(run.Run(() => (game = ProgramRun.Field(popup._ContentsBreakTime, "_Tourna_MiniGame")) != null, 30));
                run.Run(() => false, 2);
                run.Click(ProgramRun.Field(game, "elRemainTime"));
                dynamic cards = ProgramRun.Field(game, "cardList");
                Type listener = run.EngineType("GameObject").Assembly.GetType("UIEventListener");
                Assert.True(run.Run(() => cards[17].objCard.GetComponent(listener).onClick != null, 300));
                foreach (dynamic card in ((System.Collections.IEnumerable)cards).Cast<dynamic>().OrderBy(c => (string)c.sprFrontName).ToList())
                    run.Click(card.objCard);
                Assert.True(run.RunUntilServerSaw("packet 35/153", 30));
                uint score = (uint)ProgramRun.Field(game, "_score");
                Assert.InRange(score, 1800u + 3000u + 3000u, 1800u + 5900u + 3000u);   // time left, combo 9

                run.Click(ProgramRun.Field(game, "BcRanking"));
                dynamic ranking = null;
                Assert.True(run.Run(() => (ranking = run.Find("Tourna_BreakRankingPopup")) != null && ((dynamic)ProgramRun.Field(ranking._scrViewRanking, "_scrWrapper")).transform.childCount == 1, 60));
                dynamic item = ((dynamic)ProgramRun.Field(ranking._scrViewRanking, "_scrWrapper")).transform.GetChild(0).GetComponent(run.Type("itemTourna_BreakRanking"));
                Assert.Equal("player1", (string)item.lblNickName.text);
                Assert.Equal(score.ToString(), (string)item.lblScore.text);

                // Left in the break and back by the running row: the break screen again, and no hand dealt after the first.
                ComeBack(run, 2);
                Assert.True(run.Run(() => (popup = run.Find("GameSceneManager").GetPopupBreakTime()) != null && (bool)popup._CenterBreakTime.gameObject.activeSelf, 100));
                dynamic bet = run.Find("EventBetButtonController");
                Assert.False(run.Run(() => (uint)bet.StageNo > 1, 300));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_BREAK_EVERY", null);
            Environment.SetEnvironmentVariable("STUB_TOURNAMENT_START", null);
        }
    }

    // J29, the break's memory game: five pairs turned up in a row, then two cards that differ (they
    // turn back), then the other four pairs. The miss ends the run of five, so the server is sent
    // combo 5 and the points of combo 5 for the seconds left.
    [Fact]
    public void J29_AMissInTheMemoryGameEndsItsCombo()
    {
        Environment.SetEnvironmentVariable("STUB_BREAK_EVERY", "0");
        Environment.SetEnvironmentVariable("STUB_TOURNAMENT_START", "20");
        try
        {
            using (var run = new ProgramRun())
            {
                dynamic row = JobsCTests.OpenTournament(run);
                run.Click(ProgramRun.Field(row, "_btn_Register"));
                PressRebuyOk(run);
                dynamic popup = null;
                Assert.True(run.Run(() => (popup = run.Find("GameSceneManager").GetPopupBreakTime()) != null && (bool)popup._CenterBreakTime.gameObject.activeSelf, 300));
                run.Click(popup._CenterBreakTime.transform.Find("btn_MiniGame"));
                dynamic game = null;
                Assert.True(run.Run(() => (game = ProgramRun.Field(popup._ContentsBreakTime, "_Tourna_MiniGame")) != null, 30));
                run.Run(() => false, 2);
                run.Click(ProgramRun.Field(game, "elRemainTime"));
                var cards = ((System.Collections.IEnumerable)ProgramRun.Field(game, "cardList")).Cast<dynamic>().OrderBy(c => (string)c.sprFrontName).ToList();
                Type listener = run.EngineType("GameObject").Assembly.GetType("UIEventListener");
                Assert.True(run.Run(() => cards[17].objCard.GetComponent(listener).onClick != null, 300));
                for (int i = 0; i < 10; i++)
                    run.Click(cards[i].objCard);
                run.Click(cards[10].objCard);
                run.Click(cards[12].objCard);
                Assert.True(run.Run(() => cards[10].objCard.GetComponent(listener).onClick != null, 100));
                for (int i = 10; i < 18; i++)
                    run.Click(cards[i].objCard);
                Assert.True(run.RunUntilServerSaw("packet 35/153", 30));
                byte[] pk = run.Packets(35, 153)[0];                    // MPCS_MemoryGameResultReq: seconds left, combo, points
                Assert.Equal(5, (int)pk[11]);
                Assert.Equal(1800u + 100u * pk[10] + 500u * 2, BitConverter.ToUInt32(pk, 12));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_BREAK_EVERY", null);
            Environment.SetEnvironmentVariable("STUB_TOURNAMENT_START", null);
        }
    }

    // J30, vouchers: in the gold lobby (the account holds gold), the tournament tab's voucher button's list shows the
    // account's gold vouchers (two of 3000 gold) and none of its tickets.
    [Fact]
    public void J30_TheVoucherListShowsTheAccountsGoldVouchers()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby(beforeLobby: () =>
            {
                dynamic account = run.Server.FindAccount("player1");
                account.Gold = 300000L;
                account.Vouchers[3000] = 2;
            });
            run.Run(() => false, 60);
            JobsCTests.Press(run, ProgramRun.Field(run.Controller("BottomController").viewBase, "_btnLand"));
            run.Run(() => false, 60);
            // The gold lobby's tournament tab shows the voucher button in the create-table button's place.
            JobsCTests.GoldTab(run, 2);
            run.Run(() => false, 10);
            JobsCTests.Press(run, ProgramRun.Field(run.GoldController("GoldBottomController").viewBase, "_BtnVoucherListPopup"));
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = run.Find("VoucherListPopup")) != null && (int)popup._grid.transform.childCount > 0, 100));
            Assert.Equal(1, (int)popup._grid.transform.childCount);                 // the one voucher kind, no ticket
            dynamic item = popup._grid.transform.GetChild(0).GetComponent(run.Type("itemVoucher"));
            Assert.Equal("2", (string)item._lblCnt.text);
        }
    }

    // J28, the table's tournament info: at the scheduled tournament's table (made to start 20 s
    // after the server), the table's tournament info button opens the detail, which the server
    // answers from its tournament: its number, buy-in and fee (10000 + 1000), its three seats, the
    // prize pool (its label and list), and its table's players. The player, registered with 9999
    // chips left (the top bar told them), is out of chips in the first hand: the rebuy's OK is
    // refused by the client's own check (its popup closes unanswered), the stand-in ends the stage
    // once the offer's wait has run out, and the result offers the re-entry, whose OK leaves for the
    // lobby; there the tournament's row shows the re-entry mark, its register button opens the
    // detail and then registers the re-entry by a double buy-in (two buy-ins and the fee), and the
    // start notice seats the player anew with twice the starting chips. Left in its first hand, back
    // in the lobby by the table's exit, the running tournament's row takes the player back to its
    // seat and the stack it left with, and the next hand is dealt.
    [Fact]
    public void J28_TheTournamentTablesInfoIsTheServersTournament()
    {
        Environment.SetEnvironmentVariable("STUB_TOURNAMENT_START", "20");
        try
        {
            using (var run = new ProgramRun())
            {
                dynamic row = JobsCTests.OpenTournament(run);
                dynamic account = run.Server.FindAccount("player1");
                account.Money = 20999L;
                run.Click(ProgramRun.Field(row, "_btn_Register"));
                Assert.True(run.Run(() => (long)run.Static("GlobalData", "lAccountMoney") == 9999L, 100));
                Assert.True(run.Run(() => run.OpenScene == "HoldemGame", 1500), "open scene " + run.OpenScene);
                dynamic game = run.Find("HoldemGame");
                Assert.True(run.Run(() => (bool)game._objTournaInfo.activeInHierarchy, 100));
                run.Click(game._objTournaInfo);
                dynamic popup = null;
                Assert.True(run.Run(() => (popup = run.Find("TournamentDetailInfoPopup")) != null && (int)popup.iTournaNo == 9001, 60));
                dynamic controller = run.Type("ClassSingleton`1").MakeGenericType(run.Type("TournamentController")).GetProperty("Instance").GetValue(null);
                dynamic info = controller.Data.FindTournaInfoByTournaNo(9001);
                Assert.Equal(10000u, (uint)info.t_tour_info.dwBuyin);
                Assert.Equal(1000u, (uint)info.t_tour_info.dwFee);
                Assert.Equal(3, (int)info.t_semi_info.bMaxSeat);
                Assert.Equal("Daily 10K", (string)info.wszTournamentName);
                Assert.True(run.Run(() => (string)ProgramRun.Field(popup, "_lblPrizePool").text != "" && ((dynamic)ProgramRun.Field(popup, "_scrViewPrizePool")).transform.Find("Grid").childCount > 0, 30));
                // Its players (the view change's answer): the table's three seats, ranked.
                Assert.True(run.Run(() => (string)ProgramRun.Field(popup, "_lblEntries").text == "3", 30));
                Assert.Equal(3, (int)((dynamic)ProgramRun.Field(ProgramRun.Field(popup, "_scrViewRanking"), "_scrWrapper")).transform.childCount);

                PressRebuyOk(run);
                dynamic box = null;
                Assert.True(run.Run(() => (box = run.Find("CommonPopup")) != null, 30));
                Assert.Equal("STRING_POPUP_TOURNAMENT_REBUY_NOTENOUGHTMONEY", (string)box.lblMessage.text);
                Assert.False(run.ServerSaw("packet 35/132"));
                dynamic result = null;
                Assert.True(run.Run(() => (result = run.Find("TournamentResultPopup")) != null, 1500));
                run.Run(() => false, 5);
                Assert.True((bool)((dynamic)ProgramRun.Field(result, "_subGroup"))._goBtnReEntry.activeInHierarchy);
                account.Money = 50000L;
                run.Click(result.transform.Find("Btn_OK"));
                Assert.True(run.Run(() => run.OpenScene == "Lobby", 600), "open scene " + run.OpenScene);
                run.Run(() => false, 30);
                run.Press(run.LobbyTab(3));
                Assert.True(run.Run(() => (row = JobsCTests.Row(run, "_tournaListController", "Item_Tournament")) != null
                    && ProgramRun.Field(row, "_objRevenge").activeInHierarchy, 200));
                Assert.Equal("REENTRY", row.curStateType.ToString());
                run.Run(() => false, 10);                                   // the row appears
                run.Click(ProgramRun.Field(row, "_btn_Register"));          // the detail first, then the registration
                Assert.True(run.Run(() => (bool)row.isOpen, 100));
                dynamic twice = ProgramRun.Field(row, "_toggle_Double");
                Assert.True(run.Run(() => (bool)twice.GetComponent(run.EngineType("BoxCollider")).enabled, 100));
                run.Click(twice);                                           // a double buy-in
                run.Click(ProgramRun.Field(row, "_btn_Register"));
                Assert.True(run.Run(() => run.ServerSawCount("packet 33/1") == 2, 600));
                Assert.Equal(50000L - 21000L, (long)account.Money);
                Assert.Single(account.Registrations);

                // Seated with the double stack (behind and bet at its turn in the table's second hand),
                // left in that hand and back: its seat and the stack it left with, in the next hand.
                Assert.True(run.Run(() => run.OpenScene == "HoldemGame", 600), "open scene " + run.OpenScene);
                (uint stage, sbyte seat, long behind, long bet) first = Turn(run);
                Assert.Equal((2u, 2000L), (first.stage, first.behind + first.bet));
                ComeBack(run, 3);
                (uint stage, sbyte seat, long behind, long bet) back = Turn(run);
                Assert.Equal((3u, first.seat, first.behind), (back.stage, back.seat, back.behind + back.bet));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_TOURNAMENT_START", null);
        }
    }

    // J28, the result's re-entry: out of chips in the first hand of the double buy-in tournament and the
    // rebuy left unanswered, the result's re-entry opens its popup with the double choice; taken, its OK
    // registers a double re-entry (two buy-ins and the fee), seated with twice the starting chips.
    [Fact]
    public void J28_TheResultsReEntryTakesTheDoubleChoice()
    {
        Environment.SetEnvironmentVariable("STUB_TOURNAMENT_START", "20");
        try
        {
            using (var run = new ProgramRun())
            {
                dynamic row = JobsCTests.OpenTournament(run);
                dynamic account = run.Server.FindAccount("player1");
                run.Click(ProgramRun.Field(row, "_btn_Register"));
                dynamic result = null;                                      // the rebuy offered and left unanswered
                Assert.True(run.Run(() => (result = run.Find("TournamentResultPopup")) != null, 1500));
                run.Run(() => false, 5);
                run.Click(((dynamic)ProgramRun.Field(result, "_subGroup"))._goBtnReEntry);
                dynamic reEntry = null;
                Assert.True(run.Run(() => (reEntry = run.Find("TournamentReEntryPopup")) != null, 60));
                run.Run(() => false, 5);
                dynamic twice = ProgramRun.Field(reEntry, "_roDoubleReEntry");
                Assert.True((bool)twice.gameObject.activeSelf);
                run.Click(twice);
                run.Click(ProgramRun.Field(reEntry, "_arrBtnOkButton")[0]);
                Assert.True(run.Run(() => run.ServerSawCount("packet 33/1") == 2 && run.OpenScene == "HoldemGame", 600), "open scene " + run.OpenScene);
                Assert.Equal(1000000L - 11000L - 21000L, (long)account.Money);
                (uint stage, sbyte seat, long behind, long bet) first = Turn(run);
                Assert.Equal(2000L, first.behind + first.bet);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_TOURNAMENT_START", null);
        }
    }

    // J28, the add-on left open: left at the table while its add-on popup is open, back in the lobby the
    // tournament's row is answered its ticket request (no ticket), and nothing throws; the row takes the
    // player back to the table, whose add-on button's OK pays the add-on once.
    [Fact]
    public void J28_LeftAtTheAddOnTheLobbysRowShowsItsTickets()
    {
        Environment.SetEnvironmentVariable("STUB_TOURNAMENT_START", "20");
        try
        {
            using (var run = new ProgramRun())
            {
                dynamic row = JobsCTests.OpenTournament(run);
                run.Click(ProgramRun.Field(row, "_btn_Register"));
                PressRebuyOk(run);
                Assert.NotNull(JobsCTests.FoldUntil(run, "TournamentAddOnPopup", 1500));
                run.LeaveTable();
                run.Press(run.LobbyTab(3));
                Assert.True(run.Run(() => (row = JobsCTests.Row(run, "_tournaListController", "Item_Tournament")) != null
                    && ((string)ProgramRun.Field(row, "_lbl_ticket_cnt").text).EndsWith(" x 0"), 200));
                run.Run(() => false, 30);
                Assert.Empty(run.Exceptions);
                // The row takes the player back to its seat, offered the add-on again: its button's OK pays it once.
                dynamic account = run.Server.FindAccount("player1");
                long money = (long)account.Money;
                run.Click(ProgramRun.Field(row, "_btn_Register"));
                dynamic bet = null;
                Assert.True(run.Run(() => run.OpenScene == "HoldemGame" && (bet = run.Find("EventBetButtonController")) != null && (bool)bet._objAddOn.activeInHierarchy, 600), "open scene " + run.OpenScene);
                run.Click(bet._objAddOn);
                dynamic addOn = null;
                Assert.True(run.Run(() => (addOn = run.Find("TournamentAddOnPopup")) != null, 60));
                run.Run(() => false, 5);
                run.Click(ProgramRun.Field(addOn, "_arrBtnOkButton")[0]);
                Assert.True(run.Run(() => (long)account.Money == money - 10000L && !(bool)bet._objAddOn.activeSelf, 100));
                run.Run(() => false, 30);
                Assert.Equal(money - 10000L, (long)account.Money);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_TOURNAMENT_START", null);
        }
    }

    // Leaves the table by its exit, then the running tournament's row takes the player back to it (its nth game connection).
    static void ComeBack(ProgramRun run, int connects)
    {
        run.LeaveTable();
        run.Press(run.LobbyTab(3));
        dynamic row = null;
        Assert.True(run.Run(() => (row = JobsCTests.Row(run, "_tournaListController", "Item_Tournament")) != null
            && row.curStateType.ToString() == "PLAYING", 200));
        run.Run(() => false, 10);                                   // the row appears
        run.Click(ProgramRun.Field(row, "_btn_Register"));
        Assert.True(run.Run(() => run.ServerSawCount("packet 33/1") == connects && run.OpenScene == "HoldemGame", 600), "open scene " + run.OpenScene);
    }

    // The player's turn at the table: the hand's stage, its seat, the chips behind and what it bet in the hand.
    static (uint stage, sbyte seat, long behind, long bet) Turn(ProgramRun run)
    {
        dynamic bet = null;
        Assert.True(run.Run(() => (bet = run.Find("EventBetButtonController")) != null && (bool)bet._objFold.activeSelf, 900));
        sbyte seat = (sbyte)run.Find("UserSlot").bMySeat;
        return ((uint)bet.StageNo, seat, (long)bet.Get64Account(), (long)ProgramRun.Field(bet, "_listTotBetMoney")[seat]);
    }

    // The rebuy popup's OK, once a bust in the rebuy period offers it.
    static void PressRebuyOk(ProgramRun run)
    {
        dynamic rebuy = null;
        Assert.True(run.Run(() => (rebuy = run.Find("TournamentRebuyPopup")) != null, 1500));
        run.Run(() => false, 5);
        run.Click(ProgramRun.Field(rebuy, "_arrBtnOkButton")[0]);
    }
}
