/*
 * Shows another player's or the user's own profile in a gold game popup, filling it from an
 * LMSC_GoldUserProfileRes and then from a web profile API, and handling report, chat block, friend
 * and like actions. Each open runs one of the two setters, which calls Init (clear labels, start
 * the countdown coroutine), then SetLock (record whose profile it is), then Req_GetApiProfile. The
 * reply lands in CBApiProfileView, which reads the _eAttach value that SetLock stored, so SetLock
 * must run before the request is sent. The like countdown state (_tLimitLikeit, _isLoopLike) is
 * written by the API callbacks and decremented once a second by IELoopTime. The detail panel's
 * open and close buttons lock each other through BoxCollider toggles and coroutines timed to the
 * one-second tweens.
 */
using LMSC;
using SimpleJSON;
using System.Collections;
using UnityEngine;

/// <summary>
/// Serves IUserBoxData through GetUSN, GetMoneyType and GetGameKind, which return the values stored
/// by the setters.
/// </summary>
public class GoldUserBoxPopup : PopupBase, IUserBoxData, IEventProcess, IPopupOption_NonCurtain
{
    /// <summary>
    /// Whose profile is shown: ME hides the like and report buttons, while FP_ENERMY shows report
    /// and friend controls and, outside the lobby, block and a seat-dependent like button.
    /// </summary>
    public enum E_USER_ATTACH
    {
        ME = 0,
        FP_ENERMY = 1,
    }

    #region Danamic Component
    #endregion

    #region Component
    [Header("Common")]
    [SerializeField] private UILabel _lbl_OneDaySay;
    [SerializeField] private UIButton _btn_Report;
    [SerializeField] private UITexture _tex_Profile;
    /// <summary>
    /// Set from the API's LikeClickCount, or from LikeCount after a successful like; set to "0"
    /// when the profile request returns a non-zero code.
    /// </summary>
    [SerializeField] private UILabel _lbl_LikeItCount;
    [SerializeField] private UILabel _lbl_ScreenName;

    // [2022/3/31] 소속 [ 변경전 등급 -> 변경후 소속 ]
    [SerializeField] private UISprite _spr_Grade;
    [SerializeField] private UILabel _lbl_Grade;
    /// <summary>
    /// The league badge and text both come from bRankGrade through LeagueRanking.StringName.
    /// </summary>
    [SerializeField] private UISprite _spr_LeagueIcon;
    [SerializeField] private UILabel _lbl_League;

    [SerializeField] private UILabel _lbl_GameKind_title;
    /// <summary>
    /// Overwritten per game kind in SetGoldStatistics, or with a fixed lobby string in
    /// SetGoldLobbyEnemyInfo.
    /// </summary>
    [SerializeField] private UILabel _lbl_WinAvg_orRankedCnt; // holdem/omaha 승률, 토너먼트 입상횟수

    //골드 로비 전용.
    [SerializeField] private GameObject _objGoldLobbyRoot;
    /// <summary>
    /// SetGoldLobbyPercent writes indexes 0 and 1 without a length check, so the array needs at
    /// least two labels.
    /// </summary>
    [SerializeField] private UILabel[] _lbl_GoldLobby;  // 0 : Holdem 1 : Omaha

    // 폴드 전적
    [SerializeField] private GameObject _objFoldRoot;
    /// <summary>
    /// SetFoldPercent writes nothing unless the array has exactly four labels.
    /// </summary>
    [SerializeField] private UILabel[] _lbl_Fold;   // 0 : PP 1 : P 2 : T 3 : R

    [Header("Player")]
    [SerializeField] private GameObject _obj_PlayerInfo;
    [SerializeField] private GameObject _go_Chip;
    /// <summary>
    /// Written by SetMoney, which also hides the gold object; Init blanks it.
    /// </summary>
    [SerializeField] private UILabel _lbl_Chip;
    [SerializeField] private GameObject _go_Gold;
    /// <summary>
    /// Written by SetGold, which only the own-profile branch of SetGoldUserDefaultInfo calls.
    /// </summary>
    [SerializeField] private UILabel _lbl_Gold;

    [Header("Enemy")]
    [SerializeField] private UIToggle _btn_BlockUser;
    [SerializeField] private UILabel _lblBlockName;
    /// <summary>
    /// Its sprite name also stores the friend state: "Profile_btn_friend_out" (already a friend),
    /// "Profile_btn_friend_add" or "Profile_btn_friend_call". OnClickFriendReq branches on that
    /// string, so the names here and in the callbacks must stay the same.
    /// </summary>
    [SerializeField] private UISprite _spr_FriendAdd_orBlock;
    [SerializeField] private UILabel _lblFriendAddorDeleteName;
    [SerializeField] private UIButton _btn_LikeIt;
    /// <summary>
    /// Shows the time left before another like is allowed, as hh:mm:ss; hidden when no wait is
    /// pending.
    /// </summary>
    [SerializeField] private UILabel _lbl_LikeIt_TryAgainTime;
    [SerializeField] private UILabel _lblLikeItName;

    [Header("FH Block")]
    [SerializeField] private GameObject obj_FHUserEnemyBlock;

    // ARENA
    [Header("MONTHLY ARENA")]
    [SerializeField] private UISprite _spr_UserBox; 
    [SerializeField] private UISprite _spr_Arena_Mark;
    [SerializeField] private UILabel _lbl_Arena_Rank;

    // USER DETAIL INFO
    [Header("RefResource")]
    [SerializeField] private GameObject _refProfileRadarGraph;
    [SerializeField] private Transform _Root_RadarGraph;
    /// <summary>
    /// Stays null until a radar is created; OnClickDetailOpen checks for null before starting its
    /// animation.
    /// </summary>
    private ProfileRadar _ProfileRadar;
    /// <summary>
    /// Placeholder shown instead of the radar when every action rate is zero.
    /// </summary>
    [SerializeField] private GameObject _GroupNone;

    // USER DETAIL INFO
    [Header("USER DETAIL INFO")]
    [SerializeField] private GameObject _objDetailInfoRoot;     // active 껏다켜는 용도
    [SerializeField] private GameObject _objDetailInfo;
    /// <summary>
    /// Button that slides the detail panel shut; its collider is off during the one-second tweens.
    /// </summary>
    [SerializeField] private GameObject _objMoreInfoClose;
    [SerializeField] private GameObject _objMoreInfoOpen;
    [SerializeField] private GameObject _objScroll;
    /// <summary>
    /// Turned on while the detail panel is open so the scroll view takes touches, and off once it
    /// closes.
    /// </summary>
    [SerializeField] private GameObject _objScrollCollider;
    [SerializeField] private UIScrollView _scroll;
    [SerializeField] private UIGrid _grid;
    #endregion

