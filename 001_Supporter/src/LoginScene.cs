using DataCache;
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class CGoldUserInfo
{
    public int nUserNo;
    public long n64Chips;
    public string osNickName = "";
    public string szCountry = "";

    public CGoldUserInfo(int nUserNo, string osNickName, string szCountry, long n64Chips)
    {
        this.nUserNo = nUserNo;
        this.osNickName = osNickName;
        this.szCountry = szCountry;
        this.n64Chips = n64Chips;
    }
}
public class LoginScene : MonoBehaviour, IEscapeKey
{
    [Header("Debug Code")]
    public GameObject objIpChange;
    public UILabel _lblDebugServerInfo;
    public UIInput _lblDebugFPIP;
    public UIInput _lblDebugFPPort;


    [Header("Login Variable")]
    public GameObject pane_Login;
    public Transform trsfm_LoginTitle;
    public GameObject goBtn_GameStart;
    public GameObject goButtons;
    public GameObject goBtnGamecenter;
    public GameObject goBtnGoogle;
    public GameObject goSprGoogle;
    public GameObject goBtnFacebook;
    public GameObject goBtnFulPot;
    public GameObject goBtnGuest;
    public GameObject goBtnSigninWithApple;
    public UILabel labelDown;
    public UILabel lblVersion;
    public GameObject curtain_WebView;

    public GameObject _objUpdatePopup;
    public UILabel _lblUpdateMessage;
    public float fTestCode = 0f;

    private bool isInitCompleteFB;
    private bool isInitComplete;
    public bool _isAutoLogin;

    private int countClickButton = 0;

    public void IPChange()
    {
        GlobalDefine.InitApiAndFTPUrl();

        if (UIButton.current.name.Equals("Morgan"))
        {
            NetworkManager.instance.eServerKind = E_SERVER.SERVER_DEV;
        }
        else if (UIButton.current.name.Equals("Test"))
        {
            NetworkManager.instance.eServerKind = E_SERVER.DEVELOPER;
        }
        else if (UIButton.current.name.Equals("QA"))
        {
            NetworkManager.instance.eServerKind = E_SERVER.QA;
        }
    }

    public void OnClickApply()
    {
        NetworkManager.instance.SetConnectServerInfo(_lblDebugFPIP.value, int.Parse(_lblDebugFPPort.value));
    }

    void OnGUI()
    {
    }
    // Use this for initialization
    void Awake()
    {
        PopupManager.Instance.AddLoading();
        DataHelper.Instance().Remove<IQuestListInfo>();
        AttachEscapeKey();
    }
    void OnDestroy()
    {
        DetachEscapeKey();
    }
    void Start()
    {
        isInitComplete = false;
        Debug.Log("LoginScene::Start isDebugBuild:" + Debug.isDebugBuild);
        Debug.Log("LoginScene::Start _isDevoper:" + GlobalDefine._isDevoper);
        if (true == GlobalDefine._isDevoper)
        {
            GlobalDefine.InitVersion();
            GlobalDefine.InitApiAndFTPUrl();
            objIpChange.SetActive(true);
        }

        TrackingManager.Instance.Initalize();
        if (GlobalDefine._isDevoper)
        {
            lblVersion.text = string.Format("VER. {0} {1}(Dev version)", GlobalDefine.strVersion, GameManager.Instance.SimpleServerKindName());
            if (GlobalDefine.isReview == true)
            {
                Debug.Log("is Review");
                lblVersion.text = lblVersion.text + string.Format(" + (Review) + ({0})", GlobalDefine.eLanguage);
            }
            else
            {
                Debug.Log("is not Review");
            }
        }
        else
        {
            lblVersion.text = string.Format("VER.{0} build.{1}{2}", GlobalDefine.strVersion, GlobalDefine.iBundleVersion, GameManager.Instance.SimpleServerKindName());
        }

        if(GlobalDefine.isReview == true)
        {
            TouchScreenKeyboard.hideInput = true;
        }

        //게임시작 버튼이 ON된 상태에서 멀티터치로 팔로그인버튼 연속으로 클릭시 버그 발생
        Input.multiTouchEnabled = false;

        InitData();


        if (GameManager.Instance._isAppOnceLogin)
        {
            Singleton<AvatarManager>.Instance.Init();

            Singleton<PingCheckerManager>.Instance.ApiRelayServerReq();

            InitializeFB();

            Singleton<StringPack>.Instance.Initialize(
                () =>
                {
                    ClassSingleton<ObserverType_Localization_UILabel>.Instance.Execute();
                    ClassSingleton<ObserverType_Localization_UILabel>.Instance.DetachAll();

                    ClassSingleton<ObserverType_Localization_UIInput_DefaultText>.Instance.Execute();
                    ClassSingleton<ObserverType_Localization_UIInput_DefaultText>.Instance.DetachAll();

                    if (!goButtons.activeSelf)
                    {
                        if (isInitComplete)
                        {
                            goButtons.SetActive(true);
                            ButtonAction();
                        }
                    }
                    if (!goBtn_GameStart.activeSelf)
                    {
                        goBtn_GameStart.SetActive(true);
                    }
                },
                () =>
                {
                    Debug.LogError("LoginScene::Start Failed StringXmlLoading ");
                }
            );

            Singleton<ProductPack>.Instance.Initalize();
        }
        else
        {
            if (Facebook.Unity.FB.IsInitialized)
            {
                InitCompleteFB();
            }
            else
            {
                ApiInitialize();
            }
        }
        Singleton<AudioManager>.Instance.BGM.Play(AudioModelBgm.E_Bgm.BGM_LOBBY);
        PlayerPrefs.DeleteKey("Show_ChangeTable_GuideToolTip");

        goBtnGuest.gameObject.SetActive(false);
    }

