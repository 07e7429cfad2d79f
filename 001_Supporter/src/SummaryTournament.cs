/*
 * Defines the tournament-option, registration, in-play reconnect, monthly arena and all-game
 * statistics packet bodies. Request classes (LMCS) append their fields to an ArrayList through
 * WriteContent and return the index unchanged from ReadContent. Response and notice classes (LMSC)
 * read fixed fields in order and return the index just past what they consumed. List-bearing
 * responses read a count first and then parse that many nested records in sequence, each through
 * that record's ReadContents, which returns the next index. MS_T_GSInfo leads both the
 * registration response and the in-play connect response.
 */
using System;
using System.Collections;
using System.Collections.Generic;

#region TournamentOption

/// <summary>
/// The header is 1+1+2+4 = 8 bytes and is followed by bCount option records. Because the count is a
/// byte, one packet holds at most 255 options.
/// </summary>
public class LMSC_QuarevanOptionListRes : HS_PK_HEADER
{
    public byte bCount;
    public byte bSendAll;
    public ushort wInplayQuarevanOptionNo;
    public int nInplayQuarevanTournamentNo;
    public MS_QuarevanOption[] options;

    public override int ReadContent(byte[] buff, int index)
    {
        bCount = buff[index];
        index += TypeSize.BYTE;
        bSendAll = buff[index];
        index += TypeSize.BYTE;
        wInplayQuarevanOptionNo = BitConverter.ToUInt16(buff, index);
        index += TypeSize.WORD;
        nInplayQuarevanTournamentNo = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;

        // The array is always allocated, so a count of zero leaves an empty array rather than
        // null.
        options = new MS_QuarevanOption[bCount];
        for (int i = 0; i < bCount; ++i)
        {
            options[i] = new MS_QuarevanOption();
            index = options[i].ReadContents(buff, index);
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

/// <summary>
/// Pushes a single option record that the server added. The payload is only the MS_QuarevanOption body.
/// </summary>
public class LMSC_QuarevanOptionAdd : HS_PK_HEADER
{
    public MS_QuarevanOption quarevanOption = new MS_QuarevanOption();

    public override int ReadContent(byte[] buff, int index)
    {
        index = quarevanOption.ReadContents(buff, index);

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

/// <summary>
/// Reads one 2-byte option number.
/// </summary>
public class LMSC_QuarevanOptionDel : HS_PK_HEADER
{
    public ushort wQuarevanOptionNo;

    public override int ReadContent(byte[] buff, int index)
    {
        wQuarevanOptionNo = BitConverter.ToUInt16(buff, index);
        index += TypeSize.WORD;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

#endregion TournamentOption

#region Registration

// 등록요청
public class LMCS_QuarevanRegistrationReq : HS_PK_HEADER
{
    public ushort wQuarevanOptionNo;
    public byte bRegistrationType;

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    /// <summary>
    /// Writes the 2-byte option number and then the 1-byte registration type, 3 bytes in total.
    /// </summary>
    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(wQuarevanOptionNo));
        buffer.Add(bRegistrationType);
    }
}

public class LMSC_QuarevanRegistrationRes : HS_PK_HEADER
{
    /// <summary>
    /// The members after ER_NO are numbered implicitly from 1, so ER_NO_MONEY is 6 and ER_SITE_DOWN
    /// is 13. Inserting a member would shift every later value.
    /// </summary>
    public enum E_ResultCode
    {
        ER_NO = 0,
        ER_NO_TMS,
        ER_NO_TOURNAMENT,
        ER_TIMEOVER,
        ER_MAX_REGISTRATION,
        ER_ALREADY_REGISTRATION,
        ER_NO_MONEY,
        ER_DB_ERROR,
        ER_NO_GAMESERVER,
        ER_PASSWORD_NOMATCH,
        ER_NO_TICKET,
        ER_BUYIN_FAIL_FOR_MONEY_OVER,
        ER_JUST_ONEGAME_FOR_KOR,
        ER_SITE_DOWN,
    }

    public MS_T_GSInfo msTGSInfo = new MS_T_GSInfo();
    public int nTournamentNo;
    public byte bRegistrationType;
    public byte bErrorCode;

    /// <summary>
    /// The game-server info record is read first, and its length decides where the 4-byte
    /// tournament number, the type byte and the error byte start.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        index = msTGSInfo.ReadContents(buff, index);
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        bRegistrationType = buff[index];
        index += TypeSize.BYTE;
        bErrorCode = buff[index];
        index += TypeSize.BYTE;
        return index;
    }
    public override void WriteContent(ArrayList buffer)
    {
    }

}

/// <summary>
/// Writes one 4-byte tournament number.
/// </summary>
public class LMCS_QuarevanInplayConnectInfoReq : HS_PK_HEADER
{
    public int nInplayTournamentNo;
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nInplayTournamentNo));
    }
}

/// <summary>
/// The body is only the game-server info record.
/// </summary>
public class LMSC_QuarevanInplayConnectInfoRes : HS_PK_HEADER
{
    public MS_T_GSInfo msTGSInfo = new MS_T_GSInfo();

