/*
 * Defines the packets of the 0x1006 group and the factory that maps their LWord tags to new, empty
 * packet objects; any other HWord or unlisted tag yields null. MPCS_OFC_MakingHandRes,
 * MPCS_OFC_MoveCardReq and their two fantasy counterparts are built locally: their constructors
 * set HWord and LWord, WriteContent serializes them, and ReadContent returns index unchanged. The
 * remaining types are decoded by ReadContent, which reads fields in order from index, passes the
 * running index through the nested card readers, and returns the index just past its data.
 * MPBT_OFC_CheckOptionInfo and MPSC_OFC_TimeInfo both read and write the same layout.
 */
using System.Collections;
using BitConverter = System.BitConverter;

public class FPPacketOFC {
    public const int HPD_OFC = 0x1006;

    public const int MPSC_OFC_TABLE_OPTION_TAG = 0x0101;
    public const int MPBT_OFC_CHECKOPTION_INFO_TAG = 0x0102;
    public const int MPSC_OFC_TIME_INFO_TAG = 0x0103;
    public const int MPSC_OFC_MAKINGHAND_REQ_TAG = 0x0110;
    public const int MPCS_OFC_MAKINGHAND_RES_TAG = 0x0111;
    public const int MPSC_OFC_MAKINGHAND_INFO_TAG = 0x0112;
    public const int MPCS_OFC_MOVECARD_REQ_TAG = 0x0115;
    public const int MPSC_OFC_MOVECARD_RES_TAG = 0x0116;
    public const int MPSC_OFC_MOVECARD_INFO_TAG = 0x0117;
    public const int MPSC_OFC_NORMAL_SHOWCARD_TAG = 0x0118;
    public const int MPSC_OFC_FANTASY_MAKINGHAND_REQ_TAG = 0x0120;
    public const int MPCS_OFC_FANTASY_MAKINGHAND_RES_TAG = 0x0121;
    public const int MPSC_OFC_FANTASY_MAKINGHAND_INFO_TAG = 0x0122;
    public const int MPCS_OFC_FANTASY_MOVECARD_REQ_TAG = 0x0125;
    public const int MPSC_OFC_FANTASY_MOVECARD_RES_TAG = 0x0126;
    public const int MPSC_OFC_FANTASY_SHOWCARD_TAG = 0x0128;
    public const int MPSC_OFC_THROWCARD_INFO_TAG = 0x0129;
    public const int MPSC_OFC_CARDHAND_INFO_TAG = 0x0130;
    public const int MPSC_OFC_RESULT_INFO_TAG = 0x0135;
    public const int MPSC_OFC_RESULT_USERSINFO_TAG = 0x0136;
    public const int MPSC_OFC_RESULT_SUBTOTAL_TAG = 0x0137;
    public const int MPSC_OFC_TABLE_INFO_TAG = 0x0140;
    public const int MPSC_OFC_WINNERPOS_INFO_TAG = 0x0141;


