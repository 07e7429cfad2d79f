using System;
using System.Collections.Generic;
using System.IO; // Memory Streaming
using System.Text;

// 로비에서 주고 받는 메세지들


/*______________________________________________________________________________________________________________*/
/*                                                                                                              */
/*                                 방을 생성 유저가 스스로 서버를 선택해서 여는 메세지                                       */
/*______________________________________________________________________________________________________________*/

public class LMSC_CreateRoomRes : HS_PK_HEADER
{
    // 방 생성 과정 1. 유저가 LB_CREATE_ROOM_REQ(1101) 메세지를 보낸다.
    // 방 생성 과정 2. GS에서 방을 열고 LB_CREATE_ROOM_RES(1102) 결과가 내려온다.

    public enum Code
    {
        ER_NO = 0,              // 방 생성 성공    
        ER_ALREADY_REQ = 1,     // 이미 방 생성 메세지를 날린 케이스
        ER_NOMORE_TABLE = 2,    // 방 생성 실패. 생성 가능한 서버가 없습니다.
        ER_CRITICAL = 3,        // 방 생성 실패. 알 수 없는 문제 발생
        ER_NO_DC = 4,           // ER_NO 조건이었으나 HP/MP 이런거 부족해서 DC 당함.
    };

    public byte bGSNo;
    public UInt16 wTableNo;
    public byte bAutoSitdownType;  // eAutoSitdown 값 넣어줌
    public SByte cSeat;
    public byte bErrorCode;        // Code 값 넣어줌 
    public MS_CreateRoom create_room = new MS_CreateRoom();  // 방을 생성한 사람이 입력한 옵션

    public override int ReadContent(byte[] buff, int index)
    {
        // The room options come first on the wire, ahead of the server, table and seat fields, so
        // they must be read before them.
        index = create_room.ReadContents(buff, index);

        bGSNo = buff[index]; index++;
        wTableNo = BitConverter.ToUInt16(buff, index); index += (int)SIZE.USHORT;
        bAutoSitdownType = buff[index]; index++;
        // The seat is reinterpreted as signed, so byte values above 127 become negative.
        cSeat = (SByte)(buff[index]); index++;
        bErrorCode = buff[index]; index++;

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        // Server To Client
    }
}

/*______________________________________________________________________________________________________________*/
/*                                                                                                              */
/*                         마이프리룸 방을 생성 유저가 스스로 서버를 선택해서 여는 메세지                            */
/*______________________________________________________________________________________________________________*/

public class LMCS_CreateFreeRoomReq : HS_PK_HEADER
{
    // 방 생성 과정 1. 유저가 LB_CREATE_FREE_ROOM_REQ(1072) 메세지를 보낸다.
    // 방 생성 과정 2. GS에서 방을 열고 LB_CREATE_ROOM_RES(1102) 결과가 내려온다.

    public MS_CreateRoom create_room = new MS_CreateRoom();
    // 방을 생성한 사람이 입력한 옵션

    public override int ReadContent(byte[] buff, int index)
    {
        // Server To Client
        // Not Used
        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        create_room.WriteContents(buffer);
    }
}

public class LMSC_CreateFreeRoomRes : HS_PK_HEADER
{
    // 방 생성 과정 1. 유저가 LB_CREATE_ROOM_REQ(1072) 메세지를 보낸다.
    // 방 생성 과정 2. GS에서 방을 열고 LB_CREATE_ROOM_RES(1102) 결과가 내려온다.

    public enum eCode
    {
        ER_NO = 0,              // 방 생성 성공    
        ER_ALREADY_REQ = 1,     // 이미 방 생성 메세지를 날린 케이스
        ER_NOMORE_TABLE = 2,    // 방 생성 실패. 생성 가능한 서버가 없습니다.
        ER_CRITICAL = 3,        // 방 생성 실패. 알 수 없는 문제 발생
        ER_NO_DC = 4,           // ER_NO 조건이었으나 HP/MP 이런거 부족해서 DC 당함.
        ER_NOT_ENOUGH_MONEY = 5,  // 생성할 수 있는 소지금 부족
    };

    public byte bGSNo;
    public ushort wPort;	  	  	   // Client to Port
    public byte[] dwServerIp = new byte[4];	// Client to IP
    public ushort wTableNo;
    public byte bAutoSitdownType;  // eAutoSitdown 값 넣어줌
    public sbyte cSeat;	// End of Account Structure   
    public byte bErrorCode;        // eErrorCode 값 넣어줌 
    public MS_CreateRoom create_room = new MS_CreateRoom();
    // 방을 생성한 사람이 입력한 옵션

    public override int ReadContent(byte[] buff, int index)
    {
        // As in the non-free response, the room options lead. After them come the IPv4 address as
        // 4 raw bytes and then the port, before the table number.
        index = create_room.ReadContents(buff, index);

        bGSNo = buff[index]; index++;
        // The address is copied byte for byte in wire order. It is not converted from an integer,
        // so no endianness applies to it.
        System.Buffer.BlockCopy(buff, index, dwServerIp, 0, 4); index += 4;
        wPort = BitConverter.ToUInt16(buff, index); index += 2;
        wTableNo = BitConverter.ToUInt16(buff, index); index += 2;
        bAutoSitdownType = buff[index]; index++;
        cSeat = (sbyte)(buff[index]); index++;
        bErrorCode = buff[index]; index++;

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        // Server To Client
    }
}

