/*
 * Reads a buy-in offer: type, seat, and four 64-bit amounts, for 34 body bytes in total.
 */
using System;
using System.Collections;


public class MPSC_BuyinInfo : HS_PK_HEADER
{
	
	public enum Type
	{
		/// <summary>
		/// Type values are distinct single bits (1, 2 and 4).
		/// </summary>
		eBI_NORMAL			= 0x01
		, eBI_RATHOLING		= 0x02	
		, eBI_ADVANCED_CASH	= 0x04
	};

	public byte		bType;
	public sbyte	cSeat;
	public long		n64Max;
	public long		n64Min;
	public long		n64Account;
	public long		n64DefaultBuyinAccount;

	public override int	ReadContent (byte[] buff, int index)
	{
		bType					= buff[index];					index++;
		// The byte is reinterpreted as signed, so 0xFF reads as -1.
		cSeat					= (sbyte)buff[index];			index++;
		n64Max		= BitConverter.ToInt64 (buff, index);			index += 8;
		n64Min		= BitConverter.ToInt64 (buff, index);			index += 8;
		n64Account	= BitConverter.ToInt64 (buff, index);			index += 8;
		n64DefaultBuyinAccount	= BitConverter.ToInt64 (buff, index);			index += 8;
		
		return index;
	}

	public override void	WriteContent (ArrayList buffer)
	{
		
	}
}