    private void InitData()
    {
        LobbyManager.Instance.InitData();

        DataHelper.Instance().Remove<GameTableList>();
        DataHelper.Instance().Remove<TableOptions>();
        DataHelper.Instance().Remove<TournamentList>();
        PopupManager.Instance.InitData();
        GameManager.Instance.ResetBestHand();
        Singleton<EventGameManager>.Instance.InitData();

        ClassSingleton<ObserverDailyQuest>.Instance.isQuestLock = false;
    }

    void InitializeFB()
    {
        Facebook.Unity.FB.Init(InitCompleteFB, InitFailFB);
    }

    private void ApiInitialize()
    {
        string language = Util.GetLanguageCode();

        string strUrl = string.Format("{0}/api/notice/fulpotInitializeInfo_v3.asp?clientVersion={1}&langType={2}&siteKey={3}&MediaSource={4}&Campaign={5}&AdSet={6}&Platform={7}",
            GlobalDefine.szApiUrl, GlobalDefine.iBundleVersion, language, GlobalDefine.iSiteKey, WWW.EscapeURL(TrackingManager.Instance.MediaSource), WWW.EscapeURL(TrackingManager.Instance.Campaign), WWW.EscapeURL(TrackingManager.Instance.AdSet), GlobalDefine.iPlatform);

        DownManager.Add(EDownManagerType.API, strUrl, false, gameObject, "CBApiInitialize", "CBApiFailInitialize");
    }
    void CBApiFailInitialize()
    {
        Debug.LogError("CBApiFailInitialize");
        base.StartCoroutine("IEReqApiInitialize");
    }
    void CBApiInitialize(CDownManagerItem item)
    {
        string str = item.objDownloaded as string;
        JSONNode N = JSONNode.Parse(str);
        if (N == null)
            return;

        JSONNode node_procStat = N["proc_stat"];
        JSONNode node_initInfo = N["INIT_INFO"];
        JSONNode node_fp = N["FP_POINT"];
        JSONNode node_IAP = N["CashShop"];
        JSONNode node_GameMoneyBalance = N["GameMoneyBalance"];
        JSONNode node_FreeRoom = N["FreeRoomYN"];
        JSONNode node_Event = N["EventYN"];
        JSONNode node_EventOffer = N["EventOfferYN"];
        JSONNode node_GuestLogin = N["GuestLogin"];
        JSONNode node_MonthlyArena = N["MonthlyArena"];
        JSONNode node_Gold = N["GoldYN"];
        JSONNode node_AppleCode = N["AppleCode"];

        Debug.Log("node_IAP !! : " + ((string)node_IAP));

        if (node_procStat != null)
        {
            if (node_procStat.AsInt == 0 || node_procStat.AsInt == 14)
            {
                if (node_procStat.AsInt == 14)
                {
                    PopupManager.Instance.DeleteLoading();
                    string msg = N["proc_msg"].ToString();
                    msg = msg.Substring(1, msg.Length - 2);
                    PopupManager.Instance.CreatePopup_OkCancel(msg, OnWebUpdatePage);
                }

                if (node_FreeRoom != null)
                {
                    LobbyManager.Instance.isFreeRoom = node_FreeRoom.Value.Equals("Y");
                    Debug.Log("CBApiInitialize isFreeRoom:" + LobbyManager.Instance.isFreeRoom);
                }
                LobbyManager.Instance.isGoldContents = false;

                //0:비활성화  1:활성화  2:종료
                if (node_Event != null)
                {
                    AssignManager.Instance.eventStatus = (AssignManager.EventStatus)node_Event.AsInt;
                }
                if (node_EventOffer != null)
                {
                    AssignManager.Instance.offerStatus = (AssignManager.SpecialOfferStatus)node_EventOffer.AsInt;
                }

                //=================================FP_POINT========================================//
                if (node_fp != null)
                {
                    string text = string.Empty;
                    for (int i = 0; i < 100; i++)
                    {
                        AssignManager.Instance.uFp_Level[i] = (long)node_fp[i].AsDouble;
                        string text2 = text;
                        text = text2 + string.Format(" Lv:{0} FP:{1},", i, AssignManager.Instance.uFp_Level[i]);
                    }
                }

                //=================================CashShop========================================//
                if (node_IAP != null)
                {
                    List<string> list = new List<string>();
                    string empty = string.Empty;
                    string text3 = string.Empty;
                    for (int i = 0; i < node_IAP.Count; i++)
                    {
                        text3 = node_IAP[i].ToString().Trim('"');
                        empty += text3 + " ";
                        list.Add(text3);
                    }
                    Singleton<PurchaseManager>.Instance.InitPurchasing_WithProductList(list);
                }

                if (node_GameMoneyBalance != null)
                {
                    FPDefine.MD_MULTIPLY_CHIPS = float.Parse(node_GameMoneyBalance.Value, CultureInfo.InvariantCulture);
                }
                else
                {
                    FPDefine.MD_MULTIPLY_CHIPS = 10f;
                }


                if (node_GuestLogin != null)
                {
                    if (!node_GuestLogin.Value.Equals("Y"))
                    {
                        goBtnGuest.gameObject.SetActive(false);
                    }
                }

                if (null != node_MonthlyArena)
                {
                    if (node_MonthlyArena.Value.Equals("Y"))
                    {
                        LobbyManager.Instance.isMonthlyArenaActive = true;
                    }
                }

                if (null != node_AppleCode)
                {
                    Singleton<LoginProcess>.Instance.Apple_ClientSecret = node_AppleCode.Value;
                }

                ApiServerInfo();
            }
            else if (node_procStat.AsInt == 13 || node_procStat.AsInt == 12)
            {
                //업데이트 팝업
                //강제업데이트는 닫기 버튼 표시되지 않고 [업데이트] 버튼만 표시
                PopupManager.Instance.DeleteLoading();
                string msg = N["proc_msg"].ToString();
                msg = msg.Substring(1, msg.Length - 2);
                PopupManager.Instance.CreatePopupNonClose_Ok(msg, Util.OnWebUpdatePage);
            }
            else
            {
                PopupManager.Instance.DeleteLoading();
                string msg = N["proc_msg"].ToString();
                msg = msg.Substring(1, msg.Length - 2);
                PopupManager.Instance.CreatePopup_Ok(msg, OnCloseApplication);
            }
        }
    }

