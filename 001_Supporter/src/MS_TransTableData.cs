/*
 * Reads three 4-byte seat indices for dealer, small blind and big blind, 12 bytes in all, and
 * returns the next index; for example, starting at index 0 it returns 12.
 */
using System;

public class MS_TransTableData
{
	public int nDealerSeat = 0;
	public int nSBlindSeat = 0;
	public int nBBlindSeat = 0;

	public int ReadContents(byte[] buff, int index)
	{		
		nDealerSeat = BitConverter.ToInt32(buff, index);	index = index + sizeof(Int32);
		nSBlindSeat = BitConverter.ToInt32(buff, index);	index = index + sizeof(Int32);
		nBBlindSeat = BitConverter.ToInt32(buff, index);	index = index + sizeof(Int32);

		return index;
	}
}
