/*
 * Base MonoBehaviour for a poker table scene. It sets up the table's look for each game kind, runs
 * the exit and back flows, shows popups for server errors, and plays mini-game and event effects.
 * Network packets arrive through OnPacket and OnQuickPacket and go into two locked queues. Update
 * drains them on the main thread, at most one packet per frame, and starts the matching coroutine
 * from _handlerTable, which subclasses fill in InitHandlerTable. The normal queue is held back by
 * NetworkLock until OnPacketUnLock clears it or a timeout runs out. SetGameSceneManager and
 * SetGameInfo must run before Start and SetGameImage, because those use _gameSceneManager and
 * _targetGameTable.
 */
using DefineMC;
using static FPDefineMC;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using static GameManager;
using Debug = UnityEngine.Debug;

/// <summary>
/// Subclasses supply the game-specific parts: the packet handler table, the wait-list UI, the hand
/// evaluation and printing, the table texture and logo choice, and the option refresh.
/// </summary>
public abstract class BaseGame : MonoBehaviour, IEscapeKey
{
    protected GameSceneManager _gameSceneManager;
    protected EventBetButtonController _eventBetButtonController;

    protected int _iServerId; // 서버에게 할당 받은 ServerID
    /// <summary>
    /// Set only in SetGameInfo. bGameKind, bGSNo, wTableNo and strPassword all read it, so they
    /// throw until SetGameInfo has run.
    /// </summary>
    private TargetGameTable _targetGameTable;

    public UserSlot _goUserSlot;
    public TableCard _goTableCard;
    public UserChip _goUserChip;
    public CardOpenAction _cardOpenAction;

    [Header("Deal Card Pos")]
    public Transform tDealNormal;
    public Transform tDealFree;

    [Header("Room Info Label")]
    public GameObject _objTournaInfo;
    public GameObject _objFriendMatchInfo;
    public UILabel _lblMatchInfo1;
    public UILabel _lblMatchInfo2;
    public UISprite _sprChannel;
    public UISprite _sprGameKind;
    
    protected GameObject _goCamera;
    public UIPanel _panelTopLeft;

    // 블라인드 상승업
    public UILabel _lblBlindUpInfo;
    public UILabel _lblBlindUpTime;

    [Header("Table Image")]
    public Texture2D[] _refTexTableHoldem_Dealer;
    public Texture2D[] _refTexTableHoldem;

    public Texture2D[] _refTexTableRoyalHoldem_Dealer;
    public Texture2D[] _refTexTableRoyalHoldem;

    public Texture2D[] _refTexTableOmaha_Dealer;
    public Texture2D[] _refTexTableOmaha;

    public Texture2D[] _refTexTableTournament_Dealer;
    public Texture2D[] _refTexTableTournament;

    public Texture2D[] _refTexTableSitAndGo_Dealer;
    public Texture2D[] _refTexTable_MonthlyArena;

    public Texture2D[] _refTexTableGold_Dealer;
    public Texture2D[] _refTexTableGold;

    /// <summary>
    /// Index 0 is the default theme, and SetGameImageCommon switches to index 1 for two-seat
    /// tables.
    /// </summary>
    public Texture2D[] _refTexTableBG;

    public GameObject _objEventEffect;
    /// <summary>
    /// Indexed by the server's EventType minus one in CBApiEventGameRoom, so EventType 1 uses
    /// element 0.
    /// </summary>
    public GameObject[] _refEventEffect;

    public UITexture _texTable;
    public UITexture _texTheme;

    public GameObject _obj_TableEventCover; // 이벤트로 텍스쳐 변경시 구슬이 보이는 버그 제거
    public UISprite _sprCardShoe;
    public UISprite _sprCompanyLogo;
    public UISprite _sprLogoGameKind; // Table_logo_holdem0
    public UISprite _sprLogoGold;

    // Dealer
    public UITexture _texDealer;
    public Dealer _Dealer;

    [Header("Chat And Emoticon")]
    public Process_LuckEvent _LuckEvent;
    public UITextList _lstChat;
    public UIInput _iptChat;
    public UILabel _lblDealerTip;
    public UILabel _lblBB;


    [Header("Popup - Message")]
    public GameObject _objPopupParent;
    public GameObject _refMessagePopup;
    /// <summary>
    /// Counts the popups made by CreatePopup_Ok, so each new popup gets a panel depth one higher
    /// than the last.
    /// </summary>
    private int _iPopupPanelNum;

    [Header("Popup - ETC")]
    public Buyin _goBuyin;
    public TournamentGameUI _goTournamentMsg;
    public TournamentGamePopup _goTournamentPopup;
    public UI_SitAndGo _SitAndGo;
    public NoticeEmergency _goNotice;
    public JokboAnimController _jokboAnimCon;

    [Header("Message - Warning")]
    public bool _isShowWarning = false;
    public byte _bRebuyPercent;
    public GameObject _objWarning;
    public UILabel _lblWarning;

    [Header("Event Mini Game Effect")]
    public GameObject[] pf_EventGame1_ingameCard = new GameObject[3];
    public GameObject pf_EventGame1_ingameCard_end;

    public GameObject _MiniGameCardEffect;
    public ME_RunItTwice _eRunItTwice = new ME_RunItTwice();

    /// <summary>
    /// -1 until a seat is assigned. OnDistributeComplete uses it as an index into the dealt-card
    /// array, so it must hold a real seat by then.
    /// </summary>
    protected sbyte _bMySeat = -1;

    protected bool _isStageEndCondition = true;
    protected int _iWinnerSeat = -1;
    protected bool _isFirstUserRate = true;

    // For StageInfo
    public float _fLevelupTime;
    public float _fBreakTime;
    // ~For StageInfo

    protected bool _isEventRoom = false;

    protected long _lSBlind;
    protected long _lBBlind;
    protected byte _bMaxUser;
    protected byte _bGameOption;
    protected long _lIncomeMoney;
    protected bool _isReservation = false;
    protected sbyte _bTotWaitUserCnt = -1;
    protected bool bTryToLeaveGameRoom = false;

    //방입장 개인 정보들...
    protected byte _bJoinType;                    // 게임 입장 타입                     
    protected bool _isRoomMaster = false;         // 방장 여부
    protected int _iRoomRecordWin;                // 방 진행 상황 (승)
    protected int _iRoomRecordLose;                // 방 진행 상황 (패)
    protected long _lWinning = 0L;                // 승리금액

