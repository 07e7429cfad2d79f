/*
 * Keeps one shared record of the local hand's cards, board, rank text and street state, and
 * rebroadcasts that same object to every receiver after each change. ObserverHandRankingTable.init
 * must run first, since it creates the record and sizes its arrays. The Excute_ methods then
 * change the record and call Execute, and GetCurrentHands joins hand and board cards.
 */
using UnityEngine;

//__게임 테이블에서 핸드랭킹 정보 갱신
public class IHandRankingTableInfo
{
    public enum STATE
    {
        NONE,
        PREFLOP,
        FLOP,
        TURN,
        RIVER,
        HAND_RANK,
        FOLD
    }
    public STATE eState = STATE.NONE;

    public byte[] bPlayerHandCard;
    public byte[] bBoardCard;
    public string strHandRank = "";
    public byte[] bHandRankCardPos;

    byte[] bCurOwnCards;
    public bool isFolded;

    /// <summary>
    /// Lays out hand cards first, then the five board slots: 2 + 5 = 7 bytes for Hold'em and 4 + 5
    /// = 9 for Omaha. Board slots not yet dealt keep the 0 written by Init.
    /// </summary>
    byte[] CreateCurOwnCards(byte __bSeat)
    {
        byte[] bCurOwnCards = null;
        byte[] bBoardCard_Copy = null;

        bCurOwnCards = this.bCurOwnCards;
        bBoardCard_Copy = bBoardCard;

        //변수 크기 설정
        int iArraySize = bPlayerHandCard.Length + bBoardCard.Length;
        if(bCurOwnCards == null)
        {            
            bCurOwnCards = new byte[iArraySize];
        }

        //현재 핸드 카드
        //손 손 보드 보드 보드 보드 보드
        for(int i = 0;i < bPlayerHandCard.Length ; ++i)
        {
            bCurOwnCards[i] = bPlayerHandCard[i];
        }

        for(int j = 0 ; j < bBoardCard_Copy.Length ; ++j)
        {
            bCurOwnCards[j + bPlayerHandCard.Length] = bBoardCard_Copy[j];
        }

        return bCurOwnCards;
    }

    public byte[] GetCurOwnCards(byte __bSeat)
    {
        byte[] bCurOwnCards = CreateCurOwnCards(__bSeat);

        {
            string debugLog = "GetCurOwnCards ";
            for(int i = 0; i < bCurOwnCards.Length ; ++i)
            {
                debugLog += " " + bCurOwnCards[i];
            }
            Debug.Log(debugLog);
        }

        return bCurOwnCards;
    }

    //Setter
    public void Init(byte __bSINo)
    {
        this.eState = STATE.NONE;
        this.isFolded = false;

        this.bHandRankCardPos = null;
        strHandRank = "";

        // Arrays are created only when null, so their length comes from the game kind of the first
        // call or from the last hand array set; later calls only zero them.
        if(bPlayerHandCard == null)
        {
            if(FPDefine.IS_GAMEKIND_OMAHA(__bSINo))
                bPlayerHandCard = new byte[4];
            else
                bPlayerHandCard = new byte[2];
        }        

        if(bBoardCard == null)
        {
            bBoardCard = new byte[5];
        }

        // Since SetPlayerHandCard_* keeps the caller's array itself, this also zeroes that
        // caller's array.
        System.Array.Clear(bPlayerHandCard,0,bPlayerHandCard.Length);
        System.Array.Clear(bBoardCard,0,bBoardCard.Length);
    }

    //Holdem
    public void SetPlayerHandCard_Holdem(byte __bSeat, byte[] __bCard)
    {
        // Stores the caller's array itself, not a copy.
        this.bPlayerHandCard = __bCard;
        this.eState = STATE.PREFLOP;
    }

    //Omaha
    public void SetPlayerHandCard_Omaha(byte __bSeat, byte[] __bCard)
    {
        this.bPlayerHandCard = __bCard;
        this.eState = STATE.PREFLOP;
    }

    //Common
    public void SetBoardCard_All(byte[] __bCard)
    {
        // Expects at most five cards, the size Init gives bBoardCard, and leaves eState unchanged.
        for(int i=0;i<__bCard.Length;++i)
        {
            bBoardCard[i] = __bCard[i];
        }
    }

