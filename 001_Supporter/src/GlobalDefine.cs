/*
 * Holds process-wide static settings: server kind, version values, platform and site codes,
 * language, and the set of endpoint URLs. The URLs live in private static fields behind
 * properties, and the string and product list URLs are read-only. InitApi picks the init URL pair
 * from _eServerKind. InitApiAndFTPUrl first assigns the live endpoint set, overwrites it according
 * to NetworkManager.instance.eServerKind when that instance exists, and ends with ResetSiteKey.
 * InitVersion replaces the literal version defaults with the values from CurrentBundleVersion.
 * Constant aliases for E_LANGUAGE and the login result codes sit alongside these settings.
 */
using System;
using UnityEngine;

/// <summary>
/// Define 범람을 막기 위해 도입함.
/// </summary>
public class GlobalDefine 
{
    #region public static property Url Group

    ///<summary> API Web Url</summary>
    public static string szApiUrl {
        get {
            return _szApiUrl;
        }
        set {
            _szApiUrl = value;
        }
    }

    ///<summary> API Web Url</summary>
    public static string szApiUrlCALDERA {
        get {
            return _szApiUrlCALDERA;
        }
        set {
            _szApiUrlCALDERA = value;
        }
    }

    public static string szApiUrl2 {
        get {
            return _szApiUrl2;
        }
        set {
            _szApiUrl2 = value;
        }
    }
    public static string szApiUrlHttps {
        get {
            return _szApiUrlHttps;
        }
        set {
            _szApiUrlHttps = value;
        }
    }

    ///<summary> FTP Web Url</summary>
    public static string szFtpUrl {
        get {
            return _szFtpUrl;
        }
        set {
            _szFtpUrl = value;
        }
    }

    public static string szStringUrl {
        get {
            return _szStringUrl;
        }
    }

    public static string szProductUrl {
        get
        {
            return _szProductUrl;
        }
    }
    public static string szAPKFileName
    {
        get
        {
            return _szAPKFileName;
        }
        set
        {
            _szAPKFileName = value;
        }
    }
    #endregion

    /// <summary>
    /// Read only by InitApi; InitApiAndFTPUrl uses NetworkManager's own server kind, so the two can
    /// select different environments.
    /// </summary>
    public static E_SERVER _eServerKind = E_SERVER.REAL;
    public static string strVersion = "2.0.54";			// 코드 버전과 빌드 용량에 따라 수정 필수
	public static int iBundleVersion = 2005402;			// 코드 버전에 따라 수정

    /// <summary> Platform (1:Facebook 2:Mobile용) </summary>
    public static int iPlatform = 2;
    /// <summary> Language </summary>
    public static E_LANGUAGE eLanguage = E_LANGUAGE.eLanguage_Kor;

    /// <summary> 모바일용 사이트 고유 키값 > 이미 빌드된 APP으로 서버 IP 추출에 사용한다. </summary>
    public static int iSiteKey = 161;
    /// <summary> Access SiteCode </summary>
    public static int iSiteCode = 1;
    /// <summary>
    /// ResetSiteKey only logs this value.
    /// </summary>
    public static bool isReview = true;
    /// <summary>
    /// Call this before anything reads strVersion or iBundleVersion, or they keep the literals
    /// above.
    /// </summary>
    public static void InitVersion()
    {
        strVersion = CurrentBundleVersion.Version;
        iBundleVersion = CurrentBundleVersion.BundleVersionCode;
    }

    /// <summary>
    /// URL 분리 초기화
    /// </summary>
    public static void InitApi()
    {
        // SetDefineLanguage only logs the current language.
        SetDefineLanguage();

        // Any kind other than DEVELOPER or QA, including SERVER_DEV, gets the live init URLs.
        if (_eServerKind == E_SERVER.DEVELOPER)
        {
            _szInitUrl = "https://appcdn.gamehost.example/Mobile-ini/GlobalUrlList_GeniusDev.php";
            _szInitUrlEx = "http://cdnmirror.gamehost.example/GlobalUrlList_GeniusDev.php";
        }
        else if (_eServerKind == E_SERVER.QA)
        {
            _szInitUrl = "https://appcdn.gamehost.example/Mobile-ini/GlobalUrlList_GeniusQA.php";
            _szInitUrlEx = "http://cdnmirror.gamehost.example/GlobalUrlList_GeniusQA.php";
        }
        else
        {
            _szInitUrl = "https://appcdn.gamehost.example/Mobile-ini/GlobalUrlList_Genius.php";
            _szInitUrlEx = "http://cdnmirror.gamehost.example/GlobalUrlList_Genius.php";
        }
    }
    public static void InitApiAndFTPUrl()
    {
        SetDefineLanguage();

        // The live set is assigned first so that the live endpoints are used when
        // NetworkManager.instance is absent.
        _szFtpUrl = "https://cdndown.gamehost.example/Mobile/11/Genius";
        _szApiUrl = "https://api.gamehost.example";
        _szApiUrl2 = "http://api2.gamehost.example";
        _szApiUrlCALDERA = "http://api2.gamehost.example/api/Mobile/";
        _szApiUrlHttps = "https://api.gamehost.example/mobile/";

        if(NetworkManager.instance)
        {
            if (NetworkManager.instance.eServerKind == E_SERVER.DEVELOPER || NetworkManager.instance.eServerKind == E_SERVER.SERVER_DEV)
            {
                _szFtpUrl = "https://cdndown.gamehost.example/Mobile/11/Genius_test";
                _szApiUrl = "http://dev.api.gamehost.example";
                _szApiUrl2 = "http://dev.api2.gamehost.example";
                _szApiUrlCALDERA = "http://dev.api2.gamehost.example/api/Mobile/";
                _szApiUrlHttps = "http://dev.api.gamehost.example/mobile/";
                // The string list file switches to its test variant, for example
                // gamepoker_ver8.xml becomes gamepoker_ver8_Test.xml.
                _szStringUrl = _szStringUrl.Replace(".xml", "_Test.xml");
                
            }
            else if (NetworkManager.instance.eServerKind == E_SERVER.QA)
            {
                _szFtpUrl = "https://cdndown.gamehost.example/Mobile/11/Genius_qa";
                _szApiUrl = "http://qa.api.gamehost.example";
                _szApiUrl2 = "http://qa.api2.gamehost.example";
                _szApiUrlCALDERA = "http://qa.api2.gamehost.example/api/Mobile/";
                _szApiUrlHttps = "http://qa.api.gamehost.example/mobile/";
                _szStringUrl = _szStringUrl.Replace(".xml", "_Test.xml");
            }
            else
            {
                _szFtpUrl = "https://cdndown.gamehost.example/Mobile/11/Genius";
                _szApiUrl = "https://api.gamehost.example";
                _szApiUrl2 = "http://api2.gamehost.example";
                _szApiUrlCALDERA = "http://api2.gamehost.example/api/Mobile/";
                _szApiUrlHttps = "https://api.gamehost.example/mobile/";
            }
        }

        Debug.Log("API url:"+_szApiUrl);

        ResetSiteKey();
    }

