/*
 * Runs the client side of a Hold'em table. It maps each server packet type to a coroutine handler,
 * and the handlers update seat, chip, board-card, bet-button, dealer and tournament widgets while
 * recording the hand into HandHistoryData. A hand's data lives in shared fields that handlers fill
 * in turn: stage clear resets them, then dealt, flop, turn and river packets fill _CardInfo,
 * hands-info and card-hand packets store the evaluated hands, and pot packets read those stores to
 * mark winners and highlight cards. Run-it-twice play is tracked in _eRunItTwice, which picks
 * between the first and second board arrays and between the two stored hands-info slots. Most
 * handlers end by clearing NetworkLock, several only after timed waits that pace the animations,
 * and the bMySeat and lBBlind setters push their value into the child controllers, so assigning
 * them has UI and network side effects.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

//============================================================
// HoldemGame : Holdem Game의 기본 UI와 게임 상태를 관리한다.
//============================================================
public class HoldemGame : BaseGame
{
    public string strMsg = "";
    /// <summary>
    /// Two stored hands-info packets: slot 0 holds the first (or only) board's evaluation and slot
    /// 1 the second board's in a run-it-twice hand. OnResHandsInfo writes them, and OnResPotInfo
    /// and PrintMPSC_HandInfo read them by pot index.
    /// </summary>
    private MPSC_HO_HandsInfo[] g_tmpHandsInfo = new MPSC_HO_HandsInfo[2];
    /// <summary>
    /// Next g_tmpHandsInfo slot that OnResHandsInfo writes. OnResStageClear resets it to 0, so a
    /// hand's first hands-info packet lands in slot 0 and a second one in slot 1.
    /// </summary>
    private int g_iHandInfoIdx;
    /// <summary>
    /// Latest card-hand packet for the local seat only, kept across board-card packets so the flop,
    /// turn and river handlers can refresh the hand-rank display. It is null until such a packet
    /// arrives and is cleared again on stage clear.
    /// </summary>
    private MPSC_HO_CardHandInfo temp_MPSC_CardHandInfo;
    /// <summary>
    /// Latest winning-rate packet. While it is non-null, PrintMPSC_CardHandInfo shows the rates for
    /// all showdown seats instead of the single local hand label. Stage clear sets it back to null.
    /// </summary>
    private MPSC_HO_WinningRateInfo temp_MPSC_WinningRateInfo;

    //====================================================
    // 게임 사족이 정리되면 필요없는 기능이다!
    // 각종 게임 정보 출력 함수 일괄 정리
    //====================================================
    private void PrintMPSC_HandInfo(int __iPotIdx)
    {
        // Pot layout is 0 for a single board and 1 once run-it-twice is active in either run; it
        // only feeds isRunItTwice below.
        int potType = (_eRunItTwice == ME_RunItTwice.NONE ? 0 : 1);

        bool isRunItTwice = (potType == 1);
        // With a single board every pot reads slot 0. In run-it-twice the pot index picks the
        // slot, so pot 0 reads the first board's evaluation and pot 1 the second's.
        MPSC_HO_HandsInfo tmpHand = g_tmpHandsInfo[0];
        if (isRunItTwice)
            tmpHand = g_tmpHandsInfo[__iPotIdx];
        for (byte i = 0; i < _bMaxUser; ++i)
        {
            // Only seats that still hold cards get a hand label; empty and folded seats are left
            // as they are.
            if (true == _goUserSlot.EvtUser_IsOwnCard(i))
            {
                if (isRunItTwice)
                {
                    // Pot 0 is evaluated against the first board (last GetHICard argument 0) and
                    // written to the Hi label. Any other pot uses the second board (argument 1)
                    // and the Lo label, so both run results can be shown for the same seat.
                    if ( 0 == __iPotIdx)
                    {
                        // The rank shown is the server's dwPKHandHi, while the kicker text comes
                        // from re-evaluating the cards picked by bCardHi locally with
                        // HandCalculator.
                        byte[] allHi = _CardInfo.GetHICard(i, tmpHand.rCardHand[i].bCardHi, 0);
                        HandCalculator.HandInfo hi_info = HandCalculator.Instance.GetHandInfo(allHi);
                        _goUserSlot.EvtUser_JokboHi(i, tmpHand.rCardHand[i].dwPKHandHi, hi_info.strKicker);
                    }
                    else
                    {
                        byte[] allLo = _CardInfo.GetHICard(i, tmpHand.rCardHand[i].bCardHi, 1);
                        HandCalculator.HandInfo lo_info = HandCalculator.Instance.GetHandInfo(allLo);
                        _goUserSlot.EvtUser_JokboLo(i, tmpHand.rCardHand[i].dwPKHandHi, lo_info.strKicker);
                    }
                }
                else
                {
                    // IsValidHandCardHi decides between the preflop label, which uses hole cards
                    // only, and a label built from the server's chosen five cards on the first
                    // board.
                    if (IsValidHandCardHi(tmpHand.rCardHand[i].bCardHi))
                    {
                        PrintHand_Preflop((sbyte)i);
                    }
                    else
                    {
                        byte[] hiCard = _CardInfo.GetHICard(i, tmpHand.rCardHand[i].bCardHi, 0);
                        HandCalculator.HandInfo info = HandCalculator.Instance.GetHandInfo(hiCard);
                        _goUserSlot.EvtUser_JokboHi(i, tmpHand.rCardHand[i].dwPKHandHi, info.strKicker);
                    }
                }
            }
        }
    }

    private void PrintMPSC_CardHandInfo()
    {
        // A stored winning-rate packet takes priority: PrintMPSC_WinningRateInfo prints rates and
        // hand labels itself and returns true, and this method stops. Without a stored card-hand
        // packet there is nothing to show either.
        if (PrintMPSC_WinningRateInfo() == true ||//치우기(딜러해석 정보)
            temp_MPSC_CardHandInfo == null) 
            return;

        // In the second run the local hand is evaluated against the second board (argument 1) and
        // written to the Lo label. In every other state the first board and the Hi label are used.
        if (_eRunItTwice == ME_RunItTwice.SECOND_TIME)
        {
            byte[] hiCards = _CardInfo.GetHICard((byte)temp_MPSC_CardHandInfo.cSeat, temp_MPSC_CardHandInfo.rCardHand.bCardHi, 1);
            HandCalculator.HandInfo info = HandCalculator.Instance.GetHandInfo(hiCards);
            _goUserSlot.EvtUser_JokboLo((byte)temp_MPSC_CardHandInfo.cSeat, temp_MPSC_CardHandInfo.rCardHand.dwPKHandHi, info.strKicker);
        }
        else
        {
            byte[] hiCards = _CardInfo.GetHICard((byte)temp_MPSC_CardHandInfo.cSeat, temp_MPSC_CardHandInfo.rCardHand.bCardHi, 0);
            HandCalculator.HandInfo info = HandCalculator.Instance.GetHandInfo(hiCards);
            _goUserSlot.EvtUser_JokboHi((byte)temp_MPSC_CardHandInfo.cSeat, temp_MPSC_CardHandInfo.rCardHand.dwPKHandHi, info.strKicker);
        }
    }

	// 승리 확률 정보
	private bool PrintMPSC_WinningRateInfo()
	{
		// Returns false when no rate packet is stored, so the caller falls back to the single-hand
		// display. Returns true once rates were printed, even if no seat had the showdown effect.
		if (temp_MPSC_WinningRateInfo == null)
			return false;

        // The highest win rate over all seats is handed to every seat's rate widget as the common
        // maximum. For example, rates 0.30, 0.55 and 0.15 give rate_max 0.55 for all three bars.
        float rate_max = 0;
		for( int i = 0;i < _bMaxUser;++i)
        {
            if( rate_max < temp_MPSC_WinningRateInfo.fWinningRate[i]) {
                rate_max = temp_MPSC_WinningRateInfo.fWinningRate[i];
            }
		}

		for( int i = 0;i < _bMaxUser;++i)
		{
			// Only seats with the showdown effect active get a hand label and a rate bar; the rest
			// keep their current display.
			if( true == _goUserSlot.EvtUser_IsShowdownEffect((byte)i))
            {
				// While the table state is HO_STATE_BET_FIRST there are no board cards yet, so
				// only the hole-card label from PrintHand_Preflop is shown.
				if (true == FPDefineTableState.HO_STATE_BET_FIRST.Equals((FPDefineTableState)_dwTableState) ) 
				{
					PrintHand_Preflop((sbyte)i);
				}
				else
				{
                    // The board and the label row follow the run. The second run evaluates against
                    // board 1 and writes the Lo row; otherwise board 0 and the Hi row are used.
                    byte[] hiCards = _CardInfo.GetHICard((byte)i, temp_MPSC_WinningRateInfo.rWinnerPos[i].bCardHi, (_eRunItTwice == ME_RunItTwice.SECOND_TIME) ? (byte)1 : (byte)0);
					HandCalculator.HandInfo info = HandCalculator.Instance.GetHandInfo(hiCards);

                    if (_eRunItTwice != ME_RunItTwice.SECOND_TIME )
                        _goUserSlot.EvtUser_JokboHi((byte)i, temp_MPSC_WinningRateInfo.rWinnerPos[i].dwPKHandHi, info.strKicker);
                    else
                        _goUserSlot.EvtUser_JokboLo((byte)i, temp_MPSC_WinningRateInfo.rWinnerPos[i].dwPKHandHi, info.strKicker);
				}
				// Each seat's win rate and tie rate are shown against rate_max, so the leading
				// seat's bar sets the scale for the others.
				_goUserChip.EvtRate_SetRate((byte)i, 
					temp_MPSC_WinningRateInfo.fWinningRate[i], 
					rate_max, //MAX 값
					0,
					temp_MPSC_WinningRateInfo.fTieRate[i]);
			}
		}
		return true;
	}
	
    /// <summary>
    /// Evaluates a seat's cards with a null card-index list rather than a server-chosen five-card
    /// set. PrintHand_Preflop relies on this when no server hand information is used.
    /// </summary>
    protected override HandCalculator.HandInfo GetOnlyHandCardJokbo(byte __bSeat)
    {
        byte[] allHiCards = _CardInfo.GetHICard(__bSeat, null, 0);
        return HandCalculator.Instance.GetHandInfo(allHiCards);
    }

    protected override void PrintHand_Preflop(sbyte __bSeat)
    {
        // A negative seat (for example -1 when the player is not seated) produces no label.
        if (__bSeat < 0)
            return;

        byte[] holecards = _CardInfo.GetHICard((byte)__bSeat, null, 0);
        HandCalculator.HandInfo hand_info = GetOnlyHandCardJokbo((byte)__bSeat);

        // Converts the calculator's hand result into the table's ranking enum before it is passed
        // on as the rank to display.
        uint ed_top_kind = (uint)GameManager.Instance.Conver_HandResultTo_HandRanking(hand_info.iHand);
        // HOLD EM은 하이카드 이펙르를 출력하지 않는다.
        if (ed_top_kind == (uint)ME_HandRanking.HIGHCARD)
            ed_top_kind = (uint)ME_HandRanking.ENUM_NO_HAND;

        // Preflop labels always go to the Hi row, with the kicker text from the local evaluation.
        _goUserSlot.EvtUser_JokboHi((byte)__bSeat, ed_top_kind, hand_info.strKicker);
    }
    #region Option
    //====================================================
    // 게임 관련 옵션 설정
    //====================================================
    // 블라인드 금액
    public override long lBBlind 
    {
        get { return _lBBlind; }
        set
        {
            // Writing the big blind also updates the bet button controller, so the buttons use the
            // same blind value as the table.
            _lBBlind = value;
            _eventBetButtonController.lBBlind = value;
        }
    }

    // 플레이어 자신의 Seat Number
    // 별도의 UI가 있지 않지만 DODGAME별도의 UI가 있지만, 
    // BATTLEPEAK과 Holdam AnalyzeHelper 로직이 구조상 같이 쓰고 있어서 부득이 BASEGAME에 재구현하게 되었다.
    public override sbyte bMySeat
    {
        get { return _bMySeat; }
        // Every assignment, even of the same value, repeats the steps below. It updates the slot,
        // chip and bet controllers, refreshes the emoticon, hand-history, dealer-tip and
        // start-option buttons, and sends a status request. OnResSeatInfo and OnResStageInfo
        // assign bMySeat to itself to trigger exactly this refresh.
        set
        {
            _bMySeat = value;
            _goUserSlot.bMySeat = value;
            _goUserChip.bMySeat = value;
            _eventBetButtonController.bMySeat = value;

            // The open scene's GameSceneManager is used further down to ask the current game
            // whether it is a gold room.
            GameSceneManager gms = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
            bool bIsGameScene = (null != gms);

            // The emoticon button is shown only while the local player holds a seat (seat 0 or
            // higher).
            _gameSceneManager.gameUI.btn_Emoticon.gameObject.SetActive(_bMySeat >= 0);
            // 스타트 조인  수정 19.02.15
            bool isGold = Define.IS_GAMEKIND_GOLD(bGameKind, lSBlind);
            bool isTournament = Define.BITGAMEKIND(bGameKind, 8u);
            bool isObserver = Define.BITCOMPARE(_bGameOption, 0xA0);
            bool HandHistory = (isGold && 
                                !isTournament && 
                                !isObserver && 
                                _bMySeat >= 0);
        _gameSceneManager.gameUI.ActiveHandOptionButton(HandHistory);
            // 스타트 조인  수정 19.02.15
            if (null != GameObject.Find("texDealer") && !Dealer._isDealerTip)
            {
                if (gms.gameUI.GetCurBaseGame().isGoldRoom)
                {
                    if (GlobalData.lAccountGold < Dealer._lBBlind)
                    {
                        GameObject.Find("texDealer").GetComponent<Dealer>().OnoffTipBtn(true);
                    }
                    else
                    {
                        GameObject.Find("texDealer").GetComponent<Dealer>().OnoffTipBtn(false);
                    }
                }
                else
                {
                    if (GlobalData.lAccountMoney < Dealer._lBBlind)
                    {
                        GameObject.Find("texDealer").GetComponent<Dealer>().OnoffTipBtn(true);
                    }
                    else
                    {
                        GameObject.Find("texDealer").GetComponent<Dealer>().OnoffTipBtn(false);
                    }
                }
            }

            // 스타트 조인 수정 19.02.21
            if (null != GameObject.Find("EventBetButtonController")) GameObject.Find("EventBetButtonController").GetComponent<EventBetButtonController>().EnableStartOption(_bMySeat >= 0);

            // 팝업에 보이는 버튼 처리
            if (_bMySeat < 0 )
            {
                // 전관이 사라졌는데 메세지가 출력되고 있으면 끈다
                PopupManager.Instance.CloseCommunityPopup();
                // After standing up, the tip button is switched on whenever the dealer object
                // exists, whatever the balance.
                if (null != GameObject.Find("texDealer"))
                {
                    GameObject.Find("texDealer").GetComponent<Dealer>().OnoffTipBtn(true);
                }
            }

			// Sends a status request with the fixed argument 5 and a timebank byte of 1 when the
			// deduct-chip option is on and 0 otherwise. Because this sits in the setter, every
			// seat assignment resends it.
			byte timebankCnt = (byte)( GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_DEDUCT_CHIP)?1:0);
			SendPacketManager.Send_MPCS_R_StatusReq(ServerID, 5, timebankCnt, 0);
        }
    }
    #endregion Option

    //====================================================
    // 게임 시작 관련 초기화
    //====================================================
    protected override void Start()
    {
        // The handler table is built before base.Start runs. InitHandlerTable returns at once if
        // the table already exists, so a second call does not rebuild it.
        InitHandlerTable();
        // Clicking the dealer's back sprite calls OnActiveDealerTip.
        this._Dealer._refSprBack.transform.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnActiveDealerTip)); // 딜러창 On/Off  수정 (Holdem) 19.02.19

        base.Start();
    }

    //====================================================
    // 오픈 시 분류하기
    //====================================================
    protected override void SetTableLogoImage(byte __bSINo, long __lSBlind, byte __bMaxUser)
    {
        // 일반 테이블
        switch (__bSINo)
        {
            // Ante and monthly-ante tables share one logo, and the turbo and all-in monthly kinds
            // have their own. Every other kind uses the heads-up logo for two seats and the plain
            // Hold'em logo otherwise.
            case (byte)eSI.SINO_HOLDEM_ANTE: //SINO_HOLDEM_ANTE
            case (byte)eSI.SINO_HOLDEM_MONTHLY_ANTE:
                _sprLogoGameKind.spriteName = "Table_logo_AnteHoldem";
                break;
            case (byte)eSI.SINO_HOLDEM_MONTHLY_TURBO:
                _sprLogoGameKind.spriteName = "Table_logo_Turbo";
                break;
            case (byte)eSI.SINO_HOLDEM_MONTHLY_ALLIN:
                _sprLogoGameKind.spriteName = "Table_logo_Allin";
                break;
            default:
                if (__bMaxUser == 2)
                    _sprLogoGameKind.spriteName = "Table_logo_Headsup";
                else
                    _sprLogoGameKind.spriteName = "Table_logo_Holdem";
                break;
        }
        // Resizes the sprite to the pixel size of the newly named image.
        _sprLogoGameKind.MakePixelPerfect();
    }

    protected override void SetTableTextureImage(byte __bSINo, long __lSBlind, byte __bMaxUser)
    {
        // Gold tables, decided from game kind and small blind, use the gold texture and gold
        // colour for any blind level. Six-seat tables take the plain gold texture and all other
        // seat counts take the dealer variant.
        if (Define.IS_GAMEKIND_GOLD(__bSINo, __lSBlind))
        {
            if (__bMaxUser == 6)
                _texTable.mainTexture = _refTexTableGold[0];
            else
                _texTable.mainTexture = _refTexTableGold_Dealer[0];
            _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.Gold);
        }
        else
        {
            // The ante, turbo and all-in kinds choose a fixed arena texture and return. Kind 16
            // returns with the texture untouched, and any other kind falls through to the
            // blind-based default.
            switch (__bSINo)
            {
                case (byte)eSI.SINO_HOLDEM_ANTE:
                case (byte)eSI.SINO_HOLDEM_MONTHLY_ANTE:
                case (byte)eSI.SINO_HOLDEM_MONTHLY_TURBO:
                case (byte)eSI.SINO_HOLDEM_MONTHLY_ALLIN:
                    // Ante and monthly ante use arena texture 1 with Holdem03, turbo uses texture
                    // 0 with Tourna, and all-in uses texture 2 with TournaFinal.
                    if (__bSINo == (byte)eSI.SINO_HOLDEM_ANTE || __bSINo == (byte)eSI.SINO_HOLDEM_MONTHLY_ANTE)
                    {
                        _texTable.mainTexture = _refTexTable_MonthlyArena[1];
                        _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.Holdem03);
                    }
                    else if (__bSINo == (byte)eSI.SINO_HOLDEM_MONTHLY_TURBO)
                    {
                        _texTable.mainTexture = _refTexTable_MonthlyArena[0];
                        _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.Tourna);
                    }
                    else if (__bSINo == (byte)eSI.SINO_HOLDEM_MONTHLY_ALLIN)
                    {
                        _texTable.mainTexture = _refTexTable_MonthlyArena[2];
                        _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.TournaFinal);
                    }
                    else
                        break;

                    return;
                case 16:
                    return;
                default:
                    break;
            }
            SetTableTextureImageDefault(__lSBlind, __bMaxUser);
        }
    }

    /// <summary>
    /// Picks table art from the seat count and small blind. Heads-up ignores the blind and uses
    /// _refTexTableHoldem[2] with Holdem01. Otherwise the bands are: above 100000 gold art, 50000
    /// to 100000 index 2, 1000 to 49999 index 1, below 1000 index 0. For example, a small blind of
    /// 5000 on a nine-seat table gives _refTexTableHoldem_Dealer[1] and Holdem02.
    /// </summary>
    protected void SetTableTextureImageDefault(long __lSBlind, byte __bMaxUser)
    {
        // 기본 룰
        if (__bMaxUser == 2)
        {
            _texTable.mainTexture = _refTexTableHoldem[2];
            _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.Holdem01);
        }
        else
        {
            if (__lSBlind > 100000)
            {
                // Six-seat tables use the plain texture arrays; any other seat count uses the
                // _Dealer variants at the same index.
                if (__bMaxUser == 6)
                    _texTable.mainTexture = _refTexTableGold[0];
                else
                    _texTable.mainTexture = _refTexTableGold_Dealer[0];
                _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.Gold);
            }
            else if (__lSBlind >= 50000)
            {
                if (__bMaxUser == 6)
                    _texTable.mainTexture = _refTexTableHoldem[2];
                else
                    _texTable.mainTexture = _refTexTableHoldem_Dealer[2];
                _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.Holdem03);
            }
            else if (__lSBlind >= 1000)
            {
                if (__bMaxUser == 6)
                    _texTable.mainTexture = _refTexTableHoldem[1];
                else
                    _texTable.mainTexture = _refTexTableHoldem_Dealer[1];
                _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.Holdem02);
            }
            else
            {
                if (__bMaxUser == 6)
                    _texTable.mainTexture = _refTexTableHoldem[0];
                else
                    _texTable.mainTexture = _refTexTableHoldem_Dealer[0];
                _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.Holdem01);
            }
        }
    }

    //=================================================================================
    public override void UpdateOption()
    {
        // Re-applies the four-colour deck setting to every object tagged CARD that carries a Card
        // component; tagged objects without one are skipped.
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("CARD"))
        {
            Card cs = obj.GetComponent<Card>();
            if (cs != null)
            {
                cs.EventOption4ColorDeck();
            }
        }
        // Auto-rebuy is resent as a 0 or 1 flag plus a percentage byte, so an option value of 0.75
        // is sent as 75.
        byte autoRebuy = (byte)(GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_AUTOREBUY) ? 1 : 0);
        byte autoRebuyRate = (byte)(GameManager.Instance.GetOptionAutoRebuy() * 100f);
        SendPacketManager.Send_MPCS_ClientOptionInfo(GameManager.Instance.FindGameInfo(ServerID)._SINo, ServerID, autoRebuy, autoRebuyRate);
		// Sends the same timebank status request as the bMySeat setter, so a change to the
		// deduct-chip option reaches the server.
		byte timebankCnt = (byte)( GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_DEDUCT_CHIP)?1:0);
		SendPacketManager.Send_MPCS_R_StatusReq(ServerID, 5, timebankCnt, 0);
        // Start options are enabled only while the local player holds a seat.
        GameObject.Find("EventBetButtonController").GetComponent<EventBetButtonController>().EnableStartOption(bMySeat >= 0);
        // Tells the player object that the hand-rank option changed. DontRequireReceiver makes
        // this a no-op when nothing on the object handles the message.
        _goUserSlot._objPlayer.SendMessage("OnOptionChange_HandRank", SendMessageOptions.DontRequireReceiver);
    }
	#region Wait List
    /// <summary>
    /// Moves the table's waiting-user count up or down by one, clamps it at zero so an extra
    /// removal leaves 0, and shows the result on the bet controller.
    /// </summary>
    public override void AddWaitTotUserCnt(bool isAdd)
    {
        if (isAdd)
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
        _eventBetButtonController.EvtWaitList_Count(_bTotWaitUserCnt);
    }

    /// <summary>
    /// Empty for this table type; handlers still call it after seat changes and on table load.
    /// </summary>
    public override void UpdateUIWaitList()
    {
    }

    /// <summary>
    /// Returns the bet controller's current button flags unchanged.
    /// </summary>
    public override uint GetSendBtnFlag()
    {
        return _eventBetButtonController.dwSendBtnFlag;
    }
    #endregion Wait List

    /// <summary>
    /// Sends a wait-list request for this game server and table holding a single entry with seat 0,
    /// with 1 as the first argument.
    /// </summary>
    public void OnClickJoinWaitList()
    {
        List<MS_WaitInfo> tmp = new List<MS_WaitInfo>();
        MS_WaitInfo purchase = new MS_WaitInfo();
        purchase.bGSNo = bGSNo;
        purchase.wTableNo = wTableNo;
        purchase.cSeat = 0;
        tmp.Add(purchase);
        SendPacketManager.Send_LMCS_WaitListReq(1, tmp);
    }

    //=============================================================================
    // DEALER MONITOR
    //=============================================================================
    public void OnActiveDealerTip()
    {
        GameSceneManager gms = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
        Dealer._clickDealerTip = true;

        bool bIsGameScene = (null != gms);
        if (gms.gameUI.GetCurBaseGame().isGoldRoom) // 딜러창 On/Off  수정 (Holdem) 19.02.17
        {
            if (GlobalData.lAccountGold < Dealer._lBBlind)
            {
                GameObject.Find("texDealer").GetComponent<Dealer>().OnoffTipBtn(true);
                _Dealer.SetDealerMsgM("No Money");
            }
            else
            {
                // Setting _isDealerTip stops the bMySeat setter from toggling the tip button by
                // balance until OnResSeatInfo clears the flag again.
                Dealer._isDealerTip = true;
                GameObject.Find("texDealer").GetComponent<Dealer>().OnoffTipBtn(true);
                SendPacketManager.Send_MPCS_DealerTipReq(_iServerId);
                if (_eventBetButtonController._objImBack.activeSelf)
                {
                    _eventBetButtonController.OnImBackButton();
                }
            }
        }
        else
        {
            if (GlobalData.lAccountMoney < Dealer._lBBlind)
            {
                GameObject.Find("texDealer").GetComponent<Dealer>().OnoffTipBtn(true);
                _Dealer.SetDealerMsgM("No Money");
            }
            else
            {
                Dealer._isDealerTip = true;
                GameObject.Find("texDealer").GetComponent<Dealer>().OnoffTipBtn(true);
                SendPacketManager.Send_MPCS_DealerTipReq(_iServerId);
                if (_eventBetButtonController._objImBack.activeSelf)
                {
                    _eventBetButtonController.OnImBackButton();
                }
            }
        }

    }

    //=============================================================================
    //토너먼트 위젯 관련 함수
    //=============================================================================
    public void SetBlindUp(long _prelSB, long _prelBB, long _prelAnte, long _nextlSB, long _nextlBB, long _nextlAnte)
    {
        // When the next small blind, big blind and ante are all zero or less there is no next
        // level. Only the current blinds are shown, and the countdown coroutine is stopped and its
        // label blanked.
        if (_nextlSB <= 0 && _nextlBB <= 0 && _nextlAnte <= 0)//마지막방
        {
            // An ante of zero selects the blind-only format with two amounts; any other ante
            // selects the blind-and-ante format with three.
            if (_prelAnte == 0)
                _lblBlindUpInfo.text = StringPack.GetString("STRING_TOURNAMENT_BLIND_TXT") + string.Format(StringPack.GetString("STRING_TOURNAMENT_BLIND"), GameManager.Instance.ToStringMoney(_prelSB, Define.eMoneyType.MONEY_TOURNA, true, false, true), GameManager.Instance.ToStringMoney(_prelBB, Define.eMoneyType.MONEY_TOURNA, true, false, true));
            else
                _lblBlindUpInfo.text = StringPack.GetString("STRING_TOURNAMENT_BLIND_TXT") + string.Format(StringPack.GetString("STRING_MOREINFO_BLIND_ANTE"), GameManager.Instance.ToStringMoney(_prelSB, Define.eMoneyType.MONEY_TOURNA, true, false, true), GameManager.Instance.ToStringMoney(_prelBB, Define.eMoneyType.MONEY_TOURNA, true, false, true), GameManager.Instance.ToStringMoney(_prelAnte, Define.eMoneyType.MONEY_TOURNA, true, false, true));
            StopCoroutine("BlindUpTime");
            _lblBlindUpTime.text = "";
        }
        else//전체 정보 다
        {
            // With a next level, the label shows the current and next blinds separated by an
            // arrow, and the next part is wrapped in the grey colour tag [B0B0B0] closed by [-].
            if (_prelAnte == 0)
                _lblBlindUpInfo.text = StringPack.GetString("STRING_TOURNAMENT_BLIND_TXT")
                    + string.Format(StringPack.GetString("STRING_TOURNAMENT_BLIND"), GameManager.Instance.ToStringMoney(_prelSB, Define.eMoneyType.MONEY_TOURNA, true, false, true), GameManager.Instance.ToStringMoney(_prelBB, Define.eMoneyType.MONEY_TOURNA, true, false, true))
                    + " [B0B0B0]➡ "
                    + string.Format(StringPack.GetString("STRING_TOURNAMENT_BLIND"), GameManager.Instance.ToStringMoney(_nextlSB, Define.eMoneyType.MONEY_TOURNA, true, false, true), GameManager.Instance.ToStringMoney(_nextlBB, Define.eMoneyType.MONEY_TOURNA, true, false, true))
                    + "[-]";
            else
                _lblBlindUpInfo.text = StringPack.GetString("STRING_TOURNAMENT_BLIND_TXT") + string.Format(StringPack.GetString("STRING_MOREINFO_BLIND_ANTE"), GameManager.Instance.ToStringMoney(_prelSB, Define.eMoneyType.MONEY_TOURNA, true, false, true), GameManager.Instance.ToStringMoney(_prelBB, Define.eMoneyType.MONEY_TOURNA, true, false, true), GameManager.Instance.ToStringMoney(_prelAnte, Define.eMoneyType.MONEY_TOURNA, true, false, true))
                    + " [B0B0B0]➡ "
                    + string.Format(StringPack.GetString("STRING_MOREINFO_BLIND_ANTE"), GameManager.Instance.ToStringMoney(_nextlSB, Define.eMoneyType.MONEY_TOURNA, true, false, true), GameManager.Instance.ToStringMoney(_nextlBB, Define.eMoneyType.MONEY_TOURNA, true, false, true), GameManager.Instance.ToStringMoney(_nextlAnte, Define.eMoneyType.MONEY_TOURNA, true, false, true))
                    + "[-]";

            // Stopping before starting keeps a single countdown running when level packets arrive
            // back to back.
            StopCoroutine("BlindUpTime");
            StartCoroutine("BlindUpTime");
        }
    }

    /// <summary>
    /// Counts down _fLevelupTime seconds from the moment it starts, refreshing the label every 0.1
    /// seconds. Only the Minutes and Seconds parts of the remaining span are shown; for example,
    /// 125 seconds left reads 02:05.
    /// </summary>
    private IEnumerator BlindUpTime()
    {
        System.DateTime _dtEndTime = System.DateTime.UtcNow.AddSeconds(_fLevelupTime);
        System.TimeSpan sendTimeSpan;
        string sLeftTime = string.Empty;
        while (true)
        {
            sendTimeSpan = TimerManager.Instance().RemainUTCTime(_dtEndTime);
            // Once the end time has passed, the remaining span is negative and the label reads
            // 00:00.
            if (sendTimeSpan.TotalSeconds < 0)
            {
                sLeftTime = "00:00";
                StopCoroutine("BlindUpTime");
            }
            else
            {
                sLeftTime = string.Format("{0:00}:{1:00}", sendTimeSpan.Minutes, sendTimeSpan.Seconds);
            }
            _lblBlindUpTime.text = StringPack.GetString("STRING_TOURNAMENT_BLINDUP_TXT") + sLeftTime;
            yield return YieldCache.WaitForSeconds(0.1f);
        }
    }

    //=============================================================================
    // 패킷 핸들러 등록
    //=============================================================================
    public override void InitHandlerTable()
    {
        if (_handlerTable != null)
            return;

        // Dictionary.Add throws on a repeated key, so each packet type may be registered only
        // once. The early return above keeps a second call from adding everything again.
        _handlerTable = new Dictionary<Type, PacketHandler>();
        _handlerTable.Add(typeof(LMSC_OperatorMessage), OnResOperatorMessage);
        _handlerTable.Add(typeof(LMSC_TLBasicInfo), OnResTLBasicInfo);
        _handlerTable.Add(typeof(LMSC_EventRewardTicket), OnResEventRewardTicket);
        _handlerTable.Add(typeof(LMSC_TMLobbyInfoRes), OnResTMLobbyInfoRes);
        _handlerTable.Add(typeof(LMSC_Tournament_Notice4), OnResTournamentNotice);
        _handlerTable.Add(typeof(LMSC_TeamProEventNotice), OnTeamProEventNotice);
        _handlerTable.Add(typeof(LMSC_TeamProAllinNotice), OnTeamProAllinNotice);
        _handlerTable.Add(typeof(MPSC_GameStartReq), OnResGameStartReq);
        _handlerTable.Add(typeof(MPSC_StageReady), OnResStageReady);
        _handlerTable.Add(typeof(MPSC_HO_TableOption), OnResTableOption);
        _handlerTable.Add(typeof(MPSC_HO_TableInfo2), OnResTableInfo2);
        _handlerTable.Add(typeof(MPSC_HO_SelectInfo), OnResSelectInfo);
        _handlerTable.Add(typeof(MPSC_HO_PCardInfo), OnResPCardInfo);
        _handlerTable.Add(typeof(MPSC_HO_BCard3Info), OnResBCard3Info);
        _handlerTable.Add(typeof(MPSC_HO_BCard1Info), OnResBCard1Info);
        _handlerTable.Add(typeof(MPSC_SeatInfo), OnResSeatInfo);
        _handlerTable.Add(typeof(MPSC_SeatDown2), OnResSeatDown2);
        _handlerTable.Add(typeof(MPSC_StageClear), OnResStageClear);
        _handlerTable.Add(typeof(MPSC_HO_DealtCardInfo), OnResDealtCardInfo);
        _handlerTable.Add(typeof(MPSC_StageInfo), OnResStageInfo);
        _handlerTable.Add(typeof(MPSC_HO_BlindInfo), OnResBlindInfo);
        _handlerTable.Add(typeof(MPSC_TableState), OnResTableState);
        _handlerTable.Add(typeof(MPSC_TimeInfo), OnResTimeInfo);
        _handlerTable.Add(typeof(MPSC_HO_ResultInfo), OnResResultInfo);
        _handlerTable.Add(typeof(MPSC_HO_SpeedBtnInfo), OnResSpeedBtnInfo);
        _handlerTable.Add(typeof(MPSC_HO_WaitForBB), OnResWaitForBB);
        _handlerTable.Add(typeof(MPSC_HO_AnteInfo_R), OnResAnteInfo_R);
        _handlerTable.Add(typeof(MPSC_ChangeAccount), OnResChangeAccount);
        _handlerTable.Add(typeof(MPSC_AccountCashRes), OnResAccountCashRes);
        _handlerTable.Add(typeof(MPSC_R_StatusInfo), OnResRStatusInfo);
        _handlerTable.Add(typeof(MPSC_HO_ChipTableInfo), OnResChipTableInfo);
        _handlerTable.Add(typeof(MPSC_HO_ShowReq), OnResShowReq);
        _handlerTable.Add(typeof(MPSC_HO_ShowInfo), OnResShowInfo);
        _handlerTable.Add(typeof(MPSC_HO_PotInfo), OnResPotInfo);
        _handlerTable.Add(typeof(MPSC_StageEndReq), OnResStageEndReq);
        _handlerTable.Add(typeof(MPSC_HO_MuckCardInfo), OnResMuckCardInfo);
        _handlerTable.Add(typeof(MPCS_HO_ResultUsersInfo), OnResResultUserInfo);
        _handlerTable.Add(typeof(MPSC_HO_HandsInfo), OnResHandsInfo);
        _handlerTable.Add(typeof(MPSC_HO_SelectReq), OnResSelectReq);
        _handlerTable.Add(typeof(MPSC_HO_CardHandInfo), OnResCardHandInfo);
        _handlerTable.Add(typeof(MPBT_HO_CheckOptionInfo), OnResCheckOptionInfo);
        _handlerTable.Add(typeof(MPSC_HO_ReturnChipInfo), OnResReturnChipInfo);
        _handlerTable.Add(typeof(MPSC_BuyinInfo), OnBuyinInfo);
        _handlerTable.Add(typeof(MPSC_CloseInfo), OnCloseInfo);
        _handlerTable.Add(typeof(MPBT_SysMsg), OnSysMsg);
        _handlerTable.Add(typeof(MPBT_SysError), OnSysError);
        _handlerTable.Add(typeof(MPSC_Activate_150bbCap), OnActivate_150bbCap);
        _handlerTable.Add(typeof(MPBT_DefinedMsg), OnSysDefinedMsg);
        _handlerTable.Add(typeof(MPSC_TransferInfo), OnTransferInfo);
        _handlerTable.Add(typeof(MPSC_Bankrupt), OnBankrupt);
        _handlerTable.Add(typeof(MPSC_HO_TournamentOption), OnTournamentOption);
        _handlerTable.Add(typeof(MPSC_HO_AnteInfo), OnAnteInfo);
        _handlerTable.Add(typeof(MPSC_T_StatusInfo), OnTStatusInfo);
        _handlerTable.Add(typeof(MPSC_TournamentStart), OnTournamentStart);
        _handlerTable.Add(typeof(MPSC_BreakTimeInfo), OnBreakTimeInfo);
        _handlerTable.Add(typeof(MPSC_BreakTimeUIInfoRes), OnBreakTimeUIInfoRes);
        _handlerTable.Add(typeof(MPSC_MemoryRankingRes), OnMemoryRankingRes);
        _handlerTable.Add(typeof(MPSC_PrizeInfo3), OnPrizeInfo3);
        _handlerTable.Add(typeof(MPSC_LevelInfo), OnLevelInfo);
        _handlerTable.Add(typeof(MPSC_MoreChipsButton), OnMoreChipsButton);
        _handlerTable.Add(typeof(MPSC_MoreChipsInfo), OnMoreChipsInfo);
        _handlerTable.Add(typeof(MPSC_MoreChipsResult), OnMoreChipsResult);
        _handlerTable.Add(typeof(MPSC_SemiInfo), OnSemiInfo);
        _handlerTable.Add(typeof(MPSC_LobbyInfoRes), OnLobbyInfoRes);
        _handlerTable.Add(typeof(MPSC_TimeBankUseReq), OnTimeBankUseReq);
        _handlerTable.Add(typeof(MPSC_TimeBankUseInfo), OnTimeBankUseInfo);
        _handlerTable.Add(typeof(MPSC_HO_WinningRateInfo), OnWinningRateInfo);
        _handlerTable.Add(typeof(MPSC_HO_SelectShowPCardInfo), OnSelectShowPCardInfo);
        // Lobby and game quest updates are different types but share one handler, which only
        // clears NetworkLock.
        _handlerTable.Add(typeof(LMSC_QuestUpdateInfo), OnDailyQuestInfo);
        _handlerTable.Add(typeof(MPSC_QuestUpdateInfo), OnDailyQuestInfo);
        _handlerTable.Add(typeof(MPSC_RankingInfo), OnResRankingInfo);
        _handlerTable.Add(typeof(MPSC_LeagueRankingInfo), OnResLeagueRankingInfo);
        _handlerTable.Add(typeof(MPSC_MonthlyArenaDailyRankingRes), OnMonthlyArenaDailyRankingRes);
        _handlerTable.Add(typeof(MPSC_MonthlyArenaDailyPrizeInfo), OnMonthlyArenaDailyPrizeInfo);
        _handlerTable.Add(typeof(MPSC_DealerTipRes), OnDealerTip);
        _handlerTable.Add(typeof(MPSC_UserProfileRes), OnResUserDetailProfile);
        _handlerTable.Add(typeof(MPSC_StatusInfo), OnStatusInfo);
    }

    //=============================================================================
    // 로비 패킷
    //=============================================================================
    private IEnumerator OnResOperatorMessage(object packet)
    {
        // This lobby packet changes nothing here; the handler only clears NetworkLock.
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResTLBasicInfo(object packet)
    {
        LMSC_TLBasicInfo basicInfo = packet as LMSC_TLBasicInfo;
        // Copies the packet's chip info into the cached tournament entry with the same tournament
        // number. A tournament not found in the cache is skipped.
        LMSC_TMLobbyInfoRes tournaInfo = TournamentController.Instance.Data.FindTournaInfoByTournaNo(basicInfo.t_tour_info.nTournamentNo);
        if (tournaInfo != null)
            tournaInfo.t_chip_info = basicInfo.t_chip_info;
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResEventRewardTicket(object packet)
    {
        LMSC_EventRewardTicket ticket = packet as LMSC_EventRewardTicket;
        // Only ticket type 1 shows a popup, built from the packet's text and ticket name; other
        // types just clear NetworkLock.
        if (ticket.bType == 1)
        {
            string msg = string.Format(StringPack.GetString("STRING_TOURNAMENT_TICKET_MSG"), ticket.strStr, ticket.strTicketName);
            PopupManager.Instance.CreatePopup_Ok(msg, null, 30);
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResTMLobbyInfoRes(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResTournamentNotice(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    //=============================================================================
    // 테이블 정보
    //=============================================================================
    private IEnumerator OnResTableOption(object packet)
    {
        // Sets the blinds, option bits and seat count before anything that depends on them.
        // _isGoldRoom is derived from the game kind and the freshly set _lSBlind, and the slot,
        // chip and table-card widgets are sized with _bMaxUser.
        MPSC_HO_TableOption option = packet as MPSC_HO_TableOption;
        _goTournamentMsg.DataHelperClear();
        // lSBlind is set first, then lBBlind through its setter, which also passes the value to
        // the bet buttons.
        lSBlind = option.n64SBlind;
        lBBlind = option.n64BBlind;
        _bGameOption = option.bOptionType;
        _bMaxUser = option.bMaxPlayer;
        _isGoldRoom = Define.IS_GAMEKIND_GOLD(bGameKind, _lSBlind);
        GameManager.Instance.SetGameGoldMoneyType(_isGoldRoom);
        _gameSceneManager.gameUI.OnOffAnalystic();
        HandHistoryData.SetGameInfo(bGameKind, _bMaxUser, _lSBlind, _lBBlind);
        _gameSceneManager.gameUI.SetupTableOption(bGameKind, _bGameOption, lSBlind, _bMaxUser);
        LobbyManager.Instance.LobbyTabKind = LobbyManager.eLobby_Tab_Type.Tab_Holdem;

        // When Define.BITCOMPARE matches 32 or 128 in the option type, the lobby tab becomes the
        // event tab and the room record is shown. Otherwise arena kinds show a top notification
        // keyed by arena type, with an empty key if no arena test matches.
        if (Define.BITCOMPARE(option.bOptionType, 32u) || Define.BITCOMPARE(option.bOptionType, 128u))
        {
            LobbyManager.Instance.LobbyTabKind = LobbyManager.eLobby_Tab_Type.Tab_Event;
            _gameSceneManager.gameUI.SetGameInfo(_bGameOption, _iRoomRecordWin, _iRoomRecordLose, _lWinning);
        }
        else if (MonthlyArena.DEF.IsArena(bGameKind))
        {
            string noticeKey = "";
            if (MonthlyArena.DEF.IsArena_Turbo(bGameKind))
                noticeKey = "STRING_DEFORMED_HOLDEM_INGAME_STR2";
            else if (MonthlyArena.DEF.IsArena_Ante(bGameKind))
                noticeKey = "STRING_DEFORMED_HOLDEM_INGAME_STR3";
            else if (MonthlyArena.DEF.ISArena_AllInFold(bGameKind))
                noticeKey = "STRING_DEFORMED_HOLDEM_INGAME_STR23";
            _gameSceneManager.gameUI._objTopNotification.Show(StringPack.GetString(noticeKey));
        }

        SetGameImage(bGameKind, _lSBlind, _bMaxUser);
        // Heads-up tables deal from tDealFree and all others from tDealNormal; the same position
        // is passed to the seats and to the table cards.
        Transform dealPos = (_bMaxUser == 2) ? tDealFree : tDealNormal;
        _goUserSlot.InitUserSlot(_bMaxUser, ServerID, option.bOptionType, _lSBlind, dealPos);
        _goUserChip.InitChips(_bMaxUser, ServerID);
        _goUserChip.InitDealerTipChips(_bMaxUser, ServerID);
        _goTableCard.InitTableCard(ServerID, dealPos);
        // The change-table panel is refreshed only while it is active in the hierarchy.
        if (_gameSceneManager.gameUI.obj_ChangeTable.activeInHierarchy)
            _gameSceneManager.GetUI_ChangeTable().SetInfo(_iServerId, bGameKind, option.n64SBlind, _gameSceneManager);
        _eventBetButtonController.ServerID = ServerID;
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResTableInfo2(object packet)
    {
        // Rebuilds the whole table from one snapshot: seats, hole cards, folds, bets, the local
        // seat, the dealer button, one or two boards, the pots and the current turn.
        MPSC_HO_TableInfo2 tableInfo = packet as MPSC_HO_TableInfo2;
        _gameSceneManager.gameUI.SetupTableInfo(bGameKind, tableInfo.dwTableNo, lSBlind, lBBlind, lAnte, strPassword);
        _CardInfo.SetSINo(1);
        _CardInfo.dwStageNo = tableInfo.dwStageNo;
        _CardInfo.dwTableNo = tableInfo.dwTableNo;
        HandHistoryData.currentHandHistoryData.SetStageNo(tableInfo.dwStageNo);
        DataHelper.Instance().Overwrite<UserSeatData>(new UserSeatData());
        GameManager.Instance.dwTableNo = tableInfo.dwTableNo;
        ObserverHandRankingTable.Instance.init(1);

        byte siNo = GameManager.Instance.FindGameInfo(ServerID)._SINo;
        if (Define.BITGAMETOURNA(siNo))
        {
            // Tournament types 11 through 13 switch the lobby to the special tab; every other
            // tournament type uses the tournament tab.
            int tourType = (int)TournamentController.Instance.Data.FindTournaInfoByServerID(ServerID).t_tour_info.bTournamentType;
            if (tourType >= 11 && tourType <= 13)
                LobbyManager.Instance.LobbyTabKind = LobbyManager.eLobby_Tab_Type.Tab_Special;
            else
                LobbyManager.Instance.LobbyTabKind = LobbyManager.eLobby_Tab_Type.Tab_Tourna;
            _goUserSlot.EvtUserTournaBadge_HideAtAll();
            _goTournamentMsg.HideWaitingMessage();
        }

        for (byte seat = 0; seat < _bMaxUser; ++seat)
        {
            // A seat state of 0 means the seat is skipped for player data, but a positive bet on
            // any seat is still drawn as chips.
            if (tableInfo.rSeatData[seat].dwSeatState > 0)
            {
                _goUserSlot.EvtUser(seat, tableInfo.rSeatData[seat]);
                _goUserSlot.EvtUserCard_Setting(seat, tableInfo.rPCard[seat].bCard);
                _goUserSlot.EvtUser_UpdateLevel(seat, tableInfo.rSeatData[seat].bUserLevel);
                // When bit 0x4000 of the seat state is set, the seat's cards are shown folded and
                // a FOLD result is written to the hand history.
                if (0x4000u == (0x4000u & tableInfo.rSeatData[seat].dwSeatState))
                {
                    _goUserSlot.EvtUserCard_SetFold(seat);
                    HandHistoryData.currentHandHistoryData.SetResult(seat, HandHistoryUserInfo.E_Result.FOLD, false);
                }
                _CardInfo.bUserCard[seat, 0] = tableInfo.rPCard[seat].bCard[0];
                _CardInfo.bUserCard[seat, 1] = tableInfo.rPCard[seat].bCard[1];
                HandHistoryData.currentHandHistoryData.SetPCard(seat, tableInfo.rPCard[seat].bCard);
            }
            if (tableInfo.n64PBet[seat] > 0)
                _goUserChip.EvtBetChips_SelectInfo(seat, 0u, tableInfo.n64PBet[seat]);
        }

        // Assigned through the property, so the setter's controller updates, button refresh and
        // status request all run here.
        bMySeat = tableInfo.cSeat;
        if (bMySeat >= 0)
        {
            // When Define.BITGAMETOURNA holds or BITGAMEKIND with 16 matches, the dealer plays its
            // greeting animation and common message for the seated player.
            if (Define.BITGAMETOURNA(siNo) || Define.BITGAMEKIND(16u, siNo))
            {
                _Dealer.SetAnimation(1, "DEALER_HI", false);
                _Dealer.SetDealerMsgCommon();
            }
            // HandsOnCard is sent only when both of the local seat's hole cards are non-zero.
            if (tableInfo.rPCard[bMySeat].bCard[0] != 0 && tableInfo.rPCard[bMySeat].bCard[1] != 0)
                _goUserSlot._objPlayer.SendMessage("HandsOnCard", SendMessageOptions.DontRequireReceiver);

            _lIncomeMoney = tableInfo.rSeatData[bMySeat].n64IncomeAccount;
            GlobalData.TournaWinCnt = tableInfo.rSeatData[bMySeat].nWinTournament;
            _eventBetButtonController.EvtNextHand_ShowButton(true);
            HandHistoryData.currentHandHistoryData.SetPCard(_bMySeat, tableInfo.rPCard[_bMySeat].bCard);
            _goUserSlot.EvtUser_ResetPos(bMySeat);
            _goUserChip.EvtChip_ResetPos(bMySeat);
            _goUserChip.EvtChip_ResetPos2(bMySeat);
            _eventBetButtonController.EvtSitoutCheck_SetSitout(tableInfo.rSeatData[bMySeat].dwSeatState);

            byte autoRebuy = (byte)(GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_AUTOREBUY) ? 1 : 0);
            byte autoRebuyRate = (byte)(GameManager.Instance.GetOptionAutoRebuy() * 100f);
            SendPacketManager.Send_MPCS_ClientOptionInfo(GameManager.Instance.FindGameInfo(ServerID)._SINo, ServerID, autoRebuy, autoRebuyRate);
            WarningMessage(false);
        }
        UpdateUIWaitList();
        _goUserChip.EvtDealerChip_SetPos(tableInfo.cDealerSeat);
        _goUserSlot.bDealer = (byte)tableInfo.cDealerSeat;

        // 런잇트와이스 보드 복원
        int runFlag = 0;
        FPDefineTableState boardState = FPDefineTableState.HO_STATE_NONE;
        // To restore run-it-twice, the two boards are compared to find how many cards they share.
        // Equal non-zero cards at index 3 mean four shared cards and state HO_STATE_BET_THIRD. A
        // non-zero first card with the first three cards equal means three shared and
        // HO_STATE_BET_SECOND. Anything else keeps HO_STATE_BET_FIRST with nothing shared.
        if (tableInfo.bRunInTwiceState > 0)
        {
            _goUserSlot.OnRunitTwice();
            boardState = FPDefineTableState.HO_STATE_BET_FIRST;
            if (tableInfo.rBCard[0].bCard[3] != 0 && tableInfo.rBCard[0].bCard[3] == tableInfo.rBCard[1].bCard[3])
            {
                boardState = FPDefineTableState.HO_STATE_BET_THIRD;
            }
            else if (tableInfo.rBCard[0].bCard[0] != 0
                && tableInfo.rBCard[0].bCard[0] == tableInfo.rBCard[1].bCard[0]
                && tableInfo.rBCard[0].bCard[1] == tableInfo.rBCard[1].bCard[1]
                && tableInfo.rBCard[0].bCard[2] == tableInfo.rBCard[1].bCard[2])
            {
                boardState = FPDefineTableState.HO_STATE_BET_SECOND;
            }

            if (FPDefineTableState.HO_STATE_BET_FIRST != boardState)
            {
                // Shared cards are drawn once as the normal board: 4 cards in the
                // HO_STATE_BET_THIRD case and 3 in the HO_STATE_BET_SECOND case.
                byte sharedCount = (byte)(FPDefineTableState.HO_STATE_BET_THIRD == boardState ? 4 : 3);
                _goTableCard.EvtTableCard_Setting(sharedCount, tableInfo.rBCard[0].bCard);
            }
            _goTableCard.SetPositionBoardCard_RunItTwice(boardState);

            // Bit 1 of runFlag records that the first run board was drawn. Bit 2 records that the
            // first board has all 5 cards, so the second run board is drawn too.
            runFlag |= 1;
            _goTableCard.EvtTableCardTwice_Setting(tableInfo.rBCard[0].bCount, tableInfo.rBCard[0].bCard, ME_RunItTwice.FIRST_TIME, boardState);
            if (tableInfo.rBCard[0].bCount == 5)
            {
                runFlag |= 2;
                _goTableCard.EvtTableCardTwice_Setting(tableInfo.rBCard[1].bCount, tableInfo.rBCard[1].bCard, ME_RunItTwice.SECOND_TIME, boardState);
            }
        }
        else
        {
            _goTableCard.EvtTableCard_Setting(tableInfo.rBCard[0].bCount, tableInfo.rBCard[0].bCard);
        }

        // A runFlag of 3 gives SECOND_TIME and 1 gives FIRST_TIME. A runFlag of 0 (no
        // run-it-twice) leaves _eRunItTwice as it was.
        if (Define.BITCOMPARE((uint)runFlag, 2u))
            _eRunItTwice = ME_RunItTwice.SECOND_TIME;
        else if (Define.BITCOMPARE((uint)runFlag, 1u))
            _eRunItTwice = ME_RunItTwice.FIRST_TIME;

        // Copies five cards of each board into _CardInfo for later evaluation and best-hand
        // building. The second board is copied only when the snapshot carries it.
        for (int i = 0; i < 5; ++i)
        {
            _CardInfo.bTableCard[i] = tableInfo.rBCard[0].bCard[i];
            if (tableInfo.rBCard[1] != null)
                _CardInfo.bTableCardTwice[i] = tableInfo.rBCard[1].bCard[i];
        }
        // The history gets the first board array, flagged as second-board only when the restore
        // ended in the second run.
        HandHistoryData.currentHandHistoryData.SetBCard(tableInfo.rBCard[0].bCard, ME_RunItTwice.SECOND_TIME == _eRunItTwice);

        // With a single board, pot 0 is shown as the main pot and pots 1 through 8 are summed into
        // one side-pot figure; for example, pots 1000, 200 and 300 show 1000 and 500. In
        // run-it-twice, pot 0 sets the total and entries 0 and 1 fill the two run pots.
        if (_eRunItTwice == ME_RunItTwice.NONE)
        {
            long sidePot = 0;
            for (byte i = 1; i < 9; ++i)
                sidePot += tableInfo.n64CurPot[i];
            _goUserChip.EvtPotMoney(0, tableInfo.n64CurPot[0]);
            _goUserChip.EvtPotMoney(1, sidePot);
        }
        else
        {
            _goUserChip.EvtTotMoney_SetMoney(tableInfo.n64CurPot[0]);
            _goUserChip.EvtPotMoney_RunItTwicePotMoney(0, tableInfo.n64CurPot[0]);
            _goUserChip.EvtPotMoney_RunItTwicePotMoney(1, tableInfo.n64CurPot[1]);
        }

        // A locked current seat shows the lock timer. Otherwise a non-negative current seat gets
        // the turn timer, and if it is the local seat the bet buttons start their turn timer too.
        if (tableInfo.bCurrentSeatLock == 1)
        {
            _goUserSlot.EvtUser_Lock(tableInfo.cCurrentSeat, tableInfo.bTime);
        }
        else if (tableInfo.cCurrentSeat >= 0)
        {
            _goUserSlot.EvtUser_SetTurn(tableInfo.cCurrentSeat, tableInfo.bTime);
            if (bMySeat == tableInfo.cCurrentSeat)
                _eventBetButtonController.EvtBet_SetTurn(tableInfo.bTime);
        }

        if (Define.BITGAMEKIND(16u, bGameKind))
            _SitAndGo.OpenUserMessage(_goUserSlot.EvtUser_GetUserCnt(), _bMaxUser);

        if (_LuckEvent != null)
            _LuckEvent.setEnableEvent(false);

        // Once the table is rebuilt, loading indicators and all popups are cleared.
        PopupManager.Instance.ClearLoading();
        PopupManager.Instance.CloseAllPopup(false);
        NetworkLock = false;
        yield break;
    }

    //=============================================================================
    // 베팅 / 카드
    //=============================================================================
    private IEnumerator OnResSelectInfo(object packet)
    {
        // When the acting player's remaining account is 0, flag 256 replaces the server's button
        // flags for both chips and slot. Otherwise dwBtnFlags are used as sent.
        MPSC_HO_SelectInfo selectInfo = packet as MPSC_HO_SelectInfo;
        if (selectInfo.n64Account == 0)
        {
            _goUserChip.EvtBetChips_SelectInfo((byte)selectInfo.cSeat, 256u, selectInfo.n64Bet);
            _goUserSlot.EvtUser_SetBet(selectInfo.cSeat, 256u);
        }
        else
        {
            _goUserChip.EvtBetChips_SelectInfo((byte)selectInfo.cSeat, selectInfo.dwBtnFlags, selectInfo.n64Bet);
            _goUserSlot.EvtUser_SetBet(selectInfo.cSeat, selectInfo.dwBtnFlags);
        }
        // Flag 1024 writes a FOLD result into the hand history for whichever seat acted.
        if (Define.BITCOMPARE(selectInfo.dwBtnFlags, 1024u))
            HandHistoryData.currentHandHistoryData.SetResult(selectInfo.cSeat, HandHistoryUserInfo.E_Result.FOLD, false);

        _goUserSlot.EvtUser_SetPanMoney(selectInfo.cSeat, selectInfo.n64Account);
        _eventBetButtonController.EvtBetData_AddBet((byte)selectInfo.cSeat, selectInfo.n64Bet);
        _eventBetButtonController.EvtBettingBtnClear();

        // For the local seat the card-open scene is hidden. On a fold the fold community button
        // "2" appears, the bet data is marked folded and the hand-rank observer is told.
        if (selectInfo.cSeat == bMySeat)
        {
            _cardOpenAction.HideScene();
            if (Define.BITCOMPARE(1024u, selectInfo.dwBtnFlags))
            {
                _goUserSlot.EvtUser_CommunityButton("2", (byte)bMySeat);
                _eventBetButtonController.EvtBetData_Fold();
                ObserverHandRankingTable.Instance.Excute_SetFold(true);
            }
        }

        // Waits 0.6 seconds after an action that put chips in and 0.3 seconds otherwise, and only
        // then clears NetworkLock.
        if (selectInfo.n64Bet > 0)
            yield return YieldCache.WaitForSeconds(0.6f);
        else
            yield return YieldCache.WaitForSeconds(0.3f);
        NetworkLock = false;
    }

    private IEnumerator OnResReturnChipInfo(object packet)
    {
        // Shows the chips handed back to the seat, takes the same amount off its bet pile, then
        // sets the seat's account.
        MPSC_HO_ReturnChipInfo returnInfo = packet as MPSC_HO_ReturnChipInfo;
        _goUserChip.EvtReturnMoney((byte)returnInfo.cSeat, returnInfo.n64Chips);
        _goUserChip.EvtBetChip_SubBetting((byte)returnInfo.cSeat, returnInfo.n64Chips);
        _goUserSlot.EvtUser_SetPanMoney(returnInfo.cSeat, returnInfo.n64Account);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResPCardInfo(object packet)
    {
        MPSC_HO_PCardInfo cardInfo = packet as MPSC_HO_PCardInfo;
        _goUserSlot.EvtUserCard_PCardInfo((byte)cardInfo.cSeat, cardInfo.rPCard.bCard);
        // Hole cards are kept in _CardInfo because OnResPotInfo and OnPrizeInfo3 later rebuild
        // hands from these slots.
        _CardInfo.bUserCard[cardInfo.cSeat, 0] = cardInfo.rPCard.bCard[0];
        _CardInfo.bUserCard[cardInfo.cSeat, 1] = cardInfo.rPCard.bCard[1];
        // The local player's cards go to the hand-rank observer unless the first card value is
        // 128.
        if (cardInfo.cSeat == _bMySeat && cardInfo.rPCard.bCard[0] != 128)
            ObserverHandRankingTable.Instance.Excute_SetPlayerHandCard_Holdem((byte)cardInfo.cSeat, cardInfo.rPCard.bCard);
        HandHistoryData.currentHandHistoryData.SetPCard(cardInfo.cSeat, cardInfo.rPCard.bCard);
        yield return YieldCache.WaitForSeconds(0.2f);
        NetworkLock = false;
    }

    private IEnumerator OnResBCard3Info(object packet)
    {
        // Flop: the dealer animates, a short pause follows, then the three board cards are drawn,
        // stored and recorded.
        _Dealer.SetOnceSpineDealerAnimation("dealer", 2f);
        yield return YieldCache.WaitForSeconds(0.2f);

        MPSC_HO_BCard3Info flopInfo = packet as MPSC_HO_BCard3Info;
        ObserverHandRankingTable.Instance.Excute_SetBoardCard_Flop(flopInfo.bCard);
        // If a card-hand packet for the local seat is already stored, the observer also gets its
        // rank text and card indexes.
        if (temp_MPSC_CardHandInfo != null)
        {
            byte siNo = GameManager.Instance.FindGameInfo(ServerID)._SINo;
            string jokbo = GameManager.Instance.GetStringJokbo(temp_MPSC_CardHandInfo.rCardHand.dwPKHandHi, siNo);
            ObserverHandRankingTable.Instance.Excute_SetHandRank(jokbo, temp_MPSC_CardHandInfo.rCardHand.bCardHi);
        }
        _goTableCard.EvtTableCard_Flop(flopInfo.bCard, _eRunItTwice);
        // Outside the second run each flop card is written to both board arrays, so a later second
        // run starts from the shared cards. During the second run only bTableCardTwice changes.
        for (int i = 0; i < flopInfo.bCard.Length; ++i)
        {
            if (_eRunItTwice == ME_RunItTwice.SECOND_TIME)
            {
                _CardInfo.bTableCardTwice[i] = flopInfo.bCard[i];
            }
            else
            {
                _CardInfo.bTableCard[i] = flopInfo.bCard[i];
                _CardInfo.bTableCardTwice[i] = flopInfo.bCard[i];
            }
        }
        HandHistoryData.currentHandHistoryData.SetBCard(flopInfo.bCard, ME_RunItTwice.SECOND_TIME == _eRunItTwice);
        // After a 1.5 second pause, hand labels or win rates, the play state and the bet meter are
        // refreshed.
        yield return YieldCache.WaitForSeconds(1.5f);

        PrintMPSC_CardHandInfo();
        _goUserSlot.EvtUser_GetPlayActive();
        _eventBetButtonController.EvtMeter_Update();
        NetworkLock = false;
    }

    private IEnumerator OnResBCard1Info(object packet)
    {
        _Dealer.SetOnceSpineDealerAnimation("dealer", 2f);
        yield return YieldCache.WaitForSeconds(0.2f);

        MPSC_HO_BCard1Info cardInfo = packet as MPSC_HO_BCard1Info;
        byte siNo = GameManager.Instance.FindGameInfo(ServerID)._SINo;
        // Card index 3 is drawn as the turn; any other index is drawn as the river.
        if (cardInfo.bCardIndex == 3)
        {
            _goTableCard.EvtTableCard_Turn(cardInfo.bCard, _eRunItTwice);
            ObserverHandRankingTable.Instance.Excute_SetBoardCard_Turn(cardInfo.bCard);
        }
        else
        {
            _goTableCard.EvtTableCard_River(cardInfo.bCard, _eRunItTwice);
            ObserverHandRankingTable.Instance.Excute_SetBoardCard_River(cardInfo.bCard);
        }
        if (temp_MPSC_CardHandInfo != null)
        {
            string jokbo = GameManager.Instance.GetStringJokbo(temp_MPSC_CardHandInfo.rCardHand.dwPKHandHi, siNo);
            ObserverHandRankingTable.Instance.Excute_SetHandRank(jokbo, temp_MPSC_CardHandInfo.rCardHand.bCardHi);
        }
        // Same two-array rule as the flop at bCardIndex: shared cards go into both boards, and
        // second-run cards only into bTableCardTwice.
        if (_eRunItTwice == ME_RunItTwice.SECOND_TIME)
        {
            _CardInfo.bTableCardTwice[cardInfo.bCardIndex] = cardInfo.bCard;
        }
        else
        {
            _CardInfo.bTableCard[cardInfo.bCardIndex] = cardInfo.bCard;
            _CardInfo.bTableCardTwice[cardInfo.bCardIndex] = cardInfo.bCard;
        }
        HandHistoryData.currentHandHistoryData.SetBCard(cardInfo.bCardIndex, cardInfo.bCard, ME_RunItTwice.SECOND_TIME == _eRunItTwice);
        yield return YieldCache.WaitForSeconds(1f);

        PrintMPSC_CardHandInfo();
        _goUserSlot.EvtUser_GetPlayActive();
        _eventBetButtonController.EvtMeter_Update();
        NetworkLock = false;
    }

    //=============================================================================
    // 좌석
    //=============================================================================
    private IEnumerator OnResSeatInfo(object packet)
    {
        MPSC_SeatInfo seatInfo = packet as MPSC_SeatInfo;
        // A seat change resets the tip flag so the bMySeat setter compares balance and big blind
        // for the tip button again.
        Dealer._isDealerTip = false;
        // Self-assignment re-runs the setter's controller updates, button refresh and status
        // request.
        bMySeat = bMySeat;
        if (bMySeat == seatInfo.cSeat)
            _eventBetButtonController.EvtSitoutCheck_SetSitout(seatInfo.dwSeatState);

        // When any of the bits in 14 are set in the seat state, the seat stays and only its state
        // display changes. Otherwise the seat is emptied: bet chips and slot are cleared, and if
        // it was the local seat bMySeat becomes -1 and the next-hand button is hidden.
        if ((seatInfo.dwSeatState & 14u) > 0)
        {
            _goUserSlot.EvtUser_SetUserState(seatInfo.cSeat, seatInfo.dwSeatState);
        }
        else
        {
            _goUserChip.EvtBetChip_OutUser(seatInfo.cSeat);
            _goUserSlot.EvtUser_OutUser(seatInfo.cSeat);
            _goUserChip.EvtBetChip_OutUser2(seatInfo.cSeat);
            if (bMySeat == seatInfo.cSeat)
            {
                bMySeat = -1;
                _eventBetButtonController.EvtNextHand_ShowButton(false);
            }
            UpdateUIWaitList();
        }

        // When BITGAMEKIND with 16 matches, the player-count message is refreshed with the current
        // number of seated users.
        if (Define.BITGAMEKIND(16u, bGameKind))
            _SitAndGo.OpenUserMessage(_goUserSlot.EvtUser_GetUserCnt(), _bMaxUser);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResSeatDown2(object packet)
    {
        MPSC_SeatDown2 seatDown = packet as MPSC_SeatDown2;
        _goUserSlot.EvtUser((byte)seatDown.cSeat, seatDown.rSeatData);
        _goUserSlot.EvtUser_SeatDown((byte)seatDown.cSeat);
        int myUserNo = GlobalData.g_iMyUserNo;
        _goUserSlot.EvtUser_UpdateLevel((byte)seatDown.cSeat, seatDown.rSeatData.bUserLevel);

        // When the seated user is the local player, the table leaves the wait list (for a valid
        // seat), bMySeat is set, the dealer greets, positions reset, client options are sent, and
        // a greeting emoticon plus community button "8" are shown.
        if (seatDown.rSeatData.nUserNo == myUserNo)
        {
            if (seatDown.cSeat >= 0)
            {
                LobbyManager.Instance.DelWaitList(wTableNo);
                Reservation = false;
            }
            bMySeat = seatDown.cSeat;
            _Dealer.SetAnimation(1, "DEALER_HI", false);
            _Dealer.SetDealerMsgCommon();
            _eventBetButtonController.EvtNextHand_ShowButton(true);
            _goUserSlot.EvtUser_ResetPos(bMySeat);
            _goUserChip.EvtChip_ResetPos(bMySeat);
            _goUserChip.EvtChip_ResetPos2(bMySeat);

            byte autoRebuy = (byte)(GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_AUTOREBUY) ? 1 : 0);
            byte autoRebuyRate = (byte)(GameManager.Instance.GetOptionAutoRebuy() * 100f);
            _lIncomeMoney = seatDown.rSeatData.n64IncomeAccount;
            GlobalData.TournaWinCnt = seatDown.rSeatData.nWinTournament;
            SendPacketManager.Send_MPCS_ClientOptionInfo(GameManager.Instance.FindGameInfo(ServerID)._SINo, ServerID, autoRebuy, autoRebuyRate);
            WarningMessage(false);

            string emoticon = GameManager.Instance.GetEmoticonMsg(0);
            SendPacketManager.Send_MPBT_SysMsg(ServerID, 1, bMySeat, emoticon);
            _goUserSlot.EvtUser_CommunityButton("8", (byte)bMySeat);
            _LuckEvent.EvtTooltip_Show();
        }

        if (Define.BITGAMEKIND(16u, bGameKind))
            _SitAndGo.OpenUserMessage(_goUserSlot.EvtUser_GetUserCnt(), _bMaxUser);
        UpdateUIWaitList();
        PopupManager.Instance.DeleteLoading();
        NetworkLock = false;
        yield break;
    }

    //=============================================================================
    // 스테이지
    //=============================================================================
    private IEnumerator OnResStageClear(object packet)
    {
        // Resets per-hand state when a hand ends. _isStageEndCondition turns on so the next
        // stage-end request is answered. The stored card-hand and rate packets are dropped,
        // g_iHandInfoIdx returns to 0 so the next hands-info packets fill slots 0 and 1, and
        // _eRunItTwice returns to NONE before the cards and chips are cleared.
        _isStageEndCondition = true;
        temp_MPSC_CardHandInfo = null;
        temp_MPSC_WinningRateInfo = null;
        g_iHandInfoIdx = 0;
        _lMyTotalReturnMoney = 0;
        _eRunItTwice = ME_RunItTwice.NONE;
        ObserverHandRankingTable.Instance.init(1);
        _CardInfo.Reset();
        _goUserSlot.EvtUser_StageClear();
        _goTableCard.EvtTalbeCard_Clear();
        _goTableCard.EvtTableCard_ResetEdge();
        _goUserChip.EvtPotMoney_Clear();
        _goUserChip.EvtBetChip_AllClear();
        _eventBetButtonController.EvtShowMuck_SetFlag(0u);
        _eventBetButtonController.EvtSpeedBtn_UnCheckExcept(null);
        _eventBetButtonController.EvtPotMoney_StageClear();
        _LuckEvent.EvtLuckEffect_Show(false);
        if (Define.BITGAMETOURNA(bGameKind))
            _goTournamentMsg.SetTournamentSituationallyMessageAnimationPlay();
        _goUserSlot.DoLevelUpAnimation();
        HandHistoryData.SetFixGameInfo();
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResGameStartReq(object packet)
    {
        MPSC_GameStartReq startReq = packet as MPSC_GameStartReq;
        // The start button is shown or hidden only for the seat the packet names, and only when
        // that is the local seat.
        if (bMySeat == startReq.cSeat)
            _gameSceneManager.gameUI.Active_StartButton(startReq.bShowStartBtn == 1);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResStageReady(object packet)
    {
        // Clears every seat's cards as the next hand gets ready.
        _goUserSlot.EvtUserCard_Reset();
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResDealtCardInfo(object packet)
    {
        MPSC_HO_DealtCardInfo dealtInfo = packet as MPSC_HO_DealtCardInfo;
        // Deals hole cards to all seats. For a seated local player, the own two cards are stored
        // in _CardInfo and history and passed to the hand-rank observer.
        _Dealer.SetSpineDealerAnimation("dealer", false, 1f);
        _goUserSlot.EvtUserCard_SetCard(dealtInfo);
        if (_bMySeat >= 0)
        {
            byte[] myCards = dealtInfo.rPCard[_bMySeat].bCard;
            HandHistoryData.currentHandHistoryData.SetPCard(_bMySeat, myCards);
            _CardInfo.bUserCard[_bMySeat, 0] = myCards[0];
            _CardInfo.bUserCard[_bMySeat, 1] = myCards[1];
            ObserverHandRankingTable.Instance.Excute_SetPlayerHandCard_Holdem((byte)_bMySeat, myCards);
            // The card-open animation and the HandsOnCard message happen only when that option is
            // on.
            if (GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_CARD_OPEN_ANI))
            {
                _cardOpenAction.SetCardNum(myCards[0], myCards[1]);
                _goUserSlot._objPlayer.SendMessage("HandsOnCard", SendMessageOptions.DontRequireReceiver);
            }
        }
        yield break;
    }

    private IEnumerator OnResStageInfo(object packet)
    {
        MPSC_StageInfo stageInfo = packet as MPSC_StageInfo;
        // Moves the dealer button, stores the stage number for show/muck and history, and marks
        // the playing seats from dwSeatedMark.
        _goUserChip.EvtDealerChip_Move(stageInfo.cDealerSeat);
        _goUserSlot.bDealer = (byte)stageInfo.cDealerSeat;
        _eventBetButtonController.EvtShowMuck_SetStageNo(stageInfo.dwStageNo);
        HandHistoryData.currentHandHistoryData.SetStageNo(stageInfo.dwStageNo);
        _goUserSlot.EvtUser_SetPlayUser(stageInfo.dwSeatedMark);
        // Self-assignment re-runs the bMySeat setter's refresh for the new hand.
        bMySeat = bMySeat;
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResBlindInfo(object packet)
    {
        MPSC_HO_BlindInfo blindInfo = packet as MPSC_HO_BlindInfo;
        // Blinds follow the same rule as bet actions: an account of 0 forces flag 256, and
        // otherwise the blind's own flags are used.
        if (blindInfo.n64Account == 0)
        {
            _goUserChip.EvtBetChips_SelectInfo((byte)blindInfo.cSeat, 256u, blindInfo.rBlind.n64Bet);
            _goUserSlot.EvtUser_SetBet(blindInfo.cSeat, 256u);
        }
        else
        {
            _goUserSlot.EvtUser_SetBet(blindInfo.cSeat, blindInfo.rBlind.dwBtnFlags);
            _goUserChip.EvtBetChips_SelectInfo((byte)blindInfo.cSeat, blindInfo.rBlind.dwBtnFlags, blindInfo.rBlind.n64Bet);
        }
        _goUserSlot.EvtUser_SetPanMoney(blindInfo.cSeat, blindInfo.n64Account);
        _eventBetButtonController.EvtBetData_AddBet((byte)blindInfo.cSeat, blindInfo.rBlind.n64Bet);
        yield return YieldCache.WaitForSeconds(0.6f);
        NetworkLock = false;
    }

    private IEnumerator OnResTableState(object packet)
    {
        MPSC_TableState pck = packet as MPSC_TableState;
        _eventBetButtonController.SetTableState(pck.dwTableState);
        // During FIRST_TIME, a table state that does not move forward (new value not above the
        // stored one) means the second board has started. _eRunItTwice becomes SECOND_TIME after a
        // 1 second pause.
        if (_dwTableState >= pck.dwTableState && _eRunItTwice == ME_RunItTwice.FIRST_TIME)
        {
            Debug.Log("------- RIT(Second) --------");
            _eRunItTwice = ME_RunItTwice.SECOND_TIME;
            yield return new WaitForSeconds(1f);
        }
        // Stored after the check so the next packet is compared against this state.
        _dwTableState = pck.dwTableState;
        TournamentController.Instance.OnResMPSC_TableState((FPDefineTableState)pck.dwTableState);

        switch ((FPDefineTableState)pck.dwTableState)
        {
            case FPDefineTableState.HO_STATE_START_TIME:
                _eventBetButtonController.EvtBetData_Clear();
                if (Define.BITGAMEKIND(16u, bGameKind))
                    _goTournamentMsg.SetTournamentStartTime(3u);
                HandHistoryData.Starting = true;
                break;
            case FPDefineTableState.HO_STATE_BLIND:
            case FPDefineTableState.HO_STATE_ANTE:
                _goUserSlot.EvtUser_TableState();
                _Dealer.SetSpineDealerAnimation("shuffle", true, 2f);
                // In tournament tables, or when BITGAMEKIND with 16 matches, a state value of 512
                // also marks the hand history as started.
                if ((Define.BITGAMETOURNA(bGameKind) || Define.BITGAMEKIND(16u, bGameKind)) && 512u == pck.dwTableState)
                    HandHistoryData.Starting = true;
                break;
            case FPDefineTableState.HO_STATE_BET_FIRST:
                AudioManager.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_SHUFFLE, 0, 0f);
                // Before the flop, a local seat that is playing has its community buttons
                // deactivated.
                if (_bMySeat > -1 && _goUserSlot.EvtUser_IsPlayingMask((byte)bMySeat))
                    _goUserSlot.EvtUser_DeactiveCommunityButton((byte)bMySeat);
                break;
            // Clears bet chips and the knocked-out list; OnResPotInfo then refills the list with
            // this hand's winners.
            case FPDefineTableState.HO_STATE_SHOW:
                _goUserChip.EvtBetChip_AllClear();
                _listKnockedOut.Clear();
                break;
            // Every other state advances the betting round: slot states update, bet chips move on
            // and bet data is cleared.
            default:
                _goUserSlot.EvtUser_TableState();
                _goUserChip.EvtBetChip_NextTableState();
                _eventBetButtonController.EvtBetData_Clear();
                break;
        }
        NetworkLock = false;
    }

    private IEnumerator OnResTimeInfo(object packet)
    {
        MPSC_TimeInfo timeInfo = packet as MPSC_TimeInfo;
        // A normal timer sets the turn (and the bet-button timer for the local seat), a lock timer
        // locks the seat, and other timer types change nothing.
        switch ((MPSC_TimeInfo.TimerType)timeInfo.bTimerType)
        {
            case MPSC_TimeInfo.TimerType.eTI_NORMAL:
                _goUserSlot.EvtUser_SetTurn(timeInfo.cSeat, timeInfo.bTime);
                if (bMySeat == timeInfo.cSeat)
                    _eventBetButtonController.EvtBet_SetTurn(timeInfo.bTime);
                break;
            case MPSC_TimeInfo.TimerType.eTI_LOCK:
                _goUserSlot.EvtUser_Lock(timeInfo.cSeat, timeInfo.bTime);
                break;
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResResultInfo(object packet)
    {
        MPSC_HO_ResultInfo resultInfo = packet as MPSC_HO_ResultInfo;
        // Sets every seat's account. For the local seat, income is added to _lIncomeMoney and
        // _lWinning, and the hand counts as a win when OnResPotInfo returned any money to this
        // seat since the last stage clear, otherwise as a loss.
        for (sbyte seat = 0; seat < _bMaxUser; ++seat)
        {
            _goUserSlot.EvtUser_SetPanMoney(seat, resultInfo.n64Account[seat]);
            if (bMySeat == seat)
            {
                _lIncomeMoney += resultInfo.n64IncomeAccount[seat];
                _lWinning += resultInfo.n64IncomeAccount[seat];
                if (_lMyTotalReturnMoney > 0)
                    _iRoomRecordWin++;
                else
                    _iRoomRecordLose++;
                _gameSceneManager.gameUI.SetGameInfo(_bGameOption, _iRoomRecordWin, _iRoomRecordLose, _lWinning);
            }
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResSpeedBtnInfo(object packet)
    {
        MPSC_HO_SpeedBtnInfo speedInfo = packet as MPSC_HO_SpeedBtnInfo;
        // Speed buttons are updated only while the local player holds a seat, from that seat's
        // entry.
        if (bMySeat >= 0)
            _eventBetButtonController.EvtSpeedBtn_ActiveFlag(speedInfo.dwSpeedBtn[bMySeat]);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResAnteInfo_R(object packet)
    {
        MPSC_HO_AnteInfo_R anteInfo = packet as MPSC_HO_AnteInfo_R;
        long potMoney = 0;
        // Walks all nine ante entries. A seat with a positive ante gets its account, bet data and
        // chips, using flag 256 when its account is 0 and 8388608 otherwise.
        for (sbyte seat = 0; seat < 9; ++seat)
        {
            if (anteInfo.n64Ante[seat] > 0)
            {
                _goUserSlot.EvtUser_SetPanMoney(seat, anteInfo.n64Account[seat]);
                _eventBetButtonController.EvtBetData_AddBet((byte)seat, anteInfo.n64Ante[seat]);
                uint btnFlag = (anteInfo.n64Account[seat] == 0) ? 256u : 8388608u;
                _goUserSlot.EvtUser_SetBet(seat, btnFlag);
                _goUserChip.EvtBetChips_SelectInfo((byte)seat, btnFlag, anteInfo.n64Ante[seat]);
                potMoney += anteInfo.n64Ante[seat];
            }
        }
        // After 0.75 seconds the summed antes become pot 0 and the chips move to the pot; for
        // example, three antes of 100 give a pot of 300. With no antes, nothing moves and there is
        // no second wait.
        yield return YieldCache.WaitForSeconds(0.75f);
        if (0 < potMoney)
        {
            _goUserChip.EvtPotMoney(0, potMoney);
            _goUserChip.EvtBetChip_MovePot();
            yield return YieldCache.WaitForSeconds(1f);
        }
        NetworkLock = false;
    }

    private IEnumerator OnResWaitForBB(object packet)
    {
        MPSC_HO_WaitForBB waitInfo = packet as MPSC_HO_WaitForBB;
        _eventBetButtonController.EvtWaitBB_ShowButton(waitInfo.bShow != 0);
        _eventBetButtonController.EvtWaitBB_Check(waitInfo.bCheck != 0);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResSelectReq(object packet)
    {
        // Stores the action id on the seat, enables the allowed bet buttons and starts the betting
        // UI. The turn sound plays after NetworkLock is cleared.
        MPSC_HO_SelectReq selectReq = packet as MPSC_HO_SelectReq;
        _goUserSlot.EvtUser_SetActionID(selectReq.cSeat, selectReq.dwTableActionID);
        _eventBetButtonController.EvtBettingBtnSelect(selectReq.rSelect);
        _eventBetButtonController.EvtBettingBtn(selectReq.cSeat, selectReq.n64Account, selectReq.dwTableActionID);
        NetworkLock = false;
        AudioManager.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_TURN, 0, 0f);
        yield break;
    }

    private IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_ChangeAccount accountInfo = packet as MPSC_ChangeAccount;
        // Stores the account totals globally and raises the money-update event so other screens
        // refresh.
        GlobalData.SetTotalAccount(accountInfo.account_info.nAccountSeqNo, accountInfo.account_info.n64TotalAccount, accountInfo.account_info.n64TotalPlayMoney);
        EventManager.Instance.OnEvtPut(EParam.Evt_UpdateMoney, null);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResAccountCashRes(object packet)
    {
        MPSC_AccountCashRes cashRes = packet as MPSC_AccountCashRes;
        _goUserSlot.EvtUser_SetPanMoney(cashRes.cSeat, cashRes.n64Cash);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_StatusInfo statusInfo = packet as MPSC_R_StatusInfo;
        switch ((MPSC_R_StatusInfo.Type)statusInfo.bType)
        {
            case MPSC_R_StatusInfo.Type.eSI_ROOM_MASTER:
                // The local player is room master when the seat number in n64Data equals the local
                // seat, and the invite button follows that result.
                _isRoomMaster = bMySeat == statusInfo.n64Data;
                _goUserSlot.UpdateInviteButton(_isRoomMaster);
                break;
            case MPSC_R_StatusInfo.Type.eSI_DEALER_SEAT:
                _goUserChip.EvtDealerChip_Move((int)statusInfo.n64Data);
                _goUserSlot.bDealer = (byte)statusInfo.n64Data;
                break;
            case MPSC_R_StatusInfo.Type.eSI_REAL_PATICIPTATE:
                _goUserSlot.EvtUser_SetPlayUser(statusInfo.n64Data);
                break;
            case MPSC_R_StatusInfo.Type.eSI_ICON_INDEX:
                {
                    // Passes byte 1 of Define.LongToByte's result as the first argument and byte 0
                    // as the second.
                    byte[] iconData = Define.LongToByte(statusInfo.n64Data);
                    _goUserSlot.EvtUser_SetIconIndex(iconData[1], iconData[0]);
                }
                break;
            case MPSC_R_StatusInfo.Type.eSI_FREE_ROOM_PASSWORD:
                if (!isGoldRoom)
                {
                    _goUserSlot.EvtInvite_SetPassword((int)statusInfo.n64Data);
                    _gameSceneManager.gameUI.SetPrivateMatchPassword(statusInfo.n64Data.ToString());
                    SocialManager.Instance.SetInviteMode((int)statusInfo.n64Data);
                }
                break;
            case MPSC_R_StatusInfo.Type.eSI_LUCKEY_BOX_COUNT:
                {
                    // n64Data packs 16-bit fields, read in BitConverter's machine byte order:
                    // bytes 2-3 maximum, 4-5 event type, 6-7 count. On a little-endian machine, a
                    // value of (3<<48)|(1<<32)|(10<<16) gives count 3, type 1 and maximum 10. A
                    // type other than the current event deactivates the lucky box instead.
                    byte[] boxData = BitConverter.GetBytes(statusInfo.n64Data);
                    int eventType = BitConverter.ToInt16(boxData, 4);
                    int boxCount = BitConverter.ToInt16(boxData, 6);
                    int boxMax = BitConverter.ToInt16(boxData, 2);
                    if (eventType == _LuckEvent.currentEventType)
                    {
                        _LuckEvent.EvtLuck_SetServerID(ServerID, eventType, false);
                        _LuckEvent.EvtUIBtn_SetCount(boxCount, boxMax, 0);
                    }
                    else
                    {
                        _LuckEvent.EvetLuck_Deactive();
                    }
                }
                break;
            case MPSC_R_StatusInfo.Type.eSI_SHOW_LUCKEY_BOX:
                // The lucky-box effect is shown only when n64Data equals the current event type,
                // and hidden otherwise.
                _LuckEvent.EvtLuckEffect_Show(statusInfo.n64Data == _LuckEvent.currentEventType);
                break;
            case MPSC_R_StatusInfo.Type.eSI_LUCKEY_BOX_RESULT:
                {
                    // The upper four bytes hold the result type and the lower four the result
                    // value (little-endian order); both are read as 32-bit integers.
                    byte[] resultData = BitConverter.GetBytes(statusInfo.n64Data);
                    int resultType = BitConverter.ToInt32(resultData, 4);
                    long resultValue = BitConverter.ToInt32(resultData, 0);
                    _LuckEvent.EvtLuckResult_SetResult(resultType, resultValue);
                }
                break;
            case MPSC_R_StatusInfo.Type.eSI_GET_9TH_EVENT_TICKET:
                Get_MiniGame_EventTicekt();
                break;
            case MPSC_R_StatusInfo.Type.eSI_MANUAL_ANTE:
                // A manual ante value replaces lAnte directly.
                lAnte = statusInfo.n64Data;
                break;
            case MPSC_R_StatusInfo.Type.eSI_NO_LOOK_ALLIN:
                _eventBetButtonController.InitToggleNoLookAllIn();
                break;
            case MPSC_R_StatusInfo.Type.eSI_NO_LOOK_ALLIN_ALL_USER:
                _eventBetButtonController.InitToggleNoLookAllIn();
                // Each bit of n64Data flags one seat; for example, 5 (binary 101) marks seats 0
                // and 2 as no-look all-in and every other seat as not.
                for (int seat = 0; seat < _bMaxUser; ++seat)
                {
                    bool isNoLook = (statusInfo.n64Data & (1 << seat)) > 0;
                    _goUserSlot.EvtUser_NoLookAllIn((byte)seat, isNoLook);
                }
                break;
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResChipTableInfo(object packet)
    {
        MPSC_HO_ChipTableInfo pck = packet as MPSC_HO_ChipTableInfo;
        _eventBetButtonController.EvtToggleBtnClear();
        _cardOpenAction.HideScene();

        long sidePot = 0;
        long lTotMoney = pck.n64CurPot[0];
        // With a single board, pots 1 through 8 are shown as one side pot and lTotMoney sums all
        // nine. In the run-it-twice branch the sum loop does not run, so lTotMoney holds pot 0
        // alone.
        if (_eRunItTwice == ME_RunItTwice.NONE)
        {
            for (byte i = 1; i < 9; ++i)
            {
                sidePot += pck.n64CurPot[i];
                lTotMoney += pck.n64CurPot[i];
            }
            _goUserChip.EvtPotMoney(0, pck.n64CurPot[0]);
            _goUserChip.EvtPotMoney(1, sidePot);
            _goUserChip.EvtBetChip_MovePot();
            // At showdown, _isFirstUserRate is set so the next OnWinningRateInfo prints rates at
            // once, bet chips are deleted and the pause is 1 second. Otherwise the pause is 0.5
            // seconds.
            if (_goUserSlot.EvtUser_CheckShowDown(_eRunItTwice))
            {
                _isFirstUserRate = true;
                _goUserChip.EvtBetChip_Delete();
                yield return YieldCache.WaitForSeconds(1f);
            }
            else
            {
                yield return YieldCache.WaitForSeconds(0.5f);
            }
        }
        else
        {
            // In run-it-twice, chips move first, the showdown check and pause follow, and only
            // then are the total and the two run pots set, with a further 0.5 second wait.
            _goUserChip.EvtBetChip_MovePot();
            if (_goUserSlot.EvtUser_CheckShowDown(_eRunItTwice))
            {
                _isFirstUserRate = true;
                _goUserChip.EvtBetChip_Delete();
                yield return YieldCache.WaitForSeconds(1f);
            }
            else
            {
                yield return YieldCache.WaitForSeconds(0.5f);
            }
            _goUserChip.EvtTotMoney_SetMoney(lTotMoney);
            _goUserChip.EvtPotMoney_RunItTwicePotMoney(0, pck.n64CurPot[0]);
            _goUserChip.EvtPotMoney_RunItTwicePotMoney(1, pck.n64CurPot[1]);
            yield return YieldCache.WaitForSeconds(0.5f);
        }
        NetworkLock = false;
    }

    private IEnumerator OnResShowReq(object packet)
    {
        MPSC_HO_ShowReq showReq = packet as MPSC_HO_ShowReq;
        _eventBetButtonController.EvtShowMuck_SetFlag(showReq.dwBtnFlags);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResShowInfo(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResStageEndReq(object packet)
    {
        // The stage-end request is answered only while _isStageEndCondition is true. Stage clear
        // turns it on; OnMoreChipsInfo turns it off while a rebuy popup is pending.
        if (_isStageEndCondition)
        {
            yield return YieldCache.WaitForSeconds(2f);
            uint stageNo = _eventBetButtonController.StageNo;
            SendPacketManager.Send_MPCS_StageEndRes(ServerID, stageNo);
            if (_gameSceneManager.gameUI.obj_ChangeTable.activeInHierarchy)
            {
                // With the change-table panel open, a pending table change, no reconnect in
                // progress and the local seat holding cards, the connection to this server is also
                // closed.
                bool isOwnCard = _goUserSlot.EvtUser_IsOwnCard((byte)_bMySeat);
                if (GameManager.Instance.isOnChangeTable && !ReconnectBase.isReconnecting && isOwnCard)
                    SendPacketManager.Send_MPBT_ConnectClose(ServerID);
            }
            // Resetting the winner seat lets the next hand's first pot play its hand animation
            // even if the same seat wins again.
            _iWinnerSeat = -1;
        }
        NetworkLock = false;
    }

    private IEnumerator OnResMuckCardInfo(object packet)
    {
        MPSC_HO_MuckCardInfo muckInfo = packet as MPSC_HO_MuckCardInfo;
        if (muckInfo != null && muckInfo.rPCardInfo != null)
        {
            // Mucked cards are recorded only for seats below _bMaxUser; extra entries in the
            // packet are ignored.
            for (int seat = 0; seat < muckInfo.rPCardInfo.Length; ++seat)
            {
                if (seat < _bMaxUser)
                    HandHistoryData.currentHandHistoryData.SetPCard(seat, muckInfo.rPCardInfo[seat].bCard);
            }
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResResultUserInfo(object packet)
    {
        MPCS_HO_ResultUsersInfo resultUsers = packet as MPCS_HO_ResultUsersInfo;
        _goUserSlot.EvtUser_ResultUserInfo(resultUsers);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResRankingInfo(object packetData)
    {
        MPSC_RankingInfo rankingInfo = packetData as MPSC_RankingInfo;
        // Updates the ranking widget only while its panel is active, through the first child
        // prefab instance.
        if (_gameSceneManager.gameUI.obj_RoyalHoldemPlayRanking.activeInHierarchy)
        {
            _gameSceneManager.gameUI.obj_RoyalHoldemPlayRanking.GetComponent<ChildPrefabSystem>().listChildPrefabModel[0].prefabInstance
                .GetComponent<RoyalHoldemPlayRanking>().SetUI(rankingInfo.nRankingNo, rankingInfo.n64WinPoint);
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResLeagueRankingInfo(object packetData)
    {
        MPSC_LeagueRankingInfo rankingInfo = packetData as MPSC_LeagueRankingInfo;
        ObserverLeagueRanking.Instance.OnMPSCLeagueRankingInfo(rankingInfo);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResHandsInfo(object packet)
    {
        MPSC_HO_HandsInfo handsInfo = packet as MPSC_HO_HandsInfo;
        // The packet is stored in the current slot and the index advances. In a run-it-twice hand
        // the first packet fills slot 0 and the second fills slot 1.
        g_tmpHandsInfo[g_iHandInfoIdx] = handsInfo;
        for (byte seat = 0; seat < _bMaxUser; ++seat)
        {
            // A seat with bEnableHi set but a rank of 0 is given rank 2, so OnResPotInfo's winner
            // check (rank above 0) and best-hand comparison see a rank.
            if (handsInfo.rCardHand[seat].bEnableHi > 0 && handsInfo.rCardHand[seat].dwPKHandHi == 0)
                handsInfo.rCardHand[seat].dwPKHandHi = 2u;
            // History entries from slot 1 are flagged as belonging to the second board.
            HandHistoryData.currentHandHistoryData.SetJokbo(seat, handsInfo.rCardHand[seat].dwPKHandHi, handsInfo.rCardHand[seat].bCardHi, 1 == g_iHandInfoIdx);
        }
        g_iHandInfoIdx++;
        NetworkLock = false;
        yield break;
    }

    //=============================================================================
    // 팟 분배
    //=============================================================================
    private IEnumerator OnResPotInfo(object packet)
    {
        // Settles one pot. It records history money type and results, collects winners into
        // _listKnockedOut, saves the local best hand, plays the hand animation, highlights winning
        // cards, moves chips, and picks the local player's community button.
        MPSC_HO_PotInfo potInfo = packet as MPSC_HO_PotInfo;
        uint bestHand = 0;
        int bestSeat = -1;
        bool hasHand = false;

        // The dealer claps once for pots of an all-in battle.
        if (_goUserSlot._isAllinBattle)
            _Dealer.SetOnceSpineDealerAnimation("clapping", 1.5f);
        _goTableCard.EvtTableCard_ResetEdge();

        // History money type: tournament kinds, or BITGAMEKIND with 16, use tournament money. Gold
        // kinds use gold. A small blind outside the seed-money section also uses gold, and the
        // rest use default money.
        if (Define.BITGAMETOURNA(bGameKind) || Define.BITGAMEKIND(bGameKind, 16u))
            HandHistoryData.eMoneyType = Define.eMoneyType.MONEY_TOURNA;
        else if (Define.IS_GAMEKIND_GOLD(bGameKind, lSBlind))
            HandHistoryData.eMoneyType = Define.eMoneyType.MONEY_GOLD;
        else if (!DataHelper.Instance().FindOrCreateNew<TableOptions>().IsSeedMoneySection(lSBlind))
            HandHistoryData.eMoneyType = Define.eMoneyType.MONEY_GOLD;
        else
            HandHistoryData.eMoneyType = Define.eMoneyType.MONEY_DEFAULT;
        // Called once per pot, so the history total grows by each pot in turn.
        HandHistoryData.currentHandHistoryData.lTotalPot += potInfo.n64PotMoney;

        // The stored hands-info slot is picked by pot index in run-it-twice and is slot 0
        // otherwise. isSecondBoard is true only for pot 1 of a run-it-twice hand.
        bool isRunItTwice = (_eRunItTwice != ME_RunItTwice.NONE);
        MPSC_HO_HandsInfo handsInfo = isRunItTwice ? g_tmpHandsInfo[potInfo.bPotIndex] : g_tmpHandsInfo[0];
        bool isSecondBoard = isRunItTwice && 1 == potInfo.bPotIndex;

        for (byte seat = 0; seat < _bMaxUser; ++seat)
        {
            _goUserSlot.EvtUserCard_ResetEdge(seat);
            // hasHand becomes true when any seat has a Hi hand enabled; it gates the hand
            // animation and the card highlight below.
            if (handsInfo.rCardHand[seat].bEnableHi > 0)
                hasHand = true;

            // Seats receiving money from this pot get the payout display, a WIN result and the
            // collected amount in history for this board.
            if (potInfo.n64ReturnHi[seat] > 0)
            {
                _goUserSlot.EvtUser_ReturnMoney(seat, potInfo.n64ReturnHi[seat]);
                HandHistoryData.currentHandHistoryData.SetUserInfo(seat, _goUserSlot.EvtUser_Name(seat), _goUserSlot.EvtUser_Usn(seat));
                HandHistoryData.currentHandHistoryData.SetResult(seat, HandHistoryUserInfo.E_Result.WIN, isSecondBoard);
                HandHistoryData.currentHandHistoryData.SetUserCollected(seat, potInfo.n64ReturnHi[seat], isSecondBoard);

                // 나를 탈락시킨 유저 기록
                string userName = _goUserSlot.EvtUser_Name(seat).Trim();
                // Each winner's user number is added to _listKnockedOut once; a linear search
                // skips users already listed from earlier pots. OnPrizeInfo3 later hands this list
                // to the result popup.
                bool isNewUser = true;
                foreach (sTournaResultUser user in _listKnockedOut)
                {
                    if (user.usn == _goUserSlot.EvtUser_Usn(seat))
                        isNewUser = false;
                }
                if (isNewUser)
                    _listKnockedOut.Add(new sTournaResultUser(_goUserSlot.EvtUser_Usn(seat), userName));

                // Using <= means equal ranks go to the later seat; for example, seats 2 and 5 with
                // the same rank give bestSeat 5. If no seat receives money, bestSeat stays -1.
                if (bestHand <= handsInfo.rCardHand[seat].dwPKHandHi)
                {
                    bestHand = handsInfo.rCardHand[seat].dwPKHandHi;
                    bestSeat = seat;
                }

                // In run-it-twice every receiving seat is marked winner on row 0 or 1 by pot
                // index. With a single board, only receiving seats whose rank is above 0 are
                // marked.
                if (isRunItTwice)
                {
                    if (potInfo.bPotIndex == 0)
                        _goUserSlot.EvtUser_SetWinner(seat, 0);
                    else
                        _goUserSlot.EvtUser_SetWinner(seat, 1);
                }
                else if (handsInfo.rCardHand[seat].dwPKHandHi > 0)
                {
                    _goUserSlot.EvtUser_SetWinner(seat, 0);
                }

                // 베스트 핸드 저장
                if (bMySeat == seat)
                {
                    // Rebuilds the local five best cards from the bCardHi indexes. Indexes 0 and 1
                    // are the hole cards, and higher indexes select board card index minus 2 on
                    // this pot's board. For example, {0,1,2,3,4} gives both hole cards plus the
                    // first three board cards.
                    List<byte> bestCards = new List<byte>();
                    for (int i = 0; i < 5; ++i)
                    {
                        int cardIdx = handsInfo.rCardHand[bMySeat].bCardHi[i];
                        byte card;
                        if (cardIdx < 2)
                        {
                            card = _CardInfo.bUserCard[bMySeat, cardIdx];
                        }
                        else
                        {
                            byte[] board = isSecondBoard ? _CardInfo.bTableCardTwice : _CardInfo.bTableCard;
                            card = board[cardIdx - 2];
                        }
                        bestCards.Add(card);
                    }

                    byte gameKind = bGameKind;
                    uint handRank = handsInfo.rCardHand[seat].dwPKHandHi;
                    // The hand is saved locally and sent to the server only when IsBestHand
                    // accepts it, formatted as "rank|c0,c1,c2,c3,c4".
                    if (GameManager.Instance.IsBestHand(_isGoldRoom, gameKind, handRank, bestCards, ServerID, eHCP.eHCP_BACK))
                    {
                        GameManager.Instance.SaveBestHand(_isGoldRoom, gameKind, handRank, bestCards, eHCP.eHCP_BACK);
                        string bestHandInfo = string.Format("{0}|{1},{2},{3},{4},{5}", handRank, bestCards[0], bestCards[1], bestCards[2], bestCards[3], bestCards[4]);
                        AssignManager.Instance.APISetBestHand(_isGoldRoom, gameKind, bestHandInfo);
                    }
                    // For game kind 101 the hand is also cached through SaveBestHandCached,
                    // whether or not it beat the stored best.
                    if (bGameKind == 101)
                        GameManager.Instance.SaveBestHandCached(handRank, bestCards);
                }
            }
            else
            {
                // Seats receiving nothing from this pot go through the deduct-return call. Those
                // still holding cards get LOSE only when no result is set for this board, so an
                // earlier FOLD or WIN is kept.
                _goUserSlot.EvtUser_ReturnDeductMoney(seat);
                if (_goUserSlot.EvtUser_IsOwnCard(seat))
                {
                    HandHistoryData.currentHandHistoryData.SetUserInfo(seat, _goUserSlot.EvtUser_Name(seat), _goUserSlot.EvtUser_Usn(seat));
                    if (HandHistoryUserInfo.E_Result.NONE == HandHistoryData.currentHandHistoryData.Get_Result(seat, isSecondBoard))
                        HandHistoryData.currentHandHistoryData.SetResult(seat, HandHistoryUserInfo.E_Result.LOSE, isSecondBoard);
                }
            }
        }

        // Hand labels for this pot are printed after the winner marks are set.
        PrintMPSC_HandInfo(potInfo.bPotIndex);

        if (hasHand)
        {
            // With a single board, the animation plays only when the best seat differs from the
            // last animated one, so side pots won by the same seat do not replay it. In
            // run-it-twice each pot plays it.
            if (_eRunItTwice == ME_RunItTwice.NONE)
            {
                if (bestSeat != _iWinnerSeat)
                {
                    _iWinnerSeat = bestSeat;
                    _jokboAnimCon.PlayAnimation(bestHand);
                }
            }
            else
            {
                _jokboAnimCon.PlayAnimation(bestHand);
            }
        }

        // 승리 카드 강조
        if ((potInfo.bPotIndex == 0 || _eRunItTwice != ME_RunItTwice.NONE) && hasHand)
        {
            // On the first pot, or any pot in run-it-twice, all seat cards and board cards are
            // darkened first so that only the winners' cards stand out.
            for (int seat = 0; seat < _bMaxUser; ++seat)
                _goUserSlot.EvtUserCard_SetDark((byte)seat);
            _goTableCard.EvtTableCard_SetDarkAll();

            for (int seat = 0; seat < _bMaxUser; ++seat)
            {
                if (potInfo.n64ReturnHi[seat] <= 0)
                    continue;

                for (byte i = 0; i < 5; ++i)
                {
                    byte cardIdx = handsInfo.rCardHand[seat].bCardHi[i];
                    // Board indexes map to table-card slots by subtracting 2, after adding 5 for
                    // the second board. Index 4 therefore edges slot 2 on the first board and slot
                    // 7 on the second. Indexes 0 and 1 edge the seat's own card and clear its dark
                    // box.
                    if (cardIdx > 1)
                    {
                        if (_eRunItTwice != ME_RunItTwice.NONE && potInfo.bPotIndex == 1)
                            cardIdx += 5;
                        cardIdx -= 2;
                        _goTableCard.EvtTableCard_SetWinnerEdge(cardIdx);
                    }
                    else
                    {
                        _goUserSlot.EvtUser_CleanDarkBox((byte)seat);
                        _goUserSlot.EvtUserCard_SetEdge((byte)seat, cardIdx);
                    }
                }
            }
        }

        AudioManager.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_WINNER, 0, 0f);
        // Moves this pot's chips to the seats listed in n64ReturnHi.
        _goUserChip.EvtPotMoney_MoveToWinner(potInfo.bPotIndex, potInfo.n64PotMoney, potInfo.n64ReturnHi);
        // The win snow effect is removed, then added back only when the local seat holds the best
        // hand of this pot.
        PopupManager.Instance.SnowEffect_DelBit(Define.eSNOW_EFFECT.EFFECT_WIN);

        if (_bMySeat >= 0)
        {
            if (bestSeat == _bMySeat)
                PopupManager.Instance.SnowEffect_AddBit(Define.eSNOW_EFFECT.EFFECT_WIN);

            bool isFold = _goUserSlot.EvtUserCard_GetFold((byte)bMySeat);
            bool isPlaying = _goUserSlot.EvtUser_IsPlayingMask((byte)bMySeat);
            bool isOwnCard = _goUserSlot.EvtUser_IsOwnCard((byte)_bMySeat);
            // Money returned to the local seat is added to _lMyTotalReturnMoney, which
            // OnResResultInfo reads to count the hand as won.
            if (potInfo.n64ReturnHi[_bMySeat] > 0)
            {
                _lMyTotalReturnMoney += potInfo.n64ReturnHi[_bMySeat];
                if (!isFold && isPlaying && isOwnCard)
                {
                    bool isOthersFold = _goUserSlot.EvtUser_CheckAnotherUserFold((byte)_bMySeat);
                    // A local winner still playing with cards shows "7" for a rank of 32 or more,
                    // "5" when every other player folded, and "6" otherwise.
                    if (handsInfo.rCardHand[bMySeat].dwPKHandHi >= 32)
                        _goUserSlot.EvtUser_CommunityButton("7", (byte)bMySeat);
                    else if (isOthersFold)
                        _goUserSlot.EvtUser_CommunityButton("5", (byte)bMySeat);
                    else
                        _goUserSlot.EvtUser_CommunityButton("6", (byte)bMySeat);
                }
            }
            else if (!isFold && isPlaying && isOwnCard)
            {
                // A local loser still playing with cards shows "4" for a rank of 32 or more and
                // "3" otherwise.
                if (handsInfo.rCardHand[bMySeat].dwPKHandHi >= 32)
                    _goUserSlot.EvtUser_CommunityButton("4", (byte)bMySeat);
                else
                    _goUserSlot.EvtUser_CommunityButton("3", (byte)bMySeat);
            }
        }

        yield return YieldCache.WaitForSeconds(0.7f);
        NetworkLock = false;
    }

    private IEnumerator OnResCardHandInfo(object packet)
    {
        MPSC_HO_CardHandInfo cardHandInfo = packet as MPSC_HO_CardHandInfo;
        // NetworkLock is cleared first, so the early exit below still releases it.
        NetworkLock = false;
        if (cardHandInfo.cSeat == bMySeat)
        {
            temp_MPSC_CardHandInfo = cardHandInfo;
            // The local packet is stored for the board handlers in every case. When its first two
            // card indexes are both 0, the history is not updated.
            if (cardHandInfo.rCardHand.bCardHi[0] == 0 && cardHandInfo.rCardHand.bCardHi[1] == 0)
                yield break;
            HandHistoryData.currentHandHistoryData.SetJokbo(cardHandInfo.cSeat, cardHandInfo.rCardHand.dwPKHandHi, cardHandInfo.rCardHand.bCardHi, _eRunItTwice == ME_RunItTwice.SECOND_TIME);
        }
        else
        {
            HandHistoryData.currentHandHistoryData.SetJokbo(cardHandInfo.cSeat, cardHandInfo.rCardHand.dwPKHandHi, null, _eRunItTwice == ME_RunItTwice.SECOND_TIME);
        }
    }

    private IEnumerator OnResCheckOptionInfo(object packet)
    {
        MPBT_HO_CheckOptionInfo checkInfo = packet as MPBT_HO_CheckOptionInfo;
        // For the local seat, type 0 sets the wait-for-big-blind check, and type 2 sets the
        // sit-out-next-hand check on both the buttons and the seat.
        if (checkInfo.cSeat == bMySeat)
        {
            if (checkInfo.bType == 0)
                _eventBetButtonController.EvtWaitBB_Check(checkInfo.bCheck != 0);
            if (2 == checkInfo.bType)
            {
                _eventBetButtonController.EvtNextHand_Check(checkInfo.bCheck > 0);
                _goUserSlot.EvtUser_SitoutNextHandCheck((byte)checkInfo.cSeat, checkInfo.bCheck > 0);
            }
        }
        // Unchecking type 2 resets the icon of the named seat, whether or not it is the local one.
        if (2 == checkInfo.bType && checkInfo.bCheck == 0)
            _goUserSlot.EvtUser_SetIconIndex((byte)checkInfo.cSeat, 0);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnBuyinInfo(object packet)
    {
        MPSC_BuyinInfo buyinInfo = packet as MPSC_BuyinInfo;
        if (bMySeat == buyinInfo.cSeat)
        {
            AudioManager.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0f);
            // Opens the buy-in popup only for the local seat, with gold money in gold rooms and
            // default money otherwise.
            BuyinPopup popup = PopupManager.Instance.CreatePopup<BuyinPopup>(PopupManager.Popup_Type.INGAME_BUYIN_POPUP, PopupManager.Popup_ActionType.ScaleAction);
            if (null != popup)
                popup.Init(ServerID, buyinInfo, bGameKind, lSBlind, isGoldRoom ? Define.eMoneyType.MONEY_GOLD : Define.eMoneyType.MONEY_DEFAULT, _bGameOption);
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResUserDetailProfile(object packetData)
    {
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnStatusInfo(object packet)
    {
        MPSC_StatusInfo statusInfo = packet as MPSC_StatusInfo;
        Debug.Log("MPSC_StatusInfo bType:" + statusInfo.bType + " n64Data:" + statusInfo.n64Data);
        // bType 2 starts the first run of run-it-twice. Seats, pot display and board cards switch
        // to the two-board layout for the current table state; every other type is only logged.
        if (statusInfo.bType == 2)
        {
            Debug.Log("------- RIT(First) --------");
            _eRunItTwice = ME_RunItTwice.FIRST_TIME;
            _goUserSlot.OnRunitTwice();
            _goUserChip.EvtTotMoney_RunItTwice(true);
            _goTableCard.SetPositionBoardCard_RunItTwice((FPDefineTableState)_dwTableState);
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnCloseInfo(object packet)
    {
        // Sets the leave-room flag if it is not already set.
        if (!AssignManager.Instance.bTryToLeaveGameRoom)
            AssignManager.Instance.bTryToLeaveGameRoom = true;
        yield break;
    }

    private IEnumerator OnSysMsg(object packet)
    {
        MPBT_SysMsg sysMsg = packet as MPBT_SysMsg;
        // Only type 6 messages are shown, as chat on the sending seat.
        if (sysMsg.bType == 6)
            _goUserSlot.EvtUser_Chat((byte)sysMsg.cSeat, sysMsg.pMsg);
        yield break;
    }

    private IEnumerator OnActivate_150bbCap(object pck)
    {
        bool isDeductChip = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_DEDUCT_CHIP);
        MPSC_Activate_150bbCap capInfo = pck as MPSC_Activate_150bbCap;
        int userNo = capInfo.nUserNo;
        long accountMoney = capInfo.n64Account;
        long playMoney = capInfo.n64PlayMoney;
        long capMoney = capInfo.n64CapMoney;

        // The cap amount is deducted from the slot whose user number matches the packet.
        for (byte seat = 0; seat < _bMaxUser; ++seat)
        {
            if (_goUserSlot.lUser[seat].USN == userNo)
                _goUserSlot.EvtUser_DeductMoney(seat, capMoney);
        }

        if (GlobalData.g_iMyUserNo == userNo)
        {
            GameSceneManager gms = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
            if (!AssignManager.Instance.CheckDummyUserInfo())
                AssignManager.Instance.InitDummyUserInfo(gms.gameUI.GetAnchorTopLeft(), Vector3.down * 32f);
            AssignManager.Instance.OpenDummyDeductChipEffect(accountMoney, playMoney, capMoney);

            Debug.Log("!OpenDummyDeductChipEffect MPSC_Activate_150bbCap bDeductChip :" + isDeductChip.ToString());
            // For the local user, the deduct area gets ten times the packet's cap; for example,
            // capMoney 150 passes 1500.
            _gameSceneManager.gameUI.onDeductArea(capMoney * 10);
            // The deduction help is closed when the deduct-chip option is on or the room is gold.
            // Otherwise the help opens with account, play money and cap each scaled by ten.
            if (isDeductChip || _gameSceneManager.gameUI.GetCurBaseGame().isGoldRoom)
            {
                _gameSceneManager.gameUI.offDeductHelp();
            }
            else
            {
                _gameSceneManager.gameUI.AccountMoney = accountMoney * 10;
                _gameSceneManager.gameUI.PlayMoney = playMoney * 10;
                _gameSceneManager.gameUI.CapMoney = capMoney * 10;
                _gameSceneManager.gameUI.onDeductHelp();
            }
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnSysError(object packet)
    {
        MPBT_SysError sysError = packet as MPBT_SysError;
        if (_bMySeat > -1)
            _goUserSlot.EvtUser_DeactiveCommunityButton((byte)_bMySeat);

        // Error codes not listed here change nothing beyond the community-button deactivation
        // above.
        switch (sysError.dwCode)
        {
            case 8:
                // With code 8, gold tables show the second-currency message and other tables show
                // the money message with a store callback.
                if (Define.IS_GAMEKIND_GOLD(bGameKind, lSBlind))
                    PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SECOND_CURRENCY_INGAME_STR16"), null, 30);
                else
                    PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SYS_ENOUGH_MONEY"), new OnCBEvent(OnPopupStore), 30);
                break;
            case 19:
                Debug.Log("바이인 실패1");
                break;
            case 26:
                CreatePopup_Ok(StringPack.GetString("STRING_SYS_TABLE_CLOSE"), null);
                break;
            case 27:
                CreatePopup_Ok(StringPack.GetString("STRING_SYS_STAND_UP"), null);
                break;
            case 29:
                EvtErrBuyin_MoneyOver();
                _goBuyin.Hide();
                break;
            case 37:
                PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_ACTION_EMOTICON_POPUP"), null, 30);
                break;
            case 39:
                PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("IDS_MONTHLY_ARENA_NOT_EXIST"), null, 30);
                break;
            case 122:
            case 124:
                TournamentController.Instance.bTournamentOver = true;
                break;
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnSysDefinedMsg(object packet)
    {
        MPBT_DefinedMsg definedMsg = packet as MPBT_DefinedMsg;
        _goUserSlot.EvtUser_DefineMsg(definedMsg);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnTransferInfo(object packet)
    {
        // Shows loading, drops the current server connection and marks the game-server link as not
        // ready before connecting elsewhere.
        PopupManager.Instance.AddLoading();
        NetworkManager.instance.SetRequestDisconnect(ServerID);
        ConnectGameInfo.Instance.IsGSConnectReady = false;

        MPSC_TransferInfo transferInfo = packet as MPSC_TransferInfo;
        // The new server entry keeps this table's game kind and takes the server number, four
        // address parts and port from the transfer data; the connect call then uses the transfer's
        // table number.
        MS_GSInfo gsInfo = new MS_GSInfo();
        gsInfo.bSINo = bGameKind;
        gsInfo.bGSNo = transferInfo.trans_data.bGSNo;
        gsInfo.dwServerIp[0] = transferInfo.trans_data.dwIp[0];
        gsInfo.dwServerIp[1] = transferInfo.trans_data.dwIp[1];
        gsInfo.dwServerIp[2] = transferInfo.trans_data.dwIp[2];
        gsInfo.dwServerIp[3] = transferInfo.trans_data.dwIp[3];
        gsInfo.wGSPort = transferInfo.trans_data.wPort;

        ConnectGameInfo.Instance.ConnectGameServerInfo(gsInfo, transferInfo.trans_data.wTableNo, transferInfo.trans_data.bGSNo, gsInfo.bSINo, 0, 1, 0, 0, null);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnBankrupt(object packet)
    {
        MPSC_Bankrupt bankrupt = packet as MPSC_Bankrupt;
        if (bMySeat >= 0)
        {
            for (int seat = 0; seat < 9; ++seat)
            {
                if ((bankrupt.dwBankruptSeatMark & (1u << seat)) > 0 && bMySeat == seat)
                    _goUserSlot.EvtUser_DeactiveCommunityButton((byte)bMySeat);
            }
        }
        NetworkLock = false;
        yield break;
    }

    //=============================================================================
    // 토너먼트
    //=============================================================================
    public void ReEntryUserSay(int __iTournaNo, byte _bUpdateReEntryCount)
    {
        // Adds the re-entry count. When the re-entry and chat counts differ, one of
        // STRING_REENTRY_IN_CHAT1 to STRING_REENTRY_IN_CHAT4 is sent as chat; Random.Range with
        // integer bounds excludes the upper bound 5.
        TournamentController.Instance.Data.AddReEntryCnt(__iTournaNo, _bUpdateReEntryCount);
        if (!TournamentController.Instance.IsEqualReEntryAndReEntryCount(__iTournaNo))
        {
            string chatMsg = StringPack.GetString(string.Format("STRING_REENTRY_IN_CHAT{0}", UnityEngine.Random.Range(1, 5)));
            SendPacketManager.Send_MPBT_SysMsg(GameManager.Instance.ActiveServerID, 1, bMySeat, chatMsg);
        }
        TournamentController.Instance.EqualReEntryAndReEntryChat(__iTournaNo);
    }

    private void OnEvtTournamentController(Tournament.Event_InGame __evt, object __obj)
    {
        Debug.Log("[orb]OnEvtTournamentController Evt:" + __evt + " obj:" + __obj);
        // Only event value 0 is handled. It passes the tournament's gold flag, prize set, total
        // prize, first prize, prize count, ticket and the local rank to the dealer display.
        if ((int)__evt == 0)
        {
            LMSC_TMLobbyInfoRes tournaInfo = __obj as LMSC_TMLobbyInfoRes;
            var controller = TournamentController.Instance;
            var prizeList = controller.Data.GetPrizeList(tournaInfo);
            Debug.Log("[orb]OnEvtTournamentController Rank:" + controller.iMyRank
                + " bGold:" + tournaInfo.t_tour_info.bGold
                + " TotalPrize:" + controller.Data.GetTotalPrize(tournaInfo)
                + " 1stPrize;" + prizeList[0].lPrize
                + " PrizeUserCnt:" + prizeList.Count
                + " iMyRank:" + controller.iMyRank
                + " type:" + tournaInfo.bPrizeSet
                + " ticketName:" + tournaInfo.wszTicketName
                + " ticketPrize:" + tournaInfo.n64PrizePerTicket);
            _Dealer.DealerTouraInfo(tournaInfo.t_tour_info.bGold, tournaInfo.bPrizeSet, controller.Data.GetTotalPrize(tournaInfo), prizeList[0].lPrize, tournaInfo.wszTicketName, tournaInfo.n64PrizePerTicket, prizeList.Count, controller.iMyRank);
        }
    }

    private IEnumerator OnTournamentOption(object packet)
    {
        MPSC_HO_TournamentOption option = packet as MPSC_HO_TournamentOption;
        // Tournament data is found by this server id. When it is missing, the re-entry chat,
        // callbacks and gold setting are skipped, but the rebuy and add-on values below are still
        // stored.
        LMSC_TMLobbyInfoRes tournaInfo = TournamentController.Instance.Data.FindTournaInfoByServerID(ServerID);
        if (tournaInfo != null)
        {
            ReEntryUserSay(tournaInfo.t_tour_info.nTournamentNo, option.bReEntryCount);
            TournamentController.Instance.EnterTournaNo(tournaInfo.t_tour_info.nTournamentNo);
            TournamentController.Instance.EnterInfo.SetRemainOrPassedTime(option.bCurrentState, option.dwRemainOrPassedTime);
            TournamentController.Instance.RegistrationEvent_InGame(new TournamentController.CBTournamnetEvt(OnEvtTournamentController));
            TournamentController.Instance.RegPacketGame_Attach();
            // The gold flag from the tournament data overrides _isGoldRoom, and gold tournaments
            // hide the shop button.
            GameManager.Instance.SetGameGoldMoneyType(tournaInfo.t_tour_info.bGold == 1);
            _isGoldRoom = tournaInfo.t_tour_info.bGold == 1;
            if (_isGoldRoom)
                _gameSceneManager.gameUI.ShowShopButton(false);
            if (option.bReEntryCount > 0)
                TournamentController.Instance.Data.AddReEntryTitle(tournaInfo.t_tour_info.nTournamentNo);
        }
        _gameSceneManager.gameUI.OnOffAnalystic();
        GameManager.Instance.lTournamentRebuyMoney = option.lRequireRebuyMoney;
        GameManager.Instance.lTournamentRebuyChips = option.lRebuyChips;
        GameManager.Instance.lTournamentAddonMoney = option.lRequireAddonMoney;
        GameManager.Instance.lTournamentAddonChips = option.lAddonChips;
        // Clears the cached best hand at tournament option time.
        GameManager.Instance.ClearBestHandCached();

        if (Define.BITGAMEKIND(16u, bGameKind))
        {
            // When BITGAMEKIND with 16 matches, dwRemainOrPassedTime is stored as the table option
            // number and the state drives the side widget. A state of 32 asks the open scene to
            // quit this game.
            LobbyManager.Instance._wGameTableOptionNo = (ushort)option.dwRemainOrPassedTime;
            _SitAndGo.SetState(option.bCurrentState);
            _SitAndGo.SetSitAndGoInfo(ServerID, option.lRequireRebuyMoney, _bMaxUser);
            if (option.bCurrentState == 32)
                SceneManager.Instance.getOpenScene.SendMessage("OnQuitGame", _iServerId, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // Remaining times above 4,000,000,000 are shown as 0; the start time is set only when
            // BITCOMPARE with 2 matches the state.
            uint remainTime = option.dwRemainOrPassedTime > 4000000000u ? 0u : option.dwRemainOrPassedTime;
            if (Define.BITCOMPARE(option.bCurrentState, 2u))
                _goTournamentMsg.SetTournamentStartTime(remainTime);
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnAnteInfo(object packet)
    {
        MPSC_HO_AnteInfo anteInfo = packet as MPSC_HO_AnteInfo;
        long potMoney = 0;
        // Same ante handling as OnResAnteInfo_R, but this loop stops at _bMaxUser instead of
        // walking all nine entries.
        for (sbyte seat = 0; seat < _bMaxUser; ++seat)
        {
            if (anteInfo.n64Ante[seat] > 0)
            {
                _goUserSlot.EvtUser_SetPanMoney(seat, anteInfo.n64Account[seat]);
                _eventBetButtonController.EvtBetData_AddBet((byte)seat, anteInfo.n64Ante[seat]);
                uint btnFlag = (anteInfo.n64Account[seat] == 0) ? 256u : 8388608u;
                _goUserSlot.EvtUser_SetBet(seat, btnFlag);
                _goUserChip.EvtBetChips_SelectInfo((byte)seat, btnFlag, anteInfo.n64Ante[seat]);
                potMoney += anteInfo.n64Ante[seat];
            }
        }
        yield return YieldCache.WaitForSeconds(0.75f);
        if (0 < potMoney)
        {
            _goUserChip.EvtPotMoney(0, potMoney);
            _goUserChip.EvtBetChip_MovePot();
            yield return YieldCache.WaitForSeconds(1f);
        }
        NetworkLock = false;
    }

    private IEnumerator OnTStatusInfo(object packet)
    {
        MPSC_T_StatusInfo statusInfo = packet as MPSC_T_StatusInfo;
        // The tournament controller sees every status type first; the switch then updates this
        // table's widgets.
        MPSC_T_StatusInfo.eType statusType = (MPSC_T_StatusInfo.eType)statusInfo.bType;
        TournamentController.Instance.OnResMPSC_T_StatusInfo(statusType);

        switch (statusType)
        {
            case MPSC_T_StatusInfo.eType.eSI_FINAL_TABLE:
                if (statusInfo.n64Data == 1)
                    _goUserSlot.OnFinal();
                break;
            case MPSC_T_StatusInfo.eType.eSI_HAND_FOR_HAND:
                _goTournamentMsg.SetTableBalancing(statusInfo.n64Data == 1);
                break;
            case MPSC_T_StatusInfo.eType.eSI_TOURNAMENT_STATE:
                if (Define.BITGAMEKIND(16u, bGameKind))
                    _SitAndGo.SetState((byte)statusInfo.n64Data);
                break;
            case MPSC_T_StatusInfo.eType.eSI_REBUYADDON_END:
                _goTournamentPopup.CloseRebuyAddOn();
                _eventBetButtonController._objAddOn.SetActive(false);
                break;
            case MPSC_T_StatusInfo.eType.eSI_FINAL_TABLE_STATE:
                // On reaching the final table, a TweenScale on the camera squashes its Y scale
                // from 1 to 0 over 0.1 seconds and calls AniFinalTableReduction on this object
                // when done. The dealer also switches skin.
                if (statusInfo.n64Data == 1)
                {
                    GameManager.Instance.isTounaFinalTable = true;
                    // A new TweenScale component is added for each such packet.
                    TweenScale tween = _goCamera.AddComponent<TweenScale>();
                    tween.from = new Vector3(1f, 1f, 1f);
                    tween.to = new Vector3(1f, 0f, 1f);
                    tween.duration = 0.1f;
                    tween.eventReceiver = gameObject;
                    tween.callWhenFinished = "AniFinalTableReduction";
                    _Dealer.SetSpineDelaerSkin("dealer_c", true, 1f);
                    _Dealer.isFinalTable = true;
                }
                break;
            case MPSC_T_StatusInfo.eType.eSI_LUCKEY_BOX_COUNT:
                {
                    // Uses the same packing as the table version, plus bytes 0-1 as an extra count
                    // passed third. EvtLuck_SetServerID receives true here instead of false.
                    byte[] boxData = BitConverter.GetBytes(statusInfo.n64Data);
                    int eventType = BitConverter.ToInt16(boxData, 4);
                    int boxCount = BitConverter.ToInt16(boxData, 6);
                    int boxExtra = BitConverter.ToInt16(boxData, 0);
                    int boxMax = BitConverter.ToInt16(boxData, 2);
                    if (eventType == _LuckEvent.currentEventType)
                    {
                        _LuckEvent.EvtLuck_SetServerID(ServerID, eventType, true);
                        _LuckEvent.EvtUIBtn_SetCount(boxCount, boxMax, boxExtra);
                    }
                    else
                    {
                        _LuckEvent.EvetLuck_Deactive();
                    }
                }
                break;
            case MPSC_T_StatusInfo.eType.eSI_SHOW_LUCKEY_BOX:
                _LuckEvent.EvtLuckEffect_Show(statusInfo.n64Data == _LuckEvent.currentEventType);
                break;
            case MPSC_T_StatusInfo.eType.eSI_LUCKEY_BOX_RESULT:
                {
                    byte[] resultData = BitConverter.GetBytes(statusInfo.n64Data);
                    int resultType = BitConverter.ToInt32(resultData, 4);
                    long resultValue = BitConverter.ToInt32(resultData, 0);
                    _LuckEvent.EvtLuckResult_SetResult(resultType, resultValue);
                }
                break;
            case MPSC_T_StatusInfo.eType.eSI_SHOW_CHIP_LEADER:
                Debug.LogWarning(string.Format("[DebugLog.Zed]{0}:{1}/{2}", statusType, statusInfo.n64Data, _bMySeat));
                // The seat in n64Data is cast to byte, so an unseated local player (-1) never
                // matches. The badge is still shown on the named seat.
                if (_bMySeat == (byte)statusInfo.n64Data)
                    _goTournamentMsg.SetTournamentSituationallyMessage(TournamentSituationallyMsgAnimController.E_Animation.CHIP_LEADER, true);
                _goUserSlot.EvtUserTournaBadge_ShowChipLeader((byte)statusInfo.n64Data);
                break;
            case MPSC_T_StatusInfo.eType.eSI_HIDE_CHIP_LEADER:
                Debug.LogWarning(string.Format("[DebugLog.Zed]{0}:{1}", statusType, statusInfo.n64Data));
                if (_bMySeat == (byte)statusInfo.n64Data)
                    _goTournamentMsg.SetTournamentSituationallyMessage(TournamentSituationallyMsgAnimController.E_Animation.CHIP_LEADER, false);
                _goUserSlot.EvtUserTournaBadge_HideChipLeader((byte)statusInfo.n64Data);
                break;
            case MPSC_T_StatusInfo.eType.eSI_SHOW_TABLE_BOSS:
                Debug.LogWarning(string.Format("[DebugLog.Zed]{0}:{1}/{2}", statusType, statusInfo.n64Data, _bMySeat));
                if (_bMySeat == (byte)statusInfo.n64Data)
                    _goTournamentMsg.SetTournamentSituationallyMessage(TournamentSituationallyMsgAnimController.E_Animation.TABLE_BOSS, true);
                _goUserSlot.EvtUserTournaBadge_ShowTableBoss((byte)statusInfo.n64Data);
                break;
            case MPSC_T_StatusInfo.eType.eSI_HIDE_TABLE_BOSS:
                Debug.LogWarning(string.Format("[DebugLog.Zed]{0}:{1}", statusType, statusInfo.n64Data));
                if (_bMySeat == (byte)statusInfo.n64Data)
                    _goTournamentMsg.SetTournamentSituationallyMessage(TournamentSituationallyMsgAnimController.E_Animation.TABLE_BOSS, false);
                _goUserSlot.EvtUserTournaBadge_HideTableBoss((byte)statusInfo.n64Data);
                break;
            case MPSC_T_StatusInfo.eType.eSI_SHOW_TABLE_KILLER:
                Debug.LogWarning(string.Format("[DebugLog.Zed]{0}:{1}/{2}", statusType, statusInfo.n64Data, _bMySeat));
                if (_bMySeat == (byte)statusInfo.n64Data)
                    _goTournamentMsg.SetTournamentSituationallyMessage(TournamentSituationallyMsgAnimController.E_Animation.TABLE_KILLER, true);
                _goUserSlot.EvtUserTournaBadge_ShowTableKiller((byte)statusInfo.n64Data);
                break;
            case MPSC_T_StatusInfo.eType.eSI_HIDE_TABLE_KILLER:
                Debug.LogWarning(string.Format("[DebugLog.Zed]{0}:{1}", statusType, statusInfo.n64Data));
                if (_bMySeat == (byte)statusInfo.n64Data)
                    _goTournamentMsg.SetTournamentSituationallyMessage(TournamentSituationallyMsgAnimController.E_Animation.TABLE_KILLER, false);
                _goUserSlot.EvtUserTournaBadge_HideTableKiller((byte)statusInfo.n64Data);
                break;
            case MPSC_T_StatusInfo.eType.eSI_SHOW_DOUBLE_UP:
                Debug.LogWarning(string.Format("[DebugLog.Zed]{0}:{1}", statusType, statusInfo.n64Data));
                // These messages show for the local player with no seat check.
                _goTournamentMsg.SetTournamentSituationallyMessage(TournamentSituationallyMsgAnimController.E_Animation.DOUBLE_UP, true);
                break;
            case MPSC_T_StatusInfo.eType.eSI_SHOW_BLUFFING:
                Debug.LogWarning(string.Format("[DebugLog.Zed]{0}:{1}", statusType, statusInfo.n64Data));
                _goTournamentMsg.SetTournamentSituationallyMessage(TournamentSituationallyMsgAnimController.E_Animation.BLUFFING, true);
                break;
            case MPSC_T_StatusInfo.eType.eSI_SHOW_NICE_BET:
                Debug.LogWarning(string.Format("[DebugLog.Zed]{0}:{1}", statusType, statusInfo.n64Data));
                _goTournamentMsg.SetTournamentSituationallyMessage(TournamentSituationallyMsgAnimController.E_Animation.NICEBET, true);
                break;
            case MPSC_T_StatusInfo.eType.eSI_WINPRIZE_CONFIRM:
                Debug.LogWarning(string.Format("[DebugLog.Zed]{0}:{1}", statusType, statusInfo.n64Data));
                _goTournamentMsg.SetTournamentSituationallyMessage(TournamentSituationallyMsgAnimController.E_Animation.IN_THEMONEY, true);
                break;
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnTournamentStart(object packet)
    {
        // Hides every tournament message and clears its data as the tournament starts.
        _goTournamentMsg.HideAll();
        _goTournamentMsg.DataHelperClear();
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnBreakTimeInfo(object packet)
    {
        MPSC_BreakTimeInfo breakInfo = packet as MPSC_BreakTimeInfo;
        // With bShowMsg above 0, the same break time goes to the message widget, the tournament
        // popup, the add-on popup and, when a scene manager exists, the centred break-time popup.
        if (breakInfo.bShowMsg > 0)
        {
            _goTournamentMsg.SetBreakTime(breakInfo.dwBreakTime);
            _goTournamentPopup.SetBreakTime(breakInfo.dwBreakTime);
            TournamentAddOnPopup.OnRemainTime(breakInfo.dwBreakTime);
            if (null != _gameSceneManager)
            {
                PopupBreakTime breakPopup = _gameSceneManager.GetPopupBreakTime();
                breakPopup.SetBreakTime(breakInfo.dwBreakTime);
                breakPopup.SetContentsType(PopupBreakTime.CONTENTS_TYPE.CENTER);
            }
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnBreakTimeUIInfoRes(object packet)
    {
        MPSC_BreakTimeUIInfoRes uiInfo = packet as MPSC_BreakTimeUIInfoRes;
        GameManager.Instance.SetBreakTimeUIInfo(uiInfo);
        if (null != _gameSceneManager)
            _gameSceneManager.GetPopupBreakTime().CBBreakTimeUIInfoRes();
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnMemoryRankingRes(object packet)
    {
        MPSC_MemoryRankingRes rankingRes = packet as MPSC_MemoryRankingRes;
        // Bit 1 of bSendAll opens a loading indicator. Bit 16 marks the last part: the ranking
        // popup is refreshed if rows exist, and loading is removed.
        if (Define.BITCOMPARE(rankingRes.bSendAll, 1u))
            PopupManager.Instance.AddLoading();

        Tourna_BreakRankingPopup rankingPopup = PopupManager.Instance.GetSafePopupByType<Tourna_BreakRankingPopup>(PopupManager.Popup_Type.TOURNA_BREAK_RANKING_POPUP);
        // Both bits can be set in one packet, which opens and closes loading at once.
        if (Define.BITCOMPARE(rankingRes.bSendAll, 16u))
        {
            if (null != rankingPopup && rankingRes.wRankingCount != 0)
                rankingPopup.itemUpdate();
            PopupManager.Instance.DeleteLoading();
        }

        if (rankingRes.wRankingCount != 0)
        {
            // Reads the ranking stored under DataHelperMultiple key -999 rather than this packet
            // and looks for the local nickname. When the ranking popup is not open, that entry's
            // game point becomes the break-time best score and the final effect starts.
            MPSC_MemoryRankingRes ranking = DataHelperMultiple.Instance(-999).Find<MPSC_MemoryRankingRes>();
            for (int i = 0; i < ranking.infos.Count; ++i)
            {
                if (ranking.infos[i].osNickName == GlobalData.g_strNickName)
                {
                    if (null == rankingPopup)
                    {
                        GameObject breakTimeObj = GameObject.Find("PopupBreakTime(Clone)");
                        PopupBreakTime.iBestScore = (int)ranking.infos[i].dwGamePoint;
                        if (null != breakTimeObj)
                            breakTimeObj.GetComponent<PopupBreakTime>().startEffectFinal();
                    }
                    break;
                }
            }
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnPrizeInfo3(object packet)
    {
        MPSC_PrizeInfo3 prizeInfo = packet as MPSC_PrizeInfo3;
        // A top-rank seat of -1 or the local seat triggers the result screen.
        if (prizeInfo.cTopRankSeatIdx == -1 || prizeInfo.cTopRankSeatIdx == _bMySeat)
        {
            // Victory cards are the two local hole cards (0 when unseated) followed by the five
            // first-board cards.
            TournamentResultPopup.SetVictoryCard(new byte[] {
                _bMySeat >= 0 ? _CardInfo.bUserCard[_bMySeat, 0] : (byte)0, _bMySeat >= 0 ? _CardInfo.bUserCard[_bMySeat, 1] : (byte)0,
                _CardInfo.bTableCard[0], _CardInfo.bTableCard[1], _CardInfo.bTableCard[2], _CardInfo.bTableCard[3], _CardInfo.bTableCard[4] });
            TournamentResultPopup.SetKnockedMeOut(_listKnockedOut);
            TournamentResultPopup._cbOnClickAgainButton = _SitAndGo.OnResultPopup_OnClickAgain;

            // Ticket type 0 shows the no-reward result, 1 the chip reward and 2 the ticket reward.
            // Any other value shows no popup.
            if (prizeInfo.bTicketType == 0)
                _goTournamentPopup.ShowPopup_ResultPopup_NoneReward(prizeInfo.wRank, bGameKind, prizeInfo.bShowReEntry);
            else if (prizeInfo.bTicketType == 1)
                _goTournamentPopup.ShowPopup_ResultRewardChip(prizeInfo.wRank, prizeInfo.n64Prize, _isGoldRoom, bGameKind, prizeInfo.bShowReEntry);
            else if (prizeInfo.bTicketType == 2)
                _goTournamentPopup.ShowPopup_ResultRewardTicket(prizeInfo.wRank, prizeInfo.wssTicketName, bGameKind, prizeInfo.bShowReEntry);

            // Inside the branch the server connection is dropped whatever the ticket type.
            NetworkManager.instance.SetRequestDisconnect(ServerID);
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnLevelInfo(object packet)
    {
        // Requests lobby info before updating the level. OnLobbyInfoRes later calls SetBlindUp
        // with the current blinds set here and the next-level blinds from its own packet.
        SendPacketManager.Send_MPCS_LobbyInfoReq();
        MPSC_LevelInfo levelInfo = packet as MPSC_LevelInfo;
        levelInfo.Log();
        lSBlind = levelInfo.n64SBlind;
        lBBlind = levelInfo.n64BBlind;
        lAnte = levelInfo.n64Ante;
        // wRemainSec becomes the length that the BlindUpTime countdown measures from its start.
        _fLevelupTime = levelInfo.wRemainSec;
        _goTournamentMsg.SetTournaLevelInfo(levelInfo);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnMoreChipsButton(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnMoreChipsInfo(object packet)
    {
        // NetworkLock is cleared before the two-second wait, so other packets are not held up by
        // the rebuy popup delay.
        MPSC_MoreChipsInfo pck = packet as MPSC_MoreChipsInfo;
        NetworkLock = false;
        LMSC_TMLobbyInfoRes tournaInfo = TournamentController.Instance.Data.FindTournaInfoByServerID(ServerID);
        // Currency 0 is used when the tournament is not gold and 1 when it is; tournament data for
        // this server is read here without a null check before PrintLog.
        Define.E_Currency MoneyType = (Define.E_Currency)(tournaInfo.t_tour_info.bGold == 0 ? 0 : 1);
        tournaInfo.PrintLog();

        // Mode 0 is a rebuy offer for the named seat. For the local seat, _isStageEndCondition
        // turns off so OnResStageEndReq skips its reply, and the rebuy popup opens after 2
        // seconds.
        if (pck.bMode == 0)
        {
            if (bMySeat == pck.cSeat)
            {
                _isStageEndCondition = false;
                yield return YieldCache.WaitForSeconds(2f);
                TournamentGamePopup.ShowPopup_Rebuy(ServerID, _eventBetButtonController.StageNo, pck.bButton, pck.bWaitTime, MoneyType);
            }
        }
        else
        {
            // Any other mode shows the add-on button and popup; the button hides again when the
            // popup times out or chips are refilled.
            _eventBetButtonController.ShowAddonButton();
            TournamentGamePopup.ShowPopup_AddOn(ServerID, _eventBetButtonController.StageNo, pck.bButton, MoneyType, new TournamentChipRefillBase.OnTimeOut_or_Refilled(_eventBetButtonController.HideAddonButton));
        }
    }

    private IEnumerator OnMoreChipsResult(object packet)
    {
        MPSC_MoreChipsResult result = packet as MPSC_MoreChipsResult;
        // Any seat's successful refill updates its chips and recharge mark; only the local seat
        // sees success or failure popups.
        if (result.bErrorCode == 0)
        {
            _goUserSlot.EvtUser_SetPanMoney(result.cSeat, result.n64Chips);
            _goUserSlot.EvtUser_SetReCharge(result.cSeat);
        }
        if (result.cSeat == bMySeat)
        {
            if (result.bErrorCode == 0)
            {
                // When BITCOMPARE with 4 matches the result button, it is an add-on and the add-on
                // button is hidden. Otherwise it is a rebuy, and both the tournament's and the
                // game's rebuy counts drop by one.
                if (Define.BITCOMPARE(result.bButton, 4u))
                {
                    _goTournamentPopup.ShowPopup_AddOnSuccess();
                    _eventBetButtonController._objAddOn.SetActive(false);
                }
                else
                {
                    LMSC_TMLobbyInfoRes tournaInfo = TournamentController.Instance.Data.FindTournaInfoByServerID(ServerID);
                    // The tournament entry's rebuy count is lowered only when the entry exists;
                    // the game-wide count drops in every case.
                    if (tournaInfo != null)
                        tournaInfo.t_semi_info.bRebuyCount--;
                    GameManager.Instance.bTournamentRebuyCount--;
                    _goTournamentPopup.CloseRebuyAddOn();
                }
            }
            else
            {
                _goTournamentPopup.ShowPopup_AddOnFailure(result.bErrorCode);
            }
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnSemiInfo(object packet)
    {
        MPSC_SemiInfo semiInfo = packet as MPSC_SemiInfo;
        _goTournamentPopup.OnResMPSC_SemiInfo(semiInfo);
        yield break;
    }

    private IEnumerator OnLobbyInfoRes(object packet)
    {
        MPSC_LobbyInfoRes lobbyInfo = packet as MPSC_LobbyInfoRes;
        // Current blinds come from this table's fields and next blinds from the packet; all-zero
        // next values mark the last level in SetBlindUp.
        SetBlindUp(lSBlind, lBBlind, lAnte, lobbyInfo.n64SBlind, lobbyInfo.n64BBlind, lobbyInfo.n64Ante);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnTimeBankUseReq(object packet)
    {
        MPSC_TimeBankUseReq useReq = packet as MPSC_TimeBankUseReq;
        // The reserved time and bank time go to the bet buttons, and the time is shown on the
        // local seat.
        _eventBetButtonController.EvtTimeBank_UseReq(useReq.bReserved, useReq.bTime);
        _goUserSlot.EvtUser_TimeBankUseInfo(bMySeat, useReq.bTime);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnTimeBankUseInfo(object packet)
    {
        MPSC_TimeBankUseInfo useInfo = packet as MPSC_TimeBankUseInfo;
        if (bMySeat == useInfo.cSeat)
            _eventBetButtonController.EvtTimeBank_Info(useInfo.bReserved, useInfo.bTime);
        _goUserSlot.EvtUser_TimeBankUseInfo(useInfo.cSeat, useInfo.bTime);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnWinningRateInfo(object packet)
    {
        // The packet is always stored, but it is printed at once only when OnResChipTableInfo
        // marked a showdown. Later prints come through PrintMPSC_CardHandInfo after board cards.
        temp_MPSC_WinningRateInfo = packet as MPSC_HO_WinningRateInfo;
        if (_isFirstUserRate)
        {
            PrintMPSC_WinningRateInfo();
            _isFirstUserRate = false;
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnSelectShowPCardInfo(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnDailyQuestInfo(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnTeamProEventNotice(object packet)
    {
        LMSC_TeamProEventNotice notice = packet as LMSC_TeamProEventNotice;
        // The guarantee is scaled by 1000, so 500 shows as 500000.
        long guarantee = 1000L * notice.dwGuarantee;
        byte noticeTime = 0;
        // Notice type 1 gives 7, type 2 gives 15, and any other type 0 as the time argument of the
        // message.
        if (1 == notice.bTimeNoticeType)
            noticeTime = 7;
        else if (2 == notice.bTimeNoticeType)
            noticeTime = 15;
        string msg = string.Format(StringPack.GetString("STRING_TOURNAMENT_ALARM_MSG2"), notice.strName, GameManager.Instance.ToStringMoney(guarantee, Define.eMoneyType.MONEY_DEFAULT, true, false, true), noticeTime);
        ShowTournaAlarm(notice.nTournamentNo, msg);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnTeamProAllinNotice(object packet)
    {
        LMSC_TeamProAllinNotice notice = packet as LMSC_TeamProAllinNotice;
        // Tournament number 0 is passed for all-in notices.
        string msg = string.Format(StringPack.GetString("STRING_TOURNAMENT_ALARM_MSG3"), notice.strMsg, notice.strName);
        ShowTournaAlarm(0, msg);
        NetworkLock = false;
        yield break;
    }

    //=============================================================================
    // 먼슬리 아레나
    //=============================================================================
    private IEnumerator OnMonthlyArenaDailyRankingRes(object packet)
    {
        MPSC_MonthlyArenaDailyRankingRes rankingRes = packet as MPSC_MonthlyArenaDailyRankingRes;
        // The ranking observer gets the packet first; a DailyRanking wrapper then supplies
        // TotalPrize for the prize-pool display.
        MonthlyArena.ObserverParam.Ingame_DailyRanking.Instance.Execute(rankingRes);
        // The wrapper is built only to read its TotalPrize from the packet data.
        MonthlyArena.InGame.DailyRanking dailyRanking = new MonthlyArena.InGame.DailyRanking();
        dailyRanking.PackData = rankingRes;
        _gameSceneManager.gameUI._arenaUI_UserInfo.Set_Rank(rankingRes.nMyDailyRanking);
        _gameSceneManager.gameUI._arenaUI_UserInfo.Set_Point(rankingRes.n64MyDailyWinPoint);
        _gameSceneManager.gameUI._arenaUI_DefInfo.Set_PrizePool(dailyRanking.TotalPrize);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnMonthlyArenaDailyPrizeInfo(object packet)
    {
        // Rank, points and prize pool come straight from the packet.
        MPSC_MonthlyArenaDailyPrizeInfo prizeInfo = packet as MPSC_MonthlyArenaDailyPrizeInfo;
        _gameSceneManager.gameUI._arenaUI_UserInfo.Set_Rank(prizeInfo.nRankingNo);
        _gameSceneManager.gameUI._arenaUI_UserInfo.Set_Point(prizeInfo.n64WinPoint);
        _gameSceneManager.gameUI._arenaUI_DefInfo.Set_PrizePool(prizeInfo.n64TotalPrize);
        // An open rank-list popup re-requests the daily ranking for this server.
        Arena_Popup_RankList rankList = PopupManager.Instance.GetSafePopupByType<Arena_Popup_RankList>(PopupManager.Popup_Type.MONTHLY_ARENA_RANKLIST);
        if (null != rankList)
            rankList.Req_MonthlyArenaDailyRankingReq(ServerID);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnDealerTip(object packet)
    {
        MPSC_DealerTipRes tipRes = packet as MPSC_DealerTipRes;
        // Updates the dealer-tip chip display for the seat that tipped.
        _goUserChip.updateDealerChip((byte)tipRes.cSeat);
        NetworkLock = false;
        yield break;
    }
}
