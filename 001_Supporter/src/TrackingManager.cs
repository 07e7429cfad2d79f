/*
 * Sends analytics and push-notification calls to several services from one persistent Unity
 * object. TrackingManager builds itself on first access through Instance. It then starts
 * OneSignal, requests the advertising ID, and registers an AppsFlyer tracker and a Firebase
 * tracker behind ITrackingEvent. Its public logging methods loop over that list, so each
 * registered tracker receives every event. Tracking calls, tag sending and subscription changes do
 * nothing unless the server kind is REAL. Reward codes come either from an opened notification's
 * extra data or from AppsFlyer app-open attribution, are kept in dicPushReward, and are redeemed
 * later by OnApiRewardPush through a web request whose callback shows the result.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using SimpleJSON;

using AppsFlyerSDK;

/// <summary>
/// Common surface for each analytics backend; TrackingManager calls these in a loop, so an
/// implementation with an empty method body simply drops that kind of event for that backend.
/// </summary>
public interface ITrackingEvent
{
    void InitTracking();

    string RenameLog(string __eventName);
    void Log_InApp_First(string eventName, double price = 0, int currency = 2);
    void Log_InApp(string eventName, double price = 0, int currency = 2);
    void Log_Event(string __eventName);
}
/// <summary>
/// Sends events to AppsFlyer. InitTracking passes TrackingManager.Instance as the conversion-data
/// listener, so attribution callbacks land in TrackingManager's onConversionData and
/// onAppOpenAttribution methods.
/// </summary>
public class Tracking_AppsFlyer : ITrackingEvent
{
    public void InitTracking()
    {
        Debug.Log("Tracking_AppsFlyer::InitTracking()");
        AppsFlyer.initSDK("YOUR_APPSFLYER_DEV_KEY", _strAppID, TrackingManager.Instance);
        AppsFlyer.startSDK();
    }

    /// <summary>
    /// One builder per tracker, cleared at the start of each RenameLog call and reused rather than
    /// allocating a new one each time.
    /// </summary>
    private StringBuilder sb = new StringBuilder();
    /// <summary>
    /// Prefixes the name, e.g. "level_up" becomes "af_level_up"; only Log_Event applies it, while
    /// purchase events keep the name they were given.
    /// </summary>
    public string RenameLog(string __eventName)
    {
        sb.Clear();
        sb.Append("af_");
        sb.Append(__eventName);

        return sb.ToString();
    }
    /// <summary>
    /// A first purchase is reported to AppsFlyer exactly like any other purchase.
    /// </summary>
    public void Log_InApp_First(string eventName, double price = 0, int currency = 2)
    {
        Log_InApp(eventName, price, currency);
    }
    public void Log_InApp(string eventName, double price = 0, int currency = 2)
    {

        Dictionary<string, string> eventData = new Dictionary<string, string>();
        string strCurrency = "USD";
        // Currency code 1 maps to KRW; 2 and every other value fall back to USD, e.g. a currency
        // of 7 is reported as USD.
        switch(currency)
        {
            case 1:
                strCurrency = "KRW";
                break;
            case 2:
                strCurrency = "USD";
                break;
            default:
                strCurrency = "USD";
                break;
        }
        eventData.Add("af_currency", strCurrency);		// Currency code of the price
        eventData.Add("af_revenue", price.ToString());      // The price  of the product being purchased as got from the store. 
        eventData.Add("af_quantity", "1");		// The number of products being purchased
        AppsFlyer.sendEvent(eventName, eventData);
    }
    /// <summary>
    /// Non-purchase events still carry the same three keys as purchases, with an empty currency,
    /// zero revenue and a quantity of one.
    /// </summary>
    public void Log_Event(string __eventName)
    {
        Dictionary<string, string> eventData = new Dictionary<string, string>();
        eventData.Add("af_currency", "");
        eventData.Add("af_revenue", "0");
        eventData.Add("af_quantity", "1");
        AppsFlyer.sendEvent(RenameLog(__eventName), eventData);
    }
    private string _strAppID = "YOUR_APPSFLYER_APP_ID";
}

/// <summary>
/// Sends the same events to Firebase Analytics; InitTracking and Log_InApp_First have empty bodies,
/// so first purchases are reported only through the AppsFlyer tracker.
/// </summary>
public class Tracking_Firebase : ITrackingEvent
{
    public void InitTracking()
    {
        
    }

    private StringBuilder sb = new StringBuilder();
    /// <summary>
    /// Same scheme as the AppsFlyer tracker but with an "fb_" prefix, so one InAppEvent("open") is
    /// logged as "af_open" and "fb_open".
    /// </summary>
    public string RenameLog(string __eventName)
    {
        sb.Clear();
        sb.Append("fb_");
        sb.Append(__eventName);

        return sb.ToString();
    }
    public void Log_InApp_First(string eventName, double price = 0, int currency = 2)
    {
        
    }

    public void Log_InApp(string eventName, double price = 0, int currency = 2)
    {
        Dictionary<string, string> eventData = new Dictionary<string, string>();
        string strCurrency = "USD";
        // Same mapping as the AppsFlyer tracker: 1 is KRW, anything else is USD.
        switch (currency)
        {
            case 1:
                strCurrency = "KRW";
                break;
            case 2:
                strCurrency = "USD";
                break;
            default:
                strCurrency = "USD";
                break;
        }

        // Uses Firebase's predefined currency, price and quantity parameter names, with the
        // quantity fixed at one per purchase.
        Firebase.Analytics.Parameter[] Param = new Firebase.Analytics.Parameter[]
        {
            new Firebase.Analytics.Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterCurrency, strCurrency),
            new Firebase.Analytics.Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterPrice, price.ToString()),
            new Firebase.Analytics.Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterQuantity, "1")
        };

        Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName, Param);
    }
    public void Log_Event(string __eventName)
    {
        Firebase.Analytics.Parameter[] Param = new Firebase.Analytics.Parameter[]
        {
            new Firebase.Analytics.Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterCurrency, ""),
            new Firebase.Analytics.Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterPrice, "0"),
            new Firebase.Analytics.Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterQuantity, "1")
        };
        
        Firebase.Analytics.FirebaseAnalytics.LogEvent(RenameLog(__eventName), Param);
    }
}

/// <summary>
/// Singleton MonoBehaviour that owns the tracker list and the OneSignal state, and implements
/// IAppsFlyerConversionData to receive AppsFlyer attribution callbacks.
/// </summary>
public class TrackingManager : MonoBehaviour, IAppsFlyerConversionData
{
    private static TrackingManager _instance;
    /// <summary>
    /// Filled by Init, which Instance calls only when it creates the object itself.
    /// </summary>
    List<ITrackingEvent> _listTracking = new List<ITrackingEvent>();

    /// <summary>
    /// Holds the extra data of the last opened notification, or a reward code taken from
    /// attribution data; OnApiRewardPush reads the "RewardCode" entry and CBApiReward clears the
    /// dictionary after a parsed reply.
    /// </summary>
    public Dictionary<string, string> dicPushReward = new Dictionary<string, string>();


    /// <summary>
    /// Set by the IdsAvailable callback; it stays empty until OneSignal reports an ID, and
    /// DelayLocalPush sends to this ID.
    /// </summary>
    private string _OneSignalPlayerID = string.Empty;
    public string OneSignalPlayerID
    {
        get { return _OneSignalPlayerID; }
    }

    /// <summary>
    /// Filled asynchronously by the advertising-identifier request in Init.
    /// </summary>
    private string _AdID = string.Empty;
    public string AdID
    {
        get { return _AdID; }
    }

	/// <summary>
	/// Attribution fields are reset to empty in Init and overwritten from AppsFlyer conversion or
	/// app-open data when the matching keys are present.
	/// </summary>
	public string MediaSource { get; set; }
    public string Campaign { get; set; }
    public string AdSet { get; set; }

	/// <summary>
	/// Looks for an existing component first; only when none exists does it create a GameObject,
	/// add the component and run Init.
	/// </summary>
	public static TrackingManager Instance
    {
		get
        {
            //	instance가 null인 경우에 체크
            if(!_instance)
            {
                _instance = FindObjectOfType(typeof(TrackingManager)) as TrackingManager;

                //	그래도 없다면
                if(!_instance)
                {
                    var obj = new GameObject {name = "TrackingManager"};
                    _instance = obj.AddComponent(typeof(TrackingManager)) as TrackingManager;

                    // _instance is assigned before Init runs, so the Instance access inside Init
                    // returns this object instead of creating another one.
                    _instance.Init();

                    // Keeps the object across scene loads so callbacks and stored reward data
                    // survive.
                    DontDestroyOnLoad(_instance);
                }
            }
            return _instance;
        }
    }

    public void Initalize()
    {
        
    }

    /// <summary>
    /// OneSignal handlers are registered first, then the trackers are created and initialised, so
    /// the open event logged at the end reaches both trackers.
    /// </summary>
    void Init()
    {
        Debug.Log("TrackingManager::Init()");

        // OneSignal
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", null)
                    .HandleNotificationReceived(HandleNotificationReceived)
                    .HandleNotificationOpened(HandleNotificationOpened)
                    .HandleInAppMessageClicked(HandlerInAppMessageClicked)
                    .EndInit();

        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
        
        OneSignal.permissionObserver += OneSignal_permissionObserver;
        OneSignal.subscriptionObserver += OneSignal_subscriptionObserver;
        OneSignal.emailSubscriptionObserver += OneSignal_emailSubscriptionObserver;

        // The player ID arrives later through IdsAvailable, not as a return value of this call.
        OneSignal.IdsAvailable(IdsAvailable);

        string key = SystemInfo.deviceUniqueIdentifier;

        _listTracking.Add(new Tracking_AppsFlyer());
        _listTracking.Add(new Tracking_Firebase());
        foreach(ITrackingEvent item in _listTracking)
        {
            item.InitTracking();
        }
        

        // The callback can run after Init returns, so AdID stays empty until it does.
        Application.RequestAdvertisingIdentifierAsync(
        (string advertisingId, bool trackingEnabled, string error) =>
        {
            Debug.Log("advertisingID:" + advertisingId + " trackingEnabled:" + trackingEnabled + " error:" + error);
            _AdID = advertisingId;     
        }
        );

		MediaSource = "";
        Campaign = "";
        AdSet = "";

        // 오픈
        TrackingManager.Instance.InAppEvent("fulpot_open");
    }

    /// <summary>
    /// Schedules a OneSignal notification to this device's own player ID by computing a UTC send
    /// time; for example, a delay of 3600 seconds sends it about one hour from now. The message is
    /// supplied only under the "en" language key. Success and failure are only logged, and nothing
    /// is reported back to the caller.
    /// </summary>
    public void DelayLocalPush(double __iDelaySeconds, string __strMessage)
    {
        Debug.Log("TrackingManager::DelayLocalPush iDelaySeconds:" + __iDelaySeconds);

        Dictionary<string,object> param = new Dictionary<string,object>();
        param ["contents"] = new Dictionary<string, string>() { {"en", __strMessage }};
        param["include_player_ids"] = new List<string>(){Instance._OneSignalPlayerID};

        DateTime dt = DateTime.Now;
        dt = dt.ToUniversalTime();
        dt = dt.AddSeconds(__iDelaySeconds);
        
        // "U" is the universal full date/time format string.
        param["send_after"] = dt.ToString("U");

        OneSignal.PostNotification(param,
			(Dictionary<string, object> responseSuccess) => {
			    Debug.Log("Success Local Notification .\n");
		},
        (Dictionary<string, object> responseFailure) => {
            Debug.Log("Fail Local Notification .\n");
        });
    }

    /// <summary>
    /// Redeems a stored reward code through the server. With no code it registers the REWARD_PUSH
    /// order immediately, so that order is registered on every path: here, in CApiFailReward, or at
    /// the end of CBApiReward.
    /// </summary>
    public void OnApiRewardPush()
    {
        if (Instance.dicPushReward.ContainsKey("RewardCode"))
        {
            string strCode = Instance.dicPushReward["RewardCode"];
            Debug.Log("OnApiRewardPush strCode : " + strCode);
            // Builds a query such as RewardCode=ABC&USN=1234 from the stored code and the player's
            // user number.
            string strParam = string.Format("RewardCode={0}&USN={1}", strCode, GlobalData.g_iMyUserNo);
            string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_PushReward, strParam);

            // Results come back by method name: CBApiReward on success and CApiFailReward on
            // failure, both on this object.
            DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiReward", "CApiFailReward");
        }
        else
        {
            ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.REWARD_PUSH);
        }
    }

    private void CApiFailReward()
    {
        ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.REWARD_PUSH);
    }

    /// <summary>
    /// Parses the server reply and acts on ReturnCode: 0 queues a reward popup, 12 and 13 show a
    /// toast, and 11 or any other code shows nothing.
    /// </summary>
    private void CBApiReward(CDownManagerItem item)
    {
        string strData = item.objDownloaded as string;

        Debug.Log(string.Format("CBApiReward => {0}", strData));
        JSONNode jsonData = JSONNode.Parse(strData);

        if (jsonData != null)
        {
            int iResult = jsonData["ReturnCode"].AsInt;

            switch (iResult)
            {
                case 0:
                    {
                        int iType = jsonData["ItemType"].AsInt;
                        int iData = jsonData["ItemCount"].AsInt;
                        int iTickets = jsonData["ItemValue"].AsInt;

                        // The popup's data is applied in this callback once the order manager
                        // creates the popup.
                        ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.REWARD_POPUP, (__popup) => {
                            RewardPopup popup = __popup as RewardPopup;
                            popup.SetData((byte)iType, iData, RewardPopup.E_TitleMessage.SPECIAL_REWARD, iTickets);
                        }, 950);
                    }
                    break;
                case 12:
                    // 코드가 유효하지 않습니다.
                    Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_REWARDCODE_INVALIDED"), ToastPopup.ePos.ePos_Center, false);
                    break;
                case 13:
                    Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_REWARDCODE_ALREADY_USED"), ToastPopup.ePos.ePos_Center, false);
                    break;
                case 11:
                    break;
            }

            // Cleared only inside the non-null branch, so when parsing yields null the stored code
            // is kept.
            Instance.dicPushReward.Clear();
        }

        ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.REWARD_PUSH);

    }


    /// <summary>
    /// Logs pause changes only on the REAL server kind.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (!GlobalDefine._eServerKind.Equals(E_SERVER.REAL))
            return;

        Debug.Log(string.Format("OnApplicationPause pause:{0}", pause));
    }

	/// <summary>
	/// Returns early on non-REAL servers and otherwise does nothing.
	/// </summary>
	public void buy(string code, string param = "")
    {
        if (!GlobalDefine._eServerKind.Equals(E_SERVER.REAL))
            return;
    }

    /// <summary>
    /// Forwards to every registered tracker, only on the REAL server kind.
    /// </summary>
    public void InAppPurchase_First(string productName, double price = 0, int currency = 2)
    {
        if (GlobalDefine._eServerKind != E_SERVER.REAL)
            return;

        foreach(ITrackingEvent item in _listTracking)
        {
            item.Log_InApp_First(productName, price, currency);
        }
    }

    public void InAppPurchase(string eventName, double price = 0, int currency = 2)
    {
		if (GlobalDefine._eServerKind != E_SERVER.REAL)
			return;

        foreach (ITrackingEvent item in _listTracking)
        {
            item.Log_InApp(eventName, price, currency);
        }
    }
    /// <summary>
    /// Unlike purchases, event names are prefixed per tracker through RenameLog.
    /// </summary>
    public void InAppEvent(string eventName)
    {
        if (GlobalDefine._eServerKind != E_SERVER.REAL)
            return;

        foreach (ITrackingEvent item in _listTracking)
        {
            item.Log_Event(eventName);
        }
    }

	/// <summary>
	/// AppsFlyer app-open attribution callback. It updates the attribution fields and, when a
	/// non-empty "reward" value is present, stores it under "RewardCode" for OnApiRewardPush.
	/// </summary>
	public void onAppOpenAttribution(string attributionData)
    {
        Debug.Log("TrackingManager::onAppOpenAttribution attributionData = " + attributionData);

		JSONNode Json = JSONNode.Parse(attributionData);
		if (Json["media_source"] != null)
			Instance.MediaSource = Json["media_source"].Value as string;
		if (Json["campaign"] != null)
			Instance.Campaign = Json["campaign"].Value as string;
		if (Json["af_adset"] != null)
			Instance.AdSet = Json["af_adset"].Value as string;

        var RewardCode = Json["reward"].Value as string;
        if (!string.IsNullOrEmpty(RewardCode))
        {
            Debug.Log("reward value:" + RewardCode);

            // Indexer assignment overwrites any earlier code instead of throwing on a duplicate
            // key.
            Instance.dicPushReward["RewardCode"] = RewardCode;
        }
    }

    public void onAppOpenAttributionFailure(string error)
    {
        Debug.Log("AppsFlyerTrackerCallbacks:: got onAppOpenAttributionFailure error = " + error);
    }

    public void onConversionDataFail(string error)
    {
        Debug.Log("onConversionDataFail::data error = " + error);
    }

    public void onConversionDataSuccess(string conversionData)
    {
        Debug.Log("onConversionDataSuccess::data = " + conversionData);

        // The organic check only affects logging and is a substring test, so any occurrence of
        // "Non" in the raw data is logged as non-organic.
        if (conversionData.Contains("Non"))
        {
            Debug.Log("Non-Organic Install");
        }
        else
        {
            Debug.Log("Organic Install");
        }

        JSONNode Json = JSONNode.Parse(conversionData);
        if (Json["media_source"] != null)
            Instance.MediaSource = Json["media_source"].Value as string;
        if (Json["campaign"] != null)
            Instance.Campaign = Json["campaign"].Value as string;
        if (Json["af_adset"] != null)
            Instance.AdSet = Json["af_adset"].Value as string;
    }

	/// <summary>
	/// OneSignal IDs callback; it stores the player ID on the singleton and does not keep the push
	/// token.
	/// </summary>
	public void IdsAvailable(string userID, string pushToken)
	{
        Instance._OneSignalPlayerID = userID;
	}

	/// <summary>
	/// Tags the OneSignal user with nickname, ID and login type; a login type outside the three
	/// handled cases is sent as an empty string.
	/// </summary>
	public void SetSendTags()
	{
		if (!GlobalDefine._eServerKind.Equals(E_SERVER.REAL))
			return;

		Dictionary<string, string> dicTags = new Dictionary<string, string>();
		dicTags.Add("ScreenName", GlobalData.g_strNickName);
		dicTags.Add("UserID", GlobalData.g_strID);

		string strLoginType = "";

		switch (GlobalData.g_eLoginType)
		{
			case GlobalData.eLOGIN_TYPE.eLoginType_Facebook:
				strLoginType = "Facebook";
				break;
			case GlobalData.eLOGIN_TYPE.eLoginType_Fulpot:
				strLoginType = "Fulpot";
				break;
			case GlobalData.eLOGIN_TYPE.eLoginType_Google:
				strLoginType = "Google";
				break;
		}

		dicTags.Add("Logintype", strLoginType);

		OneSignal.SendTags(dicTags);
	}

	/// <summary>
	/// Turns the OneSignal subscription on or off, only on the REAL server kind.
	/// </summary>
	public void PushService(bool isOn)
	{
		if (!GlobalDefine._eServerKind.Equals(E_SERVER.REAL))
			return;

		Debug.Log("Push - " + isOn.ToString());
		OneSignal.SetSubscription(isOn);
	}

	// Gets called when a notification is received.
    private static void HandleNotificationReceived(OSNotification notification)
    {
        // Only logs the message; the additional data is checked for null but not read.
        OSNotificationPayload payload = notification.payload;
        string message = payload.body;
        print("GameControllerExample:HandleNotificationReceived: " + message);
        print("displayType: " + notification.displayType);

        if (payload.additionalData == null)
        {
            Debug.Log("[HandleNotificationReceived] Additional Data == null");
            return;
        }

        Debug.Log("[HandleNotificationReceived] message " + message + ", additionalData: ");
    }

    /// <summary>
    /// Copies every key of the opened notification's extra data into dicPushReward as strings,
    /// replacing its contents. With no extra data it returns before clearing, so older entries
    /// stay.
    /// </summary>
    public static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
        OSNotificationPayload payload = result.notification.payload;
        string message = payload.body;
        string actionID = result.action.actionID;
        if (payload.additionalData == null)
            return;

        IDictionary<string, object> additionalData = payload.additionalData;

        Debug.Log("[HandleNotificationOpened] message:" + message + ", actionID:" + actionID);
        Instance.dicPushReward.Clear();
        Debug.Log("Dictionnaly count : " + additionalData.Count);
        foreach(var element in additionalData)
        {
            Debug.Log("[HandleNotificationOpened] key:" + element.Key + " object:" + element.Value.ToString());
            Instance.dicPushReward.Add(element.Key, element.Value.ToString());
        }
    }

    /// <summary>
    /// Logs the clicked in-app message's details and does nothing else.
    /// </summary>
    public static void HandlerInAppMessageClicked(OSInAppMessageAction action)
    {
        print("In-App Message Clicked: \nClick Name: " + action.clickName +
            "\nClick Url: " + action.clickUrl +
            "\nFirst Click: " + action.firstClick.ToString() +
            "\nCloses Message: " + action.closesMessage.ToString());
    }

    // Called when your app's push subscription status changes.
    private void OneSignal_subscriptionObserver(OSSubscriptionStateChanges stateChanges)
    {
        // Logs the new subscription state only.
        Debug.Log("SUBSCRIPTION stateChanges: " + stateChanges);
        Debug.Log("SUBSCRIPTION stateChanges.to.userId: " + stateChanges.to.userId);
        Debug.Log("SUBSCRIPTION stateChanges.to.subscribed: " + stateChanges.to.subscribed.ToString());
    }

    // Called when your app's notification permission status changes.
    private void OneSignal_permissionObserver(OSPermissionStateChanges stateChanges)
    {
        Debug.Log("PERMISSION stateChanges.from.status: " + stateChanges.from.status);
        Debug.Log("PERMISSION stateChanges.to.status: " + stateChanges.to.status);
    }

    private void OneSignal_emailSubscriptionObserver(OSEmailSubscriptionStateChanges stateChanges)
    {
        // Logs the old and new email user IDs and addresses.
        Debug.Log("EMAIL stateChanges.from.status: " + stateChanges.from.emailUserId + ", " + stateChanges.from.emailAddress);
        Debug.Log("EMAIL stateChanges.to.status: " + stateChanges.to.emailUserId + ", " + stateChanges.to.emailAddress);
    }  
}
