/*
 * Runs one shared popup layer for an NGUI interface. Popups are cloned from prefabs assigned in
 * the inspector, placed under _goPopupRoot, recorded in _listPop sorted by depth, given a curtain
 * widget behind them, and animated in and out with iTween. CreatePopup either returns an open
 * popup of the same Popup_Type or clones the prefab that _getRefPopupByType picks; AddPopup then
 * registers it, adds the curtain and starts PopupOpenAction, while ClosePopup unregisters it and
 * lets PopupCloseAction tween it out before DestroyPopup removes or hides it. Creation and several
 * close paths share _iPanelCurrentNum, which supplies new depths. The class also runs a
 * reference-counted loading indicator with a 15 second timeout, and fills three community item
 * dictionaries from a web API; InitData must create those dictionaries before the response
 * arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// 일원화 PopupMenager (예정)
/// </summary>
public class PopupManager : MonoBehaviour
{
	/// <summary>
	/// Lobby prefab that GetRefPopupByTypeLobby returns for RECOMMEND_TOURNAMENT_POPUP.
	/// </summary>
	[Header("PopupPrefabs - Lobby")]
	public PopupBase _RecommendTournamentPopup;

	/// <summary>
	/// Mini-game prefabs that GetRefPopupByTypeMiniGame returns for the three MINIGAME types.
	/// </summary>
	[Header("PopupPrefabs - MiniGame")]
	public PopupBase _miniGame;
	public PopupBase _MiniGameHelpPopup;
	public PopupBase _MiniGameRewardPopup;

	/// <summary>
	/// Key for choosing a prefab in _getRefPopupByType; it is also stored on each clone as
	/// popupType, which is how GetPopupByType and CreatePopup find an open instance. Values are
	/// numbered implicitly from NONE = 0, so inserting a member renumbers every member after it.
	/// </summary>
	public enum Popup_Type
	{
		NONE = 0,

		DAILYBONUS_POPUP,
		NEWBIEBONUS_POPUP,
		OLDBIEBONUS_POPUP,
		OPTION_POPUP,
		REWARD_POPUP,
		STORECONFIRM_POPUP,
		STORE_POPUP,
		TUTORIAL_POPUP,

		PROFILE_POPUP,
		USERBOX_POPUP,
		CHANGE_PASSWORD,
		CHANGE_EMAIL,
		FIRST_NICKNAME,

		DAILYQUEST_POPUP_GAME,
		DAILYQUEST_POPUP_LOBBY,
		QUEST_POPUP,
		INBOX_POPUP,
		LOGIN_POPUP,
		SOCIAL_POPUP,
		INVITE_POPUP,
		SHOP_POPUP,
		WELCOME_POPUP,
		CHEERUP_POPUP,
		BONUS_BOOSTER_POPUP,
		TOURNAMENT_TICKETLIST,
		HANDHISTORY_POPUP,
		TOURNAMENT_REBUY,
		TOURNAMENT_ADDON,
		TOURNAMENT_REENTRY,
		TOURNAMENT_DETAIL_INFO,
		TOURNAMENT_RESULT,
		TOURNAMENT_END,
		SHOP_INGAME_POPUP,

		REPORT_POPUP,
		EVALUATION_POPUP,
		OPEN_BANNER_POPUP,

		ROYALHOLDEM_REWARD_POPUP,
		BONUS_SPIN_POPUP,
		RANKING_POPUP,
		FUNCTION_EXP_POPUP,
		TUTORIAL_START_POPUP,

		MINIGAME,
		MINIGAME_HELP_POPUP,
		MINIGAME_REWARD_POPUP,

		NEWBIEBONUS_REWARD_POPUP,
		OLDBIEBONUS_REWARD_POPUP,

		BONUS_PACKAGE_POPUP,

		MONTHLY_ARENA_POPUP,
		MONTHLY_ARENA_RANKLIST,

		TICKET_PRODUCTION_POPUP,
		TICKET_PRODUCTION_RESULT_POPUP,

		PRODUCT_CONFIRM_POPUP,

		TOURNA_BREAK_RANKING_POPUP,
		
		MAKE_ROOM_POPUP,
		SECRETROOM_PASSWORD_POPUP,

		INGAME_BUYIN_POPUP,

		GOLD_PROFILE_POPUP,
		GOLD_USERBOX_POPUP,

		SAFEBOX_POPUP,

		DAILYLOSS_CONFIG_POPUP,
		DAILYLOSS_NOTICE_POPUP,
		
		GOLD_VOUCHERLIST_POPUP,
        GOLD_TOURNAINFO_POPUP,

		GAME_QUICK_START_POPUP,

		RECOMMEND_TOURNAMENT_POPUP,

		ADVERTISING_POPUP,
		REFERRAL_POPUP,
}
	/// <summary>
	/// Set in Awake and read through Instance; if several managers wake, the last one is kept.
	/// </summary>
	private static PopupManager _instance;

	[Space]
	public Camera _objCamera;

	/// <summary>
	/// Templates for the system popups: _goPopup backs the Ok, Ok_FontColor and OkCancel popups,
	/// _goPopupNonClose backs CreatePopupNonClose_Ok, and _goPopupSend backs
	/// CreatePopup_SendMessage.
	/// </summary>
	public GameObject _goPopup, _goPopupNonClose, _goPopupSend, _goPopupReconnect;

	/// <summary>
	/// Curtain prototype that SetPopupCurtain and AddPopup clone behind each popup.
	/// </summary>
	public UIWidget _refCourtain;
	/// <summary>
	/// Running depth counter. CreatePopup and the system popup creators raise it, while ClosePopup,
	/// ImmediateClosePopup and DeletePopup lower it. DeletePopup resets it to 0 once _listPop is
	/// empty.
	/// </summary>
	private int _iPanelCurrentNum = 0;
	/// <summary>
	/// Offset added to the counter for system popups, so with the counter at 3 a new Ok popup gets
	/// depth 2021. These popups then sort after CreatePopup popups, whose depths are the bare
	/// counter.
	/// </summary>
	private int _iPanelStartNum = 2018;

	/// <summary>
	/// Negative, so the curtain widget sorts behind popup widgets of higher depth.
	/// </summary>
	const int CURTAIN_BASE_DEPTH = -500;
	private List<UIWidget>  _listCurtain = new List<UIWidget>();

	/// <summary>
	/// Loading indicator prefab; AddLoading instantiates it once, then only reactivates that
	/// instance.
	/// </summary>
	public GameObject _goLoading;
	private GameObject _goCurrentLoading;

	/// <summary>
	/// Number of outstanding AddLoading calls. The indicator hides only when DeleteLoading brings
	/// this back to 0, or when it is cleared.
	/// </summary>
	private int _iLoadingCnt = 0;
	/// <summary>
	/// Seconds accumulated by Update while the count is above 0. It resets only when AddLoading
	/// starts from a count of 0.
	/// </summary>
	private float _fLoadingTime = 0;
	/// <summary>
	/// Once the accumulated time passes this, Update clears the indicator whatever the count is.
	/// </summary>
	private const float _LOADING_LIMIT_TIME = 15f;


	/// <summary>
	/// Animation read from PopupBase._actionType. None has no open case, so nothing plays on open,
	/// and on close the popup is destroyed at once.
	/// </summary>
	public enum Popup_ActionType
	{
		None			= 0,
		ScaleAction		= 1,
		RightMoveAction	= 2,
		LeftMoveAction	= 3,
		UpMoveAction		= 4,
		DownMoveAction	= 5,
		FadeInAction		= 6
	}

	// CreatePopup_Ok 의 세번째 인자(글자 크기, 기본 30)로 넘겨진다
	public static class E_PopupIdx
	{
		public const int ePopupIdx_Ok = 30;
	}
	
	/// <summary>
	/// Parent for every popup clone, system popup and loading indicator.
	/// </summary>
	[Header("Panel PopupRoot")]
	public GameObject _goPopupRoot;
	/// <summary>
	/// Blocker that SetActiveTranparentBlock shows or hides.
	/// </summary>
	public UIWidget _sprTranparentBlockBase;
	
	/// <summary>
	/// One prefab per Popup_Type, returned by _getRefPopupByType. A slot left empty yields null,
	/// and CreatePopup's Instantiate throws on a null reference.
	/// </summary>
	[Header("PopupPrefabs")]
	public PopupBase _dailyBonusPopup;
	public PopupBase _newbieBonusPopup;
	public PopupBase _oldbieBonusPopup;
	public PopupBase _optionPopup;
	public PopupBase _rewardPopup;
	public PopupBase _storeConfirm;
	public PopupBase _storePopup;
	public PopupBase _tutorialPopup;
	public PopupBase _profilePopup;
	public PopupBase _userBoxPopup;
	public PopupBase _changePasswordPopup;
	public PopupBase _changeEmailPopup;
	public PopupBase _firstNickNamePopup;
	public PopupBase _inboxPopup;
	public PopupBase _dailyQuestPopupGame;
	public PopupBase _dailyQuestPopupLobby;
	public PopupBase _questPopup;
	public PopupBase _loginPopup;
	public PopupBase _socialPopup;
	public PopupBase _invitePopup;
	public PopupBase _shopPopup;
	public PopupBase _welcomPopup;
	public PopupBase _cheerupPopup;
	public PopupBase _bonusBoosterPopup;
	public PopupBase _ticketListPopup;
	public PopupBase _shopInGamePopup;
	public PopupBase _handHistoryPopup;
	public PopupBase _tournamentRebuyPopup;
	public PopupBase _tournamentAddOnPopup;
	public PopupBase _tournamentReEntryPopup;
	public PopupBase _tournamentDetailInfoPopup;
	public PopupBase _tournamentResultPopup;
	public PopupBase _tournamentEndPopup;
	public PopupBase _reportPopup;
	public PopupBase _evaluationPopup;
	public PopupBase _openBannerPopup;
	public PopupBase _royalHoldem_RewardPopup;
	public PopupBase _bonusSpinPopup;
	public PopupBase _rankingPopup;
	public PopupBase _functionExpPopup;
	public PopupBase _tutorialStartPopup;
	public PopupBase _newbieBonus;
	public PopupBase _oldbieBonus;
	public PopupBase _bonusPackage;
	public PopupBase _monthlyArena;
	public PopupBase _monthlyArena_RankList;
	// 지참금
	public PopupBase _ticketProduction;
	public PopupBase _ticketProductionReslut;
	// 지참금
	// 인게임 프로덕트 팝업
	public PopupBase _productConfirmPopup;
	// 인게임 프로덕트 팝업
	public PopupBase _tournaBreakRankingPopup;
	// 방만들기
	public PopupBase _makeRoom;
	public PopupBase _secretRoom_Password;
	public PopupBase _buyinPopup;
	// 방만들기
	// 금고
	public PopupBase _goldprofilePopup;
	public PopupBase _goldUserBoxPopup;
	public PopupBase _safeBox;
	// 금고
	public PopupBase _dailyLoss_Config;
	public PopupBase _dailyLoss_Notice;

	// 골드 토너먼트
	public PopupBase _goldVoucherList;
	public PopupBase _goldTournaInfo;
	// 골드 토너먼트

	// 퀵스타트
	public PopupBase _gameQuickStart;
	// 광고 팝업
	public PopupBase _advertisingPopup;

	// 친구초대 팝업
	public PopupBase _referralPopup;

	[Header("PrefabsDirection")]
	public GameObject[] m_PrefabsDir;

	public bool isEvtSitout;
	public bool SitOutButtonEnable;
	/// <summary>
	/// Anchor target for curtains made in AddPopup, so those curtains span this root rather than
	/// the popup.
	/// </summary>
	public UIWidget widgetPopupRoot;

	/// <summary>
	/// Open tween length in seconds, shared by every open animation; TIME_CLOSE below is the
	/// matching close length.
	/// </summary>
	public readonly float TIME_OPEN 	= 0.5f;
	public readonly float TIME_CLOSE 	= 0.3f;
	

	/// <summary>
	/// Puts the container in its start state, then tweens it to rest. When the tween ends, iTween
	/// sends OnCompleteAnimation to the popup's own gameObject. Popup_ActionType.None matches no
	/// case, so no tween runs and OnCompleteAnimation is never sent.
	/// </summary>
	public void PopupOpenAction( PopupBase __actionTarget )
	{
		switch( __actionTarget._actionType )
		{
		case Popup_ActionType.ScaleAction:
			// Starts at 0.1 scale; easeOutBack overshoots slightly past 1 before settling.
			__actionTarget._container.transform.localScale = new Vector3( 0.1f, 0.1f,0.1f );
			iTween.ScaleTo( __actionTarget._container.gameObject, iTween.Hash( "scale", Vector3.one, "time", TIME_OPEN, "EaseType", iTween.EaseType.easeOutBack , "isLocal", true, "oncompletetarget", __actionTarget.gameObject, "oncomplete", "OnCompleteAnimation" ) );
			break;

		case Popup_ActionType.RightMoveAction:
			// Starts one container width to the left and slides right to x 0; with a width of 800
			// it starts at x -800.
			__actionTarget._container.transform.localPosition = new Vector3( -__actionTarget._container.width, 0f, 0f );
			iTween.MoveTo ( __actionTarget._container.gameObject, iTween.Hash( "x", 0, "time", TIME_OPEN, "easeType", iTween.EaseType.easeOutSine, "isLocal", true, "oncompletetarget", __actionTarget.gameObject, "oncomplete", "OnCompleteAnimation" ) );
			break;

		case Popup_ActionType.LeftMoveAction:
			// Mirror of RightMoveAction: starts one width to the right and slides left to 0.
			__actionTarget._container.transform.localPosition = new Vector3( __actionTarget._container.width, 0f, 0f );
			iTween.MoveTo ( __actionTarget._container.gameObject, iTween.Hash( "x", 0, "time", TIME_OPEN, "easeType", iTween.EaseType.easeOutSine, "isLocal", true, "oncompletetarget", __actionTarget.gameObject, "oncomplete", "OnCompleteAnimation" ) );
			break;

		case Popup_ActionType.DownMoveAction:
			// Starts one container height above and drops to y 0.
			__actionTarget._container.transform.localPosition = new Vector3( 0f, __actionTarget._container.height, 0f );
			iTween.MoveTo ( __actionTarget._container.gameObject, iTween.Hash( "y", 0, "time", TIME_OPEN, "easeType", iTween.EaseType.easeOutExpo, "isLocal", true, "oncompletetarget", __actionTarget.gameObject, "oncomplete", "OnCompleteAnimation" ) );
			break;

		case Popup_ActionType.UpMoveAction:
			// Starts one container height below and rises to y 0.
			__actionTarget._container.transform.localPosition = new Vector3( 0f, -__actionTarget._container.height, 0f );
			iTween.MoveTo ( __actionTarget._container.gameObject, iTween.Hash( "y", 0, "time", TIME_OPEN, "easeType", iTween.EaseType.easeOutExpo, "isLocal", true, "oncompletetarget", __actionTarget.gameObject, "oncomplete", "OnCompleteAnimation" ) );
			break;

		case Popup_ActionType.FadeInAction:
			// Alpha is set to 0 before the tween, so no frame shows the popup at full opacity
			// before the first update.
			__actionTarget._container.color = new Color32( 255, 255, 255, 0);
			// ValueTo only produces a float; the onupdate lambda writes it into the container's
			// alpha and also resets RGB to white.
			iTween.ValueTo( __actionTarget._container.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", TIME_OPEN, "easeType", iTween.EaseType.easeOutSine, "onupdate", 
				(System.Action<object>)( ( object newVal) => 
				{
					__actionTarget._container.color = new Color( 1f, 1f, 1f, (float)newVal);
				}), "oncompletetarget", __actionTarget.gameObject, "oncomplete", "OnCompleteAnimation" ) );
			break;
		}
	}

	/// <summary>
	/// Reverses the open animation. Its oncomplete calls DestroyPopup on this manager, with the
	/// popup passed through oncompleteparams. It does not touch _listPop, so callers such as
	/// ClosePopup unregister the popup first.
	/// </summary>
	public void PopupCloseAction( PopupBase __actionTarget )
	{
		// The curtain is destroyed up front, so it disappears while the popup is still animating
		// out.
		if( __actionTarget._subCourtain != null )
		{
			Destroy( __actionTarget._subCourtain.gameObject );
			__actionTarget._subCourtain = null;
		}

		switch( __actionTarget._actionType )
		{
		case Popup_ActionType.None:
			// No animation, so the popup is destroyed synchronously here.
			DestroyPopup( __actionTarget);
			break;

		case Popup_ActionType.ScaleAction:
			// Stops tweens still running on the container, for example an unfinished open scale,
			// so they do not fight the closing scale.
			iTween.Stop( __actionTarget._container.gameObject );
			// Shrinks to zero with easeInBack, which first grows a little and then collapses, then
			// calls DestroyPopup.
			iTween.ScaleTo( __actionTarget._container.gameObject, iTween.Hash( "scale", new Vector3( 0f, 0f, 0f ), "time", TIME_CLOSE, "EaseType", iTween.EaseType.easeInBack, "isLocal", true,"oncomplete","DestroyPopup","oncompletetarget",this.gameObject, "oncompleteparams", __actionTarget ) );
			break;

		case Popup_ActionType.RightMoveAction:
			// Slides back out to the side it came in from, one width to the left.
			iTween.MoveTo ( __actionTarget._container.gameObject, iTween.Hash( "position", new Vector3( -__actionTarget._container.width, 0f, 0f ), "time", TIME_CLOSE, "easeType", iTween.EaseType.easeInExpo, "isLocal", true,"oncomplete","DestroyPopup","oncompletetarget",this.gameObject, "oncompleteparams", __actionTarget, "space", Space.Self ) );
			break;

		case Popup_ActionType.LeftMoveAction:
			// Exits one width to the right, where LeftMoveAction began.
			iTween.MoveTo ( __actionTarget._container.gameObject, iTween.Hash( "position", new Vector3( __actionTarget._container.width, 0f, 0f ), "time", TIME_CLOSE, "easeType", iTween.EaseType.easeInExpo, "isLocal", true,"oncomplete","DestroyPopup","oncompletetarget",this.gameObject, "oncompleteparams", __actionTarget, "space", Space.Self ) );
			break;

		case Popup_ActionType.DownMoveAction:
			// Exits upward by one height, where DownMoveAction began.
			iTween.MoveTo ( __actionTarget._container.gameObject, iTween.Hash( "position", new Vector3( 0f, __actionTarget._container.height, 0f ), "time", TIME_CLOSE, "easeType", iTween.EaseType.easeInExpo, "isLocal", true,"oncomplete","DestroyPopup","oncompletetarget",this.gameObject, "oncompleteparams", __actionTarget, "space", Space.Self ) );
			break;

		case Popup_ActionType.UpMoveAction:
			// Exits downward by one height, where UpMoveAction began.
			iTween.MoveTo ( __actionTarget._container.gameObject, iTween.Hash( "position", new Vector3( 0f, -__actionTarget._container.height, 0f ), "time", TIME_CLOSE, "easeType", iTween.EaseType.easeInExpo, "isLocal", true,"oncomplete","DestroyPopup","oncompletetarget",this.gameObject, "oncompleteparams", __actionTarget, "space", Space.Self ) );
			break;

			case Popup_ActionType.FadeInAction:
				// Forces full opacity first, so the fade starts from 1 even if the open fade was
				// cut short.
				__actionTarget._container.color = new Color32(255, 255, 255, 255);
				// Fades alpha from 1 to 0 through the same onupdate pattern as the open fade, then
				// DestroyPopup runs.
				iTween.ValueTo( __actionTarget._container.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", TIME_CLOSE, "easeType", iTween.EaseType.easeOutSine, "isLocal", true, "oncomplete", "DestroyPopup", "oncompletetarget",this.gameObject, "oncompleteparams", __actionTarget, "space", Space.Self, "onupdate", 
				(System.Action<object>)( ( object newVal) => 
				{
					__actionTarget._container.color = new Color( 1f, 1f, 1f, (float)newVal);
				}) ) );
					
			break;
		}
	}

	#region Popup Create

	/// <summary>
	/// Lobby-specific lookup: only RECOMMEND_TOURNAMENT_POPUP has a prefab here; any other type is
	/// logged as an error and gives null.
	/// </summary>
	private PopupBase GetRefPopupByTypeLobby(Popup_Type _createType)
	{
		switch (_createType)
		{
			case Popup_Type.RECOMMEND_TOURNAMENT_POPUP:
				return _RecommendTournamentPopup;
			default:
				Debug.LogError(_createType + " is wrong type.");
				return null;
		}
	}

	/// <summary>
	/// Mini-game lookup covering the three MINIGAME types; other types log an error and return
	/// null.
	/// </summary>
	private PopupBase GetRefPopupByTypeMiniGame(Popup_Type _createType)
	{
		switch (_createType)
		{
			case Popup_Type.MINIGAME:
				return _miniGame;
			case Popup_Type.MINIGAME_HELP_POPUP:
				return _MiniGameHelpPopup;
			case Popup_Type.MINIGAME_REWARD_POPUP:
				return _MiniGameRewardPopup;
			default:
				Debug.LogError(_createType + " is wrong type.");
				return null;
		}
	}

    /// <summary>
    /// One _listPop entry, pairing a popup's depth with its GameObject.
    /// </summary>
    public class PopupUnit
    {
        public int iDepth;
        public GameObject goPopupBase;
    }

    /// <summary>
    /// Registry of open popups, re-sorted by ascending depth on every add. All lookups scan from
    /// the lowest depth, so the first popup of a type found is the lowest one.
    /// </summary>
    private List<PopupUnit> _listPop = new List<PopupUnit>();
    /// <summary>
    /// A negative depth asks for an automatic one: the counter is pre-incremented, so with the
    /// counter at 2 and depth -1 the popup gets 3. A non-negative depth is used as given and leaves
    /// the counter alone.
    /// </summary>
    public void AddPopupUnit( int __iDepth, GameObject __goPopupBase )
    {
        int iCurDepth = 0;
        if (__iDepth >= 0)
        {
            iCurDepth = __iDepth;
        }
        else
        {
            iCurDepth = ++_iPanelCurrentNum;
        }

        __iDepth = iCurDepth;

        _listPop.Add(new PopupUnit
        {
            iDepth = __iDepth,
            goPopupBase = __goPopupBase
        });

        // List.Sort is not stable, so entries with equal depth may swap places.
        _listPop.Sort((x, y) => x.iDepth.CompareTo(y.iDepth));
    }
    /// <summary>
    /// Current number of outstanding AddLoading calls.
    /// </summary>
    public int LoadingCount{ get{ return _iLoadingCnt;} }

	/// <summary>
	/// Shared builder for message popups. It computes depth as counter + 2018, names the object
	/// after it, configures it with a PopupType through SendMessage, and registers it at that
	/// depth. It does not raise the counter; each caller does that afterwards, so with the counter
	/// at 0 the first popup gets 2018 and the next gets 2019.
	/// </summary>
	protected GameObject CreateSystemPopup( GameObject refObj,string text , PopupType.ePopupButton _btnType,bool _isFont, OnCBEvent __eOk = null, OnCBEvent __eCancel = null , int _fontSize = 30)
	{
		int iCurDepth = 0;
		
		iCurDepth = _iPanelCurrentNum + _iPanelStartNum;
		
		GameObject goPopup = NGUITools.AddChild( _goPopupRoot.gameObject, refObj );
		// Gives names such as Popup_2018.
		goPopup.transform.name = "Popup_" + iCurDepth;
		
		PopupType _type = new PopupType(text,(int)PopupType.ePopupKind.DEFAULT, iCurDepth, _btnType, _isFont, __eOk, __eCancel, _fontSize);
		
		// DontRequireReceiver means a prefab without a SetPopup method stays unconfigured and
		// raises no error.
		goPopup.SendMessage("SetPopup", _type, SendMessageOptions.DontRequireReceiver);
		
		// The depth passed here is non-negative, so AddPopupUnit uses it and leaves the counter
		// alone.
		AddPopupUnit( iCurDepth, goPopup );

		return goPopup;
	}

	/// <summary>
	/// Same as CreatePopup_Ok but built from the _goPopupNonClose template, with a curtain.
	/// </summary>
	public void CreatePopupNonClose_Ok( string text, OnCBEvent __eOk = null )
	{
		GameObject goPopup = CreateSystemPopup( _goPopupNonClose, text, PopupType.ePopupButton.POPUP_BUTTON_OK , true,__eOk, null );
		// Raised after creation, so the next system popup gets the next depth.
		++_iPanelCurrentNum;
		SetPopupCurtain( goPopup, 0 );
	}

	/// <summary>
	/// Passes false for _isFont and adds no curtain, unlike CreatePopup_Ok.
	/// </summary>
	public void CreatePopup_Ok_FontColor( string text, OnCBEvent __eOk = null )
	{
		CreateSystemPopup( _goPopup, text, PopupType.ePopupButton.POPUP_BUTTON_OK , false,__eOk, null , 30);
		++_iPanelCurrentNum;
	}
	
	/// <summary>
	/// Standard single-button message with a curtain; _fontSize goes to the PopupType, and the
	/// default of 30 matches E_PopupIdx.ePopupIdx_Ok.
	/// </summary>
	public void CreatePopup_Ok( string text, OnCBEvent __eOk = null ,int _fontSize = 30)
	{
		Debug.Log("PopupManager CreatePopup_Ok msg:" + text + " fontSize:" + _fontSize);

		GameObject goPopup = CreateSystemPopup( _goPopup, text, PopupType.ePopupButton.POPUP_BUTTON_OK , true,__eOk, null , _fontSize);
		++_iPanelCurrentNum;
		SetPopupCurtain( goPopup, 0 );
	}
	
	/// <summary>
	/// Two-button message; either callback may be null.
	/// </summary>
	public void CreatePopup_OkCancel( string text, OnCBEvent __eOk = null , OnCBEvent __eCancel = null )
	{
		GameObject goPopup = CreateSystemPopup( _goPopup, text, PopupType.ePopupButton.POPUP_BUTTON_OKCANCEL , true,__eOk, __eCancel );
		++_iPanelCurrentNum;
		
		SetPopupCurtain( goPopup, 0 );
	}

	/// <summary>
	/// Builds the PopupType field by field instead of with the constructor, so it can carry the
	/// target user number. Depth is counter + 2018, and the popup is registered before the counter
	/// rises, the same order as CreateSystemPopup.
	/// </summary>
	public void CreatePopup_SendMessage( string __strMessage, int __iToUserNo )
	{
		GameObject goPopup = NGUITools.AddChild( _goPopupRoot.gameObject, _goPopupSend );
		int iCurDepth = _iPanelCurrentNum + _iPanelStartNum;
		goPopup.transform.name = "Popup_" + iCurDepth;

		PopupType stType = new PopupType();
		stType.txtMsg = __strMessage;
		stType.userNo = __iToUserNo ;
		stType.panelDepth = iCurDepth;
		stType.flagButton = PopupType.ePopupButton.POPUP_BUTTON_OK;
		stType.eventMethodOk = null ;
		stType.eventMethodCancel = null;
		
		goPopup.SendMessage( "SetPopup", stType, SendMessageOptions.DontRequireReceiver );
		
		AddPopupUnit( iCurDepth, goPopup );

		++_iPanelCurrentNum;

		SetPopupCurtain( goPopup, iCurDepth );
	}

	/// <summary>
	/// Unregisters the first entry that holds obj, then destroys obj whether or not it was
	/// registered. Unity's Destroy takes effect at the end of the frame.
	/// </summary>
	public void DeletePopup( GameObject obj )
	{
        for( int i = 0; i < _listPop.Count; i ++ )
        {
            if( _listPop[i].goPopupBase == obj )
            {
                _listPop.Remove( _listPop[i] );
                break;
            }
        }

        Destroy( obj );

        // Resetting to 0 when nothing is open brings the depth counter back to its starting value.
        if (_listPop.Count == 0) 
		{
			 _iPanelCurrentNum = 0;
		}
		else {
			--_iPanelCurrentNum;
		}
	}
	
	/// <summary>
	/// Clones the curtain prototype into target and stretches it over target's bounds. It then
	/// stores the curtain in target's PopupBase._subCourtain so PopupCloseAction can destroy it.
	/// target is expected to carry a PopupBase.
	/// </summary>
	public void SetPopupCurtain( GameObject target , int __iCurtainDepth )
	{
		UIWidget curtain = Instantiate<UIWidget>( _refCourtain );
		curtain.depth = CURTAIN_BASE_DEPTH;
		
		// Removes any iTween component copied from the prototype, so no tween carried on it runs
		// on the clone.
		Destroy( curtain.GetComponent<iTween>() );
		curtain.transform.parent = target.transform;
		curtain.transform.localPosition = Vector3.zero;
		curtain.transform.localScale = Vector3.one;
		// Relative 0 and 1 on each axis with zero offsets make the curtain fill its parent
		// exactly.
		curtain.leftAnchor.Set( curtain.transform.parent, 0f, 0f);
		curtain.rightAnchor.Set( curtain.transform.parent, 1f, 0f);
		curtain.bottomAnchor.Set( curtain.transform.parent, 0f, 0f);
		curtain.topAnchor.Set( curtain.transform.parent, 1f, 0f);
		// Applies the anchors now instead of waiting for NGUI's next anchor update.
		curtain.ResetAndUpdateAnchors();
		curtain.gameObject.SetActive( true );

		target.GetComponent<PopupBase>()._subCourtain = curtain;
	}
	#endregion Popup Create
	
	/// <summary>
	/// Runs SceneLoadingUI's DoLoading coroutine on this component, so the coroutine stops if this
	/// manager's GameObject is deactivated or destroyed.
	/// </summary>
	public void ShowSceneLoadingPopup( GameObject __goPrev, GameObject __goNext, SceneManager.eScene __eOpenScene, bool __isShowLoading = true,int __iServerID = 0,  System.Action<SceneManager.eScene, UnityEngine.GameObject, int> __onSceneChanged = null )
	{
		StartCoroutine( Singleton<SceneLoadingUI>.Instance.DoLoading( __goPrev, __goNext, __eOpenScene, __isShowLoading,__iServerID, __onSceneChanged ) );
	}

	/// <summary>
	/// Started by name, so it can be stopped with StopCoroutine("IEDelayLoading").
	/// </summary>
	public void AddLoading( float __fLoadingTime )
	{
		StartCoroutine( "IEDelayLoading", __fLoadingTime );
	}

	/// <summary>
	/// Adds one loading reference and removes it after the given seconds. If the coroutine is
	/// stopped early, the reference stays until ClearLoading or the 15 second timeout.
	/// </summary>
	IEnumerator IEDelayLoading( float __fLoadingTime )
	{
		AddLoading();
		yield return YieldCache.WaitForSeconds( __fLoadingTime );
		
		DeleteLoading();
		yield break;
	}

	/// <summary>
	/// Only the call that raises the count from 0 resets the timer and shows the indicator,
	/// creating it the first time; nested calls just add to the count, so two calls leave it at 2.
	/// </summary>
	public void AddLoading()
	{
		if( _iLoadingCnt == 0 ){
			_fLoadingTime = 0f;
			if(null == _goCurrentLoading)
				_goCurrentLoading = NGUITools.AddChild( _goPopupRoot.gameObject, _goLoading );
			else
				_goCurrentLoading.SetActive(true);
		}
		++_iLoadingCnt;
	}
	
	/// <summary>
	/// Hides the indicator when the count reaches 0, and clamps the count so extra calls cannot
	/// drive it negative.
	/// </summary>
	public void DeleteLoading()
	{
		--_iLoadingCnt;
		
		if( _iLoadingCnt <= 0 )
		{
			_iLoadingCnt = 0;
			
			if( _goCurrentLoading )
			{
				_goCurrentLoading.SetActive(false);
			}
				
		}
	}

	/// <summary>
	/// Drops every outstanding reference at once; Update also calls it on timeout.
	/// </summary>
	public void ClearLoading()
	{
		_iLoadingCnt = 0;
		
		if( _goCurrentLoading ){
			_goCurrentLoading.SetActive(false);
		}
	}

	/// <summary>
	/// Uses Unity's object-to-bool conversion, so a never-created or destroyed indicator counts as
	/// inactive.
	/// </summary>
	public bool IsLoadingActive()
	{
		if( _goCurrentLoading == false )
			return false;
		
		return _goCurrentLoading.activeSelf;
	}
	
	/// <summary>
	/// Opens the shop popup, or returns the one already open, and calls NormalShop on it. The cast
	/// throws if the SHOP_POPUP prefab is not a ShopPopup.
	/// </summary>
	public void ShowStore()
	{
        CreatePopup<ShopPopup>(Popup_Type.SHOP_POPUP).NormalShop();
	}
	
	/// <summary>
	/// Acts only when the open scene carries a GameSceneManager: it hides that scene's community
	/// popup if one is present and calls HideDummyUserInfo(false).
	/// </summary>
	public void CloseCommunityPopup()
	{
		GameSceneManager _game = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
		
		if( _game != null )
		{
			if( null != _game.getCommunityPopup ){
				_game.getCommunityPopup.SetActive( false );
			}
			AssignManager.Instance.HideDummyUserInfo( false );
		}
	}
	
	public void CloseMenuPopup()
	{
		GameSceneManager _game = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
		
		if( _game != null )
		{
		}
	}

	
	public void MenuPopup_UpdateSitOutResv()
	{
		GameSceneManager _game = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
		
		if( _game != null )
		{
		}
	}

	/// <summary>
	/// Hands the URL to Application.OpenURL, which opens it outside the app.
	/// </summary>
	public void OpenWebView(string strURL)
	{
		Debug.Log("OpenWebView url:" + strURL);
		Application.OpenURL(strURL);
	}

	/// <summary>
	/// Application.Quit has no effect in the Unity editor.
	/// </summary>
	public void OnQuitGame()
	{
		Debug.Log("[popup:g]Quit Game");
		Application.Quit();
	}

	#region Etc
	/// <summary>
	/// Timeout watchdog: while any loading reference is open, time adds up. Nested AddLoading calls
	/// share one window, because the timer resets only when the count starts from 0.
	/// </summary>
	void Update(){
		
		if( _iLoadingCnt > 0 ){
			_fLoadingTime += Time.deltaTime;
			
			if( _fLoadingTime > _LOADING_LIMIT_TIME ){
				Debug.LogWarning("Timeout Loading(PopupManager)");
				
				ClearLoading();
				_fLoadingTime = 0f;
			}
		}
	}
	#endregion Etc
	
	#region Popup New Type
	/// <summary>
	/// Null until Awake has run.
	/// </summary>
	public static PopupManager Instance 
	{
		get { return _instance; }
	}
	
	void Awake () 
	{
		_instance = this;
	}

	/// <summary>
	/// Replaces the community dictionaries with empty ones, dropping any imported items. It must
	/// run before the API response is processed.
	/// </summary>
	public void InitData()
	{
		initCommunityDictionary();
	}

	/// <summary>
	/// Direct cast, so a prefab of another class throws InvalidCastException instead of returning
	/// null; GetSafePopupByType gives null in that case.
	/// </summary>
	public T CreatePopup<T>(Popup_Type __createType, Popup_ActionType __actionType = Popup_ActionType.ScaleAction) where T : PopupBase
	{
		return (T)CreatePopup(__createType, __actionType);
	}

	/// <summary>
	/// Returns the existing instance if a popup of this type is registered. In that case no new
	/// clone, curtain or open animation is made.
	/// </summary>
	public PopupBase CreatePopup(Popup_Type __createType, Popup_ActionType __actionType = Popup_ActionType.ScaleAction)
	{
		PopupUnit popupUnit = GetPopupUnitByType(__createType);
		if (popupUnit != null && popupUnit.goPopupBase != null)
		{
			PopupBase popupBase = popupUnit.goPopupBase.GetComponent<PopupBase>();
			if (popupBase != null)
				return popupBase;
		}

		// NONE or an unmapped type gives a null prefab, and Instantiate then throws.
		PopupBase clone = Instantiate(_getRefPopupByType(__createType));
		// The GameObject is named after the enum value, e.g. SHOP_POPUP.
		clone.gameObject.name = __createType.ToString();

		// Required so GetPopupByType and the reuse check above can find this clone.
		clone.popupType = __createType;

		clone.transform.parent = _goPopupRoot.transform;
		clone.transform.localPosition = Vector3.zero;
		clone.transform.localScale = Vector3.one;

		// Cleared so AddPopup decides the curtain; popups implementing IPopupOption_NonCurtain
		// keep null.
		clone._subCourtain = null;
		clone.gameObject.SetActive(true);

		// The counter rises first and its new value becomes the depth: with the counter at 2 this
		// popup gets depth 3.
		++_iPanelCurrentNum;
		return AddPopup(clone, _iPanelCurrentNum);
	}

	/// <summary>
	/// Forwards a curtain click to the popup only while at least one popup is registered.
	/// </summary>
	public void OnClickCurtain(PopupBase _base)
	{
		if (_listPop != null && _listPop.Count > 0)
		{
			if (_base != null)
				_base.OnClickedCurtain();
		}
	}

	/// <summary>
	/// Matches by GameObject, unregisters it, lowers the counter and starts the close animation. A
	/// popup that is not registered is left untouched and not destroyed.
	/// </summary>
	public void ClosePopup(PopupBase _target)
	{
		for (int i = 0; i < _listPop.Count; i++)
		{
			if (_listPop[i].goPopupBase == _target.gameObject)
			{
				_listPop.Remove(_listPop[i]);
				--_iPanelCurrentNum;
				PopupCloseAction(_target);
				break;
			}
		}
	}

    /// <summary>
    /// Clears the PopupOrderManager queue first, so queued popups do not open afterwards. It then
    /// walks from the highest depth down, firing each popup's onCloseCallback once and destroying
    /// it. Curtains are children of the popup, or destroyed with it.
    /// </summary>
    public void CloseAllPopup(bool __isShowClosingAnimation = false)
    {
        ClassSingleton<PopupOrderManager>.Instance.Clear();

		if (_listPop.Count > 0)
		{
            // Reverse order runs the topmost popup's callback first.
            for (int i = _listPop.Count - 1; i >= 0; i--)
            {
                var popup = _listPop[i].goPopupBase.GetComponent<PopupBase>();

                if ( popup != null && popup.onCloseCallback != null)
                {
                    // The callback is cleared after firing so it runs only once here.
                    popup.onCloseCallback(popup);
                    popup.onCloseCallback = null;
                }

                Destroy( _listPop[i].goPopupBase );
                _listPop[i].iDepth = 0;
            }

            _listPop.Clear();
		}
	}

	/// <summary>
	/// Destroys everything without callbacks and without clearing the order queue; null entries are
	/// skipped.
	/// </summary>
	public void DestroyAllPopup()
	{
		foreach( PopupUnit unit in _listPop )
        {
			if( unit.goPopupBase != null )
            {
				Destroy( unit.goPopupBase );
			}

			unit.iDepth = 0;
		}

		_listPop.Clear();
	}

	/// <summary>
	/// Same as DestroyAllPopup but with DestroyImmediate, so the objects are gone before this
	/// returns.
	/// </summary>
	public void CloseAllPopupImmediate()
	{
		foreach( PopupUnit unit in _listPop )
		{
			if( unit.goPopupBase != null )
			{
				DestroyImmediate( unit.goPopupBase );
			}
			
			unit.iDepth = 0;
		}

		
		_listPop.Clear();
	}

	/// <summary>
	/// Closes without animation: unregisters, lowers the counter and destroys at once. A null or
	/// unregistered target does nothing.
	/// </summary>
	public void ImmediateClosePopup(PopupBase _target)
	{
		if (_target != null)
		{
			for (int i = 0; i < _listPop.Count; i++)
			{
				if (_listPop[i].goPopupBase == _target.gameObject)
				{
					GameObject goTarget = _listPop[i].goPopupBase;
					_listPop.Remove(_listPop[i]);
					--_iPanelCurrentNum;
					DestroyImmediate(goTarget);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Maps each Popup_Type to its prefab field. Mini-game and recommend-tournament types are
	/// routed to their helper lookups. NONE returns null silently; unmapped values log an error and
	/// return null.
	/// </summary>
	PopupBase _getRefPopupByType(Popup_Type __createType)
	{
		switch( __createType )
		{
		case Popup_Type. NONE				:return null;

		case Popup_Type. DAILYBONUS_POPUP	:return _dailyBonusPopup;

		case Popup_Type. NEWBIEBONUS_POPUP	:return _newbieBonusPopup;

		case Popup_Type. OLDBIEBONUS_POPUP	:return _oldbieBonusPopup;

		case Popup_Type. OPTION_POPUP		:return _optionPopup;

		case Popup_Type. REWARD_POPUP		:return _rewardPopup;

		case Popup_Type. STORECONFIRM_POPUP	:return _storeConfirm;

		case Popup_Type. STORE_POPUP		:return _storePopup;

		case Popup_Type. TUTORIAL_POPUP		:return _tutorialPopup;
			
		case Popup_Type. LOGIN_POPUP		:return _loginPopup;
		case Popup_Type. PROFILE_POPUP		:return _profilePopup;

		case Popup_Type. USERBOX_POPUP		:return _userBoxPopup;

		case Popup_Type. CHANGE_PASSWORD	:return _changePasswordPopup;

		case Popup_Type. CHANGE_EMAIL		:return _changeEmailPopup;

		case Popup_Type. FIRST_NICKNAME		:return _firstNickNamePopup;

		case Popup_Type. DAILYQUEST_POPUP_GAME	:return _dailyQuestPopupGame;
		case Popup_Type. DAILYQUEST_POPUP_LOBBY	:return _dailyQuestPopupLobby;

		case Popup_Type. QUEST_POPUP		:return _questPopup;

		case Popup_Type. INBOX_POPUP		:return _inboxPopup;
		case Popup_Type. SOCIAL_POPUP		:return _socialPopup;
			
		case Popup_Type. INVITE_POPUP		:return _invitePopup;
			
		case Popup_Type. SHOP_POPUP			:return _shopPopup;

		case Popup_Type. WELCOME_POPUP		:return _welcomPopup;
			
		case Popup_Type. CHEERUP_POPUP		:return _cheerupPopup;

		case Popup_Type. BONUS_BOOSTER_POPUP:return _bonusBoosterPopup;
			
		case Popup_Type. TOURNAMENT_TICKETLIST: return _ticketListPopup;
			
		case Popup_Type. SHOP_INGAME_POPUP:		return _shopInGamePopup;

		case Popup_Type. HANDHISTORY_POPUP:		return _handHistoryPopup;
		case Popup_Type. TOURNAMENT_REBUY:		return _tournamentRebuyPopup;

		case Popup_Type. TOURNAMENT_ADDON:		return _tournamentAddOnPopup;
		
		case Popup_Type. TOURNAMENT_REENTRY:	return _tournamentReEntryPopup;

		case Popup_Type. TOURNAMENT_DETAIL_INFO:	return _tournamentDetailInfoPopup;

		case Popup_Type. TOURNAMENT_RESULT:	return _tournamentResultPopup;

		case Popup_Type. TOURNAMENT_END:		return _tournamentEndPopup;

		case Popup_Type. REPORT_POPUP:			return _reportPopup;

		case Popup_Type. EVALUATION_POPUP:		return _evaluationPopup;

		case Popup_Type. OPEN_BANNER_POPUP:		return _openBannerPopup;

		case Popup_Type. ROYALHOLDEM_REWARD_POPUP:	return _royalHoldem_RewardPopup;

		case Popup_Type. BONUS_SPIN_POPUP:		return _bonusSpinPopup;

		case Popup_Type. RANKING_POPUP:		return _rankingPopup;
		
		case Popup_Type. FUNCTION_EXP_POPUP:		return _functionExpPopup;

		case Popup_Type. TUTORIAL_START_POPUP:		return _tutorialStartPopup;

		case Popup_Type.MINIGAME:
		case Popup_Type.MINIGAME_HELP_POPUP:
		case Popup_Type.MINIGAME_REWARD_POPUP:
			return GetRefPopupByTypeMiniGame(__createType);

		case Popup_Type.NEWBIEBONUS_REWARD_POPUP:		return _newbieBonus;
			
		case Popup_Type.OLDBIEBONUS_REWARD_POPUP:		return _oldbieBonus;

		case Popup_Type.BONUS_PACKAGE_POPUP:	return _bonusPackage;
		case Popup_Type.MONTHLY_ARENA_POPUP:	return _monthlyArena;
		case Popup_Type.MONTHLY_ARENA_RANKLIST:	return _monthlyArena_RankList;

			// 지참금
		case Popup_Type.TICKET_PRODUCTION_POPUP:	return _ticketProduction;
		case Popup_Type.TICKET_PRODUCTION_RESULT_POPUP:	return _ticketProductionReslut;
			// 지참금
			// 인게임 프로덕트 팝업
		case Popup_Type.PRODUCT_CONFIRM_POPUP:		return _productConfirmPopup;
			// 인게임 프로덕트 팝업
		case Popup_Type.TOURNA_BREAK_RANKING_POPUP:		return _tournaBreakRankingPopup;
			// 방 만들기
		case Popup_Type.MAKE_ROOM_POPUP: return _makeRoom;
		case Popup_Type.SECRETROOM_PASSWORD_POPUP:	return _secretRoom_Password;
		case Popup_Type.INGAME_BUYIN_POPUP: return _buyinPopup;		
			// 방 만들기
				// 금고
		case Popup_Type.GOLD_PROFILE_POPUP: return _goldprofilePopup;
		case Popup_Type.GOLD_USERBOX_POPUP: return _goldUserBoxPopup;
		case Popup_Type.SAFEBOX_POPUP:	return _safeBox;
		case Popup_Type.DAILYLOSS_CONFIG_POPUP:	return _dailyLoss_Config;
		case Popup_Type.DAILYLOSS_NOTICE_POPUP:	return _dailyLoss_Notice;
			// 골드 토너먼트
		case Popup_Type.GOLD_VOUCHERLIST_POPUP:	return _goldVoucherList;
		case Popup_Type.GOLD_TOURNAINFO_POPUP:	return _goldTournaInfo;
			// 골드 토너먼트
			// 퀵스타트
		case Popup_Type.GAME_QUICK_START_POPUP:	return _gameQuickStart;
			// 퀵스타트
		case Popup_Type.RECOMMEND_TOURNAMENT_POPUP:	return GetRefPopupByTypeLobby(__createType);

		//광고 팝업
		case Popup_Type.ADVERTISING_POPUP: return _advertisingPopup;
			
		case Popup_Type.REFERRAL_POPUP: return _referralPopup;
			
		default:
			{
				Debug.LogError(((__createType)) + " is wrong type.");
				return null;
			}
		}
	}
	
	/// <summary>
	/// Final step of a close, called directly for Popup_ActionType.None or as the iTween
	/// oncomplete. OnDestroyPopup runs first; a NestedPopupBase is only hidden, so its GameObject
	/// survives, while other popups are destroyed immediately.
	/// </summary>
	public void DestroyPopup( PopupBase target )
	{
		target.OnDestroyPopup();
		
		if( target is NestedPopupBase )
		{
			(target as NestedPopupBase).ImmediateHide();
			return;
		}
		else
		{
			DestroyImmediate( target.gameObject );
		}
	}
	
	/// <summary>
	/// Returns null when no popup of the type is open or it lacks component T, instead of throwing
	/// like CreatePopup&lt;T&gt;.
	/// </summary>
	public T GetSafePopupByType<T>( Popup_Type __type ) where T : PopupBase
	{
		PopupBase target = GetPopupByType( __type );
		
		if (target != null)
			return target.GetComponent<T>();

		return null;
	}

	/// <summary>
	/// Linear scan in ascending depth; returns the first popup whose popupType matches, or null.
	/// </summary>
	public PopupBase GetPopupByType( Popup_Type __type )
	{
		PopupBase popup = null;
		
		for( int i = 0; i < _listPop.Count; i ++ )
		{
			popup = _listPop[i].goPopupBase.GetComponent<PopupBase>();
			
			if( popup != null )
			{
				if( popup.popupType == __type )
				{
					return popup;
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Same scan as GetPopupByType but returns the _listPop entry, which CreatePopup uses to detect
	/// an open instance.
	/// </summary>
	public PopupUnit GetPopupUnitByType( Popup_Type __type )
	{
		PopupBase popup = null;
		
		for( int i = 0; i < _listPop.Count; i ++ )
		{
			popup = _listPop[i].goPopupBase.GetComponent<PopupBase>();
			
			if( popup != null )
			{
				if( popup.popupType == __type )
				{
					return _listPop[i];
				}
			}
		}
		
		return null;
	}

	/// <summary>
	/// Matches with is, so a subclass of T also counts; the lowest-depth match wins.
	/// </summary>
	public PopupBase GetPopupByClassType<T>() where T : PopupBase
	{
		PopupBase popup = null;
		
		for( int i = 0; i < _listPop.Count; i ++ )
		{
			popup = _listPop[i].goPopupBase.GetComponent<PopupBase>();
			
			if( popup != null )
			{
				if( popup is T )
				{
					return popup;
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Shows or hides the transparent blocker widget.
	/// </summary>
	public void SetActiveTranparentBlock( bool isActive )
	{
		_sprTranparentBlockBase.gameObject.SetActive( isActive );
	}
	#endregion Popup New Type

	/// <summary>
	/// Registers the popup, adds a curtain unless it implements IPopupOption_NonCurtain, re-anchors
	/// its container and starts the open animation. The default depth -1 lets AddPopupUnit pick
	/// counter + 1; CreatePopup passes the counter explicitly instead.
	/// </summary>
	public PopupBase AddPopup( PopupBase __clonePopup, int __iDepth = -1 )
	{
		AddPopupUnit( __iDepth, __clonePopup.gameObject );
		// The as cast gives null when the popup does not implement the interface.
		if( (__clonePopup as IPopupOption_NonCurtain) == null )
		{
			UIWidget curtain = Instantiate<UIWidget>( _refCourtain );
			Destroy( curtain.GetComponent<iTween>() );
			
			curtain.transform.parent = __clonePopup.transform;
			curtain.transform.position = Vector3.zero;
			curtain.transform.localScale = Vector3.one;
			// Same base depth as SetPopupCurtain, so the curtain sorts behind the popup's widgets.
			curtain.depth = CURTAIN_BASE_DEPTH ;
			
			// Anchored to widgetPopupRoot, not the popup, so this curtain spans the whole popup
			// root.
			curtain.leftAnchor.Set( widgetPopupRoot.transform, 0f, 0f);
			curtain.rightAnchor.Set( widgetPopupRoot.transform, 1f, 0f);
			curtain.bottomAnchor.Set( widgetPopupRoot.transform, 0f, 0f);
			curtain.topAnchor.Set( widgetPopupRoot.transform, 1f, 0f);
			
			curtain.gameObject.SetActive( true );
			
			// 커튼 알파값 클리어 할 경우가 있다면..
			if( (__clonePopup as IPopupOption_CurtainAlphaClear_OnAlways) != null
			   || ((__clonePopup as IPopupOption_CurtainAlphaClear_OnInGame) != null
				&&  GameManager.Instance.Stage == Define.eStage.STAGE_GAME ) )
			{
				// Black at alpha 1 of 255: practically invisible, yet not fully transparent. It
				// applies for popups with the Always option, or the InGame option while the stage
				// is STAGE_GAME.
				curtain.color = new Color32( 0, 0, 0, 1);
				// 커튼 누르면 꺼지는 기능 끄기
				curtain.GetComponent<UIButton>().tweenTarget = null;
			}
			// Stored so PopupCloseAction destroys it when the popup closes.
			__clonePopup._subCourtain = curtain;
		}
		
		// _container may be unassigned; Unity's bool check skips it then.
		if( __clonePopup._container )
		{
			// Refreshes the container's anchors after reparenting, before PopupOpenAction reads
			// its width and height for the move animations.
			__clonePopup._container.ResetAndUpdateAnchors();
		}
		
		PopupOpenAction( __clonePopup );
		return __clonePopup;
	}

	/// <summary>
	/// Only unregisters the first matching entry; it neither destroys the object nor changes the
	/// counter.
	/// </summary>
	public void RemovePopup( GameObject target )
	{
		for( int i = 0; i < _listPop.Count; i ++ )
		{
			if( _listPop[i].goPopupBase == target )
			{
				_listPop.Remove( _listPop[i] );
				return;
			}
		}
	}

    public void EvtStore_SetFreeRefill(long lRefillMoney, int iRemainCnt)
    {
    }

    // 팝업 오픈 배너 팝업 --------------------------------------------------------------------------------------------------------
    private int _iOpenBannerPopupPanelNum = 0;

    /// <summary>
    /// Shows a banner event at most once per day of the month, going by a PlayerPrefs key
    /// OpenBannerPopup_&lt;event&gt; that holds a day number. isBanner skips that check. This
    /// method only reads the key.
    /// </summary>
    public void AddOrderOpenBannerPopup(int iEventNum, string img, int iType, string url, bool isBanner, int __iSortNum)
    {
        string strPrefPath = string.Format("OpenBannerPopup_{0}",iEventNum);
        bool isSetPopup = false;
        if (PlayerPrefs.HasKey(strPrefPath))
        {
            // Only the day of the month is compared, so a stored 5 matches the 5th of any month.
            int currDay = DateTime.Today.Day;
            int prefDay = PlayerPrefs.GetInt(strPrefPath);
            if (prefDay != currDay)
            {
                isSetPopup = true;
            }
        }
        else
        {
            isSetPopup = true;
        }

        if (isSetPopup||isBanner)
        {
            var tempPopupOrder = ClassSingleton<PopupOrderManager>.Instance;
            // Queues the popup with PopupOrderManager at priority 1000 + __iSortNum. When it is
            // created, its panel depth becomes 261 plus a post-incremented counter, so successive
            // banners get 261, 262, and so on.
            tempPopupOrder.DoAddOrder(Popup_Type.OPEN_BANNER_POPUP, __popup =>
            {
                var _popup = __popup.GetComponent<UIPanel>();

                _popup.depth = 261 + _iOpenBannerPopupPanelNum++;

                var _openBanner = __popup as OpenBannerPopup;
                _openBanner.OnCreate(iEventNum, img, iType, url, isBanner);
            },1000 + __iSortNum);
        }
    }

    /// <summary>
    /// Destroys obj only if it appears in _listOpenBannerPopup; otherwise nothing happens.
    /// </summary>
    public void DestroyOpenBannerPopup(GameObject obj)
    {
        foreach (GameObject go in _listOpenBannerPopup)
        {
            if (obj == go)
            {
                Destroy(obj);
                return;
            }
        }
    }

    private List<GameObject> _listOpenBannerPopup = new List<GameObject>();
	
	#region Community Dictionary Item
    /// <summary>
    /// Maps ActionType to a map of ContentsSeq to Contents. It stays null until InitData runs, and
    /// so do the two dictionaries below.
    /// </summary>
    private Dictionary<string, Dictionary<int, string>> dic_BasicItem;
    private Dictionary<string, Dictionary<int, string>> dic_TableItem;
    private Dictionary<string, Dictionary<int, string>> dic_TourItem;

    /// <summary>
    /// Requests community items for the current language code. DownManager reports back by calling
    /// CBApiCommunityItems or CBApiFailCommunityItems by name on this GameObject, so renaming those
    /// methods breaks the callback.
    /// </summary>
    public void GetAPI_GetCommunityItems()
    {
        string strLanguage = Util.GetLanguageCode();

        string byteQueryData = string.Format("{0}={1}", "Language", strLanguage);
        String url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_CommunicationItems, byteQueryData);
        DownManager.Add(EDownManagerType.API, url, null, false, gameObject, "CBApiCommunityItems", "CBApiFailCommunityItems");
    }

	/// <summary>
	/// Imports the BasicItem, TableItem and TourItem arrays only when ReturnCode is 0; any other
	/// code goes to the failure handler, and an unparsable body returns silently.
	/// </summary>
	void CBApiCommunityItems(CDownManagerItem json)
    {
        JSONNode jsData = JSONNode.Parse(json.objDownloaded as string);

        if (jsData == null)
        {
            return;
        }

        int iReturnCode = jsData["ReturnCode"].AsInt;

        if (iReturnCode == 0)
        {
            JSONNode basicItem = jsData["BasicItem"];
            JSONNode tableItem = jsData["TableItem"];
            JSONNode tourItem = jsData["TourItem"];

            // Importing uses Dictionary.Add, so a repeated response that has an ActionType already
            // present throws ArgumentException unless InitData recreated the dictionaries first.
            importItemToDictionary(basicItem, dic_BasicItem);
            importItemToDictionary(tableItem, dic_TableItem);
            importItemToDictionary(tourItem, dic_TourItem);
        }
        else
        {
            CBApiFailCommunityItems();
            return;
        }
    }

    void CBApiFailCommunityItems()
    {
    }

    /// <summary>
    /// Gives each category a fresh empty dictionary, discarding earlier contents.
    /// </summary>
    private void initCommunityDictionary()
    {
        dic_BasicItem = null;
        dic_TableItem = null;
        dic_TourItem = null;

        dic_BasicItem = new Dictionary<string, Dictionary<int, string>>();
        dic_TableItem = new Dictionary<string, Dictionary<int, string>>();
        dic_TourItem = new Dictionary<string, Dictionary<int, string>>();
    }

    /// <summary>
    /// Groups consecutive rows by ActionType: rows (A,1,x), (A,2,y), (B,3,z) give A → {1:x, 2:y}
    /// and B → {3:z}. A type that comes back later, as in A, B, A, throws on the second Add of A.
    /// Leading rows with an empty ActionType merge into the next group. An empty node adds nothing.
    /// </summary>
    private void importItemToDictionary(JSONNode node, Dictionary<string, Dictionary<int, string>> targetDic)
    {
        string strActionType = "";
        Dictionary<int, string> dicTemp = new Dictionary<int, string>();

        for (int i = 0; i < node.Count; i++)
        {
            if (!strActionType.Equals(node[i]["ActionType"].Value))
            {
                // Stores the finished group before starting the next; the empty-string guard skips
                // the group opened before the first row.
                if (dicTemp.Count != 0 && !strActionType.Equals(""))
                {
                    targetDic.Add(strActionType, dicTemp);
                    dicTemp = new Dictionary<int, string>();
                }

                strActionType = node[i]["ActionType"].Value;
            }

            // A repeated ContentsSeq within one group throws ArgumentException.
            dicTemp.Add(node[i]["ContentsSeq"].AsInt, node[i]["Contents"].Value);

            // The loop has no trailing flush, so the last group is stored when the final row is
            // reached.
            if (i == node.Count - 1)
            {
                targetDic.Add(strActionType, dicTemp);
            }

        }
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy; it is null before InitData.
    /// </summary>
    public Dictionary<string, Dictionary<int, string>> getDic_BasicItem()
    {
        return dic_BasicItem;
    }

    public Dictionary<string, Dictionary<int, string>> getDic_TableItem()
    {
        return dic_TableItem;
    }

    public Dictionary<string, Dictionary<int, string>> getDic_TourItem()
    {
        return dic_TourItem;
    }

    /// <summary>
    /// Takes the text up to the first '&gt;' and accepts only the form &lt;n~&gt;; "&lt;12~&gt; hi"
    /// looks up 12. Anything else, including a non-numeric n, returns "".
    /// </summary>
    public string GetCommunityItemName(string msg)
    {
        string strTempFileName = msg;
        strTempFileName = strTempFileName.Trim();

        // item<0>
        if (strTempFileName.IndexOf('>') > 0)
        {
            // Keeps text up to and including the first '>', so "<12~> hi" becomes "<12~>"; if '>'
            // is missing or at index 0 the text is left unchanged.
            strTempFileName = strTempFileName.Substring(0, strTempFileName.IndexOf('>') + 1);
        }

        // Accepts only text that now ends at its first '>' and looks like <...~>; for "<12~>" the
        // length is 5 and the '>' index is 4, so 5 <= 5 passes.
        if (strTempFileName.Length <= strTempFileName.IndexOf('>') + 1 && strTempFileName.Trim().StartsWith("<") && strTempFileName.Trim().EndsWith("~>"))
        {
            // Trim removes any run of these characters from both ends, so "<12~>" and "<<12~~>"
            // both become "12".
            strTempFileName = strTempFileName.Trim(new char[] { '<', '~', '>' });

            int iStrTempFileName;
            // Negative numbers such as "<-3~>" parse and are looked up too.
            if (!int.TryParse(strTempFileName, out iStrTempFileName))
                return "";

            // Gives "" when no category holds the number.
            strTempFileName = SearchCommunityItem(iStrTempFileName);

            return strTempFileName;
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Searches the Basic, then Table, then Tour items and returns the first Contents whose
    /// ContentsSeq equals index, so Basic wins when a number exists in more than one. Before
    /// InitData the dictionaries are null and the foreach throws NullReferenceException.
    /// </summary>
    private string SearchCommunityItem(int index)
    {
        foreach (KeyValuePair<string, Dictionary<int, string>> item in getDic_BasicItem())
        {
            foreach (KeyValuePair<int, string> item2 in item.Value)
            {
                if (index == item2.Key)
                {
                    return item2.Value;
                }
            }
        }

        foreach (KeyValuePair<string, Dictionary<int, string>> item in getDic_TableItem())
        {
            foreach (KeyValuePair<int, string> item2 in item.Value)
            {
                if (index == item2.Key)
                {
                    return item2.Value;
                }
            }
        }

        foreach (KeyValuePair<string, Dictionary<int, string>> item in getDic_TourItem())
        {
            foreach (KeyValuePair<int, string> item2 in item.Value)
            {
                if (index == item2.Key)
                {
                    return item2.Value;
                }
            }
        }
        return "";
    }
    #endregion Community Dictionary Item
    
    #region Front Effect
    /// <summary>
    /// Bit mask of Define.eSNOW_EFFECT flags; each change goes through SnowEffect_Update.
    /// </summary>
    public int  _bitFrontEffectBit = 0;
    public void SnowEffect_AddBit( Define.eSNOW_EFFECT eBit )
    {
        // OR sets the flag; setting one that is already set changes nothing.
        _bitFrontEffectBit |= (int)eBit;
        SnowEffect_Update ();
    }
    
    public void SnowEffect_DelBit( Define.eSNOW_EFFECT eBit )
    {
        // AND with the complement clears just this flag.
        _bitFrontEffectBit &= ~(int)eBit;
        SnowEffect_Update ();
    }
    
    public void SnowEffect_ClearBit()
    {
        // Masking with 0xf0 keeps only bits 4 to 7 and clears everything else, including bits
        // above 7: 0x1F3 becomes 0xF0.
        _bitFrontEffectBit &= 0xf0;
        SnowEffect_Update();
    }
    
    private void SnowEffect_Update()
    {
    }
    
    ParticleSystem          _psEffect;
    
    void OnEffect()
    {
        _psEffect.Play();
    }
    void OffEffect()
    {
        _psEffect.Stop();
    }
    #endregion Front Effect
}
