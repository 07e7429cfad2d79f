
/*
 * Holds lobby state as a scene singleton: the tab and view selections, the buddy, event-popup,
 * ticket and wait lists, and the table option that a join is working on. Joining a recommended
 * table runs as a chain. OnJoinRecommendTable stores the option number and requests the daily loss
 * limit, CBApiCheckDailyLossLimit parses the reply, and on success OnJoinTable either shows the
 * loss-limit popup or sends the table info request for that option. The referral remaining time
 * comes from one API call, whose reply starts a stopwatch loop that counts the time down until it
 * reaches zero. Event banner alerts are requested by URL and handed back through
 * callbackEventAlert.
 */
using System.Collections.Generic;

using UnityEngine;

using SimpleJSON;
using System;

using syviTia.Event;

public class LobbyManager : MonoBehaviour
{
    public enum VIEW_STATE
    {
        CHIP=1,
        GOLD=2,
    }

    //For Event Gold//
    public enum eLobby_Gold_Tab_Type
    {
        Tab_Holdem  = 0,
        Tab_Omaha   = 1,
        Tab_Tourna  = 2,
    };

    /// <summary>
    /// Values run 0 to 5 in declaration order, each one more than the one before, so Tab_Tourna is
    /// 3 here but 2 in eLobby_Gold_Tab_Type; casting between the two enums by value would pick the
    /// wrong tab.
    /// </summary>
    public enum eLobby_Tab_Type
    {
        Tab_Event = 0,
        Tab_Holdem = Tab_Event + 1,
        Tab_Omaha = Tab_Holdem + 1,
        Tab_Tourna = Tab_Omaha + 1,
        Tab_SitAndGo = Tab_Tourna + 1,
        Tab_Special = Tab_SitAndGo + 1,
    };

    //////LOBBY///////
    public static LobbyManager _instance;

    public int iTournaRoomNo = 0;
    public Dictionary<int, MS_T_GSInfo> dicTournaGSInfo = new Dictionary<int,MS_T_GSInfo>();

    public SelectReceiver _selectReceiver;    
    public SendChip _sendChip;
    
    public GameObject _refBuddyPool;
    protected const int _iBuddyPoolMax = 20;
    public List<GameObject> _listBuddyPool = new List<GameObject>();
    public bool bMyRank;

    public GameObject goObjectPool;

    List<stAPI_BUDDY_INFO> _listBuddy = new List<stAPI_BUDDY_INFO>();
    List<stAPI_BUDDY_INFO> _listLobby = new List<stAPI_BUDDY_INFO>();

    public List<stAPI_BUDDY_INFO> listBuddy
    {
        get { return _listBuddy; }
        set { _listBuddy = value; }
    }

    public List<stAPI_BUDDY_INFO> listLobby
    {
        get { return _listLobby; }
        set { _listLobby = value; }
    }

    List<EventPopInfo> _listEventPop = new List<EventPopInfo>();
    public List<EventPopInfo> listEventPop
    {
        get { return _listEventPop; }
        set { _listEventPop = value; }
    }

    public List<MS_TicketInfo> _listTicket = new List<MS_TicketInfo>();
    List<MS_WaitInfo> _listWaitInfo = new List<MS_WaitInfo>();
    public List<MS_WaitInfo> listWaitInfo
    {
        get { return _listWaitInfo; }
    }
    
    /// <summary>
    /// Option number of the table being joined. OnJoinRecommendTable sets it, OnJoinTable reads it
    /// after the loss-limit reply, and it is reset to 0 when the limit blocks the join.
    /// </summary>
    public int _iJoinOptionNo = 0;

    public int _GameStageFlag = 112;

    public bool isFirstRecommend = true;
    public bool isFirstLobby = true;
    public bool isFirstBuddy = true;
    public bool _isFirstLimitTimeOffer = true;
    
    public int iLobbyPage = 1;
    public int iBuddyPage = 1;
  
    int _CurRoomNo;
    LobbyManager.eLobby_Tab_Type _GameKind;
    public LobbyManager.eLobby_Tab_Type LobbyTabKind
    {
        get { return _GameKind; }
        set{ _GameKind = value; }
    }


    LobbyManager.eLobby_Gold_Tab_Type _GoldGameType;
    public LobbyManager.eLobby_Gold_Tab_Type CUR_GOLD_GAME_TYPE
    {
        get { return _GoldGameType; }
        set{ _GoldGameType = value; }
    }

