/*
 * Seat record that reads five filler bytes and then a 4-byte nFPUserNo after the MS_SeatData
 * fields, 9 bytes more than the base. copy fills only the inherited fields, so nFPUserNo and
 * szNotInUse keep their previous values.
 */
using System;

public class MS_SeatDataFH: MS_SeatData
{
	public int nFPUserNo = 0;					// 회원번호
	
	public sbyte[] szNotInUse = new sbyte[5];

	public void copy(MS_SeatData data)
	{
		bRankGrade = data.bRankGrade;
		bMonthlyRanking		= data.bMonthlyRanking;
		bSiteKey			= data.bSiteKey;
		bUserLevel			= data.bUserLevel;
		bUserType			= data.bUserType;
		dwSeatState			= data.dwSeatState;
		n64Account			= data.n64Account;
		n64IncomeAccount	= data.n64IncomeAccount;
		nUserNo				= data.nUserNo;
		nWinTournament		= data.nWinTournament;
		osNickName			= data.osNickName;
		szCountry			= data.szCountry;
	}
	
	public override int ReadContents(byte[] buff, int index)
	{
		index = base.ReadContents(buff, index);
		
		// These five bytes must be consumed to reach nFPUserNo, even though they are only stored.
		for(int i=0; i<5; i++)
		{
			szNotInUse[i] = (sbyte)buff[index];
			index = index + sizeof(sbyte);
		}

		nFPUserNo = BitConverter.ToInt32(buff, index); 	index += sizeof(Int32);

		return index;		
	}
}
