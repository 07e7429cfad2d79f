/*
 * Keeps per-session tournament state in a singleton: the entered tournament number, the player's
 * rank, re-entry UI flags, a TournamentData cache and a TournamentEnterInfo for break timing.
 * Lobby info responses go through OnResLMSC_TMLobbyInfoRes, which compares each response with the
 * cached copy, passes timing to EnterInfo for the entered tournament, and only then stores the
 * response. When the rebuy/addon-end flag drops between two responses, a no-registration event is
 * armed. The first-bet table state later delivers it to the callback set with
 * RegistrationEvent_InGame. Callers register the packet handlers through the Attach/Detach pairs.
 */
using UnityEngine;

public class TournamentController : ClassSingleton<TournamentController>
{
    public TournamentData _data;
    /// <summary>
    /// Receives in-game events from MakeEvent; it stays null until RegistrationEvent_InGame is
    /// called, and while null no event is raised.
    /// </summary>
    CBTournamnetEvt _cbEvent = null;
    /// <summary>
    /// Set by CheckEvent_ChagneState and consumed once by OnMakeEvent_NoRegistration, so each
    /// detected state change raises at most one event.
    /// </summary>
    bool _isNoRegistrationReady = false;
    /// <summary>
    /// The tournament the player entered. EnterTournaNo sets it; MakeEvent, the lobby handler and
    /// the lobby info request all read it.
    /// </summary>
    int _iTournaNo = 0;
    int _iMyRank = 0;
    bool _bReEntryOkButton = false;
    int _iReEntryJoinTournamentNo = 0;
    byte _bReEntryRegType = 0;
    bool _bReEntrySay = false;

    public bool bReEntryOverTime = false;
    public bool bTournamentOver = false;

    public delegate void CBTournamnetEvt(Tournament.Event_InGame __evt, object __obj);

    TournamentEnterInfo _EnterInfo = new TournamentEnterInfo();
    public TournamentEnterInfo EnterInfo
    {
        get
        {
            return _EnterInfo;
        }
    }

    public bool bReEntryOkButton
    {
        get
        {
            return _bReEntryOkButton;
        }
        set
        {
            _bReEntryOkButton = value;
        }
    }

    public int iReEntryJoinTournamentNo
    {
        get
        {
            return _iReEntryJoinTournamentNo;
        }
        set
        {
            _iReEntryJoinTournamentNo = value;
        }
    }

    public byte bReEntryRegType
    {
        get
        {
            return _bReEntryRegType;
        }
        set
        {
            _bReEntryRegType = value;
        }
    }

    public bool bReEntrySay
    {
        get
        {
            return _bReEntrySay;
        }
        set
        {
            _bReEntrySay = value;
        }
    }

    #region public

