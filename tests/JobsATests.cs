using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

// Jobs J1-J14 (start, accounts, session) from the program's start through the handlers the UI calls,
// against the server stand-in, beyond StartTests' paths (first start, saved ID login, stale password).
public class JobsATests
{
    // J1: a newer bundle of the client's own major version (bundle / 100) is downloaded; one of another
    // major is not taken.
    [Theory]
    [InlineData("2005409", "/2005409/MainScene_En.unity3d")]
    [InlineData("2005501", "/2005402/MainScene_En.unity3d")]
    public void J1_BundleVersionIsRaisedOnlyWithinTheSameMajor(string serverBundle, string downloaded)
    {
        WithSettings(() =>
        {
            using (var run = new ProgramRun())
            {
                run.Start();
                Assert.True(run.RunUntilServerSaw("GET /cdn/assetbundle/android" + downloaded, 600));
            }
        }, "STUB_BUNDLE_VERSION", serverBundle);
    }

    // J2: the server's state decides: a forced update shows a box that can't be closed and goes no
    // further, maintenance shows its message and closes the app on OK, an optional update offers the
    // update and goes on to the login screen.
    [Theory]
    [InlineData("13:Update now", "OnWebUpdatePage", false)]
    [InlineData("3:Closed for maintenance", "OnCloseApplication", false)]
    [InlineData("14:Update available", "OnWebUpdatePage", true)]
    public void J2_ServerStateShowsItsBoxAndOnlyTheOptionalUpdateGoesOn(string state, string okCallback, bool goesOn)
    {
        WithSettings(() =>
        {
            using (var run = new ProgramRun())
            {
                run.Start();
                dynamic popup = null;
                Assert.True(run.Run(() => (popup = LastPopup(run)) != null, 900));
                Assert.Equal(state.Substring(state.IndexOf(':') + 1), (string)popup.lblMessage.text);
                Assert.Equal(okCallback, OkCallback(popup));
                Assert.Equal(goesOn, run.Run(() => run.ServerSaw("ServerInfoGet_v1.asp") && InitComplete(run), 60));
                run.Click(popup.goButtons[0]);
                Assert.Equal(okCallback == "OnCloseApplication", (bool)run.EngineType("Application").GetProperty("isQuitting").GetValue(null));
            }
        }, "STUB_INIT_STATE", state);
    }

    // J3: the login popup's own ID and password fields log in, the lobby opens, and the login is saved.
    [Fact]
    public void J3_LoginPopupIdAndPasswordOpenTheLobbyAndAreSaved()
    {
        WithAccounts("ace77:queen12345", () =>
        {
            using (var run = new ProgramRun())
            {
                dynamic popup = OpenLoginPopup(run);
                popup.input_Id.value = "ace77";
                popup.input_Pw.value = "queen12345";
                run.Click(popup.btn_Main);
                Assert.True(run.Run(() => run.OpenScene == "Lobby", 600));
                Assert.Equal("ace77", LoginPacketId(run));
                Assert.NotNull(run.Server.FindAccount("ace77").Session);
                Assert.Equal("ace77", run.Prefs("GetString", "id"));
                Assert.Equal("queen12345", run.Prefs("GetString", "pw"));
                Assert.Equal(3, (int)run.Prefs("GetInt", "LoginType"));
            }
        });
    }

    // J3: the popup's checks stop an empty ID, an ID with a special sign, one too short and a password
    // too short before connecting; the server refuses an unknown ID and a wrong password, each with its
    // message, and the popup takes a second try.
    [Fact]
    public void J3_LoginPopupRefusesBadEntriesAndTheServerRefusesUnknownIdAndWrongPassword()
    {
        using (var run = new ProgramRun())
        {
            dynamic popup = OpenLoginPopup(run);
            string[][] cases =
            {
                new[] { "", "secret1", "STRING_LOGIN_NO_ID" },
                new[] { "play@er1", "secret1", "STRING_SIGNIN_ERROR_30" },
                new[] { "pl1", "secret1", "STRING_SIGNIN_ERROR_31" },
                new[] { "player1", "abc", "STRING_SIGNIN_PW_ERROR_1" },
            };
            foreach (string[] c in cases)
            {
                popup.input_Id.value = c[0];
                popup.input_Pw.value = c[1];
                run.Click(popup.btn_Main);
                Assert.StartsWith(run.Text(c[2]).Split('{')[0], (string)LastPopup(run).lblMessage.text);
            }
            run.Run(() => false, 10);
            Assert.False(run.ServerSaw("packet 20481/3"));

            foreach (string[] c in new[] { new[] { "nobody1", "secret1", "STRING_LOGIN_NO_ID" }, new[] { "player1", "wrong12", "STRING_LOGIN_PASSWORD" } })
            {
                int logins = run.ServerSawCount("packet 20481/3");
                popup.input_Id.value = c[0];
                popup.input_Pw.value = c[1];
                run.Click(popup.btn_Main);
                dynamic box = null;
                Assert.True(run.Run(() => run.ServerSawCount("packet 20481/3") == logins + 1 && (box = LastPopup(run)) != null && (string)box.lblMessage.text == run.Text(c[2]), 300));
                run.Click(box.goButtons[0]);
                run.Run(() => false, 5);
            }
            Assert.Equal("Login", run.OpenScene);
            Assert.Null(run.Server.FindAccount("player1").Session);
        }
    }

