/*
 * Holds one 4-byte flag word followed by seven 8-byte amounts, 60 bytes in total. ReadContents
 * decodes them from buff in field order starting at index and returns the index just past them, so
 * reads can be chained through a larger packet. WriteContents appends the same fields, in the same
 * order, to an ArrayList as boxed bytes. Reading and writing must keep an identical order, or a
 * round trip shifts every later field.
 */
using System;
using System.Collections;

public class DRATATIA_HO_SELECT
{
	public uint dwBtnFlags = 0;		// 버튼 플래그
	public long n64TopStakes= 0;
	public long n64Bet= 0;
	public long n64Raise = 0;
	public long n64MaxRaise = 0;
	public long n64HighPot = 0;
	public long n64MiddlePot = 0;
	public long n64LowPot = 0;


	/// <summary>
	/// Example: starting at index 10 it returns 70. If fewer than 60 bytes remain after index,
	/// BitConverter throws partway through and leaves the earlier fields already overwritten.
	/// </summary>
	public int ReadContents(byte[] buff, int index)
	{
		dwBtnFlags = BitConverter.ToUInt32(buff, index);	index = index + sizeof(UInt32);
		n64TopStakes = BitConverter.ToInt64(buff, index);	index = index + sizeof(Int64);
		n64Bet = BitConverter.ToInt64(buff, index);			index = index + sizeof(Int64);
		n64Raise = BitConverter.ToInt64(buff, index);		index = index + sizeof(Int64);
		n64MaxRaise = BitConverter.ToInt64(buff, index);		index = index + sizeof(Int64);
		n64HighPot = BitConverter.ToInt64(buff, index);		index = index + sizeof(Int64);
		n64MiddlePot = BitConverter.ToInt64(buff, index);	index = index + sizeof(Int64);
		n64LowPot = BitConverter.ToInt64(buff, index);		index = index + sizeof(Int64);

		return index;
	}
	
	public void WriteContents(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(dwBtnFlags));
		buffer.AddRange(BitConverter.GetBytes(n64TopStakes));
		buffer.AddRange(BitConverter.GetBytes(n64Bet));
		buffer.AddRange(BitConverter.GetBytes(n64Raise));
		buffer.AddRange(BitConverter.GetBytes(n64MaxRaise));
		buffer.AddRange(BitConverter.GetBytes(n64HighPot));
		buffer.AddRange(BitConverter.GetBytes(n64MiddlePot));
		buffer.AddRange(BitConverter.GetBytes(n64LowPot));
	}
}
