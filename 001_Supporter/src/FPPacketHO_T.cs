/*
 * Maps ids in the 0x3065 group to a tournament option packet and an ante packet, and decodes both
 * from a buffer. CreateHeader returns null for any other HWord or an unlisted LWord. Both classes
 * only read: their WriteContent appends nothing.
 */
using System;

class FPPacketHO_T {
	public const int HPD_THO			= 0x3065;
	
	public const int MPSC_HO_TOURNAMENT_OPTION_TAG   	= 0x0201;
	public const int MPSC_HO_ANTE_INFO_TAG 				= 0x0202;
	public static HS_PK_HEADER CreateHeader( int HWord, int LWord, int Length) {
		if( HWord == HPD_THO) {
			switch(LWord) {
			case MPSC_HO_TOURNAMENT_OPTION_TAG:		return new MPSC_HO_TournamentOption();
			case MPSC_HO_ANTE_INFO_TAG:	 			return new MPSC_HO_AnteInfo();
			}
		}
		return null;
	}
}

/// <summary>
/// Uses a fixed 28-byte layout: a state byte, a UInt32 time, a level byte, four UInt32 money and
/// chip values, a re-entry byte, and five reserved bytes.
/// </summary>
public class MPSC_HO_TournamentOption : HS_PK_HEADER {
	public byte		bCurrentState; // 0 : TS_RUNNING , 1 : TS_BREAKTIME
	public uint		dwRemainOrPassedTime; // TS_RUNNING : 다음레벨이 되는 시간,TS_BREAKTIME : 시작한지 몇초가 지났는지 
	public byte		bMaxLevel;
	public long		lRequireRebuyMoney; // 빠잉하는 금액
	public long		lRebuyChips; 		// 칩
	public long		lRequireAddonMoney; // 애드온 금액
	public long		lAddonChips; 		// 애드온 칩수 
	public byte		bReEntryCount;
	public string	reserved;

	public override int ReadContent(byte[] buff, int index) {
		bCurrentState		= buff[index];	index++;
		dwRemainOrPassedTime= BitConverter.ToUInt32(buff, index);	index += 4;
		bMaxLevel			= buff[index];	index++;
		// The uint is widened to long before the multiply, so the product is 64-bit and values above
		// uint.MaxValue / 1000 do not wrap.
		lRequireRebuyMoney	= (long)BitConverter.ToUInt32(buff,index)*1000;	index+=4;
		lRebuyChips			= BitConverter.ToUInt32(buff, index);	index += 4;
		// The add-on money is multiplied by 1000 after widening, in the same way as the rebuy
		// money, so a raw 25 becomes 25000. lRebuyChips and lAddonChips are only widened from
		// UInt32 and are never scaled.
		lRequireAddonMoney	= (long)BitConverter.ToUInt32(buff,index)*1000;	index+=4;
		lAddonChips			= BitConverter.ToUInt32(buff, index);	index += 4;
		bReEntryCount		= buff[index];	index++;
		// The index advances by 5 regardless of the string ReadASCIIArray returns, so the returned
		// index always ends 28 bytes after the start.
		reserved			= ReadASCIIArray(buff, index, 5);	index += 5;
		return index;
	}
	
	public override void WriteContent( System.Collections.ArrayList buffer ) {
	}
}

/// <summary>
/// Has the same 180-byte layout as MPSC_HO_AnteInfo_R in the 0x2001 group, but is reached through
/// tag 0x0202 in this group.
/// </summary>
public class MPSC_HO_AnteInfo : HS_PK_HEADER  {
	public uint[] dwFlags = new uint[9];
	public long[] n64Ante= new long[9];
	public long[] n64Account= new long[9];
	
	public override int ReadContent( byte[] buff, int index )  { 
		for( int i = 0 ; i < 9 ; i++ ) {
			dwFlags[i] = BitConverter.ToUInt32(buff,index);
			index += 4;
		}
		for( int i = 0 ; i < 9 ; i++ ) {
			n64Ante[i] = BitConverter.ToInt64( buff, index );
			index += 8;
		}
		for( int i = 0 ; i < 9 ; i++ ) {
			n64Account[i] = BitConverter.ToInt64(buff, index);
			index += 8;
		}
		return index;
	}
	
	public override void WriteContent( System.Collections.ArrayList buffer )  {
	}
}
