/// <summary>
/// App Tag, Code 정의
/// MSAppDefineCode.h 파일 내 FPPacket 
/// </summary>
class FPPacket_T
{
	/// <summary>
	/// Tournament 관련 HP Code
	/// </summary>
	public const int HPD_CONNECT_T = 33;
	/// <summary>
	/// LWord tags are only unique within their HWord group, so this 1 is matched only when the
	/// group is HPD_CONNECT_T.
	/// </summary>
	public const int MPCS_T_CONNECT_REQ_TAG = 1;

	/// <summary>
	/// CreateHeader has no case for this group, so any HWord of 34 ends at the final return null.
	/// </summary>
	public const int HPD_SYS_T = 34;

	public const int HPD_PLAY_T = 35;
	public const int MPSC_T_STATUS_INFO_TAG = 81;
	public const int MPCS_T_STATUS_REQ_TAG = 82;
	public const int MPSC_TOURNAMENT_START_TAG = 113;
	public const int MPSC_BREAKTIME_INFO_TAG = 114;
	public const int MPSC_PRIZE_INFO_TAG = 115;
	public const int MPSC_LEVEL_INFO_TAG = 116;
	public const int MPSC_PRIZE_INFO2_TAG = 117;
	public const int MPSC_PRIZE_INFO3_TAG = 118;
	public const int MPSC_MORECHIPS_BTN_TAG = 129;
	public const int MPCS_MORECHIPS_INFO_REQ_TAG = 130;
	public const int MPSC_MORECHIPS_INFO_TAG = 131;
	public const int MPCS_MORECHIPS_REQ_TAG = 132;
	public const int MPSC_MORECHIPS_RESULT_TAG = 133;

	public const int MPCS_STAGE_END_LOG_TAG = 145;

	public const int MPCS_BREAK_TIME_UI_INFO_REQ_TAG = 151;
	public const int MPSC_BREAK_TIME_UI_INFO_RES_TAG = 152;

	public const int MPCS_MEMORY_GAME_RESULT_TAG = 153;
	public const int MPCS_MEMORY_RANKING_REQ_TAG = 154;
	public const int MPSC_MEMORY_RANKING_RES_TAG = 155;


	/// <summary> Mobile 관련 HP Code </summary>
	public const int HPD_MOBILE_T = 36;
	public const int MPSC_SEMI_INFO_TAG = 161;
	public const int MPCS_LOBBYINFO_REQ_TAG = 162;
	public const int MPSC_LOBBYINFO_RES_TAG = 163;

	/// <summary>
	/// Maps a group (HWord) and a tag (LWord) to a new packet object with default field values, to
	/// be filled by its ReadContent. For example, HWord 35 with LWord 116 returns a new
	/// MPSC_LevelInfo.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord, int Length)
	{
		// The outer switch picks the group. The inner switch is only consulted for groups 33, 35
		// and 36.
		switch (HWord)
		{
		case FPPacket_T.HPD_CONNECT_T:
			switch (LWord)
			{
			case FPPacket_T.MPCS_T_CONNECT_REQ_TAG:
				return new MPCS_T_ConnectReq();
			}
			// Each break leaves the outer switch for the shared return null when the LWord is not
			// listed under that group.
			break;
		// This group lists request classes as well, such as tags 82, 151, 153 and 154, so those
		// packets can also be constructed from their tags here.
		case FPPacket_T.HPD_PLAY_T: 	// Tournament			
			switch (LWord)
			{
			case FPPacket_T.MPSC_T_STATUS_INFO_TAG:
				return new MPSC_T_StatusInfo();
			case FPPacket_T.MPCS_T_STATUS_REQ_TAG:
				return new MPCS_T_StatusReq();
			case FPPacket_T.MPSC_TOURNAMENT_START_TAG:
				return new MPSC_TournamentStart();
			case FPPacket_T.MPSC_BREAKTIME_INFO_TAG:
				return new MPSC_BreakTimeInfo();
			case FPPacket_T.MPCS_BREAK_TIME_UI_INFO_REQ_TAG:
				return new MPCS_BreakTimeUIInfoReq();
			case FPPacket_T.MPSC_BREAK_TIME_UI_INFO_RES_TAG:
				return new MPSC_BreakTimeUIInfoRes();
			case FPPacket_T.MPCS_MEMORY_GAME_RESULT_TAG:
				return new MPCS_MemoryGameResultReq();
			case FPPacket_T.MPCS_MEMORY_RANKING_REQ_TAG:
				return new MPCS_MemoryRankingReq();
			case FPPacket_T.MPSC_MEMORY_RANKING_RES_TAG:
				return new MPSC_MemoryRankingRes();
			case FPPacket_T.MPSC_PRIZE_INFO_TAG:
				return new MPSC_PrizeInfo();
			case FPPacket_T.MPSC_LEVEL_INFO_TAG:
				return new MPSC_LevelInfo();
			case FPPacket_T.MPSC_PRIZE_INFO2_TAG:
				return new MPSC_PrizeInfo2();
			case FPPacket_T.MPSC_PRIZE_INFO3_TAG:
				return new MPSC_PrizeInfo3();
			case FPPacket_T.MPSC_MORECHIPS_BTN_TAG:
				return new MPSC_MoreChipsButton();
			case FPPacket_T.MPSC_MORECHIPS_INFO_TAG:
				return new MPSC_MoreChipsInfo();
			case FPPacket_T.MPCS_MORECHIPS_REQ_TAG:
				return new MPCS_MoreChipsReq();
			case FPPacket_T.MPSC_MORECHIPS_RESULT_TAG:
				return new MPSC_MoreChipsResult();
			}
			break;
		// Only tags 161 and 163 are handled in this group.
		case FPPacket_T.HPD_MOBILE_T: 	// Tournament + Async Call
			switch (LWord)
			{
			case FPPacket_T.MPSC_SEMI_INFO_TAG:
				return new MPSC_SemiInfo();
			case FPPacket_T.MPSC_LOBBYINFO_RES_TAG:
				return new MPSC_LobbyInfoRes();
			}
			break;
		}
		// Reached for an unlisted group or an unlisted LWord. For example, HWord 36 with LWord 162
		// matches no inner case, breaks, and returns null.
		return null;
	}
}
