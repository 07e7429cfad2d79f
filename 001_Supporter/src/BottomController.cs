/*
 * Drives the lobby's bottom bar: InitController finds the view, wires its buttons to the OnClick
 * handlers here, finds the LobbyScene and fills the quick-play label from the saved preset. Quick
 * play reads that preset from the GameQuickStart_* PlayerPrefs keys and checks funds with
 * CheckHoldingMoney. It then joins a table or registers for a sit-and-go, and otherwise falls back
 * to the setup or shop popups. Other handlers open popups and send lobby requests, and the camera
 * helpers swing the main camera's y rotation out and back when the inbox popup closes. While
 * enabled, the controller listens for daily quest changes, and monthly arena reward events toggle
 * a new-item icon.
 */
using syviTia;
using System.Collections.Generic;
using UnityEngine;

public class BottomController : ControllerBase
{
	private View_Bottom view_Bottom;

	private LobbyScene _lobbyScene;

	private GameObject _camera_MainCamera;

	private Camera _camera_Target;

	/// <summary>
	/// Key for the StopWatchManager loop removed in OnDestroy.
	/// </summary>
	private string _strStopWatchKey = "bonusSpin_lobbyButton";

	private int _bInboxNewItemType;

	/// <summary>
	/// Attach here is paired with Detach in OnDisable, so a disabled controller stops receiving
	/// quest events and can be re-enabled without double registration.
	/// </summary>
	private void OnEnable()
	{
		ClassSingleton<ObserverDailyQuest>.Instance.Attach(DailyQuestUIRefresh);
	}

	private void OnDisable()
	{
		ClassSingleton<ObserverDailyQuest>.Instance.Detach(DailyQuestUIRefresh);
	}

	private void Start()
	{
		base.Start();
        _camera_MainCamera = _lobbyScene.camera_Main;
        _camera_Target = _lobbyScene.camera_Eff;
	}

	/// <summary>
	/// Button handlers must be registered before InitComponent runs on the view.
	/// InitGameQuickStartName goes last because it writes to view_Bottom.lbl_Name.
	/// </summary>
	public override void InitController()
	{
		if (viewBase != null)
		{
			view_Bottom = viewBase.GetComponent<View_Bottom>();
			view_Bottom.Add_OnClickEvent_btnMiniGame(OnClick_btnMiniGame);
			view_Bottom.Add_OnClickEvent_btnQuickPlay(OnClick_btnQuickPlay);
			view_Bottom.Add_OnClickEvent_btn_Land(OnClick_btnLand);
			view_Bottom.Add_OnClickEvent_btn_RankTotal(OnClick_btnRankTotal);
			view_Bottom.Add_OnClickEvent_btnArena(OnClick_Arena);
			view_Bottom.Add_OnClickEevnet_btnLeagueRanking(OnClick_LeagueRanking);
			view_Bottom.InitComponent();
		}
		if (sceneManager != null)
		{
			_lobbyScene = sceneManager.GetComponent<LobbyScene>();
		}
		InitGameQuickStartName();
	}

	public void InitButtonActive()
	{
		view_Bottom.btnMiniGame.gameObject.SetActive(false);
	}

	/// <summary>
	/// Disabling parks the first child at Define.NO_POSITION and hides the button. Enabling shows
	/// it with the child at (0,-300,0) and tweens between that point and the origin over 0.2 s with
	/// easeOutBack.
	/// </summary>
	public void EnableBtn_MiniGame(bool __enable)
	{
		Vector3 to = Vector3.zero;
		float duration = 0.2f;
		Transform child = view_Bottom.btnMiniGame.transform.GetChild(0);
		if ((bool)child)
		{
			child.localPosition = ((!__enable) ? Define.NO_POSITION : new Vector3(0f, -300f, 0f));
			view_Bottom.btnMiniGame.gameObject.SetActive(__enable);
			if (__enable)
			{
				to = child.localPosition;
				DirectionManager.Instance.Move(child.gameObject, to, Vector3.zero, 1f, duration, null, null, iTween.EaseType.easeOutBack);
			}
		}
	}

