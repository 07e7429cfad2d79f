/*
 * Holds the popup's bound widgets and draws the shared Data. The slot items come from the child
 * prefab instances and take their received state from currentDayIndex. SetData must run before any
 * other call, since it caches the one-second wait and the string builders that the countdown
 * reuses. The countdown coroutine and the staged reveal run on Data.mono, and Clear stops the
 * countdown through that same reference before dropping it.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

[Serializable]
public class DailyBonusPopupView
{
    #region Field
    /// <summary>
    /// The same Data object the popup owns, set by SetData; Clear also sets its mono to null.
    /// </summary>
    [SerializeField] private DailyBonusPopup.Data _data;

    // 자원 기간 남은시간
    [Header( "Binding - Remain Time" )]
    [SerializeField] private UILabel _lblRemainResetTime;
    [SerializeField] private DailyBonusPopupItem[] _arrItemDailyBonusSlot;
    [SerializeField] private ChildPrefabSystem _childPrefabSystem;

    private WaitForSeconds _wfsRemainResetTimeRefresh;
    private Coroutine _coRemainResetTimeSchedule;
    private StringBuilder _sbRemainTimeDay;
    private StringBuilder _sbRemainTimeHHMMSS;
    #endregion

    #region Public Method
    public void SetData( DailyBonusPopup.Data __data )
    {
        _data                   = __data;
        // Kept in a field so the countdown loop yields the same object every second.
        _wfsRemainResetTimeRefresh = YieldCache.WaitForSeconds( 1f );
        _sbRemainTimeDay        = new StringBuilder();
        _sbRemainTimeHHMMSS     = new StringBuilder();
    }

    public void Clear()
    {
        _wfsRemainResetTimeRefresh = null;

        if ( null != _sbRemainTimeDay )
        {
            _sbRemainTimeDay.Remove( 0, _sbRemainTimeDay.Length );
            _sbRemainTimeDay = null;
        }

        if ( null != _sbRemainTimeHHMMSS )
        {
            _sbRemainTimeHHMMSS.Remove( 0, _sbRemainTimeHHMMSS.Length );
            _sbRemainTimeHHMMSS = null;
        }

        _lblRemainResetTime 	= null;

        if ( null != _arrItemDailyBonusSlot )
        {
            for ( int i = 0; i < _arrItemDailyBonusSlot.Length; i++ )
            {
                _arrItemDailyBonusSlot[i].Clear();
                _arrItemDailyBonusSlot[i] = null;
            }

            _arrItemDailyBonusSlot = null;
        }

        // The coroutine can only be stopped while mono is still set, so this must run before the
        // popup's _data.Clear sets mono to null.
        if ( null != _data )
        {
            if ( null != _data.mono )
            {
                // StopCoroutine is given the running countdown coroutine.
                if ( null != _coRemainResetTimeSchedule )
                    _data.mono.StopCoroutine( _coRemainResetTimeSchedule );
                _coRemainResetTimeSchedule = null;
                _data.mono  = null;
            }
        }

        _data = null;
    }
    #endregion

    #region Custom Method
    public void RunRemainResetTimeSchedule()
    {
        // Needs SetData with a Data whose mono is set; the handle is kept so Clear can stop the
        // loop.
        _coRemainResetTimeSchedule = _data.mono.StartCoroutine(IERemainResetTimeSchedule());
    }

    private IEnumerator IERemainResetTimeSchedule()
    {
        while (true)
        {
            // Recomputed each tick from remainTime. With 1 day 3 h 5 min 7 s left, the label shows
            // 1, the days text, a space, then 3:05:07; hours are not padded, while minutes and
            // seconds are.
            TimeSpan t = _data.remainTime - DateTime.Now;

            _sbRemainTimeDay.Remove(0, _sbRemainTimeDay.Length);
            _sbRemainTimeDay.Append(t.Days);
            _sbRemainTimeDay.Append(StringPack.GetString("STRING_POPUP_DAILYBONUS_REMAIN_DAYS"));
            _sbRemainTimeDay.Append(" ");

            _sbRemainTimeHHMMSS.Remove(0, _sbRemainTimeHHMMSS.Length);
            _sbRemainTimeHHMMSS.Append(t.Hours);
            _sbRemainTimeHHMMSS.Append(":");
            _sbRemainTimeHHMMSS.Append(t.Minutes.ToString("D2"));
            _sbRemainTimeHHMMSS.Append(":");
            _sbRemainTimeHHMMSS.Append(t.Seconds.ToString("D2"));

            _sbRemainTimeDay.Append(_sbRemainTimeHHMMSS.ToString());
            
            _lblRemainResetTime.text = _sbRemainTimeDay.ToString();
            yield return _wfsRemainResetTimeRefresh;
        }
    }

    /// <summary>
    /// Staged draw for an unclaimed day: all slots are set up hidden, after one second they appear
    /// one every __fDelay seconds, and after another second the TODAY slot is claimed through
    /// OnClickReward.
    /// </summary>
    public IEnumerator SetCurrentState(float __fDelay)
    {
        WaitForSeconds twfs = YieldCache.WaitForSeconds(__fDelay);

        _arrItemDailyBonusSlot = new DailyBonusPopupItem[_childPrefabSystem.listChildPrefabModel.Count];

        // InitItem
        for (int i = 0; i < _data.MAX_ITEMDAILYBONUS; i++)
        {
            _arrItemDailyBonusSlot[i] = _childPrefabSystem.listChildPrefabModel[i].prefabInstance.GetComponent<DailyBonusPopupItem>();

            DailyBonusPopupItem.E_ReceivedState eReceivedState;
            // Slots before currentDayIndex are RECEIVED, the one at it is TODAY and later ones are
            // AFTER. With currentDayIndex 2, slots 0 to 4 become RECEIVED, RECEIVED, TODAY, AFTER,
            // AFTER.
            if (i < _data.currentDayIndex)
                eReceivedState = DailyBonusPopupItem.E_ReceivedState.RECEIVED;
            else if (i == _data.currentDayIndex)
                eReceivedState = DailyBonusPopupItem.E_ReceivedState.TODAY;
            else
                eReceivedState = DailyBonusPopupItem.E_ReceivedState.AFTER;

            _arrItemDailyBonusSlot[i].SetData(eReceivedState, _data.attendanceContentList[i]);
            _arrItemDailyBonusSlot[i].gameObject.SetActive(false);
        }

        yield return YieldCache.WaitForSeconds(1f);

        // ShowItem
        for (int i = 0; i < _data.MAX_ITEMDAILYBONUS; i++)
        {
            _arrItemDailyBonusSlot[i].gameObject.SetActive(true);
            yield return twfs;
        }

        yield return YieldCache.WaitForSeconds(1f);

        for (int i = 0; i < _data.MAX_ITEMDAILYBONUS; i++)
        {
            // The flag is checked again after the waits, so a reward claimed in the meantime is
            // not requested a second time.
            if ((_arrItemDailyBonusSlot[i]._eReceivedState == DailyBonusPopupItem.E_ReceivedState.TODAY) && 
                (GlobalData._isRewardToday == true))
            {
                _arrItemDailyBonusSlot[i].OnClickReward();                
            }
        }
    }

    /// <summary>
    /// Used when today's reward is already claimed: no slot gets TODAY, and all five slots are
    /// shown at once without waits.
    /// </summary>
    public void SetState()
    {
        _arrItemDailyBonusSlot = new DailyBonusPopupItem[_childPrefabSystem.listChildPrefabModel.Count];

        // InitItem
        for (int i = 0; i < _data.MAX_ITEMDAILYBONUS; i++)
        {            
            _arrItemDailyBonusSlot[i] = _childPrefabSystem.listChildPrefabModel[i].prefabInstance.GetComponent<DailyBonusPopupItem>();

            DailyBonusPopupItem.E_ReceivedState eReceivedState;
            if (i < _data.currentDayIndex)
                eReceivedState = DailyBonusPopupItem.E_ReceivedState.RECEIVED;
            else
                eReceivedState = DailyBonusPopupItem.E_ReceivedState.AFTER;

            _arrItemDailyBonusSlot[i].SetData(eReceivedState, _data.attendanceContentList[i]);
            _arrItemDailyBonusSlot[i].gameObject.SetActive(false);
        }

        // ShowItem
        for (int i = 0; i < _data.MAX_ITEMDAILYBONUS; i++)
        {
            _arrItemDailyBonusSlot[i].gameObject.SetActive(true);
        }
    }
    #endregion

}
