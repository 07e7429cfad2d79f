/*
 * Defines the safe-box packet bodies for data lookup, banking, history paging, pushed history
 * entries and the daily loss limit. The LMCS request classes append their fields to an ArrayList
 * through WriteContent, and their ReadContent returns the index unchanged. The LMSC response
 * classes read their fields in a fixed order and return the index after the last field consumed.
 * Nested records (MS_SafeBoxData and MS_SafeBoxHistory) are parsed through their own ReadContents,
 * whose returned index decides where the next field starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;

#region SafeBox Data
/// <summary>
/// Writes only the 1-byte money type.
/// </summary>
public class LMCS_SafeBoxDataReq : HS_PK_HEADER
{
    public byte bMoneyType;

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(bMoneyType);
    }
}

/// <summary>
/// Reads the error byte, then the safe-box record, then a 4-byte max history count and a 4-byte
/// unsigned time value. A bErrorCode of 99 matches ER_DBERROR.
/// </summary>
public class LMSC_SafeBoxDataRes : HS_PK_HEADER
{
    public enum ErrorCode
    {
        ER_NO = 0,
        ER_DBERROR = 99,
    }

    public byte bErrorCode;
    public MS_SafeBoxData rSafeBox = new MS_SafeBoxData();
    public int nMaxHistoryCount;

    public uint todaySetLeftTime;

    public override int ReadContent(byte[] buff, int index)
    {
        bErrorCode = buff[index];
        index += TypeSize.BYTE;

        // The record's length comes from MS_SafeBoxData, so nMaxHistoryCount is read from wherever
        // that record ends.
        index = rSafeBox.ReadContents(buff, index);

        nMaxHistoryCount = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;

        todaySetLeftTime = BitConverter.ToUInt32(buff, index);
        index += TypeSize.DWORD;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
#endregion

#region SafeBox Banking
/// <summary>
/// Writes two type bytes and then the 8-byte amount, 10 bytes in total.
/// </summary>
public class LMCS_SafeBoxBankingReq : HS_PK_HEADER
{
    public byte bMoneyType;
    public byte bBankingType;
    public long n64BankingAmount;

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(bMoneyType);
        buffer.Add(bBankingType);

        buffer.AddRange(BitConverter.GetBytes(n64BankingAmount));
    }
}

/// <summary>
/// The reads cover 1+1+1+8+8+8+4 = 31 bytes. ErrorCode is private, so outside code compares
/// bErrorCode against the raw values 0, 11 and 99.
/// </summary>
public class LMSC_SafeBoxBankingRes : HS_PK_HEADER
{
    private enum ErrorCode
    {
        ER_NO = 0,
        ER_NOTENOUGH = 11,
        ER_DBERROR = 99,
    }

    public byte bErrorCode;
    public byte bMoneyType;
    public byte bBankingType;
    public long n64BankingAmount;
    public long n64SafeBoxMoney;
    public long n64HaveMoney;
    public int nAccountSeqNo;

    public override int ReadContent(byte[] buff, int index)
    {
        bErrorCode = buff[index];
        index += TypeSize.BYTE;

        bMoneyType = buff[index];
        index += TypeSize.BYTE;

        bBankingType = buff[index];
        index += TypeSize.BYTE;

        n64BankingAmount = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;

        n64SafeBoxMoney = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;

        n64HaveMoney = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;

        nAccountSeqNo = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
#endregion

#region SafeBox History
/// <summary>
/// Writes the money type, then a 4-byte request position, 5 bytes in total.
/// </summary>
public class LMCS_SafeBoxHistoryReq : HS_PK_HEADER
{
    public byte bMoneyType;
    public int nRequestPos;

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(bMoneyType);
        buffer.AddRange(BitConverter.GetBytes(nRequestPos));
    }
}

/// <summary>
/// Reads an error byte, a 4-byte count and a send-all byte, then that many history records back to
/// back.
/// </summary>
public class LMSC_SafeBoxHistoryRes : HS_PK_HEADER
{
    private enum ErrorCode
    {
        ER_NO = 0,
        ER_EMPTY = 11,
        ER_DBERROR = 99,
    }

    public byte nErrorCode;
    public int nCount;
    public byte bSendAll;

    public MS_SafeBoxHistory[] historyList;

    public override int ReadContent(byte[] buff, int index)
    {
        nErrorCode = buff[index];
        index += TypeSize.BYTE;
       
        nCount = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;

        bSendAll = buff[index];
        index += TypeSize.BYTE;

        // When nCount is zero or negative, no array is created and historyList stays null, so
        // readers must check it before iterating.
        if (nCount > 0)
        {
            historyList = new MS_SafeBoxHistory[nCount];
            for (int i = 0; i < nCount; i++)
            {
                historyList[i] = new MS_SafeBoxHistory();
                index = historyList[i].ReadContents(buff, index);
            }
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

/// <summary>
/// The history record comes before the money-type byte, which is the reverse of the order in the
/// requests.
/// </summary>
public class LMSC_SafeBoxHistoryAdd : HS_PK_HEADER
{
    public MS_SafeBoxHistory history = new MS_SafeBoxHistory();
    public byte bMoneyType;

    public override int ReadContent(byte[] buff, int index)
    {
        index = history.ReadContents(buff, index);
        bMoneyType = buff[index];
        index += TypeSize.BYTE;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
#endregion History

#region LossLimit
/// <summary>
/// Writes the money type, then the 8-byte daily limit, 9 bytes in total.
/// </summary>
public class LMCS_SafeBoxLossLimitReq : HS_PK_HEADER
{
    public byte bMoneyType;
    public long n64DailyLossLimit;

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(bMoneyType);
        buffer.AddRange(BitConverter.GetBytes(n64DailyLossLimit));
    }	
}

/// <summary>
/// The reads cover 1+1+8+8+4+8 = 30 bytes.
/// </summary>
public class LMSC_SafeBoxLossLimitRes : HS_PK_HEADER
{
    private enum ErrorCode
    {
        ER_NO = 0,
        ER_NOTENOUGH = 11,
        ER_DBERROR = 99,
    }

    public byte nErrorCode;
    public byte bMoneyType;
    public long n64DailyLossLimit;
    public long n64RemainLossLimit;
    public uint todaySetLeftTime;
    public long reserved;

    public override int ReadContent(byte[] buff, int index)
    {
        nErrorCode = buff[index];
        index += TypeSize.BYTE;
        bMoneyType = buff[index];
        index += TypeSize.BYTE;

        n64DailyLossLimit = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;

        n64RemainLossLimit = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;

        todaySetLeftTime = BitConverter.ToUInt32(buff, index);
        index += TypeSize.DWORD;
        // The trailing reserved value is still read so that the returned index lands past all 30
        // bytes.
        reserved = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
#endregion LossLimit
