using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
// Manual Protocol Headers used for the Poker Game Client and Lobby Server
// PK (Poker Header)

// Server Sync Packet
/// <summary>
/// 체칩계좌이체체크응답
/// </summary>
public class LMSC_CheckChipsTransferRes : HS_PK_HEADER
{
    public enum eCode
    {
        ER_NO = 0,									// 정상
        ER_SENDER_INFO_VERIFICATION_FAIL = 11,		// 보내는 사람 정보인증 실패
        ER_RECEIVER_NOT_EXIST_OR_AMBIGUOS = 12,	    // 받는 사람 미존재 또는 불명확
        ER_CHIP_TRANSFER_LIMIT_OVER_PER_DAY = 13,	// 일일 이체 제한 초과
        ER_IMPROPERLY_TRANSFER_CHIP_COUNT_REQUESTED = 14,	// 이체요구 칩수 비정상
        ER_NOT_ENOUGH_CHIP_TO_TRANSFER = 15,  // 이체 칩 미달
        ER_FLATFORM_NOT_SUPPORT_CHIP_TRANSFER_FUNCTION = 16,   // 플래폼이 체칩이체기능 미지원
        ER_SENDER_ACCOUNT_MODIFY_FAIL = 21,     // 보내는 사람 계좌수정에러
        ER_TRANSFER_LOGIN_INSERT_FAIL = 22,     // 이체기록 삽입에러
        ER_RECEIVER_ACCOUNT_MODIFY_FAIL = 23,   // 받는 사람 계좌수정에러
        ER_RECEIVER_ACCOUNT_LOG_INSERT_FAIL = 24, // 받는 사람 로그 삽입에러
        ER_SENDER_ACCOUNT_LOG_INSERT_FAIL = 25, // 보내는 사람 로그 삽입에러
        ER_DB_ERROR = 99,                       // DB 에러
    };

    /// <summary>
    /// Holds one of the eCode values; a value outside the enum is still stored as given.
    /// </summary>
    public byte bErrorCode;				// 에러코드

    public int nRecverUserNo;			// 받는 사람의 고유번호 (닉네임 또는 계정으로 검색시에만 유효)
    public Int64 n64TransferMoney;		// 이체별 칩수량
    public string osRecvNickName = string.Empty;	// 받는 사람의 닉네임 (UTF8-33)

    public override int ReadContent(byte[] buff, int index)
    {
        // The layout is 1 + 4 + 8 + 33 = 46 bytes of body; a shorter buffer makes BitConverter
        // throw.
        bErrorCode = buff[index];	// 에러코드
        index += 1;
        nRecverUserNo = BitConverter.ToInt32(buff, index);		// 받는 사람의 고유번호 (닉네임 또는 계정으로 검색시에만 유효)
        index += 4;
        n64TransferMoney = BitConverter.ToInt64(buff, index);	// 이체별 칩 수량
        index += 8;
        // The nickname occupies a fixed 33-byte field, so the next field always starts 33 bytes
        // later whatever the name's length.
        osRecvNickName = ReadASCIIArray(buff, index, 33);		// 받는 사람의 닉네임 (UTF8-33)
        index += 33;

        return index;
    }

    public override void WriteContent(ArrayList buffer)	// Pack
    {
    }
};

/// <summary>
/// 무료입장룸정보응답
/// </summary>
public class LMSC_FreeRoomInfoRes : HS_PK_HEADER
{
    public enum eCode
    {
        ER_NO = 0,						// 정상
        WRONG_NUMBER = 1,				// 잘못된 숫자
        FULL_ROOM = 2,					// 방이 차 있음
    };

    public byte bErrorCode;			// 에러 코드
    public byte bGSNo;				// 게임 서버 번호
    public byte[] dwServerIp = new byte[4];			// 게임 서버 주소
    public ushort wGameServerPort;	// 데이터 수신용 포트
    public ushort wTableNo;			// 테이블 번호
    public int nPassword;			// 비밀 번호

    public override int ReadContent(byte[] buff, int index)
    {
        int result = 0;
        bErrorCode = buff[index];							// 에러 코드
        index += 1;
        bGSNo = buff[index];								// 게임 서버 번호
        index += 1;
        // The four address bytes are copied as-is in wire order into the array made with the
        // field.
        System.Buffer.BlockCopy(buff, index, dwServerIp, 0, 4);	// 게임 서버 주소
        index += 4;
        wGameServerPort = BitConverter.ToUInt16(buff, index);	// 호스턴 포트
        index += 2;
        wTableNo = BitConverter.ToUInt16(buff, index);				// 테이블 번호
        index += 2;
        nPassword = BitConverter.ToInt32(buff, index);			// 비밀 번호
        index += 4;
        result = index;
        return result;

    }

    public override void WriteContent(ArrayList buffer)	// Pack
    {
    }
};


//*****************************************************************
//   LMCS_TicketMakingListReq2
//   - 티켓 제조 리스트 요청 
//*****************************************************************
public class LMCS_TicketMakingListReq2 : HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index)
    {
        // This request has no body to read, so 0 is returned instead of the index.
        return 0;
    }
    public override void WriteContent(ArrayList buffer)
    {
    }
};