    protected uint _dwTableState;                 // 인게임에서 바꿔주는 테이블 상태 정보
    protected bool _isGoldRoom;

    protected long _lMyTotalReturnMoney = 0L; // 이벤트 토너먼트의 다시하기에 사용해야할 금액

    /// <summary>
    /// While true, UpdatePacket holds back the normal queue. _fLockTime adds up the frame time
    /// spent locked, and _LockPacketType keeps the last dispatched type for the timeout log.
    /// </summary>
    private bool _NetworkLock = false;
    private float _fLockTime = 0f;
    private Type _LockPacketType;

    // If want lockless queue - http://introcs.cs.princeton.edu/java/misc/MessagingTest.java
    private Queue<object> _packetQueue = new Queue<object>(64);
    /// <summary>
    /// Quick packets skip NetworkLock and are dispatched before any normal packet in the same
    /// frame.
    /// </summary>
    private Queue<object> _packetQuickQueue = new Queue<object>(64);

    /// <summary>
    /// Maps a packet's runtime type to its coroutine handler. UpdatePacket calls ContainsKey on it,
    /// so it must be filled before the first Update.
    /// </summary>
    public Dictionary<Type, PacketHandler> _handlerTable = null;

    /// <summary>
    /// Handlers return IEnumerator so UpdatePacket can run them as coroutines that span several
    /// frames.
    /// </summary>
    public delegate IEnumerator PacketHandler(object packet);
    public abstract void InitHandlerTable();
    public abstract void AddWaitTotUserCnt(bool isAdd);
    public abstract void UpdateUIWaitList();

    public abstract uint GetSendBtnFlag();

    protected TableCardInfo _CardInfo = new TableCardInfo();
    /// <summary>
    /// Counts the MPSC_StageInfo packets still waiting in the backlog, to decide whether to speed
    /// the game up.
    /// </summary>
    private short _dwFestestConditionCount = 0;
    protected abstract HandCalculator.HandInfo GetOnlyHandCardJokbo(byte __bSeat);
    protected abstract void PrintHand_Preflop(sbyte __bSeat);
    protected abstract void SetTableTextureImage(byte __bSINo, long __lSBlind, byte __bMaxUser);
    protected abstract void SetTableLogoImage(byte __bSINo, long __lSBlind, byte __bMaxUser);
    public abstract void UpdateOption();

    protected List<sTournaResultUser> _listKnockedOut = new List<sTournaResultUser>();

    private readonly string _strStopwatchKey_Daylimit = typeof(BaseGame).Name + "_DayLimit";

    public int ServerID
    {
        get { return _iServerId; }
        set { _iServerId = value; }
    }

    // Info
    public byte bGameKind
    {
        get { return _targetGameTable._SINo; }
    }

    public byte bGSNo
    {
        get { return _targetGameTable._GSNo; }
    }

    public ushort wTableNo
    {
        get { return _targetGameTable._wTableNo; }
    }

    public string strPassword
    {
        get { return _targetGameTable._strPW; }
        set { _targetGameTable._strPW = value; }
    }

    public bool NetworkLock
    {
        get { return _NetworkLock; }
        set { _NetworkLock = value; }
    }

    // Network Table And Chip Information
    public ushort TableNo
    {
        get { return wTableNo; }
    }

    // Game Info
    public byte bGameOption
    {
        get { return _bGameOption; }
    }

    public sbyte bTotWaitUserCnt
    {
        get { return _bTotWaitUserCnt; }
        set { _bTotWaitUserCnt = value; }
    }
    public bool isGoldRoom { get { return _isGoldRoom; } }

    public long lAnte { get; set; }
    public long lSBlind
    {
        get { return _lSBlind; }
        set { _lSBlind = value; }
    }

    public virtual long lBBlind
    {
        get { return _lBBlind; }
        set { _lBBlind = value; }
    }

    // MY HandCard Info
    public virtual sbyte bMySeat
    {
        get { return _bMySeat; }
        set { _bMySeat = value; }
    }

    /// <summary>
    /// The setter always calls UpdateUIWaitList, even when the value does not change.
    /// </summary>
    public bool Reservation
    {
        get { return _isReservation; }
        set
        {
            _isReservation = value;

            UpdateUIWaitList();
        }
    }

    /// <summary>
    /// Also caches the bet button controller from the scene manager. Start passes _gameSceneManager
    /// on to the tournament popup, so this call has to come first.
    /// </summary>
    public void SetGameSceneManager(GameSceneManager __gameSceneManager)
    {
        _gameSceneManager = __gameSceneManager;
        _eventBetButtonController = _gameSceneManager.GetEventBetButtonController();
    }

    public GameSceneManager GetGameSceneManager()
    {
        return _gameSceneManager;
    }

    /// <summary>
    /// Keeps a new TargetGameTable built from the argument, so strPassword writes go to that
    /// instance. It also points the user slot back at this game.
    /// </summary>
    public void SetGameInfo(GameObject goCamera, int iServerid, TargetGameTable __targetGameTable)
    {
        ServerID = iServerid;
        _goCamera = goCamera;

        _targetGameTable = new TargetGameTable(__targetGameTable);
        _goUserSlot._curBaseGame = this;
    }

    /// <summary>
    /// Registers for the escape key two seconds after Start, so the key does not reach OnBackButton
    /// during that time.
    /// </summary>
    IEnumerator IEDelayAttachEscapeKey()
    {
        yield return YieldCache.WaitForSeconds(2f);
        this.AttachEscapeKey();
    }

    /// <summary>
    /// Resets the static leave and final-table flags, hands the tournament popup its server id and
    /// scene manager, and clears the blind-up labels.
    /// </summary>
    protected virtual void Start()
    {
        StartCoroutine(IEDelayAttachEscapeKey());

        // The "daily" preference is reset to 0 each time a table starts.
        PlayerPrefs.SetInt("daily", 0);
        AssignManager.Instance.bTryToLeaveGameRoom = false;
        GameManager.Instance.isTounaFinalTable = false;

        _goTournamentPopup.ServerID = ServerID;
        _goTournamentPopup.SetGameSceneManager(_gameSceneManager);
        _lblBlindUpInfo.text = null;
        _lblBlindUpTime.text = null;
    }

    void OnGUI()
    {
    }

