/*
 * Holds the protocol constants, flag bits and enums shared by the client's message layer, plus
 * record classes that decode fixed-layout binary packets from a byte array. Each record's
 * ReadContents takes a buffer and a start offset, reads its fields in declared order with
 * System.BitConverter and HS_PK_HEADER.ReadASCIIArray, and returns the offset just past what it
 * consumed, so a caller chains records by passing each returned index to the next read. Composite
 * records such as MS_TableInfo, MS_UserList and MS_TableAccessInfo nest these calls, and the
 * tournament info classes extend one another by running the base reader first. Some records also
 * have WriteContents, which appends the same fields in the same order to an ArrayList for sending.
 * MS_T_SemiInfo's reader also copies its rebuy count into GameManager.Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Groups protocol values as const ints so they can serve as initializers in the nested enums
/// further down, which reuse several of them by name.
/// </summary>
public class FPDefineMC
{
    /* 버전체크 비트를 정의 하는 부분 */
    public const int MD_VERCHECK_TICKETCHANGE = 4;
    /// <summary>
    /// The MD_VERCHECK_* values run from 4 to 30, so each fits as a bit position inside a 32-bit
    /// int; for example, 1 &lt;&lt; MD_VERCHECK_GOLD is 1 &lt;&lt; 28 = 268435456, which is still
    /// positive.
    /// </summary>
    public const int MD_VERCHECK_TOURLIST_CHANGE = 5;
    public const int MD_VERCHECK_AVATA = 6;
    public const int MD_VERCHECK_CHIPTRANSFER = 7;
    public const int MD_VERCHECK_MOBILETOURPOPUP = 8;
    public const int MD_VERCHECK_MOBILETOURPOPUP2 = 9;
    public const int MD_VERCHECK_MACADDRESS_CHECK = 10;
    public const int MD_VERCEHCK_CHATBLOCK_CHECK = 12;                    // 채팅 차단옵션 비트 점
    public const int MD_VERCHECK_ADD_OMAHA_TOURNAMENT = 13;                     // ADD 오마하 차단 비트
    public const int MD_VERCHECK_ROOMLOBBYINFOTAB = 14;                     // 로비 영역과 인포 팝업 영역 분리
    public const int MD_VERCHECK_MOBILE7CARDTABLE = 15;                     // 모바일 7카드테이블 패치
    public const int MD_VERCHECK_SELECTCARDSHOW = 16;
    public const int MD_VERCHECK_SPORTSEVENT = 17;                     // 스포츠 이벤트 관련 추가
    public const int MD_VERCHECK_ADDMONEYPRIZE = 18;                     // 토너먼트 상금제 시작
    public const int MD_VERCHECK_ADDGNNOTICE = 19;                     // GN 공지 사항 (에만 적용)
    public const int MD_VERCHECK_ADDCHANNELINFO = 20;                     // GN 토너먼트에 채널정보 추가 되는 사항
    public const int MD_VERCHECK_ADDBLIND_BUYIN_INFO = 21;                     // 블라인드 레벨 변경시에 블라인드 정보 받기
    public const int MD_VERCHECK_RENEWAL = 22;                     // 2016년 4월 클라이언트 리뉴얼 
    public const int MD_VERCHECK_BUSTOUT_RANKING = 23;                     // 토너먼트 결과의 아우사이드 순위를 받아목록화 
    public const int MD_VERCHECK_BLACKJACK = 24;                     // 블랙잭 
    public const int MD_VERCHECK_SIX_PLUS_HO = 25;                     // 6+HO 
    public const int MD_VERCHECK_TOURLIST_TOTAL_PRIZE = 26;
    public const int MD_VERCHECK_MONTHLY_ARENA = 27;                     // Monthly Arena
    public const int MD_VERCHECK_GOLD = 28;                     // GOLD 
    public const int MD_VERCHECK_GOLD_TOUR = 29;                     // GOLD Tour
    public const int MD_VERCHECK_TOUR_UPGRADE = 30;
    public const int MD_MC_VERSION = 32;
    public const int MD_MC_LIMIT_VERSION = 2;

    /* 사용자 정보*/
    public const int MD_MAX_NICKNAME = 33;
    /// <summary>
    /// The MD_MAX_* sizes are byte widths of fixed string fields; the readers below move the offset
    /// by the full width whatever text the field holds, so a nickname read always advances 33
    /// bytes.
    /// </summary>
    public const int MD_MAX_USER_ID = 51;
    public const int MD_MAX_USER_PW = 16;
    public const int MD_MAX_MAIL_ADDRESS = 64;
    /* 테이블 정보*/
    public const int MD_MAX_WAITLISTREQ = 12;
    public const int MD_MAX_WAITLIST_INTABLE = 12;
    /// <summary>
    /// Width of the table password field that MS_CreateRoom and MS_TableAccessInfo read and write,
    /// so both records move the offset by exactly 26 bytes for it.
    /// </summary>
    public const int MD_MAX_TABLE_PW = 26;
    public const int MD_MAX_TOURNAMENT_PW = 8;
    /* 로그인 정보 */
    public const int MD_MAX_IP = 21;
    public const int MD_MAX_LOGIN_TOKEN = 33;
    /* 로비 정보 */
    public const int MD_MAX_LOBBY_CHAT = 513;
    public const int MD_MAX_TICKETNAME = 101;
    public const int MD_MAX_TOURNAMENT_NAME = 101;
    public const int MD_MAX_TOURNAMENT_DES = 501;
    public const int MD_MAX_SYSTEM_MESSAGE = 101;
    public const int MD_MAX_OPERATOR_MESSAGE = 301;
    public const int MD_MAX_AVATAR_IMAGE = 201;
    public const int MD_MAX_LANGUAGE = 5;
    /* 종목 정보 */
    public const int  MD_MAX_SEAT = 9;
    public const int MD_MAX_QUEST = 14;
    /* 시간 정보 */
    public const int MD_BUYIN_CANCEL_TIME = 60;         /* buyin 취소 가능 시간 */
    public const int MD_PREV_TGS_START_TIME = 180;      /* 토너먼트 임박시 게임 진행 블록 시간 */
    public const int MD_TOURNAMENT_REBUY_TIME = 12;     /* 토너먼트 재 참가 후 게임 진행 블록 시간 */
    ///////////////////////////////////////////////////////////////////////////////////
    /*  BUYIN 관련 가능 옵션 정보 */
    public const int MD_BT_FREE			       = 0;    /* 무료쿠폰 */
    /// <summary>
    /// ME_TourBuyinType reuses these values, so TBT_MONEY is 1 and TBT_TICKETONLY is 2; MD_BT_FREE
    /// (0) has no enum member.
    /// </summary>
    public const int MD_BT_MONEY			   = 1;    /* 머니 바이인 */
    public const int MD_BT_TICKET			   = 2;    /* 토너먼트 티켓 */
    ///////////////////////////////////////////////////////////////

    /* 서버 IP */
    public const int MD_MAX_BASE_URL = 129;

    ///////////////////////////////////////////////////////////////
    // 경기 리스트 정보 
    public const int MD_MAX_LEAGUE_NAME = 65;
    public const int MD_MAX_TEAM_NAME = 65;
    public const int MD_MAX_TEAM_INITIAL = 33;
    public const int MD_MAX_MATCH_PLACE = 65;                 // 경기 장소
    public const int MD_MAX_GAME_NAME = 33;
    public const int MD_MAX_SEASON_NAME = 33;

    ///////////////////////////////////////////////////////////////
    /*  각 옵션 별 사용가능 좀목 정보 */
    public const int MD_TO_NOUSE = 0;
        /// <summary>
        /// MD_TO_PC, MD_TO_MOBILE and MD_TO_WEB are separate bits (16, 32, 64) that sit above
        /// MD_TO_USE (1), so they can be OR-ed into one value; for example, usable on PC and mobile
        /// is 1 | 16 | 32 = 49.
        /// </summary>
        public const int	MD_TO_USE				= 1;
        public const int	MD_TO_PC				= (1<<4);
        public const int	MD_TO_MOBILE			= (1<<5);
        public const int    MD_TO_WEB				= (1<<6);

    ///////////////////////////////////////////////////////////////
    /* 토너넌트 옵션 */
    public const int MD_TOT_GUARANTEE       = 1;        /* 파원 보장 */
    public const int MD_TOT_TURBO           = 2;        /* 터보 */
    public const int MD_TOT_DOUBLE_BUYIN    = 4;        /* 더블 바이인 */
    public const int MD_TOT_LATEREGISTRATION= 8;        /* 레잇레지 */
    public const int MD_TOT_REBUY           = 16;       /* 리바이 */
    public const int MD_TOT_ADDON           = 32;       /* 에드온 */
    public const int MD_TOT_POKERLIFE       = 64;       /* 포커 라이프 */
    public const int MD_TOT_SECRET          = 0x80;     /* 비밀 토너먼트 */

    /* 토너먼트 상태 */
    public const int MD_CTS_NONE			    = 0x00;
    /// <summary>
    /// The tournament states are also one bit each, up to 0x80, so they fit in the byte
    /// bCurrentState. ME_TournamentState and ME_TourState take their values from this list.
    /// </summary>
    public const int MD_CTS_VIEW			    = 0x01;
    public const int MD_CTS_REGISTRATION	    = 0x02;     /* 참가 접수 */
    public const int MD_CTS_REG_CANCEL		    = 0x04;     /* 참가 접수 취소 */
    public const int MD_CTS_PLAY			    = 0x08;     /* 토너먼트 시작 */
    public const int MD_CTS_LATERAGISTRATION	= 0x10;     /* 레잇레지 */
    public const int MD_CTS_END			        = 0x20;     /* 토너먼트 종료 */
    public const int MD_CTS_HIDE			    = 0x40;     /* 보여줄 필요 없음 */
    public const int MD_CTS_CRASH               = 0x80;

    /* 토너먼트 상태 정보 */
    public const int MD_TS_REGISTRATION = 0x00;     /* 토너먼트 등록 */
    /// <summary>
    /// These MD_TS_* values count 0, 1, 2 and are not bit flags, unlike the MD_CTS_* set above, so
    /// they are compared with == rather than masked.
    /// </summary>
    public const int MD_TS_PLAY = 0x01;     // 토너먼트 시작
    public const int MD_TS_END = 0x02;     // 토너먼트 종료

    /* 토너먼트 가능한 용어 */
    public const int MD_TUCUT_PLAY = 1;     /* PC 게임 가능 */
    public const int MD_TUCUT_REBUY = 2;     /* 재참가 */
    public const int MD_TUCUT_DOUBLE_REBUY = 3;     /* 추가 바이인 */
    public const int MD_TUCUT_ADDON = 4;     /* 에드온 */

    /* PRIZE 종류 */
    public const int MD_PT_NONE = 0;
    /// <summary>
    /// The prize kinds are 0, 1, 2 and 4, so money and ticket can be OR-ed as 3 without clashing
    /// with MD_PT_CRASH.
    /// </summary>
    public const int MD_PT_MONEY = 1;
    public const int MD_PT_TICKET = 2;
    public const int MD_PT_CRASH = 4;

    //입장 형태 타입 체크 하기 
    public const int MD_ENTERTYPE_NORMAL_BUYIN = 1;       // 일반 바이인
    public const int MD_ENTERTYPE_LR_BUYIN = 2;       // 레잇 레지
    public const int MD_ENTERTYPE_REBUY = 3;       // 리바이

    //티켓,골드 입장시 사용자 수량 부족으로 거래 실패시 팝업 표시 타입
    public const int MD_TRT_BUYIN = 1;	//바인인 RRU_BUYIN 버튼
    public const int MD_TRT_DOUBLE_BUYIN = 2;	//바인인 DOUBLE_RRU_BUYIN 버튼
    public const int MD_TRT_TICKET = 3;	//티켓입장 TICKET_RRU_BUYIN 버튼
    public const int MD_TRT_DOUBLE_TICKET = 4;	//티켓입장 DOUBLE_TICKET_RRU_BUYIN 버튼
    public const int MD_TRT_REBUYIN = 5;	//리바인
    public const int MD_TRT_BUYIN_CANCEL = 6;  //buyin 취소

    // 토너먼트 공지 타입
    public const int MD_TNOTICE_NONE = 0x0;          // 공지 없음
    /// <summary>
    /// The notice bits can be combined; for example, 0x1 | 0x4 = 5 means both the 1-minute and the
    /// 10-minute notice.
    /// </summary>
    public const int MD_TNOTICE_1_MIN = 0x1;          // 1분 전에 공지 
    public const int MD_TNOTICE_5_MIN = 0x2;          // 5분 전에 공지
    public const int MD_TNOTICE_10_MIN = 0x4;          // 10 분 전에 공지
    public const int MD_TNOTICE_LOBBY = 0x8;          // 로비에서만 공지

    /////////////////////////////////////////////////////////////////////
    //   경기 공지 시간 
    public const int MD_EVENTNOTICE_NONE = 0x00; //  경기 시작 시간 공지 사항 없음
    public const int MD_EVENTNOTICE_07_MIN = 0x01; // 경기 시작 시간 07 분 전 공지 
    public const int MD_EVENTNOTICE_30_MIN = 0x02; // 경기 시작 시간 30 분 전 공지

    /////////////////////////////////////////////////////////////////////
    // 팀업 프로 통지 타입
    public const int MD_T_TEAM_PRO_NOTICE_NONE = 0x0;      // 통지 전혀 없음
    public const int MD_T_TEAM_PRO_NOTICE_7_MIN = 0x1;      // 7분 전에 통지한다 -
    public const int MD_T_TEAM_PRO_NOTICE_15_MIN = 0x2;      // 15 분 전에 통지한다 -


    /// <summary>
    /// The tour kinds are numbered 1 to 13 with no gaps. IS_SPECIAL_TAB_TOUR casts members to byte,
    /// and SIGN_TOUR_TYPE copies three of them.
    /// </summary>
    public enum ME_TourType
    {
        TT_BIG = 1,
        TT_LOAT_TO_BIG = 2,
        TT_TICKET = 3,
        TT_GUARANTED = 4,
        TT_FREEROLL = 5,
        TT_ETC = 6,
        TT_REGION = 7,
        TT_MIDDLE = 8,
        TT_LOAD_TO_MIDDLE = 9,
        TT_SIT_AND_GO = 10,
        TT_WPT = 11,
        TT_FCOP = 12,
        TT_SPECIAL_GUARANTED = 13,

    }
    public enum MANUAL_ANTE_TYPE
    {
        /// <summary>
        /// The ante choices are numbered 1 to 15 in the order they are declared, so 0 has no named
        /// member; MS_TableInfo_H carries a byte named bManualAnte.
        /// </summary>
        BBx01 = 1,
        BBx03 = 2,
        BBx05 = 3,
        BBx07 = 4,
        BBx09 = 5,
        BBx1 = 6,
        BBx2 = 7,
        BBx3 = 8,
        BBx4 = 9,
        BBx5 = 10,
        BBx6 = 11,
        BBx7 = 12,
        BBx8 = 13,
        BBx9 = 14,
        BBx10 = 15
    }
    public enum eSportEvent_State
    {
        /// <summary>
        /// The state numbers skip 4 to 8 and 10 to 126, so casting one of those bytes to this enum
        /// gives an unnamed value that matches no case here.
        /// </summary>
        eES_PurchaseWait = 0,           // 구입 대기 중
        eES_Purchased = 1,           // 구입 생성 되었을 경우
        eES_PurchaseEnd = 2,           // 구입창 마감시
        eES_EventEnd = 3,           // 경기 마감시
        eES_PurchaseStop = 9,           // 구입 중단시
        eES_ViewEnd = 127            // 강제 중지 또는 전체 숨기기
    }

    // 아래는 위 상수들(MD_CTS_*, MD_TOT_*, MD_BT_*, MD_TRT_*)과 ME_TourType 의 값을 쓴다
    public enum ME_TournamentState
    {
        /// <summary>
        /// These members equal the MD_CTS_* bits they are set from: REGISTERING is 0x02 and
        /// FINISHED is 0x20.
        /// </summary>
        REGISTERING = MD_CTS_REGISTRATION,
        FINISHED = MD_CTS_END,
    }

    public enum ME_TourState
    {
        /// <summary>
        /// TS_TERATE takes MD_CTS_CRASH, so (ME_TourState)0x80 is TS_TERATE.
        /// </summary>
        TS_REGIST = MD_CTS_REGISTRATION,
        TS_END = MD_CTS_END,
        TS_TERATE = MD_CTS_CRASH,
    }

    public enum ME_TourOptionType
    {
        /// <summary>
        /// ME_TourOptionType and ME_TourOption hold the same two bits, 4 and 0x80. For example, a
        /// bOptionType of 0x84 has both: 0x84 &amp; 4 is nonzero, and 0x84 &amp; 0x80 is nonzero.
        /// </summary>
        DOUBLE = MD_TOT_DOUBLE_BUYIN,
        SECRET = MD_TOT_SECRET,
    }

    public enum ME_TourOption
    {
        TO_ACC_DOUBLE = MD_TOT_DOUBLE_BUYIN,
        TO_SECRET = MD_TOT_SECRET,
    }

    public enum ME_TourBuyinType
    {
        TBT_MONEY = MD_BT_MONEY,
        TBT_TICKETONLY = MD_BT_TICKET,
    }

    public enum ME_TourBuyinFlag
    {
        /// <summary>
        /// The flags map onto the MD_TRT_* values 1, 2, 3, 4 and 6; MD_TRT_REBUYIN (5) has no
        /// member here.
        /// </summary>
        TBF_NORMAL = MD_TRT_BUYIN,
        TBF_ACCRE = MD_TRT_DOUBLE_BUYIN,
        TBF_TICKET = MD_TRT_TICKET,
        TBF_TICKET_ACCRE = MD_TRT_DOUBLE_TICKET,
        TBF_UNREGISTER = MD_TRT_BUYIN_CANCEL,
    }

    public enum ME_TournamentRegistrationType
    {
        /// <summary>
        /// Shares the value 6 with ME_TourBuyinFlag.TBF_UNREGISTER, since both come from
        /// MD_TRT_BUYIN_CANCEL.
        /// </summary>
        ETC_CANCEL = MD_TRT_BUYIN_CANCEL,
    }

    // 접속 유형(__bJoinType): TargetGameTable.eJoinType.ROOM_CONNECT_JOIN 과 같은 값
    public enum ME_ServiceType
    {
        ST_PLAYGAME = 1,
    }

    public enum SIGN_TOUR_TYPE
    {
        /// <summary>
        /// Copies the underlying numbers of three ME_TourType members, giving 1, 2 and 5, so a
        /// value can be cast between the two enums.
        /// </summary>
        STT_BIG = (int)ME_TourType.TT_BIG,
        STT_FREEROLL_BIG = (int)ME_TourType.TT_LOAT_TO_BIG,
        STT_FREENOMAL = (int)ME_TourType.TT_FREEROLL,
    }

    // The site key this app logs in with (GlobalDefine.iSiteKey).
    public enum SITE_KEY
    {
        K_VELBEVAN = 161,
    }

    /// <summary>
    /// Compares the raw byte against 11 (TT_WPT), 12 (TT_FCOP) and 13, which is the value of
    /// MD_VERCHECK_ADD_OMAHA_TOURNAMENT. It returns true only for those three numbers; for example,
    /// 10 gives false and 12 gives true.
    /// </summary>
    public static bool IS_SPECIAL_TAB_TOUR(byte __bType)
    {
        return (__bType == (byte)ME_TourType.TT_WPT || __bType == (byte)ME_TourType.TT_FCOP || __bType == (byte)FPDefineMC.MD_VERCHECK_ADD_OMAHA_TOURNAMENT);
    }
}