//*****************************************************************
//   LMSC_TicketMakingListRes2
//   - 티켓 제조 리스트 응답 
//*****************************************************************
public class LMSC_TicketMakingListRes2 : HS_PK_HEADER
{
    // 처리결과코드
    public enum eCode
    {
        ER_NO = 0,						// 정상적으로 처리 되었습니다.
        ER_DB_ERROR = 99,				// 데이타 베이스 업데이트 실패
    };

    public byte bErrorCode;				// 처리결과 코드
    public int nT50Count;				// 50 티켓 개수
    public int nT100Count;				// 100 티켓 개수
    public int nT500Count;				// 500 티켓 개수
    public int nT1000Count;				// 1,000 티켓 개수
    public int nT3000Count;				// 3,000 티켓 개수
    public int nT5000Count;				// 5,000 티켓 개수
    public int nT10000Count;			// 10,000 티켓 개수
    public int nT15000Count;			// 15,000 티켓 개수
    public int nT30Count;				// 30 티켓 개수
    public override int ReadContent(byte[] buff, int index)
    {
        // Body layout is one result byte followed by nine 4-byte counts, 37 bytes; the 30 count
        // comes last on the wire even though its value is lowest.
        bErrorCode = buff[index]; index++;				// 처리결과 코드

        nT50Count = BitConverter.ToInt32(buff, index); index += 4;				// 50 티켓 개수
        nT100Count = BitConverter.ToInt32(buff, index); index += 4;				// 100 티켓 개수
        nT500Count = BitConverter.ToInt32(buff, index); index += 4;				// 500 티켓 개수
        nT1000Count = BitConverter.ToInt32(buff, index); index += 4;				// 1,000 티켓 개수
        nT3000Count = BitConverter.ToInt32(buff, index); index += 4;				// 3,000 티켓 개수
        nT5000Count = BitConverter.ToInt32(buff, index); index += 4;				// 5,000 티켓 개수
        nT10000Count = BitConverter.ToInt32(buff, index); index += 4;			// 10,000 티켓 개수
        nT15000Count = BitConverter.ToInt32(buff, index); index += 4;			// 15,000 티켓 개수
        nT30Count = BitConverter.ToInt32(buff, index); index += 4;				// 30 티켓 개수

        return index;
    }
    public override void WriteContent(ArrayList buffer)
    {
    }
};

//*****************************************************************
//   LMCS_TicketMakingReq2
//   - 티켓 제조 요청 
//*****************************************************************
public class LMCS_TicketMakingReq2 : HS_PK_HEADER
{
    public byte bMixType;	// 혼합 타입
    public int nMixValue;	// 혼합 티켓 종류
    public int nSourceValue;	// 원료 티켓 종류
    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }
    public override void WriteContent(ArrayList buffer)
    {
        // The mix type byte goes first, then the two 4-byte values, 9 bytes in all.
        buffer.Add(bMixType);
        buffer.AddRange(BitConverter.GetBytes(nMixValue));
        buffer.AddRange(BitConverter.GetBytes(nSourceValue));
    }
};

//*****************************************************************
//   LMSC_TicketMakingRes
//   - 티켓 제조 응답
//*****************************************************************
public class LMSC_TicketMakingRes : HS_PK_HEADER
{
    // 처리결과코드
    public enum ErrorCode
    {
        ER_NO = 0,						// 정상
        ER_NOT_ENOUGH_TICKET = 12,		// 티켓 부족
        ER_DB_ERROR = 99,				// 데이타 베이스 업데이트 실패
    };

    // 결과 타입
    public enum ResultType
    {
        RESULT_TYPE_FAILED = 0,			// 실패
        RESULT_TYPE_NORMAL_SUCCESS = 1,	// 성공
        RESULT_TYPE_SPECIAL_SUCCESS = 2,	// 특별 성공 
    };

    public byte bErrorCode;		// 처리결과 코드
    public byte bResultType;		// 결과 타입 
    public int nResultTicketValue;	// 생성 티켓 종류
    public override int ReadContent(byte[] buff, int index)
    {
        bErrorCode = buff[index]; index++;			// 처리결과 코드
        bResultType = buff[index]; index++;			// 결과 타입
        nResultTicketValue = BitConverter.ToInt32(buff, index); index += 4;	// 생성 티켓 종류

        return index;
    }
    public override void WriteContent(ArrayList buffer)
    {
    }
};


//*****************************************************************
//   LMCS_FreeRoomInfoReq
//   - 무료입장룸정보요청
//*****************************************************************
public class LMCS_FreeRoomInfoReq : HS_PK_HEADER
{
    public int nPassword;			// 비밀 번호

    public override int ReadContent(byte[] buff, int index)
    {
        // Returns the index unchanged because the request has no fields to read.
        return index;
    }
    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nPassword));
    }
};

//*****************************************************************
//   LMCS_NickNameChangeReq
//   - 닉네임 변경 요청  
//*****************************************************************
public class LMCS_NickNameChangeReq : HS_PK_HEADER
{
    public String osRecvNickName = "";			// 새로운 닉네임 최대 32Byte

