/*
 * Draws one day cell of the 15-day attendance grid: the day or last-day text, the reward amount,
 * the reward sprite, and the received and today markers. SetData takes the day number from the
 * parent object's name, loads that day's fixed reward from a hard-coded table, stores the given
 * state and redraws. The DrawReceived methods are called separately to show or animate the
 * markers. Today's reward and the day-15 reward are written to static fields shared by every cell,
 * so whichever cell writes them last decides their values.
 */
using UnityEngine;

public class NewbieBonusPopupItem : MonoBehaviour
{

   
    /// <summary>
    /// Sprite suffixes and reward amount for one day, filled by setDailyInformation.
    /// </summary>
    public class DailyInformation
    {
        public enum E_RewardType : int
        {
            NONE = 0,
            CHIP,
            TICKET,
            /// <summary>
            /// STOP keeps whatever sprite name _sprRewardType already has.
            /// </summary>
            STOP = 99
        }
        public enum E_Double
        {
            NONE = 0,
            DOUBlE = 1
        }

        /// <summary>
        /// NONE is -1, so RECEIVED is 0 and TODAY is 1.
        /// </summary>
        public enum E_ReceivedState : int
        {
            NONE = -1,
            RECEIVED,
            TODAY
        }

        public string strChipSpriteName;
        public string strTicketSpriteName;
        public long longRewardValue;
    }

    /// <summary>
    /// These three fields are overwritten from the day table on every SetData, so values set in the
    /// Inspector do not last past it.
    /// </summary>
    [Header("-----◈ [ Set On RuntimeScript ]")]
    [SerializeField]
    private DailyInformation.E_ReceivedState          _eReceivedState;
    [SerializeField]
    public DailyInformation.E_RewardType              _eRewardType;
    [SerializeField]
    public DailyInformation.E_Double                  _eDouble;

    /// <summary>
    /// Every label in each array gets the same text, so one value can appear in several labels.
    /// </summary>
    [Header("-----◈ [ Need Binding ][ Always View ]")]
    [SerializeField]
    private UILabel[]          _arrlblDay;
    [SerializeField]
    private UILabel[]          _arrlblRewardValue;
    [SerializeField]
    private UILabel[]          _arrlblLastReward;
    [SerializeField]
    private UILabel[]          _arrlblDouble;
    [SerializeField]
    private UISprite           _sprRewardType;
    [SerializeField]
    private UISprite           _sprComplete;
    [SerializeField]
    private GameObject         _goEmBg;
    [SerializeField]
    private GameObject         _goDayFinish;

    /// <summary>
    /// Shown or hidden by the DrawReceived methods according to _eReceivedState.
    /// </summary>
    [Header("-----◈ [ Need Binding ][ Conditionaly View / (E_ReceivedState) ]")]
    [SerializeField]
    private GameObject         _goParentReceived;
    [SerializeField]
    private Animation          _animReceived;
    [SerializeField]
    private GameObject         _goParentToday;
    [SerializeField]
    private GameObject         _goParentAfter;

    private bool               isReceivedNow;

    /// <summary>
    /// Created once per cell and refilled on each SetData; it is never replaced.
    /// </summary>
    private DailyInformation    _dailyInformation = new DailyInformation();

    GameObject goBase = null;

    /// <summary>
    /// One-based day number from the parent's name, compared with
    /// NewbieBonusPopup.numItemNewbieBonus to detect the last day.
    /// </summary>
    int getDay;
    /// <summary>
    /// Highlight flag from the day table; DrawRewardType uses it to toggle _goEmBg.
    /// </summary>
    bool isEmBg;