/// <summary>
/// Decoded profile and play statistics for a gold account. ReadContents fills the fields from one
/// contiguous block, in declaration order: totals first, then the Hold'em block, then the Omaha
/// block, then the gold tournament counts.
/// </summary>
public class MS_GoldUserProfile
{

    public string osNickName = "";
    public byte bUserLevel;
    public byte bRankGrade;
    public byte bMonthlyArenaRanking;
    public long n64GoldAccount;
    public long n64GoldRakeback;
    public long n64InplayGold;
    public int nTotalHands;
    public long n64MaxGainMoney;
    public int nTotalWinCount;
    public byte bTotalWinRate;
    public byte bTotalRaiseRate;
    public byte bTotalCallRate;
    public byte bTotalFoldRate;
    public byte bTotalCheckRate;
    public int nTotalPrePlopFolded;
    public int nTotalPlopFolded;
    public int nTotalTurnFolded;
    public int nTotalRiverFolded;

    public int nHoldemHandsCount;
    public long n64HoldemMaxGainMoney;
    public int nHoldemWinCount;
    public byte bHoldemWinRate;
    public byte bHoldemRaiseRate;
    public byte bHoldemCallRate;
    public byte bHoldemFoldRate;
    public byte bHoldemCheckRate;
    public int nHoldemPrePlopFolded;
    public int nHoldemPlopFolded;
    public int nHoldemTurnFolded;
    public int nHoldemRiverFolded;