    #region UILabel
    [SerializeField] private UILabel _lbl_TotalPlayCount;       // Age 1. 총 핸드수
    [SerializeField] private UILabel _lbl_HighestChip;          // Age 2. 최대보유칩
    [SerializeField] private UILabel _lbl_WinningAvg;          // Age 4. 승수 (토너먼트) 
    [SerializeField] private UILabel _lbl_HoldemWinRate;         // Age 5. 홀덤 승률
    [SerializeField] private UILabel _lbl_OmahaWinRate;          // Age 6. 오마하 승률
    [SerializeField] private UILabel _lbl_WinsT;                // Age 7. 전체 우승 (토너먼트)
    [SerializeField] private UILabel _lbl_HighestChipT;         // Age 8. 베스트칩스 (토너먼트) 
    #endregion

    #region UILabel_Fold_Lbl
    [SerializeField] private UILabel _lbl_AllRaise;             // Raise
    [SerializeField] private UILabel _lbl_AllFold;              // Fold
    #endregion
    #region Value
    /// <summary>
    /// Written by SetLock; CBApiProfileView reads it to always unmask the user's own profile unless
    /// the SiteKey rule applies.
    /// </summary>
    private E_USER_ATTACH _eAttach;
    /// <summary>
    /// SetLock always sets this to 1; it is sent as USN_Type with like requests.
    /// </summary>
    private int _iServerType;
    private int _iUsn;          // 상대 usn
    /// <summary>
    /// Stores the game kind passed to SetGoldUserDefaultInfo and returned by GetGameKind; the lobby
    /// setter leaves it unchanged.
    /// </summary>
    private byte _SINo;             // 상대 싸인넘버

    /// <summary>
    /// No shown code sets this to false, so GetMoneyType returns true in every shown path.
    /// </summary>
    private bool _isGoldMoneyType = true;

    // LikeIt
    private System.TimeSpan _tLimitLikeit;
    /// <summary>
    /// Gate for IELoopTime's countdown; set by the API callbacks and cleared when the cooldown
    /// reaches zero.
    /// </summary>
    private bool _isLoopLike;

    private bool _isBlockChat;

    /// <summary>
    /// Sender and receiver saved when the like is clicked, so the delayed heart animation after the
    /// server reply uses the same two users even if _iUsn changes.
    /// </summary>
    private int _iUsnSender;
    private int _iUsnReceiver;

    #endregion
    #region UnityBase
    /// <summary>
    /// Resets the popup before new data is shown, so values from an earlier use do not appear while
    /// requests are pending. Both setters call it first.
    /// </summary>
    public void Init()
    {
        // Paired with ClosedPopup, which removes the handler again when the popup closes.
        onCloseCallback += ClosedPopup;

        _tex_Profile.mainTexture = null;

        _lbl_ScreenName.text = "";
        _lbl_OneDaySay.text = "";
        _spr_Grade.spriteName = "";
        _lbl_Grade.text = "";
        _lbl_Chip.text = "";
        _lbl_Gold.text = "";


        // Shows the detail section by default; SetGoldLobbyEnemyInfo hides it again right after
        // calling Init.
        _objDetailInfoRoot.gameObject.SetActive(true);
        // Started by name; the loop never ends on its own, so it keeps ticking once a second while
        // this component runs.
        StartCoroutine("IELoopTime");
    }

    /// <summary>
    /// Unsubscribes itself from the popup being closed, so the handler added in Init fires for one
    /// close only.
    /// </summary>
    public void ClosedPopup( PopupBase popupBase )
    {
        popupBase.onCloseCallback -= ClosedPopup;
    }

    #endregion
    #region IUserBoxData_Method

    public int GetUSN()
    {
        return _iUsn;
    }

    public bool GetMoneyType()
    {
        return _isGoldMoneyType;
    }

    /// <summary>
    /// Returns the game kind stored in _SINo, not a user field.
    /// </summary>
    public byte GetGameKind()
    {
        return _SINo;
    }
    #endregion

    #region SetData
    /// <summary>
    /// 골드방
    /// </summary>
    public void SetGoldUserDefaultInfo( LMSC_GoldUserProfileRes profileInfo, byte _GameKind, int usn )
    {
        Debug.Log("UserBoxPopup::SetGoldFPEnemyInfo usn:" + usn);
        Init();
        _iUsn = usn;
        _SINo = _GameKind;
        _isGoldMoneyType = true;
        _lbl_Grade.text = GameManager.Instance.getUserGradeByString( profileInfo.g_user_profile.bUserLevel );
        _spr_Grade.spriteName = GameManager.Instance.getUserGradeImgFileName( profileInfo.g_user_profile.bUserLevel, false );
        _lbl_ScreenName.text = profileInfo.g_user_profile.osNickName;
        _spr_LeagueIcon.spriteName = LeagueRanking.StringName.LeagueBadgeImageName( profileInfo.g_user_profile.bRankGrade );
        _lbl_League.text = LeagueRanking.StringName.LeagueString( profileInfo.g_user_profile.bRankGrade );

        // Only the viewer's own profile shows a gold amount; other players' player-info object is
        // hidden by SetLock.
        if (usn == GlobalData.g_iMyUserNo)
        {
            // Shows account gold plus in-play gold, for example 1000 in the account and 250 at the
            // table show as 1250.
            SetGold(profileInfo.g_user_profile.n64GoldAccount + profileInfo.g_user_profile.n64InplayGold);
            SetLock(E_USER_ATTACH.ME);
        }
        else
        {
            SetLock(E_USER_ATTACH.FP_ENERMY);
        }

        // Arena frame and mark come from the monthly arena ranking byte.
        Set_Arena( profileInfo.g_user_profile.bMonthlyArenaRanking );

        // Only queued while the popup object is active; see SetAvatar.
        SetAvatar(usn);

        // Fills the game-kind title, win-rate or tournament text, and fold shares for the current
        // game kind.
        SetGoldStatistics(profileInfo, _GameKind);

        // CheckBox Toggle
        Req_GetApiProfile(1, usn);

        // The toggle and its label both follow GameManager's local block list.
        bool isBlockUser = GameManager.Instance.IsBlockUser(usn);
        ToogleBlockChatLable(isBlockUser);
        _btn_BlockUser.value = isBlockUser;

        PopupManager.Instance.DeleteLoading();
    }


