/*
 * Runs the startup sequence from the splash to the asset-bundle download. Start fades a white
 * sprite, and the tween's finish callback asks a web service for the client's country; the result
 * picks the isKorea path before SplashImgKorea hides the logo. After that come an optional movie,
 * a warning splash, language detection and string-table loading. Either string-load outcome
 * fetches the global config, which stores server URLs in GlobalDefine, checks the app version and
 * starts the bundle check. Coroutines are started by name and chained through tween and load
 * callbacks; a failed config or version request ends in a popup that quits the app.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;




public class LoadingScene : MonoBehaviour 
{
	UISprite 			m_SprWhite;
	public GameObject 	_obj_Panel_Logo;
	public GameObject	_tr_WarningSplash;
	public CommonPopup _messagePopup;
	public UILabel _lblProgress;
	public UIProgressBar _pgbPercent;
	public GameObject _anchor_Bottom;
	/// <summary>
	/// Incremented at the top of every IEGetGlobalApi run, successful or not, and used to decide
	/// when retrying stops.
	/// </summary>
	byte				_bGlobalURLCnt = 0;	// @note Global URL 에러에 대한 카운터
	public ControlMovie m_ControlVideo;
	void InitLogoSplash()
	{
		if( null == m_SprWhite )
		{
			// Found by path, so the hierarchy must keep this exact path; otherwise Find returns
			// null and GetComponent throws.
			m_SprWhite  = base.transform.Find("UI_Camera/Anchor_Center/Panel_DirWhite/sprWhite").GetComponent<UISprite>();
		}
	}

	void DirLogSplashStart()
	{
		var tw			= TweenAlpha.Begin(m_SprWhite.gameObject, 1.0f, 0.0f, 1.0f);

		//@note 무시시간이 발생하면 안된다.
		tw.ignoreTimeScale = false;
		// The callback is bound by method name, so ProcessSplashReady must keep that name; the
		// country lookup starts only after the fade ends.
		var onOpenCompl		= new EventDelegate(this, "ProcessSplashReady");
		EventDelegate.Add(tw.onFinished, onOpenCompl);
	}

	void DirLogSplashEnd(bool isKorea)
	{
		var tw			= TweenAlpha.Begin(m_SprWhite.gameObject, 1.0f, 1.0f, 1.5f);

		//@note 무시시간이 발생하면 안된다.
		tw.ignoreTimeScale = false;
		var onOpenCompl		= new EventDelegate(this, "SplashImgKorea");
		// The parameter slot is filled after construction so that SplashImgKorea receives the
		// country result when the fade finishes.
		onOpenCompl.parameters[0] = new EventDelegate.Parameter (isKorea);
		EventDelegate.Add(tw.onFinished, onOpenCompl);
	}

	void SplashImgKorea(bool isKorea)
	{
		_obj_Panel_Logo.gameObject.SetActive(false);
		m_SprWhite.gameObject.SetActive(false);
		GlobalDefine.isReview = isKorea;
		// With video, the movie's completion callback runs StepTwo and also initializes
		// ProductPack. Without video, StepTwo runs right after the warning splash and ProductPack
		// is not initialized here.
		if (GlobalDefine.m_IsVideo) {
			StartCoroutine ("IESplashImgBeforeVideo", isKorea);
		} else {
			StartCoroutine ("IESplashImg",isKorea);
		}
	}
	#region MonoBehaviour Method
	void Awake()
	{
		InitLogoSplash();
	}
		// Use this for initialization
		void Start () 
		{
			DirLogSplashStart ();

			TrackingManager.Instance.Initalize();
			GlobalDefine._isDevoper = false;
			GlobalDefine.InitVersion();

			m_ControlVideo.InitMovie (null);
		}
	#endregion MonoBehaviour Method
	void ProcessSplashReady()
	{
		StartCoroutine ("IEGetAPICountry");
	}
	IEnumerator IEGetAPICountry()
	{
		yield return YieldCache.WaitForEndOfFrame;

		string 					szUrl = "";
		szUrl = "https://api.cardgame.example/api/env/getClientIP.asp";


		Debug.Log("IEGetAPICountry url:"+szUrl);
		bool isKorea = false;
		using (WWW www = new WWW( szUrl ))
		{
			yield return www;

			// On a failed request isKorea stays false and strCountryCode keeps its old value;
			// DirLogSplashEnd runs either way, so startup continues.
			if ( string.IsNullOrEmpty( www.error ) )
			{
				Debug.Log("IEGetAPICountry result:"+www.text);
				SimpleJSON.JSONNode o = SimpleJSON.JSON.Parse(www.text);
				var clientIP = o["client_ip"];
				GlobalDefine.strCountryCode = o["country"].Value;
				// Only the codes KR and LN take the isKorea path, which forces Korean and shows
				// the warning splash for three seconds.
				if( GlobalDefine.strCountryCode.Equals("KR") || GlobalDefine.strCountryCode.Equals("LN") )
					isKorea = true;
			}
		}

		DirLogSplashEnd (isKorea);
	}

	IEnumerator StepOne(bool isKorea)
	{
		GlobalDefine.isReview = isKorea;
		Debug.Log ("IESplashImg isKorea:" + isKorea.ToString ());
		if( isKorea )
		{
			_tr_WarningSplash.SetActive(true);
			yield return YieldCache.WaitForSeconds(3);
		}


		_tr_WarningSplash.SetActive(false);
	}

	void StepTwo()
	{
		// Must run before InitApi and before the config reply arrives, since PushFTPInfo reads
		// eLanguage to choose a language block.
		GetDeviceLanguage();

		_anchor_Bottom.gameObject.SetActive (true);
		_lblProgress.text = "Checking.....";

		GlobalDefine.InitApi();
	}


	IEnumerator IESplashImgBeforeVideo(bool isKorea)
	{
		yield return StepOne(isKorea);

		m_ControlVideo.StartMovie (ActionCompleteMove);
	}

	public void ActionCompleteMove()
	{
		StepTwo ();

		Singleton<ProductPack>.Instance.Initalize();

		// Both callbacks go on to the config request; they differ only in whether the localization
		// observers are applied.
		Singleton<StringPack>.Instance.Initialize(ActionLoadComplete, ActionLoadFail);
	}

	IEnumerator IESplashImg(bool isKorea)
	{
		yield return StepOne(isKorea);

		StepTwo();

		Singleton<StringPack>.Instance.Initialize( ActionLoadComplete, ActionLoadFail );
	}

	public void ActionLoadComplete()
	{
		// Each observer type runs once against the loaded strings and is then detached, so these
		// calls do not update labels registered later.
		ClassSingleton<ObserverType_Localization_UILabel>.Instance.Execute();
		ClassSingleton<ObserverType_Localization_UILabel>.Instance.DetachAll();

		ClassSingleton<ObserverType_Localization_UIInput_DefaultText>.Instance.Execute();
		ClassSingleton<ObserverType_Localization_UIInput_DefaultText>.Instance.DetachAll();
		StartCoroutine("IEGetGlobalApi", GlobalDefine._szInitUrl);
	}

	public void ActionLoadFail()
	{
		StartCoroutine("IEGetGlobalApi", GlobalDefine._szInitUrl);
	}

	private void VersionCheck()
	{
		StartCoroutine("IEVersionCheck");
	}

	IEnumerator IEVersionCheck()
	{
		string szURL = string.Format("{0}/appVersionCheck_v3.php", GlobalDefine.szFtpUrl);
		Debug.Log("VersionCheck:Url - " + szURL);
		using ( WWW www = new WWW( szURL) )
		{
			yield return www;
			if(string.IsNullOrEmpty(www.error))
			{
				SimpleJSON.JSONNode jsonData = SimpleJSON.JSON.Parse(www.text);
				if( jsonData != null )
				{
					string strAPKFileName = jsonData["APK_NAME"].Value;
					int iBunleVersion = jsonData["BUNDLE_VERSION_ANDROID"].AsInt;
					// Versions are compared by their main part, the value divided by 100. Client
					// 305 and server 312 both give 3, so iBundleVersion rises to 312. A server
					// value of 401 gives 4 and leaves 305 as it is; a lower server value never
					// lowers it.
					int clientVersion = Mathf.FloorToInt(GlobalDefine.iBundleVersion / 100f);
					int serverVersion = Mathf.FloorToInt(iBunleVersion / 100f);
					if (clientVersion == serverVersion) // 메인버전이 같다면
					{
						if (GlobalDefine.iBundleVersion < iBunleVersion)
						{
							GlobalDefine.iBundleVersion = iBunleVersion;
						}
					}


					Debug.Log("Client strVersion:"+GlobalDefine.strVersion+" iBundleVersion:"+GlobalDefine.iBundleVersion);
					Debug.Log("IEVersionCheck " + www.text );

					GlobalDefine.szAPKFileName = strAPKFileName;
					// The bundle check only starts after a parsed reply; a failed request opens
					// the error popup.
					CheckAssetBundleVersion();
				}
			}
			else
			{
				Debug.LogError("Error VersionCheck - " + www.error);
				OpenPopUp_ErrMessage();
			}
		}
	}

	// @note 찾아진 컨트리에 따라 푸시한다. 리턴값은 성공의 유무임
	bool PushFTPInfo( SimpleJSON.JSONNode __json )
	{
		string language = string.Empty;
		// Korean, traditional Chinese and simplified Chinese each get their own key; every other
		// language uses En.
		switch(GlobalDefine.eLanguage)
		{
		case E_LANGUAGE.eLanguage_Kor:		language = "Kr";	break;
		case E_LANGUAGE.eLanguage_Chn_TC:	language = "Ct";	break;
		case E_LANGUAGE.eLanguage_Chn_SC:	language = "Cs";	break;
		default:							language = "En";	break;
		}

		var jsonLanguage = __json[language];
		// Returns false when the reply has no block for that key, so the caller can try the next
		// candidate.
		if(jsonLanguage != null)
		{
			string strFtpUrl = jsonLanguage["FTP_URL"].Value;

			string strApiUrl = jsonLanguage["DOMAIN_URL"].Value;
			string strApiUrl2 = jsonLanguage["DOMAIN_URL2"].Value;
			string strCALDERAApiUrl = jsonLanguage["DOMAIN_CALDERA_URL"].Value;
			string strHttpsUrl = jsonLanguage["DOMAIN_AUTH_URL"].Value;

			Debug.Log("LoadingScene::IEGetGlobalApi FtpUrl:"+strFtpUrl+ " strApiUrl:"+strApiUrl +" strApiUrl2:"+strApiUrl2 +" strCALDERAApiUrl:"+strCALDERAApiUrl +" strHttps:"+strHttpsUrl );
			GlobalDefine.szFtpUrl = strFtpUrl;
			GlobalDefine.szApiUrl = strApiUrl;
			GlobalDefine.szApiUrl2 = strApiUrl2;
			GlobalDefine.szApiUrlCALDERA = strCALDERAApiUrl;
			GlobalDefine.szApiUrlHttps = strHttpsUrl;

			VersionCheck();
			SetTip ();
			return true;
		}
		return false;
	}

	IEnumerator IEGetGlobalApi(string strInitUrl)
	{
		++_bGlobalURLCnt;
		// The random query value gives each attempt a distinct URL, so a cached reply is not
		// reused.
		string url = string.Format("{0}?t={1}", strInitUrl, UnityEngine.Random.value);
		Debug.Log("IEGetGlobalApi:"+_bGlobalURLCnt+" Url - " + url );
		using ( WWW www = new WWW( url) )
		{
			yield return www;

			if(string.IsNullOrEmpty(www.error))
			{
				SimpleJSON.JSONNode jsonData = SimpleJSON.JSON.Parse(www.text);
				// @note 랭귀지셋 우선
				var bufJSON = jsonData["Android"][GlobalDefine.strVersion];
				// The block for this Android version is tried first, then the top level of the
				// reply. A reply with neither falls through to the retry step like a failed
				// request.
				if(PushFTPInfo(bufJSON))	
					yield break;

				if(PushFTPInfo(jsonData))					
					yield break;
			}
			else
			{
				Debug.LogError("Error IEGetGlobalApi - " + www.error);
				_lblProgress.text = www.error;
			}
		}
		// @note 3번이상 실패시 한국서버로 교체
		if( _bGlobalURLCnt <= 3)
		{
			// Runs 1 to 3 retry with _szInitUrlEx while no FTP URL is set. That makes at most four
			// requests, the first to _szInitUrl and three to the fallback; the fourth failure
			// opens the error popup.
			if( string.IsNullOrEmpty(GlobalDefine.szFtpUrl) )
			{
				StartCoroutine("IEGetGlobalApi", GlobalDefine._szInitUrlEx);
			}
		}
		else
		{
			OpenPopUp_ErrMessage();
		}
	}
	

	public void FinishApp()
	{
		// Kills the process outright, unlike the Application.Quit used by the popups.
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}

	private void GetDeviceLanguage()
	{
		_lblProgress.text = "Language Check ..";
		string[] szLanguages = { "en","kr","ct","cs" };
		// isReview comes from the country check, and that path forces Korean whatever the device
		// language is.
		if( GlobalDefine.isReview )
		{
			GlobalDefine.eLanguage = E_LANGUAGE.eLanguage_Kor;
		}
		else
		{
			SystemLanguage language = Application.systemLanguage;
			string bufLanguage = language.ToString();
			if(bufLanguage.StartsWith("Chinese"))
			{
				// SystemLanguage names include Chinese, ChineseSimplified and ChineseTraditional;
				// only ChineseSimplified maps to simplified, and the other two map to traditional.
				if(bufLanguage.StartsWith("ChineseSimplified"))
				{
					GlobalDefine.eLanguage = E_LANGUAGE.eLanguage_Chn_SC;
				}
				else
				{
					GlobalDefine.eLanguage = E_LANGUAGE.eLanguage_Chn_TC;
				}
			}
			else
			{
				GlobalDefine.eLanguage = E_LANGUAGE.eLanguage_Eng;
			}
		}
		SceneSwapResouce.Init();
		SceneSwapResouce.instance.SetScene(SceneManager.eScene.Loading);
		GlobalDefine.ResetSiteKey();
	}

	private void CheckAssetBundleVersion()
	{
		//@note 번들 용량체크를 위해 화면을 켜준다.

		_pgbPercent.transform.parent.gameObject.SetActive(true);
		_lblProgress.text = "Loading...";
		int iBundleVersion = GlobalDefine.iBundleVersion;
		// The label and progress bar are handed to the AssetBundleManager coroutine along with the
		// MainScene name and the version settled by the version check.
		StartCoroutine(AssetBundleManager.Instance.CheckDownloadAndCache ("MainScene", iBundleVersion, _lblProgress, _pgbPercent));
	}

	public void EqualsVersion()
	{
		CheckAssetBundleVersion ();
	}

	// @note 메세지 팝업을 띄운다
	private void OpenPopUp_ErrMessage()
	{
		_messagePopup.gameObject.SetActive(true);
		string strTitle = "", strMessage = "";
		// Before the string table loads, the text comes from literals chosen by eLanguage; after
		// loading, it is looked up by key.
		if( !Singleton<StringPack>.Instance.isLoaded )
		{
			strTitle = "Message";
			if(GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Kor)
				strMessage = "네트워크 상태가 불안정합니다.\n\n네트워크 상태를 확인해주세요!";
				else if(GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Chn_SC)
				strMessage = "网路连线不稳定\n\n请检查网络连接";
				else if(GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Chn_TC)
				strMessage = "網路連線不穩定\n\n請檢查網絡連接";
			else
				strMessage = "Network Connection is weak.\n\nPlease check your Network status.";
		}
		else
		{
			strTitle = StringPack.GetString( "STRING_LOADINGSCENE_MESSAGE" );
			strMessage = StringPack.GetString( "STRING_LOADINGSCENE_ERR_ACCESS_FAIL" );
		}
		_messagePopup.SetLocalPopup( strTitle, strMessage,
									// @note 닫기 버튼
									( GameObject target ) =>
									{
										Application.Quit();
									}, null, true
									);
	}

	public void OnClick_Ok_UpdateAlert( GameObject objTarget )
	{
		Application.OpenURL( string.Format("https://play.google.com/store/apps/details?id=com.example.cardgame"));
	}

	public void OnClosePopup( GameObject objTarget )
	{
		objTarget.SetActive(false);
	}

	[SerializeField]
	private UILabel lbl_head;
	[SerializeField]
	private UILabel lbl_Main;
	public void SetTip()
	{
		if (lbl_Main != null) {
			int probability = 0;
				probability = UnityEngine.Random.Range (0, 1);
			if (probability == 0) {
				// Integer Random.Range excludes its upper bound, so this picks tips 1 to 30, for
				// example key STRING_LOADING_GAMETIP7, shown after the GAMETIP0 heading.
				int tipIndex = UnityEngine.Random.Range (1, 31);
				string message = "STRING_LOADING_GAMETIP" + tipIndex;
				lbl_Main.text = string.Format ("{0} : {1}",StringPack.GetString("STRING_LOADING_GAMETIP0"),StringPack.GetString(message) );
			} else {
				int tipIndex = UnityEngine.Random.Range (1, 11);
				string message = "STRING_LOADING_WISESAYING" + tipIndex;
				lbl_Main.text = string.Format ("{0} : {1}",StringPack.GetString("STRING_LOADING_WISESAYING0"),StringPack.GetString(message) );
			}

			lbl_Main.gameObject.SetActive (true);
		}
	}

	//for Test
	public void ForceLandscapeLeft()
	{
	}

	IEnumerator ForceAndFixLandscape()
	{
		ScreenOrientation prev = ScreenOrientation.Portrait;

		// The three passes set LandscapeLeft, then Portrait, then LandscapeLeft, each waiting
		// until the screen reports the change, so the screen ends in LandscapeLeft.
		for (int i = 0; i < 3; i++)
		{
			// 이전에 Portrait 였으면 Landscape 변경
			// 이전에 Landscape 였으면 Portrait 변경
			Screen.orientation = (prev == ScreenOrientation.Portrait) ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;

			// 변경사항(prev == Screen.orientation)이 발생하면 다음 라인으로 진행
			yield return new WaitWhile(() => prev == Screen.orientation);

			// 2번째부터는 Landscape 상태값 일치 시키기
			prev = Screen.orientation;

			// 다시 회전하지 않도록 잠시 딜레이 
			yield return YieldCache.WaitForSeconds(0.1f);
		}
	}

	IEnumerator GetBundleSize( string strBundleURL )
	{
		System.Net.WebRequest wReq = System.Net.WebRequest.Create(strBundleURL);
		wReq.Method = "HEAD";	// @note 가장 빠른 호출을 위해 용량만 체크한다.
		// GetResponse is synchronous, so the frame waits for the reply; the coroutine does all its
		// work before its only yield.
		using (System.Net.WebResponse wResponse = wReq.GetResponse())
		{
			//# 반환된 파일의 Byte 수 (전체파일 용량)
			Debug.Log("LoginScene::IETest ContentLength:"+wResponse.ContentLength+ " bundle URL : " +strBundleURL);
			// The size is bytes divided by one million with two decimals: 2,500,000 bytes shows as
			// 2.50 Mb.
			SetDownLoadBundlePopup( string.Format("{0:N2} Mb", wResponse.ContentLength / 1000000.0 ));
		}
		yield break;
	}

	private void SetDownLoadBundlePopup( string bundleSize )
	{
		_messagePopup.gameObject.SetActive(true);
		string strTitle = "", strMessage = "";
		if( !Singleton<StringPack>.Instance.isLoaded )
		{
			strTitle = "UPDATE";
			if(GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Kor)
				strMessage = "다운로드 파일이 있습니다. \n 신규파일은 최초 한번만 다운로드 합니다.\n 다운로드 용량 : [FFFF00] {0} [-]";
			else if(GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Chn_TC)
				strMessage = "다운로드 파일이 있습니다. \n 신규파일은 최초 한번만 다운로드 합니다.\n 다운로드 용량 : [FFFF00] {0} [-]";
			else
				strMessage = "다운로드 파일이 있습니다. \n 신규파일은 최초 한번만 다운로드 합니다.\n 다운로드 용량 : [FFFF00] {0} [-]";
		}
		else
		{
			strTitle = StringPack.GetString( "LOBBY_NOTICE_UPDATE" );
			strMessage = string.Format(StringPack.GetString("STRING_LOGIN_BUNDLE_DOWNLOAD"), bundleSize );
		}
		_messagePopup.SetLocalPopup( strTitle, strMessage,
									// @note 확인 버튼
									( GameObject target ) =>
									{
										// Confirm only sets the manager's flag and closes the
										// popup; the close button quits the app.
										AssetBundleManager.Instance.isBundleDownloadConfirm = true;
										Debug.Log("AssetBundleManager.Instance.isBundleDownloadConfirm"+AssetBundleManager.Instance.isBundleDownloadConfirm);
										OnClosePopup(_messagePopup.gameObject);
									},
									// @note 닫기 버튼
									( GameObject target ) =>
									{
										Application.Quit();
									}, false
									);
	}
}
