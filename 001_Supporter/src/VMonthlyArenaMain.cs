/*
 * Drives the monthly arena main view. It fills in the player's grade, ranks, points, daily-point
 * gauge, prize pool, reward box and the current arena game, and keeps two countdowns ticking.
 * Start hides the data-bound widgets, binds the buttons to MonthlyArenaPopup handlers, adds a
 * loading indicator and sends the arena-info and user-info requests. SetData later reads both
 * packets from PacketData, fills the labels and restarts the once-per-second IERemainTime
 * coroutine. The enter-button state is shared through MonthlyArena.Process.Instance._eEnterButton,
 * and EventManager money and reward-off events update the button and the reward box after that.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using syviTia;

using UnityEngine;

using MonthlyArena;
using MonthlyArena.Data;
using DEF = Define;

public class VMonthlyArenaMain : MonoBehaviour, IEventProcess
{
    #region PopupReferences
    /// <summary>
    /// Supplies every button handler. It stays null when the popup object has no MonthlyArenaPopup,
    /// and then OnEnable and OnDisable skip binding and unbinding.
    /// </summary>
    private MonthlyArenaPopup           _MonthlyPopup = null;
    #endregion

    #region GUI
    [Header("MyInfo")]
    private UITexture                   _texAvatar;

    private UILabel                     _lblRank;
    private UISprite                    _sprGrade;
    private UISprite                    _sprUserBox;
    private UILabel                     _lblNickName;

    private UILabel                     _lblTotalRank;
    private UILabel                     _lblAccumulatePoint;
    private UILabel                     _lblDailyRank;
    private UILabel                     _lblDailyPoint;

    private UISprite                    _sprGauge;
    private UISprite                    _sprGaugeArrow;
    /// <summary>
    /// Stage threshold labels under the gauge, in child order. Each text must parse as a long,
    /// because UpdatePointState reads it as the point value that lights the stage.
    /// </summary>
    private UILabel[]                   _lblStagePoint;

    private UIButton                    _btnGetReward;
    private UIButton                    _btnRank;
    private UIButton                    _btnRewardInfo;
    private UIButton                    _btnRule;

    private GameObject                  _sprBoxEmpty;
    private GameObject                  _sprBoxReward;

    [Header("TotalPrize")]
    private UILabel                     _lblPrize;
    private UILabel                     _lblRemainTime;

    [Header("GameInfo")]
    private GameObject                  _objGameInfo;
    private GameObject                  _objNoGameInfo;

    private UILabel                     _lblGameKind;
    private UILabel                     _lblRemainStartTime;
    private UILabel                     _lblPlayTime;
    private UILabel                     _lblUserCnt;
    private UILabel                     _lblBlind;
    private UILabel                     _lblBuyin;

    private UIEventTrigger              _btnEnter;
    private UILabel                     _lblEnterBtn;

    private UIEventTrigger              _btnClose;
    #endregion

    #region Variable
    /// <summary>
    /// Used to clamp negative spans so that countdown labels stop at 00:00:00 instead of going
    /// negative.
    /// </summary>
    private System.TimeSpan             _spZeroTime                     = new System.TimeSpan(0);
    /// <summary>
    /// Compared against DateTime.UtcNow every second in UpdateTimeProcess; once it has passed, the
    /// arena view closes itself.
    /// </summary>
    private DateTime                    _dtRemainTime;          //최고금액 UTC 시간
    private TimeSpan                    _tsRemainStartTime;
    private TimeSpan                    _tsRemainEndTime;

    public enum E_GAME_INFO_REMAIN
    {
        NONE,
        REMAIN_STARTTIME,
        REMAIN_ENDTIME,
    }
    /// <summary>
    /// Set by RemainStartTime to the countdown it last showed: the start countdown while it is
    /// still positive, the end countdown after that.
    /// </summary>
    private E_GAME_INFO_REMAIN          _eGameInfo_RemainTime;
    #endregion
    
    #region POINT_BAND
    /// <summary>
    /// Stage labels at or below the current daily point use COLOR_POINT_ON; higher stages use
    /// COLOR_POINT_OFF.
    /// </summary>
    private Color COLOR_POINT_OFF = NGUIMath.HexToColor(0x7E7E7EFFu);
    private Color COLOR_POINT_ON  = NGUIMath.HexToColor(0xC49737FFu); 
    #endregion

    #region OptionalCheck
    private GameObject _trDefaultInfo;
    #endregion

    /// <summary>
    /// InitUI must run first because InitEvent binds events on the widgets it finds. The data
    /// widgets stay hidden until SetData calls ResponseUI_ON.
    /// </summary>
    private void Start()
    {
        InitUI();
        InitEvent();

        PopupManager.Instance.AddLoading();
        SendPacketManager.Send_LMCS_MonthlyArenaInfoReq();
        SendPacketManager.Send_LMCS_MonthlyArenaUserInfoReq();
    }

    void InitUI()
    {
        var tr = transform;
        Util.SafeFindComponent(ref _texAvatar,  tr, "trMyInfo/trMyPhoto/textAvatar");

        Util.SafeFindComponent(ref _lblRank,    tr, "trMyInfo/trMyPhoto/sprGrade/lblGrade");
        Util.SafeFindComponent(ref _sprGrade,   tr, "trMyInfo/trMyPhoto/sprGrade");
        Util.SafeFindComponent(ref _sprUserBox, tr, "trMyInfo/trMyPhoto/sprBG");
        Util.SafeFindComponent(ref _lblNickName, tr, "trMyInfo/trDefaultInfo/sprLineNickName/lblNickName");

        Util.SafeFindComponent(ref _lblTotalRank, tr, "trMyInfo/trDefaultInfo/lblTotalRankValue");
        Util.SafeFindComponent(ref _lblAccumulatePoint, tr, "trMyInfo/trDefaultInfo/lblTotalPointValue");
        Util.SafeFindComponent(ref _lblDailyRank, tr, "trMyInfo/trDaily/lblDailyRank");
        Util.SafeFindComponent(ref _lblDailyPoint, tr, "trMyInfo/trDaily/lblDailyPoint");

        Util.SafeFindComponent(ref _sprGauge, tr, "trMyInfo/trGauge/Gauge/sprGuage");
        Util.SafeFindComponent(ref _sprGaugeArrow, tr, "trMyInfo/trGauge/trArrow/sprArrow");
        var gauge = Util.FindTransform(tr, "trMyInfo/trGauge/trLabel");
        _lblStagePoint = gauge.GetComponentsInChildren<UILabel>();

        Util.SafeFindComponent(ref _lblPrize, tr, "trTotalPrize/lblTotalPrizeValue");
        Util.SafeFindComponent(ref _lblRemainTime, tr, "trTotalPrize/lblRemainTime");

        Util.SafeFindGameObject(ref _objGameInfo, tr, "trGameInfo/trLabel");
        Util.SafeFindGameObject(ref _objNoGameInfo, tr, "trGameInfo/trNoData");
        Util.SafeFindComponent(ref _lblGameKind, tr, "trGameInfo/trLabel/lblGameKind");
        Util.SafeFindComponent(ref _lblRemainStartTime, tr, "trGameInfo/trLabel/lblRemainStartTime");
        Util.SafeFindComponent(ref _lblPlayTime, tr, "trGameInfo/trLabel/lblPlayTime");
        Util.SafeFindComponent(ref _lblUserCnt, tr, "trGameInfo/trLabel/lblUserCnt");
        Util.SafeFindComponent(ref _lblBlind, tr, "trGameInfo/trLabel/lblBlind");
        Util.SafeFindComponent(ref _lblBuyin, tr, "trGameInfo/trLabel/lblBuyin");
        
        Util.SafeFindComponent(ref _btnGetReward, tr, "trMyInfo/btnReceiveReward");
        Util.SafeFindComponent(ref _btnRank,      tr, "trMyInfo/trButton/btnRank");
        Util.SafeFindComponent(ref _btnRewardInfo,tr, "trMyInfo/trButton/btnInfo");
        Util.SafeFindComponent(ref _btnRule,      tr, "trMyInfo/trButton/btnRule");
        Util.SafeFindGameObject(ref _sprBoxEmpty, tr, "trMyInfo/btnReceiveReward/sprBox");
        Util.SafeFindGameObject(ref _sprBoxReward,tr, "trMyInfo/btnReceiveReward/sprBox_reward");

        Util.SafeFindComponent(ref _btnEnter,   tr, "btnPlayNow");
        Util.SafeFindComponent(ref _lblEnterBtn,   tr, "btnPlayNow/lblName");
        Util.SafeFindComponent(ref _btnClose,   tr, "btnClose");
        Util.SafeFindGameObject(ref _trDefaultInfo, tr, "trMyInfo/trDefaultInfo");

        // Hides the widgets that would otherwise show empty or stale values until the server data
        // arrives.
        InitUI_OFF();
    }
    /// <summary>
    /// Must list the same widgets that ResponseUI_ON turns back on, so that the two stay
    /// symmetrical.
    /// </summary>
    void InitUI_OFF()
    {
        Util.SafeOnOffGameObject(_trDefaultInfo, false);
        Util.SafeOnOffGameObject(_sprGrade.gameObject, false);
        Util.SafeOnOffGameObject(_lblDailyRank.gameObject, false);
        Util.SafeOnOffGameObject(_lblDailyPoint.gameObject, false);
        Util.SafeOnOffGameObject(_sprGauge.gameObject, false);
        Util.SafeOnOffGameObject(_sprGaugeArrow.gameObject, false);
        Util.SafeOnOffGameObject(_lblPrize.gameObject, false);
        Util.SafeOnOffGameObject(_lblRemainTime.gameObject, false);
    }
    void ResponseUI_ON()
    {
        Util.SafeOnOffGameObject(_trDefaultInfo, true);
        Util.SafeOnOffGameObject(_sprGrade.gameObject, true);
        Util.SafeOnOffGameObject(_lblDailyRank.gameObject, true);
        Util.SafeOnOffGameObject(_lblDailyPoint.gameObject, true);
        Util.SafeOnOffGameObject(_sprGauge.gameObject, true);
        Util.SafeOnOffGameObject(_sprGaugeArrow.gameObject, true);
        Util.SafeOnOffGameObject(_lblPrize.gameObject, true);
        Util.SafeOnOffGameObject(_lblRemainTime.gameObject, true);
    }

    void InitEvent()
    {
        // OnEnable calls this again only after _MonthlyPopup has been set. Unity runs OnEnable
        // before Start, so the first binding happens once, here from Start, and each later
        // re-enable rebinds what OnDisable removed.
        _MonthlyPopup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.MONTHLY_ARENA_POPUP).GetComponent<MonthlyArenaPopup>();
        if (_MonthlyPopup == null)
            return;

        EventDelegate.Add(_btnGetReward.onClick,    _MonthlyPopup.OnClick_GetReward);
        EventDelegate.Add(_btnRank.onClick,         _MonthlyPopup.OnClick_Rank);
        EventDelegate.Add(_btnRewardInfo.onClick,   _MonthlyPopup.OnClick_RewardInfo);
        EventDelegate.Add(_btnRule.onClick,         _MonthlyPopup.OnClick_Rule);
        EventDelegate.Add(_btnEnter.onPress,        _MonthlyPopup.OnClick_PlayNow);
        EventDelegate.Add(_btnClose.onPress,        _MonthlyPopup.OnClick_Close);
    }

    #region PrizeBox
    /// <summary>
    /// Shows the reward box when any of the five daily-point steps has state 1, and the empty box
    /// otherwise. With steps [0,2,1,0,0], i=0 and i=1 set the empty box, then i=2 switches to the
    /// reward box and the loop stops. With all zeros, the empty box stays.
    /// </summary>
    void InitBoxReward(LMSC_MonthlyArenaUserInfoRes _dataUserInfo)
    {
        byte[] arrPrizeState = new byte[5];
        arrPrizeState[0] = _dataUserInfo.bDayPointPrizeStep1;
        arrPrizeState[1] = _dataUserInfo.bDayPointPrizeStep2;
        arrPrizeState[2] = _dataUserInfo.bDayPointPrizeStep3;
        arrPrizeState[3] = _dataUserInfo.bDayPointPrizeStep4;
        arrPrizeState[4] = _dataUserInfo.bDayPointPrizeStep5;
        for(int i=0; i< 5; i++)
        {
            if(arrPrizeState[i] == 1)
            {
                _sprBoxReward.SetActive(true);
                _sprBoxEmpty.SetActive(false);
                break;
            }
            else
            {
                _sprBoxEmpty.SetActive(true);
                _sprBoxReward.SetActive(false);
            }
        }
    }
    #endregion

    #region TestCode
    void TestCode()
    {
        SetDailyPoint(50000L);
        SetUntilPrizeRemainTime(1000*60*5);     //5분뒤
    }
    #endregion

    /// <summary>
    /// Fills the whole view from the cached arena-info and user-info packets. Any exception inside
    /// is caught, shown as a toast and logged, so a bad packet does not stop the view.
    /// </summary>
    public void SetData()
    {
        try 
        {
            // Called before any data is read, so the widgets become visible even when a later step
            // throws.
            ResponseUI_ON();
            var packetData = DataHelper.Instance().FindOrCreateNew<PacketData>();
            var dataUserInfo = packetData.PopPacket_UserInfoData();
            var dataArenaInfo = packetData.PopPacket_ArenaInfoData();

            Singleton<AvatarManager>.Instance.EnqueueReadyAvata(GlobalData.g_iMyUserNo, _texAvatar);
            SetGrade(dataUserInfo.nPreMonthlyRank);
            SetNickName(GlobalData.g_strNickName);
            SetTotalRank(dataUserInfo.nMonthlyRanking);
            SetTotalPoint(dataUserInfo.n64MonthlyWinPoint);
            SetDailyRank(dataUserInfo.nDayRanking);
            SetDailyPoint(dataUserInfo.n64DayWinPoint);
            SetTotalPrize(dataArenaInfo.n64DailyTotalPrize);
            SetUntilPrizeRemainTime(dataArenaInfo.dwEndRemainTime);
            InitBoxReward(dataUserInfo);

            // A null table option means no arena game is available. The no-data panel is shown,
            // and a fee of 0 disables the enter button.
            TableOption tableOption = DataHelper.Instance().Find<TableOptions>().Find(dataArenaInfo.wTableOptionNo);
            if (tableOption != null)
            {
                _objGameInfo.SetActive(true);
                _objNoGameInfo.SetActive(false);

                // For ante arenas the buy-in is the table money. For the others it is seed × 2 ×
                // 40, so a seed of 500 gives 40,000.
                long buyin = 0;
                if (MonthlyArena.DEF.IsArena_Ante(tableOption.bSINo))
                    buyin = tableOption.n64TableMoney;
                else
                    buyin = tableOption.n64SeedMoney * 2 * 40;
                SetBuyin(buyin);
                SetBlind(tableOption.n64SeedMoney, tableOption.bSINo);
                SetEnterButton(tableOption.n64EnterFee);
                SetGameKind(dataArenaInfo.bSINo);
                SetRemainStartTime(dataArenaInfo.dwStartRemainTime, dataArenaInfo.dwEndRemainTime);
                SetPlayTime(dataArenaInfo.wRunningMinutes);
                SetUserCnt(dataArenaInfo.nPlayerCount);
            }
            else
            {
                _objGameInfo.SetActive(false);
                _objNoGameInfo.SetActive(true);
                SetEnterButton(0);
            }

            // The coroutine is stopped by name before it is started again, so repeated SetData
            // calls leave a single one-second ticker running.
            StopCoroutine("IERemainTime");
            StartCoroutine("IERemainTime");
        }
        catch(Exception ex)
        {
            Singleton<ToastPopup>.Instance.toastMessage("VMonthlyArenaMain::SetData Error", ToastPopup.ePos.ePos_Center);
            Debug.LogError("VMonthlyArenaMain::SetData Error Message:"+ex.Message+"\n path:"+ex.StackTrace);
        }
        
    }
    /// <summary>
    /// Returns seed × 80 whatever the game kind, so a seed of 500 gives 40,000.
    /// </summary>
    long GetBuyinDefault(byte bGameKind, long lSeedMoney)
    {
        long buyin = 0;
        if(bGameKind == 21)
        {
            buyin = lSeedMoney * 2 * 40;
        }
        else
        {
            buyin = lSeedMoney * 2 * 40;
        }

        return buyin;
    }

    /// <summary>
    /// Runs on Evt_UpdateMoney. It re-checks the cached table option's enter fee against the
    /// player's new money, and each lookup is null-guarded so that missing data simply disables the
    /// button.
    /// </summary>
    void ChangeUserChip()
    {
        LMSC_MonthlyArenaInfoRes dataArenaInfo = DataHelper.Instance().FindOrCreateNew<PacketData>().PopPacket_ArenaInfoData();

        TableOption tableOption = null;
        TableOptions tableOptions = DataHelper.Instance().Find<TableOptions>();
        if (dataArenaInfo != null && tableOptions != null )
            tableOption = tableOptions.Find(dataArenaInfo.wTableOptionNo);

        if ( tableOption != null )
        {
            SetEnterButton(tableOption.n64EnterFee);
        }
        else
        {
            SetEnterButton(0);
        }
    }

    /// <summary>
    /// Maps the previous month's rank to a grade. A NONE grade blanks the rank number and uses the
    /// default frame, while any other grade shows the rank and its matching mark and frame sprites.
    /// </summary>
    void SetGrade(int iGrade)
    {
        MonthlyArena.DEF.eGrade grade = MonthlyArena.DEF.Get_GradeByRank(iGrade);

        if (grade == MonthlyArena.DEF.eGrade.NONE)
        {
            _lblRank.text = "";
            _sprGrade.spriteName = MonthlyArena.DEF.Get_SpriteName_Mark(grade);
            _sprUserBox.spriteName = "default_frame";
            return;
        }
        

        _lblRank.text = iGrade.ToString();
        _sprGrade.spriteName = MonthlyArena.DEF.Get_SpriteName_Mark(grade);
        _sprUserBox.spriteName = MonthlyArena.DEF.Get_SpriteName_UserBox(grade);
    }

    /// <summary>
    /// Sets the button from the enter fee. A fee of 0 disables it. A fee above account plus play
    /// money shows the shop label, so a fee of 1,000 with 800 total gives SHOP. Otherwise the
    /// button reads play now.
    /// </summary>
    void SetEnterButton(long n64TableMoney)
    {
        long n64TotalMoney = GlobalData.GetDBLoginInfo().n64TotalAccount + GlobalData.GetDBLoginInfo().n64TotalPlayMoney;

        if(n64TableMoney == 0)
        {
            SetEnableEnterButton(false);
            EnterButtonLabel(MonthlyArena.Process.E_ENTER_BTN.DISABLE);
        }
        else
        {
            // SetEnableEnterButton writes ENABLE first, and EnterButtonLabel then overwrites the
            // shared state with SHOP or ENABLE, so the call order decides the final value.
            SetEnableEnterButton(true);
            if(n64TotalMoney < n64TableMoney)
            {
                EnterButtonLabel(MonthlyArena.Process.E_ENTER_BTN.SHOP);
            }
            else
            {
                EnterButtonLabel(MonthlyArena.Process.E_ENTER_BTN.ENABLE);
            }
        }
        
    }
    /// <summary>
    /// Records the state in MonthlyArena.Process.Instance before changing the label. DISABLE and
    /// ENABLE share the same play-now text, and only SHOP changes the wording.
    /// </summary>
    void EnterButtonLabel(MonthlyArena.Process.E_ENTER_BTN eBtn)
    {
        MonthlyArena.Process.Instance._eEnterButton = eBtn;
        switch(eBtn)
        {
            default:                                                break;
            case MonthlyArena.Process.E_ENTER_BTN.DISABLE:          _lblEnterBtn.text = StringPack.GetString("STRING_LOBBY_ROOMLIST_BUTTON_PLAYNOW");    break;
            case MonthlyArena.Process.E_ENTER_BTN.ENABLE:           _lblEnterBtn.text = StringPack.GetString("STRING_LOBBY_ROOMLIST_BUTTON_PLAYNOW");    break;
            case MonthlyArena.Process.E_ENTER_BTN.SHOP:             _lblEnterBtn.text = StringPack.GetString("STRING_LOBBY_GETCHIP_TOPLAY");    break;
        }
    }
    void SetEnableEnterButton(bool isEnable)
    {
        if (isEnable)
            MonthlyArena.Process.Instance._eEnterButton = MonthlyArena.Process.E_ENTER_BTN.ENABLE;
        else
            MonthlyArena.Process.Instance._eEnterButton = MonthlyArena.Process.E_ENTER_BTN.DISABLE;

        // Requires a BoxCollider on the enter button. Turning it off blocks presses, and every
        // child widget turns gray to match.
        _btnEnter.gameObject.GetComponent<BoxCollider>().enabled = isEnable;
        UIWidget[] uiWidget = _btnEnter.gameObject.GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < uiWidget.Length; i++)
        {
            if (isEnable)
                uiWidget[i].color = Color.white;
            else
                uiWidget[i].color = Color.gray;
        }
    }

    void SetNickName( string strNick )
    {
        _lblNickName.text = strNick;
    }
    void SetTotalRank(int iRank)
    {
        _lblTotalRank.text = iRank.ToString();
    }

    /// <summary>
    /// The point is converted by ConvertPoint and then printed with thousands separators, for
    /// example 1234567 as "1,234,567".
    /// </summary>
    void SetTotalPoint(long lPoint)
    {
        _lblAccumulatePoint.text = string.Format("{0:N0}", MonthlyArena.DEF.ConvertPoint(lPoint));
    }

    public void SetDailyRank(int iRank)
    {
        _lblDailyRank.text = string.Format(StringPack.GetString("STRING_DEFORMED_HOLDEM_MAIN_STR4"), iRank);
    }
    /// <summary>
    /// A single daily-point value drives three things: the label (converted), the gauge fill and
    /// the stage colors, with the last two using the raw value.
    /// </summary>
    public void SetDailyPoint(long lPoint)
    {
        _lblDailyPoint.text = string.Format(StringPack.GetString("STRING_DEFORMED_HOLDEM_MAIN_STR5"), MonthlyArena.DEF.ConvertPoint(lPoint));
        UpdateGauge(lPoint);
        UpdatePointState(lPoint);
    }

    //현재 포인트 게이지 처리
    void UpdateGauge(long lPoint)
    {
        // Fill is the point divided by the top stage value. With a maximum of 100,000 and 50,000
        // points, the fill is 0.5. A value of 0/0 yields NaN and becomes 0, and anything over the
        // maximum is capped at 1.
        long   maxPoint = MonthlyArena.Data.DefaultPoint.arrDailyPoint[MonthlyArena.Data.DefaultPoint.MAX_POINT_INDEX];
        float  percent = (float)lPoint / (float)maxPoint;
        
        if (float.IsNaN(percent)) percent = 0f;
        if (percent > 1f) percent = 1f;
        
        _sprGauge.fillAmount = percent;

        RepositionArrow(percent);
    }

    //데일리 포인트에 맞춰서 게이지 색상 처리
    void UpdatePointState(long lPoint)
    {
        // Compares each stage label's threshold with the raw point. At 30,000, the stages for
        // 10,000 and 30,000 light up and the stage for 50,000 stays off.
        foreach (UILabel lbl in _lblStagePoint)
        {
            if (long.Parse(lbl.text) <= lPoint)
            {
                lbl.color = COLOR_POINT_ON;
            }
            else
            {
                lbl.color = COLOR_POINT_OFF;
            }
        }
    }

    //화살표 위치처리
    void RepositionArrow(float fAmount)
    {
        // Maps fill 0–1 linearly onto x = -230 to 225 and moves the arrow's parent. A fill of 0.5
        // gives -230 + 227 = -3.
        int arrowPos = -230 + (int)(455 * fAmount);
        _sprGaugeArrow.transform.parent.localPosition = new Vector3(arrowPos, 30, 0);
    }

    /// <summary>
    /// Starts a ping-pong scale pulse on the prize label and a count-up from 0 to the prize.
    /// CallBackEnd stops the pulse when the count finishes.
    /// </summary>
    public void SetTotalPrize(long lPrize)
    {
        UpdateTweenScale();
        UpdateTexLong(lPrize, CallBackTextPrizePool);
    }
    /// <summary>
    /// The target time comes from TimerManager's GetOneDayRemainTime(9, 0, 0); UpdateTimeProcess
    /// counts down to it.
    /// </summary>
    public void SetUntilPrizeRemainTime(long lTime)
    {
        _dtRemainTime = syviTia.Singleton<TimerManager>.Instance().GetOneDayRemainTime(9, 0, 0);
    }
    void UntilPrizeRemainTime(System.TimeSpan span)
    {
        // Only the Hours component is used, so a span of 25 hours would display as 01.
        string strRemainTime = span.Hours.ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");
        _lblRemainTime.text = string.Format(StringPack.GetString("STRING_DEFORMED_HOLDEM_MAIN_STR9"), strRemainTime);
    }

    /// <summary>
    /// Ante is checked before turbo, so a game kind that matches both is labelled as ante. Any
    /// other kind gets the default stake label.
    /// </summary>
    public void SetGameKind(int iGameKind)
    {
        string strGameKind = string.Empty;
        if (MonthlyArena.DEF.IsArena_Ante((uint)iGameKind))
        {
            strGameKind = StringPack.GetString("STRING_DEFORMED_HOLDEM_MAIN_STR49");
        }
        else if (MonthlyArena.DEF.IsArena_Turbo((uint)iGameKind))
        {
            strGameKind = StringPack.GetString("STRING_DEFORMED_HOLDEM_MAIN_STR12");
        }
        else //기본 판돈
        {
            strGameKind = StringPack.GetString("STRING_DEFORMED_HOLDEM_MAIN_STR60");
        }

        _lblGameKind.text = strGameKind;
    }
    /// <summary>
    /// TimeSpan(long) reads each value as 100-nanosecond ticks.
    /// </summary>
    public void SetRemainStartTime(uint dwStartTime, uint dwEndTime )
    {
        _tsRemainStartTime = new TimeSpan(dwStartTime);
        _tsRemainEndTime = new TimeSpan(dwEndTime);
    }
    /// <summary>
    /// Runs every second from UpdateTimeProcess. The countdown source comes from
    /// MonthlyArena.Process.Instance, not from the fields set in SetRemainStartTime.
    /// </summary>
    public void RemainStartTime()
    {
        string strRemainFormat = "";

        TimeSpan tsRemain = MonthlyArena.Process.Instance.GetCurrentRemainStartTime();
        // Counts down to the start while there is time left. Once the start is reached, it
        // switches to the end countdown and its own format string.
        if (tsRemain.TotalSeconds > 0)
        {
            _eGameInfo_RemainTime = E_GAME_INFO_REMAIN.REMAIN_STARTTIME;
            strRemainFormat = StringPack.GetString("STRING_DEFORMED_HOLDEM_MAIN_STR13");
        }
        else
        {
            _eGameInfo_RemainTime = E_GAME_INFO_REMAIN.REMAIN_ENDTIME;
            strRemainFormat = StringPack.GetString("STRING_DEFORMED_HOLDEM_MAIN_STR14");
            tsRemain = MonthlyArena.Process.Instance.GetCurrentRemainEndTime();
        }

        if (tsRemain.Ticks < 0)
            tsRemain = _spZeroTime;

        // Total hours are used instead of the Hours component, so a span of 1 day 2 hours shows as
        // "26:00:00".
        string strRemainTime = ((int)tsRemain.TotalHours).ToString("00") + ":" + tsRemain.Minutes.ToString("00") + ":" + tsRemain.Seconds.ToString("00");
        _lblRemainStartTime.text = string.Format(strRemainFormat, strRemainTime);
    }
    
    /// <summary>
    /// Whole hours are shown with the remainder dropped, so 90 minutes displays as 1.
    /// </summary>
    public void SetPlayTime(ushort wMinutes)
    {
        TimeSpan tsPlay = TimeSpan.FromMinutes(wMinutes);
        _lblPlayTime.text = string.Format(StringPack.GetString("STRING_DEFORMED_HOLDEM_MAIN_STR15"), (int)tsPlay.TotalHours);
    }
    public void SetUserCnt(int iUserCnt)
    {
        _lblUserCnt.text = string.Format(StringPack.GetString("STRING_DEFORMED_HOLDEM_MAIN_STR16"), iUserCnt);
    }
    /// <summary>
    /// Ante games show seed, seed × 2 and seed × 20, for example 100 / 200 / 2,000. Other games
    /// show only seed and seed × 2.
    /// </summary>
    public void SetBlind(long lSeedMoney, byte bSINo)
    {
        if (MonthlyArena.DEF.IsArena_Ante(bSINo))
        {
            _lblBlind.text = string.Format(StringPack.GetString("STRING_DEFORMED_HOLDEM_MAIN_STR17"),
                                                                GameManager.Instance.ToStringMoney(lSeedMoney, DEF.eMoneyType.MONEY_DEFAULT, true, false, true),
                                                                GameManager.Instance.ToStringMoney(lSeedMoney * 2, DEF.eMoneyType.MONEY_DEFAULT, true, false, true),
                                                                GameManager.Instance.ToStringMoney(lSeedMoney * 2 * 10, DEF.eMoneyType.MONEY_DEFAULT, true, false, true));
        }
        else
        {
            _lblBlind.text = string.Format(StringPack.GetString("STRING_DEFORMED_HOLDEM_MAIN_STR56"), 
                                                                GameManager.Instance.ToStringMoney(lSeedMoney, DEF.eMoneyType.MONEY_DEFAULT, true, false, true),
                                                                GameManager.Instance.ToStringMoney(lSeedMoney * 2, DEF.eMoneyType.MONEY_DEFAULT, true, false, true));
        }
    }
    public void SetBuyin(long lBuyin)
    {
        _lblBuyin.text = string.Format(StringPack.GetString("STRING_DEFORMED_HOLDEM_MAIN_STR18"), GameManager.Instance.ToStringMoney(lBuyin, DEF.eMoneyType.MONEY_DEFAULT, true, false, true));
    }

    /// <summary>
    /// Ticks once a second and refreshes both the prize-pool countdown and the game start or end
    /// countdown.
    /// </summary>
    void UpdateTimeProcess()
    {
        DateTime _dtNow = DateTime.UtcNow;

        TimeSpan span = _dtRemainTime.Subtract(_dtNow);

        // When the prize time has passed, the arena info returned by the packet cache is marked
        // SINO_COMPILING, an OK notice is shown, the popup closes and the ticker stops. The labels
        // are still drawn once with zero.
        if (span.Ticks < 0)
        {
            span = _spZeroTime;
            LMSC_MonthlyArenaInfoRes packetarenaInfo = DataHelper.Instance().FindOrCreateNew<PacketData>().PopPacket_ArenaInfoData();
            packetarenaInfo.bSINo = (byte)MonthlyArena.DEF.SINO_COMPILING;

            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_DEFORMED_HOLDEM_MAIN_STR61"), null, 30);
            _MonthlyPopup.ClosePopup();

            // A string-based StopCoroutine only stops coroutines started by name, which matches
            // how SetData starts this one.
            StopCoroutine("IERemainTime");
        }
        UntilPrizeRemainTime(span);
        RemainStartTime();
    }

    /// <summary>
    /// Loops until it is stopped by name, reusing one cached one-second wait between ticks.
    /// </summary>
    public IEnumerator IERemainTime()
    {
        WaitForSeconds wfs = YieldCache.WaitForSeconds(1f);
        while (true)
        {
            UpdateTimeProcess();
            yield return wfs;
        }
    }
    /// <summary>
    /// Evt_MonthlyArenaRewardOff is raised after the daily-point reward popup's API response, and
    /// it switches the box back to empty.
    /// </summary>
    public void OnEventProcess(EParam eventType, string strParam0 = null)
    {
        switch (eventType)
        {
            case EParam.Evt_UpdateMoney:
                ChangeUserChip();
                break;
            case EParam.Evt_MonthlyArenaRewardOff:
                _sprBoxEmpty.SetActive(true);
                _sprBoxReward.SetActive(false);
                break;
            default:
                break;
        }
    }

    public System.Type GetDerivedClassType()
    {
        return typeof(Social_PrivateMatch);
    }
    void OnEnable()
    {
        EventManager.Instance.RegistEvtObject(this);
        if (_MonthlyPopup != null)
            InitEvent();
    }
    /// <summary>
    /// Unregisters from EventManager and removes every handler that InitEvent added, so that
    /// re-enabling does not bind the buttons twice.
    /// </summary>
    void OnDisable()
    {
        EventManager.Instance.DeleteEvtObject(this);
        if (_MonthlyPopup == null)
            return;

        EventDelegate.Remove(_btnGetReward.onClick, _MonthlyPopup.OnClick_GetReward);
        EventDelegate.Remove(_btnRank.onClick, _MonthlyPopup.OnClick_Rank);
        EventDelegate.Remove(_btnRewardInfo.onClick, _MonthlyPopup.OnClick_RewardInfo);
        EventDelegate.Remove(_btnRule.onClick, _MonthlyPopup.OnClick_Rule);
        EventDelegate.Remove(_btnEnter.onPress, _MonthlyPopup.OnClick_PlayNow);
        EventDelegate.Remove(_btnClose.onPress, _MonthlyPopup.OnClick_Close);
    }



#region TextNumberCount

    /// <summary>
    /// The tween lasts 0.1 s with no delay and ping-pongs the label's scale between 1 and 0.9 until
    /// CallBackEnd destroys it.
    /// </summary>
    public void UpdateTweenScale()
    {
        TweenScale ts = UITweener.Begin<TweenScale>(_lblPrize.gameObject, 0.1f, 0f);
        ts.from = Vector3.one;
        ts.to = Vector3.one * 0.9f;
        ts.style = UITweener.Style.PingPong;
    }

    public void CallBackTextPrizePool(long __prize)
    {
        _lblPrize.text = GameManager.Instance.ToStringMoney_FullExp(__prize, DEF.eMoneyType.MONEY_DEFAULT, false);
    }

    /// <summary>
    /// Restores the label to full scale and removes the TweenScale component that UpdateTweenScale
    /// added.
    /// </summary>
    public void CallBackEnd()
    {
        _lblPrize.transform.localScale = Vector3.one;
        NGUITools.Destroy(_lblPrize.gameObject.GetComponent<TweenScale>());
    }

    public void UpdateTexLong(long prize, System.Action<long> actionFunc, float duringTime = 1f)
    {
        StartCoroutine(UpdateCounting(prize, duringTime, actionFunc, CallBackEnd));
    }

    /// <summary>
    /// Advances the displayed value in steps about every 0.05 s. Each step adds prize × 0.05 /
    /// duringTime, plus a share for frame overshoot. For a prize of 1,000 over 1 s, that is about
    /// 50 per step, or roughly 20 steps.
    /// </summary>
    private IEnumerator UpdateCounting(long prize, float duringTime, System.Action<long> actionFunc, System.Action actionEndFunc)
    {
        float waitTime = 0.05f;
        float prizeMoney = ((float)prize) * waitTime;
        float offSet = prizeMoney / duringTime;
        float totalFloatNum = 0f;
        long totalNum = 0;

        float startTime = Time.time;
        while (true)
        {
            if (Time.time - startTime >= waitTime)
            {
                // The overshoot beyond 0.05 s is scaled by offSet, which keeps the total duration
                // close to duringTime on slow frames.
                totalFloatNum += (offSet + ((Time.time - startTime - waitTime) * offSet));
                totalNum = (long)totalFloatNum;

                // The last step clamps to the exact prize before the end callback runs. A prize of
                // 0 ends on the first step.
                if (totalNum >= prize)
                {
                    totalNum = prize;
                    actionFunc.Invoke(totalNum);
                    actionEndFunc.Invoke();
                    break;
                }
                else
                {
                    actionFunc.Invoke(totalNum);
                    startTime = Time.time;
                }
            }
            yield return null;
        }
    }
#endregion
}
