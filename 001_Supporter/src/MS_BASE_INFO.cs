/*
 * Decodes and encodes fixed-layout binary records for account, login, profile, ticket,
 * tournament-popup, buddy and sports-event data. Each ReadContents reads its fields in a fixed
 * order from a byte array, starting at a given offset, using BitConverter and the HS_PK_HEADER
 * string helpers. It returns the offset just past the record, so a caller can read several records
 * one after another from one buffer. Most derived readers call the base reader first and then read
 * their own fields, so their layout is the base layout followed by the extra fields.
 * WriteContents, where present, appends bytes to an ArrayList in the order the fields are read.
 * BitConverter uses the host machine's byte order, so both ends must share it.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Text;



/// <summary>
/// Account record whose ReadContents consumes 39 bytes (4+8+2+8+8+1+8) and returns index+39.
/// </summary>
public class MS_AccountInfo
{
    public int		nAccountSeqNo;
    public long		n64TotalAccount;
    public ushort	wTicketCount;
    public long		n64TotalPlayMoney;
    public long		n64RakeBack;
    public byte		bUserLevel;
    public long		n64FP;
    /// <summary>
    /// If the buffer ends inside the record, BitConverter or the array indexer throws instead of
    /// returning a partial result, and fields already assigned keep their new values.
    /// </summary>
    public virtual int ReadContents(byte[] buff, int index)
	{
        nAccountSeqNo = BitConverter.ToInt32(buff, index); index += 4;
        n64TotalAccount = BitConverter.ToInt64(buff, index); index += 8;
        wTicketCount = BitConverter.ToUInt16(buff, index); index += 2;
        n64TotalPlayMoney = BitConverter.ToInt64(buff, index); index += 8;
        n64RakeBack = BitConverter.ToInt64(buff, index); index += 8;
        bUserLevel = buff[index]; index += 1;
        n64FP = BitConverter.ToInt64(buff, index); index += 8;
		return index;
	}
    /// <summary>
    /// Appends fields in the same order ReadContents takes them, so derived writers can call this
    /// first and add their own fields after it.
    /// </summary>
    public virtual void WriteContents(ArrayList buffer)
	{
        buffer.AddRange(BitConverter.GetBytes(nAccountSeqNo));
        buffer.AddRange(BitConverter.GetBytes(n64TotalAccount));
        buffer.AddRange(BitConverter.GetBytes(wTicketCount));
        buffer.AddRange(BitConverter.GetBytes(n64TotalPlayMoney));
        buffer.AddRange(BitConverter.GetBytes(n64RakeBack));
        buffer.AddRange(BitConverter.GetBytes((short)bUserLevel));
        buffer.AddRange(BitConverter.GetBytes(n64FP));
	}
}


/// <summary>
/// Adds an 8-byte diamond count after the 39 account bytes, so a full read consumes 47 bytes.
/// </summary>
public class MS_AccountInfo2: MS_AccountInfo
{
    public long n64Diamond;
    public override int ReadContents(byte[] buff, int index)
    {
        // The base fields come first in the buffer, so the base reader must run before this one;
        // reversing the order would read the diamond value from offset index instead of index+39.
        index = base.ReadContents(buff, index);
        n64Diamond = BitConverter.ToInt64(buff, index); index += 8;
        return index;
    }
    public override void WriteContents(ArrayList buffer)
    {
        base.WriteContents(buffer);
        buffer.AddRange(BitConverter.GetBytes(n64Diamond));
    }
}


/// <summary>
/// Adds an 8-byte gold count after the diamond count, so a read consumes 55 bytes in total.
/// </summary>
public class MS_AccountInfo3 : MS_AccountInfo2
{
    public long n64Gold;
    public override int ReadContents(byte[] buff, int index)
    {
        index = base.ReadContents(buff, index);
        n64Gold = BitConverter.ToInt64(buff, index); index += 8;
        return index;
    }
    public override void WriteContents(ArrayList buffer)
    {
        base.WriteContents(buffer);
        buffer.AddRange(BitConverter.GetBytes(n64Gold));
    }
}


/// <summary>
/// Login record laid out as the 39 account bytes followed by 143 login bytes, 182 bytes in total.
/// Strings sit in fixed-width ASCII slots (33, 33, 64 and 3 bytes), so the offset moves by the slot
/// size whatever the text length.
/// </summary>
public class MS_DBLoginInfoBase : MS_AccountInfo
{
    public string	szLoginToken = "";
    public int		nUserNo;
    public string	osNickName = "";
    public byte		bSiteKey;
    public byte		bPlatform;
    public byte		bMale;
    /// <summary>
    /// Unlike the other strings it has no empty-string default, so it stays null until ReadContents
    /// or a caller sets it.
    /// </summary>
    public string	szEmail;
    public byte		bEmailAuthorized;
    public string	szCountry = "";
    public byte		bUserType;
    public byte     havePremiumTicket;
    public override int ReadContents(byte[] buff, int index)
	{
        index = base.ReadContents(buff, index);
        // The offset advances by the full 33-byte slot even when the decoded token is shorter,
        // which keeps nUserNo at a fixed position.
        szLoginToken = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); index += 33;
        nUserNo = BitConverter.ToInt32(buff, index); index += 4;
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); index += 33;
        bSiteKey = buff[index]; index += 1;
        bPlatform = buff[index]; index += 1;
        bMale = buff[index]; index += 1;
        szEmail = HS_PK_HEADER.ReadASCIIArray(buff, index, 64); index += 64;
        bEmailAuthorized = buff[index]; index += 1;
        // Country takes a 3-byte slot, read and written with the same width.
        szCountry = HS_PK_HEADER.ReadASCIIArray(buff, index, 3); index += 3;
        bUserType = buff[index]; index += 1;
        havePremiumTicket = buff[index]; index += 1;
		return index;
	}
    public override void WriteContents(ArrayList buffer)
	{
        base.WriteContents(buffer);
        HS_PK_HEADER.WriteASCIIArray(buffer, szLoginToken, 33);
        buffer.AddRange(BitConverter.GetBytes(nUserNo));
        HS_PK_HEADER.WriteASCIIArray(buffer, osNickName, 33);
        buffer.AddRange(BitConverter.GetBytes((short)bSiteKey));
        buffer.AddRange(BitConverter.GetBytes((short)bPlatform));
        buffer.AddRange(BitConverter.GetBytes((short)bMale));
        HS_PK_HEADER.WriteASCIIArray(buffer, szEmail, 64);
        buffer.AddRange(BitConverter.GetBytes((short)bEmailAuthorized));
        HS_PK_HEADER.WriteASCIIArray(buffer, szCountry, 3);
        buffer.AddRange(BitConverter.GetBytes((short)bUserType));
        buffer.AddRange(BitConverter.GetBytes((short)havePremiumTicket));
	}
}


/// <summary>
/// Extends the login record with 5 avatar bytes, a chat-block byte and a 4-byte agent number, so a
/// read consumes 192 bytes.
/// </summary>
public class MS_DBLoginInfo3: MS_DBLoginInfoBase
{
    /// <summary>
    /// Fixed 5-element array created with the object; ReadContents overwrites its elements in place
    /// rather than allocating a new array.
    /// </summary>
    public sbyte[]	szAvata = new sbyte[5];
    public byte		bChatBlock;
    public int		nAgent;
    public override int ReadContents(byte[] buff, int index)
	{
        index = base.ReadContents(buff, index);
        for(int i=0;i<5;++i)
        {
            // Each raw byte is reinterpreted as sbyte, so values above 127 become negative, e.g.
            // 200 is stored as -56.
            szAvata[i] = (sbyte)buff[index]; index += 1;
        }
        bChatBlock = buff[index]; index += 1;
        nAgent = BitConverter.ToInt32(buff, index); index += 4;
		return index;
	}
    public override void WriteContents(ArrayList buffer)
	{
        base.WriteContents(buffer);
        for (int i = 0; i < 5; ++i)
        {
            // Casting back to byte restores the original bits, so -56 is written as 200.
            buffer.Add((byte)szAvata[i]);
        }
	}
}


/// <summary>
/// Adds an 8-byte diamond count after the 192-byte login record, so a read consumes 200 bytes.
/// </summary>
public class MS_DBLoginInfo4: MS_DBLoginInfo3
{
    public long n64Diamond;
    public override int ReadContents(byte[] buff, int index)
	{
        index = base.ReadContents(buff, index);
        n64Diamond = BitConverter.ToInt64(buff, index); index += 8;
		return index;
	}
    public override void WriteContents(ArrayList buffer)
    {        
        base.WriteContents(buffer);
        buffer.AddRange(BitConverter.GetBytes(n64Diamond));
	}
}

/// <summary>
/// Adds an 8-byte gold count after the diamond count, so a read consumes 208 bytes.
/// </summary>
public class MS_DBLoginInfo5: MS_DBLoginInfo4
{
    public long n64Gold;
    public override int ReadContents(byte[] buff, int index)
	{
        index = base.ReadContents(buff, index);
        n64Gold = BitConverter.ToInt64(buff, index); index += 8;
		return index;
	}
    public override void WriteContents(ArrayList buffer)
    {        
        base.WriteContents(buffer);
        buffer.AddRange(BitConverter.GetBytes(n64Gold));
	}
}

/// <summary>
/// Server address record: a 25-byte ASCII slot for the address text followed by a 2-byte port, 27
/// bytes in all; it can be read but not written.
/// </summary>
public class MS_ReceiverInfo
{
    public string	szServerIp = "";
    public ushort	wPort = 0;
    public int ReadContents(byte[] buff, int index)
	{
        szServerIp = HS_PK_HEADER.ReadASCIIArray(buff, index, 25); index += 25;
        wPort = BitConverter.ToUInt16(buff, index); index += 2;
        return index;
	}	
}


/// <summary>
/// Per-user statistics grouped by game type, read-only; the field order here matches the order
/// ReadContents consumes them.
/// </summary>
public class MS_UserProfile
{
    public string   osNickName = "";
    public string   szCountry = "";
    public byte     bUserLevel;
    public ushort   wTicketCount;
    public int      nWinHoldem;
    public int      nPlayHoldem;
    public byte     bWinningRateHoldem;
    public long     n64BigpotHoldem;
    public byte     bRakebackRateHoldem;
    public int      nWinOmaha;
    public int      nPlayOmaha;
    public byte     bWinningRateOmaha;
    public long     n64BigpotOmaha;
    public byte     bRankGrade;
    public int      nWinTournament;
    public int      nPlayTournament;
    public byte     bWinningRateTournament;
    public long     nBigpotTournament;
    public int      nWinOFC;
    public int      nPlayOFC;
    public byte     bWinningRateOFC;
    public long     n64BigpotOFC;
    public int      nFantasyCountOFC;
    public int      nFoulCountOFC;
    public int      nPlaySportsEvent;
    public int      nHoldemPrePlopFolded;
    public int      nHoldemPlopFolded;
    public int      nHoldemTurnFolded;
    public int      nHoldemRiverFolded;
    public int      nOmahaPrePlopFolded;
    public int      nOmahaPlopFolded;
    public int      nOmahaTurnFolded;
    public int      nOmahaRiverFolded;
    public int      nTourneyPrePlopFolded;
    public int      nTourneyPlopFolded;
    public int      nTourneyTurnFolded;
    public int      nTourneyRiverFolded;
    public int      nFirstCountTournament;
    public int 	    nPlayBlackjack;
    public int      nBlackjackCardCount;
    public int      nFirstCountQuarevanHoldem;
    public int 	    nPlayQuarevanHoldem;
    public byte     bWinningRateQuarevanHoldem;
    public long     n64BiggestPrizeQuarevanHoldem;
    public int      nQuarevanHoldemPrePlopFolded;
    public int      nQuarevanHoldemPlopFolded;
    public int      nQuarevanHoldemTurnFolded;
    public int      nQuarevanHoldemRiverFolded;
    public byte     bMonthlyArenaRanking;
    public long     n64GoldRakeback;
    public int 	    nPlayBaccarat;
    public long     n64BigpotBaccarat;
    /// <summary>
    /// Reads 235 bytes of fields, then skips 10 more, so it returns index+245. The groups are: the
    /// nickname and country slots, then Holdem, Omaha, tournament, OFC, the fold counters,
    /// blackjack, the Quarevan block, arena rank, gold rakeback and baccarat.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); index += 33;
        szCountry = HS_PK_HEADER.ReadASCIIArray(buff, index, 3); index += 3;
        bUserLevel = buff[index]; index += 1;
        wTicketCount = BitConverter.ToUInt16(buff, index); index += 2;
        nWinHoldem = BitConverter.ToInt32(buff, index); index += 4;
        nPlayHoldem = BitConverter.ToInt32(buff, index); index += 4;
        bWinningRateHoldem = buff[index]; index += 1;
        n64BigpotHoldem = BitConverter.ToInt64(buff, index); index += 8;
        bRakebackRateHoldem = buff[index]; index += 1;

        nWinOmaha = BitConverter.ToInt32(buff, index); index += 4;
        nPlayOmaha = BitConverter.ToInt32(buff, index); index += 4;
        bWinningRateOmaha = buff[index]; index += 1;
        n64BigpotOmaha = BitConverter.ToInt64(buff, index); index += 8;

        bRankGrade = buff[index]; index += 1;

        nWinTournament = BitConverter.ToInt32(buff, index); index += 4;
        nPlayTournament = BitConverter.ToInt32(buff, index); index += 4;
        bWinningRateTournament = buff[index]; index += 1;
        nBigpotTournament = BitConverter.ToInt64(buff, index); index += 8;

        nWinOFC = BitConverter.ToInt32(buff, index); index += 4;
        nPlayOFC = BitConverter.ToInt32(buff, index); index += 4;
        bWinningRateOFC = buff[index]; index += 1;
        n64BigpotOFC = BitConverter.ToInt64(buff, index); index += 8;
        nFantasyCountOFC = BitConverter.ToInt32(buff, index); index += 4;
        nFoulCountOFC = BitConverter.ToInt32(buff, index); index += 4;

        nPlaySportsEvent = BitConverter.ToInt32(buff, index); index += 4;

        // Twelve 4-byte fold counters follow in a fixed order: four for Holdem, then four for
        // Omaha, then four for tournaments, 48 bytes in all.
        nHoldemPrePlopFolded = BitConverter.ToInt32(buff, index); index += 4;
        nHoldemPlopFolded = BitConverter.ToInt32(buff, index); index += 4;
        nHoldemTurnFolded = BitConverter.ToInt32(buff, index); index += 4;
        nHoldemRiverFolded = BitConverter.ToInt32(buff, index); index += 4;
        nOmahaPrePlopFolded = BitConverter.ToInt32(buff, index); index += 4;
        nOmahaPlopFolded = BitConverter.ToInt32(buff, index); index += 4;
        nOmahaTurnFolded = BitConverter.ToInt32(buff, index); index += 4;
        nOmahaRiverFolded = BitConverter.ToInt32(buff, index); index += 4;
        nTourneyPrePlopFolded = BitConverter.ToInt32(buff, index); index += 4;
        nTourneyPlopFolded = BitConverter.ToInt32(buff, index); index += 4;
        nTourneyTurnFolded = BitConverter.ToInt32(buff, index); index += 4;
        nTourneyRiverFolded = BitConverter.ToInt32(buff, index); index += 4;

        nFirstCountTournament = BitConverter.ToInt32(buff, index); index += 4;

        nPlayBlackjack = BitConverter.ToInt32(buff, index); index += 4;
        nBlackjackCardCount = BitConverter.ToInt32(buff, index); index += 4;

        nFirstCountQuarevanHoldem = BitConverter.ToInt32(buff, index); index += 4;
        nPlayQuarevanHoldem = BitConverter.ToInt32(buff, index); index += 4;
        bWinningRateQuarevanHoldem = buff[index]; index += 1;
        n64BiggestPrizeQuarevanHoldem = BitConverter.ToInt64(buff, index); index += 8;
        nQuarevanHoldemPrePlopFolded = BitConverter.ToInt32(buff, index); index += 4;
        nQuarevanHoldemPlopFolded = BitConverter.ToInt32(buff, index); index += 4;
        nQuarevanHoldemTurnFolded = BitConverter.ToInt32(buff, index); index += 4;
        nQuarevanHoldemRiverFolded = BitConverter.ToInt32(buff, index); index += 4;

        bMonthlyArenaRanking = buff[index]; index += 1;

        n64GoldRakeback = BitConverter.ToInt64(buff, index); index += 8;

        nPlayBaccarat = BitConverter.ToInt32(buff, index); index += 4;
        n64BigpotBaccarat = BitConverter.ToInt64(buff, index); index += 8;

        // Moves past 10 bytes without storing them, so the returned offset lands where the next
        // record in the buffer begins.
        index += 10;
        return index;
    }
}


/// <summary>
/// Variable-length ticket record: 30 fixed bytes, then a name of bTicketNameLength UTF-16
/// characters at 2 bytes each. For example, a length of 5 adds 10 bytes, and a read consumes 40.
/// </summary>
public class MS_TicketInfoBase
{
    public int	    nTicketNo;
    public uint		tRemainTime;
    public int		nTicketCnt;
    public byte		bEnableChanging;
    public long     n64RegisterMoney;
    public long     n64RegisterFee;
    public byte		bTicketNameLength;
    public string	wszTicketName = "";
    public virtual int ReadContents(byte[] buff, int index)
	{
        nTicketNo = BitConverter.ToInt32(buff, index); index += 4;
        tRemainTime = BitConverter.ToUInt32(buff, index); index += 4;
        nTicketCnt = BitConverter.ToInt32(buff, index); index += 4;
        bEnableChanging = buff[index]; index += 1;
        n64RegisterMoney = BitConverter.ToInt64(buff, index); index += 8;
        n64RegisterFee = BitConverter.ToInt64(buff, index); index += 8;
        bTicketNameLength = buff[index]; index += 1;
        // When the length is 0, no name bytes are read and wszTicketName keeps whatever value it
        // already had.
        if(bTicketNameLength > 0)
        {
            // The length is a byte, so a name holds at most 255 characters, or 510 bytes.
            wszTicketName = HS_PK_HEADER.ReadUTF16Array(buff, index, bTicketNameLength*2); index += bTicketNameLength*2;
        }
		return index;
	}
}


/// <summary>
/// Does not call the base reader because bGold sits between bEnableChanging and n64RegisterMoney,
/// so the whole layout is repeated here. The fixed part grows to 31 bytes.
/// </summary>
public class MS_TicketInfo: MS_TicketInfoBase
{
    public byte		bGold;
    public override int ReadContents(byte[] buff, int index)
	{
        nTicketNo = BitConverter.ToInt32(buff, index); index += 4;
        tRemainTime = BitConverter.ToUInt32(buff, index); index += 4;
        nTicketCnt = BitConverter.ToInt32(buff, index); index += 4;
        bEnableChanging = buff[index]; index += 1;
        bGold = buff[index]; index += 1;
        n64RegisterMoney = BitConverter.ToInt64(buff, index); index += 8;
        n64RegisterFee = BitConverter.ToInt64(buff, index); index += 8;
        bTicketNameLength = buff[index]; index += 1;
        if (bTicketNameLength > 0)
        {
            wszTicketName = HS_PK_HEADER.ReadUTF16Array(buff, index, bTicketNameLength * 2); index += bTicketNameLength * 2;
        }
		return index;
	}
}


/// <summary>
/// Tournament popup record: 10 fixed bytes followed by a UTF-16 name of bTourNameLength characters,
/// e.g. a length of 8 makes 26 bytes.
/// </summary>
public class MS_BigTournamentPopup
{
	/// <summary>
	/// Members take the implicit values 0 to 5 in declaration order; bType holds the raw byte, so
	/// compare it to these members through a cast.
	/// </summary>
	public enum Type
	{
		ET_FIRST_BIG,   // 1st big
		ET_SECOND_BIG,  // 2nd big
		ET_THIRD_BIG,   // Weekend
		ET_FOURTH_BIG,  // 2nd Weekend
        ET_BIG_TICKET,  // big ticket 
		ER_KEY,

	}
    public byte		bType;
    public int		nTournamentNo;
    public uint		tStartTime;
    public byte		bTourNameLength;
    public string	wszTournamentName = "";
    public int ReadContents(byte[] buffer, int index)
    {
        bType = buffer[index]; index += 1;
        nTournamentNo = BitConverter.ToInt32(buffer, index); index += 4;
        tStartTime = BitConverter.ToUInt32(buffer, index); index += 4;
        bTourNameLength = buffer[index]; index += 1;
        if(bTourNameLength > 0)
        {
            // As with ticket names, a zero length reads nothing and leaves the previous name in
            // place.
            wszTournamentName = HS_PK_HEADER.ReadUTF16Array(buffer, index, bTourNameLength*2); index += bTourNameLength*2;
        }
        return index;
    }
}

/// <summary>
/// Buddy record of 59 bytes: flags, table number, a 33-byte nickname slot, user number, level, an
/// 8-byte number read as signed, win rate, FP and a login flag.
/// </summary>
public class MS_BuddyInfo
{
    
    public byte		bBuddyYN;
    public ushort	wTableNo;
    public string	osNickName = "";
    public int		nUserNo;
    public byte		bUserLevel;
    public long		u64FacebookNo;
    public byte		bWinningRateHoldem;
    public long		n64FP;
    public byte		bLoginYN;
    public virtual int ReadContents(byte[] buff, int index)
	{
        bBuddyYN = buff[index]; index += 1;
        wTableNo = BitConverter.ToUInt16(buff, index); index += 2;
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); index += 33;
        nUserNo = BitConverter.ToInt32(buff, index); index += 4;
        bUserLevel = buff[index]; index += 1; 
        u64FacebookNo = BitConverter.ToInt64(buff, index); index += 8; 
        bWinningRateHoldem = buff[index]; index += 1;
        n64FP = BitConverter.ToInt64(buff, index); index += 8;
        bLoginYN = buff[index]; index += 1;
		return index;
	}
    public virtual void WriteContents(ArrayList buffer)
    {
        
    }
}


/// <summary>
/// Two fixed 129-byte ASCII slots, 258 bytes in all; reading and writing use the same widths and
/// order, so a written record reads back field for field.
/// </summary>
public class MS_SportsEventUrl
{
    public string   szTeamEmblemBaseUrl;
    public string   szLeagueEmblemBaseUrl;

    public virtual int ReadContents(byte[] buff, int index)
	{        
        szTeamEmblemBaseUrl = HS_PK_HEADER.ReadASCIIArray(buff, index, 129);index += 129;
        szLeagueEmblemBaseUrl = HS_PK_HEADER.ReadASCIIArray(buff, index, 129); index += 129;
		return index;
	}
    public virtual void WriteContents(ArrayList buffer)
	{
        HS_PK_HEADER.WriteASCIIArray(buffer, szTeamEmblemBaseUrl, 129);
        HS_PK_HEADER.WriteASCIIArray(buffer, szLeagueEmblemBaseUrl, 129);
    }
}


/// <summary>
/// Sports group record of 71 bytes: a kind byte, a 33-byte name slot, a 4-byte season number and a
/// 33-byte season-name slot.
/// </summary>
public class MS_SportsEventGroup
{
    /// <summary>
    /// Values start at 1, so eBaseBall is 2 and so on up to eeBoxing at 8; a bGameKind of 0 matches
    /// no member.
    /// </summary>
    public enum _eSports
    {
        eFootBall = 1,
        eBaseBall,
        eFormula,
        eBasketBall,
        eTennis,
        eGolf,
        eVolleyBall,
        eeBoxing,
    };

    public byte     bGameKind; //종목
    public string   szGameName;
    public int      nSeaonNo;
    public string   szSeasonName;

    public virtual int ReadContents(byte[] buff, int index)
    {

        bGameKind = buff[index]; index += 1;
        szGameName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); index += 33;
        nSeaonNo = BitConverter.ToInt32(buff, index); index += 4;
        szSeasonName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); index += 33;
        return index;
    }
    public virtual void WriteContents(ArrayList buffer)
    {

    }
}