    /// <summary>
    /// Fills the detailed stats from the same profile response. The win rate is wins divided by
    /// total hands times 100, so 30 wins in 120 hands show "25.00 %"; zero wins skips the division
    /// and shows "0.00 %".
    /// </summary>
    public void SetGoldPlayerDetailInfo( LMSC_GoldUserProfileRes detailInfo )
    {
        float winningAvg = 0.0f;  // 승률 

        if (detailInfo.g_user_profile.nTotalWinCount == 0)
            winningAvg = 0.0f;
        else
            winningAvg = (((float)detailInfo.g_user_profile.nTotalWinCount / (float)detailInfo.g_user_profile.nTotalHands)) * 100;


        // 레이더 그래프
        if (CheckViewTrend(detailInfo.g_user_profile.bTotalRaiseRate, detailInfo.g_user_profile.bTotalCallRate, detailInfo.g_user_profile.bTotalFoldRate, detailInfo.g_user_profile.bTotalCheckRate))
        {
            _GroupNone.SetActive(false);
            // Creates a new radar copy on each call and parents it under the graph root.
            GameObject RadarGraph = Instantiate(_refProfileRadarGraph);
            RadarGraph.transform.parent = _Root_RadarGraph;
            _ProfileRadar = RadarGraph.GetComponent<ProfileRadar>();
            _ProfileRadar.InitData(detailInfo.g_user_profile.bTotalRaiseRate, detailInfo.g_user_profile.bTotalCallRate, detailInfo.g_user_profile.bTotalFoldRate, detailInfo.g_user_profile.bTotalCheckRate);
            _ProfileRadar.UpdateProfileRadar(50f, -20f, 1.6f, 80, 0);
        }
        else
        {
            _GroupNone.SetActive(true);
        }
        
        _lbl_TotalPlayCount.text = string.Format("{0} {1}", detailInfo.g_user_profile.nTotalHands, StringPack.GetString(eText.STRING_HANDS_U));   // 2015.9.8 핸드 데이터추가
        // A negative maximum gain is shown as "0" followed by the gold unit text.
        if ( 0 > detailInfo.g_user_profile.n64MaxGainMoney )
            _lbl_HighestChip.text = string.Format("0 {0}", StringPack.GetString( eText.STRING_GRADE_GOLD) );
        else
            _lbl_HighestChip.text = string.Format("{0} {1}", GameManager.Instance.ToStringMoney_FullExp( detailInfo.g_user_profile.n64MaxGainMoney, Define.eMoneyType.MONEY_GOLD ), StringPack.GetString( eText.STRING_GRADE_GOLD )); // 2015.9.8. 승률 데이터 추가
        _lbl_WinningAvg.text = string.Format("{0:0.00} %", winningAvg);
        _lbl_AllRaise.text = string.Format( "{0} %", detailInfo.g_user_profile.bTotalRaiseRate );
        _lbl_AllFold.text = string.Format( "{0} %", detailInfo.g_user_profile.bTotalFoldRate );

        _lbl_HoldemWinRate.text = string.Format( "{0} %", detailInfo.g_user_profile.bHoldemWinRate );
        _lbl_OmahaWinRate.text = string.Format( "{0} %", detailInfo.g_user_profile.bOmahaWinRate );
        // The format string gets the first-place count and the tournament win count as its two
        // arguments.
        _lbl_WinsT.text = string.Format(StringPack.GetString(eText.STRING_POPUP_PROFILE_TOURNA_WINNING_VALUE), detailInfo.g_user_profile.nGoldTournamentFirstCount, detailInfo.g_user_profile.nGoldWinTournament.ToString());
        _lbl_HighestChipT.text = string.Format(StringPack.GetString(eText.STRING_SECOND_CURRENCY_INGAME_STR19), GameManager.Instance.ToStringMoney(detailInfo.g_user_profile.nGoldBigpotTournament, Define.eMoneyType.MONEY_GOLD) );// 2015.9.8. 베스트 테이터 추가
    }

    /// <summary>
    /// null 에서 return 하고 레이더 막는 핵쓰가 아님.
    /// 720일동안 한번도 안한 계정의 레이더는 null 로 가져오는데 이 계정들도 레지스터 통과 한 계정들이라서
    /// null 에서 레이더를 막으려면 레지스트 확인 후 막아야 하는기간까지 넘겨주는 구조라서 어쩔 수 없이 이렇게 처리한다. - 2021/3/29
    /// </summary>
    public bool CheckViewTrend(byte __bTotalRaiseRate, byte __bTotalCallRate, byte __bTotalFoldRate, byte __bTotalCheckRate)
    {
        // Byte values are promoted to int before adding, so the sum cannot wrap; the largest
        // possible sum is 4 × 255 = 1020. All four zero gives false.
        return (__bTotalRaiseRate + __bTotalCallRate + __bTotalFoldRate + __bTotalCheckRate) > 0;
    }
    #endregion

    #region ChatBlock
    /// <summary>
    /// Chooses the label text for the block toggle: CHAT2 text when chat is blocked, CHAT1 text
    /// otherwise.
    /// </summary>
    private void ToogleBlockChatLable( bool __isBlockChat )
    {
        Debug.Log("UserBoxPopup::ToogleBlockChat __isBlockChat:" + __isBlockChat.ToString() );
        _lblBlockName.text = __isBlockChat ? StringPack.GetString(eText.STRING_INGAME_USER_PROFIEL_CHAT2) : StringPack.GetString(eText.STRING_INGAME_USER_PROFIEL_CHAT1);
    }
    #endregion


    #region Thinking
    /// <summary>
    /// Builds the query from the request type, the viewer's USN and the profiled USN, then queues
    /// it on DownManager. The success and failure callbacks are given as method-name strings that
    /// match methods in this class, so renaming those methods means changing these strings too.
    /// </summary>
    private void Req_GetApiProfile( int __iType, int __iUsn)
    {
        string strGetData = string.Format("USN_Type={0}&LoginUSN={1}&ProfileUSN={2}", __iType, GlobalData.g_iMyUserNo, __iUsn);
        string strURL = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_UserProfileView_Get, strGetData);