    public void OnDisable()
    {
        // Checked for null because the object can be disabled before SetGameSceneManager has run.
        if (_gameSceneManager != null)
            _gameSceneManager.gameUI.Deactive_HandRankingTable();
    }

    void OnDestroy()
    {
        // Undoes the tournament packet registration and the escape-key attach made by
        // IEDelayAttachEscapeKey.
        ClassSingleton<TournamentController>.Instance.RegPacketGame_Detach();
        this.DetachEscapeKey();
    }

    void Destroy()
    {
        bMySeat = -1;
    }

    /// <summary>
    /// 헤즈업, 토너먼트, 싯앤고 테이블의 공통 이미지 설정. 일반 테이블이면 true 반환
    /// </summary>
    public bool SetGameImageCommon(byte __bSINo, long __lSBlind, byte __bMaxUser)
    {
        _texTheme.mainTexture = _refTexTableBG[0];

        if (MonthlyArena.DEF.IsArena(__bSINo))
            _gameSceneManager.gameUI.Active_ArenaUI(__bSINo, 0, 0L);

        if (Define.IS_GAMEKIND_GOLD(__bSINo, __lSBlind))
            _sprLogoGold.gameObject.SetActive(true);

        if (__bMaxUser == 2)
        {
            _sprCardShoe.gameObject.SetActive(true);
            _texTheme.mainTexture = _refTexTableBG[1];
            _sprLogoGameKind.spriteName = "Table_logo_Headsup";
            _sprLogoGameKind.MakePixelPerfect();
        }
        else if (Define.BITGAMETOURNA(__bSINo))
        {
            // No null check is made, so tournament info for this ServerID must already be loaded
            // in the TournamentController.
            LMSC_TMLobbyInfoRes tournaInfo = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByServerID(ServerID);

            // Gold and non-gold tournaments both set the dealer's big blind to 10000. Only the
            // label changes: 1 for gold and 10000 otherwise.
            if (tournaInfo.t_tour_info.bGold != 0)
            {
                _sprLogoGold.gameObject.SetActive(true);
                _lblBB.text = string.Format("{0}", GameManager.Instance.ToStringMoney(1L, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
                Dealer._lBBlind = 10000L;
            }
            else
            {
                _lblBB.text = string.Format("{0}", GameManager.Instance.ToStringMoney(10000L, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
                Dealer._lBBlind = 10000L;
            }

            _texTable.mainTexture = _refTexTableTournament_Dealer[0];
            _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.Tourna);

            // Only the two listed tour types replace the company logo. Any other type keeps the
            // company logo and only gets the tournament game-kind logo.
            switch ((ME_TourType)tournaInfo.t_tour_info.bTournamentType)
            {
                case FPDefineMC.ME_TourType.TT_WPT:
                    _sprCompanyLogo.spriteName = "Table_logo_wpt";
                    _sprCompanyLogo.MakePixelPerfect();
                    _sprLogoGameKind.spriteName = "Table_logo_alpha0";
                    _sprLogoGameKind.MakePixelPerfect();
                    break;
                case FPDefineMC.ME_TourType.TT_FCOP:
                    _sprCompanyLogo.spriteName = "Table_logo_fcop";
                    _sprCompanyLogo.MakePixelPerfect();
                    _sprLogoGameKind.spriteName = "Table_logo_alpha0";
                    _sprLogoGameKind.MakePixelPerfect();
                    break;
                default:
                    _sprLogoGameKind.spriteName = "Table_logo_Tournament";
                    _sprLogoGameKind.MakePixelPerfect();
                    break;
            }

            _objTournaInfo.SetActive(true);
            _gameSceneManager.gameUI.obj_RoyalHoldemPlayRanking.SetActive(false);
            Api_GetEventGameRoom(__bMaxUser);
            return false;
        }
        else if (Define.BITGAMEKIND(16u, __bSINo))
        {
            _lblBB.text = string.Format("{0}", GameManager.Instance.ToStringMoney(10000L, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
            Dealer._lBBlind = 10000L;
            LobbyManager.Instance.LobbyTabKind = LobbyManager.eLobby_Tab_Type.Tab_SitAndGo;

            _texTable.mainTexture = _refTexTableSitAndGo_Dealer[0];
            _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.SitAndGo);
            _sprLogoGameKind.spriteName = "Table_logo_SIT&GO";
            _objTournaInfo.SetActive(false);
            _gameSceneManager.gameUI.obj_RoyalHoldemPlayRanking.SetActive(false);
            _SitAndGo.InitUI();
            _sprLogoGameKind.MakePixelPerfect();
            // Always passes 9, so Api_GetEventGameRoom asks for table type 3.
            Api_GetEventGameRoom(9);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Kind 16 shows a fixed 10000 in default money format and switches the lobby tab to
    /// Sit&amp;Go. Any other kind shows lBBlind in in-game money format and gives it to the dealer.
    /// </summary>
    void InitGameEtc(byte __bSINo)
    {
        if (__bSINo == 16)
        {
            _lblBB.text = string.Format("{0}", GameManager.Instance.ToStringMoney(10000L, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
            Dealer._lBBlind = 10000L;
            LobbyManager.Instance.LobbyTabKind = LobbyManager.eLobby_Tab_Type.Tab_SitAndGo;
            return;
        }

        _lblBB.text = string.Format("{0}", GameManager.Instance.ToStringMoney(lBBlind, Define.eMoneyType.MONEY_INGAME, true, false, true));
        Dealer._lBBlind = lBBlind;
    }

    /// <summary>
    /// The event-room request is sent once per call: here for normal tables, or inside
    /// SetGameImageCommon for tournament and Sit&amp;Go tables.
    /// </summary>
    public void SetGameImage(byte __bSINo, long __lSBlind, byte __bMaxUser)
    {
        _Dealer.SetTableInfo(__bMaxUser, __bSINo, __lSBlind);
        _lblDealerTip.text = StringPack.GetString("STRING_DEALER_TIP_BUTTON");

        if (SetGameImageCommon(__bSINo, __lSBlind, __bMaxUser))
        {
            _objTournaInfo.SetActive(false);
            _gameSceneManager.gameUI.obj_RoyalHoldemPlayRanking.SetActive(false);
            SetTableTextureImage(__bSINo, __lSBlind, __bMaxUser);
            SetTableLogoImage(__bSINo, __lSBlind, __bMaxUser);
            InitGameEtc(__bSINo);
            Api_GetEventGameRoom(__bMaxUser);
        }
    }

    public void OnDealerDistributeAnimationEnd()
    {
        _Dealer.SetSpineDealerIdle();
    }

    /// <summary>
    /// The hand ranking is worked out inside the card-open animation callback. PrintHand_Preflop is
    /// called right after the callback is registered, not inside it.
    /// </summary>
    public void OnDistributeComplete(MPSC_HO_DealtCardInfo pck)
    {
        _cardOpenAction.OnPlayerAnimation(() => {
            _goUserSlot.OnClose3DCardOpenScene();

            int rank = 0;
            int[] result = new int[5];
            int[] bestCard = new int[5];

            // Only slots 0 and 1 are filled, with the player's two hole cards. Slots 2 to 4 stay
            // 0, so hole cards {a,b} become {a,b,0,0,0}.
            for (int i = 0; i < result.Length; i++)
            {
                if (i < 2)
                {
                    result[i] = pck.rPCard[_bMySeat].bCard[i];
                }
            }

            HandRanking_Calculator hcalc = new HandRanking_Calculator();

            // The hand history and the observer get data only when the calculator reports success.
            if (hcalc.checker(result, ref rank, ref bestCard))
            {
                // The best five cards are narrowed from int to byte for SetJokbo.
                byte[] num = new byte[5];
                for (int i = 0; i < num.Length; i++)
                {
                    num[i] = (byte)bestCard[i];
                }
                // 핸드 히스토리 족보 저장
                HandHistoryData.currentHandHistoryData.SetJokbo(_bMySeat, (uint)GameManager.Instance.Conver_HandResultTo_HandRanking(rank), num, false);
                // 핸드 랭킹 관찰자에 패 넘겨주기
                ClassSingleton<ObserverHandRankingTable>.Instance.Excute_SetPlayerHandCard_Holdem((byte)_bMySeat, pck.rPCard[(int)_bMySeat].bCard);
            }
        });
        PrintHand_Preflop(_bMySeat);
    }

    public void Api_GetEventGameRoom(byte bMaxUser)
    {
        // A 6-seat table gives TableType=2. Any other size, such as 9 or 2, gives TableType=3.
        byte bTableType = (byte)((bMaxUser == 6) ? 2 : 3);

        string strParam = string.Format("TableType={0}", bTableType);
        string url = GameManager.Instance.GetWebUrl(eWebReqAddressType.eWebReqAddressType_EventTableImg, strParam);
        // The two callback names are passed as strings, so they must match the method names below.
        DownManager.Add(EDownManagerType.API, url, false, this.gameObject, "CBApiEventGameRoom", "CBApiFail_EventGameRoom");
    }

    void CBApiFail_EventGameRoom()
    {
    }
    /// <summary>
    /// Parses the event-table reply and stops on a null parse or a nonzero ReturnCode.
    /// TableImageCheck "Y" marks the room as an event room. With a nonzero EventType it loads the
    /// event texture into the theme and plays the effect, dealer event, logo and sound that match
    /// that type.
    /// </summary>
    void CBApiEventGameRoom(CDownManagerItem item)
    {
        JSONNode userInfo = JSONNode.Parse(item.objDownloaded as string);

        if (userInfo == null)
        {
            return;
        }
        if (userInfo["ReturnCode"].AsInt == 0)
        {
            string strTableImageCheck = userInfo["TableImageCheck"].Value; // "N" 이면 사용안함, "Y"이면 사용함
            string strImage = userInfo["TableImage"].Value; // 이벤트 테이블 텍스쳐
            _isEventRoom = strTableImageCheck.Equals("Y");
            if (!_isEventRoom)
                return;

            int iEventType = userInfo["EventType"].AsInt; // 이벤트에 맞는 애니메이션을 재생하기 위한 변수
            if (iEventType == 0)
            {
                return;
            }
            Singleton<TextureManager>.Instance.WebDownloadCacheMemory(strImage, _texTheme);
            switch (iEventType)
            {
                case 1:
                    _obj_TableEventCover.SetActive(true);
                    break;
            }

            // Keeps EventType - 1 inside the array. With two effects, EventType 2 plays element 1
            // and EventType 3 plays nothing.
            if (_refEventEffect.Length >= iEventType)
            {
                GameObject obj = GameObject.Instantiate(_refEventEffect[iEventType - 1], _objEventEffect.transform.localPosition, Quaternion.identity);
                obj.transform.parent = _objEventEffect.transform;

                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                // The two-argument overload here is UnityEngine.Object.Destroy, which removes the
                // effect after 2 seconds. It is not the class's own parameterless Destroy.
                Destroy(obj, 2.0f);
            }
            // Six-seat tables skip the dealer's event animation.
            if (_bMaxUser != 6)
                _Dealer.SetEvent(true, iEventType);

            string strSprite = ""; // 할로윈 이벤트때만 쓰이는 하드코딩
            switch (iEventType)
            {
                case 1: // 할로윈
                    strSprite = "Table_logo_halloween"; break;
            }
            if (strSprite.CompareTo("") != 0)
                _sprLogoGameKind.spriteName = strSprite;

            switch (iEventType)
            {
                case 1: // 할로윈
                    Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.THEME_EVENT_INGAME_HALLOWEEN);
                    break;
            }
        }
    }

    public void SetPos(Vector3 vecPos)
    {
        // The top-left panel is turned off before the game object is moved.
        _panelTopLeft.enabled = false;
        transform.localPosition = vecPos;
    }

    #region User Interface
    #region public Button Function 

    /// <summary>
    /// 뒤로가기 기능의 함수
    /// </summary>
    public void OnBackButton()
    {
        int iSeatNo = GameManager.Instance.GetMySeatNo(ServerID);
        // A reserved player gets the leave-table text. Both popups then send a close packet if the
        // player is seated, or tell the open scene to quit directly if not.
        if (Reservation)
        {
            OnActiveExitReservationPopup();
            return;
        }

        OnActiveExitPopup();
    }

    /// <summary>
    /// 게임 종료 팝업을 활성화하는 메서드
    /// </summary>
    void OnActiveExitPopup()
    {
        PopupManager.Instance.CreatePopup_OkCancel(StringPack.GetString("STRING_BASEGAME_EXIT"), () =>
        {
            GameManager.Instance.isOnChangeTable = false;

            // A seat number of 0 or more means the server holds a seat, so the exit goes through
            // the server and not straight to the scene.
            int iSeatNo = GameManager.Instance.GetMySeatNo(_iServerId);
            if (iSeatNo >= 0)
            {
                // 게임 종료 패킷 전송
                SendPacketManager.Send_MPBT_ConnectClose(_iServerId);
            }
            else
            {
                SceneManager.Instance.getOpenScene.SendMessage("OnQuitGame", ServerID);
            }
        });
    }

    /// <summary>
    /// 예약 시 게임 종료 팝업을 활성화 하는 메서드
    /// </summary>
    void OnActiveExitReservationPopup()
    {
        PopupManager.Instance.CreatePopup_OkCancel(StringPack.GetString("STRING_BASEGAME_LEAVETABEL"), () =>
        {
            int iSeatNo = GameManager.Instance.GetMySeatNo(_iServerId);
            if (iSeatNo >= 0)
            {
                // 게임 종료 시 예약 리스트 취소 패킷 전송
                SendPacketManager.Send_MPBT_ConnectClose(_iServerId);
            }
            else
            {
                SceneManager.Instance.getOpenScene.SendMessage("OnQuitGame", ServerID);
            }
        });
    }

    /// <summary>
    /// 게임 종료시 호출하는 메서드
    /// </summary>
    public void OnExitGameRoom()
    {
        // DontRequireReceiver stops Unity from logging an error when the parent has no OnQuitGame.
        this.gameObject.transform.parent.SendMessage("OnQuitGame", ServerID, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// 게임 시작 버튼
    /// </summary>
    public void OnClickStartBtn()
    {
        // Nothing is sent while the game kind is 0.
        if (bGameKind > 0)
        {
            SendPacketManager.Send_MPCS_GameStartRes(ServerID);
        }
    }

    /// <summary>
    /// 착석 버튼
    /// </summary>
    public virtual void OnClickUserBox()
    {
        // Returns while ServerID is still 0, its default before SetGameInfo assigns one.
        if (ServerID == 0)
        {
            return;
        }

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

        if (Define.BITGAMETOURNA(bGameKind))
        {
            OnClickTournaInfo();
        }
    }

    /// <summary>
    /// 토너먼트 안내 정보 버튼
    /// </summary>
    public void OnClickTournaInfo()
    {
        TournamentGamePopup.ShowPopup_DetailInfo();
    }

    public void ShowTournaAlarm(int iTournaNum, string strMsg)
    {
    }
    #endregion

    #region Community Popup
    /// <summary>
    /// 커뮤니티팝업 버튼
    /// </summary>
    public void OnClickCommunityButton()
    {
        GameSceneManager gameManager = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();

        if (gameManager != null)
        {
            // The dummy user info is created only the first time, anchored 32 units below the
            // top-left anchor.
            if (AssignManager.Instance.CheckDummyUserInfo() == false)
                AssignManager.Instance.InitDummyUserInfo(gameManager.gameUI.GetAnchorTopLeft(), Vector3.down * 32f);
            gameManager.OnCommunityPopup_Active(bMySeat);
        }
    }
    #endregion

    #region Chat Method
    /// <summary>
    /// 채팅 버튼
    /// </summary>
    public void OnSendChat()
    {
        if (_lstChat != null)
        {
            // NGUI symbol markup is stripped first, so input that is only markup counts as empty
            // and is ignored.
            string text = NGUIText.StripSymbols(_iptChat.value);

            if (!string.IsNullOrEmpty(text))
            {
                _lstChat.Add(text);
                _iptChat.value = "";
                _iptChat.isSelected = false;
            }
        }
    }

    /// <summary>
    /// Submit 키 입력시 호출
    /// </summary>
    public void OnChatSubmit()
    {
    }
    #endregion

    private IEnumerator IEWarningMessage()
    {
        WarningMessage(true);
        yield return YieldCache.WaitForSeconds(30f);
        WarningMessage(false);
    }

    /// <summary>
    /// Does nothing if the warning is already in the asked state. Showing removes any leftover fade
    /// tweens, resets alpha and fills in the rebuy percent. Hiding adds a 0.5 second fade to alpha
    /// 0 but leaves the object active.
    /// </summary>
    public void WarningMessage(bool isShow)
    {
        if (_isShowWarning != isShow)
        {
            if (isShow == true)
            {
                _objWarning.SetActive(true);
                foreach (TweenAlpha oldTween in _objWarning.GetComponents<TweenAlpha>())
                {
                    oldTween.value = 1f;
                    Destroy(oldTween);
                }
                _lblWarning.text = string.Format(StringPack.GetString("OFC_WARNING_MESSAGE"), _bRebuyPercent);
            }
            else
            {
                TweenAlpha tweenAlpha = _objWarning.AddComponent<TweenAlpha>();
                tweenAlpha.from = 1f;
                tweenAlpha.to = 0f;
                tweenAlpha.duration = 0.5f;
                tweenAlpha.ResetToBeginning();
            }
            _isShowWarning = isShow;
        }
    }

    /// <summary>
    /// Switches the table to its final-table look, then snaps the camera's Y scale from 0 to 1 over
    /// 0.1 seconds. When that finishes, AniFinalTableExpansion runs. The tournament info is looked
    /// up before the camera null check.
    /// </summary>
    public void AniFinalTableReduction()
    {
        LMSC_TMLobbyInfoRes tournaInfo = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByServerID(ServerID);

        if (_goCamera == null)
            return;

        // Kinds with the 3u bits get the plain final-table texture, and the others get the dealer
        // version.
        if (Define.BITGAMEKIND(3u, bGameKind))
        {
            _texTable.mainTexture = _refTexTableTournament[1];
        }
        else
        {
            _texTable.mainTexture = _refTexTableTournament_Dealer[1];
        }

        switch ((ME_TourType)tournaInfo.t_tour_info.bTournamentType)
        {
            case FPDefineMC.ME_TourType.TT_WPT:
                _sprCompanyLogo.spriteName = "Table_logo_wpt";
                _sprCompanyLogo.MakePixelPerfect();
                _sprLogoGameKind.spriteName = "Table_logo_alpha0";
                _sprLogoGameKind.MakePixelPerfect();
                break;
            case FPDefineMC.ME_TourType.TT_FCOP:
                _sprCompanyLogo.spriteName = "Table_logo_fcop";
                _sprCompanyLogo.MakePixelPerfect();
                _sprLogoGameKind.spriteName = "Table_logo_alpha0";
                _sprLogoGameKind.MakePixelPerfect();
                break;
            default:
                // For other tour types only the sprite names change, with no MakePixelPerfect
                // call.
                _sprCompanyLogo.spriteName = "Table_logo2";
                _sprLogoGameKind.spriteName = "Table_logo_Fulpot";
                break;
        }
        _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.TournaFinal);
        _Dealer.OnFinalTable();
        _goUserSlot.FinalTableState();

        // Any earlier TweenScale is removed first, so the new tween is the only one scaling the
        // camera.
        Destroy(_goCamera.GetComponent<TweenScale>());

        TweenScale ts = _goCamera.AddComponent<TweenScale>();
        ts.from = new Vector3(1f, 0f, 1f);
        ts.to = new Vector3(1f, 1f, 1f);
        ts.duration = 0.1f;

        ts.eventReceiver = this.gameObject;
        ts.callWhenFinished = "AniFinalTableExpansion";

        ts.ResetToBeginning();
    }

    public void AniFinalTableExpansion()
    {
        if (_goCamera == null)
            return;

        // Removes the finished tween, leaving the camera at the tween's end scale of 1.
        Destroy(_goCamera.GetComponent<TweenScale>());
    }

    void Update()
    {
        UpdatePacket();
    }

    /// <summary>
    /// Runs once per frame from Update.
    /// </summary>
    public void UpdatePacket()
    {
        lock (_packetQuickQueue)
        {
            // At most one quick packet is handled per frame. If one was taken, the method returns
            // even when it had no handler, so the normal queue waits for the next frame.
            object packet = _packetQuickQueue.Count > 0 ? _packetQuickQueue.Dequeue() : null;
            if (packet != null)
            {
                Type type = packet.GetType();
                if (_handlerTable.ContainsKey(type))
                {
                    StartCoroutine(_handlerTable[type](packet));
                    OnShortcutPacket(packet);
                }
                return;
            }
        }

        if (NetworkLock == false)
        {
            lock (_packetQueue)
            {
                object packet = _packetQueue.Count > 0 ? _packetQueue.Dequeue() : null;
                if (packet == null)
                    return;

                Type type = packet.GetType();

                // Example: at normal speed, with 40 packets left after the dequeue and 3 of them
                // MPSC_StageInfo, the game switches to 5x speed. It returns to 1x once the queue
                // is empty while sped up.
                if (Time.timeScale == 1f && _packetQueue.Count > 31)
                {
                    //set ff
                    _dwFestestConditionCount = 0;
                    foreach (object item in _packetQueue.ToArray())
                    {
                        if(item.GetType() ==  typeof(MPSC_StageInfo)) _dwFestestConditionCount++;
                    }

                    if (_dwFestestConditionCount >= 2) SetGameSpeedToFastest();
                }
                else if(Time.timeScale > 1f && _packetQueue.Count == 0)
                {
                    //set normal
                    SetGameSpeedToNormal();
                }

                // Packets with no handler are dropped without setting the lock, but their type is
                // still recorded.
                _LockPacketType = type;
                if (_handlerTable.ContainsKey(type))
                {
                    // The lock is set before StartCoroutine. The coroutine runs synchronously up
                    // to its first yield, so a handler that unlocks at once is not overwritten.
                    NetworkLock = true;
                    _fLockTime = 0f;
                    StartCoroutine(_handlerTable[type](packet));
                    OnShortcutPacket(packet);
                }
            }
        }
        else
        {
            // Time.deltaTime follows timeScale, so at 5x speed the 18-second timeout ends after
            // about 3.6 real seconds.
            _fLockTime += Time.deltaTime;
            if (_fLockTime > 18f)
            {
                NetworkLock = false;
                _fLockTime = 0f;
                Debug.LogError("Error Network Lock(LastPacketName:" + _LockPacketType.ToString() + ")");
            }
        }
    }

    void SetGameSpeedToFastest()
    {
        Time.timeScale = 5f;
    }

    void SetGameSpeedToNormal()
    {
        Time.timeScale = 1f;
    }

    void OnShortcutPacket(object packet)
    {
        PacketPackage pck = new PacketPackage();
        pck.iServerId = ServerID;
        // The cast throws for any dispatched packet that is not an HS_PK_HEADER, so every handled
        // packet type must derive from it.
        pck.pck = (HS_PK_HEADER)packet;

        gameObject.transform.parent.SendMessage("OnBaseGamePacket", pck, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Only enqueues under the lock, so a producer on another thread never touches Unity objects.
    /// The handling happens later in UpdatePacket.
    /// </summary>
    public void OnPacket(object pck)
    {
        lock (_packetQueue)
        {
            _packetQueue.Enqueue(pck);
        }
    }

    public void OnQuickPacket(object pck)
    {
        lock (_packetQuickQueue)
        {
            _packetQuickQueue.Enqueue(pck);
        }
    }
    #endregion

    public void OnClickStore()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

        PopupManager.Instance.ShowStore();
    }

    /// <summary>
    /// Does nothing on gold tables, or while a daily-loss notice is already open. It then asks for
    /// the cheer-up products for a bet of ten small blinds. Example: a small blind of 500 sends
    /// "5000".
    /// </summary>
    public void OnPopupStore()
    {
        if (Define.IS_GAMEKIND_GOLD(bGameKind, _lSBlind))
        {
            return;
        }

        DailyLoss_Notice_Popup SafePopup = PopupManager.Instance.GetSafePopupByType<DailyLoss_Notice_Popup>(PopupManager.Popup_Type.DAILYLOSS_NOTICE_POPUP);
        if (null != SafePopup) return;

        long __lBetMoney = (lSBlind * 10);

        Singleton<PurchaseManager>.Instance.ReqProductList_ByShopType(PurchaseManager.eSHOP_TYPE.CHEERUP, (list, isSpecial, __isSuccess) =>
        {
            if (!__isSuccess)
                return;

            // An empty product list opens nothing.
            if (list.Count == 0)
            {
                return;
            }

            Info_Product product = list.First();

            bool flag_NoPurchaseable = true;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].buyAble == true)
                {
                    flag_NoPurchaseable = false;
                    break;
                }
            }

            // If any product is buyable, the cheer-up popup shows the whole list. Only the first
            // product's completion closes that popup. If nothing is buyable, the normal in-game
            // shop opens instead.
            if (flag_NoPurchaseable == false)
            {
                var cheerUpPopup = PopupManager.Instance.CreatePopup<CheerupPopup>(PopupManager.Popup_Type.CHEERUP_POPUP, PopupManager.Popup_ActionType.ScaleAction);

                cheerUpPopup.SetInfos(list);
                product.onPurchaseComplete = () =>
                {
                    cheerUpPopup.ClosePopup();
                };
            }
            else
            {
                var shopPopup = PopupManager.Instance.CreatePopup<ShopPopup>(PopupManager.Popup_Type.SHOP_INGAME_POPUP, PopupManager.Popup_ActionType.ScaleAction);
                shopPopup.NormalShop();
            }

        }, __lBetMoney.ToString());
    }

    /// <summary>
    /// Each popup is parented under _objPopupParent with depth 2018 plus the running count.
    /// Example: the third call gives depth and name "Popup_2020".
    /// </summary>
    public void CreatePopup_Ok(string text, OnCBEvent e = null)
    {
        GameObject objPopYes = NGUITools.AddChild(_objPopupParent, _refMessagePopup);
        int iPopupLayer = _iPopupPanelNum + 2018;
        objPopYes.transform.name = "Popup_" + iPopupLayer;

        PopupType sPopupType = new PopupType();
        sPopupType.txtMsg = text;
        sPopupType.panelDepth = iPopupLayer;
        sPopupType.flagButton = PopupType.ePopupButton.POPUP_BUTTON_OK;
        sPopupType.eventMethodOk = e;
        objPopYes.SendMessage("SetPopup", sPopupType, SendMessageOptions.DontRequireReceiver);
        _iPopupPanelNum++;
    }

    public void OnPacketUnLock()
    {
        NetworkLock = false;
    }

    public void EvtErrBuyin_MoneyOver()
    {
        // Sends the user number and login token so the server can answer with that user's
        // remaining daily loss limit.
        string _V_PARAM = string.Format("usn={0}&loginToken={1}", GlobalData.g_iMyUserNo, GlobalData.GetDBLoginInfo().szLoginToken);
        string _url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_DailyLossLimit, _V_PARAM);
        DownManager.Add(EDownManagerType.API, _url, false, this.gameObject, "CPApiErrBuyin_MoneyOver", "CBApiFailErrBuyin_MoneyOver");
    }

    void CPApiErrBuyin_MoneyOver(CDownManagerItem item)
    {
        JSONNode userInfo = JSONNode.Parse(item.objDownloaded as string);

        if (userInfo == null)
        {
            return;
        }

        // Only the first element of LOSS_LIMIT_REMAIN is read.
        JSONNode _V_RESULT = userInfo["LOSS_LIMIT_REMAIN"];
        if (null != _V_RESULT)
        {
            long user_limit = (long)_V_RESULT[0]["user_daily_limit_chips"].AsDouble;
            long public_limit = (long)_V_RESULT[0]["public_daily_limit_chips"].AsDouble;
            string proc_msg = (string)_V_RESULT[0]["proc_msg"];

            long _restSecTime = (long)_V_RESULT[0]["leftsecondtime"].AsDouble;
            TimeSpan _countdown_restTime = new TimeSpan(_restSecTime * 10000000L);

            // Tournament tables show the rebuy wording. Other tables show the in-game wording and
            // also pass this game to the popup.
            if (Define.BITGAMETOURNA(bGameKind))
            {
                DailyLoss_Notice_Popup _Popup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.DAILYLOSS_NOTICE_POPUP, PopupManager.Popup_ActionType.ScaleAction) as DailyLoss_Notice_Popup;
                if (null != _Popup)
                    _Popup.Set_Data(public_limit, user_limit, "STRING_DAILY_LOSSMONEY_REBUYPOPUP");
            }
            else
            {
                DailyLoss_Notice_Popup _Popup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.DAILYLOSS_NOTICE_POPUP, PopupManager.Popup_ActionType.ScaleAction) as DailyLoss_Notice_Popup;
                if (null != _Popup)
                    _Popup.Set_Data(public_limit, user_limit, "STRING_DAILY_LOSSMONEY_INGAMEPOPUP1", this);
            }
        }
    }
    void CBApiFailErrBuyin_MoneyOver()
    {

    }

    public void OnApplicationPause(bool pause)
    {
    }

    /// <summary>
    /// Turns server error codes into UI reactions. The listed codes from 10 to 40 are swallowed on
    /// purpose, and any code not listed is also ignored.
    /// </summary>
    public void OnSysError(uint iCode)
    {
        switch (iCode)
        {
            case 17:
                {
                    // OnPopupStore is the OK callback, so the store offer opens only after the
                    // player confirms.
                    PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SYS_ENOUGH_MONEY_FOR_SITDOWN"), OnPopupStore);
                }
                break;
            case 8:
            case 115:
                {
                    PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SYS_ENOUGH_MONEY"), OnPopupStore);
                }
                break;
            case 19:
            case 29:
                {
                    // Sends the daily-loss lookup and hides the buy-in panel, whose reply shows
                    // the limit popup.
                    EvtErrBuyin_MoneyOver(); // 일일 손실 한도 체크 여부

                    _goBuyin.Hide();
                }
                break;
            case 15:
            case 28:
            case 30:
                {
                    // Buyin Exception
                    PopupBase newBuyInpopup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.INGAME_BUYIN_POPUP);
                    // Closes the new-style buy-in popup if one is open. No message is shown.
                    if (newBuyInpopup) newBuyInpopup.ClosePopup();
                }
                break;
            case 36: { PopupManager.Instance.CreatePopup_Ok("FPDefineString.IDS_EMOTICON_INDEX_ERROR"); } break;                    // SEND_ERR_EMOTICON               
            case 39: //	아레나 랭킹을 받아왔지만 해당 랭킹에 데이터가 없을때 뜨는 오류.
                Arena_Popup_RankList rankPopup = PopupManager.Instance.GetSafePopupByType<Arena_Popup_RankList>(PopupManager.Popup_Type.MONTHLY_ARENA_RANKLIST);
                if (null != rankPopup)
                    rankPopup.Fail_RecvPackData();
                break;

            case 10:
            case 14:
            case 16:
            case 18:      // 관전사용자가 예약석에 착석 시도 (에러 메시지 X)
            case 31:
            case 32:
            case 33:    // SEND_ERR_TBL_RESULT
            case 34:  // SEND_ERR_DELTOUR(Already End Tournament)
            case 35:  // SEND_ERR_INTENT_STATE
            case 37:
            case 38:
            case 40:  // CANNOT_SEE_STATUS
                break;
            case 111:   // 리바이로 40%이하의 금액이 있어야 합니다. 
                {
                    // Closes any open rebuy popup before playing the sound and showing the
                    // rebuy-failure message.
                    PopupBase rebuy_popup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.TOURNAMENT_REBUY);
                    if (rebuy_popup != null)
                    {
                        rebuy_popup.ClosePopup();
                    }

                    //리바이 불가 메시지 출력
                    Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BANKRUPTCY);
                    PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_POPUP_TOURNAMENT_REBUY_FAIL"));
                }
                break;
        }
    }