    VIEW_STATE _View_State;
    public VIEW_STATE CUR_VIEW_STATE
    {
        get {return _View_State; }
        set { _View_State = value; }
    }

    public bool isGoldContents = true;

    public string _strSMSSendMsg = string.Empty;

    public int iRecommandOptionNo = 1;

    public string _strSMSFriendMatch = string.Empty;

    #region 추천 레퍼럴(안드로이드)
    //로비에 표시되는 남은 시간
    TimeSpan _dateReferralRemainTime = new TimeSpan(0);
    public TimeSpan ReferralRemainTime
    {
        get
        {
            return _dateReferralRemainTime;
        }
        set
        {
            _dateReferralRemainTime = value;
        }
    }
    //스톱워치 키
    readonly string _strStopWatchKey = typeof(LobbyManager).Name;
    #endregion

    #region 한도 로스팝업 체크 (DailyLossCheck)
    //서버상 방으로 진입할때 필요한 정보를 전애 받고온다
    public ushort     _wGameTableOptionNo = 0;
    public long       _lFriendMatchBuyinMoney = 0;

    #endregion

    #region 이벤트 배너 알림
    ///<summary>이벤트배너 알림 타입 결과 </summary>
    public enum  EventAlertType
    {
        NONE = 0,
        NORMAL = 1,          //보상 수령 가능 여부
        REWARD = 2,          //달성여부
    }
    ///<summary>이벤트페이지 이동하며 요청하는 알림(보상수령) or 체크만(확인하지 않음)</summary>
    public enum EventAlertViewType
    {
        NONE = 0,
        NORMAL = 1,
        CHECK = 2,
    }
    /// <summary>
    /// Kept by CBApiEventAlert so that CBApiEventGet can pass the same view type to
    /// callbackEventAlert along with the reply; a second request sent before the first reply
    /// overwrites it.
    /// </summary>
    EventAlertViewType viewType = EventAlertViewType.NORMAL;
    public delegate void EventAlert(EventAlertViewType viewType, EventAlertType alertType);
    /// <summary>
    /// 이벤트 배너 알람 delegate
    /// </summary>
    public EventAlert callbackEventAlert;
    public bool isMonthlyArenaActive = false;
    #endregion

    #region 추천 레퍼럴(안드로이드)
    /// <summary>
    /// 레퍼럴 api 호출.
    /// 파라미터에 타입이 있으므로 만든 api는 하나. 참가하기 버튼으로 확인(__cb)하는건지,<br />
    /// 진입시 체크(__strAgentCode))해야 하는건지,<br />
    /// </summary>
    /// <param name="__cb">참가하기 버튼인 경우 넘어온 콜백으로 api응답 체크</param>
    /// <param name="__strAgentCode">진입시 체크 하는 경우 null체크</param>
    void ApiRecommenderReq(Action<int> __cb, string __strAgentCode=null)
    {
        // A null or empty agent code makes this a receive-count query that only fetches the
        // remaining time; any other code sends a register request. Either way the reply starts the
        // countdown below.
        API_RecommenderReq req = new API_RecommenderReq();
        req.USN = GlobalData.g_iMyUserNo;
        req.AgentCode = __strAgentCode;
        req.SetType = string.IsNullOrEmpty(__strAgentCode) ? (int)API_RecommenderReq.ReferralSetType.RECEIVE_COUNT : (int)API_RecommenderReq.ReferralSetType.REGISTER;
        Singleton<APIManager>.Instance.SendAPI<API_RecommenderRes>(req, (res) =>
        {
            res.PrintLog();
            Debug.Log($"LobbyManager::ApiGetReferralTime RemainTime:{res.RemainTime}");

            //남은 시간 1초간격 갱신용
            TimeSpan ts = new TimeSpan(TimeSpan.TicksPerSecond * res.RemainTime);

            //스톱워치
            syviTia.Singleton<StopWatchManager>.Instance().AddLoop("Key_SW_Referral", 
                (__f) =>
                {
                    // The loop value __f is multiplied by ticks per second, so it is taken as
                    // elapsed seconds; with ts at 90 s and __f at 2.5, the remaining time becomes
                    // 87.5 s.
                    ReferralRemainTime = ts.Subtract(new TimeSpan((long)(__f * TimeSpan.TicksPerSecond)));
                    // Once the time reaches zero or less, it is clamped to zero and the loop is
                    // removed, so the displayed time never goes negative and the loop stops
                    // ticking.
                    if (ReferralRemainTime.TotalMilliseconds <= 0)
                    {
                        ReferralRemainTime = System.TimeSpan.Zero;
                        syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop("Key_SW_Referral");
                    }
                }
            );
            //콜백
            if (__cb != null)
                __cb(res.ReturnCode);
        }, APIManager.eParamType.QueryString);
    }

