/*
 * Defines the table-side group codes (HPD_*) and message tags, plus the packet bodies for
 * connecting, creating a room, waiting lists, transfers, bankruptcy, the ready countdown, sitting
 * down, buy-in accounts, auto-rebuy and game start. CreateHeader maps an incoming HWord/LWord pair
 * to a new, empty packet object that is ready for ReadContent. Outgoing packets append their
 * fields to an ArrayList in a fixed order through WriteContent. Incoming packets read the same
 * order back from a byte array and return the index just past their last field. MPCS_R_ConnectReq
 * is the only class here with a constructor that sets HWord and LWord, and MPCS_CreateRoomReq
 * inherits it.
 */
using System;
using System.Collections;

/// <summary>
/// Group codes are matched against HWord and message tags against LWord, and CreateHeader looks up
/// each tag only inside its own group.
/// </summary>
public class FPPacket_R
{
    public const int HPD_CONNECT_R = 0x011;

    public const int MPCS_R_CONNECT_REQ_TAG = 0x001;

    public const int MPCS_CREATEROOM_REQ_TAG = 0x005;

    public const int MPSC_CREATEROOM_RES_TAG = 0x006;

    public const int HPD_SYS_R = 0x012;

    public const int HPD_PLAY_R = 0x013;

    public const int MPCS_SITDOWN_REQ_TAG = 0x031;

    public const int MPSC_BUYIN_INFO_TAG = 0x034;

    public const int MPCS_ACCOUNT_REQ_TAG = 0x035;

    public const int MPSC_ACCOUNT_RESERVE_TAG = 0x036;

    public const int MPSC_ACCOUNT_RES_TAG= 0x037;

    public const int MPSC_AUTOREBUY_REQ_TAG = 0x038;

    public const int MPCS_AUTOREBUY_RES_TAG= 0x039;

    public const int MPSC_STAGE_READY_TAG = 0x40;

    public const int MPSC_GAMESTART_REQ_TAG = 0x48;

    public const int MPCS_GAMESTART_RES_TAG = 0x49;

    public const int MPSC_R_STATUS_INFO_TAG = 0x050;

    public const int MPCS_R_STATUS_REQ_TAG = 0x051;

    public const int MPSC_FREE_ROOM_START_REQ_TAG = 0x52;

    public const int MPCS_FREE_ROOM_START_RES_TAG = 0x53;
        
    public const int MPSC_WAITLIST_INFO_TAG = 0x062;

    public const int MPSC_TRANSFER_INFO_TAG = 0x071;

    public const int HPD_EVENT_R = 0x014;

    public const int MPSC_BANKRUPT_TAG = 0x4000;

    /// <summary>
    /// Switches on the group first and then on the tag. For example, (0x013, 0x034) yields an
    /// MPSC_BuyinInfo, while (0x013, 0x031) and any HWord of 0x012 yield null.
    /// </summary>
    public static HS_PK_HEADER CreateHeader(int HWord, int LWord, int Length)
    {
        switch (HWord)
        {
            // In the connect group only the create-room response builds an object; the create-room
            // request tag breaks out and ends at the null return.
            case HPD_CONNECT_R: { switch (LWord) { case MPSC_CREATEROOM_RES_TAG: return new MPSC_CreateRoomRes(); case MPCS_CREATEROOM_REQ_TAG: break; } break; }
            case HPD_PLAY_R:
                switch (LWord)
                {
                    case MPSC_BUYIN_INFO_TAG: return new MPSC_BuyinInfo();
                    case MPSC_ACCOUNT_RESERVE_TAG: return new MPSC_AccountReserve();
                    case MPSC_ACCOUNT_RES_TAG: return new MPSC_AccountCashRes();
                    // The sit-down and account request tags break instead of returning, so they
                    // reach the null return like an unknown tag would.
                    case MPCS_SITDOWN_REQ_TAG: break;
                    case MPCS_ACCOUNT_REQ_TAG: break;
                    case MPSC_AUTOREBUY_REQ_TAG: return new MPSC_AutoRebuyReq();
                    // Although these two tags carry the request-side prefix, they are mapped to
                    // objects and can be parsed when they arrive.
                    case MPCS_AUTOREBUY_RES_TAG : return new MPCS_AutoRebuyRes();
                    case MPSC_STAGE_READY_TAG: return new MPSC_StageReady();
                    case MPSC_GAMESTART_REQ_TAG: return new MPSC_GameStartReq();
                    case MPCS_GAMESTART_RES_TAG: return new MPCS_GameStartRes();
                    case MPSC_R_STATUS_INFO_TAG: return new MPSC_R_StatusInfo();
                    case MPSC_FREE_ROOM_START_REQ_TAG: return new MPSC_FreeRoomStartReq();
                    case MPSC_WAITLIST_INFO_TAG: return new MPSC_WaitListInfo();
                    case MPSC_TRANSFER_INFO_TAG: return new MPSC_TransferInfo();
                } break;
            case HPD_EVENT_R:
                switch (LWord)
                {
                    // The bankrupt tag, 0x4000, is only recognised under the event group; under
                    // the play group the same LWord gives null.
                    case MPSC_BANKRUPT_TAG: return new MPSC_Bankrupt();
                } break;
        }

        // Callers must check for null, which covers both an unknown group and an unknown or
        // request-only tag.
        return null;
    }
}

