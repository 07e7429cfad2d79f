using System;
using System.Collections.Generic;
using System.Reflection;
using Xunit;

// Jobs J1-J14 (start, accounts, session) through the program as it runs, against the server stand-in,
// beyond StartTests' paths (first start, saved ID login, wrong password).
public class JobsATests
{
    // J1: a newer bundle of the client's own major version (bundle / 100) is downloaded; one of another
    // major is not taken.
    [Theory]
    [InlineData("2005409", "/2005409/MainScene_En.unity3d")]
    [InlineData("2005501", "/2005402/MainScene_En.unity3d")]
    public void J1_BundleVersionIsRaisedOnlyWithinTheSameMajor(string serverBundle, string downloaded)
    {
        WithSetting("STUB_BUNDLE_VERSION", serverBundle, () =>
        {
            using (var run = new ProgramRun())
            {
                run.Start();
                Assert.True(run.RunUntilServerSaw("MainScene_En.unity3d", 600));
                Assert.True(run.ServerSaw("GET /cdn/assetbundle/android" + downloaded));
            }
        });
    }

    // J2: a forced-update answer shows the update box and goes no further (no server info); a
    // maintenance answer shows its message and closes the app on OK; an optional update offers the
    // update and goes on.
    [Fact]
    public void J2_UpdateAndMaintenanceAnswersShowTheirBoxAndOnlyTheOptionalUpdateGoesOn()
    {
        using (var run = new ProgramRun())
        {
            dynamic login = LoginScreen(run);
            int serverInfo = run.ServerSawCount("ServerInfoGet_v1.asp");
            Answer(run, login, "CBApiInitialize", "{\"proc_stat\":12,\"proc_msg\":\"Update now\"}");
            dynamic popup = LastPopup(run);
            Assert.Equal("Update now", (string)popup.lblMessage.text);
            Assert.Equal("OnWebUpdatePage", OkCallback(popup));
            Answer(run, login, "CBApiInitialize", "{\"proc_stat\":3,\"proc_msg\":\"Closed for maintenance\"}");
            popup = LastPopup(run);
            Assert.Equal("Closed for maintenance", (string)popup.lblMessage.text);
            Assert.Equal("OnCloseApplication", OkCallback(popup));
            run.Run(() => false, 30);
            Assert.Equal(serverInfo, run.ServerSawCount("ServerInfoGet_v1.asp"));
            // An optional update (14) offers the update and goes on to the server info.
            Answer(run, login, "CBApiInitialize", "{\"proc_stat\":14,\"proc_msg\":\"Update available\"}");
            popup = LastPopup(run);
            Assert.Equal("Update available", (string)popup.lblMessage.text);
            Assert.Equal("OnWebUpdatePage", OkCallback(popup));
            Assert.True(run.Run(() => run.ServerSawCount("ServerInfoGet_v1.asp") == serverInfo + 1, 100));
        }
    }

    // J3: the login popup's own ID and password fields log in, the lobby opens, and the login is saved.
    [Fact]
    public void J3_LoginPopupIdAndPasswordOpenTheLobbyAndAreSaved()
    {
        using (var run = new ProgramRun())
        {
            dynamic popup = OpenLoginPopup(run);
            popup.input_Id.value = "player1";
            popup.input_Pw.value = "secret1";
            popup.OnClickLogin();
            Assert.True(run.Run(() => run.OpenScene == "Lobby", 600));
            Assert.Equal("player1", LoginPacketId(run));
            Assert.Equal("player1", run.Prefs("GetString", "id"));
            Assert.Equal("secret1", run.Prefs("GetString", "pw"));
            Assert.Equal(3, (int)run.Prefs("GetInt", "LoginType"));
        }
    }

    // J3: the popup's checks stop an ID with a special sign, an ID too short and a password too short
    // with their own message, and nothing reaches the lobby.
    [Fact]
    public void J3_LoginPopupRefusesMalformedIdsAndPasswordsBeforeConnecting()
    {
        using (var run = new ProgramRun())
        {
            dynamic popup = OpenLoginPopup(run);
            Strings(run, "STRING_SIGNIN_ERROR_30", "STRING_SIGNIN_ERROR_31", "STRING_SIGNIN_PW_ERROR_1");
            string[][] cases =
            {
                new[] { "play@er1", "secret1", "STRING_SIGNIN_ERROR_30" },
                new[] { "pl1", "secret1", "STRING_SIGNIN_ERROR_31" },
                new[] { "player1", "abc", "STRING_SIGNIN_PW_ERROR_1" },
            };
            foreach (string[] c in cases)
            {
                popup.input_Id.value = c[0];
                popup.input_Pw.value = c[1];
                popup.OnClickLogin();
                Assert.Equal(c[2], (string)LastPopup(run).lblMessage.text);
                Assert.True((bool)popup._isLoginActive);
            }
            run.Run(() => false, 30);
            Assert.False(run.ServerSaw("packet 20481/3"));
        }
    }

