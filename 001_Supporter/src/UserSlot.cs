/*
 * Seats the players of one card table. For each seat it keeps an opponent UserBase, a sit button
 * and an invite object, and points lUser at either that opponent object or the shared local-player
 * object once the local user sits. InitUserSlot must run first: it builds or reuses the per-seat
 * objects, sets _GameKind through ServerID and places everything at the seat positions. Most other
 * methods are per-seat handlers that index lUser by seat number and forward to the UserBase there,
 * while coroutines deal cards seat by seat starting after the dealer and report to the game scene
 * through SendMessage. Shared state such as _bMySeat, _bDealer, isAllinBattle and the level-up
 * queue links the handlers, and EvtUser_ResetPos rotates the drawn positions so the local seat
 * sits at the table's center index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registered as an IUserCommunicationReceiver while enabled, so the user-communication observer
/// can reach the OnReceive methods below.
/// </summary>
public class UserSlot : MonoBehaviour, IUserCommunicationReceiver
{
    /// <summary>
    /// Sit buttons by seat index, created in InitUserSlot in step with lEnermyUser and listInvite,
    /// so the three lists share indexes.
    /// </summary>
    [SerializeField]
    List<SitButton>  lSit = new List<SitButton>();
    /// <summary>
    /// Opponent UserBase objects by seat, only ever added to here, so EvtUser and EvtUser_OutUser
    /// can always put one back into lUser when a seat changes hands.
    /// </summary>
    [SerializeField]
    List<UserBase>   lEnermyUser = new List<UserBase>();
    /// <summary>
    /// The seat table most methods index: entry i is lEnermyUser[i], or the UserBase of _objPlayer
    /// once the local user sits at seat i.
    /// </summary>
    [SerializeField]
    public List<UserBase> lUser = new List<UserBase>();
    /// <summary>
    /// Invite objects by seat; shown only on empty seats and only when IsConditionInviteButton
    /// allows it.
    /// </summary>
    List<UserInvite> listInvite = new List<UserInvite>();

    //! Option OnRuntime
    private int _LayerFrontAction = 0;
    /// <summary>
    /// Layer indexes resolved by name in InitUserSlotActionEmoticon; both stay 0 until Start calls
    /// it.
    /// </summary>
    private int _LayerGame = 0;
    /// <summary>
    /// Caches the two layers that ChageAllLayer switches opponents between; LayerMask.NameToLayer
    /// gives -1 for a layer name the project does not define.
    /// </summary>
    public void InitUserSlotActionEmoticon()
    {
        _LayerFrontAction = LayerMask.NameToLayer("FRONT_ACTION");
        _LayerGame = LayerMask.NameToLayer("Game");
    }

    /// <summary>
    /// Moves each opponent object and its children to the front-action layer when isAction is true,
    /// otherwise back to the game layer, and shows or hides its action-emoticon guide to match.
    /// Only lEnermyUser is walked, so the local player's object keeps its layer.
    /// </summary>
    public void ChageAllLayer(bool isAction = false)
    {
        for (int i = 0; i < lEnermyUser.Count; ++i)
        {
            int currentLayer = isAction == true ? _LayerFrontAction : _LayerGame;
            Util.ChangeLayerAll(lEnermyUser[i].gameObject, currentLayer);
            OnOffActionEmoticonGuide(lEnermyUser[i], isAction);
        }
    }

    /// <summary>
    /// Creates the guide on first use as a child of AssignManager's guide prefab under the user's
    /// emoticon panel, then toggles it; a null userBase is ignored.
    /// </summary>
    public void OnOffActionEmoticonGuide(UserBase userBase, bool b)
    {
        if (null != userBase)
        {
            if (userBase.IsActionEmoticonGuide() == false)
            {
                userBase.InitActionEmoticonGuide(NGUITools.AddChild(userBase._panelEmoticon, AssignManager.Instance._refActionEmoticonGuide));
            }
            userBase.OnOffActionEmoticonGuide(b);
        }
    }

    /// <summary>
    /// Turns the guide on for every opponent whose IsPlayActive is true; it never turns a guide
    /// off.
    /// </summary>
    public void UpdateActionEmoticonGuide()
    {
        for (int i = 0; i < lEnermyUser.Count; ++i)
        {
            if (lEnermyUser[i].IsPlayActive())
            {
                OnOffActionEmoticonGuide(lEnermyUser[i], true);
            }
        }
    }

    /// <summary>
    /// Maps two USNs to seat indexes for EvtUser_SendACtionEmoticon. The receiver starts at -1 and
    /// the sender at 0, so an unknown receiver arrives as -1 and an unknown sender as seat 0.
    /// Because of the else-if, the seat matching the sender is never also taken as the receiver.
    /// </summary>
    public void OnReceiveActionEmoticonFromUsn(int __iUsnSender, int __iUsnReceiver, MPBT_DefinedMsg.Type __eType, uint indexActionEmoticon)
    {
        sbyte cSenderSeat = 0;
        sbyte cReceiverSeat = -1;
        for (int i = 0; i < lUser.Count; ++i)
        {
            if (lUser[i] != null)
            {
                if (lUser[i].USN.Equals(__iUsnSender))
                {
                    cSenderSeat = (sbyte)i;
                }
                else if (lUser[i].USN.Equals(__iUsnReceiver))
                {
                    cReceiverSeat = (sbyte)i;
                }
            }
        }

        EvtUser_SendACtionEmoticon(cSenderSeat, cReceiverSeat, __eType, indexActionEmoticon);
    }

    /// <summary>
    /// Plays an action emoticon from one seat toward another through the open scene's
    /// GameSceneManager. A negative sender or a receiver below -1 is dropped, so -1 still passes as
    /// a receiver; only ACTION_EMOTICON does anything, and senders on GameManager's block list are
    /// skipped. isPlayer tells the scene whether the sender is the local seat.
    /// </summary>
    public void EvtUser_SendACtionEmoticon(sbyte __cSeatSender, sbyte __cSeatReceiver, MPBT_DefinedMsg.Type __eType, uint indexActionEmoticon)
    {
        if (__cSeatSender < 0){
            return;
        }

        if (__cSeatReceiver < -1)
        {
            return;
        }

        if (__eType == MPBT_DefinedMsg.Type.ACTION_EMOTICON)
        {
            GameSceneManager script = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
            if (script != null)
            {
                if (GameManager.Instance.IsBlockUser(lUser[__cSeatSender].USN))
                {
                    return;
                }

                bool isPlayer = __cSeatSender == _bMySeat;
                script.DirActionEmoticon(lUser[__cSeatSender].transform, __cSeatReceiver, indexActionEmoticon, isPlayer);
            }
        }
    }

    /// <summary>
    /// Reports whether the seat's trUserActive object is active; a seat at or past the list length,
    /// or a null entry, gives false.
    /// </summary>
    public bool GetUserBaseActive(sbyte findReceiverSeat)
    {
        UserBase userBase = null;
        if (lUser.Count > findReceiverSeat)
        {
            userBase = lUser[findReceiverSeat];
        }

        if (null == userBase)
        {
            return false;
        }

        return lUser[findReceiverSeat].trUserActive.gameObject.activeSelf;
    }

    /// <summary>
    /// Local position of the seat's user object, or Define.NO_POSITION when the index is past the
    /// list or the entry is null.
    /// </summary>
    public Vector3 GetUserBaseLocalPos(sbyte findReceiverSeat)
    {
        UserBase userBase = null;
        if (lUser.Count > findReceiverSeat)
        {
            userBase = lUser[findReceiverSeat];
        }

        if (null == userBase)
        {
            return Define.NO_POSITION;
        }

        return userBase.transform.localPosition;
    }

    #region Add Animation Effect

    /// <summary>
    /// Effect prefabs reached through GetPrefabEfffect with codes starting at 20, so element 0
    /// serves code 20.
    /// </summary>
    public GameObject[]     _ArrEffects;
    /// <summary>
    /// Most recently created monthly-arena effect; InitAddMonthlyArenaEffect adds a non-gold-room
    /// effect only while this is null.
    /// </summary>
    public GameObject       _ObjMonthlyArenaEffect = null;	

    /// <summary>
    /// Picks the table's ambient effect. A gold room always gets pillar fire; otherwise, when no
    /// effect exists yet, the first match among turbo, ante and all-in-fold arena kinds picks
    /// thunder, pillar fire or smoke, and any other kind gets none.
    /// </summary>
    public void InitAddMonthlyArenaEffect()
    {
        if (_curBaseGame.isGoldRoom)
        {
            OnMonthlyEffect(E_MONTHLY_EFFECT.PILLAR_FIRE_EFFECT);
        }
        else
        {
            if (null == _ObjMonthlyArenaEffect)
            {
                if (MonthlyArena.DEF.IsArena_Turbo(_GameKind))
                {
                    OnMonthlyEffect(E_MONTHLY_EFFECT.THUNDER_EFFECT);
                    return;
                }

                if (MonthlyArena.DEF.IsArena_Ante(_GameKind))
                {
                    OnMonthlyEffect(E_MONTHLY_EFFECT.PILLAR_FIRE_EFFECT);
                    return;
                }

                if (MonthlyArena.DEF.ISArena_AllInFold(_GameKind))
                {
                    OnMonthlyEffect(E_MONTHLY_EFFECT.SMOKE_EFFECT);
                    return;
                }
            }
        }
    }

    public enum E_MONTHLY_EFFECT
    {
        THUNDER_EFFECT      = 0,
        PILLAR_FIRE_EFFECT  = 1,
        SMOKE_EFFECT        = 2
    }

    /// <summary>
    /// Instantiates the chosen prefab under the showdown shake object and stores it in
    /// _ObjMonthlyArenaEffect; a missing prefab leaves the field as it was.
    /// </summary>
    public void OnMonthlyEffect(E_MONTHLY_EFFECT __effect){

        switch(__effect)
        {
            case E_MONTHLY_EFFECT.THUNDER_EFFECT:
                {
                    GameObject effect = GetPrefabEfffect(20);
                    if (null != effect)
                    {
                        _ObjMonthlyArenaEffect = Instantiate(effect) as GameObject;
                        // Parented before the position and scale are set, so the per-effect
                        // offsets below are relative to _shakeobj_ShowDown.
                        _ObjMonthlyArenaEffect.transform.parent = _shakeobj_ShowDown.transform;
                        _ObjMonthlyArenaEffect.transform.localPosition = new Vector3(0, -970, 0);
                        _ObjMonthlyArenaEffect.transform.localScale = Vector3.one * 300;
                    }
                    break;
                }

            case E_MONTHLY_EFFECT.PILLAR_FIRE_EFFECT:
                {
    
                    GameObject effect = GetPrefabEfffect(21);
                    if (null != effect)
                    {
                        _ObjMonthlyArenaEffect = Instantiate(effect) as GameObject;
                        _ObjMonthlyArenaEffect.transform.parent = _shakeobj_ShowDown.transform;
                        _ObjMonthlyArenaEffect.transform.localPosition = new Vector3(0, -150, 0);
                        _ObjMonthlyArenaEffect.transform.localScale = Vector3.one;
                    }
                    break;
                }

            case E_MONTHLY_EFFECT.SMOKE_EFFECT:
                {               
                    GameObject effect = GetPrefabEfffect(22);
                    if (null != effect)
                    {
                        _ObjMonthlyArenaEffect = Instantiate(effect) as GameObject;
                        _ObjMonthlyArenaEffect.transform.parent = _shakeobj_ShowDown.transform;
                        _ObjMonthlyArenaEffect.transform.localPosition = new Vector3(0, 3020, -2830);
                        _ObjMonthlyArenaEffect.transform.localScale = Vector3.one * 0.7f;
                    }                
                    break;
                }

        }

    }

    /// <summary>
    /// Turns a code into an array slot by subtracting 20: code 21 reads _ArrEffects[1]. Codes below
    /// 20 or past the array end give null instead of throwing.
    /// </summary>
    GameObject GetPrefabEfffect(int index)
    {
        GameObject effect   = null;
        index -= 20;

        if (index < _ArrEffects.Length && index >= 0)
        {
            effect = _ArrEffects[index];
        }

        return effect;
        }
    #endregion

    #region RunitTwice
    GameObject _objRITEffect = null;
    bool _isRIT = false;
    /// <summary>
    /// Marks the hand as run-it-twice and flags each seat below _bMaxUser whose USN is nonzero;
    /// empty seats are left alone.
    /// </summary>
    public void OnRunitTwice(){
        _isRIT = true;
        for(int i = 0; i < _bMaxUser; ++i){
            if(lUser[i].USN != 0)
                lUser[i].SetRIT(true);
        }
    }
    #endregion

    #region Variable

    /// <summary>
    /// Game kind code tested by the Define and MonthlyArena helpers throughout; written through the
    /// ServerID setter.
    /// </summary>
    public byte     _GameKind = 0;

    protected int       _iServerId = 0;
    /// <summary>
    /// Setting the server id also looks up that server's game info and copies its _SINo into
    /// _GameKind.
    /// </summary>
    public int ServerID
    {
        get { return _iServerId; }
        set
        {
            _iServerId = value;
            _GameKind = GameManager.Instance.FindGameInfo(value)._SINo;
        }
    }

    public GameObject                   _objGameScene = null;
    public BaseGame                     _curBaseGame = null;
    /// <summary>
    /// Seat position transforms in server-seat order, rebuilt by InitUserSlot and read by
    /// EvtUser_ResetPos.
    /// </summary>
    private List<Transform>             _listPos = new List<Transform>();

    /// <summary>
    /// Candidate position layouts; GameManager picks the one for the table size in InitUserSlot.
    /// </summary>
    public GameObject[]		_objsUserPos = null;
    public GameObject       _User = null;
    public GameObject       _ref_Player = null;
    public GameObject       _ref_Enemy = null;
    public GameObject       _SitButton = null;
    public GameObject       _refInvite = null;
    /// <summary>
    /// Parent of the monthly-arena effects, and the object OnAllinBattle activates for a plain
    /// showdown, shaking the main camera.
    /// </summary>
    public ShakeObject      _shakeobj_ShowDown = null;

    public GameObject       _objRunItTwiceEffect;

    /// <summary>
    /// The single local-player object: created once, then moved into whichever lUser slot the local
    /// user takes.
    /// </summary>
    public GameObject       _objPlayer;
    /// <summary>
    /// Card start point passed to every ResetCard call; set by InitUserSlot.
    /// </summary>
    Transform               tDeal;

    Transform               myTrans = null;

    /// <summary>
    /// Seat count; bounds most per-seat loops and is the modulus for seat rotation.
    /// </summary>
    private byte            _bMaxUser = 0;
    /// <summary>
    /// Dealer's server seat; dealing starts at the seat after it.
    /// </summary>
    private byte            _bDealer = 0;
    private bool            _isRoomMaster = false;  //! 방장
    private bool            isAllinBattle = false; //! 올인 쇼다운 체크

    /// <summary>
    /// True from a detected showdown until EvtUser_StageClear, so EvtUser_CheckShowDown fires at
    /// most once per hand.
    /// </summary>
    public bool _isAllinBattle
    {
        get
        {
            return isAllinBattle;
        }
    }

    //방장인지
    public bool isRoomMaster
    {
        get
        {
            return _isRoomMaster;
        }

        set
        { 
            _isRoomMaster = value;
        }
    }
    /// <summary>
    /// Local user's server seat, or -1 while only watching; CheckSitButton and
    /// OnClose3DCardOpenScene treat a negative value as a spectator.
    /// </summary>
    public  sbyte  bMySeat
    {
        get
        {
            return _bMySeat;
        }

        set
        {
            _bMySeat = value; 
        }
    }
    sbyte _bMySeat = -1;

    /// <summary>
    /// Write-only here; the value is read by the dealing coroutines and IEChoice7GuInfo.
    /// </summary>
    public byte bDealer { set { _bDealer = value; } }
    /// <summary>
    /// Filled in Start from the first child prefab instance of this object's ChildPrefabSystem.
    /// </summary>
    [SerializeField, Header("Set OnRuntime")]
    private GameObject _objFinal = null;

    #endregion Variable

    /// <summary>
    /// Cached transform that InitUserSlot parents every seat object under, so Awake must have run
    /// before it.
    /// </summary>
    void Awake()
    {
        myTrans = transform;
    }

    /// <summary>
    /// Reads listChildPrefabModel[0], so the ChildPrefabSystem must exist and hold at least one
    /// model.
    /// </summary>
    void Start()
    {
        ChildPrefabSystem childPrefabSystem = GetComponent<ChildPrefabSystem>();
        _objFinal = childPrefabSystem.listChildPrefabModel[0].prefabInstance;

        InitUserSlotActionEmoticon();
    }

    /// <summary>
    /// Attach and Detach pair with enable and disable, so the observer reaches this slot only while
    /// it is active.
    /// </summary>
    void OnEnable()
    {
        ClassSingleton<ObserverUserCommunication>.Instance.Attach(this);
    }

    void OnDisable()
    {
        ClassSingleton<ObserverUserCommunication>.Instance.Detach(this);
    }

    /// <summary>
    /// Needs the parent of _objGameScene to carry a GameSceneManager; runs last in InitUserSlot,
    /// after the seat objects exist.
    /// </summary>
    void SetAnimationSetting()
    {
        _shakeobj_ShowDown.shakeTarget = _objGameScene.transform.parent.GetComponent<GameSceneManager>()._goMainCamera;
        InitAddMonthlyArenaEffect();
    }

    /// <summary>
    /// Level-ups queued by EvtUser_LevelUp, one entry per seat, applied and cleared by
    /// DoLevelUpAnimation.
    /// </summary>
    public List<UserLevelUpData> listLevelUpUserData = new List<UserLevelUpData>();
    public class UserLevelUpData
    {
        public byte bLvUp_bSeat;
        public byte bLvUp_bUserLevel;
        public int iLvUp_nUserNo;
    }

    void ResetUserPos()
    {
    }

    IEnumerator TestCode()
    {
        yield break;
    }

    /// <summary>
    /// Builds the seats for a table of bMaxPlayer seats. Seats past the current lUser count get
    /// fresh opponent, sit-button and invite objects, while seats already built are reused from the
    /// lists, so a second call for the same or a smaller table creates nothing. Every seat is then
    /// placed, parented under this object, hidden and given equal server and client seat numbers,
    /// and the cards and showdown effect settings are reset at the end.
    /// </summary>
    public void InitUserSlot(byte bMaxPlayer, int iServerId, byte bOptionType, long __SBblind, Transform __trCardStartPos)
    {
        _listPos.Clear();
        // Set first: the setter fills _GameKind, which the loop reads for the auto-sit and
        // sit-button rules.
        ServerID    = iServerId;
        _bMaxUser   = bMaxPlayer;

        tDeal       = __trCardStartPos;

        // Layout object for this table size; the loop looks up its children by seat number as
        // text.
        GameObject objs = GameManager.Instance.GetPosTargetObject(bMaxPlayer, _objsUserPos);

        // Counted before the loop adds seats, so only seats beyond an earlier build are created.
        int lCount = lUser.Count;
        // The local-player object is made once and kept across calls.
        if (null == _objPlayer)
        {
            _objPlayer = Instantiate(_ref_Player, Vector3.zero, Quaternion.identity) as GameObject;
            _objPlayer.name = string.Format("User(M)", "");
            // Under the slot from the start, so that a table left unseated takes it along.
            _objPlayer.transform.parent = myTrans;
        }

        // Hidden until EvtUser seats the local user.
        _objPlayer.GetComponent<UserBase>().SetUserActive(false);

        for (byte i = 0; i < _bMaxUser; ++i)
        {
            Transform tPos = objs.transform.Find(i.ToString());

            _listPos.Add(tPos);

            GameObject obj;
            UserBase user;
            GameObject sit;
            SitButton button;
            GameObject invite;
            UserInvite function;

            // Seat not built yet: its opponent, sit button and invite are created and appended,
            // landing at index i in each list.
            if (i >= lCount)
            {
                obj = Instantiate(_ref_Enemy, tPos.position, Quaternion.identity) as GameObject;
                obj.name = string.Format("User(E)_{0}", i);

                user = obj.GetComponent<UserBase>();
                user.InitUser(i, iServerId, _bMaxUser);
                lEnermyUser.Add(user);

                sit = Instantiate(_SitButton, tPos.position, Quaternion.identity) as GameObject;
                button = sit.GetComponent<SitButton>();
                lSit.Add(button);

                // 홀덤에서 0원게임, 콤프에서 자동착석 사용.
                bool IsFulltimeTable = false;
                // A table outside the seed-money section with game kind bit 1 or 3 counts as
                // full-time. Example: a kind-1 table whose small blind is outside that section is
                // full-time; the same table inside it is not.
                if (!DataHelper.Instance().FindOrCreateNew<TableOptions>().IsSeedMoneySection(__SBblind))
                {
                    if (Define.BITGAMEKIND(1, _GameKind) || Define.BITGAMEKIND(3, _GameKind))
                        IsFulltimeTable = true;
                }
                // bAutoSitdownType 0 is set for option bit 0x20, gold tables, full-time tables and
                // two-seat tables; other buttons keep their prefab value.
                if ((Define.BITCOMPARE(bOptionType, 0x20) || Define.IS_GAMEKIND_GOLD(_GameKind, __SBblind))
                    || IsFulltimeTable || _bMaxUser == 2) // 원탁 홀덤은 착석 버튼 사용 안 함
                {
                    button.bAutoSitdownType = 0;
                }

                invite = Instantiate(_refInvite, tPos.position, Quaternion.identity) as GameObject;
                invite.SetActive(false);
                function = invite.GetComponent<UserInvite>();
                listInvite.Add(function);

                lUser.Add(user);
            }
            else
            {
                // Seat already built: the objects at index i are reused.
                user    = lEnermyUser[i];
                obj     = user.gameObject;
                button  = lSit[i];
                sit     = button.gameObject;
                invite  = listInvite[i].gameObject;
            }

            invite.transform.localPosition = tPos.position;
            invite.transform.parent = myTrans;
            invite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            user.SetLocalPosition(tPos.position);
            obj.transform.parent = myTrans;
            obj.transform.localScale = Vector3.one;

            // Each seat starts empty; EvtUser activates it when a seat packet arrives, and
            // EvtUser_ResetPos later rotates the client seat number.
            user.SetUserActive(false);
            user.eff_QueenMark.gameObject.SetActive(false);
            user.bServerSeatNum = user.bClientSeatNum = i;

            // Sit buttons appear for non-tournament tables and for kind 16, the same rule
            // IsConditionSitDownButton uses.
            if (Define.BITGAMETOURNA(_GameKind) == false
                || Define.BITGAMEKIND(16, _GameKind) == true)
            {
                sit.SetActive(true);
            }
            else
            {
                sit.SetActive(false);
            }
            sit.transform.parent = myTrans;
            sit.transform.localScale = Vector3.one;

            button.cSeat = i;
        }

        // Runs after the loop, so every seat object exists when its cards are reset.
        EvtUserCard_Reset();

        SetAnimationSetting();
    }

    public bool IsConditionSitDownButton()
    {
        // 토너, SNG에서 착석버튼 사용 안 함.
        return (!Define.BITGAMETOURNA(_GameKind) || Define.BITGAMEKIND(16, _GameKind));
    }
    public bool IsConditionInviteButton()
    {
        // 방장은 항상 초대버튼 가지고, 골드룸은 사용하지 않음
        return (isRoomMaster == true && _curBaseGame.isGoldRoom == false);
    }

    /// <summary>
    /// Refreshes the empty-seat buttons for the given seat. A seated user sees invite objects on
    /// empty seats only as room master outside gold rooms; a spectator sees sit buttons on empty
    /// seats when IsConditionSitDownButton allows. Occupied seats lose both.
    /// </summary>
    public void CheckSitButton(sbyte bMySeat)
    {
        bool isViewer = bMySeat < 0;

        for (byte i = 0; i < _bMaxUser; ++i)
        {
            bool invite = false;
            bool button = false;

            if (isViewer == false)
            {
                if (lUser[i].trUserActive.activeSelf == false)
                {
                    if (IsConditionInviteButton() == true)
                    {
                        invite = true;
                    }
                }
            }
            else
            {
                if (lUser[i].trUserActive.activeSelf == false)
                {
                    if (IsConditionSitDownButton() == true)
                    {
                        button = true;
                    }
                }
            }

            if (button)
            {
                lSit[i].Show();
            }
            else
            {
                lSit[i].Hide();
            }
            listInvite[i].gameObject.SetActive(invite);
        }
    }

    /// <summary>
    /// Seats a user from a seat packet. If the packet's user number is the local user's, _objPlayer
    /// is reinitialised for the seat and replaces the lUser entry; otherwise the seat's opponent
    /// object is put back. Either way the sit button and invite are hidden and the cards are reset.
    /// </summary>
    public void EvtUser(byte bSeat, MS_SeatDataFH sData)
    {
        if (lUser[bSeat] == null)
        {
            return;
        }

        lSit[bSeat].Hide();
        listInvite[bSeat].gameObject.SetActive(false);

        int iMyUsn = GlobalData.g_iMyUserNo;
        if (sData.nUserNo == iMyUsn)
        {
            // Read from the seat's current object before it is replaced, then handed to InitUser
            // for the player object.
            int serverId = lUser[bSeat].ServerID;

            _objPlayer.name = string.Format("User(M)_{0}", bSeat);
            _objPlayer.transform.parent = myTrans;
            _objPlayer.transform.localScale = Vector3.one;
            // Acts on the object still in lUser[bSeat], since the player object only replaces it
            // below.
            EvtUser_NoLookAllIn(bSeat, false);
            UserBase user = _objPlayer.GetComponent<UserBase>();
            user.InitUser(bSeat, serverId, _bMaxUser);
            user.EvtUser_PixelPerfectCard();

            lUser[bSeat] = user;
            lUser[bSeat].SetUserActive(true);
            lUser[bSeat].EvtUser(sData);
            lUser[bSeat].ResetCard(tDeal);
            lUser[bSeat].bServerSeatNum = bSeat;
        }
        else
        {
            lUser[bSeat] = lEnermyUser[bSeat];
            lUser[bSeat].SetUserActive(true);
            lUser[bSeat].name = string.Format("User(E)_{0}", bSeat);
            lUser[bSeat].EvtUser(sData);
            lUser[bSeat].ResetCard(tDeal);
        }
    }

    /// <summary>
    /// Same flow as the MS_SeatDataFH overload, but it also rejects seats past the list, zeroes the
    /// player's local position and reports other users to SocialManager through Close_PlayingUSN.
    /// </summary>
    public void EvtUser(byte bSeat, MS_SeatData2 sData)
    {
        if (lUser.Count <= bSeat || lUser[bSeat] == null)
        {
            return;
        }

        lSit[bSeat].Hide();
        listInvite[bSeat].gameObject.SetActive(false);

        if (sData.nUserNo == GlobalData.g_iMyUserNo)
        {
            int serverId = lUser[bSeat].ServerID;

            _objPlayer.name = string.Format("User(M)_{0}", bSeat);
            _objPlayer.transform.parent = myTrans;
            _objPlayer.transform.localPosition = Vector3.zero;
            _objPlayer.transform.localScale = Vector3.one;

            UserBase user = _objPlayer.GetComponent<UserBase>();
            user.InitUser(bSeat, serverId, _bMaxUser);
            user.EvtUser_PixelPerfectCard();

            lUser[bSeat] = user;
            lUser[bSeat].SetUserActive(true);
            lUser[bSeat].EvtUser(sData);
            lUser[bSeat].ResetCard(tDeal);
            lUser[bSeat].bServerSeatNum = bSeat;
        }
        else
        {
            lUser[bSeat] = lEnermyUser[bSeat];
            lUser[bSeat].SetUserActive(true);
            lUser[bSeat].name = string.Format("User(E)_{0}", bSeat);
            lUser[bSeat].EvtUser(sData);
            lUser[bSeat].ResetCard(tDeal);

            Singleton<SocialManager>.Instance.Close_PlayingUSN(lUser[bSeat].USN);
        }
    }

    //! Event
    public string EvtUser_Name(byte __bSeat)
    {
        // Clamped to 0.._bMaxUser inclusive, so an oversized seat reads the entry at _bMaxUser.
        __bSeat = (byte)Mathf.Clamp(__bSeat, 0, _bMaxUser);
        return lUser[__bSeat]._strUserName;
    }
    public int EvtUser_Usn(byte __bSeat)
    {
        __bSeat = (byte)Mathf.Clamp(__bSeat, 0, _bMaxUser);
        return lUser[__bSeat].USN;
    }

    /// <summary>
    /// Seats outside 0 to _bMaxUser - 1 are ignored.
    /// </summary>
    public void EvtUser_Lock(sbyte bSeat, byte bTime)
    {
        if(bSeat < 0)
            return;

        if(bSeat >= _bMaxUser)
            return;

        lUser[bSeat].EvtUser_Lock(bTime);
    }

    /// <summary>
    /// Returns early when either tournament or BITGAMEKIND test passes; otherwise the seat's button
    /// shows its reservation state.
    /// </summary>
    public void EvtUser_SeatDown(byte cSeat)
    {
        if (Define.BITGAMETOURNA(_GameKind) || Define.BITGAMEKIND(_GameKind, 16))
        {
            return;
        }

        lSit[cSeat].ShowReservation();
    }

    /// <summary>
    /// False for a seat at or past _bMaxUser or an inactive seat; otherwise the stored playing
    /// flag.
    /// </summary>
    public bool EvtUser_IsPlayingMask(byte bSeat)
    {
        if(_bMaxUser <= bSeat || 0 > bSeat)
            return false;
        
        if(!lUser[bSeat].trUserActive.activeSelf)
            return false;

        return lUser[bSeat].isPlayingMask;
    }

    public void Set_EvtUser_SetPlaying(byte bSeat, bool isPlayingUser)
    {
        lUser[bSeat].isPlayingMask = isPlayingUser;
    }

    public void Set_EvtUser_SetOwnCard(byte bSeat, bool isOwnCard)
    {
        lUser[bSeat].isOwnCard = isOwnCard;
    }

    /// <summary>
    /// Counts seats below _bMaxUser whose IsPlayActive is true.
    /// </summary>
    public byte EvtUser_GetPlayActive()
    {
        byte bRet = 0;

        for (int i = 0; i < _bMaxUser; ++i)
        {
            if (lUser[i].IsPlayActive() == true)
            {
                ++bRet;
            }
        }

        return bRet;
    }


    /// <summary>
    /// Only a seat above _bMaxUser is rejected before the lookup.
    /// </summary>
    public bool EvtUser_IsOwnCard(byte bSeat)
    {
        if (bSeat > _bMaxUser)
        {
            return false;
        }

        if (lUser[bSeat].isOwnCard == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Bit i of lFlag marks seat i as playing, and inactive seats are skipped. Example: lFlag 5
    /// (binary 101) sets the playing mask on seats 0 and 2 and clears it on the other active seats,
    /// each of which then refreshes through UpdateState.
    /// </summary>
    public void EvtUser_SetPlayUser(long lFlag)
    {
        for (int i = 0; i < _bMaxUser; ++i)
        {
            if (lUser[i].trUserActive.activeSelf == true)
            {
                if ((lFlag & (1 << i)) > 0) //! When - isPlaying == true
                {
                    lUser[i].AddUserState((uint)GameDefine.UserState_Mask.ON_PLAYING_MASK);
                    lUser[i].isPlayingMask = true;
                }
                else//! When - isPlaying == false
                {
                    lUser[i].DelUserState((uint)GameDefine.UserState_Mask.ON_PLAYING_MASK);
                    lUser[i].isPlayingMask = false;
                }

                lUser[i].UpdateState();
            }
        }
    }

    public void EvtUser_SitoutNextHandCheck(byte bSeat, bool isCheck)
    {
        lUser[bSeat].EvtUser_SitoutNextHandCheck(isCheck);
    }

    public void EvtUser_SetIconIndex(byte bSeat, byte bIconType)
    {
        lUser[bSeat].EvtUser_SetAwayIcon(bIconType);
    }

    public void EvtUser_ReturnMoney(byte bSeat, long lReturnMoney)
    {
        lUser[bSeat].ReturnMoney(lReturnMoney);
    }

    public void EvtUser_ReturnDeductMoney(byte bSeat)
    {
        lUser[bSeat].ReturnDeductMoney();
    }

    public void EvtUser_DeductMoney(byte bSeat, long lDeductMoney)
    {
        lUser[bSeat].DeductMoney(lDeductMoney);
    }

    public void EvtUserCard_Reset()
    {
        for (byte i = 0; i < _bMaxUser; ++i)
        {
            lUser[i].ResetCard(tDeal);
        }
    }

    /// <summary>
    /// Counts entries with a nonzero user number across the whole lUser list, not just the first
    /// _bMaxUser.
    /// </summary>
    public byte EvtUser_GetUserCnt()
    {
        byte bRes = 0;

        foreach (var uBase in lUser)
        {
            if (uBase.UserData.nUserNo != 0)
                ++bRes;
        }

        return bRes;
    }

    /// <summary>
    /// End-of-hand reset: clears the showdown latch here and in GameManager so
    /// EvtUser_CheckShowDown can fire again, then resets each seat's cards, state and no-look
    /// all-in flag.
    /// </summary>
    public void EvtUser_StageClear()
    {
        isAllinBattle = false;
        GameManager.Instance.isAllinUser = false;

        for (byte i = 0; i < _bMaxUser; ++i)
        {
            lUser[i].ResetCard(tDeal);
            lUser[i].Clear();
            lUser[i].SetNoLookAllIn(false);
        }
    }

    /// <summary>
    /// Rotates seat positions so seat iMySeatNum is drawn at GameManager's center index: client
    /// seat = (_bMaxUser + center - my seat + server seat) mod _bMaxUser. Example: 5 seats, center
    /// 2, my seat 4 give an offset of 3, so server seat 4 goes to position 2 and seat 0 to position
    /// 3. Users, sit buttons and invites move together, then the buttons are refreshed for bMySeat.
    /// </summary>
    public void EvtUser_ResetPos(int iMySeatNum)
    {
        int iCenterIdx = GameManager.Instance.GetUserCenterIdx(_bMaxUser);
        int iClientSeat = _bMaxUser + (iCenterIdx - iMySeatNum);

        int lPos = _listPos.Count;

        for (int iServerSeat = 0; iServerSeat < _bMaxUser; ++iServerSeat)
        {
            int iTempSeat = (iClientSeat + iServerSeat) % _bMaxUser;
            // A client seat with no stored position logs an error and stops, leaving earlier seats
            // moved and later ones where they were.
            if (iTempSeat >= lPos)
            {
                Debug.LogError("UserSlot::EvtUser_ResetPos() _bMaxUser:" + _bMaxUser + " iClientSeat:" + iTempSeat + " iServerSeat:" + iServerSeat);
                return;
            }

            lUser[iServerSeat].bClientSeatNum = (byte)iTempSeat;
            lUser[iServerSeat].SetServerSeat(_listPos[iTempSeat].localPosition);

            lSit[iServerSeat].SetServerSeat(_listPos[iTempSeat].localPosition);
            listInvite[iServerSeat].SetServerSeat(_listPos[iTempSeat].localPosition);
        }

        CheckSitButton(bMySeat);
    }

    /// <summary>
    /// Forces the seat active, applies the state and hides its sit and invite objects.
    /// </summary>
    public void EvtUser_SetUserState(sbyte bSeat, uint state)
    {
        lUser[bSeat].SetUserActive(true);
        lUser[bSeat].SetUserState(state);
        lSit[bSeat].Hide();
        listInvite[bSeat].gameObject.SetActive(false);
    }

    public uint EvtUser_GetUserState(sbyte bSeat)
    {
        return lUser[bSeat].GetUserState();
    }

    /// <summary>
    /// A negative seat counts as sat out.
    /// </summary>
    public bool EvtUser_GetUserSitOut(sbyte bSeat)
    {
        if (0 > bSeat)
        {
            return true;
        }

        return lUser[bSeat].isSitOut;
    }

    /// <summary>
    /// A negative seat counts as folded.
    /// </summary>
    public bool EvtUser_GetUserFold(sbyte bSeat)
    {
        if (0 > bSeat)
        {
            return true;
        }

        return lUser[bSeat].IsFold();
    }

    public void EvtUser_UpdateOptionShowRank(bool isShow)
    {
    }

    public void EvtUser_TimeBankUseInfo(sbyte bSeat, byte bTime)
    {
        lUser[bSeat].EvtUser_SetTimeBank(bTime);
    }

    /// <summary>
    /// Pushes the room password to every seat's invite object.
    /// </summary>
    public void EvtInvite_SetPassword(int iPw)
    {
        for (int i = 0; i < _bMaxUser; ++i)
        {
            listInvite[i].SetRoomPW(iPw);
        }
    }

    public void EvtUserCard_PCardInfo(byte bSeat, byte bIdx, byte bCard)
    {
        lUser[bSeat].EvtUserCard_OpenUserCard(bIdx, bCard);
    }

    /// <summary>
    /// Opens each card of the array on the seat at its own index.
    /// </summary>
    public void EvtUserCard_PCardInfo(byte bSeat, byte[] bCard)
    {
        for (int i = 0; i < bCard.Length; ++i)
        {
            lUser[bSeat].EvtUserCard_OpenResult(bCard[i], i);
        }
    }

    public void EvtUserCard_Setting(byte bSeat, byte[] bCard)
    {
        lUser[bSeat].EvtUserCard_Setting(bCard);
    }

    public void EvtUserCard_Setting(byte bSeat, byte bIdx, byte bCard)
    {
        lUser[bSeat].EvtUserCard_Setting(bIdx, bCard);
    }

    /// <summary>
    /// Starts the dealing coroutine by name with the packet as its argument; the other SetCard
    /// overloads do the same for their packet types.
    /// </summary>
    public void EvtUserCard_SetCard(MPSC_HO_DealtCardInfo pck)
    {
        StartCoroutine("CUserCard_Distribute", pck);
    }

    public void EvtUserCard_SetCard(MPSC_OH_DealtCardInfo pck)
    {
        StartCoroutine("CUserCard_Distribute", pck);
    }

    public void EvtUserCard_SetCard(MPSC_SC_PCard3Info pck)
    {
        StartCoroutine("CUserCard_Distribute", pck);
    }

    public void EvtUserCard_SetCard(MPSC_SC_PCard1Info pck)
    {
        StartCoroutine("CUserCard_Distribute", pck);
    }

    public void EvtUserCard_SetFold(byte bSeat)
    {
        lUser[bSeat].EvtUserCard_Fold();
    }

    public bool EvtUserCard_GetFold(byte bSeat)
    {
        return lUser[bSeat].IsFold();
    }

    public void EvtUserCard_SetDark(byte bSeat)
    {
        lUser[bSeat].EvtUserCard_Dark();
    }

    public void EvtUserCard_ResetEdge(byte bSeat)
    {
        lUser[bSeat].EvtUserCard_ResetEdge();
    }

    public void EvtUserCard_SetEdge(byte bSeat, byte bCardNum)
    {
        lUser[bSeat].EvtUserCard_SetEdge(bCardNum);
    }

    /// <summary>
    /// Turns the local seat's cards; does nothing while spectating.
    /// </summary>
    public void OnClose3DCardOpenScene()
    {
        if (bMySeat >= 0)
        {
            lUser[bMySeat].EvtUserCard_Turn();
        }
    }

    /// <summary>
    /// Deals one card to one seat and reports whether anything was dealt. A 0 card deals nothing
    /// and returns false, so the caller skips its pause. The value 128 goes to EvtUserCard_AddCard;
    /// any other value is dealt closed when the card-open animation option is on for one of the
    /// listed game kinds, and opened directly otherwise.
    /// </summary>
    bool EvtUserCard_Distribute(int iServerSeat, int iStartSeat, byte bCard, int iCardCnt)
    {
        if (bCard == 0)
        {
            return false;
        }

        if (bCard != 128)
        {
            bool IsOption = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_CARD_OPEN_ANI);
            
            bool IsGameMode = Define.BITGAMEKIND(1, _GameKind) || Define.BITGAMEKIND(24, _GameKind) || Define.BITGAMEKIND(8, _GameKind)   // 홀덤, 로우홀덤, 홀덤원투원
                        || Define.BITGAMEKIND(16, _GameKind)     // 원탁 홀덤
                        || MonthlyArena.DEF.IsArena(_GameKind); // 먼슬리 아레나

            if (IsOption && IsGameMode)
            {
                lUser[iServerSeat].EvtUserCard_CloseUserCard(iCardCnt, bCard);
            }
            else
            {
                lUser[iServerSeat].EvtUserCard_OpenUserCard(iCardCnt, bCard);
            }
        }
        else
        {
            lUser[iServerSeat].EvtUserCard_AddCard(iCardCnt);
        }

        return true;
    }

    /// <summary>
    /// Deals a two-card hand: stores every seat's card numbers, then runs two rounds starting at
    /// the seat after the dealer, pausing 0.05 s after each dealt card. Example: dealer 4 of 5
    /// seats gives the order 0, 1, 2, 3, 4 in each round. It then signals the scene, waits a
    /// second, reports completion with the packet and unlocks packet handling.
    /// </summary>
    private IEnumerator CUserCard_Distribute(MPSC_HO_DealtCardInfo pck)
    {
        WaitForSeconds twfs = YieldCache.WaitForSeconds(0.05f);
        int iServerSeat = 0;

        for (int i = 0; i < _bMaxUser; i++)
        {
            // All seats get their card numbers before any card is dealt.
            lUser[i].EvtUserCard_SetNumber(pck.rPCard[i].bCard);
        }

        int iStartSeat = (_bDealer + 1) % _bMaxUser;

        for (int i = 0; i < _bMaxUser; ++i)
        {
            iServerSeat = (iStartSeat + i) % _bMaxUser;

            if (EvtUserCard_Distribute(iServerSeat, iStartSeat, pck.rPCard[iServerSeat].bCard[0], 0))
                yield return twfs;
        }

        for (int i = 0; i < _bMaxUser; ++i)
        {
            iServerSeat = (iStartSeat + i) % _bMaxUser;

            if (EvtUserCard_Distribute(iServerSeat, iStartSeat, pck.rPCard[iServerSeat].bCard[1], 1))
                yield return twfs;
        }

        // SendMessageOptions.DontRequireReceiver keeps SendMessage from logging an error when no
        // receiver method exists.
        _objGameScene.SendMessage("OnDealerDistributeAnimationEnd", SendMessageOptions.DontRequireReceiver);

        yield return YieldCache.WaitForSeconds(1.0f);
        _objGameScene.SendMessage("OnDistributeComplete", pck, SendMessageOptions.DontRequireReceiver);
        // Sent last, after the one-second wait, so the next packet is processed once dealing has
        // settled.
        _objGameScene.SendMessage("OnPacketUnLock", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Same as the two-card version with four rounds, and without the OnDistributeComplete message.
    /// </summary>
    private IEnumerator CUserCard_Distribute(MPSC_OH_DealtCardInfo pck)
    {
        WaitForSeconds twfs = YieldCache.WaitForSeconds(0.05f);
        int iServerSeat = 0;

        for (int i = 0; i < _bMaxUser; i++)
        {
            lUser[i].EvtUserCard_SetNumber(pck.rPCard[i].bCard);
        }

        int iStartSeat = (_bDealer + 1) % _bMaxUser;
	
        for (int i = 0; i < _bMaxUser; ++i)
        {
            iServerSeat = (iStartSeat + i) % _bMaxUser;

            if (EvtUserCard_Distribute(iServerSeat, iStartSeat, pck.rPCard[iServerSeat].bCard[0], 0))
                yield return twfs;
        }

        for (int i = 0; i < _bMaxUser; ++i)
        {
            iServerSeat = (iStartSeat + i) % _bMaxUser;

            if (EvtUserCard_Distribute(iServerSeat, iStartSeat, pck.rPCard[iServerSeat].bCard[1], 1))
                yield return twfs;
        }

        for (int i = 0; i < _bMaxUser; ++i)
        {
            iServerSeat = (iStartSeat + i) % _bMaxUser;

            if (EvtUserCard_Distribute(iServerSeat, iStartSeat, pck.rPCard[iServerSeat].bCard[2], 2))
                yield return twfs;
        }
        for(int i = 0; i < _bMaxUser; ++i)
        {
            iServerSeat = (iStartSeat + i) % _bMaxUser;

            if (EvtUserCard_Distribute(iServerSeat, iStartSeat, pck.rPCard[iServerSeat].bCard[3], 3))
                yield return twfs;
        }


        _objGameScene.SendMessage("OnDealerDistributeAnimationEnd", SendMessageOptions.DontRequireReceiver);

        yield return YieldCache.WaitForSeconds(1.0f);
        _objGameScene.SendMessage("OnPacketUnLock", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Reads four cards per seat from a two-dimensional packet array, pads each seat's card list to
    /// seven entries, then deals four rounds; no animation-end message is sent before the unlock.
    /// </summary>
    private IEnumerator CUserCard_Distribute(MPSC_SC_PCard3Info pck)
    {
        WaitForSeconds twfs = YieldCache.WaitForSeconds(0.05f);
        int iServerSeat = 0;

        for (int j = 0; j < _bMaxUser; j++)
        {
            // Slots 4 to 6 stay zero.
            byte[] bCard = new byte[7];
            bCard[0] = pck.bCard[j, 0];
            bCard[1] = pck.bCard[j, 1];
            bCard[2] = pck.bCard[j, 2];
			bCard[3] = pck.bCard[j, 3];
            bCard[4] = 0;
            bCard[5] = 0;
            bCard[6] = 0;
            lUser[j].EvtUserCard_SetNumber(bCard);
        }

        int iStartSeat = (_bDealer + 1) % _bMaxUser;

        for (int i = 0; i < _bMaxUser; ++i)
        {
            iServerSeat = (iStartSeat + i) % _bMaxUser;

            if (EvtUserCard_Distribute(iServerSeat, iStartSeat, pck.bCard[iServerSeat, 0], 0))
                yield return twfs;
        }

        for (int i = 0; i < _bMaxUser; ++i)
        {
            iServerSeat = (iStartSeat + i) % _bMaxUser;

            if (EvtUserCard_Distribute(iServerSeat, iStartSeat, pck.bCard[iServerSeat, 1], 1))
                yield return twfs;
        }

        for(int i=0; i<_bMaxUser; i++){
            iServerSeat = (iStartSeat + i) % _bMaxUser;

            if (EvtUserCard_Distribute(iServerSeat, iStartSeat, pck.bCard[iServerSeat, 2], 2))
                yield return twfs;            
        }

        for(int i = 0; i < _bMaxUser; ++i)
        {
            iServerSeat = (iStartSeat + i) % _bMaxUser;
            
            if (EvtUserCard_Distribute(iServerSeat, iStartSeat, pck.bCard[iServerSeat, 3], 3))
                yield return twfs;
        }

        yield return YieldCache.WaitForSeconds(1.0f);
        _objGameScene.SendMessage("OnPacketUnLock", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Deals one card per seat, all into slot pck.bCardPos, then unlocks packet handling after a
    /// second.
    /// </summary>
    private IEnumerator CUserCard_Distribute(MPSC_SC_PCard1Info pck)
    {
        WaitForSeconds twfs = YieldCache.WaitForSeconds(0.05f);
        int iStartSeat = (_bDealer + 1) % _bMaxUser;

        int iServerSeat = 0;

        for (int i = 0; i < _bMaxUser; ++i)
        {
            iServerSeat = (iStartSeat + i) % _bMaxUser;

            if (EvtUserCard_Distribute(iServerSeat, iStartSeat, pck.bCard[iServerSeat], pck.bCardPos))
                yield return twfs;
        }

        yield return YieldCache.WaitForSeconds(1.0f);
        _objGameScene.SendMessage("OnPacketUnLock", SendMessageOptions.DontRequireReceiver);
    }



    public void EvtUserCard_SevenGameShowCard()
    {
        sbyte cSeat = bMySeat;

        if(cSeat < 0)
            return;
    }
    #region 7-Gu Game

    //! 7고 선택시 정보가 도착하는 지점입니다.
    public void EvtUser_Choice7GuInfo(byte[] bFlag, float fTime)
    {
        // Keeps the array reference rather than a copy; it is read later by server seat.
        _bFlag = bFlag;

        // Started by name, so it can only be stopped by the same string.
        StartCoroutine("IEChoice7GuInfo", fTime);
    }

    private byte[] _bFlag = new byte[5];

    /// <summary>
    /// Reveals each seat's choice starting at the dealer seat itself, waiting fTime / 5 between
    /// seats. Example: fTime 2.5 gives 0.5 s gaps. _bFlag needs at least _bMaxUser entries.
    /// </summary>
    private IEnumerator IEChoice7GuInfo(float fTime)
    {
        int iStartSeat = _bDealer % _bMaxUser;
        int iServerSeat = 0;

        for (int i = 0; i < _bMaxUser; ++i)
        {
            //! _bDealer의 위치가 _bMaxUser를 넘어갈 수 있으니 
            iServerSeat = (iStartSeat + i) % _bMaxUser;

            EvtUser_Choice7GuFlag((sbyte)iServerSeat, _bFlag[iServerSeat]);

            yield return new WaitForSeconds(fTime / 5f);
        }
    }

    //! 각 유저의 선택 정보입니다.
    public void EvtUser_Choice7GuFlag(sbyte bSeat, byte bFlag)
    {
        lUser[bSeat].EvtUser_Choice7GuInfo(bFlag);
    }

    #endregion

    /// <summary>
    /// Negative seats are ignored and an inactive seat only logs; otherwise the seat's lock is
    /// cleared before its turn timer starts.
    /// </summary>
    public void EvtUser_SetTurn(sbyte bSeat, float fTurnTime)
    {
        if (bSeat < 0)
        {
            return;
        }

        if (lUser[bSeat].trUserActive.activeSelf == true)
        {
            lUser[bSeat].EvtUser_Lock(0);
            lUser[bSeat].SetTurn(fTurnTime);
        }
        else
        {
            Debug.Log("유저없다고 이자슥아.");
        }
    }

    public void EvtUser_SetBet(sbyte bSeat, uint uiBetType)
    {
        lUser[bSeat].SetBet(uiBetType);
    }

    public void EvtUser_SetActionID(sbyte bSeat, uint uiTableActionID)
    {
        lUser[bSeat].SetActionID(uiTableActionID);
    }

    public void EvtUser_SetPanMoney(sbyte bSeat, Int64 l64Money)
    {
        lUser[bSeat].SetPanMoney(l64Money);
    }

    public Int64 EvtUser_GetPanMoney(sbyte bSeat)
    {
        return lUser[bSeat].lUserMoney;
    }

    public void EvtUser_SetReCharge(sbyte bSeat)
    {
    }

    /// <summary>
    /// Clears the seat. If it was the local seat, the opponent object goes back in and positions
    /// are reset with the center index as the seat, which makes each client seat equal its server
    /// seat. Buttons are then refreshed as for a spectator; bMySeat itself is not changed here.
    /// </summary>
    public void EvtUser_OutUser(sbyte bSeat)
    {
        Singleton<SocialManager>.Instance.Remove_PlayingUSN(lUser[bSeat].USN);

        lUser[bSeat].SetUserActive(false);
        lUser[bSeat].EvtUser_Out();

        sbyte cMySeat = bMySeat;

        if (bSeat == bMySeat)
        {
            lUser[bSeat] = lEnermyUser[bSeat];

            int iCenterIdx = GameManager.Instance.GetUserCenterIdx(_bMaxUser);
            EvtUser_ResetPos(iCenterIdx);
            cMySeat = -1;
        }

        CheckSitButton(cMySeat);
    }

    public void EvtUser_TableState()
    {
        for (byte i = 0; i < _bMaxUser; ++i)
        {
            lUser[i].StateClear();
        }
    }

    /// <summary>
    /// Detects an all-in showdown once per hand. Seats with all-in code 1 and code 0 are counted,
    /// other codes count as neither. It fires when at least one code-0 seat exists, fewer than two
    /// code-1 seats exist and the two together reach 2. Example: one code-1 and one code-0 seat
    /// fire it; two code-1 seats with one code-0 seat do not.
    /// </summary>
    public bool EvtUser_CheckShowDown(ME_RunItTwice __eRunItTwice)
    {
        if (isAllinBattle == false)
        {
            int iAllinCnt = 0;
            int iCheckFoldCnt = 0;

            for (int i = 0; i < _bMaxUser; ++i)
            {
                int iAllinCode = lUser[i].GetUserAllin();
                if (iAllinCode == 1)
                {
                    iAllinCnt++;
                }
                else if (iAllinCode == 0)
                {
                    iCheckFoldCnt++;
                }
            }

            if (iCheckFoldCnt >= 1 && iAllinCnt < 2)
            {
                if ((iCheckFoldCnt + iAllinCnt) >= 2)
                {
                    // Set before OnAllinBattle, so any check made while the effect runs returns
                    // false.
                    isAllinBattle = true;
                    OnAllinBattle(__eRunItTwice);
                    return true;
                }
            }
        }

        return false;
    }

    public void EvtUser_CleanDarkBox(byte bSeat)
    {

    }

    public void EvtUser_SetWinner(byte bSeat, int __iRITIdx = 0)
    {
        lUser[bSeat].SetWinner(__iRITIdx);
    }

    public void EvtUser_JokboHi(byte bSeat, uint dwPKHandHi, string strKicker)
    {
        lUser[bSeat].SetJokboHi((int)dwPKHandHi, strKicker);
    }

    public void EvtUser_JokboLo(byte bSeat, uint dwPKHandLo, string strKicker)
    {
        lUser[bSeat].SetJokboLo((int)dwPKHandLo, strKicker);
    }

    public bool EvtUser_IsShowdownEffect(byte bSeat)
    {
        return lUser[bSeat].isShowdown;
    }

    public void EvtUser_Chat(byte bSeat, string msg)
    {
        lUser[bSeat].EvtUser_ChatMsg(msg);
    }

    /// <summary>
    /// Bit i marks seat i, and only seats 0 to 4 are checked whatever _bMaxUser is.
    /// </summary>
    public void EvtUser_Ongoing(uint dwSeatGameFlag) 
    {
        for (int i = 0; i < 5; i++)
        {
            if ((dwSeatGameFlag & (1 << i)) > 0) 
            {
                lUser[i].EvtUser_Ongoing();
            }
        }
    }

    public void EvtUser_Standby(sbyte cSeat)
    {
        lUser[cSeat].EvtUser_Standby();
    }

    public void EvtUser_DeleteStandby(byte bSeat)
    {
        lUser[bSeat].EvtUser_SelectCardDelete();
    }

    #region Final Text

    /// <summary>
    /// Activates the final-table object if needed and replays its animator from normalized time 0
    /// on layer 0 before the voice plays.
    /// </summary>
    public void OnFinal()
    {
        if (false == _objFinal.activeInHierarchy)
        {
            _objFinal.SetActive(true);
        }

        _objFinal.GetComponent<Animator>().Play(0, 0, 0.0f);
        Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.FINALTABLE1);
    }

    #endregion Final Text

    //! Function
    public void FinalTableState()
    {
        // Adds the pillar-fire effect without checking _ObjMonthlyArenaEffect.
        OnMonthlyEffect(E_MONTHLY_EFFECT.PILLAR_FIRE_EFFECT);
    }

    /// <summary>
    /// Plays the showdown presentation: the shake object for a plain showdown or the run-it-twice
    /// effect otherwise, the showdown sound, the showdown voice only for a plain showdown, a
    /// reaction sound at a tournament final table, and each seat's all-in effect where
    /// IsAllinBattleEffect allows.
    /// </summary>
    public void OnAllinBattle(ME_RunItTwice __eRunItTwice)
    {
        if (__eRunItTwice == ME_RunItTwice.NONE)
        {
            _shakeobj_ShowDown.gameObject.SetActive(true);
        }
        else
        {
            _objRunItTwiceEffect.gameObject.SetActive(true);
        }

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_SHOW_DOWN);

        if (__eRunItTwice == ME_RunItTwice.NONE)
        {
            Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.SHOWDOWN);
        }

        if (GameManager.Instance.isTounaFinalTable)
        {
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_SHOWDOWN_REACTION);
        }

        for (int i = 0; i < _bMaxUser; ++i)
        {
            if (lUser[i].IsAllinBattleEffect() == true)
            {
                lUser[i].EvtUser_AllinBattle();
            }
        }

        //! New Dealer
        if (null != GameObject.Find("texDealer"))
        {
            // Walks a fixed child path under texDealer, child 0 then its child 2, so the dealer
            // object must keep that hierarchy.
            GameObject obj = GameObject.Find("texDealer").transform.GetChild(0).gameObject.transform.GetChild(2).gameObject;
            obj.SetActive(true);
        }
    }

    public void OnUserBoxClick(GameObject obj)
    {
        _objGameScene.SendMessage("OnClickUserBox", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Stores room-master status and recomputes invite visibility for empty seats; sit buttons are
    /// untouched.
    /// </summary>
    public void UpdateInviteButton(bool isMaster)
    {
        isRoomMaster = isMaster;

        for (int i = 0; i < _bMaxUser; ++i)
        {
            if (lUser[i].trUserActive.activeSelf == false && IsConditionInviteButton() == true)
            {
                listInvite[i].gameObject.SetActive(true);
            }
            else
            {
                listInvite[i].gameObject.SetActive(false);
            }
        }
    }

    #region In Game Badge

    /// <summary>
    /// Hides all three badge kinds on each seat whose UserBase object is active; unlike most loops
    /// it tests gameObject.activeSelf, not trUserActive.
    /// </summary>
    public void EvtUserTournaBadge_HideAtAll()
    {
        for (int i = 0; i < _bMaxUser; ++i)
        {
            if (lUser[i].gameObject.activeSelf == false)
            {
                continue;
            }

            {
                lUser[i].EvtUser_TournaBadge_Hide(TournamentBadgeController.E_BadgeKind.CHIP_LEADER);
                lUser[i].EvtUser_TournaBadge_Hide(TournamentBadgeController.E_BadgeKind.TABLE_BOSS);
                lUser[i].EvtUser_TournaBadge_Hide(TournamentBadgeController.E_BadgeKind.TABLE_KILLER);
            }
        }
    }

    public void EvtUserTournaBadge_ShowChipLeader(byte __bSeat)
    {
        lUser[__bSeat].EvtUser_TournaBadge_Show(TournamentBadgeController.E_BadgeKind.CHIP_LEADER);
    }

    public void EvtUserTournaBadge_HideChipLeader(byte __bSeat)
    {
        lUser[__bSeat].EvtUser_TournaBadge_Hide(TournamentBadgeController.E_BadgeKind.CHIP_LEADER);
    }

    public void EvtUserTournaBadge_ShowTableBoss(byte __bSeat)
    {
        lUser[__bSeat].EvtUser_TournaBadge_Show(TournamentBadgeController.E_BadgeKind.TABLE_BOSS);
    }

    public void EvtUserTournaBadge_HideTableBoss(byte __bSeat)
    {
        lUser[__bSeat].EvtUser_TournaBadge_Hide(TournamentBadgeController.E_BadgeKind.TABLE_BOSS);
    }

    public void EvtUserTournaBadge_ShowTableKiller(byte __bSeat)
    {
        lUser[__bSeat].EvtUser_TournaBadge_Show(TournamentBadgeController.E_BadgeKind.TABLE_KILLER);
    }

    public void EvtUserTournaBadge_HideTableKiller(byte __bSeat)
    {
        lUser[__bSeat].EvtUser_TournaBadge_Hide(TournamentBadgeController.E_BadgeKind.TABLE_KILLER);
    }

    #endregion

    #region UserCommunication


    /// <summary>
    /// Single-seat form: the local seat is the sender.
    /// </summary>
    public void OnReceiveMsg(sbyte __cSeatReceiver, MPBT_DefinedMsg.Type __eType)
    {
        EvtUser_SendLike(_bMySeat, __cSeatReceiver, __eType);
    }

    public void OnReceiveMsg(sbyte __cSeatSender, sbyte __cSeatReceiver, MPBT_DefinedMsg.Type __eType)
    {
        EvtUser_SendLike(__cSeatSender, __cSeatReceiver, __eType);
    }

    /// <summary>
    /// Maps USNs to seats like OnReceiveActionEmoticonFromUsn, but both seats start at 0, so an
    /// unknown user resolves to seat 0 and is not dropped.
    /// </summary>
    public void OnReceiveFromUsn(int __iUsnSender, int __iUsnReceiver, MPBT_DefinedMsg.Type __eType)
    {
        sbyte cSenderSeat = 0;
        sbyte cReceiverSeat = 0;
        for (int i = 0; i < lUser.Count; ++i)
        {
            if (lUser[i] != null)
            {
                if (lUser[i].USN.Equals(__iUsnSender))
                {
                    cSenderSeat = (sbyte)i;
                }
                else if (lUser[i].USN.Equals(__iUsnReceiver))
                {
                    cReceiverSeat = (sbyte)i;
                }
            }
        }

        EvtUser_SendLike(cSenderSeat, cReceiverSeat, __eType);
    }

    // 클라 시트 넘버
    public sbyte GetUserSeat(int __iUsn)
    {
        // Stays -1 when no entry matches; with duplicate USNs the last matching seat wins.
        sbyte cSeatIdx = -1;
        for (int i = 0; i < lUser.Count; ++i)
        {
            if (lUser[i] != null)
            {
                if (lUser[i].USN == __iUsn)
                {
                    cSeatIdx = (sbyte)i;
                }
            }
        }
        return cSeatIdx;
    }

    /// <summary>
    /// Only LIKE_IT plays anything: a heart travels from the sender's seat to the receiver's world
    /// position. Negative seats are dropped.
    /// </summary>
    public void EvtUser_SendLike(sbyte __cSeatSender, sbyte __cSeatReceiver, MPBT_DefinedMsg.Type __eType)
    {
        if (__cSeatSender < 0)
        {
            return;
        }

        if (__cSeatReceiver < 0)
        {
            return;
        }

        if (__eType == MPBT_DefinedMsg.Type.LIKE_IT)
        {
            lUser[__cSeatSender].EvtUser_SendLikeHeart(lUser[__cSeatReceiver].transform.position);
        }
    }

    #endregion //UserCommunication

    #region LevelUp
    /// <summary>
    /// Queues a level-up for each active seat whose new level from the packet exceeds its current
    /// one; the three overloads differ only in packet type.
    /// </summary>
    public void EvtUser_ResultUserInfo(MPCS_HO_ResultUsersInfo pck)
    {
        for (int i = 0; i < _bMaxUser; ++i)
        {
            if (lUser[i].trUserActive.activeSelf
                && pck.bChangedLevel[i] > lUser[i].bUserLevel)
            {
                EvtUser_LevelUp((byte)i, pck.bChangedLevel[i]);
            }
        }
    }

    public void EvtUser_ResultUserInfo(MPCS_OH_ResultUsersInfo pck)
    {
        for (int i = 0; i < _bMaxUser; ++i)
        {
            if (lUser[i].trUserActive.activeSelf
                && pck.bChangedLevel[i] > lUser[i].bUserLevel)
            {
                EvtUser_LevelUp((byte)i, pck.bChangedLevel[i]);
            }
        }
    }

    public void EvtUser_ResultUserInfo(MPCS_SC_ResultUsersInfo pck)
    {
        for (int i = 0; i < _bMaxUser; ++i)
        {
            if (lUser[i].trUserActive.activeSelf
                && pck.bChangedLevel[i] > lUser[i].bUserLevel)
            {
                EvtUser_LevelUp((byte)i, pck.bChangedLevel[i]);
            }
        }
    }

    /// <summary>
    /// Ignored when the chat option is off. Forwards to the seat's PlayableUser if it has one, then
    /// restarts the four-second auto-hide; stopping by name first cancels a pending hide started
    /// the same way.
    /// </summary>
    public void EvtUser_CommunityButton(string actionType, byte mySeat)
    {
        if (!GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_CHAT))
            return;

        PlayableUser user = lUser[mySeat].GetComponent<PlayableUser>();

        if (user != null)
            user.EvtUser_CommunityButton(actionType, mySeat);

        StopCoroutine("EvtUser_CommunityAutoDeactvie");
        StartCoroutine("EvtUser_CommunityAutoDeactvie", mySeat);
    }

    public void EvtUser_DeactiveCommunityButton(byte mySeat)
    {
        PlayableUser user = lUser[mySeat].GetComponent<PlayableUser>();

        if (user != null)
            user.EvtUser_DeactiveCommunityButton();
    }

    /// <summary>
    /// Drops messages from the local seat, then routes likes and action emoticons by type, with
    /// dwMSGNo as the emoticon index.
    /// </summary>
    public void EvtUser_DefineMsg(MPBT_DefinedMsg __pck)
    {
        if (__pck.cFromSeat == _bMySeat)
            return;

        if (__pck.bType == (byte)MPBT_DefinedMsg.Type.LIKE_IT)
        {
            EvtUser_SendLike(__pck.cFromSeat, __pck.cToSeat, (MPBT_DefinedMsg.Type)__pck.bType);
        }
        else if (__pck.bType == (byte)MPBT_DefinedMsg.Type.ACTION_EMOTICON)
        {
            EvtUser_SendACtionEmoticon(__pck.cFromSeat, __pck.cToSeat, (MPBT_DefinedMsg.Type)__pck.bType, __pck.dwMSGNo);
        }
    }

    public void EvtUser_SendDealerTip(MPSC_DealerTipRes pck)
    {
    }

    /// <summary>
    /// Hides the seat's community buttons after four seconds unless restarted first.
    /// </summary>
    IEnumerator EvtUser_CommunityAutoDeactvie(byte mySeat)
    {
        yield return YieldCache.WaitForSeconds(4.0f);
        EvtUser_DeactiveCommunityButton(mySeat);
    }
    #endregion

    /// <summary>
    /// True when every other seat is folded, inactive or not marked playing; one active, playing,
    /// unfolded opponent makes it false.
    /// </summary>
    public bool EvtUser_CheckAnotherUserFold(byte mySeat)
    {
        for (int i = 0; i < _bMaxUser; ++ i)
        {
            if (i == mySeat)
                continue;

            bool isMask = EvtUser_IsPlayingMask((byte)i);

            if (lUser[i].IsFold() == false && lUser[i].trUserActive.activeSelf && isMask == true)
            {
                return false;
            }
        }

        return true;
    }

    public void EvtUser_UpdateLevel(byte bSeat, byte bUserLevel)
    {
        lUser[bSeat].EvtUser_UpdateLevel(bUserLevel, false);
    }

    /// <summary>
    /// Queues a level-up with one entry per seat: a repeat call for a queued seat only replaces its
    /// stored level and returns before the local-user handling. A new entry records the seat's user
    /// number, and for the local seat the login info level is set and a tracking event is sent.
    /// </summary>
    public void EvtUser_LevelUp(byte __bSeat, byte __bUserLevel)
    {
        bool isAlreadyLvUserData = false;

        for (int i = 0; i < listLevelUpUserData.Count; ++i)
        {
            if (listLevelUpUserData[i].bLvUp_bSeat == __bSeat)
            {
                listLevelUpUserData[i].bLvUp_bUserLevel = __bUserLevel;
                isAlreadyLvUserData = true;
                break;
            }
        }

        if (isAlreadyLvUserData == true)
            return;

        listLevelUpUserData.Add(new UserLevelUpData()
        {
            bLvUp_bSeat = __bSeat,
            bLvUp_bUserLevel = __bUserLevel,
            iLvUp_nUserNo = lUser[__bSeat].UserData.nUserNo,
        });

        if (__bSeat == bMySeat)
        {
            GlobalData.GetDBLoginInfo().bUserLevel = __bUserLevel;
            TrackingManager.Instance.InAppEvent("levelup_total");
        }
    }

    public void EvtUser_NoLookAllIn(byte __bSeat, bool __flag)
    {
        lUser[__bSeat].SetNoLookAllIn(__flag);
    }

    //#. 딜러의 팁 보고 판단한 유저 레벨업 시그널 처리.
    public void DoLevelUpAnimation()
    {
        // Nothing queued means nothing to animate. Otherwise each queued seat that is still active
        // gets its level set and animation played, and the queue is cleared afterwards, dropping
        // entries for seats that left.
        if (listLevelUpUserData.Count <= 0)
            return;

        bool isLvupUser = listLevelUpUserData.Count > 0;
        // A separate list, so clearing the queue below does not empty what IELateClap reads.
        List<UserLevelUpData> listLevelUpUserData2 = new List<UserLevelUpData>();

        for (int i = 0; i < listLevelUpUserData.Count; ++i)
        {
            byte bSeat = listLevelUpUserData[i].bLvUp_bSeat;
            byte bUserLevel = listLevelUpUserData[i].bLvUp_bUserLevel;

			if (lUser[bSeat].trUserActive.activeSelf) {
                lUser[bSeat].bUserLevel = bUserLevel;
                lUser[bSeat].EvtUser_LevelUp(bUserLevel);
                
                listLevelUpUserData2.Add(new UserLevelUpData(){
                    bLvUp_bSeat		= listLevelUpUserData[i].bLvUp_bSeat,
                    bLvUp_bUserLevel= listLevelUpUserData[i].bLvUp_bUserLevel,
                    iLvUp_nUserNo   = listLevelUpUserData[i].iLvUp_nUserNo,
                });
            }	
        }

        if (isLvupUser)
            StartCoroutine(IELateClap(listLevelUpUserData2));

        listLevelUpUserData.Clear();
    }

    //#.박수치기.
    IEnumerator IELateClap(List<UserLevelUpData> __listLevelUpUserData)
    {
        // After half a second, each active seat that did not level up shows GetEmoticonMsg(14)
        // after its own random 0.5 to 1 s delay, provided some levelled seat is still active then.
        // The seat table is checked against _bMaxUser before the loop and again inside each
        // delayed action, since seats may change in between.
        yield return YieldCache.WaitForSeconds(0.5f);

		if (lUser == null || lUser.Count != _bMaxUser) {
            yield break;
        }

        for (int i = 0; i < _bMaxUser; ++i) 
        {
            bool isUser = false;

            for (int j = 0; j < __listLevelUpUserData.Count; ++j)
            {
                if (__listLevelUpUserData[j].bLvUp_bSeat == i)
                {
                    isUser = true;
                    break;
                }
            }

            if (isUser == false && lUser[i].trUserActive.activeSelf == true)
            {
                // Copied so each delayed action keeps its own seat index instead of sharing the
                // loop variable.
                int iIteratorI = i;

                UnityThread.WaitActionMono(this, UnityEngine.Random.Range(0.5f, 1f), () => {
                    if (lUser == null || lUser.Count != _bMaxUser)
                        return;

                    bool isLevelUpUser = false;
                    for (int j = 0; j < __listLevelUpUserData.Count; ++j)
                    {
                        if (lUser[__listLevelUpUserData[j].bLvUp_bSeat].trUserActive.activeSelf == true)
                        {
                            isLevelUpUser = true;
                            break;
                        }
                    }

                    if (isLevelUpUser && lUser[iIteratorI].trUserActive.activeSelf)
                    {
                        lUser[iIteratorI].EvtUser_ChatMsg(GameManager.Instance.GetEmoticonMsg(14));
                    }
                });
            }
        }
    }

    /// <summary>
    /// Shows the same emoticon message on each active seat.
    /// </summary>
    public void DoInTheMoney()
    {
        for (int i = 0; i < _bMaxUser; ++i)
        {
            if (lUser[i].trUserActive.activeSelf == true)
            {
                lUser[i].EvtUser_ChatMsg(GameManager.Instance.GetEmoticonMsg(14));
            }
        }
    }

    public GameObject EvtUser_GetBtn_HandRanking()
    {
        // Casts the local seat's UserBase to PlayableUser, so bMySeat must be 0 or more and that
        // slot must hold the player object.
        PlayableUser targetUser = (PlayableUser)lUser[bMySeat];
        return targetUser.btn_HandRank.gameObject;
    }
}
