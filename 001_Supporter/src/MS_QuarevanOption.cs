/*
 * Parses an option record in two layers. MS_QuarevanOption reads the common fields, and
 * MS_QuarevanOptionSV calls that base reader first, then reads its extra fields from where it
 * stopped. Because ReadContents is virtual, a caller holding a base reference to an SV object
 * still reads the longer record.
 */
using System;
using System.Collections;
using UnityEngine;

public class MS_QuarevanOption
{
    public UInt16       wQuarevanOptionNo;
    public Int64        n64RegisterMoney;
    public Int64        n64RegisterFee;
    public byte         bTicketBuyinYn;
    public byte         bMaxSeat;
    public UInt16       bUserCnt;

    /// <summary>
    /// Base record of 2+8+8+1+1+2 = 22 bytes; MS_QuarevanOptionSV continues reading right after it.
    /// </summary>
    public virtual int ReadContents(byte[] buff, int index)
    {
        wQuarevanOptionNo = BitConverter.ToUInt16(buff, index);
        index += sizeof(UInt16);

        n64RegisterMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        n64RegisterFee = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        bTicketBuyinYn = buff[index];
        index += sizeof(byte);

        bMaxSeat = buff[index];
        index += sizeof(byte);

        // bUserCnt is read as 2 bytes, matching its UInt16 type despite the b prefix.
        bUserCnt = BitConverter.ToUInt16(buff, index);
        index += sizeof(UInt16);
        
        return index;
    }

    public virtual void WriteContents(ArrayList buffer)
    {

    }
}

public class MS_QuarevanOptionSV : MS_QuarevanOption
{
    public Int32        nStartingChips;
    public byte         bBlindSetNo;
    public Int32        nBlindUpTime;
    public byte         bCreateRequest;

    public override int ReadContents(byte[] buff, int index)
    {
        // The base fields must be read first; the returned index, 22 bytes past the original one,
        // is where the extended fields start.
        index = base.ReadContents(buff, index);

        nStartingChips = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);

        bBlindSetNo = buff[index];
        index += sizeof(byte);

        nBlindUpTime = BitConverter.ToInt32(buff, index);
        index += sizeof(Int64);

        bCreateRequest = buff[index];
        index += sizeof(byte);

        return index;
    }

    public override void WriteContents(ArrayList buffer)
    {

    }
}