    public override int ReadContent(byte[] buff, int index)
    { return 0; }
    public override void WriteContent(ArrayList buffer)
    {
        // Written into a fixed 33-byte field, matching how nicknames are read elsewhere in this
        // protocol.
        HS_PK_HEADER.WriteASCIIArray(buffer, osRecvNickName, 33);
    }
};

//*****************************************************************
//   LMSC_NickNameChangeRes
//   - 닉네임 변경 요청 응답
//*****************************************************************
public class LMSC_NickNameChangeRes : HS_PK_HEADER
{
    public enum Code
    {
        ER_NO = 0,
        ER_REJECT = 1,
        ER_EXISTS = 2,
        ER_ALREADY_DONE = 3,
        ER_DB_ERROR = 4
    };

    public byte bErrorCode;
    public override int ReadContent(byte[] buff, int index)
    {
        bErrorCode = buff[index];
        index += 1;
        return index;
    }
    public override void WriteContent(ArrayList buffer) {}
};

public class LMCS_CreateTournamentReq : HS_PK_HEADER
{
	public int	nDelayStartMinute;		////..몇 분 후에 생성 되어야 하는 지.

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }
    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nDelayStartMinute));		////..몇 분 후에 생성 되어야 하는 지.
    }
};

public class LMCS_TableTransferReq : HS_PK_HEADER
{
	public byte	bGSNo;
	public ushort	wTableNo;

	public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }
    public override void WriteContent(ArrayList buffer)
    {
        // The table number follows as 2 bytes, giving a 3-byte body.
        buffer.Add(bGSNo); //bGSNo
        buffer.AddRange(BitConverter.GetBytes(wTableNo));
    }
};

/// <summary>
///////////////////////////////////////////////////////////////////////////////////////////////////////
//	MS(Manual Server Protocol)
//	S - > C
//////////////////////////////////////////////////////////////////////////////////////////////////////
/// </summary>
public class LMSC_MailAddressAuth : HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index)
	{
		return 0;
	}
	public override void WriteContent(ArrayList buffer)
	{
	}
};

public class LMSC_ManToManAnswer : HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index)
	{
		return 0;
	}
	public override void WriteContent(ArrayList buffer)
	{
	}
};

public class LMSC_NoticeMessage : HS_PK_HEADER
{
	public enum Code
	{
		ER_GAMEBLOCK = 0,   //		0	// 게임이 블럭되었다는 표시.
		ER_SYSTEM_DOWN,		//		1	// 시스템 다운 알림
		ER_NEED_UPDATE,		//		2	// 갱신 권유
		ER_CHAT_BLOCK,		//		3	// 채팅 차단.
		ER_CHAT_UNBLOCK,	//		4	// 채팅 차단 해제.
		ER_NoticeMemo,      //      5   // 쪽지 도착
	};

	public byte		bMessageCode;
	public override int ReadContent(byte[] buff, int index)
	{
		// One byte holding a Code value; codes 1 to 5 follow from the first being 0.
		bMessageCode = buff[index]; index++;

		return index;
	}
	public override void WriteContent(ArrayList buffer)
	{
	}
};

public class LMSC_NoticeSlippaper : HS_PK_HEADER
{
	public int		nFromUserNo;
	public override int ReadContent(byte[] buff, int index)
	{
		nFromUserNo = BitConverter.ToInt32(buff, index); index+=4;
		return index;
	}
	public override void WriteContent(ArrayList buffer)
	{
	}
};

//운영자 전체 공지
public class LMSC_OperatorMessage : HS_PK_HEADER
{			
	public enum eWhere		// 공지 노출 위치 설정
	{
		/// <summary>
		/// The positions are bit flags and can be combined; 3 means lobby and ring tables.
		/// </summary>
		eLobby			= 1 << 0,		// 로비
		eRing			= 1 << 1,		// 일반 테이블 
		eTourney		= 1 << 2,		// 토너먼트 테이블 
	}
	
	public byte			bWhere;			// 공지 노출 위치 
	public byte			bSINo;			// share inn No
	public string		strMsg = string.Empty;		// 메시지 
	public override int ReadContent(byte[] buff, int index)
	{
		bWhere = buff[index]; index++;			// 공지 노출 위치 
		bSINo = buff[index]; index++;			// share inn No
		// The message is read as 301 UTF-16 characters, so the cursor advances by 301 * 2 = 602
		// bytes; the count and the skip must be changed together.
		strMsg = HS_PK_HEADER.ReadUTF16Array(buff, index, 301); index+=602;	// 메시지 
     
		return index;
    
	}
	public override void WriteContent(ArrayList buffer)
	{
	}
};

public class LMSC_EventNotice : HS_PK_HEADER
{
	public enum eEvent
	{
		eEvent_Sports,		
		eEvent_Omaha,
		eEvent_ReserveCoupon,
	}
	
    public byte bEventType;
    public byte bSwitch;
    public byte bBlink;

	public override int ReadContent(byte[] buff, int index)
	{
		// Client Pack Data Read

	    bEventType = buff[index]; index++; 
        bSwitch = buff[index]; index++;
        bBlink = buff[index]; index++;
		
		return index;
	}
	
		
	// Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
	}
};

