using System;
using System.Collections;


/// <summary>
/// Prize result with the ticket name as UTF-16 and the top-ranked seat appended at the end.
/// </summary>
public class MPSC_PrizeInfo2 : HS_PK_HEADER
{
	public ushort wRank;
	public string wssTicketName = "";
	public byte bTicketType;
	public Int64 n64Prize;
	public Int64 n64TournamentBonusFP;	// 우승 보너스 FP
	public byte bUserLevel;				// 우승 시 유저가 가지고 있는 레벨
	public Int64 n64LevelUpBonusMoney;	// 우승 시 가질 Level Up Bonus 머니
	public sbyte	cTopRankSeatIdx;		// 전체 랭킹 1등의 Seat Index. 파이널 테이블 종료시점에는 0 이상, 그 이외에는 -1

	public override int	ReadContent (byte[] buff, int index)
	{
		wRank				= BitConverter.ToUInt16 (buff, index);	index += 2;
		bTicketType			= (byte)buff[index];					index++;
		n64Prize			= BitConverter.ToInt64 (buff, index);	index += 8;
		// The name field is 101 UTF-16 units, which is 202 bytes. The whole record is 231 bytes.
		wssTicketName		= ReadUTF16Array(buff, index, 101);							index += 101 * sizeof(char);
		n64TournamentBonusFP	= BitConverter.ToInt64 (buff, index);	index += 8;
		bUserLevel			= (byte)buff[index];					index++;
		n64LevelUpBonusMoney	= BitConverter.ToInt64 (buff, index);	index += 8;
		cTopRankSeatIdx			= (sbyte)buff[index];					index++;
		return index; 
	}

	public override void	WriteContent (ArrayList buffer)
	{
		
	}
}
