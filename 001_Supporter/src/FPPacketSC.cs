/*
 * Decodes the SC-family table packets and encodes the few that travel the other way. CreateHeader
 * turns an (HWord, LWord) pair into a blank packet object. For a received packet, the caller
 * passes the body bytes and a start offset to ReadContent. ReadContent reads fields in a fixed
 * order, each scalar through buff[index] or BitConverter in host byte order, and returns the
 * offset just past what it consumed. Packets meant for sending append their fields to an ArrayList
 * in WriteContent instead. Most repeated fields are fixed arrays of five, read as whole blocks,
 * and nested records parse themselves through their own ReadContents.
 */
using System;
using System.Collections;

public class FPPacketSC
{ //Server to Client
	/// <summary>
	/// Family id matched against HWord; the tags below only select a class when paired with this
	/// value.
	/// </summary>
	public const int  HPD_SC = 4100;

	//MSG
	public const int MPSC_SC_TABLE_INFO2_TAG = 256; //테이블 정보(recovery 시 전송)
	public const int MPSC_SC_TABLE_OPTION_TAG = 257; //테이블 옵션 정보
	public const int MPBT_SC_CHECKOPTION_INFO_TAG = 258; //옵션 설정정보
	public const int MPSC_SC_ANTE_INFO_TAG = 272; //앤티 정보
	public const int MPSC_SC_PCARD3_INFO_TAG = 273; //3장 카드정보
	public const int MPSC_SC_CHOICE_3GU_START_TAG = 277; //버리기 시작
	public const int MPCS_SC_CHOICE_3GU_REQ_TAG = 278; //버리기 요청(Observer)
	public const int MPSC_SC_CHOICE_3GU_RES_TAG = 279; //버리기 응답
	public const int MPSC_SC_CHOICE_3GU_INFO_TAG = 280; //버리기 정보
	public const int MPSC_SC_PCARD1_INFO_TAG = 288; //1장 카드정보
	public const int MPSC_SC_PCARD_INFO_TAG = 289; //카드정보
	public const int MPSC_SC_CARDHAND_INFO_TAG = 290; //패정보
	public const int MPSC_SC_SELECT_REQ_TAG = 304; //선택 요청
	public const int MPCS_SC_SELECT_RES_TAG = 305; //선택 응답(Observer)
	public const int MPSC_SC_SELECT_INFO_TAG = 306; //선택 정보
	public const int MPSC_SC_CHOICE_7GU_START_TAG = 321; //버리기7구 시작
	public const int MPCS_SC_CHOICE_7GU_REQ_TAG = 322; //버리기7구 요청
	public const int MPSC_SC_CHOICE_7GU_RES_TAG = 323; //버리기7구 응답
	public const int MPSC_SC_CHOICE_7GU_INFO_TAG = 324; //버리기7구 정보
	public const int MPSC_SC_SHOW_REQ_TAG = 336; //SHow요청(Observer)
	public const int MPCS_SC_SHOW_RES_TAG = 337; //SHow응답
	public const int MPSC_SC_SHOW_INFO_TAG = 338; //SHow정보
	public const int MPSC_SC_MUCKCARD_INFO_TAG = 339; //카드뭍기 정보(Observer)
	public const int MPSC_SC_RETURNCHIP_INFO_TAG = 340; //칩반환 정보
	public const int MPSC_SC_CHIPTABLE_INFO_TAG = 341; //칩표정보
	public const int MPSC_SC_HANDS_INFO_TAG = 352; //카드정보
	public const int MPSC_SC_POT_INFO_TAG = 353; //승리한 pot정보
	public const int MPSC_SC_RESULT_INFO_TAG = 354; //결과정보
	public const int MPSC_SC_RESULT_USERSINFO_TAG = 355; //결과에 따른 유저정보
	public const int MPSC_SC_WINNERPOS_INFO_TAG = 356; //승리카드정보 Observer