/*______________________________________________________________________________________________________________*/
/*                                                                                                              */
/*                                             방의 세부 정보에 대한 질의                                        */
/*______________________________________________________________________________________________________________*/

public class LMCS_TableInfoReq : HS_PK_HEADER
{
    public byte bGSNo;			// GS index
    public ushort wTableNo;			// J.Table_Options의 pFGTBO->wTalbeOptionNo 값
    public byte bShowPassDlg;

    public override int ReadContent(byte[] buff, int index) { return index; }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        // Wire layout: 1 byte server number, 2 bytes table number in host byte order, then 1 byte
        // flag.
        buffer.Add(bGSNo);
        buffer.AddRange(BitConverter.GetBytes(wTableNo));
        buffer.Add(bShowPassDlg);
    }
}

public class LMSC_TableInfoRes : HS_PK_HEADER
{
    public MS_GSInfo gs_info = new MS_GSInfo();
    public UInt16 wTableNo;			// J.Table_Options의 pFGTBO->wTalbeOptionNo 값
    public string szTablePW = "";				// 방 암호 넣어줌.	
    public byte bMaxSeat;			// 최대 seat 넣어줌
    public byte bShowPassDlg;

    public byte bErrorCode;

    public enum Code
    {
        ER_NO = 0,
        ER_CANT_FIND = 1,
    };

    public override int ReadContent(byte[] buff, int index)
    {
        index = gs_info.ReadContents(buff, index);

        wTableNo = BitConverter.ToUInt16(buff, index); index += (int)SIZE.USHORT;
        // The table password is a fixed 26-byte ASCII field. Its full width is consumed whatever
        // the string's length.
        szTablePW = ReadASCIIArray(buff, index, 26); index += 26;
        bMaxSeat = buff[index]; index++;
        bShowPassDlg = buff[index]; index++;
        bErrorCode = buff[index]; index++;

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer) { }
}

/*______________________________________________________________________________________________________________*/
/*                                                                                                              */
/*                                             레이크백     패스워드 수정                                  */
/*______________________________________________________________________________________________________________*/


// 레이크백 요청하기
public class LMCS_RakeBackReq : HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index) { return index; }

    public override void WriteContent(System.Collections.ArrayList buffer) { }
}

public class LMSC_RakeBackRes : HS_PK_HEADER
{
    public enum Code
    {
        ER_NO = 0, ER_DB_ERROR
    };

    public byte bErrorCode;
    public Int64 n64RakeBackMoney;

    public override int ReadContent(byte[] buff, int index)
    {
        bErrorCode = buff[index]; index++;
        // The error code comes first, then the 8-byte amount, even when the error code reports
        // failure.
        n64RakeBackMoney = BitConverter.ToInt64(buff, index); index += (int)SIZE.LONG;

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer) { }
}

public class LMCS_GoldRakeBackReq : HS_PK_HEADER
{
    /// <summary>
    /// This returns 0 instead of the incoming index, unlike the sibling request readers.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) { return 0; }

    public override void WriteContent(System.Collections.ArrayList buffer) { }
}

public class LMSC_GoldRakeBackRes : HS_PK_HEADER
{
    public enum Code
    {
        ER_NO = 0, ER_DB_ERROR
    };

    public byte bErrorCode;
    public Int64 n64RakeBackGold;

    public override int ReadContent(byte[] buff, int index)
    {
        bErrorCode = buff[index]; index++;
        n64RakeBackGold = BitConverter.ToInt64(buff, index); index += (int)SIZE.LONG;

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer) { }

}


// 비밀번호 갱신
public class LMCS_PasswordChangeReq : HS_PK_HEADER
{
    public string szOldPassword = "";
    public string szNewPassword = "";

    public override int ReadContent(byte[] buff, int index) { return index; }

    public override void WriteContent(System.Collections.ArrayList buffer) {
        // Both passwords are written as fixed 16-byte ASCII fields, old then new, giving 32 bytes
        // in all.
        WriteASCIIArray(buffer, szOldPassword, 16);
        WriteASCIIArray(buffer, szNewPassword, 16);
    }
}

public class LMSC_PasswordChangeRes : HS_PK_HEADER
{
    public enum Code
    {
        ER_NO = 0, ER_PREV_NO_MATCH, ER_PW_SIZE, ER_DB_ERROR
    };

    public byte bErrorCode;
    public string szNewPassword = "";

    public override int ReadContent(byte[] buff, int index)
    {
        bErrorCode = buff[index]; index++;
        // The echoed password occupies a fixed 16 bytes.
        szNewPassword = ReadASCIIArray(buff, index, 16); index += 16;

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer) { }
}

/*______________________________________________________________________________________________________________*/
/*                                                                                                              */
/*                                            메일 수정                                                         */
/*______________________________________________________________________________________________________________*/

// 메일 주소 갱신
public class LMCS_MailAddressChangeReq : HS_PK_HEADER
{
    public string szMailAddress = "";

    public override int ReadContent(byte[] buff, int index) { return index; }

    public override void WriteContent(System.Collections.ArrayList buffer) {
        // The address is sent in a 64-byte ASCII field.
        WriteASCIIArray(buffer, szMailAddress, 64);
    }
}

public class LMSC_MailAddressChangeRes : HS_PK_HEADER
{
    public enum Code
    {
        ER_NO = 0, ER_PREV_EMAIL, ER_FAILED
    };

    public byte bErrorCode;
    public string szMailAddress = "";

