/*
 * Drives the account tab of the options popup. Each time the tab is shown, it fills in the user's
 * ID, screen name, e-mail and client version, and decides which account buttons respond based on
 * the open scene and the login type. A once-per-second coroutine keeps the referral countdown
 * current and disables the referral button when time runs out. Button handlers open account
 * popups, request safe-box data, or log out and return to the login scene. This tab keeps no
 * persistent options, so its load and save overrides are empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class OptionPopup_RightTab : OptionPopup.ITab
{
    private OptionPopup _optionPopup = null;

    [SerializeField]
    private UILabel _lblUserID = null;

    [SerializeField]
    private UILabel _lblUserScreenName = null;

    [SerializeField]
    private UILabel _lblUserEMail = null;

    [SerializeField]
    private UILabel _lblReferralTime = null;

    [SerializeField]
    private UILabel _lblVersion = null;

    [SerializeField]
    private UIButton _btnLogout = null;

    [SerializeField]
    private UIButton _btnChangePassword = null;

    [SerializeField]
    private UIButton _btnChangeEMail = null;

    [SerializeField]
    private UIButton _btn_DailyLossLimit = null;

    [SerializeField]
    private UIButton _btn_Referral = null;

    // 옵션팝업 설정
    public void SetOptionPopup(OptionPopup optionPopup)
    {
        _optionPopup = optionPopup;
    }

    /// <summary>
    /// Refreshes the labels and button states every time the tab is shown, so changes made while it
    /// was hidden appear when it reopens.
    /// </summary>
    private void OnEnable()
    {
        _lblUserID.text = GlobalData.g_strID;
        _lblUserScreenName.text = GlobalData.GetDBLoginInfo().osNickName;
        _lblUserEMail.text = GlobalData.GetDBLoginInfo().szEmail;
        // The version label is the localized CLIENT_VERSION format filled with the version string,
        // followed directly by the server kind name with no separator.
        _lblVersion.text = string.Format(StringPack.GetString(StringPack.eStringName.CLIENT_VERSION), GlobalDefine.strVersion) + string.Format("{0}", GameManager.Instance.SimpleServerKindName());

        // Account buttons respond only in the lobby or with no open scene; in any other scene the
        // e-mail, password, loss-limit and logout buttons are all disabled.
        if (SceneManager.Instance._eOpenScene == SceneManager.eScene.Lobby || SceneManager.Instance._eOpenScene == SceneManager.eScene.None)
        {
            // Only the eLoginType_Calrivia login type can change e-mail and password. For other
            // types those two buttons are disabled, while the daily loss limit button stays
            // enabled but is drawn in the Disabled state.
            if (GlobalData.g_eLoginType == GlobalData.eLOGIN_TYPE.eLoginType_Calrivia)
            {
                _btnChangeEMail.enabled = true;
                _btnChangeEMail.SetState(UIButtonColor.State.Normal, true);
                _btnChangePassword.enabled = true;
                _btnChangePassword.SetState(UIButtonColor.State.Normal, true);
                _btn_DailyLossLimit.enabled = true;
                _btn_DailyLossLimit.SetState(UIButtonColor.State.Normal, true);
            }            
            else
            {
                _btnChangeEMail.enabled = false;
                _btnChangeEMail.SetState(UIButtonColor.State.Disabled, true);
                _btnChangePassword.enabled = false;
                _btnChangePassword.SetState(UIButtonColor.State.Disabled, true);

                _btn_DailyLossLimit.enabled = true;
                _btn_DailyLossLimit.SetState(UIButtonColor.State.Disabled, true);
            }

            _btnLogout.enabled = true;
            _btnLogout.SetState(UIButtonColor.State.Normal, true);

            // A positive remaining time starts the countdown coroutine, which then handles expiry
            // itself; zero or negative clears the label and disables the referral button at once.
            // Outside the lobby the referral button is left as it was.
            if (LobbyManager.Instance.ReferralRemainTime.Ticks > 0)
            {
                // 타이머 시작
                StartCoroutine("IETickReferral");

                _btn_Referral.enabled = true;
                _btn_Referral.SetState(UIButtonColor.State.Normal, true);
            }
            else
            {
                _lblReferralTime.text = "";

                _btn_Referral.enabled = false;
                _btn_Referral.SetState(UIButtonColor.State.Disabled, true);
            }
        }
        else
        {
            _btnChangeEMail.enabled = false;
            _btnChangeEMail.SetState(UIButtonColor.State.Disabled, true);
            _btnChangePassword.enabled = false;
            _btnChangePassword.SetState(UIButtonColor.State.Disabled, true);
            _btn_DailyLossLimit.enabled = false;
            _btn_DailyLossLimit.SetState(UIButtonColor.State.Disabled, true);

            _btnLogout.enabled = false;
            _btnLogout.SetState(UIButtonColor.State.Disabled, true);
        }
    }

    /// <summary>
    /// Updates the countdown once per second using a cached wait object; the loop has no exit and
    /// ends only when the coroutine is stopped.
    /// </summary>
    IEnumerator IETickReferral()
    {
        WaitForSeconds ws = YieldCache.WaitForSeconds(1.0f);
        while (true)
        {

            PrintReferralTime();
            yield return ws;
        }
    }

    void PrintReferralTime()
    {
        // This expiry check runs on every tick, so once the time reaches zero the label stays
        // blank and the button stays disabled.
        if (LobbyManager.Instance.ReferralRemainTime.Ticks <= 0)
        {
            _lblReferralTime.text = "";

            _btn_Referral.enabled = false;
            _btn_Referral.SetState(UIButtonColor.State.Disabled, true);
        } else
        {
            // Hours come from truncated TotalHours, so days roll into hours; e.g. 1 day 2 h 3 min
            // 4 s is 26.05 hours, truncated to 26, printing "26:03:04".
            _lblReferralTime.text = string.Format("{0:00}:{1:00}:{2:00}", (int)LobbyManager.Instance.ReferralRemainTime.TotalHours, LobbyManager.Instance.ReferralRemainTime.Minutes, LobbyManager.Instance.ReferralRemainTime.Seconds);
        } 
    }

    // 패스워드 변경 버튼 클릭
    public void OnClickChangePassword()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.CHANGE_PASSWORD, PopupManager.Popup_ActionType.ScaleAction);
    }

    // 이메일 변경 버튼 클릭
    public void OnClickChangeEMail()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        // UpdateNickName is added to the e-mail popup's close callback, so the e-mail label is
        // refreshed when that popup closes.
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.CHANGE_EMAIL, PopupManager.Popup_ActionType.ScaleAction).onCloseCallback += UpdateNickName;
    }

    //손실금액 변경 버튼 클릭
    public void OnClick_DailyLossLimit()
    {
        // A loading indicator is added before the loss-limit popup opens and the chip safe-box
        // data request goes out.
        PopupManager.Instance.AddLoading();
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.DAILYLOSS_CONFIG_POPUP,PopupManager.Popup_ActionType.ScaleAction);
        SendPacketManager.Send_LMCS_SafeBoxDataReq(ME_MoneyType.eChip);
    }

    //추천인 코드 입력
    public void OnClick_ReferralCode()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.REFERRAL_POPUP, PopupManager.Popup_ActionType.ScaleAction);
    }

    // 로그아웃 버튼 클릭
    public void OnClickLogout()
    {
        // The lobby scene receives InitLogOut before the session is cleared; DontRequireReceiver
        // means no error is raised if nothing on it handles the message.
        if(null != SceneManager.Instance && SceneManager.Instance._eOpenScene == SceneManager.eScene.Lobby)
            SceneManager.Instance._goOpenScene.SendMessage("InitLogOut", SendMessageOptions.DontRequireReceiver);

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        // LogOut runs before the scene switch, and BGM.Stop is passed to SetScene as its callback.
        Singleton<LoginProcess>.Instance.LogOut();
        SceneManager.Instance.SetScene(SceneManager.eScene.Login, 0, Singleton<AudioManager>.Instance.BGM.Stop);
    }

    public void UpdateNickName(PopupBase basePopup)
    {
        Debug.Log("OptionPopup_RightTab::UpdateNickName" + GlobalData.GetDBLoginInfo().szEmail);
        // Only the e-mail label is compared and rewritten, and only when the stored e-mail
        // differs; the screen-name label is not touched.
        if(false == _lblUserEMail.text.Equals(GlobalData.GetDBLoginInfo().szEmail))
        {
            _lblUserEMail.text = GlobalData.GetDBLoginInfo().szEmail;
        }
    }

    /// <summary>
    /// Empty: this tab has no stored options to load or save.
    /// </summary>
    public override void LoadOptionData()
    {
    }

    public override void SaveOptionData()
    {
    }
}
