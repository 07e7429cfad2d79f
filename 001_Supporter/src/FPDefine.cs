/*
 * Shared constant tables for the table games: game-kind codes, seat limits, betting-limit and room
 * sub-type values, hand ranks, seat states, action and speed-play buttons, platforms, languages
 * and tournament seating options. Groups whose values are distinct powers of two, such as
 * sub-types, hand ranks, seat states, buttons and seating options, can be combined with | and
 * tested with &. The game-kind codes, seat limits, limit types, platforms and languages are plain
 * values compared with ==. Three static helpers classify a game-kind byte: whether it is Omaha,
 * whether it uses an ante, and which currency applies.
 */
using UnityEngine;

public class FPDefine
{
	/// <summary>
	/// Game-kind codes are not contiguous: 9 to 14, 17 to 19 and 23 have no name here, so the codes
	/// cannot index an array directly. IS_GAMEKIND_OMAHA, IS_GAMEKIND_ANTE and GAME_CURRENCY test a
	/// byte against these values.
	/// </summary>
	public const int MD_CLIENTTYPE_HO = 1;
	public const int MD_CLIENTTYPE_BA = 2;
	public const int MD_CLIENTTYPE_OH = 3;
	public const int MD_CLIENTTYPE_SC = 4;
	public const int MD_CLIENTTYPE_SC_HL = 5;
	public const int MD_CLIENTTYPE_OFC = 6;
	public const int MD_CLIENTTYPE_FL_HO = 7;
	public const int MD_CLIENTTYPE_AN_HO = 8;
	public const int MD_CLIENTTYPE_ROYAL_HO = 15;
	public const int MD_CLIENTTYPE_SITGO = 16;
	public const int MD_CLIENTTYPE_MONTHLY_TURBO_HO = 20;
	public const int MD_CLIENTTYPE_MONTHLY_ANTE_HO = 21;
	public const int MD_CLIENTTYPE_MONTHLY_ALLIN_FOLD_HO = 22;
	// GOLD
	public const int MD_CLIENTTYPE_GOLD_HO = 24;
	/// <summary>
	/// Codes 24 and 25 are the only kinds that GAME_CURRENCY maps to eCurrency_Second.
	/// </summary>
	public const int MD_CLIENTTYPE_GOLD_OH = 25;

	public const int MD_BOT_SITEKEY = 43;
	/// <summary>
	/// MD_MULTIPLY_CHIPS and MD_GOLD_CHIPS are static doubles rather than const, so any code can
	/// reassign them at run time. Also, 0.001 has no exact binary floating-point form, so chip
	/// counts multiplied by it may need rounding.
	/// </summary>
	public static double MD_MULTIPLY_CHIPS = 10;
	public static double MD_GOLD_CHIPS = 0.001;

	public const int MD_GS_VERCHECK_PRIZEINFO = 1;
	public const int MD_GS_VERCHECK_AVATA = 2;

	// Maximum 착석자
	public const int MD_HO_MAX_SEAT = 9;
	/// <summary>
	/// Seat limits per game family, for example 6 for OH versus 9 for HO; loops over seats need the
	/// constant that matches the table's family.
	/// </summary>
	public const int MD_OH_MAX_SEAT = 6;
	public const int MD_SC_MAX_SEAT = 5;
	public const int MD_OFC_MAX_SEAT = 3;

	/// <summary>
	/// Betting-limit types are sequential values, so exactly one applies and they are compared, not
	/// masked.
	/// </summary>
	public const int MD_GAME_TYPE_NONE = 0;
	public const int MD_GAME_TYPE_FIXED_LIMIT = 1;
	public const int MD_GAME_TYPE_NO_LIMIT = 2;
	public const int MD_GAME_TYPE_POT_LIMIT = 3;

	/// <summary>
	/// A room can combine several sub-type bits, for example HIGHSPEED | RUN_IT_TWICE = 17, and one
	/// bit is tested with (value &amp; MD_GAME_TYPE2_FREE_ROOM) != 0. No name in this group takes
	/// 64.
	/// </summary>
	public const int MD_GAME_TYPE2_NONE = 0;
	public const int MD_GAME_TYPE2_HIGHSPEED = 1;
	public const int MD_GAME_TYPE2_RATHOLRING = 2;
	public const int MD_GAME_TYPE2_RAISE_FOLD = 4;
	public const int MD_GAME_TYPE2_SECREITROOM = 8;
	public const int MD_GAME_TYPE2_RUN_IT_TWICE = 16;
	public const int MD_GAME_TYPE2_FREE_ROOM = 32;
	public const int MD_GAME_TYPE2_GOLD_FREE_ROOM = 128;