    public int nOmahaHandsCount;
    public long n64OmahaMaxGainMoney;
    public int nOmahaWinCount;
    public byte bOmahaWinRate;
    public byte bOmahaRaiseRate;
    public byte bOmahaCallRate;
    public byte bOmahaFoldRate;
    public byte bOmahaCheckRate;
    public int nOmahaPrePlopFolded;
    public int nOmahaPlopFolded;
    public int nOmahaTurnFolded;
    public int nOmahaRiverFolded;

    public int nGoldWinTournament;
    public int nGoldPlayTournament;
    public long n64GoldWinningRateTournament;
    public int nGoldBigpotTournament;

    public int nGoldTournament_Hands_PrePlop;
    public int nGoldTournament_Hands_Plop;
    public int nGoldTournament_Hands_Turn;
    public int nGoldTournament_Hands_Rever;
    public int nGoldTournamentFirstCount;
    public byte reserved;           // 8byte 정렬

    /// <summary>
    /// Consumes 219 bytes: the 33-byte nickname, 3 single bytes, 3 longs, the totals, two 37-byte
    /// game blocks, 20 bytes of tournament results, 5 hand-stage ints and 8 trailing bytes. For
    /// example, a start index of 10 returns 229. A buffer shorter than that makes BitConverter or
    /// the array indexer throw.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        // The nickname always takes the full MD_MAX_NICKNAME width of 33 bytes, so the next field
        // starts 33 bytes later even if the name is shorter.
        this.osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, FPDefineMC.MD_MAX_NICKNAME); index += FPDefineMC.MD_MAX_NICKNAME;
        this.bUserLevel = buff[index]; index++;

        this.bRankGrade = buff[index]; index++;
        this.bMonthlyArenaRanking = buff[index]; index++;
        // BitConverter reads multi-byte numbers in the host's byte order, so the sender must use
        // the same order for these values to come out right.
        this.n64GoldAccount = System.BitConverter.ToInt64(buff, index); index += 8;
        this.n64GoldRakeback = System.BitConverter.ToInt64(buff, index); index += 8;
        this.n64InplayGold = System.BitConverter.ToInt64(buff, index); index += 8;
        this.nTotalHands = System.BitConverter.ToInt32(buff, index); index += 4;
        this.n64MaxGainMoney = System.BitConverter.ToInt64(buff, index); index += 8;
        this.nTotalWinCount = System.BitConverter.ToInt32(buff, index); index += 4;
        // Each rate is one unsigned byte, so its range is 0 to 255.
        this.bTotalWinRate = buff[index]; index++;
        this.bTotalRaiseRate = buff[index]; index++;
        this.bTotalCallRate = buff[index]; index++;
        this.bTotalFoldRate = buff[index]; index++;
        this.bTotalCheckRate = buff[index]; index++;
        this.nTotalPrePlopFolded = System.BitConverter.ToInt32(buff, index); index += 4;
        this.nTotalPlopFolded = System.BitConverter.ToInt32(buff, index); index += 4;
        this.nTotalTurnFolded = System.BitConverter.ToInt32(buff, index); index += 4;
        this.nTotalRiverFolded = System.BitConverter.ToInt32(buff, index); index += 4;

        // The Hold'em block mirrors the totals from the hand count onward: an int, a long, an int,
        // five rate bytes and four fold ints, 37 bytes in all.
        this.nHoldemHandsCount = System.BitConverter.ToInt32(buff, index); index += 4;
        this.n64HoldemMaxGainMoney = System.BitConverter.ToInt64(buff, index); index += 8;
        this.nHoldemWinCount = System.BitConverter.ToInt32(buff, index); index += 4;
        this.bHoldemWinRate = buff[index]; index++;
        this.bHoldemRaiseRate = buff[index]; index++;
        this.bHoldemCallRate = buff[index]; index++;
        this.bHoldemFoldRate = buff[index]; index++;
        this.bHoldemCheckRate = buff[index]; index++;
        this.nHoldemPrePlopFolded = System.BitConverter.ToInt32(buff, index); index += 4;
        this.nHoldemPlopFolded = System.BitConverter.ToInt32(buff, index); index += 4;
        this.nHoldemTurnFolded = System.BitConverter.ToInt32(buff, index); index += 4;
        this.nHoldemRiverFolded = System.BitConverter.ToInt32(buff, index); index += 4;

        // The Omaha block uses the same 37-byte layout as the Hold'em block.
        this.nOmahaHandsCount = System.BitConverter.ToInt32(buff, index); index += 4;
        this.n64OmahaMaxGainMoney = System.BitConverter.ToInt64(buff, index); index += 8;
        this.nOmahaWinCount = System.BitConverter.ToInt32(buff, index); index += 4;
        this.bOmahaWinRate = buff[index]; index++;
        this.bOmahaRaiseRate = buff[index]; index++;
        this.bOmahaCallRate = buff[index]; index++;
        this.bOmahaFoldRate = buff[index]; index++;
        this.bOmahaCheckRate = buff[index]; index++;
        this.nOmahaPrePlopFolded = System.BitConverter.ToInt32(buff, index); index += 4;
        this.nOmahaPlopFolded = System.BitConverter.ToInt32(buff, index); index += 4;
        this.nOmahaTurnFolded = System.BitConverter.ToInt32(buff, index); index += 4;
        this.nOmahaRiverFolded = System.BitConverter.ToInt32(buff, index); index += 4;

        // Tournament results take 20 bytes: two ints, a long and an int.
        this.nGoldWinTournament = System.BitConverter.ToInt32(buff, index); index += 4;
        this.nGoldPlayTournament = System.BitConverter.ToInt32(buff, index); index += 4;
        this.n64GoldWinningRateTournament = System.BitConverter.ToInt64(buff, index); index += 8;
        this.nGoldBigpotTournament = System.BitConverter.ToInt32(buff, index); index += 4;

        this.nGoldTournament_Hands_PrePlop = System.BitConverter.ToInt32(buff, index); index += 4;
        this.nGoldTournament_Hands_Plop = System.BitConverter.ToInt32(buff, index); index += 4;
        this.nGoldTournament_Hands_Turn = System.BitConverter.ToInt32(buff, index); index += 4;
        this.nGoldTournament_Hands_Rever = System.BitConverter.ToInt32(buff, index); index += 4;
        this.nGoldTournamentFirstCount = System.BitConverter.ToInt32(buff, index); index += 4;
        // Steps over 8 more bytes without storing them, so the returned index points past them and
        // the next record starts in the right place.
        index += 8;
        return index;
    }
}

