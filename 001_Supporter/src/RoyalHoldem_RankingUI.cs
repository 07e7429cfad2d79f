/*
 * Drives the Royal Holdem ranking panel: a scroll list of players, the prize pool label, a reset
 * countdown and a flip between a front and a back face. Each enable after the first asks the
 * server for event game info, requests the ranking list through the HTTP API and registers two
 * stopwatch loops, one that re-requests both once its elapsed value passes _REFRESH_MINUTES and
 * one that redraws the countdown; disabling removes both loops. Ranking responses are stored in
 * _rankingData and turned into rows by the base scroll view through LoadTDataList, while event
 * game updates arrive through the overwrite callback and refresh the prize pool and reset time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoyalHoldem_RankingUI : ADUI_Wrapper_ScrollView<RoyalHoldem_RankingUI_ScrItem, APINewGameRankingListRes.APIRankingList>
{
#pragma warning disable 0414

    [SerializeField]
    GameObject _goFront;
    [SerializeField]
    GameObject _goBack;
    [SerializeField]
    GameObject _goPrizePool;

    [SerializeField]
    UILabel _lblTimeLeft;
    /// <summary>
    /// Set once the countdown reaches zero, so the event info request is sent only once per expiry.
    /// </summary>
    bool _isTimeOver = false;

    int _nRankingResetTime;
    /// <summary>
    /// Raised whenever a new reset time is applied; the next countdown tick restarts its stopwatch
    /// from zero.
    /// </summary>
    bool _isRankingResetTimeChanged = false;
    const short _REFRESH_MINUTES = 60;

    const string HEXCOLOR_RED = "[FF0000FF]";
    const string HEXCOLOR_GREEN = "[00FF00FF]";
    const string HEXCOLOR_YELLOW = "[FFFF00FF]";

    int _iMyRank;

    bool isFrontNow = true;
    [Range(1, 20)]
    [SerializeField]
    float ANIM_SPEED_RATIO = 15f;


    string _strTimeLeft = string.Empty;
    /// <summary>
    /// Stopwatch keys built from the class name, tying each loop to the stopwatch its handler
    /// resets.
    /// </summary>
    readonly string _strStopwatchKey_RoyalHoRankingUI_TimeLeft = nameof(RoyalHoldem_RankingUI) + "_TimeLeft";
    readonly string _strStopwatchKey_RoyalHoRankingUI_ScrollView = nameof(RoyalHoldem_RankingUI) + "_ScrollView";

    bool _isFirstTime = true;



    void Awake()
    {
        // Registered in Awake rather than OnEnable, so event game notices keep reaching the panel
        // while it is hidden until OnDestroy unregisters it.
        Singleton<EventGameManager>.Instance.AddOverwriteCallback(EventGameDefine.E_GameType.ROYAL_HOLDEM, OnEventGameNoticeRefreshCallback_RankingUI);
    }
    void OnDestroy()
    {
        // The manager may already be gone during teardown, so removal is skipped then.
        if (Singleton<EventGameManager>.Instance != null)
        {
            Singleton<EventGameManager>.Instance.RemoveOverwriteCallback(EventGameDefine.E_GameType.ROYAL_HOLDEM, OnEventGameNoticeRefreshCallback_RankingUI);
        }
    }

    void OnEventGameNoticeRefreshCallback_RankingUI()
    {
        SetEventGameNoticeUI();
    }

    void OnEnable()
    {
        // The first enable does nothing, so no requests or loops start until the panel is enabled
        // again.
        if (_isFirstTime)
        {
            _isFirstTime = false;
            return;
        }

        SendPacketManager.Send_LMCS_EventGameInfoReq();
        APINewGameRankingListReq newGameRankingReq = new APINewGameRankingListReq();
        newGameRankingReq.GameType = (int)LMSC_EventGameInfoRes.EventGameType.ROYAL_HOLDEM;
        newGameRankingReq.USN = GlobalData.g_iMyUserNo;
        Singleton<APIManager>.Instance.SendAPI<APINewGameRankingListRes>(newGameRankingReq, OnNewGameRankingListRes, APIManager.eParamType.QueryString);

        syviTia.Singleton<StopWatchManager>.Instance().AddLoop(_strStopwatchKey_RoyalHoRankingUI_ScrollView, ScrollViewRefreshTimeCheck);
        syviTia.Singleton<StopWatchManager>.Instance().AddLoop(_strStopwatchKey_RoyalHoRankingUI_TimeLeft, SetTimeLeftLabel);

        SetEventGameNoticeUI();
    }
    void OnDisable()
    {
        syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop(_strStopwatchKey_RoyalHoRankingUI_ScrollView);
        syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop(_strStopwatchKey_RoyalHoRankingUI_TimeLeft);
    }

    void SetEventGameNoticeUI()
    {
        bool __isSuccessTryGet = false;
        var __evgameToApply = Singleton<EventGameManager>.Instance.TryGetEventGame(EventGameDefine.E_GameType.ROYAL_HOLDEM, out __isSuccessTryGet);
        if (!__isSuccessTryGet)
        {
            return;
        }

        // The reset time is cached for the countdown and flagged so SetTimeLeftLabel restarts its
        // stopwatch at the next tick.
        _nRankingResetTime = __evgameToApply.nRankingResetTime;
        _isRankingResetTimeChanged = true;

        _goPrizePool.GetComponent<UILabel>().text = GameManager.Instance.ToStringMoney_FullExp( __evgameToApply.n64TotalRankingPrizeChips, Define.eMoneyType.MONEY_DEFAULT, false);
    }
    void ScrollViewRefreshTimeCheck( float __fPlayTime)
    {
        // When the loop value passes _REFRESH_MINUTES, the stopwatch is restarted and both the
        // ranking list and the event info are requested again.
        if (__fPlayTime>_REFRESH_MINUTES)
        {
            syviTia.Singleton<StopWatchManager>.Instance().Reset(_strStopwatchKey_RoyalHoRankingUI_ScrollView);
            syviTia.Singleton<StopWatchManager>.Instance().Start(_strStopwatchKey_RoyalHoRankingUI_ScrollView);

            APINewGameRankingListReq newGameRankingReq = new APINewGameRankingListReq();
            newGameRankingReq.GameType = (int)LMSC_EventGameInfoRes.EventGameType.ROYAL_HOLDEM;
            newGameRankingReq.USN = GlobalData.g_iMyUserNo;
            Singleton<APIManager>.Instance.SendAPI<APINewGameRankingListRes>(newGameRankingReq, OnNewGameRankingListRes, APIManager.eParamType.QueryString);

            Debug.LogWarning("ScrollView Auto RefreshTime");

            SendPacketManager.Send_LMCS_EventGameInfoReq();
        }
    }

    APINewGameRankingListRes _rankingData;
    void OnNewGameRankingListRes(APINewGameRankingListRes __res)
    {
        // Keeps the response for LoadTDataList and rebuilds the rows from it.
        _rankingData = __res;
        CreateScrollViewItems();
    }

    void Start()
    {
        _strTimeLeft = StringPack.GetString("STRING_ROYALHOLDEM_RAKING_TIME");
    }

    void SetTimeLeftLabel(float __f)
    {
        // A new reset time restarts the countdown stopwatch so elapsed time is measured from it.
        if (_isRankingResetTimeChanged)
        {
            _isRankingResetTimeChanged = false;
            syviTia.Singleton<StopWatchManager>.Instance().Reset(_strStopwatchKey_RoyalHoRankingUI_TimeLeft);
            syviTia.Singleton<StopWatchManager>.Instance().Start(_strStopwatchKey_RoyalHoRankingUI_TimeLeft);
            __f = 0f;
        }
        SetTimeLeftLabel(_nRankingResetTime, __f);
    }
    void SetTimeLeftLabel(int __iLeftSeconds, float __iRunningTime)
    {
        // Remaining seconds are the cached reset time minus the rounded elapsed time: 5400 with
        // 1800.4 elapsed leaves 3600, exactly an hour, shown green as days 0, hours 1, minutes 0;
        // anything under an hour is yellow.
        __iLeftSeconds -= Mathf.RoundToInt(__iRunningTime);

        string _strColor;

        if (__iLeftSeconds <= 0)
        {
            _strColor = HEXCOLOR_RED;
            _lblTimeLeft.text = string.Format(
                                    _strTimeLeft, "00", "00", "00", _strColor
                                );

            // At or below zero the label shows zeros in red, and only the first expired tick asks
            // for fresh event info.
            if (_isTimeOver == false)
            {
                _isTimeOver = true;
                SendPacketManager.Send_LMCS_EventGameInfoReq();
            }
        }
        else
        {
            // Time positive again after an expiry: this tick only restarts the stopwatch and
            // clears the flag, and the label is redrawn on the next tick.
            if (_isTimeOver)
            {
                syviTia.Singleton<StopWatchManager>.Instance().Reset(_strStopwatchKey_RoyalHoRankingUI_TimeLeft);
                syviTia.Singleton<StopWatchManager>.Instance().Start(_strStopwatchKey_RoyalHoRankingUI_TimeLeft);
                _isTimeOver = false;
            }
            else
            {
                TimeSpan tmSpan_Counter = new TimeSpan(__iLeftSeconds * TimeSpan.TicksPerSecond);

                if (tmSpan_Counter.TotalHours >= 1)
                {
                    _strColor = HEXCOLOR_GREEN;
                }
                else
                {
                    _strColor = HEXCOLOR_YELLOW;
                }

                // The format receives days, hours, minutes and the color tag as arguments 0 to 3;
                // seconds are not passed.
                _lblTimeLeft.text = string.Format(
                                    _strTimeLeft, tmSpan_Counter.Days, tmSpan_Counter.Hours.ToString("#0"), tmSpan_Counter.Minutes.ToString("#0"), _strColor
                                );
            }
        }
    }

    public void OnClick_ToggleView()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.ARROW_SOUND);

        isFrontNow = !isFrontNow;
        
        // Each click flips isFrontNow and animates toward that face.
        StartCoroutine("IEToggleView", isFrontNow);
 
    }
    IEnumerator IEToggleView(bool __isShowFront)
    {
        yield return null;

        GameObject refTarget_HideToShow = (__isShowFront) ? _goFront : _goBack;
        GameObject refTarget_ShowToHide = (!__isShowFront) ? _goFront : _goBack;

        refTarget_HideToShow.SetActive(false);
        refTarget_HideToShow.transform.localScale = Vector3.one;
        refTarget_ShowToHide.SetActive(true);
        refTarget_ShowToHide.transform.localScale = Vector3.one;

        float __nextWidth = 1f;
        Vector3 __vec3Scale = Vector3.one;
        // The visible face shrinks on x by deltaTime * ANIM_SPEED_RATIO per frame: at 15 and 60
        // frames a second that is about 0.25 per frame, so roughly four frames per half of the
        // flip.
        while (__nextWidth > 0f)
        {
            __vec3Scale.x = __nextWidth;
            refTarget_ShowToHide.transform.localScale = __vec3Scale;

            yield return null;

            __nextWidth -= Time.deltaTime * ANIM_SPEED_RATIO;
        }
        __vec3Scale.x = 0f;
        refTarget_ShowToHide.transform.localScale = __vec3Scale;
        // At zero width the faces swap, and the new face then grows back from 0 to full x scale
        // the same way.
        refTarget_ShowToHide.SetActive(false);
        refTarget_HideToShow.transform.localScale = __vec3Scale;
        refTarget_HideToShow.SetActive(true);

        yield return null;

        __nextWidth = 0f;
        __vec3Scale = Vector3.one;
        __vec3Scale.x = 0f;
        while (__nextWidth < 1f)
        {
            __vec3Scale.x = __nextWidth;
            refTarget_HideToShow.transform.localScale = __vec3Scale;
            yield return null;

            __nextWidth += Time.deltaTime * ANIM_SPEED_RATIO;
        }
        
        __vec3Scale.x = 1f;
        refTarget_HideToShow.transform.localScale = __vec3Scale;
    }

    protected override List<APINewGameRankingListRes.APIRankingList> LoadTDataList()
    {
        APINewGameRankingListRes __tRankData = _rankingData;
        // Returns null while no ranking response has arrived or the Royal Holdem event game is
        // unknown.
        if (__tRankData == null)
        {
            return null;
        }

        bool __isSuccessTryGet = false;
        var __evgameToApply = Singleton<EventGameManager>.Instance.TryGetEventGame(EventGameDefine.E_GameType.ROYAL_HOLDEM, out __isSuccessTryGet);
        if (!__isSuccessTryGet)
        {
            return null;
        }

        _iMyRank = __tRankData.MyRankNum;

        bool __isExistMyRank = false;
        // When the player appears in the list, their rank and points are copied from that row into
        // the event game data.
        for (int iLOOP = 0; iLOOP < __tRankData.RankingList.Count; iLOOP++)
        {
            if (__tRankData.RankingList[iLOOP].USN == GlobalData.g_iMyUserNo)
            {
                __evgameToApply.iMyRank = __tRankData.RankingList[iLOOP].RankNum;
                __evgameToApply.lMyWinPoint = __tRankData.RankingList[iLOOP].WinPoint;
                __isExistMyRank = true;
            }
        }
        // A player absent from the list gets an appended row with -1 rank, points and prize, which
        // the row item shows as dashes.
        if (__isExistMyRank == false)
        {
            APINewGameRankingListRes.APIRankingList __tAPIRankingList = new APINewGameRankingListRes.APIRankingList();
            __tAPIRankingList.ScreenName = GlobalData.g_strNickName;
            __tAPIRankingList.USN = GlobalData.g_iMyUserNo;
            __tAPIRankingList.WinPoint = -1L;
            __tAPIRankingList.RankNum = -1;
            __tAPIRankingList.PrizeChips = -1L;

            __tRankData.RankingList.Add(__tAPIRankingList);
        }

        return __tRankData.RankingList;
    }
    protected override bool IsUniqueItem(APINewGameRankingListRes.APIRankingList __tData)
    {
        // Only the local player's row is marked unique, which the row item uses for its own avatar
        // reload and background.
        if (__tData.USN == GlobalData.g_iMyUserNo)
        {
            return true;
        }
        return false;
    }
}
