/*
 * Popup form that lets the user replace the email stored for the account. Init runs on both Start
 * and OnEnable. It fills in the current email from the login info, clears the new and confirm
 * fields and all warnings, and connects the three inputs to OnSelect. OnSelect clears a field's
 * warning when the field gets focus, checks its email format when focus leaves, and then decides
 * whether the change button can be used. OnClickChangeEmail requires the new and confirm fields to
 * match, then queues a web API request. Its success callback writes the new email back into the
 * login info and closes the popup.
 */
using UnityEngine;
using SimpleJSON;

public class ChangeEmail : PopupBase
{
    public UIInput_Event _inputCurrentEmail;
    public UILabel _lblCurrentWarning;
    public UIInput_Event _inputNewEmail;
    public UILabel _lblNewWarning;
    public UIInput_Event _inputConfirmEmail;
    public UILabel _lblConfirmWarning;
    public UIButton _btnChange;

    /// <summary>
    /// Input that had focus at the last select event. It is set on focus and cleared on blur, so a
    /// blur with no recorded focus is ignored.
    /// </summary>
    UIInput _curSelection;

    const int CONDITION_OLD = 0x01;
    const int CONDITION_NEW = 0x01 << 1;
    const int CONDITION_CONFIRM = 0x01 << 2;
    private int _iCondition;

    protected override void Start()
    {
        Init();
        base.Start();
    }

    protected override void OnEnable()
    {
        Init();
        base.OnEnable();
    }

    private void Init()
    {
        // Filled from the stored login info every time the popup is enabled, so reopening the
        // popup discards earlier edits.
        _inputCurrentEmail.value = GlobalData.GetDBLoginInfo().szEmail;
        _inputNewEmail.value = string.Empty;
        _inputConfirmEmail.value = string.Empty;

        _inputCurrentEmail.onSelect = OnSelect;
        _inputNewEmail.onSelect = OnSelect;
        _inputConfirmEmail.onSelect = OnSelect;

        _lblCurrentWarning.text = string.Empty;
        _lblNewWarning.text = string.Empty;
        _lblConfirmWarning.text = string.Empty;
        _iCondition = 0x00;

        UpdateButtonState();
    }

    private void OnSelect(bool isSelected)
    {
		if(isSelected)
		{
			_curSelection = UIInput.selection;
			Debug.Log("Select _curSelection : " + _curSelection.name);
			// Cases match GameObject names. An input whose name matches no case has no effect
			// here.
			switch(_curSelection.name)
			{
			case "inputCurrentEmail":
                _lblCurrentWarning.text = "";
				break;
			case "inputNewEmail":
                _lblNewWarning.text = "";
				break;
			case "inputConfirmEmail":
                _lblConfirmWarning.text = "";
				break;
			}
		}


		// This is not an else branch. A blur arrives with isSelected false and acts on the input
		// remembered at focus; if no focus was recorded, nothing happens.
		if(isSelected == false && _curSelection != null)
		{
			Debug.Log("DeSelect _curSelection : " + _curSelection.name);
			switch(_curSelection.name)
			{
			case "inputCurrentEmail":
				// Only the email format is checked. A bad value sets the warning, and that warning
				// keeps the change button disabled.
				if(Singleton<RegexManager>.Instance.IsValidated_Email(_inputCurrentEmail.value) == false)
				{
					_lblCurrentWarning.text = StringPack.GetString("STRING_SIGNIN_ERROR_27");
				}
				break;
			case "inputNewEmail":
				if(Singleton<RegexManager>.Instance.IsValidated_Email(_inputNewEmail.value) == false)
				{
					_lblNewWarning.text = StringPack.GetString("STRING_SIGNIN_ERROR_27");
				}
				break;
			case "inputConfirmEmail":
				if(Singleton<RegexManager>.Instance.IsValidated_Email(_inputConfirmEmail.value) == false)
				{
					_lblConfirmWarning.text = StringPack.GetString("STRING_SIGNIN_ERROR_27");
				}
				break;
			}

			_curSelection = null;
			UpdateButtonState();
		}
    }