	/// <summary>
	/// Each hit returns a new, empty instance, so no parsed state is shared between packets. An
	/// unknown tag, or any HWord other than HPD_SC, falls through to null, and callers must test
	/// for that before parsing.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord, int Length)
	{
		if(HWord == HPD_SC)
		{
			switch ((int)LWord)
			{
				case MPSC_SC_TABLE_INFO2_TAG: return new MPSC_SC_TableInfo2();
				case MPSC_SC_TABLE_OPTION_TAG: return new MPSC_SC_TableOption();
				case MPBT_SC_CHECKOPTION_INFO_TAG: return new MPBT_SC_CheckOptionInfo();
				case MPSC_SC_ANTE_INFO_TAG: return new MPSC_SC_AnteInfo();
				case MPSC_SC_PCARD3_INFO_TAG: return new MPSC_SC_PCard3Info();
				case MPSC_SC_CHOICE_3GU_START_TAG: return new MPSC_SC_Choice3GuStart();
				case MPCS_SC_CHOICE_3GU_REQ_TAG: return new MPCS_SC_Choice3GuReq();
				case MPSC_SC_CHOICE_3GU_RES_TAG: return new MPSC_SC_Choice3GuRes();
				case MPSC_SC_CHOICE_3GU_INFO_TAG: return new MPSC_SC_Choice3GuInfo();
				case MPSC_SC_PCARD1_INFO_TAG: return new MPSC_SC_PCard1Info();
				case MPSC_SC_PCARD_INFO_TAG: return new MPSC_SC_PCardInfo();
				case MPSC_SC_CARDHAND_INFO_TAG: return new MPSC_SC_CardHandInfo();
				case MPSC_SC_SELECT_REQ_TAG: return new MPSC_SC_SelectReq();
				case MPCS_SC_SELECT_RES_TAG: return new MPCS_SC_SelectRes();
				case MPSC_SC_SELECT_INFO_TAG: return new MPSC_SC_SelectInfo();
				case MPSC_SC_CHOICE_7GU_START_TAG: return new MPSC_SC_Choice7GuStart();
				case MPCS_SC_CHOICE_7GU_REQ_TAG: return new MPCS_SC_Choice7GuReq();
				case MPSC_SC_CHOICE_7GU_RES_TAG: return new MPSC_SC_Choice7GuRes();
				case MPSC_SC_CHOICE_7GU_INFO_TAG: return new MPSC_SC_Choice7GuInfo();
				case MPSC_SC_SHOW_REQ_TAG: return new MPSC_SC_ShowReq();
				case MPCS_SC_SHOW_RES_TAG: return new MPCS_SC_ShowRes();
				case MPSC_SC_SHOW_INFO_TAG: return new MPSC_SC_ShowInfo();
				case MPSC_SC_MUCKCARD_INFO_TAG: return new MPSC_SC_MuckCardInfo();
				case MPSC_SC_RETURNCHIP_INFO_TAG: return new MPSC_SC_ReturnChipInfo();
				case MPSC_SC_CHIPTABLE_INFO_TAG: return new MPSC_SC_ChipTableInfo();
				case MPSC_SC_HANDS_INFO_TAG: return new MPSC_SC_HandsInfo();
				case MPSC_SC_POT_INFO_TAG: return new MPSC_SC_PotInfo();
				case MPSC_SC_RESULT_INFO_TAG: return new MPSC_SC_ResultInfo();
				case MPSC_SC_RESULT_USERSINFO_TAG: return new MPCS_SC_ResultUsersInfo();
				case MPSC_SC_WINNERPOS_INFO_TAG: return new MPSC_SC_WinnerposInfo();
			}
		}
		return null;
	}
};
/* ................................................................................
 * MSG                           Content
 * 257, MPSC_SC_TABLE_OPTION_TAG
 * 테이블 옵션 정보
\* ................................................................................ */
public class MPSC_SC_TableOption : HS_PK_HEADER
{
	public byte bMaxPlayer; //m_InitData.nVCnt;
	public byte bGameType;//m_InitData.nGameType;
	public byte bOptionType;//m_InitData.nOptionType;
	public long n64SeedMoney;
	public long n64TableMoney;
	public byte bSelectTime; //초기화정보
	public byte bLockTime;
	public byte bChoice3GuTime;
	public byte bChoice7GuTime;

	/// <summary>
	/// Fixed 23-byte body: three single bytes, two 8-byte signed amounts (16), then four one-byte
	/// timers; the method returns index + 23.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bMaxPlayer = buff[index]; index++;
		bGameType = buff[index]; index++;
		bOptionType = buff[index]; index++;
		// Both money fields are full signed 64-bit values read straight from the buffer, with no
		// scaling applied.
		n64SeedMoney = BitConverter.ToInt64(buff, index); index += sizeof(long);
		n64TableMoney = BitConverter.ToInt64(buff, index); index += sizeof(long);
		bSelectTime = buff[index]; index++;
		bLockTime = buff[index]; index++;
		bChoice3GuTime = buff[index]; index++;
		bChoice7GuTime = buff[index]; index++;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 258, MPBT_SC_CHECKOPTION_INFO_TAG
 * 옵션 설정 정보
\* ................................................................................ */
public class MPBT_SC_CheckOptionInfo : HS_PK_HEADER
{
	/// <summary>
	/// The members carry explicit numbers, so their wire value does not depend on declaration
	/// order; reordering or inserting members leaves 2 and 3 intact.
	/// </summary>
	public enum Type //CO_TYPE
	{
		eCI_SITOUTNEXTHAND = 2, //다음게임에 참여하지 않음	 #Client to Server#
		eCI_STANDUPNEXTHAND = 3, //다음게임시 자리 떠나기 #Client to Server#
	}