#region TableState

/// <summary>
/// The connect request body. Every field is written, but nothing is parsed back.
/// </summary>
public class MPCS_R_ConnectReq : HS_PK_HEADER
{
    public ushort wClientType;
    public ushort wVersionHigh;
    public ushort wVersionLow;
    public byte bPlatform;
    public byte bLanguage;
    public ushort wTableNo;
    public string szTablePW = "";
    public string szUserID = "";
    public string szLoginToken = "";
    public byte bAutoSitdownType;
    public sbyte cSeat;

    /// <summary>
    /// Fixes the packet's identity to the connect group and connect tag, so a new instance can be
    /// written without setting HWord or LWord.
    /// </summary>
    public MPCS_R_ConnectReq()
    {
        HWord = FPPacket_R.HPD_CONNECT_R;
        LWord = FPPacket_R.MPCS_R_CONNECT_REQ_TAG;
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    /// <summary>
    /// The field order is the wire order. The first ten bytes are three ushorts (2 bytes each, in
    /// the machine's byte order), then two single bytes, then another ushort, all ahead of the
    /// string fields.
    /// </summary>
    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(wClientType));
        buffer.AddRange(BitConverter.GetBytes(wVersionHigh));
        buffer.AddRange(BitConverter.GetBytes(wVersionLow));
        buffer.Add(bPlatform);
        buffer.Add(bLanguage);
        buffer.AddRange(BitConverter.GetBytes(wTableNo));

        // The three strings go through WriteASCIIArray with widths 26, 51 and 33. Changing a width
        // moves every byte that follows it.
        WriteASCIIArray(buffer, szTablePW, 26);
        WriteASCIIArray(buffer, szUserID, 51);
        WriteASCIIArray(buffer, szLoginToken, 33);
        buffer.Add(bAutoSitdownType);          
        // The signed seat is written as its raw byte, so a seat of -1 goes out as 0xFF.
        buffer.Add((byte)cSeat);
    }
}

#endregion TableState

#region CreateRoom

/// <summary>
/// Extends the connect request by adding four room fields after the full connect body.
/// </summary>
public class MPCS_CreateRoomReq : MPCS_R_ConnectReq
{
    public int nMCUserNo;

    public ushort wTableOptionNo;

    public byte bOptionType;

    public byte bMaxSeat;

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
        // The base body must be written first. The room fields then follow the seat byte: a 4-byte
        // int, a 2-byte ushort and two single bytes, which adds 8 bytes.
        base.WriteContent(buffer);

        buffer.AddRange(BitConverter.GetBytes(nMCUserNo));

        buffer.AddRange(BitConverter.GetBytes(wTableOptionNo));

        buffer.Add(bOptionType);

        buffer.Add(bMaxSeat);
    }
}

/// <summary>
/// Parses one error byte. Compare it against Code by casting: 0 is ER_NO, and 1 to 3 follow the
/// order of the enum members.
/// </summary>
public class MPSC_CreateRoomRes : HS_PK_HEADER
{
    public enum Code
    {
        ER_NO = 0,
        ER_NO_NEUTRALTABLE,
        ER_NO_OPTION,
        ER_CANT_ADDLIST
    }

    public byte bErrorCode;