    public override int ReadContent(byte[] buff, int index)
    {
        bErrorCode = buff[index]; index++;
        // The reply reads only 16 bytes for the address, against the 64 bytes written in the
        // request.
        szMailAddress = ReadASCIIArray(buff, index, 16); index += 16;

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer) { }
}

/*______________________________________________________________________________________________________________*/
/*                                                                                                              */
/*                                              |        프로필       |                                        */
/*______________________________________________________________________________________________________________*/

public class LMCS_UserProfileReq : HS_PK_HEADER
{
    public int nUserNo;                      					
    public override int ReadContent(byte[] buff, int index) { return index; }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nUserNo));
    }
}

public class LMSC_UserProfileRes : HS_PK_HEADER
{
    public MS_UserProfile user_profile = new MS_UserProfile();
    public int nUserNo;                      // 프로필 수신자

    public override int ReadContent(byte[] buff, int index) {
        // The profile block comes before the recipient's user number.
        index = user_profile.ReadContents(buff, index);
        nUserNo = BitConverter.ToInt32(buff, index); index += (int)SIZE.INT;
        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer) { }

    public void Log()
    {
        UnityEngine.Debug.Log("LMSC_UserProfileRes UserNo:" + nUserNo + " NickName:" + user_profile.osNickName
            + " bRankGrade:" + user_profile.bRankGrade + " bMonthlyArenaRanking:" + user_profile.bMonthlyArenaRanking
            + " Play (holdem:" + user_profile.nPlayHoldem + " Omaha:" + user_profile.nPlayOmaha + " Tourna:" + user_profile.nPlayTournament + " SitAndGo:" + user_profile.nPlayQuarevanHoldem + ")"
            + " WinRate (holdem:" + user_profile.bWinningRateHoldem + " Omaha:" + user_profile.bWinningRateOmaha + " Tourna:" + user_profile.bWinningRateTournament + " SitAndGo:" + user_profile.bWinningRateQuarevanHoldem + ")"
            + " Holdem " + user_profile.nHoldemPrePlopFolded + " " + user_profile.nHoldemPlopFolded + " " + user_profile.nHoldemTurnFolded + " " + user_profile.nHoldemRiverFolded
            + " Omaha " + user_profile.nOmahaPrePlopFolded + " " + user_profile.nOmahaPlopFolded + " " + user_profile.nOmahaTurnFolded + " " + user_profile.nOmahaRiverFolded
            + " Tourna " + user_profile.nTourneyPrePlopFolded + " " + user_profile.nTourneyPlopFolded + " " + user_profile.nTourneyTurnFolded + " " + user_profile.nTourneyRiverFolded
            + " Sit&Go " + user_profile.nQuarevanHoldemPrePlopFolded + " " + user_profile.nQuarevanHoldemPlopFolded + " " + user_profile.nQuarevanHoldemTurnFolded + " " + user_profile.nQuarevanHoldemRiverFolded
            + " nPlayBaccarat:" + user_profile.nPlayBaccarat + " n64BigpotBaccarat:" + user_profile.n64BigpotBaccarat);
    }
}

/*______________________________________________________________________________________________________________*/
/*                                                                                                              */
/*                                    토너먼트 탭에서 사용하는 메세지                                            */
/*______________________________________________________________________________________________________________*/

public class LMCS_TListReq : HS_PK_HEADER
{
    public byte bSINo;
    public override int ReadContent(byte[] buff, int index) { return index; }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        buffer.Add(bSINo);
    }
}

public class LMSC_TListRes : HS_PK_HEADER
{
    public byte bSINo;                  // 받은 요청 index -> Reserved, 로비에 접속한 사람마다 GS와 연결되는 Socket이 다르기 때문에 굳이 SINo를 주고받을 필요가 없다.

    public UInt16 wTournamentCnt;

    public byte bSendAll;               // 3비트는 받는 사람이 알아서 판단해서 하도록 처리 해주자.

    public MS_T_TourInfo[] infos;       // Data, 동적할당으로 처리하자.

    public string wszTournamentName = "";       // 하나만 보낼 목적으로 E_NAME을 사용한다.

    public override int ReadContent(byte[] buff, int index)
    {
        bSINo = buff[index]; index++;
        wTournamentCnt = BitConverter.ToUInt16(buff, index); index += (int)SIZE.USHORT;
        bSendAll = buff[index]; index++;

        // With a count of zero, infos stays null and is not an empty array. Callers must check for
        // null.
        if (wTournamentCnt > 0)
        {
            infos = new MS_T_TourInfo[wTournamentCnt];
            for (int i = 0; i < wTournamentCnt; i++)
            {
                infos[i] = new MS_T_TourInfo();
                index = infos[i].ReadContents(buff, index);
            }
        }

        // The name is a fixed 101-character UTF-16 field taking 202 bytes. It comes after all
        // wTournamentCnt entries, so the index must already be past the list.
        wszTournamentName = ReadUTF16Array(buff, index, 101); index += 202;

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer) { }
}

// 갱신: 인원 수
public class LMSC_TListChangePlayer : HS_PK_HEADER
{
    public Int32 nTournamentNo;   // 인원이 변경된 토너먼트
    public UInt16 wTotalEntrantCnt;  // 변경된 인원 수

    public override int ReadContent(byte[] buff, int index)
    {
        nTournamentNo = BitConverter.ToInt32(buff, index); index += (int)SIZE.INT;
        wTotalEntrantCnt = BitConverter.ToUInt16(buff, index); index += (int)SIZE.USHORT;

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        // Not Used
    }
}

