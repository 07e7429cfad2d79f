using UnityEngine;
using UnityEngine.UI;
using System;

// 개발 기본 정의
public class Define
{
    public enum E_Currency
    {
        eCurrency_First = 0,
        eCurrency_Second
    };

	public const int PANEL_NUM_TABLE = 0 ;
	public const int PANEL_NUM_USERBOX = 50 ;
	public const int PANEL_NUM_CHIP = 100 ;
	public const int PANEL_NUM_CARD = 200 ;
	public const int PANEL_NUM_USER_OPENCARD = 250 ;
	public const int PANEL_NUM_HAND = 270 ;
	public const int PANEL_NUM_EFFECT = 400 ;
	public const int PANEL_NUM_EMOTICON = 510 ;
	/// <summary>
	/// PANEL_NUM values overlap across groups, for example 50, 100 and 200 appear twice, so each
	/// group sets its own ordering.
	/// </summary>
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
	/// True when any bit of _f is set in _d.
	/// </summary>
	public static bool BITCOMPARE( uint _d, uint _f ) 		{ return 0 != ( (_d) & (_f) ) ; }
	public static bool BITCOMPAREEQUAL( uint _d, uint _f )	{ return (_d) == (_f) ; }
	/// <summary>
	/// Matches the same kind or one 100 away. With uint, _d - 100 wraps when _d is below 100, so
	/// only the first two tests can match there.
	/// </summary>
	public static bool BITGAMEKIND( uint _d, uint _f ) 		{ return ( (_d) == (_f) ) || ( (_d) + 100 == (_f) ) || ( (_d) - 100 == (_f) ); }	// 토너 게임: 일반게임번호+(+100), 골드게임:일반게임번호+(1000)
	public static bool BITGAMETOURNA( int _SINo )			{ return (_SINo >= 100) ; }																			// 토너게임 여부(_SINO >= 100), 골드게임 여부(_SINO >= 1000)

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
            // TexasHoldem and SAG_POKER count as gold only at seed 500000 or more; for example
            // 499999 returns false.
            if ( __lSeedMoney >= 500000 )
            {
                return true;
            }
        }
        
        return false ;
    }


    /// <summary>
    /// Valid card values are 1 to 52; 0 and 128 are outside that range.
    /// </summary>
    public static bool IS_EFFECTIVE_CARD( byte _bCard )	        { return ( _bCard > 0 && _bCard < 53 ) ; }				// 유효한 카드 값인 지 검사

	public enum eStage											    { STAGE_LOGIN, STAGE_LOBBY, STAGE_GAME } ;

	public enum eGMAEUSER
	{
		GAMEUSER_NONE	   = 0,
		GAMEUSER_TEAMPRO   = 1,
		GAMEUSER_POY       = 2,
		GAMEUSER_FCOP      = 3,
		GAMEUSER_QUEEN     = 4,
	}

	public static Vector3 NO_POSITION = new Vector3( 99999, 99999, 99999 );

	public enum eMoneyType{
		MONEY_DEFAULT 	= 0,	//base game
		MONEY_TOURNA 	= 1,	//minuplay
		MONEY_ORIGIN 	= 2,	//originplay
		MONEY_GOLD		= 3,	//mini deck
		MONEY_INGAME	= 4,	//ingame
		MONEY_NONE		= 99,
	}

	public enum eSNOW_EFFECT
	{
		EFFECT_NO		= 0,
		EFFECT_SNOW		= (1<<4),
		EFFECT_STORE	= (1<<0),
		EFFECT_MINIGAME	= (1<<1),
		EFFECT_WIN		= (1<<2),
    }

	/// <summary>
	/// long 타입을 byte[]로 변환한다
	/// </summary>
	public static byte[]  LongToByte( long lData )
	{
		// Byte order follows the machine's own endianness.
		return BitConverter.GetBytes( lData );
	}

	/// <summary>
	/// 스트링형으로 된 ip 주소를 bytr[4]형으로 변환한다.
	/// </summary>
	/// <param name="ip">Ip.</param>
	public static byte[] StringIPToByte( string ip )
	{
		// Expects a dotted IPv4 form with at least four parts, each 0 to 255. Anything else makes
		// byte.Parse throw or leaves the index out of range.
		string[] strTemp = ip.Split( '.' );
		byte[] bTemp = new byte[ 4 ];
		
		for ( int i = 0; i < 4; ++i )
		{
			bTemp[ i ] = byte.Parse( strTemp[ i ] );
		}
		
		return bTemp;
	}
}