    // J3: an account logged in on another device is refused as already logged in; OK logs in again by
    // force, which ends the other device's connection and sends it back to the login screen.
    [Fact]
    public void J3_AlreadyLoggedInElsewhereLogsInAgainByForceOnOk()
    {
        using (var first = new ProgramRun())
        {
            first.StartInLobby();
            dynamic firstSession = first.Server.FindAccount("player1").Session;
            Environment.SetEnvironmentVariable("UNITY_STUB_WEB", (string)first.Server.WebUrl);
            using (var run = new ProgramRun())
            {
                dynamic popup = OpenLoginPopup(run);
                popup.input_Id.value = "player1";
                popup.input_Pw.value = "secret1";
                run.Click(popup.btn_Main);
                dynamic box = null;
                Assert.True(run.Run(() => (box = LastPopup(run)) != null && (string)box.lblMessage.text == run.Text("STRING_SYS_MULTI_LOGIN_ERROR1"), 300));
                Assert.Same(firstSession, first.Server.FindAccount("player1").Session);
                run.Click(box.goButtons[0]);
                Assert.True(run.Run(() => run.OpenScene == "Lobby", 300));
                byte[] login = first.Packets(20481, 3).Last();
                Assert.Equal(1, login[10 + 80]);
                Assert.NotSame(firstSession, first.Server.FindAccount("player1").Session);
                // The first device drops to the login screen, whose root holds its own scene script and no lobby.
                Assert.True(first.Run(() => first.OpenScene == "Login", 300));
                first.Run(() => false, 30);
                Assert.Null(first.Find("LobbyScene"));
            }
        }
    }

    // J3: an account whose identity is not verified is refused; OK opens the verification page for it.
    [Fact]
    public void J3_UncertifiedAccountIsSentToTheVerificationPage()
    {
        WithSettings(() =>
        {
            using (var run = new ProgramRun())
            {
                run.SaveIdLogin("ace77", "queen12345");
                run.Start();
                dynamic box = null;
                Assert.True(run.Run(() => (box = LastPopup(run)) != null && (string)box.lblMessage.text == run.Text("STRING_LOGIN_NO_CERTIFICATION"), 900));
                run.Click(box.goButtons[0]);
                Assert.Contains("member/web_UserCert_check.asp?CertType=5&UserID=ace77", (string)run.EngineType("Application").GetProperty("lastOpenedURL").GetValue(null));
                Assert.NotEqual("Lobby", run.OpenScene);
            }
        }, "STUB_ACCOUNTS", "ace77:queen12345", "STUB_UNCERTIFIED", "ace77");
    }

    // J3: the back key on the login popup asks first; the box's Cancel button keeps the popup open, its
    // OK button runs the box's callback, which closes the popup.
    [Fact]
    public void J3_BackKeyOnTheLoginPopupAsksAndTheBoxsButtonsAnswer()
    {
        using (var run = new ProgramRun())
        {
            OpenLoginPopup(run);
            foreach (int button in new[] { 1, 0 })
            {
                run.BackKey();
                dynamic box = null;
                Assert.True(run.Run(() => (box = LastPopup(run)) != null, 30));
                Assert.Equal(run.Text("STRING_LOGIN_POPUP_OFF_MAG"), (string)box.lblMessage.text);
                run.Click(box.goButtons[button]);
                Assert.True(run.Run(() => LastPopup(run) == null, 30));
                Assert.Equal(button == 1, run.Run(() => run.Find("LoginPopup") == null, 30) == false);
            }
        }
    }