    public override int ReadContent(byte[] buff, int index)
    {
        index = msTGSInfo.ReadContents(buff, index);
        return index;
    }
    public override void WriteContent(ArrayList buffer)
    {

    }
}

#endregion Registration

#region Monthly Arena
/// <summary>
/// Has an empty body in both directions; only the header identifies it.
/// </summary>
public class LMCS_MonthlyArenaInfoReq : HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

/// <summary>
/// The reads cover 1+2+4+4+2+4 = 17 bytes of schedule fields plus seven 8-byte prize amounts, 73
/// bytes in total.
/// </summary>
public class LMSC_MonthlyArenaInfoRes : HS_PK_HEADER
{
    public byte bSINo;
    public ushort wTableOptionNo;
    public uint dwStartRemainTime;
    public uint dwEndRemainTime;
    public ushort wRunningMinutes;

    public int nPlayerCount;

    public long n64DailyTotalPrize;
    public long n64MonthlyPrize1;
    public long n64MonthlyPrize2;
    public long n64MonthlyPrize3;
    public long n64MonthlyPrize4_30;
    public long n64MonthlyPrize31_50;
    public long n64MonthlyPrize51_100;

    public override int ReadContent(byte[] buff, int index)
    {
        bSINo = buff[index];
        index += TypeSize.BYTE;
        wTableOptionNo = BitConverter.ToUInt16(buff, index);
        index += TypeSize.WORD;
        dwStartRemainTime = BitConverter.ToUInt32(buff, index);
        index += TypeSize.DWORD;
        dwEndRemainTime = BitConverter.ToUInt32(buff, index);
        index += TypeSize.DWORD;
        wRunningMinutes = BitConverter.ToUInt16(buff, index);
        index += TypeSize.WORD;

        nPlayerCount = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;

        n64DailyTotalPrize = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;
        n64MonthlyPrize1 = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;
        n64MonthlyPrize2 = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;
        n64MonthlyPrize3 = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;
        n64MonthlyPrize4_30 = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;
        n64MonthlyPrize31_50 = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;
        n64MonthlyPrize51_100 = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMCS_MonthlyArenaUserInfoReq : HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

/// <summary>
/// The reads cover 55 bytes. The fields interleave 8-, 4- and 1-byte values with no padding, so
/// each offset depends on every field before it.
/// </summary>
public class LMSC_MonthlyArenaUserInfoRes : HS_PK_HEADER
{
    public long n64MonthlyWinPoint;
    public int nMonthlyRanking;
    public long n64DayWinPoint;
    public int nDayRanking;
    public int nPreMonthlyRank;
    public long n64PreMonthlyPrize;
    public byte bPreMonthlyPrizeYN;

    public int nPreDayRank;
    public long n64PreDayPrize;
    public byte bPreDayPrize;
    public byte bDayPointPrizeStep1;
    public byte bDayPointPrizeStep2;
    public byte bDayPointPrizeStep3;
    public byte bDayPointPrizeStep4;
    public byte bDayPointPrizeStep5;

    public override int ReadContent(byte[] buff, int index)
    {
        n64MonthlyWinPoint = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;
        nMonthlyRanking = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        n64DayWinPoint = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;
        nDayRanking = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        nPreMonthlyRank = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        n64PreMonthlyPrize = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;
        // This single byte sits between 8-byte and 4-byte fields, so the following rank starts at
        // an unaligned offset.
        bPreMonthlyPrizeYN = buff[index];
        index += TypeSize.BYTE;
        nPreDayRank = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        n64PreDayPrize = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;
        bPreDayPrize = buff[index];
        index += TypeSize.BYTE;
        bDayPointPrizeStep1 = buff[index];
        index += TypeSize.BYTE;
        bDayPointPrizeStep2 = buff[index];
        index += TypeSize.BYTE;
        bDayPointPrizeStep3 = buff[index];
        index += TypeSize.BYTE;
        bDayPointPrizeStep4 = buff[index];
        index += TypeSize.BYTE;
        bDayPointPrizeStep5 = buff[index];
        index += TypeSize.BYTE;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

/// <summary>
/// Writes one 4-byte month value.
/// </summary>
public class LMCS_MonthlyArenaRankingListReq : HS_PK_HEADER
{
    public int nReqMonth;

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nReqMonth));
    }
}

/// <summary>
/// The header is 2+1+4+8 = 15 bytes, followed by wCount ranking records, up to 65535.
/// </summary>
public class LMSC_MonthlyArenaRankingListRes : HS_PK_HEADER
{
    public ushort wCount;
    public byte bSendAll;
    public int nMyMonthlyRanking;
    public long n64MyMonthlyWinPoint;
    public List<MS_MonthlyRankingInfo> infos;