    /// <summary>
    /// Forces iSiteCode to 1 and iPlatform to 2 on every InitApiAndFTPUrl call, discarding values
    /// set earlier.
    /// </summary>
    public static void ResetSiteKey()
    {
        iSiteCode = 1;
        iPlatform = 2;
        Debug.Log("GlobalDefine::ResetSiteKey siteKey:" + iSiteKey + " isReview:"+isReview);
    }
    static void SetDefineServer()
    {
    }

    static void SetDefineLanguage()
    {
		Debug.Log ("SetDefineLanguage Language:" + eLanguage.ToString ());
    
    }




    public static bool _isDevoper = true;

    public static bool _isUseTutorial = true;
    /// <summary>
    /// Set only by InitApi; _szInitUrlEx holds the second URL of the same pair.
    /// </summary>
    public static string _szInitUrl = string.Empty;
    public static string _szInitUrlEx = string.Empty;
    static string _szApiUrl = string.Empty;
    static string _szApiUrl2 = string.Empty;
    static string _szApiUrlCALDERA = string.Empty;
    static string _szApiUrlHttps = string.Empty;
    static string _szFtpUrl = string.Empty;
    public static string _szDeviceIP = string.Empty;
    /// <summary>
    /// Exposed read-only through szStringUrl; only InitApiAndFTPUrl changes it, for dev and QA
    /// servers.
    /// </summary>
    static string _szStringUrl = "https://cdndown.gamehost.example/Mobile/11/gamepoker_ver8.xml";
    static string _szProductUrl = "https://cdndown.gamehost.example/Mobile/11/PurchaseList.xml";
    static string _szAPKFileName = string.Empty;
    public static string strCountryCode = "EN";

    public static bool m_IsVideo = false;

    // 헤즈업 테이블 좌석 수 (HoldemGame: 최대 2명이면 헤즈업 로고)
    public const byte HeadsupTableMaxSeat = 2;

    // GameObject.layer 값: 유니티 사용자 레이어는 8 부터
    public enum ELAYER
    {
        HEART = 8,
        TIP = 9,
    }

    // 아래는 E_LANGUAGE 의 다른 이름들
    public static class eLANGUAGE
    {
        public const E_LANGUAGE LANGUAGE_KOR = E_LANGUAGE.eLanguage_Kor;
    }

    public static class eLanguageList
    {
        public const E_LANGUAGE Korean = E_LANGUAGE.eLanguage_Kor;
    }

    public static class eLanguageType
    {
        public const E_LANGUAGE KO = E_LANGUAGE.eLanguage_Kor;
        public const E_LANGUAGE ko = E_LANGUAGE.eLanguage_Kor;
        public const E_LANGUAGE KOREAN = E_LANGUAGE.eLanguage_Kor;
    }

    public enum GLanguageType
    {
        /// <summary>
        /// Shares E_LANGUAGE's underlying value, so an int cast between the two keeps the language.
        /// </summary>
        eKorea = (int)E_LANGUAGE.eLanguage_Kor,
    }

    // 로그인 API 의 ReturnCode: 0 성공, 나머지는 STRING_SIGNIN_ERROR_{코드} 문자열과 짝
    public enum JSON_Login_State_Code
    {
        eJSON_Login_State_Code_Success = 0,
        eJSON_Login_State_Code_AlreadyFBAccount = 21,
        eJSON_Login_State_Code_AlreadyMemberSNSAccount = 22,
        eJSON_Login_State_Code_WrongPW_Too_Many = 23,
        eJSON_Login_State_Code_WrongPW = 24,
        eJSON_Login_State_Code_NotExist_ID = 25,
        eJSON_Login_State_Code_WrongAccessToken = 26,
        eJSON_Login_State_Code_AccountProhibition = 27,
        eJSON_Login_State_Code_AccountProhibition_Withdraw = 28,
        eJSON_Login_State_Code_AccountProhibition_Expired = 29,
        eJSON_Login_State_Code_DB_FAIL = 99,
    }
}