	public byte bType;
	public byte bCheck;
	public sbyte cSeat;

	/// <summary>
	/// Stamps the family and tag ids so that a hand-built instance can be written without the
	/// caller setting them.
	/// </summary>
	public MPBT_SC_CheckOptionInfo()
	{
		HWord = FPPacketSC.HPD_SC;
		LWord = FPPacketSC.MPBT_SC_CHECKOPTION_INFO_TAG;
	}

	/// <summary>
	/// Read and write are symmetric: the same 3 bytes in the same order, so a packet written by
	/// WriteContent parses back to the same field values.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bType = buff[index]; index++;
		bCheck = buff[index]; index++;
		// The raw byte is reinterpreted as signed, so 0xFF reads as -1. The write side casts back
		// the other way, turning -1 into 255 again.
		cSeat = (sbyte)buff[index]; index++;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(bType);
		buffer.Add(bCheck);
		buffer.Add((byte)cSeat);
	}
};
/* ................................................................................
 * MSG                           Content
 * 272, MPSC_SC_ANTE_INFO_TAG
 * 앤젆 정보
 * 
 * uint dwFlags                 : Ante의 종류 (앤티,토너앤티,올인앤티)
 * long n64Ante                 : 지불한 앤티 금액
 * long n64Account              : 계산후 앤티 금액
\* ................................................................................ */
public class MPSC_SC_AnteInfo : HS_PK_HEADER
{
	public byte bType; //EA_TYPE
	public uint[] dwFlags = new uint[5]; //앤티
	public long[] n64Ante = new long[5];
	public long[] n64Account = new long[5];

	/// <summary>
	/// The body is 1 + 5×4 + 5×8 + 5×8 = 101 bytes. The three arrays come as separate blocks, not
	/// interleaved per entry, so all five flags precede any ante amount, and entry i of each array
	/// is found by position within its own block.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bType = buff[index]; index++;
		for (int i = 0; i < 5; i++)
		{
			dwFlags[i] = BitConverter.ToUInt32(buff, index);
			index += sizeof(uint);
		}

		for (int i = 0; i < 5; i++)
		{
			n64Ante[i] = BitConverter.ToInt64(buff, index);
			index += sizeof(long);
		}

		for (int i = 0; i < 5; i++)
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
/* ................................................................................
 * MSG                           Content
 *  273, MPSC_SC_PCard3Info
 *  3장 카드정보
 *
 *  byte bType                   : 배분종류정보 (EA_TYPE)
 *  byte bCount                  : 카드수
\* ................................................................................ */
public class MPSC_SC_PCard3Info : HS_PK_HEADER
{
	public byte bType;
	public byte bCount;
	/// <summary>
	/// Filled row by row while parsing: the first four card bytes after the count go to row 0, the
	/// next four to row 1, and so on.
	/// </summary>
	public byte[,] bCard = new byte[5, 4]; //패중 카드

	/// <summary>
	/// All 20 card bytes are read regardless of bCount, so the body is always 2 + 5×4 = 22 bytes,
	/// and bCount does not change any offset.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bType = buff[index]; index++;
		bCount = buff[index]; index++;
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				bCard[i, j] = buff[index]; index++;
			}
		}
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 288, MPSC_SC_PCARD1_INFO_TAG
 * 1장의 카드 배분정보
\* ................................................................................ */
public class MPSC_SC_PCard1Info : HS_PK_HEADER
{
	public byte bType; //PCARD1_TYPE
	public byte bCardPos;
	public byte[] bCard = new byte[5]; //새로 나눠줄 카드

	/// <summary>
	/// Always 7 bytes: type, card position, then five card bytes.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bType = buff[index]; index++;
		bCardPos = buff[index]; index++; //카드 위치 (0-4)무엇인지
		for (int i = 0; i < 5; i++)
		{
			bCard[i] = buff[index]; index++;
		}
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 *  MSG                           Content
 *  289, MPSC_SC_PCARD_INFO_TAG
 *  카드정보
\* ................................................................................ */
public class MPSC_SC_PCardInfo : HS_PK_HEADER
{
	public sbyte cSeat;
	/// <summary>
	/// Created once along with the packet and refilled in place by each call to ReadContent.
	/// </summary>
	public DRATATIA_SC_PCARD rPCard = new DRATATIA_SC_PCARD(); //카드정보
	public byte bBtnFlag; //전달할 게임 버튼 flag, 현재는 SHOW BTN for 라운드 5만 사용

