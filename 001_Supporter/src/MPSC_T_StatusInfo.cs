/*
 * Reads a tournament status event with the same 9-byte layout as MPSC_R_StatusInfo: a type byte
 * and one 64-bit value interpreted according to it.
 */
using System;
using System.Collections;


public class MPSC_T_StatusInfo : HS_PK_HEADER
{
	
	public enum eType
	{
		eSI_FINAL_TABLE,
		eSI_END_REBUYADDON,
		eSI_CHANGE_TABLE,
		eSI_HAND_FOR_HAND,
		eSI_EARLY_END,
		eSI_TOURNAMENT_STATE,
		eSI_REBUYADDON_END,
		eSI_HIDE_PCARD,
		eSI_FINAL_TABLE_STATE,
		/// <summary>
		/// Members run 0–8, then restart at 18 and continue to 31, so values 9–17 have no name.
		/// </summary>
		eSI_LUCKEY_BOX_COUNT = 18,
		eSI_SHOW_LUCKEY_BOX,
		eSI_LUCKEY_BOX_RESULT,
		eSI_SHOW_CHIP_LEADER,
		eSI_HIDE_CHIP_LEADER,
		eSI_SHOW_TABLE_BOSS,
		eSI_HIDE_TABLE_BOSS,
		eSI_SHOW_TABLE_KILLER,
		eSI_HIDE_TABLE_KILLER,
		eSI_SHOW_DOUBLE_UP,
		eSI_SHOW_BLUFFING,
		eSI_SHOW_NICE_BET,
		eSI_WINPRIZE_CONFIRM,
		eSI_SHOW_REENTRY_CHAT,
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
