/*
 * Drives the forgotten-password form inside the login popup. When the ID or email field loses
 * focus it is validated locally and a warning is shown on failure. The main button is enabled only
 * when both fields are non-empty and have passed validation. Pressing it sends the ID, email, site
 * key, language and platform; success hides the inputs, shows the sent message and sets
 * isSended_FindPasswordMail, so the next press closes the panel after a delay instead of
 * resending. Field looks are changed by walking each input's child widgets three levels deep.
 */
using UnityEngine;
using System.Collections;

public class FindPassword : MonoBehaviour {

	public LoginPopup		_loginPopup;
	
	public UIInput_Event input_UserID;
	public UIInput_Event input_Email;
	
	public UILabel lbl_Warning_UserID;
	public UILabel lbl_Warning_Email;

	public GameObject	objInputGroup;
	public UILabel	lbl_SendCompleteMsg;

	public UIButton btn_Main;

	/// <summary>
	/// Input focused last: set on select, read by the one-argument ChangeChildsColorByState, and
	/// cleared after its deselect is handled.
	/// </summary>
	private UIInput _curSelection;

	public Color enableColor;
	public Color defaultColor;
	public Color disableColor;
	public Color errorColor;

	/// <summary>
	/// Updated only when that field loses focus; both must be true for the main button to be
	/// enabled.
	/// </summary>
	private bool isValidated_UserID		= false;
	private bool isValidated_Email		= false;

	/// <summary>
	/// Once true, OnClickFindPassword closes the panel instead of sending again; the delayed close
	/// sets it back to false.
	/// </summary>
	public bool isSended_FindPasswordMail = false;

	// Use this for initialization
	void Start () 
	{
		_loginPopup = (LoginPopup)PopupManager.Instance.GetPopupByType (PopupManager.Popup_Type.LOGIN_POPUP);

		initUIEvents ();
	}

	public void InitState()
	{
		ChangeChildsColorByState(input_UserID , false);
		ChangeChildsColorByState(input_Email , false);
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void OnClickFindPassword()
	{
		if(!isSended_FindPasswordMail)
			Req_FindPassword ();
		else{
			StartCoroutine("DelayAfter_ClosePassword");
		}
	}

	bool ValidatedCheck_ID(string strID)
	{
		// Stops at the first failure and writes its message to the ID warning: special characters
		// first, then length 4 to 16, then the ID pattern.
		if(Singleton<RegexManager>.Instance.IsValidated_Special(strID))
		{
			lbl_Warning_UserID.text = StringPack.GetString("STRING_SIGNIN_ERROR_30");
			return false;
		}
		if(!Singleton<RegexManager>.Instance.IsValidate_Range(strID , 4 , 16))
		{
			lbl_Warning_UserID.text = string.Format(StringPack.GetString("STRING_SIGNIN_ERROR_31") , 4 , 16);
			return false;
		}
		if(!Singleton<RegexManager>.Instance.IsValidated_UserID(strID))
		{
			lbl_Warning_UserID.text = string.Format(StringPack.GetString("STRING_SIGNIN_ID_ERROR_3"));
			return false;
		}
		return true;
	}

	bool ValidatedCheck_Email(string strEmail)
	{
		if(!Singleton<RegexManager>.Instance.IsValidated_Email(strEmail))
		{
			lbl_Warning_Email.text = StringPack.GetString("STRING_SIGNIN_ERROR_27");
			return false;
		}
		return true;
	}

	IEnumerator DelayAfter_ClosePassword()
	{
		// Closes the panel 0.3 seconds after the press, then clears the sent flag so a reopened
		// form sends again.
		yield return YieldCache.WaitForSeconds(0.3f);
		_loginPopup.CloseFindPassword ();
		isSended_FindPasswordMail = false;
	}

	public void Req_FindPassword()
	{
		// The main button shows loading until the success or failure callback clears it.
		_loginPopup.Loading_MainButton (true);
		isSended_FindPasswordMail = false;
		// Kept in str_curUserId and str_curEmail and inserted into the query as they are, without
		// escaping.
		str_curUserId = input_UserID.value;
		str_curEmail = input_Email.value;

		string strData = string.Format("UserId={0}&Email={1}&SiteKey={2}&LangType={3}&Platform={4}", 
		                               str_curUserId , 
		                               str_curEmail , 
		                               GlobalDefine.iSiteKey ,
		                               (int)GlobalDefine.eLanguage,
		                               GlobalDefine.iPlatform);

		string strUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_FindPassword, strData);
		DownManager.Add(EDownManagerType.API, strUrl, false, gameObject, "CBApiFindPassword", "CBApiFailFindPassword");
	}