	/// <summary>
	/// The nested card record decides its own length. bBtnFlag is read at whatever offset that
	/// record's ReadContents returns, so any change in the record's layout moves this byte as well.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		cSeat = (sbyte)buff[index]; index++;
		index = rPCard.ReadContents(buff, index);
		bBtnFlag = buff[index]; index++;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 277, MPSC_SC_CHOICE_3GU_START_TAG
 * 버리기 시작
\* ................................................................................ */
public class MPSC_SC_Choice3GuStart : HS_PK_HEADER
{
	public uint dwTableActionID;
	public ushort wTime;
	public uint dwSeatFlags;

	/// <summary>
	/// 10 bytes: a 4-byte action id, a 2-byte unsigned time, then a 4-byte flags word.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		dwTableActionID = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
		wTime = BitConverter.ToUInt16(buff, index); index += sizeof(ushort);
		dwSeatFlags = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 278, MPCS_SC_CHOICE_3GU_REQ_TAG
 * 버리기 요청(Observer)
\* ................................................................................ */
public class MPCS_SC_Choice3GuReq : HS_PK_HEADER
{
	public uint dwTableActionID;
	public byte bType;
	public byte bChoiceCardPos;

	/// <summary>
	/// Sets the family and choice-request tag so the object is ready to be written as soon as its
	/// fields are filled in.
	/// </summary>
	public MPCS_SC_Choice3GuReq()
	{
		HWord = FPPacketSC.HPD_SC;
		LWord = FPPacketSC.MPCS_SC_CHOICE_3GU_REQ_TAG;
	}

	/// <summary>
	/// Used for sending: it consumes nothing and hands back the same offset.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	/// <summary>
	/// Appends 6 bytes: the action id as 4 host-order bytes, then the type byte and the
	/// card-position byte.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
		buffer.Add(bType);
		buffer.Add(bChoiceCardPos);
	}
};
/* ................................................................................
 * MSG                           Content
 *  279, MPSC_SC_CHOICE_3GU_RES_TAG
 *  버리기 응답
 *  
 *  byte  bType                 : CH3G_TYPE
\* ................................................................................ */
public class MPSC_SC_Choice3GuRes : HS_PK_HEADER
{
	public byte bType; //CH3G_TYPE
	public sbyte cSeat;
	public byte[] bCard = new byte[3]; //해당카드

	/// <summary>
	/// 5 bytes: type, signed seat, then exactly three card bytes.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bType = buff[index]; index++;
		cSeat = (sbyte)buff[index]; index++;
		for (int i = 0; i < 3; i++)
		{
			bCard[i] = buff[index]; index++;
		}
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 280, MPSC_SC_CHOICE_3GU_INFO_TAG
 * 버리기 정보
 * 
 * 카드를 받아온 유저들에 대한 정보
\* ................................................................................ */
public class MPSC_SC_Choice3GuInfo : HS_PK_HEADER
{
	public byte bType;
	public byte[] bCardPos = new byte[5];
	public byte[] bCard = new byte[5];

	/// <summary>
	/// 11 bytes. All five positions are read before all five cards, so bCardPos[i] and bCard[i]
	/// describe the same entry even though they sit five bytes apart in the buffer.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bType = buff[index]; index++;
		for (int i = 0; i < 5; i++)
		{
			bCardPos[i] = buff[index]; index++;
		}
		for (int i = 0; i < 5; i++)
		{
			bCard[i] = buff[index]; index++;
		}
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 290, MPSC_SC_CARDHAND_INFO_TAG
 * 패정보
\* ................................................................................ */
public class MPSC_SC_CardHandInfo : HS_PK_HEADER
{
	public sbyte cSeat;
	public DRATATIA_SC_CARDHAND rCardHand = new DRATATIA_SC_CARDHAND(); //카드조합

	/// <summary>
	/// One signed seat byte, then a nested hand record whose own ReadContents returns the final
	/// offset.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		cSeat = (sbyte)buff[index]; index++;
		index = rCardHand.ReadContents(buff, index);
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 *  304, MPSC_SC_SELECT_REQ_TAG
 *  선택 요청
 *  
 *  byte bType                  : SELECT_TYPE
 *  byte bSeat                  : 자리
 *  long n64Account             : 가진돈
 *  uint dwTableActionID        : U->A->S, ActionID
\* ................................................................................ */
public class MPSC_SC_SelectReq : HS_PK_HEADER
{
	public byte bType; //SELECT_TYPE
	public sbyte cSeat; //자리
	public long n64Account; //가진돈
	public DRATATIA_SC_SELECT rSelect = new DRATATIA_SC_SELECT(); //SELECT 구조체
	public uint dwTableActionID; //U->A->S, ActionID

