/*
 * Drives the daily-bonus board inside a popup. SetData hands it the shared data object, whose mono
 * field hosts its coroutines. RunRemainResetTimeSchedule then updates _lblRemainResetTime once a
 * second. SetCurrentState, run as a coroutine, gives each reward slot a received, today or none
 * state and reveals the slots. The reveal is staged with waits and ends by opening the reward
 * popup if today's reward was not yet taken; otherwise the slots appear at once. Clear stops the
 * countdown and drops every reference, including the serialized bindings.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

[Serializable]
public class NewbieBonusPopupView
{
    [SerializeField] private NewbieBonusPopup.Data _data;

    [Header("Binding - Remain Time")]
    [SerializeField] private UILabel _lblRemainResetTime;

    [SerializeField] private NewbieBonusPopupItem[] _arrItemNewbieBonusSlot;
    [SerializeField] private ChildPrefabSystem _childPrefabSystem;

    /// <summary>
    /// Created once in SetData and reused on every countdown tick, so the loop allocates no new
    /// wait object each second.
    /// </summary>
    private WaitForSeconds _wfsRemainResetTimeRefresh;
    private Coroutine _coRemainResetTime;
    private StringBuilder _sbRemainTimeDay;
    private StringBuilder _sbRemainTimeHHMMSS;

    /// <summary>
    /// Left true when the reveal loop reached its last slot; it gates the second highlight on
    /// today's slot and on the last slot.
    /// </summary>
    private bool endEvent = false;
    /// <summary>
    /// Nothing in this class resets it to false, so once set it stays set for this instance.
    /// </summary>
    private bool onPopupEvent = false;
    /// <summary>
    /// Static, so its value outlives this view. SetCurrentState writes the same result for every
    /// slot: true when currentDayIndex is MAX_ITEMNEWBIEBONUS - 2 or higher.
    /// </summary>
    public static bool onLastReward;

    /// <summary>
    /// Must run before RunRemainResetTimeSchedule or SetCurrentState, which both read _data; the
    /// countdown is started on its mono field.
    /// </summary>
    public void SetData(NewbieBonusPopup.Data __data)
    {
        _data = __data;
        _wfsRemainResetTimeRefresh = new WaitForSeconds(1f);
        _sbRemainTimeDay = new StringBuilder();
        _sbRemainTimeHHMMSS = new StringBuilder();
    }

    public void Clear()
    {
        _wfsRemainResetTimeRefresh = null;

        if (_sbRemainTimeDay != null)
        {
            _sbRemainTimeDay.Remove(0, _sbRemainTimeDay.Length);
            _sbRemainTimeDay = null;
        }

        if (_sbRemainTimeHHMMSS != null)
        {
            _sbRemainTimeHHMMSS.Remove(0, _sbRemainTimeHHMMSS.Length);
            _sbRemainTimeHHMMSS = null;
        }

        _lblRemainResetTime = null;

        if (_arrItemNewbieBonusSlot != null)
        {
            for (int i = 0; i < _arrItemNewbieBonusSlot.Length; ++i)
            {
                _arrItemNewbieBonusSlot[i].Clear();
                _arrItemNewbieBonusSlot[i] = null;
            }

            _arrItemNewbieBonusSlot = null;
        }

        if (_data != null)
        {
            if (_data.mono != null)
            {
                // Stops the loop that RunRemainResetTimeSchedule started, using its saved handle.
                if (_coRemainResetTime != null)
                {
                    _data.mono.StopCoroutine(_coRemainResetTime);
                    _coRemainResetTime = null;
                }
                // Nulled only after StopCoroutine, since a coroutine has to be stopped on the
                // MonoBehaviour that started it.
                _data.mono = null;
            }
        }

        _data = null;
    }

    /// <summary>
    /// Keeps the handle so Clear can stop the loop, which never exits on its own.
    /// </summary>
    public void RunRemainResetTimeSchedule()
    {
        _coRemainResetTime = _data.mono.StartCoroutine(IERemainResetTimeSchedule());
    }

    private IEnumerator IERemainResetTimeSchedule()
    {
        while (true)
        {
            // Time left until _data.remainTime by the local clock. Example: an end 1 day, 2 h, 3
            // min and 4 s ahead passes 1, 2, 3, 4 to the pattern.
            TimeSpan totalTime = _data.remainTime - DateTime.Now;

            _lblRemainResetTime.text = string.Format(StringPack.GetString("STRING_USER_DAILYCHECK_REMAINDAY"),
                totalTime.Days,
                totalTime.Hours,
                totalTime.Minutes,
                totalTime.Seconds);

            yield return _wfsRemainResetTimeRefresh;
        }
    }

    /// <summary>
    /// The array is sized by the child prefab list but filled up to MAX_ITEMNEWBIEBONUS, so that
    /// list needs at least that many entries. __fDelay is the pause between revealing two slots on
    /// the staged path.
    /// </summary>
    public IEnumerator SetCurrentState(float __fDelay)
    {
        _arrItemNewbieBonusSlot = new NewbieBonusPopupItem[(_childPrefabSystem.listChildPrefabModel).Count];

        // False means today's reward was not yet taken: the reveal uses waits and ends with the
        // reward popup. True takes the instant path below.
        if (GlobalData._isRewardEventToday == false)
        {
            for (int i = 0; i < _data.MAX_ITEMNEWBIEBONUS; ++i)
            {
                _arrItemNewbieBonusSlot[i] = _childPrefabSystem.listChildPrefabModel[i].prefabInstance.GetComponent<NewbieBonusPopupItem>();

                NewbieBonusPopupItem.DailyInformation.E_ReceivedState eState = NewbieBonusPopupItem.DailyInformation.E_ReceivedState.NONE;

                // Example with currentDayIndex 2: slots 0 and 1 are RECEIVED, slot 2 is TODAY and
                // later slots are NONE.
                if (i < _data.currentDayIndex)
                {
                    eState = NewbieBonusPopupItem.DailyInformation.E_ReceivedState.RECEIVED;
                }
                else if (i == _data.currentDayIndex)
                {
                    eState = NewbieBonusPopupItem.DailyInformation.E_ReceivedState.TODAY;
                }
                else
                {
                    eState = NewbieBonusPopupItem.DailyInformation.E_ReceivedState.NONE;
                }

                // Overrides the per-day state for the final two days. If the maximum were 7, index
                // 5 or 6 would turn every slot RECEIVED and set onLastReward.
                if ((_data.currentDayIndex)>=(_data.MAX_ITEMNEWBIEBONUS-2))
                {
                    eState = NewbieBonusPopupItem.DailyInformation.E_ReceivedState.RECEIVED;
                    onLastReward = true;
                }
                else
                {
                    onLastReward = false;
                }
                
                _arrItemNewbieBonusSlot[i].SetData(eState);
                _arrItemNewbieBonusSlot[i].gameObject.SetActive(false);
            }

            yield return new WaitForSeconds(1f);

            for (int i = 0; i < _data.MAX_ITEMNEWBIEBONUS; ++i)
            {
                _arrItemNewbieBonusSlot[i].gameObject.SetActive(true);

                _arrItemNewbieBonusSlot[i].DrawReceivedReceived();

                yield return new WaitForSeconds(__fDelay);

                // After the loop, endEvent holds the final iteration's value, true. It stays false
                // only if the loop body never runs.
                if (i >= _data.MAX_ITEMNEWBIEBONUS - 1)
                {
                    endEvent = true;
                }
                else
                {
                    endEvent = false;
                }
            }

            yield return new WaitForSeconds(0.5f);

            if (endEvent == true)
            {
                // Second highlight on today's slot, then on the final slot too when the
                // last-reward rule applied.
                _arrItemNewbieBonusSlot[_data.currentDayIndex].DrawReceivedReceived2();
            
                yield return new WaitForSeconds(0.3f);

                if (onLastReward == true)
                {
                    _arrItemNewbieBonusSlot[_data.MAX_ITEMNEWBIEBONUS - 1].DrawReceivedReceived2();
                }

                onPopupEvent = true;
            }

            if (onPopupEvent == true)
            {
                        
                yield return new WaitForSeconds(0.3f);
                
                PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.NEWBIEBONUS_REWARD_POPUP, PopupManager.Popup_ActionType.ScaleAction);
            }
        }
        else
        {
            // Same slot setup as the staged path, but nothing yields before the popup check, so
            // all slots are shown in one frame.
            for (int i = 0; i < _data.MAX_ITEMNEWBIEBONUS; ++i)
            {
                _arrItemNewbieBonusSlot[i] = _childPrefabSystem.listChildPrefabModel[i].prefabInstance.GetComponent<NewbieBonusPopupItem>();

                NewbieBonusPopupItem.DailyInformation.E_ReceivedState eState = NewbieBonusPopupItem.DailyInformation.E_ReceivedState.NONE;

                if (i < _data.currentDayIndex)
                {
                    eState = NewbieBonusPopupItem.DailyInformation.E_ReceivedState.RECEIVED;
                }
                else if (i == _data.currentDayIndex)
                {
                    eState = NewbieBonusPopupItem.DailyInformation.E_ReceivedState.TODAY;
                }
                else
                {
                    eState = NewbieBonusPopupItem.DailyInformation.E_ReceivedState.NONE;
                }

                if ((_data.currentDayIndex)>=(_data.MAX_ITEMNEWBIEBONUS-2))
                {
                    eState = NewbieBonusPopupItem.DailyInformation.E_ReceivedState.RECEIVED;
                    onLastReward = true;
                }
                else
                {
                    onLastReward = false;
                }
                
                _arrItemNewbieBonusSlot[i].SetData(eState);
                _arrItemNewbieBonusSlot[i].gameObject.SetActive(false);
            }
            

            for (int i = 0; i < _data.MAX_ITEMNEWBIEBONUS; ++i)
            {
                _arrItemNewbieBonusSlot[i].gameObject.SetActive(true);

                _arrItemNewbieBonusSlot[i].DrawReceivedReceived();

                if (i >= _data.MAX_ITEMNEWBIEBONUS - 1)
                {
                    endEvent = true;
                }
                else
                {
                    endEvent = false;
                }
            }

            if (endEvent == true)
            {
                _arrItemNewbieBonusSlot[_data.currentDayIndex].DrawReceivedReceived2();

                if (onLastReward == true)
                {
                    _arrItemNewbieBonusSlot[_data.MAX_ITEMNEWBIEBONUS - 1].DrawReceivedReceived2();
                }

                onPopupEvent = true;
            }

            if (onPopupEvent == true)
            {
                // Only this path also requires GlobalData._preLastDayCount to differ from
                // _lastDayCount before opening the reward popup.
                if (GlobalData._preLastDayCount != GlobalData._lastDayCount)
                {
                    yield return new WaitForSeconds(0.3f);
                
                    PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.NEWBIEBONUS_REWARD_POPUP, PopupManager.Popup_ActionType.ScaleAction);
                }
            }
        }
    }
}
