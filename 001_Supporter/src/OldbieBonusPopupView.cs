/*
 * Runs the reward board view of the popup: it holds the popup data, refreshes a remaining-time
 * label once per second, and fills, reveals and animates the board slots. SetData must come first,
 * because the coroutines use the MonoBehaviour held in the data and the one-second wait object
 * created there. SetCurrentState is a coroutine the caller has to start, while
 * RunRemainResetTimeSchedule starts its own coroutine. Clear stops the timer through that
 * MonoBehaviour before dropping it, and then clears each slot.
 */
using UnityEngine;
using System.Collections;
using System.Text;

/// <summary>
/// A plain serializable class rather than a component, so it borrows _data.mono to run coroutines.
/// </summary>
[System.Serializable]
public class OldbieBonusPopupView
{
    #region ----- Field -----
    [SerializeField]
    private OldbieBonusPopup.Data _data;
    #endregion

    #region ----- BINDING -----

    [Header("Binding - Remain Time")]
    [SerializeField]
    private UILabel _lblRemainResetTime;

    [SerializeField]
    private OldbieBonusPopupItem[] _arrItemOldbieBonusSlot;
    [SerializeField]
    private ChildPrefabSystem _childPrefabSystem;

    #endregion

    #region ----- IN TIME ----- 
    /// <summary>
    /// Created once in SetData and reused, so each timer tick yields the same one-second wait
    /// object.
    /// </summary>
    WaitForSeconds _wfsRemainResetTimeRefresh;
    Coroutine _coRemainResetTime;
    #endregion

    #region ----- String Builder -----
    StringBuilder _sbRemainTimeDay;
    StringBuilder _sbRemainTimeHHMMSS;
    #endregion
    #region ----- Coroutine On/Off -----
    private bool endEvent = false;
    private bool onPopupEvent = false;
    /// <summary>
    /// Shared by all instances and rewritten on every pass of SetCurrentState's setup loop; it ends
    /// true once the current day index reaches the last two days.
    /// </summary>
    public static bool onLastReward = false;
    #endregion
    #region ===== RUNTIME DATA ===== 
    public void SetData(OldbieBonusPopup.Data __data)
    {
        _data = __data;

        _wfsRemainResetTimeRefresh = new WaitForSeconds(1f);

        _sbRemainTimeDay = new StringBuilder();
        _sbRemainTimeHHMMSS = new StringBuilder();
    }

    public void Clear()
    {
        _wfsRemainResetTimeRefresh = null;

        if (null != _sbRemainTimeDay)
        {
            _sbRemainTimeDay.Remove(0, _sbRemainTimeDay.Length);
            _sbRemainTimeDay = null;
        }

        if (null != _sbRemainTimeHHMMSS)
        {
            _sbRemainTimeHHMMSS.Remove(0, _sbRemainTimeHHMMSS.Length);
            _sbRemainTimeHHMMSS = null;
        }

        _lblRemainResetTime = null;

        if (null != _arrItemOldbieBonusSlot)
        {
            for (int i = 0; i < _arrItemOldbieBonusSlot.Length; ++i)
            {
                // Each slot's Clear resets its state and reward type before the array reference is
                // dropped; a null entry in the array would throw here.
                _arrItemOldbieBonusSlot[i].Clear();
                _arrItemOldbieBonusSlot[i] = null;
            }
            _arrItemOldbieBonusSlot = null;
        }

        if (null != _data)
        {
            if (null != _data.mono)
            {
                // The coroutine is stopped while _data.mono is still set, because it can only be
                // stopped through the MonoBehaviour that started it.
                if (null != _coRemainResetTime)
                {
                    _data.mono.StopCoroutine(_coRemainResetTime);
                    _coRemainResetTime = null;
                }
                _data.mono = null;
            }
        }
        _data = null;
    }
    #endregion

    #region ===== COROUTINE ===== 
    #region ----- Remian Time Control -----
    public void RunRemainResetTimeSchedule()
    {
        // Needs SetData first, for _data.mono and the wait object; the handle is kept so that
        // Clear can stop the coroutine.
        _coRemainResetTime = _data.mono.StartCoroutine(IERemainResetTimeSchedule());
    }

