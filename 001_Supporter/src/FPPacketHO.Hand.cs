/*
 * Decodes and encodes the fixed-layout binary messages of the HPD_HO packet group. CreateHeader
 * takes the two header words of an incoming packet and returns an empty message object for the
 * matching tag, or null for any other group or tag. The caller then fills that object through
 * ReadContent, which reads fields in a fixed order from a byte buffer starting at an offset and
 * returns the offset just past the last byte it consumed. Nested card, hand, blind and select
 * records are read the same way through their own ReadContents, so every step threads the running
 * offset forward. Messages sent the other way append their fields in the same order to an
 * ArrayList in WriteContent, and some stamp their own HWord and LWord in the constructor.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FPPacketHO
{
	/// <summary>
	/// Group word shared by every tag below; CreateHeader only looks at LWord when HWord equals
	/// this value.
	/// </summary>
	public const int	HPD_HO	= 0x1001;
	public const int	MPSC_HO_TABLE_OPTION_TAG	= 0x0101;
	public const int	MPBT_HO_CHECKOPTION_INFO_TAG	= 0x0102;
	public const int	MPSC_HO_DEALTCARD_INFO_TAG	= 0x0110;
	public const int	MPSC_HO_BCARD3_INFO_TAG	= 0x0111;
	public const int	MPSC_HO_BCARD1_INFO_TAG	= 0x0112;
	public const int	MPSC_HO_PCARD_INFO_TAG	= 0x0113;
	public const int	MPSC_HO_CARDHAND_INFO_TAG	= 0x0114;
	public const int	MPSC_HO_BLIND_INFO_TAG	= 0x0116;
	public const int	MPSC_HO_SELECT_REQ_TAG	= 0x0117;
	public const int	MPCS_HO_SELECT_RES_TAG	= 0x0118;
	public const int	MPSC_HO_SELECT_INFO_TAG	= 0x0119;
	public const int	MPSC_HO_SPEEDBTN_INFO_TAG	= 0x0150;
	public const int	MPSC_HO_SHOW_REQ_TAG	= 0x0120;
	public const int	MPCS_HO_SHOW_RES_TAG	= 0x0121;
	public const int	MPSC_HO_SHOW_INFO_TAG	= 0x0122;
	public const int	MPSC_HO_MUCKCARD_INFO_TAG	= 0x0123;
	public const int	MPCS_HO_SELECT_SHOW_RES_TAG	= 0x0124;
	public const int	MPSC_HO_SELECT_SHOW_PCARD_INFO_TAG	= 0x0125;
	public const int	MPSC_HO_RETURNCHIP_INFO_TAG	= 0x0130;
	public const int	MPSC_HO_CHIPTABLE_INFO_TAG	= 0x0131;
	public const int	MPSC_HO_HANDS_INFO_TAG	= 0x0133;
	public const int	MPSC_HO_POT_INFO_TAG	= 0x0134;
	public const int	MPSC_HO_RESULT_INFO_TAG	= 0x0135;
	public const int	MPSC_HO_RESULT_USERSINFO_TAG	= 0x0136;
	public const int	MPSC_HO_TABLE_INFO2_TAG	= 0x0140;
	public const int	MPSC_HO_WINNERPOS_INFO_TAG	= 0x0141;
	public const int	MPSC_HO_WINNING_RATE_INFO_TAG	= 0x0143;

	/// <summary>
	/// Maps a header word pair to a fresh, unfilled message instance and does not use Length. For
	/// example HWord 0x1001 with LWord 0x0118 yields an MPCS_HO_SelectRes, and any HWord other than
	/// HPD_HO goes straight to the null return.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord, int Length)
	{
		if(HWord == HPD_HO) {
			switch(LWord) {
			case MPSC_HO_TABLE_OPTION_TAG :
				return new MPSC_HO_TableOption ();
			case MPBT_HO_CHECKOPTION_INFO_TAG :
				return new MPBT_HO_CheckOptionInfo ();
			case MPSC_HO_DEALTCARD_INFO_TAG :
				return new MPSC_HO_DealtCardInfo ();
			case MPSC_HO_BCARD3_INFO_TAG :
				return new MPSC_HO_BCard3Info ();
			case MPSC_HO_BCARD1_INFO_TAG :
				return new MPSC_HO_BCard1Info ();
			case MPSC_HO_PCARD_INFO_TAG :
				return new MPSC_HO_PCardInfo ();
			case MPSC_HO_CARDHAND_INFO_TAG :
				return new MPSC_HO_CardHandInfo ();
			case MPSC_HO_BLIND_INFO_TAG :
				return new MPSC_HO_BlindInfo ();
			case MPSC_HO_SELECT_REQ_TAG :
				return new MPSC_HO_SelectReq ();
			case MPCS_HO_SELECT_RES_TAG :
				return new MPCS_HO_SelectRes ();
			case MPSC_HO_SELECT_INFO_TAG :
				return new MPSC_HO_SelectInfo ();
			case MPSC_HO_SPEEDBTN_INFO_TAG :
				return new MPSC_HO_SpeedBtnInfo ();
			case MPSC_HO_SHOW_REQ_TAG :
				return new MPSC_HO_ShowReq ();
			case MPCS_HO_SHOW_RES_TAG :
				return new MPCS_HO_ShowRes ();
			case MPSC_HO_SHOW_INFO_TAG :
				return new MPSC_HO_ShowInfo ();
			case MPSC_HO_MUCKCARD_INFO_TAG :
				return new MPSC_HO_MuckCardInfo ();
			case MPSC_HO_SELECT_SHOW_PCARD_INFO_TAG :
				return new MPSC_HO_SelectShowPCardInfo ();
			case MPSC_HO_RETURNCHIP_INFO_TAG :
				return new MPSC_HO_ReturnChipInfo ();
			case MPSC_HO_CHIPTABLE_INFO_TAG :
				return new MPSC_HO_ChipTableInfo ();
			case MPSC_HO_HANDS_INFO_TAG :
				return new MPSC_HO_HandsInfo ();
			case MPSC_HO_POT_INFO_TAG :
				return new MPSC_HO_PotInfo ();
			case MPSC_HO_RESULT_INFO_TAG :
				return new MPSC_HO_ResultInfo ();
			case MPSC_HO_RESULT_USERSINFO_TAG :
				return new MPCS_HO_ResultUsersInfo ();
			case MPSC_HO_TABLE_INFO2_TAG :
				return new MPSC_HO_TableInfo2 ();
			case MPSC_HO_WINNERPOS_INFO_TAG :
				return new MPSC_HO_WinnerposInfo ();
			case MPSC_HO_WINNING_RATE_INFO_TAG :
				return new MPSC_HO_WinningRateInfo ();
			}
		}
		// Reached for a different packet group or a tag with no case above, so callers must handle
		// a null result.
		return null;
	}
}
public class MPSC_HO_TableOption : HS_PK_HEADER {
	public byte		bMaxPlayer;				//! Fixed
	public byte		bGameType;				//! Fixed
	public byte		bOptionType;			//! Fixed, Blind가 Progressive인지 Hyper인지
	public long	n64SBlind;				//  small blind * 100
	public long	n64BBlind;				//  big blind * 100
	public byte		bSelectTime;			//! Fixed, Select Time
	public byte		bLockTime;				//  해당 시간만큼 테이블진입을 막음

	/// <summary>
	/// Reads 21 bytes: three single-byte settings, the two blinds as 8-byte integers in
	/// BitConverter's platform byte order, then the two timing bytes.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		bMaxPlayer		= buff[index];		index++;
		bGameType		= buff[index];		index++;
		bOptionType		= buff[index];		index++;

		n64SBlind		= BitConverter.ToInt64(buff, index);		index = index + 8;
		n64BBlind		= BitConverter.ToInt64(buff, index);		index = index + 8;

		bSelectTime		= buff[index];		index++;
		bLockTime		= buff[index];		index++;

		return	index;
	}
	/// <summary>
	/// Writes nothing, so this message is only decoded here.
	/// </summary>
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPBT_HO_CheckOptionInfo : HS_PK_HEADER {
	public enum Type 
	{
		eCI_WAITFORBB		=	0,
		eCI_SITOUTNEXTBLIND	=	1,
		eCI_SITOUTNEXTHAND	=	2,
		eCI_STANDUPNEXTHAND	=	3,
	}
	public byte bType;
	public byte bCheck;
	public sbyte cSeat;

	/// <summary>
	/// Stamps the group and tag so an instance built locally for sending carries the same
	/// identifiers that CreateHeader maps back to this type.
	/// </summary>
	public MPBT_HO_CheckOptionInfo() {
		HWord	= FPPacketHO.HPD_HO;
		LWord	= FPPacketHO.MPBT_HO_CHECKOPTION_INFO_TAG;
	}

	public override int ReadContent(byte[] buff, int index) {
		bType	= buff[index];		index++;
		bCheck	= buff[index];		index++;
		// The seat arrives as a raw byte and is reinterpreted as signed, so a byte of 0xFF reads
		// as -1.
		cSeat	= (sbyte)buff[index];		index++;
		return	index;
	}
	/// <summary>
	/// Writes the same three bytes in the order ReadContent reads them, casting the signed seat
	/// back to a byte so -1 goes out as 0xFF.
	/// </summary>
	public override void WriteContent(ArrayList buffer) {
		buffer.Add( (byte)bType );
		buffer.Add( (byte)bCheck );
		buffer.Add( (byte)cSeat );
	}
}
public class MPSC_HO_DealtCardInfo : HS_PK_HEADER {

	public DRATATIA_HO_PCARD[]	rPCard		= new DRATATIA_HO_PCARD[9];

	/// <summary>
	/// Reads nine card records back to back. Each one is newly allocated and moves the offset on by
	/// however many bytes its ReadContents consumes, so the total size follows that record's
	/// layout.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		for(int i=0; i<9; i++) {
			rPCard[i]		= new DRATATIA_HO_PCARD();
			index			= rPCard[i].ReadContents(buff, index);
		}
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_HO_BCard3Info : HS_PK_HEADER {
	public byte []		bCard			= new byte[3];

	/// <summary>
	/// Three consecutive card bytes, 3 bytes in all.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		for(int i=0; i<3; i++) {
			bCard[i]		= buff[index];		index++;
		}
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_HO_BCard1Info : HS_PK_HEADER {
	public byte	bCardIndex;
	public byte	bCard;

	/// <summary>
	/// Two bytes, with the position byte first and the card byte second.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		bCardIndex		= buff[index];		index++;
		bCard			= buff[index];		index++;
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_HO_PCardInfo : HS_PK_HEADER {
	public sbyte		cSeat;
	public DRATATIA_HO_PCARD		rPCard		= new DRATATIA_HO_PCARD();

	/// <summary>
	/// One signed seat byte followed by one card record. MPSC_HO_SelectShowPCardInfo below uses the
	/// identical layout.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		cSeat		= (sbyte)buff[index];		index++;

		index		= rPCard.ReadContents(buff, index);
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_HO_SelectShowPCardInfo : HS_PK_HEADER {
	public sbyte		cSeat;
	public DRATATIA_HO_PCARD		rPCard		= new DRATATIA_HO_PCARD();

	public override int ReadContent(byte[] buff, int index) {
		cSeat		= (sbyte)buff[index];		index++;

		index		= rPCard.ReadContents(buff, index);
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_HO_CardHandInfo : HS_PK_HEADER {
	public sbyte		cSeat;
	public DRATATIA_HO_CARDHAND		rCardHand		= new DRATATIA_HO_CARDHAND();

	public override int ReadContent(byte[] buff, int index) {
		cSeat		= (sbyte)buff[index];		index++;

		// The hand record starts right after the seat byte, and its reader returns the offset past
		// its own bytes.
		index		= rCardHand.ReadContents(buff, index);
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_HO_BlindInfo : HS_PK_HEADER {
	public sbyte		cSeat;
	public long	n64Account;						// 유저 현재 머니
	public DRATATIA_HO_BLIND	rBlind		= new DRATATIA_HO_BLIND();
	public long	n64TopStakes;					// 유저가 테이블에 추가 가능한 최대금액

	/// <summary>
	/// Layout is seat (1 byte), account (8), a blind record of its own length, then top stakes (8).
	/// The record sits between the two longs, so its read has to stay in that position.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		cSeat		= (sbyte)buff[index];		index++;
		n64Account	= BitConverter.ToInt64(buff, index);		index = index + 8;
		index		= rBlind.ReadContents(buff, index);
		n64TopStakes	= BitConverter.ToInt64(buff, index);		index = index + 8;
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_HO_SelectReq : HS_PK_HEADER {
	public sbyte		cSeat;
	public long	n64Account;				// Selection과 선택자의 Sync를 맞추기 위해 유저 account 삽입
	public DRATATIA_HO_SELECT		rSelect		= new DRATATIA_HO_SELECT();
	public uint		dwTableActionID;			// TableActionID와 다르면 무시

	/// <summary>
	/// Reads seat, the 8-byte account, the selection record, then a 4-byte unsigned action id. The
	/// offset passes through the record's reader in the middle.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		cSeat		= (sbyte)buff[index];		index++;
		n64Account	= BitConverter.ToInt64(buff, index);		index = index + 8;

		index		= rSelect.ReadContents(buff, index);
		dwTableActionID		= BitConverter.ToUInt32(buff, index);		index = index + 4;

		return	index;
	}
	/// <summary>
	/// Mirrors ReadContent field for field, so a packet written here decodes with the same layout.
	/// </summary>
	public override void WriteContent(ArrayList buffer) {
		buffer.Add( cSeat );
		buffer.AddRange( BitConverter.GetBytes(n64Account));

		rSelect.WriteContents(buffer);

		buffer.AddRange( BitConverter.GetBytes(dwTableActionID ));
	}
}
public class MPCS_HO_SelectRes : HS_PK_HEADER {
	public uint		dwBtnFlags;				// Fixed, Button 선택 명령
	public long	n64Bet;					// Fixed, 선택한 명령에 대한 배팅값
	public uint		dwTableActionID;			// TableActionID와 다르면 무시

	public MPCS_HO_SelectRes() {
		HWord	= FPPacketHO.HPD_HO;
		LWord	= FPPacketHO.MPCS_HO_SELECT_RES_TAG;
	}
	/// <summary>
	/// 16 bytes: 4-byte button flags, 8-byte bet, 4-byte action id. This is the same order in which
	/// WriteContent emits them.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		dwBtnFlags		= BitConverter.ToUInt32(buff, index);		index = index + 4;
		n64Bet		= BitConverter.ToInt64(buff, index);		index = index + 8;
		dwTableActionID		= BitConverter.ToUInt32(buff, index);		index = index + 4;

		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
		buffer.AddRange( BitConverter.GetBytes(dwBtnFlags));
		buffer.AddRange( BitConverter.GetBytes(n64Bet));
		buffer.AddRange( BitConverter.GetBytes(dwTableActionID ));
	}
}
public class MPSC_HO_SelectInfo : HS_PK_HEADER {
	/// <summary>
	/// bActionType holds one of these values as a raw byte, so compare it by casting.
	/// </summary>
	public enum Type {
		eSELECT_BY_USER		= 0,
		eSELECT_BY_CLOSE_REQUEST	= 1,
		eSELECT_BY_KICKOUT	= 2,
		eSELECT_BY_TIMEOUT	= 3,
		eSELECT_BY_SITOUT	= 4,
	}
	public byte		bActionType;			// 해당 선택이 유저요청이지 Timeout등에 의한 자동선택인지 구분 HO_SelectInfo.eSELECT_BY_USER
	public sbyte		cSeat;
	public long	n64Account;				// 선택한 유저의 Account
	public uint		dwBtnFlags;				// Fixed, Button 선택 명령
	public long	n64Bet;					// Fixed, 선택한 명령에 대한 배팅값
	public long	n64TopStakes;			// 유저가 테이블에 추가 가능한 최대금액

	/// <summary>
	/// 30 bytes: two single bytes (action type, seat), then account, flags, bet and top stakes at
	/// 8, 4, 8 and 8 bytes.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		bActionType		= buff[index];		index++;
		cSeat		= (sbyte)buff[index];		index++;
		n64Account	= BitConverter.ToInt64(buff, index);		index = index + 8;

		dwBtnFlags		= BitConverter.ToUInt32(buff, index);		index = index + 4;
		n64Bet		= BitConverter.ToInt64(buff, index);		index = index + 8;
		n64TopStakes		= BitConverter.ToInt64(buff, index);		index = index + 8;

		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_HO_SpeedBtnInfo : HS_PK_HEADER {
	public uint[] dwSpeedBtn = new uint[9];

	/// <summary>
	/// Nine 4-byte unsigned flag words, 36 bytes in all.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		for(int i = 0; i < 9; i++) {
			dwSpeedBtn[i]	= BitConverter.ToUInt32(buff, index);		index = index + 4;
		}
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_HO_ShowReq : HS_PK_HEADER {
	public sbyte		cSeat;					// HPS_BS_Select이고 [1]==1인 경우(Raise Cap)이나 [0]==1인 경우(Show Cards)에 대하여 버튼을 On
	public uint		dwBtnFlags;				// Fixed, Button 선택 명령

	/// <summary>
	/// 5 bytes: a signed seat, then 4-byte button flags.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		cSeat		= (sbyte)buff[index];		index++;
		dwBtnFlags		= BitConverter.ToUInt32(buff, index);		index = index + 4;
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPCS_HO_ShowRes : HS_PK_HEADER {
	public uint		dwStageNo;				//  Current Stage
	public uint		dwBtnFlags;				//  Next Stage Button Flags

	public MPCS_HO_ShowRes() {
		HWord	= FPPacketHO.HPD_HO;
		LWord	= FPPacketHO.MPCS_HO_SHOW_RES_TAG;
	}
	/// <summary>
	/// Reads nothing and returns the offset unchanged, so this message is only encoded.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {

		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
		// Sends 8 bytes: the stage number, then the next-stage flags, each 4 bytes.
		buffer.AddRange( BitConverter.GetBytes(dwStageNo));
		buffer.AddRange( BitConverter.GetBytes(dwBtnFlags));
	}
}
public class MPCS_HO_SelectShowRes : HS_PK_HEADER {
	public uint		dwStageNo;				//  Current Stage
	public uint		dwBtnFlags;				//  Next Stage Button Flags
	public byte		bSelPos;				//  Select Position

	public override int ReadContent(byte[] buff, int index) {
		return	index;
	}
	/// <summary>
	/// Sends 9 bytes: the two 4-byte words laid out as in MPCS_HO_ShowRes, followed by one position
	/// byte.
	/// </summary>
	public override void WriteContent(ArrayList buffer) {
		buffer.AddRange( BitConverter.GetBytes(dwStageNo));
		buffer.AddRange( BitConverter.GetBytes(dwBtnFlags));
		buffer.Add( bSelPos);
	}
}
public class MPSC_HO_ShowInfo : HS_PK_HEADER {
	public sbyte		cSeat;					//!< ShowCards 요청을 한 사람, 모두에게 돌아간다.
	public uint		dwBtnFlags;				//  Show 통지 Btn Flags

	/// <summary>
	/// Same 5-byte layout as MPSC_HO_ShowReq.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		cSeat		= (sbyte)buff[index];		index++;
		dwBtnFlags		= BitConverter.ToUInt32(buff, index);		index = index + 4;

		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_HO_MuckCardInfo : HS_PK_HEADER {
	public DRATATIA_HO_PCARD[] rPCardInfo = new DRATATIA_HO_PCARD[9];

	/// <summary>
	/// Nine card records in sequence, read exactly like MPSC_HO_DealtCardInfo.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		for(int i = 0; i < 9; i++) {
			rPCardInfo[i]	= new DRATATIA_HO_PCARD();
			index = rPCardInfo[i].ReadContents(buff, index);
		}
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}

public class MPSC_HO_ReturnChipInfo : HS_PK_HEADER {
	public sbyte	cSeat;
	public long n64Chips;
	public long n64Account;

	/// <summary>
	/// 17 bytes: the seat, then chips and account as 8-byte values.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		cSeat			= (sbyte)buff[index];		index++;
		n64Chips		= BitConverter.ToInt64(buff, index);		index = index + 8;
		n64Account		= BitConverter.ToInt64(buff, index);		index = index + 8;
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_HO_ChipTableInfo : HS_PK_HEADER {
	public byte		bPotCount;				// Pot 갯수
	public long[] n64CurPot = new long[9];
	public long[] n64PBet = new long[9];

	/// <summary>
	/// 145 bytes: the pot count byte, then all nine current-pot values, then all nine bet values.
	/// Both arrays are filled to nine entries regardless of bPotCount, so entries at or past the
	/// count hold whatever the sender put there.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		bPotCount	= buff[index];		index++;
		for(int i=0; i<9; i++) {
			n64CurPot[i]	= BitConverter.ToInt64(buff, index);		index = index + 8;
		}

		for(int i=0; i<9; i++) {
			n64PBet[i]	= BitConverter.ToInt64(buff, index);		index = index + 8;
		}

		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_HO_HandsInfo : HS_PK_HEADER {
	public DRATATIA_HO_CARDHAND[] rCardHand = new DRATATIA_HO_CARDHAND[9];

	public override int ReadContent(byte[] buff, int index) {
		// Nine hand records, each freshly allocated and read in turn from the running offset.
		for(int i = 0; i < 9; i++) {
			rCardHand[i]	= new DRATATIA_HO_CARDHAND();
			index = rCardHand[i].ReadContents(buff, index);
		}
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
public class MPSC_HO_PotInfo : HS_PK_HEADER {
	public byte		bPotIndex;
	public long	n64PotMoney;
	public long[]n64ReturnHi = new long[9];

	/// <summary>
	/// 81 bytes: the pot index byte, the 8-byte pot amount, then nine 8-byte values into
	/// n64ReturnHi.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		bPotIndex		= buff[index];		index++;
		n64PotMoney		= BitConverter.ToInt64(buff, index);		index = index + 8;
		for(int i=0; i<9; i++) {
			n64ReturnHi[i]	= BitConverter.ToInt64(buff, index);		index = index + 8;
		}
		return	index;
	}
	public override void WriteContent(ArrayList buffer) {
	}
}
