/*
 * Reads an enable byte, five card bytes and a 4-byte hand value, 14 bytes in all, and returns the
 * next index. WriteContents appends them in the same order, with the 4-byte value in machine byte
 * order.
 */
using System;
using System.Collections;

public class DRATATIA_HO_CARDHAND
{
	public byte bEnableHi;
	public byte[] bCardHi = new byte[5];
	public uint dwPKHandHi;

	public int ReadContents(byte[] buff, int index)
	{
		bEnableHi = buff[index];							index = index + sizeof(byte);
		for(int i = 0; i< 5; i++)
		{
			bCardHi[i] = buff[index]; 						index = index + sizeof(byte);
		}
		dwPKHandHi = BitConverter.ToUInt32(buff, index);	index = index + sizeof(UInt32);
		return index;
	}
	
	public void WriteContents(ArrayList buffer)
	{
		buffer.Add(bEnableHi);
		buffer.AddRange(bCardHi);
		buffer.AddRange(BitConverter.GetBytes(dwPKHandHi));
	}
}