/// <summary>
/// An 8-byte record: two single bytes, a 4-byte server address and a 2-byte port.
/// </summary>
public class MS_GSInfo
{
    public byte bSINo;
    public byte bGSNo;
    public byte[] dwServerIp = new byte[4];
    public ushort wGSPort;

    public int ReadContents(byte[] buffer, int index)
    {
        bSINo = buffer[index]; index++;
        bGSNo = buffer[index]; index++;
        // The four address bytes are copied in wire order into the existing dwServerIp array
        // rather than parsed into a number.
        System.Buffer.BlockCopy(buffer, index, dwServerIp, 0, 4); index += 4;
        wGSPort = System.BitConverter.ToUInt16(buffer, index); index += 2;

        return index;
    }
}



/// <summary>
/// Decodes a tournament's number together with the address of the server hosting it, using the same
/// byte-copied IP form as MS_GSInfo.
/// </summary>
public class MS_TournamentInfo
{
    public byte bSINo;
    public int nTournamentNo;
    public byte[] dwServerIp = new byte[4];
    public ushort wGSPort;

    public int ReadContents(byte[] buff, int index)
    {
        bSINo = buff[index]; index++;
        nTournamentNo = System.BitConverter.ToInt32(buff, index); index += 4;
        System.Buffer.BlockCopy(buff, index, dwServerIp, 0, 4); index += 4;
        wGSPort = System.BitConverter.ToUInt16(buff, index); index += 4;

        return index;
    }
}

