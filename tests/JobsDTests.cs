using System;
using System.Linq;
using System.Reflection;
using Xunit;

// Jobs J30-J37 (tickets, shop, free refill, daily bonus, quests, bonus spin, mini game, ad reward), run
// from the lobby against the server stand-in (default account player1, user number 1001).
public class JobsDTests
{
    // J30: the ticket button's popup asks the lobby for the user's tickets (its two starting ones and
    // three 30,000 ones the test gives it); the ticket-making button lists them by value; the first
    // row (two 30,000 tickets make a 50,000 one) opens the making popup, and its OK makes the ticket
    // on the server and shows the result popup.
    [Fact]
    public void TicketListButtonListsAndMakesTickets()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            dynamic account = run.Server.FindAccount("player1");
            account.Tickets[30000] = 3;
            run.Find("BottomController").OnClick_btnTicketList();
            Assert.True(run.RunUntilServerSaw("packet 20486/28768"));
            Assert.Equal(1, Packet(run, 20486, 28768)[10]);                   // bCountryCode
            dynamic tickets = null;
            Assert.True(run.Run(() => (tickets = run.Static("LobbyManager", "Instance")._listTicket).Count == 2, 100));
            Assert.Equal(new[] { 10000L, 30000L }, Enumerable.Range(0, 2).Select(i => (long)tickets[i].n64RegisterMoney).OrderBy(m => m));
            run.Find("TicketListPopup").changeTicketProd();                // the ticket-making button
            Assert.True(run.RunUntilServerSaw("packet 20485/24648", 100));
            dynamic row = null;
            Assert.True(run.Run(() => (row = run.Find("itemTicketProdArea")) != null, 100));
            Assert.Equal(3, (int)((dynamic)ProgramRun.Field(row, "_info")).myTicketCount[0]);
            row.OnClickNormalEvent(null);                                   // the row's make button
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = run.Find("TicketProdPopup")) != null, 30));
            run.Run(() => false, 2);
            popup.OnClickOk(null);
            Assert.True(run.Run(() => run.Find("TicketProdResultPopup") != null, 100));
            Assert.Equal(1, (int)account.Tickets[30000]);
            Assert.Equal(1, (int)account.Tickets[50000]);
        }
    }

    // J31: the store button lists the normal shop's products from the server's list, each row with its price.
    [Fact]
    public void StoreButtonListsTheServersProducts()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            dynamic products = OpenShop(run);
            Assert.True(run.ServerSaw("api_GameChipShopList_get_V4.asp?SiteKey=161&LangType=1&Platform=2&ShopType=2&USN=1001"));
            Assert.Equal(new[] { "chips_1", "chips_2" }, Enumerable.Range(0, (int)products.Count).Select(i => (string)products[i].productID));
            Assert.Equal("$ 0.99", (string)run.Find("Item_Product").lbl_resultPrice.text);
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
            row.OnClick_Buy();
            Assert.True(run.RunUntilServerSaw("Payment+Fail", 100));
            Assert.False((bool)run.Find("PopupManager").IsLoadingActive());

            Type purchasing = run.Type("PurchaseManager").GetInterfaces().First(t => t.Name == "IStoreListener").Assembly.GetType("UnityEngine.Purchasing.UnityPurchasing");
            purchasing.GetMethod("StubSetPaid").Invoke(null, new object[] { "chips_1", "{\"Store\":\"GooglePlay\",\"Payload\":\"stub\"}" });
            row.OnClick_Buy();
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
            run.Find("PopupManager").CloseAllPopup(false);                  // the start's popups, closed
            run.Find("TopController").OnClikc_BonusPackage();
            Assert.True(run.RunUntilServerSaw("GET /api/Shop/BonusPackage/1001/", 100));
            dynamic popup = run.Find("BonusPackagePopup");
            dynamic items = null;
            Assert.True(run.Run(() => (items = ProgramRun.Field(popup, "_listItem")).Count == 1, 100));
            dynamic offer = items[0];
            Assert.Equal("chips_1", (string)offer.curInfo.productID);
            Assert.Equal(20, (int)offer.curInfo.bonusPercent);

            offer.OnClickBuy();
            Assert.True(run.RunUntilServerSaw("Payment+Fail", 100));
            Assert.True(run.Run(() => run.ServerSawCount("GET /api/Shop/BonusPackage/1001/") == 2, 100));
            Assert.False(run.ServerSaw("api_GameChipShopBuy_set_V4.asp"));
            Assert.Equal(1000000L, (long)run.Server.FindAccount("player1").Money);
        }
    }

    // J31, review mode (country KR): a purchase first asks the user's spending limit; without a
    // usable limit it is refused with the over-limit message and the store is never asked.
    [Fact]
    public void ReviewModePurchaseWithoutASpendingLimitIsRefusedBeforeTheStore()
    {
        Environment.SetEnvironmentVariable("STUB_COUNTRY", "KR");
        try
        {
            using (var run = new ProgramRun())
            {
                run.StartInLobby();
                Assert.True((bool)run.Static("GlobalDefine", "isReview"));
                run.Find("PopupManager").CloseAllPopup(false);              // the start's popups, closed
                OpenShop(run);
                run.Find("Item_Product").OnClick_Buy();
                Assert.True(run.RunUntilServerSaw("api_CashInfo_get.asp?USN=1001", 100));
                dynamic popup = null;
                Assert.True(run.Run(() => (popup = run.Find("CommonPopup")) != null, 100));
                Assert.Equal(StringPack(run, "STRING_PAYMENT_OVER"), (string)popup.lblMessage.text);
                run.Run(() => false, 30);
                Assert.False(run.ServerSaw("Payment+Fail"));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_COUNTRY", null);
        }
    }

    // J32: the gold lobby's free gold: the switch to the gold lobby, then the free-gold button adds the
    // free gold to the account and the client's gold, and asks the time to the next; a second press
    // before then adds nothing. (The chip refill's StorePopup is opened by nothing in the lobby.)
    [Fact]
    public void FreeGoldInTheGoldLobbyOncePerWait()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            run.Server.FindAccount("player1").Gold = 2500L;
            run.Find("BottomController").OnClick_btnLand();
            object lobby = run.Find("LobbyScene");
            MethodInfo gold = lobby.GetType().GetMethod("GetGoldController").MakeGenericMethod(run.Type("GoldTopController"));
            dynamic top = null;
            Assert.True(run.Run(() => !run.IsNull(top = gold.Invoke(lobby, null)) && (bool)top.gameObject.activeInHierarchy, 100));
            top.OnClickFreeGold();
            Assert.True(run.RunUntilServerSaw("packet 20485/24658", 100));
            Assert.True(run.Run(() => (long)run.Static("GlobalData", "lAccountGold") == 12500, 100));
            Assert.Equal(12500L, (long)run.Server.FindAccount("player1").Gold);
            Assert.True(run.RunUntilServerSaw("packet 20485/24656", 100));

            top.OnClickFreeGold();
            Assert.True(run.Run(() => run.ServerSawCount("packet 20485/24658") == 2, 100));
            run.Run(() => false, 10);
            Assert.Equal(12500L, (long)run.Server.FindAccount("player1").Gold);
            Assert.Equal(12500L, (long)run.Static("GlobalData", "lAccountGold"));
        }
    }

    // J33: with no newcomer or returning-user event for the user, the lobby start opens the daily
    // bonus, which claims today's day: the account gets day 1's chips, once. The attendance button
    // then shows the day taken; a second claim the same day credits nothing.
    [Fact]
    public void DailyBonusClaimsTodayOnce()
    {
        Environment.SetEnvironmentVariable("STUB_MONEY", "2000000");
        try
        {
            using (var run = new ProgramRun())
            {
                run.StartInLobby();
                Assert.True(run.RunUntilServerSaw("GET /api/Attendance/NewUserInfo/1001"));
                Assert.True(run.Run(() =>
                {
                    CloseBanner(run);
                    return (long)run.Server.FindAccount("player1").Money == 2000000 + 5000;
                }, 400));
                Assert.True(run.Run(() => !(bool)run.Static("GlobalData", "_isRewardToday"), 30));
                // The lobby hears the credit: its chip label shows the account's chips (once) with no new visit.
                dynamic type = Enum.Parse(run.Type("Define+eMoneyType"), "MONEY_DEFAULT");
                string chips = (string)run.Static("GameManager", "Instance").ToStringMoney(2000000L + 5000, type, true, false, true);
                Assert.True(run.Run(() => (string)ProgramRun.Field(ProgramRun.Field(run.Find("LobbyScene"), "_ProfileInfo"), "_lblGoodsUp").text == chips, 100));
                run.Find("PopupManager").CloseAllPopup(false);

                run.Find("SubMenu").OnClick_btnCheck();
                dynamic popup = null;
                Assert.True(run.Run(() => (popup = run.Find("DailyBonusPopup")) != null, 100));
                dynamic days = null;
                Assert.True(run.Run(() => (days = ProgramRun.Field(popup.view, "_arrItemDailyBonusSlot")) != null && (bool)days[4].gameObject.activeSelf, 100));
                Assert.Equal("RECEIVED", days[0]._eReceivedState.ToString());
                Assert.Equal("AFTER", days[1]._eReceivedState.ToString());
                days[1].OnClickReward();
                Assert.True(run.Run(() => run.ServerSawCount("CheckType=1") == 2, 100));
                run.Run(() => false, 10);
                Assert.Equal(2000000L + 5000, (long)run.Server.FindAccount("player1").Money);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_MONEY", null);
        }
    }

    // J34: the quest button's popup lists the user's quests; a done quest's collect button (the row is
    // named by its quest number) claims it: the account gets the quest table's reward and the row shows
    // the quest rewarded.
    [Fact]
    public void QuestCollectRewardsTheRowsQuest()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            Assert.True(run.RunUntilServerSaw("api_DailyQuestInfo_Get.asp?QuestVersion=4"));
            run.Run(() => false, 5);
            run.Find("BottomController").OnClick_btnDailyQuest();
            dynamic popup = run.Find("DailyQuestPopupLobby");
            dynamic rows = ProgramRun.Field(popup, "_listDailyQuestItem");
            Assert.Equal(14, (int)rows.Count);
            dynamic row = FindRow(popup, "602");
            long before = (long)run.Server.FindAccount("player1").Money;
            row.OnClickComplete();
            Assert.True(run.RunUntilServerSaw("packet 28928/1812"));
            Assert.Equal(602, BitConverter.ToUInt16(Packet(run, 28928, 1812), 10));
            Assert.True(run.Run(() => (bool)ProgramRun.Field(FindRow(popup, "602"), "goCompleteText").activeSelf, 100));
            Assert.Equal(before + 2000, (long)run.Server.FindAccount("player1").Money);
            Assert.Equal(605, (int)ClassSingleton(run, "ObserverDailyQuest").dwQuestNoEveryClear);
        }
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

    // J35: the spin button's wheel, pulled and released: the server draws the prize, the wheel stops
    // there and the result shows the server's prize; collecting credits the prize with its bonus.
    [Fact]
    public void BonusSpinCollectsTheServersPrize()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            run.Find("PopupManager").CloseAllPopup(false);                  // the start's popups, closed
            run.Find("TopController").OnClick_btnSpin();
            dynamic popup = run.Find("BonusSpinPopup");
            Assert.True(run.RunUntilServerSaw("api_BonusSpin_UserInfo_Get.asp?USN=1001"));
            Assert.True(run.Run(() => popup.GetSpinState().ToString() == "INIT", 100));
            long before = (long)run.Server.FindAccount("player1").Money;

            dynamic wheel = popup.mainSpin;
            wheel.OnRelease();
            dynamic result = null;
            Assert.True(run.Run(() => (result = ProgramRun.Field(wheel, "curResultInfo")) != null, 100));
            wheel.AnimTrigger_StopSpin();                                   // the spin clip's closing event
            dynamic panel = popup.bonusSpin_resultInfo;
            Assert.True(run.Run(() => popup.GetSpinState().ToString() == "RESULT" && (bool)panel.gameObject.activeSelf, 100));
            Assert.Equal(string.Format("{0:N0}", (long)result.ItemCount * 10), (string)panel.lbl_Panel_WinChip.text);
            Assert.Equal(before, (long)run.Server.FindAccount("player1").Money);

            panel.OnClick_Collect();
            Assert.True(run.RunUntilServerSaw("api_BonusSpin_SpinBonusItem_Set.asp?USN=1001", 100));
            Assert.True(run.Run(() => (long)run.Server.FindAccount("player1").Money == before + (long)result.TotalItemCount * 10, 100));
            Assert.True((long)result.TotalItemCount > (long)result.ItemCount);
        }
    }

    // J36: with the board game running, its button opens the game, which asks the user's tickets; a
    // throw of the basic wheel spends a ticket and moves the piece by the server's spin, the square it
    // lands on crediting its prize.
    [Fact]
    public void MiniGameThrowMovesByTheServersWheel()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            Assert.True(run.ServerSaw("GET /api/MiniBoardGame/BasicInfo/"));
            dynamic game = ClassSingleton(run, "ObserverMiniGame");
            Assert.True(run.Run(() => (int)game.basicInfo.GameStatus == 1, 100));
            run.Find("PopupManager").CloseAllPopup(false);                  // the start's popups, closed
            run.Find("BottomController").OnClick_btnMiniGame();
            Assert.NotNull(run.Find("MiniGamePopup"));
            Assert.True(run.RunUntilServerSaw("GET /api/MiniBoardGame/UserInfo/1001", 100));
            Assert.True(run.Run(() => (int)game.userInfo.Ticket1 == 3, 100));
            long before = (long)run.Server.FindAccount("player1").Money;

            dynamic wheel = null;
            Assert.True(run.Run(() => (wheel = run.Find("SpinBasic")) != null && game.GetCurEvent().ToString() == "Evt_Api_GamePlayReady", 100));
            wheel.OnClickStart(wheel.gameObject);
            Assert.True(run.RunUntilServerSaw("GET /api/MiniBoardGame/GamePlay/1001/1", 100));
            dynamic play = null;
            Assert.True(run.Run(() => (int)(play = game.gamePlayInfo).RollNumber > 0, 100));
            Assert.InRange((int)play.RollNumber, 1, 2);
            Assert.Equal((int)play.RollNumber * 10, (int)play.NowDistance);
            Assert.True(run.Run(() => (int)game.userInfo.Ticket1 == 2, 100));
            Assert.Equal(before + (long)play.ItemCount1 + (long)play.ItemCount2, (long)run.Server.FindAccount("player1").Money);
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
            run.Find("PopupManager").CloseAllPopup(false);                  // the start's popups, closed
            long before = (long)run.Server.FindAccount("player1").Money;
            top.OnClick_btnAdvertising();
            dynamic popup = run.Find("AdvertisingPopup");
            Assert.NotNull(popup);
            run.Run(() => false, 2);
            popup.OnClick_Play();
            Assert.True(run.RunUntilServerSaw("GET /api/Shop/AdvertisingGift/1001/3/AOS", 100));
            Assert.True(run.Run(() => run.IsNull(popup) || !(bool)popup.gameObject.activeInHierarchy, 100));
            Assert.Equal(before + 10000, (long)run.Server.FindAccount("player1").Money);
            Assert.True(run.Run(() => !(bool)ProgramRun.Field(top, "bAbleAd"), 30));
        }
    }

    // The opening banner of the lobby start, closed when it shows.
    static void CloseBanner(ProgramRun run)
    {
        dynamic banner = run.Find("OpenBannerPopup");
        if (banner != null)
            banner.ClosePopup();
    }

    // The quest popup's row of that quest number.
    static dynamic FindRow(dynamic popup, string no)
    {
        dynamic rows = ProgramRun.Field(popup, "_listDailyQuestItem");
        for (int i = 0; i < (int)rows.Count; i++)
            if ((string)rows[i].gameObject.name == no)
                return rows[i];
        return null;
    }

    // The instance of a game's ClassSingleton<T>.
    static dynamic ClassSingleton(ProgramRun run, string typeName)
    {
        return run.Type("ClassSingleton`1").MakeGenericType(run.Type(typeName)).GetProperty("Instance").GetValue(null);
    }

    static dynamic OpenShop(ProgramRun run)
    {
        run.Find("TopController").OnClick_btnStore();
        dynamic shop = run.Find("ShopPopup");
        dynamic products = null;
        Assert.True(run.Run(() => (products = ProgramRun.Field(shop, "list_Product")) != null && products.Count > 0, 150));
        return products;
    }

    static string StringPack(ProgramRun run, string key)
    {
        return (string)run.Type("StringPack").GetMethod("GetString", new[] { typeof(string) }).Invoke(null, new object[] { key });
    }

    // The last lobby packet of this group and tag (header included).
    static byte[] Packet(ProgramRun run, int h, int l)
    {
        byte[] last = null;
        foreach (byte[] pk in run.Server.Packets)
            if (BitConverter.ToUInt16(pk, 2) == h && BitConverter.ToUInt16(pk, 4) == l)
                last = pk;
        Assert.NotNull(last);
        return last;
    }
}
