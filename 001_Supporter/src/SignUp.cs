/*
 * Runs a sign-up form: each input reports focus changes to OnSelect, which clears warnings on
 * select and, on deselect, validates the value locally and, for ID and nickname, asks the server
 * whether it is free. Accepted values are cached in the _str fields, and only those cached values
 * are posted. Email takes three round trips: OnClickVerification checks availability, CBApiEmail
 * asks for an auth mail, CBApiValidateEmail starts a countdown, and OnClickValidate then checks
 * the typed code. After most server answers, UpdateCreateAccountBtn turns the cached fields into a
 * bit mask that enables the main button. OnClickCreateAccount posts everything, and
 * CBApiCreateAccount either logs in or turns the return code into a message.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Text;
using System;
using SimpleJSON;
using System.Linq;
using syviTia;

public class SignUp : MonoBehaviour 
{
	/// <summary>
	/// The third member is given the same underlying value as the first, so the two compare equal
	/// and cannot both appear as separate switch cases.
	/// </summary>
	public enum eSignInType {eSignInType_Fulpot, eSignInType_ETC, eSignInType_Calrivia = eSignInType_Fulpot}

	eSignInType _eType;

	/// <summary>
	/// Used only by OnAuthorization, which hands control to this popup after a successful sign-up
	/// when the login callback asks for authorization.
	/// </summary>
	public LoginPopup		loginPopup;

	////메인 UI 셋팅
	[Header("Main UI")]

	public UIInput_Event	input_UserID;
	/// <summary>
	/// OnSelect tells these inputs apart by GameObject name, so the scene object names must match
	/// the string case labels there for the per-field handling to run.
	/// </summary>
	public UIInput_Event	input_ScreenName;
	public UIInput_Event	input_Password;
	public UIInput_Event	input_ConfirmPw;
	public UIInput_Event	input_Email;
	public UIInput_Event	input_ValidateCode;
	public UIInput_Event	input_Phone;
	public UIToggle			toggle_smsConfirm;
	public UIButton			btn_MainButton;

	//경고문구 UI,배경
	[Header("Warning Labels")]
	public UILabel			lbl_Warning_UserID;
	/// <summary>
	/// Cleared when the matching field gains focus and filled by the deselect validators or the
	/// server callbacks when a value is rejected.
	/// </summary>
	public UILabel			lbl_Warning_ScreenName;
	public UILabel			lbl_Warning_Password;
	public UILabel			lbl_Warning_ConfirmPw;
	public UILabel			lbl_Warning_Email;
	public UILabel			lbl_Warning_ValidateCode;
	public UILabel			lbl_Warning_Phone;

	[Header("Verification UI")]
	public UIButton			btn_Verification;
	public UIButton			btn_Reset;
	public UIButton			btn_ValidateCodeConfirm;
	/// <summary>
	/// Shows the time left on the TimerManager entry created in OnValidateEmail, refreshed once a
	/// second by IEEmalAuthTimer.
	/// </summary>
	public UILabel			lbl_WaitTime;
	/// <summary>
	/// Hidden in OnEnable and shown only after CBApiValidateCode accepts the code.
	/// </summary>
	public UISprite			spr_Complete;

	/// <summary>
	/// Remembers the focused input between the select and deselect events, so the deselect branch
	/// knows which field lost focus. It is reset to null after each deselect.
	/// </summary>
	UIInput					_curSelection = null;
	/// <summary>
	/// Colors applied by the recolor helpers: enable while focused or accepted, default when idle,
	/// disable for locked inputs, error for rejected non-empty values.
	/// </summary>
	public Color			enableColor;
	public Color			defaultColor;
	public Color			disableColor;
	public Color			errorColor;


	/// <summary>
	/// Set only after the server confirms the email is free, or after it accepts the code. An empty
	/// value means "not accepted" and leaves that bit clear in UpdateCreateAccountBtn.
	/// </summary>
	string 					_strEmail = string.Empty;
	string					_strCode = string.Empty;

	/// <summary>
	/// Like the email and code, these hold only values that passed every check; a failed check
	/// resets them to empty rather than keeping the old value.
	/// </summary>
	string					_strID = string.Empty;
	string					_strPW = string.Empty;
	string					_strNickName = string.Empty;
	string 					_strPhone = string.Empty;

	public String strID { get { return _strID; } set { _strID = value; } }

	float 					_fTime = 0f;
	/// <summary>
	/// Id returned by TimerManager for the current auth-mail countdown. It is replaced each time a
	/// mail is sent, so a resend restarts the count.
	/// </summary>
	int 					_iTimerID = 0;
	/// <summary>
	/// Gates the label refresh in IEEmalAuthTimer. It turns off on expiry, on a confirmed code and
	/// in InitInput.
	/// </summary>
	bool 					_isTimeProcess = false;

	/// <summary>
	/// Set once an auth mail is sent. After that, focusing the email field no longer brings back
	/// the verification button, and only InitInput clears it.
	/// </summary>
	bool					isOnValidate = false;
	bool					_isAgentCodeSuccess = true;

	/// <summary>
	/// Lifetime handed to TimerManager.AddTimeIDNow for each auth mail; the remaining time is read
	/// back as total seconds.
	/// </summary>
	const uint AUTH_TIME = 300;
	// Use this for initialization
	void Start () 
	{
		// Handlers are attached here, not in OnEnable. Start runs once per component, so the +=
		// subscriptions are not stacked when the panel is re-enabled.
		initUIEvents ();
	}

	/// <summary>
	/// Clears only the cached values, not the widgets; InitInput resets the widgets, and OnEnable
	/// calls this one.
	/// </summary>
	void initStr()
	{
		_strEmail = string.Empty;
		_strCode = string.Empty;

		_strID = string.Empty;
		_strPW = string.Empty;
		_strNickName = string.Empty;
		_strPhone = string.Empty;
	}

	void OnEnable()
	{
		initStr ();
		// Starts the once-a-second countdown loop by name; the loop reschedules itself at the end
		// of each tick.
		StartCoroutine ("IEEmalAuthTimer");

		// Added here and removed in OnDisable, so the create handler is attached once per enabled
		// period instead of piling up.
		EventDelegate.Add(btn_MainButton.onClick, OnClickCreateAccount);

		//인증완료
		spr_Complete.gameObject.SetActive(false);
	}

	void OnDisable()
	{
		EventDelegate.Remove(btn_MainButton.onClick, OnClickCreateAccount);
	}

	void initUIEvents ()
	{
		// The submit handler only logs; validation is driven by focus loss through OnSelect.
		input_UserID._onSubmit += OnSubmit_Input;
		input_UserID.onSelect += OnSelect;

		input_ScreenName._onSubmit += OnSubmit_Input;
		input_ScreenName.onSelect += OnSelect;

		input_Password._onSubmit  += OnSubmit_Input;
		input_Password.onSelect += OnSelect;

		input_ConfirmPw._onSubmit  += OnSubmit_Input;
		input_ConfirmPw.onSelect += OnSelect;

		input_Email._onSubmit  += OnSubmit_Input;
		input_Email.onSelect += OnSelect;

		input_ValidateCode._onSubmit  += OnSubmit_Input;
		input_ValidateCode.onSelect += OnSelect;

		input_Phone._onSubmit  += OnSubmit_Input;
		input_Phone.onSelect += OnSelect;

		EventDelegate.Add (btn_Verification.onClick, OnClickVerification);
		EventDelegate.Add (btn_ValidateCodeConfirm.onClick, OnClickValidate);
		EventDelegate.Add (btn_Reset.onClick, OnClickReset);
		// When the GlobalDefine mode flag is set, the form uses phone and SMS consent in place of
		// email and code. UpdateCreateAccountBtn uses a smaller mask for the same flag.
		if (GlobalDefine.isReview)
		{
			input_Phone.gameObject.SetActive(true);
			toggle_smsConfirm.transform.parent.gameObject.SetActive(true);

			input_Email.gameObject.SetActive(false);
			input_ValidateCode.gameObject.SetActive(false);
		}
		else
		{
			input_Phone.gameObject.SetActive(false);
			toggle_smsConfirm.transform.parent.gameObject.SetActive(false);

			input_Email.gameObject.SetActive(true);
			input_ValidateCode.gameObject.SetActive(true);
		}
		

		//언어팩 적용
		input_UserID.defaultText = StringPack.GetString("STRING_SIGN_ID1");
		// OnSelect's recolor helper compares the label text with this placeholder to blank it when
		// the field is highlighted.
		input_ScreenName.defaultText = StringPack.GetString("STRING_SIGN_ID2");
		input_Password.defaultText = StringPack.GetString("STRING_SIGN_PASSWORD1");
		input_ConfirmPw.defaultText = StringPack.GetString("STRING_SIGN_PASSWORD2");
		input_Email.defaultText = StringPack.GetString("STRING_LOGIN_FIELD_EMAIL");
		input_ValidateCode.defaultText = StringPack.GetString("STRING_LOGIN_FIELD_VALIDATION_CODE");
		input_Phone.defaultText = StringPack.GetString("STRING_SIGN_PHON");
	}

	/// <summary>
	/// Returns every widget, warning, colour and verification control to its first state. It does
	/// not touch the cached _str values, which only initStr clears.
	/// </summary>
	public void InitInput()
	{
		input_UserID.value = string.Empty;
		lbl_Warning_UserID.text = string.Empty;
		ChangeChildsColorByState (input_UserID, false);

		input_ScreenName.value = string.Empty;
		lbl_Warning_ScreenName.text = string.Empty;
		ChangeChildsColorByState (input_ScreenName, false);

		input_Password.value = string.Empty;
		lbl_Warning_Password.text = string.Empty;
		ChangeChildsColorByState (input_Password, false);

		input_ConfirmPw.value = string.Empty;
		lbl_Warning_ConfirmPw.text = string.Empty;
		ChangeChildsColorByState (input_ConfirmPw, false);

		input_Phone.value = string.Empty;
		lbl_Warning_Phone.text = string.Empty;
		ChangeChildsColorByState (input_Phone, false);

		input_Email.value = string.Empty;
		// Turns back on the colliders that CBApiValidateCode switched off to lock a verified email
		// and code.
		input_Email.GetComponent<BoxCollider>().enabled = true;
		ChangeChildsColorByState (input_Email, false);
		lbl_Warning_Email.text = string.Empty;

		input_ValidateCode.value = string.Empty;
		ChangeChildsColorByState (input_ValidateCode, false);
		input_ValidateCode.GetComponent<BoxCollider>().enabled = true;
		lbl_Warning_ValidateCode.text = string.Empty;



		btn_Reset.gameObject.SetActive(false);
		btn_ValidateCodeConfirm.gameObject.SetActive(false);
		btn_Verification.gameObject.SetActive(false);

		// Stops only the label refresh; the TimerManager entry itself is left alone.
		_isTimeProcess = false;
		lbl_WaitTime.gameObject.SetActive (false);
		// The code field stays locked until OnValidateEmail unlocks it after an auth mail has been
		// sent.
		InputDisable (input_ValidateCode);
		isOnValidate = false;
		btn_Verification.gameObject.SetActive (false);
	}

	public void OnSubmit_Input()
	{
		Debug.Log("OnSubmit_Input : " + UIInput.current.name);
	}

	void OnSelect(bool isSelected)
	{
		if (isSelected) {
			// UIInput.selection is the input that just took focus; the parameterless recolor
			// helper then works on it.
			_curSelection = UIInput.selection;
			ChangeChildsColorByState (true);
			// Selecting a field clears its warning. The email and code cases also show their
			// action buttons.
			switch (_curSelection.name) 
			{
			case "input_UserID":
				lbl_Warning_UserID.text = "";
				break;
			case "input_ScreenName":
				lbl_Warning_ScreenName.text = "";
				break;
			case "input_Password":
				lbl_Warning_Password.text = "";
				break;
			case "input_ConfirmPw":
				lbl_Warning_ConfirmPw.text = "";
				break;
			case "input_email":
				lbl_Warning_Email.text = "";
				if (isOnValidate) 
				{
					
				}
				else
				{
					// The verification button is shown only while no auth mail has been sent yet.
					btn_Verification.gameObject.SetActive(true);
				}
				break;
			case "input_ValidateCode":
				lbl_Warning_ValidateCode.text = "";
				btn_ValidateCodeConfirm.gameObject.SetActive(true);
				break;
			case "input_Phone":
				lbl_Warning_Phone.text = "";
				break;
			}
		}
		// The deselect branch runs only if a selection was recorded, so a stray deselect with no
		// prior select does nothing.
		if (!isSelected && _curSelection != null) {
			Debug.Log ("DeSelect _curSelection : " + _curSelection.name);
			ChangeChildsColorByState (false);
			switch (_curSelection.name) 
			{
			case "input_UserID":
				OnDeselectID ();
				break;
			case "input_ScreenName":
				OnDeselectNickName ();
				break;
			case "input_Password":
				OnDeselectPW ();
				break;
			case "input_ConfirmPw":
				OnDeselectPWConfirm ();
				break;
			case "input_email":
				// An emptied email field hides the verification button before the format check
				// runs.
				if (input_Email.value == "") {
					btn_Verification.gameObject.SetActive (false);
				}
				OnDeselectEmail ();
				break;
			// The code field has no check on focus loss; the code is checked only through the
			// confirm button and OnClickValidate.
			case "input_ValidateCode":
				if (input_ValidateCode.value == "") {
					btn_ValidateCodeConfirm.gameObject.SetActive (false);
				}
				break;
			case "input_Phone":
				OnDeselectPhone ();
				break;
			}
			_curSelection = null;
		}
	}

	/// <summary>
	/// Recolors the focused input's child widgets three levels deep, skipping direct children whose
	/// names contain "Warning"; each visited child must carry a UIWidget. Only the third level is
	/// shown or hidden: on blur with an empty value those widgets hide and the label drops to size
	/// 20, otherwise they show and the label grows to 32.
	/// </summary>
	void ChangeChildsColorByState(bool isActive)
	{
		Color transitionColor = isActive ? enableColor : defaultColor;
		foreach (Transform item in _curSelection.transform) {
			UIWidget icon = item.GetComponent<UIWidget> ();
			if (!item.name.Contains ("Warning")) {
				
				icon.color = transitionColor;
				Debug.Log ("curIcon name : " + icon.name);



				foreach (Transform item2 in icon.transform) {
					UIWidget icon2 = item2.GetComponent<UIWidget> ();
					icon2.color = transitionColor;

					foreach (Transform item3 in icon2.transform) {
						UIWidget icon3 = item3.GetComponent<UIWidget> ();
						icon3.color = transitionColor;

						if (!isActive) {
							// An empty field on blur goes back to the small-label look, and
							// continue skips the show step below for this widget.
							if (_curSelection.value == null || _curSelection.value == "") {
								_curSelection.label.fontSize = 20;
								icon3.gameObject.SetActive (false);
								continue;
							}
						}

						// If the label still shows the placeholder, it is blanked so the enlarged
						// style does not show placeholder text.
						if (_curSelection.label.text.Equals (_curSelection.defaultText)) {
							_curSelection.label.text = "";
						}
						_curSelection.label.fontSize = 32;
						icon3.gameObject.SetActive (true);

					}
				}
			}
		}
	}

	/// <summary>
	/// Same three-level walk as the overload above, but for a given input, and the show or hide
	/// follows only isActive, never the field's value. InitInput uses it to force every field into
	/// the idle look.
	/// </summary>
	void ChangeChildsColorByState(UIInput curinput,bool isActive)
	{
		Color transitionColor = isActive ? enableColor : defaultColor;
		foreach (Transform item in curinput.transform) {
			UIWidget icon = item.GetComponent<UIWidget> ();
			if (!item.name.Contains ("Warning")) {

				icon.color = transitionColor;
				Debug.Log ("curIcon name : " + icon.name);

				foreach (Transform item2 in icon.transform) {
					UIWidget icon2 = item2.GetComponent<UIWidget> ();
					icon2.color = transitionColor;

					foreach (Transform item3 in icon2.transform) {
						UIWidget icon3 = item3.GetComponent<UIWidget> ();
						icon3.color = transitionColor;

						if (!isActive) {
							curinput.label.fontSize = 20;
							icon3.gameObject.SetActive (false);
						}
						else {
							curinput.label.fontSize = 32;
							icon3.gameObject.SetActive (true);
						}

					}
				}
			}
		}
	}





	/// <summary>
	/// Packs the cached fields into bits: ID 1, password 2, nickname 4, email 8, code 16. Example:
	/// with ID, password and nickname cached, the sum is 1+2+4 = 7.
	/// </summary>
	void UpdateCreateAccountBtn()
	{
		int iBitResult = 0;

		if(string.IsNullOrEmpty(_strID) == false)
			iBitResult += (1 << 0);

		if(string.IsNullOrEmpty(_strPW) == false)
			iBitResult += (1 << 1);

		if(string.IsNullOrEmpty(_strNickName) == false)
			iBitResult += (1 << 2);

		if(string.IsNullOrEmpty(_strEmail) == false)
			iBitResult += (1 << 3);

		if(string.IsNullOrEmpty(_strCode) == false)
			iBitResult += (1 << 4);
        Debug.Log("UpdateCreateAccountBtn iBitResult:" + iBitResult + " ID:" + _strID + " NickName:" + _strNickName + " EMail:" + _strEmail + " Code:" + _strCode);

		int iMask = 0;
		// With the mode flag set the mask is (1<<3)-1 = 7. Otherwise it is (1<<5)-1 = 31, which
		// only the full 1+2+4+8+16 reaches.
		if (GlobalDefine.isReview == true) { //검수일 경우 2진수 111(7)
			iMask = (1 << 3) - 1;
		}
		else {
			iMask = (1 << 5) - 1;
		}

		// The comparison is >= against the mask, not a bitwise test.
		if ( iBitResult >= iMask)
			btn_MainButton.isEnabled = true;
		else
			btn_MainButton.isEnabled = false;
	}


	public void OnClickCreateAccount()
	{
        Debug.Log("OnClickCreateAccount");
		string strNickName = _strNickName;
		// Converts the nickname to UTF-16 and counts bytes. Encoding.Unicode uses two bytes per
		// code unit, so the 4 to 20 byte range means 2 to 10 code units: "abcd" gives 8 bytes and
		// passes, "a" gives 2 and is refused.
		byte[] bytes = Encoding.Default.GetBytes(strNickName); // 멀티바이트-> 바이트 배열
		int utf16Count = Encoding.Convert(                     // 바이트
			Encoding.Default,
			Encoding.Unicode,
			bytes).Length;

		if( ( utf16Count < 4 ) || ( utf16Count > 20 ) )
		{
			Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_SIGNIN_NICKNAME_ERROR_2"), ToastPopup.ePos.ePos_Top); 
			return;
		}

		WWWForm ws = new WWWForm();
		// Text fields are URL-escaped before being added to the form; numeric ones such as the
		// toggle, site key, language and platform go in as ints.
		ws.AddField("UserId",UnityWebRequest.EscapeURL(_strID));
		ws.AddField("Password",UnityWebRequest.EscapeURL(_strPW));
		ws.AddField("ScreenName",UnityWebRequest.EscapeURL(_strNickName));
		ws.AddField("Email",UnityWebRequest.EscapeURL(_strEmail));
		ws.AddField("Mobile",UnityWebRequest.EscapeURL(_strPhone));
		// The SMS consent toggle is sent as 1 or 0; outside the mode flag its parent is hidden and
		// it stays unchecked.
		ws.AddField("AgreeMobileSend",toggle_smsConfirm.value?1:0);
		ws.AddField("JoinIp",GlobalDefine._szDeviceIP); 
		ws.AddField("SiteKey",GlobalDefine.iSiteKey);
		ws.AddField("IdentifyEmailCode",UnityWebRequest.EscapeURL(_strCode));
		ws.AddField("LangType",(int)GlobalDefine.eLanguage);

		ws.AddField("MediaSource", UnityWebRequest.EscapeURL(TrackingManager.Instance.MediaSource));
		ws.AddField("Campaign", UnityWebRequest.EscapeURL(TrackingManager.Instance.Campaign));
		ws.AddField("AdSet", UnityWebRequest.EscapeURL(TrackingManager.Instance.AdSet));
		ws.AddField("Platform", GlobalDefine.iPlatform);

		string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_SendSignIn);
		// DownManager gets the callback names as strings, and they must match the two methods that
		// follow.
		DownManager.Add(EDownManagerType.API, url, ws, false, this.gameObject, "CBApiCreateAccount", "CBApiFailCreateAccount");
	}

	void CBApiCreateAccount(CDownManagerItem item)
	{
		// Casting with as yields null if the download is not a string; a null parse result below
		// ends the handler silently.
		string szDownloaded = item.objDownloaded as string;
		Debug.Log(string.Format("CBApiCreateAccount => {0}",szDownloaded));
		SimpleJSON.JSONNode res = SimpleJSON.JSONNode.Parse(szDownloaded);
		if(res == null)
		{
			return;
		}

		SimpleJSON.JSONNode node_result = 	res["ReturnCode"];
		// The token is read and discarded; login below gets its own credentials.
		_ = res["Token"].Value;

		if(node_result != null)
		{
			string strErrorMsg = string.Empty;

			int iRet = node_result.AsInt;
			//result를 기준으로 자동 로그인 체크 
			switch(iRet)
			{
			// On success, login is requested again with the cached ID and password. InitInput runs
			// right after the request is issued, without waiting for the login callback.
			case 0:
				// 회원가입 완료 후 -> 검수모드 여부에 따른 로그인 연동
				// 회원가입 후 LoginProcess로 넘겨서 계정 정보 다운로드
				Singleton<LoginProcess>.Instance.Request_Login(
					LoginProcess.LoginReqType.FULPOT, 
					_strID, 
					_strPW, 
					(bool needAuthor) =>
					{
						// The callback opens the authorization popup only when login reports it is
						// needed and the mode flag is set.
						if(needAuthor && GlobalDefine.isReview)
						{
							//검수모드 였다면 게스트 계정 로그인을 시도한다.
							OnAuthorization();
						}
					}
				);
				InitInput();
				TrackingManager.Instance.InAppEvent("complete_reg_fulpot");
				return;
			//2018-02-10 아이디 중복
			case 11:
				// Each known failure code maps to its own message; the comments above each case
				// give the meaning.
				strErrorMsg = StringPack.GetString("STRING_POPUP_LOGIN_SIGNUP_ERROR1");break;
			//2018-02-10 닉네임 중복
			case 12:
				strErrorMsg = StringPack.GetString("STRING_POPUP_LOGIN_SIGNUP_ERROR2");break;
			//2018-02-10 이메일 중복
			case 13:
				strErrorMsg = StringPack.GetString("STRING_POPUP_LOGIN_SIGNUP_ERROR3");break;
			//2018-02-10 추천인 코드 조회 적합하지 않음
			case 21:
				strErrorMsg = StringPack.GetString("STRING_POPUP_LOGIN_SIGNUP_ERROR4");break;
			//2018-02-10 인증 실패
			case 22:
				strErrorMsg = StringPack.GetString("STRING_POPUP_LOGIN_SIGNUP_ERROR5");break;
			//2018-02-10 필수요소 실패
			case 23:
				strErrorMsg = StringPack.GetString("STRING_POPUP_LOGIN_SIGNUP_ERROR6");break;
			//2018-02-10 딜러인원 초과
			case 24:
				strErrorMsg = StringPack.GetString("STRING_POPUP_LOGIN_SIGNUP_ERROR7");break;
			case 25:
				strErrorMsg = StringPack.GetString("STRING_POPUP_LOGIN_SIGNUP_ERROR8");break;
			case 29:
				strErrorMsg = StringPack.GetString("STRING_POPUP_LOGIN_SIGNUP_ERROR9"); break;
			//2018-02-10 필터링 닉네임에 Cc 존재함
			case 98:
				strErrorMsg = StringPack.GetString("STRING_POPUP_LOGIN_SIGNUP_ERROR10");break;
			//2018-02-10 SQL 오류
			case 99:
				strErrorMsg = StringPack.GetString("STRING_POPUP_LOGIN_SIGNUP_ERROR11");break;
			default:
				// Unlisted codes are formatted into a generic message that shows the number.
				strErrorMsg = string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"),iRet);break;
			}

			// The mode flag picks a top toast; otherwise an OK popup is shown.
			if(GlobalDefine.isReview == true)
			{
				Singleton<ToastPopup>.Instance.toastMessage(strErrorMsg, ToastPopup.ePos.ePos_Top);
			}
			else
			{
				PopupManager.Instance.CreatePopup_Ok(strErrorMsg, null, 30);
			}
		}
	}

	void CBApiFailCreateAccount()
	{
		// Transport-level failure of the create request; the form keeps its values so the user can
		// try again.
		Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_SIGNIN_ERROR_99"), ToastPopup.ePos.ePos_Top);
	}

	public void SetSignType(eSignInType eType)
	{
		
	}

	/////////////////////////////////////////////////Fulpot 아이디 중복체크.
	public void OnDeselectID()
	{
		// Checks run in order and the first failure writes its warning, clears _strID, colours the
		// label and returns. Only a value passing all four reaches the server check with
		// checkType=1. _strID is set later in CBApiID, not here.
		string strCheck = input_UserID.value;

		if(Singleton<RegexManager>.Instance.IsValidated_Special(strCheck))
		{
			lbl_Warning_UserID.text = StringPack.GetString("STRING_SIGNIN_ERROR_30");
			_strID = string.Empty;
			Error_inputLabel (input_UserID);
			return;
		}
		else if(!Singleton<RegexManager>.Instance.IsValidate_Range(strCheck, 4, 16))
		{
			lbl_Warning_UserID.text = string.Format(StringPack.GetString("STRING_SIGNIN_ERROR_31"), 4, 16);
			_strID = string.Empty;
			Error_inputLabel (input_UserID);
			return;
		}
		else if(!Singleton<RegexManager>.Instance.IsValidated_UserID (strCheck))
		{
			lbl_Warning_UserID.text = StringPack.GetString("STRING_SIGNIN_ID_ERROR_3");
			_strID = string.Empty;
			Error_inputLabel (input_UserID);
			return;
		}
		else if(strCheck.ToLower().Equals(_strNickName.ToLower()))
		{
			lbl_Warning_UserID.text = StringPack.GetString("STRING_SIGNIN_ERROR_28");
			_strID = string.Empty;
			Error_inputLabel (input_UserID);
			return;
		}

		string uri = string.Format("checkType=1&checkVal={0}",strCheck);
		string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqaddressType_SignIn, uri);

		DownManager.Add(EDownManagerType.API, url, false, this.gameObject, "CBApiID", "CBApiFailID");
	}

	//////////////////////////////////////닉네임 중복체크.
	public void OnDeselectNickName()
	{
		// Same pattern as OnDeselectID, with the server check using checkType=3; the cached
		// nickname is set later in CBApiNickName.
		string strCheck = input_ScreenName.value;

		if(Singleton<RegexManager>.Instance.IsValidated_Special(strCheck))
		{
            Debug.Log("STRING_SIGNIN_ERROR_30");
            lbl_Warning_ScreenName.text = StringPack.GetString("STRING_SIGNIN_ERROR_30");
			_strNickName = string.Empty;
			Error_inputLabel (input_ScreenName);
			return;
		}
		else if(strCheck.Length < 4 || strCheck.Length > 10)
		{
			Debug.Log("STRING_SIGNIN_ERROR_31");
			lbl_Warning_ScreenName.text = string.Format(StringPack.GetString("STRING_SIGNIN_ERROR_31"), 4, 10);
			_strNickName = string.Empty;
			Error_inputLabel (input_ScreenName);
			return;
		}
		else if (!Singleton<RegexManager>.Instance.IsExcludeSpecailNickName(strCheck))
		{
			Debug.Log("STRING_SIGNIN_ERROR_31");
			lbl_Warning_ScreenName.text = string.Format(StringPack.GetString("STRING_SIGNIN_ERROR_31"), 4, 10);
			_strNickName = string.Empty;
			Error_inputLabel(input_ScreenName);
			return;
		}
		else if(strCheck.ToLower().Contains("guest"))
		{
			Debug.Log("STRING_SIGNIN_NICKNAME_ERROR_4");
			lbl_Warning_ScreenName.text = StringPack.GetString("STRING_SIGNIN_NICKNAME_ERROR_4");
			_strNickName = string.Empty;
			Error_inputLabel (input_ScreenName);
			return;
		}
		else if(strCheck.ToLower().Equals(_strID.ToLower()))
		{
			Debug.Log("STRING_SIGNIN_ERROR_28");
			lbl_Warning_ScreenName.text = StringPack.GetString("STRING_SIGNIN_ERROR_28");
			_strNickName = string.Empty;
			Error_inputLabel (input_ScreenName);
			return;
		}
		string uri = string.Format("checkType=3&checkVal={0}",strCheck);
		string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqaddressType_SignIn, uri);

		DownManager.Add(EDownManagerType.API, url, false, this.gameObject, "CBApiNickName", "CBApiFailNickName");
	}

	public void OnDeselectPW()
	{
		// Password must pass the special-character check, the 10 to 15 range and the rule check.
		// UpdatePassword then compares it with the confirm field.
		if(Singleton<RegexManager>.Instance.IsValidated_Special(input_Password.value))
		{
			lbl_Warning_Password.text = StringPack.GetString("STRING_SIGNIN_ERROR_30");
			_strPW = string.Empty;
			Error_inputLabel (input_Password);
			return;
		}
		else if(!Singleton<RegexManager>.Instance.IsValidate_Range(input_Password.value , 10 , 15))
		{
			lbl_Warning_Password.text = StringPack.GetString("STRING_SIGNIN_PW_ERROR_1");
			_strPW = string.Empty;
			Error_inputLabel (input_Password);
			return;
		}
		else if(!Singleton<RegexManager>.Instance.IsValidated_Password (input_Password.value))
		{
			lbl_Warning_Password.text = StringPack.GetString("STRING_SIGNIN_STEP_ERROR_1");
			_strPW = string.Empty;
			Error_inputLabel (input_Password);
			return;
		}
		else {
			lbl_Warning_Password.text = string.Empty;
			UpdatePassword();
		}
	}

	/// <summary>
	/// Runs the same three checks on the confirm field. A failure clears _strPW but leaves the
	/// password field's warning alone.
	/// </summary>
	public void OnDeselectPWConfirm()
	{
		if(Singleton<RegexManager>.Instance.IsValidated_Special(input_ConfirmPw.value))
		{
			lbl_Warning_ConfirmPw.text = StringPack.GetString("STRING_SIGNIN_ERROR_30");
			_strPW = string.Empty;
			Error_inputLabel (input_ConfirmPw);
			return;
		}
		else if(!Singleton<RegexManager>.Instance.IsValidate_Range(input_ConfirmPw.value, 10 , 15))
		{
			lbl_Warning_ConfirmPw.text = StringPack.GetString("STRING_SIGNIN_PW_ERROR_1");
			Error_inputLabel (input_ConfirmPw);
			_strPW = string.Empty;
			return;
		}
		else if(!Singleton<RegexManager>.Instance.IsValidated_Password (input_ConfirmPw.value))
		{
			lbl_Warning_ConfirmPw.text = StringPack.GetString("STRING_SIGNIN_STEP_ERROR_1");
			_strPW = string.Empty;
			Error_inputLabel (input_ConfirmPw);
			return;
		}
		else 
		{
			UpdatePassword();
		}
	}

	public void OnDeselectPhone()
	{
		bool isSuccess = Singleton<RegexManager>.Instance.IsValidated_PhoneNumber(input_Phone.value);

		// The toggle is unchecked and locked first, so an invalid number leaves SMS consent off
		// and unclickable until a valid number unlocks it.
		toggle_smsConfirm.enabled = false;
		toggle_smsConfirm.Set(false);
		toggle_smsConfirm.GetComponent<BoxCollider>().enabled = false;
		toggle_smsConfirm.value = false;

		if(!isSuccess)
		{
			lbl_Warning_Phone.text = StringPack.GetString("STRING_SIGNIN_PHONE_ERROR");
		}
		else
		{
			toggle_smsConfirm.enabled = true;
			toggle_smsConfirm.Set(false);
			toggle_smsConfirm.GetComponent<BoxCollider>().enabled = true;
			input_Phone.value.Remove(0);
			if (input_Phone.value.Length == 10)
			{
				// This relies on the value being all digits, since Convert.ToInt64 throws
				// otherwise. The forced leading 0 in the pattern restores the zero lost in the
				// conversion: "01012345678" becomes 1012345678, which the 11-digit pattern prints
				// as "010-1234-5678".
				input_Phone.value = string.Format("{0:0##-###-####}", Convert.ToInt64(input_Phone.value));
			}
			else
			{
				input_Phone.value = string.Format("{0:0##-####-####}", Convert.ToInt64(input_Phone.value));				
			}

			// The cached phone holds the dashed form that is posted as Mobile.
			_strPhone = input_Phone.value;
			
			lbl_Warning_Phone.text = "";
		}
	}

	public void OnDeslectCode()
	{
		_strCode = input_ValidateCode.value;

	}

	/// <summary>
	/// A mismatch is flagged only when both fields are non-empty; otherwise _strPW takes the
	/// confirm value. So a valid password with an empty confirm leaves _strPW empty and bit 2 clear
	/// until a matching confirm is entered.
	/// </summary>
	void UpdatePassword()
	{
		if(!input_ConfirmPw.value.Equals(input_Password.value) && input_ConfirmPw.value != "" && input_Password.value != "")
		{
			lbl_Warning_Password.text = StringPack.GetString("STRING_SIGNIN_PW_ERROR_2");
			lbl_Warning_ConfirmPw.text =  StringPack.GetString("STRING_SIGNIN_PW_ERROR_2");
			_strPW = string.Empty;
			Error_inputLabel (input_Password);
			Error_inputLabel (input_ConfirmPw);
		}
		else
		{
			_strPW = input_ConfirmPw.value;
			lbl_Warning_ConfirmPw.text = string.Empty;
			lbl_Warning_Password.text = string.Empty;
			input_Password.label.color = enableColor;
			input_ConfirmPw.label.color = enableColor;


		}
		// Recomputed on both branches, so a newly matched or broken password pair updates the main
		// button right away.
		UpdateCreateAccountBtn();
	}



	/// <summary>
	/// Only a local format check; the server check and caching of the email happen when
	/// verification is clicked.
	/// </summary>
	public void OnDeselectEmail()
	{
		if(!Singleton<RegexManager>.Instance.IsValidated_Email(input_Email.value))
		{
			lbl_Warning_Email.text = StringPack.GetString("STRING_SIGNIN_ERROR_27");
			_strEmail = string.Empty;
			Error_inputLabel (input_Email);
			btn_Verification.gameObject.SetActive (false);
			return;
		}
		else 
		{
			input_Email.label.color = enableColor;
		}
	}

	void CBApiID(CDownManagerItem item)
	{
		string szDownloaded = item.objDownloaded as string;
		Debug.Log(string.Format("CBApiID => {0}",szDownloaded));
		SimpleJSON.JSONNode res = SimpleJSON.JSONNode.Parse(szDownloaded);
		if(res == null)
		{
			return;
		}

		SimpleJSON.JSONNode node_proc_state = res["proc_stat"];
		SimpleJSON.JSONNode node_rtnvalue = res["return_value"];

		if(node_proc_state != null)
		{
			// The name is free only when proc_stat is 0 and return_value is 1. The value cached is
			// whatever the field holds when the answer arrives.
			if(node_proc_state.AsInt == 0 && node_rtnvalue.AsInt == 1)
			{
				lbl_Warning_UserID.text = string.Empty;
				_strID = input_UserID.value;
			}
			else
			{
				_strID = string.Empty;
				lbl_Warning_UserID.text = StringPack.GetString("STRING_SIGNIN_ID_ERROR_1");
				Error_inputLabel(input_UserID);
			}

			UpdateCreateAccountBtn();
		}
	}

	void CBApiFailNickName()
	{
		Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_SIGNIN_STEP_ERROR_1"), ToastPopup.ePos.ePos_Top);
	}

	void CBApiNickName(CDownManagerItem item)
	{
		string szDownloaded = item.objDownloaded as string;
		Debug.Log(string.Format("CBApiNickName => {0}",szDownloaded));
		SimpleJSON.JSONNode res = SimpleJSON.JSONNode.Parse(szDownloaded);
		if(res == null)
		{
			return;
		}

		SimpleJSON.JSONNode node_proc_state = res["proc_stat"];
		SimpleJSON.JSONNode node_rtnvalue = res["return_value"];

		if(node_proc_state != null)
		{
			// Same rule as CBApiID. Any other answer clears the nickname and shows the taken-name
			// warning.
			if(node_proc_state.AsInt == 0 && node_rtnvalue.AsInt == 1)
			{
				lbl_Warning_ScreenName.text = string.Empty;
				_strNickName = input_ScreenName.value;
			}
			else
			{
				_strNickName = string.Empty;
				lbl_Warning_ScreenName.text = StringPack.GetString("STRING_SIGNIN_NICKNAME_ERROR_1");
				Error_inputLabel (input_ScreenName);
			}

			UpdateCreateAccountBtn();
		}
	}

	void CBApiFailValidateEmail()
	{
	}

	void CBApiEmail(CDownManagerItem item)
	{
		string szDownloaded = item.objDownloaded as string;
		Debug.Log(string.Format("CBApiEmail => {0}",szDownloaded));
		SimpleJSON.JSONNode res = SimpleJSON.JSONNode.Parse(szDownloaded);
		if(res == null)
		{
			return;
		}

		SimpleJSON.JSONNode node_proc_state = res["proc_stat"];
		SimpleJSON.JSONNode node_rtnvalue = res["return_value"];

		if(node_proc_state != null)
		{
			// A free email is cached, and the auth mail request goes out at once; its answer
			// arrives in CBApiValidateEmail.
			if(node_proc_state.AsInt == 0 && node_rtnvalue.AsInt == 1)
			{
				lbl_Warning_Email.text = string.Empty;
				_strEmail = input_Email.value;

				//인증메일보내기(uri에 Sitekey랑 유저언어 포함)
				string uri2 = string.Format("email={0}&SiteKey={1}&LangType={2}",UnityWebRequest.EscapeURL(_strEmail),GlobalDefine.iSiteKey,(int)GlobalDefine.eLanguage);
				string url2 = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_AuthMailSend, uri2);

				DownManager.Add(EDownManagerType.API, url2, false, this.gameObject, "CBApiValidateEmail", "CBApiFailValidateEmail");
			}
			else
			{
				_strEmail = string.Empty;
				lbl_Warning_Email.text = StringPack.GetString("STRING_SIGNIN_EMAIL_CHECK_ERROR_1");
				Error_inputLabel (input_Email);
			}

			UpdateCreateAccountBtn();
		}
	}

	/// <summary>
	/// Returns true only if every char is an ASCII letter or digit. With isUppercase false,
	/// uppercase letters also fail. An empty string returns true.
	/// </summary>
	bool IsContainEnglishAndNumber(string str, bool isUppercase = true)
	{
		bool isValid = true;
		foreach (char ch in str)
		{
			bool isLower = ch >= 'a' && ch <= 'z';
			bool isUpper = ch >= 'A' && ch <= 'Z';
			bool isDigit = ch >= '0' && ch <= '9';

			if (!isUppercase && isUpper)
				isValid = false;

			if (!isLower && !isUpper && !isDigit)
				isValid = false;
		}
		return isValid;
	}

	// 이메일 > 재요청
	public void OnClickReset()
	{
		// Resend reuses the verification path. The email is already cached then, so it goes
		// straight to the mail request and restarts the timer.
		OnClickVerification ();
	}

	// 이메일 > 인증번호 전송
	public void OnClickVerification()
	{
		string email = input_Email.value;
		// A quick check for "@" and "."; the fuller format check is OnDeselectEmail's.
		if (!email.Contains ("@") || !email.Contains (".")) {
			lbl_Warning_Email.text = StringPack.GetString("STRING_SIGNIN_EMAIL_CHECK_ERROR_2");
			Error_inputLabel (input_Email);
			_strEmail = string.Empty;
			return;
		}

		// An email that already passed the availability check is sent the mail again directly. A
		// new or changed address is first checked with checkType=2.
		if (_strEmail.Equals(email))
		{
			//인증메일보내기(uri에 Sitekey랑 유저언어 포함)
			string uri2 = string.Format("email={0}&SiteKey={1}&LangType={2}",UnityWebRequest.EscapeURL(_strEmail),GlobalDefine.iSiteKey,(int)GlobalDefine.eLanguage);
			string url2 = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_AuthMailSend, uri2);

			DownManager.Add(EDownManagerType.API, url2, false, this.gameObject, "CBApiValidateEmail", "CBApiFailValidateEmail");
		}
		else 
		{
			string uri = string.Format("checkType=2&checkVal={0}",UnityWebRequest.EscapeURL(email));
			string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqaddressType_SignIn, uri);
			DownManager.Add(EDownManagerType.API, url, false, this.gameObject, "CBApiEmail", "CBApiFailEmail");
		}
	}

	void CBApiValidateEmail(CDownManagerItem item)
	{
		string szDownloaded = item.objDownloaded as string;
		Debug.Log(string.Format("CBApiValidateEmail => {0}",szDownloaded));
		SimpleJSON.JSONNode res = SimpleJSON.JSONNode.Parse(szDownloaded);
		if(res == null)
		{
			return;
		}

		SimpleJSON.JSONNode node_proc_state = res["proc_stat"];

		if(node_proc_state != null)
		{
			// Only proc_stat 0 moves the form on; other values leave the verification UI as it
			// was.
			if (node_proc_state.AsInt == 0)
			{
				//인증메일 체크 성공(발송 완료)
				OnValidateEmail ();
			}
		}
	}

	void CBApiFailEmail()
	{
		Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_SIGNIN_STEP_ERROR_1"), ToastPopup.ePos.ePos_Top);
	}

	void OnValidateEmail()
	{
		isOnValidate = true;
		lbl_Warning_ValidateCode.text = string.Empty;
		btn_Verification.gameObject.SetActive (false);
		btn_Reset.gameObject.SetActive (true);
		// Each send creates a fresh timer entry, and the remaining total seconds are shown at once
		// instead of waiting for the next tick.
		_iTimerID = TimerManager.Instance ().AddTimeIDNow (AUTH_TIME);
		double dRemain = TimerManager.Instance ().GetRemainTotalSeconds (_iTimerID);
		lbl_WaitTime.text = GameManager.Instance.ToStringTime (dRemain);
		lbl_WaitTime.gameObject.SetActive (true);
		_isTimeProcess = true;

		input_ValidateCode.value = string.Empty;
		input_ValidateCode.UpdateLabel ();
		InputEnable (input_ValidateCode);
		// The main button is disabled until a code is confirmed; CBApiValidateCode then recomputes
		// it.
		btn_MainButton.isEnabled = false;
	}

	IEnumerator IEEmalAuthTimer()
	{
		// Each tick waits one second, refreshes the label if the countdown is active, and starts a
		// new instance of itself. The loop continues only while the component can keep running
		// coroutines.
		yield return new WaitForSeconds (1.0f);
	
		if (_isTimeProcess) {
			double dRemain = TimerManager.Instance ().GetRemainTotalSeconds (_iTimerID);
			// At expiry the label is pinned at zero and refreshing stops; the code field stays
			// unlocked.
			if (dRemain < 0.0) {
				_isTimeProcess = false;
				dRemain = 0.0f;
			}
			lbl_WaitTime.text = GameManager.Instance.ToStringTime (dRemain);
		}
		StartCoroutine ("IEEmalAuthTimer");
	}
	//이메일 인증
	public void OnClickValidate()
	{
		// Uses the cached email, not the field text, so the code is checked against the address
		// that passed the availability check.
		string uri = string.Format("email={0}&authKey={1}",_strEmail,input_ValidateCode.value);
		string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_CertInfoCheck, uri);
		DownManager.Add (EDownManagerType.API, url, false, this.gameObject, "CBApiValidateCode", "CBApiFailValidateCode");
	}

	void CBApiValidateCode(CDownManagerItem item)
	{
		string szDownloaded = item.objDownloaded as string;
		Debug.Log(string.Format("CBApiValidateCode => {0}",szDownloaded));
		SimpleJSON.JSONNode res = SimpleJSON.JSONNode.Parse(szDownloaded);
		if(res == null)
		{
			return;
		}

		SimpleJSON.JSONNode node_proc_state = res["proc_stat"];

		if(node_proc_state != null)
		{
			// Success caches the code, stops the countdown, and locks both email and code by
			// disabling their colliders. Failure leaves them editable with a warning.
			if(node_proc_state.AsInt == 0)
			{
				_strCode = input_ValidateCode.value;
				_isTimeProcess = false;
				lbl_WaitTime.gameObject.SetActive (false);
				btn_ValidateCodeConfirm.gameObject.SetActive (false);
				btn_Reset.gameObject.SetActive (false);

				input_ValidateCode.GetComponent<BoxCollider>().enabled = false;
				input_Email.GetComponent<BoxCollider>().enabled = false;

				//인증완료
				spr_Complete.gameObject.SetActive(true);
			}
			else
			{
				lbl_Warning_ValidateCode.text = StringPack.GetString("STRING_SIGNIN_CODE_ERROR");
				Error_inputLabel (input_ValidateCode);
			}
			UpdateCreateAccountBtn();
		}
	}

	/// <summary>
	/// Empty fields are not coloured, so clearing a field avoids an error colour on the
	/// placeholder.
	/// </summary>
	void Error_inputLabel(UIInput inputTarget)
	{
		if (inputTarget.value != "") {
			inputTarget.label.color = errorColor;
		}
	}

	/// <summary>
	/// Disables clicks and paints the label and three levels of child widgets in disableColor.
	/// Unlike the focus helpers, it shows and hides nothing.
	/// </summary>
	void InputDisable(UIInput input_target)
	{
		input_target.GetComponent<BoxCollider> ().enabled = false;
		input_target.label.color = disableColor;
		foreach (Transform item in input_target.transform) {
			UIWidget icon = item.GetComponent<UIWidget> ();
			if (!item.name.Contains ("Warning")) {

				icon.color = disableColor;
				Debug.Log ("curIcon name : " + icon.name);

				foreach (Transform item2 in icon.transform) {
					UIWidget icon2 = item2.GetComponent<UIWidget> ();
					icon2.color = disableColor;

					foreach (Transform item3 in icon2.transform) {
						UIWidget icon3 = item3.GetComponent<UIWidget> ();
						icon3.color = disableColor;

					}
				}
			}
		}
	}

	/// <summary>
	/// The reverse of InputDisable: it turns the collider back on and repaints the same widgets in
	/// defaultColor.
	/// </summary>
	void InputEnable(UIInput input_target)
	{
		input_target.GetComponent<BoxCollider> ().enabled = true;
		input_target.label.color = defaultColor;
		foreach (Transform item in input_target.transform) {
			UIWidget icon = item.GetComponent<UIWidget> ();
			if (!item.name.Contains ("Warning")) {

				icon.color = defaultColor;
				Debug.Log ("curIcon name : " + icon.name);

				foreach (Transform item2 in icon.transform) {
					UIWidget icon2 = item2.GetComponent<UIWidget> ();
					icon2.color = defaultColor;

					foreach (Transform item3 in icon2.transform) {
						UIWidget icon3 = item3.GetComponent<UIWidget> ();
						icon3.color = defaultColor;

					}
				}
			}
		}
	}

	void CBApiFailID()
	{
		Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_SIGNIN_STEP_ERROR_1"), ToastPopup.ePos.ePos_Top);
	}


	void CBApiFailValidateCode()
	{
	}

	/// <summary>
	/// Reached from the login callback in CBApiCreateAccount when authorization is still needed.
	/// </summary>
	public void OnAuthorization()
	{
		loginPopup.OpenGotoAutorization();
	}

	IEnumerator Scheduler_Delay()
	{
		yield return new WaitForSeconds(0.2f);
	}
}
