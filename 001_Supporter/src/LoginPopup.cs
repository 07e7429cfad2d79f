/*
 * Drives a login popup whose pages slide sideways on one shared main button: login, then sign-up,
 * with agreement and authorization pages added when GlobalDefine.isReview is set. Each Open/Close
 * method relabels and enables or disables that button, swaps which handler it calls, tweens the
 * background width and moves to a page index. Login sends the id and password to LoginProcess and
 * locks the inputs. A reply through ChangeLoginState or a 6-second timeout unlocks them. The
 * find-password page scrolls in vertically, or a web page opens instead in the isReview layout.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public class LoginPopup : PopupBase, IPopupOption_CloseOnCurtainClick
{
	/// <summary>
	/// Horizontal spacing between pages. SetScrollingObject and Action_ChangePage use the literal
	/// 956 rather than this constant, so all three must change together.
	/// </summary>
	private const int PAGE_WIDTH = 956;

	/// <summary>
	/// Login timeout. IEDelayLoginActiveButton waits a literal 6 seconds rather than reading this
	/// constant.
	/// </summary>
	private const float LOGIN_REQ_WAIT_TIME = 6f;

	[Header("Main UI")]
	[SerializeField]
	public GameObject[] objs_ScrolledPages;

	[SerializeField]
	public GameObject page_Login;

	[SerializeField]
	public FindPassword page_Password;

	[SerializeField]
	public SignUp page_SignUp;

	[SerializeField]
	public Agreement page_Agreement;

	[SerializeField]
	public GoToAuthorization page_Author;

	/// <summary>
	/// Index of the page currently slid to x = 0; only Action_ChangePage updates it.
	/// </summary>
	private int curPageIndex;

	[SerializeField]
	public UIScrollView scr_Vertical;

	[SerializeField]
	public UISprite spr_Bg;

	[SerializeField]
	public UISprite spr_BottmBg;

	[SerializeField]
	public UIButton btn_MainSwitch;

	[SerializeField]
	public UIButton btn_Main;

	[SerializeField]
	public UILabel lbl_Main;

	/// <summary>
	/// Flipped at the start of Action_SignIn, before its delay, so each tap on the switch button
	/// reverses the direction. OnClosePopup also reads it to choose the close-confirmation message.
	/// </summary>
	private bool isSignUp;

	private bool isFindPassword;

	/// <summary>
	/// Gates OnClickLogin so only one login request is in flight at a time. It is cleared when a
	/// request is sent and set again by ChangeLoginState or by the timeout coroutine.
	/// </summary>
	public bool _isLoginActive = true;

	[Header("Login Page")]
	[SerializeField]
	public UIInput_Event input_Id;

	[SerializeField]
	public UIInput_Event input_Pw;

	[SerializeField]
	public UIButton btn_FindPassword;

	[SerializeField]
	public UILabel lbl_LoginState;

	[SerializeField]
	public UISprite spr_LoginLoading;

	[Header("Find Password Page")]
	[SerializeField]
	public UIButton btn_GoToLogin;

	[Header("Status ChangeValues")]
	[SerializeField]
	public Color enableColor;

	[SerializeField]
	public Color defaultColor;

	[SerializeField]
	public Color disableColor;

	[SerializeField]
	public Color errorColor;

	private UIInput _curSelection;

	/// <summary>
	/// Id and password taken from the inputs at the last login tap.
	/// </summary>
	public string sId = "";

	public string sPw = "";

	private void Start()
	{
		SetScrollingObject();
		EventDelegate.Add(btn_MainSwitch.onClick, new EventDelegate.Callback(OnClick_MainSwitch));
		EventDelegate.Add(btn_FindPassword.onClick, new EventDelegate.Callback(OnClick_FindPassword));
		EventDelegate.Add(btn_GoToLogin.onClick, new EventDelegate.Callback(OnClick_GoToLogin));
		EventDelegate.Add(btn_Main.onClick, new EventDelegate.Callback(OnClickLogin));
		input_Id._onChange += OnChange_Input;
		input_Id._onSubmit += OnSubmit_Input;
		input_Id.onSelect += OnSelect;
		input_Pw._onChange += OnChange_Input;
		input_Pw._onSubmit += OnSubmit_Input;
		input_Pw.onSelect += OnSelect;
		// When the localized id placeholder comes back empty or as ":)", the input is handed to
		// the localization observer under STRING_STATIC_ID instead.
		input_Id.defaultText = StringPack.GetString("STRING_LOGIN_FIELD_USERID");
		input_Pw.defaultText = StringPack.GetString("STRING_PASSWORD_U");
		if (string.IsNullOrEmpty(input_Id.defaultText) || input_Id.defaultText.Equals(":)"))
		{
			ObserverItem_Localization_UIInput_DefaultText item = new ObserverItem_Localization_UIInput_DefaultText
			{
				strKey = "STRING_STATIC_ID",
				uiInput = input_Id
			};
			ClassSingleton<ObserverType_Localization_UIInput_DefaultText>.Instance.Attach(item);
		}
		// Saved credentials prefill the fields at font size 32, the size ChangeChildsColorByState
		// uses for filled fields; empty fields get 20.
		if (PlayerPrefs.HasKey("id"))
		{
			input_Id.value = PlayerPrefs.GetString("id");
			input_Id.label.fontSize = 32;
		}
		if (PlayerPrefs.HasKey("pw"))
		{
			input_Pw.value = PlayerPrefs.GetString("pw");
			input_Pw.label.fontSize = 32;
		}
		// Sizes the password page to the UIRoot height and parks it one height below the origin.
		// OpenFindPassword's vertical spring scroll by the panel height then brings it into view.
		page_Password.GetComponent<UIWidget>().height = (int)GetScreenHeight();
		page_Password.transform.localPosition = new Vector3(page_Password.transform.localPosition.x, -page_Password.GetComponent<UIWidget>().height, page_Password.transform.localPosition.z);
		Singleton<LoginProcess>.Instance.isReqDeepLink = false;
	}

	/// <summary>
	/// Builds the page list and lays the pages side by side at i × 956. In the four-page isReview
	/// layout, the sign-up page is index 2 at x = 1912. In the two-page layout it is index 1 at x =
	/// 956, which is why OpenSignIn targets 2 or 1.
	/// </summary>
	public void SetScrollingObject()
	{
		if (GlobalDefine.isReview)
		{
			objs_ScrolledPages = new GameObject[]
			{
				page_Login,
				page_Agreement.gameObject,
				page_SignUp.gameObject,
				page_Author.gameObject
			};
		}
		else
		{
			objs_ScrolledPages = new GameObject[]
			{
				page_Login,
				page_SignUp.gameObject
			};
		}
		for (int i = 0; i < objs_ScrolledPages.Length; i++)
		{
			Vector3 localPosition = objs_ScrolledPages[i].transform.localPosition;
			localPosition.x = (float)(i * 956);
			objs_ScrolledPages[i].transform.localPosition = localPosition;
		}
	}

	public void OnChange_Input()
	{
	}

	public void OnSubmit_Input()
	{
	}

	/// <summary>
	/// Opens the web certification page with CertType 6 and the site key, built through
	/// GameManager.GetWebUrl.
	/// </summary>
	public void OnClickFindPassword()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0f);
		string strGet = string.Format("CertType=6&SiteKey={0}", GlobalDefine.iSiteKey);
		Application.OpenURL(GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_WebUserCert2, strGet));
	}

	/// <summary>
	/// On select, the input that now holds UIInput.selection is remembered and highlighted. On
	/// deselect, colours are restored only if an input was remembered, and the reference is then
	/// cleared.
	/// </summary>
	private void OnSelect(bool isSelected)
	{
		if (isSelected)
		{
			_curSelection = UIInput.selection;
			ChangeChildsColorByState(true);
			ChangeLoginButtonState();
		}
		if (!isSelected && _curSelection != null)
		{
			ChangeChildsColorByState(false);
			_curSelection = null;
		}
	}

	/// <summary>
	/// Recolours three levels of children under the remembered input. Every child at each level
	/// must carry a UIWidget, and _curSelection must be set. At the third level, deselecting an
	/// empty field shrinks its label to 20 and hides those objects. Otherwise, placeholder text is
	/// cleared, the label goes to 32 and the objects are shown.
	/// </summary>
	private void ChangeChildsColorByState(bool isActive)
	{
		Color color = ((!isActive) ? defaultColor : enableColor);
		foreach (Transform item in _curSelection.transform)
		{
			UIWidget component = item.GetComponent<UIWidget>();
			component.color = color;
			foreach (Transform item2 in component.transform)
			{
				UIWidget component2 = item2.GetComponent<UIWidget>();
				component2.color = color;
				foreach (Transform item3 in component2.transform)
				{
					UIWidget component3 = item3.GetComponent<UIWidget>();
					component3.color = color;
					if (!isActive && (_curSelection.value == null || _curSelection.value == ""))
					{
						_curSelection.label.fontSize = 20;
						component3.gameObject.SetActive(false);
						continue;
					}
					if (_curSelection.label.text.Equals(_curSelection.defaultText))
					{
						_curSelection.label.text = "";
					}
					_curSelection.label.fontSize = 32;
					component3.gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Either way, this hides the loading spinner and shows the main label.
	/// </summary>
	public void ChangeLoginButtonState(string strCurStateMsg = null)
	{
		spr_LoginLoading.gameObject.SetActive(false);
		if (strCurStateMsg == null)
		{
			lbl_Main.gameObject.SetActive(true);
		}
		else
		{
			lbl_Main.gameObject.SetActive(true);
		}
	}

	public void OnClickSignin()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0f);
		page_SignUp.SetSignType(SignUp.eSignInType.eSignInType_Calrivia);
	}

	/// <summary>
	/// Acts only while no request is pending. Both fields filled leads to validation and then the
	/// request. Id empty with a password, or the reverse, shows the matching popup. Both empty does
	/// nothing.
	/// </summary>
	public void OnClickLogin()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0f);
		sId = input_Id.value;
		sPw = input_Pw.value;
		if (_isLoginActive)
		{
			lbl_Main.gameObject.SetActive(true);
			if (!string.IsNullOrEmpty(sId) && !string.IsNullOrEmpty(sPw))
			{
				if (!ValidatedCheck(sId, sPw))
				{
					return;
				}
				// The timeout starts before the request is sent, so a reply that never arrives
				// still unlocks the form after 6 seconds. ChangeLoginState stops it by the same
				// name.
				StartCoroutine("IEDelayLoginActiveButton");
				_isLoginActive = false;
				spr_LoginLoading.gameObject.SetActive(true);
				Singleton<LoginProcess>.Instance.Request_Login(LoginProcess.LoginReqType.CALRIVIA, sId, sPw, null);
				// The inputs stay disabled until ChangeLoginState or the timeout turns them back
				// on.
				input_Id.enabled = false;
				input_Pw.enabled = false;
			}
			else if (string.IsNullOrEmpty(sId) && !string.IsNullOrEmpty(sPw))
			{
				PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_LOGIN_NO_ID"), null, 30);
			}
			else if (!string.IsNullOrEmpty(sId) && string.IsNullOrEmpty(sPw))
			{
				PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_LOGIN_PASSWORD"), null, 30);
			}
		}
		else
		{
			Debug.Log("-----------");
		}
	}

	/// <summary>
	/// Checks run in order, and the first failure shows its popup and returns false. For example,
	/// the id "abc" with no special-check hit fails the 4–16 length range before the id pattern is
	/// tried. The password must be 4–15 long.
	/// </summary>
	private bool ValidatedCheck(string strID, string strPw)
	{
		if (Singleton<RegexManager>.Instance.IsValidated_Special(strID))
		{
			PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SIGNIN_ERROR_30"), null, 30);
			return false;
		}
		if (!Singleton<RegexManager>.Instance.IsValidate_Range(strID, 4, 16))
		{
			PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("STRING_SIGNIN_ERROR_31"), 4, 16), null, 30);
			return false;
		}
		if (!Singleton<RegexManager>.Instance.IsValidated_UserID(strID))
		{
			PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SIGNIN_ID_ERROR_3"), null, 30);
			return false;
		}
		if (!Singleton<RegexManager>.Instance.IsValidate_Range(strPw, 4, 15))
		{
			PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SIGNIN_PW_ERROR_1"), null, 30);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Fires only if no reply stopped it within 6 seconds: it restores the form, removes the
	/// loading overlay and shows the network error popup.
	/// </summary>
	private IEnumerator IEDelayLoginActiveButton()
	{
		yield return YieldCache.WaitForSeconds(6f);
		_isLoginActive = true;
		spr_LoginLoading.gameObject.SetActive(false);
		input_Id.enabled = true;
		input_Pw.enabled = true;
		lbl_Main.gameObject.SetActive(true);
		PopupManager.Instance.DeleteLoading();
		PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_POP_NETWORK_ERROR "), null, 30);
	}

	/// <summary>
	/// Called with the server's login result. It first unlocks the form and stops the timeout, so a
	/// late reply and the timeout cannot both run the restore. It then marks labels with
	/// errorColor: both fields for ER_NO_ID, ER_LOGIN_CALL_COUNT and ER_ISOLATION, and only the
	/// password for ER_PASSWORD. Nothing here resets those colours.
	/// </summary>
	public void ChangeLoginState(LMSC_LoginRes.Code res_code)
	{
		spr_LoginLoading.gameObject.SetActive(false);
		input_Id.enabled = true;
		input_Pw.enabled = true;
		lbl_Main.gameObject.SetActive(true);
		_isLoginActive = true;
		StopCoroutine("IEDelayLoginActiveButton");
		switch (res_code)
		{
		case LMSC_LoginRes.Code.ER_NO_ID:
			input_Id.label.color = errorColor;
			input_Pw.label.color = errorColor;
			StringPack.GetString("STRING_LOGIN_NO_ID");
			break;
		case LMSC_LoginRes.Code.ER_ALREADY_CALL:
			StringPack.GetString("STRING_LOGIN_ERROR_ALREADY");
			break;
		case LMSC_LoginRes.Code.ER_PASSWORD:
			input_Pw.label.color = errorColor;
			StringPack.GetString("STRING_LOGIN_PASSWORD");
			break;
		case LMSC_LoginRes.Code.ER_LOGIN_CALL_COUNT:
			input_Id.label.color = errorColor;
			input_Pw.label.color = errorColor;
			StringPack.GetString("STRING_LOGIN_CALL_COUNT");
			break;
		case LMSC_LoginRes.Code.ER_LEAVE:
			StringPack.GetString("STRING_LOGIN_LEAVE");
			break;
		case LMSC_LoginRes.Code.ER_ISOLATION:
		{
			input_Id.label.color = errorColor;
			input_Pw.label.color = errorColor;
			string.Concat(StringPack.GetString("STRING_LOGIN_ISOLATION"), "\n", StringPack.GetString("STRING_HELP_EMAIL"));
			break;
		}
		case LMSC_LoginRes.Code.ER_ALREADY_LOGINED:
			StringPack.GetString("STRING_LOGIN_LOGINED");
			break;
		case LMSC_LoginRes.Code.ER_DB_ERROR:
			StringPack.GetString("STRING_LOGIN_DB_ERROR");
			break;
		case LMSC_LoginRes.Code.ER_VERSION_ERROR:
			StringPack.GetString("STRING_LOGIN_VERSION");
			break;
		case LMSC_LoginRes.Code.ER_NO_CERTIFICATION:
			StringPack.GetString("STRING_LOGIN_NO_CERTIFICATION");
			break;
		case LMSC_LoginRes.Code.ER_MAC_ADDRESS:
			string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"));
			break;
		case LMSC_LoginRes.Code.ER_GAME_GRADE_ERROR:
			StringPack.GetString("STRING_LOGIN_GAME_GRADE");
			break;
		case LMSC_LoginRes.Code.ER_ANOTHER_PLAYER:
		case LMSC_LoginRes.Code.ER_OTHER_LAST_LOGIN_IP:
		case LMSC_LoginRes.Code.ER_INCORRECT_SITEKEY:
		case LMSC_LoginRes.Code.ER_MIGRATION_USER:
			break;
		}
	}

	/// <summary>
	/// Stops any running switch coroutine before starting a new one, so rapid taps do not leave two
	/// delayed page changes queued.
	/// </summary>
	public void OnClick_MainSwitch()
	{
		StopCoroutine("Action_SignIn");
		StartCoroutine("Action_SignIn");
	}

	public void OnClick_FindPassword()
	{
		OpenFindPassword();
	}

	public void OnClick_GoToLogin()
	{
		CloseFindPassword();
	}

	/// <summary>
	/// Opens the agreement page in the isReview layout, or sign-up directly otherwise; closing
	/// returns to login. Each change waits 0.3 s after the flag flips.
	/// </summary>
	private IEnumerator Action_SignIn()
	{
		if (!isSignUp)
		{
			isSignUp = true;
			yield return new WaitForSeconds(0.3f);
			if (GlobalDefine.isReview)
			{
				OpenAgreement();
			}
			else
			{
				OpenSignIn();
			}
		}
		else
		{
			isSignUp = false;
			yield return new WaitForSeconds(0.3f);
			CloseSignIn();
		}
	}

	/// <summary>
	/// Toggles the vertical find-password view with its own flag, which is independent of isSignUp.
	/// </summary>
	public void Action_FindPassword()
	{
		if (!isFindPassword)
		{
			isFindPassword = true;
			OpenFindPassword();
		}
		else
		{
			isFindPassword = false;
			CloseFindPassword();
		}
	}

	/// <summary>
	/// Disables the main button and removes all four possible click handlers, so nothing fires
	/// until a page adds its own. In the isReview layout the width is not reopened here, because
	/// OpenAgreement already widened it on the way to page 1.
	/// </summary>
	public void OpenSignIn()
	{
		btn_Main.GetComponent<BoxCollider>().enabled = false;
		btn_Main.SetState(UIButtonColor.State.Disabled, false);
		btn_Main.isEnabled = false;
		page_SignUp.InitInput();
		lbl_Main.text = StringPack.GetString("STRING_LOGIN_BUTTON_CREATE_ACCOUNT");
		lbl_Main.gameObject.SetActive(true);
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(OnClickLogin));
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(page_SignUp.OnClickCreateAccount));
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(page_Agreement.OnAgreementConfirm));
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(page_Author.OnGotoAutorlization));
		if (GlobalDefine.isReview)
		{
			Action_ChangePage(curPageIndex, 2);
			return;
		}
		Action_OpenWidth();
		Action_ChangePage(curPageIndex, 1);
	}

	/// <summary>
	/// Page 1 in the four-page layout is the agreement page. Activating it during Action_ChangePage
	/// runs Agreement.OnEnable, which attaches OnAgreementConfirm to the main button.
	/// </summary>
	public void OpenAgreement()
	{
		btn_Main.GetComponent<BoxCollider>().enabled = false;
		btn_Main.SetState(UIButtonColor.State.Disabled, false);
		btn_Main.isEnabled = false;
		lbl_Main.text = StringPack.GetString("STRING_OK_U");
		lbl_Main.gameObject.SetActive(true);
		page_Agreement.initValue();
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(OnClickLogin));
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(page_SignUp.OnClickCreateAccount));
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(page_Agreement.OnAgreementConfirm));
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(page_Author.OnGotoAutorlization));
		Action_OpenWidth();
		Action_ChangePage(curPageIndex, 1);
	}

	/// <summary>
	/// Unlike the other Open methods, this one leaves the main button enabled. Page 3 re-adds its
	/// handler in GoToAuthorization.OnEnable when Action_ChangePage activates it.
	/// </summary>
	public void OpenGotoAutorization()
	{
		btn_Main.GetComponent<BoxCollider>().enabled = true;
		btn_Main.SetState(UIButtonColor.State.Normal, true);
		btn_Main.isEnabled = true;
		lbl_Main.text = StringPack.GetString("STRING_OK_U");
		lbl_Main.gameObject.SetActive(true);
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(OnClickLogin));
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(page_SignUp.OnClickCreateAccount));
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(page_Agreement.OnAgreementConfirm));
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(page_Author.OnGotoAutorlization));
		Action_ChangePage(curPageIndex, 3);
	}

	/// <summary>
	/// Restores the login state: the button is enabled with OnClickLogin as its only handler among
	/// the four, the background narrows, and the view slides back to page 0.
	/// </summary>
	public void CloseSignIn()
	{
		btn_Main.GetComponent<BoxCollider>().enabled = true;
		btn_Main.SetState(UIButtonColor.State.Normal, true);
		btn_Main.isEnabled = true;
		lbl_Main.text = StringPack.GetString("STRING_LOGIN_TAP_LOGIN");
		EventDelegate.Add(btn_Main.onClick, new EventDelegate.Callback(OnClickLogin));
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(page_SignUp.OnClickCreateAccount));
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(page_Agreement.OnAgreementConfirm));
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(page_Author.OnGotoAutorlization));
		Action_CloseWidth();
		Action_ChangePage(curPageIndex, 0);
	}

	/// <summary>
	/// In the isReview layout, no page is shown: the web certification page opens with the language
	/// code, a loading overlay is added, and isReqDeepLink is set. Otherwise, the vertical panel
	/// springs up by its own height and the main button is switched to the password page's handler,
	/// disabled until that page allows it.
	/// </summary>
	public void OpenFindPassword()
	{
		if (GlobalDefine.isReview)
		{
			Singleton<LoginProcess>.Instance.isReqDeepLink = true;
			PopupManager.Instance.AddLoading();
			string languageCode = Util.GetLanguageCode();
			string url = string.Format("CertType=6&SiteKey={0}&VLang={1}", GlobalDefine.iSiteKey, languageCode);
			Application.OpenURL(GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_WebUserCert2, url));
			return;
		}
		page_Password.gameObject.SetActive(true);
		SpringPanel.Begin(scr_Vertical.gameObject, new Vector3(scr_Vertical.transform.localPosition.x, scr_Vertical.panel.height, scr_Vertical.transform.localPosition.z), 6f);
		lbl_Main.text = StringPack.GetString("STRING_OK_U");
		lbl_Main.gameObject.SetActive(true);
		btn_Main.GetComponent<BoxCollider>().enabled = false;
		btn_Main.SetState(UIButtonColor.State.Disabled, false);
		btn_Main.isEnabled = false;
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(OnClickLogin));
		EventDelegate.Add(btn_Main.onClick, new EventDelegate.Callback(page_Password.OnClickFindPassword));
		page_Password.InitInput();
	}

	/// <summary>
	/// Reverses OpenFindPassword's in-app path: it springs the panel back to y = 0 and hands the
	/// main button back to OnClickLogin.
	/// </summary>
	public void CloseFindPassword()
	{
		SpringPanel.Begin(scr_Vertical.gameObject, new Vector3(scr_Vertical.transform.localPosition.x, 0f, scr_Vertical.transform.localPosition.z), 6f);
		lbl_Main.text = StringPack.GetString("STRING_LOGIN_TAP_LOGIN");
		EventDelegate.Add(btn_Main.onClick, new EventDelegate.Callback(OnClickLogin));
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(page_Password.OnClickFindPassword));
		btn_Main.GetComponent<BoxCollider>().enabled = true;
		btn_Main.SetState(UIButtonColor.State.Normal, false);
		btn_Main.isEnabled = true;
	}

	/// <summary>
	/// Each tween starts from the sprite's current width, so an interrupted open or close continues
	/// smoothly. The existing tween is stopped first so two tweens do not fight over the width.
	/// </summary>
	public void Action_OpenWidth()
	{
		iTween.Stop(spr_Bg.gameObject);
		iTween.ValueTo(spr_Bg.gameObject, iTween.Hash("from", (float)spr_Bg.width, "to", 1092f, "time", 0.7f, "easeType", iTween.EaseType.easeOutQuad, "onupdatetarget", spr_Bg.gameObject, "onupdate", new Action<object>(delegate(object newVal)
		{
			float num = (float)newVal;
			spr_Bg.width = (int)num;
		})));
		iTween.Stop(spr_BottmBg.gameObject);
		iTween.ValueTo(spr_BottmBg.gameObject, iTween.Hash("from", (float)spr_BottmBg.width, "to", 957f, "time", 0.7f, "easeType", iTween.EaseType.easeOutQuad, "onupdatetarget", spr_BottmBg.gameObject, "onupdate", new Action<object>(delegate(object newVal)
		{
			float num2 = (float)newVal;
			spr_BottmBg.width = (int)num2;
		})));
	}

	/// <summary>
	/// Narrows both backgrounds to the login widths over the same 0.7 s.
	/// </summary>
	public void Action_CloseWidth()
	{
		iTween.Stop(spr_Bg.gameObject);
		iTween.ValueTo(spr_Bg.gameObject, iTween.Hash("from", (float)spr_Bg.width, "to", 714f, "time", 0.7f, "easeType", iTween.EaseType.easeOutQuad, "onupdate", new Action<object>(delegate(object newVal)
		{
			float num = (float)newVal;
			spr_Bg.width = (int)num;
		})));
		iTween.Stop(spr_BottmBg.gameObject);
		iTween.ValueTo(spr_BottmBg.gameObject, iTween.Hash("from", (float)spr_BottmBg.width, "to", 580f, "time", 0.7f, "easeType", iTween.EaseType.easeOutQuad, "onupdatetarget", spr_BottmBg.gameObject, "onupdate", new Action<object>(delegate(object newVal)
		{
			float num2 = (float)newVal;
			spr_BottmBg.width = (int)num2;
		})));
	}

	/// <summary>
	/// The direction factor is −1 when moving forward and +1 when moving back; equal indexes return
	/// without moving. For example, going from 0 to 1 slides page 0 to x = −956, where it is
	/// deactivated, and places page 1 at x = 956 before it slides to 0. Going from 1 to 0 mirrors
	/// this.
	/// </summary>
	public void Action_ChangePage(int curIndex, int targetIndex)
	{
		int num = 1;
		if (curIndex < targetIndex)
		{
			num *= -1;
		}
		else
		{
			if (curIndex == targetIndex)
			{
				return;
			}
			num *= num;
		}
		iTween.Stop(objs_ScrolledPages[curIndex]);
		iTween.MoveTo(objs_ScrolledPages[curIndex], iTween.Hash("x", 956 * num, "time", 0.5f, "isLocal", true, "easeType", iTween.EaseType.easeOutQuad, "Space", Space.Self, "onComplete", "Deactive_Page", "onCompleteParams", objs_ScrolledPages[curIndex], "onCompleteTarget", base.gameObject));
		Vector3 localPosition = objs_ScrolledPages[targetIndex].transform.localPosition;
		localPosition.x = (float)(956 * (num * -1));
		objs_ScrolledPages[targetIndex].transform.localPosition = localPosition;
		objs_ScrolledPages[targetIndex].gameObject.SetActive(true);
		iTween.Stop(objs_ScrolledPages[targetIndex]);
		iTween.MoveTo(objs_ScrolledPages[targetIndex], iTween.Hash("x", 0, "time", 0.5f, "isLocal", true, "easeType", iTween.EaseType.easeOutQuad, "Space", Space.Self));
		curPageIndex = targetIndex;
	}

	/// <summary>
	/// iTween calls this by name on completion, so the name must stay as it is.
	/// </summary>
	public void Deactive_Page(GameObject targetObj)
	{
		targetObj.SetActive(false);
	}

	/// <summary>
	/// Screen height expressed in UIRoot units. For example, an activeHeight of 720 on a 1080-pixel
	/// screen gives 720 / 1080 × 1080, which ceils to 720.
	/// </summary>
	public float GetScreenHeight()
	{
		float x = (float)NGUITools.FindInParents<UIRoot>(base.gameObject).activeHeight / (float)Screen.height;
		return Mathf.Ceil((float)Screen.height * x);
	}

	public void RemoveAll_Eventdelegate()
	{
	}

	/// <summary>
	/// Shows the spinner and locks the main button while isActive is true, and reverses both when
	/// it is false.
	/// </summary>
	public void Loading_MainButton(bool isActive)
	{
		spr_LoginLoading.gameObject.SetActive(isActive);
		lbl_Main.gameObject.SetActive(!isActive);
		if (isActive)
		{
			btn_Main.GetComponent<BoxCollider>().enabled = false;
			btn_Main.SetState(UIButtonColor.State.Disabled, false);
			btn_Main.isEnabled = false;
		}
		else
		{
			btn_Main.GetComponent<BoxCollider>().enabled = true;
			btn_Main.SetState(UIButtonColor.State.Normal, true);
			btn_Main.isEnabled = true;
		}
	}

	/// <summary>
	/// The escape key and a curtain tap both lead to the same close confirmation.
	/// </summary>
	public override void RunEscapeKeyEvent()
	{
		OnClosePopup();
	}

	public override void OnClickedCurtain()
	{
		OnClosePopup();
	}

	/// <summary>
	/// Asks for confirmation before closing, with a different message while the sign-up side is
	/// open; ClosePopup runs only on OK.
	/// </summary>
	private void OnClosePopup()
	{
		if (isSignUp)
		{
			PopupManager.Instance.CreatePopup_OkCancel(StringPack.GetString("STRING_LOGIN_POPUP_SIGNUP_OFF_MAG"), new OnCBEvent(ClosePopup), null);
		}
		else
		{
			PopupManager.Instance.CreatePopup_OkCancel(StringPack.GetString("STRING_LOGIN_POPUP_OFF_MAG"), new OnCBEvent(ClosePopup), null);
		}
	}
}
