/*
 * Runs the lobby gold-room bottom bar. InitController hooks the view's back, make-table,
 * best-player and voucher-list buttons to the handlers here. SelectTab swaps the make-table button
 * for the voucher-list button on the tournament tab. Back returns the lobby to the chip view.
 * Make-table opens the room-creation popup for the current gold game type and starts the
 * create-table tutorial.
 */
using UnityEngine;

public 	class GoldBottomController : ControllerBase
{
	private LobbyScene _LobbyScene;
	private GoldView_Bottom _GoldView_Bottom;
	
	/// <summary>
	/// Runs Start during Awake, earlier than Unity would otherwise call it.
	/// </summary>
	void Awake()
    {
		Start();
	}

	public void SelectTab(LobbyManager.eLobby_Gold_Tab_Type type)
    {
		// The tournament tab gets the voucher-list button in place of make-table; every other tab
		// gets the reverse.
		if (type == LobbyManager.eLobby_Gold_Tab_Type.Tab_Tourna)
        {
			_GoldView_Bottom._BtnMakeTable.SetActive(false);
			_GoldView_Bottom._BtnVoucherListPopup.SetActive(true);
		}
		else
        {
			_GoldView_Bottom._BtnMakeTable.SetActive(true);
			_GoldView_Bottom._BtnVoucherListPopup.SetActive(false);
		}
	}
	
	public void OnClickBack()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.POPUP_SLIDE, 0, 0.0f);
		
		_LobbyScene.SetView(LobbyManager.VIEW_STATE.CHIP);
	}

	public void OnClickMakeTable()
	{
		TrackingManager.Instance.InAppEvent("gold_table_create");

        MakeRoomPopup makeRoom = PopupManager.Instance.CreatePopup<MakeRoomPopup>(PopupManager.Popup_Type.MAKE_ROOM_POPUP, PopupManager.Popup_ActionType.ScaleAction);
		// Unity object truth test: the type is set and the tutorial starts only when the popup was
		// actually created.
		if (makeRoom)
        {
			makeRoom.Init(LobbyManager.Instance.CUR_GOLD_GAME_TYPE);
            _LobbyScene.Start_GoldExplain(GoldExplainController.MODE.CREATE_TABLE, true);

        }
	}
	
	public void OnClickBestPlayer()
	{
	}
	
	public void OnClickVoucherListPopup()
	{
		PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.GOLD_VOUCHERLIST_POPUP, PopupManager.Popup_ActionType.ScaleAction);
		TrackingManager.Instance.InAppEvent("gold_voucher_click");
	}

	public override void OnEventProcess(EParam eventType, string strParam0 = null)
	{
		switch (eventType)
		{
		case EParam.Evt_UpdateMoney:
			break;
		case EParam.Evt_LimitTimeOfferOff:
			break;
		case EParam.Evt_Purchase:
			break;
		case EParam.Evt_InBoxMsgReadAll:
			break;
		
		case EParam.Evt_InBoxMsgNew:
			break;
		case EParam.Evt_ChangeNickName:
			break;
		
		case EParam.Evt_ChangeAvatar:
			break;
		
		case EParam.Evt_TicketRedDot:
			break;
			
		case EParam.Evt_TicketCheckEnd:
			break;

		}
	}

	public override void InitController ()
	{
		if(viewBase != null)
		{
			_GoldView_Bottom = viewBase.GetComponent<GoldView_Bottom>();
			
			if(null != _GoldView_Bottom)
			{
				_GoldView_Bottom.OnClickDelegateBack(OnClickBack);
				_GoldView_Bottom.OnClickDelegateMakeTable(OnClickMakeTable);
				_GoldView_Bottom.OnClickDelegateBestPlayer(OnClickBestPlayer);
				_GoldView_Bottom.OnClickDelegateVoucherList(OnClickVoucherListPopup);
			}
		}
	}
	
	public override void InitWithSceneManager(GameObject __sceneManager) {
		base.InitWithSceneManager (__sceneManager);
		// Reads the sceneManager field only after the base call, while GoldBGController reads its
		// parameter before calling the base.
		_LobbyScene = sceneManager.GetComponent<LobbyScene>();
	}

	public override System.Type GetDerivedClassType()
	{
		return base.GetDerivedClassType();
	}
}