    /// <summary>
    /// Every LWord constant can appear in only one case of this switch. A new packet needs its own
    /// tag and its own case here, or CreateHeader returns null for it.
    /// </summary>
    public static HS_PK_HEADER CreateHeader(int HWord, int LWord, int Length) {
        if (HWord == HPD_OFC) {
            switch (LWord) {
            case MPSC_OFC_TABLE_OPTION_TAG: return new MPSC_OFC_TableOption();
            case MPBT_OFC_CHECKOPTION_INFO_TAG: return new MPBT_OFC_CheckOptionInfo();
            case MPSC_OFC_TIME_INFO_TAG: return new MPSC_OFC_TimeInfo();
            case MPSC_OFC_MAKINGHAND_REQ_TAG: return new MPSC_OFC_MakingHandReq();
            case MPCS_OFC_MAKINGHAND_RES_TAG: return new MPCS_OFC_MakingHandRes();
            case MPSC_OFC_MAKINGHAND_INFO_TAG: return new MPSC_OFC_MakingHandInfo();
            case MPCS_OFC_MOVECARD_REQ_TAG: return new MPCS_OFC_MoveCardReq();
            case MPSC_OFC_MOVECARD_RES_TAG: return new MPSC_OFC_MoveCardRes();
            case MPSC_OFC_MOVECARD_INFO_TAG: return new MPSC_OFC_MoveCardInfo();
            case MPSC_OFC_NORMAL_SHOWCARD_TAG: return new MPSC_OFC_NormalShowCard();
            case MPSC_OFC_FANTASY_MAKINGHAND_REQ_TAG: return new MPSC_OFC_FantasyMakingHandReq();
            case MPCS_OFC_FANTASY_MAKINGHAND_RES_TAG: return new MPCS_OFC_FantasyMakingHandRes();
            case MPSC_OFC_FANTASY_MAKINGHAND_INFO_TAG: return new MPSC_OFC_FantasyMakingHandInfo();
            case MPCS_OFC_FANTASY_MOVECARD_REQ_TAG: return new MPCS_OFC_FantasyMoveCardReq();
            case MPSC_OFC_FANTASY_MOVECARD_RES_TAG: return new MPSC_OFC_FantasyMoveCardRes();
            case MPSC_OFC_FANTASY_SHOWCARD_TAG: return new MPSC_OFC_FantasyShowCard();
            case MPSC_OFC_THROWCARD_INFO_TAG: return new MPSC_OFC_ThrowCardInfo();
            case MPSC_OFC_CARDHAND_INFO_TAG: return new MPSC_OFC_CardHandInfo();
            case MPSC_OFC_RESULT_INFO_TAG: return new MPSC_OFC_ResultInfo();
            case MPSC_OFC_RESULT_USERSINFO_TAG: return new MPSC_OFC_ResultUsersInfo();
            case MPSC_OFC_RESULT_SUBTOTAL_TAG: return new MPSC_OFC_ResultSubTotal();
            case MPSC_OFC_TABLE_INFO_TAG: return new MPSC_OFC_TableInfo();
            case MPSC_OFC_WINNERPOS_INFO_TAG: return new MPSC_OFC_WinnerposInfo();


            }
        }
        return null;
    }
}

// 테이블 옵션
public class MPSC_OFC_TableOption:HS_PK_HEADER {
    /// <summary>
    /// Reads a 22-byte layout: three single bytes, two Int64 money values, a UInt16 time, and a
    /// rebuy byte.
    /// </summary>
    public byte bMaxPlayer;
    public byte bGameType;
    public byte bOptionType;
    public long n64TableMoney;
    public long n64SeedMoney;
    public ushort wSelectTime;
    public byte bRebuyPercent;

    public override int ReadContent(byte[] buff, int index) {
        bMaxPlayer = buff[index]; index++;
        bGameType = buff[index]; index++;
        bOptionType = buff[index]; index++;
        n64TableMoney = BitConverter.ToInt64(buff, index); index += 8;
        n64SeedMoney = BitConverter.ToInt64(buff, index); index += 8;
        wSelectTime = BitConverter.ToUInt16(buff, index); index += 2;
        bRebuyPercent = buff[index]; index++;

        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }
}

// 체크 정보
public class MPBT_OFC_CheckOptionInfo:HS_PK_HEADER
{
    public byte bType;
    public byte bCheck;
    public sbyte cSeat;

    /// <summary>
    /// The members have the explicit values 2 and 3. bType is stored as a raw byte and is not
    /// converted to this enum.
    /// </summary>
    public enum Type {
        eCI_SITOUTNEXTHAND = 2, // 다음판에 쉬겠다.
        eCI_STANDUPNEXTHAND = 3, // 다음판에 탈주하겠다.
    }

    /// <summary>
    /// The constructor sets the group and tag because this packet is also written. ReadContent and
    /// WriteContent share the same three-byte layout.
    /// </summary>
    public MPBT_OFC_CheckOptionInfo() {
        HWord = FPPacketOFC.HPD_OFC;
        LWord = FPPacketOFC.MPBT_OFC_CHECKOPTION_INFO_TAG;
    }