    // J3: with a lobby that takes the connection and never answers, the popup's own wait ends in its
    // network box, which asks for its key as the code spells it (a trailing space too).
    [Fact]
    public void J3_ALobbyThatNeverAnswersEndsInTheLoginPopupsNetworkBox()
    {
        using (var run = new ProgramRun())
        {
            dynamic popup = OpenLoginPopup(run);
            ProgramRun.Field(run.Server, "_lobby").Stop();
            var silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, (int)run.Server.LobbyPort);
            silent.Start();
            popup.input_Id.value = "player1";
            popup.input_Pw.value = "secret1";
            run.Click(popup.btn_Main);
            dynamic box = null;
            Assert.True(run.Run(() => (box = LastPopup(run)) != null, 600));
            Assert.Equal("STRING_POP_NETWORK_ERROR ", (string)box.lblMessage.text);
            silent.Stop();
        }
    }

    // J4 + J12: Facebook sign-in sends fb@{user} to the sign-in API, logs in to the lobby with the token
    // it answers; the lobby then asks for a first nickname, which the nickname API takes once it keeps the
    // client's rule (a name too short or with a sign is refused with its message).
    [Fact]
    public void J4_J12_FacebookSignInReachesTheLobbyAndTheFirstNicknameIsSet()
    {
        WithAccounts("player1:secret1,fb@stub-user:fbtoken01", () =>
        {
            using (var run = new ProgramRun())
            {
                dynamic login = LoginScreen(run);
                run.Click(login.goBtnFacebook);
                Assert.True(run.Run(() => run.OpenScene == "Lobby", 600));
                Assert.True(run.ServerSaw("api_Member_set.asp?UserId=fb%40stub-user"));
                Assert.Equal("fb@stub-user", LoginPacketId(run));
                Assert.Equal(2, (int)run.Prefs("GetInt", "LoginType"));

                // The lobby's CheckNickName queues FIRST_NICKNAME for an SNS name; the queue opens it
                // once the popups before it are closed.
                Assert.Equal("fb@stub-user", (string)run.Static("GlobalData", "g_strNickName"));
                dynamic nick = null;
                Assert.True(CloseUntil(run, () => (nick = run.Find("FirstNickName")) != null, 300));
                run.Run(() => false, 2);
                dynamic warning = ProgramRun.Field(nick, "_lblWarning");
                foreach (string[] c in new[] { new[] { "K", "STRING_SIGNIN_NICKNAME_ERROR_2" }, new[] { "ab#cd", "STRING_SIGNIN_NICKNAME_ERROR_3" } })
                {
                    ((dynamic)ProgramRun.Field(nick, "_inputScreenName")).value = c[0];
                    run.Click(nick.transform.Find("Btn_Ok"));
                    Assert.True(run.Run(() => (bool)warning.gameObject.activeSelf && (string)warning.text == run.Text(c[1]), 100));
                }
                Assert.Equal("fb@stub-user", (string)run.Server.FindAccount("fb@stub-user").Nickname);
                ((dynamic)ProgramRun.Field(nick, "_inputScreenName")).value = "Kestrel7";
                run.Click(nick.transform.Find("Btn_Ok"));
                Assert.True(run.Run(() => (string)run.Static("GlobalData", "g_strNickName") == "Kestrel7", 100));
                Assert.True(run.ServerSaw("ScreenName=ab%23cd"));

                // The next login answers the new name, and no first nickname is asked for.
                run.Click(LogOut(run, OpenAccountTab(run)).goBtnFacebook);
                Assert.True(run.Run(() => run.OpenScene == "Lobby" && (string)run.Static("GlobalData", "g_strNickName") == "Kestrel7", 600));
                Assert.False(run.Run(() => run.Find("FirstNickName") != null, 150));
            }
        });
    }

    // J12: the top view's profile button opens the profile, whose nickname button shows the change's
    // price from the server's check (its close button closes it); its OK renames the account (in Hangul),
    // and the next login answers the new name.
    [Fact]
    public void J12_ProfileNicknameChangeRenamesTheAccount()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            dynamic profile = run.OpenProfile();
            run.Run(() => false, 2);
            dynamic change = profile.changeNickName;
            run.Click(profile.transform.Find("Btn_ChangeNickName"));
            Assert.True((bool)change.gameObject.activeSelf);
            run.Click(change.transform.Find("Btn_Close"));
            Assert.False((bool)change.gameObject.activeSelf);
            run.Click(profile.transform.Find("Btn_ChangeNickName"));
            Assert.True(run.RunUntilServerSaw("api_UserScreenNameChangeLogCheck_get.asp?USN=1001"));
            Assert.True(run.Run(() => (string)ProgramRun.Field(change, "_lblChangeBtn").text == "STRING_POPUP_STORE_FREE", 100));
            ((dynamic)ProgramRun.Field(change, "_inputNickName")).value = "포커왕1234";
            run.Click(change.transform.Find("Btn_Ok"));
            Assert.True(run.Run(() => (string)run.Static("GlobalData", "g_strNickName") == "포커왕1234", 100));
            Assert.Equal("포커왕1234", (string)run.Server.FindAccount("player1").Nickname);

            // The popups over the lobby closed, the profile among them.
            Assert.True(CloseUntil(run, () => run.Find("ProfilePopup") == null, 100));
            dynamic popup = LoginPopup(run, LogOut(run, OpenAccountTab(run)));
            popup.input_Id.value = "player1";
            popup.input_Pw.value = "secret1";
            run.Click(popup.btn_Main);
            Assert.True(run.Run(() => run.OpenScene == "Lobby" && (string)run.Static("GlobalData", "g_strNickName") == "포커왕1234", 600));
        }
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
                run.Click(login.goBtnGoogle);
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
            run.Click(login.goBtnFacebook);
            Assert.True(run.RunUntilServerSaw("api_Member_set.asp"));
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = LastPopup(run)) != null, 100));
            Assert.Equal(run.Text("STRING_SIGNIN_ERROR_25"), (string)popup.lblMessage.text);
            Assert.False(run.ServerSaw("packet 20481/3"));
        }
    }

    // J6: Sign in with Apple, with the init answer's client secret, opens Apple's sign-in page in a web
    // view; its answer names the user's e-mail, and the login goes on as ae@{local part} to the lobby.
    [Fact]
    public void J6_AppleSignInReachesTheLobbyAsItsAppleId()
    {
        WithSettings(() =>
        {
            using (var run = new ProgramRun())
            {
                dynamic login = LoginScreen(run);
                run.Click(login.goBtnSigninWithApple);
                Assert.True(run.Run(() => run.OpenScene == "Lobby", 600));
                Assert.True(run.ServerSaw("api_Member_set.asp?UserId=ae%40apple7"));
                Assert.Equal("ae@apple7", LoginPacketId(run));
                Assert.Equal(6, (int)run.Prefs("GetInt", "LoginType"));
                object apple = run.Type("SignInWithApple.AppleID").GetProperty("instance").GetValue(null);
                Assert.Equal((string)run.Server.AppleClientSecret, (string)ProgramRun.Field(apple, "_client_secret"));
                Assert.Null(run.Find("WebViewObject"));
            }
        }, "STUB_ACCOUNTS", "ae@apple7:aetoken07", "STUB_SIGNIN_ID", "apple7");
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

    // J10: the sign-up page checks the typed ID, nickname and e-mail with the server, mails a code that
    // is typed back, and the main button creates the account, which then logs in to the lobby; its first
    // visit there shows the welcome reward of the chips it started with.
    [Fact]
    public void J10_SignUpCreatesTheAccountFromTheFormAndLogsIn()
    {
        using (var run = new ProgramRun())
        {
            dynamic popup = OpenLoginPopup(run);
            dynamic page = popup.page_SignUp;
            run.Click(popup.btn_MainSwitch);
            Assert.True(run.Run(() => (bool)page.gameObject.activeInHierarchy, 30));
            run.Run(() => false, 2);
            Type(page.input_UserID, "player1");
            Assert.True(run.Run(() => (string)page.lbl_Warning_UserID.text == run.Text("STRING_SIGNIN_ID_ERROR_1"), 100));
            Type(page.input_UserID, "newbie77");
            Type(page.input_ScreenName, "Lucky7");
            Type(page.input_Password, "pass123456");
            Type(page.input_ConfirmPw, "pass123456");
            page.input_Email.isSelected = true;
            Assert.True((bool)page.btn_Verification.gameObject.activeSelf);
            page.input_Email.value = "lucky@example.com";
            page.input_Email.isSelected = false;
            run.Click(page.btn_Verification);
            string code = null;
            Assert.True(run.Run(() => (code = SentCode(run, "lucky@example.com")) != null && (bool)page.btn_Reset.gameObject.activeSelf, 100));
            page.input_ValidateCode.isSelected = true;
            page.input_ValidateCode.value = code;
            run.Click(page.btn_ValidateCodeConfirm);
            Assert.True(run.Run(() => (bool)popup.btn_Main.isEnabled, 100));
            run.Click(popup.btn_Main);
            Assert.True(run.Run(() => run.OpenScene == "Lobby", 600));
            dynamic account = run.Server.FindAccount("newbie77");
            Assert.Equal("pass123456", (string)account.Password);
            Assert.Equal("lucky@example.com", (string)account.Email);
            Assert.Equal("newbie77", LoginPacketId(run));
            dynamic reward = null;
            Assert.True(CloseUntil(run, () => (reward = run.Find("RewardPopup")) != null, 600));
            Assert.Equal("STRING_REWARD_PUSH_CHIP $ 10M", (string)reward._lblChips.text);
        }
    }

    // J10: in review mode (a Korean connection) the sign-up switch opens the terms first; agreeing to
    // both enables the main button, which leads on to the sign-up page.
    [Fact]
    public void J10_ReviewModeTermsLeadOnToSignUp()
    {
        WithSettings(() =>
        {
            using (var run = new ProgramRun())
            {
                dynamic popup = OpenLoginPopup(run);
                Assert.True((bool)run.Static("GlobalDefine", "isReview"));
                run.Click(popup.btn_MainSwitch);
                dynamic terms = popup.page_Agreement;
                Assert.True(run.Run(() => (bool)terms.gameObject.activeInHierarchy, 30));
                run.Run(() => false, 2);
                Assert.False((bool)popup.btn_Main.isEnabled);
                run.Click(terms.toggle_All_agree);
                Assert.True((bool)popup.btn_Main.isEnabled);
                run.Click(popup.btn_Main);
                Assert.True(run.Run(() => (bool)popup.page_SignUp.gameObject.activeInHierarchy && !(bool)terms.gameObject.activeInHierarchy, 60));
                Assert.True((bool)popup.page_SignUp.input_Phone.gameObject.activeSelf);
            }
        }, "STUB_COUNTRY", "KR");
    }

    // J11: the find-password page's button opens once the ID and e-mail pass their checks; the server
    // refuses an e-mail that is not the account's and sends the mail for the right one.
    [Fact]
    public void J11_FindPasswordMailsOnlyTheAccountsOwnEmail()
    {
        WithAccounts("ace77:queen12345:ace@example.com,king88:jack12345:king@example.com", () =>
        {
            using (var run = new ProgramRun())
            {
                dynamic popup = OpenLoginPopup(run);
                run.Click(popup.btn_FindPassword);
                dynamic page = popup.page_Password;
                Assert.True((bool)page.gameObject.activeInHierarchy);
                run.Run(() => false, 2);
                Assert.False((bool)popup.btn_Main.isEnabled);
                Type(page.input_UserID, "ace77");
                Type(page.input_Email, "king@example.com");
                Assert.True((bool)popup.btn_Main.isEnabled);
                run.Click(popup.btn_Main);
                Assert.True(run.RunUntilServerSaw("api_PasswordMail_get.asp?UserId=ace77&Email=king@example.com"));
                Assert.True(run.Run(() => (string)page.lbl_Warning_Email.text == run.Text("STRING_CHANGE_EMAIL_NOT_MATCH"), 100));

                Type(page.input_Email, "ace@example.com");
                run.Click(popup.btn_Main);
                Assert.True(run.Run(() => (bool)page.lbl_SendCompleteMsg.gameObject.activeSelf, 200));
                Assert.False((bool)page.objInputGroup.activeSelf);
            }
        });
    }

    // J13: the options' account tab changes the e-mail (another account's is refused) and the password,
    // the server keeps both, and logout clears the saved login and returns to the login screen.
    [Fact]
    public void J13_ChangeEmailAndPasswordAreKeptAndLogoutClearsTheLogin()
    {
        WithAccounts("player1:secret1:old@example.com,king88:jack12345:king@example.com", () =>
        {
            using (var run = new ProgramRun())
            {
                run.StartInLobby();
                dynamic account = OpenAccountTab(run);
                run.Click(ProgramRun.Field(account, "_btnChangeEMail"));
                dynamic change = null;
                Assert.True(run.Run(() => (change = run.Find("ChangeEmail")) != null, 30));
                run.Run(() => false, 2);
                Assert.Equal("old@example.com", (string)change._inputCurrentEmail.value);
                foreach (string email in new[] { "king@example.com", "new@example.com" })
                {
                    Type(change._inputNewEmail, email);
                    Type(change._inputConfirmEmail, email);
                    Assert.True((bool)change._btnChange.isEnabled);
                    run.Click(change._btnChange);
                    Assert.True(run.RunUntilServerSaw("api_UserEmail_set.asp?USN=1001&Email=" + email));
                    if (email.StartsWith("king"))
                    {
                        dynamic refused = null;
                        Assert.True(run.Run(() => (refused = LastPopup(run)) != null, 100));
                        Assert.Equal(run.Text("STRING_SIGNIN_ERROR_26"), (string)refused.lblMessage.text);
                        run.Click(refused.goButtons[0]);
                        Assert.True(run.Run(() => LastPopup(run) == null, 30));
                    }
                }
                Assert.True(run.Run(() => (string)run.Static("GlobalData", "GetDBLoginInfo").szEmail == "new@example.com", 100));
                Assert.Equal(run.Text("STRING_POPUP_EMAILCHANGE_ALERT_SUCCESSCHANGE"), (string)LastPopup(run).lblMessage.text);
                Assert.Equal("new@example.com", (string)run.Server.FindAccount("player1").Email);
                Assert.Equal("king@example.com", (string)run.Server.FindAccount("king88").Email);

                run.Click(ProgramRun.Field(account, "_btnChangePassword"));
                dynamic pw = null;
                Assert.True(run.Run(() => (pw = run.Find("ChangePassword")) != null, 30));
                run.Run(() => false, 2);
                Type(pw._inputOldPW, "secret1");
                Type(pw._inputNewPW, "newsecret12");
                Type(pw._inputConfirmPW, "newsecret12");
                run.Click(pw._btnChange);
                Assert.True(run.RunUntilServerSaw("packet 20485/24581"));
                dynamic done = null;
                Assert.True(run.Run(() => (done = LastPopup(run)) != null && (string)done.lblMessage.text == run.Text("STRING_CHANGE_PW_SUCCESS"), 100));
                Assert.Equal("newsecret12", run.Prefs("GetString", "pw"));
                Assert.Equal("newsecret12", (string)run.Server.FindAccount("player1").Password);
                run.Click(done.goButtons[0]);

                dynamic login = LogOut(run, account);
                Assert.False((bool)run.Prefs("HasKey", "LoginType"));
                Assert.False((bool)run.Prefs("HasKey", "pw"));
                // The next login refuses the old password and lets the new one in.
                dynamic popup = LoginPopup(run, login);
                popup.input_Id.value = "player1";
                popup.input_Pw.value = "secret1";
                run.Click(popup.btn_Main);
                dynamic box = null;
                Assert.True(run.Run(() => (box = LastPopup(run)) != null && (string)box.lblMessage.text == run.Text("STRING_LOGIN_PASSWORD"), 300));
                run.Click(box.goButtons[0]);
                run.Run(() => false, 5);
                popup.input_Pw.value = "newsecret12";
                run.Click(popup.btn_Main);
                Assert.True(run.Run(() => run.OpenScene == "Lobby", 600));
            }
        });
    }

    // J13: the password change's own checks (old one's length, letters and digits, 10-15 long, not the old
    // one, confirmed) each stop it with their message under their field, before anything is sent.
    [Fact]
    public void J13_ChangePasswordChecksStopBadEntriesBeforeSending()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            run.Click(ProgramRun.Field(OpenAccountTab(run), "_btnChangePassword"));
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
                // Selecting a field clears its warning; the button opens once none is left.
                Type(change._inputOldPW, c[0]);
                Type(change._inputNewPW, c[1]);
                Type(change._inputConfirmPW, c[2]);
                Assert.True((bool)change._btnChange.isEnabled);
                run.Click(change._btnChange);
                Assert.Equal(run.Text(c[4]), (string)((dynamic)ProgramRun.Field(change, c[3])).text);
            }
            run.Run(() => false, 30);
            Assert.False(run.ServerSaw("packet 20485/24581"));
            // Its cancel button closes it.
            run.Click(change._btnCancel);
            Assert.True(run.Run(() => run.Find("ChangePassword") == null, 30));
        }
    }

    // J13: an account that is to change its password gets the privacy notice at its lobby visit; cancel
    // closes it and the next login asks again; OK leaves the change panel without its cancel, and the new
    // password ends the asking.
    [Fact]
    public void J13_PasswordChangeMarkShowsThePrivacyNoticeUntilThePasswordIsChanged()
    {
        WithSettings(() =>
        {
            using (var run = new ProgramRun())
            {
                run.StartInLobby();
                dynamic change = null;
                Assert.True(CloseUntil(run, () => (change = run.Find("ChangePassword")) != null && (bool)change._objPrivacy.activeSelf, 600));
                Assert.True(run.RunUntilServerSaw("api_UserLoginClientInfo_set_V2.asp?USN=1001"));
                run.Click(change._objPrivacy.transform.Find("Btn_Cancel_Privacy"));
                Assert.True(run.Run(() => run.Find("ChangePassword") == null, 30));
                dynamic popup = LoginPopup(run, LogOut(run, OpenAccountTab(run)));
                popup.input_Id.value = "player1";
                popup.input_Pw.value = "secret1";
                run.Click(popup.btn_Main);
                Assert.True(CloseUntil(run, () => (change = run.Find("ChangePassword")) != null && (bool)change._objPrivacy.activeSelf, 900));
                run.Click(change._objPrivacy.transform.Find("Btn_OK_Privacy"));
                Assert.False((bool)change._objPrivacy.activeSelf);
                Assert.False((bool)change._btnCancel.gameObject.activeSelf);
                Type(change._inputOldPW, "secret1");
                Type(change._inputNewPW, "newsecret12");
                Type(change._inputConfirmPW, "newsecret12");
                run.Click(change._btnChange);
                Assert.True(run.Run(() => (string)run.Server.FindAccount("player1").Password == "newsecret12" && run.Find("ChangePassword") == null, 100));
                Assert.False((bool)run.Server.FindAccount("player1").PasswordChange);
            }
        }, "STUB_PASSWORD_CHANGE", "player1");
    }

    // J14: when the lobby connection drops (the server closes it) the client returns to the login
    // screen with the network error, and the login popup opens again.
    [Fact]
    public void J14_LobbyConnectionDropReturnsToLoginWithTheNetworkError()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            run.Run(() => false, 170);
            DropLobby(run);
            Assert.True(run.Run(() => run.OpenScene == "Login", 300));
            dynamic popup = null;
            Assert.True(run.Run(() => (popup = LastPopup(run)) != null && (string)popup.lblMessage.text == run.Text("STRING_POP_NETWORK_ERROR"), 100));
            run.Click(popup.goButtons[0]);
            // The login screen offers its buttons again; the login popup opens with the saved ID.
            dynamic login = null;
            Assert.True(run.Run(() => (login = run.Find("LoginScene")) != null && (bool)login.goBtnFulPot.activeSelf, 300));
            dynamic again = LoginPopup(run, login);
            Assert.Equal("player1", (string)again.input_Id.value);
        }
    }

    // J14: a drop just after the network changed (Wi-Fi to mobile data) shows the top view's reconnect
    // panel, which logs in again by force and reopens the lobby.
    [Fact]
    public void J14_DropAfterANetworkChangeReconnectsByForceAndReopensTheLobby()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            object lobby = run.Find("LobbyScene");
            PropertyInfo reach = run.EngineType("Application").GetProperty("internetReachability");
            reach.SetValue(null, Enum.Parse(reach.PropertyType, "ReachableViaCarrierDataNetwork"));
            run.Run(() => false, 10);
            DropLobby(run);
            Assert.True(run.Run(() => run.ServerSawCount("packet 20481/3") == 2, 300));
            Assert.NotNull(run.Find("ReconnectLobby"));
            Assert.Equal(1, run.Packets(20481, 3).Last()[10 + 80]);
            Assert.True(run.Run(() => run.OpenScene == "Lobby" && run.Find("LobbyScene") != null && !ReferenceEquals(run.Find("LobbyScene"), lobby), 300));
            Assert.NotNull(run.Server.FindAccount("player1").Session);
        }
    }

    // J14: a drop at a table just after the network changed shows the table's reconnect panel, which
    // logs in to the lobby again by force and rejoins the same table on its game server.
    [Fact]
    public void J14_DropAtATableAfterANetworkChangeRejoinsTheTable()
    {
        using (var run = new ProgramRun())
        {
            run.StartInLobby();
            // The hold'em tab's row of the 101 table: its play button joins.
            run.Press(run.LobbyTab(1));
            dynamic rows = run.Find("View_Main")._holdemListController.wrapper.transform;
            dynamic row = null;
            Assert.True(run.Run(() =>
            {
                for (int i = 0; i < (int)rows.childCount; i++)
                    if ((int)(row = rows.GetChild(i).GetComponent(run.Type("Item_Chanel"))).GetOptionNo() == 101 && (bool)rows.GetChild(i).GetChild(0).gameObject.activeSelf)
                        return true;
                return false;
            }, 300));
            run.Click(ProgramRun.Field(row, "_btn_PlayNow_default"));
            Assert.True(run.Run(() => run.OpenScene == "HoldemGame", 600));
            int joins = run.ServerSawCount("packet 17/1");
            PropertyInfo reach = run.EngineType("Application").GetProperty("internetReachability");
            reach.SetValue(null, Enum.Parse(reach.PropertyType, "ReachableViaCarrierDataNetwork"));
            run.Run(() => false, 10);
            DropLobby(run);
            Assert.True(run.Run(() => run.ServerSawCount("packet 20481/3") == 2 && run.ServerSawCount("packet 17/1") == joins + 1, 300));
            Assert.NotNull(run.Find("ReconnectGame"));
            Assert.Equal(1, run.Packets(20481, 3).Last()[10 + 80]);
            // MPCS_R_ConnectReq (17/1): the same table number as the first join.
            List<ushort> tables = run.Packets(17, 1).Select(pk => BitConverter.ToUInt16(pk, 18)).ToList();
            Assert.Equal(tables[0], tables[tables.Count - 1]);
            Assert.True(run.Run(() => run.OpenScene == "HoldemGame", 300));
        }
    }

    // ---- helpers ----

    static bool InitComplete(ProgramRun run)
    {
        dynamic login = run.Find("LoginScene");
        return login != null && (bool)ProgramRun.Field(login, "isInitComplete");
    }

    static dynamic LoginScreen(ProgramRun run)
    {
        run.Start();
        Assert.True(run.Run(() => InitComplete(run), 900));
        return run.Find("LoginScene");
    }

    static dynamic OpenLoginPopup(ProgramRun run)
    {
        return LoginPopup(run, LoginScreen(run));
    }

    // The login screen's login button opens the login popup.
    static dynamic LoginPopup(ProgramRun run, dynamic login)
    {
        run.Click(login.goBtnFulPot);
        dynamic popup = null;
        Assert.True(run.Run(() => (popup = run.Find("LoginPopup")) != null, 30));
        run.Run(() => false, 2);
        return popup;
    }

    // The lobby's options (the sub-menu's option button), account tab (its tab button).
    static dynamic OpenAccountTab(ProgramRun run)
    {
        dynamic options = run.OpenOptions();
        run.Run(() => false, 2);
        run.Click(options.transform.Find("Btn_Account"));
        dynamic account = ProgramRun.Field(options, "rightTab");
        Assert.True((bool)account.gameObject.activeInHierarchy);
        return account;
    }

    // The account tab's logout button: the login screen, once it offers its buttons again.
    static dynamic LogOut(ProgramRun run, dynamic account)
    {
        run.Click(ProgramRun.Field(account, "_btnLogout"));
        dynamic login = null;
        Assert.True(run.Run(() => run.OpenScene == "Login" && (login = run.Find("LoginScene")) != null && (bool)login.goBtnFulPot.activeSelf, 300));
        return login;
    }

    // Closes the open popups as a user does, every few frames until done holds: a message box by its OK
    // button, another popup by the back key (which closes the topmost).
    static bool CloseUntil(ProgramRun run, Func<bool> done, int maxFrames)
    {
        int frame = 0;
        return run.Run(() =>
        {
            if (done())
                return true;
            dynamic box = ++frame % 10 == 0 ? LastPopup(run) : null;
            if (box != null)
                run.Click(box.goButtons[0]);
            else if (frame % 10 == 0 && run.Find("PopupBase") != null)
                run.BackKey();
            return false;
        }, maxFrames);
    }

    // Typing into a field as NGUI does it: select, type, leave (the page checks the field on leaving).
    static void Type(dynamic input, string text)
    {
        input.isSelected = true;
        input.value = text;
        input.isSelected = false;
    }

    // The code the server stand-in mailed to this e-mail (null before it did).
    static string SentCode(ProgramRun run, string email)
    {
        dynamic codes = ((object)run.Server).GetType().Assembly.GetType("StubServer.JobsA").GetField("SentCodes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        return codes.ContainsKey(email) ? (string)codes[email] : null;
    }

    // The server stand-in closes its lobby connections, as a dropped network does.
    static void DropLobby(ProgramRun run)
    {
        object lobby = ProgramRun.Field(run.Server, "_lobby");
        var clients = (System.Collections.IList)ProgramRun.Field(lobby, "_clients");
        lock (clients)
        {
            foreach (object client in clients)
                ((System.Net.Sockets.TcpClient)client).Close();
        }
    }

    // The newest message box (CommonPopup) open.
    static dynamic LastPopup(ProgramRun run)
    {
        object popups = run.Find("PopupManager");
        if (popups == null)
            return null;
        dynamic all = ((object)((dynamic)popups).gameObject).GetType().Assembly.GetType("UnityEngine.Object")
            .GetMethod("FindObjectsOfType", new[] { typeof(Type) }).Invoke(null, new object[] { run.Type("CommonPopup") });
        dynamic last = null;
        foreach (dynamic p in all)
            last = p;
        return last;
    }

    // The method the message box's OK button runs.
    static string OkCallback(dynamic popup)
    {
        object type = ProgramRun.Field(popup, "_PopupType");
        var ok = (Delegate)type.GetType().GetField("eventMethodOk").GetValue(type);
        return ok.Method.Name;
    }

    // The last LMCS_LoginReq4 (20481/3): szID 51 bytes, then szPW 16 at body offset 51.
    static string LoginPacketId(ProgramRun run) { return ProgramRun.Ascii(run.Packets(20481, 3).Last(), 10, 51); }

    static void WithAccounts(string accounts, Action body) { WithSettings(body, "STUB_ACCOUNTS", accounts); }

    // Settings (name, value pairs) of the server and sign-in stand-ins for one run.
    static void WithSettings(Action body, params string[] settings)
    {
        for (int i = 0; i < settings.Length; i += 2)
            Environment.SetEnvironmentVariable(settings[i], settings[i + 1]);
        try
        {
            body();
        }
        finally
        {
            for (int i = 0; i < settings.Length; i += 2)
                Environment.SetEnvironmentVariable(settings[i], null);
        }
    }
}
