/*
 * Popup showing a tournament's name, entry count, ranking, prize pool, elapsed playing time and a
 * countdown to the next break. SetPopup sends a lobby info request and a view-change request. The
 * replies arrive through two observers that Awake attaches and OnDestroy detaches. The lobby info
 * handler stores the level and break settings. On the first reply once the tournament is playing,
 * it also seeds the elapsed time from the server, starts a stopwatch, builds the break timeline
 * and starts a coroutine that refreshes the two time labels once per second. The entrants handler
 * rebuilds the ranking rows and the entry count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using syviTia;
using UnityEngine;

public class TournamentDetailInfoPopup : PopupBase, IPopupOption_CloseOnCurtainClick, IPopupOption_CurtainAlphaClear_OnAlways
{
    #region variable -> Reference Binding

    [Header("Need Binding.")]
    [SerializeField] TournamentDetailInfoScrollView_PrizePool _scrViewPrizePool        = null;
    [SerializeField] TournamentDetailInfoScrollView_Ranking   _scrViewRanking          = null;
    [SerializeField] UILabel                                  _lblRanking              = null;
    [SerializeField] UILabel                                  _lblPrizePool            = null;
    [SerializeField] UILabel                                  _lblEntries              = null;
    [SerializeField] UILabel                                  _lblTounamentName        = null;
    [SerializeField] UILabel                                  _lblPassedTime           = null;
    [SerializeField] UILabel                                  _lblBreakTime            = null;
    [SerializeField] FunctionExplain_InGame                   _functionExplain         = null;

    /// <summary>
    /// The stopwatch key is the class name, so every instance of this popup uses the same
    /// StopWatchManager entry.
    /// </summary>
    readonly string KEY_STOPWATCH = typeof(TournamentDetailInfoPopup).Name;

    /// <summary>
    /// Elapsed time reported by the server when the stopwatch started; the shown time is this value
    /// plus the stopwatch's seconds.
    /// </summary>
    private TimeSpan _tsPassedTime;
    /// <summary>
    /// Stops later lobby replies from restarting the stopwatch or rebuilding the timeline, and
    /// keeps the coroutine's loop running while true.
    /// </summary>
    private bool _isPassedTimeReceived;
    /// <summary>
    /// Break start times measured from the tournament start, in ascending order, as
    /// SetTournaTimeLine appends them.
    /// </summary>
    public List<TimeSpan> _listRemainBreakTime = new List<TimeSpan>();
    
    /// <summary>
    /// The break length and level-up time are in minutes, since both are multiplied by 60 seconds.
    /// A break follows every _bLevelForBreakTime levels.
    /// </summary>
    private byte _bBreakTime;
    private byte _bLevelForBreakTime;
    private byte _bLevelUpTime;
    private byte _bMaxLevel;
    private int _iEntries;
    private readonly int ONE_MINUTE_TO_SECONDS = 60;
    
    public int iTournaNo { get; set; }

    #endregion variable -> Reference Binding
    #region Unity Event

    void Awake()
    {
        // Each observer is detached in OnDestroy using the same delegate, so no handler runs after
        // the popup is destroyed.
        ClassSingletonInDictionary<ObserverParam_LMSC_TLEntrantsInfo>.Instance(-999).Attach(this.OnResLMSC_TLEntrantsInfo);
        ClassSingleton<ObserverParam_LMSC_TMLobbyInfoRes>.Instance.Attach(this.OnResLMSC_TMLobbyInfoRes);
    }

    protected override void Start()
    {
        base.Start();
        // Both time labels stay blank until the first lobby reply for a playing tournament fills
        // them.
        _lblPassedTime.text = string.Empty;
        _lblBreakTime.text = string.Empty;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ClassSingletonInDictionary<ObserverParam_LMSC_TLEntrantsInfo>.Instance(-999).Detach(this.OnResLMSC_TLEntrantsInfo);
        ClassSingleton<ObserverParam_LMSC_TMLobbyInfoRes>.Instance.Detach(this.OnResLMSC_TMLobbyInfoRes);
        // Clearing the flag also ends the while loop in IEPassedTimeView.
        _isPassedTimeReceived = false;

    }

    #endregion Unity Event

    private void OnResLMSC_TLEntrantsInfo(LMSC_TLEntrantsInfo __param)
    {
        Debug.Log("[Debug:Tester]OnMS_T_EntrantInfo");
        // Rebuilds the ranking rows from stored entrant data; the row marked unique is the local
        // user's.
        _scrViewRanking.CreateScrollViewItems();
        int myRank = _scrViewRanking.getUniqueItemIndex + 1;
        SetRankingLabel(myRank);
        setEntries();
    }

    void setEntries()
    {
        // Reads the stored entrants data rather than the reply, and shows 0 when it is missing.
        var param = DataHelperMultiple.Instance(-999).Find<LMSC_TLEntrantsInfo>();
        this._iEntries = 0;
        if (param == null)
        {
            Debug.LogError("LMSC_TLEntrantsInfo is null");
            _lblEntries.text = _iEntries.ToString();
            return;
        }
        _iEntries = param.infos.Count;
        _lblEntries.text = _iEntries.ToString();
    }

    private void OnResLMSC_TMLobbyInfoRes(LMSC_TMLobbyInfoRes __param)
    {
        if (__param == null)
        {
            Debug.LogWarning("TournamentDetailInfoPopup::OnResLMSC_TMLobbyInfoRes.__param is null.");
            return;
        }

        Debug.Log($"TournamentDetailInfoPopup::OnResLMSC_TMLobbyInfoRes TournNo:{__param.t_tour_info.nTournamentNo} bBreakTime:{__param.t_semi_info.bBreakTime} dwRemainOrPassedTime:{__param.dwRemainOrPassedTime} bLevelForBreakTime:{__param.t_semi_info.bLevelForBreakTime} bLevelUpTime:{__param.t_semi_info.bLevelUpTime} bMaxLevel{__param.t_semi_info.bMaxLevel}");
        iTournaNo = __param.t_tour_info.nTournamentNo;
        _lblTounamentName.text = GameManager.Instance.ToStringTournament(__param.wszTournamentName);
        _bBreakTime = __param.t_semi_info.bBreakTime;
        _bLevelForBreakTime = __param.t_semi_info.bLevelForBreakTime;
        _bLevelUpTime = __param.t_semi_info.bLevelUpTime;
        _bMaxLevel = __param.t_semi_info.bMaxLevel;

        // The >= test covers the playing status and every status value above it. Seeding happens
        // only once per popup lifetime.
        if (__param.t_tour_info.bCurrentState >= (byte) Define.eTournament_Status.eTournaStatus_PlayingTournament && _isPassedTimeReceived == false)
        {
            // dwRemainOrPassedTime is taken as seconds already elapsed and is cast to int.
            _tsPassedTime = new TimeSpan(0, 0, (int)__param.dwRemainOrPassedTime);
            // Started at the moment of seeding, so the stopwatch measures the time since this
            // reply.
            syviTia.Singleton<StopWatchManager>.Instance().StartNew(KEY_STOPWATCH);

            _isPassedTimeReceived = true;

            // The timeline must exist before the first countdown is computed. UpdatePassedTime
            // runs at once so the label does not wait for the first one-second tick.
            SetTournaTimeLine();
            UpdatePassedTime();

            StartCoroutine(IEPassedTimeView());
        }

        // The prize pool is refreshed on every lobby reply, including replies received before play
        // starts.
        _scrViewPrizePool.CreateScrollViewItems();
        SetPrizePoolLabel();
    }

    private System.Collections.IEnumerator IEPassedTimeView()
    {
        // One cached wait object is reused on every iteration.
        WaitForSeconds _wfs = YieldCache.WaitForSeconds(1.0f);

        while (_isPassedTimeReceived)
        {
            UpdatePassedTime();
            UpdateBreakTime();
            yield return _wfs;
        }
    }

    // 다음 브레이크 타임을 계산한다.
    private TimeSpan TournamentUnitTime(TimeSpan __passedTime)
    {
        // Returns the first break start strictly later than the elapsed time, which is the next
        // break because the list is ascending. For example, with breaks at 30:00 and 65:00 and
        // 40:00 elapsed, it returns 65:00. With no break left, or an empty list, it returns zero.
        TimeSpan passed = __passedTime;
        foreach (var ts in _listRemainBreakTime)
        {
            if (ts.TotalSeconds > passed.TotalSeconds)
            {
                return ts;
            }
        }

        return new TimeSpan(0);
    }
    // 토너먼트 진행 상황을 판단하는 타임라인을 만든다.
    private void SetTournaTimeLine()
    {
        // Accumulates seconds level by level and records a break start after every
        // _bLevelForBreakTime levels. Example: 10-minute levels, a break every 3 levels, 5-minute
        // breaks and max level 6 give levels ending at 10, 20 and 30 minutes, a break at 30:00
        // that pushes the time to 35, then 45, 55 and 65, and a break at 65:00. The list becomes
        // [30:00, 65:00].
        int nMakeTime = 0;
        for (int i = 1; i <= _bMaxLevel; i++)
        {
            nMakeTime += (ONE_MINUTE_TO_SECONDS * _bLevelUpTime);

            // A value of 0 means no breaks and also avoids a modulo by zero.
            if (_bLevelForBreakTime > 0 && i % _bLevelForBreakTime == 0)
            {
                // 브레이크 타임이다.
                TimeSpan ts = new TimeSpan(0, 0, nMakeTime);
                _listRemainBreakTime.Add(ts);

                // The break length is added after recording the break's start, so the following
                // levels begin after the break.
                nMakeTime += ONE_MINUTE_TO_SECONDS * _bBreakTime;
            }
        }
    }

    private void UpdateBreakTime()
    {
        // The stopwatch seconds are truncated to whole seconds before the server's seed is added.
        TimeSpan totalPassedTime = new TimeSpan(0, 0, (int)(syviTia.Singleton<StopWatchManager>.Instance().GetTotalPlayedTimeSeconds(KEY_STOPWATCH))).Add(_tsPassedTime);
        TimeSpan unitTime = TournamentUnitTime(totalPassedTime);
        TimeSpan remainTime = unitTime - totalPassedTime;

        string strResult = string.Empty;
        // The remaining time is negative when no break is left, because TournamentUnitTime then
        // returns zero; the countdown then shows zeros.
        if (remainTime.TotalSeconds < 0)
        {
            strResult = string.Format("{0}:{1}:{2}", "00", "00", "00");
        }
        else
        {
            // Only the Hours, Minutes and Seconds parts are shown. Hours excludes whole days, so a
            // remaining time of 24 hours or more wraps around.
            strResult = string.Format("{0:00}:{1:00}:{2:00}", remainTime.Hours.ToString("00"), remainTime.Minutes.ToString("00"), remainTime.Seconds.ToString("00"));
        }

        // A break length under one minute is treated as no breaks, and the label is cleared.
        if(_bBreakTime < 1)
        {
            _lblBreakTime.text = string.Empty;
        }
        else
            _lblBreakTime.text = string.Format(StringPack.GetString("STRING_TOURNAMENT_NEXT_BREAK_TIME"), strResult);

    }

    private void UpdatePassedTime()
    {
        TimeSpan totalPassedTime = new TimeSpan(0, 0, (int)(syviTia.Singleton<StopWatchManager>.Instance().GetTotalPlayedTimeSeconds(KEY_STOPWATCH))).Add(_tsPassedTime);

        // As with the countdown, whole days are not shown in the elapsed time.
        _lblPassedTime.text = string.Format(StringPack.GetString("TOURNAINFO_PLAYING_TIME"), totalPassedTime.Hours.ToString("00") + ":"
                                                                                     + totalPassedTime.Minutes.ToString("00") + ":"
                                                                                     + totalPassedTime.Seconds.ToString("00"));
    }


    #region Public Function

    public void SetPopup()
    {        
        // The lobby reply to this request drives OnResLMSC_TMLobbyInfoRes, which fills most of the
        // popup.
        SendPacketManager.Send_LMCS_TMLobbyInfoReq(LobbyManager.Instance.iTournaRoomNo);
        SendPacketManager.Send_LMSC_TLViewChangeReq(LobbyManager.Instance.iTournaRoomNo, (int)Define.eTournaView_Type.ePOP_VIEW);
    }

    public override void ClosePopup()
    {
        // The view type is set back to the base view before the popup closes.
        SendPacketManager.Send_LMSC_TLViewChangeReq(LobbyManager.Instance.iTournaRoomNo, (int)Define.eTournaView_Type.eBASE_VIEW);
        _functionExplain.gameObject.SetActive(false);
        base.ClosePopup();
    }
    #endregion

    #region Private Function

    private void SetPrizePoolLabel()
    {
        // The tournament data is looked up by the active server ID, not by iTournaNo.
        var tournaInfo = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByServerID(GameManager.Instance.ActiveServerID);

        if (tournaInfo == null)
        {
            Debug.LogError("LMSC_TMLobbyInfoRes is null. serverID: " + GameManager.Instance.ActiveServerID);
            return;
        }

        long lTotalPrize = ClassSingleton<TournamentController>.Instance.Data.GetTotalPrize(GameManager.Instance.ActiveServerID);

        // Chip prizes and ticket-or-chip prizes show the total as an in-game money amount.
        if (tournaInfo.bPrizeSet == (byte)Define.eTournament_Prize_Set.ePRIZE_KIND_CHIP
            || tournaInfo.bPrizeSet == (byte)Define.eTournament_Prize_Set.ePRIZE_KIND_TICKET_OR_CHIP)
        {
            _lblPrizePool.text = GameManager.Instance.ToStringMoney(lTotalPrize, Define.eMoneyType.MONEY_INGAME, true);
        }
        else if (tournaInfo.bPrizeSet == (byte)Define.eTournament_Prize_Set.ePRIZE_KIND_TICKET)
        {
            Debug.Log($"LMSC_TMLobbyInfoRes lTotalPrize:{lTotalPrize} n64PrizePerTicket:{tournaInfo.n64PrizePerTicket}");
            // Splits the total into whole tickets and leftover chips. For example, a total of 2500
            // at 1000 per ticket gives 2 tickets and 500 chips. When nothing is left over, only
            // the ticket count is shown.
            long lTicketCount = lTotalPrize / tournaInfo.n64PrizePerTicket;
            long lRemainPrize = lTotalPrize - (lTicketCount * tournaInfo.n64PrizePerTicket);

            string strTuornaChip = string.Empty;

            if (lRemainPrize > 0)
            {
                strTuornaChip = string.Format(StringPack.GetString("GAME_TOURNAINFO_TICKET_PRIZE"), lTicketCount, GameManager.Instance.ToStringMoney(lRemainPrize, Define.eMoneyType.MONEY_INGAME, true));
            }
            else
            {
                strTuornaChip = string.Format(StringPack.GetString("GAME_TOURNAINFO_TICKET"), lTicketCount);
            }

            _lblPrizePool.text = strTuornaChip;
        }
    }

    private void SetRankingLabel(int iRank)
    {
        // The label shows the rank and remaining count from MPSC_SemiInfo, and falls back to "0/0"
        // when that data is missing.
        var semiTInfo = DataHelperMultiple.Instance(-999).Find<MPSC_SemiInfo>();
        if (semiTInfo != null)
        {
            _lblRanking.text = string.Format("{0}/{1}", semiTInfo.wRank, semiTInfo.wRemaining);
            return;
        }

        Debug.LogWarning("TournamentDetailInfoPopup.SetRankingLabel.MPSC_SemiInfo is null.");
        _lblRanking.text = string.Format("{0}/{1}", 0, 0);
    }

    #endregion Private Function
    #region Public Get, Set

    public UILabel GetLbl_BreakTime()
    {
        return _lblBreakTime;
    }
    #endregion Public Get, Set
}