    public override int ReadContent(byte[] buff, int index) {
        bType = buff[index]; index++;
        bCheck = buff[index]; index++;
        cSeat = (sbyte)buff[index]; index++;

        return index;
    }

    public override void WriteContent(ArrayList buffer) {
        buffer.Add( bType );
        buffer.Add( bCheck );
        // The sbyte seat is cast to byte for writing, so seat -1 goes out as 0xFF, and ReadContent
        // turns 0xFF back into -1.
        buffer.Add( (byte) cSeat );
    }
}

// 시간 정보
public class MPSC_OFC_TimeInfo:HS_PK_HEADER
{
    /// <summary>
    /// eTI_HIDE, eTI_NORMAL and eTI_LOCK are numbered 0, 1 and 2. bTimerType holds the raw byte.
    /// </summary>
    public enum eTimeType {
        eTI_HIDE,
        eTI_NORMAL,
        eTI_LOCK,
    }

    public byte		bTimerType;		// 타이머 타입
    public ushort	wTime;			// 설정될 타이머 시간
    public sbyte	cSeat;			// 해당 시트번호

    /// <summary>
    /// Reads four bytes: the type byte, the UInt16 time, and the seat byte. WriteContent emits them
    /// in the same order, so the layout round-trips.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        bTimerType		= buff[index];	index++;
        wTime			= BitConverter.ToUInt16(buff, index); index+=2;
        cSeat			= (sbyte)buff[index];	index++;

        return index;
    }

	public override void WriteContent(ArrayList buffer) {
		buffer.Add( bTimerType );
		buffer.AddRange( BitConverter.GetBytes( wTime ) );
		buffer.Add( (byte)cSeat );
	}
}

// 서버 => 클라 - 행동패 세팅 요청
public class MPSC_OFC_MakingHandReq:HS_PK_HEADER {
	public uint			dwActionId;
	public sbyte		cSeat; // 플레이어 시트번호
	public ushort		wTime; // 세팅시간
	public DRATATIA_OFCHCard	rHCard; // 기본 핸드

	/// <summary>
	/// Reads 7 fixed bytes (UInt32 action id, seat byte, UInt16 time), then a DRATATIA_OFCHCard,
	/// replacing rHCard with a new object on every read.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		dwActionId = BitConverter.ToUInt32( buff, index ); index+=4;
		cSeat = (sbyte) buff[index]; index++;
		wTime = BitConverter.ToUInt16( buff, index ); index+=2;

		rHCard = new DRATATIA_OFCHCard();
		index = rHCard.ReadContents( buff, index );
        return index;
	}

	public override void WriteContent(ArrayList buffer) {
	}
}


// 클라 => 서버 - 행동패 세팅 응답
public class MPCS_OFC_MakingHandRes:HS_PK_HEADER
{
	public uint dwActionId;
	public ushort wRemainTime;
	public DRATATIA_OFCBCard rBCard;

	/// <summary>
	/// The constructor only sets the ids. rBCard is not created here, so it must be assigned before
	/// WriteContent, or that call throws a NullReferenceException.
	/// </summary>
	public MPCS_OFC_MakingHandRes()
	{
		HWord = FPPacketOFC.HPD_OFC;
		LWord = FPPacketOFC.MPCS_OFC_MAKINGHAND_RES_TAG;
	}

	/// <summary>
	/// Consumes no bytes and returns index unchanged.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		// Writes 6 bytes (the UInt32 action id and the UInt16 remaining time) before the board
		// card block that rBCard.WriteContents appends.
		buffer.AddRange(BitConverter.GetBytes(dwActionId));
		buffer.AddRange(BitConverter.GetBytes(wRemainTime));
		rBCard.WriteContents(buffer);
	}

}

// 서버 => 클라 - 행동패 결과 전송
public class MPSC_OFC_MakingHandInfo:HS_PK_HEADER
{
	public sbyte cSeat;
	public ushort wRemainTime;
	public DRATATIA_OFCBCard rBCard;

