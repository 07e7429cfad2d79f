/*
 * Owns the ten community card objects of a table and moves them onto board slots as cards are
 * dealt. Indices 0 to 4 hold the normal board or the first run-it-twice board, and 5 to 9 hold the
 * second run-it-twice board. Each group is placed on its own array of slot transforms.
 * InitTableCard must run first to create the cards. The deal events then set card faces, reparent
 * the cards to slots and start their animations, while the edge, dark and clear methods act on all
 * ten.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TableCard : MonoBehaviour {

	protected int _iServerId;
	public int ServerID { get { return _iServerId; } }

	public Transform[] _trCardPos;
	public Transform[] _trRunitTwiceTopCardPos;
	public Transform[] _trRunitTwiceBottomCardPos;
	public GameObject _objCard;
	Transform _trStart;

	public const float _fCardMoveTime = 0.5f;

	public const int MAX_TABLE_CARD_CNT = 10;	// 카드 테두리 처리 : 기본 5장 + 런잇트와이스 배팅 5장 

	List<Card> lTableCard = new List<Card>();

	/// <summary>
	/// The counter is bumped before each use, so with the starting value of 1 the ten cards get
	/// depths 20, 30 and so on up to 110.
	/// </summary>
	public int _iCurrentDepth = 1;

	void Start () {
	
	}

	public void InitTableCard(int iServerId, Transform __trCardStartPos)
	{
		_iServerId = iServerId;
		_trStart = __trCardStartPos;

		for (int i = 0; i < MAX_TABLE_CARD_CNT; i++)
		{
			GameObject obj = Instantiate(_objCard) as GameObject;
			obj.transform.localScale = Vector3.one;
			obj.name = string.Format("Card(Table)_{0}", i);
			Card card = obj.GetComponent<Card>();
			card.SetSize_Table();
			card.SetServerID(ServerID);
		
			card.SetParentPosZero(_trStart);
			// Card i gets type TABLE1 offset by i, so the ten types follow list order.
			card.SetCardType(Card.CARD_TYPE.TABLE1 + i + 0);

			card.SetDepth(GetCardDepth());
			card.InitCard();

			lTableCard.Add(card);			
		}
	}

	int GetCardDepth()
	{
		_iCurrentDepth++;
		return MAX_TABLE_CARD_CNT * _iCurrentDepth;
	}


	/// <summary>
	/// Places the first bCnt cards on the normal slots. bCnt must not exceed the length of bCard or
	/// of _trCardPos.
	/// </summary>
	public void EvtTableCard_Setting(byte bCnt, byte[] bCard)
	{
		for (int i = 0; i < bCnt; i++)
		{
			lTableCard[i].SettingCard(_trCardPos[i], bCard[i]);
		}
	}

	public void EvtTableCardTwice_Setting(byte bCnt, byte[] bCard, ME_RunItTwice type, FPDefineTableState __runState)
	{
		// The second run uses list entries 5 to 9, and every other type uses 0 to 4.
		int iStartIdx = (type == ME_RunItTwice.SECOND_TIME) ? 5 : 0;

		Transform[] trTempCardPos;
		if( (type == ME_RunItTwice.FIRST_TIME) )
		{
			trTempCardPos = _trRunitTwiceTopCardPos;
		}
		else if( (type == ME_RunItTwice.SECOND_TIME) )
		{
			trTempCardPos = _trRunitTwiceBottomCardPos;
		}
		else 
		{
			trTempCardPos = _trCardPos;
		}

		int iStartingPoint= 0;//Ready상태에서 배팅라운드당 카드 시작 인덱스
		// 기존 베팅 위에 카드를 덮지 않도록 시작점을 변경한다.
		if (FPDefineTableState.HO_STATE_BET_SECOND == __runState)//두번째 배팅라운드(Flop 3장)
		{
			iStartingPoint = 3;
		}
		else if (FPDefineTableState.HO_STATE_BET_THIRD == __runState)
		{
			iStartingPoint = 4;
		}

		// Example: SECOND_TIME in HO_STATE_BET_THIRD with bCnt 5 runs only i = 4, placing bCard[4]
		// as list card 9 on bottom slot 4. Cards below the starting point are left as they are.
		for (int i = iStartingPoint; i < bCnt; ++i)
		{
			lTableCard[iStartIdx + i].SetSize_RIT();
			lTableCard[iStartIdx + i].SettingCard(trTempCardPos[i], bCard[i]);
			
		}
	}

	public void EvtTableCard_Flop(byte[] bCard, ME_RunItTwice type = ME_RunItTwice.NONE)
	{
		if( (type == ME_RunItTwice.SECOND_TIME) )
		{
			// The second run's flop fills list entries 5 to 7. NONE and FIRST_TIME both use 0 to
			// 2.
			lTableCard[5].SetFrontCard(bCard[0]);
			lTableCard[6].SetFrontCard(bCard[1]);
			lTableCard[7].SetFrontCard(bCard[2]);
			
		}
		else
		{
			lTableCard[0].SetFrontCard(bCard[0]);
			lTableCard[1].SetFrontCard(bCard[1]);
			lTableCard[2].SetFrontCard(bCard[2]);
		}

		// Started by name, so StopCoroutine with the same string can cancel it.
		StartCoroutine("OnCFlopCardAnimation", type);
	}

	IEnumerator OnCFlopCardAnimation(ME_RunItTwice type)
	{
		int iStartIdx = (type == ME_RunItTwice.SECOND_TIME) ? 5 : 0;

		Transform[] trTempCardPos;
		if( (type == ME_RunItTwice.FIRST_TIME) )
		{
			trTempCardPos = _trRunitTwiceTopCardPos;
		}
		else if( (type == ME_RunItTwice.SECOND_TIME) )
		{
			trTempCardPos = _trRunitTwiceBottomCardPos;
		}
		else 
		{
			trTempCardPos = _trCardPos;
		}

		// All three flop cards first gather on slot 0 and animate there, then spread out.
		for (int i = iStartIdx; i < iStartIdx + 3; i++)
		{
			lTableCard[i].SetParent(trTempCardPos[0]);
			lTableCard[i].FlopCardAnimation( _fCardMoveTime );			

			if ((type != ME_RunItTwice.NONE))
			{
				lTableCard[i].SetSize_RIT();
			}
			else
			{
				lTableCard[i].SetSize_Table();
			}
		}

		
		yield return YieldCache.WaitForSeconds(_fCardMoveTime);

		// Cards two and three move to their own slots with staggered delays. For SECOND_TIME, list
		// card 6 goes to slot 1 after 0.4 s and card 7 to slot 2 after 0.8 s, while the first card
		// stays on slot 0.
		for (int i = iStartIdx + 1; i < iStartIdx + 3; i++)
		{
			lTableCard[i].SetParent(trTempCardPos[i - iStartIdx]);
			lTableCard[i].SetMoveZeroNotScale(0.4f * (i - iStartIdx));
		}

	}	

	public void EvtTableCard_Turn(byte bCard, ME_RunItTwice type = ME_RunItTwice.NONE)
	{
		// The turn is list card 3, or 8 for the second run, and it always lands on slot 3 of the
		// matching array.
		int idx = 3;
		if( (type == ME_RunItTwice.SECOND_TIME) )
		{
			idx = 8;
		}
		lTableCard[idx].SetFrontCard(bCard);

		if( (type == ME_RunItTwice.NONE) )
		{
			lTableCard[idx].SetParent(_trCardPos[3]);
		}
		else if( (type == ME_RunItTwice.FIRST_TIME) )
		{
			lTableCard[idx].SetParent(_trRunitTwiceTopCardPos[3]);
		}
		else if( (type == ME_RunItTwice.SECOND_TIME) )
		{
			lTableCard[idx].SetParent(_trRunitTwiceBottomCardPos[3]);
		}

		lTableCard[idx].SetToMoveTurn(_fCardMoveTime, 0f);

		if ((type != ME_RunItTwice.NONE))
		{
			lTableCard[idx].SetSize_RIT();
		}
		else
		{
			lTableCard[idx].SetSize_Table();
		}
	}

	public void EvtTableCard_River(byte bCard, ME_RunItTwice type = ME_RunItTwice.NONE)
	{
		// The river uses list card 4 or 9 and slot 4, with a 0.3 s delay where the turn uses none.
		int idx = 4;
		if( (type == ME_RunItTwice.SECOND_TIME) )
		{
			idx = 9;
		}
		lTableCard[idx].SetFrontCard(bCard);

		if( (type == ME_RunItTwice.NONE) )
		{
			lTableCard[idx].SetParent(_trCardPos[4]);
		}
		else if( (type == ME_RunItTwice.FIRST_TIME) )
		{
			lTableCard[idx].SetParent(_trRunitTwiceTopCardPos[4]);
		}
		else if( (type == ME_RunItTwice.SECOND_TIME) )
		{
			lTableCard[idx].SetParent(_trRunitTwiceBottomCardPos[4]);
		}

		lTableCard[idx].SetToMoveTurn(_fCardMoveTime, 0.3f);
		if ((type != ME_RunItTwice.NONE))
		{
			lTableCard[idx].SetSize_RIT();
		}
		else
		{
			lTableCard[idx].SetSize_Table();
		}
	}

	public void EvtTableCard_ResetEdge()
	{
		for (int i = 0; i < MAX_TABLE_CARD_CNT; i++)
		{
			lTableCard[i].SetEdgeReset();
		}
	}

	public void EvtTableCard_SetDarkAll()
	{
		for (int i = 0; i < MAX_TABLE_CARD_CNT; i++)
		{
			lTableCard[i].SetDark();
		}
	}

	public void EvtTableCard_SetEdge(byte bCard)
	{
		byte bIndex = (byte)(bCard);
		lTableCard[bIndex].SetEdge();
	}

	public void EvtTableCard_SetWinnerEdge(byte bCard)
	{
		byte bIndex = (byte)(bCard);
		// An empty card (number 0) falls back five places. For example, index 7 becomes 2, the
		// first-run card in the same slot.
		if( lTableCard[bIndex].bCardNum == 0 )
		{			
			bIndex -= 5;
			
		}
		EvtTableCard_SetEdge(bIndex);
	}

	public void EvtTableCard_SetParent(Transform __trParent)
    {
		// Stored so that EvtTalbeCard_Clear returns the cards to this new parent.
		_trStart = __trParent;
        for (int i = 0; i < MAX_TABLE_CARD_CNT; i++)
        {
            lTableCard[i].SetParentPosZero(_trStart);
        }
    }

	public void EvtTalbeCard_Clear()
	{
		// Resets the depth counter so that a later GetCardDepth starts again at 20.
		_iCurrentDepth = 1;
        for (int i = 0; i < MAX_TABLE_CARD_CNT; i++)
        {
            lTableCard[i].SetParentPosZero(_trStart);
            lTableCard[i].InitCard();
        }
    }

	/// <summary>
	/// 런잇투와이스 보드위치 조정.
	/// </summary>
	public void SetPositionBoardCard_RunItTwice(FPDefineTableState _state)
	{
		float _beginOffset = -166.0f;
		float _Gap = 83.0f;

		if( FPDefineTableState.HO_STATE_BET_FIRST == _state )
		{
			_beginOffset = -166.0f;

			// First betting round: both boards get five slots at x = -166, -83, 0, 83 and 166.
			for (int i = 0; i < 5; i++)
			{
				_trRunitTwiceTopCardPos[i].localPosition = new Vector3(_beginOffset + ( i*_Gap), 0, 0);
				_trRunitTwiceBottomCardPos[i].localPosition = new Vector3(_beginOffset + ( i*_Gap), 0, 0);
			}
		}

		if( FPDefineTableState.HO_STATE_BET_SECOND == _state )
		{
			// The second round moves only slots 3 and 4, to 120 and 203, leaving the flop slots
			// where they are.
			_beginOffset = 120;

			_trRunitTwiceTopCardPos[3].localPosition = new Vector3(_beginOffset, 0, 0);
			_trRunitTwiceBottomCardPos[3].localPosition = new Vector3(_beginOffset, 0, 0);
			_trRunitTwiceTopCardPos[4].localPosition = new Vector3(_beginOffset + _Gap, 0, 0);
			_trRunitTwiceBottomCardPos[4].localPosition = new Vector3(_beginOffset + _Gap, 0, 0);
		}

		if( FPDefineTableState.HO_STATE_BET_THIRD == _state )
		{
			// The third round moves only slot 4, to 210. Any other state leaves every slot
			// unchanged.
			_beginOffset = 210;

			_trRunitTwiceTopCardPos[4].localPosition = new Vector3(_beginOffset , 0, 0);
			_trRunitTwiceBottomCardPos[4].localPosition = new Vector3(_beginOffset, 0, 0);
		}
	}

}