	/// <summary>
	/// BA sub-type bits share 1 to 8 with the MD group but give 16 and 32 other meanings, so a BA
	/// room's flags cannot be read with MD_GAME_TYPE2 names.
	/// </summary>
	public const int BA_GAME_TYPE2_NONE			= 0;
	public const int BA_GAME_TYPE2_HIGHSPEED	= 1;
	public const int BA_GAME_TYPE2_RATHOLRING	= 2;
	public const int BA_GAME_TYPE2_RAISE_FOLD	= 4;
	public const int BA_GAME_TYPE2_SECREITROOM	= 8;
	public const int BA_GAME_TYPE2_HALFSEED		= 16;
	public const int BA_GAME_TYPE2_DOUBLESEED	= 32;
	public const int BA_GAME_TYPE2_PREMORNINGF	= 64;
	public const int BA_GAME_TYPE2_AFTERMORNINGF = 128;

	/// <summary>
	/// Hand-rank bits are ordered from ROYALFLUSH 0x800 down to HIGHCARD 0x02, so comparing two
	/// single ranks as integers follows that order. 0x04 has no name.
	/// </summary>
	public const int MD_PKHAND_ROYALFLUSH = 0x800;
	public const int MD_PKHAND_STRAIGHTFLUSH = 0x400;
	public const int MD_PKHAND_FOURCARD = 0x200;
	public const int MD_PKHAND_FULLHOUSE = 0x100;
	public const int MD_PKHAND_FLUSH = 0x80;
	public const int MD_PKHAND_STRAIGHT = 0x40;
	public const int MD_PKHAND_THREECARD = 0x20;
	public const int MD_PKHAND_TWOPAIR = 0x10;
	public const int MD_PKHAND_ONEPAIR = 0x08;
	public const int MD_PKHAND_HIGHCARD = 0x02;
	public const int MD_PKHAND_NONE = 0x00;

	// ST:SeatState
	public const int MD_ST_NONE = 0x0000;
	/// <summary>
	/// Seat-state bits can be set together, for example SITPLAY | WAITFORBB = 0x28. Leading zeros
	/// change nothing, so 0x00010 is simply 0x10.
	/// </summary>
	public const int MD_ST_VIEWER = 0x0001;
	public const int MD_ST_SITDOWN = 0x0002;
	public const int MD_ST_SITOUT = 0x0004;
	public const int MD_ST_SITPLAY = 0x0008;
	public const int MD_ST_PLAY_RESERVE = 0x00010;
	public const int MD_ST_WAITFORBB = 0x0020;
	public const int MD_ST_SITOUTNEXTBLIND = 0x00100;
	public const int MD_ST_SITOUTNEXTHAND = 0x00200;
	public const int MD_ST_STANDUPNEXTHAND = 0x00400;
	public const int MD_ST_BUYIN_RESERVE = 0x01000;
	public const int MD_ST_WAITLIST_RESERVE = 0x02000;
	public const int MD_ST_FOLDED_SEAT = 0x04000;
	public const int MD_ST_SELECT_TIMEOVER = 0x08000;
	// ST 조합형
	public const int MD_STG_PLAYER = MD_ST_SITPLAY;
	/// <summary>
	/// MD_STG_SEAT = 0x8 | 0x4 | 0x2 = 0x0E, and MD_STG_ALLUSER adds VIEWER for 0x0F. So (state
	/// &amp; MD_STG_SEAT) != 0 holds for any state with sit-down, sit-out or playing set.
	/// </summary>
	public const int MD_STG_SEAT = (MD_STG_PLAYER | MD_ST_SITOUT | MD_ST_SITDOWN);
	public const int MD_STG_ALLUSER = (MD_STG_SEAT | MD_ST_VIEWER);


	/// <summary>
	/// True only for kinds 3 and 25; any other byte, including 0, gives false.
	/// </summary>
	public static bool IS_GAMEKIND_OMAHA(byte __sino)
	{
		return (__sino == (int)FPDefine.MD_CLIENTTYPE_OH || __sino == (int)FPDefine.MD_CLIENTTYPE_GOLD_OH);
	}
	/// <summary>
	/// True only for kinds 21 and 8; every other byte gives false.
	/// </summary>
	public static bool IS_GAMEKIND_ANTE(byte __sino)
	{
		return (__sino == FPDefine.MD_CLIENTTYPE_MONTHLY_ANTE_HO || __sino == FPDefine.MD_CLIENTTYPE_AN_HO);
	}
	/// <summary>
	/// Unknown or zero kinds fall through to eCurrency_First, so only 24 and 25 ever yield
	/// eCurrency_Second.
	/// </summary>
	public static Define.E_Currency GAME_CURRENCY(byte __bGameKind)
	{
		if(__bGameKind == MD_CLIENTTYPE_GOLD_HO || __bGameKind == MD_CLIENTTYPE_GOLD_OH)
		{
			return Define.E_Currency.eCurrency_Second;
		}

		return Define.E_Currency.eCurrency_First;
	}

