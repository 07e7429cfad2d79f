/*
 * Decodes binary tournament records: blind levels, chip counts, game-server address, chip updates,
 * entrants, sync flags, table assignments, bust-outs and Quarevan seating. Each ReadContents reads
 * fields in a fixed order starting at a given offset and returns the offset just past what it
 * consumed, so records can be read one after another from one buffer. Several classes also offer
 * GetLogString, which joins field labels and values into one line of text for logging. Only
 * MS_T_QuarevanInfo can also encode itself, appending bytes to an ArrayList.
 */
using System.Collections;
using System;
using System.Text;
using UnityEngine;



/// <summary>
/// Reads 4 bytes: a 2-byte level-set number, then an ante byte and a level-count byte.
/// </summary>
public class MS_T_BlindInfo
{
    public ushort	wLevelSetNo;
    public byte		bAnteLevel;
    public byte		bLevelCount;
    public uint[]	dwBigBlind;
	public int ReadContents(byte[] buff, int index)
	{
        wLevelSetNo = BitConverter.ToUInt16(buff, index); index += 2;
        bAnteLevel = buff[index]; index += 1;
        bLevelCount = buff[index]; index += 1;
		return index;
	}
}


/// <summary>
/// Four 2-byte counters read in order, 8 bytes in all.
/// </summary>
public class MS_T_ChipInfo
{
    public ushort	wBuyinCnt;
    public ushort	wDoubleBuyinCnt;
    public ushort	wRebuyCnt;
    public ushort	wAddonCnt;
	public int ReadContents(byte[] buff, int index)
	{
        wBuyinCnt = BitConverter.ToUInt16(buff, index); index += 2;
        wDoubleBuyinCnt = BitConverter.ToUInt16(buff, index); index += 2;
        wRebuyCnt = BitConverter.ToUInt16(buff, index); index += 2;
        wAddonCnt = BitConverter.ToUInt16(buff, index); index += 2;
		return index;
	}
    public virtual string GetLogString() { return "MS_T_ChipInfo wBuyinCnt" + wBuyinCnt + " wDoubleBuyinCnt:" + wDoubleBuyinCnt + " wRebuyCnt:" + wRebuyCnt + " wAddonCnt:" + wAddonCnt;}
}


/// <summary>
/// Game-server endpoint of 6 bytes: four address bytes, then a 2-byte port.
/// </summary>
public class MS_T_GSInfo
{
    /// <summary>
    /// Allocated once per object; each read copies the 4 bytes over it in place, keeping them in
    /// buffer order rather than converting them to an integer.
    /// </summary>
    public byte[]	dwServerIp = new byte[4];
    public ushort wPort;
	public int ReadContents(byte[] buff, int index)
	{
        Buffer.BlockCopy(buff, index, dwServerIp, 0, 4); index += 4;
        wPort = BitConverter.ToUInt16(buff, index); index += 2;
		return index;
	}
}


/// <summary>
/// Chip update of 13 bytes: user number, a 1-byte update type and an 8-byte chip count.
/// </summary>
public class MS_T_ChipUpdate
{
    public int		nUserNo;
    public byte		bUpdateType;
    public long		n64Chips;
    public virtual int ReadContents(byte[] buff, int index)
	{
        nUserNo = BitConverter.ToInt32(buff, index); index += 4;
        bUpdateType = buff[index]; index += 1;
        n64Chips = BitConverter.ToInt64(buff, index); index += 8;
		return index;
	}
    public virtual string GetLogString() { return "MS_T_ChipUpdate nUserNo" + nUserNo + " bUpdateType:" + bUpdateType + " n64Chips:" + n64Chips;}
}