	/// <summary>
	/// Turns on the effect camera, then stops any running tween so the new rotation to y = -40 over
	/// 0.5 s starts cleanly.
	/// </summary>
	public void ActionStart_CameraRotateOpen()
	{
		_camera_Target.gameObject.SetActive(true);
		iTween.Stop(_camera_MainCamera);
		iTween.RotateTo(_camera_MainCamera.gameObject, iTween.Hash("y", -40, "time", 0.5f, "easeType", iTween.EaseType.easeOutSine));
	}

	/// <summary>
	/// iTween calls "off_Camera" by name on this gameObject when the rotation back to y = 0
	/// finishes, so renaming that method silently stops the effect camera from being turned off.
	/// </summary>
	public void ActionStart_CameraRotateClose()
	{
		iTween.Stop(_camera_MainCamera);
		iTween.RotateTo(_camera_MainCamera.gameObject, iTween.Hash("y", 0, "time", 0.5f, "easeType", iTween.EaseType.easeInExpo, "oncomplete", "off_Camera", "oncompleteTarget", base.gameObject));
	}

	public void off_Camera()
	{
		_camera_Target.gameObject.SetActive(false);
	}

	public void OnClick_btnProfile()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.OPTION_POPUP, PopupManager.Popup_ActionType.ScaleAction);
	}

	public void OnClick_btnDailyQuest()
	{
		TrackingManager.Instance.InAppEvent("quest_click");
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.DAILYQUEST_POPUP_LOBBY);
	}

	public void OnClick_btnTicketList()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TOURNAMENT_TICKETLIST);
	}

	public void OnClick_btnInbox()
	{
		// ClosePopup is hooked to this popup's close callback and rotates the camera back when the
		// inbox closes.
		PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.INBOX_POPUP).onCloseCallback += ClosePopup;
	}

	public void OnClick_btnSocial()
	{
		PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.SOCIAL_POPUP);
	}

	public void OnClick_btnSpin()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.BONUSSPIN_LOBBYBUTTON);
		BonusSpinPopup bonusSpinPopup = PopupManager.Instance.CreatePopup<BonusSpinPopup>(PopupManager.Popup_Type.BONUS_SPIN_POPUP);
		// init is called right after creation, before the popup is used.
		bonusSpinPopup.init();
		TrackingManager.Instance.InAppEvent("bonus_spin_click");
	}

	public void ClosePopup(PopupBase basePopup)
	{
		ActionStart_CameraRotateClose();
		// Unsubscribes itself, so each popup triggers the camera close once and drops its
		// reference to this controller.
		basePopup.onCloseCallback -= ClosePopup;
	}

	public void DailyQuestUIRefresh(Quest.E_Event __event, object __object)
	{
		IQuestListInfo questListInfo = DataHelper.Instance().Find<IQuestListInfo>();
		// Does nothing until quest list data has been loaded into DataHelper.
		if (questListInfo == null)
		{
			return;
		}
		bool flag = true;
		bool flag2 = true;
		for (int i = 0; i < questListInfo.rQuest.Length; i++)
		{
			if (questListInfo.rQuest[i].bStatus == 1)
			{
				break;
			}
			if (flag)
			{
				if (questListInfo.bClearDailyQuestRewardYN == 1)
				{
					flag = false;
				}
				else if (ClassSingleton<ObserverDailyQuest>.Instance.GetQuesType(questListInfo.rQuest[i].wQuestNo) == Quest.E_Quest_Type.Daily && IsProgressQuest(questListInfo.rQuest[i].bStatus))
				{
					flag = false;
				}
			}
			if (flag2)
			{
				if (questListInfo.bClearMonthlyQuestRewardYN == 1)
				{
					flag2 = false;
				}
				else if (ClassSingleton<ObserverDailyQuest>.Instance.GetQuesType(questListInfo.rQuest[i].wQuestNo) == Quest.E_Quest_Type.Monthy && IsProgressQuest(questListInfo.rQuest[i].bStatus))
				{
					flag2 = false;
				}
			}
		}
	}

	/// <summary>
	/// Status 0 counts as in progress.
	/// </summary>
	private bool IsProgressQuest(byte __bStatus)
	{
		return __bStatus == 0;
	}

	public void SetInboxNewItem(byte __bInboxType)
	{
	}

	public override void OnEventProcess(EParam eventType, string strParam0 = null)
	{
		// Only the two monthly arena reward events are handled; they show or hide the new icon.
		// Every other event is ignored.
		switch (eventType)
		{
		case EParam.Evt_MonthlyArenaReward:
			view_Bottom.OnOff_Spr_lobby_icon_new(true);
			break;
		case EParam.Evt_MonthlyArenaRewardOff:
			view_Bottom.OnOff_Spr_lobby_icon_new(false);
			break;
		}
	}

	public void OnDestroy()
	{
		base.OnDestroy();
		// Stops the loop registered under _strStopWatchKey so it does not outlive this controller.
		syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop(_strStopWatchKey);
	}

	public void SetEnable_LeagueRankingButton(bool isEnable)
	{
		view_Bottom.SetEnable_btn_LeagueRanking(isEnable);
	}

	public void OnClick_btnMiniGame()
	{
		// When the event is no longer running, an OK popup with the event-end text is shown
		// instead of the minigame.
		if (ClassSingleton<ObserverMiniGame>.Instance.Is_RealRunningEvent())
		{
			Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_LOBBY_ICON);
			PopupManager.Instance.CreatePopup<MiniGamePopup>(PopupManager.Popup_Type.MINIGAME);
			TrackingManager.Instance.InAppEvent("mini_lobby_click");
		}
		else
		{
			PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_OLYMPICPOPUP_EVENTEND"), null, 30);
		}
	}

	/// <summary>
	/// With no saved preset, the quick-start setup popup opens. With a preset and too little money,
	/// an OK popup leads to the shop. Otherwise the stored mode (bSINo) picks the action, and
	/// quick_join is tracked unless the sit-and-go in-play branch returns early.
	/// </summary>
	public void OnClick_btnQuickPlay()
	{
		if (PlayerPrefs.HasKey("GameQuickStart_bSINo"))
		{
			if (CheckHoldingMoney())
			{
				if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 1 || PlayerPrefs.GetInt("GameQuickStart_bSINo") == 3)
				{
					LobbyManager.Instance.OnJoinRecommendTable(PlayerPrefs.GetInt("GameQuickStart_wOptionNo"));
				}
				else if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 16)
				{
					// If the stored option equals the sit-and-go list's in-play option, the player
					// reconnects to that tournament instead of registering, and no tracking event
					// is sent.
					if ((ushort)PlayerPrefs.GetInt("GameQuickStart_wOptionNo") == DataHelper.Instance().Find<SitAndGoList>().wInplayQuarevanOptionNo)
					{
						SendPacketManager.Send_LMCS_QuarevanInplayConnectInfoReq(DataHelper.Instance().Find<SitAndGoList>().nInplayQuarevanTournamentNo);
						PopupManager.Instance.AddLoading();
						return;
					}
					Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
					// Rebuy money is the stored buy-in times 1.1, truncated: 1000 becomes 1100.
					GameManager.Instance.lTournamentRebuyMoney = (long)(PlayerPrefs.GetInt("GameQuickStart_nSnGmoney") * 1.1);
					LobbyManager.Instance._wGameTableOptionNo = (ushort)PlayerPrefs.GetInt("GameQuickStart_wOptionNo");
					if (PlayerPrefs.GetInt("GameQuickStart_bUseTicketBuyinYn") == 1)
					{
						PlayerPrefs.SetInt("GameQuickStart_bUseTicketBuyinYn", 1);
						SendPacketManager.Send_LMCS_QuarevanRegistrationReq((ushort)PlayerPrefs.GetInt("GameQuickStart_wOptionNo"), (byte)PlayerPrefs.GetInt("GameQuickStart_bUseTicketBuyinYn"));
					}
					else
					{
						// The stored nBuyInPopupListIndex is looked up in the list after the same
						// ascending money sort, so the saved index only stays meaningful while
						// that ordering holds.
						List<MS_QuarevanOption> QuarevanList = new List<MS_QuarevanOption>();
						if (QuarevanList != null)
						{
							QuarevanList = DataHelper.Instance().Find<SitAndGoList>().GetList();
						}
						QuarevanList.Sort(AssignManager.Instance.Sort_QuarevanMoney_Ascending);
						PlayerPrefs.SetInt("GameQuickStart_bUseTicketBuyinYn", 1);
						// The ticket flag sent is 3 when any owned ticket's register money matches
						// the entry at the stored index, and 1 otherwise.
						LobbyManager.Instance._listTicket.ForEach(delegate(MS_TicketInfo item)
						{
							if (item.n64RegisterMoney == QuarevanList[PlayerPrefs.GetInt("GameQuickStart_nBuyInPopupListIndex")].n64RegisterMoney)
							{
								PlayerPrefs.SetInt("GameQuickStart_bUseTicketBuyinYn", 3);
							}
						});
						SendPacketManager.Send_LMCS_QuarevanRegistrationReq((ushort)PlayerPrefs.GetInt("GameQuickStart_wOptionNo"), (byte)PlayerPrefs.GetInt("GameQuickStart_bUseTicketBuyinYn"));
					}
					PopupManager.Instance.AddLoading();
				}
				TrackingManager.Instance.InAppEvent("quick_join");
			}
			else
			{
				PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_TN_MONEY"), delegate
				{
					ShopPopup shopPopup = PopupManager.Instance.CreatePopup<ShopPopup>(PopupManager.Popup_Type.SHOP_POPUP);
					shopPopup.NormalShop();
				}, 30);
			}
		}
		else
		{
			PopupManager.Instance.CreatePopup<GameQuickStart>(PopupManager.Popup_Type.GAME_QUICK_START_POPUP);
		}
	}

	public void OnClick_btnQuickPlaySetting()
	{
		GameQuickStart popup = PopupManager.Instance.CreatePopup<GameQuickStart>(PopupManager.Popup_Type.GAME_QUICK_START_POPUP);
		if ((bool)popup)
		{
			// The function explanation starts only when the popup was actually created.
			_lobbyScene.Start_FunctionExplain(FunctionExplainController.MODE.QUICK_PLAY_SETTING, true);
		}
	}

	public void OnClick_btnLand()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.POPUP_SLIDE);
		if (sceneManager != null)
		{
			// _lobbyScene is looked up again here before switching to the GOLD view.
			_lobbyScene = sceneManager.GetComponent<LobbyScene>();
			_lobbyScene.SetView(LobbyManager.VIEW_STATE.GOLD);
			TrackingManager.Instance.InAppEvent("lobby_quickplay");
		}
	}

	public void OnClick_btnRankTotal()
	{
	}

	public void OnClick_Arena()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		MonthlyArena.Data.PacketData packetData = DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>();
		LMSC_MonthlyArenaInfoRes lMSC_MonthlyArenaInfoRes = packetData.PopPacket_ArenaInfoData();
		// While the arena is in the state that IsCompilingState checks, a toast replaces the
		// popup. The popup also opens when no arena info packet is available.
		if (lMSC_MonthlyArenaInfoRes != null && MonthlyArena.DEF.IsCompilingState(lMSC_MonthlyArenaInfoRes.bSINo))
		{
			Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_DEFORMED_HOLDEM_LOBBY_STR7"));
		}
		else
		{
			PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.MONTHLY_ARENA_POPUP);
		}
	}

	public void OnClick_LeagueRanking()
	{
		// The button is disabled before the request is sent, so repeated taps cannot send
		// duplicate requests. SetEnable_LeagueRankingButton is the public way to turn it back on.
		SetEnable_LeagueRankingButton(false);
		// Records that the ranking view was opened from this button before the request goes out.
		_lobbyScene._curRankingStatus = LobbyScene.eRANKING_OPEN_STATE.TOP_CLICK_OPEN;
		SendPacketManager.Send_LMCS_LeagueRankingInfoReq();
	}

	public void OnClick_CardCollection()
	{
	}

	/// <summary>
	/// Builds the quick-play label from the preset. For modes 1 and 3 it shows the seed money and
	/// its double, so seed 500 gives "(500/1000)" in ToStringMoney format. Mode 16 shows the
	/// max-seat count, the sit-and-go text and the buy-in times 1.1. Other modes show "?", and a
	/// missing preset shows the empty-preset string.
	/// </summary>
	public void InitGameQuickStartName()
	{
		if (PlayerPrefs.HasKey("GameQuickStart_bSINo"))
		{
			if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 1)
			{
				view_Bottom.lbl_Name.text = $"{StringPack.GetString("STRING_HOLDEM_U")}({GameManager.Instance.ToStringMoney(PlayerPrefs.GetInt("GameQuickStart_nSeedMoney"))}/{GameManager.Instance.ToStringMoney(PlayerPrefs.GetInt("GameQuickStart_nSeedMoney") * 2)})";
			}
			else if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 3)
			{
				view_Bottom.lbl_Name.text = $"{StringPack.GetString("STRING_OMAHA_U")}({GameManager.Instance.ToStringMoney(PlayerPrefs.GetInt("GameQuickStart_nSeedMoney"))}/{GameManager.Instance.ToStringMoney(PlayerPrefs.GetInt("GameQuickStart_nSeedMoney") * 2)})";
			}
			else if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 16)
			{
				view_Bottom.lbl_Name.text = $"{PlayerPrefs.GetInt("GameQuickStart_bMaxSeat")}{StringPack.GetString("STRING_SITANDGO_U")}({GameManager.Instance.ToStringMoney((long)(PlayerPrefs.GetInt("GameQuickStart_nSnGmoney") * 1.1))})";
			}
			else
			{
				view_Bottom.lbl_Name.text = "?";
			}
		}
		else
		{
			view_Bottom.lbl_Name.text = StringPack.GetString("STRING_QUICKSTART_EMPTY");
		}
	}

	/// <summary>
	/// Funds are account plus play money. Modes other than 1, 3 and 16 always pass.
	/// </summary>
	private bool CheckHoldingMoney()
	{
		bool result = true;
		long num = GlobalData.GetDBLoginInfo().n64TotalAccount + GlobalData.GetDBLoginInfo().n64TotalPlayMoney;
		if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 1 || PlayerPrefs.GetInt("GameQuickStart_bSINo") == 3)
		{
			// Cash tables need 40 big blinds: seed 500 requires at least 500 * 2 * 40 = 40000.
			result = ((num < (long)PlayerPrefs.GetInt("GameQuickStart_nSeedMoney") * 2 * 40) ? false : true);
		}
		else if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 16)
		{
			List<MS_QuarevanOption> list = new List<MS_QuarevanOption>();
			if (PlayerPrefs.HasKey("GameQuickStart_bUseTicketBuyinYn"))
			{
				if (list != null)
				{
					list = DataHelper.Instance().Find<SitAndGoList>().GetList();
				}
				list.Sort(AssignManager.Instance.Sort_QuarevanMoney_Ascending);
			}
			else
			{
				// With no stored ticket mode, this writes mode 1, and the list stays empty.
				PlayerPrefs.SetInt("GameQuickStart_bUseTicketBuyinYn", 1);
			}
			int nListIndex = PlayerPrefs.GetInt("GameQuickStart_nBuyInPopupListIndex");
			// Fails only when funds are below buy-in plus fee and the stored index does not point
			// at a list entry with bTicketBuyinYn == 1. For example, 900 against 1000 + 100 fails
			// unless that entry allows a ticket buy-in. An out-of-range index leaves money alone
			// to decide.
			result = ((num < (long)PlayerPrefs.GetInt("GameQuickStart_nSnGmoney") + (long)PlayerPrefs.GetInt("GameQuickStart_nSnGfee") && (nListIndex < 0 || nListIndex >= list.Count || list[nListIndex].bTicketBuyinYn != 1)) ? false : true);
		}
		return result;
	}
}