    public override int ReadContent(byte[] buff, int index)
    {
        wCount = BitConverter.ToUInt16(buff, index);
        index += TypeSize.WORD;
        bSendAll = buff[index];
        index += TypeSize.BYTE;
        nMyMonthlyRanking = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        n64MyMonthlyWinPoint = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;

        // A new list is created on every read, so a count of zero gives an empty list rather than
        // null.
        infos = new List<MS_MonthlyRankingInfo>();
        for (int i = 0; i < wCount; ++i)
        {
            MS_MonthlyRankingInfo info = new MS_MonthlyRankingInfo();
            index = info.ReadContents(buff, index);
            infos.Add(info);
        }

        return index;
    }
    public override void WriteContent(ArrayList buffer)
    {
    }
}

/// <summary>
/// Reads three single bytes: bSINo, bStartEnd and bRemainMin.
/// </summary>
public class LMSC_MonthlyArenaNoticeInfo : HS_PK_HEADER
{
    public byte bSINo;
    public byte bStartEnd;
    public byte bRemainMin;

    public override int ReadContent(byte[] buff, int index)
    {
        bSINo = buff[index];
        index += TypeSize.BYTE;
        bStartEnd = buff[index];
        index += TypeSize.BYTE;
        bRemainMin = buff[index];
        index += TypeSize.BYTE;

        return index;
    }
    public override void WriteContent(ArrayList buffer)
    {
    }
}

#endregion Monthly Arena

#region AllStatistics

/// <summary>
/// Writes one 4-byte user number; the matching response parsed here is LMSC_AllGameStatisticsRes.
/// </summary>
public class LMCS_AllStatisticsReq : HS_PK_HEADER
{
    public int nUserNo;

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nUserNo));
    }
}

/// <summary>
/// The reads cover 4+8+4 bytes, four 1-byte rates and eight 4-byte counters, 52 bytes in total.
/// Each rate is a byte, so it ranges from 0 to 255.
/// </summary>
public class LMSC_AllGameStatisticsRes : HS_PK_HEADER
{
    public int nTotalHands;
    public long n64MaxGainMoney;
    public int nTotalWinCount;
    public byte bTotalRaiseRate;
    public byte bTotalCallRate;
    public byte bTotalFoldRate;
    public byte bTotalCheckRate;

    public int nPrePlopFolded;
    public int nPlopFolded;
    public int nTurnFolded;
    public int nRiverFolded;
    public int nHoldemHandsCount;
    public int nOmahaHandsCount;
    public int nTournamentHandsCount;
    public int nSitAndGoHandsCount;

    public override int ReadContent(byte[] buff, int index)
    {
        nTotalHands = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        n64MaxGainMoney = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;
        nTotalWinCount = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        bTotalRaiseRate = buff[index];
        index += TypeSize.BYTE;
        bTotalCallRate = buff[index];
        index += TypeSize.BYTE;
        bTotalFoldRate = buff[index];
        index += TypeSize.BYTE;
        bTotalCheckRate = buff[index];
        index += TypeSize.BYTE;
        
        nPrePlopFolded = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        nPlopFolded = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        nTurnFolded = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        nRiverFolded = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        nHoldemHandsCount = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        nOmahaHandsCount = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        nTournamentHandsCount = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        nSitAndGoHandsCount = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }

}

#endregion AllStatistics