    /// <summary>
    /// The button is usable only when all three warnings are empty and both the new and confirm
    /// fields have text. For example, a blank confirm field disables it even with no warnings. The
    /// collider and isEnabled change together with the visual state so that a disabled button also
    /// stops taking clicks.
    /// </summary>
    private void UpdateButtonState()
    {
        if(_lblCurrentWarning.text != "" || _lblConfirmWarning.text != "" || _lblNewWarning.text != "" || _inputNewEmail.value == "" || _inputConfirmEmail.value == "")
        {
            _btnChange.SetState(UIButtonColor.State.Disabled, false);
            _btnChange.GetComponent<BoxCollider>().enabled = false;
            _btnChange.isEnabled = false;
        }
        else
        {
            _btnChange.SetState(UIButtonColor.State.Normal, true);
            _btnChange.GetComponent<BoxCollider>().enabled = true;
            _btnChange.isEnabled = true;
        }
    }

    /// <summary>
    /// Ordinal, case-sensitive comparison, so two addresses that differ only in letter case count
    /// as a mismatch.
    /// </summary>
    bool IsEqualsInput()
    {
        bool bIsEquals = true;

        if(_inputNewEmail.value.Equals(_inputConfirmEmail.value) == false)
            bIsEquals = false;

        return bIsEquals;
    }

    public void OnClickChangeEmail()
    {
        // A mismatch shows a warning but does not call UpdateButtonState, so the button stays
        // enabled for another try after editing.
        if(IsEqualsInput() == false)
        {
            _lblConfirmWarning.text = StringPack.GetString("STRING_CHANGE_EMAIL_NOT_MATCH");
            return;
        }

        _lblCurrentWarning.text = "";
        _lblNewWarning.text = "";
        _lblConfirmWarning.text = "";

        // Values go into the query string as typed; for example, user 42 with new email x gives
        // USN=42&Email=x.
        string strParam = string.Format("USN={0}&Email={1}", GlobalData.g_iMyUserNo, _inputNewEmail.value);
        string strUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_UserEmail_Set, strParam);
        // The request runs asynchronously. Its result reaches CBApiUserEmailSet or
        // CBApiFailUserEmailSet on this GameObject by method name, so those names must not change.
        DownManager.Add(EDownManagerType.API, strUrl, false, gameObject, "CBApiUserEmailSet", "CBApiFailUserEmailSet");
    }

    private void CBApiUserEmailSet(CDownManagerItem json)
    {
        // The downloaded object is expected to be a string; the as cast gives null for any other
        // type.
        string jsonString = json.objDownloaded as string;

        Debug.Log(string.Format("CBApiPlayerList => {0}", jsonString ));
        JSONNode jNode = JSONNode.Parse(jsonString);
        // If the response cannot be parsed, the loading indicator is removed and the popup stays
        // open with nothing changed.
        if( jNode == null )
        {
            PopupManager.Instance.DeleteLoading();
            return;
        }

        // ReturnCode chooses the outcome: 0 succeeds, 11 and 12 each show a specific localized
        // message, and any other value is shown with its number.
        int iRetCode = jNode["ReturnCode"].AsInt;
        
        if(iRetCode == 0)
        {
            // The login info changes only after the server returns success, so later Init calls
            // fill in the new address.
            GlobalData.GetDBLoginInfo().szEmail = _inputNewEmail.value;
            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_POPUP_EMAILCHANGE_ALERT_SUCCESSCHANGE"), null, PopupManager.E_PopupIdx.ePopupIdx_Ok);
            ClosePopup();
        }
        else if (iRetCode == 11) //이메일 확인 불가
        {
            //실패
            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SIGNIN_ERROR_27"), null, PopupManager.E_PopupIdx.ePopupIdx_Ok);
        }
        else if (iRetCode == 12) // 변경하는 email 중복
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SIGNIN_ERROR_26"), null, PopupManager.E_PopupIdx.ePopupIdx_Ok);
        }
        else
        { // 알려지지 않은 에러 
            // An unknown code is passed as the format argument of the common error string; for
            // example, code 7 is shown as 7.
            PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), iRetCode), null, PopupManager.E_PopupIdx.ePopupIdx_Ok);
        }
    }

    public void CBApiFailUserEmailSet(CDownManagerItem json)
    {

    }
}