///***************************************************************************
// MS_GS TABLE 정보 
///***************************************************************************/
public class MS_TableOption
{
    /// <summary>
    /// Table creation settings, with one reader and one writer that use the same 27-byte field
    /// order, so a written option can be read back into the same fields.
    /// </summary>
    public ushort wTableOptionNo;
    public long n64SeedMoney;
    public long n64TableMoney;
    public byte bUseType;
    public byte bSINo;
    public byte bRunItTwice;
    public ushort wBuyInLimitMin;
    public ushort wBuyInLimitMax;
    public ushort wBuyInLimitRecommend;

    /// <summary>
    /// Field widths are 2 + 8 + 8 + 1 + 1 + 1 + 2 + 2 + 2, which is 27 bytes; a start of 0 returns
    /// 27.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        wTableOptionNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        n64SeedMoney = System.BitConverter.ToInt64(buff, index); index += 8;
        n64TableMoney = System.BitConverter.ToInt64(buff, index); index += 8;
        bUseType = buff[index]; index++;
        bSINo = buff[index]; index++;
        bRunItTwice = buff[index]; index++;
        wBuyInLimitMin = System.BitConverter.ToUInt16(buff, index); index += 2;
        wBuyInLimitMax = System.BitConverter.ToUInt16(buff, index); index += 2;
        wBuyInLimitRecommend = System.BitConverter.ToUInt16(buff, index); index += 2;
        return index;
    }


    /// <summary>
    /// Appends to a non-generic ArrayList, so each byte is stored as a boxed object and the caller
    /// must convert the list to byte[] before sending.
    /// </summary>
    public void WriteContents(System.Collections.ArrayList buffer)
    {
        buffer.AddRange(System.BitConverter.GetBytes(wTableOptionNo));
        buffer.AddRange(System.BitConverter.GetBytes(n64SeedMoney));
        buffer.AddRange(System.BitConverter.GetBytes(n64TableMoney));
        // Single bytes use Add, while multi-byte values use AddRange over the array from GetBytes,
        // so each byte becomes its own list element in both cases.
        buffer.Add(bUseType);
        buffer.Add(bSINo);
        buffer.Add(bRunItTwice);
        buffer.AddRange(System.BitConverter.GetBytes(wBuyInLimitMin));
        buffer.AddRange(System.BitConverter.GetBytes(wBuyInLimitMax));
        buffer.AddRange(System.BitConverter.GetBytes(wBuyInLimitRecommend));

    }
}