public class LMSC_EventRewardTicket : HS_PK_HEADER
{
	public enum eEventType
	{
		eRT_None		= 0,			// 티켓 없음
		eRT_TeamProEvent= 1,			// 티켓 있음 
	}

    public byte bType;
    public ushort wTicketNameLength;
    public ushort wStr1Length;
	
	public string strTicketName;
	public string strStr;

	public override int ReadContent(byte[] buff, int index)
	{
	    bType = buff[index]; index++;			// 티켓 타입  
        wTicketNameLength = BitConverter.ToUInt16(buff, index); index += 2;	//티켓 문자열 길이  
        wStr1Length = BitConverter.ToUInt16(buff, index); index += 2;			// 문자열 1 길이  

        // Each length prefix is a byte count, and the read is passed that count minus one while
        // the skip uses the full count; a length of zero makes the read count -1.
        strTicketName = ReadUTF16Array(buff, index, wTicketNameLength-1); index += wTicketNameLength;	// 티켓 문자열
        strStr = ReadUTF16Array(buff, index, wStr1Length-1); index += wStr1Length;			// 문자열 1

		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
};

public class LMSC_TeamProEventNotice : HS_PK_HEADER
{
	public int	nTournamentNo;		 
    public byte bTeamProType;		// 팀프로 티켓 종류
    public byte bTimeNoticeType;	// 틱이벤트 타입 
    public uint dwGuarantee;		// 보장상금
    public ushort wNameLength;		// 토너먼트 이름 길이
    public string strName;			// 이름 

	public override int ReadContent(byte[] buff, int index)
	{
		// Client Pack Data Read
		nTournamentNo = BitConverter.ToInt32(buff, index); index += 4;	 
	    bTeamProType = buff[index]; index += 1;	// 팀프로 티켓 종류
	    bTimeNoticeType = buff[index]; index += 1;	// 틱이벤트 타입 
        dwGuarantee = BitConverter.ToUInt32(buff, index); index += 4;			// 보장상금
        wNameLength = BitConverter.ToUInt16(buff, index); index += 2;			// 토너먼트 이름 길이
        // The name length is a byte count taken from the packet, and the cursor moves by exactly
        // that many bytes, so the next field starts right after the name whatever the read
        // returns.
        strName = ReadUTF16Array(buff, index, wNameLength-1); index += wNameLength;			// 이름 
		
		return index;
	}
	
		
	// Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
	}
};

public class LMSC_TeamProAllinNotice:HS_PK_HEADER
{
	public int nTournamentNo;		// 팀프로 티켓 번호 
    public byte bTeamProType;		// 팀프로 티켓 종류
    public ushort wMsgLength;		// 메시지 길이
    public ushort wNameLength;		// 토너먼트 이름 길이
    public string strMsg;			// 메시지
    public string strName;			// 이름

	public override int ReadContent(byte[] buff, int index)
    {
        nTournamentNo = BitConverter.ToInt32(buff, index); index += 4;		// 토너먼트 번호 
        bTeamProType = buff[index]; index += 1;		// 팀프로 티켓 종류
        wMsgLength = BitConverter.ToUInt16(buff, index); index += 2;		// 메시지 길이
        wNameLength = BitConverter.ToUInt16(buff, index); index += 2;		// 토너먼트 이름 길이
        // The message comes before the name on the wire, so this order must match the order of the
        // two length fields read above.
        strMsg = ReadUTF16Array(buff, index, wMsgLength-1); index += wMsgLength;			// 메시지
        strName = ReadUTF16Array(buff, index, wNameLength-1); index += wNameLength;			// 이름

		return index;
	}
	
	// Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
	}
};

//*****************************************************************
//   LMSC_InboxNotice
//   - 인박스
//*****************************************************************
public class LMSC_InboxNotice : HS_PK_HEADER
{
	public byte			bInboxType;				//	InboxType
		
	public override int ReadContent(byte[] buff, int index)
	{
		bInboxType = buff[index]; index++;						//	InboxType
		return index;
	}
	
		
	// Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
	}
};

public class LMCS_BuddyRankingReq : HS_PK_HEADER
{
    public byte bPageNo = 0;
    public byte bListCnt = 0;
    /// <summary>
    /// The constructor sets the message identifier words, so a request built this way is already
    /// addressed.
    /// </summary>
    public LMCS_BuddyRankingReq()
    {
        HWord = 0x5009;
        LWord = 0xa003;
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }
    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(bPageNo);
        buffer.Add(bListCnt);
    }
};

public class LMSC_BuddyRankingRes : HS_PK_HEADER
{
    public byte bPageNo;
    public byte bBuddyCnt;				// 친구 수량
    public MS_BuddyInfo[] rBuddyInfos; // 친구 정보
    public override int ReadContent(byte[] buff, int index)
    {
        bPageNo = buff[index]; index++;
        bBuddyCnt = buff[index]; index++;

        // With a count of zero the array is never created and stays null (or keeps a previous
        // value if the object is reused), so callers must check for null.
        if (0 < bBuddyCnt)
        {
            rBuddyInfos = new MS_BuddyInfo[bBuddyCnt];

            for (int nIndex = 0; nIndex < bBuddyCnt; nIndex++)
            {
                rBuddyInfos[nIndex] = new MS_BuddyInfo();
                index = rBuddyInfos[nIndex].ReadContents(buff, index);
            }
        }

        return index;
    }
    public override void WriteContent(ArrayList buffer){}
};

