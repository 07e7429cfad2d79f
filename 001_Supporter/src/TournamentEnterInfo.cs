/*
 * Tracks when the next tournament break comes for the entered tournament. SetBreakAndLevelupTime
 * stores the level length, break length, break interval and max level. The first lobby response
 * whose state is 8 or above records the server's elapsed time, starts a stopwatch and builds a
 * list of break start times. GetNextBreakTime adds the stopwatch time to that server offset and
 * counts down to the first break still ahead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TournamentEnterInfo
{
    int _iTournaNo = 0;
    int _iMyRank = 0;

    TimeSpan _tsPassedTime;
    bool _isPassedTimeReceived = false;

    readonly int ONE_MINUTE_TO_SECONDS = 60;
    readonly string KEY_STOPWATCH_BREAKTIME = "KEY_STOPWATCH_BREAKTIME";

    /// <summary>
    /// Break start times, measured from the tournament start and including the length of earlier
    /// breaks, in ascending order.
    /// </summary>
    public List<TimeSpan> _listRemainBreakTime = new List<TimeSpan>();

    byte _bBreakTime;
    byte _bLevelForBreakTime;
    byte _bLevelUpTime;
    byte _bMaxLevel;

    #region public
    public void OnResLMSC_TMLobbyInfoRes(LMSC_TMLobbyInfoRes __info)
    {
        // Must come first: the timeline built by SetRemainOrPassedTime reads the level and break
        // fields set here.
        SetBreakAndLevelupTime(__info);
        SetRemainOrPassedTime(__info.t_tour_info.bCurrentState, __info.dwRemainOrPassedTime);
    }
    #endregion

    public void SetBreakAndLevelupTime(LMSC_TMLobbyInfoRes __info)
    {
        _bBreakTime = __info.t_semi_info.bBreakTime;
        _bLevelForBreakTime = __info.t_semi_info.bLevelForBreakTime;
        _bLevelUpTime = __info.t_semi_info.bLevelUpTime;
        _bMaxLevel = __info.t_semi_info.bMaxLevel; ;
    }

    public void SetRemainOrPassedTime(byte __bCurrentState, uint __dwRemainOrPassedTime)
    {
        if (__bCurrentState >= 8)
        {
            // Only the first qualifying response counts; later ones neither restart the stopwatch
            // nor add duplicate entries to _listRemainBreakTime.
            if (_isPassedTimeReceived == false)
            {
                _tsPassedTime = new TimeSpan(0, 0, (int)__dwRemainOrPassedTime);
                syviTia.Singleton<StopWatchManager>.Instance().StartNew(KEY_STOPWATCH_BREAKTIME);

                _isPassedTimeReceived = true;// 스톱워치 초기화 방지

                SetTournaTimeLine();
            }
        }
    }

    /// <summary>
    /// Example: 10-minute levels, a break every 4 levels, 5-minute breaks and max level 8 give
    /// breaks at 40:00 (after level 4) and 85:00 (40 + 5 + 40). A _bLevelForBreakTime of 0 adds no
    /// breaks and avoids a modulo by zero.
    /// </summary>
    void SetTournaTimeLine()
    {
        int totalSeconds = 0;
        for (int i = 1; i <= _bMaxLevel; ++i)
        {
            totalSeconds += (ONE_MINUTE_TO_SECONDS * _bLevelUpTime);
            if (_bLevelForBreakTime > 0 && i % _bLevelForBreakTime == 0)
            {
                TimeSpan tsRemain = new TimeSpan(0, 0, totalSeconds);
                _listRemainBreakTime.Add(tsRemain);

                totalSeconds += (ONE_MINUTE_TO_SECONDS * _bBreakTime);
            }
        }
    }

    /// <summary>
    /// Example: with 30 minutes elapsed and breaks at 40:00 and 85:00 the result is 10:00. Once no
    /// break lies ahead, TournamentUnitTime returns zero and the result is the negated elapsed
    /// time.
    /// </summary>
    public TimeSpan GetNextBreakTime()
    {
        TimeSpan tsCountDown;
        TimeSpan tsPass = new TimeSpan(0, 0, (int)(syviTia.Singleton<StopWatchManager>.Instance().GetTotalPlayedTimeSeconds(KEY_STOPWATCH_BREAKTIME))).Add(_tsPassedTime);
        tsCountDown = TournamentUnitTime(tsPass) - tsPass;

        Debug.Log("TournamentEnterInfo::GetNextBreakTime tsPass:" + tsPass + " tsCountDown:" + tsCountDown);

        return tsCountDown;
    }

    TimeSpan TournamentUnitTime(TimeSpan __passedTime)
    {
        TimeSpan tsPassedTime = __passedTime;

        foreach (TimeSpan ts in _listRemainBreakTime)
        {
            // A strict comparison: at exactly 40:00 elapsed, the 40:00 break is skipped and the
            // next one is chosen.
            if (ts.TotalSeconds > tsPassedTime.TotalSeconds)
            {
                return ts;
            }
        }
        return new TimeSpan();
    }

}