	// 추가된 버튼에 대해서는 중복되지 않는 flag 값을 추가하여야 합니다
	public const uint MD_BTN_NONE = 0x000000;
	/// <summary>
	/// Each action button is a distinct power of two up to 0x4000000 (bit 26), so a uint flag word
	/// has room for five more, 0x8000000 through 0x80000000. A button is tested with (flags &amp;
	/// MD_BTN_CALL) != 0.
	/// </summary>
	public const uint MD_BTN_SMALL = 0x000001;
	public const uint MD_BTN_BIG = 0x000002;
	public const uint MD_BTN_POST = 0x000004;
	public const uint MD_BTN_DEAD = 0x000008;
	public const uint MD_BTN_CHECK = 0x000010;
	public const uint MD_BTN_BET = 0x000020;
	public const uint MD_BTN_CALL = 0x000040;
	public const uint MD_BTN_RAISE = 0x000080;
	public const uint MD_BTN_ALLIN_CALL = 0x000100;
	public const uint MD_BTN_ALLIN_RAISE = 0x000200;
	public const uint MD_BTN_FOLD = 0x000400;
	public const uint MD_BTN_STRADDLE = 0x000800;
	public const uint MD_BTN_BETPOT = 0x001000;
	public const uint MD_BTN_TWOTHIRDS_BETPOT = 0x002000;
	public const uint MD_BTN_HALF_BETPOT = 0x004000;
	public const uint MD_BTN_6MULTIPLE = 0x008000;
	public const uint MD_BTN_4MULTIPLE = 0x010000;
	public const uint MD_BTN_2MULTIPLE = 0x020000;
	public const uint MD_BTN_SHOWCARDS = 0x040000;
	public const uint MD_BTN_YOULOSTMUCK = 0x080000;
	public const uint MD_BTN_YOUWONDONTSHOW = 0x100000;
	public const uint MD_BTN_WAITFORBB = 0x200000;// 체크박스 취급으로 사용바뀜
	public const uint MD_BTN_SITOUT = 0x400000;
	public const uint MD_BTN_ANTE = 0x800000;
	public const uint MD_BTN_BBING = 0x1000000;
	public const uint MD_BTN_HALF = 0x2000000;
	public const uint MD_BTN_RUN_IT_TWICE = 0x4000000;

	//Speed Play
	public const uint MD_SPEEDBTN_FOLD = 0x000001;
	/// <summary>
	/// Speed-play bits reuse the same low values as MD_BTN with different meanings, for example
	/// 0x01 is FOLD here but SMALL there, so the two sets cannot share one flag word.
	/// </summary>
	public const uint MD_SPEEDBTN_CHECK = 0x000002;
	public const uint MD_SPEEDBTN_BET = 0x000004;
	public const uint MD_SPEEDBTN_CHECKFOLD = 0x000008;
	public const uint MD_SPEEDBTN_CHECKCALL = 0x000010;
	public const uint MD_SPEEDBTN_ALLIN = 0x000020;
	public const uint MD_SPEEDBTN_CALL = 0x000040;
	public const uint MD_SPEEDBTN_RAISE = 0x000080;
	public const uint MD_SPEEDBTN_CALLFOLD = 0x000100;
	public const uint MD_SPEEDBTN_CALLANY = 0x000200;

	//NetInfo
	public const int MD_PLATFORM_PC = 1;
	/// <summary>
	/// Platform codes start at 1, so a value of 0 matches none of them.
	/// </summary>
	public const int MD_PLATFORM_ANDROID = 2;
	public const int MD_PLATFORM_IOS = 3;

	/// <summary>
	/// Language codes are byte constants starting at 0, so a zeroed byte reads as MD_LANGUAGE_KR.
	/// </summary>
	public const byte MD_LANGUAGE_KR = 0;
	public const byte MD_LANGUAGE_EN = 1;
	public const byte MD_LANGUAGE_CH = 2;
	public const byte MD_LANGUAGE_CHS = 3;
	public const byte MD_LANGUAGE_RU = 4;
	//TournamentPlay
	public const int MD_APST_NONE = 0;
	/// <summary>
	/// Tournament seating options are bits and can be combined, for example SITDOWN |
	/// NOCHECK_SAME_IP = 5.
	/// </summary>
	public const int MD_APST_SITDOWN = 1;		//창구에 직접 앉는다
	public const int MD_APST_BUYIN = 2;
	public const int MD_APST_NOCHECK_SAME_IP = 4;
	public const int MD_APST_WAITLIST = 8;
}
