/*
 * Drives one tournament row in the gold lobby list. SetItem fills the row from a TournamentInfo:
 * type badge, name, start time, combined buy-in, state button and entrant count. For some buy-in
 * types it also requests the ticket count. While enabled, the row listens to three server
 * responses and ignores any whose tournament number is not its own. IETimeTick counts down to the
 * start and calls PrintTime at hourly, then minute, then second steps. Clicking register requests
 * lobby info; the reply either connects to a running game server or opens the info popup, chosen
 * by curStateType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class itemTournaGold : BaseItemGold
{
    #region Variables (Public)
    public UISprite _sprTournaKind;
    public UILabel _lblTournaKind;
    public UILabel _lblName;
    public UILabel _lblStartValue;
    public UILabel _lblBuyinValue;
    public UILabel _lblPlayerValue;

    // Tourna State
    public UIButton _btnButton;
    public UILabel _lblBtnName;

    [Header("Button Color")]
    public Color COL_REGISTER;
    public Color COL_PLAYING;
    public Color COL_LATE_REGISTER;
    public Color COL_REGISTERD;
    public Color COL_FINISH;

    public UILabel _lblVoucher;
    public UILabel _lblRank;
    public UISprite _sprSelect;
    #endregion Variables (Public)

    #region Variables (Private)
    /// <summary>
    /// Start time in UTC, set by Start_TournamentTime and read by IETimeTick and PrintTime.
    /// </summary>
    private DateTime _dtTournaStartUtcTime;
    #endregion Variables (Private)

    #region Variables Protected
    /// <summary>
    /// Stays null until SetItem succeeds. The response handlers read data.info, so they rely on
    /// SetItem having run first.
    /// </summary>
    protected TournamentInfo data;
    /// <summary>
    /// Set from the ticket reply and passed to the info popup when it opens.
    /// </summary>
    protected int _nVoucherCnt = 0;
    /// <summary>
    /// The last state given to Update_ButtonState. It decides which branch the lobby info response
    /// takes.
    /// </summary>
    private TournamentInfo.StateType curStateType = TournamentInfo.StateType.REGISTER;
    /// <summary>
    /// PrintTime sets this inside the final minute when the player has not joined. Update_State
    /// reads it to turn REGISTER into LATEREGI.
    /// </summary>
    private bool _isLateRegi = false;

    // Time Format
    protected const int PROCESS_SECOND_TIME = 60 * 2;
    /// <summary>
    /// 60 minutes. Below this gap the countdown ticks every minute; above it, every hour.
    /// </summary>
    protected const int PROCESS_MINUTE_TIME = 60;
    #endregion Variables Protected


    #region Other Methods

    protected override void InitButton()
    {

    }

    public override void EnableSelect()
    {
        _sprSelect.enabled = true;
    }

    public override void DisableSelect()
    {
        _sprSelect.enabled = false;
    }

    /// <summary>
    /// An argument that is not a TournamentInfo makes data null, logs, and returns before any label
    /// is set.
    /// </summary>
    public override void SetItem<T>(T _data)
    {
        data = (_data as TournamentInfo);
        if (data == null)
        {
            Debug.LogError("Error itemTournaGoldData as Null");
            return;
        }
        // This is cleared before the start time is set. StartCoroutine runs IETimeTick up to its
        // first yield at once, so PrintTime can raise the flag before Update_State reads it.
        _isLateRegi = false;

        // Tourna Kind
        Update_TournamentType(data.info.bTournamentType);

        // Name formatting is handed to GameManager with the gold money type.
        _lblName.text = GameManager.Instance.ToStringTournament(data.strName, Define.eMoneyType.MONEY_GOLD);

        // Start Time
        Start_TournamentTime(data.info.tStartTime);

        // Buyin
        Update_BuyIn(data.info.dwBuyin, data.info.dwFee);

        // Tourna State[ Register | Playing | Late Register | Register Complete ]
        Update_State(data);

        // Entrant Cnt
        _lblPlayerValue.text = data.info.wTotalEntrantCnt.ToString();

        // When Define.BITCOMPARE holds for bBuyinType and 2u, the ticket count is requested. The
        // reply arrives in OnResLMSC_EnabelTicketRes.
        if (Define.BITCOMPARE(data.info.bBuyinType, 2u))
        {
            Req_TicketInfo();
        }
    }

    public override int GetTableNumber()
    {
        return data.info.nTournamentNo;
    }

    #endregion Other Methods
    #region NGUI Event Method

    void OnEnable()
    {
        // Observers are attached only while enabled and detached in OnDisable, so hidden rows do
        // not react to replies.
        ClassSingleton<ObserverParam_LMSC_TMLobbyInfoRes>.Instance.Attach(OnResLMSC_TMLobbyInfoRes);
        ClassSingleton<ObserverParam_LMSC_TLRegistrationRes>.Instance.Attach(OnResLMSC_TLRegistrationRes);
        ClassSingleton<ObserverParam_LMSC_EnabelTicketRes>.Instance.Attach(OnResLMSC_EnabelTicketRes);

        Debug.Log("TournaItem::OnEnable Name:" + gameObject.name + " activeInHierarchy:" + gameObject.activeInHierarchy);
        // Unity stops coroutines when an object is deactivated, so the countdown is restarted
        // here. This only happens once data exists, because the countdown reads data.info.
        if (data != null)
        {
            StopCoroutine("IETimeTick");
            StartCoroutine("IETimeTick");
        }
    }

    void OnDisable()
    {
        ClassSingleton<ObserverParam_LMSC_TMLobbyInfoRes>.Instance.Detach(OnResLMSC_TMLobbyInfoRes);
        ClassSingleton<ObserverParam_LMSC_TLRegistrationRes>.Instance.Detach(OnResLMSC_TLRegistrationRes);
        ClassSingleton<ObserverParam_LMSC_EnabelTicketRes>.Instance.Detach(OnResLMSC_EnabelTicketRes);

        Debug.Log("TournaItem::OnDisable Name:" + gameObject.name + " activeInHierarchy:" + gameObject.activeInHierarchy);

        StopCoroutine("IETimeTick");
    }

    /// <summary>
    /// Every enabled row receives each reply, so the tournament number filter makes only the
    /// clicked row respond.
    /// </summary>
    public void OnResLMSC_TMLobbyInfoRes(LMSC_TMLobbyInfoRes __param)
    {
        if (__param.t_tour_info.nTournamentNo != data.info.nTournamentNo)
            return;

        // 토너 점유상태
        switch (curStateType)
        {
            // 토너가 시작 중 일 때.
            case TournamentInfo.StateType.PLAYING:
                {
                    // If bParticipated is 2, this refreshes the list with T_ListReq(0), shows the
                    // STRING_SITANDGO_DESTROY popup and clears the loading indicator.
                    if (data.info.bParticipated == 2)
                    {
                        SendPacketManager.Send_LMCS_T_ListReq(0);
                        PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SITANDGO_DESTROY"), null, 30);
                        PopupManager.Instance.DeleteLoading();
                        return;
                    }
                    

                    // 싯앤고던 토너던 시작
                    if (LobbyManager.Instance.dicTournaGSInfo.ContainsKey(data.info.nTournamentNo))
                    {
                        LobbyManager.Instance.iTournaRoomNo = data.info.nTournamentNo;
                        ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(LobbyManager.Instance.dicTournaGSInfo[data.info.nTournamentNo], 0, 0, data.info.bSINo, 0, 1, 0, data.info.nTournamentNo);
                        return;
                    }
                    // A playing tournament without server info only clears the loading indicator;
                    // no popup is opened.
                    PopupManager.Instance.DeleteLoading();
                }
                break;

            default:
                {
                    // Every state other than PLAYING opens the info popup with the reply and the
                    // voucher count, then sends a view change for this tournament with 1.
                    TournamentInfoPopup _tourPop = PopupManager.Instance.CreatePopup<TournamentInfoPopup>(PopupManager.Popup_Type.GOLD_TOURNAINFO_POPUP, PopupManager.Popup_ActionType.ScaleAction);
                    _tourPop.CallBack_TMLobbyInfoRes(__param, _nVoucherCnt);

                    SendPacketManager.Send_LMSC_TLViewChangeReq(__param.t_tour_info.nTournamentNo, 1);

                    PopupManager.Instance.DeleteLoading();
                }
                break;
        }
    }

    public void OnResLMSC_TLRegistrationRes(LMSC_TLRegistrationRes __param)
    {
        if (__param.nTournamentNo != data.info.nTournamentNo)
            return;

        // This is true only when both the 2 and 4 bits are set. Values 6 and 7 count as a cancel
        // and reset bParticipated to 0, while 2 or 4 alone count as registered.
        if (6 == (6 & __param.bRegistrationType))                 // 등록 취소
        {
            data.info.bParticipated = (byte)0;
            
            Update_ButtonState(TournamentInfo.StateType.REGISTER);
        }
        else
        {
            data.info.bParticipated = (byte)1;

            Update_ButtonState(TournamentInfo.StateType.REGISTERING);
        }
    }

    public void OnClickRegister()
    {
        Debug.Log("SetTournaPop::RegistPop bBuyinType: " + data.info.bBuyinType);

        // The loading indicator added here is cleared by the lobby info handler in every branch
        // except the game server connection.
        PopupManager.Instance.AddLoading();
        SendPacketManager.Send_LMCS_TMLobbyInfoReq(data.info.nTournamentNo);
    }

    /// <summary>
    /// 서버에 토너먼트 티켓 정보 요청
    /// </summary>
    public void Req_TicketInfo()
    {
        // The request carries only the tournament number; the count comes back through
        // OnResLMSC_EnabelTicketRes.
        LMCS_EnableTicketReq _req = new LMCS_EnableTicketReq();
        _req.nTournamentNo = data.info.nTournamentNo;

        NetworkManager.SendPacketToLobby(_req);
    }

    public void OnResLMSC_EnabelTicketRes(LMSC_EnabelTicketRes packet)
    {
        if (packet.nTournamentNo != data.info.nTournamentNo)
            return;

        _nVoucherCnt = packet.nTicketCnt;
        // The count is kept for the info popup and also formatted into the voucher label.
        _lblVoucher.text = string.Format(StringPack.GetString("STRING_SECOND_CURRENCY_TOURNAMENT2"), _nVoucherCnt);
    }
    #endregion NGUI Event Method


    #region Utilile

    /// <summary>
    /// Start Time
    /// </summary>
    private void Start_TournamentTime(uint tStartTime)
    {
        // tStartTime is read as seconds since the Unix epoch in UTC, so 3600 gives 1970-01-01
        // 01:00 UTC.
        double dStart = tStartTime;

        DateTime _TIME_BASE = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        _dtTournaStartUtcTime = _TIME_BASE.AddSeconds(dStart);

        // StartCoroutine cannot run on an inactive object, so an inactive row waits for OnEnable
        // to start the countdown.
        if (gameObject.activeInHierarchy == true)
        {
            StopCoroutine("IETimeTick");
            StartCoroutine("IETimeTick");
        }
    }

    /// <summary>
    /// The gap is read from the clock once, then reduced by each step instead of being re-read. A
    /// 3h10m gap prints the date and waits an hour at a time down to 10m. It then ticks by minutes
    /// until under 120 seconds, and then by seconds.
    /// </summary>
    IEnumerator IETimeTick()
    {
        TimeSpan tsSecond = new TimeSpan(0, 0, 1);
        TimeSpan tsMinute = new TimeSpan(0, 0, 1, 0);
        TimeSpan tsHour = new TimeSpan(0, 1, 0, 0);

        DateTime _now = DateTime.UtcNow;
        long lTickGap = _dtTournaStartUtcTime.Ticks - _now.Ticks;
        TimeSpan tsGap = new TimeSpan(lTickGap);

        float fDelay = 0;

        // Reset each time the coroutine starts, so a restarted countdown runs again after an
        // earlier one reached zero.
        _isLoopTick = true;
        while (_isLoopTick)
        {
            PrintTime(tsGap);

            // Once the gap reaches zero, this pass still subtracts a step and waits once before
            // the loop exits.
            if (tsGap.TotalSeconds <= 0)
                _isLoopTick = false;

            if (tsGap.TotalSeconds < PROCESS_SECOND_TIME)
            {
                fDelay = 1.0f;
                tsGap = tsGap.Subtract(tsSecond);
            }
            else if (tsGap.TotalMinutes < PROCESS_MINUTE_TIME)
            {
                fDelay = 60.0f;
                tsGap = tsGap.Subtract(tsMinute);
            }
            else
            {
                fDelay = 3600.0f;
                tsGap = tsGap.Subtract(tsHour);
            }
            yield return YieldCache.WaitForSeconds(fDelay);
        }
    }

    /// <summary>
    /// Set back to true each time IETimeTick starts, and cleared once the countdown reaches zero.
    /// </summary>
    private bool _isLoopTick = true;

    /// <summary>
    /// Shows one of three things: a status inside the last 60 seconds (or after the start), a
    /// minutes count under an hour, and otherwise the local start date and time.
    /// </summary>
    private void PrintTime(TimeSpan __span)
    {
        // One minute ago
        if (__span.TotalSeconds <= 60)
        {
            // A participant sees Now Playing. Anyone else gets the late registration label, the
            // flag and the late registration button.
            if (data.info.bParticipated > 0)
            {
                _isLateRegi = false;
                _lblStartValue.text = StringPack.GetString("LOBBY_TOURNALIST_PLAYING");//Now Playing
            }
            else
            {
                _isLateRegi = true;
                _lblStartValue.text = StringPack.GetString("LOBBY_TOURNALIST_LATE_REG");//Late Register
                Update_ButtonState(TournamentInfo.StateType.LATEREGI);
            }
            return;
        }
        // One hour ago
        else if (__span.TotalMinutes < PROCESS_MINUTE_TIME)
        {
            // Minutes is the minutes component of the span, which equals the whole minutes here,
            // so 45m30s shows 45. Between 60 and 120 seconds this shows 1.
            _lblStartValue.text = string.Format(StringPack.GetString("LOBBY_TOURNALIST_TIME_MIN"), __span.Minutes);
        }
        else
        {
            // The day abbreviation from "ddd" follows the current culture.
            DateTime _localTime = _dtTournaStartUtcTime.ToLocalTime();
            _lblStartValue.text = _localTime.ToString("MM/dd(ddd) HH:mm");
        }
    }

    private void Update_BuyIn(uint dwBuyin, uint dwFee)
    {
        // Buy-in and fee are added as uint and shown as a single gold amount.
        _lblBuyinValue.text = string.Format("{0}", GameManager.Instance.ToStringMoney(dwBuyin + dwFee, Define.eMoneyType.MONEY_GOLD, true, false, true));
    }

    private void Update_TournamentType(byte bTournamentType)
    {

        // BIG and MIDDLE share the big icon, the four guaranteed types share GTD, and the
        // remaining listed types fall through to default, so any unknown value also shows FREE.
        switch ((FPDefineMC.ME_TourType)bTournamentType)
        {
            // BIG
            case FPDefineMC.ME_TourType.TT_BIG:
            case FPDefineMC.ME_TourType.TT_MIDDLE:
                _sprTournaKind.spriteName = "icon_tourna_big";
                _lblTournaKind.text = "BIG";
                break;

            // GTD
            case FPDefineMC.ME_TourType.TT_GUARANTED:
            case FPDefineMC.ME_TourType.TT_WPT:
            case FPDefineMC.ME_TourType.TT_FCOP:
            case FPDefineMC.ME_TourType.TT_SPECIAL_GUARANTED:
                _sprTournaKind.spriteName = "icon_tourna_gtd";
                _lblTournaKind.text = "GTD";
                break;

            // FREE
            case FPDefineMC.ME_TourType.TT_LOAT_TO_BIG:
            case FPDefineMC.ME_TourType.TT_TICKET:
            case FPDefineMC.ME_TourType.TT_FREEROLL:
            case FPDefineMC.ME_TourType.TT_REGION:
            case FPDefineMC.ME_TourType.TT_LOAD_TO_MIDDLE:
            case FPDefineMC.ME_TourType.TT_SIT_AND_GO:

            default:
                _sprTournaKind.spriteName = "icon_tourna_free";
                _lblTournaKind.text = "FREE";
                break;

        }
    }

    private void Update_State(TournamentInfo _tournaInfo)
    {

        // A tournament still open for registration is shown as late registration once PrintTime
        // has flagged it.
        TournamentInfo.StateType type = _tournaInfo.GetTournaState();
        if(type == TournamentInfo.StateType.REGISTER)
            if(_isLateRegi == true)
                type = TournamentInfo.StateType.LATEREGI;

        // This also records curStateType, which the lobby info reply uses later.
        Update_ButtonState(type);

        switch (type)
        {
            case TournamentInfo.StateType.REGISTER:
            case TournamentInfo.StateType.LATEREGI:
                // Under the same BITCOMPARE check as SetItem, the voucher box is shown and the
                // button label moves to TICKET_POSITION.
                if (Define.BITCOMPARE(data.info.bBuyinType, 2u))
                {
                    _lblVoucher.transform.parent.gameObject.SetActive(true);
                    _lblBtnName.transform.localPosition = TICKET_POSITION;
                }
                else
                {
                    _lblVoucher.transform.parent.gameObject.SetActive(false);
                    _lblBtnName.transform.localPosition = NOT_TICKET_POSITION;
                  
                }
                break;
              

            case TournamentInfo.StateType.REGISTERING:
                _lblVoucher.transform.parent.gameObject.SetActive(false);
                _lblBtnName.transform.localPosition = NOT_TICKET_POSITION;
                break;

            case TournamentInfo.StateType.PLAYING:
            case TournamentInfo.StateType.FINISH:
                {
                    _lblVoucher.transform.parent.gameObject.SetActive(false);

                    // A bParticipated of 2 shows the bust-out rank and raises the label. English
                    // goes through GetOrdinalSuffix, and other languages use the localized format
                    // string.
                    if (_tournaInfo.info.bParticipated != 2)
                    {
                        _lblBtnName.transform.localPosition = NOT_TICKET_POSITION;

                        _lblRank.gameObject.SetActive(false);
                    }
                    else
                    {
                        _lblBtnName.transform.localPosition = TICKET_POSITION;

                        _lblRank.gameObject.SetActive(true);
                        if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
                        {
                            _lblRank.text = GameManager.Instance.GetOrdinalSuffix(_tournaInfo.bustOutRank, false, false);
                        }
                        else
                        {
                            _lblRank.text = string.Format(StringPack.GetString("STRING_TOURNAINFO_RANKING"), _tournaInfo.bustOutRank);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Sets sprite, colour and text for each of the five states. curStateType is recorded even for
    /// a state with no case here.
    /// </summary>
    private void Update_ButtonState(TournamentInfo.StateType state)
    {
        curStateType = state;
        switch (state)
        {
            case TournamentInfo.StateType.REGISTER:
                _btnButton.normalSprite = "Lobby_btn_tourna_03";
                _lblBtnName.color = COL_REGISTER;
                _lblBtnName.text = StringPack.GetString("STRING_LOBBY_TOURNA_ITEM_REGISTER");
                break;
            case TournamentInfo.StateType.REGISTERING:
                _btnButton.normalSprite = "Lobby_btn_tourna_02";
                _lblBtnName.color = COL_REGISTERD;
                _lblBtnName.text = StringPack.GetString("STRING_LOBBY_TOURNA_ITEM_REGISTED");
                break;

            case TournamentInfo.StateType.LATEREGI:
                _btnButton.normalSprite = "Lobby_btn_tourna_04";
                _lblBtnName.color = COL_LATE_REGISTER;
                _lblBtnName.text = StringPack.GetString("STRING_LOBBY_TOURNA_ITEM_LATEREGI");
                break;

            case TournamentInfo.StateType.PLAYING:
                _btnButton.normalSprite = "Lobby_btn_tourna_01";
                _lblBtnName.color = COL_PLAYING;
                _lblBtnName.text = StringPack.GetString("STRING_LOBBY_TOURNA_ITEM_PLAYING");
                break;

            case TournamentInfo.StateType.FINISH:
                _btnButton.normalSprite = "Lobby_btn_tourna_05";
                _lblBtnName.color = COL_FINISH;
                _lblBtnName.text = StringPack.GetString("STRING_LOBBY_TOURNA_ITEM_FINISH");
                break;
        }
    }

    // label position
    private Vector3 TICKET_POSITION = new Vector3(0.0f, 9.0f, 0.0f);
    /// <summary>
    /// TICKET_POSITION raises the button label 9 units in y when the voucher or rank is shown; this
    /// one leaves it at the origin.
    /// </summary>
    private Vector3 NOT_TICKET_POSITION = new Vector3(0.0f, 0.0f, 0.0f);
    #endregion Utilile
}
