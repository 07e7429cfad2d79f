/// <summary>
/// Extends the seat record with a platform byte, an icon index and a three-byte avatar.
/// ReadContents first lets MS_SeatData consume its fields, then reads these five bytes and returns
/// the index past them. copy takes only the base fields from an existing MS_SeatData, so the three
/// extended fields keep whatever they held before.
/// </summary>
public class MS_SeatData2: MS_SeatData
{
	public byte bPlatform = 0;				/*측정안됨 '0':플랫폼 - PLATFORM_PC, PLATFORM_ANDROID, PLATFORM_IOS 참조*/
	public byte bIconIdx = 0;				/*': 기기아이콘 인덱스*/
	public sbyte[] szAvata = new sbyte[3]; /*3*/
	
	public void copy(MS_SeatData data)
	{
		bRankGrade	= data.bRankGrade;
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

		bPlatform = buff[index];
		index += sizeof(byte);

		bIconIdx = buff[index];
		index += sizeof(byte);

		for(int i=0; i<3; i++)
		{
			// Casting a byte above 127 to sbyte wraps it to a negative value, for example 200
			// becomes -56.
			szAvata[i] = (sbyte)buff[index];
			index = index + sizeof(sbyte);
		}

		return index;
	}
}
