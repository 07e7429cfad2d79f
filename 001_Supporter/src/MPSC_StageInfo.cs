/*
 * Reads a 9-byte stage body: a 32-bit stage number, a signed dealer seat byte and the 32-bit
 * dwSeatedMark. WriteContent adds nothing.
 */
using System;
using System.Collections;

public class MPSC_StageInfo : HS_PK_HEADER
    {
    public uint dwStageNo;
	public sbyte cDealerSeat;
    public uint dwSeatedMark;

	public override int ReadContent(byte[] buff, int index)
	{
        dwStageNo = System.BitConverter.ToUInt32(buff, index); index += sizeof(UInt32);
        cDealerSeat = (sbyte)buff[index];   index++;
        dwSeatedMark = System.BitConverter.ToUInt32(buff, index); index += sizeof(UInt32);

		return index;
    }

	public override void WriteContent(ArrayList buffer)
	{
	}
    }
