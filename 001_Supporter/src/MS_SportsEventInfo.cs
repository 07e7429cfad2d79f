/*
 * Parsers for sports betting data: event details, match state and scores, and placed orders, plus
 * two wrappers that read combined records. MS_SportsEventList reads an event, then an event group,
 * then match info back to back, each starting where the previous one stopped. MS_OrderList reads
 * an order followed by its event number and state. Every reader consumes fixed-width fields and
 * returns the index past them, so the order of calls inside the wrappers is the order of the
 * bytes; while reading an event, the gap between the server's time and the local clock is also
 * computed.
 */
using System;
using System.Collections;
using UnityEngine;

// SpoertsInfo
public class MS_SportsEventInfo
{
    public int nEventNo;
    public byte bEventType;
    public byte bEventState;
    public string[] szTeam = new string [2];
    public string[] szTeamInitial = new string[2];
    public int[] nTeamNo = new int[2];
    public string szLeague;
    public int nLeagueNo;
    public string szMatchPlace;
    public UInt32 tMatchDate;
    public UInt32 tDBTime;
    public Int64 lDBGapTime;
    public UInt16[] wOdds = new UInt16[3];
    public Int64 n64MinBetMoney;
    public Int64 n64MaxBetMoney;
    public UInt16 wBetLimitCnt;
    public Int64 n64BetLimitMoney;

    /// <summary>
    /// The byte order differs from the field declaration order: the league name comes before the
    /// team names, and the team initials come before the team numbers. String fields are fixed
    /// width (65 or 33 bytes) and always advance the index by their full width.
    /// </summary>
    public virtual int ReadContents(byte[] buff, int index)
    {
        nEventNo = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);

        bEventType = buff[index];
        index += sizeof(byte);

        bEventState = buff[index];
        index += sizeof(byte);

        // szLeague
        szLeague = HS_PK_HEADER.ReadASCIIArray(buff, index, 65);
        index += 65;

        nLeagueNo = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);

        // 팀 이름
        szTeam[0] = HS_PK_HEADER.ReadASCIIArray(buff, index, 65);
        index += 65;

        szTeam[1] = HS_PK_HEADER.ReadASCIIArray(buff, index, 65);
        index += 65;

        szTeamInitial[0] = HS_PK_HEADER.ReadASCIIArray(buff, index, 33);
        index += 33;

        szTeamInitial[1] = HS_PK_HEADER.ReadASCIIArray(buff, index, 33);
        index += 33;

        nTeamNo[0] = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);

        nTeamNo[1] = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);

        szMatchPlace = HS_PK_HEADER.ReadASCIIArray(buff, index, 65);
        index += 65;

        tMatchDate = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);
        tDBTime = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);

        // tDBTime is treated as Unix seconds in UTC. lDBGapTime is server time minus local UTC
        // time in 100-ns ticks, taken at the moment of parsing: if the server is 2 seconds ahead,
        // the gap is 20,000,000. A negative value means the local clock is ahead.
        DateTime day = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        day = day.AddSeconds(tDBTime);
        lDBGapTime = day.Ticks - DateTime.UtcNow.Ticks;

        // Three 2-byte odds follow directly after the time fields, 6 bytes in all.
        for (int i = 0; i < 3; i++)
        {
            wOdds[i] = (UInt16)BitConverter.ToUInt16(buff, index);
            index += sizeof(UInt16);
        }

        n64MinBetMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        n64MaxBetMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        wBetLimitCnt = BitConverter.ToUInt16(buff, index);
        index += sizeof(UInt16);

        n64BetLimitMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        return index;
    }

    public virtual void WriteContents(ArrayList buffer)
    {

    }
}

// MatchInfo
public class MS_MatchInfo
{
    public byte    bMatchState;
    public sbyte   cMatchResult;
    public byte    bHomeScore;
    public byte    bAwayScore;

    /// <summary>
    /// Reads four single bytes. cMatchResult is reinterpreted as signed, so a byte of 0xFF reads as
    /// -1.
    /// </summary>
    public virtual int ReadContents(byte[] buff, int index)
    {
        bMatchState = buff[index];
        index += sizeof(byte);

        cMatchResult = (sbyte)buff[index];
        index += sizeof(sbyte);

        bHomeScore = (byte)buff[index];
        index += sizeof(byte);

        bAwayScore = (byte)buff[index];
        index += sizeof(byte);

        return index;
    }

    public virtual void WriteContents(ArrayList buffer)
    {

    }
}

public class MS_OrderInfo
{
    public Int64      n64OrderNo;
    public sbyte      cPick;
    public sbyte      cMatchResult;
    public UInt16     wOdds;
    public Int64      n64Stake;
    public Int64      n64PossibleMoney;
    public UInt32     tPurchaseTime;

    /// <summary>
    /// Reads 8 + 1 + 1 + 2 + 8 + 8 + 4 = 32 bytes; cPick and cMatchResult are signed bytes.
    /// </summary>
    public virtual int ReadContents(byte[] buff, int index)
    {
        n64OrderNo = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        cPick = (sbyte)buff[index];
        index += sizeof(sbyte);
        cMatchResult = (sbyte)buff[index];
        index += sizeof(sbyte);
        wOdds = BitConverter.ToUInt16(buff, index);
        index += sizeof(UInt16);
        n64Stake = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64PossibleMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        tPurchaseTime = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);

        return index;
    }
}

public class MS_SportsEventList
{
    public MS_SportsEventInfo msEventInfo = new MS_SportsEventInfo();
    public MS_SportsEventGroup msEventGroup = new MS_SportsEventGroup();
    public MS_MatchInfo msMatchInfo = new MS_MatchInfo();

    /// <summary>
    /// The three parts are read back to back, each starting at the index the previous one returned;
    /// reordering these calls would misread every later field.
    /// </summary>
    public virtual int ReadContents(byte[] buff, int index)
    {
        index = msEventInfo.ReadContents(buff, index);
        index = msEventGroup.ReadContents(buff, index);
        index = msMatchInfo.ReadContents(buff, index);
        return index;
    }

    public virtual void WriteContents(ArrayList buffer)
    {

    }
}


public class MS_OrderList
{
    public MS_OrderInfo      msOrderInfo = new MS_OrderInfo();
    public int      nEventNo;
    public byte     bEventState;
    /// <summary>
    /// The order record comes first, then a 4-byte event number and a state byte, 37 bytes in
    /// total.
    /// </summary>
    public virtual int ReadContents(byte[] buff, int index)
    {
        index = msOrderInfo.ReadContents(buff, index);

        nEventNo = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);

        bEventState = buff[index];
        index += sizeof(byte);
        return index;
    }

    public virtual void WriteContents(ArrayList buffer)
    {

    }

}