// 갱신: 상태
public class LMSC_TListChangeState : HS_PK_HEADER
{
    public Int32 nTournamentNo;       // 상태가 변경된 토너먼트 번호
    public byte bCurrentState;          // eTournamentState 변경된 상태

    public override int ReadContent(byte[] buff, int index)
    {
        nTournamentNo = BitConverter.ToInt32(buff, index); index += (int)SIZE.INT;
        bCurrentState = buff[index]; index++;

        // This returns 0 instead of the advanced index, so a caller that chains on the return
        // value restarts at the buffer's start.
        return 0;
    }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
    }
}

// 토너먼트 새로 생긴거 내려주기
public class LMSC_TListCreate : HS_PK_HEADER
{
    // 일반 정보
    public MS_T_TourInfo t_tour_info = new MS_T_TourInfo();
    
    public string wszTournamentName = ""; 

    public override int ReadContent(byte[] buff, int index)
    {
        index = t_tour_info.ReadContents(buff, index);
        wszTournamentName = ReadUTF16Array(buff, index, 101); index += 202;

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer) { }
}

public class LMCS_TSemiInfoReq : HS_PK_HEADER
{
    public Int32 nTournamentNo;
    public override int ReadContent(byte[] buff, int index) { return 0; }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nTournamentNo));
    }
}

public class LMSC_TSemiInfoRes : HS_PK_HEADER
{
    public Int32 nTournamentNo;

    public MS_T_SemiInfo t_semi_info = new MS_T_SemiInfo();

    public string wszDescription = "";       // 하나만 보낼 목적으로 E_NAME을 사용한다.

    public override int ReadContent(byte[] buff, int index)
    {
        // The semi-info block precedes nTournamentNo on the wire, and the description is a fixed
        // 202-byte field after it.
        index = t_semi_info.ReadContents(buff, index);
        nTournamentNo = BitConverter.ToInt32(buff, index); index += (int)SIZE.INT;
        wszDescription = ReadUTF16Array(buff, index, 101); index += 202;

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer) { }
}

public class LMCS_TReEntryUserDataReq : HS_PK_HEADER
{
    public Int32 nTournamentNo;
    public override int ReadContent(byte[] buff, int index) { return 0; }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nTournamentNo));
    }
}

public class LMSC_TReEntryUserDataRes : HS_PK_HEADER
{
    // 이 메세지는 정상적인 경우애는 내려가지 않는다. 문제가 생겨서 복귀되었을 때에만 내린다.

    // 1. 복귀한 사람이 리엔트리를 가지고 있어서 접속한 경우
    // 2. 리엔트리는 없지만 초기 재정비 시간 안에 들어온 경우
    
    public UInt16 wTournamentCnt;
    public byte bSendAll;               // 3비트는 받는 사람이 알아서 판단해서 하도록 처리 해주자.

    public List<MS_TReEntryUserData>	infos;	// 티켓이 많을 것으로 예상해서 리스트로 처리하도록 하였음.
    // 유저가 갖고 있는 토너먼트 리엔트리 번호 -> 해당 값을 가지고 있어야 바이인 창에서 리엔트리티켓을 처리할 수 있다.

    public override int ReadContent(byte[] buff, int index)
    {
        wTournamentCnt = BitConverter.ToUInt16(buff, index); index += (int)SIZE.USHORT;
        bSendAll = buff[index]; index++;

        // With a count of zero, infos stays null. The entries are variable-size structs read back
        // to back.
        if (wTournamentCnt > 0)
        {
            infos = new List<MS_TReEntryUserData>();
            for (int i = 0; i < wTournamentCnt; i++)
            {
                MS_TReEntryUserData data = new MS_TReEntryUserData();
                index = data.ReadContents(buff, index);
                infos.Add(data);
            }
        }

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer) { }
}

public class LMSC_TLViewChangeReq : HS_PK_HEADER
{
    public Int32 nTournamentNo;
    public byte bView;
    public override int ReadContent(byte[] buff, int index) { return index; }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        // 4-byte tournament number followed by a 1-byte view flag.
        buffer.AddRange(BitConverter.GetBytes(nTournamentNo));
        buffer.Add(bView);
    }
}

public class LMSC_TLBlindOption : HS_PK_HEADER
{
    public Int32 nTournamentNo;
    public MS_T_BlindInfo t_blind_info = new MS_T_BlindInfo();

    public override int ReadContent(byte[] buff, int index)
    {
        // Here the nested struct precedes nTournamentNo on the wire, although the field is
        // declared first.
        index = t_blind_info.ReadContents(buff, index);

        nTournamentNo = BitConverter.ToInt32(buff, index); index += (int)SIZE.INT;

        // The big-blind levels follow the blind struct and tournament number: bLevelCount entries
        // of 4 bytes each. Example: 12 levels take 48 bytes. With zero levels, dwBigBlind keeps
        // whatever ReadContents left in it.
        if (t_blind_info.bLevelCount > 0)
        {
            t_blind_info.dwBigBlind = new uint[t_blind_info.bLevelCount];
            for (int i = 0; i < t_blind_info.bLevelCount; i++)
            {
                t_blind_info.dwBigBlind[i] = BitConverter.ToUInt32(buff, index); index += (int)SIZE.UINT;
            }
        }

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
    }
}