    // J3: the back key on the login popup asks first; the box's Cancel button keeps the popup open, its
    // OK button runs the box's callback, which closes the popup.
    [Fact]
    public void J3_BackKeyOnTheLoginPopupAsksAndTheBoxsButtonsAnswer()
    {
        using (var run = new ProgramRun())
        {
            OpenLoginPopup(run);
            Strings(run, "STRING_LOGIN_POPUP_OFF_MAG");
            foreach (int button in new[] { 1, 0 })
            {
                run.EngineType("Input").GetMethod("PressKey").Invoke(null, new[] { Enum.Parse(run.EngineType("KeyCode"), "Escape") });
                dynamic box = null;
                Assert.True(run.Run(() => (box = LastPopup(run)) != null, 30));
                Assert.Equal("STRING_LOGIN_POPUP_OFF_MAG", (string)box.lblMessage.text);
                run.Click(box.goButtons[button]);
                Assert.True(run.Run(() => LastPopup(run) == null, 30));
                Assert.Equal(button == 1, run.Run(() => run.Find("LoginPopup") == null, 30) == false);
            }
        }
    }

    // J4 + J12: Facebook sign-in sends fb@{user} to the sign-in API, logs in to the lobby with the token
    // it answers; the lobby then asks for a first nickname, which the nickname API takes.
    [Fact]
    public void J4_J12_FacebookSignInReachesTheLobbyAndTheFirstNicknameIsSet()
    {
        WithAccounts("player1:secret1,fb@stub-user:fbtoken01", () =>
        {
            using (var run = new ProgramRun())
            {
                dynamic login = LoginScreen(run);
                login.OnClickFacebook();
                Assert.True(run.Run(() => run.OpenScene == "Lobby", 600));
                Assert.True(run.ServerSaw("api_Member_set.asp?UserId=fb%40stub-user"));
                Assert.Equal("fb@stub-user", LoginPacketId(run));
                Assert.Equal(2, (int)run.Prefs("GetInt", "LoginType"));

                // The lobby's CheckNickName queues FIRST_NICKNAME for an SNS name; opened here as the queue opens it.
                Assert.Equal("fb@stub-user", (string)run.Static("GlobalData", "g_strNickName"));
                dynamic popups = run.Find("PopupManager");
                popups.CreatePopup((dynamic)Enum.Parse(run.Type("PopupManager+Popup_Type"), "FIRST_NICKNAME"), (dynamic)Enum.Parse(run.Type("PopupManager+Popup_ActionType"), "ScaleAction"));
                dynamic nick = null;
                Assert.True(run.Run(() => (nick = run.Find("FirstNickName")) != null, 30));
                ((dynamic)ProgramRun.Field(nick, "_inputScreenName")).value = "Lucky Ace";
                nick.OnClickOk();
                Assert.True(run.RunUntilServerSaw("api_UserScreenNameChange_set.asp"));
                Assert.True(run.Run(() => (string)run.Static("GlobalData", "g_strNickName") == "Lucky Ace", 100));
                Assert.True(run.ServerSaw("ScreenName=Lucky%20Ace") || run.ServerSaw("ScreenName=Lucky+Ace"));
            }
        });
    }

    // J5: Google sign-in (Play Games, then Firebase) logs in as go@{user}.
    [Fact]
    public void J5_GoogleSignInReachesTheLobbyAsItsGoogleId()
    {
        WithAccounts("go@stub-user:gotoken01", () =>
        {
            using (var run = new ProgramRun())
            {
                dynamic login = LoginScreen(run);
                login.OnClickGoogle();
                Assert.True(run.Run(() => run.OpenScene == "Lobby", 600));
                Assert.Equal("go@stub-user", LoginPacketId(run));
                Assert.Equal(1, (int)run.Prefs("GetInt", "LoginType"));
            }
        });
    }

