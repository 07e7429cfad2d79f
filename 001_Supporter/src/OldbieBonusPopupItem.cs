/*
 * Drives one slot of a daily reward board whose fixed table covers days 1 to 11. The slot's day
 * number comes from its parent object's name, and a hard-coded row supplies that day's reward
 * amount, reward type, sprite suffix and highlight flag. A caller sets the slot's state through
 * SetData, which loads the row and redraws the labels and icon. DrawReceivedReceived and
 * DrawReceivedReceived2 are called separately to switch the received and today overlays. The TODAY
 * slot and the day 11 row copy their reward value and sprite name into static fields that every
 * instance shares. OnAutoReward sends a daily bonus request and, when the server answers
 * ReturnCode 0, redraws the slot as RECEIVED.
 */
using SimpleJSON;
using UnityEngine;

public class OldbieBonusPopupItem : MonoBehaviour
{
    #region ===== USAGE DATA STRUCT =====
    /// <summary>
    /// Holds one table row filled by setDailyInformation; the sprite names are suffixes appended to
    /// a rewardChip_0 or rewardTicket_0 prefix in DrawRewardType, and longRewardValue is stored at
    /// ten times the amount DrawField displays.
    /// </summary>
    public class DailyInformation 
    {
        public string strChipSpriteName;
        public string strTicketSpriteName;
        public long longRewardValue;
        /// <summary>
        /// NONE marks a later day, RECEIVED a past one and TODAY the current one; TODAY takes the
        /// value 1 because it follows RECEIVED = 0.
        /// </summary>
        public enum E_ReceivedState
        { 
            NONE = -1,
            RECEIVED = 0,
            TODAY,
        }

        /// <summary>
        /// In DrawRewardType, STOP keeps whatever sprite the UISprite already shows and NONE sets
        /// an empty sprite name; the table itself only uses CHIP and TICKET.
        /// </summary>
        public enum E_RewardType
        { 
            NONE = 0,
            CHIP = 1,
            TICKET = 2,
            STOP = 99,
        }
        /// <summary>
        /// DOUBlE makes DrawField write X2 and DrawRewardType shrink the icon to 90%; in the table
        /// only day 7 uses it.
        /// </summary>
        public enum E_Double 
        {
            NONE = 0,
            DOUBlE = 1,
        }
    }
    #endregion

    #region ===== DATA =====
    [Header("-----◈ [ Set On RuntimeScript ]")]
    [SerializeField]
    private DailyInformation.E_ReceivedState _eReceivedState;
    [SerializeField]
    public DailyInformation.E_RewardType _eRewardType;
    [SerializeField]
    public DailyInformation.E_Double _eDouble;

    [Header("-----◈ [ Need Binding ][ Always View ]")]
    [SerializeField]
    private UILabel[] _arrlblDay;
    [SerializeField]
    private UILabel[] _arrlblRewardValue;
    [SerializeField]
    private UILabel[] _arrlblLastReward;
    [SerializeField]
    private UILabel[] _arrlblDouble;
    
    [SerializeField]
    private UISprite _sprRewardType;
    [SerializeField]
    private UISprite _sprComplete;
    [SerializeField]
    private GameObject _goEmBg;
    [SerializeField]
    private GameObject _goDayFinish;


    [Header("-----◈ [ Need Binding ][ Conditionaly View / (E_ReceivedState) ]")]
    [SerializeField]
    private GameObject _goParentReceived;
    [SerializeField]
    private Animation _animReceived;

    [SerializeField]
    private GameObject _goParentToday;
    [SerializeField]
    private GameObject _goParentAfter;

    #region ----- Field -----
    /// <summary>
    /// Per-instance table row, refilled on every SetData call; a day outside 1 to 11 keeps whatever
    /// values it held before.
    /// </summary>
    private DailyInformation _dailyInformation = new DailyInformation();
    #endregion

    #region ----- In Time : Chache Data Variable -----
    //갱신용 변수
    public static bool _todayChip = true;
    /// <summary>
    /// These statics are shared by all slots: the TODAY slot writes its undivided reward value and
    /// chip-or-ticket flag in DrawReceivedReceived and its sprite name in DrawRewardType, so the
    /// last TODAY slot drawn sets them.
    /// </summary>
    public static long _todayRewardValue = 0;
    public static string _todayRewardSprite = null;
    private bool isReceivedNow = false;

    /// <summary>
    /// Written only by the day 11 row of setDailyInformation.
    /// </summary>
    public static string _lastRewardSprite = null;
    public static long _lastRewardValue = 0;