    /// <summary>
    /// Bytes are never negative, so the sum is 0 only when every card byte is 0. Example: {0,0}
    /// gives true and {0,5} gives false.
    /// </summary>
    protected bool IsValidHandCardHi(byte[] __bCardHi)
    {
        int iSum = 0;
        foreach (byte card in __bCardHi)
        {
            iSum += card;
        }

        return iSum == 0;
    }

    #region MiniGame
    protected void Get_MiniGame_EventTicekt()
    {
        // Game kinds with the 1u bits use 2 community cards and those with the 3u bits use 4. Any
        // other kind passes 0.
        int __CntCommCard = 0;
        if (Define.BITGAMEKIND(1u, bGameKind))
        {
            __CntCommCard = 2;
        }
        else if (Define.BITGAMEKIND(3u, bGameKind))
        {
            __CntCommCard = 4;
        }

        var eventCard = DiceColletor.Get_EventCard(_CardInfo, _bMySeat, __CntCommCard);
        // Ticket types start at 1, so the minus one turns them into indexes for the effect prefab
        // arrays.
        var effectIndex = ClassSingleton<ObserverMiniGame>.Instance.basicInfo.Get_TicketType(bGameKind, lBBlind) - 1;
        StartCoroutine(IE_PlayEffect_MiniGame(eventCard, effectIndex));

        ClassSingleton<ObserverMiniGame>.Instance.UpdateUserInfo();
    }
    /// <summary>
    /// For a board-card target, plays the effect on that card for 1.5 seconds and starts the card
    /// flight 0.15 seconds before the effect is removed. Other targets start with no delay. A card
    /// then flies for 0.3 seconds from the board card or the hand-ranking button to the mini-game
    /// button, and the button bounces when it lands. Both waits use scaled time, so they shorten at
    /// 5x speed.
    /// </summary>
    public IEnumerator IE_PlayEffect_MiniGame(DiceColletor.RET_EventCard __eventCard, int __idx_Effect)
    {
        float delayTime = 0f;

        GameObject objBoardCard = null;
        if (DiceColletor.TargetPos.BOARD == __eventCard.target)
        {
            objBoardCard = this._goTableCard._trCardPos[__eventCard.index].gameObject;

            Vector3 _pos = DirectionManager.Instance.GetCalculatePos(objBoardCard);
            var _delayTime = 1.5f;
            var ob = DirectionManager.Instance.CreateCloneObject(this._MiniGameCardEffect, _pos, false);
            ob.SendMessage("OnPlayEffect", __idx_Effect);

            Destroy(ob, _delayTime);
            delayTime = _delayTime - 0.15f;
        }

        yield return new WaitForSeconds(delayTime);

        Vector3 pos_start = Vector3.zero;
        // If the target is neither BOARD nor HAND, the flight starts from Vector3.zero.
        if (DiceColletor.TargetPos.BOARD == __eventCard.target)
        {
            pos_start = DirectionManager.Instance.GetCalculatePos(objBoardCard);
        }
        else if (DiceColletor.TargetPos.HAND == __eventCard.target)
        {
            pos_start = DirectionManager.Instance.GetCalculatePos(this._goUserSlot.EvtUser_GetBtn_HandRanking());
        }
        Vector3 pos_end = DirectionManager.Instance.GetCalculatePos(_gameSceneManager.gameUI.btn_MiniGame.gameObject);
        var mCard = DirectionManager.Instance.CreateCloneObject(this.pf_EventGame1_ingameCard[__idx_Effect], pos_start, false);
        DirectionManager.Instance.Move(mCard, pos_start, pos_end, 0.3f, 0f, null, null, iTween.EaseType.linear);

        var eff = DirectionManager.Instance.CreateCloneObject(this.pf_EventGame1_ingameCard_end, pos_end, false);

        // The flying card and the end effect are each removed after 5 seconds, long after the 0.3
        // second flight ends.
        Destroy(mCard, 5);
        Destroy(eff, 5);

        yield return new WaitForSeconds(0.3f);

        _gameSceneManager.gameUI.MiniGame_btnBounce();
    }
    #endregion

    #region Layer Management
    /// <summary>
    /// Passes the action flag to the user slots' layers and the dealer's emoticon guide, skipping
    /// whichever one is missing.
    /// </summary>
    public void ChageAllLayer(bool isAction = false)
    {
        if (null != this._goUserSlot)
            this._goUserSlot.ChageAllLayer(isAction);

        if (null != this._Dealer)
            this._Dealer.OnOffActionEmoticonGuide(isAction);
    }

    public Vector3 GetDealerPos()
    {
        // Returns Vector3.zero when there is no dealer, so callers always get a position.
        if (null == this._Dealer)
            return Vector3.zero;

        return this._Dealer.GetDealerPos();
    }
    #endregion Layer Management

    #region KeyEvent
    private void AttachEscapeKey()
    {
        ClassSingleton<ObserverEscapeKey>.Instance.Attach(this);
    }

    private void DetachEscapeKey()
    {
        ClassSingleton<ObserverEscapeKey>.Instance.Detach(this);
    }

    /// <summary>
    /// The escape key runs the same path as the back button, including the reservation check.
    /// </summary>
    public void RunEscapeKeyEvent()
    {
        this.OnBackButton();
    }
    #endregion KeyEvent

}