    // J4: an SNS id the sign-in API doesn't know shows its message and logs nothing in.
    [Fact]
    public void J4_UnknownFacebookUserGetsTheSignInErrorAndNoLogin()
    {
        using (var run = new ProgramRun())
        {
            dynamic login = LoginScreen(run);
            Strings(run, "STRING_SIGNIN_ERROR_25");
            login.OnClickFacebook();
            Assert.True(run.RunUntilServerSaw("api_Member_set.asp"));
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = LastPopup(run)) != null, 100));
            Assert.Equal("STRING_SIGNIN_ERROR_25", (string)popup.lblMessage.text);
            Assert.False(run.ServerSaw("packet 20481/3"));
        }
    }

    // J6: with the init answer's Apple client secret, Sign in with Apple opens Apple's sign-in page in a
    // web view and waits for its answer (the web view stand-in runs no page, so it goes no further).
    [Fact]
    public void J6_AppleSignInShowsAppleSignInPage()
    {
        using (var run = new ProgramRun())
        {
            dynamic login = LoginScreen(run);
            // The client secret the init answer's AppleCode gives (the stand-in's is empty).
            object process = run.Type("Singleton`1").MakeGenericType(run.Type("LoginProcess")).GetProperty("Instance").GetValue(null);
            ((dynamic)process).Apple_ClientSecret = "stub-apple-secret";
            login.OnClick_SigninWithApple();
            dynamic view = null;
            Assert.True(run.Run(() => (view = run.Find("WebViewObject")) != null, 30));
            Assert.True((bool)view.GetVisibility());
            run.Run(() => false, 30);
            Assert.False(run.ServerSaw("packet 20481/3"));
        }
    }

    // J7 + J9: a saved Game Center login (LoginType 5) signs in again as ap@{Game Center user}.
    [Fact]
    public void J7_SavedGameCenterLoginReachesTheLobby()
    {
        WithAccounts("ap@local-user:aptoken01", () =>
        {
            using (var run = new ProgramRun())
            {
                System.IO.File.WriteAllText(System.IO.Path.Combine(run.Data, "playerprefs.json"), "{\"LoginType\":5}");
                run.Start();
                Assert.True(run.Run(() => run.OpenScene == "Lobby", 1200));
                Assert.Equal("ap@local-user", LoginPacketId(run));
            }
        });
    }

    // J8: guest sign-in takes the id and token the guest API gives and logs in with them.
    [Fact]
    public void J8_GuestSignInLogsInWithTheGivenGuestAccount()
    {
        WithAccounts("gu@guest7:guesttok7", () =>
        {
            using (var run = new ProgramRun())
            {
                dynamic login = LoginScreen(run);
                login.OnClickGuestLogin();
                Assert.True(run.Run(() => run.OpenScene == "Lobby", 600));
                Assert.True(run.ServerSaw("api_Member_Guest_set.asp"));
                Assert.Equal("gu@guest7", LoginPacketId(run));
                Assert.Equal("guesttok7", LoginPacketPw(run));
            }
        });
    }

    // J10: the sign-up page checks the typed ID with the server (a taken one is refused), and the
    // create-account button posts the checked fields.
    [Fact]
    public void J10_SignUpChecksTheIdAndPostsTheNewAccount()
    {
        using (var run = new ProgramRun())
        {
            dynamic popup = OpenLoginPopup(run);
            Strings(run, "STRING_SIGNIN_ID_ERROR_1");
            dynamic page = popup.page_SignUp;
            popup.OnClick_MainSwitch();
            Assert.True(run.Run(() => (bool)page.gameObject.activeSelf, 30));
            page.input_UserID.value = "player1";
            page.OnDeselectID();
            Assert.True(run.RunUntilServerSaw("memberRegistrationChecker.asp?checkType=1&checkVal=player1"));
            Assert.True(run.Run(() => (string)page.lbl_Warning_UserID.text == "STRING_SIGNIN_ID_ERROR_1", 100));
            Assert.Equal("", (string)page.strID);

            page.input_UserID.value = "newbie7";
            page.OnDeselectID();
            Assert.True(run.Run(() => (string)page.strID == "newbie7", 100));
            // The other fields as their own checks leave them.
            foreach (var f in new[] { new[] { "_strPW", "pass1234" }, new[] { "_strNickName", "Newbie" }, new[] { "_strEmail", "n@example.com" }, new[] { "_strCode", "123456" } })
                ((object)page).GetType().GetField(f[0], BindingFlags.NonPublic | BindingFlags.Instance).SetValue((object)page, f[1]);
            page.OnClickCreateAccount();
            Assert.True(run.RunUntilServerSaw("POST /mobile/member/api_Member_set.asp"));
            Assert.True(run.ServerSaw("UserId=newbie7&Password=pass1234&ScreenName=Newbie"));
        }
    }

    // J11: the popup's find-password page sends the typed ID and e-mail; an unknown ID gets the ID warning.
    [Fact]
    public void J11_FindPasswordSendsTheIdAndMailAndMarksAnUnknownId()
    {
        using (var run = new ProgramRun())
        {
            dynamic popup = OpenLoginPopup(run);
            Strings(run, "STRING_FORGOT_PASS_ID_NOMATCH");
            popup.OnClick_FindPassword();
            dynamic page = popup.page_Password;
            page.input_UserID.value = "nobody1";
            page.input_Email.value = "nobody@example.com";
            page.OnClickFindPassword();
            Assert.True(run.RunUntilServerSaw("api_PasswordMail_get.asp?UserId=nobody1&Email=nobody@example.com"));
            Assert.True(run.Run(() => (string)page.lbl_Warning_UserID.text == "STRING_FORGOT_PASS_ID_NOMATCH", 100));

            page.input_UserID.value = "player1";
            page.OnClickFindPassword();
            Assert.True(run.Run(() => (bool)page.lbl_SendCompleteMsg.gameObject.activeSelf, 200));
        }
    }

    // J13: the options' password change sends old and new password and the lobby's answer saves the new
    // one; logout clears the saved login and returns to the login screen.
    [Fact]
    public void J13_ChangePasswordIsKeptAndLogoutClearsTheLogin()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            dynamic options = NewObject(run, "OptionPopup_RightTab");
            options.OnClickChangePassword();
            dynamic change = null;
            Assert.True(run.Run(() => (change = run.Find("ChangePassword")) != null, 30));
            change._inputOldPW.value = "secret1";
            change._inputNewPW.value = "newsecret12";
            change._inputConfirmPW.value = "newsecret12";
            change.OnClickChangePW();
            Assert.True(run.RunUntilServerSaw("packet 20485/24581"));
            Assert.True(run.Run(() => run.Prefs("GetString", "pw") == "newsecret12", 100));

            options.OnClickLogout();
            Assert.True(run.Run(() => run.OpenScene == "Login", 300));
            Assert.False((bool)run.Prefs("HasKey", "LoginType"));
            Assert.False((bool)run.Prefs("HasKey", "pw"));
        }
    }

    // J13: the password change's own checks (old one's length, letters and digits, 10-15 long, not the old
    // one, confirmed) each stop it with their message under their field, before anything is sent.
    [Fact]
    public void J13_ChangePasswordChecksStopBadEntriesBeforeSending()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            Strings(run, "STRING_SIGNIN_PW_ERROR_3", "STRING_SIGN_CHANGE_PW_FAIL", "STRING_CHANGE_PW_NOT_MATCH");
            NewObject(run, "OptionPopup_RightTab").OnClickChangePassword();
            dynamic change = null;
            Assert.True(run.Run(() => (change = run.Find("ChangePassword")) != null, 30));
            run.Run(() => false, 2);
            string[][] cases =
            {
                new[] { "abc", "newsecret12", "newsecret12", "_lblOldWarning", "STRING_SIGNIN_PW_ERROR_3" },
                new[] { "secret1", "newsecretxx", "newsecretxx", "_lblNewWarning", "STRING_SIGNIN_PW_ERROR_3" },
                new[] { "secret1", "new12", "new12", "_lblNewWarning", "STRING_SIGNIN_PW_ERROR_3" },
                new[] { "secret12345", "secret12345", "secret12345", "_lblNewWarning", "STRING_SIGN_CHANGE_PW_FAIL" },
                new[] { "secret1", "newsecret12", "newsecret13", "_lblConfirmWarning", "STRING_CHANGE_PW_NOT_MATCH" },
            };
            foreach (string[] c in cases)
            {
                foreach (string label in new[] { "_lblOldWarning", "_lblNewWarning", "_lblConfirmWarning" })
                    ((dynamic)ProgramRun.Field(change, label)).text = "";
                change._inputOldPW.value = c[0];
                change._inputNewPW.value = c[1];
                change._inputConfirmPW.value = c[2];
                change.OnClickChangePW();
                Assert.Equal(c[4], (string)((dynamic)ProgramRun.Field(change, c[3])).text);
            }
            run.Run(() => false, 30);
            Assert.False(run.ServerSaw("packet 20485/24581"));
        }
    }

    // J14: when the lobby connection drops (the server closes it) the client returns to the login
    // screen with the network error.
    [Fact]
    public void J14_LobbyConnectionDropReturnsToLoginWithTheNetworkError()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            Strings(run, "STRING_POP_NETWORK_ERROR");
            run.Run(() => false, 170);
            object lobby = ProgramRun.Field(run.Server, "_lobby");
            var clients = (System.Collections.IList)ProgramRun.Field(lobby, "_clients");
            lock (clients)
            {
                foreach (object client in clients)
                    ((System.Net.Sockets.TcpClient)client).Close();
            }
            Assert.True(run.Run(() => run.OpenScene == "Login", 300));
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = LastPopup(run)) != null && (string)popup.lblMessage.text == "STRING_POP_NETWORK_ERROR", 100));
        }
    }

    // ---- helpers ----

    static dynamic LoginScreen(ProgramRun run)
    {
        run.Start();
        dynamic login = null;
        // Init complete: the server info has set the lobby's address (the buttons are blank placeholders, active from the start).
        Assert.True(run.Run(() => (login = run.Find("LoginScene")) != null && (bool)ProgramRun.Field(login, "isInitComplete"), 900));
        return login;
    }

    // The login screen's login button opens the login popup.
    static dynamic OpenLoginPopup(ProgramRun run)
    {
        dynamic login = LoginScreen(run);
        login.OnClickFulpotLogin();
        dynamic popup = null;
        Assert.True(run.Run(() => (popup = run.Find("LoginPopup")) != null, 30));
        run.Run(() => false, 2);
        return popup;
    }

    static dynamic NewObject(ProgramRun run, string type)
    {
        object popups = run.Find("PopupManager");
        Type goType = ((object)((dynamic)popups).gameObject).GetType();
        dynamic go = Activator.CreateInstance(goType, new object[] { type });
        return go.AddComponent(run.Type(type));
    }

    // Strings the test reads back: each key's text is the key itself.
    static void Strings(ProgramRun run, params string[] keys)
    {
        var table = (Dictionary<string, string>)run.Type("StringPack").GetField("_dicString", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        foreach (string key in keys)
            table[key] = key;
    }

    // The newest message box (CommonPopup) open.
    static dynamic LastPopup(ProgramRun run)
    {
        object popups = run.Find("PopupManager");
        dynamic all = ((object)((dynamic)popups).gameObject).GetType().Assembly.GetType("UnityEngine.Object")
            .GetMethod("FindObjectsOfType", new[] { typeof(Type) }).Invoke(null, new object[] { run.Type("CommonPopup") });
        dynamic last = null;
        foreach (dynamic p in all)
            last = p;
        return last;
    }

    // A web answer handed to the callback the code gave DownManager.
    static void Answer(ProgramRun run, dynamic target, string callback, string json)
    {
        object item = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(run.Type("CDownManagerItem"));
        item.GetType().GetField("objDownloaded").SetValue(item, json);
        ((object)target).GetType().GetMethod(callback, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new[] { item.GetType() }, null)
            .Invoke(target, new[] { item });
    }

    // The method the message box's OK button runs.
    static string OkCallback(dynamic popup)
    {
        object type = ProgramRun.Field(popup, "_PopupType");
        var ok = (Delegate)type.GetType().GetField("eventMethodOk").GetValue(type);
        return ok.Method.Name;
    }

    // The last LMCS_LoginReq4 (20481/3): szID 51 bytes, then szPW 16 at body offset 51.
    static byte[] LoginPacket(ProgramRun run)
    {
        byte[] found = null;
        foreach (byte[] pk in run.Server.Packets)
            if (BitConverter.ToUInt16(pk, 2) == 20481 && BitConverter.ToUInt16(pk, 4) == 3)
                found = pk;
        Assert.NotNull(found);
        return found;
    }

    static string LoginPacketId(ProgramRun run) { return Ascii(LoginPacket(run), 10, 51); }

    static string LoginPacketPw(ProgramRun run) { return Ascii(LoginPacket(run), 61, 16); }

    static string Ascii(byte[] b, int at, int len)
    {
        int end = at;
        while (end < at + len && b[end] != 0)
            end++;
        return System.Text.Encoding.ASCII.GetString(b, at, end - at);
    }

    static void WithAccounts(string accounts, Action body) { WithSetting("STUB_ACCOUNTS", accounts, body); }

    // A setting of the server stand-in for one run.
    static void WithSetting(string name, string value, Action body)
    {
        Environment.SetEnvironmentVariable(name, value);
        try
        {
            body();
        }
        finally
        {
            Environment.SetEnvironmentVariable(name, null);
        }
    }
}