	/// <summary>
	/// A fixed 10 bytes (type, seat, 8-byte account), then the nested select record of its own
	/// length, then the 4-byte action id. A size change in that record shifts where the action id
	/// is read.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bType = buff[index]; index++;
		cSeat = (sbyte)buff[index]; index++;
		n64Account = BitConverter.ToInt64(buff, index); index += sizeof(long);
		index = rSelect.ReadContents(buff, index);
		dwTableActionID = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 305, MPCS_SC_SELECT_RES_TAG
 * 선택 응답(Observer)
 * 
 * uint dwBtnFlags               : C->S, 체크한 버튼
\* ................................................................................ */
public class MPCS_SC_SelectRes : HS_PK_HEADER
{
	public byte bType; //C->S, SELECT_TYPE
	public uint dwBtnFlags;//C->S, 체크한 버튼
	public long n64Bet;
	public uint dwTableActionID; //U->A->S, 만약 서버가 업데이트 되지 않았다면 Client로부터 받은 액션 ID

	/// <summary>
	/// Prepares the object as an outgoing select response, with the family and tag already set.
	/// </summary>
	public MPCS_SC_SelectRes()
	{
		HWord = FPPacketSC.HPD_SC;
		LWord = FPPacketSC.MPCS_SC_SELECT_RES_TAG;
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	/// <summary>
	/// Writes 17 bytes, 1 + 4 + 8 + 4, in declaration order. For example, a bet of 500 becomes
	/// eight bytes beginning 0xF4,0x01 on a little-endian host.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(bType);
		buffer.AddRange(BitConverter.GetBytes(dwBtnFlags));
		buffer.AddRange(BitConverter.GetBytes(n64Bet));
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
	}
};
/* ................................................................................
 * MSG                           Content
 * 306, MPSC_SC_SELECT_INFO_TAG
 * 선택 정보
 * 
 * 각 라운드별 버튼정보
\* ................................................................................ */
public class MPSC_SC_SelectInfo : HS_PK_HEADER
{
	/// <summary>
	/// Numbered 0 through 4 explicitly. These are distinct values, not bit flags, so they cannot be
	/// combined.
	/// </summary>
	public enum Type //SELECT_TYPE
	{
		eSELECT_BY_USER = 0, //유저
		eSELECT_BY_CLOSE_REQUEST = 1, //CloseRequest에 의한 강제선택
        eSELECT_BY_KICKOUT = 2, //Kickout에 의한 강제선택(White label에서는 지원하지 않으므로 기본값은 sitout이다.)
        eSELECT_BY_TIMEOUT = 3, //시간 초과에 의한 강제선택(White label에서는 지원하지 않으므로 기본값은 sitout이다.)
        eSELECT_BY_SITOUT = 4, //자리 비움에 의한 강제 선택
	}

	public byte bActionType;
	public sbyte cSeat;
	public long n64Account;
	public uint dwBtnFlags; //체크한 버튼
	public long n64Bet;
	public long n64TopStakes;

	/// <summary>
	/// Fixed 30-byte body: 1 + 1 + 8 + 4 + 8 + 8, in the order the fields are declared.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bActionType = buff[index]; index++;
		cSeat = (sbyte)buff[index]; index++;
		n64Account = BitConverter.ToInt64(buff, index); index += sizeof(long);
		dwBtnFlags = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
		n64Bet = BitConverter.ToInt64(buff, index); index += sizeof(long);
		n64TopStakes = BitConverter.ToInt64(buff, index); index += sizeof(long);
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 321, MPSC_SC_CHOICE_7GU_START_TAG
 * 버리기7구 시작
\* ................................................................................ */
public class MPSC_SC_Choice7GuStart : HS_PK_HEADER
{
	public uint dwTableActionID;
	public ushort wTime;
	public byte bBtnFlags;
	public uint dwSeatFlags;

	/// <summary>
	/// 11 bytes. A one-byte button flag sits between the time and the seat flags, which makes this
	/// layout one byte longer than the 3-card start packet.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		dwTableActionID = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
		wTime = BitConverter.ToUInt16(buff, index); index += sizeof(ushort);
		// Steps by exactly one byte, the same as index++.
		bBtnFlags = buff[index]; index += sizeof(byte);
		dwSeatFlags = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 322, MPCS_SC_CHOICE_7GU_REQ_TAG
 * 버리기7구 요청
\* ................................................................................ */
public class MPCS_SC_Choice7GuReq : HS_PK_HEADER
{
	public uint dwTableActionID;
	public byte bTimeout;
	public byte bBtnFlag;