        DownManager.Add(EDownManagerType.API, strURL, false, gameObject, "CBApiProfileView", "CBApiFailProfileView");
    }

    /// <summary>
    /// Applies the profile API reply. Only ReturnCode 0 updates the mask, like count, one-line
    /// message, friend state and like cooldown; any other code only resets the like count label to
    /// "0".
    /// </summary>
    private void CBApiProfileView(CDownManagerItem json)
    {
        string str = json.objDownloaded as string;
        Debug.Log(string.Format("CBApiProfileView => {0}", str));
        JSONNode N = JSONNode.Parse(str);

        int returnCode = N["ReturnCode"].AsInt;
        if (returnCode == 0)
        {
            int _iProfileOpenYN = N["ProfileOpenYN"].AsInt;
            int _iFHServerType = N["SiteKey"].AsInt;
            // Masking starts from the owner's ProfileOpenYN setting: 0 means masked.
            bool isValueMaskBlock = ( _iProfileOpenYN == 0 );

            // The own-profile exemption comes before the SiteKey check, so those SiteKey values
            // still mask even the user's own profile.
            if( _eAttach == E_USER_ATTACH.ME )
                isValueMaskBlock = false; // 자신꺼는 무조건 풀어준다.

            if (_iFHServerType == 171 ||
                _iFHServerType == 162 ||
                _iFHServerType == 163)
                isValueMaskBlock = true;

            obj_FHUserEnemyBlock.gameObject.SetActive( isValueMaskBlock );

            // The like count is shown as the raw string from the reply, without number parsing.
            _lbl_LikeItCount.text = N["LikeClickCount"].Value;
            int iLeftTime = N["LikeClickLeftTime"].AsInt;
            _lbl_OneDaySay.text = N["Thinking"].Value;

            // FriendYN wins over FriendClick_YN. A friend gets the "out" sprite (removal), a
            // profile that can be requested gets "add", and any other case gets "call", where a
            // click does nothing.
            bool isFriend = N["FriendYN"].AsInt == 1;
            bool isFriendClick = N["FriendClick_YN"].AsInt == 1;
            if ( isFriend )
            {
                _spr_FriendAdd_orBlock.spriteName = "Profile_btn_friend_out";
                _lblFriendAddorDeleteName.text = StringPack.GetString(eText.STRING_INGAME_USER_PROFIEL_ADDFRIEND2);
            }
            else if( isFriendClick )
            {
                _spr_FriendAdd_orBlock.spriteName =  "Profile_btn_friend_add";
                _lblFriendAddorDeleteName.text = StringPack.GetString(eText.STRING_INGAME_USER_PROFIEL_ADDFRIEND1);
            }
            else
            {
                _spr_FriendAdd_orBlock.spriteName = "Profile_btn_friend_call";
                _lblFriendAddorDeleteName.text = StringPack.GetString(eText.STRING_INGAME_USER_PROFIEL_ADDFRIEND3);
            }


            // A positive wait starts the countdown. For example 3725 seconds becomes a TimeSpan
            // printed as "01:02:05", which IELoopTime then lowers each second.
            if ( iLeftTime > 0 )
            {
                _isLoopLike = true;
                _lbl_LikeIt_TryAgainTime.gameObject.SetActive( true );
                _tLimitLikeit = new System.TimeSpan( 0, 0, iLeftTime );
                PrintLabelTime( _lbl_LikeIt_TryAgainTime, _tLimitLikeit );
            }
            else
            {
                _lbl_LikeIt_TryAgainTime.gameObject.SetActive( false );
            }
        }
        else
        {
            _lbl_LikeItCount.text = "0";
        }
    }
    private void CBApiFailProfileView()
    {
    }
    #endregion
    /// <summary>
    /// 신고하기
    /// </summary>
    public void OnClickReport()
    {
        // Opens the report popup with the profiled USN and the nickname label text, so the name
        // reported is whatever the setter last displayed.
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

        ReportPopup pReportPopup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.REPORT_POPUP, PopupManager.Popup_ActionType.ScaleAction ) as ReportPopup;
        pReportPopup.SetUserInfo(_iUsn, _lbl_ScreenName.text);
    }


    #region FriendAdd or Delete
    /// <summary>
    /// 채팅 차단하기. (체크박스 버튼)
    /// </summary>
    public void OnClickBlock()
    {
        // Flips the block state from the toggle's current value, updates GameManager's block list
        // for the profiled USN, then relabels the toggle.
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
        
        _isBlockChat = !_btn_BlockUser.value;

        Debug.Log("UserBoxPopup::OnClickBlock _isBlockChat:" + _isBlockChat.ToString() );

        if (_isBlockChat)
        {
            GameManager.Instance.RegBlockUser(_iUsn);
        }
        else
        {
            GameManager.Instance.DelBlockUser(_iUsn);
        }

        ToogleBlockChatLable( _isBlockChat );
    }

    /// <summary>
    /// 친구 요청하기.
    /// </summary>
    public void OnClickFriendReq()
    {
        // Chooses the action from the friend sprite name. "out" sends a buddy delete request with
        // the login token, "add" sends a friend request through the inbox API, and "call" matches
        // neither branch, so clicking while a request is pending sends nothing.
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

        Debug.Log( "UserBoxPopup::OnClickFriendReq ");

        if (_spr_FriendAdd_orBlock.spriteName == "Profile_btn_friend_out")
        {
            string strSessionKey = GlobalData.GetDBLoginInfo().szLoginToken;

            string strGetData = string.Format("userUSN={0}&userLoginToken={1}&buddyUsn={2}", GlobalData.g_iMyUserNo, strSessionKey, _iUsn);
            string strURL = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqaddressType_BuddyUserDelAns, strGetData);
            DownManager.Add(EDownManagerType.API, strURL, false, gameObject, "CBApiFriendRemove", "CBApiFailFriendRemove");
        }
        else if (_spr_FriendAdd_orBlock.spriteName == "Profile_btn_friend_add")
        {
            int usn = GlobalData.GetDBLoginInfo().nUserNo;

            string strGetData = string.Format("BoxType={0}&PostType={1}&USN={2}&SendUSN={3}", 1, 2, _iUsn, usn);
            string strURL = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebreqAddressType_InboxSend_Set, strGetData);

            DownManager.Add(EDownManagerType.API, strURL, false, gameObject, "CBApiFriendAdd", "CBApiFailFriendAdd");
        }
    }

    /// <summary>
    /// On ReturnCode 0 the button moves to the "call" state, which blocks repeat requests until the
    /// popup is filled again; other codes show the failure toast with the code.
    /// </summary>
    private void CBApiFriendAdd(CDownManagerItem item)
    {
        string str = item.objDownloaded as string;
        Debug.Log(string.Format("CBApiBuddyAdd => {0}", str));
        JSONNode N = JSONNode.Parse(str);
        if (N == null)
            return;

        int returnCode = N["ReturnCode"].AsInt;
        if (returnCode == 0)
        {
            _spr_FriendAdd_orBlock.spriteName = "Profile_btn_friend_call";
            _lblFriendAddorDeleteName.text = StringPack.GetString(eText.STRING_INGAME_USER_PROFIEL_ADDFRIEND3);

            Singleton<ToastPopup>.Instance.toastMessage( StringPack.GetString(eText.STRING_REQ_FRIEND_SUCCESS), ToastPopup.ePos.ePos_Center );
        }
        else
        {
            Singleton<ToastPopup>.Instance.toastMessage( string.Format(StringPack.GetString(eText.STRING_REQ_FRIEND_FAIL), returnCode), ToastPopup.ePos.ePos_Center );
        }
    }

    /// <summary>
    /// Shows the failure toast, with code 0, only when the failure body does not parse as JSON.
    /// </summary>
    private void CBApiFailFriendAdd(CDownManagerItem item)
    {
        string str = item.objDownloaded as string;
        Debug.Log(string.Format("CBApiFailBuddyAdd => {0}", str));
        JSONNode N = JSONNode.Parse(str);
        if (N == null)
        {
            Singleton<ToastPopup>.Instance.toastMessage( string.Format(StringPack.GetString(eText.STRING_REQ_FRIEND_FAIL), 0), ToastPopup.ePos.ePos_Center );
            return;
        }
    }

    // 친구 삭제
    private void CBApiFriendRemove(CDownManagerItem item)
    {
        string str = item.objDownloaded as string;
        Debug.Log(string.Format("CBApiBuddyRemove => {0}", str));
        JSONNode N = JSONNode.Parse(str);
        if (N == null)
            return;

        int returnCode = N["proc_stat"].AsInt;
        if (returnCode != 0)
        {
            Singleton<ToastPopup>.Instance.toastMessage(string.Format(StringPack.GetString(eText.STRING_POPUP_SOCIAL_FRIENDS_ALERT_CANT_REMOVE)), ToastPopup.ePos.ePos_Center);
            return;
        }

        if (N["BUDDY_RETURN"] != null)
        {
            _spr_FriendAdd_orBlock.spriteName = "Profile_btn_friend_add";
            _lblFriendAddorDeleteName.text = StringPack.GetString(eText.STRING_INGAME_USER_PROFIEL_ADDFRIEND1);

            Singleton<ToastPopup>.Instance.toastMessage( StringPack.GetString(eText.STRING_POPUP_SOCIAL_FRIENDS_ALERT_REMOVE), ToastPopup.ePos.ePos_Center );
        }
    }

    /// <summary>
    /// Network-level failure of the removal request; shows the same cannot-remove toast as a
    /// non-zero proc_stat.
    /// </summary>
    private void CBApiFailFriendRemove()
    {
        Debug.Log("CBApiFailBuddyRemove ");

        Singleton<ToastPopup>.Instance.toastMessage(string.Format(StringPack.GetString(eText.STRING_POPUP_SOCIAL_FRIENDS_ALERT_CANT_REMOVE)), ToastPopup.ePos.ePos_Center);
    }

    #endregion

    /// <summary>
    /// Like It이 넘어 가는지 확일.
    /// </summary>
    public void OnClickLikeIt()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

        Debug.Log("UserBoxPopup::OnClickLikeIt ServerID:" + GameManager.Instance.ActiveServerID );
        int iMyUsn = GlobalData.g_iMyUserNo;
        _iUsnSender = iMyUsn;
        _iUsnReceiver = _iUsn;

        sbyte sSenderSeatNo = ClassSingleton<ObserverUserCommunication>.Instance.GetUserSeat(iMyUsn);
        sbyte sReceiverSeatNo = ClassSingleton<ObserverUserCommunication>.Instance.GetUserSeat(_iUsnReceiver);

        if (sSenderSeatNo < 0 || sReceiverSeatNo < 0)
        {
            Debug.Log("[KalvoLog] seat down plz.");
            return;
        }

        Req_SetLikeClick(_iServerType, iMyUsn, _iUsn);
    }

    #region 상세보기
    /// <summary>
    /// Slides the detail panel open. Both button colliders go off so neither can be pressed during
    /// the one-second tweens, and the scroll collider turns on. The scroll target is computed from
    /// the close button's position when the method is called, before its own tween moves it.
    /// onBoxCollider turns only the close button back on; the open button stays locked until a
    /// close finishes.
    /// </summary>
    public void OnClickDetailOpen()
    {
        _objMoreInfoClose.GetComponent<BoxCollider>().enabled = false;  // 버튼 터치 불가.
        _objMoreInfoOpen.GetComponent<BoxCollider>().enabled = false;   // 버튼 터치 불가.
        _objScrollCollider.SetActive(true);                             // 스크롤 터치 가능

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

        iTween.MoveTo(_objMoreInfoClose, iTween.Hash(
                                                                      "islocal", true
                                                                    , "time", 1.0f
                                                                    , "y", _objMoreInfoClose.transform.localPosition.y - 52.0f
                                                                    , "easeType", iTween.EaseType.easeOutCubic
                                                                ));

        iTween.MoveTo(_objScroll, iTween.Hash(
                                                                      "islocal", true
                                                                    , "time", 1.0f
                                                                    , "y", _objMoreInfoClose.transform.localPosition.y - 707.0f
                                                                    , "easeType", iTween.EaseType.easeOutCubic
                                                                ));

        // 레이더 프로필 코루틴 실행
        if ( null != _ProfileRadar )
            _ProfileRadar.StartDirRadar();

        StartCoroutine("onBoxCollider");
    }

    /// <summary>
    /// The one-second wait matches the tween time in OnClickDetailOpen, so the close button is
    /// usable only after the panel has arrived.
    /// </summary>
    IEnumerator onBoxCollider()
    {
        yield return new WaitForSeconds(1.0f);

        _objMoreInfoClose.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Starts closing the panel: locks both buttons, turns off scroll touches and slides the close
    /// button back up 52 units; resetScroll finishes the rest.
    /// </summary>
    public void OnClickDetailClose()
    {
        _objMoreInfoClose.GetComponent<BoxCollider>().enabled = false;  // 버튼 터치 불가.
        _objMoreInfoOpen.GetComponent<BoxCollider>().enabled = false;   // 버튼 터치 불가.
        _objScrollCollider.SetActive(false);                            // 스크롤 터치 불가.

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

        iTween.MoveTo(_objMoreInfoClose, iTween.Hash(
                                                                      "islocal", true
                                                                    , "time", 1.0f
                                                                    , "y", _objMoreInfoClose.transform.localPosition.y + 52.0f
                                                                    , "easeType", iTween.EaseType.easeOutCubic
                                                                ));

        StartCoroutine("resetScroll");
    }

    /// <summary>
    /// Runs ten rounds, 0.01 s apart, of grid repositioning and scroll reset before the panel
    /// slides down to y -1280. The open button is turned back on only after the one-second slide
    /// has finished.
    /// </summary>
    IEnumerator resetScroll()
    {
        for (int i = 0; i < 10; i++)
        {
            _grid.Reposition();
            _scroll.ResetPosition();
            yield return new WaitForSeconds(0.01f);
        }

        iTween.MoveTo(_objScroll, iTween.Hash(
                                                                      "islocal", true
                                                                    , "time", 1.0f
                                                                    , "y", -1280
                                                                    , "easeType", iTween.EaseType.easeOutCubic
                                                                ));


        yield return new WaitForSeconds(1.0f);

        _objMoreInfoOpen.GetComponent<BoxCollider>().enabled = true;
    }
    #endregion

    #region LikeIt
    // Like It에 성공하면 서버에서 이쪽으로 진입함.
    private void PlayAnimation_SendLikeHeart()
    {
        sbyte sSenderSeatNo = ClassSingleton<ObserverUserCommunication>.Instance.GetUserSeat(_iUsnSender);
        sbyte sReceiverSeatNo = ClassSingleton<ObserverUserCommunication>.Instance.GetUserSeat(_iUsnReceiver);
        if(sSenderSeatNo >= 0 && sReceiverSeatNo >=0 )
        {
            SendPacketManager.Send_MPBT_DefineMsg(GameManager.Instance.ActiveServerID, 
                2, sSenderSeatNo, sReceiverSeatNo, 10000); //하트개수는 다음 스펙에서 변경 될 수 있으므로 큰 수 넣어 놓음.
        }
        else
        {
            Debug.LogError("[KalvoLog]LikeIt.SeatDataIsWrong.From:" + sSenderSeatNo + ", To:" + sReceiverSeatNo);
        }

        // 팝업 닫기.
        ClosePopup();

        // The delayed action reads _iUsnSender and _iUsnReceiver when it runs, not when it is
        // scheduled.
        UnityThread.WaitAction(0.5f, delegate
        {
            ClassSingleton<ObserverUserCommunication>.Instance.Execute_FromUsn(_iUsnSender, _iUsnReceiver, MPBT_DefinedMsg.Type.LIKE_IT);
        });
    }




    /// <summary>
    /// Queues the like request. The type comes from _iServerType, set to 1 by SetLock.
    /// </summary>
    public void Req_SetLikeClick(int __iType, int __iSendUsn, int __iReceiveUsn)
    {
        string strGetData = string.Format("USN_Type={0}&SendUSN={1}&ReceiveUSN={2}", __iType, __iSendUsn, __iReceiveUsn);

        string strURL = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_LikeClick_Set, strGetData);
        DownManager.Add(EDownManagerType.API, strURL, false, gameObject, "CBApiSetLikeClick", "CBApiFailSetLikeClick");
    }

    /// <summary>
    /// Only ReturnCode 0 does anything: it plays the heart animation (which also closes the popup),
    /// then updates the like count and cooldown. Other codes and ReturnMsg change nothing on
    /// screen.
    /// </summary>
    private void CBApiSetLikeClick(CDownManagerItem json)
    {
        string str = json.objDownloaded as string;
        Debug.Log(string.Format("CBApiSetLikeClick => {0}", str));
        JSONNode N = JSONNode.Parse(str);
        if (N == null)
            return;

        int returnCode = N["ReturnCode"].AsInt;
        string strMsg = N["ReturnMsg"].Value;
        if (returnCode == 0)
        {
            PlayAnimation_SendLikeHeart();

            int iLikeCount = N["LikeCount"].AsInt;
            int iLeftTime = N["NextClickLeftTime"].AsInt;

            _lbl_LikeItCount.text = iLikeCount.ToString();

            // A positive wait disables the like button until IELoopTime counts down to zero and
            // turns it back on.
            if (iLeftTime > 0)
            {
                _isLoopLike = true;
                _tLimitLikeit = new System.TimeSpan(0, 0, iLeftTime);
                _btn_LikeIt.isEnabled = false;
                _lbl_LikeIt_TryAgainTime.gameObject.SetActive(true);
                PrintLabelTime(_lbl_LikeIt_TryAgainTime, _tLimitLikeit);
            }
            else
            {
                _lbl_LikeIt_TryAgainTime.gameObject.SetActive(false);
            }
        }
    }

    private void CBApiFailSetLikeClick()
    {
    }
    #endregion



    #region Gold

    /// <summary>
    /// Setter for a profile opened from the gold lobby. It always treats the user as another
    /// player, shows the lobby win-rate group instead of fold stats and details, and takes the USN
    /// from the response rather than a parameter.
    /// </summary>
    public void SetGoldLobbyEnemyInfo( LMSC_GoldUserProfileRes profileInfo)
    {
        Init();

        _iUsn = profileInfo.nUserNo;

        _objFoldRoot.gameObject.SetActive(false);
        _objGoldLobbyRoot.gameObject.SetActive(true);
        _objDetailInfoRoot.gameObject.SetActive(false);


        _lbl_Grade.text = GameManager.Instance.getUserGradeByString(profileInfo.g_user_profile.bUserLevel);
        _spr_Grade.spriteName = GameManager.Instance.getUserGradeImgFileName(profileInfo.g_user_profile.bUserLevel, false);
        _lbl_ScreenName.text = profileInfo.g_user_profile.osNickName;
        _spr_LeagueIcon.spriteName = LeagueRanking.StringName.LeagueBadgeImageName(profileInfo.g_user_profile.bRankGrade);
        _lbl_League.text = LeagueRanking.StringName.LeagueString(profileInfo.g_user_profile.bRankGrade);

        SetLock(E_USER_ATTACH.FP_ENERMY);

        Set_Arena(profileInfo.g_user_profile.bMonthlyArenaRanking);

        SetAvatar(profileInfo.nUserNo);

        // CheckBox Toggle
        Req_GetApiProfile(1, profileInfo.nUserNo);

        bool isBlockUser = GameManager.Instance.IsBlockUser(profileInfo.nUserNo);
        ToogleBlockChatLable(isBlockUser);
        _btn_BlockUser.value = isBlockUser;

        _lbl_GameKind_title.text = StringPack.GetString(eText.STRING_SECOND_CURRENCY_LOBBY_STR16);
        _lbl_WinAvg_orRankedCnt.text = StringPack.GetString(eText.STRING_SECOND_CURRENCY_INGAME_STR22);       //랭킹입상

        // The Holdem and Omaha win-rate bytes are passed as finished percentages.
        SetGoldLobbyPercent(_lbl_GoldLobby, profileInfo.g_user_profile.bHoldemWinRate, profileInfo.g_user_profile.bOmahaWinRate);

        // 삭제하지 말것.
        PopupManager.Instance.DeleteLoading();
    }

    /// <summary>
    /// Does nothing when _GameKind is 0. A tournament kind sets the tournament title, win text and
    /// tournament hand counts. Otherwise the fold group is shown, and the first matching game-kind
    /// bit chooses Holdem or Omaha rates and fold counts. If no bit matches, the title and rate
    /// label keep their earlier text.
    /// </summary>
    public void SetGoldStatistics( LMSC_GoldUserProfileRes profileInfo, byte _GameKind)
    {
        // 2023.02.13
        // - holdem/omaha 승률, 토너먼트 입상횟수
        // - PP/P/T/R
        if (_GameKind != 0)
        {
            _objGoldLobbyRoot.gameObject.SetActive(false);

            if (Define.BITGAMETOURNA(_GameKind))
            {
                _lbl_GameKind_title.text = StringPack.GetString(eText.STRING_POPUP_PROFILE_TOURNA_WINNING);
                _lbl_WinAvg_orRankedCnt.text = string.Format(StringPack.GetString(eText.STRING_POPUP_PROFILE_TOURNA_WINNING_VALUE), profileInfo.g_user_profile.nGoldTournamentFirstCount, profileInfo.g_user_profile.nGoldWinTournament.ToString());

                SetFoldPercent(_lbl_Fold, profileInfo.g_user_profile.nGoldTournament_Hands_PrePlop, profileInfo.g_user_profile.nGoldTournament_Hands_Plop, profileInfo.g_user_profile.nGoldTournament_Hands_Turn, profileInfo.g_user_profile.nGoldTournament_Hands_Rever);
            }
            else
            {
                _lbl_WinAvg_orRankedCnt.gameObject.SetActive(true);
                _objFoldRoot.gameObject.SetActive(true);

                if (Define.BITGAMEKIND(24u, _GameKind) || Define.BITGAMEKIND(1u, _GameKind) || Define.BITGAMEKIND(8u, _GameKind))
                {
                    _lbl_GameKind_title.text = StringPack.GetString(eText.STRING_HOLDEM_U);
                    _lbl_WinAvg_orRankedCnt.text = string.Format(StringPack.GetString(eText.STRING_PROFILE_WIN_RATE), profileInfo.g_user_profile.bHoldemWinRate.ToString());

                    SetFoldPercent(_lbl_Fold, profileInfo.g_user_profile.nHoldemPrePlopFolded, profileInfo.g_user_profile.nHoldemPlopFolded, profileInfo.g_user_profile.nHoldemTurnFolded, profileInfo.g_user_profile.nHoldemRiverFolded);
                }
                else if (Define.BITGAMEKIND(25u, _GameKind) || Define.BITGAMEKIND(3u, _GameKind))
                {
                    _lbl_GameKind_title.text = StringPack.GetString(eText.STRING_OMAHA_U);
                    _lbl_WinAvg_orRankedCnt.text = string.Format(StringPack.GetString(eText.STRING_PROFILE_WIN_RATE), profileInfo.g_user_profile.bOmahaWinRate.ToString());

                    SetFoldPercent(_lbl_Fold, profileInfo.g_user_profile.nOmahaPrePlopFolded, profileInfo.g_user_profile.nOmahaPlopFolded, profileInfo.g_user_profile.nOmahaTurnFolded, profileInfo.g_user_profile.nOmahaRiverFolded);
                }
            }
        }
    }
    #endregion

    //------------------------------------------------------------------------ 공통 영역

    #region Prifile_Simple
    /// <summary>
    /// 아바타 설정
    /// </summary>
    public void SetAvatar( int iUsn ) {
        if( this.gameObject.activeSelf )
            Singleton<AvatarManager>.Instance.EnqueueReadyAvata(iUsn, _tex_Profile);

    }
    #endregion

    #region Money
    /// <summary>
    /// 칩 설정
    /// </summary>
    /// <param name="lMoney"></param>
    public void SetMoney(long lMoney)
    {
        _go_Chip.SetActive( true );
        _go_Gold.SetActive( false );

        Debug.Log("SetProfile::SetMoney lMoney:" + lMoney + " Result:" + ( lMoney * FPDefine.MD_MULTIPLY_CHIPS ) );

        _lbl_Chip.text = GameManager.Instance.ToStringMoney(lMoney);
    }

    public void SetGold( long lGold )
    {
        _go_Gold.SetActive( true );
        _go_Chip.SetActive( false );

        _lbl_Gold.text = GameManager.Instance.ToStringMoney( lGold, Define.eMoneyType.MONEY_GOLD );
    }

    public void SetGem( long n64Diamond )
    {
    }

    #endregion

    #region PF

    /// <summary>
    /// 폴드 %
    /// </summary>
    /// <param name="ppf"></param>
    /// <param name="pf"></param>
    /// <param name="tf"></param>
    /// <param name="rf"></param>
    private void SetFoldPercent( UILabel[] lblGroup, int ppf, int pf, int tf, int rf )
    {
        if( lblGroup.Length != 4 )
            return;

        float fSumFold = (float)ppf + (float)pf + (float)tf + (float)rf;

        if( ppf == 0 )
            lblGroup[ 0 ].text = "0 %";
        else
        {
            float fPre = ppf * 100f / fSumFold;
            lblGroup[ 0 ].text = string.Format( "{0:F2} %", fPre );
        }
        
        if( pf == 0 )
            lblGroup[ 1 ].text = "0 %";
        else
        {
            float fPre = pf * 100f / fSumFold;
            lblGroup[ 1 ].text = string.Format( "{0:F2} %", fPre );
        }
        
        if( tf == 0 )
            lblGroup[ 2 ].text = "0 %";
        else
        {
            float fPre = tf * 100f / fSumFold;
            lblGroup[ 2 ].text = string.Format( "{0:F2} %", fPre );
        }
        
        if( rf == 0 )
            lblGroup[ 3 ].text = "0 %";
        else
        {
            float fPre = rf * 100f / fSumFold;
            lblGroup[ 3 ].text = string.Format( "{0:F2} %", fPre );
        }
    }

    /// <summary>
    /// 골드 최종 승률 반영
    /// </summary>
    private void SetGoldLobbyPercent( UILabel[] lblGroup, long ppf, long pf )
    {
        if( ppf == 0 )
            lblGroup[ 0 ].text = "0 %";
        else
            lblGroup[ 0 ].text = string.Format( "{0:F2} %", ppf );

        if( pf == 0 )
            lblGroup[ 1 ].text = "0 %";
        else
            lblGroup[ 1 ].text = string.Format( "{0:F2} %", pf );
    }
    #endregion

    #region 잠금설정

    /// <summary>
    /// Records whose profile this is and sets the request type to 1, then sets which buttons are
    /// visible. In the lobby scene, another player's block toggle and like button are hidden and
    /// the method returns early. In other scenes the like button appears only when the viewer has a
    /// seat.
    /// </summary>
    public void SetLock( E_USER_ATTACH __eAttach)
    {
        _eAttach = __eAttach;
        _iServerType = 1;
        switch (__eAttach)
        {
            case E_USER_ATTACH.ME:
                {
                    _btn_LikeIt.gameObject.SetActive(false);
                    _btn_Report.gameObject.SetActive(false);
                }
                break;
            case E_USER_ATTACH.FP_ENERMY:
                {
                    _obj_PlayerInfo.gameObject.SetActive(false);
                    _btn_Report.gameObject.SetActive(true);
                    _spr_FriendAdd_orBlock.gameObject.SetActive(true);

                    if( SceneManager.Instance._eOpenScene == SceneManager.eScene.Lobby )
                    {
                        _btn_BlockUser.gameObject.SetActive(false);
                        _btn_LikeIt.gameObject.SetActive(false);
                        return;
                    }

                    {
                        int iMyUsn = GlobalData.g_iMyUserNo;
                        // Saves the viewer as like sender here too, so the seat check matches the
                        // user OnClickLikeIt will send as.
                        _iUsnSender = iMyUsn;

                        sbyte sSenderSeatNo = ClassSingleton<ObserverUserCommunication>.Instance.GetUserSeat(iMyUsn);
                        if(sSenderSeatNo < 0)
                        {
                            _btn_LikeIt.gameObject.SetActive(false);
                        }
                        else
                        {
                            _btn_LikeIt.gameObject.SetActive(true);
                        }

                        _btn_BlockUser.gameObject.SetActive(true);
                    }
                }
                break;
        }
    }

    // ARENA
    private void Set_Arena( byte __rank )
    {
        MonthlyArena.DEF.eGrade eRank = MonthlyArena.DEF.Get_GradeByRank( __rank );
        
        if ( MonthlyArena.DEF.eGrade.NONE != eRank
            && MonthlyArena.DEF.eGrade.baron != eRank )
        {
            _spr_UserBox.gameObject.SetActive( true );
            _spr_UserBox.spriteName = MonthlyArena.DEF.Get_SpriteName_UserBox( eRank );
        }

        if ( MonthlyArena.DEF.eGrade.NONE != eRank )
        {
            _spr_Arena_Mark.gameObject.SetActive( true );
            string sprName = MonthlyArena.DEF.Get_SpriteName_Mark( eRank );
            _spr_Arena_Mark.spriteName = sprName;

            _lbl_Arena_Rank.text = __rank + "";
        }

    }
    #endregion
    public override void ClosePopup()
    {
        base.ClosePopup();
    }

    #region Utils
    /// <summary>
    /// 시간 확인. 
    /// </summary>
    /// <returns></returns>
    System.Collections.IEnumerator IELoopTime()
    {
        WaitForSeconds twfs = YieldCache.WaitForSeconds(1.0f);

        while (true)
        {
            if(_isLoopLike)
            {
                if (_tLimitLikeit.TotalSeconds > 0)
                {
                    _tLimitLikeit = _tLimitLikeit.Subtract(new System.TimeSpan(10000000));
                    PrintLabelTime(_lbl_LikeIt_TryAgainTime, _tLimitLikeit);
                }
                else
                {
                    _isLoopLike = false;
                    _btn_LikeIt.isEnabled = true;
                    _lbl_LikeIt_TryAgainTime.gameObject.SetActive(false);
                }
            }

            yield return twfs;
        }
    }

    /// <summary>
    /// 시간 출력.
    /// </summary>
    /// <param name="__lbl"></param>
    /// <param name="__t"></param>
    private void PrintLabelTime(UILabel __lbl, System.TimeSpan __t)
    {
        int _tHour = __t.Hours;
        int _tMin = __t.Minutes;
        int _tSec = __t.Seconds;

        __lbl.text = string.Format("{0:00}:{1:00}:{2:00}", _tHour, _tMin, _tSec);
    }
    #endregion
    #region Event

    public System.Type GetDerivedClassType()
    {
        return typeof(ProfilePopup);
    }

    public void OnEventProcess( EParam eventType, string strParam0 = null )
    {
    }

    #region CameraRotate
    /// <summary>
    /// Finds the camera arm by name and does nothing if it is missing. Otherwise it places the arm
    /// and its first child, shows the child, stops any running arm tween and rotates the arm to y
    /// 70 over 0.5 s.
    /// </summary>
    public void ActionStart_CameraRotateOpen()
    {
        GameObject CameraArm = GameObject.Find("trCamera_Arm");

        if (CameraArm == null)
        {
            return;
        }

        CameraArm.transform.localPosition = new Vector3(-648.0f, 1.0f, 0.0f);
        CameraArm.transform.GetChild(0).gameObject.SetActive(true);
        CameraArm.transform.GetChild(0).gameObject.transform.localPosition = new Vector3(640.0f, 0.0f, -3157.2f);

        iTween.Stop(CameraArm);

        iTween.RotateTo(CameraArm.gameObject, iTween.Hash(
                                                                     "y", 70
                                                                   , "time", 0.5f
                                                                   , "easeType", iTween.EaseType.easeOutSine));
    }

    /// <summary>
    /// The close coroutine starts before the null check, so the popup still closes after 0.55 s
    /// when no camera arm is found. When the arm exists it rotates back to y 0 over fTime and calls
    /// off_Camera on this object when done.
    /// </summary>
    public void ActionStart_CameraRotateClose(float fTime = 0.5f)
    {
        GameObject CameraArm = GameObject.Find("trCamera_Arm");
        StartCoroutine("waitCamera");

        if (CameraArm == null)
        {
            return;
        }

        iTween.Stop(CameraArm);
        iTween.RotateTo(CameraArm.gameObject, iTween.Hash(
                                                                     "y", 0
                                                                   , "time", fTime
                                                                   , "easeType", iTween.EaseType.easeInExpo
                                                                    , "oncomplete", "off_Camera"
                                                                    , "oncompleteTarget", this.gameObject));
    }

    /// <summary>
    /// The 0.55 s wait is fixed and does not depend on the fTime passed to
    /// ActionStart_CameraRotateClose.
    /// </summary>
    IEnumerator waitCamera()
    {
        yield return new WaitForSeconds(0.55f);

        ClosePopup();
    }

    /// <summary>
    /// Called by name as the rotate-close tween's oncomplete. It moves the arm and its first child
    /// back and hides the child.
    /// </summary>
    public void off_Camera()
    {
        GameObject CameraArm = GameObject.Find("trCamera_Arm");

        CameraArm.transform.localPosition = new Vector3(648.0f, 1.0f, 0.0f);
        CameraArm.transform.GetChild(0).gameObject.transform.localPosition = new Vector3(-640.0f, 0.0f, -3157.2f);
        CameraArm.transform.GetChild(0).gameObject.SetActive(false);
    }
    #endregion

    #endregion
}
