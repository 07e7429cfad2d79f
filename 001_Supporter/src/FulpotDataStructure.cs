///====================================================================================
//자주 사용하는 상수와 열거를 정의한다.
///====================================================================================
#region FulpotDefines
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is one row of a prize table. A row with nRank 0 counts as absent, and Clear turns a row
/// back into that absent state.
/// </summary>
public class FPF_PrizeTable
{
    	//상금순위, 1~999
	public int         nRank			= 0;		//해당 순위까지	
	//상금타입
	public byte        bPrizeType		= 0;		//EnumDefine.PRIZETYPE_KIND, 0=GOLD 1=CASH 2=포인트 3=cash+point
	//상금 지급 액수. CASH(1) or GOLD(3)
	public long        lPrize			= 0;		//상금 지급 상수. CASH(1) or GOLD(3)	
	//상금 지급 퍼센트 
	public float      fRate			= 0;		//전체상금 대비 퍼센트(%)

	/// <summary>
	/// Clear zeroes every field, and since nRank goes to 0, IsExist reports the row as empty
	/// afterwards.
	/// </summary>
	public void Clear()
	{
        nRank		= 0;
        bPrizeType	= 0;
        lPrize	    = 0;
        fRate		= 0.0f;
    }

	/// <summary>
	/// Only a positive rank counts, so both a cleared row (0) and a negative rank read as missing.
	/// </summary>
	public bool IsExist()
	{
		if( nRank > 0 )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// GetCntFromArray reads only the array it is given, never this instance's fields. It counts
	/// rows with a positive rank anywhere in the array, not just leading ones: ranks {1, 3, 0, 10}
	/// give 3. A null array or a null element throws NullReferenceException.
	/// </summary>
	public int GetCntFromArray( FPF_PrizeTable[] arrPrizeTable )
	{
		int iCnt = 0;
		for ( int i = 0; i < arrPrizeTable.Length; ++i )
		{
			if ( arrPrizeTable[i].IsExist() )
			{
				++iCnt;
			}
		}

		return iCnt;
	}
}

/// <summary>
/// Store items are plain data holders. Strings start null and numbers start 0, so readers must
/// expect null text on an unfilled item.
/// </summary>
public class CStoreItem
{
    public string strCode               = null;
    public string strMallCode           = null;
    public long lGameMoney          = 0;
    public string strName               = null;
    public int iDate                    = 0;
    public string strAvataURL           = null;
    public float fCash                  = 0;
    public string strTag1               = null;
    public string strTag2               = null;
    public string strTag3               = null;
    public string strTag4               = null;
    public string strTag5               = null;
    public GameObject objEvent          = null;   
}

public class CAvatarInvenItem
{
    public string strCode               = null;
    public string strUrl                = null;
    public int    iLimitDate            = 0;
}

public class stAPI_BUDDY_INFO
{
    public int nNum                 = 0;
    public int iUsn                 = 0;
    public string strNickName       = null;
    public string strAvataURL       = null;
    public int iLevel               = 0;
    public int iStateLogin          = 0;
    public bool isPublicProfile     = false;
    public int GameType             = 0;
}

public class stAPI_INBOX_MESSAGE
{
    public int seq              = 0;
    public int postType         = 0;
    public int usn              = 0;
    public string sendPictureUrl = null;
    public string sendScreenName = null;
    public string sendTitle      = null;
    public string sendMessage    = null;
    public int itemType         = 0;
    public long itemCount       = 0;
    public string sendDate       = null;
    public string endDate        = null;
    public int remainingDayCount = 0;
    public int viewYN = 0;
}

public class stAPI_MESSAGE_USERINFO
{
    public int iUSN                 = 0;
    public string strNickName       = null;
    public long memoSeq             = 0;
    public int iLevel               = 0;
    public string strSendDate       = null;
    public string strReadDate       = null;
    public bool isNew               = false;
    public string strMsg            = null;

