/*
 * Handles the client side of one OFC card table. InitHandlerTable maps each server packet type to
 * a coroutine handler. Each handler reads its packet and passes seat, card and money data to
 * _UserManager and the local player's turn, sit-in and wait-list state to _ButtonController. The
 * handler table must exist before base.Start runs, which is why Start builds it first. The shared
 * state is bMySeat (-1 while the local player has no seat), the wait-user count, the accumulated
 * income and the stage number kept on the button controller. Most handlers end by setting
 * NetworkLock to false once their own waits are done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// OFC게임 처리.
/// </summary>
public class OFCGame : BaseGame
{
	/// <summary>
	/// Per-seat user and card display state. Handlers forward seat, card, animation and money
	/// packets here.
	/// </summary>
	public UserManager _UserManager;
	/// <summary>
	/// Drives the local player's action buttons, sit-in/sit-out state and wait-list button, and
	/// holds the action ID and stage number that replies need.
	/// </summary>
	public EventOFCButtonController _ButtonController;
	
	// 족보 산출
	protected override HandCalculator.HandInfo GetOnlyHandCardJokbo(byte __bSeat)
	{
		// This game computes no hand ranking here, so this override always returns null.
		return null;
	}
	
	// 족보 출력
	protected override void PrintHand_Preflop(sbyte __bSeat)
	{
	}
	
	/// <summary>
	/// A negative value means the local player is unseated. The code tests both -1 and &gt;= 0.
	/// </summary>
	public override sbyte bMySeat
	{
		get { return this._bMySeat; }
		set 
		{ 
			// Every assignment through this property also toggles the emoticon button, shown only
			// for a seated player. Writing _bMySeat directly skips that toggle.
			_bMySeat = value;
			// Emoticon Btn
			if (_bMySeat >= 0)
			{
				_gameSceneManager.gameUI.btn_Emoticon.gameObject.SetActive(true);
			}
			else
			{
				_gameSceneManager.gameUI.btn_Emoticon.gameObject.SetActive(false);
			}
		}
	}
	
	protected override void Start()
	{
		// The handler table is built before base.Start so that it exists during base start-up.
		InitHandlerTable();
		base.Start();
	}
	/// <summary>
	/// This game leaves the table texture and logo untouched.
	/// </summary>
	protected override void SetTableTextureImage(byte __bSINo, Int64 __lSBlind, byte __bMaxUser)
	{
	}
	protected override void SetTableLogoImage(byte __bSINo, Int64 __lSBlind, byte __bMaxUser)
	{
	}
	
	public override void AddWaitTotUserCnt(bool isAdd)
	{
		// Moves the wait count by one and clamps it at zero before pushing it to the wait-list
		// display. For example, a count of 0 with isAdd false drops to -1 and is reset to 0.
		Debug.Log("OFCGame::AddWaitTotUserCnt isAdd:" + isAdd + " _bWaitUserCnt:" + bTotWaitUserCnt);
		if (isAdd == true)
		{
			_bTotWaitUserCnt++;
		}
		else
		{
			_bTotWaitUserCnt--;
		}

		if (_bTotWaitUserCnt < 0)
		{
			_bTotWaitUserCnt = 0;
		}
		
		_ButtonController.EvtWaitList_Count(_bTotWaitUserCnt);
	}
	public override void UpdateUIWaitList()
	{
		Debug.Log("OFCGame::UpdateUIWaitList Reservation:" + Reservation);
		// Tournament joins and reservations keep the wait-list button hidden. Otherwise it shows
		// only when the table is full and the local player has no seat.
		if (_bJoinType == (int)BaseSelectMoneyButton.eJOIN_TYPE.JOIN_TOURNA)
		{
			// Loby 입장은 버튼숨김
			_ButtonController.EvtWaitList_Show(false);
			return;
		}
		
		if (Reservation)
		{
			// Loby 입장은 버튼숨김
			_ButtonController.EvtWaitList_Show(false);
			return;
		}
		
		// Example: with _bMaxUser 6, six users present and bMySeat -1, the button is shown along
		// with the current wait count. With five users present, it is hidden.
		if ((_bMaxUser == _UserManager.GetUserCnt()) && (_bMySeat == -1))
		{
			_ButtonController.EvtWaitList_Show(true);
			_ButtonController.EvtWaitList_Count(_bTotWaitUserCnt);
		}
		else
		{
			_ButtonController.EvtWaitList_Show(false);
		}
	}
	
	public override UInt32 GetSendBtnFlag()
	{
		// No action buttons are flagged for sending in this game.
		return (uint)(Define.eBTN_FLAG.BTN_F_NONE);
	}
	// 입장비가 다중이기 때문에 버튼 활성화에 대한 코드 호출하지 않음.
	public override void UpdateOption()
	{
		
	}

	public override void OnClickUserBox()
	{
		Debug.Log("OFCGame::OnClickUserBox bMySeat:" + bMySeat);
		// Clicks from an unseated spectator do nothing. Only a seated player gets the base
		// user-box behaviour.
		if (bMySeat >= 0)
		{
			base.OnClickUserBox();
		}
	}

	public override void InitHandlerTable()
	{
		// Returns early if the table already exists, because Dictionary.Add throws on a key that
		// is already present, so a second build would fail.
		if (this._handlerTable != null)
			return;

		// Each packet class maps to exactly one coroutine that takes the packet as an object and
		// casts it back to that class.
		_handlerTable = new Dictionary<Type, BaseGame.PacketHandler>();
		_handlerTable.Add(typeof(LMSC_OperatorMessage), OnResOperatorMessage);			// 운영자 메시지
		_handlerTable.Add(typeof(MPSC_GameStartReq), OnResGameStartReq);
		_handlerTable.Add(typeof(MPSC_OFC_TableOption), OnResTableOption);				// 테이블의 게임 옵션
		_handlerTable.Add(typeof(MPBT_OFC_CheckOptionInfo), OnResCheckOptionInfo);
		_handlerTable.Add(typeof(MPSC_OFC_TimeInfo), OnResTimeInfo);					// 시간 정보
		_handlerTable.Add(typeof(MPSC_OFC_MakingHandReq), OnResMakingHandReq);			// 배치 패킷 요청
		_handlerTable.Add(typeof(MPSC_OFC_MakingHandInfo), OnResMakingHandInfo);		// 배치 패킷 정보
		_handlerTable.Add(typeof(MPSC_OFC_MoveCardRes), OnResMoveCardRes);				// 카드 이동 응답
		_handlerTable.Add(typeof(MPSC_OFC_MoveCardInfo), OnResMoveCardInfo);			// 카드 이동 정보
		_handlerTable.Add(typeof(MPSC_OFC_FantasyMakingHandReq), OnResFantasyMakingHandReq);	// 판타지 배치 패킷 요청
		_handlerTable.Add(typeof(MPSC_OFC_FantasyMakingHandInfo), OnResFantasyMakingHandInfo);	// 판타지 배치 패킷 정보
		_handlerTable.Add(typeof(MPSC_OFC_FantasyMoveCardRes), OnResFantasyMoveCardRes);	// 판타지 카드 이동 응답
		_handlerTable.Add(typeof(MPSC_OFC_FantasyShowCard), OnResFantasyShowCard);		// 판타지 카드 오픈 응답
		_handlerTable.Add(typeof(MPSC_OFC_ThrowCardInfo), OnResThrowCardInfo);			// 버린 카드 정보
		_handlerTable.Add(typeof(MPSC_OFC_CardHandInfo), OnResCardHandInfo);			// 핸드 카드 info
		_handlerTable.Add(typeof(MPSC_OFC_ResultInfo), OnResResultInfo);				// 결과 핸드 카드 Info
		_handlerTable.Add(typeof(MPSC_OFC_ResultUsersInfo), OnResResultUsersInfo);		// 유저별 정보
		_handlerTable.Add(typeof(MPSC_OFC_TableInfo), OnResTableInfo);					// 테이블의 정보
		_handlerTable.Add(typeof(MPSC_OFC_WinnerposInfo), OnResWinnerposInfo);			// 승리자 도그 정보
		_handlerTable.Add(typeof(MPSC_OFC_NormalShowCard), OnResNormalShowCard);		// 승자 쇼잉
		_handlerTable.Add(typeof(MPSC_SeatDown2), OnResSeatDown2);						// 착석
		_handlerTable.Add(typeof(MPSC_SeatInfo), OnResSeatInfo);						// 착석 정보
		_handlerTable.Add(typeof(MPSC_AccountCashRes), OnResAccountCashRes);			// 계좌정보
		_handlerTable.Add(typeof(MPSC_ChangeAccount), OnResChangeAccount);				// 계좌정보_전체
		_handlerTable.Add(typeof(MPSC_TableState), OnResTableState);					// 테이블 상태
		_handlerTable.Add(typeof(MPSC_StageClear), OnResStageClear);					// 한판의 끝
		_handlerTable.Add(typeof(MPSC_StageReady), OnResStageReady);					// 한판 시작
		_handlerTable.Add(typeof(MPSC_StageInfo), OnResStageInfo);						// 게임 시작 정보 및 액션 아이디
		_handlerTable.Add(typeof(MPSC_StageEndReq), OnResStageEndReq);					// 딜러 처리를 끝낼것 요청함
		_handlerTable.Add(typeof(MPSC_R_StatusInfo), OnResRStatusInfo);					// 게임 내부 값 정보
		_handlerTable.Add(typeof(MPSC_TransferInfo), OnTransferInfo);					// 이동
		_handlerTable.Add(typeof(MPSC_AccountReserve), OnResAccountReserve);			// 계좌 환전
		_handlerTable.Add(typeof(MPSC_AutoRebuyReq), OnResAutoRebuyReq);				// AddOn Action
		_handlerTable.Add(typeof(MPBT_SysMsg), OnSysMsg);								// 시스템 메세지
		_handlerTable.Add(typeof(MPBT_SysError), OnSysError);							// 시스템 에러 발생했을때 예외처리
		_handlerTable.Add(typeof(MPSC_BuyinInfo), OnBuyinInfo);							// 구매정보
		_handlerTable.Add(typeof(MPSC_CloseInfo), OnCloseInfo);							// 닫힘 정보.(서버인증성공실패)
	}

	IEnumerator OnResOperatorMessage(object packet)
	{
		LMSC_OperatorMessage res = (LMSC_OperatorMessage)packet;
		Debug.Log("HoldemGameNethandler::OnResOperatorMessage bWhere:" + res.bWhere + " SINo:" + res.bSINo + " GameKind:" + this.bGameKind + " strMsg:" + res.strMsg);
		// The operator message is only logged, then the lock is released.
		NetworkLock = false;
        yield break;
	}
	IEnumerator OnResTableOption(object packet)
	{
		MPSC_OFC_TableOption res = (MPSC_OFC_TableOption)packet;
		Debug.Log("MPSC_OFC_TableOption bMaxPlayer:" + res.bMaxPlayer + 
									" bGameType:" + res.bGameType +
									" bOptionType:" + res.bOptionType +
									" n64TableMoney:" + res.n64TableMoney +
									" n64SeedMoney:" + res.n64SeedMoney +
									" wSelectTime:" + res.wSelectTime +
									" bLockTime:" + res.bRebuyPercent);
		// The option packet sets the turn time, the seed money used as lSBlind and the seat limit.
		// The table option is then pushed to the user manager together with this server's ID.
		_UserManager.TURN_TIME = res.wSelectTime;
		// 상단 UI 정보 업데이트
		this.lSBlind = res.n64SeedMoney;
		_bMaxUser = res.bMaxPlayer;
		// Update Table info
		this._UserManager.PacketTableOption(this.ServerID, this._bMaxUser, this.lSBlind);
		_ButtonController.ServerID = this.ServerID;
		_bRebuyPercent = res.bRebuyPercent;
		
		// Started by method name, so Unity can stop it with StopCoroutine using the same string.
		StartCoroutine("IEWarningMessage");
		
		NetworkLock = false;
		yield break;
	}
	IEnumerator OnResTableInfo(object packet)
	{
		MPSC_OFC_TableInfo res = (MPSC_OFC_TableInfo)packet;
		Debug.Log("MPSC_OFC_TableInfo dwActionId:" + res.dwActionId + 
									" dwTableNo:" + res.dwTableNo +
									" dwStageNo:" + res.dwStageNo +
									" cSeat:" + res.cSeat +
									" dwTableState:" + res.dwTableState + 
									" cDealerSeat:" + res.cDealerSeat +
									" bWaitList:" + res.bWaitList);
		Define.BITGAMETOURNA(GameManager.Instance.FindGameInfo(this.ServerID)._SINo);
		_UserManager.PacketTableInfo(res);
		// Assigning through the property toggles the emoticon button. The seat is then registered
		// with GameManager for this server.
		this.bMySeat = (sbyte)res.cSeat;
		GameManager.Instance.SetMySeatNo(this.ServerID, this.bMySeat);

		// Only a seated player restores the action ID, income, tournament win count and sit-in
		// buttons, and sends the client options to the server.
		if (this.bMySeat >= 0)
		{
			_ButtonController.SetActionID(res.dwActionId);

			// 수익금 업데이트
			_lIncomeMoney = res.rSeatData[this.bMySeat].n64IncomeAccount;
			GlobalData.TournaWinCnt = res.rSeatData[this.bMySeat].nWinTournament;
			_ButtonController.EvtController_SitIn();
			_ButtonController.EvtNextHand_ShowButton(true);
			_ButtonController.UpdateButtonCheck();

			byte bAutoRebuy = (GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_AUTOREBUY)) ? (byte)1 : (byte)0;		// 자동 리바이 여부
			// The auto-rebuy fraction is scaled to a percentage byte and raised to at least 30.
			// For example, 0.25 becomes 25 and is raised to 30, while 0.5 becomes 50 and is kept.
			byte bAutoRebuyPer = (byte)(GameManager.Instance.GetOptionAutoRebuy() * 100.0f);					// 자동 리바이 per
			if (bAutoRebuyPer < (byte)30)
			{
				bAutoRebuyPer = (byte)30;
			}
			
			Debug.Log("Send ClientOption AutoRebuy:" + bAutoRebuy + " Per:"+ bAutoRebuyPer);
			SendPacketManager.Send_MPCS_ClientOptionInfo(GameManager.Instance.FindGameInfo(this.ServerID)._SINo, this.ServerID, bAutoRebuy, bAutoRebuyPer);

			WarningMessage(false);
		}
		// Wait-list visibility is recomputed after the seat is known, because it depends on
		// whether bMySeat is -1.
		UpdateUIWaitList();

		_UserManager.EvtDealerChip_SetPos((byte)res.cDealerSeat);
		Debug.Log("TableInfo End");
		PopupManager.Instance.ClearLoading();
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResCheckOptionInfo(object packet)
	{
		MPBT_OFC_CheckOptionInfo res = (MPBT_OFC_CheckOptionInfo)packet;
		Debug.Log("MPBT_OFC_CheckOptionInfo bType:" + res.bType +
									" bCheck:" + res.bCheck +
									" cSeat:" + res.cSeat);

		// Only a sit-out option aimed at the local seat changes anything. Other option types or
		// seats just release the lock.
		if ((this.bMySeat == res.cSeat) && (res.bType == (int)Define.eOPTION_EVT_TYPE.EVT_TYPE_SITOUT))
		{
			_UserManager.EvtUser_SetSitout(res.cSeat, res.bCheck);
			// A nonzero bCheck means the sit-out option is on.
			_ButtonController.SetSitout(res.bCheck != 0);
		}
		
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResGameStartReq(object packet)
	{
		MPSC_GameStartReq res = (MPSC_GameStartReq)packet;
		Debug.Log("OnResGameStartReq cSeat:" + res.cSeat + " bShowStartBtn:" + res.bShowStartBtn);
		// Replies to the start request only when the button flag is 1 and the request targets the
		// local seat.
		if((this.bMySeat == res.cSeat) && (res.bShowStartBtn == 1))
		{
			SendPacketManager.Send_MPCS_GameStartRes(this.ServerID);
		}
		
		NetworkLock = false;
		yield break;
	}
	IEnumerator OnResTimeInfo(object packet)
	{
		MPSC_OFC_TimeInfo res = (MPSC_OFC_TimeInfo)packet;
		// Timer information is only logged.
		Debug.Log("MPSC_OFC_TimeInfo bTimerType:" + res.bTimerType + " wTime:" + res.wTime + " cSeat:" + res.cSeat);
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResMakingHandReq(object packet)	// 나는 요청을 받음 및 -1은 다음녀석   패킷결과를 보낸 녀석을 제외하고 모든 유저는 배치 대기모드
	{
		// 유저간 show animation 겹침을 방지하기 위해 활성된 show animation 상황을 대기함
		WaitForSeconds animWating = YieldCache.WaitForSeconds(0.2f); 
		// Cast with "as", unlike the other handlers' direct casts. The packet fields are read
		// straight after.
		MPSC_OFC_MakingHandReq pck = packet as MPSC_OFC_MakingHandReq;
		Debug.Log("MPSC_OFC_MakingHandReq dwActionId:" + pck.dwActionId + " cSeat:" + pck.cSeat + " wTime:" + pck.wTime);
		// The user manager applies the request and reports whether the turn is disabled. That flag
		// decides between an automatic move and enabling the buttons.
		bool isDisableTurn = _UserManager.PacketMakingHandReq(pck);
		
		// Polls every 0.2 s until the seat's show animation ends, so this turn does not start
		// while that animation plays.
		while(_UserManager.GetUserAnimation(pck.cSeat) == true)
		{
			yield return animWating;
		}
		
		if (bMySeat == pck.cSeat)
		{
			_ButtonController.SetActionID(pck.dwActionId);
			if (isDisableTurn == true)
			{
				// With the turn disabled, the controller places the cards automatically, waits 0.2
				// s and confirms without player input.
				_ButtonController.OnAutoMove();
				yield return animWating;
				_ButtonController.OnConfirm();	// 게임 리듬을 살리기 위해서 호출
			}
			else
			{
				_ButtonController.UpdateButtonCheck();
			}
		}
		
		// Waits again for any animation the move started, so the lock is only released after it
		// finishes.
		while(_UserManager.GetUserAnimation(pck.cSeat) == true)
		{
			yield return animWating;
		}
		NetworkLock = false;
	}
	
	IEnumerator OnResFantasyMakingHandReq(object packet)	// 판타지 500 나는 요청을 받음 및 -1은 다음녀석   패킷결과를 보낸 녀석을 제외하고 모든 유저는 배치 대기모드
	{
		// 유저간 show animation 겹침을 방지하기 위해 활성된 show animation 상황을 대기함
		WaitForSeconds animWating = YieldCache.WaitForSeconds(0.2f); 
		MPSC_OFC_FantasyMakingHandReq pck = packet as MPSC_OFC_FantasyMakingHandReq;
		Debug.Log("MPSC_OFC_FantasyMakingHandReq dwActionId:" + pck.dwActionId + " cSeat:" + pck.cSeat + " wTime:" + pck.wTime);
		
		// Unlike the normal request, this waits a single fixed 0.2 s instead of polling the seat's
		// animation.
		_UserManager.PacketFantasyMakingHandReq(pck);
	
		yield return animWating;
		
		if (bMySeat == pck.cSeat)
		{
			_ButtonController.SetActionID(pck.dwActionId);
			// Marks the controller as being in fantasy mode before the move is decided.
			_ButtonController.IsFantasyLand = true;
			
			// A turn time of zero or less counts as a timeout. A foul or a timeout makes the
			// controller auto-place and confirm, as in the normal request.
			bool isTimeOut = (this._UserManager.EvtUser_GetTurnTime(this.bMySeat) <= 0)?true:false;
			if (this._UserManager.IsUserFoul(this.bMySeat) || isTimeOut)
			{
				_ButtonController.OnAutoMove();
				yield return animWating;
				_ButtonController.OnConfirm();
			}
			else
			{
				_ButtonController.UpdateButtonCheck();
			}
		}

		NetworkLock = false;
	}
	
	
	IEnumerator OnResMakingHandInfo(object packet)
	{
		MPSC_OFC_MakingHandInfo res = (MPSC_OFC_MakingHandInfo)packet;
		Debug.Log("MPSC_OFC_MakingHandInfo cSeat:" + res.cSeat + " wRemainTime:" + res.wRemainTime);
		
		_UserManager.PacketMakingHandInfo(res);
		if (bMySeat == res.cSeat)
		{
			_ButtonController.UpdateButtonCheck();
		}
		
		// A fixed one-second pause before the lock is released.
		yield return YieldCache.WaitForSeconds(1);		
		NetworkLock = false;
	}
	
	IEnumerator OnResFantasyMakingHandInfo(object packet)
	{
		MPSC_OFC_FantasyMakingHandInfo res = (MPSC_OFC_FantasyMakingHandInfo)packet;
		Debug.Log("MPSC_OFC_FantasyMakingHandInfo cSeat:" + res.cSeat + " wRemainTime:" + res.wRemainTime);
		
		_UserManager.PacketFantasyMakingHandInfo(res);
		
		if (bMySeat == res.cSeat)
		{
			_ButtonController.UpdateButtonCheck();
		}
		
		yield return YieldCache.WaitForSeconds(1);		
		NetworkLock = false;
	}
	
	IEnumerator OnResMoveCardRes(object packet)		// 결과에 대한 카드 위치 동기화
	{
		MPSC_OFC_MoveCardRes res = (MPSC_OFC_MoveCardRes)packet;
		Debug.Log("MPSC_OFC_MoveCardRes bResult:" + res.bResult + " " +bMySeat);
		
		// A nonzero result means the server rejected the move. The local seat's cards are reset to
		// the positions the server sent, and the log shows the first five positions.
		if (res.bResult != 0)
		{
			Debug.LogError("Error OnResMoveCardRes Result:" + res.bResult + "Card:," + res.rHCardPos.bPos[0] + "," + res.rHCardPos.bPos[1] + "," + res.rHCardPos.bPos[2] + "," + res.rHCardPos.bPos[3] + "," + res.rHCardPos.bPos[4]);
			_UserManager.EvtCard_ResetHCardPos(bMySeat, res.rHCardPos);
		}
		
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResFantasyMoveCardRes(object packet)	// 판타지 500
	{
		MPSC_OFC_FantasyMoveCardRes res = (MPSC_OFC_FantasyMoveCardRes)packet;
		Debug.Log("MPSC_OFC_FantasyMoveCardRes bResult:" + res.bResult);
		
		// Same handling as the normal move result, but the fantasy layout's log covers fourteen
		// positions, indices 0 to 13.
		if (res.bResult != 0)
		{
			Debug.LogError("Error OnResFantasyMoveCardRes Result:" + res.bResult + 
							"Card:," 	+ res.rHCardFPos.bPos[0] + "," + res.rHCardFPos.bPos[1] + "," + res.rHCardFPos.bPos[2] + "," + res.rHCardFPos.bPos[3] + "," + res.rHCardFPos.bPos[4] + "," 
							+ res.rHCardFPos.bPos[5] + "," + res.rHCardFPos.bPos[6] + "," + res.rHCardFPos.bPos[7] + "," + res.rHCardFPos.bPos[8] + "," + res.rHCardFPos.bPos[9] + ","
							+ res.rHCardFPos.bPos[10] + "," + res.rHCardFPos.bPos[11] + "," + res.rHCardFPos.bPos[12] + "," + res.rHCardFPos.bPos[13]);
			_UserManager.EvtCard_ResetHCardPos(bMySeat, res.rHCardFPos);
		}
		
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResMoveCardInfo(object packet)		// 카드 이동의 경우 배치 결과가 확정 되기 전의 Trace
	{
		MPSC_OFC_MoveCardInfo res = (MPSC_OFC_MoveCardInfo)packet;
		
		// The local seat's own moves are skipped. Only other seats' moves are traced on screen.
		if (res.cSeat != bMySeat)
		{
			_UserManager.PacketMoveCardInfo(res);
		}
		// Releases the lock after 0.3 s so the traced move has time to show.
		yield return YieldCache.WaitForSeconds(0.3f);
		NetworkLock = false;
	}
	
	IEnumerator OnResFantasyShowCard(object packet)	// 판타지 500 카드 잠금 및 패킷 전송
	{
		MPSC_OFC_FantasyShowCard res = (MPSC_OFC_FantasyShowCard)packet;
		_UserManager.PacketFantasyShowCard(res);
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResThrowCardInfo(object packet)
	{
		MPSC_OFC_ThrowCardInfo res = (MPSC_OFC_ThrowCardInfo)packet;
		// The thrown card is stored on the local seat's user data, indexed by _bMySeat.
		_UserManager._arrUserData[this._bMySeat].EvtCard_SetThrowCard(res.bCard);
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResCardHandInfo(object packet)
	{
		MPSC_OFC_CardHandInfo res = (MPSC_OFC_CardHandInfo)packet;
		_UserManager.PacketCardHandInfo(res);
		NetworkLock = false;
		yield break;
	}
	
	
	IEnumerator OnResResultInfo(object packet)	// 결과 정보  500 팟합병.
	{
		WaitForSeconds FlyWatingTime = YieldCache.WaitForSeconds(0.2f);
		MPSC_OFC_ResultInfo pck = packet as MPSC_OFC_ResultInfo;
		
		Debug.Log("MPSC_OFC_ResultInfo __________________Start");
		
		// The result is applied first. The loop below then waits in 0.2 s steps until the result
		// animation reports it is done.
		_UserManager.PacketResultInfo(pck);

		// 칩이 날라가는 타이밍 계산
		while(_UserManager.GetResutAnimation())
		{
			yield return FlyWatingTime;
		}
		
		// Sets every seat's table money from the result, from 0 up to MAX_USER. Only the local
		// seat's income delta is added to _lIncomeMoney. For example, 1000 plus 200 gives 1200.
		for(sbyte i = 0; i<(byte)eUser.MAX_USER; i++)
		{
			_UserManager.EvtUser_SetPanMoney(i, pck.n64Account[i]);
			// 수익금 더하기
			if (this.bMySeat == i)
			{
				_lIncomeMoney = _lIncomeMoney + pck.n64IncomeAccount[i];
			}
		}
		
		Debug.Log("MPSC_OFC_ResultInfo __________________End");
		NetworkLock = false;
	}
	
	IEnumerator OnResResultUsersInfo(object packet)	// 결과 Avtar 액션을 부여.
	{
		// Nothing is taken from this packet. The lock is released.
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResWinnerposInfo(object packet)
	{
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResNormalShowCard(object packet)	// 승자 쇼잉 (500)
	{
		MPSC_OFC_NormalShowCard res = (MPSC_OFC_NormalShowCard)packet;
		_UserManager.PacketNormalShowCard(res);
		NetworkLock = false;
		yield break;
	}
	
	
	IEnumerator OnResSeatDown2(object packet)
	{
		MPSC_SeatDown2 res = (MPSC_SeatDown2)packet;
		// Every seat-down updates that seat's display. The steps below run only when the seated
		// user is the local user.
		_UserManager.EvtUser_SetUser(res.cSeat, res.rSeatData);
		
		if (res.rSeatData.nUserNo == GlobalData.g_iMyUserNo)
		{
			// 관전중인 정보가 있으면 관전 해제 및 RefreshSeatList
			if (res.cSeat >= 0)
			{
				LobbyManager.Instance.DelWaitList(this.wTableNo);
				Reservation = false;
			}
			
			// Assigned through the property, so the emoticon button follows the new seat.
			this.bMySeat = res.cSeat;
			_ButtonController.EvtController_SitIn();
			_UserManager.EvtMySeatResetPos(bMySeat);
			// 1. 계좌정보 받기
			{
				// 옵션 정보 자동 전송
				byte bAutoRebuy = (GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_AUTOREBUY)) ? (byte)1 : (byte)0;		// 자동 리바이 여부
				// The percentage is sent here without the minimum of 30 that the table-info path
				// applies.
				byte bAutoRebuyPer = (byte)(GameManager.Instance.GetOptionAutoRebuy() * 100.0f);					// 자동 리바이 per
				
				// 수익금 업데이트
				_lIncomeMoney = res.rSeatData.n64IncomeAccount;
				GlobalData.TournaWinCnt = res.rSeatData.nWinTournament;
				
				Debug.Log("Send ClientOption AutoRebuy:" + bAutoRebuy + " Per:"+ bAutoRebuyPer);
				SendPacketManager.Send_MPCS_ClientOptionInfo(GameManager.Instance.FindGameInfo(this.ServerID)._SINo, this.ServerID, bAutoRebuy, bAutoRebuyPer);

				WarningMessage(false);
			}
		}
		
		// Reruns the wait-list check, since both the seat count and the local seat may have
		// changed.
		UpdateUIWaitList();
		PopupManager.Instance.DeleteLoading();
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResSeatInfo(object packet)
	{
		MPSC_SeatInfo res = (MPSC_SeatInfo)packet;
		Debug.Log("OnResSeatInfo Seat:" + res.cSeat + "State:" + res.dwSeatState);
		// 일어나기
		if((res.dwSeatState & ((uint)(Define.eUSER_STATE_FLAG.USTATE_F_LEAVE | Define.eUSER_STATE_FLAG.USTATE_F_SITOUT | Define.eUSER_STATE_FLAG.USTATE_F_DISCONNECT))) > 0)
		{
			_UserManager.EvtUser_SetState(res.cSeat, res.dwSeatState);

			if (this.bMySeat == res.cSeat)
			{
				// The local sit-out button follows only the sit-out bit.
				bool bSitout = ((res.dwSeatState & (uint)Define.eUSER_STATE_FLAG.USTATE_F_SITOUT) > 0)?true:false;
				_ButtonController.SetSitout(bSitout);
			}
		}
		else
		{
			if (this.bMySeat == res.cSeat)
			{
				// bMySeat is reset to -1 before EvtMySeatResetPos, so the reset receives -1.
				this.bMySeat = -1;
				_ButtonController.EvtController_SitOut();
				_ButtonController.EvtNextHand_ShowButton(false);
				_UserManager.EvtMySeatResetPos(bMySeat);
			}
			// The second argument is true when the local player is now unseated.
			_UserManager.EvtUser_OutUser(res.cSeat, (bMySeat < 0));
			UpdateUIWaitList();
		}
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResAccountCashRes(object packet)
	{
		MPSC_AccountCashRes res = (MPSC_AccountCashRes)packet;
		Debug.Log("OnResAccountCashRes cash:" + res.n64Cash);
		
		// The reported cash becomes that seat's table money.
		_UserManager.EvtUser_SetPanMoney(res.cSeat, res.n64Cash);

		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResTableState(object packet)
	{
		MPSC_TableState res = (MPSC_TableState)packet;
		_ButtonController.SetTableState(res.dwTableState);

		NetworkLock = false;
		yield break;
	}

	IEnumerator OnResStageClear(object packet)
	{
		// Ends the hand by resetting both the user display and the buttons.
		_UserManager.ResetGame();
		_ButtonController.ResetGame();

		NetworkLock = false;
		yield break;
	}
	IEnumerator OnResStageReady(object packet)
	{

		NetworkLock = false;
		yield break;
	}
	IEnumerator OnResStageInfo(object packet)
	{
		MPSC_StageInfo res = (MPSC_StageInfo)packet;
		// At the start of a stage, the dealer chip moves, turn times reset, seats are marked as
		// playing from dwSeatedMark, and the stage number is stored for the end reply.
		_UserManager.EvtDealerChip_SetPos((byte)(res.cDealerSeat));
		_UserManager.EvtUser_ResetTurnTime();
		_UserManager.EvtUser_Gaming(res.dwSeatedMark);
		_ButtonController.dwStageNo = res.dwStageNo;
		NetworkLock = false;
		yield break;
	}
	IEnumerator OnResStageEndReq(object packet)
	{
		// Echoes the stage number stored by the last StageInfo. If no StageInfo has arrived,
		// whatever the controller already holds is sent.
		UInt32 dwStageNo = _ButtonController.dwStageNo;

		SendPacketManager.Send_MPCS_StageEndRes(this.ServerID, dwStageNo);
		
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResRStatusInfo(object packet) // 게임 내부 값 정보
	{
		MPSC_R_StatusInfo res = (MPSC_R_StatusInfo)packet;
		Debug.Log("OnResRStatusInfo bType:" + res.bType + " n64Data :" + res.n64Data);
		
		// The packet type decides how n64Data is read. Several types are only logged or ignored.
		MPSC_R_StatusInfo.Type eResType = (MPSC_R_StatusInfo.Type)res.bType;
		switch(eResType)
		{
		case MPSC_R_StatusInfo.Type.eSI_DEALER_SEAT:		// 딜러 시트
			_UserManager.EvtDealerChip_SetPos((byte)(res.n64Data));
			// The dealer seat is both drawn and stored on the user manager.
			_UserManager.bDealSeat = (byte)(res.n64Data);
			break;
		case MPSC_R_StatusInfo.Type.eSI_FANTASY_SEAT:		// 판타지 상태
			// Passes the local seat together with the raw value.
			_UserManager.SetFantasyLand(bMySeat, res.n64Data);
			break;
		case MPSC_R_StatusInfo.Type.eSI_HIDE_PCARD:
			Debug.Log("OnResRStatusInfo~~~~~~~~~~ eSI_HIDE_PCARD :" + res.n64Data);
			break;
		case MPSC_R_StatusInfo.Type.eSI_TRANSFER:
			Debug.Log("OnResRStatusInfo~~~~~~~~~~ eSI_TRANSFER :" + res.n64Data);
			break;
		case MPSC_R_StatusInfo.Type.eSI_ICON_INDEX:
			// The 64-bit value is split into bytes. Byte 1 gives the seat and byte 0 gives the
			// icon index.
			byte[] out_bPStyle = Define.LongToByte(res.n64Data);
			byte bSeat = (byte)(out_bPStyle[1]);
			byte IconIndex  = (byte)(out_bPStyle[0]);
			_UserManager.EvtUser_SetIconIndex(bSeat, IconIndex);
			break;
		case MPSC_R_StatusInfo.Type.eSI_FIRST_SEAT:
			break;
		case MPSC_R_StatusInfo.Type.eSI_FANTASY_HAND_START:
			break;
		case MPSC_R_StatusInfo.Type.eSI_NEED_REBUY:
			break;
		default:
			break;
		}
		NetworkLock = false;
		yield break;
	}
	IEnumerator OnTransferInfo(object packet)
	{
		// Shows loading, requests a disconnect from the current server, then connects to the
		// target table on the game server found by bGSNo.
		PopupManager.Instance.AddLoading();
		NetworkManager.instance.SetRequestDisconnect(this.ServerID);
		MPSC_TransferInfo res = (MPSC_TransferInfo)packet;
		MS_GSInfo _gsInfo = DataHelper.Instance().Find<GameServerList>().Find(res.trans_data.bGSNo);
		ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(_gsInfo, res.trans_data.wTableNo, res.trans_data.bGSNo, _gsInfo.bSINo, 0, 1, 0, 0, null);
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResAccountReserve(object packet)
	{
		MPSC_AccountReserve res = (MPSC_AccountReserve)packet;
		Debug.Log("OnResAccountReserve n64Cash:" + res.n64Cash);
		
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResChangeAccount(object packet)
	{
		MPSC_ChangeAccount res = (MPSC_ChangeAccount)packet;
		// Updates the global total account from the packet's account information.
		GlobalData.SetTotalAccount(res.account_info.nAccountSeqNo, res.account_info.n64TotalAccount);
		
		NetworkLock = false;
		yield break;
	}
	IEnumerator OnResAutoRebuyReq(object packet)
	{
		MPSC_AutoRebuyReq res = (MPSC_AutoRebuyReq)packet;
		// Any nonzero bShow shows the add-on option.
		_ButtonController.ShowAddOn(res.bShow > 0);
		NetworkLock = false;
		yield break;
	}
	
	// 족보 정보..
	IEnumerator OnSysMsg(object packet)
	{
		MPBT_SysMsg res = (MPBT_SysMsg)packet;
		Debug.Log("OnSysMsg bType:" + res.bType + " cSeat"+ res.cSeat);
		
		// Only bonus-hand messages reach the user manager. Other types are logged only.
		if(res.bType == (byte)Define.eSysMsg.SM_BONUSHAND)
		{
			_UserManager.PacketSysMsg(res.cSeat, res.pMsg);
		}
		yield break;
	}

	IEnumerator OnSysError(object packet)
	{
		MPBT_SysError res = (MPBT_SysError)packet;
		Debug.Log("OFCGameNetHandler::OnSysError Type:" + res.bType + " Code:" + res.dwCode);

		// Two error codes open an OK popup with a localized string. Any other code is ignored
		// apart from the log.
		switch (res.dwCode)
		{
			case (uint)Define.eSYS_ERROR.SYSERR_NOTSERVICE:			// 테이블이 닫힘 상태로 전환
				{
					this.CreatePopup_Ok(StringPack.GetString("STRING_SYS_TABLE_CLOSE"), null);
				}
				break;
			case (uint)Define.eSYS_ERROR.SYSERR_STAND_UP:			// 자리 비우기
				{
					this.CreatePopup_Ok(StringPack.GetString("STRING_SYS_STAND_UP"), null);
				}
				break;
			default:
				break;
		}
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnBuyinInfo(object packet) 
	{
		MPSC_BuyinInfo res = (MPSC_BuyinInfo)packet;
		Debug.Log("OnBuyinInfo Seat:" + res.cSeat + " MySeat:" + this.bMySeat);
		if (this.bMySeat == res.cSeat)
		{
			sbyte bSeat = res.cSeat;
			Int64 iAccount = res.n64Account;
			// Only the local seat opens the buy-in data. The maximum offered is the smaller of the
			// account and n64Max. For example, an account of 500 with a max of 1000 offers 500.
			_goBuyin.SetBuyinData(bSeat, lBBlind, iAccount, res.n64DefaultBuyinAccount, res.n64Min, (res.n64Account < res.n64Max)?res.n64Account:res.n64Max);
		}
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnCloseInfo(object packet)		// 서버가 종료 한다하면
	{
		// Sets the leave flag to true. A flag that is already true is left unchanged.
		if (AssignManager.Instance.bTryToLeaveGameRoom == false)
		{
			AssignManager.Instance.bTryToLeaveGameRoom = true;
		}
		yield break;
	}
}
