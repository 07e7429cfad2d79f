// The host's part of MainScene for the account jobs (J1-J14): the login popup's pages as the prefab
// joins them, the login screen's buttons, the e-mail and password change popups' fields and buttons (with
// the password's privacy notice), the nickname popups' OK buttons, the profile's nickname button and its
// panel's close, the options' account buttons, and the reconnect panel of the lobby's top view and of the
// table UI.
using System.Reflection;
using UnityEngine;

public partial class PlayerHost
{
    partial void BuildAccount(GameObject[] __screens, GameObject[] __managers)
    {
        // The login screen's buttons.
        LoginScene scene = __screens[0].GetComponent<LoginScene>();
        foreach (string[] button in new[] { new[] { "goBtnGoogle", "OnClickGoogle" }, new[] { "goBtnFacebook", "OnClickFacebook" }, new[] { "goBtnFulPot", "OnClickFulpotLogin" },
            new[] { "goBtnGuest", "OnClickGuestLogin" }, new[] { "goBtnSigninWithApple", "OnClick_SigninWithApple" }, new[] { "goBtnGamecenter", "OnClickGameCenter" } })
            ((GameObject)typeof(LoginScene).GetField(button[0]).GetValue(scene)).AddComponent<UIButton>().onClick.Add(new EventDelegate(scene, button[1]));

        PopupManager popups = null;
        foreach (GameObject go in __managers)
            popups = popups ?? (PopupManager)go.GetComponent("PopupManager");
        LoginPopup login = (LoginPopup)popups._loginPopup;
        // The pages belong to this popup and share its main button.
        login.page_SignUp.loginPopup = login;
        login.page_Agreement.loginPopup = login;
        login.page_Password._loginPopup = login;
        login.page_SignUp.btn_MainButton = login.btn_Main;
        login.page_Agreement.btn_Main = login.btn_Main;
        login.page_Author.btn_Main = login.btn_Main;
        login.page_Password.btn_Main = login.btn_Main;
        // The SMS consent toggle stands on a row of its own, shown only in review mode.
        GameObject smsRow = new GameObject("row_smsConfirm");
        smsRow.transform.SetParent(login.page_SignUp.transform, false);
        login.page_SignUp.toggle_smsConfirm.transform.SetParent(smsRow.transform, false);
        // SignUp.OnSelect knows the e-mail field by this name.
        login.page_SignUp.input_Email.name = "input_email";

        // ChangeEmail.OnSelect knows its fields by these names; its button sends the change.
        ChangeEmail email = (ChangeEmail)popups._changeEmailPopup;
        email._inputCurrentEmail.name = "inputCurrentEmail";
        email._inputNewEmail.name = "inputNewEmail";
        email._inputConfirmEmail.name = "inputConfirmEmail";
        email._btnChange.onClick.Add(new EventDelegate(email, "OnClickChangeEmail"));

        // ChangePassword.OnSelect knows its fields by these names; its change button sends the change.
        ChangePassword password = (ChangePassword)popups._changePasswordPopup;
        password._inputOldPW.name = "inputOldPW";
        password._inputNewPW.name = "inputNewPW";
        password._inputConfirmPW.name = "inputConfirmPW";
        password._btnChange.onClick.Add(new EventDelegate(password, "OnClickChangePW"));
        // Its cancel button closes it; its privacy notice, hidden until asked for, takes OK or cancel.
        password._btnCancel.onClick.Add(new EventDelegate(password, "ClosePopup"));
        password._objPrivacy.SetActive(false);
        foreach (string handler in new[] { "OnClickOK_Privacy", "OnClickCancel_Privacy" })
            Part<UIButton>(password._objPrivacy, "Btn_" + handler.Substring(7)).onClick.Add(new EventDelegate(password, handler));

        // The nickname popups' OK buttons, the profile's button that opens its nickname change, that panel's close.
        Button(popups._firstNickNamePopup, "Btn_Ok", "OnClickOk");
        ProfilePopup profile = (ProfilePopup)popups._profilePopup;
        Button(profile, "Btn_ChangeNickName", "OnClick_ChangeNickName");
        Button(profile.changeNickName, "Btn_Ok", "OnClickOk");
        Button(profile.changeNickName, "Btn_Close", "OnClickClose");

        // The options' account tab: its buttons change the password and the e-mail and log out.
        OptionPopup options = (OptionPopup)popups._optionPopup;
        OptionPopup_RightTab account = (OptionPopup_RightTab)typeof(OptionPopup).GetField("rightTab", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(options);
        foreach (string[] button in new[] { new[] { "_btnChangePassword", "OnClickChangePassword" }, new[] { "_btnChangeEMail", "OnClickChangeEMail" }, new[] { "_btnLogout", "OnClickLogout" } })
            ((UIButton)typeof(OptionPopup_RightTab).GetField(button[0], BindingFlags.Instance | BindingFlags.NonPublic).GetValue(account)).onClick.Add(new EventDelegate(account, button[1]));

        // The lobby's top view and the table UI each hold the reconnect panel (both kinds; the panel
        // keeps the one for the scene it wakes in), hidden until a drop shows it.
        GameObject panel = Prefab("Reconnect", typeof(ReconnectLobby));
        panel.AddComponent<ReconnectGame>();
        panel.SetActive(false);
        GameObject viewManager = __screens[1].GetComponent<LobbyScene>().listChildPrefabModel[0].refPrefab;
        View_Top top = viewManager.GetComponent<ViewManager>().listChildPrefabModel[0].refPrefab.GetComponent<View_Top>();
        ReconnectPanel((ChildPrefabSystem)typeof(View_Top).GetField("_trReconnect", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(top), panel);
        GameObject gameUI = ((GameSceneManagerAddOn)__screens[2].GetComponent("GameSceneManagerAddOn")).listChildPrefabModel[0].refPrefab;
        ReconnectPanel(((GameUI)gameUI.GetComponent("GameUI")).trReconnect.gameObject.AddComponent<ChildPrefabSystem>(), panel);
    }

    static void ReconnectPanel(ChildPrefabSystem __system, GameObject __panel)
    {
        ChildPrefabSystem.ChildPrefabModel model = new ChildPrefabSystem.ChildPrefabModel();
        model.refPrefab = __panel;
        model.trsParent = __system.transform;
        __system.listChildPrefabModel.Add(model);
        __system.gameObject.SetActive(true);
    }
}