    public cUIScrollListBase pItem   = null;
}

/// <summary>
/// These are option settings. The fields are public and have no checks, so any int or float can be
/// stored.
/// </summary>
public class stOPTION_DATA
{
    /// <summary>
    /// Each option is a distinct single bit, 0 through 14. They combine with | into one int and are
    /// tested with &amp;, so (x &amp; (int)GAME_OPTION_BGM) != 0 means BGM is on.
    /// </summary>
    public enum eGameOption
    {
        GAME_OPTION_AUTOREBUY		= ( 1 << 0 ),	//게임옵션중 오토 리바이 옵션
        GAME_OPTION_4COLORDECK		= ( 1 << 1 ),   //게임옵션중 포커 4색옵션
        GAME_OPTION_SHOWRANKHAND	= ( 1 << 2 ),   //게임옵션중 족보표시옵션
        GAME_OPTION_HIDE_PROFILE	= ( 1 << 3 ),   //게임옵션중 Profile hide
        GAME_OPTION_BGM				= ( 1 << 4 ),	//BGM On/Off
        GAME_OPTION_VIBRATION		= ( 1 << 5 ),	//vibration On/Off
        GAME_OPTION_PUSH			= ( 1 << 6 ),	//Push Receive On/Off
        GAME_OPTION_CHAT			= ( 1 << 7 ),	//Chat On/Off
        GAME_OPTION_SOUND_EFFECT	= ( 1 << 8 ),	//Sound Effect On/Off
        GAME_OPTION_CARD_OPEN_ANI	= ( 1 << 9 ),	//Card opening animation
        GAME_OPTION_VOICE			= ( 1 << 10),	// Voice Option (emoticon )
        GAME_OPTION_HAND_RANK		= ( 1 << 11),	// Hand Rank Option ( hand rank )
        GAME_OPTION_QUEST_NOTICE	= ( 1 << 12),	// Quest notice option
        GAME_OPTION_DEDUCT_CHIP		= ( 1 << 13),	// deduct cash notice option
        GAME_OPTION_STRADDLE		= ( 1 << 14),	// Straddle an option
    }
    /// <summary>
    /// An int has room for all fifteen option bits, bit 14 being the highest used.
    /// </summary>
    public int iOption          = 0;
    public float fAutoRebuy     = 0;
}
#endregion //End FulpotDefines
///====================================================================================
//프로토콜(통신) 인터페이스 관련 구조체를 정의한다.
///====================================================================================
#region FulpotProtocolStructure
public class DRATATIA_SELECT
{
	public uint				        dwBtnFlags;
	public long					    n64TopStakes;
	public long					    n64Bet;
	public long					    n64Raise;
	public long					    n64MaxRaise;
	public long					    n64HighPot;
	public long					    n64MiddlePot;
	public long					    n64LowPot;

	/// <summary>
	/// Each of the three overloads copies the same eight fields by name from its source type, and
	/// nothing else changes. A field added to this class must be added to all three overloads.
	/// </summary>
	public void SetDRATATIA_SELECT	(DRATATIA_HO_SELECT stSource)
	{
		dwBtnFlags				= stSource.dwBtnFlags;
		n64TopStakes			= stSource.n64TopStakes;
		n64Bet					= stSource.n64Bet;
		n64Raise				= stSource.n64Raise;
		n64MaxRaise				= stSource.n64MaxRaise;
		n64HighPot				= stSource.n64HighPot;
		n64MiddlePot			= stSource.n64MiddlePot;
		n64LowPot				= stSource.n64LowPot;
	}

	public void SetDRATATIA_SELECT   (DRATATIA_OH_SELECT stSource)
	{
		dwBtnFlags				= stSource.dwBtnFlags;
		n64TopStakes			= stSource.n64TopStakes;
		n64Bet					= stSource.n64Bet;
		n64Raise				= stSource.n64Raise;
		n64MaxRaise				= stSource.n64MaxRaise;
		n64HighPot				= stSource.n64HighPot;
		n64MiddlePot			= stSource.n64MiddlePot;
		n64LowPot				= stSource.n64LowPot;
    }

	public void SetDRATATIA_SELECT	(DRATATIA_SC_SELECT stSource)
	{
		dwBtnFlags				= stSource.dwBtnFlags;
		n64TopStakes			= stSource.n64TopStakes;
		n64Bet					= stSource.n64Bet;
		n64Raise				= stSource.n64Raise;
		n64MaxRaise				= stSource.n64MaxRaise;
		n64HighPot				= stSource.n64HighPot;
		n64MiddlePot			= stSource.n64MiddlePot;
		n64LowPot				= stSource.n64LowPot;
	}
}
#endregion //End FulpotProtocolStructure
///====================================================================================
//게임 정보 자료 구조체를 정의한다.
///====================================================================================
#region GameInfoDataStructure
public class BestHand
{
    //13. holdem
    public uint dwHoldemHand       = 0;
    //14, step straight flush
    public uint dwRoyalHoldemHand  = 0;
    //15. six plus
    public uint dwSixPlusHand      = 0;
    //16. posoker
    public uint dwOmahaHand        = 0;
    //17. tourna
    public uint dwTournaHand       = 0;
    //18. sit and go
    public uint dwSitAndGoHand     = 0;
    //19. gold holdem
    public uint dwGoldHoldemHand   = 0;
    //20. gold posoker
    public uint dwGoldOmahaHand    = 0;
    /// <summary>
    /// The OFC top, middle and bottom hands each keep their own value, and ResetBestHand zeroes all
    /// three.
    /// </summary>
    public uint dwOFCTopHand = 0;
    public uint dwOFCMiddleHand = 0;
    public uint dwOFCBottomHand = 0;