    public void SetBoardCardEach(int __iCardIdx, byte __bCardNum)
    {
        this.bBoardCard[__iCardIdx] = __bCardNum;
    }

    /// <summary>
    /// Fills slots from 0, three for a flop; turn and river then use fixed slots 3 and 4.
    /// </summary>
    public void SetBoardCard_Flop(byte[] __bCard)
    {
        for(int i=0;i<__bCard.Length;++i)
        {
            SetBoardCardEach(i,__bCard[i]);
        }
        this.eState = STATE.FLOP;
    }

    public void SetBoardCard_Turn(byte __bCard)
    {
        SetBoardCardEach(3,__bCard);
        this.eState = STATE.TURN;
    }

    public void SetBoardCard_River(byte __bCard)
    {
        SetBoardCardEach(4,__bCard);
        this.eState = STATE.RIVER;
    }

    /// <summary>
    /// Keeps the caller's position array itself rather than a copy.
    /// </summary>
    public void SetHandRank(string __strHandRank, byte[] __bHandRankCardPos)
    {
        bHandRankCardPos = new byte[5];
        this.bHandRankCardPos = __bHandRankCardPos;

        strHandRank = "";
        this.strHandRank = __strHandRank;
        this.eState = STATE.HAND_RANK;
    }
    
    /// <summary>
    /// Moves to FOLD whatever value is passed, so a false argument still sets that state.
    /// </summary>
    public void SetFolded(bool __isFolded)
    {
        this.isFolded = false;
        this.isFolded = __isFolded;
        this.eState = STATE.FOLD;
    }
}

public class ObserverHandRankingTable : ObserverBaseParam<ObserverHandRankingTable, IHandRankingTableInfo>
{
	public IHandRankingTableInfo _tParam = null;

    /// <summary>
    /// Must run before any Excute_ call, since it creates the record those methods use. It reuses
    /// an existing record and broadcasts the cleared state so receivers reset.
    /// </summary>
    public void init(byte __sino)
    {
        if( _tParam == null )
            _tParam =  new IHandRankingTableInfo();
        _tParam.Init(__sino);

        Execute(_tParam);		
    }

    /// <summary>
    /// Rejects null with an error; otherwise the base invokes the receivers in list order with this
    /// same object.
    /// </summary>
    public override void Execute(IHandRankingTableInfo __tParam)
    {        
        if(__tParam == null)
        {
            Debug.LogError("__tParam is null.");
            return;
        }
		base.Execute(__tParam);
    }

    public void Excute_SetPlayerHandCard_Holdem(byte __bSeat, byte[] __bCard)
    {
        _tParam.SetPlayerHandCard_Holdem(__bSeat,__bCard);
        Execute(_tParam);
    }

    public void Excute_SetPlayerHandCard_Omaha(byte __bSeat, byte[] __bCard)
    {
        _tParam.SetPlayerHandCard_Omaha(__bSeat, __bCard);
        Execute(_tParam);
    }

	public void Excute_SetBoardCard(byte[] __bCard)
	{
        _tParam.SetBoardCard_All(__bCard);
        Execute(_tParam);
	}

    public void Excute_SetBoardCard_Flop(byte[] __bCard)
    {
        _tParam.SetBoardCard_Flop(__bCard);
        Execute(_tParam);
    }

    public void Excute_SetBoardCard_Turn(byte __bCard)
    {
        _tParam.SetBoardCard_Turn(__bCard);
        Execute(_tParam);
    }

    public void Excute_SetBoardCard_River(byte __bCard)
    {
        _tParam.SetBoardCard_River(__bCard);
        Execute(_tParam);
    }

    public void Excute_SetHandRank(string __strHandRank, byte[] __bHandRankCardPos)
    {
        _tParam.SetHandRank(__strHandRank,__bHandRankCardPos);
        Execute(_tParam);
    }

    public void Excute_SetFold(bool __isFolded)
    {
        _tParam.SetFolded(__isFolded);
        Execute(_tParam);
    }

	/// <summary>
	/// Returns null before init; otherwise hand plus board cards as built by CreateCurOwnCards.
	/// </summary>
	public byte[] GetCurrentHands(byte __bSeat)
	{
		if(_tParam != null)
		{
			return _tParam.GetCurOwnCards(__bSeat);
		}

		return null;
	}
}
