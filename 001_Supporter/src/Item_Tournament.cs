/*
 * Drives one tournament entry in the lobby list: SetItem binds it to a TournamentInfo, styles it
 * by tournament type, starts a once-a-minute start-time countdown, derives a button state
 * (register, late registration, registered, playing, finished, re-entry) and asks the lobby server
 * for the player's usable ticket count. Server replies arrive through delegates the item stores on
 * that shared TournamentInfo, and they update labels, state and the ticket and double buy-in
 * toggles. Clicking the button while the item is closed requests lobby info; the reply either
 * joins the running game or fills the detail pages and lifts the item onto an overlay panel, where
 * the same button registers, unregisters, re-enters or joins. Closing tweens the item back into
 * its scroll view and restores panel depths, and disabling the object detaches every delegate it
 * set.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;
using Shared.Regulation;
using System;

public class Item_Tournament : MonoBehaviour
{
    /// <summary>
    /// Button states held in curStateType; Update_ButtonState applies each one, and the click
    /// handlers, the timer and the more-info panel branch on it.
    /// </summary>
    public enum StateType
    {
        REGISTER,    
        LATEREGI,   
        REGISTERING,
        PLAYING,    
        FINISH,      
        CANCELABLE,  
        REENTRY,     
    };

    //! 변경되는 경우 변경되야하는 상수
    protected const int PROCESS_SECOND_TIME = 120;
    /// <summary>
    /// Serves as the timer interval in seconds, as the minute threshold under which the start time
    /// is shown as a countdown, and as the limit checked against GetRemainTime in Unregist, so
    /// changing it changes all three.
    /// </summary>
    protected const int PROCESS_MINUTE_TIME = 60;

    /// <summary>
    /// Open and close animation driver; while its isAnim flag is set OpenAnim and CloseAnim return
    /// early, and Start calls its Init when it is assigned.
    /// </summary>
    public Action_Item_Tournament action_Item_Tournament = null;
    /// <summary>
    /// Detail page filled from the lobby info reply; while the player is registered,
    /// Update_MoreInfo also hands it the start countdown callback.
    /// </summary>
    public Page_Tournament_Info _page_Tournament_Info = null;
    public Page_Tournament_Prize _page_Tournament_Prize = null;
    /// <summary>
    /// Password pad shown for secret tournaments; it is hidden again when a registration succeeds
    /// or the item is closed by the deselect button.
    /// </summary>
    public PasswordPad_Tourna _page_Tournament_Password = null;

    [Header("UILabel")]
    [SerializeField]
    protected UILabel _lbl_wTotalEntrantCnt = null;
    [SerializeField]
    protected UILabel _lbl_Prize_value = null;
    [SerializeField]
    protected UILabel _lbl_TournaTitle_value = null;
    [SerializeField]
    protected UILabel _lbl_Title_prize = null;
    [SerializeField]
    protected UILabel _lbl_Register = null;
    [SerializeField]
    protected UILabel _lbl_BuyIn_value = null;
    [SerializeField]
    protected UILabel _lbl_ticket_cnt = null;
    [SerializeField]
    protected UILabel _lbl_Time_value = null;

    [Header("UISprite")]
    [SerializeField]
    private UISprite _spr_Bg = null;
    [SerializeField]
    private UISprite _sprReflection = null;
    [SerializeField]
    private UISprite _spr_Lobby_btn_main = null;
    [SerializeField]
    private UISprite _spr_btn_number_icon = null;
    [SerializeField]
    private UISprite _spr_txt_bg = null;
    [SerializeField]
    private UISprite _spr_Secret = null;
    [SerializeField]
    protected GameObject _objRevenge = null;

    [Header("Component")]
    [SerializeField]
    protected InfinityLoop_Widget _lbl_loopWidget;
    [SerializeField]
    private UIButton _btn_Register = null;
    [SerializeField]
    private UIDragScrollView _dragScrView = null;

    [Header("MoreInfo")]
    [SerializeField]
    private UIToggle _toggle_Ticket;
    [SerializeField]
    private UILabel _lbl_toggle_Ticket;
    [SerializeField]
    private UIToggle _toggle_Double;
    [SerializeField]
    private UILabel _lbl_toggle_Double;
    [SerializeField]
    private UILabel _lbl_moreInfo_title;
    [SerializeField]
    private UILabel _lbl_moreInfo_value;

    /// <summary>
    /// Effect
    /// </summary>
    private GameObject _CardEffect = null;
    /// <summary>
    /// Effects are fetched from EffectManager on first use and then kept and re-placed rather than
    /// fetched again.
    /// </summary>
    private GameObject _Effect_Lock = null;
    private GameObject _Effect_ReEntry = null;
    /// <summary>
    /// Set between the group appear-animation start and end callbacks; the box collider also stays
    /// off until the end callback runs.
    /// </summary>
    [SerializeField]
    private bool _isScrollAnimating = false;

    /// <summary>
    /// Start time as UTC, set by Start_TournamentTime and read by PrintTime on every tick.
    /// </summary>
    private DateTime dtTournaStartUtcTime;
    /// <summary>
    /// Shared with the lobby data: this item writes its callback delegates into it and copies
    /// server changes (state, participation, the whole info on a lobby reply) back into it. The
    /// properties below read through it, so they throw if used before SetItem or after OnDisable
    /// clears it.
    /// </summary>
    protected TournamentInfo _curTourInfo = null;
    /// <summary>
    /// These properties read straight through to the shared info, so they reflect any server update
    /// already copied into it.
    /// </summary>
    public int TournaNo
    {
        get { return _curTourInfo.info.nTournamentNo; }
    }
    protected int BustOutRank
    {
        get { return _curTourInfo.bustOutRank; }
    }
    protected byte Participated
    {
        get { return _curTourInfo.info.bParticipated; }
    }
    protected byte SINo
    {
        get { return _curTourInfo.info.bSINo; }
    }

    protected byte ReEntryLimitedCount
    {
        get { return _curTourInfo.info.bReEntryLimitedCount; }
    }

    /// <summary>
    /// Latest ticket count from CalBack_EnabelTicketRes; it keeps its last value across SetItem
    /// until the new reply arrives.
    /// </summary>
    protected int _iTicketCnt = 0;
    /// <summary>
    /// Set by PrintTime once the start time has passed for a non-participant, and read by
    /// Update_State to pick LATEREGI over REGISTER.
    /// </summary>
    protected bool isLateRegi = false;
    /// <summary>
    /// True while the item sits on the overlay panel with its detail pages shown; decides whether a
    /// click acts on the state directly or first fetches lobby info.
    /// </summary>
    public bool isOpen = false;
    public StateType curStateType;

    /// <summary>
    /// Taken from the TournamentInfo's action target in SetItem; supplies colors, the overlay
    /// panel, the deselect button and the scroll views.
    /// </summary>
    protected View_Main _view_Main;

    private UIPanel _panel_ActionTaret = null;
    /// <summary>
    /// First child of the item: the part that moves to the overlay panel and back, and the parent
    /// of the card, lock and re-entry effects.
    /// </summary>
    private Transform _trAttatchedObj;
    private Vector3 _origin_Pos;
    protected bool isHasTicket;
    /// <summary>
    /// Buy-in plus fee, and for the double option twice the buy-in plus one fee, computed in
    /// SetItem; a buy-in of 1000 with a fee of 100 gives 1100 and 2100.
    /// </summary>
    protected uint nBuyinMoney;
    protected uint nDoubleBuyinMoney;
    protected uint nBuyinFee;

    /// <summary>
    /// Hooks the toggles and the register button, caches the movable first child and a drag scroll
    /// view, and switches the box collider off; only the appear-animation end callback switches it
    /// on, so the item ignores clicks until then. The double toggle is hooked only when both detail
    /// pages are assigned.
    /// </summary>
    void Start()
    {
        if(null != _toggle_Double && null != _page_Tournament_Info && null != _page_Tournament_Prize)
            EventDelegate.Add(_toggle_Double.onChange, ChangeToggleDouble);
        if (null != _toggle_Ticket)
            EventDelegate.Add(_toggle_Ticket.onChange, OnClickToggleTicket);
        EventDelegate.Add(_btn_Register.onClick, OnRegisterClick);

        // The prefab needs at least one child, since Attach_OverPanel moves this child and the
        // effects are parented to it.
        _trAttatchedObj = transform.GetChild(0);

        if (null == _dragScrView)
        {
            _dragScrView = GetComponent<UIDragScrollView>();
        }
        if (action_Item_Tournament)
        {
            action_Item_Tournament.Init();
        }
        OnOffSprRefrection(true);
        // Stays off until CallBack_OnGroupItemAnimationAppearEnd enables it.
        GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Rebinds this item to a tournament, which lets list entries be reused. The old info's
    /// delegates are cleared first so replies for the previous tournament no longer reach this
    /// item. The lobby-info delegate is left unset here; OnSimple_Register and RefreshInfo set it
    /// only when details are requested.
    /// </summary>
    public void SetItem(TournamentInfo __tourInfo)
    {
        isLateRegi = false;
        isHasTicket = false;
        if (null != _curTourInfo)
        {
            _curTourInfo.callBack_TMLobbyInfoRes = null;
            _curTourInfo.callBack_TLChangeState = null;
            _curTourInfo.callBack_EnabelTicketRes = null;
            _curTourInfo.callBack_ListChangePlayer = null;
            _curTourInfo.callBack_TLRegistrationRes = null;
            _curTourInfo = null;
        }
        _curTourInfo = __tourInfo;
        // The action target must carry a View_Main; its overscroll panel becomes the overlay this
        // item is lifted onto when opened.
        _view_Main = __tourInfo.actionTarget.GetComponent<View_Main>();
        _panel_ActionTaret = _view_Main._panel_OverScroll;

        _origin_Pos = transform.position;
        // These four delegates route server pushes to this item while it shows this tournament;
        // OnDisable and the next SetItem remove them.
        __tourInfo.callBack_TLChangeState = CalBack_TLChangeState;
        __tourInfo.callBack_EnabelTicketRes = CalBack_EnabelTicketRes;
        __tourInfo.callBack_ListChangePlayer = CallBack_ListChangePlayer;
        __tourInfo.callBack_TLRegistrationRes = CallBack_TLRegistrationRes;
        _lbl_wTotalEntrantCnt.text = __tourInfo.info.wTotalEntrantCnt.ToString();
        // Both buy-in sums are computed before Update_State, which calls Update_BuyIn with
        // nBuyinMoney in the PLAYING case.
        nBuyinMoney = __tourInfo.info.dwBuyin + __tourInfo.info.dwFee;
        nDoubleBuyinMoney = __tourInfo.info.dwBuyin * 2 + __tourInfo.info.dwFee;
        nBuyinFee = __tourInfo.info.dwFee;
        Update_TournamentType(__tourInfo.info.bTournamentType);
        Update_TotalPrize(__tourInfo.n64TotalPrize);
        Update_TournamentName(__tourInfo.strName);
        Update_BuyIn(nBuyinMoney);
        // Update_OptionType has to run before UpdateSecretSprite, which reads whether the secret
        // sprite is active.
        Update_OptionType();
        UpdateSecretSprite();
        Start_TournamentTime(__tourInfo.info.tStartTime);
        // Start_TournamentTime runs PrintTime first, which may already set isLateRegi for
        // Update_State to read.
        Update_State(__tourInfo);
        // Both toggles start unchecked; whether the ticket toggle can be used is decided when the
        // ticket count reply reaches CalBack_EnabelTicketRes.
        _toggle_Ticket.value = false;
        _toggle_Double.value = false;
        
        Req_TicketInfo();

        // Turning the loop widget off and on makes it run its disable and enable handling again
        // for the new tournament's texts.
        _lbl_loopWidget.gameObject.SetActive(false);
        _lbl_loopWidget.gameObject.SetActive(true);
    }

    /// <summary>
    /// True when BITCOMPARE matches 2 but not 1 in the buy-in type; such tournaments accept only a
    /// ticket, so Registration refuses them unless the ticket toggle is on, and the more-info value
    /// shows the ticket-only text.
    /// </summary>
    public bool IsOnlyTicketRegTourna(byte bBuyinType)
    {
        if (Define.BITCOMPARE(bBuyinType, 2u) && false == Define.BITCOMPARE(bBuyinType, 1u))
            return true;
        return false;
    }

    /// <summary>
    /// Asks the lobby for the usable ticket count; the reply comes back through
    /// callBack_EnabelTicketRes, which SetItem points at CalBack_EnabelTicketRes. Sent from
    /// SetItem, SetTournaInfo and after each registration reply.
    /// </summary>
    public void Req_TicketInfo()
    {
        LMCS_EnableTicketReq packet = new LMCS_EnableTicketReq();
        packet.nTournamentNo = _curTourInfo.info.nTournamentNo;
        NetworkManager.SendPacketToLobby(packet);
    }

    /// <summary>
    /// Styles the item by tournament type: background, reflection, main button and text box
    /// sprites, the color of the entrant count and its icon, and the outline colors of the title
    /// and prize labels. Only the big and middle types add the card edge effect; the WPT and FCOP
    /// types use their own sprite sets and outline colors.
    /// </summary>
    protected void Update_TournamentType(byte bTournamentType)
    {
        switch ((FPDefineMC.ME_TourType)bTournamentType)
        {
            case FPDefineMC.ME_TourType.TT_BIG:
                CreateCardEffect();

                _spr_Bg.spriteName = "Lobby_btn_main004";
                SetSpriteReflection("Lobby_btn_main004s");

                _spr_Lobby_btn_main.spriteName = "Lobby_btn_main004_3";
                _spr_txt_bg.spriteName = "Lobby_btn_004box";

                _lbl_wTotalEntrantCnt.color = _view_Main.COLOR_BIG;
                _spr_btn_number_icon.color = _view_Main.COLOR_BIG;

                _lbl_TournaTitle_value.effectColor = new Color32(Convert.ToByte("0D", 16), Convert.ToByte("26", 16), Convert.ToByte("12", 16), Convert.ToByte("FF", 16));
                _lbl_Title_prize.effectColor = new Color32(Convert.ToByte("8B", 16), Convert.ToByte("2E", 16), Convert.ToByte("00", 16), Convert.ToByte("FF", 16));

                break;
            case FPDefineMC.ME_TourType.TT_FREEROLL:           // 프리롤
                _spr_Bg.spriteName = "Lobby_btn_main004_2";
                SetSpriteReflection("Lobby_btn_main005s");

                _spr_Lobby_btn_main.spriteName = "Lobby_btn_main004_5";
                _spr_txt_bg.spriteName = "Lobby_btn_004box_2";

                _lbl_wTotalEntrantCnt.color = _view_Main.COLOR_FREE;
                _spr_btn_number_icon.color = _view_Main.COLOR_FREE;
                _lbl_TournaTitle_value.effectColor = new Color32(Convert.ToByte("0D", 16), Convert.ToByte("26", 16), Convert.ToByte("12", 16), Convert.ToByte("FF", 16));
                _lbl_Title_prize.effectColor       = new Color32(Convert.ToByte("8B", 16), Convert.ToByte("2E", 16), Convert.ToByte("00", 16), Convert.ToByte("FF", 16));
                
                break;
            // Both guaranteed-prize types share one case and one look.
            case FPDefineMC.ME_TourType.TT_GUARANTED:    // GTD , 확보상금 || 스페셜 GTD 확보상금	
            case FPDefineMC.ME_TourType.TT_SPECIAL_GUARANTED:
                _spr_Bg.spriteName = "Lobby_btn_main004_1";
                SetSpriteReflection("Lobby_btn_main004_1s");

                _spr_Lobby_btn_main.spriteName = "Lobby_btn_main004_4";
                _spr_txt_bg.spriteName = "Lobby_btn_004box_1";

                _lbl_wTotalEntrantCnt.color = _view_Main.COLOR_GTD;
                _spr_btn_number_icon.color = _view_Main.COLOR_GTD;
                _lbl_TournaTitle_value.effectColor = new Color32(Convert.ToByte("0D", 16), Convert.ToByte("26", 16), Convert.ToByte("12", 16), Convert.ToByte("FF", 16));
                _lbl_Title_prize.effectColor = new Color32(Convert.ToByte("8B", 16), Convert.ToByte("2E", 16), Convert.ToByte("00", 16), Convert.ToByte("FF", 16));
                
                break;
            case FPDefineMC.ME_TourType.TT_TICKET:          // 티켓참가전용 (리로드 포함)
                _spr_Bg.spriteName = "Lobby_btn_main004_2";
                SetSpriteReflection("Lobby_btn_main005s");

                _spr_Lobby_btn_main.spriteName = "Lobby_btn_main004_5";
                _spr_txt_bg.spriteName = "Lobby_btn_004box_2";

                _lbl_wTotalEntrantCnt.color = _view_Main.COLOR_FREE;
                _spr_btn_number_icon.color = _view_Main.COLOR_FREE;
                _lbl_TournaTitle_value.effectColor = new Color32(Convert.ToByte("0D", 16), Convert.ToByte("26", 16), Convert.ToByte("12", 16), Convert.ToByte("FF", 16));
                _lbl_Title_prize.effectColor = new Color32(Convert.ToByte("8B", 16), Convert.ToByte("2E", 16), Convert.ToByte("00", 16), Convert.ToByte("FF", 16));
                
                break;
            case FPDefineMC.ME_TourType.TT_MIDDLE:          // M게(미들)
                CreateCardEffect();

                _spr_Bg.spriteName = "Lobby_btn_main004";
                SetSpriteReflection("Lobby_btn_main004s");

                _spr_Lobby_btn_main.spriteName = "Lobby_btn_main004_3";
                _spr_txt_bg.spriteName = "Lobby_btn_004box";

                _lbl_wTotalEntrantCnt.color = _view_Main.COLOR_BIG;
                _spr_btn_number_icon.color = _view_Main.COLOR_BIG;

                _lbl_TournaTitle_value.effectColor = new Color32(Convert.ToByte("0D", 16), Convert.ToByte("26", 16), Convert.ToByte("12", 16), Convert.ToByte("FF", 16));
                _lbl_Title_prize.effectColor = new Color32(Convert.ToByte("8B", 16), Convert.ToByte("2E", 16), Convert.ToByte("00", 16), Convert.ToByte("FF", 16));
                
                break;

            case FPDefineMC.ME_TourType.TT_WPT:	
                _spr_Bg.spriteName = "Lobby_btn_main_wpt";
                SetSpriteReflection("Lobby_btn_main004_2s");

                _spr_Lobby_btn_main.spriteName = "Lobby_btn_wpt";
                _spr_txt_bg.spriteName = "Lobby_btn_wptbox";

                _lbl_wTotalEntrantCnt.color = _view_Main.COLOR_BUTTON_NORMAL;
                _spr_btn_number_icon.color = _view_Main.COLOR_BUTTON_NORMAL;
                _lbl_TournaTitle_value.effectColor = new Color32(Convert.ToByte("0A", 16), Convert.ToByte("63", 16), Convert.ToByte("40", 16), Convert.ToByte("FF", 16));
                _lbl_Title_prize.effectColor       = new Color32(Convert.ToByte("07", 16), Convert.ToByte("34", 16), Convert.ToByte("53", 16), Convert.ToByte("FF", 16));
                break;


            case FPDefineMC.ME_TourType.TT_FCOP:
                _spr_Bg.spriteName = "Lobby_btn_main_fcop";
                SetSpriteReflection("Lobby_btn_main004_1s");

                _spr_Lobby_btn_main.spriteName = "Lobby_btn_fcop";
                _spr_txt_bg.spriteName = "Lobby_btn_fcopbox";

                _lbl_wTotalEntrantCnt.color = _view_Main.COLOR_BUTTON_NORMAL;
                _spr_btn_number_icon.color = _view_Main.COLOR_BUTTON_NORMAL;
                _lbl_TournaTitle_value.effectColor = new Color32(Convert.ToByte("62", 16), Convert.ToByte("09", 16), Convert.ToByte("63", 16), Convert.ToByte("FF", 16));
                _lbl_Title_prize.effectColor = new Color32(Convert.ToByte("70", 16), Convert.ToByte("0F", 16), Convert.ToByte("2F", 16), Convert.ToByte("FF", 16));

                break;

            default:                
                // 정해진 샾(일반토너) 들어오면 위에 있는 프리롤로 해주면 됨
                _spr_Bg.spriteName = "Lobby_btn_main004_2";
                SetSpriteReflection("Lobby_btn_main005s");

                _spr_Lobby_btn_main.spriteName = "Lobby_btn_main004_5";
                _spr_txt_bg.spriteName = "Lobby_btn_004box_2";

                _lbl_wTotalEntrantCnt.color = _view_Main.COLOR_FREE;
                _spr_btn_number_icon.color = _view_Main.COLOR_FREE;
                _lbl_TournaTitle_value.effectColor = new Color32(Convert.ToByte("0D", 16), Convert.ToByte("26", 16), Convert.ToByte("12", 16), Convert.ToByte("FF", 16));
                _lbl_Title_prize.effectColor = new Color32(Convert.ToByte("8B", 16), Convert.ToByte("2E", 16), Convert.ToByte("00", 16), Convert.ToByte("FF", 16));
                break;
        }
    }

    protected void Update_TotalPrize(Int64 n64TotalPrize)
    {
        // The prize value is multiplied by 1000 in Int64 before formatting, so a value of 250 is
        // shown as the formatted 250000; SetPrizeInfo scales the prize page's total the same way.
        _lbl_Prize_value.text = GameManager.Instance.ToStringMoney(n64TotalPrize * 1000, Define.eMoneyType.MONEY_DEFAULT);
    }

    protected void Update_TournamentName(string strTournaTitle)
    {
        _lbl_TournaTitle_value.text = GameManager.Instance.ToStringTournament(strTournaTitle, Define.eMoneyType.MONEY_DEFAULT);
    }

    /// <summary>
    /// Chooses the button state in a fixed priority: re-entry tournaments first, then the FINISHED
    /// state bit, then participation, then late against normal registration. For example a
    /// participated value of 1 with REGISTERING matched gives REGISTERING, and 0 after PrintTime
    /// has set isLateRegi gives LATEREGI.
    /// </summary>
    private void Update_State(TournamentInfo _tournaInfo)
    {
        Debug.Log("item_Tournament Update_State nTournamentNo" + _tournaInfo.info.nTournamentNo + " bCurrentState:" + _tournaInfo.info.bCurrentState);


        // A tournament the controller lists for re-entry returns here, so the finished and rank
        // handling below is skipped; a participated value above 1 offers re-entry and any other
        // value shows playing.
        if (ClassSingleton<TournamentController>.Instance.Data.IsReEntryTournaNo(_tournaInfo.info.nTournamentNo))
        {
            if (Participated > 1)
            {
                Update_ButtonState(StateType.REENTRY);
            }
            else
            {
                Update_ButtonState(StateType.PLAYING);
            }

            return;
        }

        if (Define.BITCOMPARE(_tournaInfo.info.bCurrentState, (int)FPDefineMC.ME_TournamentState.FINISHED) == true)
        {
            Update_ButtonState(StateType.FINISH);
            // For a finished tournament the buy-in label is reused for the player's final rank, as
            // an English ordinal or through the localized ranking format.
            if (Participated > 0)
            {
                if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
                {
                    _lbl_BuyIn_value.text = GameManager.Instance.GetOrdinalSuffix(BustOutRank, false, false);
                }
                else
                {
                    _lbl_BuyIn_value.text = string.Format(StringPack.GetString(SpecialCharacters.STRING_TOURNAINFO_RANKING), BustOutRank);
                }
            }
        }
        else if(Participated > 0)
        {
            // Participation with REGISTERING matched means registered but not started; any other
            // state shows playing.
            if (Define.BITCOMPARE(_tournaInfo.info.bCurrentState, (byte)FPDefineMC.ME_TournamentState.REGISTERING))
                Update_ButtonState(StateType.REGISTERING);
            else
                Update_ButtonState(StateType.PLAYING);

            // A participated value of 2 also swaps the buy-in text for the rank, the same way as
            // the finished branch.
            if (Participated == 2)
            {
                if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
                {
                    _lbl_BuyIn_value.text = GameManager.Instance.GetOrdinalSuffix(BustOutRank, false, false);
                }
                else
                {
                    _lbl_BuyIn_value.text = string.Format(StringPack.GetString(SpecialCharacters.STRING_TOURNAINFO_RANKING), BustOutRank);
                }
            }
        }
        else
        {
            // isLateRegi is valid here because Start_TournamentTime runs PrintTime before
            // Update_State in SetItem.
            if (isLateRegi)
                Update_ButtonState(StateType.LATEREGI);
            else
                Update_ButtonState(StateType.REGISTER);
        }
    }

    /// <summary>
    /// Stores the state, resets the buy-in label colors, then sets the register label's color,
    /// outline and text for the state; every state ends by toggling the re-entry object and effect
    /// and rebuilding the more-info panel. PLAYING also rewrites the buy-in text, and FINISH greys
    /// the buy-in label.
    /// </summary>
    private void Update_ButtonState(StateType state)
    {
        curStateType = state;

        //! BuyIn가 투명이면 이전 색이있으므로 잠깐 바꿔준다.
        if (0 == _lbl_BuyIn_value.alpha)
        {
            _lbl_BuyIn_value.color = _view_Main.COLOR_BUTTON_NORMAL;
            _lbl_BuyIn_value.effectColor = _view_Main.GetColorLine("27130E");
            // Assigning color on an NGUI widget also replaces its alpha, so alpha is set back to 0
            // to keep a hidden buy-in label hidden.
            _lbl_BuyIn_value.alpha = 0;
        }
        else
        {
            _lbl_BuyIn_value.color = _view_Main.COLOR_BUTTON_NORMAL;
            _lbl_BuyIn_value.effectColor = _view_Main.GetColorLine("27130E");
        }

        bool isReEntry = false;
        // CANCELABLE has no case, so it changes only curStateType and the shared steps around the
        // switch.
        switch (state)
        {
            case StateType.REGISTER:
                _lbl_Register.color = _view_Main.GetColorLabel("FFED78");
                _lbl_Register.effectColor = _view_Main.GetColorLine("6F2815");
                _lbl_Register.text = StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNA_ITEM_REGISTER);
                break;
            case StateType.REGISTERING:
                _lbl_Register.color = _view_Main.GetColorLabel("FF6363");
                _lbl_Register.effectColor = _view_Main.GetColorLine("110400");
                _lbl_Register.text = StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNA_ITEM_REGISTED);
                break;
            case StateType.LATEREGI:
                _lbl_Register.color = _view_Main.GetColorLabel("F28B40");
                _lbl_Register.effectColor = _view_Main.GetColorLine("000000");
                _lbl_Register.text = StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNA_ITEM_LATEREGI);
                break;
            case StateType.PLAYING:
                _lbl_Register.color = _view_Main.GetColorLabel("91FEFF");
                _lbl_Register.effectColor = _view_Main.GetColorLine("003531");
                _lbl_Register.text = StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNA_ITEM_PLAYING);
                Update_BuyIn(nBuyinMoney);
                break;
            case StateType.FINISH:
                _lbl_Register.color = _view_Main.GetColorLabel("9A9A9A");
                _lbl_Register.effectColor = _view_Main.GetColorLine("131313");
                _lbl_Register.text = StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNA_ITEM_FINISH);

                _lbl_BuyIn_value.color = _view_Main.COLOR_BUTTON_FINISH;
                break;
            case StateType.REENTRY:
                _lbl_Register.color = _view_Main.GetColorLabel("FFED78");
                _lbl_Register.effectColor = _view_Main.GetColorLine("6F2815");
                _lbl_Register.text = StringPack.GetString(SpecialCharacters.STRING_TOURNAMENT_BUTTON_REENTRY3);
                isReEntry = true;
                break;
        }

        // Only REENTRY turns on the revenge object and the re-entry effect; every other state
        // hides them.
        _objRevenge.SetActive(isReEntry);
        Update_ReEntry(isReEntry);
        Update_MoreInfo();
    }

    /// <summary>
    /// Creates the re-entry effect the first time it is needed; afterwards it is only shown or
    /// hidden.
    /// </summary>
    protected void Update_ReEntry(bool __isRevenge)
    {
        if (null != _Effect_ReEntry)
        {
            _Effect_ReEntry.gameObject.SetActive(__isRevenge);
        }
        else
        {
            if (__isRevenge)
                CreateEffect_ReEntry();
        }
    }

    /// <summary>
    /// The lock effect is created and the lock sprite chosen only while the secret sprite is
    /// active: the lock is closed for a non-participant and open once registered. The effect's
    /// visibility then follows the secret sprite, so a non-secret tournament hides an effect left
    /// from the item's earlier use.
    /// </summary>
    protected void UpdateSecretSprite()
    {
        if (_spr_Secret.gameObject.activeSelf)
        {
            CreateEffect_Lock();
            if (Participated == 0)
                _spr_Secret.spriteName = "lock_on";
            else
                _spr_Secret.spriteName = "lock_off";
        }

        if(null != _Effect_Lock)
            _Effect_Lock.gameObject.SetActive(_spr_Secret.gameObject.activeSelf);
    }

    /// <summary>
    /// Shows the secret sprite only when the SECRET option bit is set; UpdateSecretSprite reads
    /// that active flag afterwards.
    /// </summary>
    protected void Update_OptionType()
    {
        bool isLock = Define.BITCOMPARE(_curTourInfo.info.bOptionType, (byte)FPDefineMC.ME_TourOptionType.SECRET);
        _spr_Secret.gameObject.SetActive(isLock);
    }

    /// <summary>
    /// Uses the re-entry format when the controller marks the tournament for a re-entry title or as
    /// a re-entry tournament, and otherwise the buy-in word followed by the amount, for example the
    /// formatted 1100.
    /// </summary>
    protected void Update_BuyIn(uint dwBuyin)
    {
        if (ClassSingleton<TournamentController>.Instance.Data.GetReEntryTitle(TournaNo) || ClassSingleton<TournamentController>.Instance.Data.IsReEntryTournaNo(TournaNo))
        {
            _lbl_BuyIn_value.text = string.Format(StringPack.GetString(SpecialCharacters.STRING_LOBBY_TABLE_REENTRY), GameManager.Instance.ToStringMoney(dwBuyin, Define.eMoneyType.MONEY_DEFAULT));
        }
        else
        {
            _lbl_BuyIn_value.text = string.Format("{0} {1}", StringPack.GetString(SpecialCharacters.STRING_BUYIN_U), GameManager.Instance.ToStringMoney(dwBuyin, Define.eMoneyType.MONEY_DEFAULT));
        }
    }


    /// <summary>
    /// tStartTime is read as seconds since the Unix epoch in UTC. The label is printed at once,
    /// then the minute timer is restarted; it is started by name so the by-name StopCoroutine calls
    /// here and in OnDisable can stop it, and only while the object is active in the hierarchy
    /// because Unity cannot start coroutines on inactive objects.
    /// </summary>
    protected void Start_TournamentTime(uint tStartTime)
    {
        double dTime = tStartTime;
        DateTime dtNow = DateTime.UtcNow;
        DateTime dtpUtcTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // For example 3600 seconds gives 01:00 UTC on 1 January 1970.
        dtTournaStartUtcTime = dtpUtcTime.AddSeconds(dTime);

        PrintTime();
        if (gameObject.activeInHierarchy)
        {
            StopCoroutine("IETimeMinuteTick");
            StartCoroutine("IETimeMinuteTick");
        }
    }

    /// <summary>
    /// Prints the time label from the gap between the start time and now, and returns that gap for
    /// the timer to test.
    /// </summary>
    private  TimeSpan PrintTime()
    {
        DateTime dtNow = DateTime.UtcNow;
        // Ticks are 100-nanosecond units; a positive gap means the tournament has not started.
        long gapTime = dtTournaStartUtcTime.Ticks - dtNow.Ticks;
        TimeSpan ts = new TimeSpan(gapTime);

        // At or past the start, a participant sees the playing text and loses late registration.
        if (gapTime <= 0)
        {
            if (Participated > 0)
            {
                isLateRegi = false;
                _lbl_Time_value.text = StringPack.GetString(SpecialCharacters.LOBBY_TOURNALIST_PLAYING);
            }
            else
            {
                // A non-participant past the start time is switched straight to LATEREGI from
                // inside the timer, unless the tournament has already finished.
                isLateRegi = true;
                _lbl_Time_value.text = StringPack.GetString(SpecialCharacters.LOBBY_TOURNALIST_LATE_REG);
                // Switching a finished item to LATEREGI would replace its finish label, so FINISH
                // is left alone.
                if (StateType.FINISH != curStateType)
                    Update_ButtonState(StateType.LATEREGI);
            }
        }
        else
        {
            // Under 60 minutes the hour part is zero, so the minute component is the whole
            // countdown: a 45-minute gap prints 45. A 90-minute gap takes the branch below and
            // shows the local date and time instead.
            if (ts.TotalMinutes < PROCESS_MINUTE_TIME)
            {
                _lbl_Time_value.text = string.Format(StringPack.GetString(SpecialCharacters.LOBBY_TOURNALIST_TIME_MIN), ts.Minutes);
            }
            else
            {
                DateTime loadTourTime = dtTournaStartUtcTime.ToLocalTime();
                _lbl_Time_value.text = loadTourTime.ToString("MM/dd(ddd) HH:mm");
            }
        }
        Debug.Log("SetTournaInfo TournaTime:" + dtTournaStartUtcTime.ToString() + " GapTime:" + gapTime + " NowTime:" + dtNow.ToString());
        return ts;
    }

    /// <summary>
    /// Reprints the label every 60 seconds and stops once the returned gap is negative, since past
    /// the start PrintTime prints fixed texts.
    /// </summary>
    private IEnumerator IETimeMinuteTick()
    {
        while (true)
        {
            yield return YieldCache.WaitForSeconds(PROCESS_MINUTE_TIME);

            if (PrintTime().Ticks < 0)
            {
                yield break;
            }
            else
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Applies a lobby info reply: replaces the cached info with the packet's, resets both toggles,
    /// fills the info page, recomputes toggle availability from the current ticket count and asks
    /// for a new count, whose reply may switch the ticket toggle again.
    /// </summary>
    private void SetTournaInfo(LMSC_TMLobbyInfoRes packet)
    {
        // The whole info struct is replaced, so later reads of participation, state and options
        // use the reply's values.
        _curTourInfo.info = packet.t_tour_info;
        _toggle_Ticket.value = false;
        _toggle_Double.value = false;
        _page_Tournament_Info.SetInfo(packet);
        Update_DoubleToggleButton();
        Req_TicketInfo();

        // A registered player sees the unregister text on the open item, since the same button
        // then calls Unregist.
        switch (curStateType)
        {
            case StateType.REGISTERING:
                _lbl_Register.text = StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_INFO_UNREGISTER);
                break;
        }

        // For ticket-only tournaments the more-info value is overwritten with the ticket-only
        // text.
        if(IsOnlyTicketRegTourna(_curTourInfo.info.bBuyinType))
            _lbl_moreInfo_value.text = StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_INFO_TICKETONLY);
    }

    /// <summary>
    /// Uses the same 1000 scaling as Update_TotalPrize for the prize page's total.
    /// </summary>
    private void SetPrizeInfo(LMSC_TMLobbyInfoRes packet)
    {
        _page_Tournament_Prize.SetPrize(packet, GameManager.Instance.ToStringMoney(_curTourInfo.n64TotalPrize * 1000, Define.eMoneyType.MONEY_DEFAULT));
    }

    /// <summary>
    /// Double toggle change handler: rebuilds the more-info text, updates the starting chips on the
    /// info page, and tints the toggle only while its collider is enabled, that is while the player
    /// may use it. UIToggle.current is the toggle that raised the change.
    /// </summary>
    public void ChangeToggleDouble()
    {
        Update_MoreInfo();
        _page_Tournament_Info.Update_StartChips_ByDouble(_toggle_Double.value);
        if (_toggle_Double.GetComponent<BoxCollider>().enabled)
        {
            if (UIToggle.current.value == true)
            {
                _toggle_Double.activeSprite.color = _view_Main.COLOR_TOGGLE_ON;
                _toggle_Double.GetComponent<UISprite>().color = _view_Main.COLOR_TOGGLE_ON;
            }
            else
            {
                _toggle_Double.activeSprite.color = Color.white;
                _toggle_Double.GetComponent<UISprite>().color = Color.white;
            }
        }
    }

    /// <summary>
    /// Rebuilds the more-info text, then tints the ticket toggle on or off like the double toggle.
    /// </summary>
    public void OnClickToggleTicket()
    {
        Update_MoreInfo();
        if(UIToggle.current.value == true)
        {
            _toggle_Ticket.activeSprite.color = _view_Main.COLOR_TOGGLE_ON;
            _toggle_Ticket.GetComponent<UISprite>().color = _view_Main.COLOR_TOGGLE_ON;
        }
        else
        {
            _toggle_Ticket.activeSprite.color = Color.white;
            _toggle_Ticket.GetComponent<UISprite>().color = Color.white;
        }
    }

    /// <summary>
    /// Handles the lobby info reply requested by a click on the closed item or by RefreshInfo. In
    /// PLAYING the item does not open: a participated value of 2 triggers a list request and the
    /// destroyed-tournament popup, otherwise the item joins the game server. Every other state
    /// fills the pages and opens the item.
    /// </summary>
    public virtual void CallBack_TMLobbyInfoRes(LMSC_TMLobbyInfoRes packet)
    {
        PopupManager.Instance.DeleteLoading();

        bool isReEntry = false;

        switch (curStateType)
        {
            case StateType.PLAYING:
                if (packet.t_tour_info.bParticipated == 2)
                {
                    // 패킷 요청보내서 씬 넘어갔을때 벗어나는 방법으로 해결(데이터 만들어지지 않은 시점)
                    SendPacketManager.Send_LMCS_T_ListReq(0);
                    PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(SpecialCharacters.STRING_SITANDGO_DESTROY));
                    PopupManager.Instance.DeleteLoading();
                }
                else if (LobbyManager.Instance.dicTournaGSInfo.ContainsKey(TournaNo))
                {
                    // Only reached when the lobby holds server info for this tournament; otherwise
                    // nothing happens after the loading indicator is removed.
                    LobbyManager.Instance.iTournaRoomNo = TournaNo;
                    ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(LobbyManager.Instance.dicTournaGSInfo[TournaNo], 0, 0, SINo, 0, 1, 0, TournaNo);
                }
                break;
            default:
                SetTournaInfo(packet);
                SetPrizeInfo(packet);
                OpenAnim();
                break;
        }
    }

    /// <summary>
    /// Called when the group's appear animation starts; see _isScrollAnimating.
    /// </summary>
    public void CallBack_OnGroupItemAnimationAppearStart()
    {
        _isScrollAnimating = true;
    }

    /// <summary>
    /// Appear animation finished: the item now accepts clicks and restarts its start-time timer.
    /// </summary>
    private void CallBack_OnGroupItemAnimationAppearEnd()
    {
        GetComponent<BoxCollider>().enabled = true;
        _isScrollAnimating = false;
        if(_curTourInfo != null)
            Start_TournamentTime(_curTourInfo.info.tStartTime);
        else
            Debug.LogError("null == _curTourInfo");
    }

    /// <summary>
    /// Updates the entrant count from the server push.
    /// </summary>
    public void CallBack_ListChangePlayer(LMSC_TListChangePlayer packet)
    {
        Debug.Log("CallBack_ListChangePlayer : " + packet.wTotalEntrantCnt);
        _lbl_wTotalEntrantCnt.text = packet.wTotalEntrantCnt.ToString();
    }

    /// <summary>
    /// Copies the new state bits into the shared info before Update_State reads them.
    /// </summary>
    public void CalBack_TLChangeState(LMSC_TLChangeState packet)
    {
        _curTourInfo.info.bCurrentState = packet.bCurrentState;
        Debug.Log("CalBack_TLChangeState");
        Update_State(_curTourInfo);
    }

    /// <summary>
    /// Stores the ticket count and enables the ticket toggle only when BITCOMPARE matches 2 in the
    /// buy-in type and the buy-in is non-zero: with double checked it needs at least 2 tickets,
    /// else at least 1. For example 1 ticket with double checked leaves it disabled.
    /// </summary>
    public void CalBack_EnabelTicketRes(LMSC_EnabelTicketRes packet)
    {
        _iTicketCnt = packet.nTicketCnt;

        _lbl_ticket_cnt.text = string.Format("{0} x {1}", StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_REGISTER_AVAILABLE_TICKET), _iTicketCnt);

        if (_curTourInfo == null)
            return;

        bool isEnable = false;
        if (Define.BITCOMPARE(_curTourInfo.info.bBuyinType, 2u) && _curTourInfo.info.dwBuyin > 0)
		{
            if (_toggle_Double.value == true)
            {
                if (_iTicketCnt < 2)
                {
                    isEnable = false;
                }
                else
                {
                    isEnable = true;
                }
            }
            else
            {
                if (_iTicketCnt > 0)
                    isEnable = true;
                else
                    isEnable = false;
            }
        }
        EnableToggleTicket(isEnable);
    }

    /// <summary>
    /// Registration reply: when all ETC_CANCEL bits are in the registration type it is a cancel,
    /// and participation drops to 0 with REGISTER; any other type counts as registered, with
    /// participation 1, the password pad closed and the unregister text on an open item. Both paths
    /// refresh the lock sprite and ask for a new ticket count.
    /// </summary>
    public void CallBack_TLRegistrationRes(LMSC_TLRegistrationRes packet, bool isParticipation)
    {
        if (((int)FPDefineMC.ME_TournamentRegistrationType.ETC_CANCEL) == (((int)FPDefineMC.ME_TournamentRegistrationType.ETC_CANCEL) & packet.bRegistrationType))
        {
            // Participation is written back into the shared info so Participated and the lock
            // sprite reflect the reply at once.
            _curTourInfo.info.bParticipated = 0;
            Update_ButtonState(StateType.REGISTER);
        }
        else
        {
            _curTourInfo.info.bParticipated = 1;
            _page_Tournament_Password.gameObject.SetActive(false);
            Update_ButtonState(StateType.REGISTERING);

            if (isOpen)
            {
                switch (curStateType)
                {
                    case StateType.REGISTERING:
                        _lbl_Register.text = StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_INFO_UNREGISTER);
                        break;
                }
            }
        }
        UpdateSecretSprite();
        Req_TicketInfo();
    }

    /// <summary>
    /// Joins the tournament's game server; dicTournaGSInfo must hold an entry for this tournament,
    /// since it is indexed directly.
    /// </summary>
    public void GotoJoin()
    {
        PopupManager.Instance.AddLoading();
        LobbyManager.Instance.iTournaRoomNo = TournaNo;
        ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(LobbyManager.Instance.dicTournaGSInfo[TournaNo], 0, 0, SINo, 0, 1, 0, TournaNo);
    }

    /// <summary>
    /// Encodes the toggles into the ticket state sent with the request: 1 for plain buy-in, 2 for
    /// double, 3 for ticket, 4 for ticket plus double. A non-empty password is stored in the
    /// controller before sending.
    /// </summary>
    private void OnRegistration(string __strPW = "")
    {
        byte ticketState = 0;

        if (_toggle_Ticket.value == true)
        {
            if (_toggle_Double.value == true)
            {
                ticketState = 4;
            }
            else
            {
                ticketState = 3;
            }
        }
        else
        {
            if (_toggle_Double.value == true)
            {
                ticketState = 2;
            }
            else
            {
                ticketState = 1;
            }
        }

        if (false == string.IsNullOrEmpty(__strPW))
            ClassSingleton<TournamentController>.Instance.Data.AddPassword(TournaNo, __strPW);

        SendPacketManager.Send_LMCS_TLRegistrationReq(TournaNo, ticketState, __strPW);
    }

    /// <summary>
    /// Receives the password from the pad and registers with it.
    /// </summary>
    private void CBPaswwordPopup(string __strPW)
    {
        OnRegistration(__strPW);
    }

    /// <summary>
    /// Blocks a ticket-only tournament unless the ticket toggle is on, then routes secret
    /// tournaments through the password pad and registers the others at once.
    /// </summary>
    public void Registration()
    {
        if (IsOnlyTicketRegTourna(_curTourInfo.info.bBuyinType) && false == _toggle_Ticket.value)
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_REGIZTER_POPUP3));
            return;
        }

        // The password pad calls CBPaswwordPopup with the entered password.
        if (Define.BITCOMPARE(_curTourInfo.info.bOptionType, (int)FPDefineMC.ME_TourOptionType.SECRET))
        {
            _page_Tournament_Password.gameObject.SetActive(true);
            _page_Tournament_Password.RegCBResultMethod(CBPaswwordPopup);
        }
        else
        {
            OnRegistration();
        }
    }

    /// <summary>
    /// Only plays the lobby button sound.
    /// </summary>
    public void OnClickHideRegister()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
    }

    /// <summary>
    /// Plays the button sound and removes the loading indicator when the click was not processed.
    /// </summary>
    public void OnRegisterClick()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        //! 실패하면 로딩 삭제
        if (false == Process_Register())
        {
            PopupManager.Instance.DeleteLoading();
        }
    }

    /// <summary>
    /// The result comes from the branch for the item's open state: OnDetail_Register when open,
    /// OnSimple_Register when closed.
    /// </summary>
    private bool Process_Register()
    {
        bool isProcessSucc = true;

        if (_isScrollAnimating)
        {
            isProcessSucc = false;
        }

        if (action_Item_Tournament.isAnim)
        {
            isProcessSucc = false;
        }

        if (isOpen)
        {
            isProcessSucc = OnDetail_Register();
        }
        else
        {
            isProcessSucc = OnSimple_Register();
        }

        return isProcessSucc;
    }

    /// <summary>
    /// Acts on the open item by state: REGISTER, LATEREGI and REENTRY register, REGISTERING
    /// unregisters, PLAYING joins the game server by indexing dicTournaGSInfo directly, and FINISH
    /// and CANCELABLE do nothing. It reports true in every case.
    /// </summary>
    private bool OnDetail_Register()
    {
        switch (curStateType)
        {
            case StateType.REGISTER:
                Registration();
                break;
            case StateType.REGISTERING:
                Unregist();
                break;
            case StateType.LATEREGI:
                Registration();
                break;
            case StateType.PLAYING:
                LobbyManager.Instance.iTournaRoomNo = TournaNo;
                ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(LobbyManager.Instance.dicTournaGSInfo[TournaNo], 0, 0, SINo, 0, 1, 0, TournaNo);
                break;
            case StateType.REENTRY:
                Registration();
                break;
        }

        return true;
    }

    /// <summary>
    /// On the closed item, shows the destroyed popup and refuses when the participated value is 2
    /// outside re-entry or the tournament is finished; otherwise points the lobby info delegate at
    /// CallBack_TMLobbyInfoRes and requests the info.
    /// </summary>
    private bool OnSimple_Register()
    {
        if ((2 == Participated && StateType.REENTRY != curStateType) || StateType.FINISH == curStateType)
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(SpecialCharacters.STRING_SITANDGO_DESTROY));
            return false;
        }

        // The loading indicator stays until CallBack_TMLobbyInfoRes removes it.
        PopupManager.Instance.AddLoading();

        _curTourInfo.callBack_TMLobbyInfoRes = CallBack_TMLobbyInfoRes;
        SendPacketManager.Send_LMCS_TMLobbyInfoReq(TournaNo);
        return true;
    }

    /// <summary>
    /// Stops every coroutine, including the start-time timer, and requests the lobby info again;
    /// the reply goes through CallBack_TMLobbyInfoRes like a click on the closed item.
    /// </summary>
    public void RefreshInfo()
    {
        StopAllCoroutines();

        _curTourInfo.callBack_TMLobbyInfoRes = CallBack_TMLobbyInfoRes;
        SendPacketManager.Send_LMCS_TMLobbyInfoReq(TournaNo);
    }

    /// <summary>
    /// Logs the buy-in type and registers.
    /// </summary>
    public void OnClickRegister()
    {
        Debug.Log("SetTournaPop::RegistPop bBuyinType: " + _curTourInfo.info.bBuyinType);
        Registration();
    }

    /// <summary>
    /// Shows the bust-out toast in the center.
    /// </summary>
    public void OnClickBustOut()
    {
        Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString(SpecialCharacters.STRING_SYSTEM_TOURNAINFO_BUSTOUT), ToastPopup.ePos.ePos_Center, false);
    }

    /// <summary>
    /// Refuses to unregister when the info page's remaining time is at most PROCESS_MINUTE_TIME;
    /// otherwise sends a cancel request with an empty password and closes the item as an
    /// unregister, so the register label is left alone while the reply is pending.
    /// </summary>
    public void Unregist()
    {
        if (_page_Tournament_Info.GetRemainTime() <= PROCESS_MINUTE_TIME)
        {
            string str = StringPack.GetString("STRING_LOBBY_TOURNAMENT_CANT_UNREGIST");
            PopupManager.Instance.CreatePopup_Ok(str);
            return;
        }

        LMCS_TLRegistrationReq packet = new LMCS_TLRegistrationReq();
        packet.nTournamentNo = TournaNo;
        // ETC_CANCEL marks the request as a cancel, matching the bit test in
        // CallBack_TLRegistrationRes.
        packet.bRegistrationType = (int)FPDefineMC.ME_TournamentRegistrationType.ETC_CANCEL;
        packet.szBuyinPassword = "";
        NetworkManager.SendPacketToLobby(packet);
        CloseAnim(true);
    }

    /// <summary>
    /// Shows the side panels, hides the reflection, lifts the item onto the overlay panel and plays
    /// the open animation.
    /// </summary>
    private void OpenAnim()
    {
        // Skips while an animation runs; isOpen then stays unchanged.
        if (action_Item_Tournament.isAnim) return;

        action_Item_Tournament.CallBackOnOffSidePanels(true);
        OnOffSprRefrection(false);

        Attach_OverPanel();
        action_Item_Tournament.Open();
        isOpen = true;
    }

    /// <summary>
    /// Deselect button handler: hides the password pad, closes, and clears the lobby info delegate
    /// so a late reply cannot reopen the item.
    /// </summary>
    public void ButtonFunc_CloseAnim()
    {
        _page_Tournament_Password.gameObject.SetActive(false);
        CloseAnim();
        _curTourInfo.callBack_TMLobbyInfoRes = null;
    }

    /// <summary>
    /// Resets the ticket count label to white with the full count and plays the slide sound; if
    /// open, tweens back into the list and closes, and unless closing for an unregister a
    /// REGISTERING item gets the unregister text.
    /// </summary>
    public void CloseAnim(bool isUnregi = false)
    {
        if (action_Item_Tournament.isAnim) return;

        _lbl_ticket_cnt.text = string.Format("{0} x {1}", StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_REGISTER_AVAILABLE_TICKET), _iTicketCnt);
        _lbl_ticket_cnt.color = Color.white;

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.POPUP_SLIDE);

        if (isOpen)
        {
            Disattach();
            action_Item_Tournament.Close();
            isOpen = false;

            if (false == isUnregi)
            {
                switch (curStateType)
                {
                    case StateType.REGISTERING:
                        _lbl_Register.text = StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_INFO_UNREGISTER);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Moves the first child onto the overlay panel, keeping its world position, then tweens it to
    /// the panel's local origin in 0.5 seconds. Scroll dragging is turned off and the deselect
    /// button is set to close the item.
    /// </summary>
    public void Attach_OverPanel()
    {
        int depthOffset = 1200; // 200 * 6개 탭

        if (null != _panel_ActionTaret)
        {
            _dragScrView.enabled = false;

            _panel_ActionTaret.gameObject.SetActive(true);
            // Added here and removed in Disattach, so it is registered once per open.
            EventDelegate.Add(_view_Main.btn_TournaDeselect.onClick, ButtonFunc_CloseAnim);
            _trAttatchedObj.SetParent(_panel_ActionTaret.transform, true);

            // NGUI widgets and panels are told their parent changed so they attach to the new
            // panel; each child panel stops using sorting order and is raised by depthOffset so it
            // draws above the list. OnComplete_DisAttatch subtracts the same offset, so the two
            // numbers must stay equal.
            Transform[] getList = _trAttatchedObj.GetComponentsInChildren<Transform>();
            foreach (Transform item in getList)
            {
                Component cmp_Transform = item;
                UIWidget widgetInEntry = cmp_Transform.GetComponent<UIWidget>();
                if (null != widgetInEntry)
                {
                    widgetInEntry.ParentHasChanged();
                }
                
                UIPanel panelInEntry = cmp_Transform.GetComponent<UIPanel>();
                if (null != panelInEntry)
                {
                    panelInEntry.useSortingOrder = false;
                    panelInEntry.depth = panelInEntry.depth + depthOffset;
                    panelInEntry.ParentHasChanged();
                    panelInEntry.Update();
                }
            }

            iTween.Stop(_trAttatchedObj.gameObject);
            // Stopping first cancels a return tween still running, so the two moves do not
            // overlap.
            iTween.MoveTo(_trAttatchedObj.gameObject, iTween.Hash("time", 0.5f, "position", Vector3.zero, "isLocal", true, "easeType", iTween.EaseType.easeOutSine));
        }
    }

    /// <summary>
    /// Reverses Attach_OverPanel: drag scrolling is re-enabled and pointed at the scroll view of
    /// the tab this tournament type belongs to, the deselect handler is removed, and the first
    /// child tweens back in 0.4 seconds.
    /// </summary>
    public void Disattach()
    {
        if (null != _panel_ActionTaret && null != _trAttatchedObj)
        {
            _dragScrView.enabled = true;

            // Special-tab tournament types scroll with the fifth tab's view, all others with the
            // third tab's.
            if (FPDefineMC.IS_SPECIAL_TAB_TOUR(_curTourInfo.info.bTournamentType))
                _dragScrView.scrollView = _view_Main._mainScrollView[(int)ItemInfoTourna.TabEnum.MAIN_TAB_5];
            else
                _dragScrView.scrollView = _view_Main._mainScrollView[(int)ItemInfoTourna.TabEnum.MAIN_TAB_3];

            // With _origin_Pos at zero, TransformPoint gives this item's own world position as the
            // tween target.
            _origin_Pos = Vector3.zero;
            
            EventDelegate.Remove(_view_Main.btn_TournaDeselect.onClick, ButtonFunc_CloseAnim);

            iTween.Stop(_trAttatchedObj.gameObject);
            // iTween calls OnComplete_DisAttatch on this object by name when the tween ends, so
            // the method name must match this string.
            iTween.MoveTo(_trAttatchedObj.gameObject, iTween.Hash("time", 0.4f, "position", transform.TransformPoint(_origin_Pos), "easeType", iTween.EaseType.easeOutSine, "oncompletetarget", gameObject, "oncomplete", "OnComplete_DisAttatch"));
        }
    }

    /// <summary>
    /// Runs after the return tween: reparents the first child under the item, rebinds widgets and
    /// panels, restores sorting order and lowers panel depths by the same 1200, then hides the
    /// overlay panel and shows the reflection again.
    /// </summary>
    public void OnComplete_DisAttatch()
    {
        int depthOffset = 1200; // 200 * 6개 탭
        _trAttatchedObj.SetParent(transform, true);

        Transform[] getList = transform.GetComponentsInChildren<Transform>();
        foreach (Transform item in getList)
        {
            Component cmp_Transform = item;
            UIWidget widgetInEntry = cmp_Transform.GetComponent<UIWidget>();
            if (null != widgetInEntry)
            {
                widgetInEntry.ParentHasChanged();
            }

            UIPanel panelInEntry = cmp_Transform.GetComponent<UIPanel>();
            if (null != panelInEntry)
            {
                panelInEntry.useSortingOrder = true;
                panelInEntry.depth = panelInEntry.depth - depthOffset;
                panelInEntry.ParentHasChanged();
                panelInEntry.Update();
            }
        }

        _panel_ActionTaret.gameObject.SetActive(false);
        OnOffSprRefrection(true);
    }

    /// <summary>
    /// Stops the timers, detaches every delegate from the shared info and drops it, so the item
    /// needs a new SetItem before reuse, and stops any tween on its first child.
    /// </summary>
    public void OnDisable()
    {
        StopCoroutine("IETimeMinuteTick");
        StopCoroutine("IETimeSecondTick");
        if (_curTourInfo != null)
        {
            _curTourInfo.callBack_TMLobbyInfoRes = null;
            _curTourInfo.callBack_TLChangeState = null;
            _curTourInfo.callBack_EnabelTicketRes = null;
            _curTourInfo.callBack_ListChangePlayer = null;
            _curTourInfo.callBack_TLRegistrationRes = null;
            _curTourInfo = null;
        }
        _lbl_loopWidget.gameObject.SetActive(false);

        if(transform.childCount > 0)
        {
            // The first child may still be mid-tween toward or away from the overlay; that tween
            // is stopped.
            iTween.Stop(transform.GetChild(0).gameObject);
        }
    }

	/// <summary>
	/// Rebuilds the more-info area from the state and toggles. REGISTERING hides both toggles and
	/// hands Update_StartIn to the info page so the value shows the start countdown; FINISH hides
	/// them and shows the rank. Other states show the toggles, a re-entry or buy-in title, and a
	/// value that depends on the toggles, after which the countdown callback is removed.
	/// </summary>
	public void Update_MoreInfo()
	{
        if (_curTourInfo == null)
            return;

        // Returns only when both pages are missing.
        if (null == _page_Tournament_Info && null == _page_Tournament_Prize)
            return;

        _lbl_ticket_cnt.color = Color.white;
        _lbl_ticket_cnt.text = string.Format("{0} x {1}", StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_REGISTER_AVAILABLE_TICKET), _iTicketCnt);

        //! 등록 마감
        if (StateType.REGISTERING == curStateType)
        {
            _lbl_moreInfo_title.text = StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_INFO_STARTS);
            _lbl_moreInfo_value.text = "-";
            _lbl_moreInfo_value.color = Color.white;
            // The info page calls Update_StartIn with the countdown text while this callback is
            // set.
            _page_Tournament_Info.Add_callBack_StartIn(Update_StartIn);
            _toggle_Double.transform.parent.gameObject.SetActive(false);
            _toggle_Ticket.transform.parent.gameObject.SetActive(false);
            return;
        }

        if(StateType.FINISH == curStateType)
        {
            _toggle_Double.transform.parent.gameObject.SetActive(false);
            _toggle_Ticket.transform.parent.gameObject.SetActive(false);
            _lbl_moreInfo_title.text = StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_INFO_RANKED);
            if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
            {
                _lbl_moreInfo_value.text = GameManager.Instance.GetOrdinalSuffix(BustOutRank, false, false);
            }
            else
            {
                _lbl_moreInfo_value.text = string.Format(StringPack.GetString(SpecialCharacters.STRING_TOURNAINFO_RANKING), BustOutRank);
            }
            return;
        }
        
        _toggle_Double.transform.parent.gameObject.SetActive(true);
        _toggle_Ticket.transform.parent.gameObject.SetActive(true);
        if (StateType.REENTRY == curStateType)
        {
            _lbl_moreInfo_title.text = StringPack.GetString(SpecialCharacters.STRING_RE_ENTRY_U);
        }
        else
        {
            _lbl_moreInfo_title.text = StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_REGISTER_BUYIN);
        }

        string str = "";

        // With buy-in 1000 and fee 100: ticket plus double shows the ticket word plus 1000
        // (nBuyinMoney minus the fee), double alone shows 2100, neither shows 1100. Whenever the
        // ticket toggle is checked, the ticket count is shown one lower in red, counting the
        // ticket that would be spent.
        if (_toggle_Ticket.value && _toggle_Double.value)
        {
            str = string.Format("{0}+{1}", StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_REGISTER_TICKET), GameManager.Instance.ToStringMoney(nBuyinMoney - nBuyinFee, Define.eMoneyType.MONEY_DEFAULT));
            _lbl_moreInfo_value.color = Color.yellow;
            _lbl_ticket_cnt.color = Color.red;
            _lbl_ticket_cnt.text = string.Format("{0} x {1}", StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_REGISTER_AVAILABLE_TICKET), _iTicketCnt - 1);
        }
        else if (_toggle_Ticket.value && !_toggle_Double.value)
        {
            _lbl_moreInfo_value.color = Color.white;
            if (IsOnlyTicketRegTourna(_curTourInfo.info.bBuyinType))
                str = StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_INFO_TICKETONLY);
            else
                str = StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_REGISTER_TICKET);
            _lbl_ticket_cnt.color = Color.red;
            _lbl_ticket_cnt.text = string.Format("{0} x {1}", StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_REGISTER_AVAILABLE_TICKET), _iTicketCnt - 1);
        }
        else if (!_toggle_Ticket.value && _toggle_Double.value)
        {
            str = string.Format("{0}", GameManager.Instance.ToStringMoney(nDoubleBuyinMoney, Define.eMoneyType.MONEY_DEFAULT));
            _lbl_moreInfo_value.color = Color.yellow;
        }
        else
        {
            if (IsOnlyTicketRegTourna(_curTourInfo.info.bBuyinType))
                str = StringPack.GetString(SpecialCharacters.STRING_LOBBY_TOURNAMENT_LIST_INFO_TICKETONLY);
            else
                str = string.Format("{0}", GameManager.Instance.ToStringMoney(nBuyinMoney, Define.eMoneyType.MONEY_DEFAULT));
            _lbl_moreInfo_value.color = Color.white;
        }

        _lbl_moreInfo_value.text = str;
        // Removing the countdown callback outside REGISTERING stops it writing over the value
        // label.
        _page_Tournament_Info.Remove_callback_StartIn();
    }

    /// <summary>
    /// Unchecks the ticket toggle and hides its check mark before enabling or disabling it, so
    /// every count update leaves it unchecked.
    /// </summary>
    private void EnableToggleTicket(bool isEnable)
    {
        _toggle_Ticket.activeSprite.alpha = 0f;
        _toggle_Ticket.value = false;
        if (isEnable)
        {
            On_TicketToggleButton();
        }
        else
        {
            Off_TicketToggleButton();
        }
    }

    private void On_TicketToggleButton()
    {
        _toggle_Ticket.GetComponent<BoxCollider>().enabled = true;
        _lbl_toggle_Ticket.color = Color.white;
    }

    /// <summary>
    /// A disabled ticket toggle loses its collider, is greyed and is unchecked.
    /// </summary>
    private void Off_TicketToggleButton()
    {
        _toggle_Ticket.GetComponent<BoxCollider>().enabled = false;
        _lbl_toggle_Ticket.color = Color.gray;
        _toggle_Ticket.value = false;
        _toggle_Ticket.GetComponent<UISprite>().color = Color.gray;

    }

    /// <summary>
    /// Enables the ticket toggle with two or more tickets, or with exactly one when the account
    /// covers the buy-in without fee, for example at least 1000 for buy-in 1000 and fee 100. The
    /// double toggle needs the DOUBLE option and a tournament that is not ticket-only; it is
    /// enabled when the ticket toggle is, otherwise only when the account covers nDoubleBuyinMoney,
    /// 2100 in that example.
    /// </summary>
    public void Update_DoubleToggleButton()
    {
        if (_curTourInfo == null)
            return;

        //! 토글 등록버튼 체크시 둘다
        if (_iTicketCnt >= 2)
        {
            On_TicketToggleButton();
        }
        //! 둘에 하나면 소지금 포함
        else if (_iTicketCnt == 1 && GlobalData.GetDBLoginInfo().n64TotalAccount >= (nBuyinMoney - nBuyinFee))
        {
            On_TicketToggleButton();
        }
        else
        {
            Off_TicketToggleButton();
        }

        if (Define.BITCOMPARE(_curTourInfo.info.bOptionType, (int)FPDefineMC.ME_TourOptionType.DOUBLE) && false == IsOnlyTicketRegTourna(_curTourInfo.info.bBuyinType))
        {
            if (_toggle_Ticket.GetComponent<BoxCollider>().enabled)
            {
                On_DoubleToggleButton();
            }
            else
            {
                if (GlobalData.GetDBLoginInfo().n64TotalAccount < nDoubleBuyinMoney)
                    Off_DoubleToggleButton();
                else
                    On_DoubleToggleButton();
            }
        }
        else
        {
            Off_DoubleToggleButton();
        }
    }

    /// <summary>
    /// Disabling the double toggle removes its collider, greys it, unchecks it and hides its check
    /// mark.
    /// </summary>
    private void Off_DoubleToggleButton()
    {
        _toggle_Double.GetComponent<BoxCollider>().enabled = false;
        _toggle_Double.activeSprite.color = Color.gray;
        _toggle_Double.GetComponent<UISprite>().color = Color.gray;
        _toggle_Double.value = false;
        _toggle_Double.activeSprite.alpha = 0f;

        _lbl_toggle_Double.color = Color.gray;
    }

    /// <summary>
    /// Enabling it restores the collider and the white label but leaves it unchecked.
    /// </summary>
    private void On_DoubleToggleButton()
    {
        _toggle_Double.GetComponent<BoxCollider>().enabled = true;
        _toggle_Double.value = false;
        _toggle_Double.activeSprite.alpha = 0f;

        _lbl_toggle_Double.color = Color.white;
    }

    /// <summary>
    /// Countdown callback from the info page; it writes only while the state is REGISTERING, so
    /// other states' text is kept.
    /// </summary>
    public void Update_StartIn(string sTime)
    {
        if (StateType.REGISTERING == curStateType)
            _lbl_moreInfo_value.text = sTime;
    }

    private void OnDestroy()
    {
    }
	
    #region Reflection
    /// <summary>
    /// The reflection helpers do nothing when no reflection sprite is assigned.
    /// </summary>
    public void SetSpriteReflection(string spriteName)
    {
        if (null != _sprReflection)
            _sprReflection.spriteName = spriteName;
    }

    public void OnOffSprRefrection(bool b)
    {
        if (null != _sprReflection)
            _sprReflection.gameObject.SetActive(b);
    }
    #endregion

    #region Effect
    /// <summary>
    /// Fetches the big-channel edge effect once and reuses it, parents it to the first child at
    /// local origin and unit scale, and sets its Spine animation btn_big to loop.
    /// </summary>
    private void CreateCardEffect()
    {
        if (null == _CardEffect)
        {
            _CardEffect = EffectManager.Instance.GetLobbyChannelEnge(EffectManager.LOBBY_CHANNEL_EDGE.TYPE_BIG);
        }

        // Name and parent are set on every call, so calling it again re-places the existing effect
        // instead of adding another.
        _CardEffect.name = "CardEffect btn_big";
        _CardEffect.transform.parent = transform.GetChild(0);
        _CardEffect.transform.localPosition = Vector3.zero;
        _CardEffect.transform.localScale = Vector3.one;

        if (null != _CardEffect)
        {
            SkeletonAnimation EffectMeshComponent = _CardEffect.GetComponentInChildren<SkeletonAnimation>();

            if (null != EffectMeshComponent)
            {
                EffectMeshComponent.loop = true;
                EffectMeshComponent.AnimationName = "btn_big";
            }

        }
    }

    /// <summary>
    /// Fetches the lock effect once, then parents it to the first child at local origin and unit
    /// scale; does nothing when the item has no children.
    /// </summary>
    protected void CreateEffect_Lock()
    {
        Debug.Log("CreateEffect_Lock isOpen:" + isOpen);
        if (0 == transform.childCount) return;

        if (null == _Effect_Lock)
        {
            _Effect_Lock = EffectManager.Instance.GetLobbyChannelLock();
        }

        _Effect_Lock.transform.parent = transform.GetChild(0);
        _Effect_Lock.transform.localPosition = Vector3.zero;
        _Effect_Lock.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Same as CreateEffect_Lock, for the re-entry effect.
    /// </summary>
    protected void CreateEffect_ReEntry()
    {
        if (0 == transform.childCount) return;

        if (null == _Effect_ReEntry)
        {
            _Effect_ReEntry = EffectManager.Instance.GetLobbyChannelReEntry();
        }

        _Effect_ReEntry.transform.parent = transform.GetChild(0);
        _Effect_ReEntry.transform.localPosition = Vector3.zero;
        _Effect_ReEntry.transform.localScale = Vector3.one;
    }
    #endregion


}
