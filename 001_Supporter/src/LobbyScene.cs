/*
 * Runs the poker lobby scene. It builds a chip view and a gold view from child prefabs and moves
 * the shared profile, notice and submenu widgets to whichever view is active. It also routes each
 * lobby server reply through OnPacket to an OnResponse overload. Most screens follow a
 * request-then-callback pattern: a tab handler sends a packet and stores a one-shot Action, and
 * the matching reply handler calls it and usually clears it. Start fixes the setup order
 * (controllers, then profile, then views) and queues first-entry popups through PopupOrderManager,
 * where each check reports its order kind whether or not it queued a popup. Shared state lives in
 * LobbyManager, GlobalData and DataHelper stores, which the reply handlers fill and the views
 * read.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using EventDefine;

public class LobbyScene : ChildPrefabSystem, IEscapeKey
{
	/// <summary>
	/// Tutorial entries keyed by name. InitDataTutorial fills it, and GetForce, GetPlayerText and
	/// InitSetForce index it directly, so those calls need InitDataTutorial to have run first, as
	/// Start does.
	/// </summary>
	private Dictionary<string, DataTutorial> _dicDataTutorial;
	/// <summary>
	/// Built lazily by GetFunctionExplainController from child prefab slot 4 of the chip
	/// ViewManager, then reused for every later explain call.
	/// </summary>
	private FunctionExplainController fec;
	/// <summary>
	/// Built lazily by GetGoldExplainController from child prefab slot 4 of the gold ViewManager,
	/// mirroring fec.
	/// </summary>
	private GoldExplainController gec;

	/// <summary>
	/// Prefab for the rolling notice banner. AddRegistNotice instantiates it once, on the first
	/// notice, and ChangeParentNotice moves that single instance between views.
	/// </summary>
	[SerializeField] GameObject						_resNoticeLobby;
	NoticeRolling									_NoticeRolling;
	/// <summary>
	/// Submenu prefab. AddCreateSubmenu spawns one instance at Define.NO_POSITION, and later calls
	/// reuse that instance instead of spawning another.
	/// </summary>
	[SerializeField] GameObject						_refSubMenu;
	private SubMenu                                 _SubMenu;
	/// <summary>
	/// Profile panel prefab. AddCreateProfileInfo or UpdateMoney creates its only instance;
	/// SetGold, SetNickName and the other setters assume it already exists.
	/// </summary>
	[SerializeField] GameObject						_refProfileInfo;
	private ProfileInfo                             _ProfileInfo;
	[SerializeField] List<TableOption>              _listOption = new List<TableOption>();
	public Dictionary<uint, UIListItem>             _listChannel = new Dictionary<uint, UIListItem>();
	/// <summary>
	/// Controllers of the gold view, taken from the gold ViewManager in InitGoldController.
	/// GetGoldController looks types up in this list, so it must be filled before any gold
	/// controller is requested.
	/// </summary>
	List < ControllerBase >							_ListGoldControllers;
	/// <summary>
	/// ViewManager of child prefab slot 1. Its GameObject's active state is what OnOffGoldView
	/// toggles and what the profile replies test to tell which view is showing.
	/// </summary>
	ViewManager										_GoldViewManager;
	/// <summary>
	/// Fired by the table-option list reply for the current gold SI number. It sends the queued
	/// table-list requests, and is nulled once the last table-list reply arrives.
	/// </summary>
	Action                                          CallBack_MTableListRes_Gold;
	/// <summary>
	/// Fired by each matching LMSC_TableList reply (and by the last tournament-list chunk in the
	/// gold view). The handlers stored here count replies down and null themselves when finished.
	/// </summary>
	Action                                          CallBack_GameTable_Gold;
	/// <summary>
	/// One-shot hook for LMSC_RoomListRes: it is called with the reply's table number and seat
	/// count and then set to null, so each assignment serves exactly one reply.
	/// </summary>
	public Action<ushort, int>                      CallBack_Select_Item_Refresh;
	/// <summary>
	/// When set, the next LMSC_RoomListRes is used only to report whether the table is new
	/// (bSendAll not 255). The hook is then cleared and the user list is left alone.
	/// </summary>
	public Action<bool>                             CallBack_Check_Table;
	/// <summary>
	/// Buffer reused across room-list replies: it is created on the first reply and cleared on
	/// later ones, so the gold view always receives a fresh list of seated users.
	/// </summary>
	private List<CGoldUserInfo>                     _ResponseUserInfo;
	[HideInInspector] public string ApiQuery = "";

	/// <summary>
	/// Per-reply counters for the recommend cycle. Add_ raises a key when a request goes out,
	/// Update_ lowers it when the reply comes, and IsAllRespose treats the cycle as complete when
	/// every counter is at or below zero.
	/// </summary>
	private Dictionary<string, int>                 checkRecommendResponses;
	/// <summary>
	/// Recommended chip table. DelegateRecommend clears it and SetRecommendHoldem refills it, so it
	/// stays null when neither channel search finds a table.
	/// </summary>
	[SerializeField] private TableOption			_RecommendHoldemInfo;
	/// <summary>
	/// Recommended arena table; only set when the monthly arena is active and its stored table
	/// option is found.
	/// </summary>
	[SerializeField] private TableOption            _RecommendSpecialInfo;
	/// <summary>
	/// Recommended tournament, copied from the stored TournamentList by SetRecommendTournament.
	/// </summary>
	[SerializeField] private TournamentInfo			_RecommendTournamentInfo;

	/// <summary>
	/// Both flags must be true before ApiCheckGameVersion or MiniGame_CheckGainItem go ahead on the
	/// second lobby entry. The length comes from the static MAX_POPUP_CHECK; static fields are set
	/// before any instance exists, so the array holds 2 flags even though that field is declared
	/// below.
	/// </summary>
	private bool[]                                  m_IsCheckPoup = new bool[MAX_POPUP_CHECK];//m_IsCheckPoup[0]:예약보너스 m_IsCheckPoup[1]:웰컴킷
	public static byte								MAX_POPUP_CHECK = 2;

	/// <summary>
	/// Non-null while a recommend cycle is waiting for its replies; SetRecommend refuses to start a
	/// new cycle until DelegateRecommend clears it.
	/// </summary>
	Action                                          CallBackRecommend;

	/// <summary>
	/// User number remembered between the statistics request and the profile request that follows
	/// its reply.
	/// </summary>
	int												_iUserProfileUserNo;
	/// <summary>
	/// Statistics reply kept so the later LMSC_UserProfileRes can fill the profile or user-box
	/// popup with it.
	/// </summary>
	LMSC_AllGameStatisticsRes						_packet_AllGameSatisticsRes;
	public ProcessLobby _goProcess;

	// Eff
	public GameObject								goMainCamera;

	protected Texture2D								lastResponseTexture;
	protected string								lastResponse = "";

	private List<ControllerBase>					listControllers;
	private ViewManager								viewManager;

	/// <summary>
	/// Decides how the league ranking reply is shown. The shown code sets FIRST_OPEN or NONE from
	/// CheckRanking's API result, and the reply handler also branches on TOP_CLICK_OPEN and
	/// PROFILE_POPUP_OPEN.
	/// </summary>
	public eRANKING_OPEN_STATE						_curRankingStatus = eRANKING_OPEN_STATE.NONE;
	/// <summary>
	/// Both times start at the Unix epoch and are rebuilt from the ranking reply's tEndDate each
	/// time LMSC_LeagueRankingInfoRes arrives.
	/// </summary>
	private DateTime								seasonStartTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
	private DateTime								startTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);

	/// <summary>
	/// Which path opened the ranking; the underlying values 0 to 3 are only compared, never stored.
	/// </summary>
	public enum eRANKING_OPEN_STATE
	{
		FIRST_OPEN = 0,
		TOP_CLICK_OPEN = 1,
		PROFILE_POPUP_OPEN = 2,
		NONE = 3,
	}

	#region Tutorial

	/// <summary>
	/// Pairs a PlayerPrefs key with a force flag. The flag decides whether SetPlayerPref and
	/// SetPlayerPrefGold may write that key.
	/// </summary>
	private class DataTutorial
	{
		private string PlayerPrefKey;
		private bool isForce;

		public DataTutorial(string PlayerPrefKey, bool isForce = false)
		{
			this.PlayerPrefKey = PlayerPrefKey;
			this.isForce = isForce;
		}

		public void SetTrueForce()
		{
			isForce = true;
		}

		public void SetFalseForce()
		{
			isForce = false;
		}

		public bool GetForce()
		{
			return isForce;
		}

		public string GetPlayerPrefKey()
		{
			return PlayerPrefKey;
		}
	}

	/// <summary>
	/// Builds the table only once; later calls keep the existing entries and their force flags.
	/// Each entry's PlayerPrefs key equals its dictionary key, so a lookup returns the same string
	/// it was given.
	/// </summary>
	public void InitDataTutorial()
	{
		if (_dicDataTutorial == null)
		{
			_dicDataTutorial = new Dictionary<string, DataTutorial>()
			{
				{ "TUTORIAL_LOBBY", new DataTutorial("TUTORIAL_LOBBY") },
				{ "TUTORIAL_TOURNAMENT", new DataTutorial("TUTORIAL_TOURNAMENT") },
				{ "TUTORIAL_SITANDGO", new DataTutorial("TUTORIAL_SITANDGO") },

				{ "IS_TUTORIALPOPUP_START", new DataTutorial("IS_TUTORIALPOPUP_START") },
				{ "IS_TUTORIALPOPUP_START_OMAHA", new DataTutorial("IS_TUTORIALPOPUP_START_OMAHA") },

				{ "TUTORIAL_LOBBY_GOLD", new DataTutorial("TUTORIAL_LOBBY_GOLD") },
				{ "TUTORIAL_CREATE_TABLE", new DataTutorial("TUTORIAL_CREATE_TABLE") },
			};
		}
	}

	/// <summary>
	/// Raises the force flag on every entry. Start calls this straight after InitDataTutorial, so
	/// by default SetPlayerPref writes nothing for any known key.
	/// </summary>
	public void InitSetForceAll()
	{
		foreach (KeyValuePair<string, DataTutorial> kv in _dicDataTutorial)
		{
			kv.Value.SetTrueForce();
		}
	}

	/// <summary>
	/// Unknown keys are ignored rather than added.
	/// </summary>
	public void InitSetForce(string key)
	{
		if (_dicDataTutorial.ContainsKey(key))
		{
			_dicDataTutorial[key].SetTrueForce();
		}
	}

	/// <summary>
	/// Raises the force flag only for the create-table tutorial.
	/// </summary>
	public void InitSelectSetForce()
	{
		InitSetForce("TUTORIAL_CREATE_TABLE");
	}

	/// <summary>
	/// Keys not in the table count as forced (true), so SetPlayerPref leaves PlayerPrefs untouched
	/// for them.
	/// </summary>
	public bool GetForce(string key)
	{
		if (!_dicDataTutorial.ContainsKey(key)) return true;

		return _dicDataTutorial[key].GetForce();
	}

	/// <summary>
	/// Returns the stored PlayerPrefs key, or the argument itself when the key is absent, so
	/// callers always get a usable key.
	/// </summary>
	public string GetPlayerText(string key)
	{
		if (_dicDataTutorial.ContainsKey(key))
		{
			return _dicDataTutorial[key].GetPlayerPrefKey();
		}
		return key;
	}

	/// <summary>
	/// Maps an explain mode to its PlayerPrefs key. QUICK_PLAY_SETTING's key is not in the table
	/// and comes back unchanged from GetPlayerText; any other unlisted mode falls back to its enum
	/// name.
	/// </summary>
	private string GetPlayerPref(FunctionExplainController.MODE __mode)
	{
		switch (__mode)
		{
		case FunctionExplainController.MODE.LOBBY: return GetPlayerText("TUTORIAL_LOBBY");
		case FunctionExplainController.MODE.TOURNAMENT: return GetPlayerText("TUTORIAL_TOURNAMENT");
		case FunctionExplainController.MODE.SIT_AND_GO: return GetPlayerText("TUTORIAL_SITANDGO");
		
		// Pop and Explain
		case FunctionExplainController.MODE.HOLDEM: return GetPlayerText("IS_TUTORIALPOPUP_START");
		case FunctionExplainController.MODE.OMAHA: return GetPlayerText("IS_TUTORIALPOPUP_START_OMAHA");

		case FunctionExplainController.MODE.QUICK_PLAY_SETTING: return GetPlayerText("TUTORIAL_QUICK_PLAY_SETTING");
		}
		return __mode.ToString();
	}

	/// <summary>
	/// Same mapping for the gold explain modes; unlisted modes use the enum name as the key.
	/// </summary>
	private string GetPlayerPrefGold(GoldExplainController.MODE __mode)
	{
		switch (__mode)
		{
		case GoldExplainController.MODE.LOBBY_GOLD: return GetPlayerText("TUTORIAL_LOBBY_GOLD");
		case GoldExplainController.MODE.CREATE_TABLE: return GetPlayerText("TUTORIAL_CREATE_TABLE");
		}
		return __mode.ToString();
	}

	/// <summary>
	/// Instantiates slot 4's prefab under its stored parent on first use and records the instance
	/// in the model, so later calls return the cached controller.
	/// </summary>
	private FunctionExplainController GetFunctionExplainController()
	{
		if (null == fec)
		{
			GameObject hidden = viewManager.listChildPrefabModel[4].refPrefab;
			Transform parent = viewManager.listChildPrefabModel[4].trsParent;
			viewManager.listChildPrefabModel[4].prefabInstance = Instantiate(hidden, parent);

			fec = viewManager.listChildPrefabModel[4].prefabInstance.GetComponentInChildren<FunctionExplainController>();
		}
		return fec;
	}

	/// <summary>
	/// Shows the game-start tutorial popup only the first time for a mode's key. The key is written
	/// before the popup opens, so it never shows twice.
	/// </summary>
	private void Start_TutorialPopup(FunctionExplainController.MODE __mode)
	{
		if (!GlobalDefine._isUseTutorial) return;

		string modePref = GetPlayerPref(__mode);

		if (!PlayerPrefs.HasKey(modePref))
		{
			PlayerPrefs.SetString(modePref, "TRUE");

			TutorialStartPopup T_Popup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TUTORIAL_START_POPUP, PopupManager.Popup_ActionType.ScaleAction) as TutorialStartPopup;

			// Defaults to HOLDEM, so any mode other than OMAHA opens the Hold'em start popup.
			TutorialPopup.MODE t_Mode = TutorialPopup.MODE.HOLDEM;
			if (__mode == FunctionExplainController.MODE.HOLDEM)
			{
				t_Mode = TutorialPopup.MODE.HOLDEM;
			}
			else if (__mode == FunctionExplainController.MODE.OMAHA)
			{
				t_Mode = TutorialPopup.MODE.OMAHA;
			}

			T_Popup.SetCurMode(t_Mode);
		}
	}

	/// <summary>
	/// With isCheck false the explain is always shown. Otherwise it is shown only when the mode's
	/// PlayerPrefs key is missing, and the key is written first so it appears once per install.
	/// </summary>
	public void Start_FunctionExplain(FunctionExplainController.MODE __mode, bool isCheck = true)
	{
		if (!GlobalDefine._isUseTutorial) return;

		if (!isCheck)
		{
			GetFunctionExplainController().Start_FunctionExplain(__mode);
		}
		else
		{
			string modePref = GetPlayerPref(__mode);

			if (!PlayerPrefs.HasKey(modePref))
			{
				PlayerPrefs.SetString(modePref, "TRUE");
				GetFunctionExplainController().Start_FunctionExplain(__mode);
			}
		}
	}

	/// <summary>
	/// Both explain entry points go through GetFunctionExplainController, so cancelling can create
	/// the controller if nothing created it yet.
	/// </summary>
	public void Start_CancelExplain()
	{
		if (!GlobalDefine._isUseTutorial) return;

		GetFunctionExplainController().Active_CancelExplain();
	}

	/// <summary>
	/// Writes the mode's key only when that entry's force flag is false. Because Start forces every
	/// entry and unknown keys read as forced, nothing is written unless some caller lowers a flag.
	/// </summary>
	public void SetPlayerPref(FunctionExplainController.MODE __mode)
	{
		string modePref = GetPlayerPref(__mode);
		if (!GetForce(modePref))
		{
			PlayerPrefs.SetString(modePref, "TRUE");
		}
	}

	/// <summary>
	/// Gold counterpart of GetFunctionExplainController, using slot 4 of the gold ViewManager.
	/// </summary>
	private GoldExplainController GetGoldExplainController()
	{
		if (null == gec)
		{
			GameObject hidden = _GoldViewManager.listChildPrefabModel[4].refPrefab;
			Transform parent = _GoldViewManager.listChildPrefabModel[4].trsParent;
			_GoldViewManager.listChildPrefabModel[4].prefabInstance = Instantiate(hidden, parent);

			gec = _GoldViewManager.listChildPrefabModel[4].prefabInstance.GetComponentInChildren<GoldExplainController>();
		}
		return gec;
	}

	/// <summary>
	/// Same show-once rule as Start_FunctionExplain, but keyed through GetPlayerPrefGold and run on
	/// the gold explain controller.
	/// </summary>
	public void Start_GoldExplain(GoldExplainController.MODE __mode, bool isCheck = true)
	{
		if (!GlobalDefine._isUseTutorial) return;

		if (!isCheck)
		{
			GetGoldExplainController().Start_FunctionExplain(__mode);
		}
		else
		{
			string modePref = GetPlayerPrefGold(__mode);

			if (!PlayerPrefs.HasKey(modePref))
			{
				PlayerPrefs.SetString(modePref, "TRUE");
				GetGoldExplainController().Start_FunctionExplain(__mode);
			}
		}
	}

	public void Start_CancelExplainGold()
	{
		if (!GlobalDefine._isUseTutorial) return;

		GetGoldExplainController().Active_CancelExplainGold();
	}

	/// <summary>
	/// Gold counterpart of SetPlayerPref, with the same force-flag rule.
	/// </summary>
	public void SetPlayerPrefGold(GoldExplainController.MODE __mode)
	{
		string modePref = GetPlayerPrefGold(__mode);
		if (!GetForce(modePref))
		{
			PlayerPrefs.SetString(modePref, "TRUE");
		}
	}
	#endregion
	/// <summary>
	/// 1. 최조 Lobby Start. 물리적 초기화 가능한 곳.
	/// </summary>
	protected override void Awake()
	{
		// The join counter rises once per lobby scene instance; the popup checks later test it for
		// 2 and for above 2. Clearing the event-game flag makes the first LMSC_EventGameNoticeRes
		// of this entry queue its reward popup instead of showing it at once.
		base.Awake();

		LobbyManager.Instance.iLobbyJoinCount++;
		LobbyManager.Instance.isEventGamePacketReceived = false;	// 이벤트 게임을 수신받았는지
	}
	
	private void InitOnOffView()
	{
        // Shows exactly one view for the current state; if the state is neither CHIP nor GOLD both
        // stay as their init calls left them (off).
        if (LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.CHIP)
        {
            OnOffView(true);
            OnOffGoldView(false);
        }
        else if (LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.GOLD)
        {
            OnOffView(false);
            OnOffGoldView(true);
        }

        // The submenu is created here, after the views, because its parent comes from the active
        // view's top controller.
        AddCreateSubmenu();
	}

	private void InitSetUserState()
	{
		// Fills the profile panel from the login info, so it must run after InitProfile has
		// created the panel.
		SetUserState(GlobalData.GetDBLoginInfo());
	}
	
	private void InitProfile()
	{
		AddCreateProfileInfo();
	}
	
	//notice
	private void AddRegistNotice(byte __bType, string __strNotice)
	{
		//Audio
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_NOTICE, 0);
        // Creates the rolling notice on the first notice only; if no prefab is assigned the notice
        // text is dropped.
        if (null != _resNoticeLobby && null == _NoticeRolling)
        {
			_NoticeRolling = Instantiate(_resNoticeLobby).GetComponent<NoticeRolling>();
			ChangeParentNotice();
		}

		if (null != _NoticeRolling) _NoticeRolling.RegistNotice(__bType, __strNotice);
	}

	/// <summary>
	/// Setting transform.parent keeps the world position, so local position and scale are reset
	/// afterwards to sit exactly at the new anchor.
	/// </summary>
	private void ChangeParentNotice()
	{
		if (LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.CHIP)
		{
			if (null != _NoticeRolling)
			{
				_NoticeRolling.transform.parent = GetController<TopController>().GetNoticeParent();
				_NoticeRolling.transform.localPosition = Vector3.zero;
				_NoticeRolling.transform.localScale = Vector3.one;
			}
		}
		else if (LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.GOLD)
		{
			if (null != _NoticeRolling)
			{
				_NoticeRolling.transform.parent = GetGoldController<GoldTopController>().GetNoticeParent();
				_NoticeRolling.transform.localPosition = Vector3.zero;
				_NoticeRolling.transform.localScale = Vector3.one;
			}
		}
	}

    public bool IS_NEWBIE { get; set; }

	//SUBMENU
	public SubMenu									GetSubMenu()
	{
		return _SubMenu;
	}

	private void AddCreateSubmenu()
	{
        // Creates the submenu once; InitReference still runs on every call so the instance always
        // points at this scene.
        if (null != _refSubMenu && null == _SubMenu)
        {
			_SubMenu = Instantiate(_refSubMenu, Define.NO_POSITION, Quaternion.identity).GetComponent<SubMenu>();
		}
		_SubMenu.InitReference(this);

		ChangeParentSubmenu();
	}

	/// <summary>
	/// Picks the submenu anchor from the active view's top controller; when the view state is
	/// neither value the parent stays unchanged.
	/// </summary>
	public void ChangeParentSubmenu()
	{
		Transform trsParent = null;
		if (LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.CHIP)
		{
			trsParent = GetController<TopController>().GetSubmenuParent();
		}
		else if (LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.GOLD)
		{
			trsParent = GetGoldController<GoldTopController>().GetSubmenuParent();
		}

        if (null != trsParent)
        {
			_SubMenu.ChangeParent(trsParent);
		}
	}

	public void OnOffGroup_SubMenu()
	{
		_SubMenu.OnOffGroup_SubMenu();
	}

	/// <summary>
	/// Updates the quest dot, then recomputes the combined red dot from the submenu's current
	/// states.
	/// </summary>
	public void OnOffQuestRedDot(bool b)
	{
		_SubMenu.OnOffQuestRedDot(b);
		RefreshRedDot();
	}

	public void OnOffInboxRedDot(bool b)
	{
		_SubMenu.OnOffInboxRedDot(b);
		RefreshRedDot();
	}

	public void RefreshRedDot()
	{
		_SubMenu.RefreshRedDot();
	}

	//PROFILE
	//profile info
	public ProfileInfo GetProfileInfo()
	{
		return _ProfileInfo;
	}

	private void AddCreateProfileInfo()
	{
        // Created once; later calls only re-parent the existing panel.
        if (null != _refProfileInfo && null == _ProfileInfo)
        {
			_ProfileInfo = Instantiate(_refProfileInfo, Define.NO_POSITION, Quaternion.identity).GetComponent<ProfileInfo>();
		}

		ChangeParentProfileInfo();
	}
	
	/// <summary>
	/// Moves the profile panel under the active view's top controller so one instance serves both
	/// views.
	/// </summary>
	public void ChangeParentProfileInfo()
	{
		Transform trsParent = null;
		if (LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.CHIP)
		{
			trsParent = GetController<TopController>().GetProfileParent();
		}
		else if (LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.GOLD)
		{
			trsParent = GetGoldController<GoldTopController>().GetProfileParent();
		}

		if (null != trsParent)
		{
			_ProfileInfo.ChangeParent(trsParent);
		}
	}

	/// <summary>
	/// Shows total account plus play money as one figure; for example 1,000 account and 250 play
	/// money display 1,250. Portrait, name, level and grade come from GlobalData's login info
	/// rather than the argument.
	/// </summary>
	public void SetUserState(MS_DBLoginInfo loginInfo)
	{
		SetGold(loginInfo.n64TotalAccount + loginInfo.n64TotalPlayMoney);

		SetProfileImage(GlobalData.GetDBLoginInfo().nUserNo);
		SetNickName(GlobalData.GetDBLoginInfo().osNickName);
		SetLevel(GlobalData.GetDBLoginInfo().bUserLevel);
		SetGrade(GlobalData.GetDBLoginInfo().bUserLevel);
	}

	/// <summary>
	/// Unlike SetGold, creates the profile panel if it is missing, so money can be pushed before
	/// InitProfile has run.
	/// </summary>
	public void UpdateMoney(long _lChipValue)
	{
        if (null != _refProfileInfo && null == _ProfileInfo)
        {
			_ProfileInfo = Instantiate(_refProfileInfo, Define.NO_POSITION, Quaternion.identity).GetComponent<ProfileInfo>();
		}
		
		_ProfileInfo.SetChip(_lChipValue);		
	}

	/// <summary>
	/// Assumes the profile panel exists; it does not create one.
	/// </summary>
	public void SetGold(long _lChipValue)
	{
		//Main
		_ProfileInfo.SetChip(_lChipValue);
	}
	
	public void SetProfileImage(int __iUSN)
	{
		//Main
		_ProfileInfo.SetProfileImage(__iUSN);
	}
	
	public void SetNickName(string __strNickName)
	{
		//Main
		_ProfileInfo.SetNickName(__strNickName);
	}
	
	/// <summary>
	/// Level and grade are both derived from the same level byte.
	/// </summary>
	public void UpdateLevel(byte __bUserLevel)
	{
		SetLevel(__bUserLevel);
		SetGrade(__bUserLevel);
	}

	/// <summary>
	/// Formats the byte as a label, so level 7 shows "LV.7".
	/// </summary>
	public void SetLevel(byte _strLevel)
	{
		//Main
		_ProfileInfo.SetLevel(string.Format("LV.{0}", _strLevel));

	}
	
	public void SetGrade(byte _bUserLevel)
	{
		//Main
		_ProfileInfo.SetGrade(_bUserLevel);		
	}

	public void EffectFreeGold_GoldViewTop(long tmpAccountGold)
	{
		_ProfileInfo.EffectFreeGold_ProfileInfo(tmpAccountGold);
	}

	/// <summary>
	/// Clears both popup-check flags so the next login starts the version-check gate from scratch.
	/// </summary>
	public void InitLogOut()
	{
		for (int i = 0; i < m_IsCheckPoup.Length; i++)
		{
			m_IsCheckPoup[i] = false;
		}
	}
	/// <summary>
	/// Marks which first-entry popup check finished; other order kinds leave the flags untouched.
	/// </summary>
	private void RefreshCheckPopup(PopupOrderManager.E_ORDER_KIND orderKind)
	{
		switch (orderKind)
		{
			case PopupOrderManager.E_ORDER_KIND.BONUS_BOOSTER:
				m_IsCheckPoup[0] = true; break;
			case PopupOrderManager.E_ORDER_KIND.STARTER_PACK:
				m_IsCheckPoup[1] = true; break;
		}
	}

	/// <summary>
	/// Runs the version check only when both popup checks have finished.
	/// </summary>
	public void ApiCheckPopup()
	{
		if (m_IsCheckPoup[0] && m_IsCheckPoup[1])           ApiCheckGameVersion();
	}

	//우선순위 High : Maintenance(Popup) / Update(index.html)
	//우선순위 low : BonusBooster(Popup) / WelcomPack(Popup)
	private void ApiCheckGameVersion()
	{
        // Runs the version check once both popup checks are done, or unconditionally from the
        // third lobby entry on. With a join count of 1 neither condition holds, so Start's call
        // does nothing.
        if ((m_IsCheckPoup[0] && m_IsCheckPoup[1]) || LobbyManager.Instance.iLobbyJoinCount > 2)
		{
			string strLanguageCode = Util.GetLanguageCode();
			// Tracking values are URL-escaped because they are free text; version, site key and
			// platform are numbers and go in as-is.
			string strUrl = Util.GetMakeString(GlobalDefine.szApiUrl
				, "/api/notice/calriviaInitializeInfo_v3.asp?" + "clientVersion="
				, GlobalDefine.iBundleVersion.ToString()
				, "&"
				, "langType="
				, strLanguageCode
				, "&"
				, "siteKey="
				, GlobalDefine.iSiteKey.ToString()
				, "&"
				, "MediaSource="
				, WWW.EscapeURL(TrackingManager.Instance.MediaSource)
				, "&"
				, "Campaign="
				, WWW.EscapeURL(TrackingManager.Instance.Campaign)
				, "&"
				, "AdSet="
				, WWW.EscapeURL(TrackingManager.Instance.AdSet)
				, "&"
				, "Platform="
				, GlobalDefine.iPlatform.ToString()
			);

			// The reply goes to CBCheckGameVersion and a failure only logs through
			// CBFailCheckGameVersion.
			DownManager.Add(EDownManagerType.API, strUrl, false, gameObject, CBCheckGameVersion, CBFailCheckGameVersion);

			m_IsCheckPoup.Initialize();
		}
	}

	void CBCheckGameVersion(CDownManagerItem item)
	{
		// The reply's proc_stat picks the action. The code's own comments mark 14 as forced update
		// and 12 or 13 as maintenance; 0 does nothing, and any other value shows the message with
		// an OK that closes the application.
		SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(item.objDownloaded as string);
		if (null != node)
		{
			SimpleJSON.JSONNode node2 = node["proc_stat"];
			if (null != node2)
			{
				string strMsg = string.Empty;
				int curPmTempChoiceIdx = node2.AsInt;
				switch (curPmTempChoiceIdx)
				{
					//업데이트 강제
					case 14:
						PopupManager.Instance.DeleteLoading();
						strMsg = node["proc_msg"].ToString();
						// The JSON node's ToString keeps the surrounding quotes, so one character
						// is cut from each end: "\"Update\"" becomes "Update".
						strMsg = strMsg.Substring(1, strMsg.Length - 2);
						PopupManager.Instance.CreatePopup_OkCancel(strMsg, new OnCBEvent(Util.OnWebUpdatePage), null);
						break;
					//점검 팝업
					case 12:
					case 13:
						PopupManager.Instance.DeleteLoading();
						strMsg = node["proc_msg"].ToString();
						strMsg = strMsg.Substring(1, strMsg.Length - 2);
						// The maintenance popup cannot be closed; its only button goes to the
						// update page.
						PopupManager.Instance.CreatePopupNonClose_Ok(strMsg, new OnCBEvent(Util.OnWebUpdatePage));
						break;
					case 0:		//정상
						break;
					default:
						{
							strMsg = node["proc_msg"].ToString();
							strMsg = strMsg.Substring(1, strMsg.Length - 2);
							PopupManager.Instance.CreatePopup_Ok(strMsg, new OnCBEvent(Util.OnCloseApplication), 30);
						}
						break;
				}
			}
		}
	}

	void CBFailCheckGameVersion(CDownManagerItem dItem)
	{
		Debug.LogError("CheckGameVersion CBFailCheckGameVersion");
	}
	#region Gold_Controller

	private void InitGoldController()
	{
		// Child prefab slot 1 holds the gold view; its controllers are collected against this
		// scene's GameObject.
		_GoldViewManager = listChildPrefabModel[1].prefabInstance.GetComponent<ViewManager>();
		if (_GoldViewManager == null)
		{
			Debug.LogError("_GoldViewManager Null");
		}
		_ListGoldControllers = new List<ControllerBase>();
		_ListGoldControllers = _GoldViewManager.GetControlllers(gameObject);

		// The gold view starts hidden; InitOnOffView later shows the one that matches the saved
		// view state.
		OnOffGoldView(false);
	}

	private void InitAllqueueTableReq()
	{
		// Sends one table-list request per queued SI number, chosen by the current gold tab, so
		// the gold view has table data when it appears.
		Queue<byte> queueData	= new Queue<byte>();

		if(LobbyManager.Instance.CUR_GOLD_GAME_TYPE == LobbyManager.eLobby_Gold_Tab_Type.Tab_Omaha)
		{
			queueData.Enqueue((byte)24);
			queueData.Enqueue((byte)(ServerConfig.eSINO.SINO_NLHOLDEM.GetHashCode()));
			queueData.Enqueue((byte)8);
		}
		else if(LobbyManager.Instance.CUR_GOLD_GAME_TYPE == LobbyManager.eLobby_Gold_Tab_Type.Tab_Holdem)
		{
			queueData.Enqueue((byte)25);
			queueData.Enqueue((byte)(ServerConfig.eSINO.SINO_NLOMAHA.GetHashCode()));
		}

		while(queueData.Count > 0)
		{
			SendPacketManager.Send_LMCS_TableListReq(queueData.Dequeue());
		}
	}

	/// <summary>
	/// Only called to switch views. Leaving CHIP preloads the gold table lists and shows the gold
	/// loading screen; leaving GOLD shows the normal one. The state is stored before the coroutine
	/// runs so IEChangeView reads the new state.
	/// </summary>
	public void SetView(LobbyManager.VIEW_STATE viewState)
    {
        if (LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.CHIP)
        {
            InitAllqueueTableReq();
            SceneLoadingUI.Instance.Force_Show_Gold();
        }

        else
            SceneLoadingUI.Instance.Force_Show();

        LobbyManager.Instance.CUR_VIEW_STATE = viewState;

		GoldCenterController scr = GetGoldController<GoldCenterController>();
		// Clears any selected gold table so the previous view's selection does not carry over.
		if (scr) scr.GetGoldView_Center().SetSelect(null);

		StartCoroutine("IEChangeView", viewState);
	}

	/// <summary>
	/// After 0.3 seconds it swaps the visible view. After another 0.2 seconds it re-parents the
	/// shared profile, notice and submenu, then hides the loading screen that matches the new view.
	/// </summary>
	IEnumerator IEChangeView(LobbyManager.VIEW_STATE viewState)
	{
		yield return YieldCache.WaitForSeconds(0.3f);
		if (LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.CHIP)
		{			
			OnOffView(true);
			OnOffGoldView(false);
		}
		else
		{
			OnOffView(false);
			OnOffGoldView(true);
		}

		yield return YieldCache.WaitForSeconds(0.2f);

		ChangeParentProfileInfo();
		ChangeParentNotice();
		ChangeParentSubmenu();

		if (LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.CHIP)
		{
			SceneLoadingUI.Instance.Force_Hide();
		}
		else
		{
			SceneLoadingUI.Instance.Force_Hide_Gold();
		}
	}

	/// <summary>
	/// Matches on the exact runtime type, so a subclass of T is not returned. The this == null test
	/// uses Unity's destroyed-object equality and returns null after the scene is destroyed.
	/// </summary>
	public T GetGoldController<T>() where T : ControllerBase
	{
		if (this == null) return null;

		ControllerBase tmpController = _ListGoldControllers.Find((ControllerBase cb) => cb.GetType() == typeof(T));

		if (null == tmpController)
		{
			return null;
		}

		return tmpController as T;
	}

	/// <summary>
	/// Showing the gold view also refreshes its tab, the free-gold timer and the money display;
	/// hiding only deactivates it.
	/// </summary>
	private void OnOffGoldView(bool b)
	{
        if (_GoldViewManager)
        {
			_GoldViewManager.gameObject.SetActive(b);
            if (b)
            {
				GoldView_Center view_Center = _GoldViewManager.GetView<GoldView_Center>();
				view_Center.SetTabGameType(true);

				GetGoldController<GoldTopController>().UpdateFreeGoldTime();

				UpdateMoney(GlobalData.lAccountMoney + GlobalData.lPlayMoney);
			}
		}
	}

	/// <summary>
	/// Stores the tab before anything else because the reply handlers read CUR_GOLD_GAME_TYPE to
	/// decide which callback to fire. Cached tables are cleared so the new tab's replies do not mix
	/// with old ones.
	/// </summary>
	public void OnGoldTabGameKind(LobbyManager.eLobby_Gold_Tab_Type type, bool __isUpward = false)
	{
		LobbyManager.Instance.CUR_GOLD_GAME_TYPE = type;

		_GoldViewManager.GetView<GoldView_Center>().ResetUIUserList();		//for_Reset_Table_kind_userlist
		_GoldViewManager.GetView<GoldView_Center>().ChangeUI();

		ReSetTableList();
		switch (type)
        {
            case LobbyManager.eLobby_Gold_Tab_Type.Tab_Holdem:
                OnGoldTabGameHoldem();
                break;
            case LobbyManager.eLobby_Gold_Tab_Type.Tab_Omaha:
                OnGoldTabGameOmaha();
                break;
            case LobbyManager.eLobby_Gold_Tab_Type.Tab_Tourna:
                OnGoldTabGameTourna();
                break;
        }
	}

	private void ReSetTableList()
	{
		// Empties the stored table list in place; nothing happens if none has been stored.
		GameTableList _listGameTable = DataHelper.Instance().Find<GameTableList>();
		if (null != _listGameTable)
		{
			_listGameTable.RemoveAll();
		}
	}


	private void OnGoldTabGameHoldem()
	{
		// Queue of SI numbers whose table lists must arrive before the Hold'em gold tab is drawn.
		// It starts with three entries, so the third LMSC_TableList reply completes the tab.
		Queue<byte> queueTableReq = new Queue<byte>();
	
		queueTableReq.Enqueue((byte)24);
		queueTableReq.Enqueue((byte)(ServerConfig.eSINO.SINO_NLHOLDEM.GetHashCode()));
		queueTableReq.Enqueue((byte)8);

		// Drops cached options for this SI number so the coming option list reply rebuilds them.
		DataHelper.Instance().FindOrCreateNew<TableOptions>().RemoveSINo((byte)24);

		SendPacketManager.Send_LMCS_MTableListReq((byte)24);

		// Runs when the option list reply for this SI arrives. It sends a table-list request for
		// every queued number without removing any, so the queue still counts the replies still
		// due.
		CallBack_MTableListRes_Gold = () =>
		{
			foreach (byte val in queueTableReq.ToArray())
			{
				SendPacketManager.Send_LMCS_TableListReq(val);
			}
			PopupManager.Instance.AddLoading();
		};
	
		// Each matching table-list reply removes one entry. When the queue empties, the table
		// options and scroll for this tab are set and both gold callbacks are nulled, which ends
		// the sequence.
		CallBack_GameTable_Gold = () =>
		{
			queueTableReq.Dequeue();

			if (queueTableReq.Count <= 0)
			{
				PopupManager.Instance.AddLoading();
				GetGoldController<GoldCenterController>().SetTableListOption((byte)24);
				GetGoldController<GoldCenterController>().SetScroll(LobbyManager.Instance.CUR_GOLD_GAME_TYPE);

				CallBack_MTableListRes_Gold = null;
				CallBack_GameTable_Gold = null;
			}
		};
	}

    private void OnGoldTabGameOmaha()
    {
		// Two table lists are awaited here, so the second matching reply draws the Omaha gold tab.
		Queue<byte> queueTableReq = new Queue<byte>();
		queueTableReq.Enqueue((byte)25);
		queueTableReq.Enqueue((byte)(ServerConfig.eSINO.SINO_NLOMAHA.GetHashCode()));

		DataHelper.Instance().FindOrCreateNew<TableOptions>().RemoveSINo((byte)25);

		SendPacketManager.Send_LMCS_MTableListReq((byte)25);

		CallBack_MTableListRes_Gold = () =>
		{
			foreach (byte val in queueTableReq.ToArray())
			{
				SendPacketManager.Send_LMCS_TableListReq(val);
			}
			PopupManager.Instance.AddLoading();
		};

		CallBack_GameTable_Gold = () =>
		{
			queueTableReq.Dequeue();

			if (queueTableReq.Count <= 0)
			{
				PopupManager.Instance.AddLoading();
				GetGoldController<GoldCenterController>().SetTableListOption((byte)25);
				GetGoldController<GoldCenterController>().SetScroll(LobbyManager.Instance.CUR_GOLD_GAME_TYPE);

				CallBack_MTableListRes_Gold = null;
				CallBack_GameTable_Gold = null;
			}
		};
    }

	/// <summary>
	/// The tournament tab needs only one reply: the final chunk of the tournament list, which in
	/// the gold view calls CallBack_GameTable_Gold once.
	/// </summary>
	private void OnGoldTabGameTourna()
    {
		SendPacketManager.Send_LMCS_T_ListReq(0);

		CallBack_GameTable_Gold = () =>
		{
			PopupManager.Instance.AddLoading();
			GetGoldController<GoldCenterController>().SetTableListOption(101);
			GetGoldController<GoldCenterController>().SetScroll(LobbyManager.Instance.CUR_GOLD_GAME_TYPE);

			CallBack_GameTable_Gold = null;
		};
    }
	#endregion

    // Level Up Popup
	public void SendPacket_LMCS_GoldUserProfileReq(int __iUserNo)
	{
		// Hand-built lobby request for a user's gold profile; LWord and HWord are fixed values set
		// on the packet, as on the other hand-built requests here.
		LMCS_GoldUserProfileReq packet = new LMCS_GoldUserProfileReq();
		packet.nUserNo = __iUserNo;
		packet.LWord = 24652;
		packet.HWord = 20485;
		NetworkManager.SendPacketToLobby(packet);
	}

	public void SendPacket_LMCS_GoldRefillTimeReq()
	{
		// Asks for the remaining free-gold refill time; the reply drives SetFreeButton.
		LMCS_GoldRefillTimeReq packet = new LMCS_GoldRefillTimeReq();
		packet.LWord = 24656;
		packet.HWord = 20485;
		NetworkManager.SendPacketToLobby(packet);

	}

	public void SendPacket_LMCS_GoldRefillReq()
	{
		// Claims the free gold refill; the reply updates the gold balance and plays the effect.
		LMCS_GoldRefillReq packet = new LMCS_GoldRefillReq();
		packet.LWord = 24658;
		packet.HWord = 20485;
		NetworkManager.SendPacketToLobby(packet);
	}

	/// <summary>
	/// Refreshes the gold tab contents only while the gold view is the current one.
	/// </summary>
	public void UpdateGoldTableList()
	{
		if (LobbyManager._instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.GOLD)
		{
			GoldView_Center view_Center = _GoldViewManager.GetView<GoldView_Center>();
			view_Center.SetTabGameType(true);
		}
	}

	/// <summary>
	/// With the gold view showing, the player's own profile updates rakeback, gold and the money
	/// display before opening the gold profile popup; another user opens a user box. With the gold
	/// view hidden only the rakeback value is kept. Loading is cleared on every path.
	/// </summary>
	public void OnResponse(LMSC_GoldUserProfileRes packet)
	{
		if (null != _GoldViewManager)
		{
			if (_GoldViewManager.gameObject.activeSelf)
			{
				if (packet.nUserNo == GlobalData.g_iMyUserNo)
				{
					GlobalData.g_lGoldRakeback = packet.g_user_profile.n64GoldRakeback;

					GlobalData.lAccountGold = packet.g_user_profile.n64GoldAccount;

					UpdateMoney(GlobalData.lAccountMoney + GlobalData.lPlayMoney);
					GoldProfilePopup popup = PopupManager.Instance.CreatePopup<GoldProfilePopup>(PopupManager.Popup_Type.GOLD_PROFILE_POPUP, PopupManager.Popup_ActionType.ScaleAction);
					popup.SetStatisticsAll(packet.g_user_profile);
					popup.SetProfile(packet.g_user_profile);
				}
				else
				{
					GoldUserBoxPopup popup = PopupManager.Instance.CreatePopup<GoldUserBoxPopup>(PopupManager.Popup_Type.GOLD_USERBOX_POPUP, PopupManager.Popup_ActionType.ScaleAction);
					popup.SetGoldLobbyEnemyInfo(packet);
				}
			}
			else
			{
				GlobalData.g_lGoldRakeback = packet.g_user_profile.n64GoldRakeback;
			}
		}
		else
		{
			//in_game Profile Packet Here. 혹시나 모를 상황을 위하여 추가
			Debug.Log("LMSC_GoldUserProfileRes ingame Profile");
		}
		
		PopupManager.Instance.ClearLoading();
	}
	
	/// <summary>
	/// Passes the server's remaining seconds straight to the free-gold button.
	/// </summary>
	public void OnResponse(LMSC_GoldRefillTimeRes packet)
	{
		GetGoldController<GoldTopController>().SetFreeButton(packet.nRemainingSeconds);
	}

	public void OnResponse(LMSC_GoldRefillRes packet)
	{
		// The old gold balance is kept before the overwrite so the effect can start from it.
		long tmpAccountGold = GlobalData.lAccountGold;
		GlobalData.lAccountGold = packet.n64TotalGold;

		GetGoldController<GoldTopController>().UpdateFreeGoldTime();
		GetGoldController<GoldTopController>().EffectFreeGold_Controller(tmpAccountGold);

		UpdateMoney(GlobalData.lAccountMoney + GlobalData.lPlayMoney);

		TrackingManager.Instance.InAppEvent("gold_earned");
	}
		
	/// <summary>
	/// Two uses share this reply. While CallBack_Check_Table is set it only reports whether the
	/// table is new and returns; otherwise it rebuilds the seated-user list for the gold view.
	/// </summary>
	private void OnResponse(LMSC_RoomListRes packet)
    {
		if (null != CallBack_Check_Table)
		{
			bool bNewTable = 255 != packet.bSendAll;
			CallBack_Check_Table(bNewTable);
			CallBack_Check_Table = null;
			return;
		}

		int iSeatCount = packet.bSeatCount;
		// A seat count of zero or less means no players, so the list is cleared and the loading
		// indicator removed instead of showing the scroll.
		bool bRefreshOff = 0 >= iSeatCount;
	

		GetGoldController<GoldCenterController>().SetScrollUserList(false);

		if (null == _ResponseUserInfo) _ResponseUserInfo = new List<CGoldUserInfo>();
		else _ResponseUserInfo.Clear();

		GoldView_Center view_Center = null;

		if (null != _GoldViewManager)
		{
			view_Center = _GoldViewManager.GetView<GoldView_Center>();
		}

		if (false == bRefreshOff)
		{
			if (null != packet.seatInfo)
			{
				for (int i = 0; i < packet.seatInfo.Length; i++)
				{
					MS_Seat_UserInfo responsedata = packet.seatInfo[i];
					CGoldUserInfo tmp_UserProfile = new CGoldUserInfo(responsedata.nUserNo, responsedata.osNickName, responsedata.szCountry, responsedata.n64Chips);
					_ResponseUserInfo.Add(tmp_UserProfile);
				}
			}
			
			if (null != view_Center)
			{
				view_Center.SetGoldUserList(_ResponseUserInfo);
			}

			GetGoldController<GoldCenterController>().SetScrollUserList(true);
		}
        else
        {
			if(null != view_Center)
            {
				view_Center.SetGoldUserList(null);
            }

			PopupManager.Instance.DeleteLoading();
		}

		// Called once with the reply's table number and seat count, then cleared.
		if(null != CallBack_Select_Item_Refresh)
        {
			CallBack_Select_Item_Refresh(packet.wTableNo, iSeatCount);
			CallBack_Select_Item_Refresh = null;
        }
    }

    public void GoLobbyGold()
    {
        // Always opens the Hold'em gold tab and forces the gold lobby explain, ignoring whether it
        // was seen before.
        GoldView_Center view_Center = _GoldViewManager.GetView<GoldView_Center>();
        view_Center.SetTabGameType(LobbyManager.eLobby_Gold_Tab_Type.Tab_Holdem, true);

		Start_GoldExplain(GoldExplainController.MODE.LOBBY_GOLD,false);
    }

	#region Recommend_New

	/// <summary>
	/// Toggles the store. A null dictionary is created; an existing one is cleared and set to null,
	/// and the next Add_CheckRecommendResponse creates a fresh one.
	/// </summary>
	public void Clear_CheckRecommendResponse()
	{
		if (null == checkRecommendResponses)
		{
			checkRecommendResponses = new Dictionary<string, int>();
		}
		else
		{
			checkRecommendResponses.Clear();
			checkRecommendResponses = null;
		}
	}

	/// <summary>
	/// Counts one more expected reply under the key; repeated calls for the same key stack, so two
	/// requests need two replies.
	/// </summary>
	public void Add_CheckRecommendResponse(string key)
	{
		if (null == checkRecommendResponses)
		{
			checkRecommendResponses = new Dictionary<string, int>();
		}

		if (!checkRecommendResponses.ContainsKey(key))
		{
			checkRecommendResponses.Add(key, 1);
		}
		else
			checkRecommendResponses[key]++;
	}

	/// <summary>
	/// Lowers the key's counter when its reply arrives; with no cycle running (null dictionary) the
	/// reply is ignored. It also adds a loading entry, which DelegateRecommend clears.
	/// </summary>
	public void Update_CheckRecommendResponse(string key)
	{
		if (null == checkRecommendResponses) return;

		PopupManager.Instance.AddLoading();
		if (checkRecommendResponses.ContainsKey(key))
		{
			checkRecommendResponses[key]--;
		}
	}

	/// <summary>
	/// True only when every counter is at or below zero. Example: three keys at 1 after two replies
	/// leave one at 1, so it returns false; after the third it returns true and clears the store,
	/// so later replies find no cycle.
	/// </summary>
	public bool IsAllRespose()
	{
		if (null == checkRecommendResponses) return false;
		
		int gotResponseCount = 0;
		
		foreach (KeyValuePair<string, int> kv in checkRecommendResponses)
		{
			if (kv.Value > 0)
			{
				gotResponseCount++;
			}
		}

		if (0 >= gotResponseCount) Clear_CheckRecommendResponse();
		

		return 0 >= gotResponseCount;
	}

	public bool ISCallBackRecommend()
	{
		return (null != CallBackRecommend);
	}

	private void ClearRecommendInfo()
	{
		_RecommendHoldemInfo = null;
		_RecommendSpecialInfo = null;
		_RecommendTournamentInfo = null;
	}

	/// <summary>
	/// Final step of a recommend cycle: it rebuilds all three recommendations from current data,
	/// clears loading, builds the items, then drops the callback so SetRecommend may start again.
	/// </summary>
	public void DelegateRecommend()
	{
		ClearRecommendInfo();
		SetRecommendInfo();

		PopupManager.Instance.ClearLoading();

		CreateItemRecommend();

		//모두 취득했으니 delete
		CallBackRecommend = null;
	}

	public TableOption GetRecommendHoldemInfo()
	{
		return _RecommendHoldemInfo;
	}

	public TableOption GetRecommendSpecialInfo()
	{
		return _RecommendSpecialInfo;
	}

	public TournamentInfo GetRecommendTournamentInfo()
	{
		return _RecommendTournamentInfo;
	}

	/// <summary>
	/// Tournament, arena and Hold'em recommendations are filled independently; each one stays null
	/// if its data is missing.
	/// </summary>
	private void SetRecommendInfo()
	{
		SetRecommendTournament();
		SetRecommendSpecial();
		SetRecommendHoldem();
	}

	//SINo : 홀덤고정
	public void SetRecommendHoldem()
	{
		// Uses SI number 1 fixed, which the code's comment marks as Hold'em. It prefers the
		// channel search and falls back to the small-seed channel, leaving the value null if both
		// fail.
		byte SINo_Holdem = 1;
		List<TableOption> list = new List<TableOption>();
		if (DataHelper.Instance().Find<TableOptions>() == null)
		{
			Debug.Log("_optionList null");
			return;
		}

		TableOption temp = LobbyManager.Instance.RecommendSearchChannel(SINo_Holdem);
		if (null != temp)
		{
			_RecommendHoldemInfo = temp;
		}
		else
		{
			TableOption smallSeedtable = LobbyManager.Instance.RecommendSmallChannel(SINo_Holdem);
			if (null != smallSeedtable)
			{
				_RecommendHoldemInfo = smallSeedtable;
			}
		}
	}

	public void SetRecommendSpecial()
	{
		// Only used while the monthly arena is on; it needs the stored arena info, an arena SI
		// number, and that arena's table option in the stored list.
		if (LobbyManager.Instance.isMonthlyArenaActive == false) return;

		var arenaInfo = DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>().PopPacket_ArenaInfoData();
		if (arenaInfo == null)
		{
			return;
		}

		if (MonthlyArena.DEF.IsArena(arenaInfo.bSINo) == false)
		{
			return;
		}
		
		TableOption SpecialTable = DataHelper.Instance().Find<TableOptions>().Find(arenaInfo.wTableOptionNo);
		if (SpecialTable != null)
		{
			_RecommendSpecialInfo = SpecialTable;
		}
	}

	public void SetRecommendTournament()
	{
		// Nothing is set when no tournament list has been stored yet.
		TournamentList _info = DataHelper.Instance().Find<TournamentList>();
		if (null == _info) return;

		_RecommendTournamentInfo = _info.GetRecommendTournamentInfo();
	}

	private void CreateItemRecommend()
	{
        // Item creation is skipped when the main controller is missing.
        MainController controller = GetController<MainController>();
        if (controller)
        {
			controller.CreateItemRecommend();
		}
	}
	#endregion


	//Profile Popup
	//LMSC_UserProfileReq
	public void SendPacket_LMCS_UserProfileReq()
	{
		// Asks for the logged-in user's own profile, with the same fixed header words as the other
		// hand-built requests.
		LMCS_UserProfileReq packet = new LMCS_UserProfileReq();
		packet.nUserNo = GlobalData.GetDBLoginInfo().nUserNo;
		packet.LWord = 24585;
		packet.HWord = 20485;
		
		NetworkManager.SendPacketToLobby(packet);
	}

	
	/// <summary>
	/// First half of a two-step lookup: the user number is kept so the statistics reply can request
	/// that user's profile next.
	/// </summary>
	public void SendPacket_LMCS_AllGameStatisticsReq(int __iUserNo)
	{
		_iUserProfileUserNo = __iUserNo;
		SendPacketManager.SendPacket_LMCS_AllGameStatisticsReq(__iUserNo);
	}

	/// <summary>
	/// Runs only while the chip view is showing (gold view inactive). Own profile opens the full
	/// popup, anyone else a user box, both using the statistics kept from the earlier reply.
	/// Loading is cleared either way.
	/// </summary>
	private void OnResponse(LMSC_UserProfileRes packet)
	{
		if (null != _GoldViewManager)
		{
			if (!_GoldViewManager.gameObject.activeSelf)
			{
				if (packet.nUserNo == GlobalData.g_iMyUserNo)
				{
					ProfilePopup popup = PopupManager.Instance.CreatePopup<ProfilePopup>(PopupManager.Popup_Type.PROFILE_POPUP, PopupManager.Popup_ActionType.ScaleAction);
					popup.SetStatisticsAll(_packet_AllGameSatisticsRes);
					popup.SetProfile(packet.user_profile);
				}
				else
				{
					UserBoxPopup popup = PopupManager.Instance.CreatePopup<UserBoxPopup>(PopupManager.Popup_Type.USERBOX_POPUP, PopupManager.Popup_ActionType.ScaleAction);
					popup.SetStatisticsAll(_packet_AllGameSatisticsRes);
					popup.SetUserDefaultInfo(packet.user_profile, 0, packet.nUserNo);
				}
			}
		}		
		
		PopupManager.Instance.ClearLoading();
	}
	
	/// <summary>
	/// Keeps the statistics, then requests the profile of the user remembered in
	/// _iUserProfileUserNo.
	/// </summary>
	public void OnResponse(LMSC_AllGameStatisticsRes packet)
	{
		_packet_AllGameSatisticsRes = packet;
		SendPacketManager.Send_LMCS_UserProfileReq(_iUserProfileUserNo);
	}

    public GameObject                       camera_Main;
    public Camera                           camera_Eff;

    #region Controller
    private void initController()
	{
		// Child prefab slot 0 holds the chip view; its controllers are collected against this
		// scene's GameObject.
		viewManager = listChildPrefabModel[0].prefabInstance.GetComponent<ViewManager>();

		if (viewManager == null)
		{
			Debug.Log("viewManager Null");
		}

		listControllers = new List<ControllerBase>();
		listControllers = viewManager.GetControlllers(gameObject);

		// Starts hidden; InitOnOffView later shows the view that matches the saved state.
		OnOffView(false);
	}

	/// <summary>
	/// Same exact-type lookup as GetGoldController, over the chip view's controllers.
	/// </summary>
	public T GetController<T>() where T : ControllerBase
	{
		if (this == null) return null;

		ControllerBase tmpController = listControllers.Find((ControllerBase cb) => cb.GetType() == typeof(T));

		if (null == tmpController)
		{
			return null;
		}

		return tmpController as T;
	}

	/// <summary>
	/// Toggling the chip view also refreshes the displayed money, so UpdateMoney creates the
	/// profile panel if needed.
	/// </summary>
	private void OnOffView(bool b)
	{
        if (viewManager)
        {
			viewManager.gameObject.SetActive(b);
			UpdateMoney(GlobalData.lAccountMoney + GlobalData.lPlayMoney);
        }
	}

	#endregion

	#region Tutorial
	/// <summary>
	/// Joins the table option number held in tempRecommandTableInfo, then resets it to 0.
	/// </summary>
	public void OnTutorialPopup_Cancel()
	{
		LobbyManager.Instance.OnJoinRecommendTable(tempRecommandTableInfo, false);
		tempRecommandTableInfo = 0;
	}

	public void OnClickTutorialTab()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0);

		PopupManager.Instance.CreatePopup<TutorialPopup>(PopupManager.Popup_Type.TUTORIAL_POPUP, PopupManager.Popup_ActionType.ScaleAction);
	}
	#endregion

//----------------------------------------------------------------------------------- Shorcut Popup

	public void ShortcutBannerCallback(ShortcutBannerController.E_LinkType __eShortcutType, string __strContent = null)
	{
		// Tab links switch the chip lobby tab and record it in LobbyManager. The tournament link
		// with content also opens that tournament. The two-currency link switches the gold tab to
		// tournaments, presses the land button and then asks for the tournament's lobby info.
		// Ticket and quest links do nothing here.
		switch (__eShortcutType)
		{
			case ShortcutBannerController.E_LinkType.TAB_TOURNAMENT:
				OnTabGameKind(LobbyManager.eLobby_Tab_Type.Tab_Tourna, true);
				LobbyManager.Instance.LobbyTabKind = LobbyManager.eLobby_Tab_Type.Tab_Tourna;
				if (!string.IsNullOrEmpty(__strContent))
				{
					// Started by name so the coroutine receives the tournament number as its
					// string argument.
					StartCoroutine("IETournaInfoOpen", __strContent);
				}
				break;
			case ShortcutBannerController.E_LinkType.TAB_HODLEM:
				OnTabGameKind(LobbyManager.eLobby_Tab_Type.Tab_Holdem, true);
				LobbyManager.Instance.LobbyTabKind = LobbyManager.eLobby_Tab_Type.Tab_Holdem;
				break;
			case ShortcutBannerController.E_LinkType.TAB_OMAHA:
				OnTabGameKind(LobbyManager.eLobby_Tab_Type.Tab_Omaha, true);
				LobbyManager.Instance.LobbyTabKind = LobbyManager.eLobby_Tab_Type.Tab_Omaha;
				break;
			case ShortcutBannerController.E_LinkType.TAB_SITANDGO:
				OnTabGameKind(LobbyManager.eLobby_Tab_Type.Tab_SitAndGo, true);
				LobbyManager.Instance.LobbyTabKind = LobbyManager.eLobby_Tab_Type.Tab_SitAndGo;
				break;
			case ShortcutBannerController.E_LinkType.REGISTER_TOURNA_2CURRENCY_POPUP:
				{
					LobbyManager tmpLobbyManager = LobbyManager.Instance;
					tmpLobbyManager.CUR_GOLD_GAME_TYPE = LobbyManager.eLobby_Gold_Tab_Type.Tab_Tourna;

					LobbyScene tmpLobbyScene = SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>();
					tmpLobbyScene.GetController<BottomController>().OnClick_btnLand();

					if (!string.IsNullOrEmpty(__strContent))
					{
						PopupManager.Instance.AddLoading();
						StartCoroutine("IE2CurrencyTournaInfoOpen", __strContent);
					}
				}
				break;
			case ShortcutBannerController.E_LinkType.TICKET:
			case ShortcutBannerController.E_LinkType.QUEST:
				break;
		}
	}

	/// <summary>
	/// Polls every end of frame until the popup manager's loading count reaches zero, then requests
	/// the tournament's lobby info. int.Parse throws if the content is not a number.
	/// </summary>
	IEnumerator IE2CurrencyTournaInfoOpen(string __strContent)
	{
		while (0 != PopupManager.Instance.LoadingCount)
		{
			yield return YieldCache.WaitForEndOfFrame;
		}
		SendPacketManager.Send_LMCS_TMLobbyInfoReq(int.Parse(__strContent));
	}

	/// <summary>
	/// wait 2 seconds for opening the lobby views
	/// </summary>
	/// <param name="__strContent">tournament number</param>
	/// <returns></returns>
	IEnumerator IETournaInfoOpen(string __strContent)
	{
		// Waits two seconds for the lobby views to settle, scrolls the tournament list to the
		// wanted entry and asks for its lobby info. A missing list, an empty list or an unknown
		// number ends the coroutine after removing loading.
		PopupManager.Instance.AddLoading();
		yield return YieldCache.WaitForSeconds(2.0f);
		TournamentList tl = DataHelper.Instance().Find<TournamentList>();
		if (tl == null)
		{
			PopupManager.Instance.DeleteLoading();
			yield break;
		}

		int WantSeeThis_nTournamentNo = int.Parse(__strContent);
		int tlCount = tl.GetTournListCount();
		int findTournaNoIndex = tl.GetTournaListIndex(WantSeeThis_nTournamentNo);

		if (tlCount == 0 || findTournaNoIndex == -1)
		{
			PopupManager.Instance.DeleteLoading();
			yield break;
		}

		// InverseLerp turns the index into a 0 to 1 scroll value: index 2 of 5 gives 2 / 4 = 0.5.
		// A single entry gives InverseLerp(0, 0, 0), which Unity returns as 0.
		float progressValue = Mathf.InverseLerp(0, tlCount - 1, findTournaNoIndex);
		viewManager.GetView<View_Main>()._tournaListController.wrapper.SetProgress(progressValue);
		SendPacketManager.Send_LMCS_TMLobbyInfoReq(WantSeeThis_nTournamentNo);
		PopupManager.Instance.DeleteLoading();
	}
	private void OnEnable()
	{
		// Each time the lobby is enabled it checks the account, subscribes to quest shortcuts and
		// banner links, and reports view state 1 to the server; OnDisable reports 0.
		SendPacketManager.Send_LMCS_AccountCheckReq();

		ClassSingleton<ObserverDailyQuestShotcuts>.Instance.Attach(DailyQuestShotcutsCallback);
		ClassSingleton<ShortcutBannerController>.Instance.RegistShortcutLobbyCallback(ShortcutBannerCallback);

		SendPacketManager.Send_LMCS_MViewChangeReq(1);
	}

	void OnDisable()
	{
		// Detaches only the quest shortcut observer and reports the view change.
		ClassSingleton<ObserverDailyQuestShotcuts>.Instance.Detach(DailyQuestShotcutsCallback);

		SendPacketManager.Send_LMCS_MViewChangeReq(0);
	}

	void DailyQuestShotcutsCallback(IObserverDailyQuestShotcuts __param)
	{
		bool hasShortcut = false;
		// Acts only when the quest really carries a shortcut; the out flag says so.
		IObserverDailyQuestShotcuts.GameTableDataShotcutsOnly gameTableJoinData = __param.CheckShotcuts_GameTableJoin(out hasShortcut);

		if (hasShortcut)
		{
			Debug.Log("DailyQuestShotcutsCallback GameKind:" + gameTableJoinData.eGameKind
				+ " SB:" + gameTableJoinData.lSmallBlind + " BB:" + gameTableJoinData.lBigBlind);

			switch (gameTableJoinData.eGameKind)
			{
				case DailyQuestDefine.E_GameKind.Holdem:
				case DailyQuestDefine.E_GameKind.Omaha:
				case DailyQuestDefine.E_GameKind.SitAndGo:
				case DailyQuestDefine.E_GameKind.Spin:
				case DailyQuestDefine.E_GameKind.LuckyChips:
				case DailyQuestDefine.E_GameKind.Tournament:
				case DailyQuestDefine.E_GameKind.ActionEmoticon:
				case DailyQuestDefine.E_GameKind.FourCard_Hand:
				case DailyQuestDefine.E_GameKind.Monthly_DailyQuest:
					{
						// Hold'em-like quests go to the recommended Hold'em table. Sit and go and
						// tournament switch tabs, leaving the gold view first if needed. Spin and
						// lucky chips press the bottom buttons. Monthly_DailyQuest has no inner
						// case, so it does nothing.
						switch (gameTableJoinData.eGameKind)
						{
							case DailyQuestDefine.E_GameKind.Holdem:
							case DailyQuestDefine.E_GameKind.ActionEmoticon:
							case DailyQuestDefine.E_GameKind.FourCard_Hand:
								{
									TableOption recommend_Holdem = LobbyManager.Instance.RecommendSearchChannel((byte)ServerConfig.eSINO.SINO_NLHOLDEM);
									// No recommended table means the player cannot afford one, so
									// an OK/Cancel popup offers the shop instead and the method
									// returns.
									if (recommend_Holdem == null)
									{
										PopupManager.Instance.CreatePopup_OkCancel(StringPack.GetString("STRING_DAILY_QUESTS_MOVE_NOT_MONEY"), () =>
											{
												ShopPopup popup = PopupManager.Instance.CreatePopup<ShopPopup>(PopupManager.Popup_Type.SHOP_POPUP, PopupManager.Popup_ActionType.ScaleAction);
												popup.NormalShop();
											}, null);
										return;
									}

									LobbyManager.Instance.OnJoinRecommendTable(recommend_Holdem.wTableOptionNo, false);
								}
								break;
							case DailyQuestDefine.E_GameKind.Omaha:
								{
									TableOption recommend_Omaha = LobbyManager.Instance.RecommendSearchChannel((byte)ServerConfig.eSINO.SINO_NLOMAHA);
									if (recommend_Omaha == null)
									{
										PopupManager.Instance.CreatePopup_OkCancel(StringPack.GetString("STRING_DAILY_QUESTS_MOVE_NOT_MONEY"), () =>
											{
												ShopPopup popup = PopupManager.Instance.CreatePopup<ShopPopup>(PopupManager.Popup_Type.SHOP_POPUP, PopupManager.Popup_ActionType.ScaleAction);
												popup.NormalShop();
											}, null);
										return;
									}

									LobbyManager.Instance.OnJoinRecommendTable(recommend_Omaha.wTableOptionNo, false);
								}
								break;
							case DailyQuestDefine.E_GameKind.SitAndGo:
								if (LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.GOLD)
								{
									// The tab kind is set before switching views so the chip view
									// opens on the wanted tab.
									LobbyManager.Instance.LobbyTabKind = LobbyManager.eLobby_Tab_Type.Tab_SitAndGo;
									SetView(LobbyManager.VIEW_STATE.CHIP);
								}
								else
								{
									View_Main viewMain = viewManager.GetView<View_Main>();
									viewMain._tabGameType.SetTabGameType(LobbyManager.eLobby_Tab_Type.Tab_SitAndGo, false);
								}
								break;
							case DailyQuestDefine.E_GameKind.Tournament:
								if (LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.GOLD)
								{
									LobbyManager.Instance.LobbyTabKind = LobbyManager.eLobby_Tab_Type.Tab_Tourna;
									SetView(LobbyManager.VIEW_STATE.CHIP);
								}
								else
								{
									View_Main viewMain = viewManager.GetView<View_Main>();
									viewMain._tabGameType.SetTabGameType(LobbyManager.eLobby_Tab_Type.Tab_Tourna, false);
								}
								break;
							case DailyQuestDefine.E_GameKind.Spin:
								GetController<BottomController>().OnClick_btnSpin();
								break;
							case DailyQuestDefine.E_GameKind.LuckyChips:
								GetController<BottomController>().OnClick_btnSocial();
								break;
						}
					}
					break;
				case DailyQuestDefine.E_GameKind.Daily_Final:
				case DailyQuestDefine.E_GameKind.Monthly_Final:
					break;
				default:
					Debug.LogError("gameTableJoinData.eGameKind is wrong:" + gameTableJoinData.eGameKind);
					break;
			}
		}
	}

	private void LaunchSystemOption()
	{
		// Keeps the screen awake in the lobby and hides the keyboard's input field.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		TouchScreenKeyboard.hideInput = true;
	}

	void InitManagers()
	{
		// Resets per-visit state: the one-time-login flag, game info, lobby and wait lists,
		// tournament data and the tournament room number.
		GameManager.Instance._isAppOnceLogin = false;
		GameManager.Instance.ClearGameInfo();
		
		LobbyManager.Instance.listLobby.Clear();
		LobbyManager.Instance.listWaitInfo.Clear();

		ClassSingleton<TournamentController>.Instance.InitData();

		TrackingManager.Instance.SetSendTags();

		LobbyManager.Instance.iTournaRoomNo = 0;
    }

    /// <summary>
    /// The order matters. Controllers come first, because the profile and submenu take their
    /// parents from TopController. The profile must exist before InitOnOffView and InitSetUserState
    /// push money and names into it. The view state must be known before the popup checks run.
    /// </summary>
    void Start()
	{
		Singleton<AudioManager>.Instance.BGM.SetScene(Define.eStage.STAGE_LOBBY);

		// Attached before anything else so the basic-info reply from the mini-game observer finds
		// both handlers registered.
		MiniGame_InitSetting();

		InitDataTutorial();
		// Forces every tutorial entry straight after creating them, so SetPlayerPref does not
		// write keys by default.
		InitSetForceAll();
		initController();
		InitGoldController();
		InitProfile();
		InitOnOffView();
		LaunchSystemOption();
		InitManagers();

		AttachEscapeKey();

		BottomControllerInit();
		InitSetUserState();

		ClassSingleton<TournamentController>.Instance.RegPacketLobby_Attach();

		//팝업 : 인박스 신규전훈장 체크
		InBoxPopup.CheckInboxNewIcon();

		//팝업 : 첫 로비방문 일 때, 콜팝업
		if (LobbyManager.Instance.isFirstLobby)
		{
			// First lobby visit only: it registers the end-of-orders callback, restores purchases,
			// starts the opening and client-info API calls, and prefetches shared assets.
			// isFirstLobby is then cleared so a later return takes the other branch.
			ClassSingleton<PopupOrderManager>.Instance.AddCBOrderEnd(OnOrderPopupEnd);

			Singleton<PurchaseManager>.Instance.RestorePurchasing();

			_goProcess.ApiOpeningPopup();
			ApiClientInfo();
			isActivatablePopup = true;

			PopupManager.Instance.GetAPI_GetCommunityItems();
			AssignManager.Instance.APIGetCardDeck();
			AssignManager.Instance.APIGetBestHandDownload();
			AssignManager.Instance.APIGetDailyQuestInfo();

			LobbyManager.Instance.isFirstLobby = false;

			//로컬 초기화
			GlobalData._preLastDayCount = 0;
			OnCheckLoginType();
		}
		else
		{
			// On later visits the opening banner and first-login checks are not run, so their
			// order kinds are reported as done directly, and the order queue does not wait for
			// them.
			ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.OPEN_BANNER);
			ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.FIRST_LOGIN);
		}

		CheckNickName();
		CheckEventGame();

		TrackingManager.Instance.OnApiRewardPush();

		SendPacketManager.Send_LMCS_FreeRefillGetReq();

		//팝업 : 예약보너스 팝업 조건부 체크
		BonusBoosterPopupConditionalyCreate();

		// The welcome kit check only runs in the chip view; in the gold view STARTER_PACK is not
		// registered here and the second popup flag stays false.
		if (LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.CHIP)
		{
			//팝업 : 칩로비 웰컴킷 팝업 조건부 체크
			WelcomePopupConditionalyCreate();
		}

		MonthlyArenaRewardPopupCreate();
		
		//팝업 : 스핀 보너스 팝업 조건부 체크
		CheckBonusSpin();
		//팝업 : 광고리워드 카운트 체크
		CheckAdvertising();
		//팝업 : 랭킹변경 팝업 시퀀스
		CheckRanking();

		// On the second entry this usually does nothing yet, because the popup checks finish later
		// in API callbacks; from the third entry on it sends the request at once.
		ApiCheckGameVersion();

		//팝업 : 출석체크 팝업 API 사전 수령
		DailyBonusPopup.GetAPI_GetCheckDailyBonusData();

		// Omaha table options are requested up front so they are cached before the user opens that
		// tab.
		SendPacketManager.Send_LMCS_MTableListReq(Convert.ToByte(ServerConfig.eSINO.SINO_NLOMAHA));

		SendPacketManager.Send_LMCS_QuarevanOptionListReq();

		if(LobbyManager.Instance.isMonthlyArenaActive == true)
		{
			SendPacketManager.Send_LMCS_MonthlyArenaUserInfoReq();
		}
		//리턴 패킷(SafeBox_Popup.cs)으로 인해 최초 팝업 작동시 자동으로 적용 됨
		SendPacketManager.Send_LMCS_SafeBoxDataReq(ME_MoneyType.eChip);
		// The safe box data and first history page are requested now so the safe box popup has
		// data when it first opens.
		SendPacketManager.Send_LMCS_SafeBoxHistoryReq(ME_MoneyType.eChip, 0);

		// A re-entry timeout flagged during the last game is shown once here, then the flag is
		// cleared.
		if (ClassSingleton<TournamentController>.Instance.bReEntryOverTime)
		{
			PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_TNRES_TIMEOVER"), null, 30);
			ClassSingleton<TournamentController>.Instance.bReEntryOverTime = false;
		}

		ClassSingleton<TournamentController>.Instance.bTournamentOver = false;
	}

	private void OnOrderPopupEnd()
	{
		// Runs when all queued lobby popups have finished; it records the first login in
		// PlayerPrefs.
		CheckFirstLogin();
	}

	/// <summary>
	/// Guards OnLastOrderPopupEnd so the daily bonus data is fetched at most once per scene
	/// instance.
	/// </summary>
	bool onceNewbiePopup = false;

	private void OnLastOrderPopupEnd()
	{
		if( !onceNewbiePopup )
		{
			//뉴비보너스 모달이 출석체크 팝업을 띄우는 트리거
			DailyBonusPopup.GetAPI_GetCheckDailyBonusData();
			onceNewbiePopup = true;
		}
	}

	public void OnClickNewbieEvent()
	{
		// Adds a loading entry before the newbie bonus API call, which is expected to remove it
		// when the data comes back.
		PopupManager.Instance.AddLoading();
		NewbieBonusPopup.GetAPI_ReGetNewbieBonusData();
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0);
	}

	/// <summary>
	/// Only the lobby entry counted as 2 whose previous scene value is 2 or more fetches the
	/// event-tab products. Every path reports BONUS_BOOSTER once; only the count-2 paths also set
	/// the first popup-check flag.
	/// </summary>
	private void BonusBoosterPopupConditionalyCreate()
	{
		//뉴비라면 ?
		if (LobbyManager.Instance.iLobbyJoinCount == 2)
		{
			//초기화
			if (2 <= (int)SceneManager.Instance._ePrevScene)
			{
				Singleton<PurchaseManager>.Instance.ReqProductList_ByShopType(PurchaseManager.eSHOP_TYPE.EVENT_TAP,
				(List<Info_Product> list, bool isSpecial, bool __isSuccess) =>
				{
					// A failed product request still reports the order and sets the flag, so the
					// popup queue and the version-check gate do not wait on it.
					if (__isSuccess == false)
					{
						ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.BONUS_BOOSTER);

						RefreshCheckPopup(PopupOrderManager.E_ORDER_KIND.BONUS_BOOSTER);

						return;
					}
					else
					{
						//제품리스트 딜레이 방지...
						if (list.Count == 0)
						{
							ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.BONUS_BOOSTER);

							RefreshCheckPopup(PopupOrderManager.E_ORDER_KIND.BONUS_BOOSTER);
						}
						else
						{
							//구매 가능 체크
							Info_Product cur_Info = list[0];
							// Only the first product's buyAble decides whether the popup is
							// queued; the popup gets the whole list, and finishing that purchase
							// closes it.
							if (cur_Info.buyAble)
							{
								//팝업 : 예약보너스 팝업
								ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.BONUS_BOOSTER_POPUP, (PopupBase __popup) =>
								{
									(__popup as BonusBoosterPopup).SetInfos(list);

									cur_Info.onPurchaseComplete = () =>
									{
										__popup.ClosePopup();
									};

								}, 850);

							}

							ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.BONUS_BOOSTER);

							RefreshCheckPopup(PopupOrderManager.E_ORDER_KIND.BONUS_BOOSTER);
						}
					}
				}, "");
			}
			else
			{
				ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.BONUS_BOOSTER);

				RefreshCheckPopup(PopupOrderManager.E_ORDER_KIND.BONUS_BOOSTER);
			}
		}
		else
		{
			ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.BONUS_BOOSTER);
		}
	}

	/// <summary>
	/// Same flow as the bonus booster check, but for starter-pack products, the welcome popup and
	/// the second popup-check flag.
	/// </summary>
	private void WelcomePopupConditionalyCreate()
	{
		//뉴비라면?
		if (LobbyManager.Instance.iLobbyJoinCount == 2)
		{
			//초기화
			if (2 <= (int)SceneManager.Instance._ePrevScene)
			{
				Singleton<PurchaseManager>.Instance.ReqProductList_ByShopType(
				PurchaseManager.eSHOP_TYPE.STARTER_PACK, (List<Info_Product> list, bool isSpecial, bool __isSuccess) =>
				{
					if (__isSuccess == false)
					{
						ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.STARTER_PACK);

						RefreshCheckPopup(PopupOrderManager.E_ORDER_KIND.STARTER_PACK);
					}
					else
					{
						//제품리스트 딜레이 방지...
						if (list.Count == 0)
						{
							ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.STARTER_PACK);

							RefreshCheckPopup(PopupOrderManager.E_ORDER_KIND.STARTER_PACK);
						}
						else
						{
							//구매 가능 체크
							Info_Product cur_Info = list[0];
							if (cur_Info.buyAble)
							{
								//팝업 : 웰컴킷 팝업
								ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.WELCOME_POPUP, (PopupBase __popup) =>
								{
									(__popup as WelcomePopup).SetInfos(list);

									cur_Info.onPurchaseComplete = () =>
									{
										__popup.ClosePopup();
									};

								}, 800);
							}

							ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.STARTER_PACK);

							RefreshCheckPopup(PopupOrderManager.E_ORDER_KIND.STARTER_PACK);
						}
					}
				
				}, "");
			}
			else
			{
				ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.STARTER_PACK);

				RefreshCheckPopup(PopupOrderManager.E_ORDER_KIND.STARTER_PACK);
			}

		}
		else
		{
			ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.STARTER_PACK);
		}
	}

	/// <summary>
	/// With the arena off it reports at once. Otherwise the order kind is reported right after the
	/// request is sent, before the reply, and reward popups are queued from the reply as they come.
	/// </summary>
	private void MonthlyArenaRewardPopupCreate()
	{
		if(LobbyManager.Instance.isMonthlyArenaActive == false)
		{
			ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.MONTHLY_ARENA_REWARD);
			return;
		}

		APIMonthlyArenaRankingPrizeReq req = new APIMonthlyArenaRankingPrizeReq();
		req.USN = GlobalData.g_iMyUserNo;
		Singleton<APIManager>.Instance.SendAPI<APIMonthlyArenaRankingPrizeRes>(req, (APIMonthlyArenaRankingPrizeRes res) =>
		{
			res.PrintLog();

			if (res.MonthlyPrizeYN == 1)
			{
				ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.ROYALHOLDEM_REWARD_POPUP,
				(PopupBase __popup) =>
				{
					// Prize date is shown as year.month, for example year 2 and month 9 display
					// "2.9".
					string strDate = string.Format("{0}.{1}", res.PreStandardYear, res.PreStandardMonth);
					(__popup as RewardPopup_EventGame).SetData(20, res.PreMonthlyRank, res.PreMonthlyPrize, strDate);
				},
				100);
			}

			if (res.DayPrizeYN == 1)
			{
				ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.ROYALHOLDEM_REWARD_POPUP,
				(PopupBase __popup) =>
				{
					(__popup as RewardPopup_EventGame).SetData(20, res.PreDayRank, res.PreDayPrize);
				},
				100);
			}
		}, APIManager.eParamType.Segment);

		ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.MONTHLY_ARENA_REWARD);
	}

	private void ApiEventTimeOffer()
	{
		// Cleared before the request so a failed or negative reply leaves the offer off.
		GlobalData._isLimitTimeOffer = false;

		string szQuery
			= string.Format("USN={0}&SiteKey={1}&ClientVer={2}",
			GlobalData.g_iMyUserNo,
			GlobalDefine.iSiteKey,
			GlobalDefine.iBundleVersion);

		string sUrl
			= GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_LimitTimeOffer, szQuery);

		DownManager.Add(EDownManagerType.API, sUrl, false, gameObject, "CBApiEventTimeOffer", "CApiFailEventTimeOffer");
	}

	private void CBApiEventTimeOffer(CDownManagerItem item)
	{

		// The offer counts only when the server returns ReturnCode 0 and OnOff 1.
		SimpleJSON.JSONNode jsonNode = SimpleJSON.JSONNode.Parse(item.objDownloaded as string);

		if (jsonNode["ReturnCode"].AsInt == 0)
		{
			int onOff = jsonNode["OnOff"].AsInt;
			int openTime = jsonNode["OpenTime"].AsInt;
			int reloadTime = jsonNode["ReloadTime"].AsInt;
			string lastViewDate = jsonNode["LastViewDate"].Value;
			string imgUrl = jsonNode["ImgUrl"].Value;
			string productId = jsonNode["ProductId"].Value;
			int offerSeq = jsonNode["OfferSeq"].AsInt;
			/* lastViewDate : 서버시간이다. = KR Standard Time, OpenTime : 분이다. */
			string btn1ImgUrl = jsonNode["Btn1ImgUrl"].Value;			
			string btn2ImgUrl = jsonNode["Btn2ImgUrl"].Value;

			if (onOff == 1)
			{
				bool bIsValidateDate = false;

				DateTime dLastViewDate;
				if (!DateTime.TryParse(lastViewDate, out dLastViewDate))
				{
					Debug.LogError("LimitTimeOffer::EvtLimit_SetLimit Error Date Format ");
				}

				//서버시간 전환 GTM-9:00
				TimeSpan added = new TimeSpan(-9, 0, 0);
				// LastViewDate is in server time; subtracting 9 hours brings it to UTC before
				// comparing with UtcNow. Example: 12:00 server time becomes 03:00 UTC, and
				// OpenTime 90 gives an expiry of 04:30 UTC.
				dLastViewDate = dLastViewDate.Add(added);

				DateTime expireTime = dLastViewDate.AddMinutes(openTime);

				DateTime currentTime = DateTime.UtcNow;

				// A positive tick count means the expiry is still in the future.
				if((expireTime - currentTime).Ticks > 0)
				{
					bIsValidateDate = true;
				}

				if (bIsValidateDate)
				{
					GlobalData._isLimitTimeOffer = true;

					DataHelper.Instance().Overwrite<TimeOfferInfo>(new TimeOfferInfo(offerSeq, expireTime, imgUrl, btn1ImgUrl, btn2ImgUrl, productId));
				}
				else
				{
					// An expired offer clears the stored product id instead of replacing the
					// stored offer.
					DataHelper.Instance().Find<TimeOfferInfo>()._strProductId = string.Empty;
				}
			}
		}
		else
		{
			Debug.Log("[mira:g]Error CBApiEventTimeOffer");
		}
	}

	private void CApiFailEventTimeOffer()
	{

	}

    private void ApiClientInfo()
    {
		// Device and tracking identifiers are sent with the user number; the free-text tracking
		// values are URL-escaped.
		string szQuery
			= string.Format("USN={0}&SiteKey={1}&ClientInfo={2}&LangType={3}&Platform={4}&UDID={5}&OneSignal={6}&MediaSource={7}&Campaign={8}&AdSet={9}&ADID={10}"
			, GlobalData.g_iMyUserNo
			, GlobalDefine.iSiteKey
			, GlobalDefine.strVersion
			, (int)GlobalDefine.eLanguage
			, GlobalDefine.iPlatform
			, SystemInfo.deviceUniqueIdentifier
			, TrackingManager.Instance.OneSignalPlayerID
			, WWW.EscapeURL(TrackingManager.Instance.MediaSource)
			, WWW.EscapeURL(TrackingManager.Instance.Campaign)
			, WWW.EscapeURL(TrackingManager.Instance.AdSet)
			, WWW.EscapeURL(TrackingManager.Instance.AdID)
			);
		
		string sUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_ClientInfo_v2, szQuery);
		DownManager.Add(EDownManagerType.API, sUrl, false, gameObject, "CBApiClientInfo", "CBApiFailClientInfo");
	}

	/// <summary>
	/// A failed request still reports FIRST_LOGIN so the popup order queue can finish.
	/// </summary>
	private void CBApiFailClientInfo()
	{
		ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.FIRST_LOGIN);
	}

	private void CBApiClientInfo(CDownManagerItem item)
	{
		SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(item.objDownloaded as string);

		if (null != node)
		{
			// FirstLoginCheck equal to 1 queues the welcome reward popup with JoinMoney; a
			// positive PassWordModiCheck queues the change-password popup.
			int firstLoginCheck = node["FirstLoginCheck"].AsInt;
			long joinMoney = (long)node["JoinMoney"].AsDouble;
			int passWordModiCheck = node["PassWordModiCheck"].AsInt;

			//보상 날짜에 따른 조건부 체크
			if (1 == firstLoginCheck)
			{
				ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.REWARD_POPUP, (PopupBase __popup) =>
				{
					(__popup as RewardPopup).SetData(1, joinMoney, RewardPopup.E_TitleMessage.WELCOME_BONUS);
				}, 950);
			}

			//신규접속유저 체크
			if (passWordModiCheck > 0)
			{
				ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.CHANGE_PASSWORD, (PopupBase __popup) =>
				{
					(__popup as ChangePassword).PrivacyPopup();
				});
			}
		}

		// Reported on every success path, even when neither popup was queued.
		ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.FIRST_LOGIN);
	}

	public void UpdateOption()
	{
	}

	private void CheckNickName()
	{
		//facebook 계정이면 닉네임 변경하라고 팝업 띄우기
		if (GlobalData.g_strNickName.Contains("fb@") ||
			GlobalData.g_strNickName.Contains("go@") || //google
			GlobalData.g_strNickName.Contains("ap@") || //appstore
			GlobalData.g_strNickName.Contains("guest") ||
			GlobalData.g_strNickName.Contains("ae@"))   //해외운영 appleId
		{
			ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.FIRST_NICKNAME, null, 860);
		}

		ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.CHANGENICKNAME);
	}

	private void CheckEventGame()
	{
		SendPacketManager.Send_LMCS_EventGameInfoReq();
	}

    //SpinBonus
    void CheckBonusSpin()
    {
		// The callback always reports BONUS_SPIN and updates the spin button's timer; the popup is
		// queued only on success.
		AssignManager.Instance.Check_BonusSpin(delegate (bool isSuccess, APIBonusSpin_PlayLogGet_Res __res)
		{
			if(isSuccess == true)
			{
				ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.BONUS_SPIN_POPUP, delegate (PopupBase createdPopup)
				{
					(createdPopup as BonusSpinPopup).init(__res);

				}, 600);
			}

			ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.BONUS_SPIN);

			TopController tmpController = GetController<TopController>();
			if (tmpController)
			{
				tmpController.SetSpinButton(__res.SpinRemainingTime);
			}
		});
	}

	//AdvertisingCount
	void CheckAdvertising()
	{
		// Sets the advertising label first, then asks the server for the lobby ad state. Results
		// 0, 11 and 12 all set the button's remaining time, and any other result is only logged.
		viewManager.GetView<View_Top>().lblAdvertising.text = StringPack.GetString("STRING_AD_FREECHIPS_GOLD");
		// The top controller is read once before the request, and the callback uses that captured
		// value.
		TopController tc = this.GetController<TopController>();
		API_AdvertisingReq req = new API_AdvertisingReq();
		req.USN = GlobalData.g_iMyUserNo;
		req.SetTpye = 0;
		req.Advertising = "Lobby";

		Singleton<APIManager>.Instance.SendAPI<API_AdvertisingRes>(req, (API_AdvertisingRes res) =>
		{
			res.PrintLog();
			if (res.Result == 0)
			{
				Debug.Log("Lobby API_AdvertisingReq succeed.");
				if (tc)
				{
					tc.SetAdvertisingButton(res.RemainTime);
				}
				else
				{
					Debug.Log("[Robin] CheckAdvertising tc null.");
				}
			}
			else if (res.Result == 11)
			{
				Debug.Log("Lobby API_AdvertisingReq failed : " + res.Result);
				if (tc)
				{
					tc.SetAdvertisingButton(res.RemainTime);
				}
				else
				{
					Debug.Log("[Robin] CheckAdvertising tc null.");
				}
			}
			else if (res.Result == 12)
			{
				Debug.Log("Lobby API_AdvertisingReq failed : " + res.Result);
				if (tc)
				{
					tc.SetAdvertisingButton(res.RemainTime);
				}
				else
				{
					Debug.Log("[Robin] CheckAdvertising tc null.");
				}
			}
			else
			{
				Debug.Log("Lobby API_AdvertisingReq failed : " + res.Result);
			}
		}, APIManager.eParamType.Segment);
	}

	void CheckRanking()
	{
		// Mode 0 reads the stored ranking action value. Value 0 marks this as the first open; any
		// other value, or a failed call, means NONE. The league ranking info request is sent
		// either way, and its reply acts on this status.
		API_ActionControll_Req req = new API_ActionControll_Req();
		req.USN = GlobalData.g_iMyUserNo;
		req.Mode = 0;
		req.EventSeq = 1;
		Singleton<APIManager>.Instance.SendAPI<API_ActionControll_Res>(req, (API_ActionControll_Res __res) =>
		{
			if (__res.ReturnCode == 0)
			{
				if (__res.ActionValue == 0)
				{
					_curRankingStatus = eRANKING_OPEN_STATE.FIRST_OPEN;
				}
				else
				{
					_curRankingStatus = eRANKING_OPEN_STATE.NONE;
				}
			}
			else
			{
				_curRankingStatus = eRANKING_OPEN_STATE.NONE;
			}
			SendPacketManager.Send_LMCS_LeagueRankingInfoReq();
		}, APIManager.eParamType.QueryString);
	}

	void CheckFirstLogin()
	{
		// Written once; later calls leave the existing key.
		if (!PlayerPrefs.HasKey("IS_FIRST_LOGIN"))
		{
			PlayerPrefs.SetString("IS_FIRST_LOGIN", "TRUE");
		}
	}

	void SetRankingPopup(LMSC_LeagueRankingInfoRes __res)
	{
		if (1 == __res.bPrizeOpenYN)
		{
			return;
		}
	}

	// spinbonus 스핀 남은 시간 갱신
	public void Update_LobbyBonusSpin()
	{
		// Refreshes the spin button timer from the play-log API; the reply assumes TopController
		// exists.
		APIBonusSpin_PlayLogGet_Req req = new APIBonusSpin_PlayLogGet_Req();
		req.USN = GlobalData.g_iMyUserNo;
		Singleton<APIManager>.Instance.SendAPI<APIBonusSpin_PlayLogGet_Res>(req, (APIBonusSpin_PlayLogGet_Res __res) =>
		{
			TopController tmpController = GetController<TopController>();
			tmpController.SetSpinButton(__res.SpinRemainingTime);
		}, APIManager.eParamType.QueryString);
	}

	void BottomControllerInit()
	{
		// Initialises bottom buttons only when the chip view's bottom controller was found.
		if (this.GetController<BottomController>() != null)
		{
			this.GetController<BottomController>().InitButtonActive();
		}
	}

	public void MiniGame_InitSetting()
	{
		// Both handlers listen to the same observer, and each ignores every event except the
		// basic-info reply requested just after.
		ClassSingleton<ObserverMiniGame>.Instance.Attach(MiniGame_EnableButton);

		ClassSingleton<ObserverMiniGame>.Instance.Attach(MiniGame_CheckGainItem);
		ClassSingleton<ObserverMiniGame>.Instance.OnApiBasicInfoReq();
	}

	//버튼 활성화 비활성화 
	public void MiniGame_EnableButton(MiniGame.eEvent __evt)
	{
		// Enables the mini-game button only while the observer reports a running event.
		if (MiniGame.eEvent.Evt_Api_BasicInfo != __evt) return;

		BottomController btc = this.GetController<BottomController>();

		if (btc != null)
		{
			bool isEvent = ClassSingleton<ObserverMiniGame>.Instance.Is_RunningEvent();

			btc.EnableBtn_MiniGame(isEvent);
		}
	}

	public void MiniGame_CheckGainItem(MiniGame.eEvent __evt)
	{
		if (MiniGame.eEvent.Evt_Api_BasicInfo != __evt) return;

		// Uses the same gate as the version check: both popup flags or the third lobby entry or
		// later. The reward popup also needs a pending reward and the lobby to be the open scene.
		if ((m_IsCheckPoup[0] && m_IsCheckPoup[1]) || LobbyManager.Instance.iLobbyJoinCount > 2)
		{
			if (ClassSingleton<ObserverMiniGame>.Instance.GetIsReward() &&
				SceneManager.eScene.Lobby == SceneManager.Instance._eOpenScene)
			{
				Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_LOBBY_REWARD_POPUP, 0);
				PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.MINIGAME_REWARD_POPUP, PopupManager.Popup_ActionType.ScaleAction);
			}
		}
	}

	#region UNITY_CALLBACK
	//Event & Exception
	void OnDestroy()
	{
        // Resets the league ranking tooltip, drops every queued lobby popup order and unregisters
        // the escape handler.
        if (Singleton<ToolTip>.Instance != null)
        {
			Singleton<ToolTip>.Instance.init_LeagueRanking_ToolTip();
		}
		ClassSingleton<PopupOrderManager>.Instance.Clear();

		DetachEscapeKey();
	}

	void Update()
	{	
		// Pops network packets only while this scene is the open one, so a lobby instance that is
		// being replaced does not consume another scene's packets.
		if (SceneManager.Instance.getOpenScene != gameObject)
			return;

		NetworkManager.instance.PopPacket();
	}

	#endregion
	bool isActivatablePopup = false;

	#region SitAndGo
	/// <summary>
	/// Table option number used by OnTutorialPopup_Cancel to join a table; 0 means none.
	/// </summary>
	int tempRecommandTableInfo;

	public void SetSitAndGoList(bool __isUpward)
	{
		// Shows the sit and go explain the first time, then draws the list sorted by register
		// money and seat count.
		Start_FunctionExplain(FunctionExplainController.MODE.SIT_AND_GO, true);

		SitAndGoList _info = DataHelper.Instance().Find<SitAndGoList>();
		if (null == _info) return;

		List<MS_QuarevanOption> _listInfo = _info.GetList();
		// Sorts the list GetList returns in place before handing it to the main controller.
		_listInfo.Sort(new CmpSitAndGo());

		GetController<MainController>().SetSitAndGoList(_listInfo, __isUpward);
	}
	#endregion

	#region Tournament
	public void SetTournamentList(bool __isUpward)
	{
		// Shows the tournament explain the first time before drawing the lobby tournament list.
		Start_FunctionExplain(FunctionExplainController.MODE.TOURNAMENT, true);

		TournamentList _info = DataHelper.Instance().Find<TournamentList>();
		if (null == _info) return;

		List<TournamentInfo> _listInfo = _info.GetLobbyTournaList();

		GetController<MainController>().SetTournamentList(_listInfo, __isUpward);
	}

	public void SetTournamentList_Special(bool __isUpward)
	{
		// Draws the special tab from the special subset of the stored tournament list; nothing
		// happens without a stored list.
		TournamentList _info = DataHelper.Instance().Find<TournamentList>();
		if (null == _info) return;

		List<TournamentInfo> _listInfo = _info.GetLobbyTournaList_Special();

		GetController<MainController>().SetTournamentList_Special(_listInfo, __isUpward);
	}
	#endregion

	#region Holdem & Omaha
	/// <summary>
	/// Orders tables by seed money, lowest first; equal seeds compare as 0.
	/// </summary>
	class CmpTableSeedMoney : IComparer<GameTable>
	{
		public int Compare(GameTable lhs, GameTable rhs)
		{
			if (lhs.sOption.n64SeedMoney > rhs.sOption.n64SeedMoney)
			{
				return  1;
			}
			else if (lhs.sOption.n64SeedMoney < rhs.sOption.n64SeedMoney)
			{
				return -1;
			}
			return 0;
		}
	}

	/// <summary>
	/// Orders tables by seed money, highest first.
	/// </summary>
	class CmpTableSeedMoneyReverse : IComparer<GameTable>
	{
		public int Compare(GameTable lhs, GameTable rhs)
		{
			if (lhs.sOption.n64SeedMoney < rhs.sOption.n64SeedMoney)
			{
				return 1;
			}
			else if (lhs.sOption.n64SeedMoney > rhs.sOption.n64SeedMoney)
			{
				return -1;
			}
			return 0;
		}
	}

	/// <summary>
	/// Orders sit and go options by register money, then by seat count. Example: 100 sorts before
	/// 200; two at 100 with 6 and 9 seats sort 6 first.
	/// </summary>
	class CmpSitAndGo : IComparer<MS_QuarevanOption>
	{
		public int Compare(MS_QuarevanOption lhs, MS_QuarevanOption rhs)
		{
			if (lhs.n64RegisterMoney < rhs.n64RegisterMoney)
			{
				return -1;
			}
			else if (lhs.n64RegisterMoney > rhs.n64RegisterMoney)
			{
				return 1;
			}
            else
            {
				if(lhs.bMaxSeat < rhs.bMaxSeat)
                {
					return -1;
                }
				else if(lhs.bMaxSeat > rhs.bMaxSeat)
                {
					return 1;
                }
            }
			return 0;
		}
	}

	int Sort_GameKind(GameTable _gtList1, GameTable _gtList2)
	{
		if (_gtList1.sOption.bSINo > _gtList2.sOption.bSINo)
			return 1;
		else
			return -1;

	}

	public void SetSportsList()
	{
	}

	public void UpdateSportsEvent()
	{
	}
	
	/// <summary>
	/// Maps menu index 0 to 5 onto the Event, Hold'em, Omaha, Tournament, Sit and Go and Special
	/// tabs; other indexes do nothing.
	/// </summary>
	public void Bridge_SelectLobbyMenu(int __curIndex, bool __isUpward)
	{
		LobbyManager.Instance.isFirstRecommend = false;

		switch (__curIndex)
		{
		case 0:
			OnTabGameKind(LobbyManager.eLobby_Tab_Type.Tab_Event, __isUpward);
			break;
		case 1:
			OnTabGameKind(LobbyManager.eLobby_Tab_Type.Tab_Holdem, __isUpward);
			break;
		case 2:
			OnTabGameKind(LobbyManager.eLobby_Tab_Type.Tab_Omaha, __isUpward);
			break;
		case 3:
			OnTabGameKind(LobbyManager.eLobby_Tab_Type.Tab_Tourna, __isUpward);
			break;
		case 4:
			OnTabGameKind(LobbyManager.eLobby_Tab_Type.Tab_SitAndGo, __isUpward);
			break;
		case 5:
			OnTabGameKind(LobbyManager.eLobby_Tab_Type.Tab_Special, __isUpward);
			break;
		}
	}

	/// <summary>
	/// Sets the background, then each tab sends its request and stores a one-shot callback that the
	/// matching reply runs to fill the list, scroll to the tab's index and remove loading.
	/// </summary>
	public void OnTabGameKind(LobbyManager.eLobby_Tab_Type type, bool __isUpward)
	{
		GetController<Controller_Background>().SetBackground(type);

		switch (type)
		{
		case LobbyManager.eLobby_Tab_Type.Tab_Event:
			Start_FunctionExplain(FunctionExplainController.MODE.LOBBY, true);
			GetController<MainController>().SetScroll(0);
			SetRecommend();
			break;
		case LobbyManager.eLobby_Tab_Type.Tab_Holdem:
			// Reset on each Hold'em or Omaha tab switch and by the table option list reply.
			_bMTableListReq = 0;
			SendPacketManager.Send_LMCS_MTableListReq(Convert.ToByte(ServerConfig.eSINO.SINO_NLHOLDEM));

			// Fired by the option list reply for Hold'em or an arena SI while the Hold'em tab is
			// current. It does nothing if the user has moved to the gold view by then.
			CallBack_MTableListRes_Holdem = () =>
			{
				if (LobbyManager.Instance.CUR_VIEW_STATE != LobbyManager.VIEW_STATE.CHIP) return;

				Start_TutorialPopup(FunctionExplainController.MODE.HOLDEM);
				GetController<MainController>().SetGameChanel(Convert.ToByte(ServerConfig.eSINO.SINO_NLHOLDEM));
				GetController<MainController>().SetScroll(1);
				PopupManager.Instance.DeleteLoading();
			};

			// With the arena on, the stored arena info is reset and fetched again, so the arena
			// table list is re-requested after the reply.
			if(LobbyManager.Instance.isMonthlyArenaActive == true)
			{
				DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>().PushPacket_ArenaInfoData(null);
				SendPacketManager.Send_LMCS_MonthlyArenaInfoReq();
			}
			
			break;
		case LobbyManager.eLobby_Tab_Type.Tab_Omaha:
			_bMTableListReq = 0;
			SendPacketManager.Send_LMCS_MTableListReq(Convert.ToByte(ServerConfig.eSINO.SINO_NLOMAHA));

			CallBack_MTableListRes_Omaha = () =>
			{
				Start_TutorialPopup(FunctionExplainController.MODE.OMAHA);

				GetController<MainController>().SetGameChanel(Convert.ToByte(ServerConfig.eSINO.SINO_NLOMAHA));
				GetController<MainController>().SetScroll(2);
				PopupManager.Instance.DeleteLoading();
			};

			break;
		case LobbyManager.eLobby_Tab_Type.Tab_Special:
			SendPacketManager.Send_LMCS_T_ListReq(0);
			CallBack_T_ListRes = () =>
			{
				SetTournamentList_Special(__isUpward);
				GetController<MainController>().SetScroll(5);
				PopupManager.Instance.DeleteLoading();
			};
			break;
		case LobbyManager.eLobby_Tab_Type.Tab_Tourna:
			SendPacketManager.Send_LMCS_T_ListReq(0);
			CallBack_T_ListRes = () =>
			{
				SetTournamentList(__isUpward);
				GetController<MainController>().SetScroll(3);
				PopupManager.Instance.DeleteLoading();
			};
			break;
		case LobbyManager.eLobby_Tab_Type.Tab_SitAndGo: 		//Sitandgo
			SendPacketManager.Send_LMCS_QuarevanOptionListReq();
			// The sit and go reply also triggers a ticket list request, so ticket-based entries
			// can refresh afterwards.
			CallBack_MTableList_Res_SitGo = () =>
			{
				//ticket
				SendPacketManager.Send_LMCS_UserTicketListReq();

				SetSitAndGoList(__isUpward);
				GetController<MainController>().SetScroll(4);
				PopupManager.Instance.DeleteLoading();
			};
			break;
		}
	}

	protected byte _bMTableListReq;
	
	//홀덤
	Action CallBack_MTableListRes_Holdem;
	/// <summary>
	/// Per-tab callbacks stored by OnTabGameKind and run by the matching reply handlers; they are
	/// not cleared after running, so a later reply of the same kind runs them again.
	/// </summary>
	Action CallBack_MTableListRes_Omaha;
	Action CallBack_MTableList_Res_SitGo;
	Action CallBack_T_ListRes;

	/// <summary>
	/// Drops the chip tab table callbacks before a recommend cycle, so recommend replies do not
	/// also redraw those tabs.
	/// </summary>
	void ClearCallBack()
	{
		CallBack_MTableListRes_Holdem = null;
		CallBack_MTableListRes_Omaha = null;
		CallBack_MTableList_Res_SitGo = null;
	}
	#endregion

	/// <summary>
	/// Starts a recommend cycle unless one is pending. It resets the counters, sends each request
	/// with one expected reply per key, then sets CallBackRecommend, which OnCallBackRecommend
	/// calls once every reply has arrived.
	/// </summary>
	public void SetRecommend()
	{
		if (ISCallBackRecommend()) return;
		
		GetController<MainController>().ClearRecommendItem();

		ClearCallBack();
		// Resetting here leaves the store null when no cycle was running before; the Add calls
		// below then create a fresh one.
		Clear_CheckRecommendResponse();

		if(LobbyManager.Instance.isMonthlyArenaActive == true)
		{
			DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>().PushPacket_ArenaInfoData(null);
			SendPacketManager.Send_LMCS_MonthlyArenaInfoReq();
			Add_CheckRecommendResponse("LMSC_MonthlyArenaInfoRes");
		}
		
		SendPacketManager.Send_LMCS_MTableListReq(Convert.ToByte(ServerConfig.eSINO.SINO_NLHOLDEM));
		Add_CheckRecommendResponse("LMSC_MTableListRes");
		SendPacketManager.Send_LMCS_T_ListReq(0);
		Add_CheckRecommendResponse("LMSC_T_ListRes");

		CallBackRecommend = DelegateRecommend;
	}

	public void OnLobbyListAll()
	{
		LobbyManager.Instance.LobbyTabKind = LobbyManager.eLobby_Tab_Type.Tab_Event;

		// Requests the table list only if none has been stored yet.
		if (null == DataHelper.Instance().Find<GameTableList>())
		{
			SendPacketManager.Send_LMCS_TableListReq(1);
		}
	}

	public void OnButtons()
    {
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0);
    }

	public void OnDisconnect(int iServerId)
    {
    }

    public void ReconnectMsg(int iServerId)
    {   
        // Shows the reconnect state for the given server on the chip view's top bar.
        viewManager.GetView<View_Top>().SetActiveReconnect(iServerId);
    }

	#region Tutorial
	public void GoHoldemTap()
	{
		// Tutorial navigation helpers switch the chip view's tab; some also force their explain
		// regardless of PlayerPrefs.
		View_Main viewMain = viewManager.GetView<View_Main>();
		viewMain._tabGameType.SetTabGameType(LobbyManager.eLobby_Tab_Type.Tab_Holdem, true);
	}

	public void GoOmahaTap()
	{
		View_Main viewMain = viewManager.GetView<View_Main>();
		viewMain._tabGameType.SetTabGameType(LobbyManager.eLobby_Tab_Type.Tab_Omaha, true);
	}

	public void GoEventTap()
	{
		View_Main viewMain = viewManager.GetView<View_Main>();
		viewMain._tabGameType.SetTabGameType(LobbyManager.eLobby_Tab_Type.Tab_Event, true);

		Start_FunctionExplain(FunctionExplainController.MODE.LOBBY, false);
	}

	public void GoEventTapNoExplain()
	{
		View_Main viewMain = viewManager.GetView<View_Main>();
		viewMain._tabGameType.SetTabGameType(LobbyManager.eLobby_Tab_Type.Tab_Event, true);
	}

	public void GoTournamentTap()
	{
		View_Main viewMain = viewManager.GetView<View_Main>();
		viewMain._tabGameType.SetTabGameType(LobbyManager.eLobby_Tab_Type.Tab_Tourna, true);

		Start_FunctionExplain(FunctionExplainController.MODE.TOURNAMENT, false);
	}

	public void GoSitAndGoTap()
	{
		View_Main viewMain = viewManager.GetView<View_Main>();
		viewMain._tabGameType.SetTabGameType(LobbyManager.eLobby_Tab_Type.Tab_SitAndGo, true);

		Start_FunctionExplain(FunctionExplainController.MODE.SIT_AND_GO, false);
	}

	//TUTORIAL POPUP OPEN!
	public void GoTutorialPopup()
	{
		// Always opens the tutorial popup in Hold'em mode.
		TutorialPopup popup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TUTORIAL_POPUP, PopupManager.Popup_ActionType.ScaleAction) as TutorialPopup;
		popup.initWithMode(TutorialPopup.MODE.HOLDEM);
	}

	public void WaitGoExplain(LobbyManager.VIEW_STATE viewState, Action actionFunc)
	{
		StartCoroutine(IEWaitGoExplain(viewState, actionFunc));
	}

	/// <summary>
	/// Switches view if needed, then checks each frame until neither the scene loading screen nor
	/// the popup loading is active. After a further 0.3 seconds it runs the action, so the explain
	/// starts on a settled screen.
	/// </summary>
	public IEnumerator IEWaitGoExplain(LobbyManager.VIEW_STATE viewState, Action actionFunc)
	{
		//현재 보여주고 있는 뷰와 다르면 변경
		if (viewState != LobbyManager.Instance.CUR_VIEW_STATE)
		{
			SetView(viewState);
		}

		while (true)
		{
			if (!SceneLoadingUI.Instance.IsLoading() && !PopupManager.Instance.IsLoadingActive())
			{
				break;
			}
			yield return null;
		}

		yield return YieldCache.WaitForSeconds(0.3f);

		if (null != actionFunc)
		{
			actionFunc();
		}

		yield return null;
	}
	#endregion

	public void OnChangeNickName(string strNewNickName)
    {
        // Updates the displayed name first, then the global and login copies that later screens
        // read.
        SetNickName(strNewNickName);

        GlobalData.g_strNickName = strNewNickName;
        GlobalData.GetDBLoginInfo().osNickName = strNewNickName;
    }

    public void OnPopupStore()
    {
		ShopPopup popup = PopupManager.Instance.CreatePopup<ShopPopup>(PopupManager.Popup_Type.SHOP_POPUP, PopupManager.Popup_ActionType.ScaleAction);

		popup.NormalShop();
	}

	public void OnCheckLoginType()
    {
		// Sends one tracking event named after the login type; an unmatched type falls through to
		// the final event.
		if (GlobalData.g_eLoginType == GlobalData.eLOGIN_TYPE.eLoginType_Facebook)
		{
			TrackingManager.Instance.InAppEvent("login_facebook");
		}
		else if (GlobalData.g_eLoginType == GlobalData.eLOGIN_TYPE.eLoginType_Google)
		{
			TrackingManager.Instance.InAppEvent("login_google");
		}
		else if (GlobalData.g_eLoginType == GlobalData.eLOGIN_TYPE.eLoginType_GameCenter)
		{
			TrackingManager.Instance.InAppEvent("login_gamecenter");
		}
		else if (GlobalData.g_eLoginType == GlobalData.eLOGIN_TYPE.eLoginType_Facebook)
		{
			TrackingManager.Instance.InAppEvent("login_guest");
		}
		else if (GlobalData.g_eLoginType == GlobalData.eLOGIN_TYPE.eLoginType_SigninWithApple)
		{
			TrackingManager.Instance.InAppEvent("login_apple");
		}
		else
		{
			TrackingManager.Instance.InAppEvent("login_calrivia");
		}
    }

	#region Packet Response

	void OnPacket(PacketPackage obj)
	{
		// Each packet type goes to its OnResponse overload by a runtime type test; packet types
		// not listed here are ignored.
		HS_PK_HEADER pck = obj.pck;

		#region 테이블목록
		#region tableoption
		if (pck is LMSC_TableOptionList)
		{
			OnResponse(pck as LMSC_TableOptionList);
		}
		else if (pck is LMSC_TableOptionAdd)
		{
			OnResponse(pck as LMSC_TableOptionAdd);
		}
		else if (pck is LMSC_TableOptionChange)
		{
			OnResponse(pck as LMSC_TableOptionChange);
		}
		#endregion
		#region gameserverlist
		else if (pck is LMSC_GSList)
		{
			OnResponse(pck as LMSC_GSList);
		}
		else if (pck is LMSC_AddGs)
		{
			OnResponse(pck as LMSC_AddGs);
		}
		else if (pck is LMSC_DelGs)
		{
			OnResponse(pck as LMSC_DelGs);
		}
		#endregion
		#region table
		else if (pck is LMSC_TableList)
		{
			OnResponse(pck as LMSC_TableList);
		}
		else if (pck is LMSC_AddTable)
		{
			OnResponse(pck as LMSC_AddTable);
		}
		else if (pck is LMSC_DelTable)
		{
			OnResponse(pck as LMSC_DelTable);
		}
    #endregion
    #endregion
    #region form코드
    else if (pck is LMSC_MiddleTableInfo)
		{
			//채널서버
			OnResponse(pck as LMSC_MiddleTableInfo);
		}
		else if (pck is LMSC_SeatDownInfo)
		{
			//채널서버
		}
		else if (pck is LMSC_CreateRoomRes)
		{
			OnResponse(pck as LMSC_CreateRoomRes);

		}
		else if (pck is LMSC_CreateFreeRoomRes)
		{
			OnResponse(pck as LMSC_CreateFreeRoomRes);
		}
		else if (pck is LMSC_FreeRoomInfoRes)
		{
			OnResponse(pck as LMSC_FreeRoomInfoRes);

		}
		else if (pck is LMSC_BuddyRankingRes)
		{
			OnResponse(pck as LMSC_BuddyRankingRes);
		}
		else if (pck is LMSC_BuddyLobbyListRes)
		{
			OnResponse(pck as LMSC_BuddyLobbyListRes);
		}
		else if (pck is LMSC_AccountInfo)
		{
			OnResponse(pck as LMSC_AccountInfo);
		}
		else if (pck is LMSC_AccountInfo2)
		{
			OnResponse(pck as LMSC_AccountInfo2);
		}
		else if (pck is LMSC_AccountInfo3)
		{
			OnResponse(pck as LMSC_AccountInfo3);

		}
		else if (pck is LMSC_EntranceNotice)
		{
			OnResponse(pck as LMSC_EntranceNotice);
		}
		else if (pck is LMSC_QuestListRes)
		{
			OnResponse(pck as LMSC_QuestListRes);
		}
		else if (pck is LMSC_QuestRewardRes)
		{
			OnResponse(pck as LMSC_QuestRewardRes);
		}
		else if (pck is LMSC_QuestUpdateInfo)
		{
			OnResponse(pck as LMSC_QuestUpdateInfo);
		}
		else if (pck is LMSC_QuestNew)
		{
			OnResponse(pck as LMSC_QuestNew);
		}
		else if (pck is LMSC_SystemMessageNotice)
		{
			OnResponse(pck as LMSC_SystemMessageNotice);
		}
		else if (pck is LMSC_FreeRefillGetRes)
		{
			OnResponse(pck as LMSC_FreeRefillGetRes);
		}
		else if (pck is LMSC_FreeRefillSetRes)
		{
			OnResponse(pck as LMSC_FreeRefillSetRes);
		}
		else if (pck is LMSC_TableInfoRes)
		{
			OnResponse(pck as LMSC_TableInfoRes);
		}
		else if (pck is LMSC_RakeBackRes)
		{
			OnResponse(pck as LMSC_RakeBackRes);
		}
		else if (pck is LMSC_UserProfileRes)
		{
			OnResponse(pck as LMSC_UserProfileRes);
		}
		else if (pck is LMSC_NoticeSlippaper)
		{
			OnResponse(pck as LMSC_NoticeSlippaper);
		}
		else if (pck is LMSC_TLBasicInfo)
		{
			OnResponse(pck as LMSC_TLBasicInfo);

		}
		else if (pck is LMSC_T_ListRes)
		{
			OnResponse(pck as LMSC_T_ListRes);

		}
		else if (pck is LMSC_TLChangeState)
		{
			OnResponse(pck as LMSC_TLChangeState);
		}
		else if (pck is LMSC_TMLobbyInfoRes)
		{
			OnResponse(pck as LMSC_TMLobbyInfoRes);
		}
		else if (pck is LMSC_TLBlindOption)
		{
			OnResponse(pck as LMSC_TLBlindOption);
		}
		else if (pck is LMSC_TLGameServerInfo)
		{
			OnResponse(pck as LMSC_TLGameServerInfo);
		}
		else if (pck is LMSC_TLRegistrationRes)
		{
			OnResponse(pck as LMSC_TLRegistrationRes);
		}
		else if (pck is LMSC_TEntranceNotice2)
		{
			OnResponse(pck as LMSC_TEntranceNotice2);
		}
		else if (pck is LMSC_EnabelTicketRes)
		{
			OnResponse(pck as LMSC_EnabelTicketRes);
		}
		else if (pck is LMSC_ChipsTransferRes)
		{
			OnResponse(pck as LMSC_ChipsTransferRes);
		}
		else if (pck is LMSC_CheckChipsTransferRes)
		{
			OnResponse(pck as LMSC_CheckChipsTransferRes);
		}
		else if (pck is LMSC_RoomListRes)
		{
			OnResponse(pck as LMSC_RoomListRes);
		}
		else if (pck is LMSC_WaitListRes)
		{
			OnResponse(pck as LMSC_WaitListRes);
		}
		else if (pck is LMSC_WaitListNoticeReq)
		{
			OnResponse(pck as LMSC_WaitListNoticeReq);
		}
		else if (pck is LMSC_OperatorMessage)
		{
			OnResponse(pck as LMSC_OperatorMessage);
		}
		else if (pck is LMSC_AddWaitInfo)
		{
			OnResponse(pck as LMSC_AddWaitInfo);
		}
		else if (pck is LMSC_DelWaitInfo)
		{
			OnResponse(pck as LMSC_DelWaitInfo);
		}
		else if (pck is LMSC_PasswordChangeRes)
		{
			OnResponse(pck as LMSC_PasswordChangeRes);
		}
		else if (pck is LMSC_EventNotice)
		{
			OnResponse(pck as LMSC_EventNotice);
		}
		else if (pck is LMSC_EventRewardTicket)
		{
			OnResponse(pck as LMSC_EventRewardTicket);
		}
		else if (pck is LMSC_UserTicketListRes4)
		{
			OnResponse(pck as LMSC_UserTicketListRes4);
		}
		else if (pck is LMSC_MTableListRes)
		{
			OnResponse(pck as LMSC_MTableListRes);
		}
		else if (pck is LMSC_MTableInfoRes)
		{
			OnResponse(pck as LMSC_MTableInfoRes);
		}
		else if (pck is LMSC_InboxNotice)
		{
			OnResponse(pck as LMSC_InboxNotice);
		}
		else if (pck is LMSC_M_EnabelRegTourRes)
		{
			OnResponse(pck as LMSC_M_EnabelRegTourRes);
		}
		else if (pck is LMSC_M_RegistedTourListInfo)
		{
			OnResponse(pck as LMSC_M_RegistedTourListInfo);
		}
		else if (pck is LMSC_EnabelRegTourRes)
		{
			OnResponse(pck as LMSC_EnabelRegTourRes);
		}
		else if (pck is LMSC_TListChangePlayer)
		{
			OnResponse(pck as LMSC_TListChangePlayer);
		}
		else if (pck is LMSC_RankingResultNotice)
		{
			OnResponse(pck as LMSC_RankingResultNotice);
		}
		else if (pck is LMSC_RankingResultRewardRes)
		{
			OnResponse(pck as LMSC_RankingResultRewardRes);
		}
		else if (pck is LMSC_EventGameNoticeRes)
		{
			OnResponse(pck as LMSC_EventGameNoticeRes);
		}
		else if (pck is LMSC_LeagueRankingInfoRes)
		{
			OnResponse(pck as LMSC_LeagueRankingInfoRes);
		}
		else if (pck is LMSC_LeagueRankingRewardRes)
		{
			OnResponse(pck as LMSC_LeagueRankingRewardRes);
		}
		else if (pck is LMSC_LeagueRankingRes)
		{
			OnResponse(pck as LMSC_LeagueRankingRes);
		}
		else if (pck is LMSC_LeagueRankingResultNotice)
		{
			OnResponse(pck as LMSC_LeagueRankingResultNotice);
		}
		else if (pck is LMSC_LeagueRankingSeasonEnd)
		{
			OnResponse(pck as LMSC_LeagueRankingSeasonEnd);
		}
		else if (pck is LMSC_QuarevanOptionListRes)
		{
			OnResponse(pck as LMSC_QuarevanOptionListRes);
		}
		else if (pck is LMSC_QuarevanOptionAdd)
		{
			OnResponse(pck as LMSC_QuarevanOptionAdd);
		}
		else if (pck is LMSC_QuarevanOptionDel)
		{
			OnResponse(pck as LMSC_QuarevanOptionDel);
		}
		else if (pck is LMSC_MonthlyArenaInfoRes)
		{
			OnResponse(pck as LMSC_MonthlyArenaInfoRes);
		}
		else if (pck is LMSC_MonthlyArenaUserInfoRes)
		{
			OnResponse(pck as LMSC_MonthlyArenaUserInfoRes);
		}
		else if (pck is LMSC_MonthlyArenaRankingListRes)
		{
			OnResponse(pck as LMSC_MonthlyArenaRankingListRes);
		}
		else if (pck is LMSC_MonthlyArenaNoticeInfo)
		{
			OnResponse(pck as LMSC_MonthlyArenaNoticeInfo);
		}
		else if (pck is LMSC_TicketMakingListRes2)
		{
			OnResponse(pck as LMSC_TicketMakingListRes2);
		}
		else if (pck is LMSC_TicketMakingRes)
		{
			OnResponse(pck as LMSC_TicketMakingRes);
		}
		//Gold
		else if (pck is LMSC_AllGameStatisticsRes)
		{
			OnResponse(pck as LMSC_AllGameStatisticsRes);
		}
		else if (pck is LMSC_GoldUserProfileRes)
		{
			OnResponse(pck as LMSC_GoldUserProfileRes);
		}
		else if (pck is LMSC_GoldRakeBackRes)
		{
			OnResponse(pck as LMSC_GoldRakeBackRes);
		}
		else if (pck is LMSC_GoldRefillTimeRes)
		{
			OnResponse(pck as LMSC_GoldRefillTimeRes);
		}
		else if (pck is LMSC_GoldRefillRes)
		{
			OnResponse(pck as LMSC_GoldRefillRes);
		}
		else if (pck is LMSC_SafeBoxDataRes)
		{
			OnResponse(pck as LMSC_SafeBoxDataRes);
		}
		else if (pck is LMSC_SafeBoxBankingRes)
		{
			OnResponse(pck as LMSC_SafeBoxBankingRes);
		}
		else if (pck is LMSC_SafeBoxHistoryRes)
		{
			OnResponse(pck as LMSC_SafeBoxHistoryRes);
		}
		else if (pck is LMSC_SafeBoxHistoryAdd)
		{
			OnResponse(pck as LMSC_SafeBoxHistoryAdd);
		}
		else if (pck is LMSC_SafeBoxLossLimitRes)
		{
			OnResponse(pck as LMSC_SafeBoxLossLimitRes);
		}
		else if (pck is LMSC_TReEntryUserDataRes)
		{
			OnResponse(pck as LMSC_TReEntryUserDataRes);
		}
		#endregion
	}

	public void OnSysError(ServerIdInfo serverInfo)
    {
        // Only code 31 is handled, which the code's comment marks as a duplicate connection: it
        // shows the isolation and help message and logs it.
        int iArg1 = serverInfo.iArg1;

        switch (iArg1)
        {
            case 31: // 중복접속
				string strTemp = StringPack.GetString("STRING_LOGIN_ISOLATION") + "\n" + StringPack.GetString("STRING_HELP_EMAIL");
				PopupManager.Instance.CreatePopup_Ok(strTemp, null, 30);
                NetworkManager.instance.ApiErrorLog_ISOLATION("LobbyScene::OnSysError IDS_BLOCK_USER");
                break;
        }
	}

	public void UpdateChipTableList()
	{		
		// Refreshes the current chip tab's table data; tournament, special and sit and go tabs are
		// skipped.
		if(LobbyManager._instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.CHIP)
		{
			if (LobbyManager.Instance.LobbyTabKind != LobbyManager.eLobby_Tab_Type.Tab_Tourna && LobbyManager.Instance.LobbyTabKind != LobbyManager.eLobby_Tab_Type.Tab_Special && LobbyManager.Instance.LobbyTabKind != LobbyManager.eLobby_Tab_Type.Tab_SitAndGo)
			{
				OnTabGameKind(LobbyManager.Instance.LobbyTabKind, true);
			}
		}	
	}

	#region IEscapeKey

	void AttachEscapeKey()
	{
		// Registers with the escape-key observer in Start; OnDestroy removes it.
		ClassSingleton<ObserverEscapeKey>.Instance.Insert(this);
	}

	void DetachEscapeKey()
	{
		ClassSingleton<ObserverEscapeKey>.Instance.Detach(this);
	}

	public void RunEscapeKeyEvent()
	{
		// While lobby popup orders are still registered the quit prompt is suppressed, so Back
		// cannot interrupt the popup sequence.
		if (0 < ClassSingleton<PopupOrderManager>.Instance.getRegisteredOrderCount)
		{
			Debug.LogWarning("로비 팝업명령처리중에는 이곳 호출 방지.");
			return;
		}

		PopupManager.Instance.CreatePopup_OkCancel(StringPack.GetString("STRING_MANAGER_QUIT_POP_MSG"), PopupManager.Instance.OnQuitGame, null);
	}
	#endregion

	void OnResponse(LMSC_SafeBoxDataRes packet)
    {
		// Stores the safe box balance, then refreshes the safe box and daily-loss popups only if
		// they are open.
		PopupManager.Instance.DeleteLoading();

		DataHelper.Instance().FindOrCreateNew<SafeBox.Module.Data>().SafeBoxMoney = packet.rSafeBox.n64SafeBoxMoney;

		SafeBox_Popup safeBoxPopup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.SAFEBOX_POPUP) as SafeBox_Popup;
		if (safeBoxPopup != null)
        {
			safeBoxPopup.Update_Account(true);
			safeBoxPopup.Update_LMSC_SafeBoxDataRes();
        }

		DailyLoss_Config_Popup dailyLossPopup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.DAILYLOSS_CONFIG_POPUP) as DailyLoss_Config_Popup;
		if (dailyLossPopup != null)
		{
			dailyLossPopup.Set_PacketData(packet);
		}
	}

	void OnResponse(LMSC_SafeBoxBankingRes packet)
    {
		// Stores both balances before refreshing any open popup, so each popup reads the updated
		// values.
		DataHelper.Instance().FindOrCreateNew<SafeBox.Module.Data>().SafeBoxMoney = packet.n64SafeBoxMoney;
		GlobalData.SetTotalAccount(packet.nAccountSeqNo, packet.n64HaveMoney);
		UpdateMoney(packet.n64HaveMoney);


		SafeBox_Popup safeBoxPopup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.SAFEBOX_POPUP) as SafeBox_Popup;
		if (safeBoxPopup != null)
		{
			safeBoxPopup.Update_LMSC_SafeBoxBankingRes();
			safeBoxPopup.Update_Account(true);
		}

		ProfilePopup profilePopup = PopupManager.Instance.GetSafePopupByType<ProfilePopup>(PopupManager.Popup_Type.PROFILE_POPUP);
		if (null != profilePopup)
		{
			profilePopup.SetMoney(packet.n64HaveMoney);
			profilePopup.Set_SafeBox_Money(packet.n64SafeBoxMoney);
		}

		GoldProfilePopup GoldProfilePopup = PopupManager.Instance.GetSafePopupByType<GoldProfilePopup>(PopupManager.Popup_Type.GOLD_PROFILE_POPUP);
		if (null != GoldProfilePopup)
        {
			GoldProfilePopup.SetMoney();
			GoldProfilePopup.Set_SafeBox_Money(packet.n64SafeBoxMoney);
		}

		PopupManager.Instance.DeleteLoading();
	}

	void OnResponse(LMSC_SafeBoxHistoryRes packet)
    {
		// Replaces the stored safe box history with the reply's list.
		DataHelper.Instance().FindOrCreateNew<SafeBox.Module.Data>().Set_SafeBox_History(packet.historyList);
	}

	void OnResponse(LMSC_SafeBoxHistoryAdd packet)
    {
		// Appends one history entry. Banking types 1 and 2 each show a toast with the formatted
		// amount, and other types show none. A money-update event is fired in every case.
		DataHelper.Instance().FindOrCreateNew<SafeBox.Module.Data>().Add_SafeBox_History(packet.history);

		string _text = "";

		if (1 == packet.history.bBankingType)
        {
			_text = "STRING_SAFESYSTEM_TOASTPOPUP1";
		}
		else if (2 == packet.history.bBankingType)
		{
			_text = "STRING_SAFESYSTEM_TOASTPOPUP2";
		}

		if (!_text.Equals(""))
        {
			string money = GameManager.Instance.ToStringMoney(packet.history.n64BankingAmount, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
			_text = string.Format(StringPack.GetString(_text), money);
			Singleton<ToastPopup>.Instance.toastMessage(_text, ToastPopup.ePos.ePos_Center, false);
		}

		EventManager.Instance.OnEvtPut(EParam.Evt_UpdateMoney, null);
    }

	void OnResponse(LMSC_SafeBoxLossLimitRes packet)
    {
		PopupManager.Instance.DeleteLoading();
		DailyLoss_Config_Popup dailyLossPopup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.DAILYLOSS_CONFIG_POPUP) as DailyLoss_Config_Popup;
		if (dailyLossPopup != null)
        {
			dailyLossPopup.Update_DailyLoss(packet);
		}
	}

	void OnResponse(LMSC_TicketMakingRes packet)
    {
		// Error 0 opens the ticket result popup and then sets its static result fields; 12 shows
		// the not-enough message; 99 shows the emoticon message; other codes show nothing.
		string szMsg = null;

		switch (packet.bErrorCode)
        {
			case 0:
				{
					PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TICKET_PRODUCTION_RESULT_POPUP, PopupManager.Popup_ActionType.ScaleAction);
					TicketProdResultPopup.resultTicketState = packet.bResultType;
					TicketProdResultPopup.resultTicketValue = packet.nResultTicketValue;
				}
				break;
			case 12:
				{
					szMsg = StringPack.GetString("STRING_MAKING_TICKET_NOTENOUGH1") + "\n\n" + StringPack.GetString("STRING_MAKING_TICKET_NOTENOUGH2");
					PopupManager.Instance.CreatePopup_Ok(szMsg, null, 30);
				}
				break;
			case 99:
				{
					szMsg = StringPack.GetString("STRING_ACTION_EMOTICON_POPUP");
					PopupManager.Instance.CreatePopup_Ok(szMsg, null, 30);
				}
				break;
		}
    }

	void OnResponse(LMSC_TicketMakingListRes2 packet)
    {
		// Only a successful reply is forwarded to an open ticket list popup; 99 shows a message
		// and other codes are ignored.
		byte bErrorCode = packet.bErrorCode;

		switch (bErrorCode)
        {
			case 0:
				TicketListPopup popup = PopupManager.Instance.GetSafePopupByType<TicketListPopup>(PopupManager.Popup_Type.TOURNAMENT_TICKETLIST);
				if (popup != null)
				{
					popup.OnPacket_M_RegistedTourListProdInfo(packet);
				}
				break;
			case 99:
				string szMsg = StringPack.GetString("STRING_ACTION_EMOTICON_POPUP");
				PopupManager.Instance.CreatePopup_Ok(szMsg, null, 30);
				break;

		}
	}

	#region 3.0 홀덤
	void OnResponse(LMSC_BuddyRankingRes packet)
	{
	}

	void OnResponse(LMSC_BuddyLobbyListRes packet)
	{
	}
	#endregion

	#region 3.0 토너먼트

	void OnResponse(LMSC_TListChangePlayer packet)
	{
		// Forwards the change to the tournament's own callback when the tournament is in the
		// stored list and has one.
		TournamentInfo _info = DataHelper.Instance().Find<TournamentList>().Find(packet.nTournamentNo);
		if (null != _info && null != _info.callBack_ListChangePlayer)
		{
			_info.callBack_ListChangePlayer(packet);
		}
	}
	#endregion

	#region 고정/프리패킷
	void OnResponse(LMSC_TableOptionList packet)
	{
		// Clears the pending table-request marker, then merges the option list into the store.
		_bMTableListReq = 0;

		try
		{
			TableOptions tableOptions = DataHelper.Instance().FindOrCreateNew<TableOptions>();

			foreach (MS_TableOption option in packet.table_option)
			{
				// Arena options are created only if missing. Table money is 50 times the seed and
				// the entry fee 80 times, so seed 100 gives 5,000 and 8,000. Ante arenas double
				// the seed and use 100 times that for both: seed 100 gives 20,000.
				if (MonthlyArena.DEF.IsArena(option.bSINo) == true)
				{
					var currentOption = tableOptions.Find(option.wTableOptionNo);
					if (currentOption == null)
					{
						currentOption = new TableOption(option);
						currentOption.n64SeedMoney = option.n64SeedMoney;

						currentOption.n64TableMoney = currentOption.n64SeedMoney * 50;
						currentOption.n64EnterFee = currentOption.n64SeedMoney * 80;

						if(MonthlyArena.DEF.IsArena_Ante(option.bSINo) == true)
						{
							long table_seedmoney = option.n64SeedMoney * 2;
							currentOption.n64TableMoney = table_seedmoney* 100;
							currentOption.n64EnterFee = table_seedmoney * 100;
						}

						tableOptions.Add(currentOption);
					}
				}
				else
				{
					//메모리 할당을 줄이기 위해 :홀덤전용 TableOptions.cs에서는 Find->null일 경우 new() 후 Add()호출
					tableOptions.Add(option);
				}
			}
		}
		catch
		{
			// Any exception while merging is only logged, and options already added stay in the
			// store.
			Debug.LogError("LMSC_TableOptionList bOptionCount == 0");
		}
	}

	void OnResponse(LMSC_TableOptionAdd packet)
	{
		// Creates and stores a new option store when none exists yet.
		TableOptions tableOptions = DataHelper.Instance().Find<TableOptions>();
		if (null != tableOptions)
		{
			tableOptions.Add(packet.table_option);
		}
		else
		{
			tableOptions = new TableOptions();
			tableOptions.Add(packet.table_option);
			DataHelper.Instance().Overwrite<TableOptions>(tableOptions);
		}
	}

	void OnResponse(LMSC_TableOptionChange packet)
	{
		// Only the use type of an existing option changes; unknown option numbers are ignored.
		TableOption _option = DataHelper.Instance().Find<TableOptions>().Find(packet.wTableOptionNo);

		if (null != _option)
		{
			_option.bUseType = packet.bUseType;
		}
	}

	void OnResponse(LMSC_AddGs packet)
	{
		// 게임서버 추가사항은 오지 않는다.
	}

	void OnResponse(LMSC_DelGs packet)
	{
		// 게임서버 제거사항은 오지 않는다.
	}

	void OnResponse(LMSC_GSList packet)
	{
		// A reply without a server list is ignored; otherwise the list is created or appended to.
		if (null == packet.gslist) return;
		
		GameServerList _info = DataHelper.Instance().Find<GameServerList>();
		if (null == _info)
		{
			DataHelper.Instance().Overwrite<GameServerList>(new GameServerList(packet.gslist));
		}
		else
		{
			_info.AddRange(packet.gslist);
		}
	}

	void OnResponse(LMSC_TableList packet)
	{

		// Both branches create the stored table list if it is missing and otherwise append to it.
		if (null != packet.tables)
		{
			if (Define.BITCOMPARE(packet.bSendAll, 1u))
			{
				GameTableList _info = DataHelper.Instance().Find<GameTableList>();
				if (null == _info)
				{
					DataHelper.Instance().Overwrite<GameTableList>(new GameTableList(packet.tables));
				}
				else
				{
					_info.AddRange(packet.tables);
				}
			}
			else
			{
				GameTableList _info = DataHelper.Instance().Find<GameTableList>();
				if (null == _info)
				{
				    DataHelper.Instance().Overwrite<GameTableList>(new GameTableList(packet.tables));
				}
				else
				{
					_info.AddRange(packet.tables);
				}
			}
		}

		// Replies for these SI numbers advance the gold tab's table-count callback, one call per
		// reply.
		if (24 == packet.bSINo || 1 == packet.bSINo || 8 == packet.bSINo || 25 == packet.bSINo || 3 == packet.bSINo)
		{
			if (null != CallBack_GameTable_Gold)
			{
				CallBack_GameTable_Gold();
			} 	
		}		
	}

	void OnResponse(LMSC_AddTable packet)
	{
		// 테이블 추가사항은 채널서버가 관리하므로 오지 않는다.
	}

	void OnResponse(LMSC_DelTable packet)
	{
        // If no GameTableList has been stored yet, the lookup throws and the catch turns it into a
        // warning.
        try
		{
			GameTable _gameTable = DataHelper.Instance().Find<GameTableList>().Find(packet.wTableNo);
			if (null != _gameTable)
			{
				DataHelper.Instance().Find<GameTableList>().Remove(packet.wTableNo);
			}
		}
		catch(System.Exception)
		{
			Debug.LogWarning("Find not GameTableList");
		}
	}

	void OnResponse(LMSC_MiddleTableInfo packet)
	{
	}

	void OnResponse(LMSC_WaitListRes packet)
	{
        // Entries with bAdd 1 are added to the wait list, others removed. While the list holds
        // three or more entries, each addition connects to that table's game server; for example
        // the third addition connects.
        if (packet.bErrorCode == 0)
        {
			for (int i = 0; i < packet.bResCount; i++)
			{
				if (packet.bAdd == 1)
				{
					LobbyManager.Instance.listWaitInfo.Add(packet.waitInfo[i]);

					if ((byte)LobbyManager.Instance.listWaitInfo.Count >= 3)
					{
						GameTable _gameTable = DataHelper.Instance().Find<GameTableList>().Find(packet.waitInfo[i].wTableNo);
						if (null != _gameTable)
						{
							MS_GSInfo _gsInfo = DataHelper.Instance().Find<GameServerList>().Find(_gameTable.bGSNo);
							// A missing game server is only logged and no connection is made.
							if (null == _gsInfo)
							{
								Debug.LogError("LobbyScene::OnJoinRecommendTable GSNo:" + _gameTable.bGSNo + " gsInfo:" + _gsInfo);
							}
							else
							{
								ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(_gsInfo, _gameTable.wTableNo, _gameTable.bGSNo, _gameTable.sOption.bSINo, 0, 1, 0, 0);
							}
						}
					}
				}
				else
				{
					LobbyManager.Instance.DelWaitList(packet.waitInfo[i].wTableNo);
				}
			}
		}
	}

	void OnResponse(LMSC_WaitListNoticeReq packet)
	{
		// Removes the wait entry, acknowledges the notice to the server, then connects to the
		// table on the notified game server.
		LobbyManager.Instance.DelWaitList(packet.wait_info.wTableNo);

		SendPacketManager.Send_Send_LMCS_WaitListNoticeRes(packet.wait_info.bGSNo, packet.wait_info.wTableNo, 1);

		MS_GSInfo _gsInfo = DataHelper.Instance().Find<GameServerList>().Find(packet.wait_info.bGSNo);
		ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(_gsInfo, packet.wait_info.wTableNo, packet.wait_info.bGSNo, _gsInfo.bSINo, 0, 1, 0, 0);
	}

	void OnResponse(LMSC_OperatorMessage packet)
	{
	}

	void OnResponse(LMSC_CreateRoomRes packet)
	{
		LMSC_CreateRoomRes pck = packet;
		// On success it connects to the reply's game server with the room's option and password
		// and stores the created room; if the server is unknown it returns silently. Errors remove
		// loading and show the code.
		if (packet.bErrorCode == 0)
		{
			MS_GSInfo _gsInfo = DataHelper.Instance().Find<GameServerList>().Find(pck.bGSNo);
			if (null == _gsInfo) return;

			byte bAutoSitdownType = packet.bAutoSitdownType;
			ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(_gsInfo, pck.wTableNo, pck.bGSNo, _gsInfo.bSINo, bAutoSitdownType, 0, pck.create_room.wTableOptionNo, 0, pck.create_room.szTablePW);

			DataHelper.Instance().Overwrite<CreateRoom>(new CreateRoom(pck.create_room));
		}
		else
		{
			PopupManager.Instance.DeleteLoading();
			PopupManager.Instance.CreatePopup_Ok("Error CreateRoom(ErrorCode:" + pck.bErrorCode + ")", null, 30);
		}
	}

	void OnResponse(LMSC_CreateFreeRoomRes packet)
	{
		LMSC_CreateFreeRoomRes pck = packet;
		if(pck.bErrorCode == 0)
		{
			// The free room's server is built from the reply's four address bytes and port,
			// because it is not in the stored server list.
			MS_GSInfo _gsInfo = new MS_GSInfo();
			_gsInfo.dwServerIp[0] = packet.dwServerIp[0];
			_gsInfo.dwServerIp[1] = packet.dwServerIp[1];
			_gsInfo.dwServerIp[2] = packet.dwServerIp[2];
			_gsInfo.dwServerIp[3] = packet.dwServerIp[3];
			_gsInfo.wGSPort = packet.wPort;

			// The room is stored before connecting, so the connection code can read it.
			DataHelper.Instance().Overwrite<CreateRoom>(new CreateRoom(pck.create_room));
			ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(
				_gsInfo,
				packet.wTableNo,
				0,
				pck.create_room.bSINo,
				pck.bAutoSitdownType,
				0,
				pck.create_room.wTableOptionNo
				);
		}
		else
		{
			string serverErrCode = string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), pck.bErrorCode);
			Singleton<ToastPopup>.Instance.toastMessage(serverErrCode, ToastPopup.ePos.ePos_Center, false);
		}
	}

	void OnResponse(LMSC_FreeRoomInfoRes packet)
	{
		LMSC_FreeRoomInfoRes pck = packet;
		if (pck.bErrorCode == 0)
		{
			// Builds the server address from the reply. Failures go to the lobby process's
			// friend-match error handler.
			MS_GSInfo _gsInfo = new MS_GSInfo();
			_gsInfo.dwServerIp[0] = packet.dwServerIp[0];
			_gsInfo.dwServerIp[1] = packet.dwServerIp[1];
			_gsInfo.dwServerIp[2] = packet.dwServerIp[2];
			_gsInfo.dwServerIp[3] = packet.dwServerIp[3];
			_gsInfo.wGSPort = packet.wGameServerPort;
			ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(
				_gsInfo,
				packet.wTableNo,
				0,
				1,
				1,
				1,
				0
				);
		}
		else
        {
			_goProcess.Error_FriendMatch(pck.bErrorCode);
        }
	}

	void OnResponse(LMSC_AccountInfo packet)
	{
		LMSC_AccountInfo pck = packet;

		// Copies the account totals and level, rakeback, ticket and point fields into the global
		// login info, fires the money event and refreshes the level display.
		GlobalData.SetTotalAccount(pck.account_info.nAccountSeqNo, pck.account_info.n64TotalAccount, pck.account_info.n64TotalPlayMoney);
		GlobalData.GetDBLoginInfo().bUserLevel = pck.account_info.bUserLevel;
		GlobalData.GetDBLoginInfo().n64RakeBack = pck.account_info.n64RakeBack;
		GlobalData.GetDBLoginInfo().wTicketCount = pck.account_info.wTicketCount;
		GlobalData.GetDBLoginInfo().n64FP = pck.account_info.n64FP;


		// 돈 변경 이벤트 호출.
		EventManager.Instance.OnEvtPut(EParam.Evt_UpdateMoney, null);
		UpdateLevel(pck.account_info.bUserLevel);
	}

	void OnResponse(LMSC_AccountInfo2 packet)
	{
	}

	void OnResponse(LMSC_AccountInfo3 packet)
	{
		LMSC_AccountInfo3 pck = packet;
		// The ticket comparison must read the old value before it is overwritten below.
		bool bChangedMoneyInfo = (GlobalData.lPlayMoney != pck.account_info.n64TotalPlayMoney) || (GlobalData.lAccountMoney != pck.account_info.n64TotalAccount);
		bool bChagedTicket = GlobalData.GetDBLoginInfo().wTicketCount != pck.account_info.wTicketCount;

		GlobalData.SetTotalAccount(pck.account_info.nAccountSeqNo, pck.account_info.n64TotalAccount);
		GlobalData.lPlayMoney = pck.account_info.n64TotalPlayMoney; 
		GlobalData.GetDBLoginInfo().bUserLevel = pck.account_info.bUserLevel;
		GlobalData.GetDBLoginInfo().n64RakeBack = pck.account_info.n64RakeBack;
		GlobalData.GetDBLoginInfo().wTicketCount = pck.account_info.wTicketCount;
		GlobalData.GetDBLoginInfo().n64FP = pck.account_info.n64FP;
		GlobalData.GetDBLoginInfo().n64Diamond = pck.account_info.n64Diamond;
		GlobalData.GetDBLoginInfo().n64Gold = pck.account_info.n64Gold;
		GlobalData.g_iDiamond = (int)pck.account_info.n64Diamond;

		if (bChagedTicket)
		{
			// A changed ticket count re-requests both ticket lists so open popups can refresh.
			SendPacketManager.Send_LMCS_UserTicketListReq();
			SendPacketManager.Send_LMCS_TicketMakingListReq2();
		}

		// 돈 변경 이벤트 호출.
		EventManager.Instance.OnEvtPut(EParam.Evt_UpdateMoney, null);
		UpdateLevel(pck.account_info.bUserLevel);
	}

	void OnResponse(LMSC_EntranceNotice packet)
	{
	}



	void OnResponse(LMSC_QuestListRes __pck)
	{
		ClassSingleton<ObserverDailyQuest>.Instance.QuestListRes(__pck);
	}

	void OnResponse(LMSC_QuestRewardRes __pck)
	{
		ClassSingleton<ObserverDailyQuest>.Instance.QuestRewardRes(__pck);
	}

	void OnResponse(LMSC_QuestUpdateInfo __pck)
	{
		ClassSingleton<ObserverDailyQuest>.Instance.DailyQuestUpdateRes(__pck.rQuest);
	}

	void OnResponse(LMSC_QuestNew __pck)
	{
		//daily quest response
		Debug.Log("LMSC_QuestNew");
	}

	void OnResponse(LMSC_SystemMessageNotice __pck)
	{
		// The enum's hash code is its numeric value, used here as the index into each per-language
		// content array.
		int iLanguageIdx	= GlobalDefine.eLanguage.GetHashCode();
		string szMsg		= "";

		int winnerType		= __pck.nEtc2;
		long n64Chips		= __pck.n64Etc1;

		// Types 1, 2 and 22 show raw text, 3 a tournament start, 4 a tournament winner. Other
		// types leave an empty message, which is still registered and still plays the notice
		// sound.
		switch (__pck.bMessageType)
		{
		case 1:
		case 2:
			szMsg = __pck.wszContent1[iLanguageIdx];
			break;

		case 3:
			szMsg = string.Format(StringPack.GetString("STRING_ROLLING_NOTICE_TOURNA_START"),
				GameManager.Instance.ToStringTournament(__pck.wszContent1[iLanguageIdx], Define.eMoneyType.MONEY_DEFAULT),
				__pck.wszContent2[iLanguageIdx]);
			break;

		case 4:
			{
				// nEtc2 picks the winner format: 1 and 2 show chips, 3 shows gold, and any other
				// value uses the voucher text with gold formatting.
				if (winnerType == 1)
				{
					szMsg =
					string.Format(StringPack.GetString("STRING_ROLLING_NOTICE_TOURNA_WINNER0"),
						__pck.wszContent2[iLanguageIdx],
						GameManager.Instance.ToStringTournament(__pck.wszContent1[iLanguageIdx], Define.eMoneyType.MONEY_DEFAULT),
						GameManager.Instance.ToStringMoney(n64Chips, Define.eMoneyType.MONEY_DEFAULT, true));
				}
				else if (winnerType == 2)
				{
					szMsg =
					string.Format(StringPack.GetString("STRING_ROLLING_NOTICE_TOURNA_WINNER1"),
						__pck.wszContent2[iLanguageIdx],
						GameManager.Instance.ToStringTournament(__pck.wszContent1[iLanguageIdx], Define.eMoneyType.MONEY_DEFAULT),
						GameManager.Instance.ToStringMoney(n64Chips, Define.eMoneyType.MONEY_DEFAULT, true));
				}
				else if (winnerType == 3)
				{
					szMsg =
					string.Format(StringPack.GetString("STRING_ROLLING_NOTICE_TOURNA_WINNER0GOLD"),
						__pck.wszContent2[iLanguageIdx],
						GameManager.Instance.ToStringTournament(__pck.wszContent1[iLanguageIdx], Define.eMoneyType.MONEY_DEFAULT),
						GameManager.Instance.ToStringMoney(n64Chips, Define.eMoneyType.MONEY_GOLD, true));
				}
				else
				{
					szMsg =
					string.Format(StringPack.GetString("STRING_ROLLING_NOTICE_TOURNA_WINNER0VOUCHER"),
						__pck.wszContent2[iLanguageIdx],
						GameManager.Instance.ToStringTournament(__pck.wszContent1[iLanguageIdx], Define.eMoneyType.MONEY_DEFAULT),
						GameManager.Instance.ToStringMoney(n64Chips, Define.eMoneyType.MONEY_GOLD, true));
				}
			}
			break;

		case 22:
			szMsg = __pck.wszContent1[iLanguageIdx];
			break;
		}

		AddRegistNotice(__pck.bMessageType, szMsg);
	}

	void OnResponse(LMSC_FreeRefillGetRes packet)
	{
		LMSC_FreeRefillGetRes pck = packet;

		// Passes the refill amount and remaining count to the store.
		PopupManager.Instance.EvtStore_SetFreeRefill(pck.n64FreeRefillMoney, pck.bRemainFreeRefillCount);

		long AccountMoney = GlobalData.GetDBLoginInfo().n64TotalAccount;
		long PlayMoney = GlobalData.GetDBLoginInfo().n64TotalPlayMoney;
	}

	void OnResponse(LMSC_FreeRefillSetRes packet)
	{
		LMSC_FreeRefillSetRes pck = packet;
		// Error 0 applies the refill and shows the result. Error 1 shows one message, and any
		// other code shows a message with a shop button and stores today's day number in
		// PlayerPrefs.
		if (pck.bErrorCode == 0)
		{
			GlobalData.iRemainFreeRefillCnt = pck.nRemainFreeRefillCount;
			GlobalData.GetDBLoginInfo().n64TotalAccount += pck.n64FreeRefillMoney;

			string StrRemainRefillCnt = string.Empty;
			// Zero remaining refills uses its own label text.
			if(pck.nRemainFreeRefillCount == 0)
			{
				StrRemainRefillCnt = string.Format(StringPack.GetString("STRING_POP_FREE_REFILL_LABEL_0"), pck.nRemainFreeRefillCount);
			}
			else
			{
				StrRemainRefillCnt = string.Format(StringPack.GetString("STRING_POP_FREE_REFILL_LABEL_1"), pck.nRemainFreeRefillCount);
			}
			string strMessage = string.Format(StringPack.GetString("STRING_POP_FREE_REFILL_COMPLETE"), GameManager.Instance.ToStringMoney(pck.n64FreeRefillMoney, Define.eMoneyType.MONEY_DEFAULT, true), StrRemainRefillCnt);
			PopupManager.Instance.CreatePopup_Ok_FontColor(strMessage, null);
			
			PopupManager.Instance.EvtStore_SetFreeRefill(pck.n64FreeRefillMoney, pck.nRemainFreeRefillCount);
		}
		else if (pck.bErrorCode == 1)
		{
			string String_Box = string.Format(StringPack.GetString("STRING_POP_FREE_REFILL1"));
			PopupManager.Instance.CreatePopup_Ok(String_Box, null, 30);
		}
		else
		{
			string String_Box = string.Format(StringPack.GetString("STRING_POP_FREE_REFILL2"));
			PopupManager.Instance.CreatePopup_Ok(String_Box, new OnCBEvent(OnPopupStore), 30);
			PlayerPrefs.SetInt("FreeRefillDay", System.DateTime.Now.Day);
		}
	}

	void OnResponse(LMSC_CheckChipsTransferRes packet)
	{
		// A non-zero code shows a message; 15 has its own text and the rest show the generic code.
		// Success shows nothing.
		if(packet.bErrorCode != 0)
        {
			if (packet.bErrorCode == 15)
			{
				PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_CHIPS_TRANSFER_SEND_ERROR"), null, 30);
				return;
			}

			string str = string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), packet.bErrorCode);
			PopupManager.Instance.CreatePopup_Ok(str, null, 30);
		}
	}

	void OnResponse(LMSC_ChipsTransferRes packet)
	{
		// Success shows a sender or receiver message, adds the transferred amount to the stored
		// gold and refreshes the money display from the reply's total account.
		if (packet.bErrorCode == 0)
		{
			string strTemp = "";
			if (packet.isSender == 1)	// 1 : 보낸사람
			{
				strTemp = string.Format(StringPack.GetString("STRING_CHIPS_TRANSFER_SEND_SUCCESS"));
			}
			else // 2 : 받는사람
			{
				strTemp = string.Format(StringPack.GetString("STRING_CHIPS_TRANSFER_REC_SUCCESS"),
					packet.osNickName,
					GameManager.Instance.ToStringMoney(packet.n64TransferMoney, Define.eMoneyType.MONEY_GOLD, true));
			}

			GlobalData.GetDBLoginInfo().n64Gold += packet.n64TransferMoney;
			UpdateMoney(packet.n64TotalAccount);

			PopupManager.Instance.CreatePopup_Ok(strTemp, null, 30);
		}
		else if(packet.bErrorCode == 15)
        {
			PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_CHIPS_TRANSFER_SEND_ERROR"), null, 30);
		}
		else
		{
			string str = string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), packet.bErrorCode);
			PopupManager.Instance.CreatePopup_Ok(str, null, 30);
		}
	}


	void OnResponse(LMSC_TableInfoRes packet)
	{
		LMSC_TableInfoRes pck = packet;
		// Asks for the room password only when the server flags the table as protected; loading is
		// removed whatever the result.
		if(0 == pck.bErrorCode)
		{
			if (1 == pck.bShowPassDlg)
			{
				Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0);
				SecretRoomPassword_Popup secretRoomPopup = PopupManager.Instance.CreatePopup<SecretRoomPassword_Popup>(PopupManager.Popup_Type.SECRETROOM_PASSWORD_POPUP
				, PopupManager.Popup_ActionType.ScaleAction);

				if (null != secretRoomPopup)
				{
					secretRoomPopup.Init(pck);
				}
			}
		}

		//로딩 Start (팝업내부로딩 stop)
		PopupManager.Instance.DeleteLoading();
	}

	void OnResponse(LMSC_RakeBackRes packet)
	{
	}

	void OnResponse(LMSC_NoticeSlippaper packet)
	{
	}

	void OnResponse(LMSC_AddWaitInfo packet)
	{
	}

	void OnResponse(LMSC_DelWaitInfo packet)
	{
	}

	void OnResponse(LMSC_T_ListRes packet)
	{
		// Each tournament is logged; the start time is shifted from the epoch by nine hours and
		// the reply's seconds.
		for (int i = 0; i < packet.wTournamentCnt; ++i)
		{
			MS_T_TourInfo info = packet.infos[i];

			int t2 = (Int32)info.tStartTime;
			DateTime epoch = new DateTime(1970, 1, 1, 9, 0, 0);
			epoch = epoch.AddSeconds(t2);

			Debug.Log(
				"LMSC_T_ListRes"
				+ " No:" + info.nTournamentNo
				+ " Type:" + info.bTournamentType
                + " Guarantee:" + info.lGuarantee
                + " buyin:" + info.bBuyinType
				+ " Gold:" + info.bGold
				+ " bDisplaySkin:" + info.bDisplaySkin
				);
		}
		
		// A reply flagged with the full-send bit removes the stored list first, so the entries
		// below start a new list rather than extending the old one.
		if (Define.BITCOMPARE(packet.bSendAll, 1u))
		{
			DataHelper.Instance().Remove<TournamentList>();

		}

		TournamentList _info = DataHelper.Instance().Find<TournamentList>();
		if (null != _info)
		{
			_info.AddRange(packet.infos, packet.szTouraNames, packet.wBustOutRanking, packet.n64TotalPrize);
		}
		else
		{
			DataHelper.Instance().Overwrite<TournamentList>(new TournamentList(packet.infos, packet.szTouraNames,packet.wBustOutRanking,packet.n64TotalPrize));
		}

		// In the chip view's event tab the reply belongs to the recommend cycle; otherwise it
		// feeds the tab callbacks.
		if (LobbyManager.eLobby_Tab_Type.Tab_Event == LobbyManager.Instance.LobbyTabKind && LobbyManager.VIEW_STATE.CHIP == LobbyManager.Instance.CUR_VIEW_STATE)
		{
			//Recommend
			OnResponse_T_ListResRecommend(packet.bSendAll);
		}
		else
		{
			OnResponse_T_ListRes(packet.bSendAll);

		}

		//쓰이지 않지만 로딩 온 하는곳은 Request가 Bit16을 기다린다.
		PopupManager.Instance.DeleteLoading();
	}

	void OnResponse_T_ListResRecommend(byte bSendAll)
	{
		// Only the chunk flagged with 16 counts as the final reply for the recommend counter.
		if (Define.BITCOMPARE(bSendAll, 16u))
		{
			Update_CheckRecommendResponse("LMSC_T_ListRes");
			OnCallBackRecommend();
		}
	}

	void OnResponse_T_ListRes(byte bSendAll)
	{
		// On the final chunk the chip view runs the tournament tab callback and the gold view
		// advances the gold tournament callback.
		if (Define.BITCOMPARE(bSendAll, 16u))
		{

			if (LobbyManager.VIEW_STATE.CHIP == LobbyManager.Instance.CUR_VIEW_STATE)
			{
				if (null != CallBack_T_ListRes)
				{
					CallBack_T_ListRes();
				}
			}
			else	// gold
			{
				if(null != CallBack_GameTable_Gold)
				{
					CallBack_GameTable_Gold();
				}	
			}		
		}
	}

	void OnResponse(LMSC_TLChangeState packet)
	{
		// Stores the new state on the cached tournament before running its callback, then forwards
		// the reply to an open ticket list popup.
		TournamentInfo _info = DataHelper.Instance().Find<TournamentList>().Find(packet.nTournamentNo);
		if (null != _info)
		{
			_info.info.bCurrentState = packet.bCurrentState;
			if (null != _info.callBack_TLChangeState)
			{
				_info.callBack_TLChangeState(packet);
			}
		}

		// ISSUE : 1) 현재 TournamentList 에서만 갱신함. 다른곳에서 사용시 체크요망.
		TicketListPopup popup = PopupManager.Instance.GetSafePopupByType<TicketListPopup>(PopupManager.Popup_Type.TOURNAMENT_TICKETLIST);
		if (popup != null)
		{
			popup.OnPacket_TLChangeState(packet);
		}
    }

	void OnResponse(LMSC_TLBasicInfo packet)
    {
    }

	void OnResponse(LMSC_TMLobbyInfoRes packet)
	{
		// bPopupFoirMobile 1 is ignored and 2 goes only to the observer. Value 0 goes to the
		// observer and to the tournament's own callback, and any other value goes only to that
		// callback.
		if (packet.bPopupFoirMobile == 1)
		{
		}
		else if (packet.bPopupFoirMobile == 2)
		{
			ClassSingleton<ObserverParam_LMSC_TMLobbyInfoRes>.Instance.Execute(packet);
		}
		else
		{
			if (packet.bPopupFoirMobile == 0)
			{
				ClassSingleton<ObserverParam_LMSC_TMLobbyInfoRes>.Instance.Execute(packet);
			}

			TournamentList _info2 = DataHelper.Instance().Find<TournamentList>();
			if (null != _info2)
			{
				TournamentInfo _info = _info2.Find(packet.t_tour_info.nTournamentNo);
				if (null != _info)
				{
					if (null != _info.callBack_TMLobbyInfoRes)
					{
						_info.callBack_TMLobbyInfoRes(packet);
					}
				}
			}
		}
	}

	void OnResponse(LMSC_TLBlindOption packet)
	{
		MS_T_BlindInfo _info = packet.t_blind_info;

		// Adds the blind info to the blind store under the tournament number.
		DataHelper.Instance().FindOrCreateNew<TournaBlindData>().Add(packet.nTournamentNo, packet.t_blind_info);
	}

	void OnResponse(LMSC_TLGameServerInfo packet)
	{
        // Overwrites any earlier server info for the tournament.
        LobbyManager.Instance.dicTournaGSInfo[packet.nTournamentNo] = packet.t_gs_info;
	}

	void OnResponse(LMSC_TEntranceNotice2 packet)
	{
	}

	void OnResponse(LMSC_TLRegistrationRes packet)
	{
		// 응답을 받아서 티겟팝업에 처음바인딩.
		TicketListPopup popup = PopupManager.Instance.GetSafePopupByType<TicketListPopup>(PopupManager.Popup_Type.TOURNAMENT_TICKETLIST);
		if (popup != null)
		{
			popup.OnRegistrationRes(packet);
		}

		string strMsg = string.Empty;
		byte bErrorCode = packet.bErrorCode;
		switch (bErrorCode)
		{
			case 0:
				ClassSingleton<ObserverParam_LMSC_TLRegistrationRes>.Instance.Execute(packet);

				TournamentList _info2 = DataHelper.Instance().Find<TournamentList>();
				if (null != _info2)
				{
					TournamentInfo _info = _info2.Find(packet.nTournamentNo);
					if (null != _info)
					{
						// When the registration type has both bits of 6 set the reply is a cancel:
						// types 6 and 7 cancel, type 2 registers.
						if (6 == (6 & packet.bRegistrationType))
						{
							_info.info.bParticipated = 0;
							if (null != _info.callBack_TLRegistrationRes)
							{
								_info.callBack_TLRegistrationRes(packet, false);
							}

							PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_TN_CANCEL"), null, 30);
						}
						else
						{
							_info.info.bParticipated = 1;

							if (null != _info.callBack_TLRegistrationRes)
							{
								_info.callBack_TLRegistrationRes(packet, true);
							}

							// The success popup is skipped when a ticket list popup is open, since
							// that popup handles the result.
							if (null == popup)
							{
								PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_TN_SUCCESS"), null, 30);
							}
							Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.TOURNAMENT_REGISTER, 0);
						}
					}
				}
				break;
			case 1:
				strMsg = StringPack.GetString("STRING_TNRES_NO_TMS");
				PopupManager.Instance.CreatePopup_Ok(strMsg, null, 30);
				break;
			case 2:
				strMsg = StringPack.GetString("STRING_TNRES_NO_TOURNAMENT");
				PopupManager.Instance.CreatePopup_Ok(strMsg, null, 30);
				break;
			case 3:
				strMsg = StringPack.GetString("STRING_TNRES_TIMEOVER");
				PopupManager.Instance.CreatePopup_Ok(strMsg, null, 30);
				break;
			case 4:
				strMsg = StringPack.GetString("STRING_TNRES_MAX_REGISTRATION");
				PopupManager.Instance.CreatePopup_Ok(strMsg, null, 30);
				break;
			case 5:
				PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_TN_ALREADY"), null, 30);
				break;
			case 6:
				TournamentList _info3 = DataHelper.Instance().Find<TournamentList>();
				if (null != _info3)
				{
					TournamentInfo _info = _info3.Find(packet.nTournamentNo);
					if (null != _info)
					{
						// For a tournament with bGold 0 the message offers the shop; otherwise it
						// only shows OK.
						if (_info.info.bGold == 0)
						{
							PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_TN_MONEY"), new OnCBEvent(OnPopupStore), 30);
						}
						else
						{
							PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_TN_MONEY"), null, 30);
						}
					}
				}
				break;
			case 7:
				strMsg = StringPack.GetString("STRING_TNRES_DB_ERROR");
				PopupManager.Instance.CreatePopup_Ok("DB error.", null, 30);
				break;
			case 8:
				strMsg = StringPack.GetString("STRING_TNRES_NO_GAMESERVER");
				PopupManager.Instance.CreatePopup_Ok(strMsg, null, 30);
				break;
			case 9:
				strMsg = StringPack.GetString("STRING_TNRES_PASSWORD_NOMATCH");
				PopupManager.Instance.CreatePopup_Ok(strMsg, null, 30);
				break;
			case 10:
				strMsg = StringPack.GetString("STRING_TNRES_NO_TICKET");
				PopupManager.Instance.CreatePopup_Ok(strMsg, null, 30);
				break;
			case 11:
				// Fetches the loss limits first, then shows the daily-loss notice with the public
				// and user limits.
				GameManager.Instance.DayLimit_ReqData
					((long lUserLimitChips, long lPublicLimitChips, long lLeftSecondTime) =>
				{
					Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BANKRUPTCY, 0);
					DailyLoss_Notice_Popup noticePopup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.DAILYLOSS_NOTICE_POPUP, PopupManager.Popup_ActionType.ScaleAction) as DailyLoss_Notice_Popup;
					if (null != noticePopup)
					{
						noticePopup.Set_Data(lPublicLimitChips, lUserLimitChips, "STRING_DAILY_LOSSMONEY_TOURNAMENT1");
					}
				});
				break;
			case 12:
				strMsg = StringPack.GetString("STRING_TNRES_JUST_ONEGAME_FOR_KOR");
				PopupManager.Instance.CreatePopup_Ok(strMsg, null, 30);
				break;
			default:
				strMsg = "LMSC_TLRegistrationRes " + string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), packet.bErrorCode);
				PopupManager.Instance.CreatePopup_Ok(strMsg, null, 30);
				break;
		}
	}

	void OnResponse(LMSC_EnabelTicketRes packet)
	{
		// The observer gets the reply first, then the tournament's own callback if one is set.
		ClassSingleton<ObserverParam_LMSC_EnabelTicketRes>.Instance.Execute(packet);

		TournamentInfo _info = DataHelper.Instance().Find<TournamentList>().Find(packet.nTournamentNo);
		if (null != _info)
		{
			if (null != _info.callBack_EnabelTicketRes)
			{
				_info.callBack_EnabelTicketRes(packet);
			}
		}
	}

	void OnResponse(LMSC_PasswordChangeRes packet)
	{
		// Success closes the change-password popup and saves the new password in PlayerPrefs and
		// the stored user id; the other codes show their messages.
		switch ((LMSC_PasswordChangeRes.Code)packet.bErrorCode)
        {
			case LMSC_PasswordChangeRes.Code.ER_NO:
				PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.CHANGE_PASSWORD).ClosePopup();
				PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_CHANGE_PW_SUCCESS"), null, 30);
				PlayerPrefs.SetString("pw", packet.szNewPassword);
				DataHelper.Instance().Find<UserID>().pw = packet.szNewPassword;
				break;
			case LMSC_PasswordChangeRes.Code.ER_PREV_NO_MATCH:
				PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_CHANGE_PW_FAIL"), null, 30);
				break;
			case LMSC_PasswordChangeRes.Code.ER_PW_SIZE:
				PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), packet.bErrorCode), null, 30);
				break;
			case LMSC_PasswordChangeRes.Code.ER_DB_ERROR:
				PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SYS_DB_ERROR"), null, 30);
				break;
		}
	}

	void OnResponse(LMSC_EventNotice packet)
	{
		LMSC_EventNotice.eEvent eventType = (LMSC_EventNotice.eEvent)packet.bEventType;

		switch (eventType)
        {
			case LMSC_EventNotice.eEvent.eEvent_ReserveCoupon:
				break;
			case LMSC_EventNotice.eEvent.eEvent_Omaha:
				// The Omaha tab is enabled only when bSwitch is 1.
				LobbyManager.Instance.isOmahaTab = packet.bSwitch == (byte)1 ? true : false;
				break;
        }
    }

	void OnResponse(LMSC_EventRewardTicket packet)
	{
	}


	void OnResponse(LMSC_UserTicketListRes4 packet)
	{
		// A full-send reply replaces the ticket list, and other replies append to it. The sit and
		// go list and any open ticket or voucher popup are then refreshed.
		if (Define.BITCOMPARE(packet.bSendAll, 1u))
		{
			LobbyManager.Instance._listTicket.Clear();
			LobbyManager.Instance._listTicket.AddRange (packet.ticketInfo);
		}
		else
		{
			LobbyManager.Instance._listTicket.AddRange (packet.ticketInfo);
		}

		if (LobbyManager.Instance.LobbyTabKind == LobbyManager.eLobby_Tab_Type.Tab_SitAndGo)
		{
			GetController<MainController>().Update_SitAndGoList();
		}

		TicketListPopup popup = PopupManager.Instance.GetSafePopupByType<TicketListPopup>(PopupManager.Popup_Type.TOURNAMENT_TICKETLIST);
		if (popup != null)
		{
			popup.OnTicketListRes();
		}

		VoucherListPopup votPopup = PopupManager.Instance.GetSafePopupByType<VoucherListPopup>(PopupManager.Popup_Type.GOLD_VOUCHERLIST_POPUP);
		if (votPopup != null)
			votPopup.OnTicketListRes();
	}

	void OnResponse(LMSC_MTableListRes packet)
	{
		// Updates counts and seat limits on known options and creates missing ones. The money type
		// is set on both paths so the list can show the right currency.
		TableOptions tableOptions = DataHelper.Instance().FindOrCreateNew<TableOptions>();

		for (int i = 0; i < packet.bChannelCnt; i++)
		{
			MS_MCChannelInfo info = packet.bChnnelInfo[i];
			TableOption option = tableOptions.Find(info.wTableOptionNo);

			if (option != null)
			{
				option.nUsableTableCnt = info.nUsableTableCnt;
				option.userCount = info.nUserCnt;
				option.bMaxSeat = info.bMaxSeat;

				SetMoneyType(packet, ref option);
			}
			else
			{
				option = new TableOption(info, packet.bSINo);
				SetMoneyType(packet, ref option);

				tableOptions.Add(option);
			}
		}

		// A Hold'em reply while the chip event tab is open counts toward the recommend cycle;
		// everything else goes to the tab callbacks.
		if (LobbyManager.Instance.LobbyTabKind == LobbyManager.eLobby_Tab_Type.Tab_Event &&
			LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.CHIP &&
			packet.bSINo == Convert.ToByte(ServerConfig.eSINO.SINO_NLHOLDEM))
		{
			//Recommend holdem
			OnResponseMTableListResRecommend(packet.bSINo);
		}
		else
		{
			OnResponseMTableListRes(packet.bSINo);
		}
	}

	void OnResponseMTableListResRecommend(byte bSINo)
	{
		Update_CheckRecommendResponse("LMSC_MTableListRes");

		OnCallBackRecommend();
	}

	void OnResponseMTableListRes(byte bSINo)
	{
		// Omaha replies run the chip Omaha callback. SI 24 runs the gold callback only while the
		// gold tab enum is 0, and 25 only on the gold Omaha tab. Hold'em or arena replies run the
		// Hold'em callback while that tab is current.
		if (bSINo == Convert.ToByte(ServerConfig.eSINO.SINO_NLOMAHA))
		{
			if (null != CallBack_MTableListRes_Omaha)
			{
				CallBack_MTableListRes_Omaha();
			}
		}
		else if (bSINo == 24)
		{
			if (0 == LobbyManager.Instance.CUR_GOLD_GAME_TYPE && null != CallBack_MTableListRes_Gold)
			{
				CallBack_MTableListRes_Gold();				
			}
		}
		else if (bSINo == 25)
		{
			if (LobbyManager.eLobby_Gold_Tab_Type.Tab_Omaha == LobbyManager.Instance.CUR_GOLD_GAME_TYPE && null != CallBack_MTableListRes_Gold)
			{
				CallBack_MTableListRes_Gold();
			}
		}
		else if (LobbyManager.eLobby_Tab_Type.Tab_Holdem == LobbyManager.Instance.LobbyTabKind && null != CallBack_MTableListRes_Holdem)
		{
			if (bSINo == Convert.ToByte(ServerConfig.eSINO.SINO_NLHOLDEM) || MonthlyArena.DEF.IsArena(bSINo) == true)
			{
				CallBack_MTableListRes_Holdem();
			}
		}

		// Whatever the SI number, the reply marks game-server connections ready and removes one
		// loading entry.
		ClassSingleton<ConnectGameInfo>.Instance.IsGSConnectReady = true;
		PopupManager.Instance.DeleteLoading();
	}

	private void SetMoneyType(LMSC_MTableListRes packet, ref TableOption option)
	{
		// Hold'em and Omaha options inside the seed-money section get type 1, and SI numbers 24,
		// 25 and 8 get type 2. Anything else keeps its current type.
		if (packet.bSINo == Convert.ToByte(ServerConfig.eSINO.SINO_NLHOLDEM) ||
			packet.bSINo == Convert.ToByte(ServerConfig.eSINO.SINO_NLOMAHA))
		{
			if (DataModel.IsSeedMoneySection(option.n64SeedMoney))
			{
				option.moneyType = 1;
			}
		}
		else if (packet.bSINo == 24 ||
			packet.bSINo == 25 ||
			packet.bSINo == 8)
		{
			option.moneyType = 2;
		}
	}

	void OnResponse(LMSC_MTableInfoRes packet)
	{
		MS_GSInfo _gsInfo = new MS_GSInfo();
		_gsInfo.dwServerIp[0] = packet.dwServerip[0];
		_gsInfo.dwServerIp[1] = packet.dwServerip[1];
		_gsInfo.dwServerIp[2] = packet.dwServerip[2];
		_gsInfo.dwServerIp[3] = packet.dwServerip[3];
		_gsInfo.wGSPort = packet.wPort;

		byte bReqType = 0;
		// The option the user picked decides the request type: two-seat tables use 0, an
		// affordable entry fee uses 3, and otherwise 0 is kept and the amounts are logged.
		TableOption _tOption = DataHelper.Instance().Find<TableOptions>().Find(LobbyManager.Instance._wGameTableOptionNo);
		if (null == _tOption)
		{
			Debug.Log("LMSC_MTableInfoRes Null OptionInfo");
		}
		else
		{
			if (2 == _tOption.bMaxSeat)
			{
				bReqType = 0;
			}
			else if (_tOption.n64EnterFee <= GlobalData.lAccountMoney)
			{
				bReqType = 3;
			}
			else
			{
				Debug.Log("LMSC_MTableInfoRes EnterFee:" + _tOption.n64EnterFee + " Money:" + GlobalData.lAccountMoney);
			}
		}

		ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(
			_gsInfo,
			packet.wTableNo,
			0,
			_tOption.bSINo,
			bReqType,
			1,
			LobbyManager.Instance._wGameTableOptionNo
			);

	}

	void OnResponse(LMSC_InboxNotice packet)
	{
		//인박스신규전훈장 값 반영
		InboxNewIconBit.AddBit(packet.bInboxType);

		//Update
		EventManager.Instance.OnEvtPut(EParam.Evt_InBoxMsgNew, null) ;
			
		//Audio
		Singleton<AudioManager>.Instance.EFFECT.Play( AudioModelEffect.E_Effect.GAME_NOTICE , 0 );
	}

    #region 2018 랭킹전

    void OnResponse(LMSC_RankingResultNotice packet)
	{
		// Passes the ranking result to the event game manager's reward popup.
		Singleton<EventGameManager>.Instance.ShowRewardPopup(packet);
	}

	void OnResponse(LMSC_RankingResultRewardRes packet)
	{
		// A successful reward claim re-requests the event game info.
		if(0 == packet.bResult)
        {
			SendPacketManager.Send_LMCS_EventGameInfoReq();
        }
	}

	void OnResponse(LMSC_EventGameNoticeRes packet)
	{
		// Status 0 only reports the order kind. Otherwise the event is stored, and a pending prize
		// is queued as a popup on the first reply of this lobby entry or shown at once after that.
		switch (packet.bGameStatus)
		{
			case 0:
				ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.EVENTGAME_REWARD);
				break;
			default:
				Singleton<EventGameManager>.Instance.OverwriteEventGame(new EventGameNotice(packet));
				EventGameDefine.E_GameType gameType = (EventGameDefine.E_GameType)packet.bGameType;
				if (gameType != EventGameDefine.E_GameType.ROYAL_HOLDEM && gameType != EventGameDefine.E_GameType.SITANDGO)
				{
					Debug.LogError("is wrong type. LMSC_EventGameNotice.bGameType:" + packet.bGameType);
				}
				if (1 == packet.bPrizeOpenYN)
                {
					if (false == LobbyManager.Instance.isEventGamePacketReceived)
					{
						ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.ROYALHOLDEM_REWARD_POPUP, (PopupBase __popup) =>
						{
							(__popup as RewardPopup_EventGame).SetData(packet.bPrizeGameType, packet.nPrizeRankingNo, packet.n64PrizeChips);

						}, 100);
					}
					else
					{
						Singleton<EventGameManager>.Instance.ShowRewardPopup(packet.bPrizeGameType, packet.nPrizeRankingNo, packet.n64PrizeChips);
					}
				}
				LobbyManager.Instance.isEventGamePacketReceived = true;
				ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.EVENTGAME_REWARD);
				break;
		}
	}

	void OnResponse(LMSC_LeagueRankingInfoRes packet)
	{
		// The observer gets the data first, then the ranking button is enabled.
		ClassSingleton<ObserverLeagueRanking>.Instance.OnLMSCLeagueRankingInfo(packet);
		
		//Enable Button
		GetController<BottomController>().SetEnable_LeagueRankingButton(true);

		seasonStartTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		// The season time is the epoch plus tEndDate seconds plus 10 hours; its hour goes into the
		// tooltip. For example tEndDate 3,600 gives hour 11.
		seasonStartTime = seasonStartTime.AddSeconds(packet.tEndDate).AddHours(10);

		startTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		startTime = startTime.AddSeconds(Convert.ToDouble(packet.tEndDate));
		TimeSpan ts = startTime.Subtract(DateTime.UtcNow);

		// A top-bar click shows a toast when ranking status is 2, the result popup when no prize
		// is open, and the normal popup otherwise.
		if (_curRankingStatus == eRANKING_OPEN_STATE.TOP_CLICK_OPEN)
		{
			if (packet.bRankingStatus == 2)
			{
				string str = string.Format(StringPack.GetString("STRING_LEAGUE_TOOLTIP3"), seasonStartTime.Hour);
				Singleton<ToastPopup>.Instance.toastMessage(str, ToastPopup.ePos.ePos_Center);
			}
			else
			{
				if (packet.bPrizeOpenYN == 0)
				{
					RankingPopup rankingPopup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.RANKING_POPUP, PopupManager.Popup_ActionType.ScaleAction) as RankingPopup;
					rankingPopup.SetPopupInfo_Result(packet);
				}
				else
				{
					if ((_curRankingStatus == eRANKING_OPEN_STATE.FIRST_OPEN) && (packet.bRankingStatus != 2))
					{
						API_ActionControll_Req req = new API_ActionControll_Req();
						req.USN = GlobalData.g_iMyUserNo;
						req.Mode = 1; // 읽었으면
						req.EventSeq = 1;
						req.ActionValue = 1;
						Singleton<APIManager>.Instance.SendAPI<API_ActionControll_Res>(req, delegate (API_ActionControll_Res __res)
						{
							RankingPopup rankingPopup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.RANKING_POPUP, PopupManager.Popup_ActionType.ScaleAction) as RankingPopup;
							rankingPopup.SetPopupInfo_Placed(packet);
						}, APIManager.eParamType.QueryString);
					}
					else
					{
						RankingPopup rankingPopup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.RANKING_POPUP, PopupManager.Popup_ActionType.ScaleAction) as RankingPopup;
						rankingPopup.SetPopup(packet);
					}
				}
			}
		}
		else if(_curRankingStatus == eRANKING_OPEN_STATE.PROFILE_POPUP_OPEN)
        {
			if (packet.bPrizeOpenYN == 0)
			{
				RankingPopup rankingPopup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.RANKING_POPUP, PopupManager.Popup_ActionType.ScaleAction) as RankingPopup;
				rankingPopup.SetPopupInfo_Result(packet);
			}
			else
			{
				RankingPopup rankingPopup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.RANKING_POPUP, PopupManager.Popup_ActionType.ScaleAction) as RankingPopup;
				rankingPopup.SetPopup(packet);
			}
		}
		else
		{
			// On first open, a status of 2 only reports the order kind. Any other status marks the
			// news as read through the API, then queues the placed popup and reports the order
			// kind from that reply.
			if (_curRankingStatus == eRANKING_OPEN_STATE.FIRST_OPEN)
			{
				if (packet.bRankingStatus == 2)
				{
					ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.RANKING);
				}
				else
				{
					API_ActionControll_Req req = new API_ActionControll_Req();
					req.USN = GlobalData.g_iMyUserNo;
					req.Mode = 1; // 읽었으면
					req.EventSeq = 1;
					req.ActionValue = 1;
					Singleton<APIManager>.Instance.SendAPI<API_ActionControll_Res>(req, delegate (API_ActionControll_Res __res)
					{
						ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.RANKING_POPUP, delegate (PopupBase createdPopup) { (createdPopup as RankingPopup).SetPopupInfo_Placed(packet); }, 30);
						ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.RANKING);
					}, APIManager.eParamType.QueryString);
				}
			}
			else
			{
				// Otherwise a result popup is queued when no prize is open, and RANKING is
				// reported in both status cases.
				if (packet.bPrizeOpenYN == 0)
				{
					ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.RANKING_POPUP, delegate (PopupBase createdPopup) { (createdPopup as RankingPopup).SetPopupInfo_Result(packet); }, 30);
				}

				if (packet.bRankingStatus == 2) // 오픈예정 팝업
				{
					ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.RANKING);
				}
				else // 정상접수
				{
					ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.RANKING);
				}
			}
		}
	}

	void OnResponse(LMSC_LeagueRankingRes packet)
	{
		ClassSingleton<ObserverLeagueRanking>.Instance.OnLMSCLeagueRanking(packet);
	}

	void OnResponse(LMSC_LeagueRankingRewardRes packet)
	{
		// Forwards the reward reply to an open ranking popup's callback, then to the league
		// ranking observer.
		RankingPopup rankingPopup = PopupManager.Instance.GetPopupByClassType<RankingPopup>() as RankingPopup;
		if (rankingPopup != null)
		{
			if (rankingPopup.callback_LMSC_LeagueRankingRewardRes != null)
			{
				rankingPopup.callback_LMSC_LeagueRankingRewardRes(packet);
			}
		}

		ClassSingleton<ObserverLeagueRanking>.Instance.OnLMSCLeagueRankingReward(packet);
	}

	void OnResponse(LMSC_LeagueRankingResultNotice packet)
	{
		// Checks the stored action value; a non-zero value re-requests ranking info, and 0 sends
		// nothing.
		API_ActionControll_Req req = new API_ActionControll_Req();
		req.USN = GlobalData.g_iMyUserNo;
		req.Mode = 0; // 모드체크
		req.EventSeq = 1;
		Singleton<APIManager>.Instance.SendAPI<API_ActionControll_Res>(req, delegate (API_ActionControll_Res __res)
		{
			if (__res.ReturnCode == 0)
			{
				if (__res.ActionValue != 0)
				{
					SendPacketManager.Send_LMCS_LeagueRankingInfoReq();
				}
				else
				{
					// 이미 소식지 팝업을 띄워서 더이상 띄우지 않는 경우.
				}
			}
		}, APIManager.eParamType.QueryString);
	}

	void OnResponse(LMSC_LeagueRankingSeasonEnd packet)
	{
		// Only notifies the league ranking observer.
		ClassSingleton<ObserverLeagueRanking>.Instance.OnLMSCLeagueRankingSeasonEnd();
	}
	#endregion

    #region SitAndGo
    void OnResponse(LMSC_QuarevanOptionListRes packet)
	{
		// Replaces the stored sit and go list with the reply, then runs the sit and go tab
		// callback if one is set.
		DataHelper.Instance().Overwrite<SitAndGoList>(new SitAndGoList(packet.options, packet.wInplayQuarevanOptionNo, packet.nInplayQuarevanTournamentNo));
		if (null != CallBack_MTableList_Res_SitGo)
		{
			CallBack_MTableList_Res_SitGo();
		}
	}

	void OnResponse(LMSC_QuarevanOptionAdd packet)
	{
	}

	void OnResponse(LMSC_QuarevanOptionDel packet)
	{
	}
	#endregion

	#region Tournament
	void OnResponse(LMSC_EnabelRegTourRes packet)
	{
	}

	void OnResponse(LMSC_M_EnabelRegTourRes packet)
	{
		// Forwards the reply to the ticket list popup only when it is open.
		TicketListPopup popup = PopupManager.Instance.GetSafePopupByType<TicketListPopup>(PopupManager.Popup_Type.TOURNAMENT_TICKETLIST);
		if (popup != null)
		{
			popup.OnEnableRegTourRes(packet);
		}
	}

	void OnResponse(LMSC_M_RegistedTourListInfo packet)
	{
		// Forwards the registered tournament list to the ticket list popup only when it is open.
		TicketListPopup popup = PopupManager.Instance.GetSafePopupByType<TicketListPopup>(PopupManager.Popup_Type.TOURNAMENT_TICKETLIST);
		if (popup != null)
		{
			popup.OnPacket_M_RegistedTourListInfo(packet);
		}
	}
	#endregion

	#region Start_Call_Back
	
	void OnCallBackRecommend()
	{
		// Once every recommend reply has come in, it runs the recommend delegate. If replies are
		// still pending and no cycle is running, as with a stray reply, it only removes loading.
		if(IsAllRespose())
		{
			if(null != CallBackRecommend)
			{
				CallBackRecommend();
				return;
			}
		}
		else if(null == CallBackRecommend)
		{
			PopupManager.Instance.DeleteLoading();
		}
	}

	void OnResponse(LMSC_MonthlyArenaInfoRes packet)
	{
		// While the chip event tab is open the reply belongs to the recommend cycle; otherwise it
		// serves the Hold'em tab.
		if (LobbyManager.Instance.LobbyTabKind == LobbyManager.eLobby_Tab_Type.Tab_Event &&
			LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.CHIP)
		{
			OnResponse_MonthlyArenaInfoRes_Recommend(packet);
		}
		else
		{
			OnResponse_MonthlyArenaInfoRes_Holdem(packet);
		}
	}

	void OnResponse_MonthlyArenaInfoRes_Recommend(LMSC_MonthlyArenaInfoRes packet)
	{
		// Counts the reply, swaps in the new arena info and updates the arena option's player
		// count before checking the cycle.
		Update_CheckRecommendResponse("LMSC_MonthlyArenaInfoRes");

		var arenaData = DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>();

		var prevArenaInfo = arenaData.PopPacket_ArenaInfoData();
		arenaData.PushPacket_ArenaInfoData(packet);


		var tableOption = DataHelper.Instance().Find<TableOptions>().Find(packet.wTableOptionNo);
		if (tableOption != null)
		{
			tableOption.userCount = packet.nPlayerCount;
		}

		// With no earlier info, the arena's table list is requested if its SI number is an arena.
		// If the SI or table option changed, the new SI's list is requested, with 0 or 200
		// replaced by Hold'em.
		if (prevArenaInfo == null)
		{
			if (MonthlyArena.DEF.IsArena(packet.bSINo) == true)
			{
				SendPacketManager.Send_LMCS_MTableListReq(packet.bSINo);
			}
		}
		else
		{
			if (prevArenaInfo.bSINo.Equals(packet.bSINo) == false || prevArenaInfo.wTableOptionNo.Equals(packet.wTableOptionNo) == false)
			{
				byte bSINo = packet.bSINo;
				if (bSINo == 0 || 200 == bSINo)
				{
					bSINo = (byte)ServerConfig.eSINO.SINO_NLHOLDEM;
				}

				SendPacketManager.Send_LMCS_MTableListReq(bSINo);
			}
		}

		OnCallBackRecommend();
	}
	
	void OnResponse_MonthlyArenaInfoRes_Holdem(LMSC_MonthlyArenaInfoRes packet)
	{
		// Same arena info swap as the recommend path, but it removes loading and does not touch
		// the recommend counters.
		PopupManager.Instance.DeleteLoading();

		var arenaData 		  = DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>();
		var prevArenaInfo     = arenaData.PopPacket_ArenaInfoData();
		arenaData.PushPacket_ArenaInfoData(packet);

		if(prevArenaInfo == null)
		{
			if (MonthlyArena.DEF.IsArena(packet.bSINo) == true)
			{
				SendPacketManager.Send_LMCS_MTableListReq(packet.bSINo);
			}
		}
		else
		{
			if (prevArenaInfo.bSINo.Equals(packet.bSINo) == false || prevArenaInfo.wTableOptionNo.Equals(packet.wTableOptionNo) == false)
			{
				byte bSINo = packet.bSINo;
				if (bSINo == 0 || 200 == bSINo)
				{
					bSINo = (byte)ServerConfig.eSINO.SINO_NLHOLDEM;
				}

				SendPacketManager.Send_LMCS_MTableListReq(bSINo);
			}
		}
	}

	void OnResponse(LMSC_MonthlyArenaUserInfoRes packet)
	{
		DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>().PushPacket_UserInfoData(packet);
		// The arena screen asks for its info first and this second: with this reply both are in.
		MonthlyArenaPopup arenaPopup = PopupManager.Instance.GetSafePopupByType<MonthlyArenaPopup>(PopupManager.Popup_Type.MONTHLY_ARENA_POPUP);
		if (arenaPopup != null)
			arenaPopup.OnPacket_LMSC_MonthlyArenaUserInfoRes();

		// Any day-point prize step at 1 turns the arena reward indicator on; otherwise it is
		// turned off.
		if(packet.bDayPointPrizeStep1 == 1 || 
			packet.bDayPointPrizeStep2 == 1 ||
			packet.bDayPointPrizeStep3 == 1 ||
			packet.bDayPointPrizeStep4 == 1 ||
			packet.bDayPointPrizeStep5 == 1)
		{
			EventManager.Instance.OnEvtPut(EParam.Evt_MonthlyArenaReward, null);
		}
		else
		{
			EventManager.Instance.OnEvtPut(EParam.Evt_MonthlyArenaRewardOff, null);
		}
	}
	
	void OnResponse(LMSC_MonthlyArenaRankingListRes packet)
	{
		// Stores the ranking list for the arena screens.
		DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>().PushPacket_ArenaRankingList(packet);
	}

	void OnResponse(LMSC_MonthlyArenaNoticeInfo packet)
	{
		// While the arena is active, refreshes arena info and posts the system message as a type
		// 23 notice when one is produced.
		if (LobbyManager.Instance.isMonthlyArenaActive == false)
			return;

		SendPacketManager.Send_LMCS_MonthlyArenaInfoReq();

		string notice = MonthlyArena.SysMessage.Get_Message(packet);
		if (notice == null) return;

		AddRegistNotice(23, notice);
	}

	void OnResponse(LMSC_GoldRakeBackRes packet)
	{
		LMSC_GoldRakeBackRes pck = packet;

		GameSceneManager tmpScript = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
		// Success adds the rakeback to the stored gold and plays the effect on the profile popup
		// matching the current view when the amount is positive. It then refreshes the money
		// display and zeroes the pending rakeback.
		switch ((LMSC_GoldRakeBackRes.Code)pck.bErrorCode)
		{
		case LMSC_GoldRakeBackRes.Code.ER_NO:
			GlobalData.lAccountGold += pck.n64RakeBackGold;
			
			if(LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.GOLD)
            {
				GoldProfilePopup popup = PopupManager.Instance.GetSafePopupByType<GoldProfilePopup>(PopupManager.Popup_Type.GOLD_PROFILE_POPUP);

				if(pck.n64RakeBackGold > 0)
					popup.EffectGoldRakeBack(pck.n64RakeBackGold);
			}
			else
            {
				ProfilePopup popup = PopupManager.Instance.GetSafePopupByType<ProfilePopup>(PopupManager.Popup_Type.PROFILE_POPUP);

				if (pck.n64RakeBackGold > 0)
					popup.EffectGoldRakeBack(pck.n64RakeBackGold);
			}
		
		
			UpdateMoney(GlobalData.lAccountMoney);
			GlobalData.g_lGoldRakeback = 0;
			break;
		case LMSC_GoldRakeBackRes.Code.ER_DB_ERROR:
			PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SYS_DB_ERROR"), null, 30);
			break;
		}
	}

	void OnResponse(LMSC_TReEntryUserDataRes packet)
	{
		// 클리어 ReEntryCnt
		ClassSingleton<TournamentController>.Instance.Data.ClearReEntryCnt();

		for(int i = 0; i < packet.wTournamentCnt; ++i)
		{
			Debug.Log(

				 "LMSC_TReEntryUserDataRes"
			+ " nTournamentNo:" + packet.infos[i].nTournamentNo
			+ " bReEntryCount:" + packet.infos[i].bReEntryCount
			+ " reserved:" + packet.infos[i].reserved

				);
			ClassSingleton<TournamentController>.Instance.Data.AddReEntryCnt(packet.infos[i].nTournamentNo, packet.infos[i].bReEntryCount);
		}
	}
	#endregion
	#endregion
	#endregion
}
