/*
 * Shows one recommended tournament and keeps it current from lobby packets. SetItemRecommend
 * detaches the callbacks of any earlier TournamentInfo and attaches this item's own. It then fills
 * the labels and derives the button state. The state-change, ticket, player-count and registration
 * callbacks update that state later. A lobby info reply either connects to a running game or opens
 * the recommend popup. curStateType, set only in Update_OnlyButtonState, decides which of these
 * happens.
 */
using SimpleJSON;
using UnityEngine;

public class Item_Recommend_Tournament : Item_Tournament {

	// ### RECOMMEND TOURNAMENT POPUP ###
	RecommendTournamentPopup recommendTournamentPopup = null;
	// ###################################

	public void SetItemRecommend ( TournamentInfo __tourInfo) {
		isLateRegi = false;
		isHasTicket = false;

		// Clears the old tournament's callbacks so its packets stop updating this reused item.
		// callBack_TMLobbyInfoRes is cleared here but not reattached below.
		if (_curTourInfo != null) {
			_curTourInfo.callBack_TMLobbyInfoRes = null;
			_curTourInfo.callBack_TLChangeState = null;
			_curTourInfo.callBack_EnabelTicketRes = null;
			_curTourInfo.callBack_ListChangePlayer = null;
			_curTourInfo.callBack_TLRegistrationRes = null;

			_curTourInfo = null;
		}

		_curTourInfo = __tourInfo;
		_view_Main = __tourInfo.actionTarget.GetComponent<View_Main> ();

		_curTourInfo.callBack_TLChangeState = CallBackRecommend_TLChangeState;
		_curTourInfo.callBack_EnabelTicketRes = CallBackRecommend_EnabelTicketRes;
		_curTourInfo.callBack_ListChangePlayer = CallBackRecommend_ListChangePlayer;
		_curTourInfo.callBack_TLRegistrationRes = CallBackRecommend_TLRegistrationRes;

		_lbl_wTotalEntrantCnt.text = __tourInfo.info.wTotalEntrantCnt.ToString ();
		// The double amount is twice buy-in plus fee. With a buy-in of 1000 and a fee of 100 it
		// gives 1100 and 2200.
		nBuyinMoney = __tourInfo.info.dwBuyin+__tourInfo.info.dwFee;
		nDoubleBuyinMoney = __tourInfo.info.dwBuyin*2+__tourInfo.info.dwFee*2;
		nBuyinFee = __tourInfo.info.dwFee;

		Update_TournamentType (__tourInfo.info.bTournamentType);
		Update_TotalPrize (__tourInfo.n64TotalPrize);
		Update_TournamentName (__tourInfo.strName);
		Update_BuyIn (nBuyinMoney);
		Update_OptionType ();
		UpdateSecretSprite ();

		// Update_State runs after the labels are filled, because its rank text overwrites the
		// buy-in label.
		Start_TournamentTime (__tourInfo.info.tStartTime);
		Update_State (__tourInfo);
		Req_TicketInfo();

		// loop effect 광고효과 추가를 위해 정보갱신 마다 업데이트 해줌.
		_lbl_loopWidget.gameObject.SetActive(false);
		_lbl_loopWidget.gameObject.SetActive(true);
	}

