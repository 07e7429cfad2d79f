using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

// Jobs J38-J45 run from the lobby through the game's own code against the server stand-in.
public class JobsETests
{
    // The text of the toast on show, or null.
    static string Toast(ProgramRun run)
    {
        dynamic toast = run.Find("Toast");
        return toast == null ? null : (string)ProgramRun.Field(toast, "_lbl").text;
    }

    // The open popup of that PopupManager.Popup_Type, or null.
    static dynamic Popup(ProgramRun run, string type)
    {
        object popup = run.Static("PopupManager", "Instance").GetPopupByType((dynamic)Enum.Parse(run.Type("PopupManager+Popup_Type"), type));
        return run.IsNull(popup) ? null : popup;
    }

    static string Money(ProgramRun run, long money)
    {
        dynamic type = Enum.Parse(run.Type("Define+eMoneyType"), "MONEY_DEFAULT");
        return (string)run.Static("GameManager", "Instance").ToStringMoney(money, type, true, false, true);
    }

    // J38: the safe box button's popup, a deposit from the keypad (its label showing the amount): the chips
    // move from the account into the box (server and client); on the withdraw tab the max key types the box's
    // chips, the clear key clears them, a typo goes by the back key and the withdraw moves 60,000 back; the
    // history tab lists them; reopened from the profile's safe-box button, the box shows what the server keeps.
    [Fact]
    public void J38_SafeBoxDepositAndWithdrawMoveChipsBetweenTheAccountAndTheBox()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby(3000000);
            int asked = run.Packets(20485, 24660).Count;
            JobsCTests.Press(run, ProgramRun.Field(run.Controller("TopController").viewBase, "_btn_SafeBox"));
            dynamic popup = null;
            Assert.True(run.Run(() => run.Packets(20485, 24660).Count > asked && (popup = Popup(run, "SAFEBOX_POPUP")) != null
                && (bool)ProgramRun.Field(popup, "_obj_DepositGroup").activeSelf, 100));

            dynamic keypad = ProgramRun.Field(popup, "_keypad");
            Action<string> keys = digits => { foreach (char key in digits) run.Click(keypad.transform.Find("Btn_Num_" + key)); };
            keys("145");
            Assert.Equal(Money(run, 145000), (string)ProgramRun.Field(keypad, "_LabelView")[0].text);
            run.Click(ProgramRun.Field(popup, "_btn_Deposit"));
            Assert.True(run.RunUntilServerSaw("packet 20485/24662", 100));
            byte[] req = run.Packets(20485, 24662)[0];
            Assert.Equal(new byte[] { 0, 1 }, req.Skip(10).Take(2).ToArray());
            Assert.Equal(145000L, BitConverter.ToInt64(req, 12));
            Assert.True(run.Run(() => (string)ProgramRun.Field(popup, "_lbl_SafeBoxMoney").text == Money(run, 145000), 200));
            Assert.Equal(3000000L - 145000, (long)run.Static("GlobalData", "lAccountMoney"));
            Assert.Equal(3000000L - 145000, (long)run.Server.FindAccount("player1").Money);

            run.Click(ProgramRun.Field(popup, "_tabList")[1]);
            run.Click(keypad.transform.Find("Btn_Max"));
            Assert.Equal(145000L, (long)keypad.GetInputNumber());
            run.Click(keypad.transform.Find("Btn_Clear"));
            Assert.Equal(0L, (long)keypad.GetInputNumber());
            keys("65");
            run.Click(keypad.transform.Find("Btn_Back"));
            keys("0");
            Assert.Equal(60000L, (long)keypad.GetInputNumber());
            run.Click(ProgramRun.Field(popup, "_btn_WithDraw"));
            Assert.True(run.Run(() => run.Packets(20485, 24662).Count == 2, 100));
            req = run.Packets(20485, 24662)[1];
            Assert.Equal(new byte[] { 0, 2 }, req.Skip(10).Take(2).ToArray());
            Assert.Equal(60000L, BitConverter.ToInt64(req, 12));
            Assert.True(run.Run(() => (string)ProgramRun.Field(popup, "_lbl_SafeBoxMoney").text == Money(run, 85000), 200));
            Assert.True(run.Run(() => (long)run.Static("GlobalData", "lAccountMoney") == 3000000L - 85000, 100));
            Assert.Equal(3000000L - 85000, (long)run.Server.FindAccount("player1").Money);
            run.Click(ProgramRun.Field(popup, "_tabList")[2]);
            Assert.False((bool)ProgramRun.Field(popup, "_lbl_NoneHistory").activeSelf);