	/// <summary>
	/// Reads the seat byte and the UInt16 remaining time, 3 bytes in all, then a new
	/// DRATATIA_OFCBCard.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		cSeat = (sbyte) buff[index]; index++;
		wRemainTime = BitConverter.ToUInt16( buff, index ); index+=2;
		rBCard = new DRATATIA_OFCBCard();
		index = rBCard.ReadContents( buff, index );
        return index;
	}

	public override void WriteContent(ArrayList buffer) {
	}
}

// 클라 => 서버 - 카드 이동 모드
public class MPCS_OFC_MoveCardReq:HS_PK_HEADER {
	public uint dwActionId;
	public DRATATIA_OFCHCardPos rHCardPos;

	/// <summary>
	/// As with MPCS_OFC_MakingHandRes, rHCardPos is not created here and must be assigned before
	/// WriteContent.
	/// </summary>
	public MPCS_OFC_MoveCardReq() {
		HWord = FPPacketOFC.HPD_OFC;
		LWord = FPPacketOFC.MPCS_OFC_MOVECARD_REQ_TAG;
	}

	public override int ReadContent(byte[] buff, int index) {
		return index;
	}
	
	public override void WriteContent(ArrayList buffer) {

		// Writes the 4-byte action id first, then the card position record.
		buffer.AddRange(BitConverter.GetBytes(dwActionId));
		rHCardPos.WriteContents(buffer);
	}
}

// 서버 => 클라 - 카드 이동 모드의 결과
public class MPSC_OFC_MoveCardRes : HS_PK_HEADER {
	/// <summary>
	/// The values are numbered 0 (eMC_NOERR) to 4 (eMC_SEATERR). bResult is kept as a raw byte.
	/// </summary>
	public enum eMC_Result {
		eMC_NOERR,
		eMC_IDXERR,
		eMC_CARDERR,
		eMC_ACTIONIDERR,
		eMC_SEATERR,
	};
	
	public DRATATIA_OFCHCardPos	rHCardPos;
	public byte				bResult;

	/// <summary>
	/// The result byte follows the card position record, so its offset depends on how many bytes
	/// DRATATIA_OFCHCardPos.ReadContents consumes.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		rHCardPos = new DRATATIA_OFCHCardPos();
		index = rHCardPos.ReadContents( buff, index );
		bResult = buff[index];	index++;
        return index;
	}
	
	public override void WriteContent(ArrayList buffer) {
	}
}

// 서버 => 클라 - 카드 이동 모드의 정보
public class MPSC_OFC_MoveCardInfo:HS_PK_HEADER {
	public sbyte cSeat;
	public DRATATIA_OFCHCardPos rHCardPos;

	/// <summary>
	/// Reads the seat byte first, then a new card position record.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		cSeat	= (sbyte)buff[index]; index++;
		rHCardPos = new DRATATIA_OFCHCardPos();
		index = rHCardPos.ReadContents( buff, index );
        return index;
	}

    public override void WriteContent(ArrayList buffer) {
    }
}

// 서버 => 클라 - 일반 배틀에서 플레이어 오픈패 알려줌
public class MPSC_OFC_NormalShowCard:HS_PK_HEADER {
	public sbyte		cSeatIdx;
	public DRATATIA_OFCBCard	rBCard;

	/// <summary>
	/// Reads the seat byte, then a new DRATATIA_OFCBCard. MPSC_OFC_FantasyShowCard reads the
	/// identical layout under its own tag.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		cSeatIdx	= (sbyte)buff[index]; index++;
		rBCard	= new DRATATIA_OFCBCard();
		index = rBCard.ReadContents( buff, index );
        return index;
	}
	
	public override void WriteContent(ArrayList buffer) {
    }
}

// 서버 => 클라 - 환타지 행동패 
public class MPSC_OFC_FantasyMakingHandReq:HS_PK_HEADER {
	public uint		dwActionId;
	public sbyte	cSeat; // 플레이어 시트번호
	public ushort	wTime; // 설정되는시간 
	public DRATATIA_OFCHCardF	rHCardF;

