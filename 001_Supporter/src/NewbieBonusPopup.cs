/*
 * Fetches the newbie attendance bonus state for the current user and branches on the server's
 * Result code. Depending on that code it queues or opens this popup, passes the response to
 * OldbieBonusPopup, or moves on to the daily bonus request. The static request methods give
 * DownManager their success and failure callbacks. The success callbacks update the shared day
 * counts in GlobalData and the lobby's IS_NEWBIE flag. When the popup is shown, CBApiNewbieBonus
 * or CBApiReNewbieBonus calls Init first, which binds a new Data object to the view, then sets the
 * remaining time and the zero-based day index before starting the view's draw coroutine.
 */
using System;
using UnityEngine;
using SimpleJSON;


public class NewbieBonusPopup : PopupBase
{
    public NewbieBonusPopupView view;

    /// <summary>
    /// Per-popup state handed to the view through SetData; Init creates it and OnDestroy clears and
    /// drops it.
    /// </summary>
    [Serializable]
    public class Data
    {
        public MonoBehaviour mono;
        public int currentDayIndex;

        /// <summary>
        /// Set to now by the CB methods and then moved forward in SetRemainDate by the server's
        /// EventEndSecond value.
        /// </summary>
        public DateTime remainTime;

        public void Clear()
        {
            mono = null;
            currentDayIndex = 0;
            // Zero ticks, which is DateTime's minimum value, not the current time.
            remainTime = new DateTime(0);
        }

        /// <summary>
        /// This is an instance field, so Init copies it into the static numItemNewbieBonus, which
        /// the item cells read to find the last day.
        /// </summary>
        public readonly int MAX_ITEMNEWBIEBONUS = 15;
    }
    private Data _data;
    /// <summary>
    /// Stays 0 until the first Init runs, then holds 15.
    /// </summary>
    public static int numItemNewbieBonus;

    /// <summary>
    /// Must run before any use of _data; both CB methods call it first, so each response gets a new
    /// Data bound to the view.
    /// </summary>
    private void Init()
    {
        _data = new Data();
        _data.mono = this;
        view.SetData(_data);
        numItemNewbieBonus = _data.MAX_ITEMNEWBIEBONUS;
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
    }