public class MS_T_ChipUpdate2: MS_T_ChipUpdate
{
    public byte		bReEntryCount;
    public ushort	wAccRebuyCount;
    public override int ReadContents(byte[] buff, int index)
	{
        bReEntryCount = buff[index]; index += 1;
        wAccRebuyCount = BitConverter.ToUInt16(buff, index); index += 2;
		return index;
	}
    /// <summary>
    /// Logs only the two fields this class adds.
    /// </summary>
    public override string GetLogString() { return "MS_T_ChipUpdate2 bReEntryCount" + bReEntryCount + " wAccRebuyCount:" + wAccRebuyCount;}
}

/// <summary>
/// Entrant record of 23 fixed bytes plus a nickname of bNickSize ASCII bytes. The length byte comes
/// before the re-entry and rebuy counts, and the name comes after them. For example, a bNickSize of
/// 6 makes 29 bytes.
/// </summary>
public class MS_T_EntrantInfo
{
    public ushort	wRank;
    public int		nUserNo;
    public byte		bTicketType;
    public long		n64Chips;
    public ushort	wTableNo;
    public byte		bNickSize;
    public string	szNickName = "";
    public byte		bReEntryCount;
    public ushort	wAccRebuyCount;
    public ushort	wAccAddonCount;
    public virtual int ReadContents(byte[] buff, int index)
	{
        wRank = BitConverter.ToUInt16(buff, index); index += 2;
        nUserNo = BitConverter.ToInt32(buff, index); index += 4;
        bTicketType = buff[index]; index += 1;
        n64Chips = BitConverter.ToInt64(buff, index); index += 8;
        wTableNo = BitConverter.ToUInt16(buff, index); index += 2;
        bNickSize = buff[index]; index += 1;
        bReEntryCount = buff[index]; index += 1;
        wAccRebuyCount = BitConverter.ToUInt16(buff, index); index += 2;
        wAccAddonCount = BitConverter.ToUInt16(buff, index); index += 2;
        // A size of 0 reads no name bytes, so szNickName keeps its previous value, empty on a new
        // object.
        if(bNickSize > 0)
        {
            szNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, bNickSize); index += bNickSize;
        }
		return index;
	}
    /// <summary>
    /// Lists every field of the base entrant, including the raw name length next to the decoded
    /// name.
    /// </summary>
    public virtual string GetLogString() { return "MS_T_EntrantInfo wRank" + wRank + " nUserNo:" + nUserNo + " bTicketType:" + bTicketType + " n64Chips:" + n64Chips + " wTableNo:" + wTableNo + " bNickSize:" + bNickSize + " szNickName:" + szNickName + " bReEntryCount:" + bReEntryCount + " wAccRebuyCount:" + wAccRebuyCount + " wAccAddonCount:" + wAccAddonCount;}
}


public class MS_T_EntrantInfo2: MS_T_EntrantInfo
{
    public byte		bReEntryCount;
    public ushort	wAccRebuyCount;
    public ushort	wAccAddonCount;
    public override int ReadContents(byte[] buff, int index)
	{
        index = base.ReadContents(buff, index);
        bReEntryCount = buff[index]; index += 1;
        wAccRebuyCount = BitConverter.ToUInt16(buff, index); index += 2;
        wAccAddonCount = BitConverter.ToUInt16(buff, index); index += 2;
		return index;
	}
    public override string GetLogString() { return "MS_T_EntrantInfo2 bReEntryCount" + bReEntryCount + " wAccRebuyCount:" + wAccRebuyCount + " wAccAddonCount:" + wAccAddonCount;}
}


/// <summary>
/// Reads 44 bytes: buy-in sequence, two flag bytes, a 33-byte nickname slot, a site byte and a
/// 4-byte last buy-in time.
/// </summary>
public class MS_T_EntrantInfo_SV : MS_T_EntrantInfo
{
    public int		nBuyinSeq;
    public byte		bRegistrationType;
    public byte		bDeleteAfterDBSync;
    public string	osNickName = "";
    public byte		bSiteKey;
    public uint		lastBuyinTime;
    public override int ReadContents(byte[] buff, int index)
	{
        nBuyinSeq = BitConverter.ToInt32(buff, index); index += 4;
        bRegistrationType = buff[index]; index += 1;
        bDeleteAfterDBSync = buff[index]; index += 1;
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); index += 33;
        bSiteKey = buff[index]; index += 1;
        lastBuyinTime = BitConverter.ToUInt32(buff, index); index += 4;
		return index;
	}
    public override string GetLogString() { return "MS_T_EntrantInfo_SV nBuyinSeq" + nBuyinSeq + " bRegistrationType:" + bRegistrationType + " bDeleteAfterDBSync:" + bDeleteAfterDBSync + " osNickName:" + osNickName + " bSiteKey:" + bSiteKey + " lastBuyinTime:" + lastBuyinTime;}
}


