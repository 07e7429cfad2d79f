/*
 * Queues and plays tournament situation messages on a legacy Animation component. DoStackAnimation
 * tracks three ranking states (chip leader, table boss, table killer) in _arrAnimation1Step and
 * _eAnimation1StepCurrent, and adds each message at most once to a sorted list. DoAnimationPlay
 * then queues the matching clips in enum order and clears the list. DoHide clears one ranking flag
 * and moves the current state to another flag that is still set. DoStackAnimation and DoHide do
 * nothing until Awake has found both the Animation and the UIRadioObject components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class TournamentSituationallyMsgAnimController : MonoBehaviour {
    private Animation _animController;
    public enum E_Animation
    {
        /// <summary>
        /// Values 0 to 6 index _arrStringAnimClip; NONE and MAX_COUNT have no clip.
        /// </summary>
        NONE = -1,
        CHIP_LEADER = 0,
        TABLE_BOSS,
        TABLE_KILLER,
        DOUBLE_UP,
        BLUFFING,
        NICEBET,
        IN_THEMONEY,
        MAX_COUNT
    }

    /// <summary>
    /// The ranking state currently promoted; a repeated request for the same state is flagged but
    /// not queued again.
    /// </summary>
    private E_Animation _eAnimation1StepCurrent = E_Animation.NONE;
    private List<E_Animation> listPlayAnimation = new List<E_Animation>();
    /// <summary>
    /// A flag stays set until DoHide or a NONE reset clears it.
    /// </summary>
    private bool[] _arrAnimation1Step = new bool[3];             // "0:chipleader", "1:tableboss", "2:tablekiller"
    private UIRadioObject _roAnimationObj;
    private bool _isInitialized;

    /// <summary>
    /// Clip names are in enum order, so casting an E_Animation to int selects its clip.
    /// </summary>
    private string[] _arrStringAnimClip = 
    {
        "tournament_show_chipleader", "tournament_show_tableboss", "tournament_show_tablekiller", 
        "tournament_show_doubleup", "tournament_show_bluffing", "tournament_show_nicebet", "tournament_show_inthemoney"
    };

    void Awake()
    {
        _animController = GetComponent<Animation>();
        
        if(_animController == null)
        {
            Debug.LogError("TournamentSituationallyMsgAnimController.Animation Component is null.", gameObject);
            return;
        }

        _roAnimationObj = GetComponent<UIRadioObject>();

        if (_roAnimationObj == null)
        {
            Debug.LogError("TournamentSituationallyMsgAnimController.UIRadioObject Component is null.", gameObject);
            return;
        }

        // _isInitialized is reached only when both components were found; otherwise the entry
        // points only log a warning.
        _roAnimationObj.Set(-1, true);
        _isInitialized = true;
    }

    public void DoStackAnimation(E_Animation __eAnimation)
    {
        if(!_isInitialized)
        {
            Debug.LogWarning("TournamentSituationallyMsgAnimController is not initialized.");
            return;
        }

        switch(__eAnimation)
        {
            case E_Animation.NONE:
                _eAnimation1StepCurrent = E_Animation.NONE;
                for(int i=0; i< _arrAnimation1Step.Length; ++i)
                {
                    _arrAnimation1Step[i] = false;
                    listPlayAnimation.Clear();
                }
                // After the reset nothing is queued, so NONE never reaches the clip array.
                return;

            case E_Animation.CHIP_LEADER:
                _arrAnimation1Step[0] = true;
                // While chip leader is already current, it is only flagged and not queued again.
                if (_eAnimation1StepCurrent == E_Animation.CHIP_LEADER)
                {
                    return;
                }
                _eAnimation1StepCurrent = E_Animation.CHIP_LEADER;
                // Jumps to the queueing branch with __eAnimation still CHIP_LEADER, so the
                // chip-leader value itself is added to the list.
                goto case E_Animation.DOUBLE_UP;

            case E_Animation.TABLE_BOSS:
                _arrAnimation1Step[1] = true;
                if (_eAnimation1StepCurrent == E_Animation.TABLE_BOSS)
                {
                    return;
                }
                // From NONE, table boss is queued but the current state stays NONE, so a later
                // table boss request can queue it again. Over chip leader or table killer, it
                // becomes current.
                if (_eAnimation1StepCurrent == E_Animation.NONE)
                {
                    goto case E_Animation.DOUBLE_UP;
                }
                _eAnimation1StepCurrent = E_Animation.TABLE_BOSS;
                goto case E_Animation.DOUBLE_UP;

            case E_Animation.TABLE_KILLER:
                _arrAnimation1Step[2] = true;
                if (_eAnimation1StepCurrent == E_Animation.TABLE_KILLER)
                {
                    return;
                }
                // Table killer becomes current only over chip leader. From NONE or table boss it
                // is queued and the current state is left unchanged.
                if (_eAnimation1StepCurrent == E_Animation.NONE ||
                    _eAnimation1StepCurrent == E_Animation.TABLE_BOSS)
                {
                    goto case E_Animation.DOUBLE_UP;
                }
                _eAnimation1StepCurrent = E_Animation.TABLE_KILLER;
                goto case E_Animation.DOUBLE_UP;

            case E_Animation.DOUBLE_UP:
            case E_Animation.BLUFFING:
            case E_Animation.NICEBET:
            case E_Animation.IN_THEMONEY:
                // Contains keeps each message once per batch, and Sort orders the batch by enum
                // value; for example, DOUBLE_UP followed by CHIP_LEADER becomes CHIP_LEADER,
                // DOUBLE_UP.
                if (!listPlayAnimation.Contains(__eAnimation))
                {
                    listPlayAnimation.Add(__eAnimation);
                    listPlayAnimation.Sort();
                    for (int i=0; i<listPlayAnimation.Count; i++)
                    {
                        Debug.Log("[AlexLog]STACK[" + i + "]" + listPlayAnimation[i]);
                    }
                }
                return;

            case E_Animation.MAX_COUNT:
            default:
                Debug.LogError("__eAnimation is wrong.:" + __eAnimation, gameObject);
                return;
        }
    }

    /// <summary>
    /// Queues each clip behind the ones already playing, but skips playback while a tournament
    /// result popup exists. The in-the-money clap coroutine starts even then. The list is cleared
    /// afterwards, so each stacked message is handled once per call.
    /// </summary>
    public void DoAnimationPlay()
    {
        for (int i = 0; i < listPlayAnimation.Count; i++)
        {
            Debug.Log("[AlexLog]PLAY[" + i + "]" + listPlayAnimation[i] + ", arr : " + (int)listPlayAnimation[i]);
            if(null == PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.TOURNAMENT_RESULT))
            {
                _animController.PlayQueued(_arrStringAnimClip[(int)listPlayAnimation[i]]);
            }

            
            if(listPlayAnimation[i] == E_Animation.IN_THEMONEY)
            {
                StartCoroutine("IEAllClap");
            }

        }
        listPlayAnimation.Clear();
    }

    /// <summary>
    /// Checks once a second until the in-the-money clip is seen playing. It then waits three more
    /// seconds and calls DoInTheMoney on the GameObject named UserSlot, if one was found.
    /// </summary>
    IEnumerator IEAllClap()
    {
        bool bAnim = true;
        // The slot is looked up once, when the coroutine starts.
        GameObject tmpUserSlot = GameObject.Find("UserSlot");
        while (bAnim)
        {
            yield return new WaitForSeconds(1.0f);
            if (_animController.IsPlaying("tournament_show_inthemoney"))
            {
                Debug.Log("[SamAnim2] : " + _animController.IsPlaying("tournament_show_inthemoney"));
                bAnim = false;

                yield return new WaitForSeconds(3.0f); //in_themoney가 9초 중 3초 이전에는 보여지지 않게
                if (null != tmpUserSlot)
                {
                    tmpUserSlot.GetComponent<UserSlot>().DoInTheMoney();
                }
            }
        }
    }

    /// <summary>
    /// Clears one ranking flag and makes another flag that is still set current, checking in the
    /// order chip leader, table boss, table killer and skipping the one being hidden. Queued
    /// messages are left in place; even the NONE case here keeps the list, unlike DoStackAnimation.
    /// </summary>
    public void DoHide(E_Animation __eAnimation)
    {
        if (!_isInitialized)
        {
            Debug.LogWarning("TournamentSituationallyMsgAnimController is not initialized.");
            return;
        }

        switch (__eAnimation)
        {
            case E_Animation.NONE:
                _eAnimation1StepCurrent = E_Animation.NONE;
                for (int i = 0; i < _arrAnimation1Step.Length; ++i)
                {
                    _arrAnimation1Step[i] = false;
                }
                return;

            case E_Animation.CHIP_LEADER:
                _arrAnimation1Step[0] = false;
                if (_arrAnimation1Step[1])  
                {
                    _eAnimation1StepCurrent = E_Animation.TABLE_BOSS;
                    return;
                }
                if (_arrAnimation1Step[2])
                {
                    _eAnimation1StepCurrent = E_Animation.TABLE_KILLER;
                    return;
                }
                _eAnimation1StepCurrent = E_Animation.NONE;
                return;

            case E_Animation.TABLE_BOSS:
                _arrAnimation1Step[1] = false; 
                if (_arrAnimation1Step[0])
                {
                    _eAnimation1StepCurrent = E_Animation.CHIP_LEADER;
                    return;
                }
                if (_arrAnimation1Step[2])
                {
                    _eAnimation1StepCurrent = E_Animation.TABLE_KILLER;
                    return;
                }
                _eAnimation1StepCurrent = E_Animation.NONE;
                return;

            case E_Animation.TABLE_KILLER:
                _arrAnimation1Step[2] = false;
                if (_arrAnimation1Step[0])
                {
                    _eAnimation1StepCurrent = E_Animation.CHIP_LEADER;
                    return;
                }
                if (_arrAnimation1Step[1])
                {
                    _eAnimation1StepCurrent = E_Animation.TABLE_BOSS;
                    return;
                }
                _eAnimation1StepCurrent = E_Animation.NONE;
                return;

            case E_Animation.MAX_COUNT:
            default:
                Debug.LogError("[GameObject]__eAnimation is wrong.:" + __eAnimation, gameObject);
                return;
        }
    }
}