    /// <summary>
    /// ResetBestHand zeroes every hand value and empties every byte list, keeping the list objects
    /// themselves. The list fields are declared below this method, but C# runs all field
    /// initializers before the constructor, so the lists are never null here. A new hand field
    /// needs its own line here or it keeps its old value.
    /// </summary>
    public void ResetBestHand()
    {
        dwHoldemHand            = 0;
        dwRoyalHoldemHand       = 0;
        dwSixPlusHand           = 0;
        dwOmahaHand             = 0;
        dwTournaHand            = 0;
        dwSitAndGoHand          = 0;
        dwGoldHoldemHand        = 0;
        dwGoldOmahaHand         = 0;

        listHoldemHand.Clear();
        listRoyalHoldemHand.Clear();
        listSixPlusHand.Clear();
        listOmahaHand.Clear();
        listTournaHand.Clear();
        listSitAndGoHand.Clear();
        listGoldHoldemHand.Clear();
        listGoldOmahaHand.Clear();
        dwOFCTopHand = 0;
        dwOFCMiddleHand = 0;
        dwOFCBottomHand = 0;
        listOFCTopHand.Clear();
        listOFCMiddleHand.Clear();
        listOFCBottomHand.Clear();
    }

    //13. holdem
    public List<byte> listHoldemHand = new List<byte>();
    //14, step straight flush
    public List<byte> listRoyalHoldemHand = new List<byte>();
    //15. six plus
    public List<byte> listSixPlusHand = new List<byte>();
    //16. posoker
    public List<byte> listOmahaHand = new List<byte>();
    //17. tourna holdem
    public List<byte> listTournaHand = new List<byte>();
    //18. sit and go
    public List<byte> listSitAndGoHand = new List<byte>();
    //19. gold holdem
    public List<byte> listGoldHoldemHand = new List<byte>();
    //ofc top
    public List<byte> listOFCTopHand = new List<byte>();
    //ofc middle
    public List<byte> listOFCMiddleHand = new List<byte>();
    //ofc bottom 
    public List<byte> listOFCBottomHand = new List<byte>();
    /// <summary>
    /// The gold Omaha list is cleared by ResetBestHand like the others.
    /// </summary>
    public List<byte> listGoldOmahaHand = new List<byte>();
}

/// <summary>
/// This is the one-hand form of BestHand: a hand value and its byte list. ResetBestHandCached
/// zeroes the value and empties the list.
/// </summary>
public class BestHandCached
{
    public uint dwHand = 0;

    public void ResetBestHandCached()
    {
        dwHand = 0;
        listHands.Clear();
    }
    public List<byte> listHands = new List<byte>();
}

/// <summary>
/// Seat data is kept per user, keyed by each record's nUserNo, so there is at most one entry per
/// user number.
/// </summary>
public class UserSeatData
{
    private Dictionary<int, MS_SeatData2> _dicData = new Dictionary<int, MS_SeatData2>();

    /// <summary>
    /// FindData returns null for an unknown key instead of throwing.
    /// </summary>
    public MS_SeatData2 FindData(int iKey)
    {        
        if(!_dicData.ContainsKey(iKey))
        {
            return null;
        }

        return _dicData[iKey];
    }

    /// <summary>
    /// A record whose nUserNo is already stored replaces the old one, so adding twice leaves one
    /// entry holding the later data. A null record throws, because its nUserNo is read first.
    /// </summary>
    public void AddData(MS_SeatData2 data)
    {
        if(_dicData.ContainsKey(data.nUserNo))
        {
            _dicData[data.nUserNo] = data;    
        }
        else
        {
            _dicData.Add(data.nUserNo, data);            
        }
    }

    /// <summary>
    /// Removing a key that is not stored does nothing.
    /// </summary>
    public void RemoveData(int iKey)
    {
        _dicData.Remove(iKey);
    }

    public void RemoveAllData()
    {
        _dicData.Clear();
    }
}

#endregion //End GameInfoDataStructure