/// <summary>
/// The head part of a table description, 7 bytes: two ushorts and three single bytes.
/// </summary>
public class MS_TableInfo_H
{
    public ushort wTableNo;
    public ushort wTableOptionNo;
    public byte bManualAnte;
    public byte bMaxSeat;
    public byte bOptionType;

    public int ReadContents(byte[] buff, int index)
    {
        wTableNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        wTableOptionNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        bManualAnte = buff[index]; index++;
        bMaxSeat = buff[index]; index++;
        bOptionType = buff[index]; index++;
        return index;
    }
}

/// <summary>
/// The seat and wait counts, 2 bytes.
/// </summary>
public class MS_TableInfo_M
{
    public byte bSeatCount;
    public byte bWaitCount;

    public int ReadContents(byte[] buff, int index)
    {
        bSeatCount = buff[index]; index++;
        bWaitCount = buff[index]; index++;

        return index;
    }
}

/// <summary>
/// Table statistics, 10 bytes: a long average pot and two bytes.
/// </summary>
public class MS_TableInfo_T
{
    public long n64AvgPot;
    public byte bPlrsFlop;
    public byte bHandsHour;

    public int ReadContents(byte[] buff, int index)
    {
        n64AvgPot = System.BitConverter.ToInt64(buff, index); index += 8;
        bPlrsFlop = buff[index]; index++;
        bHandsHour = buff[index]; index++;
        return index;
    }
}

/// <summary>
/// Joins the three parts of a table description and the game-server number, in the order
/// MS_TableInfo_H, then MS_TableInfo_M, then MS_TableInfo_T, then the one byte.
/// </summary>
public class MS_TableInfo
{
    public MS_TableInfo_H info_h = new MS_TableInfo_H();
    public MS_TableInfo_M info_m = new MS_TableInfo_M();
    public MS_TableInfo_T info_t = new MS_TableInfo_T();
    public byte bGSNo;

    /// <summary>
    /// Each part's reader gets the index the previous one returned, so the record takes 7 + 2 + 10
    /// + 1 = 20 bytes.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        index = info_h.ReadContents(buff, index);
        index = info_m.ReadContents(buff, index);
        index = info_t.ReadContents(buff, index);
        bGSNo = buff[index]; index++;
        return index;
    }

}
///***************************************************************************
// MS_GS User 정보 show 가능한 정보 읽어 들이기
///***************************************************************************/
public class MS_Seat_UserInfo
{
    /// <summary>
    /// A seated player, 50 bytes: a 4-byte user number, 33-byte nickname, 1-byte site key, 3-byte
    /// country, 8-byte chips and 1-byte seat.
    /// </summary>
    public int nUserNo;
    public string osNickName = "";
    public byte bSiteKey;
    public string szCountry = "";
    public long n64Chips;
    public sbyte cSeat;

    public int ReadContents(byte[] buff, int index)
    {
        nUserNo = System.BitConverter.ToInt32(buff, index); index += 4;
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, FPDefineMC.MD_MAX_NICKNAME); index += FPDefineMC.MD_MAX_NICKNAME;
        bSiteKey = buff[index]; index++;
        // The country code field is always 3 bytes wide.
        szCountry = HS_PK_HEADER.ReadASCIIArray(buff, index, 3); index += 3;
        n64Chips = System.BitConverter.ToInt64(buff, index); index += 8;
        // The byte is cast to sbyte, so 0xFF becomes -1 and values above 127 come out negative.
        cSeat = (sbyte)buff[index]; index++;
        return index;
    }
}



///***************************************************************************
// MS_GS Chips 변동 정보 읽어 들이기
///***************************************************************************/
public class MS_Chips_UserInfo
{
    /// <summary>
    /// A player's new chip total, 12 bytes: a 4-byte user number followed by an 8-byte amount.
    /// </summary>
    public int nUserNo;
    public long n64Chips;

    public int ReadContents(byte[] buff, int index)
    {
        nUserNo = System.BitConverter.ToInt32(buff, index); index += 4;
        n64Chips = System.BitConverter.ToInt64(buff, index); index += 8;
        return index;
    }
}


/// <summary>
/// A waiting player, 40 bytes: a user number, a 33-byte nickname and a 3-byte country.
/// </summary>
public class MS_Wait_UserInfo
{
    public int nUserNo;
    public string osNickName = "";
    public string szCountry = "";

    public int ReadContents(byte[] buff, int index)
    {
        nUserNo = System.BitConverter.ToInt32(buff, index); index += 4;
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, FPDefineMC.MD_MAX_NICKNAME); index += FPDefineMC.MD_MAX_NICKNAME;
        szCountry = HS_PK_HEADER.ReadASCIIArray(buff, index, 3); index += 3;
        return index;
    }
}

/// <summary>
/// A table's seated and waiting players. The two counts read first set how many fixed-size entries
/// follow.
/// </summary>
public class MS_UserList
{
    public byte bGSNo;                   // 게임서버 번호
    public ushort wTableNo;                // 게임 테이블 번호
    public byte bSeatCount;              // 유저 수
    public byte bWaitCount;              // 대기자 수
    public MS_Seat_UserInfo[] seatUserInfo;
    public MS_Wait_UserInfo[] waitUserInfo;

    /// <summary>
    /// A 5-byte header is followed by bSeatCount entries of 50 bytes and then bWaitCount entries of
    /// 40 bytes. For example, 2 seated and 1 waiting take 5 + 100 + 40 = 145 bytes.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bGSNo = buff[index]; index++;
        wTableNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        bSeatCount = buff[index]; index++;
        bWaitCount = buff[index]; index++;

        // Arrays are created only when a count is above zero. With a count of 0 the matching array
        // is left as it was, which is null on a new object.
        if (bSeatCount > 0)
        {
            seatUserInfo = new MS_Seat_UserInfo[bSeatCount];
            for (int i = 0; i < bSeatCount; i++)
            {
                seatUserInfo[i] = new MS_Seat_UserInfo();
                index = seatUserInfo[i].ReadContents(buff, index);
            }
        }
        if (bWaitCount > 0)
        {
            waitUserInfo = new MS_Wait_UserInfo[bWaitCount];
            for (int i = 0; i < bWaitCount; i++)
            {
                waitUserInfo[i] = new MS_Wait_UserInfo();
                index = waitUserInfo[i].ReadContents(buff, index);
            }
        }

        return index;
    }
}