    /// <summary>
    /// Base teardown runs first, then view and data are cleared; Init must run again before _data
    /// is used.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        view.Clear();
        view = null;
        _data.Clear();
        _data = null;
    }

    //  남은시간 날짜 계산.
    private void SetRemainDate(int remainMin)
    {
        // The argument is added as seconds to remainTime, which the CB methods have just set to
        // now; for example 3600 gives one hour from now. The view's timer is then started.
        _data.remainTime = _data.remainTime.AddSeconds(remainMin);
        view.RunRemainResetTimeSchedule();
    }

    //  API Connection Function
    #region API Connection Function

    public static void GetAPI_GetNewbieBonusData()
    {
        // The user number is the only parameter; both request methods build the same address and
        // differ only in their callbacks.
        string strParam = string.Format("{0}", GlobalData.g_iMyUserNo);
        string webAddress = GameManager.Instance.GetWebUrl2(GameManager.eWebReqAddressType.eWebReqAddressType_NewbieBonus, strParam);

        DownManager.AddDelegateCallback(EDownManagerType.API,
            webAddress
            , false
            , OnSuccessGetNewbieBonusData
            , OnFailedGetNewbieBonusData);
    }

    public static void GetAPI_ReGetNewbieBonusData()
    {
        string strParam = string.Format("{0}", GlobalData.g_iMyUserNo);
        string webAddress = GameManager.Instance.GetWebUrl2(GameManager.eWebReqAddressType.eWebReqAddressType_NewbieBonus, strParam);

        DownManager.AddDelegateCallback(EDownManagerType.API,
            webAddress
            , false
            , OnSuccessReGetNewbieBonusData
            , OnFailedReGetNewbieBonusData);
    }

    #endregion


    //  CallBack Function
    #region CallBack Function

    public static void OnSuccessGetNewbieBonusData(CDownManagerItem __json)
    {
        var jsonData = JSON.Parse(__json.objDownloaded as string);
        if (jsonData == null)
            return;

        // The old count is kept before LastDayCount overwrites it, for every parsed response
        // whatever its Result.
        GlobalData._preLastDayCount = GlobalData._lastDayCount;
        GlobalData._lastDayCount = jsonData["LastDayCount"].AsInt;

        int nResult = jsonData["Result"].AsInt;
        if (nResult == 0)
        {
            string strRtnMsg = jsonData["RtnMsg"].Value;
            int nPastDay_EventEndSecond = jsonData["EventEndSecond"].AsInt;
            // Any AttendanceType other than 1 counts as 0, which sends the response to the oldbie
            // handler.
            int attendanceType = jsonData["AttendanceType"].AsInt == 1 ? 1 : 0;

            GlobalData._isRewardEventToday = false;
            if (attendanceType == 1)
            {
                OnOffNewBieEvent(true);
                // The popup is queued, not opened; when PopupOrderManager creates it, the lambda
                // passes this same response to CBApiNewbieBonus.
                ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.NEWBIEBONUS_POPUP, (__popup) => { (__popup as NewbieBonusPopup).CBApiNewbieBonus(__json); }, 1);
                ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
            }
            else
            {
                // The return skips the DAILY_BONUS registration that the other Result 0 branch
                // performs.
                OldbieBonusPopup.OnSuccessGetOldbieBonusData(__json);
                return;
            }
        }
        else if (nResult == 12)
        {
            OnOffNewBieEvent(false);
            // For Result 12 the daily bonus request runs instead of the DAILY_BONUS registration
            // here.
            DailyBonusPopup.GetAPI_GetMyDailyBonusData();
        }
        else if (nResult == 13)
        {
            OnOffNewBieEvent(true);
            // Result 13 marks today's reward as taken without queueing the popup.
            GlobalData._isRewardEventToday = true;

            ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
        }
        else
        {
            OnOffNewBieEvent(false);
            ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
        }
    }

    public static void OnFailedGetNewbieBonusData(CDownManagerItem __json)
    {
        // A failed request registers the DAILY_BONUS order, the same ending as a non-newbie
        // result.
        ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
    }

    public static void OnSuccessReGetNewbieBonusData(CDownManagerItem __json)
    {
        var jsonData = JSON.Parse(__json.objDownloaded as string);
        if (jsonData == null)
            return;

        int nResult = jsonData["Result"].AsInt;
        if (nResult == 0 || // < 다시받기 불가능한 케이스 >
            nResult == 13)  // 새로 다시받기 가능한 상태에 추가.
        {
            string strRtnMsg = jsonData["RtnMsg"].Value;
            int nPastDay_EventEndSecond = jsonData["EventEndSecond"].AsInt;
            int attendanceType = jsonData["AttendanceType"].AsInt;

            // Unlike the first request, the day counts are updated only for Result 0 or 13.
            GlobalData._preLastDayCount = GlobalData._lastDayCount;
            GlobalData._lastDayCount = jsonData["LastDayCount"].AsInt;

            int isNewbie = attendanceType == 1 ? 1 : 0;

            // Set for both accepted results, marking today's reward as received.
            GlobalData._isRewardEventToday = true;
            if (isNewbie == 1)
            {
                PopupManager.Instance.DeleteLoading();

                // Opens the popup at once instead of queueing it through PopupOrderManager, after
                // the loading indicator is removed.
                var popup = PopupManager.Instance.CreatePopup<NewbieBonusPopup>(PopupManager.Popup_Type.NEWBIEBONUS_POPUP, PopupManager.Popup_ActionType.ScaleAction);
                popup.CBApiReNewbieBonus(__json);
            }
            else
            {
                OldbieBonusPopup.OnSuccessReGetOldbieBonusData(__json);
            }
        }
        //  < 이벤트 없음 >
        else if (nResult == 12)
            OnOffNewBieEvent(false);
        else
            OnOffNewBieEvent(false);
    }

    public static void OnFailedReGetNewbieBonusData(CDownManagerItem __json)
    {
    }
    #endregion


    #region Output of Request

    private void CBApiNewbieBonus(CDownManagerItem __json)
    {
        Init();

        //  1.  초기화
        _data.currentDayIndex = 0;
        // Base time for SetRemainDate, taken when the response is applied.
        _data.remainTime = System.DateTime.Now;


        //  2.  초기값 Setting
        string strData = __json.objDownloaded as string;
        Debug.Log(string.Format("CBApiNewbieBonus => {0}", strData));
        var jsonData = JSON.Parse(strData);
        if (jsonData == null)
            return;

        // Only Result 0 draws; any other code leaves index 0 and the remaining time at now.
        int nResult = jsonData["Result"].AsInt;
        if (nResult == 0)
        {

            //  남은기간.
            int nPastDay_EventEndSecond = jsonData["EventEndSecond"].AsInt;
            // EventEndSecond is treated as seconds. The day index is LastDayCount minus one, so
            // LastDayCount 3 selects index 2.
            SetRemainDate(nPastDay_EventEndSecond);

            //  Attendance Day
            _data.currentDayIndex = GlobalData._lastDayCount - 1;

            //  Draw Popup.
            StartCoroutine(view.SetCurrentState(0.15f));

        }
    }

    private void CBApiReNewbieBonus(CDownManagerItem __json)
    {
        // Same steps as CBApiNewbieBonus, except that Result 13 is also drawn and the raw response
        // is not logged.
        Init();

        //  1.  초기화
        _data.currentDayIndex = 0;
        _data.remainTime = System.DateTime.Now;


        //  2.  초기값 Setting
        var jsonData = JSON.Parse(__json.objDownloaded as string);
        if (jsonData == null)
            return;

        int nResult = jsonData["Result"].AsInt;
        if (nResult == 0 ||  // < 다시받기 불가능한 케이스 >
            nResult == 13)   // 새로 다시받기 가능한 상태에 추가.
        {

            //  남은기간.
            int nPastDay_EventEndSecond = jsonData["EventEndSecond"].AsInt;
            SetRemainDate(nPastDay_EventEndSecond);

            //  Attendance Day
            _data.currentDayIndex = GlobalData._lastDayCount - 1;

            //  Draw Popup.
            StartCoroutine(view.SetCurrentState(0.15f));

        }
    }

    private static void OnOffNewBieEvent(bool b)
    {
        // Looks for LobbyScene on whatever scene is open; if that scene has no such component, the
        // flag is left unchanged.
        LobbyScene lobby = SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>();

        if (null != lobby)
            lobby.IS_NEWBIE = b;
    }

    #endregion
}