public class LMSC_TMLobbyInfoRes : HS_PK_HEADER
{
    // A bit of t_tour_info.bCurrentState (FPDefineMC.MD_CTS_*): rebuy and add-on stay open during late
    // registration, and when its bit clears (the lobby info asked after eSI_END_REBUYADDON) no
    // more entries are taken.
    public enum eState
    {
        eST_TMT_RUNNING_REBUYADDONEND = FPDefineMC.MD_CTS_LATERAGISTRATION,
    }

    // ticketNo와 일치하는 tournament info 
    public MS_T_TourInfo t_tour_info = new MS_T_TourInfo();
    public string wszTournamentName = "";      // 하나만 보낼 목적으로 E_NAME을 사용한다.

    // ticketNo와 일치하는 semi info
    public MS_T_SemiInfo t_semi_info = new MS_T_SemiInfo();
    public string wszDescription = "";       // 하나만 보낼 목적으로 E_NAME을 사용한다.

    // 상금 정보
    public MS_T_ChipInfo t_chip_info = new MS_T_ChipInfo();

    public byte bPrizeSet;                       // 상금 Set 여부
    public uint dwRemainOrPassedTime;               // 등록 마감 후 시작시간까지 ->. 시작시간 종료후 끝나는 시간 -> 0  
    public UInt16 wRemainPlayer;						// 남은 플레이어 수
    public UInt16 wMaxRegistration;                  // 최대 가입/허용 인원
    public UInt16 wMinRegistration;                  // 최소 인원
    public Int64 n64PrizePerTicket;                 // Ticket 당 뽑는 상금 ->. CHIP_TYPE_SIT만 동작.
    public byte bTicketNameLength;
    public byte bPopupFoirMobile;

    public Int32 nPrevTournamentNo;          // 이전 번호, 옵션에서 이전토너먼트 보여주기.
    public Int32 nNextTournamentNo;          // 다음 번호, 옵션에서 다음 토너먼트 보여주기.

    public DateTime reallocalStartTime;

    public string wszTicketName = "";

    public override int ReadContent(byte[] buff, int index)
    {
        // Field order is fixed by the wire layout: the tournament info, semi info and chip info
        // blocks come before the scalar fields.
        index = t_tour_info.ReadContents(buff, index);
        
        index = t_semi_info.ReadContents(buff, index);
        index = t_chip_info.ReadContents(buff, index);

        bPrizeSet = buff[index]; index++;
        dwRemainOrPassedTime = BitConverter.ToUInt32(buff, index); index += (int)SIZE.UINT;
        wRemainPlayer = BitConverter.ToUInt16(buff, index); index += (int)SIZE.USHORT;

        wMaxRegistration = BitConverter.ToUInt16(buff, index); index += (int)SIZE.USHORT;
        wMinRegistration = BitConverter.ToUInt16(buff, index); index += (int)SIZE.USHORT;

        n64PrizePerTicket = BitConverter.ToInt64(buff, index); index += (int)SIZE.LONG;
        bTicketNameLength = buff[index]; index++;
        bPopupFoirMobile = buff[index]; index++;

        nPrevTournamentNo = BitConverter.ToInt32(buff, index); index += (int)SIZE.INT;
        nNextTournamentNo = BitConverter.ToInt32(buff, index); index += (int)SIZE.INT;

        // The three strings are read in the order tournament name, description, ticket name. Each
        // length is a UTF-16 character count from an earlier field, so the byte size is twice that
        // count. Example: bTourNameLength 10 takes 20 bytes. The structs read above must be parsed
        // first, because they supply these lengths.
        wszTournamentName = ReadUTF16Array(buff, index, t_tour_info.bTourNameLength * 2); index += t_tour_info.bTourNameLength * 2;

        wszDescription = ReadUTF16Array(buff, index, t_semi_info.wTourDesLength * 2); index += t_semi_info.wTourDesLength * 2;

        wszTicketName = ReadUTF16Array(buff, index, bTicketNameLength * 2); index += bTicketNameLength * 2;

        // The start time is anchored to the local clock at the moment of parsing, so it drifts by
        // however long the packet waited before being read.
        reallocalStartTime = DateTime.Now;
        // A state below 8 means the time counts down, so the start lies dwRemainOrPassedTime
        // seconds ahead. Otherwise it counts up and the start lies that many seconds in the past.
        // Example: state 3 with 120 gives now + 2 minutes; state 9 with 120 gives now - 2 minutes.
        if (t_tour_info.bCurrentState < 8)
        {
            reallocalStartTime = reallocalStartTime.AddSeconds(dwRemainOrPassedTime);
        }
        else
        {
            // The value is widened to Int64 before negation. Negating the uint directly would not
            // give a negative count of seconds.
            reallocalStartTime = reallocalStartTime.AddSeconds(-(Int64)dwRemainOrPassedTime);
        }

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer) { }

    public void PrintLog()
    {
        UnityEngine.Debug.Log(
            "LMSC_TMLobbyInfoRes " + t_tour_info.nTournamentNo
            + "\n TournaInfo - " + t_tour_info.GetLogString()
            + "\n SemiInfo - " + t_semi_info.GetLogString()
            + "\n ChipInfo - " + t_chip_info.GetLogString()
            + "\n bPrizeSet:" + bPrizeSet);
    }
}

# region 모바일

public class LMCS_MTableListReq : HS_PK_HEADER
{
    public byte bSINo;

    public LMCS_MTableListReq()
    {
        // The mobile requests set their header words in the constructor, so every instance sends
        // this message id with no further setup.
        HWord = 20490;
        LWord = 45059;
    }

