using System;
using System.Reflection;
using Xunit;

// The start (J1-J3): the program from its first scene, as the README's command runs it, against the
// server stand-in (default account player1:secret1).
public class StartTests : IDisposable
{
    readonly ProgramRun _run = new ProgramRun();

    public void Dispose()
    {
        _run.Dispose();
    }

    [Fact]
    public void FirstStartReachesTheLoginScreenWithItsButtons()
    {
        _run.Start();
        dynamic login = null;
        FieldInfo initComplete = _run.Type("LoginScene").GetField("isInitComplete", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.True(_run.Run(() => (login = _run.Find("LoginScene")) != null && (bool)initComplete.GetValue((object)login), 900));
        Assert.Equal("Login", _run.OpenScene);
        Assert.True(login.goBtnFulPot.activeSelf);
        Assert.True(login.goBtnGoogle.activeSelf);
        Assert.True(login.goBtnFacebook.activeSelf);
        Assert.False(login.goBtnGamecenter.activeSelf);
    }

    [Fact]
    public void SavedIdLoginReachesTheLobbyWithTheServersAccount()
    {
        _run.SaveIdLogin("player1", "secret1");
        _run.Start();
        Assert.True(_run.Run(() => _run.OpenScene == "Lobby", 1200));
        Assert.NotNull(_run.Find("LobbyScene"));
        Assert.Equal("player1", (string)_run.Static("GlobalData", "g_strID"));
        Assert.Equal("player1", (string)_run.Static("GlobalData", "GetDBLoginInfo").osNickName);
    }

    // J9: a saved password the server no longer takes brings the password error, clears the saved
    // login and shows the login buttons again.
    [Fact]
    public void StaleSavedPasswordBringsThePasswordErrorAndTheLoginButtons()
    {
        _run.SaveIdLogin("player1", "wrong");
        _run.Start();
        dynamic popup = null;
        Assert.True(_run.Run(() => (popup = _run.Find("CommonPopup")) != null, 900));
        Assert.Equal("STRING_LOGIN_PASSWORD", (string)popup.lblMessage.text);   // the string table's text: its key
        Assert.NotEqual("Lobby", _run.OpenScene);
        Assert.False((bool)_run.Prefs("HasKey", "LoginType"));
        Assert.False((bool)_run.Prefs("HasKey", "pw"));
        dynamic login = _run.Find("LoginScene");
        Assert.True(login.goBtnFulPot.activeSelf);
        Assert.True(login.goBtnGoogle.activeSelf);
        // Its OK button (the box's first) closes it.
        _run.Click(popup.goButtons[0]);
        Assert.True(_run.Run(() => _run.Find("CommonPopup") == null, 30));
    }
}