	/// <summary>
	/// Stamps the family and the 7-card request tag for sending.
	/// </summary>
	public MPCS_SC_Choice7GuReq()
	{
		HWord = FPPacketSC.HPD_SC;
		LWord = FPPacketSC.MPCS_SC_CHOICE_7GU_REQ_TAG;
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	/// <summary>
	/// Appends 6 bytes: the 4-byte action id, then the timeout byte and the button-flag byte.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
		buffer.Add(bTimeout);
		buffer.Add(bBtnFlag);
	}
};
/* ................................................................................
 * MSG                           Content
 *  323, MPSC_SC_CHOICE_7GU_RES_TAG
 *  버리기7구 응답
\* ................................................................................ */
public class MPSC_SC_Choice7GuRes : HS_PK_HEADER
{
	public sbyte cSeat;
	public byte bBtnFlag;

	/// <summary>
	/// 2 bytes: signed seat, then the button flag.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		cSeat = (sbyte)buff[index]; index++;
		bBtnFlag = buff[index]; index++;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 *  324, MPSC_SC_CHOICE_7GU_INFO_TAG
 *  버리기7구 정보
 *  
 *  byte bType                  : CH7G_TYPE
 *  byte[] bBtnFlag             : 만약 버리기 종류가 RESET이라면 BtnFlag를 가지고있다.
\* ................................................................................ */
public class MPSC_SC_Choice7GuInfo : HS_PK_HEADER
{
	public byte bType; //CH7G_TYPE
	public byte[] bBtnFlag = new byte[5];

	/// <summary>
	/// 6 bytes: the type byte, then five flag bytes read in order into bBtnFlag[0..4].
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bType = buff[index]; index++;
		for (int i = 0; i < 5; i++)
		{
			bBtnFlag[i] = buff[index]; index++;
		}
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 336, MPSC_SC_SHOW_REQ_TAG
 * Show 요청(Observer)
\* ................................................................................ */
public class MPSC_SC_ShowReq : HS_PK_HEADER
{
	public sbyte cSeat;
	public uint dwBtnFlags;

	public MPSC_SC_ShowReq()
	{
		HWord = FPPacketSC.HPD_SC;
		LWord = FPPacketSC.MPCS_SC_SHOW_RES_TAG;
	}

	/// <summary>
	/// 5 bytes: a signed seat byte, then a 4-byte flags word in host byte order.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		cSeat = (sbyte)buff[index]; index++;
		dwBtnFlags = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 337, MPCS_SC_SHOW_RES_TAG
 * Show 응답
\* ................................................................................ */
public class MPCS_SC_ShowRes : HS_PK_HEADER
{
	public uint dwStageNo;
	public uint dwBtnFlags;

	/// <summary>
	/// Sets the family and show-response tag so the packet can be written directly.
	/// </summary>
	public MPCS_SC_ShowRes()
	{
		HWord = FPPacketSC.HPD_SC;
		LWord = FPPacketSC.MPCS_SC_SHOW_RES_TAG;
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	/// <summary>
	/// Writes 8 bytes: the stage number, then the button flags, each as 4 host-order bytes.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(dwStageNo));
		buffer.AddRange(BitConverter.GetBytes(dwBtnFlags));
	}
};
/* ................................................................................
 * MSG                           Content
 * 338, MPSC_SC_SHOW_INFO_TAG
 * Show 정보
\* ................................................................................ */
public class MPSC_SC_ShowInfo : HS_PK_HEADER
{
	public sbyte cSeat;
	public uint dwBtnFlags;

	/// <summary>
	/// Same 5-byte layout as the show request: signed seat, then the 4-byte flags.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		cSeat = (sbyte)buff[index]; index++;
		dwBtnFlags = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 339, MPSC_SC_MUCKCARD_INFO_TAG
 * 카드 뭍기 정보(Observer)
\* ................................................................................ */
public class MPSC_SC_MuckCardInfo : HS_PK_HEADER
{
	/// <summary>
	/// The slots start out null and are only populated by ReadContent, so reading them before a
	/// parse yields null.
	/// </summary>
	public DRATATIA_SC_PCARD[] rPCardInfo = new DRATATIA_SC_PCARD[5]; //Muck된 기록