    public override int ReadContent(byte[] buff, int index) { return 0; }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        buffer.Add(bSINo);
    }
}

public class LMSC_MTableListRes : HS_PK_HEADER
{
    public byte bSINo;                  // 받은 요청 index -> Reserved, 로비에 접속한 사람마다 GS와 연결되는 Socket이 다르기 때문에 굳이 SINo를 주고받을 필요가 없다.
    public byte bChannelCnt;            // 채널 수
    public MS_MCChannelInfo[] bChnnelInfo;      // GS의 정보.. 준비된 채널 넣어주기

    public override int ReadContent(byte[] buff, int index)
    {
        bSINo = buff[index]; index += (int)SIZE.BYTE;
        bChannelCnt = buff[index]; index += (int)SIZE.BYTE;

        // A zero channel count leaves bChnnelInfo null.
        if (bChannelCnt > 0)
        {
            bChnnelInfo = new MS_MCChannelInfo[bChannelCnt];

            for (int i = 0; i < bChannelCnt; i++)
            {
                bChnnelInfo[i] = new MS_MCChannelInfo();
                index = bChnnelInfo[i].ReadContents(buff, index);
            }
        }

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        // 서버 >> 클라이언트
    }
}

public class LMCS_MTableInfoReq : HS_PK_HEADER
{
    public byte bSINo;                  // 받은 요청 index -> Reserved, 로비에 접속한 사람마다 GS와 연결되는 Socket이 다르기 때문에 굳이 SINo를 주고받을 필요가 없다.
    public UInt16 wTalbeOptionNo;       // J.Table_Options의 pFGTBO->wTalbeOptionNo 값

    public LMCS_MTableInfoReq()
    {
        // Same high word as the mobile table list request, with a different low word selecting the
        // table info message.
        HWord = 20490;       // Header word
        LWord = 45061;      // low word
    }

    public override int ReadContent(byte[] buff, int index) { return 0; }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        buffer.Add(bSINo);
        buffer.AddRange(BitConverter.GetBytes(wTalbeOptionNo));
    }
}

public class LMSC_MTableInfoRes : HS_PK_HEADER
{
    public byte[] dwServerip = new byte[4];	// serverip
    public UInt16 wPort;	  	  	   // Client to Port
    public UInt16 wTableNo;	  	  	   // TableNo

    public override int ReadContent(byte[] buff, int index)
    {
        // The 4-byte IPv4 address is copied raw; the advance uses SIZE.UINT, the same width as
        // those 4 bytes.
        System.Buffer.BlockCopy(buff, index, dwServerip, 0, 4); index += (int)SIZE.UINT;
        wPort = BitConverter.ToUInt16(buff, index); index += (int)SIZE.USHORT;
        wTableNo = BitConverter.ToUInt16(buff, index); index += (int)SIZE.USHORT;

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer) { }
}

public class LMCS_MViewChangeReq : HS_PK_HEADER
{
    public byte bLobbyView;

    public override int ReadContent(byte[] buff, int index) { return index; }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        buffer.Add(bLobbyView);
    }
}






// Req/Ans ListResgisteed
public class LMCS_MEnableRegTourReq : HS_PK_HEADER
{
    public Int32 nTicketNo;

    public override int ReadContent(byte[] buff, int index) { return index; }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        // The Int32 is added as its 4 bytes, as the other writers do with BitConverter.GetBytes.
        buffer.AddRange(BitConverter.GetBytes(nTicketNo));
    }
}

public class MS_M_EnableRegTourInfo
{
    //
    // 프로토콜에 사용
    //

    // 토너먼트 정보
    public Int32 nTournamentNo;          // Global Network No (wChannelNo(8) << 24 | T_TOUR_CTRL_INFO.loc_no_top program version)
    public UInt32 tStartTime;            // E_TOUR_TABLE_INFO 토너먼트 시작 시간
    public UInt32 tRegistEndTime;        // 토너먼트 등록 마감 시간
    public Int64 n64TotalPrize;                // 총상금 (실상금 or 하우스 머니)
    public byte bTournamentType;		// 일반:0, 치킨:1 ... = enum eChipInfoType
    // 총 예약 수
    public UInt16 wTotalEntrantCnt;      // 등록한 인원
    public byte bCurrentState;              // 등록 시간 등 그 상태값 = enum eTournamentState
    public byte bParticipated;           // 자신 등록여부 -> 이건 이제 쓰지 않음

    /// <summary>
    /// Field order matches the wire layout. The reader is virtual, so an override can extend it; it
    /// must keep this prefix.
    /// </summary>
    public virtual int ReadContents(byte[] buff, int index)
    {
        nTournamentNo = BitConverter.ToInt32(buff, index); index += (int)SIZE.INT;
        tStartTime = BitConverter.ToUInt32(buff, index); index += (int)SIZE.UINT;
        tRegistEndTime = BitConverter.ToUInt32(buff, index); index += (int)SIZE.UINT;  
        n64TotalPrize = BitConverter.ToInt64(buff, index); index += (int)SIZE.LONG;

        bTournamentType = buff[index]; index += (int)SIZE.BYTE;			// 파일럿 서비스와 치킨에 따라 분류하도록 하자.
        wTotalEntrantCnt = BitConverter.ToUInt16(buff, index); index += (int)SIZE.USHORT;
        bCurrentState = buff[index]; index += (int)SIZE.BYTE;

        // 등록 완료한 사용자
        bParticipated = buff[index]; index += (int)SIZE.BYTE;

        return index;
    }
};


