/*
 * Drives sign-in for ID/password, guest, Facebook, Google, Game Center and Sign in with Apple
 * accounts. Each provider path gets a user id, prefixes it ("fb@", "go@", "ap@", "ae@") and passes
 * it to Request_Login. Request_Login stores the current type, id and password, then either calls
 * OnLogin directly or sends a web sign-in request whose JSON reply, on success, calls OnLogin with
 * the server token. OnLogin records the login type, stores the UserID, connects to the lobby and
 * sets a provider flag from the id prefix. Later callbacks read the stored request fields, so
 * Request_Login must run first; LogOut clears the saved credentials and flags.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using System;

public class LoginProcess : Singleton<LoginProcess>
{
    public enum LoginReqType
    {
        CALRIVIA,
        FACEBOOK,
        GOOGLE,
        GAMECENTER,
        GUEST,
        SigninWithApple,
        /// <summary>
        /// An alias with the same value as CALRIVIA, so every CALRIVIA comparison below also
        /// matches FULPOT.
        /// </summary>
        FULPOT = CALRIVIA,
    }

    /// <summary>
    /// These three are overwritten on every Request_Login call, even one that then returns early,
    /// and later callbacks (CBApiWebUserCheck, EvtWebData, CreatePopup_MoveAuthorPage) read them
    /// instead of their own arguments.
    /// </summary>
    LoginReqType    curLoginReqType;
    private string  curReqId        = "";
    private string  curReqPw        = "";

    #region public variable
    /// <summary>
    /// OnLogin sets this only for ids with none of the provider prefixes, and only after
    /// ConnectToLobby succeeds; LogOut clears it.
    /// </summary>
    public bool isLogin
    {
        get
        { return _isLogin; }
    }

    public bool isFBAccountLogin
    {
        get
        { return _isFBAccountLogin; }
    }

    public bool isGoogleLogin
    {
        get
        { return _isGoogleLogin; }
    }

    public bool isGCLogin
    {
        get
        { return _isGCLogin; }
    }

    public bool is_SigninWithApple_Login
    {
        get
        { return _is_SigninWithApple_Login; }
    }

    /// <summary>
    /// Set by google_login and called at most once, since google_login_failed clears it after use.
    /// </summary>
    System.Action<bool> _google_login_failed_handler = null;

    #endregion

    protected bool _isLogin;
    protected bool _isFBAccountLogin;
    protected bool _isGoogleLogin;
    protected bool _isGCLogin;
    protected bool _is_SigninWithApple_Login;

    private string sId;

    private string sPw;

    /// <summary>
    /// Replaced on every Request_Login call, so it becomes null when no callback is passed;
    /// OnAuthorization uses it and then clears it.
    /// </summary>
    private System.Action<bool> callBack_CheckComplete = null;

    public bool isReqDeepLink;


    /// <summary>
    /// The password path and the guest path log in at once; every other type first goes through the
    /// web sign-in request, which ends in CBApiLoginGoogleAndFacebook.
    /// </summary>
    public void Request_Login( LoginReqType __reqType, string __sId, string __sPw = "", System.Action<bool> _callBack_CheckComplete = null )
    {
        curLoginReqType =   __reqType;
        curReqId        =   __sId;
        curReqPw        =   __sPw;

        callBack_CheckComplete = _callBack_CheckComplete;

        // The request state above is already stored when this rejects an empty id, and no callback
        // or popup reports the rejection.
        if ( true == string.IsNullOrEmpty( __sId ) )
        {
            Debug.LogError( "Login Fail!!! : id null" );
            return ;
        }

        // ID/password login (and FULPOT, its alias) needs a non-empty password; guest and provider
        // logins don't.
        if ( LoginReqType.CALRIVIA == __reqType )
        { // 아이디 로그인.

            if ( true == string.IsNullOrEmpty( __sPw ) )
            {
                Debug.LogError( "Login Fail!!! : Password null" );
                return ;
            }

            OnLogin(    LoginReqType.CALRIVIA,    __sId,  __sPw   );
        }
        else if ( __reqType == LoginReqType.GUEST ) 
        {// 게스트 로그인으로 들어 온 경우.

            // OnLogin treats this as a guest only if the id contains "gu@"; otherwise it falls
            // through to the ID/password branch there.
            OnLogin(    LoginReqType.GUEST,     __sId,  __sPw   );
        }
        else
        { // 아이디 로그인이 아닌 경우.(페이스북, 구굴, 게임센터 로그인)

            // Facebook, Google, Game Center and Apple all share this server call; the server reply
            // supplies the token that OnLogin later uses as the password.
            LoginApiGoogleAndFacebook( __sId );
        }
    }

    #region FacebookLogin
    /// <summary>
    /// The success callback is invoked without a null check, so callers of FBLogin_CallBackFun must
    /// pass one; the fail callback may be null.
    /// </summary>
    private OnCBEvent _cbFBAuthSuccess;
    private OnCBEvent _cbFBAuthFail;
    public void FBLogin_CallBackFun( OnCBEvent __cbFBAuthSuccess, OnCBEvent __cbFBAuthFail)
    {
        _cbFBAuthSuccess    =   __cbFBAuthSuccess;
        _cbFBAuthFail       =   __cbFBAuthFail;

        FBLogin_Start();
    }

    /// <summary>
    /// On success, FacebookLogin builds the "fb@" id from the current access token and starts
    /// Request_Login.
    /// </summary>
    public void FBLogin_LoginScene()
    {
        this.FBLogin_CallBackFun(FacebookLogin, null);
    }

    void FBLogin_Start()
    {
        Debug.Log(string.Format("StartFBLogin login:{0}", FB.IsLoggedIn));

        // Three cases: logged in with a token string means success at once; logged in without one
        // means a token refresh; not logged in means a new permission login.
        if ( FB.IsLoggedIn )
        {
            if ( false == string.IsNullOrEmpty( AccessToken.CurrentAccessToken.TokenString ) )
            {
                _cbFBAuthSuccess();
            }
            else
            {
                FB.Mobile.RefreshCurrentAccessToken( FBLogin_CallbackRefresh );
            }
        }   
        else
        {
            FBLogin_WithReadPermissions();
        }
    }

    /// <summary>
    /// The private overload routes the result through FBLogin_Callback and the stored callbacks;
    /// the public one hands the result to the caller's delegate instead.
    /// </summary>
    private void FBLogin_WithReadPermissions()
    {
        FB.LogInWithReadPermissions(new List<string>() { "email", "public_profile", "user_friends" }, FBLogin_Callback);
    }

    public void FBLogin_WithReadPermissions( FacebookDelegate<ILoginResult> __callback )
    {
        FB.LogInWithReadPermissions(new List<string>() { "email", "public_profile", "user_friends" }, __callback );
    }

    /// <summary>
    /// Success needs both a token object and a non-empty token string; either missing goes to
    /// FBLogin_Fail.
    /// </summary>
    private void FBLogin_Req( AccessToken token)
    {
        Debug.Log("LoginFBReq Login:" + FB.IsLoggedIn);
        if (token != null)
        {
            string strMyToken = token.TokenString;
            Debug.Log("LoginFBReq token:" + (string.IsNullOrEmpty(strMyToken) ? "empty" : "received"));

            if ( false == string.IsNullOrEmpty( strMyToken ) )
            {
                _cbFBAuthSuccess();
            }
            else
            {
                FBLogin_Fail("LoginFBReq CurrentToken null ");
            }
        }
        else
        {
            FBLogin_Fail("LoginFBReq AccessToken null " );
        }
    }

    private void FBLogin_CallbackRefresh(IAccessTokenRefreshResult result)
    {
        Debug.Log(string.Format("LoginCallbackRefresh => {0}", result.AccessToken));

        // The refresh and login callbacks both treat an empty Error as success and then validate
        // the returned token.
        if ( true == string.IsNullOrEmpty( result.Error ) )
        {
            FBLogin_Req(result.AccessToken);
        }
        else
        {
            FBLogin_Fail(result.Error);
        }
    }

    void FBLogin_Callback(ILoginResult result)
    {
        Debug.Log(string.Format("LoginCallback => {0}", result.AccessToken));

        if (string.IsNullOrEmpty(result.Error))
        {
            FBLogin_Req(result.AccessToken);
        }
        else
        {
            FBLogin_Fail(result.Error);
        }
    }

    void FacebookLogin()
    {
        // For a Facebook user id of 123 this produces "fb@123".
        string strID = string.Format( "fb@{0}", AccessToken.CurrentAccessToken.UserId );

        Request_Login( LoginReqType.FACEBOOK, strID );
    }

    /// <summary>
    /// After notifying the optional fail callback and clearing the loading popup, this logs out of
    /// Facebook, so FB.IsLoggedIn is false and the next attempt starts with a fresh permission
    /// login.
    /// </summary>
    void FBLogin_Fail(string strError)
    {
        Debug.Log("Login cancelled by Player" + strError );

        if (_cbFBAuthFail != null)
        {
            _cbFBAuthFail();
        }

        PopupManager.Instance.ClearLoading();
        FB.LogOut();
    }

    public bool IsFBLoggedIn()
    {
        return FB.IsLoggedIn;
    }

    #endregion

    #region GPGS
    /// <summary>
    /// The result comes back in GPGSLogin_CallBack, which builds the "go@" id from GPGSManager.
    /// </summary>
    public void GooGleLogin_Start()
    {
        Singleton<GPGSManager>.Instance.LoginGooglePlayGames(GPGSLogin_CallBack);
    }


	/// <summary>
	/// A second Google path through SignInWithGoogle; the handler receives true on a user cancel
	/// and false on an init failure.
	/// </summary>
	public void google_login( System.Action<bool> google_login_failed_handler)
	{
		_google_login_failed_handler = google_login_failed_handler;

		google_login();
	}

	/// <summary>
	/// Init runs only once; after that this calls the init callback directly with "success" to go
	/// straight to sign-in.
	/// </summary>
	void google_login()
	{
		if ( false == SignInWithGoogle.GoogleLogin.instance.is_initialized )
		{
			SignInWithGoogle.GoogleLogin.instance.init(on_google_init_complete_for_login);
		}
		else
		{
			on_google_init_complete_for_login("success");
		}
	}

	void google_login_failed(bool is_canceled)
	{
		if ( _google_login_failed_handler != null)
		{
			_google_login_failed_handler(is_canceled);
			_google_login_failed_handler = null;
		}
	}

	void on_google_init_complete_for_login(string result)
	{
		// CompareTo returning 0 means the init result is exactly "success".
		if (result.CompareTo("success") == 0)
		{
			SignInWithGoogle.GoogleLogin.instance.sign_in((string sign_in_result) => 
			{
                // "cancel" is tested before "success"; a result containing neither does nothing,
                // and the failure handler is not called.
                if (sign_in_result.Contains("cancel"))
				{        
					google_login_failed(true);
				}
				else if (sign_in_result.Contains("success"))
				{
					string strID = string.Format( "go@{0}", SignInWithGoogle.GoogleLogin.instance.str_Id );
					GoogleLoginToken(strID);
				}
			});
		}
		else
		{
			google_login_failed(false);
		}
	}

	/// <summary>
	/// The loading popup is removed for both results, but a false result ends here with no message.
	/// </summary>
	public void GPGSLogin_CallBack(bool isResult)
    {
        Debug.Log("GPGSLogin_CallBack");
        Debug.Log("Google CallBack result:" + isResult);
        PopupManager.Instance.DeleteLoading();
        if (isResult)
        {
            Debug.Log("Google Id:" + Singleton<GPGSManager>.Instance.strId);

            string strID = string.Format("go@{0}", Singleton<GPGSManager>.Instance.strId);
            GoogleLoginToken(strID);
        }
    }
    public void GoogleLoginToken(string sToken)
    {
        Request_Login(LoginReqType.GOOGLE, sToken);
    }

    #endregion

    #region GameCenter
    /// <summary>
    /// An already authenticated local user goes straight to GameCenterLogin; otherwise
    /// authentication runs first, and a failure shows the Game Center failure popup.
    /// </summary>
    public void OnBtnLoginClicked()
    {
        if (Social.localUser.authenticated == true)
        {
            Debug.Log("message : once check success");
            Debug.Log("message : name == " + Singleton<GCManager>.Instance.GetIdGC());

            string sID = string.Format("ap@{0}", Singleton<GCManager>.Instance.GetIdGC());
            GameCenterLogin(sID);
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("message : login callback start");
                    Debug.Log("message : name == " + Singleton<GCManager>.Instance.GetIdGC());

                    string sID = string.Format("ap@{0}", Singleton<GCManager>.Instance.GetIdGC());
                    GameCenterLogin(sID);
                }
                else
                {
                    Debug.Log("message : Login Fail");
                    PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STIRING_GAMECENTER_LOGIN_POPUP_FAIL"), null, 30);
                }
            });
        }
    }

    /// <summary>
    /// The callback below only logs the result; it doesn't start Request_Login, which only happens
    /// through OnBtnLoginClicked.
    /// </summary>
    public void GCLogin_Start()
    {
        Debug.Log("message : LoginGC start(callback)");
        Singleton<GCManager>.Instance.LoginGC( GCLogin_CallBack);
    }
    public void GCLogin_CallBack(bool isResult)
    {
        Debug.Log("message : GCLogin_CallBack");
        Debug.Log("message : GameCenter CallBack result:" + isResult);
        if (isResult)
        {
            Debug.Log("message : Game Center Login Success.[GCLogin_Callback])");
        }
    }
    public void GameCenterLogin(string sToken)
    {
        Request_Login(LoginReqType.GAMECENTER, sToken);
    }

    /// <summary>
    /// Show the game center achievement UI
    /// </summary>
    public void ShowAchievementUI()
    {
        // When not authenticated, the UI is shown from the authentication callback on success.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowAchievementsUI();
                }
            });
        }

        // Runs right after the check, without waiting for the authentication callback above.
        Social.ShowAchievementsUI();
    }
    #endregion

    #region Apple Login
    /// <summary>
    /// Passed to init only the first time, since init runs only while the AppleID instance is
    /// uninitialized, so set it before the first SigninWithApple_Login call.
    /// </summary>
    string _apple_ClientSecret        =   "";
    public string Apple_ClientSecret { get { return _apple_ClientSecret; } set { _apple_ClientSecret = value; } }

    public void SigninWithApple_Login( GameObject __curtainWebView = null )
    {
        // The service id gets a "-dev" or "-qa" suffix for developer and QA server kinds; any
        // other kind keeps the base id.
        string service_id = "YOUR_APPLE_SERVICE_ID";

        if (E_SERVER.DEVELOPER == GlobalDefine._eServerKind)
        {
            service_id = "YOUR_APPLE_SERVICE_ID-dev";
        }
        else if (E_SERVER.QA == GlobalDefine._eServerKind)
        {
            service_id = "YOUR_APPLE_SERVICE_ID-qa";
        }

        string _auth_url = string.Format("{0}/lobby/api_Request.asp", GlobalDefine.szApiUrl);

        // The loading popup added here is removed by the init callback on error, or by the sign-in
        // callback.
        if ( false == SignInWithApple.AppleID.instance.is_initialized )
        {
            PopupManager.Instance.AddLoading();
            SignInWithApple.AppleID.instance.init(service_id, _auth_url, Apple_ClientSecret, Callback_SigninWithApple_init, __curtainWebView);
        }
        else
        {
            Callback_SigninWithApple_init("success");
        }
    }

    void Callback_SigninWithApple_init(string __result)
    {
        bool __onError  =   false;

        if (__result.Equals("success"))
        {
            // A token kept from an earlier sign-in skips the sign-in flow and logs in with its
            // email at once.
            if (SignInWithApple.AppleID.instance.token != null)
            {
                SigninWithApple_RequestLogin(SignInWithApple.AppleID.instance.token.user_email);
            }
            else
            {
                SignInWithApple.AppleID.instance.sign_in(Callback_SigninWithApple_sign_in);
            }
        }
        else
        {
            __onError   =   true;
        }


        if ( __onError == true )
            PopupManager.Instance.DeleteLoading();
    }

    /// <summary>
    /// The loading popup and web view are always removed; on success with a token a new loading
    /// popup covers the server login, while a failure just returns.
    /// </summary>
    void Callback_SigninWithApple_sign_in(string __result)
    {
        PopupManager.Instance.DeleteLoading();

        SignInWithApple.AppleID.instance.Destroy_Webview();

        if (__result.Equals("success"))
        {
            if (SignInWithApple.AppleID.instance.token != null)
            {
                PopupManager.Instance.AddLoading();
                this.SigninWithApple_RequestLogin(SignInWithApple.AppleID.instance.token.user_email);
            }
        }
    }

    public void SigninWithApple_RequestLogin(string __tokenUserEmail)
    {
        // Only the part before the first '@' is kept: for "abc@xyz" the login id becomes "ae@abc".
        string[] __aStrSplit = __tokenUserEmail.Split('@');
        string __sUserId     = __aStrSplit[0];

        string __strID       = string.Format("ae@{0}", __sUserId);

        Request_Login(LoginReqType.SigninWithApple, __strID);
    }
    #endregion


    /// <summary>
    /// The loading popup is added before validation, and the login aborts only when the id and the
    /// password are both empty.
    /// </summary>
    public void OnLogin(LoginReqType reqType, string __sId, string __sPw)
    {
        PopupManager.Instance.AddLoading();

        if (true == string.IsNullOrEmpty(__sId) && true == string.IsNullOrEmpty(__sPw))
        {
            Debug.LogError("Login Fail!!! : id or password null");
            return;
        }

        // The login type needs both the request type and the matching id prefix; for example a
        // GOOGLE request with id "fb@1" matches no branch and is saved as Calrivia.
        if (LoginReqType.FACEBOOK == reqType && __sId.Contains("fb@"))
        {
            GlobalData.g_eLoginType = GlobalData.eLOGIN_TYPE.eLoginType_Facebook;
            PlayerPrefs.SetInt( "LoginType", (int)GlobalData.eLOGIN_TYPE.eLoginType_Facebook);
        }
        else if (LoginReqType.GOOGLE == reqType && __sId.Contains("go@"))
        {
            GlobalData.g_eLoginType = GlobalData.eLOGIN_TYPE.eLoginType_Google;
            PlayerPrefs.SetInt("LoginType", (int)GlobalData.eLOGIN_TYPE.eLoginType_Google);
        }
        else if (LoginReqType.GAMECENTER == reqType && __sId.Contains("ap@"))
        {
            GlobalData.g_eLoginType = GlobalData.eLOGIN_TYPE.eLoginType_GameCenter;
            PlayerPrefs.SetInt("LoginType", (int)GlobalData.eLOGIN_TYPE.eLoginType_GameCenter);
        }
        else if (LoginReqType.GUEST == reqType && __sId.Contains("gu@"))
        {// 게스트토큰.
            GlobalData.g_eLoginType = GlobalData.eLOGIN_TYPE.eLoginType_Facebook;
            PlayerPrefs.SetInt("LoginType", (int)GlobalData.eLOGIN_TYPE.eLoginType_Guest);
        }
        else if (LoginReqType.SigninWithApple == reqType && __sId.Contains("ae@"))
        {
            GlobalData.g_eLoginType = GlobalData.eLOGIN_TYPE.eLoginType_SigninWithApple;
            PlayerPrefs.SetInt("LoginType", (int)GlobalData.eLOGIN_TYPE.eLoginType_SigninWithApple);
        }
        else
        {
            GlobalData.g_eLoginType = GlobalData.eLOGIN_TYPE.eLoginType_Calrivia;
            PlayerPrefs.SetInt("LoginType", (int)GlobalData.eLOGIN_TYPE.eLoginType_Calrivia);
        }

        // For provider logins the password argument here is the server token from the sign-in
        // reply, not a user password.
        UserID _user = new UserID(__sId, __sPw, 0);
        DataHelper.Instance().Overwrite<UserID>(_user);

        // Only a positive result counts as failure; zero or below sets the provider flag, chosen
        // from the id prefix alone.
        int result = NetworkManager.ConnectToLobby();
        if (0 < result)
        {
            Debug.Log("Connect Fail ConnectToLobby ErrorCode:" + result);
        }
        else
        {
            if (__sId.Contains("fb@"))
            {
                _isFBAccountLogin = true;
            }
            else if (__sId.Contains("go@"))
            {
                _isGoogleLogin = true;
            }
            else if (__sId.Contains("ap@"))
            {
                _isGCLogin = true;
            }
            else if (__sId.Contains("ae@"))
            {
                _is_SigninWithApple_Login = true;
            }
            else
            {
                // Guest ids ("gu@") and plain ids both set the general login flag.
                _isLogin = true;
            }
        }

        // Runs whether or not the lobby connection succeeded, and saves curReqPw from
        // Request_Login rather than __sPw, which may be a server token.
        if ( LoginReqType.CALRIVIA == curLoginReqType )
        {
            PlayerPrefs.SetString( "id", __sId);
            PlayerPrefs.SetString( "pw", curReqPw);
        }

        // Uses the id stored by Request_Login, not the __sId argument.
        GlobalData.g_strID = this.curReqId;
    }

    /// <summary>
    /// DownManager reports back by method name on this GameObject, so renaming CBApiWebUserCheck or
    /// CBApiFailWebUserCheck breaks the callback.
    /// </summary>
    public void Check_UserID(string __sId)
    {
        Debug.Log("ButtonFunction : isCheckUserID");

        PopupManager.Instance.DeleteLoading();
        string argument = string.Format("CertType=2&UserID={0}&SiteKey={1}", __sId, GlobalDefine.iSiteKey);
        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_WebUserIdCheckReq, argument);
        Debug.Log("ButtonFuntion :url  " + url);

        DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiWebUserCheck", "CBApiFailWebUserCheck");
    }

    public void CBApiFailWebUserCheck()
    {
    }

    public void CBApiWebUserCheck(CDownManagerItem item)
    {
        string strCBObj = item.objDownloaded as string;
        Debug.Log(string.Format("CBApiWebUserCheck => length {0}", strCBObj == null ? 0 : strCBObj.Length));

        // An unparsable reply returns silently, with no popup and no login.
        var jsonDec = SimpleJSON.JSONNode.Parse(strCBObj);
        if (jsonDec == null)
        {
            return;
        }

        int returnCode          = jsonDec["ReturnCode"].AsInt;
        // These two are read with ToString rather than Value, which is why they are tested with
        // Contains instead of equality.
        string memberCheck      = jsonDec["MemberCheck"].ToString();
        string authCheck        = jsonDec["AuthCheck"].ToString();
        string __strToken       = jsonDec["Token"].Value;

        // With code 0: a member with auth logs in with the returned token, a member without auth
        // goes to OnAuthorization, and a non-member is handled only for ID/password requests.
        if (returnCode == 0)
        {
            if (memberCheck.Contains("Y"))
            {
                if (authCheck.Contains("Y"))
                {
                    OnLogin(curLoginReqType, curReqId, __strToken);
                }
                else
                {
                    OnAuthorization(curLoginReqType);
                }
            }
            else
            {
                if (LoginReqType.CALRIVIA == curLoginReqType)
                {
                    OnSignIn();
                }
            }
        }
        else
        {
            Debug.Log("ButtonFunction : isCheckUserID Fail");

            PopupManager.Instance.DeleteLoading();
            PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), returnCode), null, 30);
        }
    }

	/// <summary>
	/// The callback, when given, replaces the redirect popup; it is cleared either way, so a second
	/// check needs a new Request_Login with a callback.
	/// </summary>
	public void OnAuthorization( LoginReqType reqType )
	{
		if ( null != callBack_CheckComplete )
		{ // 인증 확인만 체크하기 위한 경우
			callBack_CheckComplete(true);
		}
		else
		{ // 인증 확인 후 로그인 하려는 경우.
			CreatePopup_MoveAuthorPage();
        }

		callBack_CheckComplete	= null;
	}
	/// <summary>
	/// On OK this opens the certification page in the browser with CertType=5 and the stored id,
	/// then closes the login popup if one is open; cancel does nothing.
	/// </summary>
	public void CreatePopup_MoveAuthorPage()
	{
		string argument	    = string.Format("CertType=5&UserID={0}&SiteKey={1}", curReqId, GlobalDefine.iSiteKey);
		string url	=	GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_WebUserCert2, argument);

		PopupManager.Instance.CreatePopup_OkCancel( StringPack.GetString( "STRING_POPUP_GOTOAUTHORIZATION" ), ()=>
		{
			Application.OpenURL(url);

			PopupBase _popup	=	PopupManager.Instance.GetPopupByType( PopupManager.Popup_Type.LOGIN_POPUP );
			if ( null != _popup )
			{
				_popup.ClosePopup();
			}

		}, null );
	}

	public void OnSignIn()
	{
		PopupBase _popup	=	PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.LOGIN_POPUP);
		bool _isLoginPopup	=	(null != _popup.GetComponent<LoginPopup>());
	}



    public void LoginApiGoogleAndFacebook(string __sId)
    {
        // The id and tracking values are URL-escaped; the site key, language number and platform
        // are inserted as they are.
        string argument	    = string.Format( "UserId={0}&SiteKey={1}&MediaSource={2}&Campaign={3}&AdSet={4}&LangType={5}&Platform={6}",
            WWW.EscapeURL(__sId), GlobalDefine.iSiteKey, WWW.EscapeURL(TrackingManager.Instance.MediaSource), WWW.EscapeURL(TrackingManager.Instance.Campaign), WWW.EscapeURL(TrackingManager.Instance.AdSet), (int)GlobalDefine.eLanguage, GlobalDefine.iPlatform );

        Debug.Log(string.Format("LoginApiGoogleAndFacebook strArg : {0}", argument));
	    string url		    = GameManager.Instance.GetWebUrl( GameManager.eWebReqAddressType.eWebReqAddressType_SendSignIn, argument);
	    // As with Check_UserID, the reply is delivered by method name to the two callbacks below.
	    DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiLoginGoogleAndFacebook", "CBApiFailLoginGoogleAndFacebook" );
    }

    void CBApiFailLoginGoogleAndFacebook()
    {
        Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString( "STRING_SIGNIN_ERROR_99" ), ToastPopup.ePos.ePos_Top, false);
    }

    void CBApiLoginGoogleAndFacebook(CDownManagerItem item)
    {
        string strCBObj = item.objDownloaded as string;
        Debug.Log( string.Format("CBApiLoginGoogleAndFacebook => length {0}", strCBObj == null ? 0 : strCBObj.Length) );

        var jsonDec = SimpleJSON.JSONNode.Parse(strCBObj);
        if (jsonDec == null)
        {
            return;
        }

        // A reply without ReturnCode shows nothing; only the success code continues to OnLogin,
        // and every other code picks a message.
        var jReturnCode	    = jsonDec["ReturnCode"];
        string __strToken       = jsonDec["Token"].Value;

        if (jReturnCode != null)
        {
            string strPrint = string.Empty;
            int returnCode  =   jReturnCode.AsInt;

            switch (returnCode)
            {
            case (int)GlobalDefine.JSON_Login_State_Code.eJSON_Login_State_Code_Success:
                OnLogin(curLoginReqType, curReqId, __strToken);
                return;
            case (int)GlobalDefine.JSON_Login_State_Code.eJSON_Login_State_Code_AlreadyFBAccount:
                strPrint = StringPack.GetString("STRING_SIGNIN_ERROR_21");
                break;
            case (int)GlobalDefine.JSON_Login_State_Code.eJSON_Login_State_Code_AlreadyMemberSNSAccount:
                strPrint = StringPack.GetString("STRING_SIGNIN_ERROR_22");
                break;
            case (int)GlobalDefine.JSON_Login_State_Code.eJSON_Login_State_Code_WrongPW_Too_Many:
                strPrint = StringPack.GetString("STRING_SIGNIN_ERROR_23");
                break;
            case (int)GlobalDefine.JSON_Login_State_Code.eJSON_Login_State_Code_WrongPW:
                strPrint = StringPack.GetString("STRING_SIGNIN_ERROR_24");
                break;
            case (int)GlobalDefine.JSON_Login_State_Code.eJSON_Login_State_Code_NotExist_ID:
                strPrint = StringPack.GetString("STRING_SIGNIN_ERROR_25");
                break;
            case (int)GlobalDefine.JSON_Login_State_Code.eJSON_Login_State_Code_WrongAccessToken:
                strPrint = StringPack.GetString("STRING_SIGNIN_ERROR_26");
                break;
            case (int)GlobalDefine.JSON_Login_State_Code.eJSON_Login_State_Code_AccountProhibition:
                strPrint = StringPack.GetString("STRING_SIGNIN_ERROR_27");
                break;
            case (int)GlobalDefine.JSON_Login_State_Code.eJSON_Login_State_Code_AccountProhibition_Withdraw:
                strPrint = StringPack.GetString("STRING_SIGNIN_ERROR_28");
                break;
            case (int)GlobalDefine.JSON_Login_State_Code.eJSON_Login_State_Code_AccountProhibition_Expired:
                strPrint = StringPack.GetString("STRING_SIGNIN_ERROR_29");
                break;

            case (int)GlobalDefine.JSON_Login_State_Code.eJSON_Login_State_Code_DB_FAIL:
                strPrint = StringPack.GetString("STRING_SIGNIN_ERROR_99");
                break;

            default:
                // Codes not listed show the generic error text with the numeric code filled in.
                strPrint = string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), returnCode);
                break;
            }

            // In review mode the message appears as a toast instead of an OK popup.
            if (GlobalDefine.isReview)
            {
                Singleton<ToastPopup>.Instance.toastMessage(strPrint, ToastPopup.ePos.ePos_Top, false);
            }
            else
            {
                PopupManager.Instance.CreatePopup_Ok(strPrint, null, 30);
            }
        }
    }

    /// <summary>
    /// The provider sign-outs test FB.IsLoggedIn and the flags, so they must run before the flags
    /// are reset below.
    /// </summary>
    public void LogOut()
    {
        DataHelper.Instance().Remove<MS_DBLoginInfo>();

        PlayerPrefs.DeleteKey( "id" );
        PlayerPrefs.DeleteKey("pw");

        PlayerPrefs.DeleteKey("LoginType");

        if ( FB.IsLoggedIn )
            FB.LogOut();

        if ( _isGoogleLogin )
            Singleton<GPGSManager>.Instance.LogoutGPGS();

        if ( _is_SigninWithApple_Login )
            SignInWithApple.AppleID.instance.sign_out();

        _isLogin                =   false;
        _isFBAccountLogin       =   false;
        _isGoogleLogin          =   false;
        _is_SigninWithApple_Login = false;
    }

    /// <summary>
    /// Any message other than "success" is ignored; on success the stored request is retried,
    /// directly for ID/password and through the web sign-in for the other types.
    /// </summary>
    public void EvtWebData(string msg)
    {
        if ( "success" ==  msg )
        {
            if ( LoginReqType.CALRIVIA == curLoginReqType )
            {
                OnLogin( curLoginReqType, curReqId, curReqPw );
            }
            else
            {
                LoginApiGoogleAndFacebook( curReqId );
            }
        }
    }
}
