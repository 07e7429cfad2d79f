/*
 * Reads a room status event of 9 bytes: a type byte selecting the meaning, and one 64-bit value
 * whose interpretation depends on that type.
 */
using System;
using System.Collections;


public class MPSC_R_StatusInfo : HS_PK_HEADER
{
	
	public enum Type
	{
		eSI_NEED_MINBLIND = 0,
		eSI_CANT_SITIN,
		eSI_DEALER_SEAT,
		eSI_ROOM_MASTER,
		eSI_JACKPOT_MONEY,
		eSI_SEED_MONEY,
		eSI_REAL_PATICIPTATE,
		eSI_HIDE_PCARD,
		eSI_TRANSFER,
		eSI_FIRST_SEAT,
		eSI_FANTASY_HAND_START,
		eSI_NEED_REBUY,
		eSI_ICON_INDEX,
		eSI_FANTASY_SEAT,
		eSI_FREE_ROOM_PASSWORD,
		/// <summary>
		/// Values run 0–14, then jump to 18–20 and 24–27, so 15–17 and 21–23 have no name.
		/// </summary>
		eSI_LUCKEY_BOX_COUNT = 18,
		eSI_SHOW_LUCKEY_BOX,
		eSI_LUCKEY_BOX_RESULT,
		eSI_GET_9TH_EVENT_TICKET = 24,
		eSI_MANUAL_ANTE,
		eSI_NO_LOOK_ALLIN,
		eSI_NO_LOOK_ALLIN_ALL_USER
	};

	public byte	bType;
	public long n64Data;
	
		
	
	public override int	ReadContent (byte[] buff, int index)
	{
		bType					= buff[index];					index++;
		n64Data		= BitConverter.ToInt64 (buff, index);			index += 8;
		
		return index;
	}

	public override void	WriteContent (ArrayList buffer)
	{
		
	}
}
