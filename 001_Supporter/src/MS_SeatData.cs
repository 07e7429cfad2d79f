using System;

/// <summary>
/// Fixed-layout seat record. The FH and 2 variants read these bytes first, then their own.
/// </summary>
public class MS_SeatData
{
	public uint dwSeatState = 0;				/*0:좌석상태플래그 - SeatState 참조*/
	public int nUserNo = 0;					/*4:user index no*/
	public long n64Account = 0;				/*8:account money*/
	public byte bRankGrade = 0;				/*17:1-브론즈1, 2-브론즈2, 3-실버1, 4-실버2, 5-실버3 6-골드1, 7-골드2, 8-골드3, 9-플레티넘1, 10-플레티넘2, 11-다이아몬드1, 12-다이아몬드2,13-다이아몬드3*/
	public byte bUserLevel = 0;				/*18:User Level*/
	public long n64IncomeAccount = 0;		/*19:Income account money */
	public string osNickName = "";			/*27:닉네임(33 BYTE)*/
	public byte bUserType = 0;				/*':User Type : 0(일반 회원) : 1(개발팀), 2(일반회원), 3(관리자), 4(운영자), 5(비회원), 99(PG)*/	
	public byte bSiteKey = 0;				/*79:사이트키*/
	public string szCountry = "";			/*80:국가코드*/
	public byte bMonthlyRanking = 0;		/*83:월간 랭킹 순위 1~6*/
	public int nWinTournament = 0;			/*87:연간 토너먼트 우승 횟수*/	
	
	/// <summary>
	/// Reads 4+4+8+1+1+8+33+1+1+3+1+4 = 69 bytes in host byte order and returns the index just past
	/// them. Nickname and country take fixed widths whatever their text length, and a short buffer
	/// throws.
	/// </summary>
	public virtual int ReadContents(byte[] buff, int index)
	{		
		dwSeatState = BitConverter.ToUInt32(buff, index);			index += sizeof(UInt32);
		nUserNo = BitConverter.ToInt32(buff, index);				index += sizeof(Int32);
		n64Account = BitConverter.ToInt64(buff, index); 			index += sizeof(Int64);
		bRankGrade = buff[index]; 									index += sizeof(byte);
		bUserLevel = buff[index]; 									index += sizeof(byte);
		n64IncomeAccount = BitConverter.ToInt64(buff, index); 		index += sizeof(Int64);
		osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33);	index += 33;
		bUserType = buff[index]; 									index += sizeof(byte);
		bSiteKey = buff[index]; 									index += sizeof(byte);
		szCountry = HS_PK_HEADER.ReadASCIIArray(buff, index, 3);
		index += 3;
		bMonthlyRanking = buff[index];								index += sizeof(byte);
		nWinTournament = BitConverter.ToInt32(buff, index);			index += sizeof(Int32);

		return index;
	}
}
