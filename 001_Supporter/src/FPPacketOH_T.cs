using System;
using System.Collections;

class FPPacketOH_T
{ //Server to Client
	public const int  HPD_TOH = 12391; //T -> Observer

	//MSG
	public const int MPSC_OH_TOURNAMENT_OPTION_TAG = 513; //토너먼트 옵션정보 #Server to Client#
	public const int MPSC_OH_ANTE_INFO_TAG = 514; //앤테 정보 #Server to Client#

	/// <summary>
	/// Returns null unless the high word matches and the low word is one of the two tags below.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord, int Length)
	{
		if(HWord == HPD_TOH)
		{
			switch ((int)LWord)
			{
				case MPSC_OH_TOURNAMENT_OPTION_TAG: return new MPSC_OH_TournamentOption();
				case MPSC_OH_ANTE_INFO_TAG: return new MPSC_OH_AnteInfo();
			}
		}
		return null;
	}
};
/* ................................................................................
 * MSG                           Content
 * 513, MPSC_OH_TOURNAMENT_OPTION_TAG
 * 토너먼트 옵션정보
\* ................................................................................ */
public class MPSC_OH_TournamentOption : HS_PK_HEADER
{
	/// <summary>
	/// The time field means elapsed or remaining time depending on the state byte read just before
	/// it.
	/// </summary>
	public byte bCurrentState; //현재 상태 (Tournament_Option_Type)
	public uint dwRemainOrPassedTime; //TournamentOption_Type : eTO_BLIND_RUNNING(지나가 시간) 혹은 eTO_WAIT_REBUYADDON(남은시간)
	public byte bMaxLevel; //최대레벨
	public long lRequireRebuyMoney; //Rebuy에 필요한 금액
	public long lRebuyChips; //Rebuy시 얻는 칩
	public long lRequireAddonMoney; //Addon에 필요한 금액
	public long lAddonChips; //Addon시 얻는 칩

	public override int ReadContent(byte[] buff, int index)
	{
		bCurrentState = buff[index]; index++;
		dwRemainOrPassedTime = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
		bMaxLevel = buff[index]; index++;
		// The rebuy and addon costs are sent as 4-byte values and scaled by 1000 on read; a wire
		// value of 25 becomes 25000. The chip counts are not scaled.
		lRequireRebuyMoney = BitConverter.ToUInt32(buff, index) * 1000L; index += sizeof(uint);
		// Chip counts are read as unsigned 4-byte values into longs, so they never come out
		// negative.
		lRebuyChips = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
		lRequireAddonMoney = BitConverter.ToUInt32(buff, index) * 1000L; index += sizeof(uint);
		lAddonChips = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
		// The layout is 1 + 4 + 1 + 4×4 bytes, so the returned offset is 22 past the start.
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 514, MPSC_OH_ANTE_INFO_TAG
 * 앤테 정보
\* ................................................................................ */
public class MPSC_OH_AnteInfo : HS_PK_HEADER
{
	public uint[] dwFlags = new uint[6]; //앤테 부과 플러그
	public long[] n64Ante = new long[6]; //앤테 부과 금액
	public long[] n64Account = new long[6]; //계산 된 앤테 금액

	/// <summary>
	/// Six seats: 6 four-byte flags, then 6 eight-byte antes, then 6 eight-byte totals, 120 bytes
	/// in all.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		for (int i = 0; i < 6; i++)
		{
			dwFlags[i] = BitConverter.ToUInt32(buff, index);
			index += sizeof(uint);
		}

		for (int i = 0; i < 6; i++)
		{
			n64Ante[i] = BitConverter.ToInt64(buff, index);
			index += sizeof(long);
		}

		for (int i = 0; i < 6; i++)
		{
			n64Account[i] = BitConverter.ToInt64(buff, index);
			index += sizeof(long);
		}

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
