/*
 * Shared constants, enums and small static helpers for the client. Panel numbers, login codes,
 * payment bit flags and table limits are declared here directly. Many enum members only rename
 * values from FPDefine, FPDefineMC, FPDefineString, FPPacket_LSMC and CardDefine, so client code
 * and protocol values agree. The helpers test bit masks and game kinds, check a card byte, and
 * turn a long or a dotted IP string into bytes. CARD_PACK_BACK_NAME and NO_POSITION are mutable
 * statics that any caller can overwrite for every reader.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

// 개발 기본 정의
public class Define
{
    /// <summary>
    /// Only two distinct values exist here, and every later name is an alias of eCurrency_First (0)
    /// or eCurrency_Second (1). A switch on this enum cannot list two aliases of the same value as
    /// separate case labels.
    /// </summary>
    public enum E_Currency
    {
        eCurrency_First = 0,
        eCurrency_Second,
        CHIP = eCurrency_First,
        Money = eCurrency_First,
        PlayMoney = eCurrency_First,
        GOLD = eCurrency_Second,
        Gold = eCurrency_Second,
        GoldMine = eCurrency_Second,
    };

	/// <summary>
	/// These first-group numbers and the second group below share several values (50, 100 and 200),
	/// so a panel number alone does not tell which group it came from.
	/// </summary>
	public const int PANEL_NUM_TABLE = 0 ;
	public const int PANEL_NUM_USERBOX = 50 ;
	public const int PANEL_NUM_CHIP = 100 ;
	public const int PANEL_NUM_CARD = 200 ;
	public const int PANEL_NUM_USER_OPENCARD = 250 ;
	public const int PANEL_NUM_HAND = 270 ;
	public const int PANEL_NUM_EFFECT = 400 ;
	public const int PANEL_NUM_EMOTICON = 510 ;
	public const int PANEL_NUM_UI = 10 ;

	public const int PANEL_NUM_GAME_UI_RIGHT = 50 ;
	public const int PANEL_NUM_GAME_UI_LEFT = 100 ;
	public const int PANEL_NUM_UIEFFECT = 200 ;
	public const int PANEL_NUM_TOP_UI = 300 ;
	public const int PANEL_NUM_GAME_POPUP = 500 ;
	public const int PANEL_NUM_POPUP = 100 ;
	public const int PANEL_NUM_MESSAGE_POPUP = 2018 ;
	public const int PANEL_NUM_EVENT_POPUP = 261;

	public readonly static string IS_VIEW_OPENNING_KEY = "IS_VIEW_OPENNING";

	/// <summary>
	/// This is static but not const, so code can replace the name at runtime and every later reader
	/// sees the new value.
	/// </summary>
	public static string CARD_PACK_BACK_NAME = "card_back_007";

	// 이 값 이상이 되면 blind seed에 49%를 곱했을때 ante 3%가 뜨던 bug fix. 값이 변경되면 ante 퍼센티지도 바꿔줘야 함
	public const long LIMIT_BLIND_SEED_MONEY = 250000 ;

	

	//로그인 구분
	public const int LOGIN_TYPE_GOOGLE		= 1 ;
	public const int LOGIN_TYPE_FACEBOOK	= 2 ;
	public const int LOGIN_TYPE_FULPOT		= 3 ;
	public const int LOGIN_TYPE_GUEST		= 4 ;
	public const int LOGIN_TYPE_GAMECENTER	= 5 ;
	public const int LOGIN_TYPE_SigninWithApple	= 6 ;
	
	public const int LENGTH_PW_MIN = 10; 
	public const int LENGTH_PW_MAX = 15; 
		
	///돈 지급 우선 순위 ( 돈 없는 경우 기본: 티켓 -> 게임 M -> 실 M)
	public const int	MD_PT_NONE		= 0x00000000 ;
	public const int	MD_PT_MONEY		= 0x00000001 ;
	public const int	MD_PT_TICKET	= 0x00000002 ;
	public const int	MD_PT_CRASH     = 0x00000004 ;

	//일반게임방 생성 한계치
	public const int MAX_MULTI_RINGGAME_COUNT = 4; //일단 4개로
	//토너게임방 생성 한계치
	public const int MAX_MULTI_TOURNAGAME_COUNT = 1;//토너는 제한으로 뽑자

	public const int MAX_MULTI_COUNT = 1;
	
	//private open mode 구매 시, 최대 bet amount 제한
	public const long MAX_PRIVATE_MATCH_BET_MAX = 1750000;

	/// <summary>
	/// BITCOMPARE is true when _d and _f share at least one set bit: _d = 0x6 and _f = 0x2 gives
	/// true, and _f = 0 always gives false. BITCOMPAREEQUAL instead needs the whole values to be
	/// equal.
	/// </summary>
	public static bool BITCOMPARE( uint _d, uint _f ) 		{ return 0 != ( (_d) & (_f) ) ; }
	public static bool BITCOMPAREEQUAL( uint _d, uint _f )	{ return (_d) == (_f) ; }
	/// <summary>
	/// This matches when _f equals _d or differs from it by exactly 100, so _d = 105 matches 5, 105
	/// and 205. The math is on uint, so for _d below 100 the _d - 100 term wraps to a large number
	/// instead of going negative.
	/// </summary>
	public static bool BITGAMEKIND( uint _d, uint _f ) 		{ return ( (_d) == (_f) ) || ( (_d) + 100 == (_f) ) || ( (_d) - 100 == (_f) ); }	// 토너 게임: 일반게임번호+(+100), 골드게임:일반게임번호+(1000)
	/// <summary>
	/// Any SINo of 100 or more passes, so 1000 passes too.
	/// </summary>
	public static bool BITGAMETOURNA( int _SINo )			{ return (_SINo >= 100) ; }																			// 토너게임 여부(_SINO >= 100), 골드게임 여부(_SINO >= 1000)

    /// <summary>
    /// Holdem, OFC_PINEAPPLE and feverFlash count for any seed. TexasHoldem and SAG_POKER count
    /// only from a seed of 500000 up, so TexasHoldem with 499999 gives false and with 500000 gives
    /// true. Every other kind gives false.
    /// </summary>
    public static bool IS_GAMEKIND_GOLD( int __bGameKind, long __lSeedMoney )
    {
        if( ( __bGameKind == ( byte )eSTYLE_NO.Holdem )
            || ( __bGameKind == ( byte )eSTYLE_NO.OFC_PINEAPPLE )
            || ( __bGameKind == ( byte )eSTYLE_NO.feverFlash ) )
        {
            return true;
        }

        if ( __bGameKind == ( byte )eSTYLE_NO.TexasHoldem
            || __bGameKind == ( byte )eSTYLE_NO.SAG_POKER )
        {
            if ( __lSeedMoney >= 500000 )
            {
                return true;
            }
        }
        
        return false ;
    }


    /// <summary>
    /// Bytes 1 through 52 are cards. 0 and anything from 53 up, 128 included, are not.
    /// </summary>
    public static bool IS_EFFECTIVE_CARD( byte _bCard )	        { return ( _bCard > 0 && _bCard < 53 ) ; }				// 유효한 카드 값인 지 검사

	public enum eStage											    { STAGE_LOGIN, STAGE_LOBBY, STAGE_GAME, STAGE_SPLASH } ;

	public enum eGMAEUSER
	{
		GAMEUSER_NONE	   = 0,
		GAMEUSER_TEAMPRO   = 1,
		GAMEUSER_POY       = 2,
		GAMEUSER_FCOP      = 3,
		GAMEUSER_QUEEN     = 4,
	}

	public static Vector3 NO_POSITION = new Vector3( 99999, 99999, 99999 );

	/// <summary>
	/// There are five distinct values plus MONEY_NONE (99), and the rest are aliases. CHIP here
	/// equals MONEY_TOURNA (1) while E_Currency.CHIP is 0, so the same name means different numbers
	/// in the two enums.
	/// </summary>
	public enum eMoneyType{
		MONEY_DEFAULT 	= 0,	//base game
		MONEY_TOURNA 	= 1,	//minuplay
		MONEY_ORIGIN 	= 2,	//originplay
		MONEY_GOLD		= 3,	//mini deck
		MONEY_INGAME	= 4,	//ingame
		MONEY_NONE		= 99,
		GAME				= MONEY_DEFAULT,
		MONEY_CHIP			= MONEY_DEFAULT,
		MONEY_TYPE_CHIP		= MONEY_DEFAULT,
		CHIP				= MONEY_TOURNA,
		MONEY_SETTING_TOURNA	= MONEY_TOURNA,
		GOLD				= MONEY_GOLD,
		MONEY_TYPE_CHAMP	= MONEY_GOLD,
	}

	/// <summary>
	/// Each effect is its own bit, so effects combine with |. EFFECT_SNOW uses bit 4 while the
	/// others use bits 0 to 2, and EFFECT_NO (0) means none is set.
	/// </summary>
	public enum eSNOW_EFFECT
	{
		EFFECT_NO		= 0,
		EFFECT_SNOW		= (1<<4),
		EFFECT_STORE	= (1<<0),
		EFFECT_MINIGAME	= (1<<1),
		EFFECT_WIN		= (1<<2),
    }

	// 베팅 상태 비트: FPDefine.MD_BTN_* 와 같은 값
	public const uint BETSTATE_SMALLBLIND	= FPDefine.MD_BTN_SMALL;
	public const uint BETSTATE_BIGBLIND		= FPDefine.MD_BTN_BIG;
	public const uint BETSTATE_POSTBLIND	= FPDefine.MD_BTN_POST;
	public const uint BETSTATE_CHECK		= FPDefine.MD_BTN_CHECK;
	public const uint BETSTATE_BET			= FPDefine.MD_BTN_BET;
	public const uint BETSTATE_CALL			= FPDefine.MD_BTN_CALL;
	public const uint BETSTATE_RAISE		= FPDefine.MD_BTN_RAISE;
	public const uint BETSTATE_ALLIN_CALL	= FPDefine.MD_BTN_ALLIN_CALL;
	public const uint BETSTATE_ALLIN_RAISE	= FPDefine.MD_BTN_ALLIN_RAISE;
	public const uint BETSTATE_FOLD			= FPDefine.MD_BTN_FOLD;
	public const uint BETSTATE_ANTEPLUS		= FPDefine.MD_BTN_ANTE;

	/// <summary>
	/// Most members take FPDefine bet-button values. BET_STATE_ST_BET and BET_STATE_RAISE_CAP are
	/// bits defined here.
	/// </summary>
	public enum eBetState : uint
	{
		BET_STATE_SMALL_BLIND	= FPDefine.MD_BTN_SMALL,
		BET_STATE_BIG_BLIND		= FPDefine.MD_BTN_BIG,
		BET_STATE_POST			= FPDefine.MD_BTN_POST,
		BET_STATE_CHECK			= FPDefine.MD_BTN_CHECK,
		BET_STATE_BET			= FPDefine.MD_BTN_BET,
		BET_STATE_CALL			= FPDefine.MD_BTN_CALL,
		BET_STATE_RAISE			= FPDefine.MD_BTN_RAISE,
		BET_STATE_ALLIN_CALL	= FPDefine.MD_BTN_ALLIN_CALL,
		BET_STATE_ALL_IN		= FPDefine.MD_BTN_ALLIN_RAISE,
		BET_STATE_FOLD			= FPDefine.MD_BTN_FOLD,
		BET_STATE_STRADDLE		= FPDefine.MD_BTN_STRADDLE,
		BET_STATE_ANTE			= FPDefine.MD_BTN_ANTE,
		BET_STATE_ST_BET		= 0x8000000,
		BET_STATE_RAISE_CAP		= 0x10000000,
	}

	/// <summary>
	/// These are the same FPDefine bet bits under other names, without straddle and without
	/// eBetState's two extra bits. A cast between the two enums keeps its meaning only for the
	/// members they share.
	/// </summary>
	public enum gsp_bettype : uint
	{
		PLAYER_SBLIND		= FPDefine.MD_BTN_SMALL,
		PLAYER_BBLIND		= FPDefine.MD_BTN_BIG,
		PLAYER_PBLIND		= FPDefine.MD_BTN_POST,
		PLAYER_CHECK		= FPDefine.MD_BTN_CHECK,
		PLAYER_BET			= FPDefine.MD_BTN_BET,
		PLAYER_CALL			= FPDefine.MD_BTN_CALL,
		PLAYER_RAISE		= FPDefine.MD_BTN_RAISE,
		PLAYER_ALLINCALL	= FPDefine.MD_BTN_ALLIN_CALL,
		PLAYER_ALLIN		= FPDefine.MD_BTN_ALLIN_RAISE,
		PLAYER_FOLD			= FPDefine.MD_BTN_FOLD,
		PLAYER_ANTEE		= FPDefine.MD_BTN_ANTE,
	}

	public enum SERVICEGAME
	{
		HOLDEM		= FPDefine.MD_CLIENTTYPE_GOLD_HO,
		OMAHAHILO	= FPDefine.MD_CLIENTTYPE_GOLD_OH,
	}

	// 테이블 옵션 비트(bOptionType): FPDefine.MD_GAME_TYPE2_* 와 같은 값
	public enum BITOPTIONTYPE
	{
		PRIVATE_MATCH			= FPDefine.MD_GAME_TYPE2_SECREITROOM,
		RUN_IT_TWICE			= FPDefine.MD_GAME_TYPE2_RUN_IT_TWICE,
		GOLD_MATCH				= FPDefine.MD_GAME_TYPE2_GOLD_FREE_ROOM,
		/// <summary>
		/// These two option bits are set here rather than taken from FPDefine.
		/// </summary>
		BET_INC_SECOND			= 0x40,
		EVENT_BET_GOLD_CHANCE	= 0x100,
	}

	// Kinds (SINo) that UserBase and PotMoney show in tournament money beside the tournaments. Heads-up
	// is the sit & go heads-up kind (FPDefine_T.MD_CLIENTTYPE_SITNGO_HO); nothing names hash_Low, so
	// it is taken as the same kind, which keeps the pot in the money the seats show.
	public enum eGAMEKIND
	{
		BIT_GAMEKIND_HEADSUP = FPDefine_T.MD_CLIENTTYPE_SITNGO_HO,
	}

	public enum eGameKind
	{
		hash_Low = FPDefine_T.MD_CLIENTTYPE_SITNGO_HO,
	}

	public enum E_JOIN_TYPE_GAME
	{
		DEFAULT = 0,
		MOBILE_AVATAR = 1,
	}

	// The game kind (SINo) given to a sit-and-go seat's connection: the sit-and-go kind that the table
	// tests as 16
	public enum E_SELECT_GAME
	{
		TOURNAMENT = FPDefine.MD_CLIENTTYPE_SITGO,
	}

	public enum E_CLIENT_TYPE
	{
		CLIENT_BASIC	= FPDefine.MD_CLIENTTYPE_HO,
		CLIENT_FLH		= FPDefine.MD_CLIENTTYPE_FL_HO,
	}

	/// <summary>
	/// ANDing a state with this mask keeps only its low 8 bits, so 0x1234 &amp; 0xFF gives 0x34.
	/// </summary>
	public enum OFC_STATE : uint
	{
		OFC_STATE_MASK = 0xFF,
	}

	public enum _eBOAD_INFO_TYPE
	{
		USER_INFO_GAME,
	}

	/// <summary>
	/// Each constant's value equals its own name.
	/// </summary>
	public static class STRING_TABLE_NAME
	{
		public const string STRING_TICKET_U = "STRING_TICKET_U";
		public const string STRING_MAKING_TICKET_SAFE = "STRING_MAKING_TICKET_SAFE";
		public const string STRING_MAKING_TICKET_SPECIAL = "STRING_MAKING_TICKET_SPECIAL";
		public const string STRING_MAKING_TICKET_BIGTOURNAMENT = "STRING_MAKING_TICKET_BIGTOURNAMENT";
		public const string STRING_TOURNAMENT_U = "STRING_TOURNAMENT_U";
	}

	public enum CS_LMCS_MESSAGE : uint
	{
		HWORD_CHIPS_TRANSFER_REQ = FPPacket_LSMC.HPD_LM_ASK,
	}

	public enum CS_LMCS_CHIPS_TRANSFER_MESSAGE : uint
	{
		LWORD_CHIP_TRANSFER_REQ			= FPPacket_LSMC.LMCS_CHIPS_TRANSFER_REQ_TAG,
		LWORD_CHECK_CHIP_TRANSFER_REQ	= FPPacket_LSMC.LMCS_CHECK_CHIPS_TRANSFER_REQ_TAG,
	}

	// 미니게임 하루 최대 횟수
	public const int DAY_MAX_CNT = 5;

	// 토너먼트 종류(bTournamentType): FPDefineMC.ME_TourType 와 같은 값
	public const byte VALUE_TOURNAMENTTYPE_BIG = (byte)FPDefineMC.ME_TourType.TT_BIG;
	public const byte VALUE_TOURNAMENTTYPE_QUAREVAN = (byte)FPDefineMC.ME_TourType.TT_SIT_AND_GO;

	public enum eTournamentType
	{
		QUAREVAN = (int)FPDefineMC.ME_TourType.TT_SIT_AND_GO,
	}

	public enum eTournamentState
	{
		eEnabledReg = FPDefineMC.MD_CTS_REGISTRATION,
	}

	public enum eTournament_Status
	{
		eTournaStatus_PlayingTournament = FPDefineMC.MD_CTS_PLAY,
	}

	// The prize kind: bPrizeSet as TournamentData.GetPrizeList and Dealer.DealerTouraInfo read it (0 chips, 1 tickets, 2 the second chip table)
	public enum eTournament_Prize_Set
	{
		ePRIZE_KIND_CHIP			= 0,
		ePRIZE_KIND_TICKET			= 1,
		ePRIZE_KIND_TICKET_OR_CHIP	= 2,
	}

	public enum eTournament_Prize_Type
	{
		ePRIZE_KIND_TICKET = FPDefineMC.MD_PT_TICKET,
	}

	public enum eTournaView_Type
	{
		eBASE_VIEW,
		ePOP_VIEW,
	}

	// 좌석 상태 비트(dwSeatState): FPDefine.MD_ST_* 와 같은 값
	public enum eSeatState : uint
	{
		SEAT_STATE_READY			= FPDefine.MD_ST_SITDOWN,
		SEAT_STATE_SITOUT			= FPDefine.MD_ST_SITOUT,
		SEAT_STATE_SITOUT_NEXTHAND	= FPDefine.MD_ST_SITOUTNEXTHAND,
	}

	public enum eUserSetState : uint
	{
		seat_sitout		= FPDefine.MD_ST_SITOUT,
		seat_player		= FPDefine.MD_ST_SITPLAY,
		seat_ready		= FPDefine.MD_ST_PLAY_RESERVE,
		seat_nextsitout	= FPDefine.MD_ST_SITOUTNEXTHAND,
	}

	public enum eUSER_STATE_FLAG : uint
	{
		USTATE_F_SITOUT		= FPDefine.MD_ST_SITOUT,
		USTATE_F_LEAVE		= FPDefine.MD_ST_STANDUPNEXTHAND,
		USTATE_F_DISCONNECT	= 0x10000,
	}

	public enum eBTN_FLAG : uint
	{
		BTN_F_NONE = FPDefine.MD_BTN_NONE,
	}

	// 시스템 에러 코드: FPDefineString.IDS_* 와 같은 값
	public static class eSYS_ERROR
	{
		public const uint SYSERR_NOTSERVICE = FPDefineString.IDS_TABLE_CLOSE;
		public const uint SYSERR_STAND_UP = FPDefineString.IDS_STAND_UP;
	}

	public enum eSysMsg
	{
		SM_BONUSHAND = 1,
	}

	public enum eOPTION_EVT_TYPE
	{
		EVT_TYPE_SITOUT = 2,
	}

	/// <summary>
	/// These are byte constants in a static class instead of an enum, so they are already bytes and
	/// need no cast where a byte is expected.
	/// </summary>
	public static class eNextHandState
	{
		public const byte e_tinyman_std = 1;
		public const byte e_call_std = 2;
		public const byte e_tea = 3;
		public const byte e_smoke_std = 4;
	}

	public enum eOFC_ResultBonus
	{
		eOFC_BONUSRESULT_FANTASY = 1,
		eOFC_BONUSRESULT_FANTASYNEXT,
	}

	public enum eCARD_STATE
	{
		eCARD_BGCOIN = CardDefine.CX_CARD_BLANK,
	}

	public enum eBankingType
	{
		IN = 1,
		OUT = 2,
	}

	public enum eReportCategory
	{
		CHAT = 1,
		ID,
		PHOTO,
		CHEATING,
		ETC,
	}

	public enum eServerGameType
	{
		LIVE = 1,
	}

	public enum eServerError
	{
		SUCCESS = 0,
	}

	public enum eActionMode
	{
		set = 1,
	}

	public enum eActionEvent
	{
		League = 1,
	}

	public enum eActionLeagueValue
	{
		ReceiveReward = 1,
	}

	/// <summary>
	/// long 타입을 byte[]로 변환한다
	/// </summary>
	public static byte[]  LongToByte( long lData )
	{
		// BitConverter uses the machine's byte order and always returns 8 bytes. On a
		// little-endian device, 1 becomes {1,0,0,0,0,0,0,0}.
		return BitConverter.GetBytes( lData );
	}

	/// <summary>
	/// 스트링형으로 된 ip 주소를 bytr[4]형으로 변환한다.
	/// </summary>
	/// <param name="ip">Ip.</param>
	public static byte[] StringIPToByte( string ip )
	{
		string[] strTemp = ip.Split( '.' );
		byte[] bTemp = new byte[ 4 ];
		
		for ( int i = 0; i < 4; ++i )
		{
			bTemp[ i ] = byte.Parse( strTemp[ i ] );
		}
		
		return bTemp;
	}
}
