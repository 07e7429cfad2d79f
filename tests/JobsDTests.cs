using System;
using System.Linq;
using System.Reflection;
using Xunit;

// Jobs J30-J37 (tickets, shop, free refill, daily bonus, quests, bonus spin, mini game, ad reward), run
// from the lobby against the server stand-in (default account player1, user number 1001).
public class JobsDTests
{
    // J30: the ticket button's popup asks the lobby for the user's tickets; the lobby keeps the list
    // the server answers; the popup's ticket-making button then asks the making list.
    [Fact]
    public void TicketListButtonFetchesTheAccountsTickets()
    {
        using (var run = new ProgramRun())
        {
            StartInLobby(run);
            run.Find("BottomController").OnClick_btnTicketList();
            Assert.True(run.RunUntilServerSaw("packet 20486/28768"));
            Assert.Equal(1, Packet(run, 20486, 28768)[10]);                   // bCountryCode
            dynamic tickets = null;
            Assert.True(run.Run(() => (tickets = run.Static("LobbyManager", "Instance")._listTicket).Count == 1, 100));
            Assert.Equal(1001, (int)tickets[0].nTicketNo);
            Assert.Equal(2, (int)tickets[0].nTicketCnt);
            Assert.Equal(10000L, (long)tickets[0].n64RegisterMoney);
            run.Find("TicketListPopup").changeTicketProd();                // the ticket-making button
            Assert.True(run.RunUntilServerSaw("packet 20485/24648", 100));
        }
    }

    // J31: the store button lists the normal shop's products from the server's list.
    [Fact]
    public void StoreButtonListsTheServersProducts()
    {
        using (var run = new ProgramRun())
        {
            StartInLobby(run);
            dynamic products = OpenShop(run);
            Assert.True(run.ServerSaw("api_GameChipShopList_get_V4.asp?SiteKey=161&LangType=1&Platform=2&ShopType=2&USN=1001"));
            Assert.Equal(new[] { "chips_1", "chips_2" }, Enumerable.Range(0, (int)products.Count).Select(i => (string)products[i].productID));
            Assert.Equal(0.99, (double)products[0].resultPrice);
        }
    }

    // J31, billing: an unpaid purchase fails at the store; one the test marks paid is refused by the
    // receipt check and left pending. Neither reaches the server's buy call.
    [Fact]
    public void PurchasesThatTheReceiptCheckRefusesNeverReachTheServer()
    {
        using (var run = new ProgramRun())
        {
            StartInLobby(run);
            OpenShop(run);
            dynamic row = run.Find("Item_Product");
            Assert.Equal("chips_1", (string)row.curInfo.productID);
            row.OnClick_Buy();
            Assert.True(run.RunUntilServerSaw("Payment+Fail", 100));

            Type purchasing = run.Type("PurchaseManager").GetInterfaces().First(t => t.Name == "IStoreListener").Assembly.GetType("UnityEngine.Purchasing.UnityPurchasing");
            purchasing.GetMethod("StubSetPaid").Invoke(null, new object[] { "chips_1", "{\"Store\":\"GooglePlay\",\"Payload\":\"stub\"}" });
            row.OnClick_Buy();
            Assert.True(run.RunUntilServerSaw("Invalid+receipt", 100));
            run.Run(() => false, 30);
            Assert.False(run.ServerSaw("api_GameChipShopBuy_set_V4.asp"));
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
                StartInLobby(run);
                Assert.True((bool)run.Static("GlobalDefine", "isReview"));
                run.Find("PopupManager").CloseAllPopup(false);              // the start's popups, closed
                OpenShop(run);
                run.Find("Item_Product").OnClick_Buy();
                Assert.True(run.RunUntilServerSaw("api_CashInfo_get.asp?USN=1001", 100));
                dynamic popup = null;
                Assert.True(run.Run(() => (popup = run.Find("CommonPopup")) != null, 100));
                Assert.Equal("STRING_PAYMENT_OVER", (string)popup.lblMessage.text);
                run.Run(() => false, 30);
                Assert.False(run.ServerSaw("Payment+Fail"));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_COUNTRY", null);
        }
    }

