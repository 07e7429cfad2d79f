/*
 * Runs the client side of an Omaha table. InitHandlerTable maps each incoming packet type to a
 * coroutine handler. Each handler updates the seat, chip, board-card and bet-button views, the
 * hand-history record and the shared _CardInfo card store, and most of them end by clearing
 * NetworkLock. Three fields cache packets that later packets read: g_tmpHandsInfo from
 * OnResHandsInfo, temp_MPSC_CardHandInfo and temp_MPSC_WinningRateInfo. This lets board-card and
 * pot handlers print hand ranks after the data has arrived, and OnResStageClear empties the caches
 * between hands. The bMySeat and lBBlind setters push each new value into the slot, chip and
 * bet-button controllers, so every assignment to them has side effects.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using CommonPacket;


using System.Collections;

public class OmahaGame : BaseGame
{

    // print hand card
    private MPSC_OH_HandsInfo g_tmpHandsInfo; // save the last result of hand history
    /// <summary>
    /// Holds the last card-hand packet for this client's own seat. Only OnResCardHandInfo sets it,
    /// and only when the packet's seat matches bMySeat. The flop, turn and river handlers read it
    /// for the observer rank text, and PrintMPSC_CardHandInfo reads it. OnResStageClear sets it
    /// back to null.
    /// </summary>
    private MPSC_OH_CardHandInfo temp_MPSC_CardHandInfo;
    /// <summary>
    /// Holds the latest winning-rate packet from OnWinningRateInfo. While it is non-null,
    /// PrintMPSC_CardHandInfo prints rates and ranks for every showdown seat instead of the single
    /// own-seat rank. OnResStageClear sets it back to null.
    /// </summary>
    private MPSC_OH_WinningRateInfo temp_MPSC_WinningRateInfo;
    /// <summary>
    /// Shows the high-hand name for every seat that still holds cards, using the ranks and best
    /// cards cached in g_tmpHandsInfo, so OnResHandsInfo must have run before OnResPotInfo calls
    /// this. For the own seat it also compares the made hand against the stored best hand, then
    /// saves it and uploads it when it is better.
    /// </summary>
    private void PrintMPSC_HandInfo(int __iPotIdx)
    {
        MPSC_OH_HandsInfo hi = this.g_tmpHandsInfo;
        // Walks every seat index from 0 to _bMaxUser - 1. Seats without cards are skipped by the
        // ownership check below.
        for (byte i = 0; i < _bMaxUser; i++)
        {
            if (_goUserSlot.EvtUser_IsOwnCard(i))
            {
                // 팟 정보(26)을 받기 전에 족보 정보(27)가 먼저 나온 상황으로 손패로 즉시 판단해 지렸음.
                if (IsValidHandCardHi(hi.rCardHand[i].bCardHi))
                {
                    // The cached hi cards are not usable here, so the seat's label falls back to
                    // the two-of-four preflop evaluation of its stored hole cards.
                    this.PrintHand_Preflop((sbyte)i);
                }
                else
                {
                    // The third argument is 0 here, while the run-it-twice second-run paths in
                    // this class pass 1. The result is the card array HandCalculator evaluates for
                    // the kicker text and the ordered best five.
                    byte[] bCards = _CardInfo.GetHICard(i, hi.rCardHand[i].bCardHi, (byte)0);
                    HandCalculator.HandInfo handInfo = ClassSingleton<HandCalculator>.Instance.GetHandInfo(bCards);
                    // The displayed rank is the server's dwPKHandHi. Only the kicker string comes
                    // from the local HandCalculator result.
                    _goUserSlot.EvtUser_JokboHi(i, hi.rCardHand[i].dwPKHandHi, handInfo.strKicker);
                    // The best-hand bookkeeping below runs only for this client's own seat.
                    if (bMySeat == i)
                    {
                        var arrHand = new System.Collections.Generic.List<Byte>();
                        // Reads exactly five entries of handInfo.arrHiCard in order, so the saved
                        // hand always has five card values.
                        int nMaxCard = 5;
                        for (int n = 0; n < nMaxCard; n++)
                        {
                            byte bValue = (byte)handInfo.arrHiCard[n];
                            arrHand.Add(bValue); // Card CardNum
                            Debug.Log("ResPotInfo Seat:" + i + " bCardNum:" + bValue + " HandInfo.bCardHi:" + this.g_tmpHandsInfo.rCardHand[(int)i].bCardHi.ToString());
                        }
                        // Best Hand 저장
                        GameSceneManager gameScene = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
                        // Read once so that the IsBestHand check and the save/upload calls below
                        // use the same game kind.
                        byte eGameKind = bGameKind;

                        // IsBestHand receives the rank, the five cards, the server and eHCP_BACK.
                        // Only a true result leads to the local save and the API upload.
                        bool bSaveLog = GameManager.Instance.IsBestHand(_isGoldRoom, eGameKind, this.g_tmpHandsInfo.rCardHand[(int)i].dwPKHandHi, arrHand, ServerID, eHCP.eHCP_BACK);
                        Debug.Log("ResPotInfo BestHand:" + bSaveLog.ToString());
                        if (bSaveLog)
                        {
                            GameManager.Instance.SaveBestHand(_isGoldRoom, eGameKind, this.g_tmpHandsInfo.rCardHand[(int)i].dwPKHandHi, arrHand, eHCP.eHCP_BACK);
                            // Builds "rank|c0,c1,c2,c3,c4"; for example, rank 64 with cards
                            // 10,11,12,13,14 gives "64|10,11,12,13,14".
                            string strBestHand = string.Format("{0}|{1},{2},{3},{4},{5}", this.g_tmpHandsInfo.rCardHand[(int)i].dwPKHandHi, arrHand[0], arrHand[1], arrHand[2], arrHand[3], arrHand[4]);
                            AssignManager.Instance.APISetBestHand(_isGoldRoom, eGameKind, strBestHand);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called after the flop, turn or river delay to refresh rank labels. Rate info, when present,
    /// wins and covers every showdown seat. Otherwise the cached own-seat card-hand packet is
    /// drawn, and nothing happens when neither packet has arrived.
    /// </summary>
    private void PrintMPSC_CardHandInfo()
    {
        // The order matters: PrintMPSC_WinningRateInfo returns true whenever a rate packet is
        // cached, and the single-seat printing is then skipped entirely.
        bool bWinningRateInfo = PrintMPSC_WinningRateInfo();
        if (bWinningRateInfo)
            return;
        if (temp_MPSC_CardHandInfo == null)
            return;
        // On the second run the rank is written to the Lo label and evaluated against board index
        // 1. Otherwise it goes to the Hi label against board index 0.
        if (_eRunItTwice == ME_RunItTwice.SECOND_TIME)
        {
            byte[] bCards = _CardInfo.GetHICard((byte)temp_MPSC_CardHandInfo.cSeat, temp_MPSC_CardHandInfo.rCardHand.bCardHi, (byte)1);
            HandCalculator.HandInfo hInfo2 = ClassSingleton<HandCalculator>.Instance.GetHandInfo(bCards);
            _goUserSlot.EvtUser_JokboLo((byte)temp_MPSC_CardHandInfo.cSeat, temp_MPSC_CardHandInfo.rCardHand.dwPKHandHi, hInfo2.strKicker);
        }
        else
        {
            byte[] bCards = _CardInfo.GetHICard((byte)temp_MPSC_CardHandInfo.cSeat, temp_MPSC_CardHandInfo.rCardHand.bCardHi, (byte)0);
            HandCalculator.HandInfo hInfo = ClassSingleton<HandCalculator>.Instance.GetHandInfo(bCards);
            _goUserSlot.EvtUser_JokboHi((byte)temp_MPSC_CardHandInfo.cSeat, temp_MPSC_CardHandInfo.rCardHand.dwPKHandHi, hInfo.strKicker);
        }
    }

    // print rate
    private bool PrintMPSC_WinningRateInfo()
    {
        // Returning false tells PrintMPSC_CardHandInfo to fall back to the single-seat rank.
        if (this.temp_MPSC_WinningRateInfo == null)
            return false;

        // get max rate
        float fMaxRate = 0;
        // The first pass finds the highest rate so each seat's display can be scaled against the
        // leader. For example, rates 0.6, 0.3 and 0.1 give fMaxRate 0.6. The value starts at 0, so
        // all-zero rates leave it at 0.
        for (int i = 0; i < _bMaxUser; i++)
        {
            if (fMaxRate < this.temp_MPSC_WinningRateInfo.fWinningRate[i])
                fMaxRate = this.temp_MPSC_WinningRateInfo.fWinningRate[i];
        }

        // set rate
        for (int i = 0; i < _bMaxUser; i++)
        {
            // Only seats that the slot controller marks for a showdown effect get a label and a
            // rate.
            if (_goUserSlot.EvtUser_IsShowdownEffect((byte)i))
            {
                // 프리플랍 핸드 랭킹 판단 - 서버에서는 손패의 경우 넘어오는 정보가 없다.
                if (FPDefineTableState.HO_STATE_BET_FIRST.Equals((FPDefineTableState)_dwTableState))
                {
                    PrintHand_Preflop((sbyte)i);
                }
                else
                {
                    // The board index follows the run-it-twice state, as in
                    // PrintMPSC_CardHandInfo: 1 on the second run, 0 otherwise.
                    byte[] bCards = _CardInfo.GetHICard((byte)i, this.temp_MPSC_WinningRateInfo.rWinnerPos[i].bCardHi, _eRunItTwice == ME_RunItTwice.SECOND_TIME ? (byte)1 : (byte)0);
                    HandCalculator.HandInfo hInfo = ClassSingleton<HandCalculator>.Instance.GetHandInfo(bCards);
                    // The second run writes the Lo label and every other state writes the Hi
                    // label, which keeps the two boards' ranks apart on screen.
                    if (_eRunItTwice != ME_RunItTwice.SECOND_TIME)
                    {
                        _goUserSlot.EvtUser_JokboHi((byte)i, this.temp_MPSC_WinningRateInfo.rWinnerPos[i].dwPKHandHi, hInfo.strKicker);
                    }
                    else
                    {
                        _goUserSlot.EvtUser_JokboLo((byte)i, this.temp_MPSC_WinningRateInfo.rWinnerPos[i].dwPKHandHi, hInfo.strKicker);
                    }
                }
                // Passes this seat's rate, the maximum from the first pass, a fixed 0f and the tie
                // rate.
                _goUserChip.EvtRate_SetRate((byte)i, this.temp_MPSC_WinningRateInfo.fWinningRate[i], fMaxRate, 0f, this.temp_MPSC_WinningRateInfo.fTieRate[i]);
            }
        }
        // Returns true once a rate packet exists, even if no seat qualified for the showdown
        // effect.
        return true;
    }

    /// <summary>
    /// Copies the seat's four stored hole cards from _CardInfo, lets
    /// HandCalculator.Check_FreFlopOmahaHand pick two of them, and evaluates those two alone. The
    /// result depends on OnResTableInfo2, OnResPCardInfo or OnResDealtCardInfo having filled
    /// bUserCard for that seat.
    /// </summary>
    protected override HandCalculator.HandInfo GetOnlyHandCardJokbo(byte __bSeat)
    {
        int[] iCards = new int[4];
        iCards[0] = _CardInfo.bUserCard[__bSeat, 0];
        iCards[1] = _CardInfo.bUserCard[__bSeat, 1];
        iCards[2] = _CardInfo.bUserCard[__bSeat, 2];
        iCards[3] = _CardInfo.bUserCard[__bSeat, 3];
        // Check_FreFlopOmahaHand must return at least two cards, because only indices 0 and 1 are
        // used below.
        byte[] bPlayerCard = ClassSingleton<HandCalculator>.Instance.Check_FreFlopOmahaHand(iCards);
        // Pads the two chosen cards to a five-slot array with zeros, so GetHandInfo is given the
        // same five-slot shape as the postflop path.
        byte[] bCard = { bPlayerCard[0], bPlayerCard[1], 0, 0, 0 };
        return ClassSingleton<HandCalculator>.Instance.GetHandInfo(bCard);
    }

    /// <summary>
    /// Puts a preflop hand label on a seat. A negative seat, such as -1 when this client is not
    /// seated, returns at once.
    /// </summary>
    protected override void PrintHand_Preflop(sbyte __bSeat)
    {
        if (__bSeat < 0)
            return;
        HandCalculator.HandInfo info = GetOnlyHandCardJokbo((byte)__bSeat);
        // Converts HandCalculator's iHand into the ranking number that EvtUser_JokboHi takes.
        uint dwPKHandHi = (uint)GameManager.Instance.Conver_HandResultTo_HandRanking(info.iHand);
        // A converted ranking of 2 is displayed as 0 here. OnResHandsInfo maps 0 to 2 for enabled
        // seats, so the two paths handle these values in opposite directions.
        if (dwPKHandHi == 2u)
            dwPKHandHi = 0u;

        _goUserSlot.EvtUser_JokboHi((byte)__bSeat, dwPKHandHi, info.strKicker);
    }

    public override long lBBlind
    {
        get { return this._lBBlind; }
        // The setter also copies the value into the bet-button controller, so blind changes from
        // OnResTableOption and OnLevelInfo reach it without a separate call.
        set { this._lBBlind = value; _eventBetButtonController.lBBlind = value; }
    }

    /// <summary>
    /// Each assignment, including the self-assignments in OnResSeatInfo and OnResStageInfo, fans
    /// the seat out to the slot, chip and bet controllers. It also refreshes the emoticon,
    /// hand-option, dealer-tip and start-option buttons and sends a muck-option status packet.
    /// </summary>
    public override sbyte bMySeat
    {
        get { return this._bMySeat; }
        set
        {
            // The backing field is written first, so the controllers and the checks below all see
            // the new seat.
            this._bMySeat = value;
            _goUserSlot.bMySeat = value;
            _goUserChip.bMySeat = value;
            _eventBetButtonController.bMySeat = value;

            GameSceneManager gameScene = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();

            // The emoticon button is shown only while this client is seated (seat 0 or higher).
            _gameSceneManager.gameUI.btn_Emoticon.gameObject.SetActive(_bMySeat >= 0);
            _gameSceneManager.gameUI.ActiveHandOptionButton(false);

            // GameObject.Find searches by name, and a missing "texDealer" simply skips the
            // tip-button update.
            GameObject GO_tex_Dealer = GameObject.Find("texDealer");

            // The tip button is touched here only while no tip is pending. OnActiveDealerTip sets
            // Dealer._isDealerTip and OnResSeatInfo clears it.
            if (GO_tex_Dealer != null && !Dealer._isDealerTip)
            {
                Dealer dealer = GO_tex_Dealer.GetComponent<Dealer>();

                // Gold rooms compare the gold balance and other rooms compare the money balance
                // with Dealer._lBBlind. A balance below the big blind passes true to OnoffTipBtn,
                // any other balance passes false.
                if (gameScene.gameUI.GetCurBaseGame().isGoldRoom)
                {
                    if (GlobalData.lAccountGold < Dealer._lBBlind)
                    {
                        dealer.OnoffTipBtn(true);
                    }
                    else
                        dealer.OnoffTipBtn(false);
                }
                else
                {
                    if (GlobalData.lAccountMoney < Dealer._lBBlind)
                    {
                        dealer.OnoffTipBtn(true);
                    }
                    else
                        dealer.OnoffTipBtn(false);
                }
            }

            GameObject GO = GameObject.Find("EventBetButtonController");

            if (GO != null)
            {
                EventBetButtonController eventBetButtonController = GO.GetComponent<EventBetButtonController>();

                // The start options are enabled only while seated, the same seat test used for the
                // emoticon button.
                eventBetButtonController.EnableStartOption(_bMySeat >= 0);
            }

            // -1 marks a client that is not seated. It then loses the community popup and gets
            // OnoffTipBtn(true) without any balance check.
            if (_bMySeat < 0)
            {
                PopupManager.Instance.CloseCommunityPopup();

                GO = GameObject.Find("texDealer");

                if (GO != null)
                {
                    GO.GetComponent<Dealer>().OnoffTipBtn(true);
                }
            }

            // send muck option
            byte enable = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_DEDUCT_CHIP) == true ? (byte)1 : (byte)0;
            // Sends the same type-5 status request as UpdateOption, carrying 1 when the
            // deduct-chip option is on and 0 otherwise.
            SendPacketManager.Send_MPCS_R_StatusReq(this.ServerID, 5, enable, 0/* disable option */);
        }
    }

    /// <summary>
    /// Builds the packet handler table and wires the dealer sprite's click to OnActiveDealerTip
    /// before handing over to BaseGame.Start.
    /// </summary>
    protected override void Start()
    {
        Debug.Log("OmahaGame::Start");

        // InitHandlerTable is called first, so the table exists by the time base.Start runs.
        InitHandlerTable();

        // Every click on the dealer's back sprite goes through OnActiveDealerTip, which does the
        // balance checks and sends the tip request.
        _Dealer._refSprBack.transform.GetComponent<UIButton>().onClick.Add
        (
            new EventDelegate(delegate
            {
                OnActiveDealerTip();
            })
        );
        base.Start();
    }

    /// <summary>
    /// Chooses the table logo by seat count only: 2 seats use the heads-up logo and any other count
    /// uses the Omaha logo. The SINo and blind arguments are ignored.
    /// </summary>
    protected override void SetTableLogoImage(byte __bSINo, long __lSBlind, byte __bMaxUser)
    {
        if (__bMaxUser == 2)
            this._sprLogoGameKind.spriteName = "Table_logo_Headsup";
        else
            this._sprLogoGameKind.spriteName = "Table_logo_Omaha";
        // MakePixelPerfect resizes the sprite to the native size of the newly chosen image.
        this._sprLogoGameKind.MakePixelPerfect();
    }

    /// <summary>
    /// Gold game kinds always use the gold felt, with the plain texture for 6 seats and the dealer
    /// variant otherwise. Every other kind goes through the blind-based tiers in
    /// SetTableTextureImageDefault.
    /// </summary>
    protected override void SetTableTextureImage(byte __bSINo, long __lSBlind, byte __bMaxUser)
    {
        // Define.IS_GAMEKIND_GOLD is decided from the SI number and the small blind.
        if (Define.IS_GAMEKIND_GOLD(__bSINo, __lSBlind))
        {
            if (__bMaxUser == 6)
            {
                _texTable.mainTexture = _refTexTableGold[0];
            }
            else
            {
                _texTable.mainTexture = _refTexTableGold_Dealer[0];
            }
            _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.Gold);
        }
        else
        {
            SetTableTextureImageDefault(__lSBlind, __bMaxUser);
        }
    }

    /// <summary>
    /// Chooses the felt texture and card-open color from the seat count and the small blind.
    /// Heads-up always gets Omaha texture 2 with Omaha01 color. Otherwise blinds above 100000 get
    /// gold, 50000 to 100000 get index 2, 1000 to 49999 get index 1, and anything lower gets index
    /// 0. For example, a blind of 100000 lands in tier 2 and a blind of 999 in tier 0.
    /// </summary>
    protected void SetTableTextureImageDefault(long __lSBlind, byte __bMaxUser)
    {
        // The heads-up branch does not look at the blind at all.
        if (__bMaxUser == 2)
        {
            _texTable.mainTexture = _refTexTableOmaha[2];
            _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.Omaha01);
        }
        else
        {
            if (__lSBlind > 100000)
            {
                // In every tier, 6 seats use the plain texture array and other seat counts use the
                // _Dealer texture array.
                if (__bMaxUser == 6)
                {
                    _texTable.mainTexture = _refTexTableGold[0];
                }
                else
                {
                    _texTable.mainTexture = _refTexTableGold_Dealer[0];
                }
                _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.Gold);
            }
            else if (__lSBlind >= 50000)
            {
                if (__bMaxUser == 6)
                {
                    _texTable.mainTexture = _refTexTableOmaha[2];
                }
                else
                {
                    _texTable.mainTexture = _refTexTableOmaha_Dealer[2];
                }
                _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.Omaha03);
            }
            else if (__lSBlind >= 1000)
            {
                if (__bMaxUser == 6)
                {
                    _texTable.mainTexture = _refTexTableOmaha[1];
                }
                else
                {
                    _texTable.mainTexture = _refTexTableOmaha_Dealer[1];
                }
                _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.Omaha02);
            }
            else
            {
                if (__bMaxUser == 6)
                {
                    _texTable.mainTexture = _refTexTableOmaha[0];
                }
                else
                {
                    _texTable.mainTexture = _refTexTableOmaha_Dealer[0];
                }
                _cardOpenAction.SetTableColor(CardOpenAction.eTableColorBG.Omaha01);
            }
        }
    }

    //테이블 옵션이 변경되었을때 호출된다.
    public override void UpdateOption()
    {
        // Every object tagged "CARD" that has a Card component re-applies the four-color-deck
        // option. Tagged objects without a Card component are skipped.
        foreach (GameObject GO in GameObject.FindGameObjectsWithTag("CARD"))
        {
            Card card = GO.GetComponent<Card>();
            if (card != null)
            {
                card.EventOption4ColorDeck();
            }
        }

        //Muck
        byte enable = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_DEDUCT_CHIP) == true ? (byte)1 : (byte)0;
        // Re-sends the type-5 muck status with the current deduct-chip setting, as the bMySeat
        // setter does.
        SendPacketManager.Send_MPCS_R_StatusReq(this.ServerID, 5, enable, 0/* disable option */);

        GameObject.Find("EventBetButtonController").GetComponent<EventBetButtonController>().EnableStartOption(bMySeat >= 0);

        // DontRequireReceiver lets the message go out even when no script on the player object
        // handles OnOptionChange_HandRank.
        _goUserSlot._objPlayer.SendMessage("OnOptionChange_HandRank", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Adjusts the waiting-list counter by one in either direction and pushes the new count to the
    /// bet-button controller.
    /// </summary>
    public override void AddWaitTotUserCnt(bool isAdd)
    {
        if (isAdd == true)
            _bTotWaitUserCnt++;
        else
            _bTotWaitUserCnt--;

        // A count that has gone negative is reset to 0 before it is shown.
        if (_bTotWaitUserCnt < 0)
            _bTotWaitUserCnt = 0;

        _eventBetButtonController.EvtWaitList_Count(_bTotWaitUserCnt);
    }

    /// <summary>
    /// Shows the waiting-list button only to an unseated client at a full table. Join type 2 or an
    /// existing reservation always hides it.
    /// </summary>
    public override void UpdateUIWaitList()
    {
        Debug.Log("SavenGame::UpdateUIWaitList Reservation:" + Reservation);

        // The join-type and reservation checks return early, so they override the full-table rule
        // below.
        if (_bJoinType == 2)
        {
            _eventBetButtonController.EvtWaitList_Show(false);
            return;
        }

        if (Reservation == true)
        {
            _eventBetButtonController.EvtWaitList_Show(false);
            return;
        }

        // The table counts as full when the slot controller's user count equals _bMaxUser, and the
        // client is unseated when _bMySeat is -1.
        if (_bMaxUser == _goUserSlot.EvtUser_GetUserCnt() && _bMySeat == -1) // full user
        {
            _eventBetButtonController.EvtWaitList_Show(true);
            _eventBetButtonController.EvtWaitList_Count(_bTotWaitUserCnt);
        }
        else
        {
            _eventBetButtonController.EvtWaitList_Show(false);
        }
    }

    /// <summary>
    /// Returns the bet-button controller's current send flags unchanged.
    /// </summary>
    public override uint GetSendBtnFlag()
    {
        return _eventBetButtonController.dwSendBtnFlag;
    }


    /// <summary>
    /// Requests a waiting-list entry for this table with a one-element list holding this game
    /// server number, table number and seat 0, sent with request type 1.
    /// </summary>
    public void OnClickJoinWaitList()
    {
        List<MS_WaitInfo> list = new List<MS_WaitInfo>();
        MS_WaitInfo info = new MS_WaitInfo();
        info.bGSNo = bGSNo;
        info.wTableNo = wTableNo;
        info.cSeat = 0;

        list.Add(info);
        SendPacketManager.Send_LMCS_WaitListReq(1, list);
    }

   
    public void OnActiveDealerTip()
    {
        GameSceneManager gameScene = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();

        // Set before the balance check, so it stays true even on the "No Money" path.
        Dealer._clickDealerTip = true;

        // The gold balance is checked in gold rooms and the money balance elsewhere; both branches
        // then run the same steps.
        if (gameScene.gameUI.GetCurBaseGame().isGoldRoom)
        {
            if (GlobalData.lAccountGold < Dealer._lBBlind)
            {
                GameObject.Find("texDealer").GetComponent<Dealer>().OnoffTipBtn(true);

                _Dealer.SetDealerMsgM("No Money");
                return;
            }
            else
            {
                // _isDealerTip stays true until OnResSeatInfo clears it, and while it is true the
                // bMySeat setter leaves the tip button alone.
                Dealer._isDealerTip = true;
                GameObject.Find("texDealer").GetComponent<Dealer>().OnoffTipBtn(true);

                // Only _iServerId is sent. OnDealerTip later updates the chip for whichever seat
                // the server reports.
                SendPacketManager.Send_MPCS_DealerTipReq(_iServerId);

                if (_eventBetButtonController._objImBack.activeSelf)     // imback이므로 끈다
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
                return;
            }
            else
            {
                Dealer._isDealerTip = true;
                GameObject.Find("texDealer").GetComponent<Dealer>().OnoffTipBtn(true);

                SendPacketManager.Send_MPCS_DealerTipReq(_iServerId);

                if (_eventBetButtonController._objImBack.activeSelf)     // imback이므로 끈다
                {
                    _eventBetButtonController.OnImBackButton();
                }
            }
        }
    }

    // Packet Process ===========================================
    public override void InitHandlerTable()
    {
        // The table is built only once. Later calls keep the existing dictionary, which also
        // avoids duplicate-key exceptions from Dictionary.Add.
        if (_handlerTable == null)
        {
            // Keys are the runtime packet types and values are the coroutine handlers, so each
            // packet class can have exactly one handler here.
            _handlerTable = new Dictionary<Type, PacketHandler>();
            _handlerTable.Add(typeof(LMSC_OperatorMessage), OnResOperatorMessage);
            _handlerTable.Add(typeof(LMSC_TLBasicInfo), OnResTLBasicInfo);
            _handlerTable.Add(typeof(LMSC_Tournament_Notice4), OnResTournamentNotice);
            _handlerTable.Add(typeof(LMSC_TMLobbyInfoRes), OnResTMLobbyInfoRes);
            _handlerTable.Add(typeof(LMSC_TeamProEventNotice), OnTeamProEventNotice);
            _handlerTable.Add(typeof(LMSC_TeamProAllinNotice), OnTeamProAllinNotice);
            _handlerTable.Add(typeof(MPSC_GameStartReq), OnResGameStartReq);
            _handlerTable.Add(typeof(MPSC_StageReady), OnResStageReady);
            _handlerTable.Add(typeof(MPSC_OH_TableOption), OnResTableOption);
            _handlerTable.Add(typeof(MPSC_OH_TableInfo2), OnResTableInfo2);
            _handlerTable.Add(typeof(MPSC_OH_SelectInfo), OnResSelectInfo);
            _handlerTable.Add(typeof(MPSC_OH_PCardInfo), OnResPCardInfo);
            _handlerTable.Add(typeof(MPSC_OH_BCard3Info), OnResBCard3Info);
            _handlerTable.Add(typeof(MPSC_OH_BCard1Info), OnResBCard1Info);
            _handlerTable.Add(typeof(MPSC_SeatInfo), OnResSeatInfo);
            _handlerTable.Add(typeof(MPSC_SeatDown2), OnResSeatDown2);
            _handlerTable.Add(typeof(MPSC_StageClear), OnResStageClear);
            _handlerTable.Add(typeof(MPSC_OH_DealtCardInfo), OnResDealtCardInfo);
            _handlerTable.Add(typeof(MPSC_StageInfo), OnResStageInfo);
            _handlerTable.Add(typeof(MPSC_OH_BlindInfo), OnResBlindInfo);
            _handlerTable.Add(typeof(MPSC_TableState), OnResTableState);
            _handlerTable.Add(typeof(MPSC_TimeInfo), OnResTimeInfo);
            _handlerTable.Add(typeof(MPSC_OH_ResultInfo), OnResResultInfo);
            _handlerTable.Add(typeof(MPSC_OH_SpeedBtnInfo), OnResSpeedBtnInfo);
            _handlerTable.Add(typeof(MPSC_OH_WaitForBB), OnResWaitForBB);
            _handlerTable.Add(typeof(MPSC_ChangeAccount), OnResChangeAccount);
            _handlerTable.Add(typeof(MPSC_AccountCashRes), OnResAccountCashRes);
            _handlerTable.Add(typeof(MPSC_R_StatusInfo), OnResRStatusInfo);
            _handlerTable.Add(typeof(MPSC_OH_ChipTableInfo), OnResChipTableInfo);
            _handlerTable.Add(typeof(MPSC_OH_ShowReq), OnResShowReq);
            _handlerTable.Add(typeof(MPSC_OH_ShowInfo), OnResShowInfo);
            _handlerTable.Add(typeof(MPSC_OH_PotInfo), OnResPotInfo);
            _handlerTable.Add(typeof(MPSC_StageEndReq), OnResStageEndReq);
            _handlerTable.Add(typeof(MPSC_OH_MuckCardInfo), OnResMuckCardInfo);
            _handlerTable.Add(typeof(MPCS_OH_ResultUsersInfo), OnResResultUserInfo);
            _handlerTable.Add(typeof(MPSC_OH_HandsInfo), OnResHandsInfo);
            _handlerTable.Add(typeof(MPSC_OH_SelectReq), OnResSelectReq);
            _handlerTable.Add(typeof(MPSC_OH_CardHandInfo), OnResCardHandInfo);
            _handlerTable.Add(typeof(MPBT_OH_CheckOptionInfo), OnResCheckOptionInfo);
            _handlerTable.Add(typeof(MPSC_OH_ReturnChipInfo), OnResReturnChipInfo);
            _handlerTable.Add(typeof(MPSC_BuyinInfo), OnBuyinInfo);
            _handlerTable.Add(typeof(MPSC_CloseInfo), OnCloseInfo);
            _handlerTable.Add(typeof(MPBT_SysMsg), OnSysMsg);
            _handlerTable.Add(typeof(MPBT_SysError), OnSysError);
            _handlerTable.Add(typeof(MPSC_Activate_150bbCap), OnActivate_150bbCap);
            _handlerTable.Add(typeof(MPBT_DefinedMsg), OnSysDefinedMsg);
            _handlerTable.Add(typeof(MPSC_TransferInfo), OnTransferInfo);
            _handlerTable.Add(typeof(MPSC_Bankrupt), OnBankrupt);
            _handlerTable.Add(typeof(MPSC_OH_WinningRateInfo), OnWinningRateInfo);
            _handlerTable.Add(typeof(MPSC_OH_TournamentOption), OnTournamentOption);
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

            // Two different quest packet types share one handler, which only clears NetworkLock.
            _handlerTable.Add(typeof(LMSC_QuestUpdateInfo), OnDailyQuestInfo);
            _handlerTable.Add(typeof(MPSC_QuestUpdateInfo), OnDailyQuestInfo);

            _handlerTable.Add(typeof(MPSC_LeagueRankingInfo), OnResLeagueRankingInfo);

            _handlerTable.Add(typeof(MPSC_DealerTipRes), OnDealerTip);

            _handlerTable.Add(typeof(MPSC_UserProfileRes), OnResUserDetailProfile);
        }
    }
    
    /// <summary>
    /// Logs the operator message's location, SI number, game kind and text, then clears
    /// NetworkLock. Nothing else changes on screen.
    /// </summary>
    IEnumerator OnResOperatorMessage(object packet)
    {
        LMSC_OperatorMessage Get_LMSC_OperatorMessage = packet as LMSC_OperatorMessage;
        Debug.Log("HoldemGameNethandler::OnResOperatorMessage bWhere:" + Get_LMSC_OperatorMessage.bWhere + " SINo:" + Get_LMSC_OperatorMessage.bSINo + " GameKind:" + bGameKind + " strMsg:" + Get_LMSC_OperatorMessage.strMsg);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Copies the packet's chip info into the cached tournament lobby entry with the same
    /// tournament number. An unknown number changes nothing.
    /// </summary>
    IEnumerator OnResTLBasicInfo(object packet)
    {
        LMSC_TLBasicInfo Get_PPacket = packet as LMSC_TLBasicInfo;
        Debug.Log("OnResTLBasicInfo");

        LMSC_TMLobbyInfoRes tournaInfo = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByTournaNo(Get_PPacket.t_tour_info.nTournamentNo);

        if (tournaInfo != null)
        {
            tournaInfo.t_chip_info = Get_PPacket.t_chip_info;
        }

        NetworkLock = false;
        yield break;
    }



    /// <summary>
    /// Accepted only to clear NetworkLock; the packet content is not read.
    /// </summary>
    IEnumerator OnResTMLobbyInfoRes(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Logs the team event notice fields and clears NetworkLock without changing any UI.
    /// </summary>
    IEnumerator OnTeamProEventNotice(object packet)
    {
        LMSC_TeamProEventNotice packet_data = packet as LMSC_TeamProEventNotice;

        Debug.Log("LMSC_TeamProEventNotice nTournamentNo:" + packet_data.nTournamentNo
            + " bTimeNoticeType:" + packet_data.bTimeNoticeType
            + " dwGuarantee:" + packet_data.dwGuarantee
            + " strNam:" + packet_data.strName
        );

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Logs the team all-in notice fields and clears NetworkLock without changing any UI.
    /// </summary>
    IEnumerator OnTeamProAllinNotice(object packet)
    {
        LMSC_TeamProAllinNotice packet_data = packet as LMSC_TeamProAllinNotice;
        Debug.Log("LMSC_TeamProAllinNotice nTournamentNo:" + packet_data.nTournamentNo
            + " wNameLength:" + packet_data.wNameLength
            + " wMsgLength:" + packet_data.wMsgLength

            + " strNam:" + packet_data.strName
            + " strMsg:" + packet_data.strMsg
        );

        NetworkLock = false;
        yield break;
    }
    
    /// <summary>
    /// Logs the tournament notice fields and clears NetworkLock without changing any UI.
    /// </summary>
    IEnumerator OnResTournamentNotice(object packet)
    {
        LMSC_Tournament_Notice4 Get_PPacket = packet as LMSC_Tournament_Notice4;
        Debug.Log("HoldemGameNetHandler::OnResTournamentNotice bGnNoticeYN:" + Get_PPacket.bGnNoticeYN + " nTournamentNo:" + Get_PPacket.tour_info.nTournamentNo + " lGuarantee:" + Get_PPacket.tour_info.lGuarantee + " bRemainMin:" + Get_PPacket.bRemainMin + " wszTournamentName:" + Get_PPacket.wszTournamentName);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Applies the table's configuration: blinds, gold or money room, seat count, and the
    /// hand-history game info. It then sets up the table UI, images, user slots, chips, dealer-tip
    /// chips and board cards for that seat count.
    /// </summary>
    IEnumerator OnResTableOption(object packet)
    {
        MPSC_OH_TableOption Get_MPSC_OH_TableOption = packet as MPSC_OH_TableOption;
        Debug.Log("OnResTableOption bGameType:" + Get_MPSC_OH_TableOption.bGameType + " bOptionType:" + Get_MPSC_OH_TableOption.bOptionType + " bMaxPlayer:" + Get_MPSC_OH_TableOption.bMaxPlayer + " n64SBlind:" + Get_MPSC_OH_TableOption.n64SBlind + " n64BBlind:" + Get_MPSC_OH_TableOption.n64BBlind + " bLockTime:" + Get_MPSC_OH_TableOption.bLockTime);
        // Both blinds go through their properties, so lBBlind also reaches the bet-button
        // controller.
        lSBlind = Get_MPSC_OH_TableOption.n64SBlind;
        lBBlind = Get_MPSC_OH_TableOption.n64BBlind;
        // Must follow the lSBlind assignment, because the gold test reads _lSBlind.
        _isGoldRoom = Define.IS_GAMEKIND_GOLD(bGameKind, _lSBlind);
        GameManager.Instance.SetGameGoldMoneyType(this._isGoldRoom);
        _gameSceneManager.gameUI.OnOffAnalystic();
        // _bMaxUser has to be set before HandHistoryData, SetGameImage and the Init calls below,
        // which are all sized by it.
        _bMaxUser = Get_MPSC_OH_TableOption.bMaxPlayer;
        LobbyManager.Instance.LobbyTabKind = LobbyManager.eLobby_Tab_Type.Tab_Omaha;

        _gameSceneManager.gameUI.leagueGameUI.gameObject.SetActive(true);

        // Records game kind, seat count and both blinds so that later hand-history entries carry
        // them.
        HandHistoryData.SetGameInfo(bGameKind, _bMaxUser, _lSBlind, _lBBlind);

        _gameSceneManager.gameUI.SetupTableOption(bGameKind, Get_MPSC_OH_TableOption.bOptionType, lSBlind, _bMaxUser);
        SetGameImage(bGameKind, _lSBlind, _bMaxUser);
        // Heads-up tables deal from tDealFree and all other sizes deal from tDealNormal; the same
        // transform is passed to the user slots and the board cards.
        Transform tDeal = _bMaxUser == 2 ? tDealFree : tDealNormal;
        _goUserSlot.InitUserSlot(_bMaxUser, this.ServerID, Get_MPSC_OH_TableOption.bOptionType, _lSBlind, tDeal);
        _goUserChip.InitChips(_bMaxUser, this.ServerID);
        _goUserChip.InitDealerTipChips(_bMaxUser, this.ServerID);
        _goTableCard.InitTableCard(this.ServerID, tDeal);

        _eventBetButtonController.ServerID = this.ServerID;

        // The change-table panel is refreshed with this server, game kind and small blind only
        // while it is active in the hierarchy.
        if (_gameSceneManager.gameUI.obj_ChangeTable.activeInHierarchy == true)
        {
            _gameSceneManager.GetUI_ChangeTable().SetInfo(this.ServerID, bGameKind, Get_MPSC_OH_TableOption.n64SBlind, _gameSceneManager); //온머니 체크
        }
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Rebuilds the whole table from a snapshot: occupied seats with cards, folds and levels,
    /// posted bets, this client's seat and options, the dealer, the board, the pots and whose turn
    /// it is. It also resets the observer rank table and the seat data.
    /// </summary>
    IEnumerator OnResTableInfo2(object packet)
    {
        MPSC_OH_TableInfo2 Get_MPSC_OH_TableInfo2 = packet as MPSC_OH_TableInfo2;
        _gameSceneManager.gameUI.SetupTableInfo(bGameKind, (uint)Get_MPSC_OH_TableInfo2.dwTableNo, lSBlind, lBBlind, lAnte, strPassword);
        _CardInfo.SetSINo(3);
        _CardInfo.dwStageNo = Get_MPSC_OH_TableInfo2.dwStageNo;
        _CardInfo.dwTableNo = Get_MPSC_OH_TableInfo2.dwTableNo;

        // Replaces the stored UserSeatData with a fresh instance before the seats are filled in
        // below.
        DataHelper.Instance().Overwrite(new UserSeatData());

        GameManager.Instance.dwTableNo = Get_MPSC_OH_TableInfo2.dwTableNo;

        // The observer rank table is reinitialised here, before the board and hand cards below are
        // fed into it.
        ClassSingleton<ObserverHandRankingTable>.Instance.init((int)SharedDefine.SharedEnum.SI.SI_THREE);

        HandHistoryData.currentHandHistoryData.SetStageNo(Get_MPSC_OH_TableInfo2.dwStageNo);


        // Walks every seat. The seat setup depends on occupancy, but posted bets are applied for
        // every seat.
        for (byte i = 0; i < _bMaxUser; i++)
        {
            Debug.Log("[SAN_Levelup(omaha,FP):g] OnResTableInfo i:" + i + " usn:" + Get_MPSC_OH_TableInfo2.rSeatData[(int)i].nUserNo + " Bet:" + Get_MPSC_OH_TableInfo2.n64PBet[(int)i] + " state:" + Get_MPSC_OH_TableInfo2.rSeatData[(int)i].dwSeatState +"level : "+ Get_MPSC_OH_TableInfo2.rSeatData[(int)i].bUserLevel);

            // A seat state of 0 is skipped, so empty seats get no user, cards, level or history
            // entries.
            if (Get_MPSC_OH_TableInfo2.rSeatData[(int)i].dwSeatState > 0)
            {
                _goUserSlot.EvtUser(i, Get_MPSC_OH_TableInfo2.rSeatData[(int)i]);
                // Hole cards are copied both to the view and into _CardInfo.bUserCard, which
                // GetOnlyHandCardJokbo and OnResPrizeInfo3 read later.
                _goUserSlot.EvtUserCard_Setting(i, Get_MPSC_OH_TableInfo2.rPCard[(int)i].bCard);
                _goUserSlot.EvtUser_UpdateLevel(i, Get_MPSC_OH_TableInfo2.rSeatData[(int)i].bUserLevel);

                _CardInfo.bUserCard[(int)i, 0] = Get_MPSC_OH_TableInfo2.rPCard[(int)i].bCard[0];
                _CardInfo.bUserCard[(int)i, 1] = Get_MPSC_OH_TableInfo2.rPCard[(int)i].bCard[1];
                _CardInfo.bUserCard[(int)i, 2] = Get_MPSC_OH_TableInfo2.rPCard[(int)i].bCard[2];
                _CardInfo.bUserCard[(int)i, 3] = Get_MPSC_OH_TableInfo2.rPCard[(int)i].bCard[3];

                // When bit 16384 is set in the seat state, the seat's cards are drawn folded and
                // the seat is recorded as FOLD in the hand history.
                if (16384u == (16384u & Get_MPSC_OH_TableInfo2.rSeatData[(int)i].dwSeatState))
                {
                    _goUserSlot.EvtUserCard_SetFold(i);
                    HandHistoryData.currentHandHistoryData.SetResult(i, HandHistoryUserInfo.E_Result.FOLD);
                }

                HandHistoryData.currentHandHistoryData.SetPCard(i, Get_MPSC_OH_TableInfo2.rPCard[(int)i].bCard);
            }

            // Uses flag value 0 with the seat's current bet, so chips already in front of a seat
            // reappear after the snapshot.
            if (Get_MPSC_OH_TableInfo2.n64PBet[(int)i] > 0)
            {
                _goUserChip.EvtBetChips_SelectInfo(i, 0u, Get_MPSC_OH_TableInfo2.n64PBet[(int)i]);
            }
        }

        // Goes through the bMySeat setter, so the controllers, buttons and muck status are all
        // updated before the seated-only block below.
        bMySeat = Get_MPSC_OH_TableInfo2.cSeat;

        if (bMySeat >= 0)
        {
            // HandsOnCard is sent only when both of the first two of this client's card values are
            // non-zero.
            if (Get_MPSC_OH_TableInfo2.rPCard[(int)bMySeat].bCard[0] != 0 && Get_MPSC_OH_TableInfo2.rPCard[(int)bMySeat].bCard[1] != 0)
            {
                _goUserSlot._objPlayer.SendMessage("HandsOnCard", SendMessageOptions.DontRequireReceiver);
            }

            _lIncomeMoney = Get_MPSC_OH_TableInfo2.rSeatData[(int)bMySeat].n64IncomeAccount;
            GlobalData.TournaWinCnt = Get_MPSC_OH_TableInfo2.rSeatData[(int)bMySeat].nWinTournament;

            // Records this client's hole cards again under _bMySeat, the same cards stored for
            // that seat in the loop above.
            HandHistoryData.currentHandHistoryData.SetPCard(_bMySeat, Get_MPSC_OH_TableInfo2.rPCard[(int)_bMySeat].bCard);
            _eventBetButtonController.EvtNextHand_ShowButton(true);

            _goUserSlot.EvtUser_ResetPos(bMySeat);
            _goUserChip.EvtChip_ResetPos(bMySeat);
            _goUserChip.EvtChip_ResetPos2(bMySeat);

            _eventBetButtonController.EvtSitoutCheck_SetSitout(Get_MPSC_OH_TableInfo2.rSeatData[(int)bMySeat].dwSeatState);

            byte autoReBuy = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_AUTOREBUY) == true ? (byte)1 : (byte)0;
            // Tells the server the auto-rebuy option on every snapshot while seated, as
            // OnResSeatDown2 does on sitting down.
            SendPacketManager.Send_MPCS_ClientOptionInfo(GameManager.Instance.FindGameInfo(this.ServerID)._SINo, this.ServerID, autoReBuy, 0x64); // 0x64 : auto_rebuy_option

            WarningMessage(false);
        }

        // Runs after bMySeat is set, because the waiting-list button depends on whether this
        // client is seated.
        UpdateUIWaitList();

        // The dealer button is placed, not animated, and the slot controller gets the same seat
        // index.
        _goUserChip.EvtDealerChip_SetPos(Get_MPSC_OH_TableInfo2.cDealerSeat);
        _goUserSlot.bDealer = (byte)Get_MPSC_OH_TableInfo2.cDealerSeat;

        // rBCard[0] is the board that is displayed; its count and cards go to the board view as
        // they are.
        _goTableCard.EvtTableCard_Setting(Get_MPSC_OH_TableInfo2.rBCard[0].bCount, Get_MPSC_OH_TableInfo2.rBCard[0].bCard);

        // Collects flop cards as they pass: indices 0 and 1 are only stored, index 2 completes the
        // flop and sends it, 3 sends the turn and 4 the river. For example, a board of [a,b,c,0,0]
        // sends the flop a,b,c and no turn or river. Zero entries are skipped.
        byte[] flopcard = new byte[3];
        for (int i = 0; i < 5; i++)
        {
            // A non-zero card is written to both bTableCard and bTableCardTwice, so both runs
            // start from the same known board.
            if (Get_MPSC_OH_TableInfo2.rBCard[0].bCard[i] != 0)
            {
                _CardInfo.bTableCard[i] = Get_MPSC_OH_TableInfo2.rBCard[0].bCard[i];
                _CardInfo.bTableCardTwice[i] = Get_MPSC_OH_TableInfo2.rBCard[0].bCard[i];

                if (i == 2)
                {
                    flopcard[i] = Get_MPSC_OH_TableInfo2.rBCard[0].bCard[i];
                    ClassSingleton<ObserverHandRankingTable>.Instance.Excute_SetBoardCard_Flop(flopcard);
                }
                else if (i == 3)
                    ClassSingleton<ObserverHandRankingTable>.Instance.Excute_SetBoardCard_Turn(Get_MPSC_OH_TableInfo2.rBCard[0].bCard[i]);
                else if (i == 4)
                    ClassSingleton<ObserverHandRankingTable>.Instance.Excute_SetBoardCard_River(Get_MPSC_OH_TableInfo2.rBCard[0].bCard[i]);
                else
                    flopcard[i] = Get_MPSC_OH_TableInfo2.rBCard[0].bCard[i];
            }
        }
        // The second-run flag passed to the hand history follows the current _eRunItTwice.
        HandHistoryData.currentHandHistoryData.SetBCard(Get_MPSC_OH_TableInfo2.rBCard[0].bCard, ME_RunItTwice.SECOND_TIME == _eRunItTwice);

        // Pot 0 is shown on its own and pots 1 to 5 are summed into a second display. For example,
        // pots [100,20,30,0,0,0] show 100 and 50, while potMoney adds up to 150.
        long lMoney = 0, potMoney = (long)Get_MPSC_OH_TableInfo2.n64CurPot[0];
        for (byte i = 1; i < 6; i++)
        {
            lMoney += (long)Get_MPSC_OH_TableInfo2.n64CurPot[i];
            potMoney += (long)Get_MPSC_OH_TableInfo2.n64CurPot[i];
        }
        _goUserChip.EvtPotMoney(0, Get_MPSC_OH_TableInfo2.n64CurPot[0]);
        _goUserChip.EvtPotMoney(1, lMoney);

        // A locked current seat shows the lock timer instead of a turn timer.
        if (Get_MPSC_OH_TableInfo2.bCurrentSeatLock == 1)
        {
            _goUserSlot.EvtUser_Lock(Get_MPSC_OH_TableInfo2.cCurrentSeat, Get_MPSC_OH_TableInfo2.bTime);
        }
        else
        {
            // A negative current seat means no turn timer is shown. The bet buttons get the timer
            // only when it is this client's turn.
            if (Get_MPSC_OH_TableInfo2.cCurrentSeat >= 0)
            {
                _goUserSlot.EvtUser_SetTurn(Get_MPSC_OH_TableInfo2.cCurrentSeat, Get_MPSC_OH_TableInfo2.bTime);

                if (bMySeat == Get_MPSC_OH_TableInfo2.cCurrentSeat)
                {
                    _eventBetButtonController.EvtBet_SetTurn(Get_MPSC_OH_TableInfo2.bTime);
                }
            }
        }

        // The luck event UI is switched off after a snapshot whenever the reference is set.
        if (_LuckEvent != null)
            _LuckEvent.setEnableEvent(false);

        // Clears the loading indicator before NetworkLock is released.
        PopupManager.Instance.ClearLoading();
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Shows one seat's betting action: chips, action flags, stack, bet total and, for folds, the
    /// history result and the observer fold state. It then waits longer when chips moved, and only
    /// after that wait clears NetworkLock.
    /// </summary>
    IEnumerator OnResSelectInfo(object packet)
    {
        MPSC_OH_SelectInfo Get_MPSC_OH_SelectInfo = packet as MPSC_OH_SelectInfo;

        // A stack of 0 after the action replaces the server's button flags with 256u for both the
        // chip and slot displays.
        if (Get_MPSC_OH_SelectInfo.n64Account == 0)
        {
            _goUserChip.EvtBetChips_SelectInfo((byte)Get_MPSC_OH_SelectInfo.cSeat, 256u, Get_MPSC_OH_SelectInfo.n64Bet);
            _goUserSlot.EvtUser_SetBet(Get_MPSC_OH_SelectInfo.cSeat, 256u);
        }
        else
        {
            _goUserChip.EvtBetChips_SelectInfo((byte)Get_MPSC_OH_SelectInfo.cSeat, Get_MPSC_OH_SelectInfo.dwBtnFlags, Get_MPSC_OH_SelectInfo.n64Bet);
            _goUserSlot.EvtUser_SetBet(Get_MPSC_OH_SelectInfo.cSeat, Get_MPSC_OH_SelectInfo.dwBtnFlags);
        }

        // Flag 1024 in dwBtnFlags is recorded as FOLD for that seat in the hand history.
        if (Define.BITCOMPARE(Get_MPSC_OH_SelectInfo.dwBtnFlags, 1024u))
        {
            HandHistoryData.currentHandHistoryData.SetResult(Get_MPSC_OH_SelectInfo.cSeat, HandHistoryUserInfo.E_Result.FOLD);
        }

        // The slot's stack is set from n64Account, and the bet controller's per-seat bet total
        // grows by n64Bet.
        _goUserSlot.EvtUser_SetPanMoney(Get_MPSC_OH_SelectInfo.cSeat, Get_MPSC_OH_SelectInfo.n64Account);
        _eventBetButtonController.EvtBetData_AddBet((byte)Get_MPSC_OH_SelectInfo.cSeat, Get_MPSC_OH_SelectInfo.n64Bet);
        _eventBetButtonController.EvtBettingBtnClear();

        // When this client's own seat folds, community button "2" appears and the observer rank
        // table marks the fold.
        if (Define.BITCOMPARE(1024u, Get_MPSC_OH_SelectInfo.dwBtnFlags) == true && Get_MPSC_OH_SelectInfo.cSeat == _bMySeat)
        {
            _goUserSlot.EvtUser_CommunityButton("2", (byte)_bMySeat);
            ClassSingleton<ObserverHandRankingTable>.Instance.Excute_SetFold(true);
        }

        // Waits 0.6 s when chips were bet and 0.3 s for a zero bet, before NetworkLock is cleared.
        if (Get_MPSC_OH_SelectInfo.n64Bet > 0)
            yield return YieldCache.WaitForSeconds(0.6f);
        else
            yield return YieldCache.WaitForSeconds(0.3f);

        NetworkLock = false;
    }

    /// <summary>
    /// Animates returned chips to the seat, removes the same amount from that seat's bet chips and
    /// sets its stack from n64Account.
    /// </summary>
    IEnumerator OnResReturnChipInfo(object packet)
    {
        MPSC_OH_ReturnChipInfo MPSC_OH_ReturnChipInfo = packet as MPSC_OH_ReturnChipInfo;
        _goUserChip.EvtReturnMoney((byte)MPSC_OH_ReturnChipInfo.cSeat, MPSC_OH_ReturnChipInfo.n64Chips);
        _goUserChip.EvtBetChip_SubBetting((byte)MPSC_OH_ReturnChipInfo.cSeat, MPSC_OH_ReturnChipInfo.n64Chips);
        _goUserSlot.EvtUser_SetPanMoney(MPSC_OH_ReturnChipInfo.cSeat, MPSC_OH_ReturnChipInfo.n64Account);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Shows a seat's revealed hole cards, records them in history and stores all four in _CardInfo
    /// for later rank evaluation, then waits 0.2 s before clearing NetworkLock.
    /// </summary>
    IEnumerator OnResPCardInfo(object packet)
    {
        MPSC_OH_PCardInfo Get_MPSC_OH_PCardInfo = packet as MPSC_OH_PCardInfo;
        _goUserSlot.EvtUserCard_PCardInfo((byte)Get_MPSC_OH_PCardInfo.cSeat, Get_MPSC_OH_PCardInfo.rPCard.bCard);
        HandHistoryData.currentHandHistoryData.SetPCard(Get_MPSC_OH_PCardInfo.cSeat, Get_MPSC_OH_PCardInfo.rPCard.bCard);

        _CardInfo.bUserCard[(int)Get_MPSC_OH_PCardInfo.cSeat, 0] = Get_MPSC_OH_PCardInfo.rPCard.bCard[0];
        _CardInfo.bUserCard[(int)Get_MPSC_OH_PCardInfo.cSeat, 1] = Get_MPSC_OH_PCardInfo.rPCard.bCard[1];
        _CardInfo.bUserCard[(int)Get_MPSC_OH_PCardInfo.cSeat, 2] = Get_MPSC_OH_PCardInfo.rPCard.bCard[2];
        _CardInfo.bUserCard[(int)Get_MPSC_OH_PCardInfo.cSeat, 3] = Get_MPSC_OH_PCardInfo.rPCard.bCard[3];
        yield return YieldCache.WaitForSeconds(0.2f);
        NetworkLock = false;
    }

    /// <summary>
    /// Deals the flop after a dealer animation and a 0.2 s wait. It records the three cards in
    /// history and the observer table, draws them, stores them in the run-appropriate card arrays,
    /// and after 1.5 s refreshes the rank labels through PrintMPSC_CardHandInfo.
    /// </summary>
    IEnumerator OnResBCard3Info(object packet)
    {
        _Dealer.SetOnceSpineDealerAnimation("dealer", 2f);

        yield return YieldCache.WaitForSeconds(0.2f);
        MPSC_OH_BCard3Info Get_MPSC_OH_BCard3Info = packet as MPSC_OH_BCard3Info;
        HandHistoryData.currentHandHistoryData.SetBCard(Get_MPSC_OH_BCard3Info.bCard, ME_RunItTwice.SECOND_TIME == _eRunItTwice);
        ClassSingleton<ObserverHandRankingTable>.Instance.Excute_SetBoardCard_Flop(Get_MPSC_OH_BCard3Info.bCard);

        // The observer rank text uses the cached own-seat card-hand packet, so it appears only
        // when OnResCardHandInfo has already stored one this hand.
        if (this.temp_MPSC_CardHandInfo != null)
        {
            byte _tmpSINo = GameManager.Instance.FindGameInfo(this.ServerID)._SINo;
            string jokboStr = GameManager.Instance.GetStringJokbo(this.temp_MPSC_CardHandInfo.rCardHand.dwPKHandHi, _tmpSINo);
            ClassSingleton<ObserverHandRankingTable>.Instance.Excute_SetHandRank(jokboStr, this.temp_MPSC_CardHandInfo.rCardHand.bCardHi);
        }

        // The flop is always drawn with ME_RunItTwice.NONE, whatever the current run state is.
        _goTableCard.EvtTableCard_Flop(Get_MPSC_OH_BCard3Info.bCard, ME_RunItTwice.NONE);

        // On the second run only bTableCardTwice is written. Every other state writes both arrays,
        // so a first-run flop also seeds the second board.
        for (int i = 0; i < 3; i++)
        {
            switch (_eRunItTwice)
            {
                case ME_RunItTwice.SECOND_TIME:
                    {
                        _CardInfo.bTableCardTwice[i] = Get_MPSC_OH_BCard3Info.bCard[i] ;
                        break;
                    }
                case ME_RunItTwice.FIRST_TIME:
                default:
                    {
                        _CardInfo.bTableCard[i] = _CardInfo.bTableCardTwice[i] = Get_MPSC_OH_BCard3Info.bCard[i] ;
                        break;
                    }
            }
        }

        // The rank labels are refreshed only after this 1.5 s wait, following the flop draw.
        yield return YieldCache.WaitForSeconds(1.5f);

        this.PrintMPSC_CardHandInfo();
        NetworkLock = false;
    }

    /// <summary>
    /// Deals a single board card. Index 3 is drawn as the turn and any other index as the river.
    /// The card is stored at bCardIndex in the run-appropriate arrays and recorded in history, and
    /// rank labels are refreshed after 1 s.
    /// </summary>
    IEnumerator OnResBCard1Info(object packet)
    {
        _Dealer.SetOnceSpineDealerAnimation("dealer", 2f);

        yield return YieldCache.WaitForSeconds(0.2f);
        MPSC_OH_BCard1Info Get_MPSC_OH_BCard1Info = packet as MPSC_OH_BCard1Info;
        byte _tmpSINo = GameManager.Instance.FindGameInfo(this.ServerID)._SINo;

        if (Get_MPSC_OH_BCard1Info.bCardIndex == 3)
        {
            _goTableCard.EvtTableCard_Turn(Get_MPSC_OH_BCard1Info.bCard, ME_RunItTwice.NONE);
            ClassSingleton<ObserverHandRankingTable>.Instance.Excute_SetBoardCard_Turn(Get_MPSC_OH_BCard1Info.bCard);
        }
        else
        {
            _goTableCard.EvtTableCard_River(Get_MPSC_OH_BCard1Info.bCard, ME_RunItTwice.NONE);
            ClassSingleton<ObserverHandRankingTable>.Instance.Excute_SetBoardCard_River(Get_MPSC_OH_BCard1Info.bCard);
        }

        // As on the flop, the observer rank text is refreshed only when an own-seat card-hand
        // packet is cached.
        if (this.temp_MPSC_CardHandInfo != null)
        {
            string jokboStr = GameManager.Instance.GetStringJokbo(this.temp_MPSC_CardHandInfo.rCardHand.dwPKHandHi, _tmpSINo);
            ClassSingleton<ObserverHandRankingTable>.Instance.Excute_SetHandRank(jokboStr, this.temp_MPSC_CardHandInfo.rCardHand.bCardHi);
        }

        // Uses the same split as the flop handler: the second run writes only bTableCardTwice, and
        // every other state writes both arrays at the same index.
        switch (_eRunItTwice)
        {
            case ME_RunItTwice.SECOND_TIME:
                {
                    _CardInfo.bTableCardTwice[(int)Get_MPSC_OH_BCard1Info.bCardIndex] = Get_MPSC_OH_BCard1Info.bCard;
                    break;
                }
            case ME_RunItTwice.FIRST_TIME:
            default:
                {
                    _CardInfo.bTableCard[(int)Get_MPSC_OH_BCard1Info.bCardIndex] = Get_MPSC_OH_BCard1Info.bCard;
                    _CardInfo.bTableCardTwice[(int)Get_MPSC_OH_BCard1Info.bCardIndex] = Get_MPSC_OH_BCard1Info.bCard;
                    break;
                }
        }

        // The history entry takes the board index, so the turn and river land in their own slots
        // on the right run.
        HandHistoryData.currentHandHistoryData.SetBCard(Get_MPSC_OH_BCard1Info.bCardIndex, Get_MPSC_OH_BCard1Info.bCard, ME_RunItTwice.SECOND_TIME == _eRunItTwice);

        yield return YieldCache.WaitForSeconds(1f);

        this.PrintMPSC_CardHandInfo();
        NetworkLock = false;
    }

    /// <summary>
    /// Applies a seat status change. A state with any bit in mask 14 (2, 4 or 8) updates the seat's
    /// displayed state. Any other state removes the seat's chips and user, and when the seat is
    /// this client's own, it resets bMySeat to -1. Dealer-tip pending is always cleared first.
    /// </summary>
    IEnumerator OnResSeatInfo(object packet)
    {
        MPSC_SeatInfo MPSC_SeatInfo = packet as MPSC_SeatInfo;

        // Clearing this lets the bMySeat setter, run just below, update the tip button again.
        Dealer._isDealerTip = false;

        // Self-assignment that only runs the setter, refreshing the controllers and buttons and
        // resending the muck status.
        bMySeat = this.bMySeat;

        if (bMySeat == MPSC_SeatInfo.cSeat)
            _eventBetButtonController.EvtSitoutCheck_SetSitout(MPSC_SeatInfo.dwSeatState);

        // State bits outside mask 14 alone, or a state of 0, fall through to the leave path.
        if ((MPSC_SeatInfo.dwSeatState & 14u) > 0u)
        {

            _goUserSlot.EvtUser_SetUserState(MPSC_SeatInfo.cSeat, MPSC_SeatInfo.dwSeatState);
        }
        else
        {
            // Bet chips, the user slot and the secondary bet chips are cleared in that order for
            // the departing seat.
            _goUserChip.EvtBetChip_OutUser(MPSC_SeatInfo.cSeat);
            _goUserSlot.EvtUser_OutUser(MPSC_SeatInfo.cSeat);
            _goUserChip.EvtBetChip_OutUser2(MPSC_SeatInfo.cSeat);

            // Losing this client's own seat assigns -1 through the setter and hides the next-hand
            // button.
            if (bMySeat == MPSC_SeatInfo.cSeat)
            {
                bMySeat = -1;
                _eventBetButtonController.EvtNextHand_ShowButton(false);
            }
            // The waiting-list button is re-evaluated only after a departure, since a freed seat
            // makes the table no longer full.
            UpdateUIWaitList();
        }
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Places a newly seated user and their level. When the user number is this client's own, it
    /// also drops the waiting-list reservation, adopts the seat, greets through the dealer, resets
    /// view positions, stores income and tournament wins, sends the auto-rebuy option and shows
    /// community button "8" and the luck tooltip.
    /// </summary>
    IEnumerator OnResSeatDown2(object packet)
    {
        MPSC_SeatDown2 Get_MPSC_SeatDown2 = packet as MPSC_SeatDown2;

        _goUserSlot.EvtUser((byte)Get_MPSC_SeatDown2.cSeat, Get_MPSC_SeatDown2.rSeatData);
        _goUserSlot.EvtUser_SeatDown((byte)Get_MPSC_SeatDown2.cSeat);
        Debug.Log("[SAN_Levelup(omaha,FP):g] OnResSeatDown2:Enter Userlevel : "+ Get_MPSC_SeatDown2.rSeatData.bUserLevel);
        _goUserSlot.EvtUser_UpdateLevel((byte)Get_MPSC_SeatDown2.cSeat, Get_MPSC_SeatDown2.rSeatData.bUserLevel);

        // Compares the seat's user number with GlobalData.g_iMyUserNo to tell this client's own
        // seating apart from other players'.
        if ((int)Get_MPSC_SeatDown2.rSeatData.nUserNo == GlobalData.g_iMyUserNo)
        {
            // Only a non-negative seat removes this table from the waiting list and clears
            // Reservation.
            if (Get_MPSC_SeatDown2.cSeat >= 0)
            {
                LobbyManager.Instance.DelWaitList(this.wTableNo);
                Reservation = false;
            }

            // Runs the bMySeat setter, so the controllers and buttons switch to seated mode before
            // the positions are reset below.
            bMySeat = Get_MPSC_SeatDown2.cSeat;

            _Dealer.SetAnimation(1, "DEALER_HI", false);
            _Dealer.SetDealerMsgCommon();

            _eventBetButtonController.EvtNextHand_ShowButton(true);

            _goUserSlot.EvtUser_ResetPos(bMySeat);
            _goUserChip.EvtChip_ResetPos(bMySeat);
            _goUserChip.EvtChip_ResetPos2(bMySeat);

            _lIncomeMoney = Get_MPSC_SeatDown2.rSeatData.n64IncomeAccount;
            GlobalData.TournaWinCnt = Get_MPSC_SeatDown2.rSeatData.nWinTournament;
            byte autoReBuy = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_AUTOREBUY) == true ? (byte)1 : (byte)0;
            SendPacketManager.Send_MPCS_ClientOptionInfo(GameManager.Instance.FindGameInfo(this.ServerID)._SINo, this.ServerID, autoReBuy, 0x64); // 0x64 : auto_rebuy_option

            _goUserSlot.EvtUser_CommunityButton("8", (byte)_bMySeat);
            _LuckEvent.EvtTooltip_Show();
        }
        // Runs for every seating, because filling a seat can make the table full for an unseated
        // client.
        UpdateUIWaitList();

        PopupManager.Instance.DeleteLoading();
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Resets everything tied to the finished hand: cached packets, total returned money, the card
    /// store, seat cards, board, pots, bet chips, show/muck and speed buttons, and the luck effect.
    /// It then plays pending level-up animations and fixes the history game info.
    /// </summary>
    IEnumerator OnResStageClear(object packet)
    {
        // While true, OnResStageEndReq sends the stage-end reply. OnMoreChipsInfo clears it for
        // this client's rebuy.
        _isStageEndCondition = true; // Stage End 응답 처리 제어.
        // Dropping both cached packets stops PrintMPSC_CardHandInfo from showing last hand's ranks
        // or rates.
        this.temp_MPSC_CardHandInfo = null;
        this.temp_MPSC_WinningRateInfo = null;
        // _lMyTotalReturnMoney is built up in OnResPotInfo and read by OnResResultInfo for the
        // win/lose record, so it starts from 0 each hand.
        base._lMyTotalReturnMoney = 0;
        _CardInfo.Reset();
        _goUserSlot.EvtUser_StageClear();
        _goTableCard.EvtTalbeCard_Clear();
        _goTableCard.EvtTableCard_ResetEdge();
        _goUserChip.EvtPotMoney_Clear();
        _goUserChip.EvtBetChip_AllClear();
        _eventBetButtonController.EvtShowMuck_SetFlag(0);
        _eventBetButtonController.EvtSpeedBtn_UnCheckExcept(null);
        _eventBetButtonController.EvtPotMoney_StageClear();
        _LuckEvent.EvtLuckEffect_Show(false);

        _goUserSlot.DoLevelUpAnimation();

        // Runs after all the clears above.
        HandHistoryData.SetFixGameInfo();

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Answers the start request only when it targets this client's own seat and bShowStartBtn is
    /// 1. Any other request is only logged.
    /// </summary>
    IEnumerator OnResGameStartReq(object packet)
    {
        MPSC_GameStartReq MPSC_gamestartreq = packet as MPSC_GameStartReq;
        Debug.Log("OnResGameStartReq cSeat:" + MPSC_gamestartreq.cSeat + " bShowStartBtn:" + MPSC_gamestartreq.bShowStartBtn);

        if (bMySeat == MPSC_gamestartreq.cSeat && MPSC_gamestartreq.bShowStartBtn == 1)
        {
            SendPacketManager.Send_MPCS_GameStartRes(this.ServerID);
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Resets the dealt-card visuals for every seat before a new deal.
    /// </summary>
    IEnumerator OnResStageReady(object packet)
    {
        _goUserSlot.EvtUserCard_Reset();
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Plays the deal animation and hands the whole packet to the slot controller. When seated, it
    /// stores this client's four cards in history, in _CardInfo and in the observer table, then
    /// after 1.5 s shows the preflop rank.
    /// </summary>
    IEnumerator OnResDealtCardInfo(object packet)
    {
        _Dealer.SetSpineDealerAnimation("dealer", false, 1f);

        MPSC_OH_DealtCardInfo Get_MPSC_OH_DealtCardInfo = packet as MPSC_OH_DealtCardInfo;
        _goUserSlot.EvtUserCard_SetCard(Get_MPSC_OH_DealtCardInfo);

        // Unseated observers only see the deal animation; no cards are stored for them.
        if (this._bMySeat >= 0)
        {
            HandHistoryData.currentHandHistoryData.SetPCard(this._bMySeat, Get_MPSC_OH_DealtCardInfo.rPCard[this._bMySeat].bCard);

            // These four entries are what GetOnlyHandCardJokbo reads when PrintHand_Preflop runs
            // after the wait.
            _CardInfo.bUserCard[this._bMySeat, 0] = Get_MPSC_OH_DealtCardInfo.rPCard[this._bMySeat].bCard[0];
            _CardInfo.bUserCard[this._bMySeat, 1] = Get_MPSC_OH_DealtCardInfo.rPCard[this._bMySeat].bCard[1];
            _CardInfo.bUserCard[this._bMySeat, 2] = Get_MPSC_OH_DealtCardInfo.rPCard[this._bMySeat].bCard[2];
            _CardInfo.bUserCard[this._bMySeat, 3] = Get_MPSC_OH_DealtCardInfo.rPCard[this._bMySeat].bCard[3];

            ClassSingleton<ObserverHandRankingTable>.Instance.Excute_SetPlayerHandCard_Omaha((byte)this._bMySeat, Get_MPSC_OH_DealtCardInfo.rPCard[this._bMySeat].bCard);

            // The preflop label appears 1.5 s after the cards are handed to the views.
            yield return YieldCache.WaitForSeconds(1.5f);
            PrintHand_Preflop(_bMySeat);
        }
    }

    /// <summary>
    /// Starts a new stage: it moves the dealer chip, sets the stage number for the show/muck
    /// controller, the hand history and _CardInfo, and marks which seats take part from
    /// dwSeatedMark.
    /// </summary>
    IEnumerator OnResStageInfo(object packet)
    {
        MPSC_StageInfo MPSC_StageInfo = packet as MPSC_StageInfo;
        _goUserChip.EvtDealerChip_Move(MPSC_StageInfo.cDealerSeat);
        _goUserSlot.bDealer = (byte)MPSC_StageInfo.cDealerSeat;
        _eventBetButtonController.EvtShowMuck_SetStageNo(MPSC_StageInfo.dwStageNo);

        HandHistoryData.currentHandHistoryData.SetStageNo(MPSC_StageInfo.dwStageNo);

        // dwSeatedMark is passed to the slot controller as it is. OnResRStatusInfo uses the same
        // call for eSI_REAL_PATICIPTATE.
        _goUserSlot.EvtUser_SetPlayUser(MPSC_StageInfo.dwSeatedMark);
        _CardInfo.dwStageNo = MPSC_StageInfo.dwStageNo;

        // Self-assignment that only runs the bMySeat setter, so every new stage resends the muck
        // status and refreshes the seat-dependent buttons.
        bMySeat = bMySeat;

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Shows a posted blind: the button flags go to the slot, the stack is updated, the chips are
    /// placed and the bet total grows. It waits 0.6 s before clearing NetworkLock.
    /// </summary>
    IEnumerator OnResBlindInfo(object packet)
    {
        MPSC_OH_BlindInfo Get_MPSC_OH_BlindInfo = packet as MPSC_OH_BlindInfo;
        Debug.Log("OnResBlindInfo cSeat:" + Get_MPSC_OH_BlindInfo.cSeat + " dwBtnFlags:" + Get_MPSC_OH_BlindInfo.rBlind.dwBtnFlags + " n64Bet:" + Get_MPSC_OH_BlindInfo.rBlind.n64Bet);
        _goUserSlot.EvtUser_SetBet(Get_MPSC_OH_BlindInfo.cSeat, Get_MPSC_OH_BlindInfo.rBlind.dwBtnFlags);
        _goUserSlot.EvtUser_SetPanMoney(Get_MPSC_OH_BlindInfo.cSeat, Get_MPSC_OH_BlindInfo.n64Account);
        _goUserChip.EvtBetChips_SelectInfo((byte)Get_MPSC_OH_BlindInfo.cSeat, Get_MPSC_OH_BlindInfo.rBlind.dwBtnFlags, Get_MPSC_OH_BlindInfo.rBlind.n64Bet);

        _eventBetButtonController.EvtBetData_AddBet((byte)Get_MPSC_OH_BlindInfo.cSeat, Get_MPSC_OH_BlindInfo.rBlind.n64Bet);

        // The fixed 0.6 s wait matches the delay OnResSelectInfo uses for a non-zero bet.
        yield return YieldCache.WaitForSeconds(0.6f);

        NetworkLock = false;
    }

    /// <summary>
    /// Stores the new table state in the bet controller and in _dwTableState, then runs
    /// state-specific UI steps. PrintMPSC_WinningRateInfo reads _dwTableState to detect the preflop
    /// round.
    /// </summary>
    IEnumerator OnResTableState(object packet)
    {
        MPSC_TableState Get_MPSC_TableState = packet as MPSC_TableState;
        _eventBetButtonController.SetTableState(Get_MPSC_TableState.dwTableState);
        _dwTableState = Get_MPSC_TableState.dwTableState;

        //omaha dealer state
        switch ((FPDefineTableState)Get_MPSC_TableState.dwTableState)
        {
            // At start time, _iWinnerSeat goes back to -1 so the first pot's rank animation in
            // OnResPotInfo can play, bet data is cleared and hand-history recording begins.
            case FPDefineTableState.HO_STATE_START_TIME:
                _iWinnerSeat = -1;
                _eventBetButtonController.EvtBetData_Clear();
                HandHistoryData.Starting = true;
                break;
            // Blind and ante share one branch: refresh the slot states and loop the shuffle
            // animation.
            case FPDefineTableState.HO_STATE_BLIND:
            case FPDefineTableState.HO_STATE_ANTE:
                _goUserSlot.EvtUser_TableState();
                _Dealer.SetSpineDealerAnimation("shuffle", true, 2f);
                break;
            // At the first betting round the shuffle sound plays. When this client is seated and
            // its state has bit 8, the community button is deactivated.
            case FPDefineTableState.HO_STATE_BET_FIRST:
                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_SHUFFLE, 0);
                if (_bMySeat > -1)
                {
                    if (Define.BITCOMPARE(8u, _goUserSlot.EvtUser_GetUserState(_bMySeat)))
                    {
                        _goUserSlot.EvtUser_DeactiveCommunityButton((byte)_bMySeat);
                    }
                }
                break;
            // At showdown the bet chips are cleared and the knocked-out list is emptied, so
            // OnResPotInfo rebuilds it from this hand's winners.
            case FPDefineTableState.HO_STATE_SHOW:
                _goUserChip.EvtBetChip_AllClear();
                _listKnockedOut.Clear();
                break;
            // Every state not listed above, such as later betting rounds, refreshes the slot
            // states, moves bet chips on and clears the per-round bet data.
            default:
                _goUserSlot.EvtUser_TableState();
                _goUserChip.EvtBetChip_NextTableState();
                _eventBetButtonController.EvtBetData_Clear();
                break;
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Applies a timer packet. A normal timer starts a seat's turn, and also the bet buttons when
    /// it is this client's turn. A lock timer locks the seat. Hide and timebank timers are ignored.
    /// </summary>
    IEnumerator OnResTimeInfo(object packet)
    {
        MPSC_TimeInfo Get_MPSC_TimeInfo = packet as MPSC_TimeInfo;

        switch ((MPSC_TimeInfo.TimerType)Get_MPSC_TimeInfo.bTimerType)
        {
            case MPSC_TimeInfo.TimerType.eTI_NORMAL:
                _goUserSlot.EvtUser_SetTurn(Get_MPSC_TimeInfo.cSeat, Get_MPSC_TimeInfo.bTime);
                if (bMySeat == Get_MPSC_TimeInfo.cSeat)
                {
                    _eventBetButtonController.EvtBet_SetTurn(Get_MPSC_TimeInfo.bTime);
                }
                break;
            case MPSC_TimeInfo.TimerType.eTI_LOCK:
                _goUserSlot.EvtUser_Lock(Get_MPSC_TimeInfo.cSeat, Get_MPSC_TimeInfo.bTime);
                break;
            // Hide and timebank types fall through without any UI change.
            case MPSC_TimeInfo.TimerType.eTI_HIDE:
                /* deprecated */
                break;
            case MPSC_TimeInfo.TimerType.eTI_TIMEBANK:
                /* using timebank */
                break;
        }


        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Sets every seat's stack from the result. For this client's own seat it also adds the income
    /// to the session totals, updates the room win/lose record and the game info panel, and picks
    /// the community reaction button when it reached showdown holding unfolded cards.
    /// </summary>
    IEnumerator OnResResultInfo(object packet)
    {
        MPSC_OH_ResultInfo Get_MPSC_OH_ResultInfo = packet as MPSC_OH_ResultInfo;

        // The loop variable is sbyte, so seats are compared with bMySeat without a cast.
        for (sbyte i = 0; i < _bMaxUser; i++)
        {
            _goUserSlot.EvtUser_SetPanMoney(i, Get_MPSC_OH_ResultInfo.n64Account[i]);

            if (bMySeat == i)
            {
                // n64IncomeAccount is added to both _lIncomeMoney and _lWinning, so a loss with
                // negative income lowers both.
                _lIncomeMoney += Get_MPSC_OH_ResultInfo.n64IncomeAccount[i];
                _lWinning += Get_MPSC_OH_ResultInfo.n64IncomeAccount[i];

                bool isOwnCard = _goUserSlot.EvtUser_IsOwnCard((byte)_bMySeat);
                // The win/lose record uses _lMyTotalReturnMoney, collected from pots in
                // OnResPotInfo, not this packet's income. The pot packets must arrive before this
                // result for the record to count a win.
                if (_lMyTotalReturnMoney > 0)
                {
                    _iRoomRecordWin++;
                }
                else
                {
                    _iRoomRecordLose++;
                }

                // Set only when income reaches 200 big blinds; for example, a 100 big blind needs
                // 20000 or more. It is only logged.
                bool isEventBattle = false;
                // 최소 200bb 이상일때
                if (lBBlind * 200 <= Get_MPSC_OH_ResultInfo.n64IncomeAccount[i])
                {
                    isEventBattle = true;
                    Debug.Log("SanLog Event : " + isEventBattle);
                }

                // Refreshes the game info panel with the updated record and _lWinning.
                _gameSceneManager.gameUI.SetGameInfo(_bGameOption, _iRoomRecordWin, _iRoomRecordLose, _lWinning);
                // The fold, playing-mask and card-ownership checks together make only a seat that
                // reached showdown with live cards get a reaction button.
                bool isFoldUser = _goUserSlot.EvtUserCard_GetFold((byte)_bMySeat);


                // 죽은 사람은 봐줄 필요가 없으므로. 
                bool amIinGame = _goUserSlot.EvtUser_IsPlayingMask((byte)bMySeat);

                // The win branch here uses positive income, which is a separate measure from the
                // returned-money test used for the record.
                if (Get_MPSC_OH_ResultInfo.n64IncomeAccount[i] > 0) // 이기는 경우라면
                {
                    // Winning reactions: "7" when the cached rank in g_tmpHandsInfo is 32 or
                    // higher, otherwise "5" if the slot controller reports other players folded,
                    // or "6".
                    if (isFoldUser == false && amIinGame && isOwnCard) // 이겼을 때 폴드되지 않은 상태라면
                    {
                        bool isAnotherUserFlod = _goUserSlot.EvtUser_CheckAnotherUserFold((byte)bMySeat); // 다른 사람이 폴드했는가?
                        Debug.Log("[sanlog:y] OnResResultInfo : Player Win");

                        if (g_tmpHandsInfo.rCardHand[bMySeat].dwPKHandHi >= 32u)
                        {
                            _goUserSlot.EvtUser_CommunityButton("7", (byte)bMySeat);    // 족보가 높은 경우
                        }
                        else
                        {
                            if (isAnotherUserFlod)
                            {
                                _goUserSlot.EvtUser_CommunityButton("5", (byte)bMySeat);  // 다른 사람이 폴드한 경우
                            }
                            else
                            {
                                _goUserSlot.EvtUser_CommunityButton("6", (byte)bMySeat);  // 상대를 이기는 경우
                            }
                        }
                    }
                }
                else
                {
                    // Losing reactions use "4" for a cached rank of 32 or higher and "3"
                    // otherwise. Both read g_tmpHandsInfo, so OnResHandsInfo must have run this
                    // hand.
                    if (isFoldUser == false && amIinGame && isOwnCard) // 졌을 때 폴드되지 않은 상태라면
                    {
                        Debug.Log("[sanlog:y] OnResResultInfo : Player Lose");
                        if (g_tmpHandsInfo.rCardHand[bMySeat].dwPKHandHi >= 32u)
                        {
                            _goUserSlot.EvtUser_CommunityButton("4", (byte)bMySeat);
                        }
                        else
                        {
                            _goUserSlot.EvtUser_CommunityButton("3", (byte)bMySeat);
                        }
                    }
                }
            }
        }

        NetworkLock = false;
        yield break;
    }


    /// <summary>
    /// Applies only this client's entry of the per-seat speed-button flags. Unseated clients ignore
    /// the packet.
    /// </summary>
    IEnumerator OnResSpeedBtnInfo(object packet)
    {
        MPSC_OH_SpeedBtnInfo Get_MPSC_OH_SpeedBtnInfo = packet as MPSC_OH_SpeedBtnInfo;

        if (bMySeat >= 0)
        {
            _eventBetButtonController.EvtSpeedBtn_ActiveFlag(Get_MPSC_OH_SpeedBtnInfo.dwSpeedBtn[(int)bMySeat]);
        }

        NetworkLock = false;
        yield break;
    }
    /// <summary>
    /// Shows or hides the wait-for-big-blind button and sets its check mark; any non-zero byte
    /// counts as true.
    /// </summary>
    IEnumerator OnResWaitForBB(object packet)
    {
        MPSC_OH_WaitForBB Get_MPSC_OH_WaitForBB = packet as MPSC_OH_WaitForBB;

        _eventBetButtonController.EvtWaitBB_ShowButton(Get_MPSC_OH_WaitForBB.bShow != 0 ? true : false);
        _eventBetButtonController.EvtWaitBB_Check(Get_MPSC_OH_WaitForBB.bCheck != 0 ? true : false);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Starts a betting turn: gives the seat its table action ID, loads the allowed selections and
    /// account into the bet buttons, then clears NetworkLock before playing the turn sound.
    /// </summary>
    IEnumerator OnResSelectReq(object packet)
    {
        MPSC_OH_SelectReq Get_MPSC_OH_SelectReq = packet as MPSC_OH_SelectReq;
        // The same dwTableActionID goes to both the slot and the bet buttons, pairing the seat
        // with the buttons for this action.
        _goUserSlot.EvtUser_SetActionID(Get_MPSC_OH_SelectReq.cSeat, Get_MPSC_OH_SelectReq.dwTableActionID);

        _eventBetButtonController.EvtBettingBtnSelect(Get_MPSC_OH_SelectReq.rSelect);
        _eventBetButtonController.EvtBettingBtn(Get_MPSC_OH_SelectReq.cSeat, Get_MPSC_OH_SelectReq.n64Account, Get_MPSC_OH_SelectReq.dwTableActionID);

        NetworkLock = false;

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_TURN, 0);
        yield break;
    }

    void ResponseSelectButton()
    {
    }

    /// <summary>
    /// Copies the new n64FP into the stored login info.
    /// </summary>
    IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_ChangeAccount Get_MPSC_ChangeAccount = packet as MPSC_ChangeAccount;
        Debug.Log("[SanLog:g]OnResChangeAccount" + Get_MPSC_ChangeAccount.account_info.n64FP);
        GlobalData.GetDBLoginInfo().n64FP = Get_MPSC_ChangeAccount.account_info.n64FP;
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Sets one seat's displayed stack to the reported cash amount.
    /// </summary>
    IEnumerator OnResAccountCashRes(object packet)
    {
        MPSC_AccountCashRes Get_MPSC_AccountCashRes = packet as MPSC_AccountCashRes;
        _goUserSlot.EvtUser_SetPanMoney(Get_MPSC_AccountCashRes.cSeat, Get_MPSC_AccountCashRes.n64Cash);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Decodes a generic status packet by bType. Depending on the type, n64Data holds a dealer
    /// seat, a participation mask, packed icon and seat bytes, or packed luck-box fields. Types
    /// without a branch, and several listed ones, change nothing.
    /// </summary>
    IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_StatusInfo Get_MPSC_R_StatusInfo = packet as MPSC_R_StatusInfo;

        MPSC_R_StatusInfo.Type I_Type = (MPSC_R_StatusInfo.Type)Get_MPSC_R_StatusInfo.bType;

        switch (I_Type)
        {
            // The dealer chip moves and the slot controller's dealer index is updated from the low
            // value of n64Data.
            case MPSC_R_StatusInfo.Type.eSI_DEALER_SEAT:
                _goUserChip.EvtDealerChip_Move((int)Get_MPSC_R_StatusInfo.n64Data);
                _goUserSlot.bDealer = (byte)Get_MPSC_R_StatusInfo.n64Data;
                break;
            case MPSC_R_StatusInfo.Type.eSI_REAL_PATICIPTATE:
                _goUserSlot.EvtUser_SetPlayUser(Get_MPSC_R_StatusInfo.n64Data);
                break;
            case MPSC_R_StatusInfo.Type.eSI_HIDE_PCARD:
                Debug.Log("OnResRStatusInfo~~~~~~~~~~ eSI_HIDE_PCARD :" + Get_MPSC_R_StatusInfo.n64Data);
                break;
            case MPSC_R_StatusInfo.Type.eSI_TRANSFER:
                Debug.Log("OnResRStatusInfo~~~~~~~~~~ eSI_TRANSFER :" + Get_MPSC_R_StatusInfo.n64Data);
                break;
            // LongToByte splits n64Data into bytes: byte 0 is used as the icon ID and byte 1 as
            // the seat.
            case MPSC_R_StatusInfo.Type.eSI_ICON_INDEX:
                {
                    byte[] btn64Data = Define.LongToByte(Get_MPSC_R_StatusInfo.n64Data);
                    byte iconid = btn64Data[0];
                    byte useSeatData = btn64Data[1];

                    _goUserSlot.EvtUser_SetIconIndex(useSeatData, iconid);
                }
                break;
            case MPSC_R_StatusInfo.Type.eSI_FREE_ROOM_PASSWORD:
                break;
            // BitConverter.GetBytes uses the machine's byte order. On little-endian platforms, the
            // 16-bit fields at offsets 0, 2, 4 and 6 are remain-mod, days, event type and active
            // tool. For example, 0x0004000200070010 gives remain-mod 16, days 7, type 2 and tool
            // 4.
            case MPSC_R_StatusInfo.Type.eSI_LUCKEY_BOX_COUNT:
                {
                    byte[] int8arr = System.BitConverter.GetBytes(Get_MPSC_R_StatusInfo.n64Data);
                    Debug.Log("[sanlog:r] arrByte.Length" + int8arr.Length);

                    int iLuckEventType = System.BitConverter.ToInt16(int8arr, 4);
                    int iAciveToolNum = System.BitConverter.ToInt16(int8arr, 6);
                    int iToolAmountRemainMod = System.BitConverter.ToInt16(int8arr, 0);
                    int iToolAmountDays = System.BitConverter.ToInt16(int8arr, 2);

                    Debug.Log("[neo:g]Luck Type:" + iAciveToolNum + "Count:" + iToolAmountDays);

                    // Counts are applied only when the event type matches the luck event currently
                    // shown; any other type deactivates the luck UI.
                    if (iLuckEventType == _LuckEvent.currentEventType)
                    {
                        _LuckEvent.EvtLuck_SetServerID(this.ServerID, iLuckEventType, false);
                        _LuckEvent.EvtUIBtn_SetCount(iAciveToolNum, iToolAmountDays, iToolAmountRemainMod);
                    }
                    else
                    {
                        _LuckEvent.EvetLuck_Deactive();
                    }
                }
                break;

            // Here all 8 bytes are read back as one Int64, so the event type is the whole n64Data.
            case MPSC_R_StatusInfo.Type.eSI_SHOW_LUCKEY_BOX:
                {
                    byte[] int8arr = System.BitConverter.GetBytes(Get_MPSC_R_StatusInfo.n64Data);
                    long iLuckEventType = System.BitConverter.ToInt64(int8arr, 0);

                    Debug.Log("[San:g]luckEventType:" + iLuckEventType);

                    if (iLuckEventType == _LuckEvent.currentEventType)
                        _LuckEvent.EvtLuckEffect_Show(true);
                    else
                        _LuckEvent.EvtLuckEffect_Show(false);
                }
                break;

            // On little-endian platforms the money is the low 32 bits and the event type the high
            // 32 bits. For example, (3 << 32) | 500 gives type 3 and money 500.
            case MPSC_R_StatusInfo.Type.eSI_LUCKEY_BOX_RESULT:
                {
                    byte[] int8arr = System.BitConverter.GetBytes(Get_MPSC_R_StatusInfo.n64Data);
                    int iLuckEventType = System.BitConverter.ToInt32(int8arr, 4);
                    long lMoney = System.BitConverter.ToInt32(int8arr, 0);

                    Debug.Log("[neo:g]Luck Type:" + iLuckEventType + "lMoney:" + lMoney);

                    _LuckEvent.EvtLuckResult_SetResult(iLuckEventType, lMoney);

                }
                break;

            // Handled by Get_MiniGame_EventTicekt; n64Data is not read here.
            case MPSC_R_StatusInfo.Type.eSI_GET_9TH_EVENT_TICKET:
                {
                    Get_MiniGame_EventTicekt();
                }
                break;

            case MPSC_R_StatusInfo.Type.eSI_ROOM_MASTER:
                break;

            case MPSC_R_StatusInfo.Type.eSI_JACKPOT_MONEY:
                // not supported yet, maybe..
                break;
            case MPSC_R_StatusInfo.Type.eSI_SEED_MONEY:
                // not supported yet, maybe..
                break;

            case MPSC_R_StatusInfo.Type.eSI_FANTASY_SEAT:
                break;
        }
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Collects bets into the pots: clears toggle buttons, shows pot 0 and the sum of pots 1 to 5
    /// as in the snapshot, and moves bet chips to the pot. On a showdown it also arms the first
    /// winning-rate display, deletes the chips and waits longer.
    /// </summary>
    IEnumerator OnResChipTableInfo(object packet)
    {
        MPSC_OH_ChipTableInfo Get_MPSC_OH_ChipTableInfo = packet as MPSC_OH_ChipTableInfo;
        // Toggle buttons are cleared first, before the pot displays change.
        _eventBetButtonController.EvtToggleBtnClear();

        // Pot 0 is shown alone and pots 1 to 5 go into lMoney; for example, [300,40,0,0,0,0] shows
        // 300 and 40.
        long lMoney = 0, potMoney = (long)Get_MPSC_OH_ChipTableInfo.n64CurPot[0];
        for (byte i = 1; i < 6; i++)
        {
            lMoney += (long)Get_MPSC_OH_ChipTableInfo.n64CurPot[i];
            potMoney += (long)Get_MPSC_OH_ChipTableInfo.n64CurPot[i];
        }
        _goUserChip.EvtPotMoney(0, Get_MPSC_OH_ChipTableInfo.n64CurPot[0]);
        _goUserChip.EvtPotMoney(1, lMoney);

        _goUserChip.EvtBetChip_MovePot();

        // The showdown test receives the run-it-twice state. True sets _isFirstUserRate so the
        // next OnWinningRateInfo prints at once, and waits 1 s instead of 0.5 s.
        if (_goUserSlot.EvtUser_CheckShowDown(_eRunItTwice) == true)
        {
            _isFirstUserRate = true;
            _goUserChip.EvtBetChip_Delete();
            yield return YieldCache.WaitForSeconds(1f);
        }
        else
        {
            yield return YieldCache.WaitForSeconds(0.5f);
        }
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Passes the allowed show/muck flags to the bet controller. OnResStageClear resets them to 0.
    /// </summary>
    IEnumerator OnResShowReq(object packet)
    {
        MPSC_OH_ShowReq _Get = packet as MPSC_OH_ShowReq;
        _eventBetButtonController.EvtShowMuck_SetFlag(_Get.dwBtnFlags);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Accepted only to clear NetworkLock; the show info is not read.
    /// </summary>
    IEnumerator OnResShowInfo(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Replies to the end-of-stage request only while _isStageEndCondition is true. After a 2 s
    /// wait it sends the reply with the bet controller's stage number and resets the observer rank
    /// table. When a table change was requested on the change-table panel, no reconnect is running
    /// and this client still holds cards, it also closes the connection.
    /// </summary>
    IEnumerator OnResStageEndReq(object packet)
    {
        // OnResStageClear sets this flag and OnMoreChipsInfo clears it for this client's own
        // rebuy, so during a rebuy no reply is sent.
        if (_isStageEndCondition)
        {
            yield return YieldCache.WaitForSeconds(2f);

            // The stage number comes from the bet controller, which OnResStageInfo keeps current
            // through EvtShowMuck_SetStageNo.
            uint stageNo = _eventBetButtonController.StageNo;

            SendPacketManager.Send_MPCS_StageEndRes(this.ServerID, stageNo);

            ClassSingleton<ObserverHandRankingTable>.Instance.init((int)SharedDefine.SharedEnum.SI.SI_THREE);

            if (_gameSceneManager.gameUI.obj_ChangeTable.activeInHierarchy)
            {
                bool _iscard = _goUserSlot.EvtUser_IsOwnCard((byte)_bMySeat);

                // All three conditions must hold before Send_MPBT_ConnectClose goes out.
                if (GameManager.Instance.isOnChangeTable && ReconnectBase.isReconnecting == false && _iscard == true)
                    SendPacketManager.Send_MPBT_ConnectClose(this.ServerID);
            }
        }
        NetworkLock = false;
    }

    void SendStageEndRes()
    {
    }



    /// <summary>
    /// Writes revealed mucked cards into the hand history for each seat. Entries beyond _bMaxUser
    /// are ignored, and a null packet or card list skips the loop.
    /// </summary>
    IEnumerator OnResMuckCardInfo(object packet)
    {
        MPSC_OH_MuckCardInfo _MPSC_OH_MuckCardInfo = packet as MPSC_OH_MuckCardInfo;
        if (_MPSC_OH_MuckCardInfo != null && _MPSC_OH_MuckCardInfo.rPCardInfo != null)
        {
            Debug.Log("MPSC_OH_MuckCardInfo");
            // The loop is bounded by the array length and also checks _bMaxUser, so a longer array
            // cannot write past the table size.
            for (int i = 0; i < _MPSC_OH_MuckCardInfo.rPCardInfo.Length; i++)
            {
                if (i < _bMaxUser)
                    HandHistoryData.currentHandHistoryData.SetPCard(i, _MPSC_OH_MuckCardInfo.rPCardInfo[i].bCard);
            }
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Hands the whole result-users packet to the slot controller.
    /// </summary>
    IEnumerator OnResResultUserInfo(object packet)
    {
        MPCS_OH_ResultUsersInfo Get_MPCS_OH_ResultUserInfo = packet as MPCS_OH_ResultUsersInfo;
        _goUserSlot.EvtUser_ResultUserInfo(Get_MPCS_OH_ResultUserInfo);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Caches the showdown hand packet in g_tmpHandsInfo for OnResPotInfo, OnResResultInfo and
    /// PrintMPSC_HandInfo, then writes each seat's rank and hi cards to the hand history.
    /// </summary>
    IEnumerator OnResHandsInfo(object packet)
    {
        MPSC_OH_HandsInfo Get_MPSC_OH_HandsInfo = packet as MPSC_OH_HandsInfo;
        // The packet object itself is stored, so the rank rewrite in the loop below is also seen
        // later through g_tmpHandsInfo.
        this.g_tmpHandsInfo = Get_MPSC_OH_HandsInfo;

        for (byte i = 0; i < _bMaxUser; i++)
        {
            string strHandCard = "OnResHandsInfo Seat:" + i + " bEnableHi:" + Get_MPSC_OH_HandsInfo.rCardHand[i].bEnableHi;
            for (int j = 0; j < 5; j++)
            {
                strHandCard += " (" + j + "-" + Get_MPSC_OH_HandsInfo.rCardHand[i].bCardHi[j] + ") ";
            }

            // A seat with bEnableHi above 0 but rank 0 is stored as rank 2 in the cached packet
            // and the history.
            if (Get_MPSC_OH_HandsInfo.rCardHand[i].bEnableHi > 0 && Get_MPSC_OH_HandsInfo.rCardHand[i].dwPKHandHi == 0)
                Get_MPSC_OH_HandsInfo.rCardHand[i].dwPKHandHi = 2u;

            HandHistoryData.currentHandHistoryData.SetJokbo(i, Get_MPSC_OH_HandsInfo.rCardHand[i].dwPKHandHi, Get_MPSC_OH_HandsInfo.rCardHand[i].bCardHi);
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Awards one pot. It sets the history money type and pot total, marks winners and losers per
    /// seat, rebuilds the knocked-out list, and finds the best-ranked winner. It prints hand labels
    /// and plays the rank animation once per winner, highlights the winning cards on the main pot,
    /// moves the chips and tracks this client's winnings.
    /// </summary>
    IEnumerator OnResPotInfo(object packet)
    {
        MPSC_OH_PotInfo Get_MPSC_OH_PotInfo = packet as MPSC_OH_PotInfo;
        uint dwMaxJokbo = 0;
        int iMaxNum = -1;
        bool bRank = false;

        // The clapping animation plays only when the slot controller reports an all-in battle.
        if (_goUserSlot._isAllinBattle)
            _Dealer.SetOnceSpineDealerAnimation("clapping", 1.5f);

        _goTableCard.EvtTableCard_ResetEdge();

        // Money type order: tournament kinds (or kind bit 16) first, then gold game kinds, then
        // blinds outside the seed-money section, which also count as gold. Only the rest use the
        // default type.
        if (Define.BITGAMETOURNA(this.bGameKind) || Define.BITGAMEKIND(this.bGameKind, 16u))
            HandHistoryData.eMoneyType = Define.eMoneyType.MONEY_TOURNA;
        else if (Define.IS_GAMEKIND_GOLD(this.bGameKind, this.lSBlind))
            HandHistoryData.eMoneyType = Define.eMoneyType.MONEY_GOLD;
        else if (!DataHelper.Instance().FindOrCreateNew<TableOptions>().IsSeedMoneySection(this.lSBlind))
            HandHistoryData.eMoneyType = Define.eMoneyType.MONEY_GOLD;
        else
            HandHistoryData.eMoneyType = Define.eMoneyType.MONEY_DEFAULT;

        // Pot sizes add up into lTotalPot, so a hand with a main pot and a side pot records their
        // sum.
        HandHistoryData.currentHandHistoryData.lTotalPot += Get_MPSC_OH_PotInfo.n64PotMoney;

        int viewRunItTwice = (int)_eRunItTwice;
        bool second_pot = false;
        // Only pot index 1 while run-it-twice is active counts as the second run; results and
        // collected amounts for that pot go into the second-run history slot.
        if (viewRunItTwice != 0 && 1 == Get_MPSC_OH_PotInfo.bPotIndex)   // pot index 1 is second pot.
            second_pot = true;

        // Each seat's card edge is reset first, so edges from an earlier pot do not carry over.
        for (byte i = 0; i < _bMaxUser; i++)
        {
            _goUserSlot.EvtUserCard_ResetEdge(i);           // 졌으면 에지제거
            // bRank becomes true when any seat in the cached hands packet has bEnableHi, which
            // enables the rank animation and the main-pot highlighting.
            if (g_tmpHandsInfo.rCardHand[i].bEnableHi > 0)  // 이긴 사람이 있으면
                bRank = true;

            // A positive return for the seat makes it a winner of this pot.
            if (Get_MPSC_OH_PotInfo.n64ReturnHi[i] > 0)
            {
                Debug.Log("HoldemGameNetHandler::OnResPotInfo i:" + i + " n64ReturnHi" + Get_MPSC_OH_PotInfo.n64ReturnHi[i]);

                _goUserSlot.EvtUser_ReturnMoney(i, Get_MPSC_OH_PotInfo.n64ReturnHi[i]);
                _goUserSlot.EvtUser_SetWinner(i, 0);

                HandHistoryData.currentHandHistoryData.SetUserInfo(i, _goUserSlot.EvtUser_Name(i), _goUserSlot.EvtUser_Usn(i));
                HandHistoryData.currentHandHistoryData.SetResult(i, HandHistoryUserInfo.E_Result.WIN, second_pot);
                HandHistoryData.currentHandHistoryData.SetUserCollected(i, Get_MPSC_OH_PotInfo.n64ReturnHi[i], second_pot);

                string NickName = "";
                NickName = _goUserSlot.EvtUser_Name(i);
                NickName = NickName.Trim();
                // A winner is added to _listKnockedOut only if no entry with the same user number
                // exists; the list is cleared at showdown in OnResTableState.
                bool bknock = true;
                foreach (sTournaResultUser info in _listKnockedOut)
                {
                    if (info.usn == _goUserSlot.EvtUser_Usn(i))
                        bknock = false;
                }

                if (bknock == true)
                {
                    sTournaResultUser _sinfo = new sTournaResultUser(_goUserSlot.EvtUser_Usn(i), NickName);
                    _listKnockedOut.Add(_sinfo);
                }
                // Uses <=, so on equal ranks the later seat wins. For example, seats 1 and 3 both
                // at rank 40 give iMaxNum 3.
                if (dwMaxJokbo <= (g_tmpHandsInfo.rCardHand[i].dwPKHandHi))
                {
                    dwMaxJokbo = (g_tmpHandsInfo.rCardHand[i].dwPKHandHi);
                    iMaxNum = i;
                }
            }
            else
            {
                // Seats with no return get the deduct-money display instead.
                _goUserSlot.EvtUser_ReturnDeductMoney(i);

                if (_goUserSlot.EvtUser_IsOwnCard(i))
                {
                    HandHistoryData.currentHandHistoryData.SetUserInfo(i, _goUserSlot.EvtUser_Name(i), _goUserSlot.EvtUser_Usn(i));
                    // LOSE is written only when no result is recorded yet for that run, so an
                    // earlier FOLD or WIN is kept.
                    if (HandHistoryUserInfo.E_Result.NONE == HandHistoryData.currentHandHistoryData.Get_Result(i, second_pot))
                        HandHistoryData.currentHandHistoryData.SetResult(i, HandHistoryUserInfo.E_Result.LOSE, second_pot);
                }
            }
        }

        // Hand labels are printed after the winner/loser pass, so the labels follow the updated
        // slots.
        PrintMPSC_HandInfo(Get_MPSC_OH_PotInfo.bPotIndex);

        // Playing only when the best winner differs from _iWinnerSeat keeps later side pots for
        // the same winner from repeating the animation. _iWinnerSeat goes back to -1 at start
        // time.
        if (bRank == true && iMaxNum != _iWinnerSeat) // 사이드 팟에 의한 재생 방지
        {
            _iWinnerSeat = iMaxNum;
            _jokboAnimCon.PlayAnimation(dwMaxJokbo);
        }

        // 메인팟에서만 카드 이펙트
        if (Get_MPSC_OH_PotInfo.bPotIndex == 0)
        {
            // On the main pot all seat cards and the board are darkened first. Each winner's five
            // hi cards are then lit, with the first two on the seat's hand and the other three on
            // the board.
            if (bRank == true)
            {
                for (int i = 0; i < _bMaxUser; i++)
                {
                    _goUserSlot.EvtUserCard_SetDark((byte)i);
                }

                _goTableCard.EvtTableCard_SetDarkAll();

                for (int i = 0; i < _bMaxUser; i++)
                {
                    if (Get_MPSC_OH_PotInfo.n64ReturnHi[i] > 0)
                    {
                        string str = "tmpHandsInfo ";

                        for (byte j = 0; j < 5; j++)
                        {
                            str += j + "-" + g_tmpHandsInfo.rCardHand[i].bCardHi[j] + ", ";

                            // Entries 2 to 4 of bCardHi are treated as board cards and get the
                            // table winner edge. Entries 0 and 1 lift the seat's dark box and edge
                            // its hand card.
                            if (j >= 2)
                            {
                                _goTableCard.EvtTableCard_SetWinnerEdge(g_tmpHandsInfo.rCardHand[i].bCardHi[j]);
                            }
                            else
                            {
                                _goUserSlot.EvtUser_CleanDarkBox((byte)i);
                                _goUserSlot.EvtUserCard_SetEdge((byte)i, g_tmpHandsInfo.rCardHand[i].bCardHi[j]);
                            }
                        }
                    }
                }
            }
        }

        // Moves this pot's chips to the winners using the same per-seat return array.
        _goUserChip.EvtPotMoney_MoveToWinner(Get_MPSC_OH_PotInfo.bPotIndex, Get_MPSC_OH_PotInfo.n64PotMoney, Get_MPSC_OH_PotInfo.n64ReturnHi);
        // The win snow effect is removed for every pot and added back below only when this
        // client's own seat is the best winner.
        PopupManager.Instance.SnowEffect_DelBit(Define.eSNOW_EFFECT.EFFECT_WIN);

        if (_bMySeat >= 0)
        {
            if (iMaxNum == _bMySeat)
            {
                PopupManager.Instance.SnowEffect_AddBit(Define.eSNOW_EFFECT.EFFECT_WIN);
            }

            // _lMyTotalReturnMoney adds up over all pots of the hand, and OnResResultInfo reads
            // the total for the win/lose record.
            if (Get_MPSC_OH_PotInfo.n64ReturnHi[_bMySeat] > 0)
            {
                _lMyTotalReturnMoney += Get_MPSC_OH_PotInfo.n64ReturnHi[_bMySeat];
            }
        }

        // A 0.7 s pause per pot before NetworkLock is cleared.
        yield return YieldCache.WaitForSeconds(0.7f);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Records a seat's current hand rank. For this client's own seat it also caches the packet for
    /// the board-card handlers and stores the hi cards in history. Other seats get a history rank
    /// without cards.
    /// </summary>
    IEnumerator OnResCardHandInfo(object packet)
    {
        MPSC_OH_CardHandInfo Get_MPSC_OH_CardHandInfo = packet as MPSC_OH_CardHandInfo;
        // NetworkLock is cleared at the start here, unlike most handlers, so the early return
        // below cannot leave it set.
        NetworkLock = false;
        if (Get_MPSC_OH_CardHandInfo.cSeat == bMySeat)
        {
            this.temp_MPSC_CardHandInfo = Get_MPSC_OH_CardHandInfo;
            // When the first two hi cards are both 0 the packet stays cached, but the history
            // update is skipped.
            if (Get_MPSC_OH_CardHandInfo.rCardHand.bCardHi[0] == 0 && Get_MPSC_OH_CardHandInfo.rCardHand.bCardHi[1] == 0)
                yield break;

            HandHistoryData.currentHandHistoryData.SetJokbo(Get_MPSC_OH_CardHandInfo.cSeat, Get_MPSC_OH_CardHandInfo.rCardHand.dwPKHandHi, Get_MPSC_OH_CardHandInfo.rCardHand.bCardHi);
        }
        else
        {
            HandHistoryData.currentHandHistoryData.SetJokbo(Get_MPSC_OH_CardHandInfo.cSeat, Get_MPSC_OH_CardHandInfo.rCardHand.dwPKHandHi, null);
        }
        yield break;
    }

    /// <summary>
    /// Applies a seat's check-option packet. For this client's own seat, type 0 sets the
    /// wait-for-big-blind check and type 2 sets the sit-out-next-hand check. Any seat with type 2
    /// unchecked gets its icon index reset to 0.
    /// </summary>
    IEnumerator OnResCheckOptionInfo(object packet)
    {
        MPBT_OH_CheckOptionInfo Get_MPBT_OH_CheckOptionInfo = packet as MPBT_OH_CheckOptionInfo;
        Debug.Log("MPBT_OH_CheckOptionInfo cSeat:" + Get_MPBT_OH_CheckOptionInfo.cSeat + " bType:" + Get_MPBT_OH_CheckOptionInfo.bType + " bCheck:" + Get_MPBT_OH_CheckOptionInfo.bCheck);

        if (Get_MPBT_OH_CheckOptionInfo.cSeat == bMySeat)
        {
            if (Get_MPBT_OH_CheckOptionInfo.bType == 0)
                _eventBetButtonController.EvtWaitBB_Check(Get_MPBT_OH_CheckOptionInfo.bCheck != 0 ? true : false);

            if (2 == Get_MPBT_OH_CheckOptionInfo.bType)
            {
                _goUserSlot.EvtUser_SitoutNextHandCheck((byte)Get_MPBT_OH_CheckOptionInfo.cSeat, Get_MPBT_OH_CheckOptionInfo.bCheck > 0 ? true : false);
                _eventBetButtonController.EvtNextHand_Check(Get_MPBT_OH_CheckOptionInfo.bCheck > 0 ? true : false);
            }
        }

        // Runs for every seat, not just this client's own, so other players' sit-out icons clear
        // when they uncheck.
        if (2 == Get_MPBT_OH_CheckOptionInfo.bType && Get_MPBT_OH_CheckOptionInfo.bCheck == 0)
        {
            _goUserSlot.EvtUser_SetIconIndex((byte)Get_MPBT_OH_CheckOptionInfo.cSeat, 0);
        }

        NetworkLock = false;
        yield break;
    }


    /// <summary>
    /// Opens the buy-in popup only when the packet targets this client's own seat. The currency
    /// passed is gold in gold rooms and default otherwise.
    /// </summary>
    IEnumerator OnBuyinInfo(object packet)
    {
        MPSC_BuyinInfo Get_PPacket = packet as MPSC_BuyinInfo;
        Debug.Log("OnBuyinInfo Seat:" + Get_PPacket.cSeat + " MySeat:" + bMySeat);

        if (bMySeat == (sbyte)Get_PPacket.cSeat)
        {

            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0);
            BuyinPopup popup;
            // CreatePopup may return null, in which case the popup is not initialised.
            popup = PopupManager.Instance.CreatePopup<BuyinPopup>(PopupManager.Popup_Type.INGAME_BUYIN_POPUP, PopupManager.Popup_ActionType.ScaleAction);
            if (null != popup)
            {
                popup.Init(this.ServerID, Get_PPacket, this.bGameKind, this.lSBlind, isGoldRoom == true ? Define.eMoneyType.MONEY_GOLD : Define.eMoneyType.MONEY_DEFAULT, this._bGameOption);
            }
        }
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Sets the leave-room flag on AssignManager if it is not already set.
    /// </summary>
    IEnumerator OnCloseInfo(object packet)
    {
        if (AssignManager.Instance.bTryToLeaveGameRoom == false)
            AssignManager.Instance.bTryToLeaveGameRoom = true;

        yield break;
    }

    /// <summary>
    /// Only message type 6 is shown, as chat on the sender's seat; other types are only logged.
    /// </summary>
    IEnumerator OnSysMsg(object packet)
    {
        MPBT_SysMsg Get_MPBT_SysMsg = packet as MPBT_SysMsg;
        Debug.Log("OnSysMsg bType:" + Get_MPBT_SysMsg.bType + " cSeat" + Get_MPBT_SysMsg.cSeat + "");

        if (Get_MPBT_SysMsg.bType == 0x06)
        {
            _goUserSlot.EvtUser_Chat((byte)Get_MPBT_SysMsg.cSeat, Get_MPBT_SysMsg.pMsg);
        }

        yield break;
    }

    /// <summary>
    /// Applies a stack cap for the user number in the packet: the matching seat shows the capped
    /// amount deducted. When the user is this client, it also plays the dummy deduct-chip effect
    /// and shows the deduct area, plus a help panel in non-gold rooms when the deduct-chip option
    /// is off.
    /// </summary>
    IEnumerator OnActivate_150bbCap(object pck)
    {
        // Read once at entry, so the option value decides the branch below even if it changes
        // during the handler.
        bool bDeductChip = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_DEDUCT_CHIP) == true ? true : false;
        int iUSN = 0;
        long n64Account = 0, n64PlayMoney = 0, n64CapMoney = 0;
        MPSC_Activate_150bbCap Get_MPSC_Activate_150bbCap = pck as MPSC_Activate_150bbCap;
        iUSN = Get_MPSC_Activate_150bbCap.nUserNo;
        n64Account = Get_MPSC_Activate_150bbCap.n64Account;
        n64PlayMoney = Get_MPSC_Activate_150bbCap.n64PlayMoney;
        n64CapMoney = Get_MPSC_Activate_150bbCap.n64CapMoney;

        // Every seat whose USN matches gets EvtUser_DeductMoney with the cap amount.
        for (byte i = 0; i < _bMaxUser; i++)
        {
            if (_goUserSlot.lUser[i].USN == iUSN)
            {
                _goUserSlot.EvtUser_DeductMoney(i, n64CapMoney);
            }
        }

        if (GlobalData.g_iMyUserNo == iUSN)
        {
            //chip-area
            GameSceneManager GameScene = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();

            // The dummy user info is created once, anchored at the top left and shifted down 32
            // units, and reused on later caps.
            if (AssignManager.Instance.CheckDummyUserInfo() == false)
                AssignManager.Instance.InitDummyUserInfo(GameScene.gameUI.GetAnchorTopLeft(), Vector3.down * 32f);

            AssignManager.Instance.OpenDummyDeductChipEffect(n64Account, n64PlayMoney, n64CapMoney);

            if (bDeductChip)
            {
                Debug.Log("!OpenDummyDeductChipEffect MPSC_Activate_150bbCap bDeductChip :" + bDeductChip);
                // Both branches show the deduct area with the cap multiplied by 10; for example, a
                // cap of 150 shows 1500.
                _gameSceneManager.gameUI.onDeductArea(n64CapMoney * 10);
                _gameSceneManager.gameUI.offDeductHelp();
            }
            else
            {
                Debug.Log("!OpenDummyDeductChipEffect MPSC_Activate_150bbCap bDeductChip :" + bDeductChip);
                _gameSceneManager.gameUI.onDeductArea(n64CapMoney * 10);

                if (_gameSceneManager.gameUI.GetCurBaseGame().isGoldRoom)
                {
                    _gameSceneManager.gameUI.offDeductHelp();
                }
                else
                {
                    // The help panel gets account, play money and cap, each multiplied by 10,
                    // before it is shown.
                    _gameSceneManager.gameUI.AccountMoney = n64Account * 10;
                    _gameSceneManager.gameUI.PlayMoney = n64PlayMoney * 10;
                    _gameSceneManager.gameUI.CapMoney = n64CapMoney * 10;

                    _gameSceneManager.gameUI.onDeductHelp();
                }
            }
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Handles a server error. It always deactivates this client's community button when seated,
    /// then shows a popup or buy-in handling for the codes listed. Other codes are only logged.
    /// </summary>
    IEnumerator OnSysError(object packet)
    {

        MPBT_SysError Get_MPBT_SysError = packet as MPBT_SysError;
        Debug.Log("OmahaGameNetHandler::OnSysError Type:" + Get_MPBT_SysError.bType + " Code:" + Get_MPBT_SysError.dwCode);

        if (_bMySeat > -1)
        {
            _goUserSlot.EvtUser_DeactiveCommunityButton((byte)_bMySeat);
        }

        switch (Get_MPBT_SysError.dwCode)
        {
            // Code 8 shows the gold-room message without a callback in gold rooms. Other rooms get
            // the not-enough-money message, whose OK opens the store.
            case 8:
                if (Define.IS_GAMEKIND_GOLD(bGameKind, lSBlind) == true)
                    PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SECOND_CURRENCY_INGAME_STR16"), null, 30);
                else
                    PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SYS_ENOUGH_MONEY"), OnPopupStore, 30);
                break;
            // Codes 19 and 29 share the buy-in money-over handling and hide the buy-in view.
            case 19:
            case 29:
                EvtErrBuyin_MoneyOver();
                _goBuyin.Hide();
                break;
            // Codes 26 and 27 each show a single OK popup, for table close and stand up
            // respectively.
            case 26:
                {
                    CreatePopup_Ok(StringPack.GetString("STRING_SYS_TABLE_CLOSE"), null);
                    break;
                }
            case 27:
                CreatePopup_Ok(StringPack.GetString("STRING_SYS_STAND_UP"), null);
                break;
            // Code 28 is listed but has no action.
            case 28:
                break;
        }

        NetworkLock = false;
        yield break;
    }

    IEnumerator OnSysDefinedMsg(object packet)
    {
        MPBT_DefinedMsg _get = packet as MPBT_DefinedMsg;
        _goUserSlot.EvtUser_DefineMsg(_get);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Moves the client to another game server. It shows loading, asks the network layer to
    /// disconnect this server, marks the game-server connection not ready, and connects with the
    /// new server number, IP parts, port and table number from the packet.
    /// </summary>
    IEnumerator OnTransferInfo(object packet)
    {
        PopupManager.Instance.AddLoading();
        // Disconnect and the not-ready flag come before ConnectGameServerInfo, so the new
        // connection starts from a cleared state.
        NetworkManager.instance.SetRequestDisconnect(ServerID);
        ClassSingleton<ConnectGameInfo>.Instance.IsGSConnectReady = false;
        MPSC_TransferInfo Get_MPSC_TransferInfo = packet as MPSC_TransferInfo;
        // The SI number is this table's game kind; the four IP parts and the port are copied from
        // the packet as they are.
        MS_GSInfo gsInfo = new MS_GSInfo();
        gsInfo.bSINo = this.bGameKind;
        gsInfo.bGSNo = Get_MPSC_TransferInfo.trans_data.bGSNo;
        gsInfo.dwServerIp[0] = Get_MPSC_TransferInfo.trans_data.dwIp[0];
        gsInfo.dwServerIp[1] = Get_MPSC_TransferInfo.trans_data.dwIp[1];
        gsInfo.dwServerIp[2] = Get_MPSC_TransferInfo.trans_data.dwIp[2];
        gsInfo.dwServerIp[3] = Get_MPSC_TransferInfo.trans_data.dwIp[3];
        gsInfo.wGSPort = Get_MPSC_TransferInfo.trans_data.wPort;

        if (gsInfo == null)
        {
            Debug.LogError("OnTransferInfo gsInfo == null bGSNo:" + Get_MPSC_TransferInfo.trans_data.bGSNo);
        }

        ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(gsInfo, Get_MPSC_TransferInfo.trans_data.wTableNo, Get_MPSC_TransferInfo.trans_data.bGSNo, gsInfo.bSINo);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Checks the bankrupt seat mask and deactivates the community button when this client's own
    /// seat is marked.
    /// </summary>
    IEnumerator OnBankrupt(object packet)
    {
        MPSC_Bankrupt Get_MPSC_Bankrupt = packet as MPSC_Bankrupt;

        Debug.Log("OnBankrupt");

        if (bMySeat >= 0)
        {
            // Tests bits 0 to 5 only. For example, mask 36 (bits 2 and 5) with own seat 2
            // deactivates the button.
            for (int i = 0; i < 6; i++)
            {
                if (((long)Get_MPSC_Bankrupt.dwBankruptSeatMark & (1 << i)) > 0L && bMySeat == i)
                {
                    _goUserSlot.EvtUser_DeactiveCommunityButton((byte)bMySeat);
                }
            }
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Caches the winning-rate packet for PrintMPSC_CardHandInfo. It prints rates at once only when
    /// OnResChipTableInfo has just flagged a showdown, then logs each seat's rate.
    /// </summary>
    IEnumerator OnWinningRateInfo(object packet)
    {
        MPSC_OH_WinningRateInfo Get_MPSC_WinningRateInfo = packet as MPSC_OH_WinningRateInfo;
        this.temp_MPSC_WinningRateInfo = Get_MPSC_WinningRateInfo;

        // _isFirstUserRate is cleared after the first print, so later rate packets wait for the
        // next board-card refresh.
        if (_isFirstUserRate)
        {
            this.PrintMPSC_WinningRateInfo();
            _isFirstUserRate = false;
        }

        for (int i = 0; i < _bMaxUser; i++)
        {
            Debug.Log("OnWinningRateInfo i:" + i + " Rate:" + Get_MPSC_WinningRateInfo.fWinningRate[i] + " dwPKHandHi:" + Get_MPSC_WinningRateInfo.rWinnerPos[i].dwPKHandHi);
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Stores the tournament's rebuy and add-on costs and chips, sets the money type from the
    /// tournament's gold flag and clears the cached best hand. When state bit 2 is set, it shows
    /// the start countdown.
    /// </summary>
    IEnumerator OnTournamentOption(object packet)
    {
        MPSC_OH_TournamentOption _get = packet as MPSC_OH_TournamentOption;
        Debug.Log(string.Format("OnTournamentOption bCurrentState:{0}, dwRemainOrPassedTime:{1}, bMaxLevel:{2}, dwRequireRebuyMoney:{3}, dwRebuyChips:{4}, dwRequireAddonMoney:{5}, dwAddonChips:{6}"
            , _get.bCurrentState, _get.dwRemainOrPassedTime, _get.bMaxLevel, _get.lRequireRebuyMoney, _get.lRebuyChips, _get.lRequireAddonMoney, _get.lAddonChips));

        // The lookup by ServerID must find a tournament entry, because its gold flag is read on
        // the next line.
        LMSC_TMLobbyInfoRes _Game = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByServerID(this.ServerID);
        GameManager.Instance.SetGameGoldMoneyType(_Game.t_tour_info.bGold == 1);
        GameManager.Instance.lTournamentRebuyMoney = _get.lRequireRebuyMoney;
        GameManager.Instance.lTournamentRebuyChips = _get.lRebuyChips;
        GameManager.Instance.lTournamentAddonMoney = _get.lRequireAddonMoney;
        GameManager.Instance.lTournamentAddonChips = _get.lAddonChips;
        GameManager.Instance.ClearBestHandCached();

        // Times above 4,000,000,000 are shown as 0; for example, 4294967295 becomes 0 while 600
        // stays 600.
        uint dwRemainTime = _get.dwRemainOrPassedTime > 4000000000u ? 0 : _get.dwRemainOrPassedTime;

        if (Define.BITCOMPARE(_get.bCurrentState, 2u))
        {
            this._goTournamentMsg.SetTournamentStartTime(dwRemainTime);
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Applies tournament status by bType: final-table seating, hand-for-hand balancing on or off,
    /// closing rebuy and add-on, or the final-table camera transition. n64Data 1 means the on case
    /// in each branch.
    /// </summary>
    IEnumerator OnTStatusInfo(object packet)
    {
        MPSC_T_StatusInfo _get = packet as MPSC_T_StatusInfo;
        Debug.Log(string.Format("OnTStatusInfo Type:{0}, Data:{1}", _get.bType, _get.n64Data));

        switch ((MPSC_T_StatusInfo.eType)_get.bType)
        {
            case MPSC_T_StatusInfo.eType.eSI_FINAL_TABLE:
                if (_get.n64Data == 1) // final table
                {
                    _goUserSlot.OnFinal();
                }
                break;
            case MPSC_T_StatusInfo.eType.eSI_HAND_FOR_HAND:
                if (_get.n64Data == 1) // hand for hand
                {
                    this._goTournamentMsg.SetTableBalancing(true);
                }
                else // hand for hand 에서 일반 게임으로 변경되었다면
                {
                    this._goTournamentMsg.SetTableBalancing(false);
                }
                break;

            // Closes any rebuy or add-on popup and also hides the table's add-on button.
            case MPSC_T_StatusInfo.eType.eSI_REBUYADDON_END:
                this._goTournamentPopup.CloseRebuyAddOn();
                this._eventBetButtonController._objAddOn.SetActive(false);		//테이블의  ADDON 버튼 비활성화
                break;

            case MPSC_T_StatusInfo.eType.eSI_FINAL_TABLE_STATE:
                if (_get.n64Data == 1) // final table
                {
                    GameManager.Instance.isTounaFinalTable = true;
                    // A TweenScale squashes the camera's Y scale from 1 to 0 over 0.1 s and then
                    // calls AniFinalTableReduction on this object.
                    TweenScale comp = _goCamera.AddComponent<TweenScale>();
                    comp.from = new Vector3(1f, 1f, 1f);
                    comp.to = new Vector3(1f, 0f, 1f);
                    comp.duration = 0.1f;
                    comp.eventReceiver = this.gameObject;
                    comp.callWhenFinished = "AniFinalTableReduction";
                }
                break;
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Hides all tournament messages when the tournament starts.
    /// </summary>
    IEnumerator OnTournamentStart(object packet)
    {
        _goTournamentMsg.HideAll();

        NetworkLock = false;
        yield break;
    }

    IEnumerator OnBreakTimeInfo(object packet)
    {
        MPSC_BreakTimeInfo _get = packet as MPSC_BreakTimeInfo;

        // The break time is shown only when bShowMsg is above 0; otherwise the packet is ignored.
        if (_get.bShowMsg > 0)
        {
            Debug.Log(string.Format("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~OnBreakTimeInfo bShowMsg:{0}, bBreakTimeIndex:{1}, dwBreakTime:{2}", _get.bShowMsg, _get.bBreakTimeIndex, _get.dwBreakTime));
            this._goTournamentMsg.SetBreakTime(_get.dwBreakTime);
        }

        NetworkLock = false;
        yield break;
    }

    IEnumerator OnBreakTimeUIInfoRes(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    IEnumerator OnMemoryRankingRes(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Shows this client's tournament result. It builds a seven-card victory set and the
    /// knocked-out list, then opens a result popup chosen by ticket type. This runs only when the
    /// top-rank seat is -1 or this client's own seat.
    /// </summary>
    IEnumerator OnPrizeInfo3(object packet)
    {
        MPSC_PrizeInfo3 _get = packet as MPSC_PrizeInfo3;

        if (_get.cTopRankSeatIdx == unchecked((sbyte)-1) || _get.cTopRankSeatIdx == bMySeat)
        {
            // The set holds the first two stored hole cards, 0 for both when unseated, followed by
            // the five first-run board cards from bTableCard.
            byte[] tmp = new byte[7];
            tmp[0] = this._bMySeat >= 0 ? _CardInfo.bUserCard[this._bMySeat, 0] : (byte)0;
            tmp[1] = this._bMySeat >= 0 ? _CardInfo.bUserCard[this._bMySeat, 1] : (byte)0;
            tmp[2] = _CardInfo.bTableCard[0];
            tmp[3] = _CardInfo.bTableCard[1];
            tmp[4] = _CardInfo.bTableCard[2];
            tmp[5] = _CardInfo.bTableCard[3];
            tmp[6] = _CardInfo.bTableCard[4];

            TournamentResultPopup.SetVictoryCard(tmp);
            TournamentResultPopup.SetKnockedMeOut(_listKnockedOut);

            // Ticket type 0 shows a result with no reward, 1 a chip prize and 2 a named ticket;
            // any other type shows no popup.
            if (_get.bTicketType == 0)
            {
                _goTournamentPopup.ShowPopup_ResultPopup_NoneReward(_get.wRank, this.bGameKind, _get.bShowReEntry);
            }
            else if (_get.bTicketType == 1)
            {
                _goTournamentPopup.ShowPopup_ResultRewardChip(_get.wRank, _get.n64Prize, _isGoldRoom, this.bGameKind, _get.bShowReEntry);
            }
            else if (_get.bTicketType == 2)
            {
                _goTournamentPopup.ShowPopup_ResultRewardTicket(_get.wRank, _get.wssTicketName, this.bGameKind, _get.bShowReEntry);
            }
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Applies a new tournament blind level: both blinds go through their properties, the level-up
    /// timer takes the remaining seconds, and the level info is handed to the tournament message
    /// view.
    /// </summary>
    IEnumerator OnLevelInfo(object packet)
    {
        MPSC_LevelInfo _get = packet as MPSC_LevelInfo;
        Debug.Log(string.Format("OnLevelInfo bLevel:{0}, n64Ante:{1}, Blind:{2}/{3}, wRemainSec:{4}", _get.bLevel, _get.n64Ante, _get.n64SBlind,_get.n64BBlind, _get.wRemainSec));

        // Setting lBBlind through the property keeps the bet-button controller's big blind in step
        // with the new level.
        this.lSBlind = _get.n64SBlind;
        this.lBBlind = _get.n64BBlind;
        this._fLevelupTime = _get.wRemainSec;

        this._goTournamentMsg.SetTournaLevelInfo(_get);

        NetworkLock = false;
        yield break;
    }

    IEnumerator OnMoreChipsButton(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Offers more chips. Mode 0 is a rebuy, offered only to the seat named in the packet. Any
    /// other mode is an add-on, with the button and popup shown to every client receiving it. The
    /// currency comes from the tournament's gold flag.
    /// </summary>
    IEnumerator OnMoreChipsInfo(object packet)
    {
        MPSC_MoreChipsInfo _get = packet as MPSC_MoreChipsInfo;
        Debug.Log(string.Format("OnMoreChipsInfo cSeat:{0}, bMode:{1}, bButton:{2}, bWaitTime:{3}", _get.cSeat, _get.bMode, _get.bButton, _get.bWaitTime));

        // The tournament entry for this ServerID must exist, because its gold flag is read
        // directly.
        Define.E_Currency currency = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByServerID(this.ServerID).t_tour_info.bGold == 0
                    ? Define.E_Currency.PlayMoney : Define.E_Currency.GoldMine;
        
        if (_get.bMode == 0) // rebuy
        {
            Debug.Log("OnMoreChipsInfo rebuy");
            if (bMySeat == _get.cSeat)
            {
                // Clearing this makes OnResStageEndReq skip its reply until OnResStageClear sets
                // it again.
                _isStageEndCondition = false;	// to prevent speed btn after rebuy
                TournamentGamePopup.ShowPopup_Rebuy(this.ServerID, _eventBetButtonController.StageNo, _get.bButton, _get.bWaitTime, currency);
            }
        }
        else // addon.
        {
            Debug.Log("OnMoreChipsInfo addon");
            _eventBetButtonController.ShowAddonButton();
            TournamentGamePopup.ShowPopup_AddOn(this.ServerID, _eventBetButtonController.StageNo, _get.bButton, currency);
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Applies a rebuy or add-on result. On success the seat's stack becomes n64Chips and it shows
    /// the recharge mark. For this client's own seat, an add-on success (bit 4 in bButton) shows
    /// its popup and hides the add-on button, a rebuy success closes the popup, and an error shows
    /// the failure popup with the code.
    /// </summary>
    IEnumerator OnMoreChipsResult(object packet)
    {
        MPSC_MoreChipsResult _get = packet as MPSC_MoreChipsResult;
        Debug.Log(string.Format("MPSC_MoreChipsResult bErrorCode:{0}, bButton:{1}, cSeat:{2}, n64Chips:{3}, bMethod:{4}", _get.bErrorCode, _get.bButton, _get.cSeat, _get.n64Chips, _get.bMethod));

        // The stack update runs for any seat on success, before the own-seat popups.
        if (_get.bErrorCode == 0)
        {
            _goUserSlot.EvtUser_SetPanMoney(_get.cSeat, _get.n64Chips);
            _goUserSlot.EvtUser_SetReCharge(_get.cSeat);
        }

        if (_get.cSeat == bMySeat)
        {
            if (_get.bErrorCode == 0)
            {
                // Bit 4 in bButton separates the add-on success from a rebuy success.
                if (Define.BITCOMPARE(_get.bButton, 4u))
                {
                    _goTournamentPopup.ShowPopup_AddOnSuccess();
                    _eventBetButtonController._objAddOn.SetActive(false);
                }
                else
                {
                    _goTournamentPopup.CloseRebuyAddOn();
                }
            }
            else
            {
                _goTournamentPopup.ShowPopup_AddOnFailure(_get.bErrorCode);
            }
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Only logs rank, remaining players, entrants and break time.
    /// </summary>
    IEnumerator OnSemiInfo(object packet)
    {
        MPSC_SemiInfo _get = packet as MPSC_SemiInfo;
        Debug.Log(string.Format("MPSC_SemiInfo wRank:{0}, (wRemaining:{1} /wEntrants:{2}) BreakTime:{3}", _get.wRank, _get.wRemaining, _get.wEntrants, _get.tInBreakTime));

        yield break;
    }

    IEnumerator OnLobbyInfoRes(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    IEnumerator OnDailyQuestInfo(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Logs the league ranking fields and forwards the packet to the ObserverLeagueRanking
    /// singleton.
    /// </summary>
    IEnumerator OnResLeagueRankingInfo(object packetData)
    {
        MPSC_LeagueRankingInfo packet = packetData as MPSC_LeagueRankingInfo;

        Debug.Log("OnResLeagueRankingInfo bRankingStatus:" + packet.bRankingStatus + " bRankGrade:" + packet.bRankGrade + " nRankingNo:" + packet.nRankingNo + " n64WinPoint:" + packet.n64WinPoint);
        ClassSingleton<ObserverLeagueRanking>.Instance.OnMPSCLeagueRankingInfo(packet);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Updates the dealer-tip chip display for the seat that tipped.
    /// </summary>
    IEnumerator OnDealerTip(object packet)
    {
        MPSC_DealerTipRes _get = packet as MPSC_DealerTipRes;
        _goUserChip.updateDealerChip((byte)_get.cSeat);

        NetworkLock = false;
        yield break;
    }

    IEnumerator OnResUserDetailProfile(object packetData)
    {
        NetworkLock = false;
        yield break;
    }
}
