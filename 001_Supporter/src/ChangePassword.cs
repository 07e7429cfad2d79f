/*
 * Popup form for changing the account password, given the old one. Init runs from both Start and
 * OnEnable. It empties all three fields, sets placeholder text for the new and confirm fields,
 * clears the warnings and connects OnSelect to every input. OnSelect clears a warning on focus,
 * runs a special-character check on blur for the new and confirm fields, and then updates the
 * change button. OnClickChangePW checks length, pattern and match rules in order, stops at the
 * first failure, and sends a password change packet when every rule passes. A privacy panel can
 * also be shown; accepting it hides the cancel button and moves the change button.
 */
using UnityEngine;

public class ChangePassword : PopupBase
{
    public UIInput_Event _inputOldPW;
    public UILabel _lblOldWarning;
    public UIInput_Event _inputNewPW;
    public UILabel _lblNewWarning;
    public UIInput_Event _inputConfirmPW;
    public UILabel _lblConfirmWarning;
    public UIButton _btnChange;
    public UIButton _btnCancel;

    private UIInput _curSelection;

    const int CONDITION_OLD = 0x01;
    const int CONDITION_NEW = 0x01 << 1;
    const int CONDITION_CONFIRM = 0x01 << 2;

    [Header("PrivacyPopup")]
    public GameObject _objPrivacy;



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
        _inputOldPW.value = string.Empty;
        _inputNewPW.value = string.Empty;
        _inputConfirmPW.value = string.Empty;
        _inputNewPW.defaultText = StringPack.GetString("STRING_SIGN_PASSWORD1");
        _inputConfirmPW.defaultText = StringPack.GetString("STRING_SIGN_PASSWORD2");

        _inputOldPW.onSelect = OnSelect;
        _inputNewPW.onSelect = OnSelect;
        _inputConfirmPW.onSelect = OnSelect;

        _lblOldWarning.text = string.Empty;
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
			switch(_curSelection.name)
			{
			case "inputOldPW":
                _lblOldWarning.text = "";
				break;
			case "inputNewPW":
                _lblNewWarning.text = "";
				break;
			case "inputConfirmPW":
                _lblConfirmWarning.text = "";
				break;
			}
		}


		// Only the new and confirm fields are checked on blur. The old field has no case here, so
		// its warning is set only by OnClickChangePW.
		if(isSelected == false && _curSelection != null)
		{
			Debug.Log("DeSelect _curSelection : " + _curSelection.name);
			switch(_curSelection.name)
			{
			case "inputNewPW":
				// A true result from IsValidated_Special sets the warning, which is the opposite
				// sense of the email format checks.
				if(Singleton<RegexManager>.Instance.IsValidated_Special(_inputNewPW.value) == true)
				{
                    _lblNewWarning.text = StringPack.GetString("STRING_SIGNIN_PW_ERROR_3");
				}
				break;
			case "inputConfirmPW":
				if(Singleton<RegexManager>.Instance.IsValidated_Special(_inputConfirmPW.value) == true)
				{
                    _lblConfirmWarning.text = StringPack.GetString("STRING_SIGNIN_PW_ERROR_3");
				}
				break;
			}

			_curSelection = null;
			UpdateButtonState();
		}
    }

    private void UpdateButtonState()
    {
        // The old field's text is not part of this rule, so an empty old field still leaves the
        // button enabled; the length check in OnClickChangePW then stops the request.
        if(_lblOldWarning.text != "" || _lblConfirmWarning.text != "" || _lblNewWarning.text != "" || _inputNewPW.value == "" || _inputConfirmPW.value == "")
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

    bool IsEqualsInput()
    {
        bool bIsEquals = true;

        if(_inputNewPW.value.Equals(_inputConfirmPW.value) == false)
            bIsEquals = false;

        return bIsEquals;
    }

    public void OnClickChangePW()
    {
        // The old password must be 4 to 16 characters inclusive; for example, 3 or 17 characters
        // stops here.
        if(_inputOldPW.value.Length < 4 || _inputOldPW.value.Length > 16)
        {
            _lblOldWarning.text = StringPack.GetString("STRING_SIGNIN_PW_ERROR_3");
            return;
        }

		// The new password is checked against the pattern first, then IsValidate_Range with bounds
		// 10 and 15, then it must differ from the old one. The first failure sets a warning and
		// returns.
		if(Singleton<RegexManager>.Instance.IsValidated_Password(_inputNewPW.value) == false)
        {
            _lblNewWarning.text = StringPack.GetString("STRING_SIGNIN_PW_ERROR_3");
            return;
        }
		if(Singleton<RegexManager>.Instance.IsValidate_Range(_inputNewPW.value, 10, 15) == false)
        {
            _lblNewWarning.text = StringPack.GetString("STRING_SIGNIN_PW_ERROR_3");
            return;
        }

		if(_inputNewPW.value.Equals(_inputOldPW.value) == true)
        {
            _lblNewWarning.text = StringPack.GetString("STRING_SIGN_CHANGE_PW_FAIL");
            return;
        }

        // The match check comes last, so the mismatch warning appears only after the new password
        // itself passes.
        if(IsEqualsInput() == false)
        {
            _lblConfirmWarning.text = StringPack.GetString("STRING_CHANGE_PW_NOT_MATCH");
            return;
        }

        _lblOldWarning.text = "";
        _lblNewWarning.text = "";
        _lblConfirmWarning.text = "";

        // Sent as a packet rather than a web request; nothing in this class handles the reply.
        SendPacketManager.Send_LMCS_PasswordChangeReq(_inputOldPW.value, _inputNewPW.value);
    }

    /// <summary>
    /// Empty override, so the escape key triggers no action from this popup.
    /// </summary>
    public override void RunEscapeKeyEvent()
    {
    }
    //개인정보 동의 팝업
    public void PrivacyPopup()
    {
        _objPrivacy.SetActive(true);
    }

    public void OnClickOK_Privacy()
    {
        _objPrivacy.SetActive(false);
        _btnCancel.gameObject.SetActive(false);
        // With the cancel button hidden, the change button is moved to a fixed local position.
        _btnChange.transform.localPosition = new Vector3(0 ,-196, 0);
    }

    public void OnClickCancel_Privacy()
    {
        // Declining privacy consent closes the whole popup, not just the panel.
        ClosePopup();
    }
}