    // J32: free refill from the store popup: the server refuses an account at or above the refill
    // amount (the client says so and keeps its chips) and refills one below it (the client adds the
    // chips and keeps the refills left).
    [Fact]
    public void FreeRefillOnlyBelowTheRefillAmount()
    {
        using (var run = new ProgramRun())
        {
            StartInLobby(run);
            run.Find("PopupManager").CloseAllPopup(false);                  // the start's popups, closed
            long before = (long)run.Static("GlobalData", "GetDBLoginInfo").n64TotalAccount;
            dynamic store = CreatePopup(run, "STORE_POPUP");
            store.OnClickFreeRefill();
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = run.Find("CommonPopup")) != null, 100));
            Assert.Equal("STRING_POP_FREE_REFILL1", (string)popup.lblMessage.text);
            Assert.Equal(before, (long)run.Static("GlobalData", "GetDBLoginInfo").n64TotalAccount);

            run.Server.FindAccount("player1").Money = 0L;
            store.OnClickFreeRefill();
            Assert.True(run.Run(() => (long)run.Static("GlobalData", "GetDBLoginInfo").n64TotalAccount == before + 50000, 100));
            Assert.Equal(2, (int)run.Static("GlobalData", "iRemainFreeRefillCnt"));
        }
    }

    // J33: the lobby start reads the user's attendance (today not yet taken) and then the newcomer
    // event; with the returning-user event running (the stand-in's plain answer) the attendance
    // button asks that event again and opens its bonus popup.
    [Fact]
    public void AttendanceButtonOpensTheReturningUserBonus()
    {
        using (var run = new ProgramRun())
        {
            StartInLobby(run);
            Assert.True(run.ServerSaw("api_Attendance_get.asp?USN=1001&CheckType=0"));
            Assert.True((bool)run.Static("GlobalData", "_isRewardToday"));
            Assert.True(run.ServerSaw("GET /api/Attendance/NewUserInfo/1001"));
            run.Find("PopupManager").CloseAllPopup(false);                  // the start's popups, closed
            run.Find("SubMenu").OnClick_btnCheck();
            Assert.True(run.Run(() => run.ServerSawCount("GET /api/Attendance/NewUserInfo/1001") == 2, 100));
            Assert.True(run.Run(() => run.Find("OldbieBonusPopup") != null, 100));
            Assert.Null(run.Find("DailyBonusPopup"));
        }
    }

    // J34: the lobby fetches the user's quests and the quest table; a done quest's collect button (the
    // row is named by its quest number) asks its reward and the quest shows as rewarded.
    [Fact]
    public void QuestCollectRewardsTheRowsQuest()
    {
        using (var run = new ProgramRun())
        {
            StartInLobby(run);
            Assert.True(run.ServerSaw("packet 28928/1809"));
            Func<dynamic> quest601 = () => ((Array)QuestList(run).rQuest).Cast<dynamic>().First(q => (int)q.wQuestNo == 601);
            Assert.Equal(1, (int)quest601().bStatus);
            dynamic row = NewObject(run, "601").AddComponent(run.Type("DailyQuestItem"));
            row.OnClickComplete();
            Assert.True(run.RunUntilServerSaw("packet 28928/1812"));
            Assert.Equal(601, BitConverter.ToUInt16(Packet(run, 28928, 1812), 10));
            Assert.True(run.Run(() => (int)quest601().bStatus == 2, 100));
            // The quest table the lobby fetched gives the reward the claim announces.
            Assert.True(run.ServerSaw("api_DailyQuestInfo_Get.asp?QuestVersion=4"));
            dynamic table = ((dynamic)run.Type("ClassSingleton`1").MakeGenericType(run.Type("ObserverDailyQuest")).GetProperty("Instance").GetValue(null)).tableAdapter;
            object[] args = { (ushort)601 };
            dynamic quest = ((object)table).GetType().GetMethod("GetQuestData").Invoke((object)table, args);
            Assert.Equal(1000L, (long)quest.lReward);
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

    // J35: the spin button opens the bonus spin, which asks the user's spin state.
    [Fact]
    public void SpinButtonAsksTheUsersSpinState()
    {
        using (var run = new ProgramRun())
        {
            StartInLobby(run);
            run.Find("TopController").OnClick_btnSpin();
            Assert.NotNull(run.Find("BonusSpinPopup"));
            Assert.True(run.RunUntilServerSaw("api_BonusSpin_UserInfo_Get.asp?USN=1001"));
        }
    }

    // J36: the lobby asks the board game's basic info; with no event running the mini-game button
    // says the event is over instead of opening the game.
    [Fact]
    public void MiniGameButtonWithoutARunningEventSaysItEnded()
    {
        using (var run = new ProgramRun())
        {
            StartInLobby(run);
            Assert.True(run.ServerSaw("GET /api/MiniBoardGame/BasicInfo/"));
            run.Find("BottomController").OnClick_btnMiniGame();
            Assert.Null(run.Find("MiniGamePopup"));
            dynamic popup = run.Find("CommonPopup");
            Assert.NotNull(popup);
            Assert.Equal("STRING_OLYMPICPOPUP_EVENTEND", (string)popup.lblMessage.text);
        }
    }

    // J37: the lobby asks the ad wait; once it has run out the ad button opens the ad popup, and a
    // watched ad reports the view to the server.
    [Fact]
    public void AdButtonAfterTheWaitPlaysAnAdAndReportsIt()
    {
        using (var run = new ProgramRun())
        {
            StartInLobby(run);
            Assert.True(run.RunUntilServerSaw("GET /api/Shop/AdvertisingGift/1001/0/Lobby"));
            dynamic top = run.Find("TopController");
            Assert.True(run.Run(() => (bool)ProgramRun.Field(top, "bAbleAd"), 100));
            top.OnClick_btnAdvertising();
            Assert.NotNull(run.Find("AdvertisingPopup"));
            dynamic ads = run.Type("Singleton`1").MakeGenericType(run.Type("AdvertisingManager")).GetProperty("Instance").GetValue(null);
            run.Run(() => false, 2);
            ads.playVungle(0);
            Assert.True(run.RunUntilServerSaw("GET /api/Shop/AdvertisingGift/1001/3/AOS", 100));
        }
    }

    // The quest list the lobby keeps (DataHelper's IQuestListInfo).
    static dynamic QuestList(ProgramRun run)
    {
        dynamic helper = run.Type("DataHelper").GetMethod("Instance").Invoke(null, null);
        return ((object)helper).GetType().GetMethod("Find").MakeGenericMethod(run.Type("IQuestListInfo")).Invoke((object)helper, null);
    }

    static dynamic OpenShop(ProgramRun run)
    {
        run.Find("TopController").OnClick_btnStore();
        dynamic shop = run.Find("ShopPopup");
        dynamic products = null;
        Assert.True(run.Run(() => (products = ProgramRun.Field(shop, "list_Product")) != null && products.Count > 0, 150));
        return products;
    }

    static dynamic CreatePopup(ProgramRun run, string type)
    {
        return run.Find("PopupManager").CreatePopup((dynamic)Enum.Parse(run.Type("PopupManager+Popup_Type"), type),
            (dynamic)Enum.Parse(run.Type("PopupManager+Popup_ActionType"), "ScaleAction"));
    }

    static dynamic NewObject(ProgramRun run, string name)
    {
        return Activator.CreateInstance(((object)run.Find("SceneManager").gameObject).GetType(), name);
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

    // The saved login's start up to the open lobby, with the shop's product row as its prefab holds
    // it: its six product pictures.
    static void StartInLobby(ProgramRun run)
    {
        run.StartInLobby();
        dynamic popups = run.Find("PopupManager");
        Type host = ((object)popups.gameObject).GetType().Assembly.GetType("UnityEngine.EngineHost");
        dynamic row = (dynamic)host.GetMethod("NewPrefab").Invoke(null, new object[] { "Item_Product" });
        dynamic product = row.AddComponent(run.Type("Item_Product"));
        product.tex_arrItems = (dynamic)Array.CreateInstance(((object)product.tex_arrItems).GetType().GetElementType(), 6);
        product.spr_Bonus.spriteName = "shop_bonus_0";
        popups._shopPopup.ref_Normal = row;
        run.Run(() => false, 30);
    }
}