	void Update_State ( TournamentInfo _tournaInfo ) {
		// Re-entry tournaments skip the state bits. A player past the Registering stage sees
		// REENTRY, and anyone else sees PLAYING.
		if (ClassSingleton<TournamentController>.Instance.Data.IsReEntryTournaNo(_tournaInfo.info.nTournamentNo)) {
			if (Participated > (int)PlayerTournamentDataType.Registering) {
				Update_OnlyButtonState (StateType.REENTRY);
			}
			else {
				Update_OnlyButtonState (StateType.PLAYING);
			}
			return;
		}

		Debug.Log ("item_Tournament Update_State nTournamentNo"+_tournaInfo.info.nTournamentNo+" bCurrentState:"+_tournaInfo.info.bCurrentState);

		// The check matches either the registration-failed or the finished bit, and then shows the
		// player's bust-out rank in place of the buy-in.
		if (Define.BITCOMPARE (_tournaInfo.info.bCurrentState, (byte)(STATE.eSTATE_REGISTERFAIL | STATE.eSTATE_FINISH))) {
			Update_OnlyButtonState( StateType.FINISH );
			if (Participated > (int)PlayerTournamentDataType.NotRegistered) {
				if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng) {
					_lbl_BuyIn_value.text = GameManager.Instance.GetOrdinalSuffix (BustOutRank, false, false);
				}
				else {
					_lbl_BuyIn_value.text = string.Format (StringPack.GetString ("STRING_TOURNAINFO_RANKING"), BustOutRank);
				}
			}
		}
		else {
			if (Participated > (int)PlayerTournamentDataType.NotRegistered) {
				if (Define.BITCOMPARE (_tournaInfo.info.bCurrentState, (byte)STATE.eSTATE_REGISTER)) {
					Update_OnlyButtonState( StateType.REGISTERING );
				}
				else {
					// PLAYING redraws the buy-in, so the busted rank below has to be written after
					// this call to stay visible.
					Update_OnlyButtonState( StateType.PLAYING );
				}

				if (Participated == (int)PlayerTournamentDataType.Busted) {
					if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng) {
						_lbl_BuyIn_value.text = GameManager.Instance.GetOrdinalSuffix (BustOutRank, false, false);
					}
					else {
						_lbl_BuyIn_value.text = string.Format (StringPack.GetString ("STRING_TOURNAINFO_RANKING"), BustOutRank);
					}
				}
			}
			else {
				// isLateRegi is reset to false in SetItemRecommend, so a fresh setup lands on
				// REGISTER unless the flag is set again elsewhere.
				if (isLateRegi) {
					Update_OnlyButtonState (StateType.LATEREGI);
				} else {
					Update_OnlyButtonState (StateType.REGISTER);
				}
			}
		}
	}

	void Update_OnlyButtonState ( StateType state ) {
		curStateType = state;

		// Setting the color also sets the label's alpha, so a hidden label has its alpha put back
		// to 0 to stay hidden.
		if (_lbl_BuyIn_value.alpha == 0) {
			_lbl_BuyIn_value.color = _view_Main.COLOR_BUTTON_NORMAL;
			_lbl_BuyIn_value.effectColor = _view_Main.GetColorLine("27130E");
			_lbl_BuyIn_value.alpha = 0;
		}
		else {
			_lbl_BuyIn_value.color = _view_Main.COLOR_BUTTON_NORMAL;
			_lbl_BuyIn_value.effectColor = _view_Main.GetColorLine("27130E");
		}

		bool isReEntry = false;
		switch (state) {
		case StateType.REGISTER :
			_lbl_Register.color = _view_Main.GetColorLabel("FFED78");
			_lbl_Register.effectColor = _view_Main.GetColorLine("6F2815");
			_lbl_Register.text = StringPack.GetString("STRING_LOBBY_TOURNA_ITEM_REGISTER");
			break;
		case StateType.REGISTERING :
			_lbl_Register.color = _view_Main.GetColorLabel("FF6363");
			_lbl_Register.effectColor = _view_Main.GetColorLine("110400");
			_lbl_Register.text = StringPack.GetString("STRING_LOBBY_TOURNA_ITEM_REGISTED");
			break;
		case StateType.LATEREGI :
			_lbl_Register.color = _view_Main.GetColorLabel("F28B40");
			_lbl_Register.effectColor = _view_Main.GetColorLine("000000");
			_lbl_Register.text = StringPack.GetString("STRING_LOBBY_TOURNA_ITEM_LATEREGI");
			break;
		case StateType.PLAYING :
			_lbl_Register.color = _view_Main.GetColorLabel("91FEFF");
			_lbl_Register.effectColor = _view_Main.GetColorLine("003531");
			_lbl_Register.text = StringPack.GetString("STRING_LOBBY_TOURNA_ITEM_PLAYING");
			Update_BuyIn (nBuyinMoney);
			break;
		case StateType.FINISH :
			_lbl_Register.color = _view_Main.GetColorLabel("9A9A9A");
			_lbl_Register.effectColor = _view_Main.GetColorLine("131313");
			_lbl_Register.text = StringPack.GetString("STRING_LOBBY_TOURNA_ITEM_FINISH");
			_lbl_BuyIn_value.color = _view_Main.COLOR_BUTTON_FINISH;
			break;
		case StateType.REENTRY :
			_lbl_Register.color = _view_Main.GetColorLabel("FFED78");
			_lbl_Register.effectColor = _view_Main.GetColorLine("6F2815");
			_lbl_Register.text = StringPack.GetString("STRING_TOURNAMENT_BUTTON_REENTRY3");
			isReEntry = true;
			break;
		}

		// The re-entry display and _objRevenge are shown only for REENTRY and hidden for every
		// other state.
		Update_ReEntry(isReEntry);
		_objRevenge.SetActive(isReEntry);
	}

	public override void CallBack_TMLobbyInfoRes (LMSC_TMLobbyInfoRes packet) {
		PopupManager.Instance.DeleteLoading ();

		// A busted player in a PLAYING state gets a list refresh and a notice. Otherwise the game
		// connects only when server info for this tournament is known. Every other state opens the
		// popup.
		switch (curStateType) {
		case StateType.PLAYING :
			if (packet.t_tour_info.bParticipated == (byte)PlayerTournamentDataType.Busted) {
				SendPacketManager.Send_LMCS_T_ListReq (0);
				PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SITANDGO_DESTROY"), null, 30);
				PopupManager.Instance.DeleteLoading ();
				return;
			}
			if(LobbyManager.Instance.dicTournaGSInfo.ContainsKey(TournaNo)) {
				LobbyManager.Instance.iTournaRoomNo = TournaNo;
				ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(LobbyManager.Instance.dicTournaGSInfo[TournaNo], (ushort)0, (byte)0, SINo, (byte)0, (byte)GameManager.eGameMode.TOURNAMENT, (ushort)0, TournaNo );
			}
			break;
		default :
			// ### RECOMMEND TOURNAMENT POPUP ###
			CreatePopupRecommendTournament(packet);
			break;
		}
	}

	public void CreatePopupRecommendTournament(LMSC_TMLobbyInfoRes packet) {
		recommendTournamentPopup = PopupManager.Instance.CreatePopup<RecommendTournamentPopup>( PopupManager.Popup_Type.RECOMMEND_TOURNAMENT_POPUP, PopupManager.Popup_ActionType.ScaleAction );
		// Stores the reply's tournament info before the popup reads it. Assigning the popup field
		// first also lets the ticket reply reach it through EnabelTicketRes.
		_curTourInfo.info = packet.t_tour_info;

		// 토너 팝업으로 티켓 정보 전달
		Req_TicketInfo();
		if( null != recommendTournamentPopup ) {
			// Uses the ticket count held now; the new ticket request reports its result later.
			recommendTournamentPopup.SetInitTournament( _view_Main, _curTourInfo.bustOutRank, _iTicketCnt, _curTourInfo.strName );
			recommendTournamentPopup.SetTournaInfo( packet, _curTourInfo.n64TotalPrize, curStateType );
		}
	}

	//이벤트 처리
	public void CallBackRecommend_TLChangeState( LMSC_TLChangeState packet ){
		_curTourInfo.info.bCurrentState = packet.bCurrentState;
		Debug.Log ("CalBack_TLChangeState");
		Update_State (_curTourInfo);
	}

	public void CallBackRecommend_EnabelTicketRes( LMSC_EnabelTicketRes packet ) {
		_iTicketCnt = packet.nTicketCnt;
		// The ticket label is updated even when no tournament is attached.
		_lbl_ticket_cnt.text = string.Format ("{0} x {1}", StringPack.GetString ("STRING_LOBBY_TOURNAMENT_LIST_REGISTER_AVAILABLE_TICKET"), _iTicketCnt);

		if (_curTourInfo == null) {
			return;
		}

		bool bflag = false;
		// The ticket toggle is enabled only for the infi buy-in type, with at least one ticket and
		// a buy-in above 0.
		if (Define.BITCOMPARE (_curTourInfo.info.bBuyinType, (byte)EBuyinType.infi) &&
			_iTicketCnt > 0 && _curTourInfo.info.dwBuyin > 0) {
			// infi일 경우엔 티켓 서버 사용
			bflag = true;
		}

		if(null != recommendTournamentPopup) {
			recommendTournamentPopup.EnableToggleTicket(bflag);
		}
	}

	public void CallBackRecommend_ListChangePlayer( LMSC_TListChangePlayer packet ){
		Debug.Log ("CallBack_ListChangePlayer : " + packet.wTotalEntrantCnt);
		_lbl_wTotalEntrantCnt.text = packet.wTotalEntrantCnt.ToString ();
	}

	public void CallBackRecommend_TLRegistrationRes( LMSC_TLRegistrationRes packet, bool isParticipation){
		// Any of the buy-in, password or poor-state failure bits counts as a failed registration.
		if (Define.BITCOMPARE (packet.bRegistrationType, (byte)((int)ERegistrationType.eRegistrationType_BuyinFailed|
			(int)ERegistrationType.eRegistrationType_PasswordFailed|
			(int)ERegistrationType.eRegistrationType_PoorState))) {
			// 토너 실패
			_curTourInfo.info.bParticipated = (byte)PlayerTournamentDataType.NotRegistered;
			Update_OnlyButtonState (StateType.REGISTER);
		}
		else {
			// 토너 성공
			_curTourInfo.info.bParticipated = (byte)PlayerTournamentDataType.Registering;
			Update_OnlyButtonState (StateType.REGISTERING);
			// curStateType is REGISTERING right after the call above, so an open item always
			// relabels the button as unregister.
			if (isOpen) {
				switch (curStateType) {
				case StateType.REGISTERING :
					_lbl_Register.text = StringPack.GetString ("STRING_LOBBY_TOURNAMENT_LIST_INFO_UNREGISTER");
					break;
				}
			}
		}

		// 상태 바뀌었으면, 티켓 갱신해야 맞일터... 
		Req_TicketInfo();
	}
}