	void CBApiFindPassword(CDownManagerItem json)
	{
		// Loading is cleared before parsing, so it is cleared even when the reply does not parse.
		_loginPopup.Loading_MainButton(false);

		string strJson = json.objDownloaded as string;
		Debug.Log(string.Format("CBApiAvatarChange => {0}", strJson));

		SimpleJSON.JSONNode data = SimpleJSON.JSONNode.Parse(strJson);	
		if (data == null)
			return;

		int iResult = data["ReturnCode"].AsInt;
		string strMsg = data["ReturnMsg"].Value;
	
		if (iResult == 0)
		{
			Debug.Log("Send Success");
			objInputGroup.gameObject.SetActive(false);
			lbl_SendCompleteMsg.gameObject.SetActive(true);
			isSended_FindPasswordMail = true;
		}
		else
		{
			// Code 12 is an ID mismatch and 13 an email mismatch, and each clears the other
			// field's warning. Any other nonzero code shows the server's ReturnMsg under both
			// fields.
			switch(iResult){
			case 12:
				lbl_Warning_UserID.text = StringPack.GetString("STRING_FORGOT_PASS_ID_NOMATCH");
				lbl_Warning_Email.text = "";
				break;
			case 13:
				lbl_Warning_Email.text = StringPack.GetString("STRING_CHANGE_EMAIL_NOT_MATCH");
				lbl_Warning_UserID.text = "";
				break;
			default:
				lbl_Warning_Email.text = strMsg;
				lbl_Warning_UserID.text = strMsg;
				break;
			}
		} 
	}

	void CBApiFailFindPassword()
	{
		Debug.Log(string.Format("CBApiFailAvatarChange"));
		_loginPopup.Loading_MainButton(false);
		// A network failure also removes the global loading indicator but sets no warning text.
		PopupManager.Instance.DeleteLoading ();
	}

	public void InitInput()
	{
		// Returns the form to its first state with inputs shown, the sent message hidden, fields
		// and warnings empty, and the inactive look; the validation flags and the sent flag are
		// left as they are.
		objInputGroup.gameObject.SetActive (true);
		lbl_SendCompleteMsg.gameObject.SetActive (false);

		input_UserID.value = string.Empty;
		lbl_Warning_UserID.text = string.Empty;

		input_Email.value = string.Empty;
		lbl_Warning_Email.text = string.Empty;

		str_curUserId = "";
		str_curEmail = "";
		InitState ();
	}
	#region INPUT EVENT SETTING
	void initUIEvents() 
	{
		// Both inputs share the same handlers; OnSelect tells them apart by the selected input's
		// GameObject name.
		input_UserID._onSubmit	+= OnSubmit_Input;
		input_UserID.onSelect 	+= OnSelect;

		input_Email._onSubmit	+= OnSubmit_Input;
		input_Email.onSelect	+= OnSelect;
	}

	public void OnSubmit_Input()
	{
		Debug.Log("OnSubmit_Input : " + UIInput.current.name);
	}

	private void OnSelect(bool isSelected)
	{
		if(isSelected)
		{
			_curSelection = UIInput.selection;

			ChangeChildsColorByState(true);

			switch(_curSelection.name)
			{
			case "input_UserID":
				lbl_Warning_UserID.text = "";
				break;
			case "input_Email":
				lbl_Warning_Email.text = "";
				break;
			}
		}

		// Acts only when a select was recorded first; a deselect with no selection is ignored.
		if(!isSelected && _curSelection != null)
		{
			Debug.Log("DeSelect _curSelection : " + _curSelection.name);
			ChangeChildsColorByState(false);

			switch(_curSelection.name)
			{
			case "input_UserID":
				isValidated_UserID = ValidatedCheck_ID(input_UserID.value);
				break;
			case "input_Email":
				isValidated_Email = ValidatedCheck_Email(input_Email.value);
				break;
			}

		// Checked again after every deselect. Example: a valid ID with an email that failed its
		// check leaves isValidated_Email false, so the collider is off and the button is disabled.
		if( input_UserID.value != ""
		   && input_Email.value != ""
		   && isValidated_UserID
		   && isValidated_Email)
		{
			btn_Main.GetComponent<BoxCollider>().enabled = true;
			btn_Main.SetState(UIButtonColor.State.Normal, false);
			btn_Main.isEnabled = true;
		}
		else
		{
			btn_Main.GetComponent<BoxCollider>().enabled = false;
			btn_Main.SetState(UIButtonColor.State.Disabled, false);
			btn_Main.isEnabled = false;
		}

			_curSelection = null;
		}	
	}
	#endregion