    IEnumerator IERemainResetTimeSchedule()
    {
        // Loops until stopped. With 1 day, 2 hours, 3 minutes and 4 seconds left, it passes 1, 2,
        // 3 and 4 to the format string; once remainTime has passed, these parts turn negative.
        while (true)
        {
            System.TimeSpan testTime = _data.remainTime - System.DateTime.Now;
            _lblRemainResetTime.text = string.Format(StringPack.GetString("STRING_USER_DAILYCHECK_REMAINDAY"), testTime.Days, testTime.Hours, testTime.Minutes, testTime.Seconds);

            yield return _wfsRemainResetTimeRefresh;
        }
    }
    #endregion
    #region ----- Board Control -----
    public IEnumerator SetCurrentState(float __fDelay)
    {
        // Sized from the child prefab list while the loops run to MAX_ITEMOLDBIEBONUS, so the list
        // must hold at least that many children, each carrying an OldbieBonusPopupItem.
        _arrItemOldbieBonusSlot = new OldbieBonusPopupItem[_childPrefabSystem.listChildPrefabModel.Count];

        bool onServerDayCheck = GlobalData._isRewardEventToday;
        
        if (!onServerDayCheck)
        {
            for (int i = 0; i < _data.MAX_ITEMOLDBIEBONUS; ++i)
            {
                _arrItemOldbieBonusSlot[i] = _childPrefabSystem.listChildPrefabModel[i].prefabInstance.GetComponent<OldbieBonusPopupItem>();

                OldbieBonusPopupItem.DailyInformation.E_ReceivedState e_receivedState;

                // With currentDayIndex 3, slots 0 to 2 are RECEIVED, slot 3 is TODAY and later
                // slots are NONE.
                if (i < _data.currentDayIndex) {
                    e_receivedState = OldbieBonusPopupItem.DailyInformation.E_ReceivedState.RECEIVED;
                }
                else if (i == _data.currentDayIndex) {
                    e_receivedState = OldbieBonusPopupItem.DailyInformation.E_ReceivedState.TODAY;
                }
                else {
                    e_receivedState = OldbieBonusPopupItem.DailyInformation.E_ReceivedState.NONE;
                }
                
                // With MAX_ITEMOLDBIEBONUS at 11, a currentDayIndex of 9 or higher forces every
                // slot to RECEIVED, the TODAY slot included, and sets onLastReward.
                if (_data.currentDayIndex >= (_data.MAX_ITEMOLDBIEBONUS - 2)) {
                    e_receivedState = OldbieBonusPopupItem.DailyInformation.E_ReceivedState.RECEIVED;
                    onLastReward = true;
                }
                else {
                    onLastReward = false;
                }
                _arrItemOldbieBonusSlot[i].SetData(e_receivedState);

                // Slots are hidden after SetData so the loop below can reveal them one at a time.
                _arrItemOldbieBonusSlot[i].gameObject.SetActive(false);
            }

            yield return new WaitForSeconds(1.0f);
            for (int i = 0; i < _data.MAX_ITEMOLDBIEBONUS; ++i)
            {
                // Each slot is shown and its overlays drawn, then the coroutine waits __fDelay
                // before moving to the next slot.
                _arrItemOldbieBonusSlot[i].gameObject.SetActive(true);
                _arrItemOldbieBonusSlot[i].DrawReceivedReceived();

                yield return new WaitForSeconds(__fDelay);

                // Only the last iteration's value survives, so endEvent ends true whenever the
                // loop runs at least once.
                if (i >= _data.MAX_ITEMOLDBIEBONUS -1) {

                    endEvent = true;
                }
                else {
                    endEvent = false;
                }

            }

            yield return new WaitForSeconds(0.5f);

            if (endEvent) {
                // The current day's slot plays its collect step; on the last days the final slot
                // plays it too, 0.3 seconds later.
                _arrItemOldbieBonusSlot[_data.currentDayIndex].DrawReceivedReceived2();
                yield return new WaitForSeconds(0.3f); 
                if (onLastReward) {
                    _arrItemOldbieBonusSlot[_data.MAX_ITEMOLDBIEBONUS - 1].DrawReceivedReceived2();
                }
                onPopupEvent = true;
            }
            if (onPopupEvent) {
                yield return new WaitForSeconds(0.3f);
                // The reward popup opens 0.3 seconds after the collect step.
                PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.OLDBIEBONUS_REWARD_POPUP, PopupManager.Popup_ActionType.ScaleAction);
            }
        }
        else
        {
            for (int i = 0; i < _data.MAX_ITEMOLDBIEBONUS; ++i)
            {
                _arrItemOldbieBonusSlot[i] = _childPrefabSystem.listChildPrefabModel[i].prefabInstance.GetComponent<OldbieBonusPopupItem>();

                OldbieBonusPopupItem.DailyInformation.E_ReceivedState e_receivedState;
                if (i < _data.currentDayIndex)
                {
                    e_receivedState = OldbieBonusPopupItem.DailyInformation.E_ReceivedState.RECEIVED;
                }
                else if (i == _data.currentDayIndex)
                {
                    e_receivedState = OldbieBonusPopupItem.DailyInformation.E_ReceivedState.TODAY;
                }
                else
                {
                    e_receivedState = OldbieBonusPopupItem.DailyInformation.E_ReceivedState.NONE;
                }


                if (_data.currentDayIndex >= (_data.MAX_ITEMOLDBIEBONUS - 2))
                {
                    e_receivedState = OldbieBonusPopupItem.DailyInformation.E_ReceivedState.RECEIVED;
                    onLastReward = true;
                }
                else
                {
                    onLastReward = false;
                }
                _arrItemOldbieBonusSlot[i].SetData(e_receivedState);

                _arrItemOldbieBonusSlot[i].gameObject.SetActive(false);
            }
            
            // When GlobalData._isRewardEventToday is true, all slots appear in the same frame with
            // no reveal delays.
            for (int i = 0; i < _data.MAX_ITEMOLDBIEBONUS; ++i) {
                _arrItemOldbieBonusSlot[i].gameObject.SetActive(true);
                _arrItemOldbieBonusSlot[i].DrawReceivedReceived();
                
                if (i >= _data.MAX_ITEMOLDBIEBONUS - 1) {
                    endEvent = true;
                }
                else {
                    endEvent = false;
                }

            }

            if (endEvent) {
                _arrItemOldbieBonusSlot[_data.currentDayIndex].DrawReceivedReceived2();
                yield return new WaitForSeconds(0.3f);
                if (onLastReward) {
                    _arrItemOldbieBonusSlot[_data.MAX_ITEMOLDBIEBONUS-1].DrawReceivedReceived2();
                }
                onPopupEvent = true;
            }

            // In this branch, the reward popup opens only when GlobalData._preLastDayCount differs
            // from GlobalData._lastDayCount.
            if (onPopupEvent && GlobalData._preLastDayCount != GlobalData._lastDayCount) {
                yield return new WaitForSeconds(0.3f);
                PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.OLDBIEBONUS_REWARD_POPUP, PopupManager.Popup_ActionType.ScaleAction);
            }
        }


    }
    #endregion
    #endregion
}