// 모바일 단독 접속 예상 시점
// 최초 진입
// 티켓 충전
// 티켓 생성될 때
// 내 티켓 기반 토너먼트들이 End 될 때
// 토너먼트 등록할 때
// 동기화 문제가 생겼을 때

// 응답 : 방장방 등록한 사람이 변경됐을 때 or 틱 변화
// 참여 중인 토너먼트 정보...
// 오름차순 정렬, 최대 4~6개 -> 회당 2KByte.. 
// 변경 사항 리스트 -> 복잡도 증가..
// 대부분 클라이언트에서 요청을 할 것이고 응답이 거의 2KByte 수준이라 전체 갱신으로 수행하도록 한다.
// 프로그램 설계의 난항이 있는데 예를 들어
// UI_MyFreeRoomTab, UI_MyFreeRoomWindow, UI_MyFreeRoom_TicketInfoView
// UI_MyFreeRoom_EnableToRegisterTour, UI_MyFreeRoom_RegistedTourYet
// 총 6개의 컴포넌트에서 sync 할 수 있도록 프로그램 작성이 필요하므로 신중하게 디자인 하자.

public class LMSC_M_EnabelRegTourRes : HS_PK_HEADER			// LB_MYFREEROOM_ENABLE_REG_TOUR_REQ(715)
{
    public Int32 nTicketNo;                  // 티켓 번호

    // 응답 범위
    public UInt16 wTournamentCnt;      // 토너먼트 개수
    public byte bSendAll;               // 3비트는 받는 사람이 알아서 판단해서 하도록 처리 해주자.
                                        // infos * wTournamentCnt 개로 이어져있음.
    public List<MS_M_EnableRegTourInfo> infos;  // Client 들어왔을 때,
                                                // 등록 마감 시간
                                                // 넣어진 인원 수

    public override int ReadContent(byte[] buff, int index)
    {
        nTicketNo = BitConverter.ToInt32(buff, index); index += (int)SIZE.INT;			// 티켓 번호
        wTournamentCnt = BitConverter.ToUInt16(buff, index); index += (int)SIZE.USHORT;
        bSendAll = buff[index]; index += (int)SIZE.BYTE;

        // A zero count leaves infos null. Each entry is 23 bytes: 4+4+4+8+1+2+1+1.
        if (wTournamentCnt > 0)
        {
            infos = new List<MS_M_EnableRegTourInfo>();
            for (int i = 0; i < wTournamentCnt; i++)
            {
                MS_M_EnableRegTourInfo data = new MS_M_EnableRegTourInfo();
                index = data.ReadContents(buff, index);
                infos.Add(data);
            }
        }

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer) { }
}


public class MS_M_RegistedTourInfo
{
    //
    // 프로토콜에 사용
    //

    // 토너먼트 정보
    public Int32 nTournamentNo;          // Global Network No (wChannelNo(8) << 24 | T_TOUR_CTRL_INFO.loc_no_top program version)
    public UInt32 tStartTime;            // E_TOUR_TABLE_INFO 토너먼트 시작 시간
    public UInt32 tRegistEndTime;        // E_TOUR_TABLE_INFO 토너먼트 등록 마감 시간
    public Int64 n64TotalPrize;                // T_CHIP_INFO 총상금 (실상금 or 하우스 머니)
    public byte bTournamentType;		// 일반:0, 치킨:1 ... = enum eChipInfoType
    // 총 예약 수

    public virtual int ReadContents(byte[] buff, int index)
    {
        nTournamentNo = BitConverter.ToInt32(buff, index); index += (int)SIZE.INT;
        tStartTime = BitConverter.ToUInt32(buff, index); index += (int)SIZE.UINT;
        tRegistEndTime = BitConverter.ToUInt32(buff, index); index += (int)SIZE.UINT;  
        n64TotalPrize = BitConverter.ToInt64(buff, index); index += (int)SIZE.LONG;

        bTournamentType = buff[index]; index += (int)SIZE.BYTE;			// 파일럿 서비스와 치킨에 따라 분류하도록 하자.

        return index;
    }
};


// 모바일 단독 접속 예상 시점
// 최초 진입
// 티켓 충전
// 티켓 생성될 때
// 내 티켓 기반 토너먼트들이 End 될 때
// 토너먼트 등록할 때
// 동기화 문제가 생겼을 때

// 응답 : 방장방 등록한 사람이 변경됐을 때 or 틱 변화
// 참여 중인 토너먼트 정보...
// 오름차순 정렬, 최대 4~6개 -> 회당 2KByte.. 
// 변경 사항 리스트 -> 복잡도 증가..
// 대부분 클라이언트에서 요청을 할 것이고 응답이 거의 2KByte 수준이라 전체 갱신으로 수행하도록 한다.
// 프로그램 설계의 난항이 있는데 예를 들어
// UI_MyFreeRoomTab, UI_MyFreeRoomWindow, UI_MyFreeRoom_TicketInfoView
// UI_MyFreeRoom_EnableToRegisterTour, UI_MyFreeRoom_RegistedTourYet
// 총 6개의 컴포넌트에서 sync 할 수 있도록 프로그램 작성이 필요하므로 신중하게 디자인 하자.

