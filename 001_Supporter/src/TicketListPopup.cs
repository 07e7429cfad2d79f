/*
 * Runs the ticket popup, which slides one container between a ticket list, a tournament list and a
 * ticket-making screen and routes server responses to the matching area. OnEnable finds the three
 * areas, points their callbacks at OnEvent, clears cached tournament info and requests the ticket
 * list. OnTicketListRes groups the reply by buy-in into _dicTicketList and hands the non-empty
 * groups to the ticket area. _eScreen, set by the screen-change methods, decides whether
 * tournament and ticket-making responses are shown. The static
 * TicketProdArea.onUpdateTicketProdList flag chooses between building and refreshing the
 * ticket-making list; it is cleared on enable, on close and when leaving that screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class TicketListPopup : PopupBase, IPopupOption_CloseOnCurtainClick
{
	enum eScreen
	{
		TicketList = 0,
		TournaList,
		TicektProd,
	};

	/// <summary>
	/// Ticket groups keyed by buy-in amount; entries are kept across responses and reused.
	/// </summary>
	Dictionary<long, dataTicketList> _dicTicketList = new Dictionary<long, dataTicketList>();
	TicketListArea			_TicketArea					= null;
	TournaListArea 			_TournaArea					= null;
	TicketProdArea			_TicketProdArea				= null;
	TicketDetailList		_TicketDeatilPopup			= null;
	RegTournaTicketPopup 	_TicketRegPopup				= null;

	GameObject				_objScreen					= null;
	// 타이틀
	UISprite				_sprTitleTourna				= null;
	UISprite				_sprTitleTicket				= null;
	UISprite				_sprTitleTicketProd			= null;

	/// <summary>
	/// Current screen; the packet handlers below check it before updating an area.
	/// </summary>
	eScreen					_eScreen					= eScreen.TicketList;
	   
	private void InitUI()
	{
		Util.SafeFindComponent<TicketListArea>		(ref _TicketArea,		transform, "Anchor(Bottom)/Popup_Container(NonAnchored)/panelListArea/trMove/TicketListArea");
		Util.SafeFindComponent<TournaListArea>		(ref _TournaArea,		transform, "Anchor(Bottom)/Popup_Container(NonAnchored)/panelListArea/trMove/TournaListArea");
		// 생성리스트 띄우기
		Util.SafeFindComponent<TicketProdArea>		(ref _TicketProdArea, 	transform, "Anchor(Bottom)/Popup_Container(NonAnchored)/panelListArea/trMove/TicketProdArea");

		Util.SafeFindComponent<TicketDetailList>	(ref _TicketDeatilPopup,transform, "Anchor(Bottom)/Popup_Container(NonAnchored)/TicketDetailInfo");
		Util.SafeFindComponent<RegTournaTicketPopup>(ref _TicketRegPopup,	transform, "Anchor(Bottom)/Popup_Container(NonAnchored)/RegTournaPopup");

		Util.SafeFindGameObject						(ref _objScreen,		transform, "Anchor(Bottom)/Popup_Container(NonAnchored)/panelListArea/trMove");

		Util.SafeFindComponent<UISprite>			(ref _sprTitleTourna,	transform, "Anchor(Bottom)/Popup_Container(NonAnchored)/Background/spr_TitleArea/trTitle/sprTitleTourna");
		Util.SafeFindComponent<UISprite>			(ref _sprTitleTicket,	transform, "Anchor(Bottom)/Popup_Container(NonAnchored)/Background/spr_TitleArea/trTitle/sprTitleTicket");
		Util.SafeFindComponent<UISprite>			(ref _sprTitleTicketProd,transform, "Anchor(Bottom)/Popup_Container(NonAnchored)/Background/spr_TitleArea/trTitle/sprTitleTicketProd");

		// All three areas report clicks and screen changes to OnEvent.
		_TicketArea._cbTicketListEvent	= OnEvent;
		_TournaArea._cbTicketListEvent	= OnEvent;
		_TicketProdArea._cbTicketListEvent = OnEvent;
		// 타이틀 생성 티켓 안보이게 한다.
		_sprTitleTicketProd.enabled = false;
	}

	protected override void OnEnable()
	{
		base.OnEnable ();
		InitUI();

		// Reset so that the first ticket-making response after opening builds the list instead of
		// refreshing it.
		TicketProdArea.onUpdateTicketProdList = false;

		ClassSingleton<TicketListData.Data>.Instance.Clear_TournaList();
		SendPacketManager.Send_LMCS_UserTicketListReq ();
	}

	// 티켓 생성 버튼 눌렀을 때
	public void changeTicketProd()
	{
		// The coroutine is started by name, so renaming it breaks this call.
		StartCoroutine("startProdTicket");
	}

	/// <summary>
	/// After a 0.5 second wait this switches to the ticket-making screen and requests its list. It
	/// then toggles the ticket area's shortcut button, which raises its own screen event into
	/// OnEvent.
	/// </summary>
	private IEnumerator startProdTicket()
	{
		yield return new WaitForSeconds(0.5f);

		OnChangeTicketProd();
		SendPacketManager.Send_LMCS_TicketMakingListReq2();

		_TicketArea.OnClickTicketProd();
		_TicketProdArea.enableLamp(true);
	}

	public override void ClosePopup ()
	{
		TicketProdArea.onUpdateTicketProdList = false;

		// While the detail view is showing, a close only hides that view and the popup stays open.
		if( _TicketDeatilPopup.isShow == true )
		{
			_TicketDeatilPopup.OnClickClose();
			return;
		}

		base.ClosePopup ();
	}

	protected override void Start ()
	{
		base.Start ();

		// The close button gets an event trigger at runtime; pressing it calls ClosePopup.
		var UIbutton = transform.Find("Anchor(Bottom)/Popup_Container(NonAnchored)/Background/spr_TitleArea/btn_Close").gameObject.AddComponent<UIEventTrigger>();
		if(null != UIbutton)
		{
			EventDelegate.Add(UIbutton.onPress, ClosePopup);
		}
	}

	public void OnTicketListRes()
	{
		// Initialization is called on each kept group before the tickets are counted again.
		RestoreTicketData();

		List<MS_TicketInfo> list = LobbyManager.Instance._listTicket;

		for(int i = 0;i < list.Count;i++)
		{
			// Tickets with bGold equal to 1 are left out.
			if(list[i].bGold != 1)
			{
				// Tickets are grouped by buy-in; a new group is created the first time an amount
				// appears.
				if(!_dicTicketList.ContainsKey(list[i].n64RegisterMoney))
				{
					_dicTicketList[list[i].n64RegisterMoney]				= new dataTicketList();
					_dicTicketList[list[i].n64RegisterMoney].listTicket		= new List<MS_TicketInfo>();
				}

				var data 		 		= _dicTicketList[list[i].n64RegisterMoney];
				data.listTicket.Add(list[i]);
				// The ticket number and buy-in come from the last ticket added, counts are summed,
				// and the valid count is reset to 0.
				data.iTicketNo			= list[i].nTicketNo;
				data.lBuyin				= list[i].n64RegisterMoney;
				data.iTicketCnt			+= list[i].nTicketCnt;
				data.iValidCnt			= 0;

				// The group keeps its smallest positive remaining time, with 0 meaning none yet.
				// Example: times 0, 300 and 120 leave 300 after the second ticket, then 120.
				if(list[i].tRemainTime > 0)
				{
					if(data.tRemainTime == 0)
						data.tRemainTime = list[i].tRemainTime;
					else if(data.tRemainTime > list[i].tRemainTime)
						data.tRemainTime = list[i].tRemainTime;
				}
			}
		}

		List<dataTicketList> newList = new List<dataTicketList>();

		foreach(KeyValuePair<long, dataTicketList> item in _dicTicketList)
		{
			// Groups with no tickets stay in the dictionary but are not listed.
			if(item.Value.iTicketCnt > 0)
				newList.Add(item.Value);
		}

		_TicketArea.SetScrollList(newList);
	}

	public void OnPacket_TLChangeState(LMSC_TLChangeState packet)
	{
		_TicketArea.OnPacket_TLChangeState(packet.nTournamentNo, packet.bCurrentState);
	}

	public void OnPacket_M_RegistedTourListInfo(LMSC_M_RegistedTourListInfo packet)
	{
		// Only the first registered tournament is shown; when there is none, zeros clear the
		// panel.
		if(packet.wTournamentCnt > 0)
		{
			_TicketArea.RegistedTourInfo(packet.infos[0].nTournamentNo, packet.infos[0].tStartTime, packet.infos[0].tRegistEndTime, packet.infos[0].n64TotalPrize, packet.infos[0].bTournamentType);
		}
		else
		{
			// 정보 삭제.
			_TicketArea.RegistedTourInfo(0, 0, 0, 0, 0);
		}
	}

	public void OnPacket_M_RegistedTourListProdInfo( LMSC_TicketMakingListRes2 packet )
	{
		// Responses that arrive while another screen is shown are dropped.
		if(_eScreen == eScreen.TicektProd )
		{
			// After the first build the list is refreshed in place instead of rebuilt.
			if(TicketProdArea.onUpdateTicketProdList == true )
			{
				_TicketProdArea.reScrollList(packet);
				return;
			}

			_TicketProdArea.SetScrollList( packet );
			TicketProdArea.onUpdateTicketProdList = true;
		}
	}

	public void OnEnableRegTourRes(LMSC_M_EnabelRegTourRes packet)
	{
		// An empty response leaves the lists as they were.
		if(packet.wTournamentCnt <= 0)
			return;

		List<MS_M_EnableRegTourInfo> list = new List<MS_M_EnableRegTourInfo>();
		packet.infos.ForEach((item) =>
			{
				// A tournament already joined is dropped when BITCOMPARE matches flag 8 or
				// BITGAMEKIND matches 10; any tournament is dropped unless BITCOMPARE matches 18.
				bool isAdd = true;
				if(item.bParticipated == 1)
				{
					if(Define.BITCOMPARE(8u, item.bCurrentState) ||
						Define.BITGAMEKIND(item.bTournamentType, 10u))
						isAdd = false;
				}

				if(!Define.BITCOMPARE(18u, item.bCurrentState))
					isAdd = false;

				if(isAdd)
					list.Add(item);
			}
		);

		foreach(KeyValuePair<long, dataTicketList> item in _dicTicketList)
		{
			// The full, unfiltered infos are cached under the buy-in key, while the row count uses
			// the filtered list.
			if(item.Value.iTicketNo == packet.nTicketNo)
			{
				ClassSingleton<TicketListData.Data>.Instance.AddRage_TournaInfo(item.Key, packet.infos); 
				_TicketArea.SetListCount(packet.nTicketNo, list.Count);
			}
		}

		// The tournament area is filled only while that screen is showing.
		if(_eScreen == eScreen.TournaList)
		{
			_TournaArea.iTicketNo		= packet.nTicketNo;
			_TournaArea.SetScrollList(list);
		}
	}

	public void OnRegistrationRes(LMSC_TLRegistrationRes packet)
	{
		// The loading indicator is removed even when the request failed.
		PopupManager.Instance.DeleteLoading();

		if(packet.bErrorCode != 0)
			return;

		// A type whose bits include all of 6 counts as a cancel: 6 gives 6 and is a cancel, while
		// the join type 3 gives 2 and is not. On a cancel the panel is cleared and both ticket
		// lists are requested again.
		if(6 == (6 & packet.bRegistrationType))	// 취소
		{
			_TicketArea.RegistedTourInfo(0, 0, 0, 0, 0 );
			SendPacketManager.Send_LMCS_UserTicketListReq();

			SendPacketManager.Send_LMCS_TicketMakingListReq2();
			return;
		}

		// 신청
		_TournaArea.OnRegComplete(packet.nTournamentNo);

		// Registration info comes from the tournaments cached by OnEnableRegTourRes. If it is
		// missing the panel is left as it is, but the completion popup still opens.
		MS_M_EnableRegTourInfo item = ClassSingleton<TicketListData.Data>.Instance.GetTournaInfo(packet.nTournamentNo);
		if(item != null)
			_TicketArea.RegistedTourInfo(item.nTournamentNo, item.tStartTime, item.tRegistEndTime, item.n64TotalPrize, item.bTournamentType);
		OnConfirmPopup(TicketListEvent.eEvent.Evt_TicketReg, null);
	}

	private void RestoreTicketData()
	{
		foreach(KeyValuePair<long, dataTicketList> item in _dicTicketList)
		{
			item.Value.Initialization();
		}
	}

	private void OnDetailPopup(itemTicketListArea item)
	{
		_TicketDeatilPopup.Show();
		// item.lBuyin must be a key added by OnTicketListRes, or the lookup throws.
		_TicketDeatilPopup.SetScrollList(_dicTicketList[item.lBuyin]);
	}

	private void OnConfirmPopup(TicketListEvent.eEvent ev, itemTournaListArea item)
	{
		switch(ev)
		{
			case TicketListEvent.eEvent.Evt_TicketJoin:	 
				_TicketRegPopup.OpenPopup(RegTournaTicketPopup.ePopupType.eType_Tourna_Playing, () =>
				{
					// Confirming a join sends registration type 3, the type OnRegistrationRes
					// treats as a sign-up rather than a cancel.
					SendPacketManager.Send_LMCS_TLRegistrationReq(item.nTournaNo, 3, "");
				});
				break;

			case TicketListEvent.eEvent.Evt_TicketReg:	
				_TicketRegPopup.OpenPopup(RegTournaTicketPopup.ePopupType.eType_Register_Complete, null);
				break;

			case TicketListEvent.eEvent.Evt_TicketSitAndGo:	
				_TicketRegPopup.OpenPopup(RegTournaTicketPopup.ePopupType.eType_SitGo_Register, () =>
				{
					// The sit-and-go request takes the tournament number cast to ushort.
					SendPacketManager.Send_LMCS_QuarevanRegistrationReq((ushort)item.nTournaNo, 3);
				});
				break;
		}
	}

	// 티켓 리스트
	private void OnChangeTicketList()
	{
		// Hides the ticket-making area and moves the container to local (0, 126).
		var x = 0;
		var y = 126;
		_TicketProdArea.gameObject.SetActive(false);

		x = 0;
		y = 126;

		_eScreen = eScreen.TicketList;
		// 타이틀 변경
		TweenAlpha.Begin(_sprTitleTicket.gameObject, 0.2f, 1, 0);
		TweenAlpha.Begin(_sprTitleTourna.gameObject, 0.2f, 0, 0);
		TweenAlpha.Begin(_sprTitleTicketProd.gameObject, 0.2f, 0, 0);
		// TicketList로 이동.
		iTween.MoveTo(_objScreen, iTween.Hash("x", x, "y", y, "time", 0.2f, "easeType", iTween.EaseType.linear, "isLocal", true, "space", Space.Self));
	}

	// 토너먼트 리스트
	private void OnChangeTournaList()
	{
		var x = 0;
		_TicketProdArea.gameObject.SetActive(false);

		// The tournament list sits 1240 units along x; y is left where it was.
		x = 1240;
		_eScreen = eScreen.TournaList;
		// 타이틀 변경
		TweenAlpha.Begin(_sprTitleTicket.gameObject, 0.2f, 0, 0);
		TweenAlpha.Begin(_sprTitleTourna.gameObject, 0.2f, 1, 0);

		iTween.MoveTo(_objScreen, iTween.Hash("x", x, "time", 0.2f, "easeType", iTween.EaseType.linear, "isLocal", true, "space", Space.Self));
	}

	// 티켓 생성 리스트
	private void OnChangeTicketProd()
	{	
		var y = 0;
		_sprTitleTicketProd.enabled = true;
		_TicketProdArea.gameObject.SetActive(true);

		// The ticket-making screen sits at local y -500; x is unchanged.
		y = -500;

		_eScreen = eScreen.TicektProd;
		// 타이틀 변경
		TweenAlpha.Begin(_sprTitleTicket.gameObject, 0.2f, 0, 0);
		TweenAlpha.Begin(_sprTitleTicketProd.gameObject, 0.2f, 1, 0);
		// TicketProd로 이동.
		iTween.MoveTo(_objScreen, iTween.Hash("y", y, "time", 0.2f, "easeType", iTween.EaseType.linear, "isLocal", true, "space", Space.Self));
	}

	private void OnEvent(TicketListEvent.eEvent ev, System.Object obj)
	{
		switch(ev)
		{
			case TicketListEvent.eEvent.Evt_ChangeTicketList:	
				OnChangeTicketList();
				// Leaving the ticket-making screen clears the refresh flag so that returning
				// rebuilds the list, and it also turns the lamp off.
				TicketProdArea.onUpdateTicketProdList = false;
				_TicketProdArea.enableLamp( false );
				break;

			case TicketListEvent.eEvent.Evt_ChangeTournaList:	
				OnChangeTournaList();
				TicketProdArea.onUpdateTicketProdList = false;
				_TicketProdArea.enableLamp( false );
				break;

			// 생성리스트
			case TicketListEvent.eEvent.Evt_ChangeTicketProd:	
				OnChangeTicketProd();
				// Entering the ticket-making screen requests its list and turns the lamp on; the
				// response arrives in OnPacket_M_RegistedTourListProdInfo.
				SendPacketManager.Send_LMCS_TicketMakingListReq2();
				_TicketProdArea.enableLamp( true );
				break;

			case TicketListEvent.eEvent.Evt_TicketDetailInfo:	
				OnDetailPopup((itemTicketListArea)obj);
				break;

			case TicketListEvent.eEvent.Evt_TicketJoin:	 	
			case TicketListEvent.eEvent.Evt_TicketSitAndGo:	
				OnConfirmPopup(ev, (itemTournaListArea)obj);
				break;

			// OnRegistrationRes shows the completion popup, so this event does nothing here.
			case TicketListEvent.eEvent.Evt_TicketReg:	
				break;
		}
	}

	#region "STATIC"
	/// <summary>
	/// Any type other than BIG or QUAREVAN is labelled as GTD.
	/// </summary>
	public static string GetStringTournaType(byte __bType)
	{
		switch(__bType)
		{
			case Define.VALUE_TOURNAMENTTYPE_BIG 		:	return StringPack.GetString("STRING_TOURNAMENTLIST_INFO_TYPE_BIG");			// VALUE_TOURNAMENTTYPE_BIG 
			case Define.VALUE_TOURNAMENTTYPE_QUAREVAN	 	:	return StringPack.GetString("STRING_SITANDGO_U");							// VALUE_TOURNAMENTTYPE_QUAREVAN
			default							   			:	return StringPack.GetString("STRING_TOURNAMENTLIST_INFO_TYPE_GTD");			// VALUE_TOURNAMENTTYPE_GTD
		}
	}
	#endregion
}
