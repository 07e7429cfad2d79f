/*
 * Decodes and encodes further fixed-layout messages for seating and seat state, stage end, time
 * bank use, quests, user profiles, status, rankings, presents, dealer tips, disconnect and the
 * monthly arena daily ranking. Each type either reads its fields in order from a byte buffer at a
 * given offset and returns the offset just past them, or appends its fields to an ArrayList. Types
 * that only encode leave ReadContent returning the offset unchanged, and types that only decode
 * leave WriteContent empty. Multi-byte values go through BitConverter in the platform's byte
 * order, and nested records are read through their own readers so the offset keeps moving forward.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MPSC_SeatDown : HS_PK_HEADER {
	public sbyte	cSeat;
	public MS_SeatData		rSeatData	= new MS_SeatData();

	/// <summary>
	/// A signed seat byte, then a seat record whose reader decides how many bytes follow.
	/// MPSC_SeatDown2 has the same shape with an MS_SeatData2 record.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		cSeat	= (sbyte)buff[index];	index++;

		index	= rSeatData.ReadContents(buff, index);
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_SeatDown2 : HS_PK_HEADER {
	public sbyte	cSeat;
	public MS_SeatData2		rSeatData	= new MS_SeatData2();

	public override int ReadContent(byte[] buff, int index) {
		cSeat	= (sbyte)buff[index];	index++;

		index	= rSeatData.ReadContents(buff, index);
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_SeatInfo : HS_PK_HEADER {
	public sbyte	cSeat;
	public uint	dwSeatState;

	/// <summary>
	/// 5 bytes: the seat, then a 4-byte state word.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		cSeat		= (sbyte)buff[index];	index++;
		dwSeatState	= BitConverter.ToUInt32(buff, index);	index	= index + 4;

		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPCS_StageEndRes : HS_PK_HEADER {
	public uint	dwStageNo;				// 해당 스테이지정보는 무시하는데 사용

	public override int ReadContent(byte[] buff, int index) {
		dwStageNo	= BitConverter.ToUInt32(buff, index);		index = index + 4;

		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
		// Writes only the 4-byte stage number, the same field that ReadContent reads back.
		buffer.AddRange(BitConverter.GetBytes(dwStageNo));
	}
}
public class MPSC_StageClear : HS_PK_HEADER {
	/// <summary>
	/// Carries no body, so reading consumes no bytes.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_TimeBankUseReq : HS_PK_HEADER {
	public byte		bTime;
	public byte		bReserved;

	/// <summary>
	/// Two single bytes, 2 in all.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		bTime					= buff[index];		index++;
		bReserved				= buff[index];		index++;

		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPCS_TimeBankUseRes : HS_PK_HEADER {
	public byte		bReserved;				// 적용되는 스테이지
	public uint		dwActionId;				// 증가값

	public override int ReadContent(byte[] buff, int index) {

		return	index;
	}
	/// <summary>
	/// Sends 5 bytes: one byte, then a 4-byte id. MPCS_TimeBankStart below writes the identical
	/// layout.
	/// </summary>
	public override void WriteContent(ArrayList buffer) {
		buffer.Add(bReserved);
		buffer.AddRange(BitConverter.GetBytes(dwActionId));
	}
}
public class MPSC_TimeBankUseInfo : HS_PK_HEADER {
	public byte		bTime;
	public sbyte		cSeat;
	public byte		bReserved;

	/// <summary>
	/// 3 bytes: time, signed seat, then the reserved byte.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		bTime					= buff[index];		index++;
		cSeat					= (sbyte)buff[index];		index++;
		bReserved				= buff[index];		index++;
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPCS_TimeBankStart : HS_PK_HEADER {
	public byte		bReserved;				// 적용되는 스테이지
	public uint		dwActionId;				// 증가값

	public override int ReadContent(byte[] buff, int index) {

		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
		buffer.Add(bReserved);
		buffer.AddRange(BitConverter.GetBytes(dwActionId));
	}
}
public class MPCS_TimeBankEnd : HS_PK_HEADER {
	public byte		bRemainTime;
	public byte		bReserved;

	public override int ReadContent(byte[] buff, int index) {
		return	index;
	}
	/// <summary>
	/// Sends 2 bytes, with the remaining time first.
	/// </summary>
	public override void WriteContent(ArrayList buffer) {
		buffer.Add(bRemainTime);
		buffer.Add(bReserved);
	}
}
public class MPSC_QuestUpdateInfo : HS_PK_HEADER {
	public MS_Quest	rQuest;

	/// <summary>
	/// Replaces rQuest with a new record on every read, so a reference kept from an earlier read is
	/// not updated. The result is whatever offset the record's reader returns.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		rQuest		= new MS_Quest();
		return	rQuest.ReadContents(buff, index);
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPCS_UserProfileReq : HS_PK_HEADER {
	public int	nUserNo;

	public override int ReadContent(byte[] buff, int index) {
		return	index;
	}
	/// <summary>
	/// Sends the 4-byte user number as the whole body.
	/// </summary>
	public override void WriteContent(ArrayList buffer) {
		buffer.AddRange(BitConverter.GetBytes(nUserNo));
	}
}
public class MPSC_UserProfileRes : HS_PK_HEADER {
	public int		nTotalHands;			// 총 핸드 수
	public long	n64MaxGainMoney;		// 하나의 핸드에서 얻은 최대 금액
	public int		nTotalWins;				// 총 이긴 횟수
	public byte		bHoldemWinRate;			// 홀덤게임 승률
	public byte		bOmahaWinRate;			// 오마하게임 승률
	public int		nTournamentPrizeCount;	// 토너먼트 우승횟수
	public long	n64TournamentMaxPrize;	// 토너먼트 최대 우승금액
	public int		nSitngoPrizeCount;		// 싯엔고 우승횟수
	public long	n64SitngoMaxPrize;		// 싯엔고 최대 우승금액
	public byte		bTotalRaiseRate;		// raise실행한 비율
	public byte		bTotalCallRate;			// call실행한 비율
	public byte		bTotalFoldRate;			// fold실행한 비율
	public byte		bTotalCheckRate;		// check실행한 비율

	/// <summary>
	/// 46 bytes in this order: hand count (4), max gain (8), win count (4), two rate bytes,
	/// tournament count (4) and prize (8), Sitngo count (4) and prize (8), then four rate bytes.
	/// The reads here fix the wire order, so reordering the field declarations is harmless but
	/// reordering these reads is not.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		nTotalHands			= BitConverter.ToInt32(buff, index);	index = index + 4;
		n64MaxGainMoney		= BitConverter.ToInt64(buff, index);	index = index + 8;
		nTotalWins			= BitConverter.ToInt32(buff, index);	index = index + 4;
		bHoldemWinRate		= buff[index];							index++;
		bOmahaWinRate		= buff[index];							index++;
		nTournamentPrizeCount	= BitConverter.ToInt32(buff, index);	index = index + 4;
		n64TournamentMaxPrize	= BitConverter.ToInt64(buff, index);	index = index + 8;
		nSitngoPrizeCount	= BitConverter.ToInt32(buff, index);	index = index + 4;
		n64SitngoMaxPrize	= BitConverter.ToInt64(buff, index);	index = index + 8;
		bTotalRaiseRate		= buff[index];							index++;
		bTotalCallRate		= buff[index];							index++;
		bTotalFoldRate		= buff[index];							index++;
		bTotalCheckRate		= buff[index];							index++;
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_StatusInfo : HS_PK_HEADER {
	/// <summary>
	/// bType holds one of these values as a raw byte, so compare it by casting.
	/// </summary>
	public enum eEffect {
		eSI_ALL_IN	= 1,
		eSI_RUN_IT_TWICE	= 2,
	}

	public byte	bType;
	public long	n64Data;

	public override int ReadContent(byte[] buff, int index) {
		// 9 bytes: the type byte, then an 8-byte value.
		bType	= buff[index];	index++;
		n64Data	= BitConverter.ToInt64(buff, index);	index = index + 8;

		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_RankingInfo : HS_PK_HEADER {
	public byte		bReserved;				// 내 활성유저 순위 있으면 1의 비트가 On
	public int		nRankingNo;				// 순위
	public long	n64WinPoint;			// 승리포인트

	public override int ReadContent(byte[] buff, int index) {
		// 13 bytes: a status byte, a 4-byte rank, then 8-byte points.
		bReserved		= buff[index];		index++;
		nRankingNo		= BitConverter.ToInt32(buff, index);	index = index + 4;
		n64WinPoint		= BitConverter.ToInt64(buff, index);	index = index + 8;
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_LeagueRankingInfo : HS_PK_HEADER {
	public byte	bRankingStatus;			// 내 활성유저 순위 있으면 1의 비트가 On
	public byte	bRankGrade;				// 활성유저등급
	public int		nRankingNo;				// 순위
	public long	n64WinPoint;			// 승리포인트

	public override int ReadContent(byte[] buff, int index) {
		// 14 bytes: the layout of MPSC_RankingInfo with a grade byte inserted after the status
		// byte.
		bRankingStatus	= buff[index];		index++;
		bRankGrade		= buff[index];		index++;
		nRankingNo		= BitConverter.ToInt32(buff, index);	index = index + 4;
		n64WinPoint		= BitConverter.ToInt64(buff, index);	index = index + 8;
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPCS_PresentSendReq : HS_PK_HEADER {
	public sbyte		cFromSeat;					// 선물을 보낸 사람의 좌석
	public sbyte		cToSeat;					// 선물한 사람의 좌석
	public int		nPresentCode;				// 선물코드

	public override int ReadContent(byte[] buff, int index) {
		return	index;
	}
	/// <summary>
	/// Sends 6 bytes: the two seats as single bytes, cast so that a negative seat goes out as its
	/// two's-complement byte, then the 4-byte present code.
	/// </summary>
	public override void WriteContent(ArrayList buffer) {
		buffer.Add(	(byte)cFromSeat );
		buffer.Add(	(byte)cToSeat );
		buffer.AddRange( BitConverter.GetBytes(nPresentCode));
	}
}
public class MPSC_PresentSendRes : HS_PK_HEADER {
	public sbyte		cFromSeat;					// 선물을 보낸 사람의 좌석
	public sbyte		cToSeat;					// 선물한 사람의 좌석
	public int		nPresentCode;				// 선물코드

	public override int ReadContent(byte[] buff, int index) {
		// Reads the same 6-byte layout that MPCS_PresentSendReq writes.
		cFromSeat			= (sbyte)buff[index];		index++;
		cToSeat				= (sbyte)buff[index];		index++;
		nPresentCode		= BitConverter.ToInt32(buff, index);		index = index + 4;
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPCS_DealerTipReq : HS_PK_HEADER {
	public override int ReadContent(byte[] buff, int index) {
		return	0;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_DealerTipRes : HS_PK_HEADER {
	public sbyte	cSeat;

	public override int ReadContent(byte[] buff, int index) {
		cSeat	= (sbyte)buff[index];		index++;
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPCS_DisconnectReq : HS_PK_HEADER {
	/// <summary>
	/// Stamps the identifiers from the FPPacket play group. The request then goes out with no body,
	/// since WriteContent appends nothing.
	/// </summary>
	public MPCS_DisconnectReq() {
		HWord	= FPPacket.HPD_PLAY;
		LWord	= FPPacket.MPCS_DISCONNECT_REQ_TAG;
	}
	public override int ReadContent(byte[] buff, int index) {
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPCS_MonthlyArenaDailyRankingReq : HS_PK_HEADER {
	public MPCS_MonthlyArenaDailyRankingReq() {
		HWord	= FPPacket.HPD_PLAY;
		LWord	= FPPacket.MPCS_MONTHLY_ARENA_DAILY_RANKING_REQ_TAG;
	}
	public override int ReadContent(byte[] buff, int index) {
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MS_DailyRankingInfo : HS_PK_HEADER {
	public int		nRanking;
	public string	osNickName			= "";
	public int		nUserNo;
	public long	n64WinPoint;
	public long	n64WinPrize;

	/// <summary>
	/// 57 bytes per entry. On the wire the user number comes before the nickname, unlike the field
	/// declaration order, and the nickname always takes a fixed 33-byte slot decoded by
	/// ReadASCIIArray.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		nRanking	= BitConverter.ToInt32(buff, index);		index = index + 4;
		nUserNo		= BitConverter.ToInt32(buff, index);		index = index + 4;

		osNickName	= HS_PK_HEADER.ReadASCIIArray(buff, index, 33);		index = index + 33;

		n64WinPoint	= BitConverter.ToInt64(buff, index);		index = index + 8;
		n64WinPrize	= BitConverter.ToInt64(buff, index);		index = index + 8;

		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_MonthlyArenaDailyRankingRes : HS_PK_HEADER {
	public const int	eMAX_DAILY_RANKING	= 20;

	public int		nTotalDailyCount;
	public int		nMyDailyRanking;
	public long	n64MyDailyWinPoint;
	public MS_DailyRankingInfo[]		rRankingInfo;

	public override int ReadContent(byte[] buff, int index) {
		nTotalDailyCount	= BitConverter.ToInt32(buff, index);		index = index + 4;
		nMyDailyRanking		= BitConverter.ToInt32(buff, index);		index = index + 4;
		n64MyDailyWinPoint	= BitConverter.ToInt64(buff, index);		index = index + 8;

		// Always reads exactly eMAX_DAILY_RANKING entries regardless of nTotalDailyCount, so the
		// body is 16 + 20 x 57 = 1156 bytes. Each entry goes through the ReadContent of
		// MS_DailyRankingInfo, which returns the next offset.
		rRankingInfo		= new MS_DailyRankingInfo[eMAX_DAILY_RANKING];
		for(int i=0; i<eMAX_DAILY_RANKING; i++) {
			rRankingInfo[i]		= new MS_DailyRankingInfo();
			index				= rRankingInfo[i].ReadContent(buff, index);
		}
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_MonthlyArenaDailyPrizeInfo : HS_PK_HEADER {
	public int		nRankingNo;
	public long	n64WinPoint;
	public long	n64TotalPrize;

	public override int ReadContent(byte[] buff, int index) {
		// 20 bytes: a 4-byte rank, then points and total prize at 8 bytes each.
		nRankingNo		= BitConverter.ToInt32(buff, index);	index = index + 4;
		n64WinPoint		= BitConverter.ToInt64(buff, index);	index = index + 8;
		n64TotalPrize	= BitConverter.ToInt64(buff, index);	index = index + 8;
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