    void ApiServerInfo()
    {
        string strUrl = string.Format("{0}/api/notice/ServerInfoGet_v1.asp?siteKey={1}", GlobalDefine.szApiUrl, GlobalDefine.iSiteKey);
        DownManager.Add(EDownManagerType.API, strUrl, false, gameObject, "CBApiGameInfo", "CBApiFailGameInfo");
    }
    void CBApiFailGameInfo(CDownManagerItem item)
    {
        string str = item.objDownloaded as string;
        Debug.LogError("CBApiFailGameInfo " + str);

        if (PlayerPrefs.HasKey("SerInfo"))
        {
            string szRet = PlayerPrefs.GetString("SerInfo");
            ApiGameInfo(szRet);
        }
        else
        {
            PopupManager.Instance.CreatePopup_Ok("Error GetServerInfo");
        }
    }
    void CBApiGameInfo(CDownManagerItem item)
    {
        string str = item.objDownloaded as string;
        ApiGameInfo(str);
    }
    void ApiGameInfo(string szRet)
    {
        JSONNode N = JSONNode.Parse(szRet);
        if (N == null)
            return;
        JSONNode node_procStat = N["proc_stat"];

        if (node_procStat != null)
        {
            if (node_procStat.AsInt == 0)
            {
                JSONNode node_Member = N["FP_LS_INFO"];
                string szIp = node_Member[0]["ServerIP"].Value;
                string szDomain = node_Member[0]["ServerDomain"].Value;
                int iPort = node_Member[0]["ServerPort"].AsInt;

                if ((E_SERVER.SERVER_DEV).Equals(NetworkManager.instance.eServerKind))
                {
                    NetworkManager.instance.eServerKind = E_SERVER.SERVER_DEV;
                }
                else
                {
                    NetworkManager.instance.SetConnectServerInfo(szDomain, iPort);
                }

                _lblDebugFPIP.value = szDomain;
                _lblDebugFPPort.value = iPort.ToString();

                OnInitComplete();
            }
        }
    }