    /// <summary>
    /// Static and shared by all cells; written by whichever cell is in the TODAY state when
    /// DrawReceivedReceived runs, and false for a ticket.
    /// </summary>
    public static bool _todayChip = true;
    public static long _todayRewardValue = 0;
    /// <summary>
    /// Written in DrawRewardType by a CHIP or TICKET cell in the TODAY state.
    /// </summary>
    public static string _todayRewardSprite = null;
    /// <summary>
    /// Written only by day 15 in setDailyInformation, together with _lastRewardValue.
    /// </summary>
    public static string _lastRewardSprite = null;
    public static long _lastRewardValue = 0;


    // Set Data.
    public void SetData(DailyInformation.E_ReceivedState __eReceivedState)
    {

        // A parent named "0" gives day 1 and one named "14" gives day 15; int.Parse throws if the
        // name is not a number, before any field changes.
        getDay = int.Parse((this.gameObject.transform.parent).name) + 1;
        // Loads the table entry, which also sets _eReceivedState to NONE for days 1 to 15.
        setDailyInformation();

        if (_eReceivedState == DailyInformation.E_ReceivedState.TODAY && __eReceivedState == DailyInformation.E_ReceivedState.RECEIVED)
        {
            isReceivedNow = true;

        }
        // The passed state replaces the table's NONE before drawing, so DrawRewardType sees the
        // caller's state.
        _eReceivedState = __eReceivedState;

        DrawField();      
    }

    /// <summary>
    /// Resets only the base reference and the two enums; reward data and labels keep their values
    /// until the next SetData.
    /// </summary>
    public void Clear()
    {
        goBase = null;

        _eReceivedState = DailyInformation.E_ReceivedState.NONE;
        _eRewardType = DailyInformation.E_RewardType.NONE;
    }

    #region Private Function