	#region Input State by Color
	/// <summary>
	/// Skips direct children whose name contains Warning. On leaving a field that has text, it
	/// keeps the large font and the visible check icon; an empty field gets font 20 and a hidden
	/// icon.
	/// </summary>
	private void ChangeChildsColorByState(bool isActive) {

		Color targetkColor = isActive? enableColor : defaultColor;

		foreach(Transform tr in _curSelection.transform){
			UIWidget curIcon = tr.GetComponent<UIWidget>();
			if(tr.name.Contains("Warning"))
				continue;
			curIcon.color = targetkColor;
			
			Debug.Log("curIcon name : " + curIcon.name);
			
			foreach(Transform tr_slash in curIcon.transform){
				UIWidget curSlash = tr_slash.GetComponent<UIWidget>();
				
				curSlash.color = targetkColor;
				
				foreach(Transform tr_check in curSlash.transform)
				{
					UIWidget curCheck = tr_check.GetComponent<UIWidget>();
					
					curCheck.color = targetkColor;

					if(!isActive && (_curSelection.value == null || _curSelection.value == ""))
					{
						_curSelection.label.fontSize = 20;
						curCheck.gameObject.SetActive(false);
					}
					else
					{
						_curSelection.label.fontSize = 32;	
						curCheck.gameObject.SetActive(true);
					}					
				}
			}
		}
	}

	/// <summary>
	/// Same walk on a given input, but inactive always uses font 20 and hides the check icons,
	/// whatever the input holds.
	/// </summary>
	private void ChangeChildsColorByState(UIInput curinput ,bool isActive) {
		
		Color targetkColor = isActive? enableColor : defaultColor;
		
		foreach(Transform tr in curinput.transform){
			UIWidget curIcon = tr.GetComponent<UIWidget>();
			if(tr.name.Contains("Warning"))
				continue;
			curIcon.color = targetkColor;
			
			Debug.Log("curIcon name : " + curIcon.name);
			
			foreach(Transform tr_slash in curIcon.transform){
				UIWidget curSlash = tr_slash.GetComponent<UIWidget>();
				
				curSlash.color = targetkColor;
				
				foreach(Transform tr_check in curSlash.transform)
				{
					UIWidget curCheck = tr_check.GetComponent<UIWidget>();
					
					curCheck.color = targetkColor;
					
					if(!isActive)
					{
						curinput.label.fontSize = 20;
						curCheck.gameObject.SetActive(false);
					}
					else
					{
						curinput.label.fontSize = 32;	
						curCheck.gameObject.SetActive(true);
					}					
				}
			}
		}
	}

	private void InputDisable(UIInput input_target)
	{
		// Applies disableColor to the same three levels without changing font size or check
		// visibility.
		foreach(Transform tr in input_target.transform){
			UIWidget curIcon = tr.GetComponent<UIWidget>();
			
			if(tr.name.Contains("Warning"))
				continue;
			curIcon.color = disableColor;
			
			Debug.Log("curIcon name : " + curIcon.name);
			
			foreach(Transform tr_slash in curIcon.transform){
				UIWidget curSlash = tr_slash.GetComponent<UIWidget>();

				curSlash.color = disableColor;
				
				foreach(Transform tr_check in curSlash.transform){
					UIWidget curCheck = tr_check.GetComponent<UIWidget>();
					
					curCheck.color = disableColor;
				}
			}
		}
	}
	
	#endregion 

	/// <summary>
	/// Written in Req_FindPassword and cleared in InitInput.
	/// </summary>
	string str_curUserId = "";
	string str_curEmail = "";
}