//*****************************************************************
//   LMCS_BuddyLobbyListReq
//   - 2012.05/
//   - 로비에 수고했어요 실린 친구들 목록 요청 
//*****************************************************************
public class LMCS_BuddyLobbyListReq : HS_PK_HEADER
{
    public byte bPageNo = 0;
    public byte bListCnt = 0;
    /// <summary>
    /// Same identifier high word as the buddy ranking request; only the low word tells them apart.
    /// </summary>
    public LMCS_BuddyLobbyListReq()
    {
        HWord = 0x5009;
        LWord = 0xa007;
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }
    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(bPageNo);
        buffer.Add(bListCnt);
    }
};

//*****************************************************************
//   LMSC_BuddyLobbyListRes
//   - 2012.05/
//   - 로비에 수고했어요에 실린 친구들 목록 r 
//*****************************************************************
public class LMSC_BuddyLobbyListRes : HS_PK_HEADER
{
    public byte bPageNo;
    public byte bBuddyCnt;				// 친구 수량
    public MS_BuddyInfo[] rBuddyInfos; // 친구 정보
    public override int ReadContent(byte[] buff, int index)
    {
        bPageNo = buff[index]; index++;
        bBuddyCnt = buff[index]; index++;

        if (0 < bBuddyCnt)
        {
            rBuddyInfos = new MS_BuddyInfo[bBuddyCnt];

            for (int nIndex = 0; nIndex < bBuddyCnt; nIndex++)
            {
                rBuddyInfos[nIndex] = new MS_BuddyInfo();
                index = rBuddyInfos[nIndex].ReadContents(buff, index);
            }
        }

        return index;
    }
    public override void WriteContent(ArrayList buffer){}
};

//*****************************************************************
//   LMCS_TMLobbyInfoReq
//   - 2012.09.
//   - TM 로비 정보요청
//*****************************************************************
public class LMCS_TMLobbyInfoReq : HS_PK_HEADER
{
    public int nTournamentNo = -1;		// 토너먼트 번호
    /// <summary>
    /// The tournament number defaults to -1 unless the caller sets it before sending.
    /// </summary>
    public LMCS_TMLobbyInfoReq()
    {
        HWord = 0x500a;
        LWord = 0xb001;
    }
    public override int ReadContent(byte[] buff, int index)
    {
        //.. TM 로비 정보 요청에는 데이터 사용 여부가 없습니다.
        return 0;
    }
    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nTournamentNo));	// 토너먼트 번호
    }
};

//*****************************************************************
//  LMSC_SysError
//   - 로비 접속시 발생한 Error 관련
//*****************************************************************
public class LMSC_SysError : HS_PK_HEADER
{
	public enum Code
	{
		eSE_DISCONNECT = 0,
		eSE_DISPLAY,
	};

	public byte		bType;
	public uint		dwCode;
	public override int ReadContent(byte[] buff, int index)
	{
		bType = buff[index];						index++;
        dwCode = BitConverter.ToUInt32(buff, index); index += 4;
        // This reply overwrites the header words with values from the body, so after reading,
        // HWord and LWord describe the message the error refers to, not this one.
        HWord = BitConverter.ToUInt16(buff, index); index += 2;
        LWord = BitConverter.ToUInt16(buff, index); index += 2;
		return index;
	}
	
		
	// Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
	}
};


///////////////////////////////////////////////////////////////////////////////////////////////////////
//	MS(Manual Server Protocol)
//	S - > C
//////////////////////////////////////////////////////////////////////////////////////////////////////
public class LMSC_SportsEventUrl : HS_PK_HEADER
{
	public MS_SportsEventUrl msSportsEventUrl = new MS_SportsEventUrl();
	public override int ReadContent(byte[] buff, int index)
	{
		// The nested structure reads its own fields and returns where it stopped.
		index = msSportsEventUrl.ReadContents(buff,index);
		return index;
	}
	public override void WriteContent(ArrayList buffer)
	{
		msSportsEventUrl.WriteContents(buffer);
	}
};

//*****************************************************************
//   LMCS_SportsEventListReq
//   - 스포츠 경기 목록 요청 
//*****************************************************************
public class LMCS_SportsEventListReq : HS_PK_HEADER
{
	public override int ReadContent(byte[] buff, int index)
	{
		// Client Pack Data Read
		return index;
	}
	
		
	// Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
	}
};

//*****************************************************************
//   LMSC_SportsEventListRes
//   - 스포츠 경기 목록 응답
//*****************************************************************
public class LMSC_SportsEventListRes : HS_PK_HEADER
{
    public byte bSendAll;
    public byte bEventCount;
	public MS_SportsEventList[] msEventList;
    public override int ReadContent(byte[] buff, int index)
	{
		// Client Pack Data Read
        bSendAll = buff[index]; index++;
		bEventCount = buff[index]; index++;
		// A count of zero gives an empty array rather than null, so callers can loop over it
		// without a null check.
		msEventList = new MS_SportsEventList[bEventCount];
		for(int i=0;i<bEventCount;i++)
		{
			msEventList[i] = new MS_SportsEventList();
			index = msEventList[i].ReadContents(buff,index);
		}
		return index;
	}
	
		
	// Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
	}
};

