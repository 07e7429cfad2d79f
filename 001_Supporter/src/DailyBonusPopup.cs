/*
 * Drives the daily attendance bonus popup. Three static request methods each send the daily bonus
 * API with CheckType=0 for the current user, and they differ only in which success handler reads
 * the reply. The handlers set GlobalData._isRewardToday from AttendanceToday and register the
 * DAILY_BONUS order so the popup queue can move on. When the popup should appear, they first queue
 * a DAILYBONUS_POPUP order whose callback hands the same response to CBApiDailyBonus. That method
 * builds a fresh Data, fills it from AttendanceContent, starts the countdown, lets the view draw
 * the slots and then refreshes the diamond count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SimpleJSON;
using UnityEngine;

public class DailyBonusPopup : PopupBase
{
    #region Field
    public DailyBonusPopupView view;
    /// <summary>
    /// Shared with the view through view.SetData, replaced on each CBApiDailyBonus call by Init,
    /// and cleared in OnDestroy.
    /// </summary>
    private Data _data;
    #endregion

    #region Custom Method
    /// <summary>
    /// Builds a new Data whose mono is this popup, so the view can start and stop its coroutines on
    /// this component.
    /// </summary>
    private void Init()
    {
        //Instantiate Data
        _data = new Data();
        _data.mono = this;

        //Need to assign every time because the data is initialized
        view.SetData(_data);
    }
    #endregion

    #region Override Method
    protected override void OnDestroy()
    {
        base.OnDestroy();

        // view.Clear must run before _data.Clear because the view stops its countdown coroutine
        // through _data.mono, and _data.Clear sets mono to null; in the reverse order the
        // StopCoroutine call would be skipped.
        view.Clear();
        view = null;

        _data.Clear();
        _data = null;
    }

    public override void ClosePopup()
    {
        // While today's reward is still unclaimed, closing asks first: the two message strings are
        // joined with a newline, and base.ClosePopup is handed to the OK/Cancel popup as its
        // callback instead of closing at once.
        if (GlobalData._isRewardToday)
        {
            const string firstStr = "STRING_MANAGER_DAILYBONUS_POP_MSG2";
            const string secondStr = "STRING_MANAGER_DAILYBONUS_POP_MSG3";
            
            string firstString = StringPack.GetString(firstStr);
            string secondString = StringPack.GetString(secondStr);
            string msg = string.Format("{0}\n{1}", firstString, secondString);
            
            PopupManager.Instance.CreatePopup_OkCancel(msg, base.ClosePopup);
        }
        else
        {
            base.ClosePopup();
        }         
    }        

    /// <summary>
    /// The reply goes to OnSuccessOpenDailyBonusPopup, which queues the popup whenever ReturnCode
    /// is 0, or to OnFailedOpenDailyBonusPopup.
    /// </summary>
    public static void GetAPI_OpenDailyBonusPopup()
    {
        const int CHECKTYPE = 0;
        const GameManager.eWebReqAddressType ADDRESSTYPE = GameManager.eWebReqAddressType.eWebReqAddressType_DailyBonus;
        
        string param = string.Format("USN={0}&CheckType={1}", GlobalData.g_iMyUserNo, CHECKTYPE);
        string url = GameManager.Instance.GetWebUrl(ADDRESSTYPE, param);
        
        DownManager.AddDelegateCallback(EDownManagerType.API, url, false, OnSuccessOpenDailyBonusPopup, OnFailedOpenDailyBonusPopup);
    }

    /// <summary>
    /// Same request as GetAPI_OpenDailyBonusPopup, but OnSuccessGetMyDailyBonusData queues the
    /// popup only when AttendanceToday is 0; a failed request goes to OnFailedCheckDailyBounsData,
    /// which also registers the order.
    /// </summary>
    public static void GetAPI_GetMyDailyBonusData()
    {
        const int CHECKTYPE = 0;
        const GameManager.eWebReqAddressType ADDRESSTYPE = GameManager.eWebReqAddressType.eWebReqAddressType_DailyBonus;
        
        string param = string.Format("USN={0}&CheckType={1}", GlobalData.g_iMyUserNo, CHECKTYPE);
        string url = GameManager.Instance.GetWebUrl(ADDRESSTYPE, param);
        
        DownManager.AddDelegateCallback(EDownManagerType.API, url, false, OnSuccessGetMyDailyBonusData, OnFailedCheckDailyBounsData);
    }

    /// <summary>
    /// Same request again, used only to check attendance: the success handler either chains to the
    /// newbie bonus request or registers the DAILY_BONUS order.
    /// </summary>
    public static void GetAPI_GetCheckDailyBonusData()
    {
        const int CHECKTYPE = 0;
        const GameManager.eWebReqAddressType ADDRESSTYPE = GameManager.eWebReqAddressType.eWebReqAddressType_DailyBonus;
        
        string param = string.Format("USN={0}&CheckType={1}", GlobalData.g_iMyUserNo, CHECKTYPE);
        string url = GameManager.Instance.GetWebUrl(ADDRESSTYPE, param);
        
        DownManager.AddDelegateCallback(EDownManagerType.API, url, false, OnSuccessCheckDailyBounsData, OnFailedCheckDailyBounsData);
    }
    
    public static void OnSuccessCheckDailyBounsData(CDownManagerItem __json)
    {
        var jsonData = JSONNode.Parse(__json.objDownloaded as string);

        if (null == jsonData)
        {
            return;
        }

        var returnCode = jsonData["ReturnCode"].AsInt;

        if (0 == returnCode)
        {            
            // AttendanceToday 0 means today's reward is still unclaimed, so the flag is true; any
            // other value clears it. When it is true, this handler hands on to
            // NewbieBonusPopup.GetAPI_GetNewbieBonusData and does not register the DAILY_BONUS
            // order itself.
            GlobalData._isRewardToday = jsonData["AttendanceToday"].AsInt == 0 ? true : false;
            if(GlobalData._isRewardToday == true)
            {
                NewbieBonusPopup.GetAPI_GetNewbieBonusData();
            }
            else
            {
                OnOffNewBieEvent(false);
                ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
            }                        
        }
        else
        {
            // A non-zero ReturnCode is handled like a claimed day: the newbie flag is turned off
            // and the order is registered so the queue is not held.
            Debug.LogWarning("node_Code is wrong: " + returnCode);
            OnOffNewBieEvent(false);
            ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
        }
    }

    /// <summary>
    /// A failed request resets the flag and registers the DAILY_BONUS order so the queue moves on.
    /// </summary>
    public static void OnFailedCheckDailyBounsData(CDownManagerItem __json)
    {
        GlobalData._isRewardToday = false;
        ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
    }

    public static void OnSuccessGetMyDailyBonusData(CDownManagerItem __json)
    {
        var jsonObject = JSONNode.Parse(__json.objDownloaded as string);
       
        if (null == jsonObject)
        {
            return;
        }

        var returnCode   = jsonObject["ReturnCode"].AsInt;
        // The lobby newbie flag is turned off before ReturnCode is checked, so it is cleared for
        // each reply that parses.
        OnOffNewBieEvent(false);

        if (0 == returnCode)
        {
            GlobalData._isRewardToday = jsonObject["AttendanceToday"].AsInt == 0 ? true : false;
            if(GlobalData._isRewardToday == true)
            {
                // The queued callback runs when the queue opens the popup and reuses this same
                // response, so CBApiDailyBonus reads the attendance list without a second request.
                // The order is added before OnOrderRegistered is called.
                ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.DAILYBONUS_POPUP, ( __popup) => (__popup as DailyBonusPopup).CBApiDailyBonus(__json));
                ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
            }
            else
            {            
                ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
            }            
        }
        else
        {
            Debug.LogWarning("node_Code is wrong: " + returnCode);
            ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
        }
    }

    /// <summary>
    /// Only clears the flag and registers no order; CBApiDailyBonus calls it for a non-zero
    /// ReturnCode.
    /// </summary>
    public static void OnFailedGetMyDailyBonusData(CDownManagerItem i)
    {
        GlobalData._isRewardToday = false;
    }

    public static void OnSuccessOpenDailyBonusPopup(CDownManagerItem item)
    {
        var  jsonData = JSONNode.Parse(item.objDownloaded as string);
        if (null == jsonData)
        {
            return;
        }

        var returnCode = jsonData["ReturnCode"].AsInt;
        OnOffNewBieEvent(false);
        if (0 == returnCode)
        {                   
            // Unlike OnSuccessGetMyDailyBonusData, this queues the popup for any ReturnCode of 0,
            // whether or not today's reward has been claimed.
            ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.DAILYBONUS_POPUP, (__popup) => (__popup as DailyBonusPopup).CBApiDailyBonus(item));
            ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
        }
        else
        {
            Debug.LogWarning("node_Code is wrong: " + returnCode);
           
            ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
        }
    }
    
    public static void OnFailedOpenDailyBonusPopup(CDownManagerItem i)
    {
        // Only turns the newbie flag off; no DAILY_BONUS order is registered here.
        OnOffNewBieEvent(false);
    }

    void CBApiDailyBonus(CDownManagerItem __json)
    {
        Init();

        // The defaults are set before parsing, so remainTime is the base that SetRemainDate adds
        // AttendanceLeftTime minutes to.
        _data.currentDayIndex = 0;
        _data.remainTime = DateTime.Now;

        var jsonData = JSONNode.Parse(__json.objDownloaded as string);

        if (null == jsonData)
        {
            return;
        }

        var code = jsonData["ReturnCode"].AsInt;

        if (0 == code)
        {
            var leftTime       = jsonData["AttendanceLeftTime"].AsInt;
            var IsToday        = jsonData["AttendanceToday"].AsInt == 0;
            var attendanceInfo = jsonData["AttendanceContent"];

            GlobalData._isRewardToday = IsToday;            

            if(_data.attendanceContentList != null)
            {
                _data.attendanceContentList.Clear();
            }            
            _data.attendanceContentList = new List<AttendanceContent>();
            // Each JSON entry becomes an AttendanceContent in server order, so list index i feeds
            // slot i in the view.
            for (var i = 0; i < attendanceInfo.Count; i++)
            {
                var a = new AttendanceContent();
                a.init(attendanceInfo[i]);
                _data.attendanceContentList.Add(a);
            }

            // Example: AttendanceLeftTime 90 gives remainTime = now + 90 minutes, and the
            // countdown starts at 0 days 1:30:00.
            SetRemainDate(leftTime);

            // currentDayIndex counts the checked entries. Checks 1,1,0,0,0 give 2: slots 0 and 1
            // show RECEIVED, and slot 2 becomes TODAY when the reward is pending, otherwise AFTER.
            for (int i = 0; i < _data.attendanceContentList.Count; i++)
            {
                if (_data.attendanceContentList[i].getCheck() == true)
                    _data.currentDayIndex++;
            }           

            // A pending reward gets the staged reveal, 0.25 s between slots, which ends by
            // claiming today's slot. Otherwise all slots are drawn at once with no TODAY state.
            if (GlobalData._isRewardToday == true)
            {
                StartCoroutine(view.SetCurrentState(0.25f));
            }
            else
            {
                view.SetState();
            }

            // The diamond count is refreshed right after drawing and does not wait for the reward
            // claim.
            ApiReqDiamond();
        }        
        else
        {
            OnFailedGetMyDailyBonusData(__json);
        }
    }

    /// <summary>
    /// remainMin is in minutes. The view's one-second countdown starts on this popup, which needs
    /// the view.SetData call made in Init.
    /// </summary>
    void SetRemainDate(int remainMin)
    {
        _data.remainTime = _data.remainTime.AddMinutes(remainMin);
        view.RunRemainResetTimeSchedule();        
    }

    public void ApiReqDiamond()
    {
        var param = string.Format("USN={0}", GlobalData.g_iMyUserNo);
        var url   = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_DiamondCntReq, param);
        // The callbacks are passed by name together with this gameObject, so renaming
        // CBApiReqDiamond or CBApiFailReqDiamond means changing these strings too.
        DownManager.Add(EDownManagerType.API, url, false, this.gameObject, "CBApiReqDiamond", "CBApiFailReqDiamond");
    }

    public void CBApiReqDiamond(CDownManagerItem item)
    {
        var json = JSONNode.Parse(item.objDownloaded as string);

        if (null == json)
        {
            return;
        }

        var returnCode  = json["ReturnCode"].AsInt;
        var diaAmount   = json["Diamond"].AsInt;

        // Only ReturnCode 0 updates the global diamond count. Other codes fill the
        // STRING_COMMON_ERRORCODE text with the code as argument 0, so code 5 is shown as 5.
        if (returnCode == 0)
        {
            GlobalData.g_iDiamond = diaAmount;
        }
        else
        {
            const string DEFAULT_MSG_KEY = "STRING_COMMON_ERRORCODE";
            
            string errorMsg = StringPack.GetString(DEFAULT_MSG_KEY);
            string msg      = string.Format(errorMsg, returnCode);
            
            PopupManager.Instance.CreatePopup_Ok(msg, null);
        }
    }

    public void CBApiFailReqDiamond()
    {
    }
    
    /// <summary>
    /// Sets IS_NEWBIE on the LobbyScene component of the open scene and does nothing when that
    /// scene has none; every call in this class passes false.
    /// </summary>
    private static void OnOffNewBieEvent(bool b)
    {
        var currentScene = SceneManager.Instance.getOpenScene;
        var lobbyScene   = currentScene.GetComponent<LobbyScene>();
        if (null != lobbyScene)
        {
            lobbyScene.IS_NEWBIE = b;
        }
    }
    #endregion    

    #region Public Class
    [Serializable]
    public class Data
    {
        /// <summary>
        /// The number of slots the view fills and shows. The view indexes both the child prefab
        /// list and attendanceContentList up to this count, so each needs at least five entries.
        /// </summary>
        public readonly int MAX_ITEMDAILYBONUS = 5;

        public MonoBehaviour mono;
        /// <summary>
        /// The count of checked attendance entries; slot indexes below it are drawn as RECEIVED.
        /// </summary>
        public int currentDayIndex;
        /// <summary>
        /// The moment the attendance period resets, set by CBApiDailyBonus to now plus
        /// AttendanceLeftTime minutes.
        /// </summary>
        public DateTime remainTime;
        public List<AttendanceContent> attendanceContentList;

        public void Clear()
        {
            mono = null;
            currentDayIndex = 0;
            remainTime = new DateTime(0);

            if (null != attendanceContentList)
            {
                attendanceContentList.Clear();
                attendanceContentList = null;
            }
        }
    }

    public class AttendanceContent
    {
        private int _attendanceDay;
        private string _standardDate;
        private bool _attendanceCheck;
        private int _giftType;
        private int _giftCount;
        private int _giftName;

        public void init(JSONNode data)
        {
            _attendanceDay    = data["AttendanceDay"].AsInt;
            _standardDate     = data["StandardDate"].Value;
            // Only AttendanceCheck 1 marks the day as checked; any other value reads as unchecked.
            _attendanceCheck  = (data["AttendanceCheck"].AsInt == 1) ? true : false;
            _giftType         = data["GiftType"].AsInt;
            _giftCount        = data["GiftCount"].AsInt;
            // GiftName is read as a number; DrawField prints it before the buy-in and ticket words
            // for TICKET rewards.
            _giftName         = data["GiftName"].AsInt;
        }

        public int getDay()
        {
            return _attendanceDay;
        }

        public string getStandardDate()
        {
            return _standardDate;
        }

        public bool getCheck()
        {
            return _attendanceCheck;
        }

        public int getGiftType()
        {
            return _giftType;
        }

        public int getGiftCount()
        {
            return _giftCount;
        }

        public int getGiftName()
        {
            return _giftName;
        }
    }
    #endregion
}