    public override int ReadContent(byte[] buff, int index)
    {
        bErrorCode = buff[index];
        index += TypeSize.BYTE;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

#endregion CreateRoom

#region Userstate

/// <summary>
/// Reads a single byte, bAdd, and returns the index one byte further on.
/// </summary>
public class MPSC_WaitListInfo : HS_PK_HEADER
{
    public byte bAdd;

    public override int ReadContent(byte[] buff, int index)
    {
        bAdd = buff[index];
        index += TypeSize.BYTE;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

/// <summary>
/// The body consists only of the transfer record, so the returned index is whatever
/// MS_TransSVData.ReadContents reports.
/// </summary>
public class MPSC_TransferInfo : HS_PK_HEADER
{
    public MS_TransSVData trans_data = new MS_TransSVData();

    public override int ReadContent(byte[] buff, int index)
    {
        return trans_data.ReadContents(buff, index);
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

#endregion Userstate

#region Bankrupt

/// <summary>
/// Reads one 4-byte unsigned value into dwBankruptSeatMark.
/// </summary>
public class MPSC_Bankrupt : HS_PK_HEADER
{
    public uint dwBankruptSeatMark;

    public override int ReadContent(byte[] buff, int index)
    {
        dwBankruptSeatMark = BitConverter.ToUInt32(buff, index);
        index += TypeSize.DWORD;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

#endregion Bankrupt

#region CountDown Ready

/// <summary>
/// Reads a single byte into bWaitTime, so the value is limited to 0–255.
/// </summary>
public class MPSC_StageReady : HS_PK_HEADER
{
    public byte bWaitTime;

    public override int ReadContent(byte[] buff, int index)
    {
        bWaitTime = buff[index];
        index += TypeSize.BYTE;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

#endregion StageReady

#region SitDown

/// <summary>
/// Writes three bytes: the type, the auto-sitdown type and the seat. Type values are stored in
/// bType as bytes, so eSR_DEL becomes 0 and eSR_ADD becomes 1.
/// </summary>
public class MPCS_SitDownReq : HS_PK_HEADER
{
    public enum Type
    {
        eSR_DEL = 0,
        eSR_ADD,       
    }

    public byte bType;
    public byte bAutoSitdownType;
    public sbyte cSeat;

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(bType);
        buffer.Add(bAutoSitdownType);
        buffer.Add((byte)cSeat);
    }
}

#endregion SitDown

#region Account

/// <summary>
/// Writes a 1-byte type followed by an 8-byte cash amount, 9 bytes in total. The type is 0 for
/// buy-in and 1 for rebuy, following the enum order.
/// </summary>
public class MPCS_AccountReq : HS_PK_HEADER
{
    public enum Type
    {
        eAR_BUYIN = 0,
        eAR_REBUY,
    }
    public byte bType;
    public Int64 n64Cash;

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(bType);
        buffer.AddRange(BitConverter.GetBytes(n64Cash));
    }
}

/// <summary>
/// Reads one 8-byte signed cash amount.
/// </summary>
public class MPSC_AccountReserve : HS_PK_HEADER
{
    public Int64 n64Cash;

    public override int ReadContent(byte[] buff, int index)
    {
        n64Cash = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

#endregion

#region AutoReBuy

/// <summary>
/// Reads one byte into bShow.
/// </summary>
public class MPSC_AutoRebuyReq : HS_PK_HEADER
{
    public byte bShow;

    public override int ReadContent(byte[] buff, int index)
    {
        bShow = buff[index];
        index += TypeSize.BYTE;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }
}

/// <summary>
/// This class both reads and writes the same single 4-byte stage number, so its WriteContent and
/// ReadContent round-trip each other.
/// </summary>
public class MPCS_AutoRebuyRes : HS_PK_HEADER
{
    public UInt32 dwStageNo;

    public override int ReadContent(byte[] buff, int index)
    {
        dwStageNo = BitConverter.ToUInt32(buff, index);
        index += TypeSize.DWORD;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    { 
        buffer.AddRange(BitConverter.GetBytes(dwStageNo));
    }
}

#endregion

#region BuyinResult

/// <summary>
/// The reads cover 1+1+1+4+8+8 = 23 bytes, and the field order must match the sender exactly.
/// </summary>
public class MPSC_AccountCashRes : HS_PK_HEADER
{
    public enum Type
    {
        eAR_BUYIN = 0,
        eAR_REBUY,
    }

    public byte bType;
    public byte bErrType;
    public sbyte cSeat;
    public int nUserNo;
    public Int64 n64Cash;
    public Int64 n64TotalAccount;

    public override int ReadContent(byte[] buff, int index)
    {
        bType = buff[index];
        index += TypeSize.BYTE;
        bErrType = buff[index];
        index += TypeSize.BYTE;
        // The seat byte is reinterpreted as signed, so 0xFF reads back as -1, which mirrors how
        // the requests write cSeat.
        cSeat = (sbyte)buff[index];
        index += TypeSize.BYTE;
        nUserNo = BitConverter.ToInt32(buff, index);
        index += TypeSize.INT;
        n64Cash = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;
        n64TotalAccount = BitConverter.ToInt64(buff, index);
        index += TypeSize.LONG;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

#endregion BuyinResult

#region StartGame

public class MPSC_GameStartReq : HS_PK_HEADER
{
    public sbyte cSeat;
    public byte bShowStartBtn;
    
    public override int ReadContent(byte[] buff, int index)
    {
        cSeat = (sbyte)buff[index];
        index += TypeSize.BYTE;
        bShowStartBtn = buff[index];
        index += TypeSize.BYTE;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

/// <summary>
/// Has an empty body: ReadContent consumes nothing and returns the index it was given.
/// </summary>
public class MPCS_GameStartRes : HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

#endregion StartGame