public class LMSC_SportsEventListAdd : HS_PK_HEADER
{
	public MS_SportsEventList msEventList = new MS_SportsEventList();	
	public override int ReadContent(byte[] buff, int index)
	{
		index = msEventList.ReadContents(buff,index);
		return index;
	}
	
		
	// Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
	}
};

public class LMSC_SportsEventListDel : HS_PK_HEADER
{
    public int nEventNo;			// 이벤트 번호
	public override int ReadContent(byte[] buff, int index)
	{
        nEventNo = BitConverter.ToInt32(buff, index);		index += 4;

		return index;
	}
		
	public override void WriteContent(ArrayList buffer)
	{
	}
};

//*****************************************************************
//   LMCS_SportsEventInfoReq
//   - 스포츠 상세 경기 요청 
//*****************************************************************
public class LMCS_SportsEventInfoReq : HS_PK_HEADER
{				
	public enum eWR
	{
		eWR_No	= 0,
		eWR_Yes,
	}
		
    public int nEventNo;				// 이벤트 번호
    public byte bWantRes;				// 응답 필요 여부
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}
	
		
	// Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(nEventNo));			// 이벤트 번호
        buffer.Add(bWantRes);			// 응답 필요 여부
	}
};

//*****************************************************************
//   LMSC_SportsEventInfoRes
//   - 스포츠 상세 경기 응답
//*****************************************************************
public class LMSC_SportsEventInfoRes : HS_PK_HEADER
{
    public int nEventNo;			// 응답 이벤트 번호
	public override int ReadContent(byte[] buff, int index)
	{
        nEventNo = BitConverter.ToInt32(buff, index); index += 4;

		return index;
	}
	public override void WriteContent(ArrayList buffer)
	{
	}
};

//*****************************************************************
//   LMCS_SportsPurchaseReq
//   - 스포츠 토토 베팅 요청
//*****************************************************************
public class LMCS_SportsPurchaseReq : HS_PK_HEADER
{
	public enum ePick
	{
		ePT_Home = 1,
		ePT_Tie	 = 0,
		ePT_Away =-1,
	}
		
	public int			nEventNo;				// 이벤트 번호
	public sbyte		bPickType;				// 픽 타입
	public ushort		wOdds;					// 베팅 당시 배당금
	public Int64			n64Stake;				// 건 베팅 금액
	public Int64			n64PossibleMoney;		// 가능 수령 금액
	public override int ReadContent(byte[] buff, int index)
	{
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
		// The field order here is the wire order: event number 4 bytes, pick 1, odds 2, stake 8,
		// possible payout 8, 23 bytes in all.
		buffer.AddRange(BitConverter.GetBytes(nEventNo));				// 이벤트 번호
		// The signed pick (1, 0 or -1) is sent as one byte, so -1 goes out as 0xFF.
		buffer.Add((byte)bPickType);									// 픽 타입
		buffer.AddRange(BitConverter.GetBytes(wOdds));					// 베팅 당시 배당금
		buffer.AddRange(BitConverter.GetBytes(n64Stake));				// 건 베팅 금액
		buffer.AddRange(BitConverter.GetBytes(n64PossibleMoney));		// 가능 수령 금액
	}
};

//*****************************************************************
//   LMSC_SportsPurchaseRes
//   - 스포츠 토토 베팅 응답
//*****************************************************************
public class LMSC_SportsPurchaseRes : HS_PK_HEADER
{	
	public enum ePick
	{
		ePT_Home = 1,
		ePT_Tie	 = 0,
		ePT_Away =-1,
	}
	
	public int		nEventNo;				//응답 이벤트 번호
	public int		nResult;				//베팅 결과
	public byte		bEventState;			//이벤트 상황	
	public ushort[]	wOdds = new ushort[3];	//배당금 
	public MS_OrderInfo msOI = new MS_OrderInfo();			// 주문 정보
	public override int ReadContent(byte[] buff, int index)
	{
		nEventNo = BitConverter.ToInt32(buff,index);index+=4;
		nResult = BitConverter.ToInt32(buff,index);index+=4;
		bEventState = buff[index];index++;
		// Odds always come as three unsigned 16-bit values, 6 bytes in all, filling the fixed
		// array created with the field.
		for(int i=0;i<3;i++)
		{
			wOdds[i] = BitConverter.ToUInt16(buff,index);index+=2;
		}
		index = msOI.ReadContents(buff,index);
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
};

public class LMSC_SportsPurchaseInfo : HS_PK_HEADER
{
	public int 		nEventNo;						// 응답 이벤트 번호
	public byte 	bEventState;					// 이벤트 상황	
	public ushort[]	wOdds = new ushort[3];			// 배당금 
	public override int ReadContent(byte[] buff, int index)
	{
		nEventNo = BitConverter.ToInt32(buff,index);index+=4;
		for(int i=0;i<3;i++)
		{
			wOdds[i] = BitConverter.ToUInt16(buff,index);index+=2;
		}
		// Here the event state follows the three odds, while the purchase response reads the state
		// before the odds; each matches its own server layout.
		bEventState = buff[index];index++;
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
};

//*****************************************************************
//   LMSC_SportsStakeList
//   - 토토 지분 리스트
//*****************************************************************
public class LMSC_SportsStakeList : HS_PK_HEADER
{
    public int nEventNo;
    public byte bStakeCount;						// 지분 건 수
	public Int64[]			n64Stake;				// 지분 리스트
	public override int ReadContent(byte[] buff, int index)
	{
		nEventNo = BitConverter.ToInt32(buff, index); index += 4;

		bStakeCount = buff[index]; index ++;					// 지분 건 수

		// Each stake is 8 bytes, so 3 stakes take 24 bytes after the count byte.
		n64Stake = new Int64[bStakeCount];						// 지분 리스트
		for(int i=0;i<bStakeCount;i++)
		{
			n64Stake[i]=0;
			n64Stake[i] = BitConverter.ToInt64(buff,index); index += 8;
		}
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
};

public class LMSC_SportsMatchInfo : HS_PK_HEADER
{
	public int 				nEventNo;						// 이벤트 넘버
	public byte 			bEventState;					// 이벤트 상태
	public MS_MatchInfo 	msMatchInfo = new MS_MatchInfo();				// 매치 정보

