/*
 * Parses the tournament statistics shown during a break. The body is read in a fixed order: six
 * 4-byte counters, two 8-byte chip values, two 2-byte counts, one byte, and a 5-byte ASCII
 * reserved field. Nothing is written back.
 */
using System;
using System.Collections;


public class MPSC_BreakTimeUIInfoRes : HS_PK_HEADER
{
	public uint dwTotalHandCount;
    public uint dwWinHandCount;
    public uint dwTourRaiseCount;
    public uint dwTourCallCount;
    public uint dwTourFoldCount;
    public uint dwTourCheckCount;
    public Int64 n64FirstPlayerChip;
    public Int64 n64MyBiggestChip;
    public ushort wRebuyCount;
    public ushort wAddonCount;
    public byte bReEntryCount;
    public string reserved;

    /// <summary>
    /// The fields take 24 + 16 + 4 + 1 + 5 = 50 bytes, so the returned index is the input index
    /// plus 50.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
		dwTotalHandCount = BitConverter.ToUInt32(buff, index);						index += 4;
		dwWinHandCount = BitConverter.ToUInt32(buff, index);						index += 4;
		dwTourRaiseCount = BitConverter.ToUInt32(buff, index);						index += 4;
		dwTourCallCount = BitConverter.ToUInt32(buff, index);						index += 4;
		dwTourFoldCount = BitConverter.ToUInt32(buff, index);						index += 4;
		dwTourCheckCount = BitConverter.ToUInt32(buff, index);						index += 4;
		n64FirstPlayerChip = BitConverter.ToInt64(buff, index);						index += 8;
		n64MyBiggestChip = BitConverter.ToInt64(buff, index);						index += 8;
		wRebuyCount = BitConverter.ToUInt16(buff, index);							index += 2;
		wAddonCount = BitConverter.ToUInt16(buff, index);							index += 2;
		bReEntryCount = (byte)buff[index];											index++;
		// The reserved bytes are still decoded as a string so the index advances by exactly 5.
		reserved = ReadASCIIArray(buff, index, 5);									index += 5;

		return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }
}
