using System;
using System.Reflection;
using Xunit;

// Social, profile and settings jobs (J46-J52), run from the lobby against the server stand-in.
public class JobsFTests
{

    // A scene object under parent (null: at the root).
    static dynamic NewObject(ProgramRun run, string name, dynamic parent)
    {
        dynamic go = Activator.CreateInstance(run.EngineType("GameObject"), name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        return go;
    }

    // An array field of a prefab's script filled with new child objects (or their scripts of the field's element type).
    static void Fill(ProgramRun run, object script, string field, int count)
    {
        FieldInfo f = null;
        for (Type t = script.GetType(); f == null; t = t.BaseType)
            f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
        Type element = f.FieldType.GetElementType();
        Array items = Array.CreateInstance(element, count);
        for (int i = 0; i < count; i++)
        {
            dynamic go = NewObject(run, field + i, ((dynamic)script).gameObject);
            items.SetValue(element == run.EngineType("GameObject") ? go : go.AddComponent(element), i);
        }
        f.SetValue(script, items);
    }

    // The first packet (hWord, lWord) the server stand-in got, header included.
    static byte[] Packet(ProgramRun run, int hWord, int lWord)
    {
        foreach (byte[] pk in run.Server.Packets)
            if (BitConverter.ToUInt16(pk, 2) == hWord && BitConverter.ToUInt16(pk, 4) == lWord)
                return pk;
        throw new InvalidOperationException("no packet " + hWord + "/" + lWord);
    }

    static string Seen(ProgramRun run, string text)
    {
        foreach (string line in run.Server.Seen)
            if (line.Contains(text))
                return line;
        return null;
    }

    [Fact]
    public void J46_ProfileButtonAsksForTheStatisticsAndProfileAndShowsTheAccountsProfile()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            run.Find("TopController").OnClick_btnProfile();
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = run.Find("ProfilePopup")) != null, 300));
            Assert.Equal("player1", (string)((dynamic)ProgramRun.Field(popup, "_lbl_ScreenName")).text);
            Assert.True(run.RunUntilServerSaw("api_UserProfileView_Get.asp"));
            // LMCS_AllStatisticsReq, LMCS_UserProfileReq and LMCS_GoldUserProfileReq, each for the own user number.
            foreach (int tag in new[] { 24650, 24585, 24652 })
                Assert.Equal(1001, BitConverter.ToInt32(Packet(run, 20485, tag), 10));
        }
    }

    [Fact]
    public void J47_SocialButtonAsksForTheBuddyListWithTheLoginAndShowsNoFriends()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            run.Find("BottomController").OnClick_btnSocial();
            Assert.True(run.RunUntilServerSaw("buddyServerCall.asp?method=BUMsgSC_BuddyUserListAns"));
            string token = (string)run.Static("GlobalData", "GetDBLoginInfo").szLoginToken;
            Assert.Contains("userUSN=1001&userLoginToken=" + token + "&pageNo=1", Seen(run, "BuddyUserListAns"));
            dynamic friends = run.Find("Social_FriendList");
            Assert.True(run.Run(() => (string)friends.lbl_Msg_NoUser.text == "STRING_POPUP_SOCIAL_FRIENDS_NO_FRIEDNS", 100));
        }
    }

    [Fact]
    public void J48_GiftTabListsTheAccountsGiftsAndCollectAllCollectsThem()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            run.Find("BottomController").OnClick_btnInbox();
            // The popup's prefab holds its tabs; the gift tab shows on open.
            dynamic popup = run.Find("InBoxPopup");
            Array tabs = Array.CreateInstance(run.Type("BaseTabInbox"), 1);
            dynamic tab = NewObject(run, "Tab_Gift", popup.gameObject);
            tabs.SetValue(tab.AddComponent(run.Type("GiftTabInbox")), 0);
            Fill(run, ((dynamic)tabs.GetValue(0)).refMessage, "_arrOjbectType", 6);
            // The tab's object holds only the rows; what it refers to sits beside it.
            dynamic content = NewObject(run, "Content", popup.gameObject);
            while ((int)tab.transform.childCount > 0)
                tab.transform.GetChild(0).SetParent(content.transform, false);
            popup._arrTab = (dynamic)tabs;
            dynamic gift = tabs.GetValue(0);
            Assert.True(run.Run(() => (string)ProgramRun.Field(gift, "_lblBottomCnt").text == "1", 300));
            Assert.Contains("api_UserInboxList_Get.asp?USN=1001&Language=", Seen(run, "api_UserInboxList_Get.asp"));
            gift.OnClickDeleteAll();
            Assert.True(run.RunUntilServerSaw("api_UserInboxView_AllClear_Set.asp?USN=1001&BoxType=2&SetMode=1"));
            Assert.True(run.Run(() => (bool)((dynamic)ProgramRun.Field(gift, "_presentPopup")).gameObject.activeSelf, 300));
            Assert.Equal(0, ((System.Collections.ICollection)run.Type("InBoxPopup").GetField("_listApiDataGift").GetValue(null)).Count);
        }
    }

    [Fact]
    public void J49_OptionToggleSavesTheOptionMaskAndSendsTheProfileSetting()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            run.Find("BottomController").OnClick_btnProfile();
            // The prefab's radio buttons: 13 options, each an on and an off object.
            dynamic left = ProgramRun.Field(run.Find("OptionPopup"), "leftTab");
            Fill(run, left, "arrGameOptionRadioObjectButton", 13);
            foreach (object radio in (Array)ProgramRun.Field(left, "arrGameOptionRadioObjectButton"))
                Fill(run, radio, "_arrGoRadioObject", 2);
            run.Run(() => false, 3);
            // Default mask 4081 (effect, BGM, push, vibration, card animation, voice, hand rank, auto rebuy):
            // turning the effect sound off keeps the others and drops the unused bit 128.
            left.OnClickGameOption(NewObject(run, "@SoundEffect", null));
            Assert.Equal(3697, (int)run.Prefs("GetInt", "Option"));
            Assert.False((bool)run.Find("GameManager").GetOption((dynamic)Enum.Parse(run.Type("stOPTION_DATA+eGameOption"), "GAME_OPTION_SOUND_EFFECT")));
            Assert.True(run.RunUntilServerSaw("api_UserProfileSetting_set.asp?USN=1001&ProfileOpenYN=1"));
            // Each button flips its own option's bit, and only that one.
            string[][] buttons =
            {
                new[] { "@SoundEffect", "SOUND_EFFECT" }, new[] { "@BGM", "BGM" }, new[] { "@Notification", "PUSH" },
                new[] { "@Vibration", "VIBRATION" }, new[] { "@HideMyProfile", "HIDE_PROFILE" }, new[] { "@AutoRebuy", "AUTOREBUY" },
                new[] { "@4ColorDeck", "4COLORDECK" }, new[] { "@CardOpenAni", "CARD_OPEN_ANI" }, new[] { "@Voice", "VOICE" },
                new[] { "@HandRanking", "HAND_RANK" }, new[] { "@QuestNotice", "QUEST_NOTICE" }, new[] { "@DeductChip", "DEDUCT_CHIP" },
                new[] { "@Straddle", "STRADDLE" },
            };
            foreach (string[] button in buttons)
            {
                int before = (int)run.Prefs("GetInt", "Option");
                left.OnClickGameOption(NewObject(run, button[0], null));
                Assert.Equal((int)Enum.Parse(run.Type("stOPTION_DATA+eGameOption"), "GAME_OPTION_" + button[1]), before ^ (int)run.Prefs("GetInt", "Option"));
            }
            // Hiding the profile is told to the server.
            Assert.True(run.RunUntilServerSaw("ProfileOpenYN=0"));
        }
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
            start.OnClick_OK();
            dynamic tutorial = run.Find("TutorialPopup");
            Assert.NotNull(tutorial);
            Assert.Equal("HOLDEM", ProgramRun.Field(tutorial, "curMode").ToString());
            tutorial.ClosePopup();
            run.Run(() => run.Find("TutorialPopup") == null, 100);
            int asked = run.ServerSawCount("packet 20490/45059");
            run.Press(run.LobbyTab(2));
            run.Press(run.LobbyTab(1));
            Assert.True(run.Run(() => run.ServerSawCount("packet 20490/45059") > asked, 100));
            Assert.False(run.Run(() => run.Find("TutorialStartPopup") != null, 60));
        }
    }

    [Fact]
    public void J51_RatingPopupSendsTheThreeAnswersAndClosesOnAcceptance()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            // The prefab's five stars.
            object prefab = ((dynamic)run.Find("PopupManager"))._evaluationPopup;
            dynamic stars = NewObject(run, "Stars", ((dynamic)prefab).gameObject).AddComponent(run.Type("UISerializeObject"));
            Fill(run, stars, "_arrGoSerializedObject", 5);
            ((dynamic)ProgramRun.Field(prefab, "_starRateController")).soSelectedStar = stars;
            // The shortcut banner's rating check answers 0 (may rate): the popup opens.
            dynamic check = Activator.CreateInstance(run.Type("APIGameEvaluationGetRes"));
            check.ReturnCode = 0;
            dynamic banners = run.Type("ClassSingleton`1").MakeGenericType(run.Type("ShortcutBannerController")).GetProperty("Instance").GetValue(null);
            banners.OnAPIGameEvaluationCheck(check);
            dynamic popup = run.Find("EvaluationPopup");
            run.Run(() => false, 3);
            // The bet-gauge sound a star plays (the audio prefab's clips).
            object effect = ((dynamic)run.Type("Singleton`1").MakeGenericType(run.Type("AudioManager")).GetProperty("Instance").GetValue(null)).EFFECT;
            FieldInfo clips = effect.GetType().GetField("arrClip_BetGuage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Array clip = Array.CreateInstance(clips.FieldType.GetElementType(), 1);
            clip.SetValue(Activator.CreateInstance(clips.FieldType.GetElementType(), true), 0);
            clips.SetValue(effect, clip);
            popup.OnClick_BottomButton();
            foreach (string star in new[] { "4", "5", "3" })
            {
                popup.OnClick_Star(NewObject(run, star, null));
                popup.OnClick_BottomButton();
            }
            Assert.True(run.RunUntilServerSaw("api_GameEvaluation_Set.asp?USN=1001&Answer1=4&Answer2=5&Answer3=3"));
            Assert.True(run.Run(() => ProgramRun.Field(popup, "_ePageCurrent").ToString() == "_4_CLOSING", 100));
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
            run.EngineType("Input").GetMethod("PressKey").Invoke(null, new[] { Enum.Parse(run.EngineType("KeyCode"), "Escape") });
            Assert.True(run.Run(() => (bool)quitting.GetValue(null), 5));
        }
    }

    [Fact]
    public void J52_BackKeyInTheLobbyAsksFirstAndOkQuitsTheApp()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            // The start-up popups come one after another; the user closes each (the daily bonus once
            // it has taken today's day: before, closing it asks first).
            dynamic orders = run.Type("ClassSingleton`1").MakeGenericType(run.Type("PopupOrderManager")).GetProperty("Instance").GetValue(null);
            for (int i = 0; i < 20 && (int)orders.getRegisteredOrderCount > 0; i++)
            {
                dynamic open = null;
                if (run.Run(() => (open = run.Find("PopupBase")) != null, 120)
                    && (((object)open).GetType().Name != "DailyBonusPopup" || run.Run(() => !(bool)run.Static("GlobalData", "_isRewardToday"), 300)))
                    open.ClosePopup();
                run.Run(() => false, 30);
            }
            Assert.Equal(0, (int)orders.getRegisteredOrderCount);
            PropertyInfo quitting = run.EngineType("Application").GetProperty("isQuitting");
            // The first visit's function explainer is on top: the first back closes it.
            dynamic popup = null;
            for (int i = 0; i < 3 && popup == null; i++)
            {
                run.EngineType("Input").GetMethod("PressKey").Invoke(null, new[] { Enum.Parse(run.EngineType("KeyCode"), "Escape") });
                run.Run(() => (popup = run.Find("CommonPopup")) != null, 30);
            }
            Assert.NotNull(popup);
            Assert.False((bool)quitting.GetValue(null));
            popup.OnOkButton();
            Assert.True((bool)quitting.GetValue(null));
        }
    }
}