	public override int ReadContent(byte[] buff, int index)
	{
		// The match block is read first and the event number and state follow it, unlike the other
		// sports messages where the event number leads.
		index = msMatchInfo.ReadContents(buff,index);
		nEventNo = BitConverter.ToInt32(buff,index); index += 4;
		bEventState = buff[index]; index ++;
		return index;
	}
	public override void WriteContent(ArrayList buffer)
	{
	}
};

//*****************************************************************
//   LMSC_SportsOrderList
//   - 나의 베팅 결과 리스트
//*****************************************************************
public class LMSC_SportsOrderList : HS_PK_HEADER
{
	public int 					nEventNo;			// 이벤트 넘버
	public byte 				bEventState;		// 이벤트 상태
	public byte 				bOrderCount;		// 주문건 수 
	public MS_OrderInfo[]		msOrderInfo;		// 주문 정보
	public override int ReadContent(byte[] buff, int index)
	{
		nEventNo = BitConverter.ToInt32(buff,index); index+=4;
		bEventState = buff[index]; index ++;
		bOrderCount = buff[index]; index ++;
		// A count of zero leaves an empty array, not null.
		msOrderInfo = new MS_OrderInfo[bOrderCount];
		for(int i=0;i<bOrderCount;i++)
		{
			msOrderInfo[i] = new MS_OrderInfo();
			index = msOrderInfo[i].ReadContents(buff,index);
		}
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
};

public class LMSC_SportsOddsUpdate : HS_PK_HEADER
{
    public int nEventNo;
    public ushort[] wOdds = new ushort[3];			// 배당금
    public override int ReadContent(byte[] buff, int index)
	{
		nEventNo = BitConverter.ToInt32(buff,index);index+=4;
		for(int i=0;i<3;i++)
		{
			wOdds[i] = BitConverter.ToUInt16(buff,index); index+=2;
		}
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
};

public class LMSC_SportsEventState : HS_PK_HEADER
{
	
	public int nEventNo;						// 이벤트 넘버
	public byte bEventState;					// 이벤트 상태
	public override int ReadContent(byte[] buff, int index)
	{
		nEventNo = BitConverter.ToInt32(buff,index); index+=4;
		bEventState = buff[index]; index ++;
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
};

//*****************************************************************
//   LMCS_LeagueRankingInfoReq
//   - 리그랭킹 정보 요청
//*****************************************************************
public class LMCS_LeagueRankingInfoReq : HS_PK_HEADER
{