	/// <summary>
	/// Reads the same 7-byte prefix as MPSC_OFC_MakingHandReq, followed by a DRATATIA_OFCHCardF
	/// instead of a DRATATIA_OFCHCard.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		dwActionId = BitConverter.ToUInt32( buff, index ); index+=4;
		cSeat = (sbyte) buff[index]; index++;
		wTime = BitConverter.ToUInt16( buff, index ); index+=2;
		
		rHCardF = new DRATATIA_OFCHCardF();
		index = rHCardF.ReadContents( buff, index );
        return index;
	}

    public override void WriteContent(ArrayList buffer) {
    }
}


// 클라 => 서버 - 환타지행동패 세팅 응답
public class MPCS_OFC_FantasyMakingHandRes:HS_PK_HEADER {
	public uint				dwActionId;
	public ushort			wRemainTime;
	public DRATATIA_OFCBCard		rBCard;

	/// <summary>
	/// The written layout matches MPCS_OFC_MakingHandRes and only LWord differs. rBCard must again
	/// be set before writing.
	/// </summary>
	public MPCS_OFC_FantasyMakingHandRes() {
		HWord = FPPacketOFC.HPD_OFC;
		LWord = FPPacketOFC.MPCS_OFC_FANTASY_MAKINGHAND_RES_TAG;
	}

	public override int ReadContent(byte[] buff, int index) {
		return index;
	}

	public override void WriteContent(ArrayList buffer) {
		buffer.AddRange(BitConverter.GetBytes(dwActionId));
		buffer.AddRange(BitConverter.GetBytes(wRemainTime));
		rBCard.WriteContents(buffer);
	}
}

// 서버 => 클라 - 환타지 행동패 결과 전송
public class MPSC_OFC_FantasyMakingHandInfo:HS_PK_HEADER
{
	public sbyte cSeat;
	public ushort wRemainTime;
	public DRATATIA_OFCBCard rBCard;

	/// <summary>
	/// Reads the seat byte, the UInt16 time, and then a new board card block, which is the same
	/// layout as MPSC_OFC_MakingHandInfo.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		cSeat = (sbyte)buff[index];index++;
		wRemainTime = BitConverter.ToUInt16( buff, index ); index+=2;
		rBCard = new DRATATIA_OFCBCard();
		index = rBCard.ReadContents(buff,index);
		return index;
	}

	public override void WriteContent(ArrayList buffer) {
	}
}

// 클라 => 서버 - 환타지 행동패 카드 이동 모드
public class MPCS_OFC_FantasyMoveCardReq:HS_PK_HEADER {
	public uint dwActionId;
	public DRATATIA_OFCHCardFPos rHCardFPos;

	/// <summary>
	/// The constructor only sets the ids, so rHCardFPos must be assigned before WriteContent.
	/// </summary>
	public MPCS_OFC_FantasyMoveCardReq() {
		HWord = FPPacketOFC.HPD_OFC;
		LWord = FPPacketOFC.MPCS_OFC_FANTASY_MOVECARD_REQ_TAG;
	}

	public override int ReadContent(byte[] buff, int index) {
		return index;
	}
	
	public override void WriteContent(ArrayList buffer) {

		buffer.AddRange(BitConverter.GetBytes(dwActionId));
		rHCardFPos.WriteContents(buffer);
	}
}

// 서버 => 클라 - 환타지 행동패 카드 이동 모드의 결과
public class MPSC_OFC_FantasyMoveCardRes : HS_PK_HEADER {
	/// <summary>
	/// Uses the same 0 to 4 numbering as MPSC_OFC_MoveCardRes.eMC_Result.
	/// </summary>
	public enum eMC_Result {
		eMC_NOERR,
		eMC_IDXERR,
		eMC_CARDERR,
		eMC_ACTIONIDERR,
		eMC_SEATERR,
	};
	
	public DRATATIA_OFCHCardFPos rHCardFPos;
	public byte				bResult;

	/// <summary>
	/// The result byte is read after the fantasy position record, at whatever index that record
	/// returns.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		rHCardFPos = new DRATATIA_OFCHCardFPos();
		index = rHCardFPos.ReadContents( buff, index );
		bResult = buff[index];	index++;
        return index;
	}
	
	public override void WriteContent(ArrayList buffer) {
	}
}

