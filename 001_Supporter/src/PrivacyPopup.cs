/// <summary>
/// 개인정보처리방침 Popup
/// </summary>
public class PrivacyPopup : PopupBase {

    #region []Action Override Func
    /// <summary>
    /// 확인 버튼
    /// </summary>
    public void OnClickOK() {
        // Closes this popup before opening the password change popup, so the two are not shown
        // together.
        ClosePopup();
        PopupManager.Instance.CreatePopup<ChangePassword>(PopupManager.Popup_Type.CHANGE_PASSWORD, PopupManager.Popup_ActionType.ScaleAction);
    }
    /// <summary>
    /// 취소 버튼
    /// </summary>
    public void OnClickCancel() {
        ClosePopup();
    }
    #endregion //[]Action Override Func

}