    public void OnWebUpdatePage()
    {
        #if !UNITY_EDITOR
        string szUpdateUrl = string.Empty;
		szUpdateUrl = string.Format ("https://play.google.com/store/apps/details?id=com.prisarex.fulpotgenius");
        PopupManager.Instance.OpenWebView(szUpdateUrl);
		#endif
    }

    public void OnCloseApplication()
    {
        Application.Quit();
    }
    void InitCompleteFB()
    {
        if (isInitCompleteFB)
            return;
        Debug.Log("InitCompleteFB");
        ApiInitialize();
        isInitCompleteFB = true;
    }

    void InitFailFB(bool isGameShown)
    {
        Debug.LogError("InitFailFB isGameShown:" + isGameShown);
        goBtnFacebook.SetActive(false);
        ApiInitialize();
    }

    IEnumerator IEReqApiInitialize()
    {
        yield return YieldCache.WaitForSeconds(3f);
        if (isInitCompleteFB)
            ApiInitialize();
        else
            InitializeFB();
    }

	// Update is called once per frame
	void Update()
	{
	}

    #region TEST CODE

    IEnumerator TestCode()
    {
        yield break;
    }
    #endregion //TEST CODE


    void PrintDebugServerLabel()
    {
        if (NetworkManager.instance.eServerKind == E_SERVER.QA)
        {
            _lblDebugServerInfo.text = "Fulpot Server - QA";
        }
        else if (NetworkManager.instance.eServerKind == E_SERVER.REAL)
        {
            _lblDebugServerInfo.text = "Fulpot Server - Real";
        }
        else
        {
            _lblDebugServerInfo.text = "Fulpot Server - Dev";
        }
    }

