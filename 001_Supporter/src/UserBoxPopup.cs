/*
 * Shows one user's profile card: grade, league, arena rank, avatar, money, play statistics and a
 * radar of action rates, plus report, chat-block, friend and like actions. SetUserDefaultInfo
 * (chip money) or SetGoldUserDefaultInfo (gold) is the entry point: it calls Init to clear the
 * card and start the countdown coroutine, lets SetLock choose the visible buttons for the viewer's
 * own profile or another user's, and fires Req_GetApiProfile, whose callback later fills the like
 * count, status text, friend button and like cooldown. Each web call passes this GameObject and
 * callback method names as strings to DownManager, so renaming a callback method breaks the call.
 * The friend button's sprite name doubles as the friend state, and the like cooldown is shared by
 * two web callbacks and IELoopTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LeagueRanking;
using MonthlyArena;
using SimpleJSON;
using UnityEngine;





/// <summary>
/// The getters in the GET region hand the shown user's number, money type and game kind to other
/// code. Every value they return is written by the entry points below.
/// </summary>
public class UserBoxPopup : PopupBase, IUserBoxData, IEventProcess, IPopupOption_NonCurtain
{
	#region Variable.
	[Header("Common")]
	[SerializeField] private UILabel _lbl_OneDaySay         = null;
	[SerializeField] private UIButton _btn_Report           = null;

	[SerializeField] private UITexture  _tex_Profile        = null;
	[SerializeField] private UILabel    _lbl_LikeItCount	= null;

	[SerializeField] private UILabel    _lbl_TournaCount    = null;
	[SerializeField] private UILabel    _lbl_ScreenName     = null;

	[SerializeField] private UISprite   _spr_Grade          = null;
	[SerializeField] private UILabel    _lbl_Grade          = null;

	[SerializeField] private UISprite   _spr_LeagueIcon     = null;
	[SerializeField] private UILabel    _lbl_League         = null;

	[SerializeField] private UILabel    _lbl_GameKind_title = null;
	/// <summary>
	/// Holds either the win-rate text or the first-place count, depending on the branch
	/// SetStatistics takes. It is hidden when the game kind is 0.
	/// </summary>
	[SerializeField] private UILabel    _lbl_WinAvg_orRankedCnt = null;

	[SerializeField] private GameObject _objFoldRoot        = null;
	/// <summary>
	/// SetFoldPercent needs exactly four labels here, filled in the order of its four count
	/// arguments. With any other length it leaves all of them untouched.
	/// </summary>
	[SerializeField] private UILabel[]  _lbl_Fold           = null;

	[SerializeField] private GameObject _objGamePlayCountRoot = null;
	/// <summary>
	/// SetStatistics writes indexes 0 to 3 when the game kind is 0, so this array needs at least
	/// four entries.
	/// </summary>
	[SerializeField] private UILabel[]  _lbl_GamePlayCount   = null;

	[SerializeField] private GameObject _objBackGround      = null;

	[SerializeField] private GameObject _objDetailInfo      = null;
	[SerializeField] private GameObject _objMoreInfoClose   = null;
	[SerializeField] private GameObject _objMoreInfoOpen    = null;
	[SerializeField] private GameObject _objScroll          = null;
	[SerializeField] private GameObject _objScrollCollider  = null;
	[SerializeField] private UIScrollView _scroll           = null;
	[SerializeField] private UIGrid _grid                   = null;

	[Header("Player")]
	[SerializeField] private GameObject _obj_PlayerInfo     = null;
	[SerializeField] private GameObject _go_Chip            = null;
	[SerializeField] private UILabel    _lbl_Chip           = null;
	[SerializeField] private GameObject _go_Gold            = null;
	[SerializeField] private UILabel    _lbl_Gold           = null;

    [Header("Enemy")]
    [SerializeField]
    private UIToggle _btn_BlockUser;

    [SerializeField] private UILabel _lblBlockName = null;
    /// <summary>
    /// Its spriteName is read back in OnClickFriendReq to decide which request to send, so the
    /// sprite names set in the callbacks act as the friend state.
    /// </summary>
    [SerializeField] private UISprite        _spr_FriendAdd_orBlock      = null;
    [SerializeField] private UILabel         _lblFriendAddorDeleteName      = null;

    [SerializeField]
    private UIButton _btn_LikeIt;
    [SerializeField]
    private UILabel _lbl_LikeIt_TryAgainTime;
    [SerializeField]
    private UILabel _lblLikeItName;

	[Header("FH Block")]
	[SerializeField] private GameObject		obj_FHUserEnemyBlock		= null;

	[Header("MONTHLY ARENA")]
	[SerializeField] private UISprite       _spr_UserBox			= null;
	[SerializeField] private UISprite       _spr_Arena_Mark         = null;
    [SerializeField] private UILabel        _lbl_Arena_Rank         = null;

	[Header("RefResource")]
	[SerializeField] private GameObject		_refProfileRadarGraph	= null;
	/// <summary>
	/// Parent transform for each radar instance that SetStatisticsAll or SetPlayerDetailInfo
	/// creates from _refProfileRadarGraph.
	/// </summary>
	[SerializeField] private Transform		_Root_RadarGraph		= null;

	/// <summary>
	/// Stays null until statistics with a nonzero rate sum arrive. OnClickDetailOpen checks for
	/// null before starting the radar animation.
	/// </summary>
	private ProfileRadar				_ProfileRadar			= null;

	/// <summary>
	/// Placeholder shown instead of the radar when all four action rates are zero.
	/// </summary>
	[SerializeField]
	GameObject							_GroupNone				= null;

	[Header("USER DETAIL INFO")]
	[SerializeField] private UILabel        _lbl_TotalPlayCount     = null;
	[SerializeField] private UILabel        _lbl_HighestChip        = null;

	[SerializeField] private UILabel        _lbl_WinningAvg         = null;

	[SerializeField] private UILabel        _lbl_HoldemWinRate		= null;
	[SerializeField] private UILabel        _lbl_OmahaWinRate		= null;

	[SerializeField] private UILabel        _lbl_WinsT              = null;
	[SerializeField] private UILabel        _lbl_HighestChipT       = null;
	[SerializeField] private UILabel        _lbl_WinsS              = null;
	[SerializeField] private UILabel        _lbl_HighestChipS       = null;

	[SerializeField] private UILabel        _lbl_AllRaise			= null;
    [SerializeField] private UILabel        _lbl_AllFold            = null;

	/// <summary>
	/// Written by SetLock. CBApiProfileView reads it to keep the profile-block overlay off on the
	/// viewer's own card.
	/// </summary>
	private E_USER_ATTACH                   _eAttach                = E_USER_ATTACH.ME;

	/// <summary>
	/// Set to 1 by SetLock and sent as USN_Type in the like request.
	/// </summary>
	private int _iServerType;
	private int _iUsn;

	/// <summary>
	/// Game kind passed to SetUserDefaultInfo. In SetStatistics, 0 selects the all-games play-count
	/// view.
	/// </summary>
	private byte _SINo				        = 0;
	/// <summary>
	/// Remaining like cooldown. It is set from the server's seconds value and counted down one
	/// second per tick by IELoopTime.
	/// </summary>
	private TimeSpan _tLimitLikeit          = new TimeSpan();

    /// <summary>
    /// While true, IELoopTime counts the cooldown down. It clears itself once the cooldown reaches
    /// zero.
    /// </summary>
    private bool _isLoopLike                = false;                 //좋아요를 재시도 하는중인가?
	private bool _isBlockChat		        = false;
	private bool _isGoldMoneyType	        = false;

	/// <summary>
	/// Stored by SetStatisticsAll so the latest all-game statistics stay on the popup after the
	/// labels are filled.
	/// </summary>
	private LMSC_AllGameStatisticsRes _AllGameStatisticsRes = null;


	/// <summary>
	/// Captured when a like is started, and the sender also in SetLock. PlayAnimation_SendLikeHeart
	/// can then look up both seats after the web reply arrives.
	/// </summary>
	private int _iUsnSender = 0;
	private int _iUsnReceiver = 0;

    #endregion

	/// <summary>
	/// ME is the viewer's own profile. FP_ENERMY is any other user, as chosen by comparing the user
	/// number with GlobalData.g_iMyUserNo.
	/// </summary>
	public enum E_USER_ATTACH
	{
		ME = 0,
		FP_ENERMY = 1,
	}


    #region Init Func.
	/// <summary>
	/// Runs first in both entry points, so text and the avatar from a previously shown user never
	/// appear while new data loads. It also subscribes ClosedPopup to the close signal.
	/// </summary>
	public void Init()
	{
		//팝업닫기시그날.
		onCloseCallback += ClosedPopup;

		// Clearing the texture keeps the previous avatar hidden until AvatarManager fills
		// _tex_Profile for the new user.
		_tex_Profile.mainTexture = null;

		_lbl_ScreenName.text = "";
		_lbl_OneDaySay.text = "";

		_spr_Grade.spriteName = "";
		_lbl_Grade.text = "";

		_lbl_Chip.text = "";
		_lbl_Gold.text = "";

        // IELoopTime loops for the popup's lifetime and ticks the like cooldown. It is started by
        // name.
        StartCoroutine("IELoopTime");
    }

    /// <summary>
    /// Unsubscribes itself on close, so the handler that Init added does not stay on the popup's
    /// close callback.
    /// </summary>
    public void ClosedPopup(PopupBase popupBase)
    {
        popupBase.onCloseCallback -= ClosedPopup;
    }
    #endregion




    #region GET.

    public int GetUSN()
	{
		return _iUsn;
	}
	/// <summary>
	/// 현재 골드인지 묻는다.
	/// </summary>
	public bool GetMoneyType()
	{
		// True only after SetGoldUserDefaultInfo. SetUserDefaultInfo sets it back to false.
		return _isGoldMoneyType;
	}
	public byte GetGameKind()
	{
		return _SINo;
	}
    #endregion



	#region USER Profile Init.

	/// <summary>
	/// Order matters. Init clears the card first, SetLock runs before Req_GetApiProfile so _eAttach
	/// is already set when CBApiProfileView answers, and the loading indicator is removed only once
	/// all local fields are filled.
	/// </summary>
	public void SetUserDefaultInfo(MS_UserProfile profileInfo, byte _GameKind, int usn)
	{
		Debug.Log("UserBoxPopup::SetFPEnemyInfo usn:" + usn);

		Init();

		// _iUsn is read later by the report, block, friend and like handlers, so it must be set
		// before any of those buttons can be used.
		_iUsn = usn;
		_SINo = _GameKind;
		_isGoldMoneyType = false;

		_lbl_Grade.text = GameManager.Instance.getUserGradeByString(profileInfo.bUserLevel);
		_spr_Grade.spriteName = GameManager.Instance.getUserGradeImgFileName(profileInfo.bUserLevel, false);	//Core_skin__User_Lv_58

		_lbl_ScreenName.text = profileInfo.osNickName;

		_spr_LeagueIcon.spriteName = StringName.LeagueBadgeImageName(profileInfo.bRankGrade);
		_lbl_League.text = StringName.LeagueString(profileInfo.bRankGrade);

		// Only the viewer's own card shows money: account plus play money, as chips. For other
		// users SetLock hides the player-info block.
		if (usn == GlobalData.g_iMyUserNo)
		{
			SetMoney(GlobalData.lAccountMoney + GlobalData.lPlayMoney);
			SetLock(E_USER_ATTACH.ME);
		}
		else
		{
			SetLock(E_USER_ATTACH.FP_ENERMY);
		}

		Set_Arena(profileInfo.bMonthlyArenaRanking);
		SetAvatar(usn);
		SetStatistics(profileInfo, _GameKind);
		// Type 1 matches the value SetLock puts in _iServerType for like requests.
		Req_GetApiProfile(1, usn);

		// The chat-block toggle and its label start from GameManager's local block list, not from
		// the server.
		bool isBlock = GameManager.Instance.IsBlockUser(usn);

		//#채팅 차단 
		ToogleBlockChatLable(isBlock);
		_btn_BlockUser.value = isBlock;

		_lbl_HoldemWinRate.text = string.Format("{0} %", profileInfo.bWinningRateHoldem);
		_lbl_OmahaWinRate.text = string.Format("{0} %", profileInfo.bWinningRateOmaha);

        // The format string receives the tournament first-place count as {0} and the tournament
        // win count as {1}.
        _lbl_WinsT.text = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_TOURNA_WINNING_VALUE"), profileInfo.nFirstCountTournament, profileInfo.nWinTournament.ToString());
        _lbl_HighestChipT.text = string.Format("{0} {1}", GameManager.Instance.ToStringMoney(profileInfo.nBigpotTournament, Define.eMoneyType.MONEY_DEFAULT, true, false), StringPack.GetString("STRING_CHIPS_U"));

        _lbl_WinsS.text = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_TOURNA_TOTAL_VALUE"), profileInfo.nFirstCountQuarevanHoldem);
        _lbl_HighestChipS.text = string.Format("{0} {1}", GameManager.Instance.ToStringMoney(profileInfo.n64BiggestPrizeQuarevanHoldem, Define.eMoneyType.MONEY_DEFAULT, true, false), StringPack.GetString("STRING_CHIPS_U"));

        // The profile web request started above still completes later, and its callback fills the
        // social part of the card.
        PopupManager.Instance.DeleteLoading();
	}

	/// <summary>
	/// Fills the detail section from all-game statistics. The win average is wins divided by hands
	/// times 100, so 30 wins in 200 hands shows "15.00 %".
	/// </summary>
	public void SetStatisticsAll(LMSC_AllGameStatisticsRes __data)
	{
		_AllGameStatisticsRes = __data;

		float winavg = (float)_AllGameStatisticsRes.nTotalWinCount / (float)_AllGameStatisticsRes.nTotalHands * 100;

		// Forcing 0 when there are no wins also covers 0 wins in 0 hands, where 0f / 0f would give
		// NaN and print as "NaN %".
		if (_AllGameStatisticsRes.nTotalWinCount == 0)
			winavg = 0;

		// The radar is built only when at least one of the four rates is nonzero. Otherwise the
		// _GroupNone placeholder is shown.
		if (CheckViewTrend(
				_AllGameStatisticsRes.bTotalRaiseRate,
				_AllGameStatisticsRes.bTotalCallRate,
				_AllGameStatisticsRes.bTotalFoldRate,
				_AllGameStatisticsRes.bTotalCheckRate))
		{
			_GroupNone.SetActive(false);

			// A new radar is instantiated from the prefab reference and parented under
			// _Root_RadarGraph. InitData must run before UpdateProfileRadar so the graph draws
			// these rates.
			GameObject root = Instantiate(_refProfileRadarGraph) as GameObject;
			root.transform.parent = _Root_RadarGraph;
			_ProfileRadar = root.GetComponent<ProfileRadar>();
			_ProfileRadar.InitData(
				_AllGameStatisticsRes.bTotalRaiseRate,
				_AllGameStatisticsRes.bTotalCallRate,
				_AllGameStatisticsRes.bTotalFoldRate,
				_AllGameStatisticsRes.bTotalCheckRate);
			_ProfileRadar.UpdateProfileRadar();

		}
		else
		{
			_GroupNone.SetActive(true);


		}

		_lbl_TotalPlayCount.text = string.Format("{0} {1}", _AllGameStatisticsRes.nTotalHands, StringPack.GetString("STRING_HANDS_U"));

		// A negative maximum gain is shown as "0" chips instead of a negative amount.
		if (_AllGameStatisticsRes.n64MaxGainMoney < 0)
			_lbl_HighestChip.text = string.Format("0 {0}",StringPack.GetString("STRING_CHIPS_U"));
		else
			_lbl_HighestChip.text = string.Format("{0} {1}", GameManager.Instance.ToStringMoney(_AllGameStatisticsRes.n64MaxGainMoney, Define.eMoneyType.MONEY_DEFAULT, true, false), StringPack.GetString("STRING_CHIPS_U"));

		_lbl_WinningAvg.text = string.Format("{0:0.00} %", winavg);
		_lbl_AllRaise.text = string.Format("{0} %", _AllGameStatisticsRes.bTotalRaiseRate);
		_lbl_AllFold.text = string.Format("{0} %", _AllGameStatisticsRes.bTotalFoldRate);
	}

	/// <summary>
	/// Gold-money counterpart of SetUserDefaultInfo. It runs the same sequence, with gold
	/// statistics and the viewer's account gold.
	/// </summary>
	public void SetGoldUserDefaultInfo(LMSC_GoldUserProfileRes profileInfo, byte _GameKind, int usn)
	{
		Debug.Log("UserBoxPopup::SetGoldFPEnemyInfo usn:" + usn);

		Init();

		_iUsn = usn;
		_isGoldMoneyType = true;
		_lbl_Grade.text = GameManager.Instance.getUserGradeByString(profileInfo.g_user_profile.bUserLevel);
		_spr_Grade.spriteName = GameManager.Instance.getUserGradeImgFileName(profileInfo.g_user_profile.bUserLevel, false);	//Core_skin__User_Lv_58
		_lbl_ScreenName.text = profileInfo.g_user_profile.osNickName;

		_spr_LeagueIcon.spriteName = StringName.LeagueBadgeImageName(profileInfo.g_user_profile.bRankGrade);
		_lbl_League.text = StringName.LeagueString(profileInfo.g_user_profile.bRankGrade);

		// For the viewer's own card, SetGold shows account gold and hides the chip display.
		if (usn == GlobalData.g_iMyUserNo)
		{
			SetGold(GlobalData.lAccountGold);
			SetLock(E_USER_ATTACH.ME);
		}
		else
		{
			SetLock(E_USER_ATTACH.FP_ENERMY);
		}
		Set_Arena(profileInfo.g_user_profile.bMonthlyArenaRanking);
		SetAvatar(usn);
		SetGoldStatistics(profileInfo, _GameKind);
		Req_GetApiProfile(1, usn);

		bool isBlock = GameManager.Instance.IsBlockUser(usn);

		//#채팅 차단 
		ToogleBlockChatLable(isBlock);
		_btn_BlockUser.value = isBlock;

        PopupManager.Instance.DeleteLoading();
    }

	public void SetGoldStatisticsAll(LMSC_GoldUserProfileRes __data)
	{
	}

	/// <summary>
	/// Fills the same detail labels as SetStatisticsAll, but from a player profile response.
	/// Example: 45 wins in 300 hands gives "15.00 %".
	/// </summary>
	public void SetPlayerDetailInfo(MPSC_UserProfileRes detailInfo)
	{
		float winavg = 0;
		// Zero wins skips the division, so 0 hands never produces NaN.
		if (detailInfo.nTotalWins == 0)
		{
			winavg = 0;
		}
		else
		{
			winavg = (float)detailInfo.nTotalWins / (float)detailInfo.nTotalHands * 100;
		}

		// Same rule as in SetStatisticsAll: the radar appears only when some rate is nonzero.
		if (CheckViewTrend(
				detailInfo.bTotalRaiseRate,
				detailInfo.bTotalCallRate,
				detailInfo.bTotalFoldRate,
				detailInfo.bTotalCheckRate))
		{
			_GroupNone.SetActive(false);

			GameObject root = Instantiate(_refProfileRadarGraph) as GameObject;
			root.transform.parent = _Root_RadarGraph;
			_ProfileRadar = root.GetComponent<ProfileRadar>();
			_ProfileRadar.InitData(
				detailInfo.bTotalRaiseRate,
				detailInfo.bTotalCallRate,
				detailInfo.bTotalFoldRate,
				detailInfo.bTotalCheckRate);
			_ProfileRadar.UpdateProfileRadar();
		}
		else
		{
			_GroupNone.SetActive(true);
		}

		_lbl_TotalPlayCount.text = string.Format("{0} {1}", detailInfo.nTotalHands, StringPack.GetString("STRING_HANDS_U"));

		if (detailInfo.n64MaxGainMoney < 0)
			_lbl_HighestChip.text = string.Format("0 {0}", StringPack.GetString("STRING_CHIPS_U"));
		else
			_lbl_HighestChip.text = string.Format("{0} {1}", GameManager.Instance.ToStringMoney(detailInfo.n64MaxGainMoney, Define.eMoneyType.MONEY_DEFAULT, true, false), StringPack.GetString("STRING_CHIPS_U"));

		_lbl_WinningAvg.text = string.Format("{0:0.00} %", winavg);
		_lbl_AllRaise.text = string.Format("{0} %", detailInfo.bTotalRaiseRate);
        _lbl_AllFold.text = string.Format("{0} %", detailInfo.bTotalFoldRate);
    }

	public void SetGoldPlayerDetailInfo(LMSC_GoldUserProfileRes detailInfo)
	{
	}

	/// <summary>
	/// The byte operands are promoted to int before adding, so the sum (at most 1020) never wraps.
	/// Rates 0,0,0,0 return false, and 10,20,30,40 sum to 100 and return true.
	/// </summary>
	public bool CheckViewTrend(byte __bTotalRaiseRate, byte __bTotalCallRate, byte __bTotalFoldRate, byte __bTotalCheckRate)
	{
		int iValue = __bTotalRaiseRate + __bTotalCallRate + __bTotalFoldRate + __bTotalCheckRate;

		return iValue > 0;
	}


    #endregion


    #region 소속 팀,,

	/// <summary>
	/// Blocked state shows the CHAT2 string and unblocked shows CHAT1. Both callers pass the block
	/// state they have just decided.
	/// </summary>
	void ToogleBlockChatLable(bool __isBlockChat)
	{
		Debug.Log("UserBoxPopup::ToogleBlockChat __isBlockChat:" + __isBlockChat);

		if (__isBlockChat == true)
		{
			_lblBlockName.text = StringPack.GetString("STRING_INGAME_USER_PROFIEL_CHAT2");
		}
		else
		{
			_lblBlockName.text = StringPack.GetString("STRING_INGAME_USER_PROFIEL_CHAT1");
		}
	}

	/// <summary>
	/// Asks the web API for the profile view of __iUsn as seen by the logged-in user. On success
	/// DownManager calls CBApiProfileView, on failure CBApiFailProfileView.
	/// </summary>
	void Req_GetApiProfile(int __iType, int __iUsn)
	{
		string strWebData = string.Format("USN_Type={0}&LoginUSN={1}&ProfileUSN={2}",__iType, GlobalData.g_iMyUserNo, __iUsn);		
		string strWebURL = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_UserProfileView_Get, strWebData);

		DownManager.Add(EDownManagerType.API, strWebURL, false, this.gameObject, "CBApiProfileView", "CBApiFailProfileView");
	}

	/// <summary>
	/// Fills the social half of the card from the JSON reply. A ReturnCode other than 0 only resets
	/// the like count to "0" and leaves the other fields as Init left them.
	/// </summary>
	private void CBApiProfileView(CDownManagerItem json)
	{
		string strWebData = json.objDownloaded as string;
		Debug.Log(string.Format("CBApiProfileView => {0}", strWebData));

		JSONNode node = JSONNode.Parse(strWebData);

		if (node["ReturnCode"].AsInt == 0)
		{
			int iProfileOpenYN = node["ProfileOpenYN"].AsInt;
			int iSiteKey = node["SiteKey"].AsInt;
			// The checks run in order and each can override the last. A closed profile
			// (ProfileOpenYN 0) shows the overlay, the viewer's own card hides it, and site key
			// 171 shows it again whatever came before.
			bool isActiveFHBlockObject = iProfileOpenYN == 0;	//	미공개 상태
			if(_eAttach == E_USER_ATTACH.ME)	//	본인의경우
			{
				isActiveFHBlockObject = false;
			}
			if (iSiteKey == 171)
			{
				isActiveFHBlockObject = true;
			}
			obj_FHUserEnemyBlock.gameObject.SetActive(isActiveFHBlockObject);

			_lbl_LikeItCount.text = node["LikeClickCount"].Value;
			int likeItCoolTime = node["LikeClickLeftTime"].AsInt;
            _lbl_OneDaySay.text = node["Thinking"].Value;

		    // The friend button has three states, checked in this priority: FriendYN 1 gives the
		    // "out" sprite (a click sends a delete), otherwise FriendClick_YN 1 gives the "add"
		    // sprite (a click sends a request), otherwise the "call" sprite (a click does
		    // nothing).
		    bool isFriend = node["FriendYN"].AsInt == 1 ? true : false;
		    bool isFriendAddReq = node["FriendClick_YN"].AsInt == 1 ? true : false;

		    if (isFriend == true)
		    {
		        _spr_FriendAdd_orBlock.spriteName = "Profile_btn_friend_out";
                _lblFriendAddorDeleteName.text = StringPack.GetString("STRING_INGAME_USER_PROFIEL_ADDFRIEND2");	
            }
	        else if(isFriendAddReq == true)
		    {   
                _spr_FriendAdd_orBlock.spriteName = "Profile_btn_friend_add";
		        _lblFriendAddorDeleteName.text = StringPack.GetString("STRING_INGAME_USER_PROFIEL_ADDFRIEND1");		
            }
		    else
		    {
		        _spr_FriendAdd_orBlock.spriteName = "Profile_btn_friend_call";
                _lblFriendAddorDeleteName.text = StringPack.GetString("STRING_INGAME_USER_PROFIEL_ADDFRIEND3");
            }

		    // A positive cooldown in seconds starts the countdown. For example, 3725 prints
		    // "01:02:05", and IELoopTime then lowers it each second.
		    if(likeItCoolTime > 0 )
            {
                _isLoopLike = true;
				_lbl_LikeIt_TryAgainTime.gameObject.SetActive(true);
				_tLimitLikeit = new TimeSpan(0, 0, likeItCoolTime);				
                PrintLabelTime(_lbl_LikeIt_TryAgainTime, _tLimitLikeit);
            }
            else
            {
                _lbl_LikeIt_TryAgainTime.gameObject.SetActive(false);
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

	/// <summary>
	/// Opens the report popup for this user, passing the nickname currently shown on the card.
	/// </summary>
	public void OnClickReport()
	{
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

        ReportPopup reportPopup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.REPORT_POPUP, PopupManager.Popup_ActionType.ScaleAction) as ReportPopup;
		reportPopup.SetUserInfo(_iUsn, _lbl_ScreenName.text);
	}

	public void OnClickBlock()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

        // The new block state is the negation of the toggle value read inside this handler.
        // GameManager's block list is updated first, then the label follows.
        _isBlockChat = !_btn_BlockUser.value;

		Debug.Log("UserBoxPopup::OnClickBlock _isBlockChat:" + _isBlockChat);
		if (_isBlockChat == true)
			GameManager.Instance.RegBlockUser(_iUsn);
		else
			GameManager.Instance.DelBlockUser(_iUsn);

		ToogleBlockChatLable(_isBlockChat);
	}

	/// <summary>
	/// Branches only on the friend button's current sprite name. The "out" sprite sends a buddy
	/// delete with the login token, the "add" sprite sends an inbox item with BoxType 1 and
	/// PostType 2, and any other sprite sends nothing.
	/// </summary>
	public void OnClickFriendReq()
	{
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

        Debug.Log("UserBoxPopup::OnClickFriendReq ");

        if (_spr_FriendAdd_orBlock.spriteName.Equals("Profile_btn_friend_out"))
        {
            string strLoginToken = GlobalData.GetDBLoginInfo().szLoginToken;

            string szWebData = string.Format("userUSN={0}&userLoginToken={1}&buddyUsn={2}", GlobalData.g_iMyUserNo, strLoginToken, _iUsn);
            string strWebURL = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqaddressType_BuddyUserDelAns, szWebData);

			DownManager.Add(EDownManagerType.API, strWebURL, false, this.gameObject, "CBApiFriendRemove", "CBApiFailFriendRemove");
        }
        else if (_spr_FriendAdd_orBlock.spriteName.Equals("Profile_btn_friend_add"))
        {
            // The inbox request goes to this card's user (USN) from the logged-in user (SendUSN).
            int iMyUsn = GlobalData.GetDBLoginInfo().nUserNo;


            string szwebdata = string.Format("BoxType={0}&PostType={1}&USN={2}&SendUSN={3}", 1, 2, _iUsn, iMyUsn);
            string szpacketurl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebreqAddressType_InboxSend_Set, szwebdata);

            DownManager.Add(EDownManagerType.API, szpacketurl, false, this.gameObject, "CBApiFriendAdd", "CBApiFailFriendAdd");
        }
    }

	/// <summary>
	/// An unparsable reply is ignored silently. ReturnCode 0 moves the button to the "call" sprite,
	/// so another click sends nothing. Any other code is shown in a failure toast.
	/// </summary>
	private void CBApiFriendAdd(CDownManagerItem item)
	{
		string szwebdata = item.objDownloaded as string;
		Debug.Log(string.Format("CBApiBuddyAdd => {0}", szwebdata));

		var jsonarry = JSONClass.Parse(szwebdata);
		if (jsonarry == null)
		{
			return;
		}

		int retCode = jsonarry["ReturnCode"].AsInt;

		if(retCode == 0)
		{
            _spr_FriendAdd_orBlock.spriteName = "Profile_btn_friend_call";
            _lblFriendAddorDeleteName.text = StringPack.GetString("STRING_INGAME_USER_PROFIEL_ADDFRIEND3");
            Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_REQ_FRIEND_SUCCESS"), ToastPopup.ePos.ePos_Center, false);
        }
		else
		{
			Singleton<ToastPopup>.Instance.toastMessage(string.Format(StringPack.GetString("STRING_REQ_FRIEND_FAIL"), retCode), ToastPopup.ePos.ePos_Center, false);
        }
	}

	private void CBApiFailFriendAdd(CDownManagerItem item)
	{
		string szwebdata = item.objDownloaded as string;
		Debug.Log(string.Format("CBApiFailBuddyAdd => {0}", szwebdata));

		// The failure toast with code 0 appears only when the body cannot be parsed. A parsable
		// failure body shows nothing.
		var jsonarry = JSONClass.Parse(szwebdata);
		if (jsonarry == null)
		{
			Singleton<ToastPopup>.Instance.toastMessage(string.Format(StringPack.GetString("STRING_REQ_FRIEND_FAIL"), 0), ToastPopup.ePos.ePos_Center, false);
			return;
		}
	}

	/// <summary>
	/// A nonzero proc_stat shows the cannot-remove toast and stops. On success, a BUDDY_RETURN key
	/// must be present before the button returns to the "add" sprite so the user can ask again.
	/// </summary>
	private void CBApiFriendRemove(CDownManagerItem item)
	{
		string szwebdata = item.objDownloaded as string;
		Debug.Log(string.Format("CBApiBuddyRemove => {0}", szwebdata));

		var jsonarry = JSONClass.Parse(szwebdata);

		if (jsonarry == null)
        {
            return;
        }

		int proc_stat=jsonarry["proc_stat"].AsInt;

		if (proc_stat != 0)
		{
			Singleton<ToastPopup>.Instance.toastMessage(string.Format(StringPack.GetString("STRING_POPUP_SOCIAL_FRIENDS_ALERT_CANT_REMOVE")), ToastPopup.ePos.ePos_Center, false);
			return;
		}

		if (jsonarry["BUDDY_RETURN"] != null)
        {
            _spr_FriendAdd_orBlock.spriteName = "Profile_btn_friend_add";
            _lblFriendAddorDeleteName.text = StringPack.GetString("STRING_INGAME_USER_PROFIEL_ADDFRIEND1");
            Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_SOCIAL_FRIENDS_ALERT_REMOVE"), ToastPopup.ePos.ePos_Center, false);
        }
	}

	/// <summary>
	/// Any transport failure of the remove request gets the same cannot-remove toast as a server
	/// refusal.
	/// </summary>
	private void CBApiFailFriendRemove()
	{
		Debug.Log("CBApiFailBuddyRemove ");
        Singleton<ToastPopup>.Instance.toastMessage(string.Format(StringPack.GetString("STRING_POPUP_SOCIAL_FRIENDS_ALERT_CANT_REMOVE")), ToastPopup.ePos.ePos_Center, false);
	}

    #endregion

    #region 좋아요 시스템
	/// <summary>
	/// A like is allowed only while both the viewer and the target have a seat, with each seat
	/// index 0 or more. The sender and receiver are stored first for the reply handler.
	/// </summary>
	public void OnClickLikeIt()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

		Debug.Log("UserBoxPopup::OnClickLikeIt ServerID:" + GameManager.Instance.ActiveServerID);

		int LoginUserIndex = GlobalData.g_iMyUserNo;

		_iUsnSender = LoginUserIndex;
		_iUsnReceiver = _iUsn;

		SByte loginUserSeat = ClassSingleton<ObserverUserCommunication>.Instance.GetUserSeat(LoginUserIndex);
		SByte likeItReceiveUserSeat = ClassSingleton<ObserverUserCommunication>.Instance.GetUserSeat(_iUsnReceiver);

		//01.2.5 좋아요를 로비팝업에서도 실행 가능하도록 변경하여 자리에 앉지 않았을때의 예외처리 추가
		if (loginUserSeat < 0 || likeItReceiveUserSeat < 0)
		{
			// The request is never sent in this case, so no cooldown starts and the popup stays
			// open.
			Debug.Log("[DevLog] seat down plz.");
			return;
		}

		Req_SetLikeClick(_iServerType, LoginUserIndex, _iUsn);
	}

	/// <summary>
	/// Both toggle colliders are disabled for the length of the 1 s slide, so a second tap cannot
	/// start an opposite tween midway. onBoxCollider re-enables only the close button after that
	/// time.
	/// </summary>
	public void OnClickDetailOpen()
	{
		_objMoreInfoClose.GetComponent<BoxCollider>().enabled = false;
		_objMoreInfoOpen.GetComponent<BoxCollider>().enabled = false;
		_objScrollCollider.SetActive(true);

		// 사운드 플레이
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);


		// Both targets use the close button's local y read at call time, before its own tween
		// moves it. The close button drops 52 units and the scroll panel goes to 707 units below
		// that starting y.
		iTween.MoveTo(_objMoreInfoClose, iTween.Hash("time", 1f, "islocal", true, "y", _objMoreInfoClose.transform.localPosition.y - 52, "easeType", iTween.EaseType.easeOutCubic));
		iTween.MoveTo(_objScroll, iTween.Hash("time", 1f, "islocal", true, "y", (_objMoreInfoClose.transform.localPosition.y - 707), "easeType", iTween.EaseType.easeOutCubic));
		if (null != _ProfileRadar)
		{
			_ProfileRadar.StartDirRadar();
		}
		StartCoroutine("onBoxCollider");
	}

	/// <summary>
	/// Waits for the same 1 s as the open tween before the close button takes taps again.
	/// </summary>
	private IEnumerator onBoxCollider()
	{
		yield return new WaitForSeconds(1f);

		_objMoreInfoClose.GetComponent<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// Moves the close button back up 52 units. resetScroll then slides the panel away and
	/// re-enables the open button only at its end.
	/// </summary>
	public void OnClickDetailClose()
	{
		_objMoreInfoClose.GetComponent<BoxCollider>().enabled = false;
		_objMoreInfoOpen.GetComponent<BoxCollider>().enabled = false;
		_objScrollCollider.SetActive(false);

		// 사운드 플레이
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

		iTween.MoveTo(_objMoreInfoClose,				iTween.Hash(	"time", 1f, "islocal", true, "y", _objMoreInfoClose.transform.localPosition.y + 52, "easeType", iTween.EaseType.easeOutCubic));

		StartCoroutine("resetScroll");
	}

	/// <summary>
	/// Repeats the grid reposition and scroll reset ten times, 0.01 s apart, so the layout settles
	/// before the panel slides to local y -1280 over 1 s. The open collider is re-enabled only
	/// after that slide.
	/// </summary>
	private IEnumerator resetScroll()
	{
		for (int i = 0; i < 10; i++)
		{
			_grid.Reposition();
			_scroll.ResetPosition();
			yield return new WaitForSeconds(0.01f);
		}


		iTween.MoveTo(_objScroll, iTween.Hash("time", 1f, "islocal", true, "y", (-1280), "easeType", iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds(1f);
		_objMoreInfoOpen.GetComponent<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// Runs only after the server accepts a like. If both seats are still valid it broadcasts the
	/// defined message, then always closes this popup and, 0.5 s later, runs the LIKE_IT action
	/// from sender to receiver.
	/// </summary>
	void PlayAnimation_SendLikeHeart()
	{
        sbyte SenderSeat = ClassSingleton<ObserverUserCommunication>.Instance.GetUserSeat(_iUsnSender);
        sbyte ReceiverSeat = ClassSingleton<ObserverUserCommunication>.Instance.GetUserSeat(_iUsnReceiver);

        if (SenderSeat >= 0 && ReceiverSeat >= 0)
        {
        	SendPacketManager.Send_MPBT_DefineMsg(GameManager.Instance.ActiveServerID, 2, SenderSeat, ReceiverSeat, 10_000);
        }
        else
        {
            Debug.LogError("[DevLog]LikeIt.SeatDataIsWrong.From:" + SenderSeat + ", To:" + ReceiverSeat);
        }
        //프로필 팝업을 닫음
        ClosePopup();

        //0.5초 후에 편지 처리
        UnityThread.WaitAction(0.5f, () =>
		{
			// The lambda reads _iUsnSender and _iUsnReceiver when it runs, 0.5 s after the popup
			// has closed.
			ClassSingleton<ObserverUserCommunication>.Instance.Execute_FromUsn(_iUsnSender, _iUsnReceiver, MPBT_DefinedMsg.Type.LIKE_IT);
		});
	}

    #region ApiCall
    /// <summary>
    /// Builds the like request with the sender and receiver numbers. The reply goes to
    /// CBApiSetLikeClick and a failure to CBApiFailSetLikeClick.
    /// </summary>
    public void Req_SetLikeClick(int __iType, int __iSendUsn, int __iReceiveUsn)
	{
		string strWebData = string.Format("USN_Type={0}&SendUSN={1}&ReceiveUSN={2}", __iType, __iSendUsn, __iReceiveUsn);
		string strWebURL = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_LikeClick_Set, strWebData);

		DownManager.Add(EDownManagerType.API, strWebURL, false, this.gameObject, "CBApiSetLikeClick", "CBApiFailSetLikeClick");
	}

	/// <summary>
	/// A null parse result or a nonzero ReturnCode leaves the card unchanged.
	/// </summary>
	private void CBApiSetLikeClick(CDownManagerItem json)
	{
		string strWebData = json.objDownloaded as string;
		Debug.Log(string.Format("CBApiSetLikeClick => {0}", strWebData));

		JSONNode node = JSONNode.Parse(strWebData);
		if (node == null)
		{
			return;
		}

		int iResult = node["ReturnCode"].AsInt;
		string strResultMsg = node["ReturnMsg"].Value;

		// PlayAnimation_SendLikeHeart closes the popup first. The count and cooldown labels below
		// are updated on the closing popup.
		if (iResult == 0)
		{
			PlayAnimation_SendLikeHeart();
			int nLikeCount = node["LikeCount"].AsInt;
			int nNextClickTime = node["NextClickLeftTime"].AsInt;
			_lbl_LikeItCount.text = nLikeCount.ToString();

			// A positive next-click time disables the like button until IELoopTime counts to zero
			// and enables it again.
			if (nNextClickTime > 0)
            {
                _isLoopLike = true;
                _tLimitLikeit = new TimeSpan(0, 0, nNextClickTime);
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
    #endregion

    /// <summary>
    /// Game kind 0 shows total play counts for four game types. Any other kind hides them and shows
    /// one game's title, value and fold split, and the first matching test wins. A kind matching no
    /// test leaves those labels as they were.
    /// </summary>
    public void SetStatistics(MS_UserProfile profileInfo, byte _GameKind)
	{
		if (_GameKind == 0)
		{
			_lbl_GameKind_title.text = StringPack.GetString("STRING_POPUP_PROFIEL_TOTAL_GAME_PLAYED");

			_lbl_WinAvg_orRankedCnt.gameObject.SetActive(false);
			_objFoldRoot.gameObject.SetActive(false);

			_lbl_GamePlayCount[0].text = profileInfo.nPlayHoldem.ToString();
			_lbl_GamePlayCount[1].text = profileInfo.nPlayOmaha.ToString();
			_lbl_GamePlayCount[2].text = profileInfo.nPlayTournament.ToString();
			_lbl_GamePlayCount[3].text = profileInfo.nPlayQuarevanHoldem.ToString();

			_objGamePlayCountRoot.SetActive(true);
		}
		else
		{
			_objGamePlayCountRoot.SetActive(false);

			_lbl_WinAvg_orRankedCnt.gameObject.SetActive(true);
			_objFoldRoot.gameObject.SetActive(true);

			// The tournament test runs first, so a kind that also passes a later test is treated
			// as a tournament.
			if (Define.BITGAMETOURNA(_GameKind))
			{
				_lbl_GameKind_title.text = StringPack.GetString("STRING_POPUP_PROFILE_TOURNA_WINNING");
				_lbl_WinAvg_orRankedCnt.text = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_TOURNA_WINNING_VALUE"), profileInfo.nFirstCountTournament, profileInfo.nWinTournament.ToString());

				SetFoldPercent(_lbl_Fold, profileInfo.nTourneyPrePlopFolded, profileInfo.nTourneyPlopFolded, profileInfo.nTourneyTurnFolded, profileInfo.nTourneyRiverFolded);
			}
			else if (Define.BITGAMEKIND(1u, _GameKind) || Define.BITGAMEKIND(15u, _GameKind) || DEF.IsArena(_GameKind))
			{
				_lbl_GameKind_title.text = StringPack.GetString("STRING_HOLDEM_U");
				_lbl_WinAvg_orRankedCnt.text = string.Format(StringPack.GetString("STRING_PROFILE_WIN_RATE"), profileInfo.bWinningRateHoldem.ToString());

				SetFoldPercent(_lbl_Fold, profileInfo.nHoldemPrePlopFolded, profileInfo.nHoldemPlopFolded, profileInfo.nHoldemTurnFolded, profileInfo.nHoldemRiverFolded);
			}
			else if(Define.BITGAMEKIND(3u, _GameKind))
			{
				_lbl_GameKind_title.text = StringPack.GetString("STRING_OMAHA_U");
				_lbl_WinAvg_orRankedCnt.text = string.Format(StringPack.GetString("STRING_PROFILE_WIN_RATE"), profileInfo.bWinningRateOmaha.ToString());

				SetFoldPercent(_lbl_Fold, profileInfo.nOmahaPrePlopFolded, profileInfo.nOmahaPlopFolded, profileInfo.nOmahaTurnFolded, profileInfo.nOmahaRiverFolded);
			}
			else if (Define.BITGAMEKIND(16u, _GameKind))
			{
				_lbl_GameKind_title.text = StringPack.GetString("STRING_POPUP_PROFILE_SITANDGO_WINNING");
				_lbl_WinAvg_orRankedCnt.text = profileInfo.nFirstCountQuarevanHoldem.ToString();

				SetFoldPercent(_lbl_Fold, profileInfo.nQuarevanHoldemPrePlopFolded, profileInfo.nQuarevanHoldemPlopFolded, profileInfo.nQuarevanHoldemTurnFolded, profileInfo.nQuarevanHoldemRiverFolded);
			}
		}
	}
	/// <summary>
	/// Only two gold game kinds fill the labels. Kind 0, or any other kind, leaves the statistics
	/// section untouched.
	/// </summary>
	public void SetGoldStatistics(LMSC_GoldUserProfileRes profileInfo, byte _GameKind)
	{
		if (_GameKind != 0)
		{
			_objGamePlayCountRoot.SetActive(false);

			_lbl_WinAvg_orRankedCnt.gameObject.SetActive(true);
			_objFoldRoot.gameObject.SetActive(true);

			if (Define.BITGAMEKIND(24u, _GameKind))
			{
				_lbl_GameKind_title.text = StringPack.GetString("STRING_HOLDEM_U");
				_lbl_WinAvg_orRankedCnt.text = string.Format(StringPack.GetString("STRING_PROFILE_WIN_RATE"), profileInfo.g_user_profile.bHoldemWinRate.ToString());

				SetFoldPercent(_lbl_Fold, profileInfo.g_user_profile.nHoldemPrePlopFolded, profileInfo.g_user_profile.nHoldemPlopFolded, profileInfo.g_user_profile.nHoldemTurnFolded, profileInfo.g_user_profile.nHoldemRiverFolded);
			}
			else if (Define.BITGAMEKIND(25u, _GameKind))
			{
				_lbl_GameKind_title.text = StringPack.GetString("STRING_OMAHA_U");
				_lbl_WinAvg_orRankedCnt.text = string.Format(StringPack.GetString("STRING_PROFILE_WIN_RATE"), profileInfo.g_user_profile.bOmahaWinRate.ToString());

				SetFoldPercent(_lbl_Fold, profileInfo.g_user_profile.nOmahaPrePlopFolded, profileInfo.g_user_profile.nOmahaPlopFolded, profileInfo.g_user_profile.nOmahaTurnFolded, profileInfo.g_user_profile.nOmahaRiverFolded);
			}
		}
	}

    /// <summary>
    /// The avatar is queued only while the popup object is active. AvatarManager then fills
    /// _tex_Profile.
    /// </summary>
    public void SetAvatar(int iUsn)
    {
        // 프로필 팝업 닫혔는지 판단.
        if( this.gameObject.activeSelf == true )
            Singleton<AvatarManager>.Instance.EnqueueReadyAvata(iUsn, _tex_Profile);
    }

	#region PlayerProfile

	/// <summary>
	/// 플레이어 정보일 경우 Set Money.
	/// </summary>
    public void SetMoney(long lMoney)
	{
		// Chip and gold displays are exclusive. SetGold does the reverse swap.
		_go_Chip.SetActive(true);
		_go_Gold.SetActive(false);

		// The multiplied value appears only in this log. The label below shows the raw amount.
		Debug.Log("SetProfile::SetMoney lMoney:" + lMoney + " Result:" + (lMoney * FPDefine.MD_MULTIPLY_CHIPS));

		_lbl_Chip.text = GameManager.Instance.ToStringMoney(lMoney, Define.eMoneyType.MONEY_DEFAULT, true, false);

	}

	public void SetGold(long lGold)
	{
		_go_Gold.SetActive(true);
		_go_Chip.SetActive(false);


		_lbl_Gold.text = GameManager.Instance.ToStringMoney(lGold, Define.eMoneyType.MONEY_GOLD, true, false);
	}

	public void SetGem(long n64Diamond)
	{

	}

	#endregion

	/// <summary>
	/// Each street's share is its count over the total of all four. Example: 2, 1, 1, 0 gives a
	/// total of 4 and prints "50.00 %", "25.00 %", "25.00 %", "0 %".
	/// </summary>
	private void SetFoldPercent(UILabel[] lblGroup, int ppf, int pf, int tf, int rf)
	{
		if (lblGroup.Length != 4)
			return;

		float tot = ppf + pf + tf + rf;

		// A zero count writes "0 %" without dividing. This also avoids 0/0 when all four counts
		// are zero.
		if (ppf == 0)
			lblGroup[0].text = "0 %";
		else
		{
			float f_ppfi = ppf * 100f / tot;
			lblGroup[0].text = string.Format("{0:F2} %", f_ppfi);
		}

		if (pf == 0)
			lblGroup[1].text = "0 %";
		else
		{
			float f_pfi = pf * 100f / tot;
			lblGroup[1].text = string.Format("{0:F2} %", f_pfi);
		}

		if (tf == 0)
			lblGroup[2].text = "0 %";
		else
		{
			float f_tfi = tf * 100f / tot;
			lblGroup[2].text = string.Format("{0:F2} %", f_tfi);
		}

		if (rf == 0)
			lblGroup[3].text = "0 %";
		else
		{
			float f_rfi = rf * 100f / tot;
			lblGroup[3].text = string.Format("{0:F2} %", f_rfi);
		}

	}

	#region ATTACH
	/// <summary>
	/// Sets which controls appear for the owner of the card. ME hides like and report. FP_ENERMY
	/// hides the money block and shows report and the friend button. The block and like buttons
	/// depend on the current scene and on seating.
	/// </summary>
	public void SetLock(E_USER_ATTACH __eAttach)
	{
		_eAttach = __eAttach;
		// Always 1, whichever branch follows.
		_iServerType = 1;

		switch (_eAttach)
		{
			case E_USER_ATTACH.ME:

				_btn_LikeIt.gameObject.SetActive(false);
				_btn_Report.gameObject.SetActive(false);

				break;

			case E_USER_ATTACH.FP_ENERMY:

				_obj_PlayerInfo.gameObject.SetActive(false);
				_btn_Report.gameObject.SetActive(true);
                _spr_FriendAdd_orBlock.gameObject.SetActive(true);

                // In the lobby scene the block and like buttons are hidden for other users.
                if (SceneManager.Instance._eOpenScene == SceneManager.eScene.Lobby)
                {
                    _btn_BlockUser.gameObject.SetActive(false);
                    _btn_LikeIt.gameObject.SetActive(false);
                }               
                else
                {
					int LoginUserIndex = GlobalData.g_iMyUserNo;
					_iUsnSender = LoginUserIndex;

					// Outside the lobby, the like button appears only when the viewer has a seat,
					// which matches the seat check OnClickLikeIt makes again at click time.
					SByte loginUserSeat = ClassSingleton<ObserverUserCommunication>.Instance.GetUserSeat(LoginUserIndex);

					//좋아요 #착석안하면 출력할 수 업다.
					if (loginUserSeat < 0)
					{
						_btn_LikeIt.gameObject.SetActive(false);
					}
					else
					{
						_btn_LikeIt.gameObject.SetActive(true);
					}
                    
                    _btn_BlockUser.gameObject.SetActive(true);
                }

                break;

			default:
				break;
		}
	}
	#endregion


	/// <summary>
	/// Maps the monthly arena rank to a grade. The box frame is shown for any grade except NONE and
	/// baron, while the mark and rank number are shown for any grade except NONE.
	/// </summary>
	private void Set_Arena(byte __rank)
	{
		DEF.eGrade eGrade = DEF.Get_GradeByRank(__rank);

		if (DEF.eGrade.NONE != eGrade && DEF.eGrade.baron != eGrade)
		{
			_spr_UserBox.gameObject.SetActive(true);
            _spr_UserBox.spriteName = DEF.Get_SpriteName_UserBox(eGrade);
        }

		// With grade NONE neither object is touched, so both keep their prefab state.
		if (DEF.eGrade.NONE != eGrade)
		{
			_spr_Arena_Mark.gameObject.SetActive(true);
            string sSpriteName = DEF.Get_SpriteName_Mark(eGrade);
            _spr_Arena_Mark.spriteName = sSpriteName;

            // Concatenating with an empty string turns the byte rank into its decimal text.
            _lbl_Arena_Rank.text = (__rank + ""); 
        }
	}

    public override void ClosePopup()
    {
        base.ClosePopup();
    }

    /// <summary>
    /// Ticks once a second for as long as the coroutine runs. Starting at 3 s, three ticks print
    /// 00:00:02, 00:00:01 and 00:00:00, and the fourth enables the like button and hides the label.
    /// </summary>
    private IEnumerator IELoopTime()
    {
        // The cached WaitForSeconds is reused on every loop, so no new wait object is created each
        // tick.
        WaitForSeconds twfs = YieldCache.WaitForSeconds(1f);

        while (true)
        {
            if(_isLoopLike == true)
            {
                if (_tLimitLikeit.TotalSeconds > 0)
                {
                    // 10,000,000 ticks is one second in TimeSpan units.
                    _tLimitLikeit = _tLimitLikeit.Subtract(new TimeSpan(10000000));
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
	/// Prints hours, minutes and seconds as two digits each. Hours is the 0 to 23 component, so
	/// whole days are not shown: 90000 s prints "01:00:00".
	/// </summary>
	private void PrintLabelTime(UILabel __lbl, TimeSpan __t)
    {
        int iHour = __t.Hours;
        int iMin = __t.Minutes;
        int iSec = __t.Seconds;

        __lbl.text = string.Format("{0:00}:{1:00}:{2:00}", iHour, iMin, iSec);
    }


    /// <summary>
    /// Returns ProfilePopup's type, not this class's own type.
    /// </summary>
    public Type GetDerivedClassType()
	{
		return typeof(ProfilePopup);
	}
	public void OnEventProcess(EParam eventType, string strParam0 = null)
	{

	}

	/// <summary>
	/// 프로필을 카메라로 연출하여 보여준다.
	/// </summary>
	public void ActionStart_CameraRotateOpen()
	{
		//화면을 정의한 카메라를 중앙에서 왼쪽으로 연출.
		GameObject obj = GameObject.Find("trCamera_Arm");
		// Nothing moves when no object named trCamera_Arm exists in the scene.
		if (obj == null)
			return;

		// Shifts the arm to x -648 and shows its first child at x 640. off_Camera later restores
		// the mirrored values 648 and -640.
		obj.transform.localPosition = new Vector3(-648, 1f, 0f);
		obj.transform.GetChild(0).gameObject.SetActive(true);
		obj.transform.GetChild(0).gameObject.transform.localPosition = new Vector3(640, 0f, -3157.2f);


		// Stopping first cancels any running iTween on the arm, so the open rotation does not
		// fight a close rotation still in progress.
		iTween.Stop(obj);
		iTween.RotateTo(obj.gameObject, iTween.Hash("y", 70, "time", 0.5f, "easeType", iTween.EaseType.easeOutSine));
	}

	/// <summary>
	/// Rotates the arm back to 0 and calls off_Camera when the tween completes. The popup itself
	/// closes through waitCamera.
	/// </summary>
	public void ActionStart_CameraRotateClose(float fTime = 0.5f)
	{
		GameObject obj = GameObject.Find("trCamera_Arm");
		// Started before the null check, so the popup still closes after 0.55 s when the camera
		// arm is missing. With the default 0.5 s rotation this lands just after the rotation ends.
		StartCoroutine("waitCamera");
		if (obj == null)
			return;

		iTween.Stop(obj);
		iTween.RotateTo(obj.gameObject, iTween.Hash("y", 0, "time", fTime, "easeType", iTween.EaseType.easeInExpo, "oncomplete", "off_Camera", "oncompleteTarget", this.gameObject));

	}

	/// <summary>
	/// Calls the base close directly, skipping this class's ClosePopup override.
	/// </summary>
	IEnumerator waitCamera()
	{
		yield return new WaitForSeconds(0.55f);
		base.ClosePopup();
	}

	/// <summary>
	/// Called by iTween's oncomplete on this GameObject. It puts the arm and its child back to the
	/// positions that ActionStart_CameraRotateOpen changed and hides the child.
	/// </summary>
	public void off_Camera()
	{
		GameObject obj = GameObject.Find("trCamera_Arm");
		obj.transform.localPosition = new Vector3(648, 1f, 0f);
		obj.transform.GetChild(0).gameObject.transform.localPosition = new Vector3(-640, 0f, -3157.2f);
		obj.transform.GetChild(0).gameObject.SetActive(false);
	}
}