	public override int ReadContent(byte[] buff, int index)
	{
		// Client Pack Data Read
		return index;
	}
	
		
	// Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
	}
};

//*****************************************************************
//  LMSC_LeagueRankingInfoRes
//   - 리그랭킹 정보
//*****************************************************************
public class LMSC_LeagueRankingInfoRes : HS_PK_HEADER
{
    public byte bRankingStatus;				// 랭킹 상태 값 (팝업 // 랭킹 미가입)
    public byte bSeasonNo;					// 시즌
    public uint tStartDate;					// 시작 시간
    public uint tEndDate;						// 종료 시간
    public byte bRankGrade;					// 등급
    public int nRankingNo;					// 순위
    public Int64 n64WinPoint;					// 승점
    public Int64 n64PrizeChips;				// 보상칩
    public Int64 n64TotalPrizeChips;			// 누적 보상칩
    public byte bPrizeOpenYN;				// 보상칩 오픈 YN
    public byte bPreRankGrade;				// 전시즌 등급
    public int nPreRankingNo;				// 전시즌 순위
    public Int64 n64PreWinPoint;				// 전시즌 승점
    public Int64 n64PrePrizeChips;			// 전시즌 보상칩
    public int nGroupUserCount;					//그룹 인원수
	public override int ReadContent(byte[] buff, int index)
	{
		bRankingStatus = buff[index]; index++;												// 랭킹 상태 값 (팝업 // 랭킹 미가입)
	    bSeasonNo = buff[index]; index++;														// 시즌
        tStartDate = BitConverter.ToUInt32(buff, index); index += 4;							// 시작 시간
        tEndDate = BitConverter.ToUInt32(buff, index); index += 4;							// 종료 시간
        bRankGrade = buff[index]; index++; if (bRankGrade == 0) bRankGrade = 1;					// 등급
        nRankingNo = BitConverter.ToInt32(buff, index); index += 4;							// 순위
        n64WinPoint = BitConverter.ToInt64(buff, index); index += 8;							// 승점
        n64PrizeChips = BitConverter.ToInt64(buff, index); index += 8;						// 보상칩
        n64TotalPrizeChips = BitConverter.ToInt64(buff, index); index += 8;					// 누적 보상칩
        bPrizeOpenYN = buff[index]; index++;													// 보상칩 오픈 YN
        bPreRankGrade = buff[index]; index++;													// 전시즌 등급
        nPreRankingNo = BitConverter.ToInt32(buff, index); index += 4;						// 전시즌 순위
        n64PreWinPoint = BitConverter.ToInt64(buff, index); index += 8;						// 전시즌 승점
        n64PrePrizeChips = BitConverter.ToInt64(buff, index); index += 8;						// 전시즌 보상칩
        nGroupUserCount = BitConverter.ToInt32(buff, index); index += 4;						// 그룹 인원수
		
		return index;
	}
	
	//Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
	}
};

public class LMSC_LeagueRankingRes : HS_PK_HEADER
{
    public byte bRankingStatus;				// 랭킹 상태 값 (팝업 // 랭킹 미가입)
    public byte bRankGrade;					// 등급
    public int nRankingNo;					// 순위

    public override int ReadContent(byte[] buff, int index)
    {
        bRankingStatus = buff[index]; index++;												// 랭킹 상태 값 (팝업 // 랭킹 미가입)
        bRankGrade = buff[index]; index++;														// 등급
        nRankingNo = BitConverter.ToInt32(buff, index); index += 4;							// 순위

        return index;
    }
    public override void WriteContent(ArrayList buffer)
    {
    }
};

//*****************************************************************
//   LMCS_LeagueRankingReq
//   - 리그랭킹 요청
//*****************************************************************
public class LMCS_LeagueRankingReq : HS_PK_HEADER
{

	public override int ReadContent(byte[] buff, int index)
	{
		// Client Pack Data Read
		return index;
	}
	
		
	// Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
	}
};

//*****************************************************************
//   LMCS_LeagueRankingRewardReq
//   - 리그랭킹 보상 결과 요청
//*****************************************************************
public class LMCS_LeagueRankingRewardReq : HS_PK_HEADER
{

	public override int ReadContent(byte[] buff, int index)
	{
		// Client Pack Data Read
		return index;
	}

	// Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
	}
};

//*****************************************************************
//   LMSC_LeagueRankingRewardRes
//   - 리그랭킹 보상 결과
//*****************************************************************
public class LMSC_LeagueRankingRewardRes : HS_PK_HEADER
{
    public byte bResult;						// 결과 
    public byte bPreRankGrade;				// 전시즌 등급
    public int nPreRankingNo;				// 전시즌 순위
    public Int64 n64PreWinPoint;				// 전시즌 승점
    public Int64 n64PrePrizeChips;				// 전시즌 보상칩
	public override int ReadContent(byte[] buff, int index)
	{
		bResult = buff[index]; index++;
		bPreRankGrade = buff[index]; index++;											// 전시즌 등급
        nPreRankingNo = BitConverter.ToInt32(buff, index); index += 4;					// 전시즌 순위
        n64PreWinPoint = BitConverter.ToInt64(buff, index); index += 8;					// 전시즌 승점
        n64PrePrizeChips = BitConverter.ToInt64(buff, index); index += 8;					// 전시즌 보상칩
		return index;
	}
	

	public override void WriteContent(ArrayList buffer)
	{
	}
};


//*****************************************************************
//   LMSC_LeagueRankingResultNotice
//   - 리그랭킹 보상 결과 통보
//*****************************************************************
public class LMSC_LeagueRankingResultNotice : HS_PK_HEADER
{
	public override int ReadContent(byte[] buff, int index)
	{
		// Client Pack Data Read
		return index;
	}
	
		
	// Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
	}
};

//*****************************************************************
//   LMSC_LeagueRankingSeasonEnd
//   - 리그랭킹 시즌 마감
//*****************************************************************
public class LMSC_LeagueRankingSeasonEnd : HS_PK_HEADER
{
	public override int ReadContent(byte[] buff, int index)
	{
		// Client Pack Data Read
		return index;
	}
	
		
	// Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
	}
};

//*****************************************************************
//   LMCS_QuarevanOptionListReq
//   - Sng상금 정보 요청
//*****************************************************************
public class LMCS_QuarevanOptionListReq : HS_PK_HEADER
{
	public override int ReadContent(byte[] buff, int index)
	{
		// Client Pack Data Read
		return index;
	}
	
		
	// Client Pack Data Write
	public override void WriteContent(ArrayList buffer)
	{
	}
};
