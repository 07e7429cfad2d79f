/*
 * Records the most recent poker hands for a history view. HandHistoryGameInfo holds one hand:
 * blinds, stage number, pot, two five-card board lines and one HandHistoryUserInfo per seat. Each
 * seat keeps up to four hole cards and a HH_UserInfo_Board for each board line, with hand value,
 * shown cards, result and chips collected. SetDefaultGameInfo must run first, since it allocates
 * the seat array that the seat setters index. HandHistoryGameInfos.Copy stores a deep copy at the
 * front and keeps at most five, newest at index 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandHistoryGameInfos
{
	///////////////////////////////////////////////////////////////////////////
	////Function///////////////////////////////////////////////////////////////
	///////////////////////////////////////////////////////////////////////////
	public HandHistoryGameInfo GetItem(int __iIndex = 0)
	{
		// An empty list gives null, but a nonempty list does not check the index, so an index past
		// the end throws ArgumentOutOfRangeException. The default of 0 is the newest hand, because
		// Copy inserts at the front.
		if (listInfo.Count == 0)
			return null;

		return listInfo[__iIndex];
	}

	/// <summary>
	/// Each stored hand is reset before the list is emptied.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < listInfo.Count; ++i)
		{
			listInfo[i].Reset();
		}

		listInfo.Clear();
	}

	/// <summary>
	/// A fresh copy goes in rather than the caller's object, so later changes to __info do not
	/// reach the history. With five stored, a sixth copy makes the count 6, and the loop removes
	/// index 5, the oldest.
	/// </summary>
	public void Copy(HandHistoryGameInfo __info)
	{
		HandHistoryGameInfo stInfo = new HandHistoryGameInfo();
		stInfo.Copy(__info);

		listInfo.Insert(0, stInfo);

		// 최대 5개만 보관하고, 5개 이상일 시 아래쪽으로 붙임
		if (listInfo.Count > 5)
		{
			for (int i = listInfo.Count - 1; i >= 5; --i)
			{
				listInfo.RemoveAt(i);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////
	////Property///////////////////////////////////////////////////////////////
	///////////////////////////////////////////////////////////////////////////
	public List<HandHistoryGameInfo> listInfo = new List<HandHistoryGameInfo>();
}

public class HandHistoryGameInfo
{
	///////////////////////////////////////////////////////////////////////////
	////Function///////////////////////////////////////////////////////////////
	///////////////////////////////////////////////////////////////////////////
	public bool IsEmptyCard(byte __bCardNum)
	{
		// 0 also counts as empty, as well as 128.
		if (__bCardNum == 0 || __bCardNum == 128) // 128: 빈카드
			return true;

		return false;
	}

	/// <summary>
	/// A fresh seat array of bMaxUser entries replaces any existing one, with each entry
	/// constructed. With bMaxUser 0 the array is empty, and every later per-seat call throws.
	/// </summary>
	public void SetDefaultGameInfo(byte __bSINo, byte __bMaxUser, long __lSBlind, long __lBBlind)
	{
		bSINo = __bSINo;
		lSBlind = __lSBlind;
		lBBlind = __lBBlind;
		bMaxUser = __bMaxUser;

		arrHistoryUserInfo = new HandHistoryUserInfo[bMaxUser];
		for (int i = 0; i < arrHistoryUserInfo.Length; ++i)
		{
			arrHistoryUserInfo[i] = new HandHistoryUserInfo();
		}
	}

	/// <summary>
	/// Board cards, stage number and pot go to 0, and every seat is reset. The game kind, blinds
	/// and seat count stay. isDataParseCompleted goes back to false.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < 5; ++i)
		{
			bArrBCard[i] = 0;
			bArrBCard_Line2[i] = 0;
		}

		SetStageNo(0);
		lTotalPot = 0;

		if (arrHistoryUserInfo != null)
		{
			for (int i = 0; i < arrHistoryUserInfo.Length; ++i)
			{
				if (arrHistoryUserInfo[i] != null)
				{
					arrHistoryUserInfo[i].Reset();
				}
			}
		}

		isDataParseCompleted = false;
	}

	/// <summary>
	/// isDataParseCompleted is set true whatever the source holds. The board arrays are copied
	/// element by element, so the two infos do not share them. The old seats are cleared, which
	/// nulls their card arrays, before a new array of copies replaces them.
	/// </summary>
	public void Copy(HandHistoryGameInfo __info)
	{
		bSINo = __info.bSINo;
		lSBlind = __info.lSBlind;
		lBBlind = __info.lBBlind;
		bMaxUser = __info.bMaxUser;
		isDataParseCompleted = true;
		dwStageNo = __info.dwStageNo;
		lTotalPot = __info.lTotalPot;

		for (int i = 0; i < 5; ++i)
		{
			bArrBCard[i] = __info.bArrBCard[i];
			bArrBCard_Line2[i] = __info.bArrBCard_Line2[i];
		}

		if ( arrHistoryUserInfo != null)
		{
			for (int i = 0; i < arrHistoryUserInfo.Length; ++i)
			{
				arrHistoryUserInfo[i].Clear();
			}
		}

		arrHistoryUserInfo = new HandHistoryUserInfo[__info.arrHistoryUserInfo.Length];
		for (int i = 0; i < arrHistoryUserInfo.Length; ++i)
		{
			arrHistoryUserInfo[i] = new HandHistoryUserInfo();
			arrHistoryUserInfo[i].Copy(__info.arrHistoryUserInfo[i]);
		}
	}

	/// <summary>
	/// A fold on the first line is also written to the second line, so SetResult(2, FOLD) marks
	/// seat 2 folded on both boards. SetResult(2, WIN) sets only the first line.
	/// </summary>
	public void SetResult(int __iSeatNum, HandHistoryUserInfo.E_Result __eResult, bool __isLine2 = false)
	{
		arrHistoryUserInfo[__iSeatNum].Set_Result(__eResult, __isLine2);

		if (__isLine2 == false && HandHistoryUserInfo.E_Result.FOLD == __eResult)
		{
			arrHistoryUserInfo[__iSeatNum].Set_Result(__eResult, true);
		}
	}

	public HandHistoryUserInfo.E_Result Get_Result(int __iSeatNum, bool __isLine2 = false)
	{
		return arrHistoryUserInfo[__iSeatNum].Get_Result(__isLine2);
	}

	/// <summary>
	/// When the seat's usn equals the signed-in user's number, the seat is marked as mine and shows
	/// GlobalData's nickname instead of the name passed in.
	/// </summary>
	public void SetUserInfo(int __iSeatNum, string __strUserName, int __iUsn)
	{
		if (arrHistoryUserInfo == null)
			return;

		arrHistoryUserInfo[__iSeatNum].usn = __iUsn;
		int iUsn = GlobalData.g_iMyUserNo;

		if (__iUsn == iUsn)
		{
			arrHistoryUserInfo[__iSeatNum].IsMe = true;
			arrHistoryUserInfo[__iSeatNum].strName = GlobalData.g_strNickName;
		}
		else
		{
			arrHistoryUserInfo[__iSeatNum].IsMe = false;
			arrHistoryUserInfo[__iSeatNum].strName = __strUserName;
		}
	}

	public void SetStageNo(uint __dwStageNo)
	{
		dwStageNo = __dwStageNo;
	}

	/// <summary>
	/// Nothing is recorded while the stage number is 0, so SetStageNo must run before hole cards
	/// arrive.
	/// </summary>
	public void SetPCard(int __iSeatNum, byte[] __arrPCard)
	{
		if (arrHistoryUserInfo == null)
			return;

		if(dwStageNo == 0)
			return;

		HandHistoryUserInfo stInfo = arrHistoryUserInfo[__iSeatNum];

		// Only non-empty bytes are written, so a later call with 0 or 128 never erases a known
		// card: {0, 12, 128, 40} sets only indexes 1 and 3. More than four cards throws, since the
		// seat array holds four.
		for (int i = 0; i < __arrPCard.Length; ++i)
		{
			if (false == IsEmptyCard(__arrPCard[i]))
			{
				stInfo.bArrPCard[i] = __arrPCard[i];
			}
		}
	}

	/// <summary>
	/// The bytes are copied as they are, empty markers included. An array longer than five throws.
	/// </summary>
	public void SetBCard(byte[] __arrbCard, bool __isLine2 = false)
	{
		for (int i = 0; i < __arrbCard.Length; ++i)
		{
			if(__isLine2)
				bArrBCard_Line2[i] = __arrbCard[i];
			else
				bArrBCard[i] = __arrbCard[i];
		}
	}

	public void SetBCard(byte __bCardIndex, byte __bCard, bool __isLine2 = false)
	{
		if(__isLine2)
		{
			bArrBCard_Line2[__bCardIndex] = __bCard;

			// first 카드에 비해 작은 index의 카드가 비어있으면 first카드로 채움
			for (int i = 0; i < __bCardIndex; ++i)
			{
				// For example, with line one {10,20,30,40,0} and line two all zero, setting line
				// two's index 4 to 51 leaves line two as {10,20,30,40,51}.
				if (bArrBCard_Line2[i] == 0)
					bArrBCard_Line2[i] = bArrBCard[i];
			}
		}
		else
			bArrBCard[__bCardIndex] = __bCard;
	}

	/// <summary>
	/// The internal array itself is returned, so writing into it changes the stored history.
	/// </summary>
	public byte[] Get_BCard(bool __isLine2 = false)
	{
		if (__isLine2)
			return bArrBCard_Line2;

		return bArrBCard;
	}

	public void SetJokbo(int __iSeatNum, uint __dwHand, byte[] __arrbIdx, bool __is2Line = false)
	{
		SetHandRank(__iSeatNum, __dwHand, __arrbIdx, __is2Line);
	}

	/// <summary>
	/// The hand value is kept only if higher than the stored one (see Set_Hand). The card index
	/// array is stored by reference, not copied.
	/// </summary>
	public void SetHandRank(int __iSeatNum, uint __dwHand, byte[] __arrbIdx, bool __is2Line)
	{
		HandHistoryUserInfo stInfo = arrHistoryUserInfo[__iSeatNum];
		stInfo.Set_Hand(__dwHand, __is2Line);
		stInfo.Set_ArrHand(__arrbIdx, __is2Line);
	}

	/// <summary>
	/// Chips add to what the seat already collected on that line: 100 and then 50 leave 150.
	/// </summary>
	public void SetUserCollected(int __iSeatNum, long __lUserCollected, bool __isLine2 = false)
	{
		arrHistoryUserInfo[__iSeatNum].Add_CollectChip(__lUserCollected, __isLine2);
	}

	public void SetNolookAllin(int __iSeatNum, bool __isNolookAllin)
	{
		arrHistoryUserInfo[__iSeatNum].isNolookAllin = __isNolookAllin;
	}

	///////////////////////////////////////////////////////////////////////////
	////Property///////////////////////////////////////////////////////////////
	///////////////////////////////////////////////////////////////////////////
	public byte bSINo;			// byte, 게임 종류, eSTYLE_NO 
	public long lSBlind;			// long, 스몰 블라인드 최고 액수
	public long lBBlind;			// long, 빅 블라인드 최고 액수
	public byte bMaxUser;		// byte, 테이블의 최대인원 수 (설정값)
	public bool isDataParseCompleted;
	public uint dwStageNo;
	public byte[] bArrBCard = new byte[5];
	public byte[] bArrBCard_Line2 = new byte[5];
	public long lTotalPot;
	public HandHistoryUserInfo[] arrHistoryUserInfo;
}

public class HandHistoryGameInfoPlaying : HandHistoryGameInfo
{

}
///////////////////////////////////////////////////////////////////////////////////////////////////
///////////////////////////////////////////////////////////////////////////////////////////////////
public class HH_UserInfo_Board
{
	///////////////////////////////////////////////////////////////////////////
	////Function///////////////////////////////////////////////////////////////
	///////////////////////////////////////////////////////////////////////////
	public void Reset()
	{
		// A new five-byte array filled with the empty marker 128 replaces the old one, so a reset
		// board shows no cards. The result goes to NONE and the chips to 0.
		dwHand = 0;
		bArrHand = new byte[5];

		for (int i = 0; i < 5; ++i)
		{
			bArrHand[i] = 128;
		}

		eResult = HandHistoryUserInfo.E_Result.NONE;
		lCollectChipCount = 0;
	}

	/// <summary>
	/// Clear leaves bArrHand null, so Copy into this board throws until Reset runs again.
	/// </summary>
	public void Clear()
	{
		Reset();
		bArrHand = null;
	}

	public void Copy(HH_UserInfo_Board info)
	{
		dwHand = info.dwHand;

		byte bTemp = 0;
		for (int i = 0; i < 5; ++i)
		{
			if (info.bArrHand[i] == 0)
				bTemp++;
		}

		// A source hand of all five zeros is stored as five 128s, turning a never-filled hand into
		// the empty marker. Any other hand is copied byte for byte. The source must have at least
		// five bytes.
		if (bTemp == 5)
		{
			for (int i = 0; i < 5; ++i)
			{
				bArrHand[i] = 128;
			}
		}
		else
		{
			for (int i = 0; i < 5; ++i)
			{
				bArrHand[i] = info.bArrHand[i];
			}
		}

		eResult = info.eResult;
		lCollectChipCount = info.lCollectChipCount;
	}

	///////////////////////////////////////////////////////////////////////////
	////Property///////////////////////////////////////////////////////////////
	///////////////////////////////////////////////////////////////////////////
	public uint dwHand;			// 족보 값 (높을수록 높은 족보) 1~9 비트: 족보, 10~ 비트: high card등 보조 정보
	public byte[] bArrHand = new byte[5];		// 5장 중 (바이너리로 변환 검색) 1의 갯수가 내 손패의 장수보다 크면 과장한것, 내 손패에 없는 카드가 있으면 과장한 것
	public HandHistoryUserInfo.E_Result eResult = HandHistoryUserInfo.E_Result.NONE;
	public long lCollectChipCount;
}

public class HandHistoryUserInfo
{
	///////////////////////////////////////////////////////////////////////////
	////Function///////////////////////////////////////////////////////////////
	///////////////////////////////////////////////////////////////////////////
	public void Reset()
	{
		// The name, usn, hole cards (four zeros in a new array), both boards and the no-look
		// all-in flag are reset, but IsMe keeps its value.
		strName = string.Empty;
		usn = 0;
		bArrPCard = new byte[4];

		for (int i = 0; i < 4; ++i)
		{
			bArrPCard[i] = 0;
		}

		board1.Reset();
		board2.Reset();
		isNolookAllin = false;
	}

	/// <summary>
	/// Clear leaves bArrPCard and both boards' card arrays null, so Copy into this object throws
	/// until Reset runs.
	/// </summary>
	public void Clear()
	{
		Reset();
		bArrPCard = null;
		board1.Clear();
		board2.Clear();
	}

	public void Copy(HandHistoryUserInfo info)
	{
		strName = info.strName;
		usn = info.usn;
		IsMe = info.IsMe;

		byte bTemp = 0;
		for (int i = 0; i < 4; ++i)
		{
			if (info.bArrPCard[i] == 0)
				bTemp++;
		}

		// Four zero hole cards are stored as four 128s, the empty marker. Any other set is copied
		// as is, so a partial hand like {12,0,0,0} keeps its zeros.
		if (bTemp == 4)
		{
			for (int i = 0; i < 4; ++i)
			{
				bArrPCard[i] = 128;
			}
		}
		else
		{
			for (int i = 0; i < 4; ++i)
			{
				bArrPCard[i] = info.bArrPCard[i];
			}
		}

		board1.Copy(info.board1);
		board2.Copy(info.board2);

		isNolookAllin = info.isNolookAllin;
	}

	/// <summary>
	/// The value is kept only if the line is still 0 or the new one is higher. With 300 stored, a
	/// 200 is ignored and a 400 replaces it.
	/// </summary>
	public void Set_Hand(uint __hand, bool __isRIT_Line2 = false)
	{
		uint hand = Get_Hand(__isRIT_Line2);
		if (hand == 0 || __hand > hand)
		{
			if (__isRIT_Line2)
				board2.dwHand = __hand;
			else
				board1.dwHand = __hand;
		}
	}
	public uint Get_Hand(bool __isRIT_Line2 = false)
	{
		if (false == __isRIT_Line2)
			return board1.dwHand;
		else
			return board2.dwHand;
	}

	/// <summary>
	/// The caller's array is stored by reference, so later changes to it show in the history.
	/// </summary>
	public void Set_ArrHand(byte[] __hands, bool __isRIT_Line2 = false)
	{
		if (__isRIT_Line2)
			board2.bArrHand = __hands;
		else
			board1.bArrHand = __hands;
	}

	public byte[] Get_ArrHand(bool __isRIT_Line2 = false)
	{
		if (false == __isRIT_Line2)
			return board1.bArrHand;
		else
			return board2.bArrHand;
	}

	/// <summary>
	/// The new total is the current total plus __addChip, written back to the same line.
	/// </summary>
	public void Add_CollectChip(long __addChip, bool __isRIT_Line2 = false)
	{
		long currentChip = Get_CollectChip(__isRIT_Line2);
		Set_CollectChip(currentChip + __addChip, __isRIT_Line2);
	}

	public void Set_CollectChip(long __chip, bool __isRIT_Line2 = false)
	{
		if (__isRIT_Line2)
			board2.lCollectChipCount = __chip;
		else
			board1.lCollectChipCount = __chip;
	}

	public long Get_CollectChip(bool __isRIT_Line2 = false)
	{
		if (false == __isRIT_Line2)
			return board1.lCollectChipCount;
		else
			return board2.lCollectChipCount;
	}

	public void Set_Result(HandHistoryUserInfo.E_Result __result, bool __isRIT_Line2 = false)
	{
		if(__isRIT_Line2)
			board2.eResult = __result;
		else
			board1.eResult = __result;
	}

	public E_Result Get_Result(bool __isRIT_Line2 = false)
	{
		if (false == __isRIT_Line2)
			return board1.eResult;
		else
			return board2.eResult;
	}

	///////////////////////////////////////////////////////////////////////////
	////Property///////////////////////////////////////////////////////////////
	///////////////////////////////////////////////////////////////////////////
	public string strName = string.Empty;
	public int usn;
	public bool IsMe;
	public byte[] bArrPCard = new byte[4];
	/// <summary>
	/// WIN is 0, so default(E_Result) means WIN. That is why the boards initialize eResult to NONE
	/// explicitly.
	/// </summary>
	public enum E_Result
	{
		WIN,
		LOSE,
		FOLD,
		NONE,
	}

	public bool isNolookAllin;
	public HH_UserInfo_Board board1 = new HH_UserInfo_Board();
	public HH_UserInfo_Board board2 = new HH_UserInfo_Board();
}