    public bool openTournamentResultPopup
    {
        get
        {
            if (PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.TOURNAMENT_RESULT) != null)
            {
                return true;
            }

            return false;
        }
    }

    public bool openTournamentReEntryPopup
    {
        get
        {
            if (PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.TOURNAMENT_REENTRY) != null)
            {
                return true;
            }

            return false;
        }
    }

    public PopupBase GetTournamentResultPopup
    {
        get
        {
            return PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.TOURNAMENT_RESULT);
        }
    }

    public PopupBase GetTournamentReEntryPopup
    {
        get
        {
            return PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.TOURNAMENT_REENTRY);
        }
    }

    /// <summary>
    /// Created on first access, so callers never get null; the public _data field can still be
    /// replaced from outside.
    /// </summary>
    public TournamentData Data
    {
        get
        {
            if (_data == null)
            {
                _data = new TournamentData();
            }

            return _data;
        }
    }

    /// <summary>
    /// Resets only the tournament number and rank; the cached data, re-entry flags and callback are
    /// kept.
    /// </summary>
    public void InitData()
    {
        _iTournaNo = 0;
        _iMyRank = 0;
    }

    public int iMyRank
    {
        get
        {
            return _iMyRank;
        }
    }

    //로비와 게임의 패킷을 따로 리스너를 등록하고 패팅의 중복을 막기 위해 붙였다 뗏다는 시점 주의
    //=> 게임 씬으로 갈때 토너먼트 컨트롤러를 초기화 시키면 될듯
    //참가자 정보 페이지를 참여자가 페이지에 붙어있는 동안 참여자 정보 갱신 패킷 사용 허가
    public void RegPacketLobby_Detach()
    {
        ClassSingleton<ObserverParam_LMSC_TMLobbyInfoRes>.Instance.Detach(OnResLMSC_TMLobbyInfoRes);
    }
    public void RegPacketLobby_Attach()
    {
        ClassSingleton<ObserverParam_LMSC_TMLobbyInfoRes>.Instance.Attach(OnResLMSC_TMLobbyInfoRes);
    }

    public void RegPacketGame_Detach()
    {
        ClassSingletonInDictionary<ObserverParam_MPSC_SemiInfo>.Instance(-999).Detach(OnResMPSC_SemiInfo);
    }
    public void RegPacketGame_Attach()
    {
        ClassSingletonInDictionary<ObserverParam_MPSC_SemiInfo>.Instance(-999).Attach(OnResMPSC_SemiInfo);
    }
    #endregion

    /// <summary>
    /// Timing fields are copied only if a lobby response for this tournament is already cached;
    /// otherwise they stay unchanged until a matching response reaches OnResLMSC_TMLobbyInfoRes.
    /// </summary>
    public void EnterTournaNo(int __iTournaNo)
    {
        _iTournaNo = __iTournaNo;

        var info = Data.FindTournaInfoByTournaNo(_iTournaNo);
        if (info != null)
        {
            EnterInfo.SetBreakAndLevelupTime(info);
        }
    }

    /// <summary>
    /// The event is dropped unless a callback is registered and lobby info for the entered
    /// tournament is cached; that info object is passed as the event argument.
    /// </summary>
    void MakeEvent(Tournament.Event_InGame __event)
    {
        if (_cbEvent != null)
        {
            var info = Data.FindTournaInfoByTournaNo(_iTournaNo);
            if (info != null)
            {
                _cbEvent(__event, info);
            }
        }
    }

    #region game
    /// <summary>
    /// Clears any pending flag so a state change seen before registration does not fire into the
    /// new callback.
    /// </summary>
    public void RegistrationEvent_InGame(CBTournamnetEvt __cb)
    {
        _isNoRegistrationReady = false;
        _cbEvent = __cb;
    }
    void OnMakeEvent_NoRegistration()
    {
        if (_isNoRegistrationReady == true)
        {
            _isNoRegistrationReady = false;
            MakeEvent(Tournament.Event_InGame.eEvt_NoRegistration);
        }
    }

    //리바인 리애드온 버튼에서 3초가 남을때 변경패킷이 온다 버튼 상태를 강제로 껴주어서 UI가 보이게
    public void OnResMPSC_TableState(FPDefineTableState __state)
    {
        if (__state == FPDefineTableState.HO_STATE_BET_FIRST)
        {
            OnMakeEvent_NoRegistration();
        }
    }
    /// <summary>
    /// When rebuy/addon ends, asks the lobby again for the entered tournament's info. If the lobby
    /// listener is attached, the reply comes back through OnResLMSC_TMLobbyInfoRes, where the state
    /// change can be detected.
    /// </summary>
    public void OnResMPSC_T_StatusInfo(MPSC_T_StatusInfo.eType __type)
    {
        if (__type == MPSC_T_StatusInfo.eType.eSI_END_REBUYADDON)
        {
            SendPacketManager.Send_LMCS_TMLobbyInfoReq(_iTournaNo);
        }
    }
    #endregion

    #region lobby
    //기본 리스트 상태값과 MPSC_SemiInfo 의 토너먼트 번호로 새로 받는 토너먼트 상태값을 비교하여 UI변경 핸고하기
    void OnResLMSC_TMLobbyInfoRes(LMSC_TMLobbyInfoRes __info)
    {
        // Looks up the previous copy before storing the new one. If AddData_TMLobbyInfoRes ran
        // first, the comparison would always see identical states.
        var info = Data.FindTournaInfoByTournaNo(__info.t_tour_info.nTournamentNo);

        if(info != null)
        {
            CheckEvent_ChagneState(info, __info);

            if (info.t_tour_info.nTournamentNo == _iTournaNo)
            {
                EnterInfo.OnResLMSC_TMLobbyInfoRes(__info);
            }
        }
        // Stored even when no earlier copy exists, so the first response for a tournament only
        // seeds the cache and never triggers an event.
        Data.AddData_TMLobbyInfoRes(__info);
    }
    #endregion

    /// <summary>
    /// Also reached when TournamentGamePopup.MoreInfoRankUIRefresh re-executes the same observer
    /// with an updated rank.
    /// </summary>
    void OnResMPSC_SemiInfo(MPSC_SemiInfo __param)
    {
        if (__param == null)
        {
            return;
        }

        _iMyRank = __param.wRank;
    }

    #region Custom

    /// <summary>
    /// Arms the no-registration event only on a transition: the cached state (__infoS) must have
    /// the rebuy/addon-end flag per Define.BITCOMPARE and the new state (__infoD) must not.
    /// Identical states are ignored.
    /// </summary>
    void CheckEvent_ChagneState(LMSC_TMLobbyInfoRes __infoS, LMSC_TMLobbyInfoRes __infoD)
    {
        if (__infoS.t_tour_info.bCurrentState != __infoD.t_tour_info.bCurrentState)
        {
            if (true == Define.BITCOMPARE(__infoS.t_tour_info.bCurrentState, (byte)LMSC_TMLobbyInfoRes.eState.eST_TMT_RUNNING_REBUYADDONEND))
            {
                if (false == Define.BITCOMPARE(__infoD.t_tour_info.bCurrentState, (byte)LMSC_TMLobbyInfoRes.eState.eST_TMT_RUNNING_REBUYADDONEND))
                {
                    _isNoRegistrationReady = true;
                }
            }
        }
    }

    /// <summary>
    /// Copies the stored re-entry count into the chat count. The byte cast keeps the value because
    /// the count comes from a byte dictionary; a missing count (-1) leaves the chat count
    /// untouched.
    /// </summary>
    public void EqualReEntryAndReEntryChat(int __iTournaNo)
    {
        int iCnt = Data.FindReEntryCnt(__iTournaNo);
        if (iCnt >= 0)
        {
            Debug.Log("EqualReEntryAndReEntryChat TournaNo:" + __iTournaNo + " Cnt:" + iCnt);

            Data.SetReEntryChatCount(__iTournaNo, (byte)iCnt);
        }
    }

    /// <summary>
    /// Returns true when no re-entry count is stored, and as a side effect records 0 for that
    /// tournament. Example: a stored count of 2 with a chat count of 1 returns false; once
    /// EqualReEntryAndReEntryChat has run, it returns true.
    /// </summary>
    public bool IsEqualReEntryAndReEntryCount(int __iTournaNo)
    {
        int iCnt = Data.FindReEntryCnt(__iTournaNo);
        if (iCnt >= 0)
        {
            int iChatCnt = Data.GetReEntryChatCount(__iTournaNo);

            Debug.Log("IsEqualReEntryAndReEntryCount TournaNo:" + __iTournaNo + " iChatCnt:" + iChatCnt);

            return iCnt == iChatCnt ? true : false;
        }
        else
        {
            Data.AddReEntryCnt(__iTournaNo, 0);
        }
        return true;
    }
    #endregion
}
