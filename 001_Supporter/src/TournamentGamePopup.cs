/*
 * A MonoBehaviour for tournament game scenes that opens, fills and closes the tournament popups
 * through PopupManager and keeps the break-time timer current. While enabled, it copies level
 * blinds from the level-info observer into the current hand history. The static ShowPopup methods
 * create a popup with ScaleAction and configure it. The result methods first push the new rank
 * through the shared semi-info observer, so listeners such as TournamentController update. Break
 * countdowns share one static timer ID across all instances.
 */
using UnityEngine;

public class TournamentGamePopup : MonoBehaviour
{
    GameSceneManager _gameSceneManager = null;
    /// <summary>
    /// Static, so every instance reuses and updates the same timer slot; -1 is the value passed
    /// before any timer has been added.
    /// </summary>
    static int _iBreakTimeID = -1;
    protected int _iServerId = 0;

    public void SetGameSceneManager(GameSceneManager __gameSceneManager)
    {
        _gameSceneManager = __gameSceneManager;
    }

    /// <summary>
    /// The attach is skipped if no observer exists for -999; OnDisable applies the same check
    /// before detaching.
    /// </summary>
    private void OnEnable()
    {
        /// VIP팝업과 다르게 토너는 1개의 테이블로 구성되어 있기때문에 인덱서 사용하지 않습니다.
        #region 레벨 정보를 수신 하여 크게 표시
        if (ClassSingletonInDictionary<ObserverParam_MPSC_LevelInfo>.Instance(-999) != null)
        {
            ClassSingletonInDictionary<ObserverParam_MPSC_LevelInfo>.Instance(-999).Attach(OnResMPSC_LevelInfo);
        }
        #endregion
    }

    private void OnDisable()
    {
        #region  레벨 정보를 수신 하여 크게 표시
        if (ClassSingletonInDictionary<ObserverParam_MPSC_LevelInfo>.Instance(-999) != null)
        {
            ClassSingletonInDictionary<ObserverParam_MPSC_LevelInfo>.Instance(-999).Detach(OnResMPSC_LevelInfo);
        }
        #endregion
    }

    private void OnResMPSC_LevelInfo(MPSC_LevelInfo __param)
    {
        //서버용 핸드 히스토리
        HandHistoryData.currentHandHistoryData.lSBlind = __param.n64SBlind;
        HandHistoryData.currentHandHistoryData.lBBlind = __param.n64BBlind;
    }

    public int ServerID
    {
        get
        {
            return _iServerId;
        }

        set
        {
            _iServerId = value;
        }
    }

    #region Observer
    public void OnResMPSC_SemiInfo(MPSC_SemiInfo __param)
    {
        // Passes the previous ID and keeps the one TimerManager returns, so the next call refers
        // to the current timer.
        _iBreakTimeID = syviTia.Singleton<TimerManager>.Instance().AddTimeIDNow(__param.tInBreakTime, _iBreakTimeID);
    }
    #endregion

