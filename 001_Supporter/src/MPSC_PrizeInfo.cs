/*
 * Reads a prize notice of 129 body bytes. The ticket name is read after the prize amount, not in
 * the order the fields are declared. It is decoded from a 101-byte ASCII field.
 */
using System;
using System.Collections;


public class MPSC_PrizeInfo : HS_PK_HEADER
{
	public ushort wRank;
	public string wssTicketName = "";
	public byte	bTicketType;
	public Int64 n64Prize;
	public Int64 n64TournamentBonusFP;	// 우승 보너스 FP
	public byte bUserLevel;				// 우승 시 유저가 가지고 있는 레벨
	public Int64 n64LevelUpBonusMoney;	// 우승 시 가질 Level Up Bonus 머니

	public override int	ReadContent (byte[] buff, int index)
	{
		wRank				= BitConverter.ToUInt16 (buff, index);	index += 2;
		bTicketType			= (byte)buff[index];					index++;
		n64Prize			= BitConverter.ToInt64 (buff, index);	index += 8;
		// The index advances by the full 101 bytes whatever length the decoded name has.
		wssTicketName		= ReadASCIIArray(buff, index, 101);	index += 101;
		n64TournamentBonusFP	= BitConverter.ToInt64 (buff, index);	index += 8;
		bUserLevel			= (byte)buff[index];					index++;
		n64LevelUpBonusMoney	= BitConverter.ToInt64 (buff, index);	index += 8;
		return index; 
	}

	public override void	WriteContent (ArrayList buffer)
	{
		
	}
}
