/*
 * Maps a packet's two-part type code to a new, empty packet object of the class tied to that code.
 * The int constants list the known codes. Each group value (HSD_PK_SYSTEM and the HPD_ constants)
 * is mostly declared just before the LWord codes used inside that group. CreatHeader switches on
 * HWord to choose the group, then on LWord to choose a code within it, and returns a new instance
 * of the matching class. Pairs with no class fall through to a null result; these include most
 * request codes and the whole HPD_LOBBY group. No state is kept between calls.
 */
using UnityEngine;

/// <summary>
/// Has no instance members, only int constants and the static factory below. A code needs to be
/// unique only inside the switch that tests it: C# rejects two equal case labels in one switch, but
/// the same number may recur in another group.
/// </summary>
public class FPPacket_LSMC {
	/// <summary>
	/// These three codes are matched in the HPD_LM_ASK branch of CreatHeader, although they are
	/// declared ahead of the system group. There, 24652 and 24669 yield objects and 24653 breaks to
	/// null.
	/// </summary>
	public const int LMCS_GOLD_USER_PROFILE_REQ_TAG = 24652;
	public const int LMSC_GOLD_USER_PROFILE_RES_TAG = 24653;
	public const int LMSC_GOLD_USER_PROFILE_RES2_TAG = 24669;
	/// <summary>
	/// HWord value for the system group. The six constants after it are LWord values tested only
	/// inside this group's branch of CreatHeader.
	/// </summary>
	public const int HSD_PK_SYSTEM = 65280;
	public const int HSD_PK_ALIVE_PING = 0;
	/// <summary>
	/// Of the system codes, only 0 and 2 produce objects. Codes 1, 3, 4 and 16 hit break and end in
	/// a null result.
	/// </summary>
	public const int HSD_PK_REQ_SECRET_NUM = 1;
	public const int HSD_PK_RES_SECRET_NUM = 2;
	public const int HSD_PK_RPT_CL_SECRET = 3;
	public const int HSD_PK_DISCONNECT_REQ = 4;
	public const int HSD_PK_SSL_START_HANDSHAKE = 16;
	/// <summary>
	/// Group values 20481 to 20484 equal the create-room LWord codes 20481 to 20484 declared
	/// further down. They do not clash, because HWord and LWord are tested in separate switches.
	/// For example, HWord 20484 with LWord 20481 is the create-room request code and returns null.
	/// </summary>
	public const int HPD_LM_SYNC = 20481;
	/// <summary>
	/// LWord codes restart at small numbers here, so 2 is also HSD_PK_RES_SECRET_NUM. HWord 65280
	/// with LWord 2 gives MPSC_SecretNumRes, while HWord 20481 with LWord 2 gives LMSC_LoginRes3.
	/// Likewise, LWord 4 is null under 65280 but LMSC_LoginRes4 under 20481.
	/// </summary>
	public const int LMSC_LOGIN_RES3_TAG = 2;
	public const int LMCS_LOGIN_REQ4_TAG = 3;
	public const int LMSC_LOGIN_RES4_TAG = 4;
	public const int LMSC_LOGIN_RES5_TAG = 5;
	/// <summary>
	/// Besides the login, account and chat codes that follow, the HPD_LM_DATA branch also tests the
	/// table-option, GS, table-list, room, seat and wait codes declared below.
	/// </summary>
	public const int HPD_LM_DATA = 20482;
	public const int LMSC_LOGIN_BY_TOKEN_RES2_TAG = 4098;
	public const int LMCS_LOGOUT_REQ_TAG = 4099;
	public const int LMSC_LOGOUT_RES_TAG = 4100;
	public const int LMCS_ACCOUNT_CHACK_REQ_TAG = 4101;
	public const int LMSC_ACCOUNT_INFO_TAG = 4102;
	/// <summary>
	/// 4374 and 4375 sit out of numeric order, but they are matched in the same HPD_LM_DATA switch
	/// as 4102.
	/// </summary>
	public const int LMSC_ACCOUNT_INFO2_TAG = 4374;
	public const int LMSC_ACCOUNT_INFO3_TAG = 4375;
	public const int LMCS_LOBBY_CHAT_REQ_TAG = 4103;
	public const int LMSC_LOBBY_CHAT_RES_TAG = 4104;
	public const int LMCS_LOGIN_BY_TOKEN_REQ3_TAG = 4105;
	public const int LMSC_LOGIN_BY_TOKEN_RES4_TAG = 4370;
	public const int LMSC_LOGIN_BY_TOKEN_RES5_TAG = 4371;
	public const int LMSC_TABLEOPTION_LIST_TAG = 4113;
	public const int LMSC_TABLEOPTION_ADD_TAG = 4114;
	public const int LMSC_TABLEOPTION_CHANGE_TAG = 4115;
	/// <summary>
	/// Codes 8193 to 12302 have no group constant of their own. CreatHeader tests them only under
	/// HPD_LM_DATA, so they produce objects only with HWord 20482.
	/// </summary>
	public const int LMCS_TABLELIST_REQ_TAG = 8193;
	public const int LMSC_GSLIST_TAG = 8194;
	public const int LMSC_TABLELIST_TAG = 8195;
	public const int LMCS_ROOMLIST_REQ_TAG = 8196;
	public const int LMSC_ROOMLIST_RES_TAG = 8197;
	public const int LMSC_ADD_GS_TAG = 12289;
	public const int LMSC_DEL_GS_TAG = 12290;
	public const int LMSC_ADD_TABLE_TAG = 12291;
	public const int LMSC_MIDDLE_TABLEINFO_TAG = 12292;
	public const int LMSC_SUMMARY_INFO_TAG = 12293;
	public const int LMSC_DEL_TABLE_TAG = 12294;
	public const int LMSC_SEATDOWN_INFO_TAG = 12295;
	public const int LMSC_CHIPCHANGE_INFO_TAG = 12296;
	public const int LMSC_STANDUP_INFO_TAG = 12297;
	public const int LMSC_ADDWAIT_INFO_TAG = 12298;
	public const int LMSC_DELWAIT_INFO_TAG = 12299;
	public const int LMSC_ENTRANCE_NOTICE_TAG = 12300;
	public const int LMCS_EVENT_GAME_INFO_REQ_TAG = 12301;
	public const int LMSC_EVENT_GAME_INFO_RES_TAG = 12302;
	public const int HPD_LM_WAITLIST = 20483;
	public const int LMCS_WAITLIST_REQ_TAG = 16385;
	public const int LMSC_WAITLIST_RES_TAG = 16386;
	/// <summary>
	/// In this pair the suffixes run against the prefixes. 16387, with prefix LMSC, yields
	/// LMSC_WaitListNoticeReq, while 16388, with prefix LMCS, yields null.
	/// </summary>
	public const int LMSC_WAITLIST_NOTICE_REQ_TAG = 16387;
	public const int LMCS_WAITLIST_NOTICE_RES_TAG = 16388;
	public const int HPD_LM_CREATE_ROOM = 20484;
	public const int LMCS_CREATEROOM_REQ_TAG = 20481;
	public const int LMSC_CREATEROOM_RES_TAG = 20482;
	public const int LMCS_CREATE_FREEROOM_REQ_TAG = 20483;
	public const int LMSC_CREATE_FREEROOM_RES_TAG = 20484;
	/// <summary>
	/// The codes from here to the safebox constants are all LWord values of this group. The three
	/// gold user profile codes at the top of the class belong to it as well.
	/// </summary>
	public const int HPD_LM_ASK = 20485;
	public const int LMCS_TABLEINFO_REQ_TAG = 24577;
	public const int LMSC_TABLEINFO_RES_TAG = 24578;
	public const int LMCS_RAKEBACK_REQ_TAG = 24579;
	public const int LMSC_RAKEBACK_RES_TAG = 24580;
	public const int LMCS_PASSWORD_CHANGE_REQ_TAG = 24581;
	public const int LMSC_PASSWORD_CHANGE_RES_TAG = 24582;
	public const int LMCS_MAILADD_CHANGE_REQ_TAG = 24583;
	public const int LMSC_MAILADD_CHANGE_RES_TAG = 24584;
	public const int LMCS_USER_PROFILE_REQ_TAG = 24585;
	public const int LMSC_USER_PROFILE_RES_TAG = 24864;
	public const int LMCS_FREEREFILL_SET_REQ_TAG = 24587;
	public const int LMSC_FREEREFILL_SET_RES_TAG = 24588;
	public const int LMCS_NICKNAME_CHANGE_REQ_TAG = 24589;
	public const int LMSC_NICKNAME_CHANGE_RES_TAG = 24590;
	public const int LMCS_FREEREFILL_GET_REQ_TAG = 24591;
	public const int LMSC_FREEREFILL_GET_RES_TAG = 24592;
	public const int LMCS_CHIPS_TRANSFER_REQ_TAG = 24599;
	public const int LMSC_CHIPS_TRANSFER_RES_TAG = 24600;
	public const int LMCS_CHECK_CHIPS_TRANSFER_REQ_TAG = 24601;
	public const int LMSC_CHECK_CHIPS_TRANSFER_RES_TAG = 24608;
	public const int LMCS_FREE_ROOM_INFO_REQ_TAG = 24609;
	public const int LMSC_FREE_ROOM_INFO_RES_TAG = 24610;
	/// <summary>
	/// 24643, 24644 and 24645 appear in no case label, so they yield null. The ticket-making
	/// objects come only from 24646 to 24649.
	/// </summary>
	public const int LMCS_TICKET_MAKING_LIST_REQ_TAG = 24643;
	public const int LMSC_TICKET_MAKING_LIST_RES_TAG = 24644;
	public const int LMCS_TICKET_MAKING_REQ_TAG = 24645;
	public const int LMSC_TICKET_MAKING_RES_TAG = 24646;
	public const int LMCS_TICKET_MAKING_REQ_TAG2 = 24647;
	public const int LMCS_TICKET_MAKING_LIST_REQ2_TAG = 24648;
	public const int LMSC_TICKET_MAKING_LIST_RES2_TAG = 24649;
	public const int LMCS_ALL_GAME_STATISTICS_REQ_TAG = 24650;
	public const int LMSC_ALL_GAME_STATISTICS_RES_TAG = 24651;
	public const int LMCS_GOLD_RAKEBACK_REQ_TAG = 24654;
	public const int LMSC_GOLD_RAKEBACK_RES_TAG = 24655;
	public const int LMCS_GOLD_REFILL_TIME_REQ_TAG = 24656;
	public const int LMSC_GOLD_REFILL_TIME_RES_TAG = 24657;
	public const int LMCS_GOLD_REFILL_REQ_TAG = 24658;
	public const int LMSC_GOLD_REFILL_RES_TAG = 24659;
	public const int LMCS_SAFEBOX_DATA_REQ_TAG = 24660;
	public const int LMSC_SAFEBOX_DATA_RES_TAG = 24661;
	public const int LMCS_SAFEBOX_BANKING_REQ_TAG = 24662;
	public const int LMSC_SAFEBOX_BANKING_RES_TAG = 24663;
	public const int LMCS_SAFEBOX_HISTORY_REQ_TAG = 24664;
	public const int LMSC_SAFEBOX_HISTORY_RES_TAG = 24665;
	public const int LMSC_SAFEBOX_HISTORY_ADD_TAG = 24666;
	public const int LMCS_SAFEBOX_LOSSLIMIT_REQ_TAG = 24667;
	public const int LMSC_SAFEBOX_LOSSLIMIT_RES_TAG = 24668;
	/// <summary>
	/// Tournament list group. Its LWord values lie between 28673 and 28776, and many of them only
	/// break in CreatHeader.
	/// </summary>
	public const int HPD_LM_T_DATA = 20486;
	public const int LMCS_T_LIST_REQ_TAG = 28673;
	/// <summary>
	/// Of the four list-response codes, only RES6 (28680) maps to an object. RES3, RES4 and RES5
	/// break and yield null.
	/// </summary>
	public const int LMSC_T_LIST_RES3_TAG = 28674;
	public const int LMSC_T_LIST_RES4_TAG = 28678;
	public const int LMSC_T_LIST_RES5_TAG = 28679;
	public const int LMSC_T_LIST_RES6_TAG = 28680;
	public const int LMSC_T_LIST_CHANGEPLAYER_TAG = 28675;
	public const int LMSC_T_LIST_CHANGESTATE_TAG = 28676;
	public const int LMSC_T_LIST_CREATE2_TAG = 28677;
	public const int LMCS_T_SEMIINFO_REQ_TAG = 28689;
	public const int LMSC_T_SEMIINFO_RES_TAG = 28690;
	public const int LMCS_T_REENTRY_USERDATA_REQ_TAG = 28693;
	public const int LMSC_T_REENTRY_USERDATA_RES_TAG = 28694;
	public const int LMCS_TL_VIEWCHANGE_REQ_TAG = 28705;
	public const int LMSC_TL_BASIC_INFO_TAG = 28706;
	public const int LMSC_TL_BLINDOPTION_TAG = 28707;
	public const int LMSC_TL_GAMESSERVER_INFO_TAG = 28709;
	public const int LMSC_TL_VIEWCHANGE_RES_TAG = 28710;
	public const int LMSC_TL_ENTRANTS_INFO_TAG = 28711;
	public const int LMCS_TL_REGISTRATION_REQ_TAG = 28721;
	public const int LMSC_TL_ENTRANT_ADD_TAG = 28722;
	public const int LMSC_TL_ENTRANT_DEL_TAG = 28723;
	public const int LMSC_TL_REGISTRATION_RES_TAG = 28724;
	public const int LMSC_TL_BUSTOUT_TAG = 28725;
	public const int LMSC_TL_ENTRANT_ADD2_TAG = 28728;
	public const int LMSC_TL_CHANGEBLIND_TAG = 28737;
	public const int LMSC_TL_CHANGEPRIZESET_TAG = 28738;
	public const int LMSC_TL_CHANGECHIPS_TAG = 28739;
	public const int LMSC_TL_CHANGETABLENO_TAG = 28740;
	public const int LMSC_TL_CHANGESTATE_TAG = 28741;
	public const int LMSC_TL_RENEW_CHIPINFO_TAG = 28742;
	public const int LMSC_TL_CHANGECHIPS2_TAG = 28743;
	public const int LMSC_T_ENTRANCE_NOTICE_TAG = 28753;
	public const int LMSC_TOURNAMENT_NOTICE_TAG = 28754;
	public const int LMSC_TOURNAMENT_BANNER2_TAG = 28755;
	/// <summary>
	/// The ticket list response 28769 yields null. Only the RES4 variant, 28776, maps to
	/// LMSC_UserTicketListRes4.
	/// </summary>
	public const int LMCS_USER_TICKET_LIST_REQ_TAG = 28768;
	public const int LMSC_USER_TICKET_LIST_RES_TAG = 28769;
	public const int LMCS_ENABLE_REG_TOUR_REQ_TAG = 28770;
	public const int LMSC_ENABLE_REG_TOUR_RES2_TAG = 28771;
	public const int LMCS_ENABLE_TICKET_REQ_TAG = 28772;
	public const int LMSC_ENABLE_TICKET_RES_TAG = 28773;
	public const int LMSC_USER_TICKET_LIST_RES4_TAG = 28776;
	/// <summary>
	/// Under HPD_NOTICE, every listed code except 36867 yields an object.
	/// </summary>
	public const int HPD_NOTICE = 20488;
	public const int LMSC_MAILADDRESS_AUTH_TAG = 36865;
	public const int LMSC_MANTOMAN_ANSWER_TAG = 36866;
	public const int LMSC_NOTE_FROMMANAGER_TAG = 36867;
	public const int LMSC_NOTICE_MESSAGE_TAG = 36868;
	public const int LMSC_NOTICE_SLIPPAPER_TAG = 36869;
	public const int LMSC_OPERATOR_MESSAGE_TAG = 36871;
	public const int LMSC_EVENT_NOTICE_TAG = 36872;
	public const int LMSC_EVENT_REWARD_TICKET_TAG = 36873;
	public const int LMSC_TEAM_PRO_EVENT_NOTICE_TAG = 36874;
	public const int LMSC_TEAM_PRO_ALLIN_NOTICE_TAG = 36875;
	public const int LMSC_INBOX_NOTICE_TAG = 36876;
	public const int LMSC_SYSTEM_MESSAGE_NOTICE_TAG = 36877;
	public const int HPD_BUDDY = 20489;
	public const int LMCS_BUDDYRANKING_REQ_TAG = 40963;
	public const int LMSC_BUDDYRANKING_RES_TAG = 40964;
	public const int LMCS_BUDDYLOBBYLIST_REQ_TAG = 40967;
	public const int LMSC_BUDDYLOBBYLIST_RES_TAG = 40968;
	/// <summary>
	/// In the HPD_MOBILE group, the request code 45063 is the one LMCS code that yields an object.
	/// 45057, 45059, 45061 and 45064 return null.
	/// </summary>
	public const int HPD_MOBILE = 20490;
	public const int LMCS_TM_LOBBYINFO_REQ_TAG = 45057;
	public const int LMSC_TM_LOBBYINFO_RES2_TAG = 45058;
	public const int LMCS_M_TABLELIST_REQ_TAG = 45059;
	public const int LMSC_M_TABLELIST_RES_TAG = 45060;
	public const int LMCS_M_TABLEINFO_REQ_TAG = 45061;
	public const int LMSC_M_TABLEINFO_RES_TAG = 45062;
	public const int LMCS_M_VIEWCHANGE_REQ_TAG = 45063;
	public const int LMCS_M_ENABLE_REG_TOUR_REQ_TAG = 45064;
	public const int LMSC_M_ENABLE_REG_TOUR_RES_TAG = 45065;
	public const int LMSC_M_REGISTED_TOUR_LIST_INFO_TAG = 45072;
	/// <summary>
	/// This group holds a single code, which CreatHeader tests with an if rather than a switch.
	/// </summary>
	public const int HPD_SYS = 20491;
	public const int LMSC_SYS_ERROR_TAG = 49153;
	/// <summary>
	/// Values 45312 to 45378 are LWord codes of HPD_LOBBY. They are distinct from the HPD_MOBILE
	/// codes 45057 to 45072, though they are matched in a separate switch anyway.
	/// </summary>
	public const int HPD_LOBBY = 20492;
	public const int LMSC_BLINDOPTION_INFO_TAG = 45312;
	public const int LMCS_BLINDOPTION_CHANGE_TAG = 45313;
	public const int LMSC_BLINDOPTION_DEL_TAG = 45314;
	public const int LMSC_TABLELIST_INFO_TAG = 45344;
	public const int LMCS_TABLELIST_CHANGE_TAG = 45345;
	public const int LMSC_TABLELIST_DEL_TAG = 45346;
	public const int LMSC_TABLE_ENTERED_TAG = 45347;
	public const int LMCS_TABLEDETAIL_REQ_TAG = 45360;
	public const int LMSC_TABLEDETAIL_RES_TAG = 45361;
	public const int LMSC_GSLIST_INFO_TAG = 45376;
	public const int LMSC_GSLIST_CHANGE_TAG = 45377;
	public const int LMSC_GSLIST_DEL_TAG = 45378;
	public const int HPD_SPORTSEVENT = 20493;
	public const int LMSC_SPORTS_EVENT_URL_TAG = 57345;
	public const int LMCS_SPORTS_EVENT_LIST_REQ_TAG = 57346;
	public const int LMSC_SPORTS_EVENT_LIST_RES_TAG = 57347;
	public const int LMSC_SPORTS_EVENT_LIST_ADD_TAG = 57348;
	public const int LMSC_SPORTS_EVENT_LIST_DEL_TAG = 57349;
	public const int LMCS_SPORTS_EVENT_INFO_REQ_TAG = 57350;
	public const int LMSC_SPORTS_EVENT_INFO_RES_TAG = 57351;
	public const int LMCS_SPORTS_EVENT_PURCHASE_REQ_TAG = 57352;
	public const int LMSC_SPORTS_EVENT_PURCHASE_RES_TAG = 57353;
	public const int LMSC_SPORTS_EVENT_PURCHASE_INFO_TAG = 57354;
	public const int LMSC_SPORTS_ORDER_LIST_TAG = 57355;
	public const int LMSC_SPORTS_STAKE_LIST_TAG = 57356;
	public const int LMSC_SPORTS_MATCH_INFO_TAG = 57357;
	public const int LMSC_SPORTS_ODDS_UPDATE_TAG = 57358;
	public const int LMSC_SPORTS_EVENT_STATE_TAG = 57359;
	/// <summary>
	/// Quest requests 1809 and 1812 yield null; the other four quest codes yield objects.
	/// </summary>
	public const int HPD_QUEST2 = 28928;
	public const int LMCS_QUEST_LIST_REQ_TAG = 1809;
	public const int LMSC_QUEST_LIST_RES_TAG = 1810;
	public const int LMSC_QUEST_UPDATE_INFO_TAG = 1811;
	public const int LMCS_QUEST_REWARD_REQ_TAG = 1812;
	public const int LMSC_QUEST_REWARD_RES_TAG = 1813;
	public const int LMSC_QUEST_NEW_TAG = 1814;
	/// <summary>
	/// Unlike most request codes, the ranking request 2052 maps to an object.
	/// </summary>
	public const int HPD_RANKING = 32768;
	public const int LMSC_RANKING_RESULT_NOTICE_TAG = 2051;
	public const int LMCS_RANKING_RESULT_REWARD_REQ_TAG = 2052;
	public const int LMSC_RANKING_RESULT_REWARD_RES_TAG = 2053;
	public const int HPD_LEAGUE_RANKING = 33024;
	public const int LMCS_LEAGUE_RANKING_INFO_REQ_TAG = 33025;
	public const int LMSC_LEAGUE_RANKING_INFO_RES_TAG = 33026;
	public const int LMCS_LEAGUE_RANKING_REQ_TAG = 33027;
	public const int LMSC_LEAGUE_RANKING_RES_TAG = 33028;
	public const int LMCS_LEAGUE_RANKING_REWARD_REQ_TAG = 33029;
	public const int LMSC_LEAGUE_RANKING_REWARD_RES_TAG = 33030;
	public const int LMSC_LEAGUE_RANKING_RESULT_NOTICE_TAG = 33031;
	public const int LMSC_LEAGUE_RANKING_SEASON_END_TAG = 33032;
	public const int HPD_QUAREVAN_TOURNAMENT = 33280;
	public const int LMCS_QUAREVAN_OPTION_LIST_REQ_TAG = 33281;
	public const int LMSC_QUAREVAN_OPTION_LIST_RES_TAG = 33282;
	public const int LMCS_QUAREVAN_OPTION_LIST_2_REQ_TAG = 33297;
	public const int LMSC_QUAREVAN_OPTION_LIST_2_RES_TAG = 33298;
	public const int LMSC_QUAREVAN_OPTION_ADD_TAG = 33283;
	public const int LMSC_QUAREVAN_OPTION_DEL_TAG = 33284;
	public const int LMCS_QUAREVAN_REGISTRATION_REQ_TAG = 33285;
	public const int LMSC_QUAREVAN_REGISTRATION_RES_TAG = 33286;
	public const int LMCS_QUAREVAN_INPLAY_CONNECT_INFO_REQ_TAG = 33287;
	public const int LMSC_QUAREVAN_INPLAY_CONNECT_INFO_RES_TAG = 33288;
	public const int HPD_MONTHLY_ARENA = 33536;
	public const int LMCS_MONTHLY_ARENA_INFO_REQ_TAG = 33537;
	public const int LMSC_MONTHLY_ARENA_INFO_RES_TAG = 33538;
	public const int LMCS_MONTHLY_ARENA_USERINFO_REQ_TAG = 33539;
	public const int LMSC_MONTHLY_ARENA_USERINFO_RES_TAG = 33540;
	public const int LMCS_MONTHLY_ARENA_RANKING_LIST_REQ_TAG = 33541;
	public const int LMSC_MONTHLY_ARENA_RANKING_LIST_RES_TAG = 33542;
	public const int LMSC_MONTHLY_ARENA_NOTICE_INFO_TAG = 33543;

