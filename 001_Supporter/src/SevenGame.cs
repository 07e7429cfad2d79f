/*
 * A table controller for a five-seat stud-style card game turns server packets into updates on the
 * seat slots, chips, table cards and betting panel. InitHandlerTable maps each packet type to a
 * coroutine handler. Each handler casts the packet, pushes its data into _goUserSlot, _goUserChip,
 * _goTableCard or _goBetEventController, sometimes waits so animations can finish, and in most
 * cases then clears NetworkLock. The handlers share some state: the local seat (bMySeat, whose
 * setter passes the value to the child controllers), the three cards saved from the three-card
 * deal for the open-card popup, and the last hands packet, which the pot handler reads to find the
 * winning seat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SevenGame : BaseGame
{
	/// <summary>
	/// Betting panel. It receives the blind, the local seat, wait-list updates, turn timers and
	/// button setups from the handlers below.
	/// </summary>
	public EventBetButtonController _goBetEventController;
	/// <summary>
	/// Popup that offers the local player's three dealt cards during the three-card choice.
	/// OnResChoice3GuStart opens it and OnResChoice3GuInfo hides it.
	/// </summary>
	public SelectOpenCardPop _SelectOpenCard;
	/// <summary>
	/// Last hands packet received. OnResPotInfo reads its per-seat dwPKHandHi values to pick the
	/// winning seat of a pot.
	/// </summary>
	private MPSC_SC_HandsInfo tmpHandsInfo;

	/// <summary>
	/// The setter keeps the betting panel's copy of the big blind in step with this table's value.
	/// </summary>
	public override long lBBlind
	{
		get
		{
			return this._lBBlind;
		}
		set
		{
			this._lBBlind = value;
			this._goBetEventController.lBBlind = value;
		}
	}

	/// <summary>
	/// The setter passes the seat to the slot, chip and betting controllers, so assign through this
	/// property rather than the field. A value of -1 means the local player is not seated, as
	/// UpdateUIWaitList and OnResSeatInfo expect.
	/// </summary>
	public override sbyte bMySeat
	{
		get
		{
			return this._bMySeat;
		}
		set
		{
			this._bMySeat = value;
			this._goUserSlot.bMySeat = value;
			this._goUserChip.bMySeat = value;
			this._goBetEventController.bMySeat = value;
		}
	}

	/// <summary>
	/// Returns no hand info for any seat.
	/// </summary>
	protected override HandCalculator.HandInfo GetOnlyHandCardJokbo(byte __bSeat)
	{
		return null;
	}

	protected override void PrintHand_Preflop(sbyte __bSeat)
	{
	}

	/// <summary>
	/// Builds the packet handler table first, then runs the base start-up.
	/// </summary>
	protected override void Start()
	{
		UnityEngine.Debug.Log("SevenGame::Start");
		this.InitHandlerTable();
		base.Start();
	}

	protected override void SetTableTextureImage(byte __bSINo, long __lSBlind, byte __bMaxUser)
	{
	}

	protected override void SetTableLogoImage(byte __bSINo, long __lSBlind, byte __bMaxUser)
	{
	}

	/// <summary>
	/// Finds every object tagged CARD and reapplies the four-color deck option to each one. Tagged
	/// objects without a Card component are skipped.
	/// </summary>
	public override void UpdateOption()
	{
		UnityEngine.Object[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag("CARD");
		for (int i = 0; i < gameObjectsWithTag.Length; i++)
		{
			Card component = ((GameObject)gameObjectsWithTag[i]).GetComponent<Card>();
			if (component != null)
			{
				component.EventOption4ColorDeck();
			}
		}
	}

	/// <summary>
	/// Raises or lowers the wait count by one. Any negative result is clamped to zero before the
	/// panel shows the count.
	/// </summary>
	public override void AddWaitTotUserCnt(bool isAdd)
	{
		if (isAdd)
		{
			this._bTotWaitUserCnt += 1;
		}
		else
		{
			this._bTotWaitUserCnt -= 1;
		}
		if (this._bTotWaitUserCnt < 0)
		{
			this._bTotWaitUserCnt = 0;
		}
		this._goBetEventController.EvtWaitList_Count(this._bTotWaitUserCnt);
	}

	/// <summary>
	/// The wait-list button is shown only when all of these hold: join type is not 2, there is no
	/// reservation, every seat is taken and the local player is unseated. For example, with max 5,
	/// 5 users seated and bMySeat -1, the button appears with the current count. Any other case
	/// hides it.
	/// </summary>
	public override void UpdateUIWaitList()
	{
		UnityEngine.Debug.Log("SavenGame::UpdateUIWaitList Reservation:" + this.Reservation.ToString());
		if (this._bJoinType == 2)
		{
			this._goBetEventController.EvtWaitList_Show(false);
			return;
		}
		if (this.Reservation)
		{
			this._goBetEventController.EvtWaitList_Show(false);
			return;
		}
		if (this._bMaxUser == this._goUserSlot.EvtUser_GetUserCnt() && this._bMySeat == -1)
		{
			this._goBetEventController.EvtWaitList_Show(true);
			this._goBetEventController.EvtWaitList_Count(this._bTotWaitUserCnt);
			return;
		}
		this._goBetEventController.EvtWaitList_Show(false);
	}

	/// <summary>
	/// Passes through the betting panel's current button flag.
	/// </summary>
	public override uint GetSendBtnFlag()
	{
		return this._goBetEventController.dwSendBtnFlag;
	}

	/// <summary>
	/// Sends a single wait entry for this game server and table with seat 0.
	/// </summary>
	public void OnClickJoinWaitList()
	{
		List<MS_WaitInfo> list = new List<MS_WaitInfo>();
		MS_WaitInfo item = new MS_WaitInfo();
		item.bGSNo = this.bGSNo;
		item.wTableNo = this.wTableNo;
		item.cSeat = 0;
		list.Add(item);
		SendPacketManager.Send_LMCS_WaitListReq(1, list);
	}

	/// <summary>
	/// Returns early once the table exists, because a second round of Dictionary.Add calls would
	/// throw on duplicate keys. Every handler is a coroutine that receives the packet as object and
	/// casts it itself.
	/// </summary>
	public override void InitHandlerTable()
	{
		if (this._handlerTable != null)
		{
			return;
		}
		this._handlerTable = new Dictionary<Type, BaseGame.PacketHandler>();
		this._handlerTable.Add(typeof(LMSC_OperatorMessage), new BaseGame.PacketHandler(this.OnResOperatorMessage));
		this._handlerTable.Add(typeof(MPSC_GameStartReq), new BaseGame.PacketHandler(this.OnResGameStartReq));
		this._handlerTable.Add(typeof(MPSC_StageReady), new BaseGame.PacketHandler(this.OnResStageReady));
		this._handlerTable.Add(typeof(MPSC_SC_TableOption), new BaseGame.PacketHandler(this.OnResTableOption));
		this._handlerTable.Add(typeof(MPSC_SC_TableInfo2), new BaseGame.PacketHandler(this.OnResTableInfo2));
		this._handlerTable.Add(typeof(MPSC_SeatInfo), new BaseGame.PacketHandler(this.OnResSeatInfo));
		this._handlerTable.Add(typeof(MPSC_SeatDown2), new BaseGame.PacketHandler(this.OnResSeatDown2));
		this._handlerTable.Add(typeof(MPSC_StageClear), new BaseGame.PacketHandler(this.OnResStageClear));
		this._handlerTable.Add(typeof(MPSC_StageInfo), new BaseGame.PacketHandler(this.OnResStageInfo));
		this._handlerTable.Add(typeof(MPSC_TableState), new BaseGame.PacketHandler(this.OnResTableState));
		this._handlerTable.Add(typeof(MPSC_TimeInfo), new BaseGame.PacketHandler(this.OnResTimeInfo));
		this._handlerTable.Add(typeof(MPSC_SC_ResultInfo), new BaseGame.PacketHandler(this.OnResResultInfo));
		this._handlerTable.Add(typeof(MPSC_ChangeAccount), new BaseGame.PacketHandler(this.OnResChangeAccount));
		this._handlerTable.Add(typeof(MPSC_AccountCashRes), new BaseGame.PacketHandler(this.OnResAccountCashRes));
		this._handlerTable.Add(typeof(MPSC_R_StatusInfo), new BaseGame.PacketHandler(this.OnResRStatusInfo));
		this._handlerTable.Add(typeof(MPSC_SC_ChipTableInfo), new BaseGame.PacketHandler(this.OnResChipTableInfo));
		this._handlerTable.Add(typeof(MPSC_SC_ShowReq), new BaseGame.PacketHandler(this.OnResShowReq));
		this._handlerTable.Add(typeof(MPSC_SC_ShowInfo), new BaseGame.PacketHandler(this.OnResShowInfo));
		this._handlerTable.Add(typeof(MPSC_SC_PotInfo), new BaseGame.PacketHandler(this.OnResPotInfo));
		this._handlerTable.Add(typeof(MPSC_StageEndReq), new BaseGame.PacketHandler(this.OnResStageEndReq));
		this._handlerTable.Add(typeof(MPSC_SC_MuckCardInfo), new BaseGame.PacketHandler(this.OnResMuckCardInfo));
		this._handlerTable.Add(typeof(MPCS_SC_ResultUsersInfo), new BaseGame.PacketHandler(this.OnResResultUserInfo));
		this._handlerTable.Add(typeof(MPSC_SC_HandsInfo), new BaseGame.PacketHandler(this.OnResHandsInfo));
		this._handlerTable.Add(typeof(MPSC_SC_CardHandInfo), new BaseGame.PacketHandler(this.OnResCardHandInfo));
		this._handlerTable.Add(typeof(MPBT_SC_CheckOptionInfo), new BaseGame.PacketHandler(this.OnResCheckOptionInfo));
		this._handlerTable.Add(typeof(MPSC_SC_ReturnChipInfo), new BaseGame.PacketHandler(this.OnResReturnChipInfo));
		this._handlerTable.Add(typeof(MPSC_BuyinInfo), new BaseGame.PacketHandler(this.OnBuyinInfo));
		this._handlerTable.Add(typeof(MPSC_CloseInfo), new BaseGame.PacketHandler(this.OnCloseInfo));
		this._handlerTable.Add(typeof(MPBT_SysMsg), new BaseGame.PacketHandler(this.OnSysMsg));
		this._handlerTable.Add(typeof(MPBT_SysError), new BaseGame.PacketHandler(this.OnSysError));
		this._handlerTable.Add(typeof(MPSC_TransferInfo), new BaseGame.PacketHandler(this.OnTransferInfo));
		this._handlerTable.Add(typeof(MPSC_Bankrupt), new BaseGame.PacketHandler(this.OnBankrupt));
		this._handlerTable.Add(typeof(MPSC_SC_AnteInfo), new BaseGame.PacketHandler(this.OnResAnteInfo));
		this._handlerTable.Add(typeof(MPSC_SC_PCard3Info), new BaseGame.PacketHandler(this.OnResPCard3Info));
		this._handlerTable.Add(typeof(MPSC_SC_Choice3GuStart), new BaseGame.PacketHandler(this.OnResChoice3GuStart));
		this._handlerTable.Add(typeof(MPSC_SC_Choice3GuRes), new BaseGame.PacketHandler(this.OnResChoice3GuRes));
		this._handlerTable.Add(typeof(MPSC_SC_Choice3GuInfo), new BaseGame.PacketHandler(this.OnResChoice3GuInfo));
		this._handlerTable.Add(typeof(MPSC_SC_Choice7GuStart), new BaseGame.PacketHandler(this.OnResChoice7GuStart));
		this._handlerTable.Add(typeof(MPSC_SC_Choice7GuRes), new BaseGame.PacketHandler(this.OnResChoice7GuRes));
		this._handlerTable.Add(typeof(MPSC_SC_Choice7GuInfo), new BaseGame.PacketHandler(this.OnResChoice7GuInfo));
		this._handlerTable.Add(typeof(MPSC_SC_PCard1Info), new BaseGame.PacketHandler(this.OnResPCard1Info));
		this._handlerTable.Add(typeof(MPSC_SC_PCardInfo), new BaseGame.PacketHandler(this.OnResPCardInfo));
		this._handlerTable.Add(typeof(MPSC_SC_SelectReq), new BaseGame.PacketHandler(this.OnResSelectReq));
		this._handlerTable.Add(typeof(MPSC_SC_SelectInfo), new BaseGame.PacketHandler(this.OnResSelectInfo));
		this._handlerTable.Add(typeof(MPSC_SC_WinnerposInfo), new BaseGame.PacketHandler(this.OnResWinnerposInfo));
	}

	/// <summary>
	/// Only logs the operator message.
	/// </summary>
	private IEnumerator OnResOperatorMessage(object packet)
	{
		LMSC_OperatorMessage pck = packet as LMSC_OperatorMessage;
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"HoldemGameNethandler::OnResOperatorMessage bWhere:",
			pck.bWhere,
			" SINo:",
			pck.bSINo,
			" GameKind:",
			this.bGameKind,
			" strMsg:",
			pck.strMsg
		}));
		// Clearing NetworkLock marks this packet's handling as finished. Handlers that wait keep
		// it set through the delay.
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Stores the seed money as the small blind and records the seat count. OnResTableInfo2 and
	/// OnResResultInfo loop up to that count, so this packet has to be handled before them.
	/// </summary>
	private IEnumerator OnResTableOption(object packet)
	{
		MPSC_SC_TableOption pck = packet as MPSC_SC_TableOption;
		this.lSBlind = pck.n64SeedMoney;
		this._bMaxUser = pck.bMaxPlayer;
		// A two-seat table uses the tDealFree origin and every other size uses tDealNormal. The
		// chosen transform is shared by the slot and table-card setup.
		Transform transform = (this._bMaxUser != 2) ? this.tDealNormal : this.tDealFree;
		this._goUserSlot.InitUserSlot(this._bMaxUser, this.ServerID, pck.bOptionType, this.lSBlind, transform);
		this._goUserChip.InitChips(this._bMaxUser, this.ServerID);
		this._goTableCard.InitTableCard(this.ServerID, transform);
		this._goBetEventController.ServerID = this.ServerID;
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Rebuilds the whole table from a snapshot: seats, cards, bets, the local seat, the dealer and
	/// the pots.
	/// </summary>
	private IEnumerator OnResTableInfo2(object packet)
	{
		MPSC_SC_TableInfo2 pck = packet as MPSC_SC_TableInfo2;
		GameManager.Instance.dwTableNo = pck.dwTableNo;
		Define.BITGAMETOURNA(GameManager.Instance.FindGameInfo(this.ServerID)._SINo);
		for (byte i = 0; i < this._bMaxUser; i += 1)
		{
			// A seat state of zero means an empty seat, so no user or cards are drawn. The bet
			// chip call below still runs for every seat.
			if (pck.rSeatData[(int)i].dwSeatState > 0u)
			{
				this._goUserSlot.EvtUser(i, pck.rSeatData[(int)i]);
				this._goUserSlot.EvtUserCard_Setting(i, pck.rPCard[(int)i].bCard);
				// Bit 16384 set in the seat state shows that seat's cards as folded.
				if (16384u == (16384u & pck.rSeatData[(int)i].dwSeatState))
				{
					this._goUserSlot.EvtUserCard_SetFold(i);
				}
			}
			this._goUserChip.EvtBetChip_AddBetting(i, pck.n64PBet[(int)i]);
		}
		// Assigned through the property so the child controllers learn the local seat before they
		// reposition around it.
		this.bMySeat = pck.cSeat;
		if (this.bMySeat >= 0)
		{
			this._lIncomeMoney = pck.rSeatData[(int)this.bMySeat].n64IncomeAccount;
			GlobalData.TournaWinCnt = pck.rSeatData[(int)this.bMySeat].nWinTournament;
			this._goBetEventController.EvtNextHand_ShowButton(true);
			this._goUserSlot.EvtUser_ResetPos(this.bMySeat);
			this._goUserChip.EvtChip_ResetPos(this.bMySeat);
			this._goBetEventController.EvtSitoutCheck_SetSitout(pck.rSeatData[(int)this.bMySeat].dwSeatState);
			// The auto-rebuy flag becomes 1 or 0. The rebuy fraction is scaled to a whole percent
			// and truncated, so 0.25 is sent as 25.
			byte b = (byte)((!GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_AUTOREBUY)) ? 0 : 1);
			byte b2 = (byte)(GameManager.Instance.GetOptionAutoRebuy() * 100f);
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"Send ClientOption AutoRebuy:",
				b,
				" Per:",
				b2
			}));
			SendPacketManager.Send_MPCS_ClientOptionInfo(GameManager.Instance.FindGameInfo(this.ServerID)._SINo, this.ServerID, b, b2);
		}
		// Seat occupancy just changed, so the wait-list button is checked again.
		this.UpdateUIWaitList();
		this._goUserChip.EvtDealerChip_SetPos(pck.cDealerSeat);
		this._goUserSlot.bDealer = (byte)pck.cDealerSeat;
		long money = 0L;
		// Pot 0 is shown on its own, and pots 1 to 4 are summed into the second display. For
		// example, n64CurPot {100, 20, 30, 0, 0} shows 100 and 50.
		for (byte b3 = 1; b3 < 5; b3 += 1)
		{
			money += pck.n64CurPot[(int)b3];
		}
		this._goUserChip.EvtPotMoney(0, pck.n64CurPot[0]);
		this._goUserChip.EvtPotMoney(1, money);
		PopupManager.Instance.ClearLoading();
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Shows the returned chips, takes the same amount off the seat's bet stack, and sets the
	/// seat's displayed money to the new account.
	/// </summary>
	private IEnumerator OnResReturnChipInfo(object packet)
	{
		MPSC_SC_ReturnChipInfo pck = packet as MPSC_SC_ReturnChipInfo;
		this._goUserChip.EvtReturnMoney((byte)pck.cSeat, pck.n64Chips);
		this._goUserChip.EvtBetChip_SubBetting((byte)pck.cSeat, pck.n64Chips);
		this._goUserSlot.EvtUser_SetPanMoney(pck.cSeat, pck.n64Account);
		this.NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResSeatInfo(object packet)
	{
		MPSC_SeatInfo pck = packet as MPSC_SeatInfo;
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"OnResSeatInfo seat:",
			pck.cSeat,
			" MySeat:",
			this.bMySeat,
			" dwState:",
			pck.dwSeatState
		}));
		if (this.bMySeat == pck.cSeat)
		{
			this._goBetEventController.EvtSitoutCheck_SetSitout(pck.dwSeatState);
		}
		// If any of bits 2, 4 or 8 (mask 14) is set, the seat is still occupied and only its state
		// is updated. For example, state 4 updates the seat, while state 16384 alone gives 16384 &
		// 14 = 0, so the seat is cleared.
		if ((pck.dwSeatState & 14u) > 0u)
		{
			this._goUserSlot.EvtUser_SetUserState(pck.cSeat, pck.dwSeatState);
		}
		else
		{
			this._goUserChip.EvtBetChip_OutUser(pck.cSeat);
			this._goUserSlot.EvtUser_OutUser(pck.cSeat);
			// When the seat that left is the local one, the player becomes unseated and the
			// next-hand button is hidden.
			if (this.bMySeat == pck.cSeat)
			{
				this.bMySeat = -1;
				this._goBetEventController.EvtNextHand_ShowButton(false);
			}
			this.UpdateUIWaitList();
		}
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Draws the newly seated user at any seat. The extra setup below runs only when that user is
	/// the local player.
	/// </summary>
	private IEnumerator OnResSeatDown2(object packet)
	{
		MPSC_SeatDown2 pck = packet as MPSC_SeatDown2;
		this._goUserSlot.EvtUser((byte)pck.cSeat, pck.rSeatData);
		this._goUserSlot.EvtUser_SeatDown((byte)pck.cSeat);
		if (pck.rSeatData.nUserNo == GlobalData.g_iMyUserNo)
		{
			// The lobby wait entry and the reservation are dropped only for a real seat (0 or
			// higher). bMySeat is still assigned below even if the seat is negative.
			if (pck.cSeat >= 0)
			{
				LobbyManager.Instance.DelWaitList(this.wTableNo);
				this.Reservation = false;
			}
			this.bMySeat = pck.cSeat;
			this._goBetEventController.EvtNextHand_ShowButton(true);
			this._goUserSlot.EvtUser_ResetPos(this.bMySeat);
			this._goUserChip.EvtChip_ResetPos(this.bMySeat);
			// Sends the same auto-rebuy option message as OnResTableInfo2, in the same flag and
			// percent form.
			byte b = (byte)((!GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_AUTOREBUY)) ? 0 : 1);
			byte b2 = (byte)(GameManager.Instance.GetOptionAutoRebuy() * 100f);
			this._lIncomeMoney = pck.rSeatData.n64IncomeAccount;
			GlobalData.TournaWinCnt = pck.rSeatData.nWinTournament;
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"Send ClientOption AutoRebuy:",
				b,
				" Per:",
				b2
			}));
			SendPacketManager.Send_MPCS_ClientOptionInfo(GameManager.Instance.FindGameInfo(this.ServerID)._SINo, this.ServerID, b, b2);
		}
		this.UpdateUIWaitList();
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Resets every per-hand display between hands: slots, table cards and their edges, pot money,
	/// the show/muck flags, the speed buttons and the panel's pot.
	/// </summary>
	private IEnumerator OnResStageClear(object packet)
	{
		this._goUserSlot.EvtUser_StageClear();
		this._goTableCard.EvtTalbeCard_Clear();
		this._goTableCard.EvtTableCard_ResetEdge();
		this._goUserChip.EvtPotMoney_Clear();
		this._goBetEventController.EvtShowMuck_SetFlag(0u);
		this._goBetEventController.EvtSpeedBtn_UnCheckExcept(null);
		this._goBetEventController.EvtPotMoney_StageClear();
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// When the server asks this seat and bShowStartBtn is 1, the start response is sent straight
	/// away with no prompt.
	/// </summary>
	private IEnumerator OnResGameStartReq(object packet)
	{
		MPSC_GameStartReq pck = packet as MPSC_GameStartReq;
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"OnResGameStartReq cSeat:",
			pck.cSeat,
			" bShowStartBtn:",
			pck.bShowStartBtn
		}));
		if (this.bMySeat == pck.cSeat && pck.bShowStartBtn == 1)
		{
			SendPacketManager.Send_MPCS_GameStartRes(this.ServerID);
		}
		this.NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResStageReady(object packet)
	{
		this._goUserSlot.EvtUserCard_Reset();
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Waits 0.2 seconds after placing the cards, so the next deal packet is not handled
	/// mid-animation.
	/// </summary>
	private IEnumerator OnResPCardInfo(object packet)
	{
		MPSC_SC_PCardInfo pck = packet as MPSC_SC_PCardInfo;
		this._goUserSlot.EvtUserCard_PCardInfo((byte)pck.cSeat, pck.rPCard.bCard);
		yield return YieldCache.WaitForSeconds(0.2f);
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Hands the packet to the slot controller. Unlike most handlers, this one leaves NetworkLock
	/// as it is.
	/// </summary>
	private IEnumerator OnResPCard1Info(object packet)
	{
		MPSC_SC_PCard1Info pck = packet as MPSC_SC_PCard1Info;
		this._goUserSlot.EvtUserCard_SetCard(pck);
		yield break;
	}

	/// <summary>
	/// Copies only the local seat's row of the seat-by-card array into _bCard. If no seat 0 to 4
	/// matches, for example when unseated, _bCard keeps its previous cards. Every seat's cards then
	/// go to the slot controller, and NetworkLock is left as it is.
	/// </summary>
	private IEnumerator OnResPCard3Info(object pakcet)
	{
		MPSC_SC_PCard3Info pck = pakcet as MPSC_SC_PCard3Info;
		for (int i = 0; i < 5; i++)
		{
			if (this.bMySeat == i)
			{
				for (int j = 0; j < 3; j++)
				{
					this._bCard[j] = pck.bCard[i, j];
				}
			}
		}
		this._goUserSlot.EvtUserCard_SetCard(pck);
		yield break;
	}

	/// <summary>
	/// Marks the seats in dwSeatFlags as acting. If the bit for the local seat is set, the popup
	/// opens with the cards saved by OnResPCard3Info. For example, flags 5 (bits 0 and 2) with
	/// bMySeat 2 opens it. Only seats 0 to 4 are checked.
	/// </summary>
	private IEnumerator OnResChoice3GuStart(object packet)
	{
		MPSC_SC_Choice3GuStart pck = packet as MPSC_SC_Choice3GuStart;
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"OnResChoice3GuStart ActionID:",
			pck.dwTableActionID,
			" Time:",
			pck.wTime,
			" SeatFlag:",
			pck.dwSeatFlags
		}));
		this._goUserSlot.EvtUser_Ongoing(pck.dwSeatFlags);
		bool check = false;
		for (int i = 0; i < 5; i++)
		{
			if ((pck.dwSeatFlags & 1 << i) > 0 && this.bMySeat == i)
			{
				check = true;
			}
		}
		if (check)
		{
			this._SelectOpenCard.gameObject.SetActive(true);
			this._SelectOpenCard.SetCard(this._bCard);
			this._SelectOpenCard.SetActionID(pck.dwTableActionID);
			this._SelectOpenCard.SetTime(pck.wTime);
		}
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Shows the chosen card for that seat and puts the seat in standby until OnResChoice3GuInfo.
	/// </summary>
	private IEnumerator OnResChoice3GuRes(object packet)
	{
		MPSC_SC_Choice3GuRes pck = packet as MPSC_SC_Choice3GuRes;
		this._goUserSlot.EvtUserCard_Setting((byte)pck.cSeat, pck.bCard);
		this._goUserSlot.EvtUser_Standby(pck.cSeat);
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// For each of the five seats, clears standby and sets the revealed card, passing the fixed
	/// value 2 with it. The popup is then hidden whether or not it was open.
	/// </summary>
	private IEnumerator OnResChoice3GuInfo(object packet)
	{
		MPSC_SC_Choice3GuInfo pck = packet as MPSC_SC_Choice3GuInfo;
		for (int i = 0; i < 5; i++)
		{
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"OnResChoice3GuInfo Seat:",
				i,
				" bCardPos:",
				pck.bCardPos[i],
				" bCard:",
				pck.bCard[i]
			}));
			this._goUserSlot.EvtUser_DeleteStandby((byte)i);
			this._goUserSlot.EvtUserCard_Setting((byte)i, 2, pck.bCard[i]);
		}
		this._SelectOpenCard.gameObject.SetActive(false);
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Marks acting seats. If the local seat's bit is set, the betting panel shows the choice with
	/// the action ID and the time limit.
	/// </summary>
	private IEnumerator OnResChoice7GuStart(object packet)
	{
		MPSC_SC_Choice7GuStart pck = packet as MPSC_SC_Choice7GuStart;
		this._goUserSlot.EvtUser_Ongoing(pck.dwSeatFlags);
		for (int i = 0; i < 5; i++)
		{
			if ((pck.dwSeatFlags & 1 << i) > 0 && this.bMySeat == i)
			{
				this._goBetEventController.Evt7Gu_Choice(pck.dwTableActionID, pck.wTime);
			}
		}
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Only the local seat sees its own choice right away. Other seats show standby until
	/// OnResChoice7GuInfo reveals every choice.
	/// </summary>
	private IEnumerator OnResChoice7GuRes(object packet)
	{
		MPSC_SC_Choice7GuRes pck = packet as MPSC_SC_Choice7GuRes;
		if (this.bMySeat == pck.cSeat)
		{
			this._goUserSlot.EvtUser_DeleteStandby((byte)pck.cSeat);
			this._goUserSlot.EvtUser_Choice7GuFlag(pck.cSeat, pck.bBtnFlag);
		}
		else
		{
			this._goUserSlot.EvtUser_Standby(pck.cSeat);
		}
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Clears standby on all five seats and reveals every choice over 2.5 seconds. NetworkLock
	/// stays set for that same 2.5 seconds so the next packet waits for the reveal.
	/// </summary>
	private IEnumerator OnResChoice7GuInfo(object packet)
	{
		MPSC_SC_Choice7GuInfo pck = packet as MPSC_SC_Choice7GuInfo;
		for (int i = 0; i < 5; i++)
		{
			this._goUserSlot.EvtUser_DeleteStandby((byte)i);
		}
		float time = 2.5f;
		this._goUserSlot.EvtUser_Choice7GuInfo(pck.bBtnFlag, time);
		yield return YieldCache.WaitForSeconds(time);
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Moves the dealer chip and records the dealer on the slots. It also passes the stage number
	/// to the muck logic and marks which seats play this hand.
	/// </summary>
	private IEnumerator OnResStageInfo(object packet)
	{
		MPSC_StageInfo pck = packet as MPSC_StageInfo;
		this._goUserChip.EvtDealerChip_Move(pck.cDealerSeat);
		this._goUserSlot.bDealer = (byte)pck.cDealerSeat;
		this._goBetEventController.EvtShowMuck_SetStageNo(pck.dwStageNo);
		this._goUserSlot.EvtUser_SetPlayUser(pck.dwSeatedMark);
		this.NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResTableState(object packet)
	{
		MPSC_TableState pck = packet as MPSC_TableState;
		UnityEngine.Debug.Log("________________________________________Table State : " + pck.dwTableState);
		// State 4 only plays the shuffle sound. State 8 shows the cards and then also falls
		// through to the reset below.
		if (pck.dwTableState == 4u)
		{
			Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_SHUFFLE, 0, 0f);
		}
		else if (pck.dwTableState == 8u)
		{
			this._goUserSlot.EvtUserCard_SevenGameShowCard();
		}
		// Every state except 4 resets the turn display, removes the bet chips and clears the
		// panel's bet data.
		if (pck.dwTableState != 4u)
		{
			this._goUserSlot.EvtUser_TableState();
			this._goUserChip.EvtBetChip_Delete();
			this._goBetEventController.EvtBetData_Clear();
		}
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Only the normal timer does anything: the turn timer shows on the seat, and on the panel too
	/// when it is the local seat. Hide and lock timers are ignored.
	/// </summary>
	private IEnumerator OnResTimeInfo(object packet)
	{
		MPSC_TimeInfo pck = packet as MPSC_TimeInfo;
		MPSC_TimeInfo.TimerType bTimerType = (MPSC_TimeInfo.TimerType)pck.bTimerType;
		switch (bTimerType)
		{
		case MPSC_TimeInfo.TimerType.eTI_NORMAL:
			this._goUserSlot.EvtUser_SetTurn(pck.cSeat, pck.bTime);
			if (this.bMySeat == pck.cSeat)
			{
				this._goBetEventController.EvtBet_SetTurn(pck.bTime);
			}
			break;
		case MPSC_TimeInfo.TimerType.eTI_HIDE:
			break;
		case MPSC_TimeInfo.TimerType.eTI_LOCK:
			break;
		}
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Updates each seat's money and highlights seats with positive income and a nonzero win type.
	/// The local seat's income is added to _lIncomeMoney whatever its sign, so an income of -300
	/// lowers the total by 300.
	/// </summary>
	private IEnumerator OnResResultInfo(object packet)
	{
		MPSC_SC_ResultInfo pck = packet as MPSC_SC_ResultInfo;
		for (sbyte i = 0; i < this._bMaxUser; i += 1)
		{
			this._goUserSlot.EvtUser_SetPanMoney(i, pck.n64Account[(int)i]);
			if (pck.n64IncomeAccount[(int)i] > 0L)
			{
				if (pck.bWinType[(int)i] > 0)
				{
					UnityEngine.Debug.Log(string.Concat(new object[]
					{
						"SevenGameNetHandler::OnResResultInfo Seat:",
						i,
						" WinType:",
						pck.bWinType[(int)i]
					}));
					this._goUserSlot.EvtUser_CleanDarkBox((byte)i);
					this._goUserSlot.EvtUser_SetWinner((byte)i, pck.bWinType[(int)i]);
				}
			}
			if (this.bMySeat == i)
			{
				this._lIncomeMoney += pck.n64IncomeAccount[(int)i];
			}
		}
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Stores the action ID on the seat, sets up the allowed buttons and the panel, then clears
	/// NetworkLock before playing the turn sound.
	/// </summary>
	private IEnumerator OnResSelectReq(object packet)
	{
		MPSC_SC_SelectReq pck = packet as MPSC_SC_SelectReq;
		this._goUserSlot.EvtUser_SetActionID(pck.cSeat, pck.dwTableActionID);
		this._goBetEventController.EvtBettingBtnSelect(pck.rSelect);
		this._goBetEventController.EvtBettingBtn(pck.cSeat, pck.n64Account, pck.dwTableActionID);
		this.NetworkLock = false;
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_TURN, 0, 0f);
		yield break;
	}

	private IEnumerator OnResSelectInfo(object packet)
	{
		MPSC_SC_SelectInfo pck = packet as MPSC_SC_SelectInfo;
		// A seat left with zero money shows the fixed flag 256 instead of the server's button
		// flags.
		if (pck.n64Account == 0L)
		{
			this._goUserSlot.EvtUser_SetBet(pck.cSeat, 256u);
		}
		else
		{
			this._goUserSlot.EvtUser_SetBet(pck.cSeat, pck.dwBtnFlags);
		}
		this._goUserSlot.EvtUser_SetPanMoney(pck.cSeat, pck.n64Account);
		this._goUserChip.EvtChipAni((byte)pck.cSeat, pck.n64Bet);
		this._goBetEventController.EvtBetData_AddBet((byte)pck.cSeat, pck.n64Bet);
		this._goBetEventController.EvtBettingBtnClear();
		// Pacing depends on the bet. A positive bet waits 0.5 s, adds chips, then waits 0.4 s and
		// 0.7 s, for 1.6 s in all. No bet waits 0.3 s and 0.7 s, for 1.0 s.
		if (pck.n64Bet > 0L)
		{
			yield return YieldCache.WaitForSeconds(0.5f);
			this._goUserChip.EvtBetChip_AddBetting((byte)pck.cSeat, pck.n64Bet);
			yield return YieldCache.WaitForSeconds(0.4f);
		}
		else
		{
			yield return YieldCache.WaitForSeconds(0.3f);
		}
		yield return YieldCache.WaitForSeconds(0.7f);
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Updates the global total account for the given account sequence number.
	/// </summary>
	private IEnumerator OnResChangeAccount(object packet)
	{
		MPSC_ChangeAccount pck = packet as MPSC_ChangeAccount;
		GlobalData.SetTotalAccount(pck.account_info.nAccountSeqNo, pck.account_info.n64TotalAccount);
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Sets the seat's displayed money to the reported cash.
	/// </summary>
	private IEnumerator OnResAccountCashRes(object packet)
	{
		MPSC_AccountCashRes pck = packet as MPSC_AccountCashRes;
		this._goUserSlot.EvtUser_SetPanMoney(pck.cSeat, pck.n64Cash);
		this.NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResRStatusInfo(object packet)
	{
		MPSC_R_StatusInfo pck = packet as MPSC_R_StatusInfo;
		MPSC_R_StatusInfo.Type bType = (MPSC_R_StatusInfo.Type)pck.bType;
		switch (bType)
		{
		// Dealer-seat and first-seat updates are handled the same way: the dealer chip moves to
		// the seat in n64Data.
		case MPSC_R_StatusInfo.Type.eSI_DEALER_SEAT:
		case MPSC_R_StatusInfo.Type.eSI_FIRST_SEAT:
			this._goUserChip.EvtDealerChip_Move((int)pck.n64Data);
			this._goUserSlot.bDealer = (byte)pck.n64Data;
			break;
		case MPSC_R_StatusInfo.Type.eSI_REAL_PATICIPTATE:
			this._goUserSlot.EvtUser_SetPlayUser(pck.n64Data);
			break;
		case MPSC_R_StatusInfo.Type.eSI_HIDE_PCARD:
			UnityEngine.Debug.Log("OnResRStatusInfo~~~~~~~~~~ eSI_HIDE_PCARD :" + pck.n64Data);
			break;
		// Splits n64Data into bytes. Byte 1 is passed as the first argument and byte 0 as the
		// second.
		case MPSC_R_StatusInfo.Type.eSI_ICON_INDEX:
		{
			byte[] array = Define.LongToByte(pck.n64Data);
			byte b = array[0];
			byte b2 = array[1];
			this._goUserSlot.EvtUser_SetIconIndex(b2, b);
			break;
		}
		// Transfer, fantasy-hand and rebuy statuses are received and ignored.
		case MPSC_R_StatusInfo.Type.eSI_TRANSFER:
			break;
		case MPSC_R_StatusInfo.Type.eSI_FANTASY_HAND_START:
			break;
		case MPSC_R_StatusInfo.Type.eSI_NEED_REBUY:
			break;
		}
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Shows pots the same way as OnResTableInfo2: pot 0 alone and pots 1 to 4 summed. It then
	/// sweeps the bet chips into the pot.
	/// </summary>
	private IEnumerator OnResChipTableInfo(object packet)
	{
		MPSC_SC_ChipTableInfo pck = packet as MPSC_SC_ChipTableInfo;
		this._goBetEventController.EvtToggleBtnClear();
		long money = 0L;
		for (byte i = 1; i < 5; i += 1)
		{
			money += pck.n64CurPot[(int)i];
		}
		this._goUserChip.EvtPotMoney(0, pck.n64CurPot[0]);
		this._goUserChip.EvtPotMoney(1, money);
		this._goUserChip.EvtBetChip_MovePot();
		// Waits 1 second when the slot controller reports a showdown, otherwise 0.5 seconds.
		if (this._goUserSlot.EvtUser_CheckShowDown(this._eRunItTwice))
		{
			yield return YieldCache.WaitForSeconds(1f);
		}
		else
		{
			yield return YieldCache.WaitForSeconds(0.5f);
		}
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Sets which show or muck buttons are offered.
	/// </summary>
	private IEnumerator OnResShowReq(object packet)
	{
		MPSC_SC_ShowReq pck = packet as MPSC_SC_ShowReq;
		this._goBetEventController.EvtShowMuck_SetFlag(pck.dwBtnFlags);
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Only clears NetworkLock.
	/// </summary>
	private IEnumerator OnResShowInfo(object packet)
	{
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Replies only when _isStageEndCondition is set, after a 2-second wait, with the panel's stage
	/// number. NetworkLock stays set during the wait. Otherwise no reply is sent.
	/// </summary>
	private IEnumerator OnResStageEndReq(object packet)
	{
		if (this._isStageEndCondition)
		{
			yield return YieldCache.WaitForSeconds(2f);
			uint num = this._goBetEventController.StageNo;
			SendPacketManager.Send_MPCS_StageEndRes(this.ServerID, num);
		}
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Only clears NetworkLock.
	/// </summary>
	private IEnumerator OnResMuckCardInfo(object packet)
	{
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Hands the whole result packet to the slot controller.
	/// </summary>
	private IEnumerator OnResResultUserInfo(object packet)
	{
		MPCS_SC_ResultUsersInfo pck = packet as MPCS_SC_ResultUsersInfo;
		this._goUserSlot.EvtUser_ResultUserInfo(pck);
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Only stores the packet, for use by OnResPotInfo.
	/// </summary>
	private IEnumerator OnResHandsInfo(object packet)
	{
		MPSC_SC_HandsInfo pck = packet as MPSC_SC_HandsInfo;
		this.tmpHandsInfo = pck;
		this.NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResPotInfo(object packet)
	{
		MPSC_SC_PotInfo pck = packet as MPSC_SC_PotInfo;
		uint num = 0u;
		int num2 = -1;
		this._goTableCard.EvtTableCard_ResetEdge();
		// Among the seats with a positive return, keeps the one with the highest dwPKHandHi. The
		// comparison is <=, so a tie goes to the later seat: seats 1 and 3 both at 500 give num2 =
		// 3. num2 stays -1 when no seat has a return.
		for (byte b = 0; b < this._bMaxUser; b += 1)
		{
			this._goUserSlot.EvtUserCard_ResetEdge(b);
			if (pck.n64ReturnHi[(int)b] > 0L)
			{
				this._goUserSlot.EvtUser_ReturnMoney(b, pck.n64ReturnHi[(int)b]);
				if (num <= this.tmpHandsInfo.rCardHand[(int)b].dwPKHandHi)
				{
					num = this.tmpHandsInfo.rCardHand[(int)b].dwPKHandHi;
					num2 = (int)b;
				}
			}
		}
		// Only the main pot (index 0) with a found winner darkens the table cards. If that
		// winner's hand has bEnableHi set, its five hi cards are logged.
		if (pck.bPotIndex == 0 && num2 >= 0)
		{
			this._goTableCard.EvtTableCard_SetDarkAll();
			if (this.tmpHandsInfo.rCardHand[num2].bEnableHi > 0)
			{
				string text = "tmpHandsInfo ";
				for (byte b2 = 0; b2 < 5; b2 += 1)
				{
					text = string.Concat(new object[]
					{
						text,
						b2,
						"-",
						this.tmpHandsInfo.rCardHand[num2].bCardHi[(int)b2],
						", "
					});
				}
				UnityEngine.Debug.Log(text);
			}
		}
		// Moves the pot toward the seats with returns, then waits 0.7 seconds before unlocking.
		this._goUserChip.EvtPotMoney_MoveToWinner(pck.bPotIndex, pck.n64PotMoney, pck.n64ReturnHi);
		yield return YieldCache.WaitForSeconds(0.7f);
		this.NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResCardHandInfo(object packet)
	{
		MPSC_SC_CardHandInfo pck = packet as MPSC_SC_CardHandInfo;
		// Acts only for the local seat: resets the table and seat card edges and logs the low-hand
		// flag.
		if (pck.cSeat == this.bMySeat)
		{
			this._goTableCard.EvtTableCard_ResetEdge();
			this._goUserSlot.EvtUserCard_ResetEdge((byte)pck.cSeat);
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"MPSC_SC_CardHandInfo pck.rCardHand.bEnableLo",
				pck.rCardHand.bEnableLo,
				" Seat:",
				pck.cSeat,
				" dwPKHandLo"
			}));
		}
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Only logs the check option.
	/// </summary>
	private IEnumerator OnResCheckOptionInfo(object packet)
	{
		MPBT_SC_CheckOptionInfo pck = packet as MPBT_SC_CheckOptionInfo;
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"MPBT_SC_CheckOptionInfo cSeat:",
			pck.cSeat,
			" bType:",
			pck.bType,
			" bCheck:",
			pck.bCheck
		}));
		this.NetworkLock = false;
		yield break;
	}

	private IEnumerator OnBuyinInfo(object packet)
	{
		MPSC_BuyinInfo pck = packet as MPSC_BuyinInfo;
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"OnBuyinInfo Seat:",
			pck.cSeat,
			" MySeat:",
			this.bMySeat
		}));
		// Only the local seat gets the buy-in dialog. The minimum is passed twice, and the upper
		// limit is the smaller of account and n64Max, so account 800 with max 1000 gives 800.
		if (this.bMySeat == pck.cSeat)
		{
			this._goBuyin.SetBuyinData(pck.cSeat, pck.n64Min, pck.n64Account, pck.n64DefaultBuyinAccount, pck.n64Min, (pck.n64Account >= pck.n64Max) ? pck.n64Max : pck.n64Account);
		}
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Sets the leave-room flag if it is not already set. NetworkLock is left as it is.
	/// </summary>
	private IEnumerator OnCloseInfo(object packet)
	{
		if (!AssignManager.Instance.bTryToLeaveGameRoom)
		{
			AssignManager.Instance.bTryToLeaveGameRoom = true;
		}
		yield break;
	}

	private IEnumerator OnSysMsg(object packet)
	{
		MPBT_SysMsg pck = packet as MPBT_SysMsg;
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"OnSysMsg bType:",
			pck.bType,
			" cSeat",
			pck.cSeat
		}) ?? "");
		// Only message type 6 is shown, as a chat line on that seat. NetworkLock is left as it is.
		if (pck.bType == 6)
		{
			this._goUserSlot.EvtUser_Chat((byte)pck.cSeat, pck.pMsg);
		}
		yield break;
	}

	private IEnumerator OnSysError(object packet)
	{
		MPBT_SysError pck = packet as MPBT_SysError;
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"SevenGameNetHandler::OnSysError Type:",
			pck.bType,
			" Code:",
			pck.dwCode
		}));
		// Code 26 shows the table-closed popup and code 27 the stand-up popup. Any other code is
		// only logged.
		int dwCode = (int)pck.dwCode;
		if (dwCode != 26)
		{
			if (dwCode == 27)
			{
				this.CreatePopup_Ok(StringPack.GetString("STRING_SYS_STAND_UP"), null);
			}
		}
		else
		{
			this.CreatePopup_Ok(StringPack.GetString("STRING_SYS_TABLE_CLOSE"), null);
		}
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Shows loading and asks to disconnect from this server. It then looks up the target game
	/// server by number and connects to the transferred table there.
	/// </summary>
	private IEnumerator OnTransferInfo(object packet)
	{
		PopupManager.Instance.AddLoading();
		NetworkManager.instance.SetRequestDisconnect(this.ServerID);
		MPSC_TransferInfo pck = packet as MPSC_TransferInfo;
		MS_GSInfo ms_GSInfo = DataHelper.Instance().Find<GameServerList>().Find(pck.trans_data.bGSNo);
		ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(ms_GSInfo, pck.trans_data.wTableNo, pck.trans_data.bGSNo, ms_GSInfo.bSINo, 0, 1, 0, 0, null);
		this.NetworkLock = false;
		yield break;
	}

	private IEnumerator OnBankrupt(object packet)
	{
		MPSC_Bankrupt pck = packet as MPSC_Bankrupt;
		if (this.bMySeat >= 0)
		{
			// Checks bits 0 to 5 of the bankrupt mark, only while seated. Only a bit matching the
			// local seat opens the popup, whose callback leads to the store.
			for (byte i = 0; i < 6; i += 1)
			{
				if ((pck.dwBankruptSeatMark & 1 << (int)i) > 0u)
				{
					sbyte b = (sbyte)i;
					if (this.bMySeat == b)
					{
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SYS_ENOUGH_MONEY"), new OnCBEvent(this.OnPopupStore), 30);
					}
				}
			}
		}
		this.NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResAnteInfo(object packet)
	{
		MPSC_SC_AnteInfo pck = packet as MPSC_SC_AnteInfo;
		// Updates money only for seats 0 to 4 with a nonzero ante.
		for (int i = 0; i < 5; i++)
		{
			if (pck.n64Ante[i] != 0L)
			{
				UnityEngine.Debug.Log(string.Concat(new object[]
				{
					"OnResAnteInfo Seat:",
					i,
					" Ante:",
					pck.n64Ante[i],
					" Account:",
					pck.n64Account[i]
				}));
				this._goUserSlot.EvtUser_SetPanMoney((sbyte)i, pck.n64Account[i]);
			}
		}
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Only clears NetworkLock.
	/// </summary>
	private IEnumerator OnResWinnerposInfo(object packet)
	{
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// The local seat's three dealt cards. OnResPCard3Info fills them and OnResChoice3GuStart shows
	/// them in the popup.
	/// </summary>
	private byte[] _bCard = new byte[3];
}