///***************************************************************************
// MS_GS waitlist에 Req를 하기 위한 정보들
///***************************************************************************/
public class MS_WaitInfo
{
    /// <summary>
    /// Identifies a seat at a table on a given game server, 4 bytes in both directions.
    /// </summary>
    public byte bGSNo;                   // 게임서버 번호
    public ushort wTableNo;               // 게임 테이블 번호
    public sbyte cSeat;                   // 자리 번호

    public int ReadContents(byte[] buff, int index)
    {
        bGSNo = buff[index]; index++;
        wTableNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        cSeat = (sbyte)buff[index]; index++;

        return index;
    }

    /// <summary>
    /// Writes the same 4 bytes ReadContents reads. cSeat is cast to byte, so -1 goes out as 255 and
    /// reads back as -1.
    /// </summary>
    public void WriteContents(System.Collections.ArrayList buffer)
    {
        buffer.Add(bGSNo);
        buffer.AddRange(System.BitConverter.GetBytes(wTableNo));
        buffer.Add((byte)cSeat);

    }

}


///***************************************************************************
// MS_GS에서 테이블을 생성하기 위해 주고 받아야 하는 정보 
///***************************************************************************/
public class MS_CreateRoom
{
    /// <summary>
    /// Settings for creating a table, 31 bytes: three single bytes around a 2-byte option number,
    /// then the 26-byte password field.
    /// </summary>
    public byte bSINo;                   // 게임 종목 번호
    public ushort wTableOptionNo;          // 테이블 생성 옵션 번호
    public byte bOptionType;              // KEY 인증 필요 없는지 등 정보
    public byte bMaxSeat;                // 허용하는 사용자 수
    public string szTablePW = "";

    public int ReadContents(byte[] buff, int index)
    {
        bSINo = buff[index]; index++;
        wTableOptionNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        bOptionType = buff[index]; index++;
        bMaxSeat = buff[index]; index++;
        // The password always takes MD_MAX_TABLE_PW bytes; the index is then moved by that full
        // width rather than by the length of the text.
        szTablePW = HS_PK_HEADER.ReadASCIIArray(buff, index, FPDefineMC.MD_MAX_TABLE_PW);
        index += FPDefineMC.MD_MAX_TABLE_PW;
        return index;
    }

    /// <summary>
    /// Appends fields in the same order ReadContents reads them.
    /// </summary>
    public void WriteContents(System.Collections.ArrayList buffer)
    {
        buffer.Add(bSINo);
        buffer.AddRange(System.BitConverter.GetBytes(wTableOptionNo));
        buffer.Add(bOptionType);
        buffer.Add(bMaxSeat);
        // Uses the same MD_MAX_TABLE_PW width as ReadContents, so the field ends at the offset the
        // reader expects.
        HS_PK_HEADER.WriteASCIIArray(buffer, szTablePW, FPDefineMC.MD_MAX_TABLE_PW);

    }
}

///***************************************************************************
// MS_GS로 입장하기 전에 자신이 입장에서 허용된 게임서버인지 확인한다 
///***************************************************************************/
public class MS_TableAccessInfo
{
    /// <summary>
    /// The server and table details needed before entering a table, read in sequence: the 8-byte
    /// MS_GSInfo, the 7-byte MS_TableInfo_H and the 26-byte password, 41 bytes in all.
    /// </summary>
    public MS_GSInfo gsInfo = new MS_GSInfo();
    public MS_TableInfo_H tableInfo = new MS_TableInfo_H();
    public string szTablePW = "";

    public int ReadContents(byte[] buff, int index)
    {
        index = gsInfo.ReadContents(buff, index);
        index = tableInfo.ReadContents(buff, index);
        szTablePW = HS_PK_HEADER.ReadASCIIArray(buff, index, FPDefineMC.MD_MAX_TABLE_PW);
        index += FPDefineMC.MD_MAX_TABLE_PW;
        return index;
    }
}

/// <summary>
/// The shared head of the tournament list records. Subclasses override ReadContents and call this
/// one first, so its fields always come first on the wire.
/// </summary>
public class MS_T_TourInfoBase
{
    public int nTournamentNo;
    public uint tStartTime;
    public byte bBuyinType;
    public uint dwBuyin;
    public uint dwFee;
    public long lGuarantee;
    public byte bOptionType;
    public byte bTourNameLength;       // [ = MD_MAX_TOURNAMENT_NAME ]
    public ushort wTotalEntrantCnt;
    public byte bCurrentState;
    public byte bParticipated;

    /// <summary>
    /// Consumes 27 bytes. The guarantee comes from a 4-byte unsigned value, not an 8-byte long,
    /// even though the field is a long.
    /// </summary>
    public virtual int ReadContents(byte[] buff, int index)
    {
        this.nTournamentNo = System.BitConverter.ToInt32(buff, index); index += 4;
        this.tStartTime = System.BitConverter.ToUInt32(buff, index); index += 4;
        this.bBuyinType = buff[index]; index += 1;
        this.dwBuyin = System.BitConverter.ToUInt32(buff, index); index += 4;
        this.dwFee = System.BitConverter.ToUInt32(buff, index); index += 4;
        // For example, a wire value of 50 gives 50000. The value is widened to long before the
        // multiply, so even the largest uint times 1000 (about 4.29e12) fits.
        this.lGuarantee = System.BitConverter.ToUInt32(buff, index); index += 4; this.lGuarantee *= 1000;        // 1000 을 곱한다 .
        this.bOptionType = buff[index]; index++;
        // Only the name's length byte is read here; no name bytes are consumed, so any text that
        // follows is left for the caller.
        this.bTourNameLength = buff[index]; index++;
        this.wTotalEntrantCnt = System.BitConverter.ToUInt16(buff, index); index += 2;
        this.bCurrentState = buff[index]; index++;
        this.bParticipated = buff[index]; index++;
        return index;
    }

    /// <summary>
    /// Builds a one-line text dump for logging; tStartTime and bTourNameLength are not in it.
    /// </summary>
    public virtual string GetLogString()
    {
        return ("MS_T_TourInfoBase nTournamentNo:" + this.nTournamentNo + " bBuyinType:" + this.bBuyinType + " dwBuyin:" + this.dwBuyin + " dwFee:" + this.dwFee + " lGuarantee:" + this.lGuarantee +
            " bOptionType:" + this.bOptionType + " wTotalEntrantCnt:" + this.wTotalEntrantCnt + " bCurrentState:" + this.bCurrentState + " bParticipated:" + this.bParticipated);
    }

}

