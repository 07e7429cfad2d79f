/*
 * Draws one slot of the daily bonus popup and claims its reward. SetData stores the slot's
 * received state and AttendanceContent, reads the reward type from GiftType, and redraws the
 * labels, state panels and reward sprite. OnClickReward sends the daily bonus request with
 * CheckType=1. A ReturnCode of 0 clears GlobalData._isRewardToday and redraws the slot as
 * RECEIVED, which plays the receive animation because the slot was TODAY before.
 */
using System;
using UnityEngine;

public class DailyBonusPopupItem : MonoBehaviour
{
    #region Enum
    /// <summary>
    /// NONE is -1, so RECEIVED, TODAY and AFTER are 0, 1 and 2; DrawReceivedState shows no panel
    /// for NONE.
    /// </summary>
    public enum E_ReceivedState
    {
        NONE = -1,
        RECEIVED,
        TODAY,
        AFTER
    }

    /// <summary>
    /// SetData casts GiftType straight to this enum, so these values must match the numbers the
    /// reply sends.
    /// </summary>
    public enum E_RewardType
    {
        NONE = 0,
        CHIP = 1,
        TICKET = 2,
        GEM = 3,
        STOP = 99
    }
    #endregion

    #region Field
    [Header("-----◈ [ Set On RuntimeScript ]")]
    [SerializeField] public E_ReceivedState _eReceivedState;
    [SerializeField] private E_RewardType _eRewardType;

    [Header("-----◈ [ Need Binding ][ Always View ]")]
    [SerializeField] private UILabel[] _arrlblDay;
    [SerializeField] private UILabel[] _arrlblRewardValue;
    [SerializeField] private UISprite _sprRewardType;
    [SerializeField] private UISprite _sprComplete;

    [Header("-----◈ [ Need Binding ][ Conditionaly View / (E_ReceivedState) ]")]
    [SerializeField] private GameObject _goParentReceived;
    [SerializeField] private Animation _animReceived;

    [SerializeField] private GameObject _goParentToday;
    [SerializeField] private GameObject _goParentAfter;

    /// <summary>
    /// Set once a slot goes from TODAY to RECEIVED, which makes DrawReceivedState play
    /// _animReceived.
    /// </summary>
    private bool isReceivedNow = false;
    /// <summary>
    /// The original size of _sprComplete, captured on the first RECEIVED draw; 0 means it is not
    /// captured yet.
    /// </summary>
    private int _iCompleteWidth = 0;
    private int _iCompleteHeight = 0;
    private GameObject goBase;
    DailyBonusPopup.AttendanceContent _attendanceContent;
    #endregion

    #region Public Method
    public void SetData(E_ReceivedState __eReceivedState, DailyBonusPopup.AttendanceContent __attendanceContent)
    {
        // The previous state is compared before it is overwritten: only a TODAY to RECEIVED change
        // counts as just received, so slots drawn as RECEIVED from the start do not animate.
        if ((E_ReceivedState.TODAY == _eReceivedState) && (E_ReceivedState.RECEIVED == __eReceivedState))
            isReceivedNow = true;

        _eReceivedState = __eReceivedState;
        _eRewardType = (E_RewardType)__attendanceContent.getGiftType();
        _attendanceContent = __attendanceContent;

        DrawField();
    }

    /// <summary>
    /// Resets state and type to NONE; the bound widgets and attendance data stay assigned.
    /// </summary>
    public void Clear()
    {
        goBase = null;

        _eReceivedState = E_ReceivedState.NONE;
        _eRewardType = E_RewardType.NONE;
    }

    public void OnClickReward()
    {
        // 선물 받는 동안 다시 선물 못받게 처리
        _goParentToday.GetComponent<UIButton>().enabled = false;

        // CheckType 1 is the claim request, while the popup's reads use 0.
        const int CHECKTYPE = 1;
        const GameManager.eWebReqAddressType ADDRESTYPE = GameManager.eWebReqAddressType.eWebReqAddressType_DailyBonus;

        string param = string.Format("USN={0}&CheckType={1}", GlobalData.g_iMyUserNo, CHECKTYPE);
        string url = GameManager.Instance.GetWebUrl(ADDRESTYPE, param);

        DownManager.AddDelegateCallback(EDownManagerType.API, url, false, OnSuccessDailyBonusReward, OnFailedDailyBonusReward);
    }