// 서버 => 클라 - 환타지 배틀에서 플레이어 오픈패 알려줌
public class MPSC_OFC_FantasyShowCard:HS_PK_HEADER {
	public sbyte cSeatIdx;
	public DRATATIA_OFCBCard rBCard;
	public override int ReadContent(byte[] buff, int index) {
		cSeatIdx		= (sbyte) buff[index]; index++;
		rBCard	= new DRATATIA_OFCBCard();
		index = rBCard.ReadContents( buff, index );
        return index;
	}
	
	public override void WriteContent(ArrayList buffer) {
		
	}
}

// 서버 => 클라 - 버려지는 카드를 알려줌
public class MPSC_OFC_ThrowCardInfo:HS_PK_HEADER {
	/// <summary>
	/// Uses a fixed 5-byte layout: one reserved byte and four card bytes, all stored as raw values.
	/// </summary>
	public byte bReserved;
	public byte[]	bCard = new byte[4];
	public override int ReadContent(byte[] buff, int index) {
		bReserved	= buff[index];	index++;
		for( int i = 0 ; i < 4 ; i++ ) {
			bCard[i] = buff[index];	index++;
		}
        return index;
	}

	public override void WriteContent(ArrayList buffer) {
	}
}

// 서버 => 클라 - 최종 패 전송
public class MPSC_OFC_CardHandInfo:HS_PK_HEADER {
	public sbyte cSeat;
	public byte bBoardPos;
	/// <summary>
	/// This record is allocated with the packet and refilled in place on each read, unlike the
	/// other packets here, which create their nested record on every read.
	/// </summary>
	public DRATATIA_OFC_CardHand rCardHand = new DRATATIA_OFC_CardHand();
	/// <summary>
	/// Two single bytes, the seat and then the board position, come before the card-hand record.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		cSeat	= (sbyte) buff[index];index++;
		bBoardPos= buff[index];index++;
		index = rCardHand.ReadContents( buff, index );
        return index;
	}

	public override void WriteContent(ArrayList buffer) {
    }
}

//  서버 => 클라 RESULT 정보
public class	MPSC_OFC_ResultInfo:HS_PK_HEADER
{
	public short[,,] nScore	= new short[3, 3, 4];      // 결과 점수 : [참가 플레이어][결과보드][라인]

	public short[]	nTotalScore	= new short[3];			// 결과 보드 총 득점

	public long[]	n64Account	= new long[3];				// 스템프 잔액

	public long[]	n64IncomeAccount	= new long[3];		// 스템프 획득분

	public long[] n64IncomeWithRake = new long[3];			// 레이크 차감된 획득 스템프

	public override int ReadContent(byte[] buff, int index) {


		// Fills nScore with the last index changing fastest: 36 Int16 values (72 bytes) in the
		// order [0,0,0] to [0,0,3], then [0,1,0], and so on up to [2,2,3]. Changing any dimension
		// changes how many bytes are consumed and shifts every later field.
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				for (int k = 0; k < 4; k++)
				{
					nScore[i, j, k] = BitConverter.ToInt16(buff, index);
					index += 2;
				}
			}
		}
        // After the 72 score bytes come 6 bytes of Int16 totals and three Int64 arrays of 24 bytes
        // each, so the whole body is 150 bytes.
        for( int i = 0 ; i < 3 ; i++ ) {
            nTotalScore[i] = BitConverter.ToInt16(buff,index);
            index += 2;
        }
		for( int i = 0 ; i < 3 ; i++ ) {
			n64Account[i] = BitConverter.ToInt64( buff, index );
			index += 8;
		}
		for( int i = 0 ; i < 3 ; i++ ) {
			n64IncomeAccount[i] = BitConverter.ToInt64( buff, index );
			index += 8;
		}

		for( int i = 0 ; i < 3 ; i++ ) {
			n64IncomeWithRake[i] = BitConverter.ToInt64( buff, index );
			index += 8;
		}
		return index;
    }

	public override void WriteContent(ArrayList buffer) {

	}
}