    /// <summary>
    /// Procedure After Login
    /// </summary>
    public void OnInitComplete()
    {
        NativePluginManager.Instance.bTokenSent = false;
        NetworkManager.instance.DisConnectAll();

        #region [구글 > 페이스북 > 비회원 로그인 순서] 기존 로그인 구조
        if (!GlobalDefine._isDevoper)
        {
            if (GameManager.Instance._isAppOnceLogin)
            {
                if (PlayerPrefs.HasKey("LoginType"))
                {
                    _isAutoLogin = true;
                    int type = PlayerPrefs.GetInt("LoginType");

                    if (type == 2)
                    {
                        OnClickFacebook();
                    }
                    else if (type == 1)
                    {
                        OnClickGoogle();
                    }
                    else if (type == 5)
                    {
                        OnClickGameCenter();
                    }
                    else if (type == 6)
                    {
                        OnClick_SigninWithApple();
                    }
                    else if (type == 3)
                    {
                        string id = PlayerPrefs.GetString("id");
                        string pw = PlayerPrefs.GetString("pw");

                        GlobalData.g_strID = id;
                        DataHelper.Instance().Overwrite<UserID>(new UserID(id, pw, 0));

                        NetworkManager.ConnectToLobby();
                    }
                    else
                    {
                        _isAutoLogin = false;
                    }
                }
                else
                {
                    goBtnGoogle.SetActive(true);
                    goBtnFacebook.SetActive(true);
                    goBtnFulPot.SetActive(true);
                    goBtnSigninWithApple.SetActive(true);
                    goBtnGamecenter.SetActive(false);
                    PopupManager.Instance.DeleteLoading();
                }
            }
            else
            {
                goBtnGoogle.SetActive(true);
                goBtnFacebook.SetActive(true);
                goBtnFulPot.SetActive(true);
                goBtnSigninWithApple.SetActive(true);
                goBtnGamecenter.SetActive(false);
                PopupManager.Instance.DeleteLoading();
            }
        }
        else
        {
            goBtnGoogle.SetActive(true);
            goBtnFacebook.SetActive(true);
            goBtnFulPot.SetActive(true);
            goBtnSigninWithApple.SetActive(true);
            goBtnGamecenter.SetActive(false);
            PopupManager.Instance.DeleteLoading();
        }
        #endregion

        isInitComplete = true;

        if (!goButtons.activeSelf && StringPack.dicCount > 0)
        {
            goButtons.SetActive(true);
            ButtonAction();
        }

        if (!goBtn_GameStart.activeSelf)
        {
            goBtn_GameStart.SetActive(true);
        }
    }

    #region CLICK_EVENT

    public void OnClick_GameStart()
    {
        if (!isInitComplete)
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_POP_NETWORK_ERROR"));
            return;
        }