    public void OnSuccessDailyBonusReward(CDownManagerItem __json)
    {
        var jsonData = SimpleJSON.JSONNode.Parse(__json.objDownloaded as string);
        if (null == jsonData)
        {
            // A reply that does not parse goes to the failure handler, which does nothing.
            OnFailedDailyBonusReward(__json);
            return;
        }

        var returnCode = jsonData["ReturnCode"].AsInt;

        // Only ReturnCode 0 changes anything: the day is marked claimed, the slot is redrawn as
        // RECEIVED and the collect sound plays. Other codes leave the slot as it is.
        if (0 == returnCode)
        {
            GlobalData._isRewardToday = false;
            SetData(E_ReceivedState.RECEIVED, _attendanceContent);
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BONUS_COLLECT, 0, 0);
        }
    }

    private void OnFailedDailyBonusReward(CDownManagerItem __json)
    {
    }
    #endregion

    #region Custom Method
    private void DrawField()
    {
        //Day
        string strCurrentQuest = string.Format(StringPack.GetString("STRING_DAILYBONUS_N_DAY"), _attendanceContent.getDay().ToString());
        // Every bound day label gets the same text: STRING_DAILYBONUS_N_DAY filled with the day
        // number, so day 3 fills it with "3".
        if (null != _arrlblDay)
        {
            for (int i = 0; i < _arrlblDay.Length; i++)
                _arrlblDay[i].text = strCurrentQuest;
        }

        //RewardValue
        if (null != _arrlblRewardValue)
        {
            
            string strCurrentQuestReward;

            // GEM shows the bare count and TICKET shows GiftName followed by the buy-in and ticket
            // words. CHIP, NONE, STOP and unknown types show GiftCount times 1000 as money, so 5
            // becomes 5000 before ToStringMoney formats it.
            switch (_eRewardType)
            {
                case E_RewardType.GEM:
                {
                    strCurrentQuestReward = string.Format("{0}", _attendanceContent.getGiftCount());
                }
                break;                
                case E_RewardType.TICKET:
                {
                    var strBi  = StringPack.GetString("STRING_BUYIN_U");
                    var strTic = StringPack.GetString("STRING_TICKET_U");

                    string strCurrentQuestRewardBi	  = string.Format("{0} {1}", strBi, strTic);
                    strCurrentQuestReward	          = string.Format("{0} {1}", _attendanceContent.getGiftName(), strCurrentQuestRewardBi);
                }
                break;
                case E_RewardType.CHIP:
                default:
                {
                    strCurrentQuestReward = string.Format("{0}", GameManager.Instance.ToStringMoney(_attendanceContent.getGiftCount() * 1000L, Define.eMoneyType.MONEY_DEFAULT));
                }
                break;
            }

            for (int i = 0; i < _arrlblRewardValue.Length; i++)
                _arrlblRewardValue[i].text = strCurrentQuestReward;
        }

        DrawReceivedState();
        DrawRewardType();
    }

    private void DrawReceivedState()
    {
        // All three panels are hidden first so only the one for the current state stays active;
        // NONE leaves all of them hidden.
        if (null != _goParentReceived)
            _goParentReceived.SetActive(false);

        if (null != _goParentToday)
            _goParentToday.SetActive(false);

        if (null != _goParentAfter)
            _goParentAfter.SetActive(false);

        switch (_eReceivedState)
        {
            case E_ReceivedState.RECEIVED:
                if (null != _goParentReceived)
                    _goParentReceived.SetActive(true);

                // _animReceived is played only for a slot that was just claimed.
                if (true == isReceivedNow)
                    _animReceived.Play();
                break;
            case E_ReceivedState.TODAY:
                if (null != _goParentToday)
                    _goParentToday.SetActive(true);
                break;
            case E_ReceivedState.AFTER:
                if (null != _goParentAfter)
                    _goParentAfter.SetActive(true);
                break;
            default:
                break;
        }
    }

    private void DrawRewardType()
    {
        if (null == _sprRewardType)
            return;

        const string SET_REWARD_CHIP = "rewardChip_0{0}";
        const string SET_REWARD_GEM = "rewardGem_0{0}";
        const string SET_REWARD_TICKET = "rewardTicket_0{0}";

        string setSpr = string.Empty;

        switch (_eRewardType)
        {
            // Chip sprites are picked by day, so day 3 gives rewardChip_02. Ticket and gem use
            // index 0, STOP keeps the current sprite name, and other types set an empty name.
            case E_RewardType.CHIP:
                {
                    setSpr = _sprRewardType.spriteName;
                    setSpr = string.Format(SET_REWARD_CHIP, _attendanceContent.getDay() - 1);
                }
                break;
            case E_RewardType.TICKET:
                {
                    setSpr = _sprRewardType.spriteName;
                    setSpr = string.Format(SET_REWARD_TICKET, 0);
                }
                break;
            case E_RewardType.GEM:
                {
                    setSpr = _sprRewardType.spriteName;
                    setSpr = string.Format(SET_REWARD_GEM, 0);
                    break;
                }
            case E_RewardType.STOP:
                {
                    setSpr = _sprRewardType.spriteName;
                    break;
                }
            default:
                break;
        }

        _sprRewardType.spriteName = setSpr;
        // Resizes the widget to the newly set sprite before the complete mark is scaled.
        _sprRewardType.MakePixelPerfect();
        // A RECEIVED draw shows the complete mark at 70 percent of its size before the first
        // such draw, so a redraw keeps it there: 100 stays 70.
        if (E_ReceivedState.RECEIVED == _eReceivedState)
        {
            if (0 == _iCompleteWidth)
            {
                _iCompleteWidth = _sprComplete.width;
                _iCompleteHeight = _sprComplete.height;
            }
            _sprComplete.width = (_iCompleteWidth * 7) / 10;
            _sprComplete.height = (_iCompleteHeight * 7) / 10;
        }
    }
    #endregion    

}
