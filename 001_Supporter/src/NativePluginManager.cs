/*
 * Acts as one persistent scene object that receives deep links and routes them by host: a
 * "certification" link finishes an identity check that LoginProcess is waiting for, and a
 * "messagereward" link shows a reward popup. Instance returns an existing component from the scene
 * or creates one, so the first access may add a new GameObject. Awake does the wiring, subscribing
 * to Application.deepLinkActivated and also handling a URL already present at startup. The class
 * also builds platform-specific file paths for saved files.
 */
using UnityEngine;

using System.IO;

using System;

using UnityEngine.UI;


public class NativePluginManager : MonoBehaviour
{
    protected static AndroidJavaObject CommonPlugin = null;

    protected string[] arrIAPs;

    protected string str64basePublicKey = "";
    public int iVersion = 1;

    private static NativePluginManager _instance;

    public string devId
    {
        get { return _strDeviceUUID; }
    }

    public static NativePluginManager Instance
    {

        get
        {
            // Unity's overloaded bool check also treats a destroyed component as missing, so the
            // search runs again after the object is destroyed.
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(NativePluginManager)) as NativePluginManager;

                if (!_instance)
                {
                    var obj = new GameObject("NativePluginManager");
                    _instance = obj.AddComponent(typeof(NativePluginManager)) as NativePluginManager;

                    // Only a newly created object is marked DontDestroyOnLoad; one found in the
                    // scene keeps its normal scene lifetime.
                    DontDestroyOnLoad(_instance);
                }
            }

            return _instance;
        }
    }

    private string _strDeviceUUID = "00000000-7152-7a2e-00f2-94e9163c2fbf";

    public string szAndroidNotiID = "";

    public string deeplinkURL;
    public string AssetName;

    public bool bAssetDown;
    public bool bDeveloper;
    public bool bTokenSent;

    void Awake()
    {
        // The event covers links that arrive while running, and the absoluteURL check below covers
        // a link already set when Awake runs.
        Application.deepLinkActivated += onDeepLinkActivated;
        if (!string.IsNullOrEmpty(Application.absoluteURL))
        {
            // Cold start and Application.absoluteURL not null so process Deep Link.
            onDeepLinkActivated(Application.absoluteURL);
        }
        else
        {
            // Initialize DeepLink to "no DL".
            deeplinkURL = "[none]";
        }
    }

    void Start()
    {
    }

    public string GetCountryCode()
    {
        return string.Empty;
    }
    private void onDeepLinkActivated(string url)
    {
        Debug.Log("onDeepLinkActivated url:" + url);

        string __strHost = UriUtil.GetHost(url);

        // Hosts other than these two match no case, so the link is only logged.
        switch (__strHost)
        {
            case "certification":
                var getAESToken = UriUtil.GetQueryParam(url, "result");
                IdentityVerification(getAESToken);
                break;
            case "messagereward":
                CouponReward_Result(url);
                break;
        }
    }

    void CouponReward_Result(string __strUri)
    {
        // Only result 1 continues; every value goes through Parse, so a non-numeric value makes
        // Parse throw instead of returning.
        int iResult = int.Parse(UriUtil.GetQueryParam(__strUri, "result"));
        if (iResult != 1)
        {
            return;
        }

        byte bRewardType = byte.Parse(UriUtil.GetQueryParam(__strUri, "rewardtype"));
        long lRewardChips = long.Parse(UriUtil.GetQueryParam(__strUri, "rewardchipcount"));
        var iRewardTickets = int.Parse(UriUtil.GetQueryParam(__strUri, "rewardticketcount"));

        // The parsed values are captured by the closure, and the popup is built inside the
        // callback handed to UnityThread rather than here.
        UnityThread.AddOnApplicationFocusCallback(() =>
        {

            PopupManager.Instance.CreatePopup<RewardPopup>(PopupManager.Popup_Type.REWARD_POPUP, PopupManager.Popup_ActionType.ScaleAction).
                        SetData(bRewardType, lRewardChips, RewardPopup.E_TitleMessage.SPECIAL_REWARD, iRewardTickets);

        });

    }

    void IdentityVerification(string __strResult)
    {


        // Links are ignored unless LoginProcess has flagged that it is waiting for one.
        if (!LoginProcess.Instance.isReqDeepLink)
            return;

        // Result 1 reports success to LoginProcess, 30 shows the password-changed popup, and any
        // other number only clears the flag.
        var getResult = int.Parse(__strResult);
        if (getResult == 1)
            LoginProcess.Instance.EvtWebData("success");
        else if (getResult == 30)
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_CHANGE_PW_SUCCESS"), null, 30);
        }

        // Clearing the flag turns a repeated link into a no-op until LoginProcess sets the flag
        // again.
        LoginProcess.Instance.isReqDeepLink = false;
    }


    private GameObject iosGoogleLoginMsgTarget;

    // -------------------------------------------
    /// <summary>
    /// Setting path files
    /// </summary>
	public string GetPathDocumentsFile(string fileName)
    {
        string pathDocument;

        // Example on iOS: a dataPath of /x/App.app/Data loses its 5-character /Data suffix to give
        // /x/App.app, then its last segment to give /x, so the file resolves to
        // /x/Documents/fileName.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            pathDocument = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            pathDocument = pathDocument.Substring(0, pathDocument.LastIndexOf('/'));
            return Path.Combine(Path.Combine(pathDocument, "Documents"), fileName);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // Android and other platforms use the parent of their base folder, for example
            // /a/b/files becomes /a/b, and place the file directly inside it.
            pathDocument = Application.persistentDataPath;
            pathDocument = pathDocument.Substring(0, pathDocument.LastIndexOf('/'));
            return Path.Combine(pathDocument, fileName);
        }

        pathDocument = Application.dataPath;
        pathDocument = pathDocument.Substring(0, pathDocument.LastIndexOf('/'));
        return Path.Combine(pathDocument, fileName);
    }

}
