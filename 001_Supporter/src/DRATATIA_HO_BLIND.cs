/*
 * Reads and writes a 4-byte flag word followed by two 8-byte values, 20 bytes in all, and
 * ReadContents returns the index just past them. Both directions use BitConverter, so byte order
 * follows the machine's endianness.
 */
using System;
using System.Collections;

public class DRATATIA_HO_BLIND
{
	public uint dwBtnFlags;
	public long n64Bet;
	public long n64Dead;

	public int ReadContents(byte[] buff, int index)
	{		
		dwBtnFlags = BitConverter.ToUInt32(buff, index);	index = index + sizeof(UInt32);
		n64Bet = BitConverter.ToInt64(buff, index);			index = index + sizeof(Int64);
		n64Dead = BitConverter.ToInt64(buff, index);		index = index + sizeof(Int64);

		return index;
	}
	
	public void WriteContents(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(dwBtnFlags));
		buffer.AddRange(BitConverter.GetBytes(n64Bet));
		buffer.AddRange(BitConverter.GetBytes(n64Dead));
	}
}