/// <summary>
/// Three single-byte flags, 3 bytes in all.
/// </summary>
public class MS_T_GSSyncData
{
    public byte		bGSSynced;
    public byte		bSendPrepationSV;
    public byte		bSendStartPrevReq;
	public int ReadContents(byte[] buff, int index)
	{
        bGSSynced = buff[index]; index += 1;
        bSendPrepationSV = buff[index]; index += 1;
        bSendStartPrevReq = buff[index]; index += 1;
		return index;
	}
}


/// <summary>
/// Pairs a 4-byte user number with a 2-byte table number, 6 bytes in all.
/// </summary>
public class MS_T_TableNo
{
    public int		nUserNo;
    public ushort	wTableNo;
	public int ReadContents(byte[] buff, int index)
	{
        nUserNo = BitConverter.ToInt32(buff, index); index += 4;
        wTableNo = BitConverter.ToUInt16(buff, index); index += 2;
		return index;
	}
}


/// <summary>
/// Bust-out record of 15 bytes; the prize is read as unsigned, so all 8 bytes count toward the
/// value.
/// </summary>
public class MS_T_BustOut
{
    public int		nUserNo;
    public ushort	wRank;
    public byte		bTicketType;
    public ulong    n64Prize;
	public int ReadContents(byte[] buff, int index)
	{
        nUserNo = BitConverter.ToInt32(buff, index); index += 4;
        wRank = BitConverter.ToUInt16(buff, index); index += 2;
        bTicketType = buff[index]; index += 1;
        n64Prize = BitConverter.ToUInt64(buff, index); index += 8;
		return index;
	}
}


/// <summary>
/// Quarevan record of 43 bytes: tournament number, 2-byte option number, state byte and nine 4-byte
/// user numbers.
/// </summary>
public class MS_T_QuarevanInfo
{
	public int		nTournamentNo;	
	public ushort	wQuarevanOptionNo;
    public byte		bCurrentState;
    public int[]	nUserNo;
    public uint		dwServerIp;
    public ushort	wPort;
	public int ReadContents(byte[] buff, int index)
	{
        nTournamentNo = BitConverter.ToInt32(buff, index); index += 4;
        wQuarevanOptionNo = BitConverter.ToUInt16(buff, index); index += 2;
        bCurrentState = buff[index]; index += 1;
        // A new 9-element array is created on every read, so an array taken from an earlier read
        // is not changed by a later one.
        nUserNo = new int[9];
        for(int i=0;i<9;++i)
        {
            nUserNo[i] = BitConverter.ToInt32(buff, index); index += 4;
        }
		return index;
	}
    /// <summary>
    /// Requires nUserNo to hold at least 9 entries, set by ReadContents or the caller, otherwise
    /// the loop throws. The output is 43 bytes, in the order ReadContents takes.
    /// </summary>
    public virtual void WriteContents(ArrayList buffer)
	{
        buffer.AddRange(BitConverter.GetBytes(nTournamentNo));
        buffer.AddRange(BitConverter.GetBytes(wQuarevanOptionNo));
        // The state is written as a single byte, the same width ReadContents takes.
        buffer.Add(bCurrentState);
        for (int i = 0; i < 9; ++i)
        {
            buffer.AddRange(BitConverter.GetBytes(nUserNo[i]));
        }
	}
}