    private GameObject goBase;
    #endregion

    /// <summary>
    /// One-based day number; stays zero until SetData parses the parent name.
    /// </summary>
    private int getDay = 0;
    private bool isEmBg = false;
    /// <summary>
    /// Zero means the check mark's original size has not been recorded yet.
    /// </summary>
    private int _completeBaseWidth = 0;
    private int _completeBaseHeight = 0;

    #endregion

    #region ===== TARGET DATA NEEDING API =====
    /// <summary>
    /// The parent object's name must parse as an integer or int.Parse throws; a parent named 3
    /// gives day 4. The row is loaded first because DrawField and DrawRewardType read it, and the
    /// caller's state is stored afterwards because setDailyInformation resets the state to NONE.
    /// </summary>
    public void SetData(DailyInformation.E_ReceivedState __eReceivedState)
    {
        getDay = int.Parse(gameObject.transform.parent.name)+1;
        setDailyInformation();

        if (_eReceivedState == DailyInformation.E_ReceivedState.TODAY && __eReceivedState == DailyInformation.E_ReceivedState.RECEIVED) {
            isReceivedNow = true;
        }

        _eReceivedState = __eReceivedState;

        DrawField();
    }
    #endregion

    #region ===== BUTTON EVENT =====
    /// <summary>
    /// Resets the state and reward type to NONE and drops goBase; _eDouble, the table row, getDay
    /// and the static caches are left as they are.
    /// </summary>
    public void Clear()
    {
        goBase = null;

        _eReceivedState = DailyInformation.E_ReceivedState.NONE;
        _eRewardType = DailyInformation.E_RewardType.NONE;
    }
    #endregion

    #region  ----- Other -----

