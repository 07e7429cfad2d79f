using System;
using System.Linq;
using Xunit;

// Jobs J30-J37 (tickets, shop, free refill, daily bonus, quests, bonus spin, mini game, ad reward), run
// from the lobby against the server stand-in (default account player1, user number 1001).
public class JobsDTests
{
    // J30: the sub-menu's ticket button opens the popup, which asks the lobby for the user's tickets
    // (its two starting ones and three 30,000 ones the test gives it); the ticket-making button lists
    // them by value; the first row (two 30,000 tickets make a 50,000 one) opens the making popup, and
    // its OK makes the ticket on the server and shows the result popup; both lists then show it.
    [Fact]
    public void TicketListButtonListsAndMakesTickets()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            dynamic account = run.Server.FindAccount("player1");
            account.Tickets[30000] = 3;
            run.PressSubMenu("_btnTicket");
            Assert.True(run.RunUntilServerSaw("packet 20486/28768"));
            Assert.Equal(1, run.Packets(20486, 28768).Last()[10]);                   // bCountryCode
            dynamic tickets = null;
            Assert.True(run.Run(() => (tickets = run.Static("LobbyManager", "Instance")._listTicket).Count == 2, 100));
            Assert.Equal(new[] { 10000L, 30000L }, Enumerable.Range(0, 2).Select(i => (long)tickets[i].n64RegisterMoney).OrderBy(m => m));
            run.Click(ProgramRun.Field(ProgramRun.Field(run.Find("TicketListPopup"), "_TicketArea"), "_btnTicketProd"));   // the ticket-making button
            Assert.True(run.RunUntilServerSaw("packet 20485/24648", 100));
            dynamic row = null;
            Assert.True(run.Run(() => (row = run.Find("itemTicketProdArea")) != null, 100));
            Assert.Equal(3, (int)((dynamic)ProgramRun.Field(row, "_info")).myTicketCount[0]);
            run.Click(ProgramRun.Field(row, "m_NormalEvent"));               // the row's make button
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = run.Find("TicketProdPopup")) != null, 30));
            run.Run(() => false, 2);
            run.Click(ProgramRun.Field(popup, "m_OkEvent"));
            Assert.True(run.Run(() => run.Find("TicketProdResultPopup") != null, 100));
            Assert.Equal(1, (int)account.Tickets[30000]);
            Assert.Equal(1, (int)account.Tickets[50000]);
            Assert.True(run.Run(() => (int)((dynamic)ProgramRun.Field(row, "_info")).myTicketCount[0] == 1, 100));
            Assert.True(run.Run(() => Enumerable.Range(0, (int)tickets.Count).Any(i => (long)tickets[i].n64RegisterMoney == 50000L), 100));
        }
    }

    // J31, billing: an unpaid purchase fails at the store and the shop's loading curtain goes; one the
    // test marks paid is refused by the receipt check and left pending. Neither reaches the server's
    // buy call, and the account keeps its chips.
    [Fact]
    public void PurchasesThatTheReceiptCheckRefusesNeverReachTheServer()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            run.Server.FindAccount("player1").Money = 1234L;
            OpenShop(run);
            dynamic row = run.Find("Item_Product");
            Assert.Equal("chips_1", (string)row.curInfo.productID);
            run.Click(row.btn_Buy);
            Assert.True(run.RunUntilServerSaw("Payment+Fail", 100));
            Assert.False((bool)run.Find("PopupManager").IsLoadingActive());

            Type purchasing = run.Type("PurchaseManager").GetInterfaces().First(t => t.Name == "IStoreListener").Assembly.GetType("UnityEngine.Purchasing.UnityPurchasing");
            purchasing.GetMethod("StubSetPaid").Invoke(null, new object[] { "chips_1", "{\"Store\":\"GooglePlay\",\"Payload\":\"stub\"}" });
            run.Click(row.btn_Buy);
            Assert.True(run.RunUntilServerSaw("Invalid+receipt", 100));
            run.Run(() => false, 30);
            Assert.False(run.ServerSaw("api_GameChipShopBuy_set_V4.asp"));
            Assert.Equal(1234L, (long)run.Server.FindAccount("player1").Money);
        }
    }

    // J31, the bonus package offer: the lobby's offer button lists the server's package; bought unpaid,
    // the store fails and the offer is fetched again, and the account keeps its chips.
    [Fact]
    public void BonusPackageOfferListsTheServersPackageAndAnUnpaidBuyCreditsNothing()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            CloseStartPopups(run);
            long before = (long)run.Server.FindAccount("player1").Money;
            run.Press(TopButton(run, "_btnBonusPackage"));
            Assert.True(run.RunUntilServerSaw("GET /api/Shop/BonusPackage/1001/", 100));
            dynamic popup = run.Find("BonusPackagePopup");
            dynamic items = null;
            Assert.True(run.Run(() => (items = ProgramRun.Field(popup, "_listItem")).Count == 1, 100));
            dynamic offer = items[0];
            Assert.Equal("chips_1", (string)offer.curInfo.productID);
            Assert.Equal(20, (int)offer.curInfo.bonusPercent);
            run.Run(() => false, 2);                                        // the row starts
            run.Click(offer.btn_Buy);
            Assert.True(run.RunUntilServerSaw("Payment+Fail", 100));
            Assert.True(run.Run(() => run.ServerSawCount("GET /api/Shop/BonusPackage/1001/") == 2, 100));
            Assert.False(run.ServerSaw("api_GameChipShopBuy_set_V4.asp"));
            Assert.Equal(before, (long)run.Server.FindAccount("player1").Money);
        }
    }

    // J31, review mode (country KR): a purchase first asks the account's spending limit; within it,
    // the store is asked, which answers unpaid, and the account keeps its chips.
    [Fact]
    public void ReviewModePurchaseWithinTheSpendingLimitGoesToTheStore()
    {
        Environment.SetEnvironmentVariable("STUB_COUNTRY", "KR");
        try
        {
            using (var run = new ProgramRun())
            {
                run.StartInLobby();
                Assert.True((bool)run.Static("GlobalDefine", "isReview"));
                CloseStartPopups(run);
                OpenShop(run);
                long before = (long)run.Server.FindAccount("player1").Money;
                run.Click(run.Find("Item_Product").btn_Buy);
                Assert.True(run.RunUntilServerSaw("api_CashInfo_get.asp?USN=1001", 100));
                Assert.True(run.RunUntilServerSaw("Payment+Fail", 100));
                Assert.Null(run.Find("CommonPopup"));
                Assert.Equal(before, (long)run.Server.FindAccount("player1").Money);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_COUNTRY", null);
        }
    }

    // J32: the gold lobby's free gold: the switch to the gold lobby, then the free-gold button adds the
    // free gold to the account, the client's gold and its label, and asks the time to the next; a second press
    // before then sends nothing. (The chip refill's StorePopup is opened by nothing in the lobby.)
    [Fact]
    public void FreeGoldInTheGoldLobbyOncePerWait()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            run.Server.FindAccount("player1").Gold = 2500L;
            run.Press(ProgramRun.Field(run.Find("BottomController").viewBase, "_btnLand").transform.GetChild(0));
            object lobby = run.Find("LobbyScene");
            dynamic top = null;
            Assert.True(run.Run(() => !run.IsNull(top = run.GoldController("GoldTopController")) && (bool)top.gameObject.activeInHierarchy, 100));
            dynamic free = ProgramRun.Field(ProgramRun.Field(top, "_GoldView_Top"), "_btnfreeGold").transform.GetChild(0);
            run.Click(free);
            Assert.True(run.RunUntilServerSaw("packet 20485/24658", 100));
            Assert.True(run.Run(() => (long)run.Static("GlobalData", "lAccountGold") == 12500, 100));
            Assert.Equal(12500L, (long)run.Server.FindAccount("player1").Gold);
            Assert.True(run.RunUntilServerSaw("packet 20485/24656", 100));
            dynamic game = run.Static("GameManager", "Instance");
            object goldType = Enum.Parse(run.Type("Define+eMoneyType"), "MONEY_GOLD");
            // The gain rises as DirectionManager's label effect, and the gold label shows the new gold.
            Assert.True(run.Run(() => run.Find("DirPrefabs") != null && ((string)run.Find("DirPrefabs").m_Label.text).StartsWith("[-][60FF67]+ "), 60));
            string label = (string)game.ToStringMoney(12500L, (dynamic)goldType);
            Assert.True(run.Run(() => (string)ProgramRun.Field(ProgramRun.Field(lobby, "_ProfileInfo"), "_lblGoodsUp").text == label, 150));

            // Pressed during the wait it sends nothing, and counts the wait down.
            run.Click(free);
            run.Run(() => false, 10);
            Assert.Equal(1, run.ServerSawCount("packet 20485/24658"));
            Assert.Matches(@"^\d\d:\d\d:\d\d$", (string)ProgramRun.Field(top, "_GoldView_Top").lblFree.text);
        }
    }

    // J32, rake-back: in the gold lobby the profile button asks the user's gold profile, which
    // brings the rake-back the account put aside; the profile's rake-back button shows it with its OK
    // uncovered, and the OK moves it into the account's gold. The profile's league trophy (J42, in the gold
    // lobby the only way in) opens the league.
    [Fact]
    public void RakeBackShowsWhatTheAccountPutAsideAndCollectsIt()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            dynamic account = run.Server.FindAccount("player1");
            account.Gold = 2500L;
            account.GoldRakeBack = 4321L;
            CloseStartPopups(run);
            run.Press(ProgramRun.Field(run.Controller("BottomController").viewBase, "_btnLand").transform.GetChild(0));
            dynamic top = null;
            Assert.True(run.Run(() => !run.IsNull(top = run.GoldController("GoldTopController")) && (bool)top.gameObject.activeInHierarchy, 100));
            Assert.True(run.RunUntilServerSaw("packet 20485/24656", 100));     // the gold lobby's start: the free gold's wait
            run.Run(() => false, 10);
            run.Press(ProgramRun.Field(top.viewBase, "_BtnProfile").transform.GetChild(0));
            Assert.True(run.RunUntilServerSaw("packet 20485/24652", 100));
            dynamic profile = null;
            Assert.True(run.Run(() => (profile = run.Find("GoldProfilePopup")) != null, 100));
            run.Run(() => false, 10);
            run.Click(profile.transform.Find("btn_BonusGold"));
            dynamic bonus = ProgramRun.Field(profile, "bonusGold");
            Assert.True((bool)bonus.gameObject.activeInHierarchy);
            Assert.Equal((string)run.Static("GameManager", "Instance").ToStringMoney_FullExp(4321L, (dynamic)Enum.Parse(run.Type("Define+eMoneyType"), "MONEY_GOLD")), (string)bonus._lblGold.text);
            Assert.False((bool)bonus._goOkCurtain.activeSelf);
            run.Click(bonus.transform.Find("btn_Ok"));
            Assert.True(run.RunUntilServerSaw("packet 20485/24654", 100));
            Assert.True(run.Run(() => (long)run.Static("GlobalData", "lAccountGold") == 2500 + 4321, 100));
            Assert.Equal(2500L + 4321, (long)account.Gold);
            Assert.Equal(0L, (long)account.GoldRakeBack);
            run.Click(ProgramRun.Field(profile, "_sprLeagueTrophy"));
            Assert.True(run.Run(() => run.Find("RankingPopup") != null, 100));
        }
    }

    // J33: with no newcomer or returning-user event for the user, the lobby start opens the daily
    // bonus, which claims today's day: the account gets day 1's chips, once. The sub-menu's attendance
    // button then shows the five days, each with its day and reward, the first taken.
    [Fact]
    public void DailyBonusClaimsTodayOnceAndShowsTheDays()
    {
        Environment.SetEnvironmentVariable("STUB_MONEY", "2000000");
        try
        {
            using (var run = new ProgramRun())
            {
                run.StartInLobby();
                Assert.True(run.RunUntilServerSaw("GET /api/Attendance/NewUserInfo/1001"));
                CloseStartPopups(run);
                Assert.True(run.ServerSaw("CheckType=1"));
                Assert.Equal(2000000L + 5000, (long)run.Server.FindAccount("player1").Money);
                Assert.False((bool)run.Static("GlobalData", "_isRewardToday"));
                // The lobby hears the credit: its chip label shows the account's chips (once) with no new visit.
                string label = (string)run.Static("GameManager", "Instance").ToStringMoney(2000000L + 5000, (dynamic)Enum.Parse(run.Type("Define+eMoneyType"), "MONEY_DEFAULT"), true, false, true);
                Assert.True(run.Run(() => (string)ProgramRun.Field(ProgramRun.Field(run.Find("LobbyScene"), "_ProfileInfo"), "_lblGoodsUp").text == label, 100));

                run.PressSubMenu("_btnCheck");
                dynamic popup = null;
                Assert.True(run.Run(() => (popup = run.Find("DailyBonusPopup")) != null, 100));
                dynamic days = null;
                Assert.True(run.Run(() => (days = ProgramRun.Field(popup.view, "_arrItemDailyBonusSlot")) != null && (bool)days[4].gameObject.activeSelf, 100));
                Assert.Equal("RECEIVED", days[0]._eReceivedState.ToString());
                Assert.Equal("AFTER", days[1]._eReceivedState.ToString());
                dynamic chips = Enum.Parse(run.Type("Define+eMoneyType"), "MONEY_DEFAULT");
                for (int day = 1; day <= 5; day++)
                {
                    Assert.Equal(string.Format(run.Text("STRING_DAILYBONUS_N_DAY"), day), (string)ProgramRun.Field(days[day - 1], "_arrlblDay")[2].text);
                    Assert.Equal((string)run.Static("GameManager", "Instance").ToStringMoney(day * 5000L, chips), (string)ProgramRun.Field(days[day - 1], "_arrlblRewardValue")[2].text);
                }
                Assert.Equal(1, run.ServerSawCount("CheckType=1"));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_MONEY", null);
        }
    }

    // J34, from the lobby with no quest done and the options' quest notice turned on: the quest list (the
    // sub-menu's quest button); the Hold'em "Play" quest's go button joins the table of its blinds (500/1000).
    // There the bet meets the Raise quest: the table's notice shows it, and its reward chip collects it. The hand
    // checked down meets the Showdown quest and half the Play quest: the table's quest button shows its
    // bar half full; a second hand fills it, and its row's collect button credits its reward. The
    // Omaha "Play" quest's go joins the Omaha table, where a folded hand meets it; with the four daily
    // quests done, the final daily quest's row collects its reward and the lobby's top bar shows the
    // account's chips.
    [Fact]
    public void QuestsAreMetByPlayAndCollectedByTheirRows()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            Assert.True(run.RunUntilServerSaw("api_DailyQuestInfo_Get.asp?QuestVersion=4"));
            CloseStartPopups(run);
            dynamic options = run.OpenOptions();
            run.Click(ProgramRun.Field(ProgramRun.Field(options, "leftTab"), "arrGameOptionRadioObjectButton")[10]);
            run.BackKey();
            Assert.True(run.Run(() => run.Find("OptionPopup") == null, 30));
            dynamic account = run.Server.FindAccount("player1");
            dynamic bet = Go(run, 0, "HoldemGame", 102);
            Assert.True(run.Run(() => (bool)ProgramRun.Field(bet, "_objBet").activeSelf, 300));
            run.Click(ProgramRun.Field(bet, "_objBet"));
            run.Click(bet._objConfirm);
            dynamic notice = run.Find("DailyQuestGameUI");
            dynamic alarm = ProgramRun.Field(notice, "viewQuestClearAlarm");
            Assert.True(run.Run(() => (bool)ProgramRun.Field(notice, "goDailyQuestCompleteAlarm").activeSelf && (int)alarm.wQuestNo == 602, 100));
            long before = (long)account.Money;
            run.Click(alarm.sprRewardChip);
            Assert.True(run.Run(() => (long)account.Money == before + 2000, 100));
            JobsBTests.PlayUntilHandEnd(run, bet, 1, false);
            run.Click(run.Find("GameSceneManager").gameUI.transform.Find("Btn_DailyQuest"));
            dynamic quests = null;
            Assert.True(run.Run(() => (quests = run.Find("DailyQuestPopupGame")) != null, 100));
            Func<string, dynamic> row = no =>
            {
                foreach (dynamic item in ProgramRun.Field(quests, "_listDailyQuestItem"))
                    if ((string)item.gameObject.name == no && ProgramRun.Field(item, "_questInfo") != null)
                        return item;
                return null;
            };
            Func<string, float> bar = no => row(no) == null ? -1f : (float)ProgramRun.Field(row(no), "_sprProgress").fillAmount;
            Assert.True(run.Run(() => bar("601") == 0.5f && bar("602") == 1f && bar("603") == 1f && bar("604") == 0f, 200));
            JobsBTests.PlayUntilHandEnd(run, bet, 2, false);
            Assert.True(run.Run(() => bar("601") == 1f, 200));
            dynamic collect = ProgramRun.Field(row("601"), "btnComplete");
            before = (long)account.Money;
            run.Click(collect);
            Assert.True(run.Run(() => (long)account.Money == before + 1000 && (long)run.Static("GlobalData", "lAccountMoney") == before + 1000, 100));
            run.LeaveTable();

            bet = Go(run, 3, "OmahaGame", 302);
            JobsBTests.PlayUntilHandEnd(run, bet, 3, true);            // the third hand the client ended
            run.LeaveTable();
            dynamic final = QuestList(run)._finalItem;
            Assert.Equal("605", (string)final.gameObject.name);
            Assert.True((bool)final._objRewardBtn.activeSelf);
            before = (long)account.Money;
            run.Click(final._objRewardBtn);
            Assert.True(run.Run(() => (bool)final._objRewarded.activeSelf, 100));
            Assert.Equal(before + 5000, (long)account.Money);
            string label = (string)run.Static("GameManager", "Instance").ToStringMoney(before + 5000, (dynamic)Enum.Parse(run.Type("Define+eMoneyType"), "MONEY_DEFAULT"), true, false, true);
            Assert.True(run.Run(() => (string)ProgramRun.Field(ProgramRun.Field(run.Find("LobbyScene"), "_ProfileInfo"), "_lblGoodsUp").text == label, 100));
            // Back from the Omaha table, the monthly Hold'em "Play" quest's go (its page's first row) joins the Hold'em table.
            dynamic popup = run.Find("DailyQuestPopup");
            run.Click(popup.transform.Find("Anchor(Center)/Popup_Container/btnMonthly"));
            dynamic monthly = popup._objMonthly.GetComponent(run.Type("DailyQuest_VMonthly"))._item[0];
            Assert.Equal("701", (string)monthly.gameObject.name);
            run.Click(monthly._objActGo);
            Assert.True(run.Run(() => run.OpenScene == "HoldemGame", 600), "open scene " + run.OpenScene);
            Assert.Equal(102, BitConverter.ToUInt16(run.Packets(17, 1).Last(), 18));
        }
    }

    // The daily page of the quest list, opened by the sub-menu's quest button once the lobby is up.
    static dynamic QuestList(ProgramRun run)
    {
        run.Run(() => false, 30);
        run.PressSubMenu("_btnQuest");
        dynamic popup = null;
        Assert.True(run.Run(() => (popup = run.Find("DailyQuestPopup")) != null, 100));
        dynamic view = popup._objDaily.GetComponent(run.Type("DailyQuest_VDaily"));
        Assert.True(run.Run(() => !run.IsNull(view._item[3]), 100));
        run.Run(() => false, 10);
        return view;
    }

    // The go button of a daily quest's row (in progress) joins its table; seated at seat 3 with the default buy-in.
    static dynamic Go(ProgramRun run, int index, string scene, int tableNo)
    {
        dynamic row = QuestList(run)._item[index];
        Assert.False((bool)row._objRewardBtn.activeSelf);
        run.Click(row._objActGo);
        Assert.True(run.Run(() => run.OpenScene == scene, 600), "open scene " + run.OpenScene);
        Assert.Equal(tableNo, BitConverter.ToUInt16(run.Packets(17, 1).Last(), 18));
        return run.SitWithBuyin();
    }

    // J34's rule: quest numbers strictly between 600 and 605 are daily quests, others monthly.
    [Fact]
    public void OnlyQuestNumbersBetween600And605AreDaily()
    {
        ObserverDailyQuest quests = ClassSingleton<ObserverDailyQuest>.Instance;
        foreach (int no in new[] { 601, 604 })
            Assert.Equal(Quest.E_Quest_Type.Daily, quests.GetQuesType(no));
        foreach (int no in new[] { 600, 701, 709 })
            Assert.Equal(Quest.E_Quest_Type.Monthy, quests.GetQuesType(no));
    }

    // J35: the spin button's wheel, its lever pulled and released: the server draws the prize, the run clip stops
    // the wheel there and the result shows the server's prize, its clip then showing the collect button; collecting
    // credits the prize with its bonus.
    [Fact]
    public void BonusSpinCollectsTheServersPrize()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            CloseStartPopups(run);
            run.Press(ProgramRun.Field(run.Find("View_Top"), "_btnSpin").transform.GetChild(0));
            dynamic popup = run.Find("BonusSpinPopup");
            Assert.True(run.RunUntilServerSaw("api_BonusSpin_UserInfo_Get.asp?USN=1001"));
            Assert.True(run.Run(() => popup.GetSpinState().ToString() == "INIT", 100));
            long before = (long)run.Server.FindAccount("player1").Money;

            dynamic lever = popup.mainSpin.eventTrigger_mainSpin;
            Assert.True((bool)lever.gameObject.activeInHierarchy);
            run.Press(lever);
            run.Release(lever);                                            // released
            Assert.True(run.RunUntilServerSaw("api_BonusSpin_SpinPlay_Set.asp?USN=1001", 100));
            dynamic panel = popup.bonusSpin_resultInfo;
            Assert.True(run.Run(() => popup.GetSpinState().ToString() == "RESULT" && (bool)panel.gameObject.activeSelf, 300));
            dynamic result = ProgramRun.Field(popup.mainSpin, "curResultInfo");
            Assert.Equal(string.Format("{0:N0}", (long)result.ItemCount * 10), (string)panel.lbl_Panel_WinChip.text);
            Assert.Equal(before, (long)run.Server.FindAccount("player1").Money);
            Assert.False((bool)panel.btn_Collect.gameObject.activeInHierarchy);
            Assert.True(run.Run(() => (bool)panel.btn_Collect.gameObject.activeInHierarchy, 100));

            run.Click(panel.btn_Collect);
            Assert.True(run.RunUntilServerSaw("api_BonusSpin_SpinBonusItem_Set.asp?USN=1001", 100));
            Assert.True(run.Run(() => (long)run.Server.FindAccount("player1").Money == before + (long)result.TotalItemCount * 10, 100));
            Assert.True((long)result.TotalItemCount > (long)result.ItemCount);
            // The spin's play log then gives the wait for the next: the top bar counts it down.
            dynamic label = run.Find("View_Top").lblSpin;
            Assert.True(run.Run(() => run.ServerSaw("api_BonusSpin_PlayLog_Get.asp?USN=1001") && ((string)label.text).StartsWith("03:59:"), 100));
        }
    }

    // J36: with the board game running, its button opens the game, which asks the user's tickets and place (190
    // paces on the server); a throw of the basic wheel (its centre pressed and let go), then of the gold one (its
    // button picks it) each spends a ticket of its kind, and once the wheel's result state has played the piece
    // moves step by step to the server's square, which credits its prize (the first throw also the round's box at
    // 200), the tile under the piece that square, its sign the new total; then the next throw is taken, and the
    // game closes by its button.
    [Fact]
    public void MiniGameThrowMovesByTheServersWheel()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            Assert.True(run.ServerSaw("GET /api/MiniBoardGame/BasicInfo/"));
            dynamic game = ClassSingleton(run, "ObserverMiniGame");
            Assert.True(run.Run(() => (int)game.basicInfo.GameStatus == 1, 100));
            CloseStartPopups(run);
            object place = ((object)run.Server).GetType().Assembly.GetType("StubServer.JobsEconomy")
                .GetMethod("Of", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { run.Server.FindAccount("player1") });
            place.GetType().GetField("TotalDistance").SetValue(place, 190);
            run.Press(ProgramRun.Field(run.Find("View_Bottom"), "_btnMiniGame").transform.GetChild(0));
            dynamic popup = run.Find("MiniGamePopup");
            Assert.NotNull(popup);
            Assert.True(run.RunUntilServerSaw("GET /api/MiniBoardGame/UserInfo/1001", 100));
            Assert.True(run.Run(() => (int)game.userInfo.Ticket1 == 3 && (int)game.userInfo.Ticket3 == 1, 100));
            long before = (long)run.Server.FindAccount("player1").Money;

            dynamic board = ProgramRun.Field(run.Find("MiniGame_CtlTile"), "_grid").transform;
            float point = (float)run.Find("MiniGame_CtlTile").transform.Find("point").localPosition.x;
            int distance = 190;
            long credited = 0;
            foreach (string kind in new[] { "Basic", "Gold" })
            {
                Assert.True(run.Run(() => game.GetCurEvent().ToString() == "Evt_Api_GamePlayReady", 300));
                if (kind == "Gold")
                    run.Click(run.Find("CSpinGroup").transform.Find("ingame_wheelgame/Group_Btn/btn_Act_C"));
                dynamic wheel = null;
                Assert.True(run.Run(() => (wheel = run.Find("Spin" + kind)) != null && (bool)wheel.IS_VISIBLE, 100));
                dynamic center = wheel.transform.parent.Find("grb_prizeNum/Sprite_centerAct_00");
                float at = (float)board.localPosition.x;
                Assert.True((bool)center.gameObject.activeInHierarchy);
                run.Press(center);
                run.Release(center);                                       // let go
                dynamic play = null;
                Assert.True(run.Run(() => (int)(play = game.gamePlayInfo).TotalDistance > distance, 100));
                Assert.InRange((int)play.RollNumber, kind == "Basic" ? 1 : 4, kind == "Basic" ? 2 : 6);
                Assert.Equal(distance + (int)play.RollNumber * 10, (int)play.TotalDistance);
                distance = (int)play.TotalDistance;
                Assert.Equal(kind == "Basic" ? 200000L : 0L, (long)play.ItemCount2);
                credited += (long)play.ItemCount1 + (long)play.ItemCount2;
                // The piece stops on the server's square: the board moved a block (95) a step, no more, no less.
                Assert.True(run.Run(() => game.GetCurEvent().ToString() == "Evt_Api_GamePlayReady", 600));
                Assert.Equal(at - 95 * (int)play.RollNumber, (float)board.localPosition.x, 1f);
                dynamic under = null;
                foreach (dynamic tile in board)
                    if ((float)board.localPosition.x + (float)tile.localPosition.x < point && point < (float)board.localPosition.x + (float)tile.localPosition.x + 95)
                        under = tile.GetComponent(run.Type("itemMiniGameBlock"));
                Assert.Equal((int)play.NowDistance, (int)under.Distance);
                Assert.Equal((long)play.ItemCount1, (long)under.ITEM_COUNT);
                Assert.Equal(distance, (int)ProgramRun.Field(under, "m_TotalDistance"));
                run.Run(() => false, 45);                                  // its prize flies off (the round's box passed readied the game before it)
            }
            Assert.True(run.Run(() => (int)game.userInfo.Ticket1 == 2 && (int)game.userInfo.Ticket3 == 0, 100));
            Assert.Equal(before + credited, (long)run.Server.FindAccount("player1").Money);
            run.Click(popup.transform.Find("Anchor/Popup_Container/CUIGroup/panel/Anchor_Right/btnClose"));
            Assert.True(run.Run(() => run.Find("MiniGamePopup") == null, 100));
        }
    }

    // J37: the lobby asks the ad wait; none left, the ad button opens the ad popup, whose play button
    // plays an ad; the watched ad is reported, the account gets the reward and the button waits again.
    [Fact]
    public void AdButtonPlaysAnAdAndTheServerPaysIt()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            Assert.True(run.RunUntilServerSaw("GET /api/Shop/AdvertisingGift/1001/0/Lobby"));
            dynamic top = run.Find("TopController");
            Assert.True(run.Run(() => (bool)ProgramRun.Field(top, "bAbleAd"), 100));
            CloseStartPopups(run);
            long before = (long)run.Server.FindAccount("player1").Money;
            run.Press(TopButton(run, "_btnAdvertising"));
            dynamic popup = run.Find("AdvertisingPopup");
            Assert.NotNull(popup);
            run.Run(() => false, 2);
            run.Click(popup.transform.Find("Btn_Play"));
            Assert.True(run.RunUntilServerSaw("GET /api/Shop/AdvertisingGift/1001/3/AOS", 100));
            Assert.True(run.Run(() => run.IsNull(popup) || !(bool)popup.gameObject.activeInHierarchy, 100));
            Assert.Equal(before + 10000, (long)run.Server.FindAccount("player1").Money);
            Assert.True(run.Run(() => !(bool)ProgramRun.Field(top, "bAbleAd"), 30));
        }
    }

    // The start's popups (daily bonus, banners...), each closed by the back key as it opens, until
    // none has been open for two seconds.
    internal static void CloseStartPopups(ProgramRun run)
    {
        dynamic popups = run.Find("PopupManager");
        int quiet = 0;
        for (int frame = 0; quiet < 60; frame++)
        {
            Assert.True(frame < 900, "the start's popups keep coming");
            quiet = ProgramRun.Field(popups, "_listPop").Count > 0 ? 0 : quiet + 1;
            if (quiet == 0 && frame % 10 == 0)
                run.BackKey();
            run.Run(() => false, 1);
        }
    }

    // A button of the lobby's top bar (View_Top binds its first child).
    static dynamic TopButton(ProgramRun run, string field)
    {
        dynamic button = ProgramRun.Field(run.Find("View_Top"), field).transform.GetChild(0);
        Assert.True((bool)button.gameObject.activeInHierarchy);
        return button;
    }

    // The instance of a game's ClassSingleton<T>.
    static dynamic ClassSingleton(ProgramRun run, string typeName)
    {
        return run.Type("ClassSingleton`1").MakeGenericType(run.Type(typeName)).GetProperty("Instance").GetValue(null);
    }

    static dynamic OpenShop(ProgramRun run)
    {
        run.Press(TopButton(run, "_btnStore"));
        dynamic shop = run.Find("ShopPopup");
        dynamic products = null;
        Assert.True(run.Run(() => (products = ProgramRun.Field(shop, "list_Product")) != null && products.Count > 0, 150));
        run.Run(() => false, 2);                                            // the rows start
        return products;
    }

}
