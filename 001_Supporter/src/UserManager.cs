/*
 * Routes server table events to three per-seat OFCUser views and three UserScore widgets, indexing
 * each by the absolute seat number the packets carry. PacketTableOption activates and initialises
 * the seats, and PacketTableInfo then fills them with players, timers and cards. EvtMySeatResetPos
 * rotates the layout so the local player's seat maps to the first score widget, and the dealer
 * chip is placed relative to that seat. PacketResultInfo stores the score table and starts a
 * coroutine that animates three pairwise comparisons in order from the dealer; GetResutAnimation
 * reports true while it runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UserManager : MonoBehaviour
{
    /// <summary>
    /// Passed to every seat and score widget, and used with GameManager to look up the local
    /// player's seat number.
    /// </summary>
    protected int       _iServerId;

    public EventOFCButtonController _EvtButtonController;
    
    /// <summary>
    /// Default turn time handed to seats when a user enters, when a game starts and when turn
    /// timers are reset.
    /// </summary>
    public ushort TURN_TIME = 120;
    public GameObject _objDealer;
    /// <summary>
    /// Dealer chip targets, indexed by the dealer's seat relative to the local player (0 to 2), not
    /// by absolute seat.
    /// </summary>
    public Vector3[] _vecDealer;
    public OFCUser[] _arrUserData;
    /// <summary>
    /// Score widgets in screen order; EvtMySeatResetPos gives element 0 to the local player's seat.
    /// </summary>
    public UserScore[] _arrUserScore = new UserScore[3];
    /// <summary>
    /// Indexed by absolute seat, pointing at the widget shown at that seat's screen position. Start
    /// sets the identity mapping, and EvtMySeatResetPos rotates it.
    /// </summary>
    private UserScore[] _arrScoreExpose = new UserScore[3];
    /// <summary>
    /// Result scores as [seat, opponent, k]; elements 0 to 2 feed the score labels, and element 3
    /// decides win or loss in the result animation. A value of -10000 at element 0 skips that pair.
    /// </summary>
    public Int16[,,] _nScore = new Int16[3, 3, 4];
    private byte _bMaxUser;
    private byte _bDealSeat;
    private Int64 _lStake;
    /// <summary>
    /// Cleared on reset and whenever a fantasy hand state arrives; checked at the end of the result
    /// animation to decide whether to start IENextFatasyLand.
    /// </summary>
    private bool _isNextFantasyLand = false;
    /// <summary>
    /// Set by PacketResultInfo and cleared only when IEAniResultScore has finished all three
    /// comparisons, including its waits.
    /// </summary>
    private bool _isResultInfoAnimation = false;

    public int ServerID {
        get { return _iServerId; }
        set { _iServerId = value; }
    }
    public byte bDealSeat {
        get { return _bDealSeat; }
        set { _bDealSeat = value; }
    }

    /// <summary>
    /// Adds 3 before the modulo so negative differences down to -3 still land in 0..2; for example
    /// -1 gives 2 and 4 gives 1. Inputs below -3 stay negative, because C# % keeps the sign of the
    /// dividend.
    /// </summary>
    private int GetLimitSeat(int iSeat)
    {
        iSeat = iSeat + 3;
        return iSeat % 3;
    }
    public bool GetUserAnimation(sbyte bSeat)
    {
        return _arrUserData[bSeat].GetAnimation();
    }
    public bool GetResutAnimation()
    {
        return _isResultInfoAnimation;
    }
    /// <summary>
    /// Identity mapping from seat to widget, used until the local seat is known.
    /// </summary>
    void Start()
    {
        _arrScoreExpose[0] = _arrUserScore[0];
        _arrScoreExpose[1] = _arrUserScore[1];
        _arrScoreExpose[2] = _arrUserScore[2];
    }
    /// <summary>
    /// Clears each seat and each score widget, plus the next-fantasy flag.
    /// </summary>
    public void ResetGame()
    {
        _isNextFantasyLand = false;

        foreach (OFCUser user in _arrUserData) {
            user.Evt_ResetGame();
        }
        foreach (UserScore score in _arrUserScore) {
            score.Clear();
        }
    }
    /// <summary>
    /// Bit i of the mask flags seat i, and only bits 0 to 2 are read; for example 0b101 marks seats
    /// 0 and 2. If the local seat is flagged, the button controller is switched into fantasy mode
    /// too.
    /// </summary>
    public void SetFantasyLand(sbyte bMySeat, Int64 lbitFantasyUser)
    {
        for (int i = 0; i < 3; ++i)
        {
            if ((lbitFantasyUser & (1 << i)) > 0)
            {
                _arrUserData[i].Evt_SetFantasyLand();
                if (bMySeat == i)
                {
                    _EvtButtonController.IsFantasyLand = true;
                }
            }
        }
    }
    public void Evt_SetStake(long lSBlind)
    {
        _lStake = lSBlind;
    }

    /// <summary>
    /// Counts seats whose user number is nonzero, whether or not the seat's GameObject is active.
    /// </summary>
    public byte GetUserCnt() {
        byte bCount = 0;

        foreach (OFCUser user in _arrUserData) {
            if (user.GetUserData().nUserNo != 0) {
                bCount++;
            }
        }
        return bCount;
    }
    private void ShowSitButton(bool isShow)
    {
        _arrUserData[0].ShowSitButton(isShow);
        _arrUserData[1].ShowSitButton(isShow);
        _arrUserData[2].ShowSitButton(isShow);
    }
    public void EvtUser_SetState(sbyte cSeat, UInt32 dwState)
    {
        _arrUserData[cSeat].EvtUser_SetState(dwState);
    }
    /// <summary>
    /// A negative seat means the local player has no seat: sit buttons are then shown, and the
    /// rotation is computed as if the player sat at seat 0. Example with seat 1:
    /// expose[1]=score[0], expose[2]=score[1], expose[0]=score[2]. The dealer chip is then
    /// re-placed using the stored dealer seat, so the chip follows the new rotation.
    /// </summary>
    public void EvtMySeatResetPos(sbyte i_bMySeat)
	{
        Debug.Log("EvtMySeatResetPos i_bMySeat:" + i_bMySeat + " Dealer:" + _bDealSeat);
        sbyte bMySeat = (i_bMySeat < 0) ? (sbyte)0 : i_bMySeat;

 		_arrScoreExpose[GetLimitSeat(bMySeat)] = _arrUserScore[0];
        _arrScoreExpose[GetLimitSeat(1 + bMySeat)] = _arrUserScore[1];
        _arrScoreExpose[GetLimitSeat(2 + bMySeat)] = _arrUserScore[2];

        ShowSitButton(i_bMySeat < 0);

        foreach (OFCUser user in _arrUserData){
            user.ResetPos(i_bMySeat);
        }
        EvtDealerChip_SetPos(_bDealSeat);
	}
    /// <summary>
    /// Stores the dealer for the result animation, then converts the seat to a screen slot; for
    /// example dealer 0 with local seat 1 gives GetLimitSeat(-1) = 2. The tween is re-armed from
    /// the chip's current position, so a move already under way continues smoothly toward the new
    /// target.
    /// </summary>
    public void EvtDealerChip_SetPos(byte bDealer)
    {
        _bDealSeat = bDealer;

        var bMySeat = GameManager.Instance.GetMySeatNo(ServerID);
        if (bMySeat < 0)
        {
            bMySeat = 0;
        }
        int iSeat = GetLimitSeat(bDealer - bMySeat);

        Debug.Log("EvtDealerChip_SetPos " + iSeat);

        var tweenPos = _objDealer.GetComponent<TweenPosition>();
        tweenPos.enabled = true;
        tweenPos.from = _objDealer.transform.localPosition;
        tweenPos.to = _vecDealer[iSeat];
        tweenPos.ResetToBeginning();
    }
    /// <summary>
    /// Bit i of the mask puts seat i in the Playing state and resets its timer to TURN_TIME without
    /// starting it; clear bits remove Playing. UpdateState is called for every seat either way.
    /// </summary>
    public void EvtUser_Gaming(UInt32 dwGameMask)
	{
        for (int i = 0; i < 3; ++i) {
            if (((ulong)(dwGameMask) & ((ulong)(1 << i))) > 0) {
                _arrUserData[i].AddUserState((uint)USER_STATE.Playing);
                _arrUserData[i].EvtUser_SetTime(TURN_TIME, false);
            }
            else {
                _arrUserData[i].DelUserState((uint)USER_STATE.Playing);
            }
            _arrUserData[i].UpdateState();
		}
    }
	/// <summary>
	/// Refills every seat's timer to TURN_TIME without making it the active turn.
	/// </summary>
	public void EvtUser_ResetTurnTime()
	{
        foreach (OFCUser user in _arrUserData) {
            user.EvtUser_SetTime(TURN_TIME, false);
        }
	}

    /// <summary>
    /// Acts only when the expired seat is the local player's: it sends a forced-confirm option
    /// packet, then has the button controller auto-place the cards and confirm.
    /// </summary>
    public void OnTimeOut(byte bSeat)
    {
        Debug.Log("___________________OnTimeOut bSeat:"+ bSeat);
        if (bSeat == GameManager.Instance.GetMySeatNo(ServerID)) {
            SendPacketManager.Send_MPBT_CheckOptionInfo( 
                (byte)OPTION.FORCE_CONFIRM, 
                ServerID, 
                (byte)CONFIRM.RECONFIG, 
                (byte)CONFIRM_REASON.USER_INTENTION);

            _EvtButtonController.OnAutoMove();
            _EvtButtonController.OnConfirm();
        }
    }
    public void EvtUser_SetUser(sbyte bSeat, MS_SeatData2 seatData)
	{
        _arrUserData[bSeat].EvtUser_EnterUser(seatData, TURN_TIME);
	}
    public void EvtUser_SetPanMoney(sbyte cSeat, Int64 lAccount)
    {
        _arrUserData[cSeat].EvtUser_SetPanMoney(lAccount);
    }
    public UInt16 EvtUser_GetTurnTime(sbyte cSeat)
    {
        return _arrUserData[cSeat].GetTime();
    }
    public void EvtUser_OutUser(sbyte cSeat, bool isShowSit)
	{
        _arrUserData[cSeat].Evt_OutUser(isShowSit);
	}
    public void EvtUser_SetNextFantasyLand(sbyte cSeat)
	{
        _arrUserData[cSeat].Evt_SetNextFantasyLand();
	}
    /// <summary>
    /// Stores the remaining time with the timer inactive, ending that seat's turn.
    /// </summary>
    public void EvtUser_SetCompleteTurn(sbyte cSeat, UInt16 wRemainTime)
	{
        _arrUserData[cSeat].EvtUser_SetTime(wRemainTime, false);
	}
    /// <summary>
    /// The timer runs only when the given time is greater than zero.
    /// </summary>
    public void EvtUser_SetTurn(sbyte cSeat, UInt16 wTime)
	{
        _arrUserData[cSeat].EvtUser_SetTime(wTime, wTime > 0 ? true : false);
	}
    /// <summary>
    /// Returns null for a negative seat, meaning not seated; seats of 3 or more are not checked and
    /// would index past the array.
    /// </summary>
    public DRATATIA_OFCBCard GetMyBCard(sbyte bSeat)
    {
        if (bSeat < 0)
        {
            return null;
        }

        return _arrUserData[bSeat].GetMyBCard();
    }
    public DRATATIA_OFCHCardFPos GetMyHCardFPos(sbyte bSeat)
    {
        if (bSeat < 0)
        {
            return null;
        }

        return _arrUserData[bSeat].GetMyHCardFPos();
    }
    public DRATATIA_OFCHCardPos GetMyHCardPos(sbyte bSeat)
    {
        if (bSeat < 0)
        {
            return null;
        }

        return _arrUserData[bSeat].GetMyHCardPos();
    }
    /// <summary>
    /// Clears the shared drag cursor before acting on the seat's cards; returns the seat's own
    /// result from UnderCard.
    /// </summary>
    public byte UnderHandCard(sbyte bSeat)
    {
        CursorDragItem.Instance.Clear();
        return _arrUserData[bSeat].UnderCard();
    }
    /// <summary>
    /// Clears the drag cursor, then lets the seat place its hand cards automatically.
    /// </summary>
    public void AutoHandCard(sbyte bSeat)
    {
        CursorDragItem.Instance.Clear();
        _arrUserData[bSeat].EvtCard_AutoHandCard();
    }
    public void EvtCard_ShowHandCard(bool bShow)
    {
        foreach (OFCUser user in _arrUserData) {
            user.EvtCard_ShowHandCard(bShow);
        }
    }
	public void EvtCard_SetHCardFPos(sbyte seat, DRATATIA_OFCHCardFPos rhCardF)
	{
	}
    public bool EvtCard_SetBCard(sbyte seat, DRATATIA_OFCBCard rhCardF)
    {
        return true;
    }
    public void EvtCard_ResetPosBoardCard(sbyte cSeat)
    {
        _arrUserData[(int)cSeat].EvtCard_ResetPosBoardCard();
    }
    public void EvtCard_ResetHCardPos(sbyte cSeat, DRATATIA_OFCHCardPos rHCardPos)
    {
        _arrUserData[(int)cSeat].EvtCard_ResetHCardPos(rHCardPos);
    }
    public void EvtCard_ResetHCardPos(sbyte cSeat, DRATATIA_OFCHCardFPos rHCardPos)
    {
        _arrUserData[(int)cSeat].EvtCard_ResetHCardFPos(rHCardPos);
    }
    /// <summary>
    /// A byte is never negative, so only the upper bound matters; seats outside 0..2 report no
    /// foul. The sbyte overload below has no range check and is chosen when the argument is an
    /// sbyte.
    /// </summary>
    public bool IsUserFoul(byte bMySeat)
    {
        if (bMySeat >= 0 && bMySeat < 3)
        {
            return _arrUserData[bMySeat].IsFoul();
        }
        return false;
    }
    public UInt16 GetRemainTime(sbyte bSeat)
    {
        return _arrUserData[bSeat].GetTime();
    }
    public bool IsUserFoul(sbyte bSeat)
    {
        return _arrUserData[bSeat].IsFoul();
    }
    public byte CheckButtonState(sbyte cSeat)
    {
        return _arrUserData[cSeat].CheckHandCard();
    }
    /// <summary>
    /// Activates and initialises only the first bMaxPlayer seats; the rest keep their inspector
    /// state. PacketTableInfo and the result animation rely on _bMaxUser and the active flags set
    /// here.
    /// </summary>
    public void PacketTableOption(int iServerId, byte bMaxPlayer, Int64 lSBlind)
    {
        ServerID = iServerId;
        _bMaxUser = bMaxPlayer;
        _lStake = lSBlind;
        for (int i = 0; i < _bMaxUser; ++i)
        {
            _arrUserData[i].gameObject.SetActive(true);
            _arrUserData[i].Init(ServerID, (byte)i);
        }
        foreach (UserScore user in _arrUserScore) {
            user.SetServerID(ServerID);
        }
    }
    /// <summary>
    /// All three seats are filled from the packet. The view is rotated only when the local seat is
    /// known, and the dealer chip is placed after that so it uses the new rotation. The per-seat
    /// card loop covers only _bMaxUser seats, so PacketTableOption must have run first.
    /// </summary>
    public void PacketTableInfo(MPSC_OFC_TableInfo pck)
    {
        for (sbyte i = 0; i < 3; ++i) {
            MS_SeatData2 seatData = pck.rSeatData[i];
            Debug.Log("UserData nUserNo:" + seatData.nUserNo + " n64Account:" + seatData.n64Account + " dwSeatState:" + seatData.dwSeatState);

            _arrUserData[i].EvtUser_EnterUser(seatData, TURN_TIME);
        }

        sbyte cSeat = pck.cSeat;
        if (cSeat >= 0)
        {
            EvtMySeatResetPos(cSeat);
        }

        EvtDealerChip_SetPos((byte)pck.cDealerSeat);

        for (sbyte i = 0; i < _bMaxUser; ++i)
        {
            // A seat's timer is shown as active only if it holds hand cards and has time left.
            if (pck.rHCardF[i].bCount > 0)
            {
                _arrUserData[i].EvtUser_SetTime(pck.wTime[i], pck.wTime[i] > 0 ? true : false);
            }
            else
            {
                _arrUserData[i].EvtUser_SetTime(pck.wTime[i], false);
            }

            _arrUserData[i].EvtCard_EventHandsState(pck.rBCard[i].bHandState);

            // Only the local seat receives the thrown card and its real board.
            if (cSeat == i)
            {
                _arrUserData[i].EvtCard_SetThrowCard(pck.rThrowCard.bCard);
                _arrUserData[i].EvtCard_SetHCardF(pck.rHCardF[i]);
                _arrUserData[i].EvtCard_SetBCard(pck.rBCard[i]);
                EvtCard_SetHCardFPos(i, pck.rHCardFPos[i]);
            }
            else
            {
                _arrUserData[i].EvtCard_SetHCardF(pck.rHCardF[i]);

                // Other seats holding more than five hand cards show a fantasy placeholder board
                // instead of their board cards.
                if (pck.rHCardF[i].bCount > 5)//hand cnt
                {
                    _arrUserData[i].EvtCard_SetFantasyBCard();
                }
                else
                {
                    _arrUserData[i].EvtCard_SetBCard(pck.rBCard[i]);
                }
                
                EvtCard_SetHCardFPos(i, pck.rHCardFPos[i]);
                Debug.Log("UserManager::PacketTableInfo seat:" + i + " HCnt:" + pck.rHCardF[i].bCount);
            }
        }
    }
    /// <summary>
    /// Marks the seat as in fantasy and starts its timer. If the seat reports that the fantasy hand
    /// request was handled, the button controller auto-places the cards.
    /// </summary>
    public void PacketFantasyMakingHandReq(MPSC_OFC_FantasyMakingHandReq pck)
    {
        _arrUserData[pck.cSeat].Evt_SetFantasyLand();
        _arrUserData[pck.cSeat].EvtUser_SetTime(pck.wTime, true);
        if (_arrUserData[pck.cSeat].EvtCard_FantasyMakingHandReq(pck.rHCardF))
        {
            _EvtButtonController.OnAutoMove();
        }
    }
    /// <summary>
    /// isComplete reflects the seat before this packet is applied: it is true if the timer had
    /// already run out or the seat had fouled. For example, a remaining time of 0 with no foul
    /// gives count 1, so it returns true. The new time and cards are applied afterwards.
    /// </summary>
    public bool PacketMakingHandReq(MPSC_OFC_MakingHandReq pck)
    {
        bool isComplete = false;
        
        int count = (_arrUserData[pck.cSeat].GetTime() > 0 ? 0 : 1);
        bool isFoul = _arrUserData[pck.cSeat].IsFoul();
        if ((count | (isFoul ? 1 : 0)) != 0)
        {
            isComplete = true;
        }
        _arrUserData[pck.cSeat].EvtUser_SetTime(pck.wTime, pck.wTime > 0 ? true : false);
        _arrUserData[pck.cSeat].EvtCard_MakingHandReq(pck.rHCard);
        return isComplete;
    }

    public void PacketCardHandInfo(MPSC_OFC_CardHandInfo pck)
    {
        _arrUserData[pck.cSeat].EvtCard_CardHandInfo(pck.bBoardPos, pck.rCardHand);
    }
    public void PacketMoveCardInfo(MPSC_OFC_MoveCardInfo pck)
    {
        _arrUserData[pck.cSeat].EvtCard_MoveCardInfo(pck.rHCardPos);
    }
    /// <summary>
    /// A fantasy hand state flags the seat for fantasy next hand. After that, the timer is stopped,
    /// the cards are thrown, the board cards are turned and the hand state is shown, in that order.
    /// </summary>
    public void PacketMakingHandInfo(MPSC_OFC_MakingHandInfo pck)
    {
        if (pck.rBCard.bHandState == (byte)CARD.CARD_FANTASY)
        {
            _isNextFantasyLand = false;
            _arrUserData[pck.cSeat].Evt_SetNextFantasyLand();
        }

        _arrUserData[pck.cSeat].EvtUser_SetTime(pck.wRemainTime, false);
        _arrUserData[pck.cSeat].EvtCard_ThrowCard(pck.rBCard);
        _arrUserData[pck.cSeat].EvtCard_TurnBCard(pck.rBCard.bCard);
        _arrUserData[pck.cSeat].EvtCard_EventHandsState(pck.rBCard.bHandState);
    }
    /// <summary>
    /// Same fantasy check as above, then turns the seat's board cards and shows the hand state,
    /// without touching the timer.
    /// </summary>
    public void PacketNormalShowCard(MPSC_OFC_NormalShowCard pck)
    {
        if (pck.rBCard.bHandState == (byte)CARD.CARD_FANTASY) {
            _isNextFantasyLand = false;
            _arrUserData[pck.cSeatIdx].Evt_SetNextFantasyLand();
        }

        _arrUserData[pck.cSeatIdx].EvtCard_TurnBCard(pck.rBCard.bCard);
        _arrUserData[pck.cSeatIdx].EvtCard_EventHandsState(pck.rBCard.bHandState);
    }
    public void PacketFantasyShowCard(MPSC_OFC_FantasyShowCard pck)
    {
        if (pck.rBCard.bHandState == (byte)CARD.CARD_FANTASY)
        {
            _isNextFantasyLand = false;
            _arrUserData[pck.cSeatIdx].Evt_SetNextFantasyLand();
        }

        _arrUserData[pck.cSeatIdx].EvtCard_TurnBCard(pck.rBCard.bCard);
        _arrUserData[pck.cSeatIdx].EvtCard_EventHandsState(pck.rBCard.bHandState);
    }
    /// <summary>
    /// Same sequence as PacketMakingHandInfo, applied to a fantasy hand.
    /// </summary>
    public void PacketFantasyMakingHandInfo(MPSC_OFC_FantasyMakingHandInfo pck)
    {
        if (pck.rBCard.bHandState == (byte)CARD.CARD_FANTASY)
        {
            _isNextFantasyLand = false;
            _arrUserData[pck.cSeat].Evt_SetNextFantasyLand();
        }

        _arrUserData[pck.cSeat].EvtUser_SetTime(pck.wRemainTime, false);
        _arrUserData[pck.cSeat].EvtCard_ThrowCard(pck.rBCard);
        _arrUserData[pck.cSeat].EvtCard_TurnBCard(pck.rBCard.bCard);
        _arrUserData[pck.cSeat].EvtCard_EventHandsState(pck.rBCard.bHandState);
    }
	/// <summary>
	/// Keeps the packet's score array itself, not a copy. The coroutine is started by name, so
	/// renaming IEAniResultScore without updating this string would keep it from starting.
	/// </summary>
	public void PacketResultInfo(MPSC_OFC_ResultInfo pck)
	{
        _isResultInfoAnimation = true;
        _nScore = pck.nScore;

        StartCoroutine("IEAniResultScore");
	}
    
    /// <summary>
    /// Animates three pairs in order from the dealer: (d+1, d+2), then (d+1, d), then (d+2, d). For
    /// example, dealer 2 gives (0,1), (0,2) and then (1,2). A pair is skipped unless both seats are
    /// active and its element 0 is not -10000.
    /// </summary>
    private IEnumerator IEAniResultScore() {
        Debug.Log("IEAniResultScore _bDealSeat:" + _bDealSeat);
        byte bColor;
        int iSeat0 = GetLimitSeat(_bDealSeat + 1);
        int iSeat1 = GetLimitSeat(_bDealSeat + 2);
        bColor = 0;

        Debug.Log("IEAniResultScore iSeat0:" + iSeat0 + " iSeat1:" + iSeat1 + "Score:" + _nScore[iSeat0, iSeat1, 0]);

        if (_arrUserData[iSeat0].gameObject.activeInHierarchy &&
            _arrUserData[iSeat1].gameObject.activeInHierarchy &&
            _nScore[iSeat0, iSeat1, 0] != -10000)
        {
            // Success and failure marks come from each side's element 3. The foul checks run
            // afterwards, so a fouled seat receives the foul event last.
            if (_nScore[iSeat0, iSeat1, 3] > 0)
            {
                _arrUserData[iSeat0].EvtCard_SetEvent((sbyte)EVENT.SCORE_SUCCES_EVENT);
                _arrUserData[iSeat1].EvtCard_SetEvent((sbyte)EVENT.SCORE_FAILURE_EVENT);
            }
            if (_nScore[iSeat1, iSeat0, 3] > 0)
            {
                _arrUserData[iSeat1].EvtCard_SetEvent((sbyte)EVENT.SCORE_SUCCES_EVENT);
                _arrUserData[iSeat0].EvtCard_SetEvent((sbyte)EVENT.SCORE_FAILURE_EVENT);
            }
            if (_arrUserData[iSeat0].IsFoul())
            {
                _arrUserData[iSeat0].EvtCard_SetEvent((sbyte)EVENT.FOUL_EVENT);
            }
		    if (_arrUserData[iSeat1].IsFoul())
            {
                _arrUserData[iSeat1].EvtCard_SetEvent((sbyte)EVENT.FOUL_EVENT);
            }

            _arrScoreExpose[iSeat0].SetScoreAni(0, bColor, _lStake, _nScore[iSeat0, iSeat1, 0], _nScore[iSeat0, iSeat1, 1], _nScore[iSeat0, iSeat1, 2], _nScore[iSeat0, iSeat1, 3]);
            _arrScoreExpose[iSeat1].SetScoreAni(0, bColor, _lStake, _nScore[iSeat1, iSeat0, 0], _nScore[iSeat1, iSeat0, 1], _nScore[iSeat1, iSeat0, 2], _nScore[iSeat1, iSeat0, 3]);

            // Waits for the score pop-up before moving points.
            yield return YieldCache.WaitForSeconds(1.8f);

            // The losing side's widget moves toward the winner's front labels; when element 3
            // ties, no move is shown.
            if (_nScore[iSeat0, iSeat1, 3] > _nScore[iSeat1, iSeat0, 3])
            {
                _arrScoreExpose[iSeat1].MoveScore(true, bColor,
                    _arrScoreExpose[iSeat0]._lblFrontScore[0].gameObject,
                    _arrScoreExpose[iSeat0]._lblFrontScore[1].gameObject,
                    _arrScoreExpose[iSeat0]._lblFrontScore[2].gameObject);
            }
            else if (_nScore[iSeat1, iSeat0, 3] > _nScore[iSeat0, iSeat1, 3]) {
                _arrScoreExpose[iSeat0].MoveScore(true, bColor,
                    _arrScoreExpose[iSeat1]._lblFrontScore[0].gameObject,
                    _arrScoreExpose[iSeat1]._lblFrontScore[1].gameObject,
                    _arrScoreExpose[iSeat1]._lblFrontScore[2].gameObject);
            }

            yield return YieldCache.WaitForSeconds(0.6f);
            // Event value -1 is sent to every seat after each pair, clearing the marks set for
            // that comparison.
            _arrUserData[0].EvtCard_SetEvent(-1);
            _arrUserData[1].EvtCard_SetEvent(-1);
            _arrUserData[2].EvtCard_SetEvent(-1);
        }

        // The second pair uses bColor 1 and starts iSeat0's animation with mode 1, while iSeat1
        // uses mode 0.
        iSeat0 = GetLimitSeat(_bDealSeat + 1);
        iSeat1 = GetLimitSeat(_bDealSeat);
        bColor = 1;

        Debug.Log("IEAniResultScore iSeat0:" + iSeat0 + " iSeat1:" + iSeat1 + "Score:" + _nScore[iSeat0, iSeat1, 0]);

        if (_arrUserData[iSeat0].gameObject.activeInHierarchy &&
            _arrUserData[iSeat1].gameObject.activeInHierarchy &&
            _nScore[iSeat0, iSeat1, 0] != -10000)
        {
            if (_nScore[iSeat0, iSeat1, 3] > 0)
            {
                _arrUserData[iSeat0].EvtCard_SetEvent((sbyte)EVENT.SCORE_SUCCES_EVENT);
                _arrUserData[iSeat1].EvtCard_SetEvent((sbyte)EVENT.SCORE_FAILURE_EVENT);
            }
            if (_nScore[iSeat1, iSeat0, 3] > 0)
            {
                _arrUserData[iSeat1].EvtCard_SetEvent((sbyte)EVENT.SCORE_SUCCES_EVENT);
                _arrUserData[iSeat0].EvtCard_SetEvent((sbyte)EVENT.SCORE_FAILURE_EVENT);
            }
            if (_arrUserData[iSeat0].IsFoul())
            {
                _arrUserData[iSeat0].EvtCard_SetEvent((sbyte)EVENT.FOUL_EVENT);
            }
		    if (_arrUserData[iSeat1].IsFoul())
            {
                _arrUserData[iSeat1].EvtCard_SetEvent((sbyte)EVENT.FOUL_EVENT);
            }

		    _arrScoreExpose[iSeat0].SetScoreAni(1, bColor, _lStake, _nScore[iSeat0, iSeat1, 0], _nScore[iSeat0, iSeat1, 1], _nScore[iSeat0, iSeat1, 2], _nScore[iSeat0, iSeat1, 3]);
            _arrScoreExpose[iSeat1].SetScoreAni(0, bColor, _lStake, _nScore[iSeat1, iSeat0, 0], _nScore[iSeat1, iSeat0, 1], _nScore[iSeat1, iSeat0, 2], _nScore[iSeat1, iSeat0, 3]);

            yield return YieldCache.WaitForSeconds(1.8f);

            // If iSeat0 wins, the move targets its back labels; if iSeat1 wins, it targets
            // iSeat1's front labels with the first MoveScore argument set to false.
            if (_nScore[iSeat0, iSeat1, 3] > _nScore[iSeat1, iSeat0, 3])
            {
                _arrScoreExpose[iSeat1].MoveScore(true, bColor,
                    _arrScoreExpose[iSeat0]._lblBackScore[0].gameObject,
                    _arrScoreExpose[iSeat0]._lblBackScore[1].gameObject,
                    _arrScoreExpose[iSeat0]._lblBackScore[2].gameObject);
            }
			else if (_nScore[iSeat1, iSeat0, 3] > _nScore[iSeat0, iSeat1, 3]) {
                _arrScoreExpose[iSeat0].MoveScore(false, bColor,
                    _arrScoreExpose[iSeat1]._lblFrontScore[0].gameObject,
                    _arrScoreExpose[iSeat1]._lblFrontScore[1].gameObject,
                    _arrScoreExpose[iSeat1]._lblFrontScore[2].gameObject);
            }
            yield return YieldCache.WaitForSeconds(0.6f);
            _arrUserData[0].EvtCard_SetEvent(-1);
            _arrUserData[1].EvtCard_SetEvent(-1);
            _arrUserData[2].EvtCard_SetEvent(-1);
        }

        // The third pair uses bColor 2, mode 1 for both sides, and back labels for either winner.
        iSeat0 = GetLimitSeat(_bDealSeat + 2);
        iSeat1 = GetLimitSeat(_bDealSeat);
        bColor = 2;

        Debug.Log("IEAniResultScore iSeat0:" + iSeat0 + " iSeat1:" + iSeat1 + "Score:" + _nScore[iSeat0, iSeat1, 0]);

        if (_arrUserData[iSeat0].gameObject.activeInHierarchy &&
            _arrUserData[iSeat1].gameObject.activeInHierarchy &&
            _nScore[iSeat0, iSeat1, 0] != -10000)
        {
            if (_nScore[iSeat0, iSeat1, 3] > 0)
            {
                _arrUserData[iSeat0].EvtCard_SetEvent((sbyte)EVENT.SCORE_SUCCES_EVENT);
                _arrUserData[iSeat1].EvtCard_SetEvent((sbyte)EVENT.SCORE_FAILURE_EVENT);
            }
            if (_nScore[iSeat1, iSeat0, 3] > 0)
            {
                _arrUserData[iSeat1].EvtCard_SetEvent((sbyte)EVENT.SCORE_SUCCES_EVENT);
                _arrUserData[iSeat0].EvtCard_SetEvent((sbyte)EVENT.SCORE_FAILURE_EVENT);
            }
            if (_arrUserData[iSeat0].IsFoul())
            {
                _arrUserData[iSeat0].EvtCard_SetEvent((sbyte)EVENT.FOUL_EVENT);
            }
		    if (_arrUserData[iSeat1].IsFoul())
            {
                _arrUserData[iSeat1].EvtCard_SetEvent((sbyte)EVENT.FOUL_EVENT);
            }

		    _arrScoreExpose[iSeat0].SetScoreAni(1, bColor, _lStake, _nScore[iSeat0, iSeat1, 0], _nScore[iSeat0, iSeat1, 1], _nScore[iSeat0, iSeat1, 2], _nScore[iSeat0, iSeat1, 3]);
            _arrScoreExpose[iSeat1].SetScoreAni(1, bColor, _lStake, _nScore[iSeat1, iSeat0, 0], _nScore[iSeat1, iSeat0, 1], _nScore[iSeat1, iSeat0, 2], _nScore[iSeat1, iSeat0, 3]);

            yield return YieldCache.WaitForSeconds(1.8f);

            if (_nScore[iSeat0, iSeat1, 3] > _nScore[iSeat1, iSeat0, 3])
            {
                _arrScoreExpose[iSeat1].MoveScore(false, bColor,
                    _arrScoreExpose[iSeat0]._lblBackScore[0].gameObject,
                    _arrScoreExpose[iSeat0]._lblBackScore[1].gameObject,
                    _arrScoreExpose[iSeat0]._lblBackScore[2].gameObject);
            }
            else if (_nScore[iSeat1, iSeat0, 3] > _nScore[iSeat0, iSeat1, 3])
            {
                _arrScoreExpose[iSeat0].MoveScore(false, bColor,
                    _arrScoreExpose[iSeat1]._lblBackScore[0].gameObject,
                    _arrScoreExpose[iSeat1]._lblBackScore[1].gameObject,
                    _arrScoreExpose[iSeat1]._lblBackScore[2].gameObject);
            }
            yield return YieldCache.WaitForSeconds(0.6f);
            _arrUserData[0].EvtCard_SetEvent(-1);
            _arrUserData[1].EvtCard_SetEvent(-1);
            _arrUserData[2].EvtCard_SetEvent(-1);
        }

        // Runs only after all three pairs have finished, so the next-fantasy coroutine never
        // overlaps the score animation.
        if (_isNextFantasyLand)
        {
            StartCoroutine("IENextFatasyLand");
        }

        _isResultInfoAnimation = false;
	}
    public void EvtUser_SetIconIndex(byte cSeat, byte bType)
	{
        _arrUserData[cSeat].EvtUser_SetNextHandIcon(bType);
	}
    /// <summary>
    /// Any nonzero check value puts the seat in sit-out.
    /// </summary>
    public void EvtUser_SetSitout(sbyte cSeat, byte bCheck)
	{
        _arrUserData[cSeat].EvtUser_SitOut( (bCheck == 0 ? false : true) );
	}
    /// <summary>
    /// Shows the message on the given seat's view; the seat index is not range-checked.
    /// </summary>
    public void PacketSysMsg(sbyte cSeat, string msg)
    {
        _arrUserData[cSeat].EvtUser_ChatMsg(msg);
    }
}