    private void DrawField()
    {       
        // numItemNewbieBonus is 15 once a popup's Init has run, so day 15 takes the last-reward
        // branch; before that it is 0 and every day takes the first branch.
        if (getDay != NewbieBonusPopup.numItemNewbieBonus)
        {
            if (_arrlblDay != null)
            {
                for (int i = 0; i < _arrlblDay.Length; i++)
                {
                    _arrlblDay[i].text = string.Format(StringPack.GetString("STRING_DAILYBONUS_N_DAY"), getDay);
                }
            }
            _goDayFinish.SetActive(false);
        }
        else
        {
            if (_arrlblLastReward != null)
            {
                for (int i = 0; i < _arrlblLastReward.Length; i++)
                {
                    // The last cell formats STRING_CHECK_BONUS with the fixed number 14.
                    _arrlblLastReward[i].text = string.Format(StringPack.GetString("STRING_CHECK_BONUS"), 14);
                }
            }
            _goDayFinish.SetActive(true);
        }
        

        // Double labels are written only on double days and are never cleared on other days.
        if (_eDouble == DailyInformation.E_Double.DOUBlE)
        {
            if (_arrlblDouble != null)
            {
                for (int i = 0; i < _arrlblDouble.Length; i++)
                {
                    _arrlblDouble[i].text = string.Format("X2");
                }
            }
        }


        if (_arrlblRewardValue != null)
        {
            string __strMssage;
            if (_eRewardType == DailyInformation.E_RewardType.TICKET)
            {
                // Stored amounts are divided by ten before formatting; day 3's 300000 is shown as
                // 30000, followed by the STRING_BUYIN_U and STRING_TICKET_U texts.
                __strMssage = string.Format("{0} {1} {2}", GameManager.Instance.ToStringMoney((_dailyInformation.longRewardValue) / (long)10, Define.eMoneyType.MONEY_DEFAULT, true, false, true), StringPack.GetString("STRING_BUYIN_U"), StringPack.GetString("STRING_TICKET_U"));
            }
            else
            {
                // Chips also show a tenth; day 15's 10000000 becomes 1000000 before ToStringMoney
                // formats it.
                __strMssage = string.Format("{0}", GameManager.Instance.ToStringMoney(_dailyInformation.longRewardValue / (long)10, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
            }

            for (int i = 0; i < _arrlblRewardValue.Length; i++)
            {
                _arrlblRewardValue[i].text = __strMssage;
            }
        }
        
        // Sprite and sizes are set after all texts.
        DrawRewardType();
    }

    /// <summary>
    /// Shows the marker for the current state. The two branches differ only in that the branch for
    /// a reward not yet taken first hides the received marker. The TODAY cell also records its
    /// reward value and whether it is a chip in the shared statics.
    /// </summary>
    public void DrawReceivedReceived()
    {
        if(GlobalData._isRewardEventToday == false) // 아직 오늘 보너스를 받지 않았을때 처리 
        {
            
            if (_goParentReceived != null)
                _goParentReceived.SetActive(false);
            switch (_eReceivedState)
            {
                case DailyInformation.E_ReceivedState.NONE:
                    break;
                case DailyInformation.E_ReceivedState.RECEIVED:
                    if (_goParentReceived != null)
                        _goParentReceived.SetActive(true);
                    break;
                case DailyInformation.E_ReceivedState.TODAY:
                    if (_goParentToday != null)
                        _goParentToday.SetActive(true);

                    // Raw table value, not the tenth shown on the label.
                    _todayRewardValue = _dailyInformation.longRewardValue;

                    if (_eRewardType == DailyInformation.E_RewardType.TICKET)
                        _todayChip = false;
                    else
                        _todayChip = true;

                    break;
            }            
        }
        else  // 오늘 보너스를 받은상태일때 처리 
        {
            switch (_eReceivedState)
            {
                case DailyInformation.E_ReceivedState.NONE:                
                    break;
                case DailyInformation.E_ReceivedState.RECEIVED:
                    if (_goParentReceived != null)
                        _goParentReceived.SetActive(true);
                    break;
                case DailyInformation.E_ReceivedState.TODAY:
                    if (_goParentToday != null)
                        _goParentToday.SetActive(true);

                    _todayRewardValue = _dailyInformation.longRewardValue;

                    if (_eRewardType == DailyInformation.E_RewardType.TICKET)
                        _todayChip = false;
                    else
                        _todayChip = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Used at the moment of collection. If today's reward is not yet taken, the TODAY cell shows
    /// the received marker, plays its animation and collect sound, and hides the today marker. If
    /// it is already taken, the markers switch without animation or sound.
    /// </summary>
    public void DrawReceivedReceived2()
    {
        if (GlobalData._isRewardEventToday == false) // 아직 보너스를 받지 않았을때 처리 
        {
            switch (_eReceivedState)
            {
                case DailyInformation.E_ReceivedState.NONE:
                    break;
                case DailyInformation.E_ReceivedState.RECEIVED:
                    if (_goParentReceived != null)
                        _goParentReceived.SetActive(true);
                    break;
                case DailyInformation.E_ReceivedState.TODAY:   // 오늘의보상이 나올때 처리                            
                    if (_goParentToday != null)
                        _goParentReceived.SetActive(true);
                    // Plays the default clip of _animReceived.
                    _animReceived.Play();
                    Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BONUS_COLLECT, 0, 0f);
                    _goParentToday.SetActive(false);
                    break;
            }
        }
        else                                        ///// 이미 보너스를 받았을때 처리 
        {
            switch (_eReceivedState)
            {
                case DailyInformation.E_ReceivedState.NONE:
                    break;
                case DailyInformation.E_ReceivedState.RECEIVED:
                    if (_goParentReceived != null)
                        _goParentReceived.SetActive(true);
                    break;
                case DailyInformation.E_ReceivedState.TODAY:                  
                    if (_goParentToday != null)
                        _goParentReceived.SetActive(true);

                    _goParentToday.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Hides the today marker on every cell, then shows the received marker only on the TODAY cell.
    /// </summary>
    public void DrawReceivedToday()
    {
        if (_goParentToday != null)
            _goParentToday.SetActive(false);
        switch (_eReceivedState)
        {
            case DailyInformation.E_ReceivedState.NONE:
                break;
            case DailyInformation.E_ReceivedState.RECEIVED:
                break;
            case DailyInformation.E_ReceivedState.TODAY:
                if (_goParentToday != null)
                    _goParentReceived.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Needs both _sprRewardType and _goEmBg; if either is missing, the sprite's name and size stay
    /// as they were.
    /// </summary>
    private void DrawRewardType()
    {
        if (_sprRewardType == null)
            return;

        if (_goEmBg == null)
            return;

        if (isEmBg == true)
        {
            _goEmBg.SetActive(true);
        }
        else
        {
            _goEmBg.SetActive(false);
        }       

        // The table suffix follows a fixed 0: day 4's "1" gives rewardChip_01, day 15's "5" gives
        // rewardChip_05, and every ticket day gives rewardTicket_00.
        string strChipSpriteName = "rewardChip_0{0}";
        string strTicketSpriteName = "rewardTicket_0{0}";
        string strGamesSpriteName = string.Empty;

        switch (_eRewardType)
        {
            case DailyInformation.E_RewardType.CHIP:
                strGamesSpriteName = _sprRewardType.spriteName;
                strGamesSpriteName = string.Format(strChipSpriteName, _dailyInformation.strChipSpriteName);
                if (_eReceivedState == DailyInformation.E_ReceivedState.TODAY)
                    _todayRewardSprite = strGamesSpriteName;
                break;
            case DailyInformation.E_RewardType.TICKET:
                strGamesSpriteName = _sprRewardType.spriteName;
                strGamesSpriteName = string.Format(strTicketSpriteName, _dailyInformation.strTicketSpriteName);
                if (_eReceivedState == DailyInformation.E_ReceivedState.TODAY)
                    _todayRewardSprite = strGamesSpriteName;
                break;
            case DailyInformation.E_RewardType.STOP:
                strGamesSpriteName = _sprRewardType.spriteName;
                break;
            // NONE leaves the name empty, and that empty name is then assigned to the sprite.
            case DailyInformation.E_RewardType.NONE:
                break;
        }
        _sprRewardType.spriteName = strGamesSpriteName;
        // Resets the sprite to its native size first, so the reductions below always start from
        // that size.
        _sprRewardType.MakePixelPerfect();
        if(_eRewardType != DailyInformation.E_RewardType.TICKET)
        {
            // Chips, STOP and NONE drop to 70 percent with integer division; for example, 100 by
            // 100 becomes 70 by 70.
            _sprRewardType.width = (_sprRewardType.width * 7) / 10;
            _sprRewardType.height = (_sprRewardType.height * 7) / 10;
        }
        if(_eDouble == DailyInformation.E_Double.DOUBlE)
        {
            // A double day is reduced again to 90 percent; day 8, a double ticket, goes from 100
            // to 90, while a double chip would reach 63.
            _sprRewardType.width = (_sprRewardType.width * 9) / 10;
            _sprRewardType.height = (_sprRewardType.height * 9) / 10;
        }


        if (_eReceivedState == DailyInformation.E_ReceivedState.RECEIVED || _eReceivedState == DailyInformation.E_ReceivedState.TODAY)
        {
            // The complete mark grows to 140 percent of its current size, for example from 50 to
            // 70. MakePixelPerfect is not called on it, so each call in these states scales from
            // the size the last call left.
            _sprComplete.width = (_sprComplete.width * 14) / 10;
            _sprComplete.height = (_sprComplete.height * 14) / 10;
        }
        
    }

    /// <summary>
    /// Fixed table for days 1 to 15; any other day leaves every field unchanged. Days 3, 8 and 14
    /// give tickets, only day 8 is double, and the highlight background is on days 5, 8, 11 and 14.
    /// </summary>
    private void setDailyInformation()
    {
        switch(getDay)
        {
            case 1:
                _dailyInformation.strChipSpriteName = "0";
                _dailyInformation.strTicketSpriteName = "0";
                _dailyInformation.longRewardValue = 100000;
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;
                isEmBg = false;
                break;
            case 2:
                _dailyInformation.strChipSpriteName = "0";
                _dailyInformation.strTicketSpriteName = "0";
                _dailyInformation.longRewardValue = 200000;
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;
                isEmBg = false;
                break;
            case 3:
                _dailyInformation.strChipSpriteName = "0";
                _dailyInformation.strTicketSpriteName = "0";
                _dailyInformation.longRewardValue = 300000;
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.TICKET;
                _eDouble = DailyInformation.E_Double.NONE;
                isEmBg = false;
                break;
            case 4:
                _dailyInformation.strChipSpriteName = "1";
                _dailyInformation.strTicketSpriteName = "0";
                _dailyInformation.longRewardValue = 500000;
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;
                isEmBg = false;
                break;
            case 5:
                // Days 5 and 7 use the suffix "002" and day 12 uses "003", giving names such as
                // rewardChip_0002.
                _dailyInformation.strChipSpriteName = "002";
                _dailyInformation.strTicketSpriteName = "0";
                _dailyInformation.longRewardValue = 1000000;
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;
                isEmBg = true;
                break;
            case 6:
                _dailyInformation.strChipSpriteName = "2";
                _dailyInformation.strTicketSpriteName = "0";
                _dailyInformation.longRewardValue = 800000;
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;
                isEmBg = false;
                break;
            case 7:
                _dailyInformation.strChipSpriteName = "002";
                _dailyInformation.strTicketSpriteName = "0";
                _dailyInformation.longRewardValue = 1000000;
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;
                isEmBg = false;
                break;
            case 8:
                _dailyInformation.strChipSpriteName = "0";
                _dailyInformation.strTicketSpriteName = "0";
                _dailyInformation.longRewardValue = 1100000;
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.TICKET;
                _eDouble = DailyInformation.E_Double.DOUBlE;
                isEmBg = true;
                break;
            case 9:
                _dailyInformation.strChipSpriteName = "3";
                _dailyInformation.strTicketSpriteName = "0";
                _dailyInformation.longRewardValue = 1500000;
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;
                isEmBg = false;
                break;
            case 10:
                _dailyInformation.strChipSpriteName = "03";
                _dailyInformation.strTicketSpriteName = "0";
                _dailyInformation.longRewardValue = 1700000;
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;
                isEmBg = false;
                break;
            case 11:
                _dailyInformation.strChipSpriteName = "4";
                _dailyInformation.strTicketSpriteName = "0";
                _dailyInformation.longRewardValue = 2500000;
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;
                isEmBg = true;
                break;
            case 12:
                _dailyInformation.strChipSpriteName = "003";
                _dailyInformation.strTicketSpriteName = "0";
                _dailyInformation.longRewardValue = 2000000;
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;
                isEmBg = false;
                break;
            case 13:
                _dailyInformation.strChipSpriteName = "4";
                _dailyInformation.strTicketSpriteName = "0";
                _dailyInformation.longRewardValue = 2500000;
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;
                isEmBg = false;
                break;
            case 14:
                _dailyInformation.strChipSpriteName = "0";
                _dailyInformation.strTicketSpriteName = "0";
                _dailyInformation.longRewardValue = 5500000;
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.TICKET;
                _eDouble = DailyInformation.E_Double.NONE;
                isEmBg = true;
                break;
            case 15:
                _dailyInformation.strChipSpriteName = "5";
                _dailyInformation.strTicketSpriteName = "0";
                // Day 15 also fills the static last-reward sprite and value; the sprite name
                // matches the one DrawRewardType builds from suffix "5".
                _lastRewardSprite = "rewardChip_05";
                _dailyInformation.longRewardValue = 10000000;
                _lastRewardValue = 10000000;
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;
                isEmBg = false;
                break;
        }
    }
    #endregion

    
}