        pane_Login.SetActive(true);
    }

    public void OnClick_LoginPaneClose()
    {
        pane_Login.SetActive(false);
    }

    #endregion CLICK_EVENT

    #region NETWORK_OBSERVER

    public void OnSysError(ServerIdInfo serverInfo)
    {
        Debug.Log("LoginScene::OnError Code:" + serverInfo.iArg1);

        switch (serverInfo.iArg1)
        {
            case (int)SystemErrorType.RE_CONNECT:
                goBtnGoogle.SetActive(true);
                goBtnFacebook.SetActive(true);
                goBtnFulPot.SetActive(true);
                goBtnSigninWithApple.SetActive(true);
                goBtnGamecenter.SetActive(false);
                PopupManager.Instance.DeleteLoading();
                break;
            case (int)SystemErrorType.IDS_BLOCK_USER:
                string msg1 = StringPack.GetString("STRING_LOGIN_ISOLATION") + "\n" + StringPack.GetString("STRING_HELP_EMAIL");
                PopupManager.Instance.CreatePopup_Ok(msg1);
                NetworkManager.instance.ApiErrorLog_ISOLATION("LoginScene::OnSysError IDS_BLOCK_USER");
                break;
            default:
                break;
        }
    }

    public void OnDisconnect(int iServerId)
    {
        Debug.Log("LoginScene::OnDisconnect ServerId:" + iServerId);
    }

    #endregion NETWORK_OBSERVER

    #region BUTTON_EVENT
    public void OnClickGoogle()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        PopupManager.Instance.AddLoading();
        GlobalData.g_eLoginType = GlobalData.eLOGIN_TYPE.eLoginType_Google;
        Singleton<LoginProcess>.Instance.GooGleLogin_Start();
    }

    public void PressGoogle()
    {
    }
    public void ReleaseGoogle()
    {
    }

    public void OnClickGameCenter()
    {
        Debug.Log("message : 버튼 시작");
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        GlobalData.g_eLoginType = GlobalData.eLOGIN_TYPE.eLoginType_GameCenter;
        Debug.Log("message : 로그인 시작");
        Singleton<LoginProcess>.Instance.OnBtnLoginClicked();
        Debug.Log("message : 로그인 체크 & 팝업");
        countClickButton++;
    }
    public void OnClickFacebook()
	{
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        PopupManager.Instance.AddLoading();
        GlobalData.g_eLoginType = GlobalData.eLOGIN_TYPE.eLoginType_Facebook;
        Singleton<LoginProcess>.Instance.FBLogin_LoginScene();
    }

    public void OnClickFulpotLogin()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        GlobalData.g_eLoginType = GlobalData.eLOGIN_TYPE.eLoginType_Fulpot;

        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.LOGIN_POPUP, PopupManager.Popup_ActionType.ScaleAction);
    }

    public void OnClickGuestLogin()
    {
        GlobalData.g_eLoginType = GlobalData.eLOGIN_TYPE.eLoginType_Guest;
        Debug.Log("GUEST : ClickButton");

        API_MemberGuest_Req kAPI_Req = new API_MemberGuest_Req();
        kAPI_Req.SiteKey = GlobalDefine.iSiteKey;
        kAPI_Req.Platform = GlobalDefine.iPlatform;
        kAPI_Req.LangType = (int)GlobalDefine.eLanguage;

        Singleton<APIManager>.Instance.SendAPI<API_MemberGuest_Res>(kAPI_Req,
            (API_MemberGuest_Res res) =>
            {
                if (res.ReturnCode == "0")
                {
                    Debug.Log("GUEST : SUCCESS");

                    string id = res.UserId;
                    string token = res.Token;
                    Singleton<LoginProcess>.Instance.Request_Login(LoginProcess.LoginReqType.GUEST, id, token, null);
                }
                else
                {
                    Debug.Log("GUEST : FAIL");
                    PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_LOGIN_DB_ERROR"));
                }
            },
            APIManager.eParamType.QueryString);
    }

    public void OnClick_SigninWithApple()
    {
        Singleton<LoginProcess>.Instance.SigninWithApple_Login(curtain_WebView);
    }
    #endregion BUTTON_EVENT

    public void EvtWebAuthGoogle(string msg)
    {
        string sz = msg;

        Debug.Log(string.Format("EvtWebAuthGoogle => {0}", sz));

        JSONNode N = JSONNode.Parse(sz);
        if (N == null)
        {
            return;
        }
        int status = N["ReturnCode"].AsInt;
        string msg1 = N["ReturnMsg"].ToString();
        string sz1 = N["UserID"].ToString();
        string sz2 = N["Token"].ToString();

        if (status == 0)
        {

            sz1 = sz1.Trim('"');
            sz2 = sz2.Trim('"');
        }
        else
        {
            goButtons.SetActive(true);
            ButtonAction();
            Debug.Log("EvtWebAuthGoogle msg:" + msg1);
            goBtn_GameStart.SetActive(true);
        }
    }

    public void OnFinishApp()
    {
        Application.Quit();
    }

    #region OnPacket override
    void OnPacket(object obj)
    {
        PacketPackage packetPackage = obj as PacketPackage;
        HS_PK_HEADER pkHeader = packetPackage.pck as HS_PK_HEADER;

        Debug.LogWarning(string.Format("LoginScene 0 HWord({0:X4}) LWord({1:X4}) Length({2})", pkHeader.HWord, pkHeader.LWord, pkHeader.Length));
    }
    #endregion //OnPacket override

    public void ButtonAction()
    {
    }

    private void AttachEscapeKey()
    {
        ClassSingleton<ObserverEscapeKey>.Instance.Insert(this);
    }

    private void DetachEscapeKey()
    {
        ClassSingleton<ObserverEscapeKey>.Instance.Detach(this);
    }

    public void RunEscapeKeyEvent()
    {
	    this.OnFinishApp();

    }

    private void OnApplicationPause(bool pauseStatus)
    {
        PopupManager.Instance.DeleteLoading();
    }
}
