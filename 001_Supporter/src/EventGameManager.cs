/*
 * Keeps the latest notice for each event game, keyed by the game type as a byte, and lets UI code
 * subscribe per game type to be called after a notice is stored. OverwriteEventGame is the write
 * path: it replaces the stored notice and then invokes that type's callbacks. ShowRewardPopup
 * turns a ranking result into a reward popup for the event games that have one.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class EventGameManager : Singleton<EventGameManager>
{
    /// <summary>
    /// Replaces the notice dictionary, which clears stored notices; registered callbacks are kept.
    /// </summary>
    public void InitData()
    {
        _dicEventGame = new Dictionary<byte, EventGameNotice>();
    }

    /// <summary>
    /// Returns NONE when no notice is stored for the type; otherwise it casts the stored status
    /// byte to the enum.
    /// </summary>
    public EventGameDefine.E_GameStatus GetEventGameStatus(EventGameDefine.E_GameType __type)
    {
        EventGameNotice __eventGame;
        if (!_dicEventGame.TryGetValue((byte)__type, out __eventGame))
            return EventGameDefine.E_GameStatus.NONE;
        else
            return (EventGameDefine.E_GameStatus)__eventGame.bGameStatus;
    }

    /// <summary>
    /// When nothing is stored, __has is false and the return is null.
    /// </summary>
    public EventGameNotice TryGetEventGame(EventGameDefine.E_GameType __type, out bool __has)
    {
        EventGameNotice __eventGame;
        __has = _dicEventGame.TryGetValue((byte)__type, out __eventGame);
        return __eventGame;
    }

    public void OverwriteEventGame(EventGameNotice __eventGame)
    {
        EventGameNotice __saveEventGame;
        // Adding when absent and using the indexer otherwise means a second notice for the same
        // type replaces the first instead of throwing.
        if (!_dicEventGame.TryGetValue(__eventGame.bGameType, out __saveEventGame))
        {
            _dicEventGame.Add(__eventGame.bGameType, __eventGame);
        }
        else
        {
            _dicEventGame[__eventGame.bGameType] = __eventGame;
        }

        if (_dicEventGameOverwriteCallback.ContainsKey(__eventGame.bGameType))
        {
            // Count is read on each pass, so a callback added during this loop is also called in
            // the same pass. Callbacks with a null Target, which includes delegates to static
            // methods, are skipped.
            for(int i = 0; i < _dicEventGameOverwriteCallback[__eventGame.bGameType].Count; ++i)
            {
                if (null != _dicEventGameOverwriteCallback[__eventGame.bGameType][i] && null != _dicEventGameOverwriteCallback[__eventGame.bGameType][i].Target)
                {
                    _dicEventGameOverwriteCallback[__eventGame.bGameType][i].Invoke();
                }
            }
        }
    }

    public void AddOverwriteCallback(EventGameDefine.E_GameType __eGameType, Action __callback)
    {
        byte byGameType = (byte)(__eGameType);

        if (_dicEventGameOverwriteCallback.ContainsKey(byGameType))
        {
            //중복 확인후
            if (!_dicEventGameOverwriteCallback[byGameType].Contains(__callback))
            {
                //추가
                _dicEventGameOverwriteCallback[byGameType].Add(__callback);
            }
        }
        else
        {
            _dicEventGameOverwriteCallback.Add(byGameType, new List<Action>() { __callback });
        }
    }

    public void RemoveOverwriteCallback(EventGameDefine.E_GameType __eGameType, Action __callback)
    {
        byte byGameType = (byte)__eGameType;
        // Removing an unregistered callback does nothing, and a list left empty stays in the
        // dictionary.
        if (_dicEventGameOverwriteCallback.ContainsKey(byGameType) && _dicEventGameOverwriteCallback[byGameType].Contains(__callback))
        {
            _dicEventGameOverwriteCallback[byGameType].Remove(__callback);
        }
    }

    public void ShowRewardPopup(LMSC_RankingResultNotice __packet)
    {
        // The packet's ranking type is passed on as the event game type.
        ShowRewardPopup(__packet.bRankingType, __packet.nRankingNo, __packet.n64PrizeChips);
    }

    public void ShowRewardPopup(byte __bEventGameType, int __nRankingNo, long __n64PrizeChips)
    {
        EventGameDefine.E_GameType __eGameType = (EventGameDefine.E_GameType)__bEventGameType;

        RewardPopup_EventGame __rewardPopup = null;
        // Only ROYAL_HOLDEM creates a popup; SITANDGO creates none and so ends at the failure log
        // below, as does any unknown type after its own log.
        switch (__eGameType)
        {
            case EventGameDefine.E_GameType.ROYAL_HOLDEM:
                __rewardPopup = PopupManager.Instance.CreatePopup<RewardPopup_EventGame>(PopupManager.Popup_Type.ROYALHOLDEM_REWARD_POPUP, PopupManager.Popup_ActionType.ScaleAction);
                break;
            case EventGameDefine.E_GameType.SITANDGO:
                break;
            case EventGameDefine.E_GameType.NONE:
            default:
                Debug.LogError("[WrongType] ShowRewardPopup.__bEventGameType:" + __bEventGameType);
                break;
        }

        if (null != __rewardPopup)
        {
            __rewardPopup.SetData(__bEventGameType, __nRankingNo, __n64PrizeChips);
        }
        else
        {
            Debug.LogError("[PopupCreateFailed] ShowRewardPopup.__bEventGameType:" + __bEventGameType);
        }
    }

    //Data
    Dictionary<byte, EventGameNotice> _dicEventGame = new Dictionary<byte, EventGameNotice>();

    //OverwriteCallback - 이벤트 갱신
    Dictionary<byte, List<Action>> _dicEventGameOverwriteCallback = new Dictionary<byte, List<Action>>();
}
