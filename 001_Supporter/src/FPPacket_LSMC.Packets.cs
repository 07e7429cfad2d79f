/*
 * Holds the message classes for a login and lobby protocol. Classes with a real WriteContent
 * append their fields to an ArrayList of bytes, and classes with a real ReadContent parse fields
 * from a byte array starting at an index. Each ReadContent returns the index just past what it
 * consumed, so callers and nested MS_ records can chain reads. Nested records follow the same
 * return-the-next-index rule through ReadContents and WriteContents. Variable lists are sent as a
 * count followed by that many records back to back. Multi-byte numbers go through BitConverter, so
 * they use the host's byte order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Request carrying only a user number. WriteContent appends the 4 bytes of nUserNo, and
/// ReadContent consumes nothing.
/// </summary>
public class LMCS_GoldUserProfileReq : HS_PK_HEADER
{
    public int nUserNo;

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(this.nUserNo));
    }
}

public class LMSC_GoldUserProfileRes : HS_PK_HEADER
{
    /// <summary>
    /// Created here so ReadContent can fill it in place without a null check.
    /// </summary>
    public MS_GoldUserProfile g_user_profile = new MS_GoldUserProfile();
    public int nUserNo;

    /// <summary>
    /// Reads the nested profile first, then the user number at the index the profile returned. For
    /// example, if the profile ends at offset 40, nUserNo comes from bytes 40–43 and 44 is
    /// returned.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        index = this.g_user_profile.ReadContents(buff, index);
        this.nUserNo = BitConverter.ToInt32(buff, index);
        index += 4;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMCS_LoginReq4 : HS_PK_HEADER
{
    /// <summary>
    /// Sets both header words when the object is built. Only this class and LMCS_LoginByTokenReq3
    /// set them in a constructor here.
    /// </summary>
    public LMCS_LoginReq4()
    {
        base.HWord = FPPacket_LSMC.HPD_LM_SYNC;
        base.LWord = FPPacket_LSMC.LMCS_LOGIN_REQ4_TAG;
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    /// <summary>
    /// Fixed layout: ID in 51 bytes, password in 16, an 8-byte long, three single bytes, a 2-byte
    /// ushort, one more byte, then four address bytes. That makes 51+16+8+3+2+1+4 = 85 bytes of
    /// content.
    /// </summary>
    public override void WriteContent(ArrayList buffer)
    {
        HS_PK_HEADER.WriteASCIIArray(buffer, this.szID, 51);
        HS_PK_HEADER.WriteASCIIArray(buffer, this.szPW, 16);
        buffer.AddRange(BitConverter.GetBytes(this.lMacAddress));
        buffer.Add(this.bSiteKey);
        buffer.Add(this.bPlatform);
        buffer.Add(this.bLanguage);
        buffer.AddRange(BitConverter.GetBytes(this.wMCVersion));
        buffer.Add(this.bForceLoginYN);
        // bIP must hold at least four elements. The bytes are added one at a time, so they go out
        // in array order whatever the host byte order.
        buffer.Add(this.bIP[0]);
        buffer.Add(this.bIP[1]);
        buffer.Add(this.bIP[2]);
        buffer.Add(this.bIP[3]);
    }

    public long lMacAddress;
    public byte bSiteKey;
    public byte bPlatform;
    public byte bLanguage;
    public ushort wMCVersion;
    public byte bForceLoginYN;
    public string szID = "";
    public string szPW = "";
    /// <summary>
    /// Starts with four elements so WriteContent can index 0 to 3 even if the caller never assigns
    /// the array.
    /// </summary>
    public byte[] bIP = new byte[4];
}

/// <summary>
/// Has no members of its own. It lets code hold any of the numbered login responses, and the
/// token-login responses derived from them, through one type.
/// </summary>
public abstract class LMSC_LoginRes0 : HS_PK_HEADER
{
}

public class LMSC_LoginRes3 : LMSC_LoginRes0
{
    public MS_DBLoginInfo3 login_info = new MS_DBLoginInfo3();
    public byte bErrorCode;

    /// <summary>
    /// Layout is the nested login record followed by a single error-code byte at the index where
    /// that record ended.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        index = this.login_info.ReadContents(buff, index);
        this.bErrorCode = buff[index];
        index++;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_LoginRes4 : LMSC_LoginRes0
{
    public MS_DBLoginInfo4 login_info = new MS_DBLoginInfo4();
    public byte bErrorCode;

    /// <summary>
    /// Same shape as LMSC_LoginRes3, but the nested record is MS_DBLoginInfo4.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        index = this.login_info.ReadContents(buff, index);
        this.bErrorCode = buff[index];
        index++;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_LoginRes5 : LMSC_LoginRes0
{
    public MS_DBLoginInfo5 login_info = new MS_DBLoginInfo5();
    public byte bErrorCode;

    /// <summary>
    /// Same shape again, with MS_DBLoginInfo5 as the nested record.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        index = this.login_info.ReadContents(buff, index);
        this.bErrorCode = buff[index];
        index++;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMCS_LoginByTokenReq3 : HS_PK_HEADER
{
    /// <summary>
    /// Uses HPD_LM_DATA as the high header word, whereas LMCS_LoginReq4 uses HPD_LM_SYNC.
    /// </summary>
    public LMCS_LoginByTokenReq3()
    {
        base.HWord = FPPacket_LSMC.HPD_LM_DATA;
        base.LWord = FPPacket_LSMC.LMCS_LOGIN_BY_TOKEN_REQ3_TAG;
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    /// <summary>
    /// Layout: ID in 51 bytes, token in 33, three single bytes, then a 2-byte ushort, for 89 bytes
    /// of content.
    /// </summary>
    public override void WriteContent(ArrayList buffer)
    {
        HS_PK_HEADER.WriteASCIIArray(buffer, this.szID, 51);
        HS_PK_HEADER.WriteASCIIArray(buffer, this.szLoginToken, 33);
        buffer.Add(this.bSiteKey);
        buffer.Add(this.bPlatform);
        buffer.Add(this.bLanguage);
        buffer.AddRange(BitConverter.GetBytes(this.wMCVersion));
    }

    public byte bSiteKey;
    public byte bPlatform;
    public byte bLanguage;
    public ushort wMCVersion;
    public string szID = "";
    public string szLoginToken = "";
}

/// <summary>
/// Adds nothing, so parsing is exactly that of LMSC_LoginRes3. Only the runtime type differs from
/// the base class.
/// </summary>
public class LMSC_LoginByTokenRes3 : LMSC_LoginRes3
{
}

public class LMSC_LoginByTokenRes4 : LMSC_LoginRes4
{
}

public class LMSC_LoginByTokenRes5 : LMSC_LoginRes5
{
}

/// <summary>
/// Has no payload: ReadContent returns the index unchanged and WriteContent appends nothing, so
/// only the header carries meaning.
/// </summary>
public class LMCS_LogoutReq : HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_LogoutRes : HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMCS_AccountCheckReq : HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_AccountInfo : HS_PK_HEADER
{
    public MS_AccountInfo account_info = new MS_AccountInfo();

    /// <summary>
    /// The whole content is one MS_AccountInfo record, and the index it returns is passed straight
    /// back.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        return this.account_info.ReadContents(buff, index);
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_AccountInfo2 : HS_PK_HEADER
{
    public MS_AccountInfo2 account_info = new MS_AccountInfo2();

    /// <summary>
    /// Same delegation as LMSC_AccountInfo, using the MS_AccountInfo2 record.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        return this.account_info.ReadContents(buff, index);
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_AccountInfo3 : HS_PK_HEADER
{
    public MS_AccountInfo3 account_info = new MS_AccountInfo3();

    /// <summary>
    /// Same delegation, using MS_AccountInfo3.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        return this.account_info.ReadContents(buff, index);
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMCS_LobbyChatReq : HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    /// <summary>
    /// Writes the recipient nickname in 33 bytes, then a 2-byte length, then the message as UTF-16.
    /// The length is recomputed here on every call, so any value a caller stored in
    /// wAddedNullLength is overwritten.
    /// </summary>
    public override void WriteContent(ArrayList buffer)
    {
        HS_PK_HEADER.WriteASCIIArray(buffer, this.osRecvNickName, 33);
        // Length counts the characters plus one for a terminator; "hi" gives 3. pMsg must not be
        // null. The ushort cast keeps only the low 16 bits of the result.
        this.wAddedNullLength = (ushort)(this.pMsg.Length + 1);
        buffer.AddRange(BitConverter.GetBytes(this.wAddedNullLength));
        HS_PK_HEADER.WriteUTF16Array(buffer, this.pMsg, (int)this.wAddedNullLength);
    }

    public string osRecvNickName = "";
    public ushort wAddedNullLength;
    public string pMsg = "";
}

public class LMSC_LobbyChatRes : HS_PK_HEADER
{
    public byte bSendSitekey;
    public ushort wAddedNullLength;
    public string osSendNickName = "";
    public string osRecvNickName = "";
    public string pMsg = "";

    /// <summary>
    /// Layout: sender in 33 bytes, recipient in 33, a site-key byte, and a 2-byte character count,
    /// 69 bytes in all. The text follows at 2 bytes per unit. With a count of 3, the text takes 6
    /// bytes and 75 is returned for a read that started at 0.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        this.osSendNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33);
        index += 33;
        this.osRecvNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33);
        index += 33;
        this.bSendSitekey = buff[index];
        index++;
        this.wAddedNullLength = BitConverter.ToUInt16(buff, index);
        index += 2;
        // A zero count skips the text, so pMsg keeps its previous value, which is empty on a fresh
        // object.
        if (this.wAddedNullLength > 0)
        {
            this.pMsg = HS_PK_HEADER.ReadUTF16Array(buff, index, (int)this.wAddedNullLength);
            index += (int)this.wAddedNullLength * 2;
        }
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_TableOptionList : HS_PK_HEADER
{
    public byte bOptionCount;
    public byte bSendAll;
    public MS_TableOption[] table_option;

    /// <summary>
    /// Reads a count byte and a send-all flag, then count MS_TableOption records. Each record
    /// starts where the previous one ended.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        this.bOptionCount = buff[index];
        index++;
        this.bSendAll = buff[index];
        index++;
        // With a zero count no array is made, and table_option keeps its earlier value, which is
        // null on a fresh object.
        if (this.bOptionCount > 0)
        {
            this.table_option = new MS_TableOption[this.bOptionCount];
            for (int i = 0; i < (int)this.bOptionCount; i++)
            {
                this.table_option[i] = new MS_TableOption();
                index = this.table_option[i].ReadContents(buff, index);
            }
        }
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_TableOptionAdd : HS_PK_HEADER
{
    public MS_TableOption table_option = new MS_TableOption();

    public override int ReadContent(byte[] buff, int index)
    {
        // The content is one table-option record, and its end index is returned.
        return this.table_option.ReadContents(buff, index);
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_TableOptionChange : HS_PK_HEADER
{
    public ushort wTableOptionNo;
    public byte bUseType;

    public override int ReadContent(byte[] buff, int index)
    {
        this.wTableOptionNo = BitConverter.ToUInt16(buff, index);
        index += 2;
        this.bUseType = buff[index];
        index += 2;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMCS_TableListReq : HS_PK_HEADER
{
    public byte bSINo;

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    /// <summary>
    /// Content is the single bSINo byte.
    /// </summary>
    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(this.bSINo);
    }
}

public class LMSC_GSList : HS_PK_HEADER
{
    public byte bSINo;
    public byte bGSCount;
    public byte bSendAll;
    public MS_GSInfo[] gslist;

    /// <summary>
    /// Reads three single bytes, then bGSCount MS_GSInfo records in sequence. Because the count is
    /// a byte, at most 255 servers fit in one message.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        this.bSINo = buff[index];
        index++;
        this.bGSCount = buff[index];
        index++;
        this.bSendAll = buff[index];
        index++;
        // A zero count leaves gslist unallocated, which is null on a new instance.
        if (this.bGSCount > 0)
        {
            this.gslist = new MS_GSInfo[this.bGSCount];
            for (int i = 0; i < (int)this.bGSCount; i++)
            {
                this.gslist[i] = new MS_GSInfo();
                index = this.gslist[i].ReadContents(buff, index);
            }
        }
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_TableList : HS_PK_HEADER
{
    public byte bSINo;
    public ushort wTableCount;
    public byte bSendAll;
    public MS_TableInfo[] tables;

    /// <summary>
    /// Header is 4 bytes: bSINo, a 2-byte table count and the send-all flag. The count is a ushort,
    /// so up to 65535 MS_TableInfo records can follow.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        this.bSINo = buff[index];
        index++;
        this.wTableCount = BitConverter.ToUInt16(buff, index);
        index += 2;
        this.bSendAll = buff[index];
        index++;
        if (this.wTableCount > 0)
        {
            this.tables = new MS_TableInfo[this.wTableCount];
            for (int i = 0; i < (int)this.wTableCount; i++)
            {
                this.tables[i] = new MS_TableInfo();
                index = this.tables[i].ReadContents(buff, index);
            }
        }
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMCS_RoomListReq : HS_PK_HEADER
{
    public byte bGSNo;
    public ushort wTableNo;

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    /// <summary>
    /// Content is 3 bytes: the GS number, then the 2-byte table number.
    /// </summary>
    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(this.bGSNo);
        buffer.AddRange(BitConverter.GetBytes(this.wTableNo));
    }
}

public class LMSC_RoomListRes : HS_PK_HEADER
{
    public byte bGSNo;
    public ushort wTableNo;
    public byte bSeatCount;
    public byte bWaitCount;
    public byte bSendAll;
    public MS_Seat_UserInfo[] seatInfo;
    public MS_Wait_UserInfo[] waitInfo;

    /// <summary>
    /// The 6-byte header holds both counts before either list. The waiting records start exactly
    /// where the last seated record ended, so the seat loop must run first.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        this.bGSNo = buff[index];
        index++;
        this.wTableNo = BitConverter.ToUInt16(buff, index);
        index += 2;
        this.bSeatCount = buff[index];
        index++;
        this.bWaitCount = buff[index];
        index++;
        this.bSendAll = buff[index];
        index++;
        // Each list is allocated only when its count is non-zero. Otherwise its array field stays
        // as it was, null on a fresh object.
        if (this.bSeatCount > 0)
        {
            this.seatInfo = new MS_Seat_UserInfo[this.bSeatCount];
            for (int i = 0; i < (int)this.bSeatCount; i++)
            {
                this.seatInfo[i] = new MS_Seat_UserInfo();
                index = this.seatInfo[i].ReadContents(buff, index);
            }
        }
        if (this.bWaitCount > 0)
        {
            this.waitInfo = new MS_Wait_UserInfo[this.bWaitCount];
            for (int j = 0; j < (int)this.bWaitCount; j++)
            {
                this.waitInfo[j] = new MS_Wait_UserInfo();
                index = this.waitInfo[j].ReadContents(buff, index);
            }
        }
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_AddGs : HS_PK_HEADER
{
    public MS_GSInfo gs_info = new MS_GSInfo();

    public override int ReadContent(byte[] buff, int index)
    {
        // The content is a single GS record, passed through with its end index.
        index = this.gs_info.ReadContents(buff, index);
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_DelGs : HS_PK_HEADER
{
    public byte bGSNo;

    public override int ReadContent(byte[] buff, int index)
    {
        // Content is the single GS number byte.
        this.bGSNo = buff[index];
        index++;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_AddTable : HS_PK_HEADER
{
    public MS_TableInfo_H table_info_h = new MS_TableInfo_H();
    public byte bGSNo;

    /// <summary>
    /// Here the nested record comes first and the GS number trails it. Messages such as
    /// LMSC_DelTable instead put the identifying fields first.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        index = this.table_info_h.ReadContents(buff, index);
        this.bGSNo = buff[index];
        index++;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_MiddleTableInfo : HS_PK_HEADER
{
    public MS_TableInfo_M table_info_m = new MS_TableInfo_M();
    public byte bGSNo;
    public ushort wTableNo;

    public override int ReadContent(byte[] buff, int index)
    {
        // The nested record is followed by 3 bytes of location: the GS number, then the 2-byte
        // table number.
        index = this.table_info_m.ReadContents(buff, index);
        this.bGSNo = buff[index];
        index++;
        this.wTableNo = BitConverter.ToUInt16(buff, index);
        index += 2;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_SummaryInfo : HS_PK_HEADER
{
    public MS_TableInfo_T table_info_t = new MS_TableInfo_T();
    public byte bGSNo;
    public ushort wTableNo;

    public override int ReadContent(byte[] buff, int index)
    {
        // Same trailing-location layout as LMSC_MiddleTableInfo, using the MS_TableInfo_T record.
        index = this.table_info_t.ReadContents(buff, index);
        this.bGSNo = buff[index];
        index++;
        this.wTableNo = BitConverter.ToUInt16(buff, index);
        index += 2;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_DelTable : HS_PK_HEADER
{
    public byte bGSNo;
    public ushort wTableNo;

    public override int ReadContent(byte[] buff, int index)
    {
        // Content is 3 bytes: the GS number and the 2-byte table number.
        this.bGSNo = buff[index];
        index++;
        this.wTableNo = BitConverter.ToUInt16(buff, index);
        index += 2;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_SeatDownInfo : HS_PK_HEADER
{
    public MS_Seat_UserInfo seat_user_info = new MS_Seat_UserInfo();
    public byte bGSNo;
    public ushort wTableNo;

    public override int ReadContent(byte[] buff, int index)
    {
        // The seated-user record comes first, followed by the GS number and the 2-byte table
        // number.
        index = this.seat_user_info.ReadContents(buff, index);
        this.bGSNo = buff[index];
        index++;
        this.wTableNo = BitConverter.ToUInt16(buff, index);
        index += 2;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_ChipChangeInfo : HS_PK_HEADER
{
    public byte bGSNo;
    public ushort wTableNo;
    public byte bChangedCnt;
    public MS_Chips_UserInfo[] userInfo;

    public override int ReadContent(byte[] buff, int index)
    {
        // A 4-byte header (GS number, table number, change count) is followed by bChangedCnt
        // MS_Chips_UserInfo records read one after another.
        this.bGSNo = buff[index];
        index++;
        this.wTableNo = BitConverter.ToUInt16(buff, index);
        index += 2;
        this.bChangedCnt = buff[index];
        index++;
        // A zero count leaves userInfo unallocated.
        if (this.bChangedCnt > 0)
        {
            this.userInfo = new MS_Chips_UserInfo[this.bChangedCnt];
            for (int i = 0; i < (int)this.bChangedCnt; i++)
            {
                this.userInfo[i] = new MS_Chips_UserInfo();
                index = this.userInfo[i].ReadContents(buff, index);
            }
        }
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_StandUpInfo : HS_PK_HEADER
{
    public byte bGSNo;
    public ushort wTableNo;
    public int nUserNo;

    public override int ReadContent(byte[] buff, int index)
    {
        // Fixed 7 bytes: 1 for the GS number, 2 for the table number and 4 for the user number.
        this.bGSNo = buff[index];
        index++;
        this.wTableNo = BitConverter.ToUInt16(buff, index);
        index += 2;
        this.nUserNo = BitConverter.ToInt32(buff, index);
        index += 4;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_AddWaitInfo : HS_PK_HEADER
{
    public MS_Wait_UserInfo wait_user_info = new MS_Wait_UserInfo();
    public byte bGSNo;
    public ushort wTableNo;

    public override int ReadContent(byte[] buff, int index)
    {
        // The waiting-user record comes first, then the GS number and the 2-byte table number.
        index = this.wait_user_info.ReadContents(buff, index);
        this.bGSNo = buff[index];
        index++;
        this.wTableNo = BitConverter.ToUInt16(buff, index);
        index += 2;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_DelWaitInfo : HS_PK_HEADER
{
    public byte bGSNo;
    public ushort wTableNo;
    public int nUserNo;

    public override int ReadContent(byte[] buff, int index)
    {
        // Same 7-byte layout as LMSC_StandUpInfo.
        this.bGSNo = buff[index];
        index++;
        this.wTableNo = BitConverter.ToUInt16(buff, index);
        index += 2;
        this.nUserNo = BitConverter.ToInt32(buff, index);
        index += 4;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_EntranceNotice : HS_PK_HEADER
{
    public MS_TableAccessInfo table_access_info = new MS_TableAccessInfo();

    public override int ReadContent(byte[] buff, int index)
    {
        // The content is one MS_TableAccessInfo record, and its end index is returned.
        return this.table_access_info.ReadContents(buff, index);
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMCS_EventGameNoticeReq : HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_EventGameNoticeRes : HS_PK_HEADER
{
    public byte bGameStatus;
    public byte bGameType;
    public int nGameEndTime;
    public string szGameInfoImage;
    public string szGameName;
    public long n64TotalRankingPrizeChips;
    public int nRankingResetTime;
    public byte bPrizeOpenYN;
    public byte bPrizeGameType;
    public int nPrizeRankingNo;
    public long n64PrizeChips;

    /// <summary>
    /// Fixed layout with two ASCII fields, sized 101 and 41 bytes. The total is
    /// 1+1+4+101+41+8+4+1+1+4+8 = 174 bytes, so a read starting at 0 returns 174.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        this.bGameStatus = buff[index];
        index++;
        this.bGameType = buff[index];
        index++;
        this.nGameEndTime = BitConverter.ToInt32(buff, index);
        index += 4;
        this.szGameInfoImage = HS_PK_HEADER.ReadASCIIArray(buff, index, 101);
        index += 101;
        this.szGameName = HS_PK_HEADER.ReadASCIIArray(buff, index, 41);
        index += 41;
        this.n64TotalRankingPrizeChips = BitConverter.ToInt64(buff, index);
        index += 8;
        this.nRankingResetTime = BitConverter.ToInt32(buff, index);
        index += 4;
        this.bPrizeOpenYN = buff[index];
        index++;
        this.bPrizeGameType = buff[index];
        index++;
        this.nPrizeRankingNo = BitConverter.ToInt32(buff, index);
        index += 4;
        this.n64PrizeChips = BitConverter.ToInt64(buff, index);
        index += 8;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMCS_QuestListReq : HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

/// <summary>
/// Adds nothing: parsing and copying come entirely from IQuestListInfo.
/// </summary>
public class LMSC_QuestListRes : IQuestListInfo
{
}

/// <summary>
/// Holds an error byte, two reward flag bytes and a quest array. The wire carries no quest count:
/// ReadContent always reads exactly 14 entries.
/// </summary>
public class IQuestListInfo : HS_PK_HEADER
{
    public byte bErrorCode;
    public byte bClearDailyQuestRewardYN;
    public byte bClearMonthlyQuestRewardYN;
    public MS_Quest[] rQuest;

    public int GetClearQuestCout()
    {
        return 0;
    }

    public enum ErrorCode
    {
        ER_NO
    }

    /// <summary>
    /// Makes a new instance with new MS_Quest objects, so changing the copy's quests leaves the
    /// source untouched. Only bStatus, wQuestNo and n64ProgressCount are carried into each quest,
    /// and the header fields are not copied. The source rQuest must be non-null and hold 14
    /// non-null entries, or indexing throws.
    /// </summary>
    public IQuestListInfo DeepCopy()
    {
        IQuestListInfo iquestListInfo = new IQuestListInfo();
        iquestListInfo.bErrorCode = this.bErrorCode;
        iquestListInfo.bClearDailyQuestRewardYN = this.bClearDailyQuestRewardYN;
        iquestListInfo.bClearMonthlyQuestRewardYN = this.bClearMonthlyQuestRewardYN;
        iquestListInfo.rQuest = new MS_Quest[14];
        for (int i = 0; i < 14; i++)
        {
            iquestListInfo.rQuest[i] = new MS_Quest();
            iquestListInfo.rQuest[i].bStatus = this.rQuest[i].bStatus;
            iquestListInfo.rQuest[i].wQuestNo = this.rQuest[i].wQuestNo;
            iquestListInfo.rQuest[i].n64ProgressCount = this.rQuest[i].n64ProgressCount;
        }
        return iquestListInfo;
    }

    /// <summary>
    /// Three single bytes come first, then 14 MS_Quest records read back to back. Each record's
    /// start is the index the previous one returned.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        this.bErrorCode = buff[index];
        index++;
        this.bClearDailyQuestRewardYN = buff[index];
        index++;
        this.bClearMonthlyQuestRewardYN = buff[index];
        index++;
        this.rQuest = new MS_Quest[14];
        for (int i = 0; i < 14; i++)
        {
            this.rQuest[i] = new MS_Quest();
            index = this.rQuest[i].ReadContents(buff, index);
        }
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_QuestUpdateInfo : HS_PK_HEADER
{
    public MS_Quest rQuest = new MS_Quest();

    public override int ReadContent(byte[] buff, int index)
    {
        // The content is one quest record, passed through with its end index.
        return this.rQuest.ReadContents(buff, index);
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMCS_QuestRewardReq : HS_PK_HEADER
{
    public ushort wQuestNo;

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
        // Content is the 2-byte quest number.
        buffer.AddRange(BitConverter.GetBytes(this.wQuestNo));
    }
}

public class IQuestRewardRes : HS_PK_HEADER
{
    public byte bErrorCode;
    public byte bStatus;
    public ushort wQuestNo;

    /// <summary>
    /// Fixed 4 bytes: error code, status, then the 2-byte quest number.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        this.bErrorCode = buff[index];
        index++;
        this.bStatus = buff[index];
        index++;
        this.wQuestNo = BitConverter.ToUInt16(buff, index);
        index += 2;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

    public enum ErrorCode
    {
        ER_NO,
        ER_NOT_EXISTS_QUEST = 12,
        ER_NOT_COMPLETE = 14
    }

    public enum Status
    {
        InProgress,
        Completed,
        Rewarded
    }
}

public class LMSC_QuestRewardRes : IQuestRewardRes
{
}

public class LMSC_QuestNew : HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_RankingResultNotice : HS_PK_HEADER
{
    public byte bRankingType;
    public int nRankingNo;
    public long n64PrizeChips;

    /// <summary>
    /// Fixed 13 bytes: a type byte, a 4-byte ranking number and an 8-byte chip amount.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        this.bRankingType = buff[index];
        index++;
        this.nRankingNo = BitConverter.ToInt32(buff, index);
        index += 4;
        this.n64PrizeChips = BitConverter.ToInt64(buff, index);
        index += 8;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMCS_RankingResultRewardReq : HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_RankingResultRewardRes : HS_PK_HEADER
{
    public byte bResult;
    public long n64PrizeChips;

    public override int ReadContent(byte[] buff, int index)
    {
        // Fixed 9 bytes: a result byte followed by an 8-byte chip amount.
        this.bResult = buff[index];
        index++;
        this.n64PrizeChips = BitConverter.ToInt64(buff, index);
        index += 8;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_SystemMessageNotice : HS_PK_HEADER
{
    public byte bMessageType;
    public string[] wszContent1;
    public string[] wszContent2;
    public long n64Etc1;
    public int nEtc2;

    /// <summary>
    /// After the type byte come two groups of five fixed 202-byte UTF-16 slots, then an 8-byte and
    /// a 4-byte value. That is 1 + 10×202 + 12 = 2033 bytes in all.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        this.bMessageType = buff[index];
        index++;
        this.wszContent1 = new string[5];
        this.wszContent2 = new string[5];
        for (int i = 0; i < 5; i++)
        {
            // Each slot is trimmed of surrounding whitespace. The index still moves the full 202
            // bytes, whatever length the text has.
            this.wszContent1[i] = HS_PK_HEADER.ReadUTF16Array(buff, index, 202).Trim();
            index += 202;
        }
        for (int j = 0; j < 5; j++)
        {
            this.wszContent2[j] = HS_PK_HEADER.ReadUTF16Array(buff, index, 202).Trim();
            index += 202;
        }
        this.n64Etc1 = BitConverter.ToInt64(buff, index);
        index += 8;
        this.nEtc2 = BitConverter.ToInt32(buff, index);
        index += 4;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMCS_WaitListReq : HS_PK_HEADER
{
    public byte bReqCount;

    public byte bAdd;

    public MS_WaitInfo[] arrInfo;

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    /// <summary>
    /// Writes the count and the add flag, then bReqCount records from arrInfo. The loop is driven
    /// by bReqCount rather than the array length, so arrInfo must hold at least that many non-null
    /// entries.
    /// </summary>
    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(this.bReqCount);
        buffer.Add(this.bAdd);
        for (int i = 0; i < (int)this.bReqCount; i++)
        {
            this.arrInfo[i].WriteContents(buffer);
        }
    }
}

public class LMSC_WaitListRes : HS_PK_HEADER
{
    /// <summary>
    /// Values run from 0 to 10 in declaration order, one per error-code byte value.
    /// </summary>
    public enum Code
    {
        ER_NO,
        ER_SYNC,
        ER_MAX_REQ,
        ER_ALREADY_SYNC,
        ER_NO_TABLE,
        ER_NO_GS,
        ER_ALREADY_ADD,
        ER_ALREADY_DEL,
        ER_MAX_TABLECOUNT,
        ER_CRITICAL,
        ER_PARTICIPATED_SEAT
    }

    public byte bAdd;

    public byte bResCount;

    public byte bErrorCode;

    public MS_WaitInfo[] waitInfo;

    /// <summary>
    /// Reads add flag, result count and error code as three single bytes, then bResCount
    /// MS_WaitInfo records. The error code is read before the records whatever its value.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        this.bAdd = buff[index];
        index++;
        this.bResCount = buff[index];
        index++;
        this.bErrorCode = buff[index];
        index++;
        // A zero count leaves waitInfo unallocated, which is null on a new instance.
        if (this.bResCount > 0)
        {
            this.waitInfo = new MS_WaitInfo[this.bResCount];
            for (int i = 0; i < (int)this.bResCount; i++)
            {
                this.waitInfo[i] = new MS_WaitInfo();
                index = this.waitInfo[i].ReadContents(buff, index);
            }
        }
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMSC_WaitListNoticeReq : HS_PK_HEADER
{
    public MS_WaitInfo wait_info = new MS_WaitInfo();

    public override int ReadContent(byte[] buff, int index)
    {
        // The content is one MS_WaitInfo record.
        index = this.wait_info.ReadContents(buff, index);
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class LMCS_WaitListNoticeRes : HS_PK_HEADER
{

    public byte bGSNo;

    public ushort wTableNo;

    public byte bNoThanks;

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    /// <summary>
    /// Content is 4 bytes: GS number, 2-byte table number, then the decline flag.
    /// </summary>
    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(this.bGSNo);
        buffer.AddRange(BitConverter.GetBytes(this.wTableNo));
        buffer.Add(this.bNoThanks);
    }
}

public class LMCS_CreateRoomReq : HS_PK_HEADER
{
    public MS_CreateRoom create_room = new MS_CreateRoom();
    public byte bAutoSitdownType;
    public sbyte cSeat;

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    /// <summary>
    /// Writes the nested room record, then the auto-sit type byte, then the seat byte.
    /// </summary>
    public override void WriteContent(ArrayList buffer)
    {
        this.create_room.WriteContents(buffer);
        buffer.Add(this.bAutoSitdownType);
        // The signed seat is cast to a byte that keeps its bit pattern. For example, -1 is written
        // as 255 (0xFF).
        buffer.Add((byte)this.cSeat);
    }
}