/// <summary>
/// Adds the tournament type and game number after the base fields, bringing the record to 29 bytes.
/// </summary>
public class MS_T_TourInfo3 : MS_T_TourInfoBase
{
    public byte bTournamentType;
    public byte bSINo;

    /// <summary>
    /// The base reader runs first and its returned index is where these two bytes start.
    /// </summary>
    public override int ReadContents(byte[] buff, int index)
    {
        index = base.ReadContents(buff, index);
        this.bTournamentType = buff[index]; index++;
        this.bSINo = buff[index]; index++;
        return index;
    }

    public override string GetLogString()
    {
        return ("MS_T_TourInfo3 nTournamentNo:" + this.nTournamentNo + " bBuyinType:" + this.bBuyinType + " dwBuyin:" + this.dwBuyin + " dwFee:" + this.dwFee + " lGuarantee:" + this.lGuarantee +
            " bOptionType:" + this.bOptionType + " wTotalEntrantCnt:" + this.wTotalEntrantCnt + " bCurrentState:" + this.bCurrentState + " bParticipated:" + this.bParticipated + " bTournamentType:" + this.bTournamentType + " bSINo:" + this.bSINo);
    }
}

/// <summary>
/// The fullest tournament record. It adds 9 bytes after the MS_T_TourInfo3 fields, for 38 in all.
/// </summary>
public class MS_T_TourInfo : MS_T_TourInfo3
{
    public byte bGold;
    public byte bDisplaySkin;
    public ushort wPrizeFeeRate;
    public byte bReEntryLimitedCount;
    public uint dwAddonFee;
    /// <summary>
    /// Calling the chain of base readers first keeps the order base, then MS_T_TourInfo3, then
    /// these five fields.
    /// </summary>
    public override int ReadContents(byte[] buff, int index)
    {
        index = base.ReadContents(buff, index);
        this.bGold = buff[index]; index++;
        this.bDisplaySkin = buff[index]; index++;
        this.wPrizeFeeRate = System.BitConverter.ToUInt16(buff, index); index += 2;
        this.bReEntryLimitedCount = buff[index]; index++;
        this.dwAddonFee = System.BitConverter.ToUInt32(buff, index); index += 4;
        return index;
    }

    /// <summary>
    /// Repeats every field the base dumps print and appends the five added here.
    /// </summary>
    public override string GetLogString()
    {
        return ("MS_T_TourInfo nTournamentNo:" + this.nTournamentNo + " bBuyinType:" + this.bBuyinType + " dwBuyin:" + this.dwBuyin + " dwFee:" + this.dwFee + " lGuarantee:" + this.lGuarantee +
            " bOptionType:" + this.bOptionType + " wTotalEntrantCnt:" + this.wTotalEntrantCnt + " bCurrentState:" + this.bCurrentState + " bParticipated:" + this.bParticipated + " bTournamentType:" + this.bTournamentType + " bSINo:" + this.bSINo
            + " bGold:" + this.bGold + " bDisplaySkin:" + this.bDisplaySkin + " wPrizeFeeRate:" + this.wPrizeFeeRate + " bReEntryLimitedCount:" + this.bReEntryLimitedCount + " dwAddonFee:" + this.dwAddonFee);
    }
}

/// <summary>
/// Tournament structure settings: seats, level timing, chip counts, rebuy and addon limits and the
/// registration end time.
/// </summary>
public class MS_T_SemiInfo
{
    public byte bSINo;
    public byte bGameType;
    public byte bMaxSeat;
    public byte bLevelUpTime;
    public byte bBreakTime;
    public byte bLevelForBreakTime;
    public uint dwNormalChips;
    public byte bRebuyCount;
    public byte bAddonCount;
    public uint dwAddon;
    public uint dwAddonChips;
    public byte bMaxLevel;
    public byte bAnteLevel;
    public uint tRegistEndTime;
    public ushort wTourDesLength;

    /// <summary>
    /// Consumes 28 bytes: six single bytes, a 4-byte chip count, two bytes, two 4-byte addon
    /// values, two bytes, a 4-byte time and a 2-byte length.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {

        this.bSINo = buff[index]; index++;
        this.bGameType = buff[index]; index++;
        this.bMaxSeat = buff[index]; index++;
        this.bLevelUpTime = buff[index]; index++;
        this.bBreakTime = buff[index]; index++;
        this.bLevelForBreakTime = buff[index]; index++;
        this.dwNormalChips = System.BitConverter.ToUInt32(buff, index); index += 4;
        this.bRebuyCount = buff[index]; index++;
        this.bAddonCount = buff[index]; index++;
        this.dwAddon = System.BitConverter.ToUInt32(buff, index); index += 4;
        this.dwAddonChips = System.BitConverter.ToUInt32(buff, index); index += 4;
        this.bMaxLevel = buff[index]; index++;
        this.bAnteLevel = buff[index]; index++;
        this.tRegistEndTime = System.BitConverter.ToUInt32(buff, index); index += 4;
        // Only the description length is read; the description text itself is not consumed here.
        this.wTourDesLength = System.BitConverter.ToUInt16(buff, index); index += 2;

        // A side effect on shared game state: every read overwrites
        // GameManager.Instance.bTournamentRebuyCount, so the most recently decoded record sets the
        // value.
        GameManager.Instance.bTournamentRebuyCount = this.bRebuyCount;

        return index;
    }

    public virtual string GetLogString()
    {
        return ("MS_T_SemiInfo bSINo" + this.bSINo + " bGameType:" + this.bGameType + " bMaxSeat:" + this.bMaxSeat + " bLevelUpTime:" + this.bLevelUpTime + " bBreakTime:" + this.bBreakTime + " bLevelForBreakTime:" + this.bLevelForBreakTime +
            " dwNormalChips:" + this.dwNormalChips + " bRebuyCount:" + this.bRebuyCount + " bAddonCount:" + this.bAddonCount + " dwAddon:" + this.dwAddon + " dwAddonChips:" + this.dwAddonChips + " bMaxLevel:" + this.bMaxLevel + " bAnteLevel:" + this.bAnteLevel);
    }
}

/// <summary>
/// A blind level set reference, 3 bytes: a 2-byte set number and a 1-byte level count.
/// </summary>
public class MS_T_BlindSetInfo
{
    public ushort wLevelSetNo;
    public byte bMaxLevelCount;

    public int ReadContents(byte[] buff, int index)
    {
        this.wLevelSetNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        this.bMaxLevelCount = buff[index]; index++;
        return index;
    }
}