    /// <summary>
    /// Guards ApiGetReferralTime so the time query is sent only once per InitData; ApiReferralReg
    /// neither checks nor sets it.
    /// </summary>
    bool _isReferralApiReq = false;
    /// <summary>
    /// Sends every time it is called; a non-empty agent code makes it a register request, while an
    /// empty one falls back to the time query inside ApiRecommenderReq.
    /// </summary>
    public void ApiReferralReg(Action<int> __cb, string __strAgentCode)
    {
        ApiRecommenderReq(__cb, __strAgentCode);
    }

    //60*10fps 로 3초에 한번씩도 날리지 말고 레퍼럴 체크후 끄면 날리지 않게.
    ///<summary>레퍼럴 패스 api. 시간만 가져오기.</summary>
    public void ApiGetReferralTime()
    {
        if(_isReferralApiReq == true)
        {
            return;
        }
        _isReferralApiReq = true;

        ApiRecommenderReq(null);
    }
    #endregion

    void Start()
    {
    }

    /// <summary>
    /// Removes the referral countdown loop so that it stops writing ReferralRemainTime on this
    /// object once the object is gone.
    /// </summary>
    void OnDestroy()
    {
        syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop("Key_SW_Referral");
    }

    /// <summary>
    /// Resets per-entry state: the first-entry flags, the referral guard (so the time can be
    /// fetched again), the join count, the table-list-received flags, the Event tab and the chip
    /// view. Page numbers, isFirstRecommend and the lists are left as they are.
    /// </summary>
    public void InitData()
    {
        isFirstBuddy = true;
        isFirstLobby = true;

        _isReferralApiReq = false;
        
        iLobbyJoinCount = 0;
        _isFPTableListRes = false;
        _isFHTableListRes = false;

        LobbyTabKind = eLobby_Tab_Type.Tab_Event;
        
        CUR_VIEW_STATE = LobbyManager.VIEW_STATE.CHIP;
    }

    public int CUR_ROOM_NUMBER
    {
        get { return _CurRoomNo; }
        set { _CurRoomNo = value; }
    }

    /// <summary>
    /// Linear scan by user number that returns the first match or null; if a user appears more than
    /// once, entries after the first are never returned.
    /// </summary>
    public stAPI_BUDDY_INFO FindBuddy(int iUserNo)
    {
        foreach(stAPI_BUDDY_INFO info in _listBuddy)
        {
            if(info.iUsn == iUserNo)
            {
                return info;
            }
        }

        return null;
    }

    /// <summary>
    /// Activates the send-chip object before filling it in, so _sendChip must already be assigned.
    /// </summary>
    public void SetSendChipInfo(Texture tex, int nUserNo, string strNick)
    {
        _sendChip.gameObject.SetActive(true);
        _sendChip.SetUserInfo(tex, nUserNo, strNick);
    }