            run.Click(popup.transform.Find("Btn_Close"));
            Assert.True(run.Run(() => Popup(run, "SAFEBOX_POPUP") == null, 100));
            run.Click(run.OpenProfile().transform.Find("Btn_SafeBox"));
            Assert.True(run.Run(() => (popup = Popup(run, "SAFEBOX_POPUP")) != null && (string)ProgramRun.Field(popup, "_lbl_SafeBoxMoney").text == Money(run, 85000), 200));
        }
    }

    // J38: the loss limit from the option popup's button: the question's Cancel sends nothing; its OK sends
    // the chosen limit, then locked for the day, as it still is when the popup is opened again.
    [Fact]
    public void J38_DailyLossLimitIsSetAndThenLockedForTheDay()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            run.PressSubMenu("_btnOption");
            dynamic option = null;
            Assert.True(run.Run(() => (option = Popup(run, "OPTION_POPUP")) != null, 30));
            run.Run(() => false, 2);
            run.Click(option.transform.Find("Btn_Account"));
            dynamic account = ProgramRun.Field(option, "rightTab");
            run.Click(ProgramRun.Field(account, "_btn_DailyLossLimit"));
            dynamic popup = Popup(run, "DAILYLOSS_CONFIG_POPUP");
            Assert.True(run.Run(() => (int)ProgramRun.Field(popup, "_idx_Setup") == 4, 100));

            dynamic question = ProgramRun.Field(popup, "_obj_ConfirmPopup");
            run.Click(ProgramRun.Field(popup, "_buttonList_Money")[0]);
            run.Click(ProgramRun.Field(popup, "_btn_Confirm"));
            run.Click(question.transform.Find("Btn_Cancel"));
            Assert.False((bool)question.activeSelf);
            run.Click(ProgramRun.Field(popup, "_btn_Confirm"));
            run.Click(question.transform.Find("Btn_OK"));
            Assert.True(run.RunUntilServerSaw("packet 20485/24667", 100));
            Assert.Single(run.Packets(20485, 24667));
            Assert.Equal(70000000L, BitConverter.ToInt64(run.Packets(20485, 24667)[0], 11));
            Assert.True(run.Run(() => (bool)ProgramRun.Field(popup, "_isLocked"), 100));
            run.BackKey();
            Assert.True(run.Run(() => Popup(run, "DAILYLOSS_CONFIG_POPUP") == null, 100));
            run.Click(ProgramRun.Field(account, "_btn_DailyLossLimit"));
            popup = Popup(run, "DAILYLOSS_CONFIG_POPUP");
            Assert.True(run.Run(() => (int)ProgramRun.Field(popup, "_idx_Setup") == 0 && (bool)ProgramRun.Field(popup, "_isLocked"), 100));
            Assert.Equal(Money(run, 70000000), (string)ProgramRun.Field(popup, "_lbl_LossMoney").text);
            Assert.False((bool)ProgramRun.Field(popup, "_buttonList_Money")[1].GetComponent(run.EngineType("BoxCollider")).enabled);
        }
    }

    // J40: the sub-menu's option button opens the options; the coupon button opens the coupon page;
    // the account page's referral button opens the referral popup, whose OK refuses a code that names
    // no account, the popup staying open, and then registers another account's ID.
    [Fact]
    public void J40_CouponPageAndReferralRegistration()
    {
        Environment.SetEnvironmentVariable("STUB_ACCOUNTS", "player1:secret1,player2:secret2");
        try
        {
            using (var run = new ProgramRun())
            {
                run.StartInLobby();
                run.PressSubMenu("_btnOption");
                dynamic option = null;
                Assert.True(run.Run(() => (option = Popup(run, "OPTION_POPUP")) != null, 30));
                run.Run(() => false, 10);
                dynamic support = ProgramRun.Field(option, "leftTab");
                Assert.True((bool)support.gameObject.activeInHierarchy);
                run.Click(support.transform.Find("Btn_Coupon"));
                Assert.EndsWith("/mobile/lobby/api_CouponReward_get.asp?USN=1001",
                    (string)run.EngineType("Application").GetProperty("lastOpenedURL").GetValue(null));

                // The options ask the time left to register a referral code; the account page offers it.
                Assert.True(run.Run(() => run.Static("LobbyManager", "Instance").ReferralRemainTime.Ticks > 0, 100));
                run.Click(option.transform.Find("Btn_Account"));
                dynamic account = ProgramRun.Field(option, "rightTab");
                Assert.True(run.Run(() => (bool)account.gameObject.activeInHierarchy, 30));
                Assert.True((bool)ProgramRun.Field(account, "_btn_Referral").isEnabled);
                run.Click(ProgramRun.Field(account, "_btn_Referral"));
                dynamic popup = null;
                Assert.True(run.Run(() => (popup = Popup(run, "REFERRAL_POPUP")) != null, 30));
                dynamic ok = popup.transform.Find("Btn_OK");
                popup._inutReferral.value = "nobody99";
                run.Click(ok);
                Assert.True(run.RunUntilServerSaw("api_Member_Recommend_Set.asp?USN=1001&AgentCode=nobody99&SetType=1", 100));
                run.Run(() => false, 10);
                Assert.NotNull(Popup(run, "REFERRAL_POPUP"));
                Assert.Null(Toast(run));

                popup._inutReferral.value = "player2";
                run.Click(ok);
                Assert.True(run.RunUntilServerSaw("api_Member_Recommend_Set.asp?USN=1001&AgentCode=player2&SetType=1", 100));
                Assert.True(run.Run(() => Popup(run, "REFERRAL_POPUP") == null, 100));
                Assert.Equal(run.Text("STRING_REFERRAL_TXT4"), Toast(run));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_ACCOUNTS", null);
        }
    }

    // J41: an opened push notification's reward code is claimed at the lobby: the account gets the
    // reward and the lobby shows it.
    [Fact]
    public void J41_OpenedPushNotificationsRewardIsClaimedAndShownInTheLobby()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby(beforeLobby: () => OpenPush(run, new Dictionary<string, object> { { "RewardCode", "spring" } }));
            Assert.True(run.RunUntilServerSaw("api_PushReward_get.asp?RewardCode=spring&USN=1001", 300));
            dynamic popup = null;
            int frame = 0;
            Assert.True(run.Run(() =>
            {
                if ((popup = Popup(run, "REWARD_POPUP")) != null)
                    return true;
                if (Popup(run, "OPEN_BANNER_POPUP") != null && ++frame % 10 == 0)
                    run.BackKey();
                return false;
            }, 300));
            Assert.Equal("STRING_REWARD_PUSH_CHIP $ 100K", (string)popup._lblChips.text);
            Assert.Equal(1000000L + 10000, (long)run.Server.FindAccount("player1").Money);
        }
    }

    // A push notification the user opened, as OneSignal hands it to the handler the game registered.
    static void OpenPush(ProgramRun run, Dictionary<string, object> data)
    {
        Assembly sdk = run.Type("TrackingManager").GetMethod("HandleNotificationOpened").GetParameters()[0].ParameterType.Assembly;
        object builder = sdk.GetType("OneSignal").GetField("builder", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        Delegate opened = (Delegate)ProgramRun.Field(builder, "notificationOpenedDelegate");
        dynamic result = Activator.CreateInstance(sdk.GetType("OSNotificationOpenedResult"));
        result.action = (dynamic)Activator.CreateInstance(sdk.GetType("OSNotificationAction"));
        result.notification = (dynamic)Activator.CreateInstance(sdk.GetType("OSNotification"));
        result.notification.payload = (dynamic)Activator.CreateInstance(sdk.GetType("OSNotificationPayload"));
        result.notification.payload.additionalData = data;
        opened.DynamicInvoke((object)result);
    }

    [Fact]
    public void J42_LeagueRankingShowsLastSeasonsPrizeTakesItAndThenTheAccountsPlace()
    {
        Environment.SetEnvironmentVariable("STUB_ACCOUNTS", "player1:secret1,player2:secret2");
        try
        {
            using (var run = new ProgramRun())
            {
                run.StartInLobby();
                // The lobby's own league check at its start is answered first.
                Assert.True(run.RunUntilServerSaw("packet 33024/33025"));
                run.Run(() => false, 10);
                dynamic user = run.Server.FindAccount("player1");
                user.LeaguePoints = 300L;
                user.LeaguePrize = 25000L;
                user.LeaguePrePlace = 3;
                user.LeaguePrePoints = 450L;
                run.Server.FindAccount("player2").LeaguePoints = 900L;
                run.Server.FindAccount("player2").Avatar = "C9";
                // The bottom view's league button: a second quick press finds it switched off until the answer.
                dynamic button = run.Find("View_Bottom").btnLeagueRanking.transform.GetChild(0);
                int asked = run.ServerSawCount("packet 33024/33025");
                run.Press(button);
                run.Press(button);
                dynamic popup = null;
                Assert.True(run.Run(() => (popup = Popup(run, "RANKING_POPUP")) != null, 100));
                Assert.Equal(asked + 1, run.ServerSawCount("packet 33024/33025"));
                // Last season's prize waits: the notice shows it, and a tap takes it.
                dynamic notice = popup.view_RankingNotice;
                Assert.True((bool)notice.gameObject.activeSelf);
                Assert.Equal((string)run.Static("GameManager", "Instance").ToStringMoney(25000L, (dynamic)Enum.Parse(run.Type("Define+eMoneyType"), "MONEY_DEFAULT"), false, true, true),
                    (string)notice.lbl_Prize.text);
                // Last season's place and points, as the account holds them.
                Assert.Equal((string)run.Static("GameManager", "Instance").GetOrdinalSuffix(3), (string)notice.lbl_Rank.text);
                Assert.Equal(string.Format(run.Text("STRING_LEAGUE_POINTS"), 450L), (string)notice.lbl_Pts.text);
                Assert.True(run.Run(() => (int)notice.btn_Tap.onClick.Count > 0, 10));
                run.Click(notice.btn_Tap);
                Assert.True(run.Run(() => (long)user.Money == 1025000L && (bool)ProgramRun.Field(notice, "isPlaced"), 100));
                Assert.Equal(0L, (long)user.LeaguePrize);
                // The next time, from the profile's league trophy, the league: second of the grade's two accounts.
                run.Click(notice.btn_Tap);
                Assert.True(run.Run(() => Popup(run, "RANKING_POPUP") == null, 100));
                run.Click(ProgramRun.Field(run.OpenProfile(), "_sprLeagueTrophy"));
                Assert.True(run.Run(() => (popup = Popup(run, "RANKING_POPUP")) != null, 100));
                dynamic main = popup.view_RankingMain;
                Assert.True((bool)main.gameObject.activeSelf);
                Assert.Equal("2", (string)main.subview_MainInfo.lbl_Rank.text);
                // The league list: player2 (more points) in the promotion zone, the user in the safe zone.
                Assert.True(run.RunUntilServerSaw("api_RankingList_Get.asp?USN=1001", 100));
                dynamic league = main.subview_MyLeague;
                Assert.True(run.Run(() => (int)league.trParent_PromotionZoneChild.childCount == 1 && (int)league.trParent_SafeZoneChild.childCount == 1, 100));
                Assert.Equal(0, (int)league.trParent_RelegationChild.childCount);
                // The rows' pictures: each account's avatar (player2's worn, the user's the default one).
                dynamic ranker = league.trParent_PromotionZoneChild.GetChild(0).GetComponent(run.Type("Item_LeagueRanker"));
                Assert.True(run.Run(() => run.ServerSaw("GET /cdn/avatar/C9.png") && ranker.tex_UserProfile.mainTexture != null, 100));
                // Only the user's row is marked as its own (not player2's, nor the top three's).
                Assert.True((bool)league.trParent_SafeZoneChild.GetChild(0).GetComponent(run.Type("Item_LeagueRanker")).spr_overay.gameObject.activeInHierarchy);
                Assert.False((bool)ranker.spr_overay.gameObject.activeInHierarchy);
                Assert.False((bool)league.item_SpecialRanker[0].spr_overay.gameObject.activeInHierarchy);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_ACCOUNTS", null);
        }
    }

    [Fact]
    public void J43_ArenaPopupShowsThePoolOffersTheArenaTableAndRanksTheAccountsByPoints()
    {
        Environment.SetEnvironmentVariable("STUB_ACCOUNTS", "player1:secret1,player2:secret2,player3:secret3,player4:secret4,player5:secret5");
        try
        {
            using (var run = new ProgramRun())
            {
                run.StartInLobby();
                long[] points = { 7000L, 9000L, 8000L, 7500L, 1000L };
                for (int i = 0; i < points.Length; i++)
                    run.Server.FindAccount("player" + (i + 1)).ArenaPoints = points[i];
                // The bottom view's arena button, shown as the arena is on.
                dynamic arena = run.Find("View_Bottom").btnArena;
                Assert.True((bool)arena.activeInHierarchy);
                run.Press(arena.transform.GetChild(0));
                dynamic main = null;
                string pool = (string)run.Static("GameManager", "Instance").ToStringMoney_FullExp(3000000L,
                    (dynamic)Enum.Parse(run.Type("Define+eMoneyType"), "MONEY_DEFAULT"), false);
                Assert.True(run.Run(() => (main = run.Find("VMonthlyArenaMain")) != null && ProgramRun.Field(main, "_lblPrize") != null
                    && (string)ProgramRun.Field(main, "_lblPrize").text == pool, 200));
                // The user's place this month: fourth, behind player2, player3 and player4.
                Assert.True(run.Run(() => (string)ProgramRun.Field(main, "_lblTotalRank").text == "4", 100));
                // The arena's table option came with the lobby's table list: Play Now is on.
                object data = run.Static("DataHelper", "Instance");
                dynamic options = data.GetType().GetMethod("Find").MakeGenericMethod(run.Type("TableOptions")).Invoke(data, null);
                Assert.NotNull(options.Find((ushort)2001));
                Assert.Equal("ENABLE", ((dynamic)run.Type("ClassSingleton`1").MakeGenericType(run.Type("MonthlyArena.Process")).GetProperty("Instance").GetValue(null))._eEnterButton.ToString());
                run.Click(ProgramRun.Field(main, "_btnRank"));
                dynamic rank = null;
                Assert.True(run.Run(() => (rank = run.Find("VMonthlyArena_RankPopup")) != null && ProgramRun.Field(rank, "_lblNickName")[2] != null
                    && (string)ProgramRun.Field(rank, "_lblNickName")[2].text == "player4", 100));
                Assert.Equal("player2", (string)ProgramRun.Field(rank, "_lblNickName")[0].text);
                // The ranks below the top three in the list: the user, then player5.
                dynamic rows = ProgramRun.Field(ProgramRun.Field(rank, "_scrViewRanking"), "_scrWrapper").transform;
                Assert.True(run.Run(() => (int)rows.childCount == 2, 30));
                Assert.Equal("player5", (string)ProgramRun.Field(rows.GetChild(1).GetComponent(run.Type("itemMonthlyArenaRank")), "_lblNickName").text);
                Assert.Equal(0, BitConverter.ToInt32(run.Packets(33536, 33541)[0], 10));
                // Play Now joins the arena table, whose top notice shows the arena's rule line.
                run.BackKey();
                run.Press(ProgramRun.Field(main, "_btnEnter"));
                Assert.True(run.Run(() => run.OpenScene == "HoldemGame", 600), "open scene " + run.OpenScene);
                dynamic notice = null;
                Assert.True(run.Run(() => (notice = run.Find("TopNotification")) != null
                    && (string)notice.lbl_NotifLabel.text == "STRING_DEFORMED_HOLDEM_INGAME_STR2", 200));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_ACCOUNTS", null);
        }
    }

    [Fact]
    public void J43_ArenaButtonStaysHiddenWhenTheInitAnswerTurnsTheArenaOff()
    {
        Environment.SetEnvironmentVariable("STUB_MONTHLY_ARENA", "N");
        try
        {
            using (var run = new ProgramRun())
            {
                run.StartInLobby();
                Assert.False((bool)run.Find("View_Bottom").btnArena.activeSelf);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_MONTHLY_ARENA", null);
        }
    }

    [Fact]
    public void J44_LobbyKeepsTheRunningRoyalHoldemEventAndItsRewardComes()
    {
        using (var run = new ProgramRun())
        {
            // The account placed second in the event's last ranking, with a prize of 200,000.
            run.StartInLobby(0, () =>
            {
                run.Server.FindAccount("player1").EventPlace = 2;
                run.Server.FindAccount("player1").EventPrize = 200000L;
            });
            Assert.True(run.RunUntilServerSaw("packet 20482/12301"));
            object[] args = { Enum.Parse(run.Type("EventGameDefine+E_GameType"), "ROYAL_HOLDEM"), false };
            dynamic game = null;
            Assert.True(run.Run(() => (game = run.Type("EventGameManager").GetMethod("TryGetEventGame").Invoke((object)run.Find("EventGameManager"), args)) != null, 100));
            Assert.Equal("Royal Holdem", (string)game.szGameName);
            Assert.Equal(5000000L, (long)game.n64TotalRankingPrizeChips);
            // The reward comes: its popup shows the place and the prize, paid to the chips, and its
            // collect button closes it.
            dynamic reward = null;
            // (It comes in the start-up order, after the opening banners, which the user closes for today:
            // the day is remembered.)
            for (int i = 0; i < 3 && !run.Run(() => (reward = Popup(run, "ROYALHOLDEM_REWARD_POPUP")) != null, 300); i++)
            {
                dynamic banner = Popup(run, "OPEN_BANNER_POPUP");
                if (banner != null && run.Run(() => ((dynamic)banner.transform.Find("PopupContainer/sprBottomBG/btnOneDayClose")).GetComponent("UIEventTrigger") != null, 30))
                    run.Press(banner.transform.Find("PopupContainer/sprBottomBG/btnOneDayClose"));
            }
            Assert.NotNull(reward);
            MethodInfo getInt = run.EngineType("PlayerPrefs").GetMethod("GetInt", new[] { typeof(string) });
            Assert.Equal(DateTime.Today.Day, (int)getInt.Invoke(null, new object[] { "OpenBannerPopup_8" }));
            Assert.True(run.Run(() => (long)ProgramRun.Field(reward, "_lblRank").Value == 2L, 100));
            long shown = (long)run.Static("GameManager", "Instance").GetGameMoney(200000L);
            Assert.True(run.Run(() => (long)ProgramRun.Field(reward, "_lblChips").Value == shown, 100));
            Assert.Equal(1200000L, (long)run.Server.FindAccount("player1").Money);
            // The lobby is told the account anew: the top bar shows the prize.
            string chips = (string)run.Static("GameManager", "Instance").ToStringMoney(1200000L);
            Assert.True(run.Run(() => (string)ProgramRun.Field(run.Find("ProfileInfo"), "_lblGoodsUp").text == chips, 100));
            run.Click(ProgramRun.Field(reward, "_sprClearColorOnStart"));
            Assert.True(run.Run(() => Popup(run, "ROYALHOLDEM_REWARD_POPUP") == null, 100));
        }
    }

    [Fact]
    public void J45_OpeningBannersShowLargestSortFirstAndTheirPicturesFollowTheirLinks()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            Assert.True(run.RunUntilServerSaw("api_MobilePromotionBanner_get.asp?Position=1&Lang="));
            // The lobby's process object asked for the game-mark users at its start.
            Assert.True(run.RunUntilServerSaw("GameMarkUserList.asp", 100));
            dynamic banner = null;
            Assert.True(run.Run(() => (banner = Popup(run, "OPEN_BANNER_POPUP")) != null, 300));
            Assert.Equal(8, (int)ProgramRun.Field(banner, "_iEventNo"));
            // Its picture loads from the server's address; a press on it opens its web link, an address there too.
            Assert.True(run.RunUntilServerSaw("/banner/EN/event.png", 100));
            Assert.True(run.Run(() => banner._texImg.mainTexture != null, 100));
            Assert.StartsWith("http://127.0.0.1:", (string)ProgramRun.Field(banner, "_strContent"));
            run.Click(banner._texImg);
            Assert.Equal((string)ProgramRun.Field(banner, "_strContent"), (string)run.EngineType("Application").GetProperty("lastOpenedURL").GetValue(null));
            // The shop's banner comes next; a press on its picture opens the shop.
            Assert.True(run.Run(() => (banner = Popup(run, "OPEN_BANNER_POPUP")) != null && (int)ProgramRun.Field(banner, "_iEventNo") == 7, 100));
            run.Click(banner._texImg);
            Assert.True(run.Run(() => Popup(run, "SHOP_POPUP") != null && Popup(run, "OPEN_BANNER_POPUP") == null, 100));
        }
    }

}