    /// <summary>
    /// Does nothing unless the detail info popup is open, and it uses that popup's tournament
    /// rather than ServerID. The added time is one break interval: for example, dwBreakTime 120
    /// with 10-minute levels and a break every 4 levels gives 120 + 2400 = 2520 seconds.
    /// </summary>
    public void SetBreakTime(uint dwBreakTime)
    {
        var detailPopup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.TOURNAMENT_DETAIL_INFO);
        if(detailPopup != null)
        {
            var detail = detailPopup.GetComponent<TournamentDetailInfoPopup>();
            var tourInfo = TournamentController.Instance.Data.FindTournaInfoByTournaNo(detail.iTournaNo);
            if (tourInfo != null)
            {
                uint dwbNextRemainBreakTime = (uint)tourInfo.t_semi_info.bLevelUpTime * (uint)tourInfo.t_semi_info.bLevelForBreakTime * 60;// 1분이 60초 이기 때문에 60 곱하기
                uint dwTime = dwBreakTime + dwbNextRemainBreakTime;
                Debug.Log("TournamentGamePopup::SetBreakTime TournaNo:" + detail.iTournaNo + " dwTime:" + dwTime + " dwBreakTime:" + dwBreakTime + " dwbNextRemainBreakTime:" + dwbNextRemainBreakTime);
                _iBreakTimeID = syviTia.Singleton<TimerManager>.Instance().AddTimeIDNow(dwTime, _iBreakTimeID);
            }
        }
    }

    #region 정적 호출 메서드

    //----------------------------팝업켜기 전용 함수----------------------------
    public static void ShowPopup_DetailInfo()
    {
        // We Use ScaleAction during TOURNAMENT, Therefore Detail popup will have the same Scale property.
        TournamentDetailInfoPopup _tournamentDetailInfoPopup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TOURNAMENT_DETAIL_INFO, PopupManager.Popup_ActionType.ScaleAction).GetComponent<TournamentDetailInfoPopup>();
        _tournamentDetailInfoPopup.SetPopup();
    }

    public static void ShowPopup_Rebuy(int __iServerID, uint __dwStageNo, byte __bButton, uint __dwWaitTime, Define.E_Currency __eMoneyType)
    {
        TournamentRebuyPopup _tournamentRebuyPopup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TOURNAMENT_REBUY, PopupManager.Popup_ActionType.ScaleAction).GetComponent<TournamentRebuyPopup>();
        if (_tournamentRebuyPopup != null)
        {
            _tournamentRebuyPopup.SetPopUpRebuy(__iServerID, __dwStageNo, __bButton, __dwWaitTime, __eMoneyType);
        }
    }

    /// <summary>
    /// The timeout callback is set before SetAddOnPopup, and only when one is given.
    /// </summary>
    public static void ShowPopup_AddOn(int __iServerID, uint __dwStageNo, byte __bButton, Define.E_Currency __eMoneyType, TournamentChipRefillBase.OnTimeOut_or_Refilled __onTimeOutCallback = null)
    {
        TournamentAddOnPopup _tournamentRebuyPopup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TOURNAMENT_ADDON, PopupManager.Popup_ActionType.ScaleAction).GetComponent<TournamentAddOnPopup>();
        if (_tournamentRebuyPopup != null)
        {
            if (__onTimeOutCallback != null)
            {
                _tournamentRebuyPopup.SetOnTimeOutCallback(__onTimeOutCallback);
            }
            _tournamentRebuyPopup.SetAddOnPopup(__iServerID, __dwStageNo, __bButton, __eMoneyType);
        }
    }

    /// <summary>
    /// Fills the re-entry settings first, then the result the player finished with.
    /// </summary>
    public static void ShowPopup_ReEntry(int __iServerID, byte __bButton, Define.E_Currency __eMoneyType, int __iRank, long __lMoney, bool __isGoldMoneyType)
    {
        TournamentReEntryPopup _tournamentReEntryPopup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TOURNAMENT_REENTRY, PopupManager.Popup_ActionType.ScaleAction).GetComponent<TournamentReEntryPopup>();
        if (_tournamentReEntryPopup != null)
        {
            _tournamentReEntryPopup.SetReEntryPopup(__iServerID, __bButton, __eMoneyType);
            _tournamentReEntryPopup.SetTournamentResult(__iRank, __lMoney, __isGoldMoneyType);
        }
    }

    /// <summary>
    /// SetGameSceneManager must have been called before this, since the button controller is
    /// fetched through it.
    /// </summary>
    public void ShowPopup_AddOnSuccess()
    {
        PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_TOURNAMENT_ADDON_COMPLETE1"));

        var btnController = _gameSceneManager.GetEventBetButtonController();
        if (btnController != null)
        {
            btnController.HideAddonButton();
        }
    }

    public void ShowPopup_AddOnFailure(byte __bErrorCode)
    {
        Debug.Log("OnMoreChipsResult Error code(" + __bErrorCode + ")");
    }

    /// <summary>
    /// Updates the rank first so the rank UI is current; then closes every popup before showing the
    /// result, so the result popup is the only one left.
    /// </summary>
    public void ShowPopup_ResultRewardChip(ushort __wRank, long __lMoney, bool __isGoldMoney, int _iSiNo, int _bShowReEntry)
    {
        MoreInfoRankUIRefresh(__wRank);
        PopupManager.Instance.CloseAllPopup(true);
        //not ok button so not close when quitting
        TournamentResultPopup popup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TOURNAMENT_RESULT, PopupManager.Popup_ActionType.ScaleAction).GetComponent<TournamentResultPopup>();
        popup.SetData_PrizeChip(__wRank, __lMoney, __isGoldMoney, ServerID, _iSiNo, _bShowReEntry);
    }

    public void ShowPopup_ResultRewardTicket(ushort __wRank, string __strTickName, int _iSiNo, int _bShowReEntry)
    {
        MoreInfoRankUIRefresh(__wRank);
        PopupManager.Instance.CloseAllPopup(true);
        //not ok button so not close when quitting
        TournamentResultPopup popup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TOURNAMENT_RESULT, PopupManager.Popup_ActionType.ScaleAction).GetComponent<TournamentResultPopup>();
        popup.SetData_PrizeTicket(__wRank, __strTickName, ServerID, _iSiNo, _bShowReEntry);
    }

    /// <summary>
    /// 순위가 보상에 포함되지 않을 때
    /// </summary>
    public void ShowPopup_ResultPopup_NoneReward(ushort __wRank, int _iSiNo, int _bShowReEntry)
    {
        MoreInfoRankUIRefresh(__wRank);
        PopupManager.Instance.CloseAllPopup(true);
        //not ok button so not close when quitting
        TournamentResultPopup popup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TOURNAMENT_RESULT, PopupManager.Popup_ActionType.ScaleAction).GetComponent<TournamentResultPopup>();
        popup.SetData_NonPrize(__wRank, ServerID, _iSiNo, _bShowReEntry);
    }

    /// <summary>
    /// Changes the cached semi-info object in place and re-executes the observer. Every handler
    /// attached to it, including TournamentController.OnResMPSC_SemiInfo, then sees the new rank.
    /// Nothing happens if no semi info has been cached.
    /// </summary>
    public void MoreInfoRankUIRefresh(ushort __wRank)
    {
        MPSC_SemiInfo _semiInfo = DataHelperMultiple.Instance(-999).Find<MPSC_SemiInfo>();
        if (_semiInfo != null)
        {
            _semiInfo.wRank = __wRank;
            ClassSingletonInDictionary<ObserverParam_MPSC_SemiInfo>.Instance(-999).Execute(_semiInfo);
        }
    }

    /// <summary>
    /// The rebuy popup takes precedence; the addon popup is closed only when no rebuy popup is
    /// open, so at most one popup closes.
    /// </summary>
    public void CloseRebuyAddOn()
    {
        PopupBase rebuy_popup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.TOURNAMENT_REBUY);

        if (rebuy_popup == null)
        {
            rebuy_popup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.TOURNAMENT_ADDON);
        }

        if (rebuy_popup != null)
        {
            rebuy_popup.ClosePopup();
        }
    }

    /// <summary>
    /// Shows the notice first, then closes the result popup if one exists; the re-entry popup is
    /// closed only when no result popup is open.
    /// </summary>
    public void CloseResultReEntry()
    {
        PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SYS_TOUR_DESTROY"));

        var resultPopup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.TOURNAMENT_RESULT);
        if (resultPopup == null)
        {
            var reEntryPopup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.TOURNAMENT_REENTRY);
            if (reEntryPopup != null)
            {
                reEntryPopup.GetComponent<TournamentReEntryPopup>().ClosePopup();
            }
        }
        else
        {
            resultPopup.GetComponent<TournamentResultPopup>().ClosePopup();
        }
    }
    #endregion
}
