/*
 * Writes a memory game result as six body bytes: clear time, then combo count, then the clear
 * point as the 4-byte output of BitConverter. Reading consumes nothing.
 */
using System;
using System.Collections;



public class MPCS_MemoryGameResultReq : HS_PK_HEADER
{
	public byte		bClearTime;
	public byte		bComboCount;
	public uint		dwClearPoint;
		
	public override int	ReadContent (byte[] buff, int index)
	{
		return index;
	}

	public override void	WriteContent (ArrayList buffer)
	{
		buffer.Add(bClearTime);										
		buffer.Add(bComboCount);												
		buffer.AddRange(BitConverter.GetBytes(dwClearPoint));													
	}
}
