using System;
using System.Linq;
using System.Reflection;
using Xunit;

// Social, profile and settings jobs (J46-J52), run from the lobby against the server stand-in.
public class JobsFTests
{

    static string Seen(ProgramRun run, string text)
    {
        foreach (string line in run.Server.Seen)
            if (line.Contains(text))
                return line;
        return null;
    }

    [Fact]
    public void J46_ProfileShowsTheAccountsStatusTextAndTheConfigPanelChangesIt()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            dynamic user = run.Server.FindAccount("player1");
            user.Thinking = "Feeling lucky";
            user.Avatars.Add("E5");
            dynamic popup = run.OpenProfile();
            Assert.True(run.Run(() => (string)ProgramRun.Field(popup, "_lbl_OneDaySay").text == "Feeling lucky", 300));
            Assert.Equal("player1", (string)((dynamic)ProgramRun.Field(popup, "_lbl_ScreenName")).text);
            // LMCS_AllStatisticsReq, LMCS_UserProfileReq and LMCS_GoldUserProfileReq, each for the own user number.
            foreach (int tag in new[] { 24650, 24585, 24652 })
                Assert.Equal(1001, BitConverter.ToInt32(run.Packets(20485, tag).First(), 10));
            // The config button opens the panel; a new text typed there is sent when it closes.
            run.Click(popup.btnConfig);
            // The panel lists the avatars owned after the Facebook slot.
            dynamic grid = ProgramRun.Field(popup.profileConfigPanel, "_grid_AvatarList").transform;
            Assert.True(run.Run(() => (int)grid.childCount == 2, 100));
            Assert.True(run.ServerSaw("api_UserAvatarList_get.asp?USN=1001"));
            // The owned avatar's row, picked, is worn.
            run.Click(grid.GetChild(1).GetComponent(run.Type("item_Avatar"))._sprBG);
            Assert.True(run.RunUntilServerSaw("api_UserAvatar_set.asp?USN=1001&AvatarCode=E5", 100));
            Assert.True(run.Run(() => (string)user.Avatar == "E5", 100));
            // The lobby's and the profile's pictures load the worn avatar's, at the address the server names for the user.
            string url = (string)run.Server.WebUrl + "/cdn/avatar/E5.png";
            dynamic textures = ProgramRun.Field(run.Find("TextureManager"), "_listTexture");
            Assert.True(run.Run(() => textures.ContainsKey(url) && ProgramRun.Field(run.Find("ProfileInfo"), "_texProfile").mainTexture == textures[url]
                && ProgramRun.Field(popup, "_tex_Profile").mainTexture == textures[url], 200));
            // The status input keeps 20 characters and counts them.
            dynamic input = ProgramRun.Field(popup.profileConfigPanel, "_input_TodaySay");
            input.value = "All in tonight, and then some";
            Assert.Equal("20/20", (string)ProgramRun.Field(popup.profileConfigPanel, "_lblTodayTextByte").text);
            run.Click(popup.btnConfig);
            Assert.True(run.Run(() => (string)user.Thinking == "All in tonight, and ", 100));
            Assert.True(run.Run(() => (string)ProgramRun.Field(popup, "_lbl_OneDaySay").text == "All in tonight, and ", 100));
        }
    }

    [Fact]
    public void J47_FriendListShowsTheAccountsFriendsAndAPresentReachesTheFriendsInbox()
    {
        Environment.SetEnvironmentVariable("STUB_ACCOUNTS", "player1:secret1,player2:secret2,player3:secret3");
        try
        {
            using (var run = new ProgramRun())
            {
                run.StartInLobby();
                dynamic friend = run.Server.FindAccount("player2");
                friend.Avatar = "B3";
                run.Server.FindAccount("player1").Friends.Add(1002);
                friend.Friends.Add(1001);
                run.PressSubMenu("_btnSocial");
                Assert.True(run.RunUntilServerSaw("buddyServerCall.asp?method=BUMsgSC_BuddyUserListAns"));
                string token = (string)run.Static("GlobalData", "GetDBLoginInfo").szLoginToken;
                Assert.Contains("userUSN=1001&userLoginToken=" + token + "&pageNo=1", Seen(run, "BuddyUserListAns"));
                // One row, the friend (player3 is no friend), offline.
                dynamic rows = run.Find("Social_FriendList")._listWrapper.transform;
                dynamic row = null;
                Assert.True(run.Run(() => (int)rows.childCount > 0 && (row = rows.GetChild(0).GetComponent(run.Type("Item_SocialUser"))) != null
                    && (string)ProgramRun.Field(row, "lbl_name").text == "player2", 200));
                Assert.Equal(1, (int)rows.childCount);
                // Its picture: the friend's avatar, at the address the server names for the friend.
                Assert.True(run.Run(() => run.ServerSaw("GET /cdn/avatar/B3.png") && ((dynamic)ProgramRun.Field(row, "tex_Profile")).mainTexture != null, 100));
                Assert.Equal(0, (int)row.GetInfo().iStateLogin);
                // A present of chips: the friend's inbox holds it, from the user.
                dynamic send = ProgramRun.Field(row, "btn_sendChip");
                Assert.True(run.Run(() => (int)send.onClick.Count > 0, 10));
                run.Click(send);
                Assert.True(run.RunUntilServerSaw("api_UserInboxSend_Set.asp?BoxType=2&PostType=2&USN=1002&SendUSN=1001", 100));
                Assert.True(run.Run(() => (int)friend.Inbox.Count == 2, 100));
                Assert.Equal(1001, (int)friend.Inbox[1].SenderNo);
                // The row's friend button removes the friend: no friend of either, the row gone.
                run.Click(ProgramRun.Field(row, "btn_friendFunc"));
                Assert.True(run.RunUntilServerSaw("method=BUMsgSC_BuddyUserDelAns", 100));
                Assert.True(run.Run(() => !(bool)friend.Friends.Contains(1001) && (int)rows.childCount == 0, 100));
                Assert.Equal(0, (int)run.Server.FindAccount("player1").Friends.Count);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_ACCOUNTS", null);
        }
    }

    // J47, the online players' tab: the only other player online is a friend, so the tab has no one
    // to list; it says so, and its loading stops.
    [Fact]
    public void J47_OnlineTabWithOnlyFriendsOnlineSaysNoPlayers()
    {
        Environment.SetEnvironmentVariable("STUB_ACCOUNTS", "player1:secret1,player2:secret2");
        try
        {
            using (var run = new ProgramRun())
            {
                run.StartInLobby();
                dynamic friend = run.Server.FindAccount("player2");
                run.Server.FindAccount("player1").Friends.Add(1002);
                friend.Friends.Add(1001);
                friend.Online = true;
                run.PressSubMenu("_btnSocial");
                dynamic list = null;
                Assert.True(run.Run(() => (list = run.Find("Social_FriendList")) != null && (int)list._listWrapper.transform.childCount == 1, 200));
                run.Click(list.btn_OnlinePlayerTap);
                Assert.True(run.RunUntilServerSaw("method=BUMsgSC_BuddyWaitListAns", 100));
                Assert.True(run.Run(() => (string)list.lbl_Msg_NoUser.text == "STRING_POPUP_SOCIAL_FRIENDS_NO_PLAYERS", 100));
                Assert.False((bool)list.Anim_Loading.activeSelf);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_ACCOUNTS", null);
        }
    }

    [Fact]
    public void J48_GiftTabListsTheAccountsGiftsCollectsOneAndThenTheRest()
    {
        Environment.SetEnvironmentVariable("STUB_ACCOUNTS", "player1:secret1,player2:secret2,player3:secret3,player4:secret4");
        try
        {
            using (var run = new ProgramRun())
            {
                run.StartInLobby();
                dynamic user = run.Server.FindAccount("player1"), friend = run.Server.FindAccount("player2");
                user.Friends.Add(1002);
                friend.Friends.Add(1001);
                // Beside the operator's welcome gift (10,000), a friend's present of 5,000, the friend
                // requests of player3 and player4 and the operator's two gold gifts (300, 200).
                Type post = ((object)user.Inbox[0]).GetType();
                dynamic present = Activator.CreateInstance(post);
                present.Seq = 2;
                present.PostType = 2;
                present.SenderNo = 1002;
                present.Count = 5000L;
                present.Sender = "player2";
                present.Title = "player2";
                user.Inbox.Add(present);
                for (int i = 3; i <= 4; i++)
                {
                    dynamic request = Activator.CreateInstance(post);
                    request.Seq = i;
                    request.PostType = -8;
                    request.SenderNo = 1000 + i;
                    request.ItemType = -1;
                    request.Sender = "player" + i;
                    request.Title = "player" + i;
                    user.Inbox.Add(request);
                }
                for (int i = 5; i <= 6; i++)
                {
                    dynamic goldGift = Activator.CreateInstance(post);
                    goldGift.Seq = i;
                    goldGift.ItemType = 3;
                    goldGift.Count = i == 5 ? 300L : 200L;
                    goldGift.Sender = goldGift.Title = "Operator";
                    user.Inbox.Add(goldGift);
                }
                run.PressSubMenu("_btnInbox");
                dynamic gift = null;
                Assert.True(run.Run(() => (gift = run.Find("GiftTabInbox")) != null && (string)ProgramRun.Field(gift, "_lblBottomCnt").text == "6", 300));
                Assert.Contains("api_UserInboxList_Get.asp?USN=1001&Language=", Seen(run, "api_UserInboxList_Get.asp"));
                // The friend request shows the invite layout; its accept makes both friends.
                dynamic row = gift.transform.GetChild(2).GetComponent(run.Type("itemMessage"));
                Assert.True((bool)row._arrOjbectType[1].activeSelf);
                run.Click(row.transform.Find("typeInviteFriend/sprAccept"));
                Assert.True(run.RunUntilServerSaw("api_UserInboxView_Set.asp?USN=1001&InboxSeq=3&SetMode=1", 100));
                Assert.True(run.Run(() => user.Friends.Contains(1003) && run.Server.FindAccount("player3").Friends.Contains(1001), 100));
                // The other's refusal drops it: no friends.
                row = gift.transform.GetChild(3).GetComponent(run.Type("itemMessage"));
                run.Click(row.transform.Find("typeInviteFriend/sprRefusal"));
                Assert.True(run.RunUntilServerSaw("api_UserInboxView_Set.asp?USN=1001&InboxSeq=4&SetMode=2", 100));
                Assert.True(run.Run(() => (int)user.Inbox.Count == 4, 100));
                Assert.False((bool)user.Friends.Contains(1004));
                Assert.Equal(0, (int)run.Server.FindAccount("player4").Friends.Count);
                // The friend's present shows the gift layout with its title; collecting it credits it, sends
                // one back and the list shrinks.
                row = gift.transform.GetChild(1).GetComponent(run.Type("itemMessage"));
                Assert.True((bool)row._arrOjbectType[4].activeSelf);
                Assert.Equal(run.Text("STRING_PRESENT_CHEERING_CHIPS"),
                    (string)ProgramRun.Field(row, "_lblTitle").text);
                run.Click(row.transform.Find("typeGift/btnCollect"));
                Assert.True(run.RunUntilServerSaw("api_UserInboxView_Set.asp?USN=1001&InboxSeq=2&SetMode=1", 100));
                Assert.True(run.Run(() => (string)ProgramRun.Field(gift, "_lblBottomCnt").text == "3", 100));
                Assert.Equal(1005000L, (long)user.Money);
                Assert.Equal(1001, (int)friend.Inbox[friend.Inbox.Count - 1].SenderNo);
                // A gold gift collected goes to the account's gold.
                row = gift.transform.GetChild(1).GetComponent(run.Type("itemMessage"));
                run.Click(row.transform.Find("typeGift/btnCollect"));
                Assert.True(run.Run(() => (string)ProgramRun.Field(gift, "_lblBottomCnt").text == "2", 100));
                Assert.Equal(300L, (long)user.Gold);
                // Collect all takes the rest, chips and gold, which the top bar shows.
                run.Click(gift.transform.parent.Find("Tab_Gift_Parts/btnCollectAll"));
                Assert.True(run.RunUntilServerSaw("api_UserInboxView_AllClear_Set.asp?USN=1001&BoxType=2&SetMode=1"));
                Assert.True(run.Run(() => (long)user.Money == 1015000L, 100));
                Assert.Equal(500L, (long)user.Gold);
                Assert.Equal(0, (int)user.Inbox.Count);
                // Its result's first tile tells the chips received (the welcome gift).
                dynamic game = run.Static("GameManager", "Instance");
                dynamic tiles = ProgramRun.Field(ProgramRun.Field(gift, "_presentPopup"), "_grd").transform;
                Assert.True(run.Run(() => (int)tiles.childCount == 2, 100));
                dynamic tile = tiles.GetChild(0).GetComponent(run.Type("itemPresent"));
                Assert.Equal("STRING_INBOX_ALLRESEND_RESULT_GETCHIPS " + (string)game.ToStringMoney(10000L), (string)ProgramRun.Field(tile, "_lblText").text);
                string goldLabel = (string)game.ToStringMoney(500L, (dynamic)Enum.Parse(run.Type("Define+eMoneyType"), "MONEY_GOLD"));
                Assert.True(run.Run(() => (string)ProgramRun.Field(ProgramRun.Field(run.Find("LobbyScene"), "_ProfileInfo"), "_lblGoodsDown").text == goldLabel, 100));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_ACCOUNTS", null);
        }
    }

    [Fact]
    public void J49_OptionRadiosFlipTheirOwnBitsTellTheServerTheProfileSettingAndTheBackKeyCloses()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            // The sub-menu's button opens it, its option button the popup, showing the game support page.
            dynamic popup = run.OpenOptions();
            dynamic left = ProgramRun.Field(popup, "leftTab");
            Assert.True((bool)left.gameObject.activeInHierarchy);
            Assert.False((bool)ProgramRun.Field(popup, "rightTab").gameObject.activeSelf);
            Array buttons = (Array)ProgramRun.Field(left, "arrGameOptionRadioObjectButton");
            // Default mask 4081 (effect, BGM, push, vibration, card animation, voice, hand rank, auto rebuy):
            // turning the effect sound off keeps the others and drops the unused bit 128.
            run.Click(buttons.GetValue(0));
            Assert.Equal(3697, (int)run.Prefs("GetInt", "Option"));
            Assert.False((bool)run.Find("GameManager").GetOption((dynamic)Enum.Parse(run.Type("stOPTION_DATA+eGameOption"), "GAME_OPTION_SOUND_EFFECT")));
            Assert.True(run.RunUntilServerSaw("api_UserProfileSetting_set.asp?USN=1001&ProfileOpenYN=1"));
            // Each button (in the order of the popup's buttons) flips its own option's bit, and only that one.
            string[] options =
            {
                "SOUND_EFFECT", "BGM", "PUSH", "VIBRATION", "HIDE_PROFILE", "AUTOREBUY", "4COLORDECK", "CARD_OPEN_ANI", "VOICE",
                "HAND_RANK", "QUEST_NOTICE", "DEDUCT_CHIP", "STRADDLE",
            };
            for (int i = 0; i < options.Length; i++)
            {
                int before = (int)run.Prefs("GetInt", "Option");
                run.Click(buttons.GetValue(i));
                Assert.Equal((int)Enum.Parse(run.Type("stOPTION_DATA+eGameOption"), "GAME_OPTION_" + options[i]), before ^ (int)run.Prefs("GetInt", "Option"));
            }
            // Hiding the profile is told to the server.
            Assert.True(run.RunUntilServerSaw("ProfileOpenYN=0"));
            // The tab buttons switch the pages.
            run.Click(popup.transform.Find("Btn_Account"));
            Assert.True((bool)ProgramRun.Field(popup, "rightTab").gameObject.activeSelf);
            Assert.False((bool)left.gameObject.activeSelf);
            run.Click(popup.transform.Find("Btn_GameSupport"));
            Assert.True((bool)left.gameObject.activeSelf);
            Assert.False((bool)ProgramRun.Field(popup, "rightTab").gameObject.activeSelf);
            // The page's links: customer service opens nothing; the privacy policy, the terms, the official page and
            // the dealing certificate open their addresses; the function explanation opens its popup.
            PropertyInfo opened = run.EngineType("Application").GetProperty("lastOpenedURL");
            string[][] links =
            {
                new[] { "CustomerService", null }, new[] { "PrivacyPolicy", "/privacypolice.htm" }, new[] { "TermsOfService", "/termsofservice.htm" },
                new[] { "OfficialCafe", "facebook.com/" }, new[] { "RandomDealing", "RNG_Certificate" },
            };
            foreach (string[] link in links)
            {
                run.Click(left.transform.Find("Btn_" + link[0]));
                Assert.Contains(link[1] ?? "", (string)opened.GetValue(null) ?? "");
            }
            run.Click(ProgramRun.Field(left, "_btnFunctionExplain"));
            Assert.True(run.Run(() => run.Find("FunctionExplainPopup") != null, 30));
            // The back key closes the topmost popup: the lobby's start-up popups, which come over this one, close
            // first (the daily bonus without asking once it has taken today's day), then the function explanation, then this one.
            for (int i = 0; i < 10 && run.Find("OptionPopup") != null; i++)
            {
                run.Run(() => !(bool)run.Static("GlobalData", "_isRewardToday"), 300);
                run.BackKey();
                run.Run(() => run.Find("OptionPopup") == null, 30);
            }
            Assert.Null(run.Find("OptionPopup"));
            Assert.Null(run.Find("FunctionExplainPopup"));
        }
    }

    // The message box on show asking this string's text, once it shows.
    static dynamic Asked(ProgramRun run, string key)
    {
        string text = run.Text(key);
        dynamic box = null;
        Assert.True(run.Run(() => (box = run.Find("CommonPopup")) != null && (string)box.lblMessage.text == text, 100));
        return box;
    }

    [Fact]
    public void J50_FirstHoldemTabVisitOffersTheTutorialOnceAndOkOpensItInHoldemMode()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            // The hold'em tab, once the first tab's start-up lists went out.
            Assert.True(run.RunUntilServerSaw("packet 20486/28673", 100));
            run.Press(run.LobbyTab(1));
            dynamic start = null;
            Assert.True(run.Run(() => (start = run.Find("TutorialStartPopup")) != null, 300));
            Assert.True((bool)run.Prefs("HasKey", "IS_TUTORIALPOPUP_START"));
            Assert.True(run.Run(() => (int)start.btnOK.onClick.Count > 0, 10));
            run.Click(start.btnOK);
            dynamic tutorial = run.Find("TutorialPopup");
            Assert.NotNull(tutorial);
            Assert.Equal("HOLDEM", ProgramRun.Field(tutorial, "curMode").ToString());
            // Skipping asks first.
            Assert.True(run.Run(() => (int)tutorial.btn_Skip.onClick.Count > 0, 10));
            run.Click(tutorial.btn_Skip);
            run.Click(Asked(run, "STRING_TUTORIAL_POPUP_SKIP").goButtons[0]);
            Assert.True(run.Run(() => run.Find("TutorialPopup") == null, 100));
            int asked = run.ServerSawCount("packet 20490/45059");
            run.Press(run.LobbyTab(2));
            run.Press(run.LobbyTab(1));
            Assert.True(run.Run(() => run.ServerSawCount("packet 20490/45059") > asked, 100));
            Assert.False(run.Run(() => run.Find("TutorialStartPopup") != null, 60));
            // The options' tutorial button asks first; OK closes the options and opens the tutorial.
            dynamic options = run.OpenOptions();
            run.Click(ProgramRun.Field(ProgramRun.Field(options, "leftTab"), "_btnTutorial"));
            run.Click(Asked(run, "STRING_TUTORIAL_OPTION_POPUP").goButtons[0]);
            Assert.True(run.Run(() => run.Find("OptionPopup") == null && (tutorial = run.Find("TutorialPopup")) != null, 300));
            Assert.Equal("HOLDEM", ProgramRun.Field(tutorial, "curMode").ToString());
        }
    }

    // J50/J49: the first lobby visit's feature explainer and the first Sit & Go tab visit's go page by page
    // (each page its clip) to their last, where next ends them; the options' function explanation opens the
    // lobby's again, which its skip button ends. So too the gold lobby's, by its first visit and its make-table
    // button, and by the function explanation's gold button; left at once by that button, the gold lobby comes back.
    [Fact]
    public void J50_FeatureExplainersEndByNextAfterTheirLastPageOrBySkip()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            dynamic explainer = null;
            Assert.True(run.Run(() => (explainer = run.Find("FunctionExplainController")) != null && (bool)explainer.con_LobbyExplain.gameObject.activeInHierarchy, 300));
            Assert.Equal("LOBBY", explainer.curMODE.ToString());
            dynamic root = explainer.root_Function_Explain.gameObject;
            Action<dynamic> pages = shown =>
            {
                run.Click(shown.btn_Next);
                Assert.True((bool)shown.root_Function_Explain.gameObject.activeSelf);
                run.Run(() => false, 5);
                run.Click(shown.btn_Next);
                Assert.False((bool)shown.root_Function_Explain.gameObject.activeSelf);
            };
            pages(explainer);
            JobsDTests.CloseStartPopups(run);
            run.Press(run.LobbyTab(4));
            Assert.True(run.Run(() => (bool)explainer.con_SitandGoExplain.gameObject.activeInHierarchy, 300));
            Assert.Equal("SIT_AND_GO", explainer.curMODE.ToString());
            pages(explainer);
            // The options' function explanation popup, opened by its button.
            Func<dynamic> explanations = () =>
            {
                run.Click(ProgramRun.Field(ProgramRun.Field(run.OpenOptions(), "leftTab"), "_btnFunctionExplain"));
                dynamic shown = null;
                Assert.True(run.Run(() => (shown = run.Find("FunctionExplainPopup")) != null, 30));
                run.Run(() => false, 2);
                return shown;
            };
            run.Click(explanations().btn_ExplainLobby);
            Assert.True(run.Run(() => (bool)explainer.con_LobbyExplain.gameObject.activeInHierarchy, 300));
            run.Click(explainer.btn_Skip[0]);
            Assert.False((bool)root.activeSelf);
            // The quick start's setting button explains the popup on its first press, to its end; the back key then closes the popup.
            run.Click(run.Controller("BottomController").transform.Find("btnQuickPlaySetting"));
            Assert.True(run.Run(() => run.Find("GameQuickStart") != null && (bool)explainer.widget_QuickPlaySetting.gameObject.activeInHierarchy, 100));
            Assert.Equal("QUICK_PLAY_SETTING", explainer.curMODE.ToString());
            pages(explainer);
            run.BackKey();
            Assert.True(run.Run(() => run.Find("GameQuickStart") == null, 60));
            // The gold lobby's: its first visit's (by the land button) and the make-table button's to their end; back in
            // the chip lobby, the function explanation's gold button opens it again, which skip ends.
            JobsCTests.Press(run, ProgramRun.Field(run.Controller("BottomController").viewBase, "_btnLand"));
            dynamic gold = null;
            Assert.True(run.Run(() => (gold = run.Find("GoldExplainController")) != null && (bool)gold.widget_LobbyGold.gameObject.activeInHierarchy, 300));
            pages(gold);
            dynamic bottom = run.GoldController("GoldBottomController").viewBase;
            JobsCTests.Press(run, ProgramRun.Field(bottom, "_BtnMakeTable"));
            Assert.True(run.Run(() => run.Find("MakeRoomPopup") != null && (bool)gold.widget_CreateTable.gameObject.activeInHierarchy, 100));
            pages(gold);
            run.BackKey();
            Assert.True(run.Run(() => run.Find("MakeRoomPopup") == null, 60));
            JobsCTests.Press(run, ProgramRun.Field(bottom, "_BtnBack"));
            run.Click(explanations().btn_Gold);
            Assert.True(run.Run(() => (bool)gold.widget_LobbyGold.gameObject.activeInHierarchy, 300));
            run.Click(gold.btn_Skip[0]);
            Assert.False((bool)gold.root_Function_Explain.gameObject.activeSelf);
            // The gold button again, the gold lobby left before its explanation starts: the next visit shows its list, and nothing throws.
            JobsCTests.Press(run, ProgramRun.Field(bottom, "_BtnBack"));
            run.Run(() => false, 30);
            run.Click(explanations().btn_Gold);
            dynamic center = run.GoldController("GoldCenterController");
            Assert.True(run.Run(() => (bool)center.gameObject.activeInHierarchy, 100));
            JobsCTests.Press(run, ProgramRun.Field(bottom, "_BtnBack"));
            run.Run(() => false, 60);
            JobsCTests.Press(run, ProgramRun.Field(run.Controller("BottomController").viewBase, "_btnLand"));
            Assert.True(run.Run(() => (bool)ProgramRun.Field(center.viewBase, "_arrSuperScrollListWrapper")[0].gameObject.activeInHierarchy, 100));
            run.Run(() => false, 30);
            Assert.Empty(run.Exceptions);
        }
    }

    [Fact]
    public void J51_ReportFromTheArenaRankersProfileSendsTheReportOfThatUser()
    {
        Environment.SetEnvironmentVariable("STUB_ACCOUNTS", "player1:secret1,player2:secret2");
        try
        {
            using (var run = new ProgramRun())
            {
                run.StartInLobby();
                run.Server.FindAccount("player2").ArenaPoints = 9000L;
                run.Press(run.Find("View_Bottom").btnArena.transform.GetChild(0));
                dynamic main = null;
                Assert.True(run.Run(() => (main = run.Find("VMonthlyArenaMain")) != null && ProgramRun.Field(main, "_btnRank") != null, 100));
                run.Click(ProgramRun.Field(main, "_btnRank"));
                // The top ranker's profile: player2's, nothing played.
                dynamic rank = null;
                Assert.True(run.Run(() => (rank = run.Find("VMonthlyArena_RankPopup")) != null && ((int[])ProgramRun.Field(rank, "_iRankUsn"))[0] == 1002, 100));
                run.Click(rank.transform.Find("trPopup/trLeft/trRankArea/Ranker1/sprBG1"));
                dynamic box = null;
                Assert.True(run.Run(() => (box = run.Find("UserBoxPopup")) != null && (string)ProgramRun.Field(box, "_lbl_ScreenName").text == "player2", 100));
                Assert.Equal(1002, BitConverter.ToInt32(run.Packets(20485, 24585).First(), 10));
                foreach (dynamic count in (Array)ProgramRun.Field(box, "_lbl_GamePlayCount"))
                    Assert.Equal("0", (string)count.text);
                // Reported for cheating (picked from the category list), with a comment: the server gets it.
                run.Click(ProgramRun.Field(box, "_btn_Report"));
                dynamic report = null;
                Assert.True(run.Run(() => (report = run.Find("ReportPopup")) != null, 30));
                run.Run(() => false, 2);
                ProgramRun.Field(report, "_inputContents").value = "rude chat";
                dynamic form = ProgramRun.Field(report, "_goMainView").transform;
                run.Click(form.Find("btnCategorize"));
                run.Click(ProgramRun.Field(report, "_goCategorize").transform.Find("item_Cheating"));
                run.Click(form.Find("btnSubmit"));
                Assert.True(run.RunUntilServerSaw("badUserReport.asp", 100));
                Assert.Contains("plaintiffUsn=1001", Seen(run, "badUserReport.asp"));
                Assert.Contains("defendantUsn=1002", Seen(run, "badUserReport.asp"));
                Assert.Contains("reportType=4", Seen(run, "badUserReport.asp"));
                Assert.Contains("reportComment=rude+chat", Seen(run, "badUserReport.asp"));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUB_ACCOUNTS", null);
        }
    }

    [Fact]
    public void J52_BackKeyOnTheLoginScreenQuitsTheApp()
    {
        using (var run = new ProgramRun())
        {
            run.Start();
            Assert.True(run.Run(() => run.Find("LoginScene") != null && (bool)run.Find("LoginScene").goBtnFulPot.activeSelf, 900));
            PropertyInfo quitting = run.EngineType("Application").GetProperty("isQuitting");
            Assert.False((bool)quitting.GetValue(null));
            run.BackKey();
            Assert.True(run.Run(() => (bool)quitting.GetValue(null), 5));
        }
    }

    [Fact]
    public void J52_BackKeyInTheLobbyAsksFirstAndOkQuitsTheApp()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            // The start-up popups come one after another, and their own message boxes; the user closes
            // each by the back key.
            dynamic orders = run.Type("ClassSingleton`1").MakeGenericType(run.Type("PopupOrderManager")).GetProperty("Instance").GetValue(null);
            JobsDTests.CloseStartPopups(run);
            Assert.Equal(0, (int)orders.getRegisteredOrderCount);
            Assert.Null(run.Find("CommonPopup"));
            PropertyInfo quitting = run.EngineType("Application").GetProperty("isQuitting");
            // The first visit's function explainer (and a start-up popup's own message) may be on top:
            // each back closes the topmost, until the lobby asks whether to quit.
            string quit = run.Text("STRING_MANAGER_QUIT_POP_MSG");
            dynamic popup = null;
            for (int i = 0; i < 4 && popup == null; i++)
            {
                run.BackKey();
                run.Run(() => (popup = run.Find("CommonPopup")) != null && (string)popup.lblMessage.text == quit, 30);
                if (popup != null && (string)popup.lblMessage.text != quit)
                    popup = null;
            }
            Assert.NotNull(popup);
            Assert.False((bool)quitting.GetValue(null));
            run.Click(popup.goButtons[0]);
            Assert.True((bool)quitting.GetValue(null));
        }
    }
}