    public void OnAutoReward() {
        // CheckType is sent as 1 on every call, and USN is GlobalData.g_iMyUserNo.
        string strStringPost = string.Format("USN={0}&CheckType={1}", GlobalData.g_iMyUserNo, 1);
        string apiUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_DailyBonus, strStringPost);
        // The request completes later; the result arrives in OnSuccessDailyBonusReward or
        // OnFailedDailyBonusReward, so nothing is redrawn here.
        DownManager.AddDelegateCallback(EDownManagerType.API, apiUrl, false, OnSuccessDailyBonusReward, OnFailedDailyBonusReward);
    }

    public void OnSuccessDailyBonusReward(CDownManagerItem __json)
    {
        // The response body is expected as a string in objDownloaded.
        string strReceiveBuff = __json.objDownloaded as string;
        Debug.Log(string.Format("CBApiDailyBonus => {0}", strReceiveBuff));

        JSONNode json = JSONNode.Parse(strReceiveBuff);
        // A null parse result is handed to the failure handler, which only logs.
        if (json == null) {
            Debug.LogError("failed func self call");
            OnFailedDailyBonusReward(__json);
            return;
        }

        int __iResult = json["ReturnCode"].AsInt;
        // Only ReturnCode 0 counts as success: it clears GlobalData._isRewardToday, redraws this
        // slot as RECEIVED through SetData and plays the collect sound. Any other code is only
        // logged, and the slot stays as it was.
        if (__iResult == 0)
        {
            GlobalData._isRewardToday = false;
            SetData(DailyInformation.E_ReceivedState.RECEIVED);
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BONUS_COLLECT, 0, 0);
        }
        else 
        {
            Debug.LogError("is wrong step, OnSuccessDailyBonusReward." + "node_Code: " + __iResult);
        }
    }

    private void OnFailedDailyBonusReward(CDownManagerItem __json)
    {
        Debug.LogError("dailybonus reward failed.");
    }
    #endregion

    /// <summary>
    /// Fills the text labels from the table row, then draws the icon; each label array is skipped
    /// when null, but _goDayFinish must be bound.
    /// </summary>
    private void DrawField()
    {
        // Every day except the one equal to OldbieBonusPopup.numItemOldbieBonus shows its day
        // number; that final day shows the last-reward text formatted with 10 and turns on the
        // finish overlay.
        if (getDay != OldbieBonusPopup.numItemOldbieBonus) {
            if (_arrlblDay != null) {
                for (int i = 0; i < _arrlblDay.Length; ++i) {
                    _arrlblDay[i].text = string.Format(StringPack.GetString("STRING_DAILYBONUS_N_DAY"), getDay);
                }
            }
            _goDayFinish.SetActive(false);
        } else {
            if (_arrlblLastReward != null) {
                for (int i = 0; i < _arrlblLastReward.Length; ++i) {
                    _arrlblLastReward[i].text = string.Format(StringPack.GetString("STRING_CHECK_BONUS"), 10);
                }
            }
            _goDayFinish.SetActive(true);
        }
        
        // X2 is only ever written, never cleared, so on a day that is not doubled these labels
        // keep any earlier text.
        if (_eDouble == DailyInformation.E_Double.DOUBlE) {
            if (_arrlblDouble != null) {
                for (int i = 0; i < _arrlblDouble.Length; ++i) {
                    _arrlblDouble[i].text = string.Format("X2");
                }
            }
        }

        if (_arrlblRewardValue != null) {
            string strText = null;
            if (_eRewardType == OldbieBonusPopupItem.DailyInformation.E_RewardType.TICKET) {
                // Amounts are divided by ten with integer division before formatting. Day 3 stores
                // 550000 and passes 55000 to ToStringMoney, followed by the two ticket strings;
                // day 1 passes 20000.
                strText = string.Format("{0} {1} {2}", GameManager.Instance.ToStringMoney(_dailyInformation.longRewardValue / 10, Define.eMoneyType.MONEY_DEFAULT, true, false, true), StringPack.GetString("STRING_BUYIN_U"), StringPack.GetString("STRING_TICKET_U"));
            }
            else {
                strText = string.Format("{0}", GameManager.Instance.ToStringMoney(_dailyInformation.longRewardValue / 10, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
            }

            for (int i = 0; i < _arrlblRewardValue.Length; ++i) {
                _arrlblRewardValue[i].text = strText;
            }
            
        }

        DrawRewardType();
    }

    #region ----- DRAW -----

    /// <summary>
    /// Switches the overlays for the stored state. For the TODAY slot, it also copies the undivided
    /// reward value into _todayRewardValue and sets _todayChip to false for tickets and true for
    /// everything else. The branches differ only in that, when GlobalData._isRewardEventToday is
    /// false, the received overlay is hidden first; NONE changes no overlay beyond that.
    /// </summary>
    public void DrawReceivedReceived()
    {
        bool onServerDayCheck = GlobalData._isRewardEventToday;
        
        if (!onServerDayCheck)
        {
            if (null != _goParentReceived) { _goParentReceived.SetActive(false); }
            switch (_eReceivedState)
            {
                case DailyInformation.E_ReceivedState.NONE:
                    break;
                case DailyInformation.E_ReceivedState.RECEIVED:
                    if (null != _goParentReceived) { _goParentReceived.SetActive(true); }                    
                    break;
                case DailyInformation.E_ReceivedState.TODAY:
                    if (null != _goParentToday) { _goParentToday.SetActive(true); }

                    // Stored undivided, so day 7 stores 1100000 here while its label shows 110000.
                    _todayRewardValue = _dailyInformation.longRewardValue;

                    if (_eRewardType == OldbieBonusPopupItem.DailyInformation.E_RewardType.TICKET) {
                        _todayChip = false;
                    }
                    else {
                        _todayChip = true;
                    }
                    break;
            }
        }
        else 
        {
            switch (_eReceivedState) 
            {
                case DailyInformation.E_ReceivedState.RECEIVED:
                    if (null != _goParentReceived) { _goParentReceived.SetActive(true); }
                    break;
                case DailyInformation.E_ReceivedState.TODAY:
                    if (null != _goParentToday) { _goParentToday.SetActive(true); }

                    _todayRewardValue = _dailyInformation.longRewardValue;

                    if (_eRewardType == OldbieBonusPopupItem.DailyInformation.E_RewardType.TICKET)
                    {
                        _todayChip = false;
                    }
                    else
                    {
                        _todayChip = true;
                    }
                    break;
                case DailyInformation.E_ReceivedState.NONE:
                    break;
            }
        }
    }

    /// <summary>
    /// Plays the collect step on one slot. A RECEIVED slot gets its received overlay turned on, and
    /// a TODAY slot gets the received overlay on and the today overlay off. Only when
    /// GlobalData._isRewardEventToday is false does the TODAY case also play _animReceived and the
    /// collect sound.
    /// </summary>
    public void DrawReceivedReceived2()
    {
        bool onServerDayCheck = GlobalData._isRewardEventToday;

        if (!onServerDayCheck)
        {
            switch (_eReceivedState)
            {
                case DailyInformation.E_ReceivedState.NONE:
                    break;
                case DailyInformation.E_ReceivedState.RECEIVED:
                    if (null != _goParentReceived) { _goParentReceived.SetActive(true); }
                    break;
                case DailyInformation.E_ReceivedState.TODAY:
                    if (null != _goParentToday) { _goParentReceived.SetActive(true); }
                    _animReceived.Play();
                    Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BONUS_COLLECT, 0, 0);
                    _goParentToday.SetActive(false);
                    break;
            }
        }
        else
        {
            switch (_eReceivedState)
            {
                case DailyInformation.E_ReceivedState.RECEIVED:
                    if (null != _goParentReceived) { _goParentReceived.SetActive(true); }
                    break;
                case DailyInformation.E_ReceivedState.TODAY:
                    if (null != _goParentToday) { _goParentReceived.SetActive(true); }
                    _goParentToday.SetActive(false);
                    break;
                case DailyInformation.E_ReceivedState.NONE:
                    break;
            }
        }
    }

    /// <summary>
    /// Hides the today overlay and, only in the TODAY state, turns on the received overlay;
    /// RECEIVED and NONE change nothing else.
    /// </summary>
    public void DrawReceivedToday()
    {
        if (null != _goParentToday) { _goParentToday.SetActive(false); }
        
        switch (_eReceivedState) {
            case DailyInformation.E_ReceivedState.NONE:
                break;
            case DailyInformation.E_ReceivedState.RECEIVED:
                break;
            case DailyInformation.E_ReceivedState.TODAY:
                if (null != _goParentToday) { _goParentReceived.SetActive(true); }
                break;
        }
    }
    #endregion

    /// <summary>
    /// Chooses and sizes the reward icon; nothing happens unless both _sprRewardType and _goEmBg
    /// are bound.
    /// </summary>
    private void DrawRewardType()
    {
        if (null == _sprRewardType) { return; }

        if (null == _goEmBg) { return; }

        // isEmBg comes from the table row and is true for days 4, 7 and 10.
        if (isEmBg) {
            _goEmBg.SetActive(true);
        }
        else {
            _goEmBg.SetActive(false);
        }
        
        string strPrefix_chip = "rewardChip_0{0}";
        string strPrefix_ticket = "rewardTicket_0{0}";

        string spriteName = string.Empty;

        switch (_eRewardType) {
            case DailyInformation.E_RewardType.CHIP:
                spriteName = _sprRewardType.spriteName;
                // The suffix follows the prefix's own 0: day 2's "1" gives rewardChip_01 and day
                // 4's "002" gives rewardChip_0002.
                spriteName = string.Format(strPrefix_chip, _dailyInformation.strChipSpriteName);
                // Only the TODAY slot publishes its sprite name to the shared static.
                if (_eReceivedState == DailyInformation.E_ReceivedState.TODAY) {
                    _todayRewardSprite = spriteName;
                }
                break;
            case DailyInformation.E_RewardType.TICKET:
                spriteName = _sprRewardType.spriteName;
                spriteName = string.Format(strPrefix_ticket, _dailyInformation.strTicketSpriteName);
                if (_eReceivedState == DailyInformation.E_ReceivedState.TODAY) {
                    _todayRewardSprite = spriteName;
                }
                break;
            case DailyInformation.E_RewardType.STOP:
                // STOP reassigns the sprite's current name, so the icon stays the same; NONE
                // leaves the name empty.
                spriteName = _sprRewardType.spriteName;
                break;
            case DailyInformation.E_RewardType.NONE:
                break;
        }
        

        _sprRewardType.spriteName = spriteName;
        // MakePixelPerfect resets a simple sprite to its native size, so the scaling below starts
        // from that size on every draw instead of compounding.
        _sprRewardType.MakePixelPerfect();
        
        //이모티콘 스프라이트 사이즈 조절
        if(_eRewardType != DailyInformation.E_RewardType.TICKET)
        {
            // Integer scaling: a 100x80 chip icon becomes 70x56, while ticket icons keep full size
            // before the X2 step.
            _sprRewardType.width = _sprRewardType.width * 7 / 10;
            _sprRewardType.height = _sprRewardType.height * 7 / 10;
        }

        if (_eDouble == DailyInformation.E_Double.DOUBlE)
        {
            // Applied after the 70% step, so a doubled chip would go from 100 to 70 and then to
            // 63. Day 7, the only doubled day, is a ticket and goes from 100 to 90.
            _sprRewardType.width = _sprRewardType.width * 9 / 10;
            _sprRewardType.height = _sprRewardType.height * 9 / 10;
        }

        //check 스프라이트 조절
        if (_eReceivedState == DailyInformation.E_ReceivedState.RECEIVED || _eReceivedState == DailyInformation.E_ReceivedState.TODAY) {

            // The check mark is scaled to 140% of its size at first draw of a RECEIVED or TODAY
            // slot, so repeated draws keep the same size.
            if (_completeBaseWidth == 0) { _completeBaseWidth = _sprComplete.width; _completeBaseHeight = _sprComplete.height; }
            // A recorded 40x30 base yields 56x42; NONE slots keep whatever size the check mark
            // already has.
            _sprComplete.width = _completeBaseWidth * 14/10;
            _sprComplete.height = _completeBaseHeight * 14 / 10;
        }
    }

    #region ----- BOARD INFORMATION SETTER -----
    /// <summary>
    /// Loads the fixed row for getDay and resets the state to NONE; a getDay outside 1 to 11
    /// matches no case and leaves every field as before.
    /// </summary>
    private void setDailyInformation()
    {
        switch (getDay)
        {
            case 1: 
                _dailyInformation.strChipSpriteName = "0";
                _dailyInformation.strTicketSpriteName= "0";
                
                _dailyInformation.longRewardValue = 200000;
                
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;

                isEmBg = false;
                break;

            case 2:  
                _dailyInformation.strChipSpriteName = "1";
                _dailyInformation.strTicketSpriteName = "0";
                
                _dailyInformation.longRewardValue = 300000;
                
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;

                isEmBg = false;
                break;

            case 3:
                _dailyInformation.strChipSpriteName = "0";
                _dailyInformation.strTicketSpriteName = "0";

                _dailyInformation.longRewardValue = 550000;
                
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.TICKET;
                _eDouble = DailyInformation.E_Double.NONE;

                isEmBg = false;
                break;

            case 4:  
                _dailyInformation.strChipSpriteName = "002";
                _dailyInformation.strTicketSpriteName = "0";
                
                _dailyInformation.longRewardValue = 1000000;

                
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;

                isEmBg = true;
                break;

            case 5:  
                _dailyInformation.strChipSpriteName = "2";
                _dailyInformation.strTicketSpriteName = "0";
                
                _dailyInformation.longRewardValue = 700000;
                
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;
                
                isEmBg = false;
                break;

            case 6:  
                _dailyInformation.strChipSpriteName = "02";
                _dailyInformation.strTicketSpriteName = "0";
                
                _dailyInformation.longRewardValue = 900000;
                
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;

                isEmBg = false;
                break;

            case 7:  
                _dailyInformation.strChipSpriteName = "0";
                _dailyInformation.strTicketSpriteName = "0";
                
                _dailyInformation.longRewardValue = 1100000;
                
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.TICKET;
                _eDouble = DailyInformation.E_Double.DOUBlE;
                
                isEmBg = true;
                break;

            case 8:  
                _dailyInformation.strChipSpriteName = "3";
                _dailyInformation.strTicketSpriteName = "0";
                
                _dailyInformation.longRewardValue = 1500000;
                
                // This row sets no _eDouble value, so the slot keeps the value it already had.
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                
                isEmBg = false;
                break;

            case 9:  
                _dailyInformation.strChipSpriteName = "03";
                _dailyInformation.strTicketSpriteName = "0";
                
                _dailyInformation.longRewardValue = 1700000;
                
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;
                
                isEmBg = false;
                break;

            case 10:  
                _dailyInformation.strChipSpriteName = "04";
                _dailyInformation.strTicketSpriteName = "0";
                
                _dailyInformation.longRewardValue = 3000000;
                
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.CHIP;
                _eDouble = DailyInformation.E_Double.NONE;

                isEmBg = true;
                break;
            case 11:
                _dailyInformation.strChipSpriteName = "0";
                _dailyInformation.strTicketSpriteName = "0";

                // Day 11 also fills the shared last-reward statics, using the same undivided value
                // as its own row.
                _lastRewardSprite = "rewardTicket_00";
                
                _dailyInformation.longRewardValue = 5500000;
                _lastRewardValue = 5500000;
                
                _eReceivedState = DailyInformation.E_ReceivedState.NONE;
                _eRewardType = DailyInformation.E_RewardType.TICKET;
                _eDouble = DailyInformation.E_Double.NONE;

                isEmBg = false;
                break;
        }
    }
    #endregion

}