	public override int ReadContent(byte[] buff, int index)
	{
		// Five records back to back. Each new record starts parsing at the offset the previous one
		// returned.
		for (int i = 0; i < 5; i++)
		{
			rPCardInfo[i] = new DRATATIA_SC_PCARD();
			index = rPCardInfo[i].ReadContents(buff, index);
		}
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 340, MPSC_SC_RETURCHIP_INFO_TAG
 * 칩반환 정보
\* ................................................................................ */
public class MPSC_SC_ReturnChipInfo : HS_PK_HEADER
{
	public sbyte cSeat;
	public long n64Chips;
	public long n64Account;

	/// <summary>
	/// 17 bytes: a signed seat, then two 8-byte signed amounts.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		cSeat = (sbyte)buff[index]; index++;
		n64Chips = BitConverter.ToInt64(buff, index); index += sizeof(long);
		n64Account = BitConverter.ToInt64(buff, index); index += sizeof(long);
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 341, MPSC_SC_CHIPTABLE_INFO_TAG
 * 칩표정보
\* ................................................................................ */
public class MPSC_SC_ChipTableInfo : HS_PK_HEADER
{
	public byte bPotCount; //생성된 팟수
	public long[] n64CurPot = new long[5]; //0번은 메인팟
	public long[] n64PBet = new long[5]; //0번은 나의 베팅금액

	/// <summary>
	/// 81 bytes, 1 + 40 + 40. All five pot and bet entries are read even when bPotCount is smaller,
	/// so entries past the count hold whatever bytes the sender put there.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bPotCount = buff[index]; index++;
		for (int i = 0; i < 5; i++)
		{
			n64CurPot[i] = BitConverter.ToInt64(buff, index); index += sizeof(long);
		}
		for (int i = 0; i < 5; i++)
		{
			n64PBet[i] = BitConverter.ToInt64(buff, index); index += sizeof(long);
		}
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 352, MPSC_SC_HANDS_INFO_TAG
 * 카드정보
 * (MPAC_DP_HANDS_INFO_TAG를 대신함)
\* ................................................................................ */
public class MPSC_SC_HandsInfo : HS_PK_HEADER
{
	public DRATATIA_SC_CARDHAND[] rCardHand = new DRATATIA_SC_CARDHAND[5];

	/// <summary>
	/// Builds five fresh hand records on every read, replacing any from an earlier parse, and
	/// chains the offset through each one.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		for (int i = 0; i < 5; i++)
		{
			rCardHand[i] = new DRATATIA_SC_CARDHAND();
			index = rCardHand[i].ReadContents(buff, index);
		}
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 353, MPSC_SC_POT_INFO_TAG
 * 승리한 pot정보
\* ................................................................................ */
public class MPSC_SC_PotInfo : HS_PK_HEADER
{
	public byte bPotIndex;
	public long n64PotMoney;
	public long[] n64ReturnHi = new long[5]; //승자

	/// <summary>
	/// 49 bytes: pot index, 8-byte pot amount, then five 8-byte amounts.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bPotIndex = buff[index]; index++;
		n64PotMoney = BitConverter.ToInt64(buff, index); index += sizeof(long);
		for (int i = 0; i < 5; i++)
		{
			n64ReturnHi[i] = BitConverter.ToInt64(buff, index); index += sizeof(long);
		}
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 354, MPSC_SC_RESULT_INFO_TAG
 * 결과정보
\* ................................................................................ */
public class MPSC_SC_ResultInfo : HS_PK_HEADER
{
	public long[] n64Account = new long[5]; //가질수있는 금액
	public long[] n64IncomeAccount = new long[5]; //이득금액 (현재금액-배팅금액)
	public byte[] bWinType = new byte[5];

	/// <summary>
	/// 85 bytes: five 8-byte totals, then five 8-byte income values, then five one-byte win types,
	/// each read as a separate block.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		for (int i = 0; i < 5; i++)
		{
			n64Account[i] = BitConverter.ToInt64(buff, index); index += sizeof(long);
		}
		for (int i = 0; i < 5; i++)
		{
			n64IncomeAccount[i] = BitConverter.ToInt64(buff, index); index += sizeof(long);
		}
		for (int i = 0; i < 5; i++)
		{
			bWinType[i] = buff[index]; index++;
		}
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 355, MPSC_SC_RESULT_USERSINFO_TAG
 * 결과정보
 * 
 * byte bChangedLevel          : 레벨변경유무
 * byte bChangedRingWinningRate: 승률
 * long n64LevelUpBonusMoney   : 레벨 업 보너스
 * long n64AchievementBonusMoney: 유저 role의 달성보상금액
 * long n64AchievementBonusFP  : 유저 role의 달성보상 FP
\* ................................................................................ */
public class MPCS_SC_ResultUsersInfo : HS_PK_HEADER
{
	public byte[] bChangedLevel = new byte[5];
	public byte[] bRingWinningRate = new byte[5];
	public long n64LevelUpBonusMoney;
	public long n64AchievementBonusMoney;
	public long n64AchievementBonusFP;

	/// <summary>
	/// 34 bytes: two 5-byte arrays, then three 8-byte amounts.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		for (int i = 0; i < 5; i++)
		{
			bChangedLevel[i] = buff[index]; index++;
		}
		for (int i = 0; i < 5; i++)
		{
			bRingWinningRate[i] = buff[index]; index++;
		}
		n64LevelUpBonusMoney = BitConverter.ToInt64(buff, index); index += sizeof(long);
		n64AchievementBonusMoney = BitConverter.ToInt64(buff, index); index += sizeof(long);
		n64AchievementBonusFP = BitConverter.ToInt64(buff, index); index += sizeof(long);
		return index;
	}

	/// <summary>
	/// Mirrors ReadContent byte for byte (5 + 5 + 24 = 34). Each array byte goes into the list as
	/// its own element, so a write followed by a read returns the same values.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(bChangedLevel);
		buffer.AddRange(bRingWinningRate);
		buffer.AddRange(BitConverter.GetBytes(n64LevelUpBonusMoney));
		buffer.AddRange(BitConverter.GetBytes(n64AchievementBonusMoney));
		buffer.AddRange(BitConverter.GetBytes(n64AchievementBonusFP));
	}
};
/* ................................................................................
 * MSG                           Content
 * 256, MPSC_SC_TABLE_INFO2_TAG  
 * 테이블 정보(recovery시 전송)
 * 
 * uint dwTableNo               : 테이블 번호
 * uint dwStageNo               : 스트레지 번호
 * sbyte cSeat                  : 자리(자리에 앉아있지 않아도 -1)
 * byte bTime                   : 남은시간(초)
 * uint dwTableState            : 테이블상태
 * sbyte cDealerSeat            : 딜러자리(없을시 : -1)
 * sbyte cCurrentSeat           : 턴일때 자리(없을시 : -1)
 * byte bWaitList               : 대기중인사람(지금 사용되지 않음)
\* ................................................................................ */
public class MPSC_SC_TableInfo2 : HS_PK_HEADER
{
	public uint dwTableNo;
	public uint dwStageNo;
	public sbyte cSeat;
	public byte bTime;
	public uint dwTableState;
	public sbyte cDealerSeat;
	public sbyte cCurrentSeat;
	/// <summary>
	/// Read immediately after cCurrentSeat and before bWaitList, so it takes a byte position in the
	/// fixed header.
	/// </summary>
	public byte bCurrentSeatLock;
	public byte bWaitList;
	public MS_SeatData2[] rSeatData = new MS_SeatData2[5]; //유저정보
	public DRATATIA_SC_PCARD[] rPCard = new DRATATIA_SC_PCARD[5]; //카드정보
	public long[] n64CurPot = new long[5]; //현재 형성된 팟금액
	public long[] n64PBet = new long[5]; //베팅된 금액
	public byte[] bChoiceStatus = new byte[5]; //버리기 상태
	public byte[] bChoice7Gu = new byte[5]; //버리기7구상태

	/// <summary>
	/// An 18-byte fixed header (4+4+1+1+4+1+1+1+1), then five seat records and five card records of
	/// their own lengths, then 90 bytes of pots, bets and the two status arrays. The nested record
	/// lengths decide every offset that follows them.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		dwTableNo = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
		dwStageNo = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
		cSeat = (sbyte)buff[index]; index++;
		bTime = buff[index]; index++;
		dwTableState = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
		cDealerSeat = (sbyte)buff[index]; index++;
		cCurrentSeat = (sbyte)buff[index]; index++;
		bCurrentSeatLock = buff[index]; index++;
		bWaitList = buff[index]; index++;
		for (int i = 0; i < 5; i++)
		{
			// Allocating a new record for each slot means reparsing the same instance leaves no
			// stale nested data behind.
			rSeatData[i] = new MS_SeatData2();
			index = rSeatData[i].ReadContents(buff, index);
		}
		for (int i = 0; i < 5; i++)
		{
			rPCard[i] = new DRATATIA_SC_PCARD();
			index = rPCard[i].ReadContents(buff, index);
		}
		for (int i = 0; i < 5; i++)
		{
			n64CurPot[i] = BitConverter.ToInt64(buff, index); index += sizeof(long);
		}
		for (int i = 0; i < 5; i++)
		{
			n64PBet[i] = BitConverter.ToInt64(buff, index); index += sizeof(long);
		}
		for (int i = 0; i < 5; i++)
		{
			bChoiceStatus[i] = buff[index]; index++;
		}
		for (int i = 0; i < 5; i++)
		{
			bChoice7Gu[i] = buff[index]; index++;
		}
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
/* ................................................................................
 * MSG                           Content
 * 356, MPSC_SC_WINNERPOS_INFO_TAG
 * 승리카드정보 Observer
\* ................................................................................ */
public class MPSC_SC_WinnerposInfo : HS_PK_HEADER
{
	public DRATATIA_SC_WINNERPOS[] rWinnerPos = new DRATATIA_SC_WINNERPOS[5];

	/// <summary>
	/// Five winner-position records are created and parsed in sequence, and the offset after the
	/// fifth one is returned.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		for (int i = 0; i < 5; i++)
		{
			rWinnerPos[i] = new DRATATIA_SC_WINNERPOS();
			index = rWinnerPos[i].ReadContents(buff, index);
		}
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