public class LMSC_M_RegistedTourListInfo : HS_PK_HEADER
{
    // wHWord |= LS_MYFREEROOM_MSTO_TOURALL(0x0200)
    public UInt16 wTournamentCnt;      // 토너먼트 개수
    public byte bSendAll;               // 3비트는 받는 사람이 알아서 판단해서 하도록 처리 해주자.
                                        // infos * wTournamentCnt 개로 이어져있음.
    public List<MS_M_RegistedTourInfo> infos;  // Client 들어왔을 때,
                                               // 등록 마감 시간
                                               // 넣어진 인원 수

    public override int ReadContent(byte[] buff, int index)
    {
        wTournamentCnt = BitConverter.ToUInt16(buff, index); index += (int)SIZE.USHORT;
        bSendAll = buff[index]; index += (int)SIZE.BYTE;

        // A zero count leaves infos null. Each entry is 21 bytes: 4+4+4+8+1.
        if (wTournamentCnt > 0)
        {
            infos = new List<MS_M_RegistedTourInfo>();
            for (int i = 0; i < wTournamentCnt; i++)
            {
                MS_M_RegistedTourInfo data = new MS_M_RegistedTourInfo();
                index = data.ReadContents(buff, index);
                infos.Add(data);
            }
        }

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer) { }
}

/*______________________________________________________________________________________________________________*/
// 인원 리스트


public class LMSC_TLEntrantsInfo : HS_PK_HEADER     // 해당 GS에 참여한 인원 정보
{
    public Int32 nTournamentNo;          // 자신과 관련된 토너먼트 번호

    // 등록된 유저 수
    public UInt16 wTotalEntrantCnt;      // 등록 총 인원
    public byte bSendAll;               // SendAll 여부 설정하기. 기본적으로 갱신이 아니면 경우에 따라서는 넣어주도록 한다.

    public List<MS_T_EntrantInfo> infos;      // 티켓 번호와 연관되므로 리스트를 이용해서 처리할 수 있도록 한다.

    public override int ReadContent(byte[] buff, int index)
    {
        nTournamentNo = BitConverter.ToInt32(buff, index); index += (int)SIZE.INT;
        wTotalEntrantCnt = BitConverter.ToUInt16(buff, index); index += (int)SIZE.USHORT;
        bSendAll = buff[index]; index += (int)SIZE.BYTE;

        // wTotalEntrantCnt is the number of entries in this packet, and the loop reads exactly
        // that many.
        if (wTotalEntrantCnt > 0)
        {
            infos = new List<MS_T_EntrantInfo>();
            for (int i = 0; i < wTotalEntrantCnt; i++)
            {
                MS_T_EntrantInfo data = new MS_T_EntrantInfo();
                index = data.ReadContents(buff, index);
                infos.Add(data);
            }
        }

        // Bit 1 of bSendAll marks a full list: this message replaces the stored one. Without it,
        // the entrants read here are appended to the stored message's list. That append assumes an
        // earlier full message was stored, so a partial packet arriving first has no list to
        // extend.
        if (Define.BITCOMPARE(bSendAll, 1u))
        {
            // The store is keyed by -999, so the entrant list is shared per message type and not
            // per tournament. A full list for one tournament replaces any other tournament's list.
            DataHelperMultiple.Instance(-999).Overwrite<LMSC_TLEntrantsInfo>(this);
        }
        else if (infos != null)
        {
            DataHelperMultiple.Instance(-999).Find<LMSC_TLEntrantsInfo>().infos.AddRange(infos);
        }

        // Bit 16 asks for a re-sort of the stored list after the merge above. The stored list is
        // sorted, not the local infos, so the order covers every entrant accumulated so far.
        if (Define.BITCOMPARE(bSendAll, 16u))
        {
            LMSC_TLEntrantsInfo data = DataHelperMultiple.Instance(-999).Find<LMSC_TLEntrantsInfo>();
            // Only lists with more than two entrants are sorted. The check reads the stored
            // wTotalEntrantCnt, not the stored list's actual length.
            if (data.wTotalEntrantCnt > 2)
            {
                // Entrants sort by ascending wRank, and within an equal rank by descending
                // n64Chips. Ties on both return 0, and the sort does not keep the order between
                // fully equal entrants.
                data.infos.Sort((MS_T_EntrantInfo s, MS_T_EntrantInfo d) => {
                    if (s.wRank < d.wRank) return -1;
                    if (s.wRank > d.wRank) return 1;
                    if (s.n64Chips > d.n64Chips) return -1;
                    if (s.n64Chips < d.n64Chips) return 1;
                    return 0;
                });
            }
        }

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer)
    { 
        // 서버 >> 클라이언트
    }
}


public class LMCS_T_ListReq : HS_PK_HEADER
{
    public byte bSINo;
    public override int ReadContent(byte[] buff, int index) { return index; }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        buffer.Add(bSINo);
    }
}

public class LMSC_T_ListResBase : HS_PK_HEADER
{
    public byte bSINo;                  // 받은 요청 index -> Reserved, 로비에 접속한 사람마다 GS와 연결되는 Socket이 다르기 때문에 굳이 SINo를 주고받을 필요가 없다.

    public UInt16 wTournamentCnt;

    public byte bSendAll;               // 3비트는 받는 사람이 알아서 판단해서 하도록 처리 해주자.

    /// <summary>
    /// This reads only the common list header. Anything after bSendAll is left at the returned
    /// index for a derived reader.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        bSINo = buff[index]; index++;
        wTournamentCnt = BitConverter.ToUInt16(buff, index); index += (int)SIZE.USHORT;
        bSendAll = buff[index]; index++;

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer) { }
   
}

#endregion