	/// <summary>
	/// Builds the packet object for a header whose group is HWord and whose code within that group
	/// is LWord. Every successful call returns a new instance typed as HS_PK_HEADER. The result is
	/// null in three cases: HWord names no group, LWord is absent from the group's inner switch, or
	/// its case only breaks. Callers must handle null before using the object.
	/// </summary>
	public static HS_PK_HEADER CreatHeader(int HWord,int LWord,int Length){
		// The outer switch picks the group. Each group branch ends with break, as C# requires, so
		// an LWord not returned by the inner switch goes to the final return null and never into
		// another group.
		switch(HWord){
		case HSD_PK_SYSTEM://65280
			switch (LWord) {
			case HSD_PK_ALIVE_PING:
				return new HSD_AlivePing();
			case HSD_PK_REQ_SECRET_NUM:
				break;
			case HSD_PK_RES_SECRET_NUM:
				return new MPSC_SecretNumRes();
			case HSD_PK_RPT_CL_SECRET:
				break;
			case HSD_PK_DISCONNECT_REQ:
				break;
			case HSD_PK_SSL_START_HANDSHAKE:
				break;
			default:
				break;
			}
			break;
		case HPD_LM_SYNC://20481
			switch(LWord){
			case LMSC_LOGIN_RES3_TAG://2
				return new LMSC_LoginRes3 ();
			case LMCS_LOGIN_REQ4_TAG://3
				break;
			case LMSC_LOGIN_RES4_TAG://4
				return new LMSC_LoginRes4 ();
			case LMSC_LOGIN_RES5_TAG://5
				return new LMSC_LoginRes5 ();
			default:
				break;
			}
			break;
		case HPD_LM_DATA://20482
			// This is the largest inner switch, covering login, account and chat codes plus the
			// table and room codes up to 12302. The requests 4099, 4101, 4103, 4105, 8193 and 8196
			// break to null.
			switch (LWord) {
			case LMSC_LOGIN_BY_TOKEN_RES2_TAG://4098
				return new LMSC_LoginByTokenRes3 ();
			case LMCS_LOGOUT_REQ_TAG://4099
				break;
			case LMSC_LOGOUT_RES_TAG://4100
				return new LMSC_LogoutRes ();
			case LMCS_ACCOUNT_CHACK_REQ_TAG://4101
				break;
			case LMSC_ACCOUNT_INFO_TAG://4102
				return new LMSC_AccountInfo ();
			// The account info variants 4102, 4374 and 4375 each produce a separate class.
			case LMSC_ACCOUNT_INFO2_TAG://4374
				return new LMSC_AccountInfo2 ();
			case LMSC_ACCOUNT_INFO3_TAG://4375
				return new LMSC_AccountInfo3 ();
			case LMCS_LOBBY_CHAT_REQ_TAG://4103
				break;
			case LMSC_LOBBY_CHAT_RES_TAG://4104
				return new LMSC_LobbyChatRes ();
			case LMCS_LOGIN_BY_TOKEN_REQ3_TAG://4105
				break;
			case LMSC_LOGIN_BY_TOKEN_RES4_TAG://4370
				return new LMSC_LoginByTokenRes4 ();
			case LMSC_LOGIN_BY_TOKEN_RES5_TAG://4371
				return new LMSC_LoginByTokenRes5 ();
			//table header
			case LMSC_TABLEOPTION_LIST_TAG://4113
				return new LMSC_TableOptionList();
			case LMSC_TABLEOPTION_ADD_TAG://4114
				return new LMSC_TableOptionAdd ();
			case LMSC_TABLEOPTION_CHANGE_TAG://4115
				return new LMSC_TableOptionChange();
			//room header
			case LMCS_TABLELIST_REQ_TAG://8193
				break;
			case LMSC_GSLIST_TAG://8194
				return new LMSC_GSList();
			case LMSC_TABLELIST_TAG://8195
				return new LMSC_TableList();
			case LMCS_ROOMLIST_REQ_TAG://8196
				break;
			case LMSC_ROOMLIST_RES_TAG://8197
				return new LMSC_RoomListRes();
			case LMSC_ADD_GS_TAG://12289
				return new LMSC_AddGs();
			case LMSC_DEL_GS_TAG://12290
				return new LMSC_DelGs();
			case LMSC_ADD_TABLE_TAG://12291
				return new LMSC_AddTable();
			case LMSC_MIDDLE_TABLEINFO_TAG://12292
				return new LMSC_MiddleTableInfo();
			case LMSC_SUMMARY_INFO_TAG://12293
				return new LMSC_SummaryInfo ();
			case LMSC_DEL_TABLE_TAG://12294
				return new LMSC_DelTable();
			case LMSC_SEATDOWN_INFO_TAG://12295
				return new LMSC_SeatDownInfo ();
			case LMSC_CHIPCHANGE_INFO_TAG://12296
				return new LMSC_ChipChangeInfo ();
			case LMSC_STANDUP_INFO_TAG://12297
				return new LMSC_StandUpInfo ();
			case LMSC_ADDWAIT_INFO_TAG://12298
				return new LMSC_AddWaitInfo ();
			case LMSC_DELWAIT_INFO_TAG://12299
				return new LMSC_DelWaitInfo ();
			case LMSC_ENTRANCE_NOTICE_TAG://12300
				return new LMSC_EntranceNotice ();
			// Unlike the other LMCS codes in this switch, 12301 returns an object.
			case LMCS_EVENT_GAME_INFO_REQ_TAG://12301
				return new LMCS_EventGameNoticeReq ();
			case LMSC_EVENT_GAME_INFO_RES_TAG://12302
				return new LMSC_EventGameNoticeRes ();
			default:
				break;
			}
			break;
		case HPD_LM_WAITLIST://20483
			switch (LWord) {
			case LMCS_WAITLIST_REQ_TAG://16385
				break;
			case LMSC_WAITLIST_RES_TAG://16386
				return new LMSC_WaitListRes();
			case LMSC_WAITLIST_NOTICE_REQ_TAG://16387
				return new LMSC_WaitListNoticeReq();
			case LMCS_WAITLIST_NOTICE_RES_TAG://16388
				break;
			default:
				break;
			}
			break;
		case HPD_LM_CREATE_ROOM://20484
			// Only the two LMSC response codes, 20482 and 20484, build objects in this group.
			switch (LWord) {
			case LMCS_CREATEROOM_REQ_TAG://20481
				break;
			case LMSC_CREATEROOM_RES_TAG://20482
				return new LMSC_CreateRoomRes();
			case LMCS_CREATE_FREEROOM_REQ_TAG://20483
				break;
			case LMSC_CREATE_FREEROOM_RES_TAG://20484
				return new LMSC_CreateFreeRoomRes();
			default:
				break;
			}
			break;
		case HPD_LM_ASK://20485
			// In HPD_LM_ASK, the plain request codes break to null. The ticket-making, statistics
			// and gold request codes 24647, 24648, 24650, 24652, 24654, 24656 and 24658 return
			// objects of LMCS_ classes.
			switch (LWord) {
			case LMCS_TABLEINFO_REQ_TAG://24577
				break;
			case LMSC_TABLEINFO_RES_TAG://24578
				return new LMSC_TableInfoRes();
			case LMCS_RAKEBACK_REQ_TAG://24579
				break;
			case LMSC_RAKEBACK_RES_TAG://24580
				return new LMSC_RakeBackRes();
			case LMCS_PASSWORD_CHANGE_REQ_TAG://24581
				break;
			case LMSC_PASSWORD_CHANGE_RES_TAG://24582
				return new LMSC_PasswordChangeRes();
			case LMCS_MAILADD_CHANGE_REQ_TAG://24583
				break;
			case LMSC_MAILADD_CHANGE_RES_TAG://24584
				return new LMSC_MailAddressChangeRes();
			case LMCS_USER_PROFILE_REQ_TAG://24585
				break;
			case LMSC_USER_PROFILE_RES_TAG://24864
				return new LMSC_UserProfileRes();
			case LMCS_FREEREFILL_SET_REQ_TAG://24587
				break;
			case LMSC_FREEREFILL_SET_RES_TAG://24588
				return new LMSC_FreeRefillSetRes();
			case LMCS_NICKNAME_CHANGE_REQ_TAG://24589
				break;
			case LMSC_NICKNAME_CHANGE_RES_TAG://24590
				return new LMSC_NickNameChangeRes();
			case LMCS_FREEREFILL_GET_REQ_TAG://24591
				break;
			case LMSC_FREEREFILL_GET_RES_TAG://24592
				return new LMSC_FreeRefillGetRes();
			case LMCS_CHIPS_TRANSFER_REQ_TAG://24599
				break;
			case LMSC_CHIPS_TRANSFER_RES_TAG://24600
				return new LMSC_ChipsTransferRes ();
			case LMCS_CHECK_CHIPS_TRANSFER_REQ_TAG://24601
				break;
			case LMSC_CHECK_CHIPS_TRANSFER_RES_TAG://24608
				return new LMSC_CheckChipsTransferRes ();
			case LMCS_FREE_ROOM_INFO_REQ_TAG://24609
				break;
			case LMSC_FREE_ROOM_INFO_RES_TAG://24610
				return new LMSC_FreeRoomInfoRes ();
			// The ticket cases run in the order 24648, 24649, 24647, 24646. Case order has no
			// effect on matching, because each label is an exact value.
			case LMCS_TICKET_MAKING_LIST_REQ2_TAG://24648
				return new LMCS_TicketMakingListReq2 ();
			case LMSC_TICKET_MAKING_LIST_RES2_TAG://24649
				return new LMSC_TicketMakingListRes2 ();
			case LMCS_TICKET_MAKING_REQ_TAG2://24647
				return new LMCS_TicketMakingReq2 ();
			case LMSC_TICKET_MAKING_RES_TAG ://24646
				return new LMSC_TicketMakingRes ();
			case LMCS_ALL_GAME_STATISTICS_REQ_TAG://24650
				return new LMCS_AllStatisticsReq ();
			case LMSC_ALL_GAME_STATISTICS_RES_TAG://24651
				return new LMSC_AllGameStatisticsRes ();
			case LMCS_GOLD_RAKEBACK_REQ_TAG:	//24654 gold 전용 패킷
				return new LMCS_GoldRakeBackReq ();
			case LMSC_GOLD_RAKEBACK_RES_TAG:	//24655 gold 전용 패킷
				return new LMSC_GoldRakeBackRes ();
			case LMCS_GOLD_REFILL_TIME_REQ_TAG:	//24656 gold 전용 패킷
				return new LMCS_GoldRefillTimeReq ();
			case LMSC_GOLD_REFILL_TIME_RES_TAG:	//24657
				return new LMSC_GoldRefillTimeRes ();
			case LMCS_GOLD_REFILL_REQ_TAG:	//24658
				return new LMCS_GoldRefillReq ();
			case LMSC_GOLD_REFILL_RES_TAG:	//24659
				return new LMSC_GoldRefillRes ();	
			// 24653 breaks to null; the gold profile object comes only from 24669.
			case LMCS_GOLD_USER_PROFILE_REQ_TAG:	//24652
				return new LMCS_GoldUserProfileReq ();
			case LMSC_GOLD_USER_PROFILE_RES_TAG:	//24653
				break;
			case LMSC_GOLD_USER_PROFILE_RES2_TAG:	//24669
				return new LMSC_GoldUserProfileRes ();
			// Safebox requests 24660, 24662, 24664 and 24667 yield null. 24666 has its own class,
			// separate from the 24665 history response.
			case LMCS_SAFEBOX_DATA_REQ_TAG: //24660
				break;
			case LMSC_SAFEBOX_DATA_RES_TAG: //24661
				return new LMSC_SafeBoxDataRes ();
			case LMCS_SAFEBOX_BANKING_REQ_TAG: //24662
				break;
			case LMSC_SAFEBOX_BANKING_RES_TAG: //24663
				return new LMSC_SafeBoxBankingRes ();
			case LMCS_SAFEBOX_HISTORY_REQ_TAG: //24664
				break;
			case LMSC_SAFEBOX_HISTORY_RES_TAG: //24665
				return new LMSC_SafeBoxHistoryRes ();
			case LMSC_SAFEBOX_HISTORY_ADD_TAG: //24666
				return new LMSC_SafeBoxHistoryAdd ();
			case LMCS_SAFEBOX_LOSSLIMIT_REQ_TAG://24667
				break;
			case LMSC_SAFEBOX_LOSSLIMIT_RES_TAG://24668
				return new LMSC_SafeBoxLossLimitRes ();
			default:
				break;
			}
			break;
		case HPD_NOTICE://20488
			switch (LWord) {
			case LMSC_MAILADDRESS_AUTH_TAG://36865
				return new LMSC_MailAddressAuth ();
			case LMSC_MANTOMAN_ANSWER_TAG://36866
				return new LMSC_ManToManAnswer ();
			case LMSC_NOTE_FROMMANAGER_TAG://36867
				// 36867 is listed but breaks, so it yields null although its neighbours build
				// objects.
				break;
			case LMSC_NOTICE_MESSAGE_TAG://36868
				return new LMSC_NoticeMessage ();
			case LMSC_NOTICE_SLIPPAPER_TAG://36869
				return new LMSC_NoticeSlippaper ();
			case LMSC_OPERATOR_MESSAGE_TAG://36871
				return new LMSC_OperatorMessage ();
			case LMSC_EVENT_NOTICE_TAG://36872
				return new LMSC_EventNotice ();
			case LMSC_EVENT_REWARD_TICKET_TAG://36873
				return new LMSC_EventRewardTicket ();
			case LMSC_TEAM_PRO_EVENT_NOTICE_TAG://36874
				return new LMSC_TeamProEventNotice ();
			case LMSC_TEAM_PRO_ALLIN_NOTICE_TAG://36875
				return new LMSC_TeamProAllinNotice ();
			case LMSC_INBOX_NOTICE_TAG://36876
				return new LMSC_InboxNotice ();
			case LMSC_SYSTEM_MESSAGE_NOTICE_TAG://36877
				return new LMSC_SystemMessageNotice ();
			default:
				break;
			}
			break;
		case HPD_BUDDY://20489
			switch (LWord) {
			case LMCS_BUDDYRANKING_REQ_TAG://40963
				break; 
			case LMSC_BUDDYRANKING_RES_TAG://40964
				return new LMSC_BuddyRankingRes();
			case LMCS_BUDDYLOBBYLIST_REQ_TAG://40967
				break; 
			case LMSC_BUDDYLOBBYLIST_RES_TAG://40968
				return new LMSC_BuddyLobbyListRes();
			default:
				break;
			}
			break;
		case HPD_LM_T_DATA://20486
			// Many codes in this switch break to null. These include the entrant codes 28722,
			// 28723, 28725 and 28728, and every TL change code from 28737 to 28743 except 28742.
			switch (LWord) {
			case LMCS_T_LIST_REQ_TAG://28673
				break;
			case LMSC_T_LIST_RES3_TAG://28674
				break;
			case LMSC_T_LIST_CHANGEPLAYER_TAG://28675
				return new LMSC_TListChangePlayer ();
			case LMSC_T_LIST_CHANGESTATE_TAG://28676
				return new LMSC_TLChangeState ();
			case LMSC_T_LIST_CREATE2_TAG://28677
				break;
			case LMSC_T_LIST_RES4_TAG://28678
				break;
			case LMSC_T_LIST_RES5_TAG://28679
				break;
			case LMSC_T_LIST_RES6_TAG://28680
				return new LMSC_T_ListRes ();
			case LMCS_T_SEMIINFO_REQ_TAG://28689
				break;
			case LMSC_T_SEMIINFO_RES_TAG://28690
				break;
			case LMCS_T_REENTRY_USERDATA_REQ_TAG://28693
				break;
			case LMSC_T_REENTRY_USERDATA_RES_TAG://28694
				return new LMSC_TReEntryUserDataRes ();
			case LMCS_TL_VIEWCHANGE_REQ_TAG://28705
				break;
			case LMSC_TL_BASIC_INFO_TAG://28706
				return new LMSC_TLBasicInfo ();
			case LMSC_TL_BLINDOPTION_TAG://28707
				return new LMSC_TLBlindOption ();
			case LMSC_TL_GAMESSERVER_INFO_TAG://28709
				return new LMSC_TLGameServerInfo ();
			case LMSC_TL_VIEWCHANGE_RES_TAG://28710
				break;
			case LMSC_TL_ENTRANTS_INFO_TAG://28711
				return new LMSC_TLEntrantsInfo ();
			case LMCS_TL_REGISTRATION_REQ_TAG://28721
				break;
			case LMSC_TL_ENTRANT_ADD_TAG://28722
				break;
			case LMSC_TL_ENTRANT_DEL_TAG://28723
				break;
			case LMSC_TL_REGISTRATION_RES_TAG://28724
				return new LMSC_TLRegistrationRes ();
			case LMSC_TL_BUSTOUT_TAG://28725
				break;
			case LMSC_TL_ENTRANT_ADD2_TAG://28728
				break;
			case LMSC_TL_CHANGEBLIND_TAG://28737
				break;
			case LMSC_TL_CHANGEPRIZESET_TAG://28738
				break;
			case LMSC_TL_CHANGECHIPS_TAG://28739
				break;
			case LMSC_TL_CHANGETABLENO_TAG://28740
				break;
			case LMSC_TL_CHANGESTATE_TAG://28741
				break;
			case LMSC_TL_RENEW_CHIPINFO_TAG://28742
				return new LMSC_TLRenewChipInfo ();
			case LMSC_TL_CHANGECHIPS2_TAG://28743
				break;
			case LMSC_T_ENTRANCE_NOTICE_TAG://28753
				// 28753 and 28754 yield objects, while the banner code 28755 breaks to null.
				return new LMSC_TEntranceNotice2 ();
			case LMSC_TOURNAMENT_NOTICE_TAG://28754
				return new LMSC_Tournament_Notice4 ();
			case LMSC_TOURNAMENT_BANNER2_TAG://28755
				break;
			case LMCS_USER_TICKET_LIST_REQ_TAG://28768
				break;
			case LMSC_USER_TICKET_LIST_RES_TAG://28769
				break;
			case LMCS_ENABLE_REG_TOUR_REQ_TAG://28770
				break;
			case LMSC_ENABLE_REG_TOUR_RES2_TAG://28771
				// The responses 28771 and 28773 yield objects; their requests, 28770 and 28772,
				// yield null.
				return new LMSC_EnabelRegTourRes ();
			case LMCS_ENABLE_TICKET_REQ_TAG://28772
				break;
			case LMSC_ENABLE_TICKET_RES_TAG://28773
				return new LMSC_EnabelTicketRes ();
			case LMSC_USER_TICKET_LIST_RES4_TAG://28776
				return new LMSC_UserTicketListRes4 ();
			default:
				break;
			}
			break;
		case HPD_MOBILE://20490
			switch (LWord) {
			case LMCS_TM_LOBBYINFO_REQ_TAG://45057
				break;
			case LMSC_TM_LOBBYINFO_RES2_TAG://45058
				return new LMSC_TMLobbyInfoRes();
			case LMCS_M_TABLELIST_REQ_TAG://45059
				break;
			case LMSC_M_TABLELIST_RES_TAG://45060
				return new LMSC_MTableListRes();
			case LMCS_M_TABLEINFO_REQ_TAG://45061
				break;
			case LMSC_M_TABLEINFO_RES_TAG://45062
				return new LMSC_MTableInfoRes();
			case LMCS_M_VIEWCHANGE_REQ_TAG://45063
				return new LMCS_MViewChangeReq();
			case LMCS_M_ENABLE_REG_TOUR_REQ_TAG://45064
				break;
			case LMSC_M_ENABLE_REG_TOUR_RES_TAG://45065
				// The mobile response 45065 builds a class separate from the one built for 28771
				// in the tournament group.
				return new LMSC_M_EnabelRegTourRes ();
			case LMSC_M_REGISTED_TOUR_LIST_INFO_TAG://45072
				return new LMSC_M_RegistedTourListInfo ();
			default:
				break;
			}
			break;
		case HPD_SYS://20491
			// Any other LWord in HPD_SYS skips the if and reaches the group's break, ending in
			// null.
			if (LWord == LMSC_SYS_ERROR_TAG) {//49153
				return new LMSC_SysError ();
			}
			break;
		case HPD_LOBBY://20492
			// Every case here only breaks, as does default, so any HPD_LOBBY pair returns null.
			// Listing these codes changes nothing in the result.
			switch(LWord){
			case LMSC_BLINDOPTION_INFO_TAG://45312
				break;
			case LMCS_BLINDOPTION_CHANGE_TAG://45313
				break;
			case LMSC_BLINDOPTION_DEL_TAG://45314
				break;
			case LMSC_TABLELIST_INFO_TAG://45344
				break;
			case LMCS_TABLELIST_CHANGE_TAG://45345
				break;
			case LMSC_TABLELIST_DEL_TAG://45346
				break;
			case LMSC_TABLE_ENTERED_TAG://45347
				break;
			case LMCS_TABLEDETAIL_REQ_TAG://45360
				break;
			case LMSC_TABLEDETAIL_RES_TAG://45361
				break;
			case LMSC_GSLIST_INFO_TAG://45376
				break;
			case LMSC_GSLIST_CHANGE_TAG://45377
				break;
			case LMSC_GSLIST_DEL_TAG://45378
				break;
			default:
				break;
			}
			break;
		case HPD_SPORTSEVENT: //20493
			// These cases have no numeric comments, but matching still uses the constants' values,
			// 57345 to 57359. The requests 57346, 57350 and 57352 have no label, reach default and
			// yield null.
			switch(LWord){
			case LMSC_SPORTS_EVENT_URL_TAG:
				return new LMSC_SportsEventUrl();
			case LMSC_SPORTS_EVENT_LIST_RES_TAG:
				return new LMSC_SportsEventListRes();
			case LMSC_SPORTS_EVENT_LIST_ADD_TAG:
				return new LMSC_SportsEventListAdd();
			case LMSC_SPORTS_EVENT_LIST_DEL_TAG:
				return new LMSC_SportsEventListDel();
			case LMSC_SPORTS_EVENT_INFO_RES_TAG:
				return new LMSC_SportsEventInfoRes();
			case LMSC_SPORTS_EVENT_PURCHASE_RES_TAG:
				return new LMSC_SportsPurchaseRes();
			case LMSC_SPORTS_EVENT_PURCHASE_INFO_TAG:
				return new LMSC_SportsPurchaseInfo();
			case LMSC_SPORTS_ORDER_LIST_TAG:
				return new LMSC_SportsOrderList();
			case LMSC_SPORTS_STAKE_LIST_TAG:
				return new LMSC_SportsStakeList();
			case LMSC_SPORTS_MATCH_INFO_TAG:
				return new LMSC_SportsMatchInfo();
			case LMSC_SPORTS_ODDS_UPDATE_TAG:
				return new LMSC_SportsOddsUpdate();
			case LMSC_SPORTS_EVENT_STATE_TAG:
				return new LMSC_SportsEventState();
			default:
				break;
			}
			break;
		case HPD_QUEST2://28928
			switch(LWord){
			case LMCS_QUEST_LIST_REQ_TAG://1809
				break;
			case LMSC_QUEST_LIST_RES_TAG://1810
				return new LMSC_QuestListRes();
			case LMSC_QUEST_UPDATE_INFO_TAG://1811
				return new LMSC_QuestUpdateInfo();
			case LMCS_QUEST_REWARD_REQ_TAG://1812
				break;
			case LMSC_QUEST_REWARD_RES_TAG://1813
				return new LMSC_QuestRewardRes();
			case LMSC_QUEST_NEW_TAG://1814
				return new LMSC_QuestNew();
			default:
				break;
			}
			break;
		case HPD_RANKING://32768
			// This switch has no default label. An unmatched LWord leaves it and reaches the break
			// below, the same null outcome as a default that breaks.
			switch (LWord) {
			case LMSC_RANKING_RESULT_NOTICE_TAG://2051
				return new LMSC_RankingResultNotice();
			case LMCS_RANKING_RESULT_REWARD_REQ_TAG://2052
				return new LMCS_RankingResultRewardReq();
			case LMSC_RANKING_RESULT_REWARD_RES_TAG://2053
				return new LMSC_RankingResultRewardRes();
			}
			break;
		case HPD_LEAGUE_RANKING:        //33024
			// League requests 33025, 33027 and 33029 yield null. The responses 33026, 33028 and
			// 33030 and the notices 33031 and 33032 yield objects.
			switch (LWord) {
			case LMCS_LEAGUE_RANKING_INFO_REQ_TAG://33025
				break;
			case LMSC_LEAGUE_RANKING_INFO_RES_TAG://33026
				return new LMSC_LeagueRankingInfoRes();
			case LMCS_LEAGUE_RANKING_REQ_TAG://33027
				break;
			case LMSC_LEAGUE_RANKING_RES_TAG://33028
				return new LMSC_LeagueRankingRes();
			case LMCS_LEAGUE_RANKING_REWARD_REQ_TAG://33029
				break;
			case LMSC_LEAGUE_RANKING_REWARD_RES_TAG://33030
				return new LMSC_LeagueRankingRewardRes();
			case LMSC_LEAGUE_RANKING_RESULT_NOTICE_TAG: //33031
				return new LMSC_LeagueRankingResultNotice();
			case LMSC_LEAGUE_RANKING_SEASON_END_TAG: //33032
				return new LMSC_LeagueRankingSeasonEnd();
			default:
				break;
			}
			break;

		case HPD_QUAREVAN_TOURNAMENT:        //33280
			switch (LWord) {
			case LMCS_QUAREVAN_OPTION_LIST_REQ_TAG://33281
				break;
			case LMSC_QUAREVAN_OPTION_LIST_RES_TAG://33282
				break;
			case LMCS_QUAREVAN_OPTION_LIST_2_REQ_TAG://33297
				break;
			// The QUAREVAN option list is decoded only under the _2 response code 33298. The first
			// response code 33282 yields null.
			case LMSC_QUAREVAN_OPTION_LIST_2_RES_TAG://33298
				return new LMSC_QuarevanOptionListRes();
			// Add and delete, 33283 and 33284, build objects. The requests 33281, 33297, 33285 and
			// 33287 break to null.
			case LMSC_QUAREVAN_OPTION_ADD_TAG://33283
				return new LMSC_QuarevanOptionAdd();
			case LMSC_QUAREVAN_OPTION_DEL_TAG://33284
				return new LMSC_QuarevanOptionDel();
			case LMCS_QUAREVAN_REGISTRATION_REQ_TAG://33285
				break;
			case LMSC_QUAREVAN_REGISTRATION_RES_TAG://33286
				return new LMSC_QuarevanRegistrationRes();
			case LMCS_QUAREVAN_INPLAY_CONNECT_INFO_REQ_TAG://33287
				break;
			case LMSC_QUAREVAN_INPLAY_CONNECT_INFO_RES_TAG://33288
				return new LMSC_QuarevanInplayConnectInfoRes();
			default:
				break;
			}
			break;
		// The value is 33536. Its switch has no default, so unlisted codes reach the break and
		// return null. Only 33538, 33540, 33542 and 33543 build objects.
		case HPD_MONTHLY_ARENA:
			switch (LWord) {
			case LMCS_MONTHLY_ARENA_INFO_REQ_TAG://33537
				break;
			case LMSC_MONTHLY_ARENA_INFO_RES_TAG://33538
				return new LMSC_MonthlyArenaInfoRes();
			case LMCS_MONTHLY_ARENA_USERINFO_REQ_TAG://33539
				break;
			case LMSC_MONTHLY_ARENA_USERINFO_RES_TAG://33540
				return new LMSC_MonthlyArenaUserInfoRes();
			case LMCS_MONTHLY_ARENA_RANKING_LIST_REQ_TAG://33541
				break;
			case LMSC_MONTHLY_ARENA_RANKING_LIST_RES_TAG://33542
				return new LMSC_MonthlyArenaRankingListRes();
			case LMSC_MONTHLY_ARENA_NOTICE_INFO_TAG://33543
				return new LMSC_MonthlyArenaNoticeInfo();
			}
			break;
		}
		// Reached after any group's break, or when HWord matches no group. For example, HWord
		// 20487 is defined by no constant here and comes straight to this line.
		return null;
	}
}