    /// <summary>
    /// Looks up the scene's LobbyManager on first use, or again when the cached one has been
    /// destroyed (Unity objects test false then). It returns null if the scene has none.
    /// </summary>
    public static LobbyManager Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(LobbyManager)) as LobbyManager;
            }
            return _instance;
        }
    }

    /// <summary>
    /// Returns the first option, in list order, whose slot number matches and whose default buy-in
    /// the money covers. The order of Options decides which qualifying table wins, and null means
    /// none is affordable.
    /// </summary>
    public TableOption RecommendSearchChannel(long money, byte bSINo,  List<TableOption> Options)
    {
        foreach (TableOption tableInfo in Options)
        {
            long lBuyin = GameManager.Instance.GetDefaultBuyin(tableInfo.n64SeedMoney, tableInfo.bSINo);
            if (bSINo == tableInfo.bSINo && money >= lBuyin)
            {
                return tableInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// After the Sort_OptionSeed_Descending sort, returns the first option whose default buy-in is
    /// no more than the player's total chips. For example, if the first two buy-ins exceed 6000
    /// chips and the third is 1000, the third option is returned.
    /// </summary>
    public TableOption RecommendSearchChannel(byte bSINo)
    {
        long chips = GlobalData.GetDBLoginInfo().n64TotalAccount;
        List<TableOption> listOption = DataHelper.Instance().Find<TableOptions>().GetList(bSINo);
        listOption.Sort(new Comparison<TableOption>(AssignManager.Instance.Sort_OptionSeed_Descending));

        foreach (TableOption tableInfo in listOption)
        {
            long lBuyin = GameManager.Instance.GetDefaultBuyin(tableInfo.n64SeedMoney, tableInfo.bSINo);
            if (chips >= lBuyin)
            {
                return tableInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// Uses the same sort but returns the last element, with no affordability check; an empty list
    /// gives null.
    /// </summary>
    public TableOption RecommendSmallChannel(byte bSINo)
    {
        long chips = GlobalData.GetDBLoginInfo().n64TotalAccount;
        List<TableOption> listOption = DataHelper.Instance().Find<TableOptions>().GetList(bSINo);
        listOption.Sort(new Comparison<TableOption>(AssignManager.Instance.Sort_OptionSeed_Descending));

        if (listOption.Count > 0)
            return listOption[listOption.Count - 1];

        return null;
    }

    /// <summary>
    /// Removes only the first entry with that table number. Returning straight after Remove keeps
    /// the foreach from stepping over a list that has just changed.
    /// </summary>
    public void DelWaitList(ushort wTableNo)
    {
        foreach(MS_WaitInfo info in _listWaitInfo)
        {
            if(info.wTableNo == wTableNo)
            {
                _listWaitInfo.Remove(info);
                return;
            }
        }
    }

    /// <summary>
    /// True when the table number appears in GameManager's list of entered rooms.
    /// </summary>
    private bool FilterEnterRoom(GameTable table)
    {
        foreach (ushort un in GameManager.Instance.GetEnterRoomNoList())
        {
            if (un == table.wTableNo)
                return true;
        }
        return false;
    }

    public int sendUser = 0;

    public int iLobbyJoinCount = 0;
    public bool _isFPTableListRes;
    public bool _isFHTableListRes;
    public bool isEventGamePacketReceived;
    public bool isSportsEvent;
    public bool isOmahaTab;
    public bool isFreeRoom;

    /// <summary>
    /// Starts the join chain. The option is kept in _iJoinOptionNo because the loss-limit callback
    /// receives only the download item.
    /// </summary>
    public void OnJoinRecommendTable(int iOptionNo, bool isChangeTable = false)
    {
        _iJoinOptionNo = iOptionNo;

        string strParam = string.Format("usn={0}&" +
                                        "loginToken={1}", GlobalData.g_iMyUserNo,
                                                         GlobalData.GetDBLoginInfo().szLoginToken);
        string strURL = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_DailyLossLimit, strParam);
        // Names the methods on this object that handle the loss-limit reply and its failure.
        DownManager.Add(EDownManagerType.API, strURL, false, this.gameObject, "CBApiCheckDailyLossLimit", "CBApiFailCheckDailyLossLimit");

        // A table change skips the loading overlay; the success callback closes it on the
        // limit-exceeded path and when the response is not a success.
        if(!isChangeTable)
            PopupManager.Instance.AddLoading();
    }

    /// <summary>
    /// Reads the first element of LOSS_LIMIT_REMAIN. If the text does not parse or the node is
    /// missing, it only closes the loading overlay.
    /// </summary>
    void CBApiCheckDailyLossLimit(CDownManagerItem item)
    {
        JSONNode node = JSONNode.Parse(item.objDownloaded as string);
        if (node == null)
        {
            PopupManager.Instance.DeleteLoading();
            return;
        }

        JSONNode subNode = node["LOSS_LIMIT_REMAIN"];
        if (subNode != null)
        {
            long lDailyLimitAmount = (long)subNode[0]["user_daily_limit_chips"].AsDouble;
            long lPublicDailyLimitAmount = (long)subNode[0]["public_daily_limit_chips"].AsDouble;
            string strMsg = (string)subNode[0]["proc_msg"];

            long lTimeSecond = (long)subNode[0]["leftsecondtime"].AsDouble;
            // Only a SUCCESS proc_msg continues the join. Any other message closes the overlay and
            // goes no further.
            if ("SUCCESS".Equals(strMsg))
            {
                OnJoinTable(lPublicDailyLimitAmount, lDailyLimitAmount, lTimeSecond);
            }
            else
            {
                PopupManager.Instance.DeleteLoading();
            }

            // Both limits are stored globally whatever proc_msg said, after the join attempt has
            // already received them as arguments.
            GlobalData.lLimitChips = lDailyLimitAmount;
            GlobalData.lFixLimitChips = lPublicDailyLimitAmount;
        }
        else
            PopupManager.Instance.DeleteLoading();
    }

    void CBApiFailCheckDailyLossLimit()
    {
        //팝업이 뜨지 않아 유저가 클릭 할 수 없어 잠기는 상황일 수 있다.
        //결과에 상관없이 우선 닫아주는 것으로 변경 한다.
        PopupManager.Instance.DeleteLoading();
    }

    ///<summary>이벤트 배너 알림 요청</summary>
    public void CBApiEventAlert(EventAlertViewType viewType = EventAlertViewType.NORMAL)
    {
        this.viewType = viewType;
        string strParam = string.Format("USN={0}&ViewType={1}", GlobalData.g_iMyUserNo, (int)viewType);
        string strURL = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_EventAlert_Get, strParam);
        DownManager.Add(EDownManagerType.API, strURL, false, this.gameObject, "CBApiEventGet", "CBApiFailEventGet");
    }

    /// <summary>
    /// Closes the loading overlay first, then forwards AlertType to callbackEventAlert only when
    /// ReturnCode is 0; replies with any other code are dropped.
    /// </summary>
    void CBApiEventGet(CDownManagerItem item)
    {
        PopupManager.Instance.DeleteLoading();

        JSONNode node = JSONNode.Parse(item.objDownloaded as string);
        int iReturnCode = node["ReturnCode"].AsInt;
        int iAlertType = node["AlertType"].AsInt;
        if (iReturnCode == 0)
        {
            callbackEventAlert(viewType, (EventAlertType)iAlertType);
        }
    }

    void CBApiFailEventGet()
    {
        PopupManager.Instance.DeleteLoading();
    }

    public void OnJoinTable(long lPublicLimitChips, long lUserLimitChips, long __lDayLimitRefreshRemainSecond )
    {
        int iOptionNo = _iJoinOptionNo;
        TableOption tableInfo = DataHelper.Instance().Find<TableOptions>().Find((uint)iOptionNo);

        if (tableInfo == null)
        {
            return;

        }
 
        Int64 iMoneyBalance = GlobalData.GetDBLoginInfo().n64TotalAccount;

        // Blocks the join when the table's enter fee is above the user's remaining limit. For
        // example, a fee of 5000 against a limit of 3000 closes the overlay, clears the option,
        // plays the bankruptcy sound and shows the notice popup with both limits.
        if (tableInfo.n64EnterFee > lUserLimitChips)
        {
            PopupManager.Instance.DeleteLoading();

            _iJoinOptionNo = 0;
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BANKRUPTCY, 0, 0);

            DailyLoss_Notice_Popup Script = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.DAILYLOSS_NOTICE_POPUP, PopupManager.Popup_ActionType.ScaleAction) as DailyLoss_Notice_Popup;
            if (null != Script)
            {

                Script.Set_Data(lPublicLimitChips, lUserLimitChips, "STRING_DAILY_LOSSMONEY_LOBBYPOPUP1");
            }

            return;
        }

        // The option number is narrowed to ushort and kept in _wGameTableOptionNo, because later
        // room entry needs it, before the table info request is sent.
        _wGameTableOptionNo = (ushort)iOptionNo;

        SendPacketManager.Send_LMCS_MTableInfoReq(tableInfo.bSINo, _wGameTableOptionNo);
    }

    /// <summary>
    /// Matches on iNo and returns the first match, or null when none matches.
    /// </summary>
    public EventPopInfo FindEventPopInfo(int seq)
    {
        foreach(EventPopInfo info in _listEventPop)
        {
            if (info.iNo == seq)
                return info;
        }

        return null;
    }

    /// <summary>
    /// Opens the monthly arena popup, as the lobby's arena buttons do.
    /// </summary>
    public void GotoArenaListViewer()
    {
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.MONTHLY_ARENA_POPUP, PopupManager.Popup_ActionType.ScaleAction);
    }
}
