/*
 * Shows the player's rank and a countdown to the next scheduled break. A semi-info packet, read
 * from DataHelperMultiple on enable and then observed, updates the rank; the first one with a
 * nonzero break time sends a lobby info request. The lobby response stores the break schedule.
 * Once the tournament state has reached GAME_START, it records the server's passed time, starts a
 * stopwatch, builds the break timeline and starts IEPassedTimeView. That coroutine adds stopwatch
 * time to the passed time every second and shows how long remains until the next break in the
 * timeline.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using syviTia;
using UnityEngine;
using syviTiaBuild;

public class TournamentMoreInfoSimply : MonoBehaviour
{
    public int iTournaNo { get; set; }    

    [SerializeField] private UILabel _lblRanking;
    [SerializeField] private UILabel _lblBreakTime;
    private readonly string KEY_STOPWATCH = typeof(TournamentMoreInfoSimply).Name;
    /// <summary>
    /// Tournament time already passed when the lobby response arrived; stopwatch time is added on
    /// top of it.
    /// </summary>
    private TimeSpan _tsPassedTime;
    /// <summary>
    /// Once set it is never cleared, so the passed time is applied only once, and each later enable
    /// restarts the view coroutine.
    /// </summary>
    private bool _isPassedTimeReceived = false;
    /// <summary>
    /// Break start offsets in seconds from the tournament start, in ascending order, built by
    /// SetTournaTimeLine.
    /// </summary>
    public List<TimeSpan> _listRemainBreakTime = new List<TimeSpan>();
    private byte _bBreakTime;
    private byte _bLevelForBreakTime;
    private byte _bLevelUpTime;
    private byte _bMaxLevel;
    private readonly int ONE_MINUTE_TO_SECONDS = 60;
    /// <summary>
    /// Set by the first semi-info that carries a break time, so the lobby request is sent once for
    /// each component.
    /// </summary>
    private bool _gameStart = false;

    /// <summary>
    /// The stored semi-info is passed straight to the handler; if none is found, the rank just
    /// shows "-".
    /// </summary>
    protected void OnEnable()
    {
        Init();

        if (_isPassedTimeReceived)
        {
            StartCoroutine(IEPassedTimeView());
        }

        ClassSingletonInDictionary<ObserverParam_MPSC_SemiInfo>.Instance(-999).Attach(OnResMPSC_SemiInfo);
        ClassSingleton<ObserverParam_LMSC_TMLobbyInfoRes>.Instance.Attach(OnResLMSC_TMLobbyInfoRes);

        MPSC_SemiInfo pktResMPSC_SemiInfo = DataHelperMultiple.Instance(-999).Find<MPSC_SemiInfo>();
        OnResMPSC_SemiInfo(pktResMPSC_SemiInfo);
    }

    void Init()
    {
        _lblRanking.text = "-";
        _lblBreakTime.text = "-";
    }
    
    void OnDisable()
    {
        StopAllCoroutines();

        ClassSingletonInDictionary<ObserverParam_MPSC_SemiInfo>.Instance(-999).Detach(OnResMPSC_SemiInfo);
        ClassSingleton<ObserverParam_LMSC_TMLobbyInfoRes>.Instance.Detach(OnResLMSC_TMLobbyInfoRes);
    }

    private void OnResMPSC_SemiInfo(MPSC_SemiInfo __param)
    {
        MPSC_SemiInfo param = __param as MPSC_SemiInfo;

        if (param == null)
        {
            _lblRanking.text = "-";
            return;
        }
        _lblRanking.text = string.Format("{0}/{1}", param.wRank.ToString(), param.wRemaining.ToString());

        if(param.tInBreakTime != 0 && !_gameStart)
        {
            _gameStart = true;
            Debug.Log("Send_LMCS_TMLobbyInfoReq 여서 걸리오?2" + _gameStart);
            SendPacketManager.Send_LMCS_TMLobbyInfoReq(LobbyManager.Instance.iTournaRoomNo);
        }
    }

    /// <summary>
    /// Null responses are ignored. The schedule fields are overwritten on every response, but the
    /// passed time, stopwatch and timeline are set only by the first response at or after
    /// GAME_START.
    /// </summary>
    private void OnResLMSC_TMLobbyInfoRes(LMSC_TMLobbyInfoRes __param)
    {
        if (__param == null)
        {
            Debug.LogWarning("TournamentDetailInfoPopup::OnResLMSC_TMLobbyInfoRes.__param is null.");
            return;
        }

        Debug.Log("TournamentDetailInfoPopup::OnResLMSC_TMLobbyInfoRes" +
                  " TournNo:" + __param.t_tour_info.nTournamentNo +
                  " bBreakTime:" + __param.t_semi_info.bBreakTime +
                  " dwRemainOrPassedTime:" + __param.dwRemainOrPassedTime +
                  " bLevelForBreakTime:" + __param.t_semi_info.bLevelForBreakTime +
                  " bLevelUpTime:" + __param.t_semi_info.bLevelUpTime +
                  " bMaxLevel" + __param.t_semi_info.bMaxLevel);

        iTournaNo = __param.t_tour_info.nTournamentNo;
        _bBreakTime = __param.t_semi_info.bBreakTime;
        _bLevelForBreakTime = __param.t_semi_info.bLevelForBreakTime;
        _bLevelUpTime = __param.t_semi_info.bLevelUpTime;
        _bMaxLevel = __param.t_semi_info.bMaxLevel;

        if (__param.t_tour_info.bCurrentState >= (byte)E_TournamentState.GAME_START && _isPassedTimeReceived == false)
        {
            // nRemainOrPassedTime received.
            _tsPassedTime = new TimeSpan(0, 0, (int)__param.dwRemainOrPassedTime);
            StopWatchManager.Instance().StartNew(KEY_STOPWATCH);
            _isPassedTimeReceived = true;

            SetTournaTimeLine();
            StartCoroutine(IEPassedTimeView());
        }
    }
    
    /// <summary>
    /// Level times add up in minutes, and a break follows every _bLevelForBreakTime levels.
    /// Example: 10-minute levels, a break every 3 levels, 5-minute breaks and max level 6 give
    /// break starts at 1800 s (after level 3) and at 1800 + 300 + 1800 = 3900 s (after level 6).
    /// </summary>
    private void SetTournaTimeLine()
    {
        int nTotalSec = 0;

        for (int level = 1; level <= _bMaxLevel; level++)
        {
            nTotalSec += ONE_MINUTE_TO_SECONDS * _bLevelUpTime;

            // A _bLevelForBreakTime of 0 means no breaks are scheduled.
            if (_bLevelForBreakTime > 0 && level % _bLevelForBreakTime == 0)
            {
                TimeSpan remainBreakTime = new TimeSpan(0, 0, nTotalSec);

                _listRemainBreakTime.Add(remainBreakTime);
                nTotalSec += ONE_MINUTE_TO_SECONDS * _bBreakTime;
            }
        }
    }

    /// <summary>
    /// Elapsed time is the whole stopwatch seconds plus the received passed time, and the gap is
    /// the next break start minus that. When no break lies ahead, TournamentUnitTime returns zero,
    /// the gap is negative, and 00:00:00 is shown. A break length of 0 always shows "-".
    /// </summary>
    private void UpdateBreakTime()
    {
        TimeSpan passedTime = new TimeSpan(0, 0, (int)StopWatchManager.Instance().GetTotalPlayedTimeSeconds(KEY_STOPWATCH)).Add(_tsPassedTime);
        TimeSpan remainBreakTime = TournamentUnitTime(passedTime);
        TimeSpan remainTime = remainBreakTime - passedTime;
        string strTime = string.Empty;

        if (remainTime.TotalSeconds < 0)
        {
            strTime = string.Format("{0}:{1}:{2}","00","00","00");
        }
        else
        {
            // Example: 3900 - 2500 = 1400 s prints 00:23:20.
            strTime = remainTime.Hours.ToString("00") + ":" + remainTime.Minutes.ToString("00") + ":" + remainTime.Seconds.ToString("00");
        }

        if (_bBreakTime <= 0)
        {
            _lblBreakTime.text = "-";
        }
        else
        {
            _lblBreakTime.text = strTime;
        }
    }

    /// <summary>
    /// Returns the first timeline entry that lies strictly after the passed time, which depends on
    /// the list being ascending. A break time reached exactly is skipped, and when no later entry
    /// exists the result is a zero TimeSpan.
    /// </summary>
    private TimeSpan TournamentUnitTime(TimeSpan __passedTime)
    {
        TimeSpan remainBreakTime = __passedTime;
        foreach (TimeSpan timeSpan in _listRemainBreakTime)
        {
            if (timeSpan.TotalSeconds > remainBreakTime.TotalSeconds)
            {
                return timeSpan;
            }
        }
        return new TimeSpan();
    }

    /// <summary>
    /// Updates once a second while the passed time is known; StopAllCoroutines in OnDisable ends it
    /// and OnEnable starts it again.
    /// </summary>
    private IEnumerator IEPassedTimeView()
    {
        WaitForSeconds _wfs = YieldCache.WaitForSeconds(1.0f);
        while(_isPassedTimeReceived)
        {
            UpdateBreakTime();
            yield return _wfs;
        }
    }
}
