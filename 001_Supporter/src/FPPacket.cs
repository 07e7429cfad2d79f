/// <summary>
/// 
/// @brief: Packet Class for Non-Game Packets
/// 
/// @version:0.1.0
/// 
/// </summary>

//////////////////////////////////////////////////////////////////////////
public class FPPacket
{
	///* HPD_CONNECT *///
	public const int HPD_CONNECT									= 1;
	/// <summary>
	/// These tags belong to the HPD_CONNECT group, and CreateHeader matches them only when HWord is
	/// HPD_CONNECT, so a tag number is always read together with its group.
	/// </summary>
	public const int MPSC_CONNECT_RES_TAG							= 2;
	public const int MPBT_CONNECT_CLOSE_TAG							= 3;
	public const int MPSC_CONNECT_CLOSE_INFO_TAG					= 4;
	
	///* HPD_SYS *///
	public const int HPD_SYS										= 2;
	/// <summary>
	/// These tags belong to HPD_SYS, and so does MPBT_DEFINED_MSG_TAG below.
	/// </summary>
	public const int MPBT_SYS_ERROR_TAG								= 33;
	public const int MPBT_MSG_TAG									= 34;
	public const int MPSC_CHAT_BLOCK_TAG							= 35;
	public const int MPSC_CHANGE_ACCOUNT_TAG						= 36;
	public const int MPSC_ACTIVATE_150BB_CAP_TAG					= 38;
	public const int MPSC_CHANGE_ACCOUNT3_TAG						= 39;
	
	///GSD_DEFINED_MSG
	public const int MPBT_DEFINED_MSG_TAG							= 102;
	
	///* HPD_PLAY *///
	public const int HPD_PLAY										= 3;
	/// <summary>
	/// These tags belong to HPD_PLAY; the ranking, monthly arena, quest and profile tags further
	/// down are also dispatched under HPD_PLAY.
	/// </summary>
	public const int MPSC_SEAT_DOWN2_TAG							= 50;
	public const int MPSC_SEAT_INFO_TAG								= 51;
	public const int MPSC_STAGE_INFO_TAG							= 65;
	public const int MPSC_TIME_INFO_TAG								= 66;
	public const int MPCS_TIMEOUT_INFO_TAG							= 67;
	public const int MPSC_STAGE_END_REQ_TAG							= 69;
	public const int MPCS_STAGE_END_RES_TAG							= 70;
	public const int MPSC_STAGE_CLEAR_TAG							= 71;
	public const int MPSC_TABLE_STATE_TAG							= 96;
	public const int MPCS_DISCONNECT_REQ_TAG						= 112;
	public const int MPSC_TIMEBANK_USE_REQ_TAG						= 128;
	public const int MPCS_TIMEBANK_USE_RES_TAG						= 129;
	public const int MPSC_TIMEBANK_USE_INFO_TAG						= 130;
	public const int MPCS_TIMEBANK_START_TAG						= 131;
	public const int MPCS_TIMEBANK_END_TAG							= 132;
	public const int MPSC_STATUS_INFO_TAG							= 144;
	/// Ranking Tag
	public const int MPSC_RANKING_INFO_TAG							= 1798;
	public const int MPSC_LEAGUE_RANKING_INFO_TAG                   = 1799;
	/// Monthly Tag
	public const int MPCS_MONTHLY_ARENA_DAILY_RANKING_REQ_TAG		= 1800;
	public const int MPSC_MONTHLY_ARENA_DAILY_RANKING_RES_TAG		= 1801;
	public const int MPSC_MONTHLY_ARENA_DAILY_INFO_TAG				= 1808;
	/// Quest Tag
	public const int MPSC_QUEST_UPDATE_INFO_TAG						= 1809;
	/// Global User Profile Tag
	public const int MPCS_USER_PROFILE_REQ_TAG						= 1810;
	public const int MPSC_USER_PROFILE_RES_TAG						= 1811;
	

	///* HPD_EVENT *///
	public const int HPD_EVENT										= 4;

	/// <summary>
	/// These tags belong to the HPD_EVENT group.
	/// </summary>
	public const int MPCS_DEALER_TIP_REQ_TAG						= 16385;
	public const int MPSC_DEALER_TIP_RES_TAG						= 16386;
	public const int MPCS_PRESENT_SEND_REQ_TAG						= 16388;
	public const int MPSC_PRESENT_SEND_RES_TAG						= 16389;

	/// <summary>
	/// Maps a header's HWord group and LWord tag to a new, unfilled packet object of the matching
	/// class, which FPFactory then fills through ReadPacket. Length is not consulted. Returning
	/// null for an unknown pair lets FPFactory go on to the next creator, so the first creator in
	/// its list that claims a pair decides the class.
	/// </summary>
	public static HS_PK_HEADER CreateHeader( int HWord, int LWord, int Length )
	{
		///* Check Additional Structure Header*///
		switch (HWord)
		{
			#region case HPD_CONNECT
			// Each inner switch returns directly on a match; an unmatched tag falls out to the
			// outer break and reaches the final null.
			case FPPacket.HPD_CONNECT:
				switch (LWord) 
				{
					case FPPacket.MPSC_CONNECT_RES_TAG:
						{
							return new MPSC_ConnectRes();
						}
					case FPPacket.MPBT_CONNECT_CLOSE_TAG:
						{
							return new MPBT_ConnectClose();
						}
					case FPPacket.MPSC_CONNECT_CLOSE_INFO_TAG:
						{
							return new MPSC_CloseInfo();
						}
				}
				break;

				#endregion

			#region case HPD_SYS
			case FPPacket.HPD_SYS:
				switch (LWord)
				{
				case FPPacket.MPBT_SYS_ERROR_TAG:
					{
						return new MPBT_SysError();
					}

				case FPPacket.MPBT_MSG_TAG:
					{
						return new MPBT_SysMsg();
					}
				// Tag 102 is declared apart from the other system tags but is dispatched under
				// HPD_SYS.
				case FPPacket.MPBT_DEFINED_MSG_TAG:				///< GSD_DEFINED_MSG
					{
						return new MPBT_DefinedMsg();
					}
				case FPPacket.MPSC_CHAT_BLOCK_TAG:
					{
						return new MPSC_ChatBlock();
					}
					case FPPacket.MPSC_CHANGE_ACCOUNT3_TAG:
					{
						return new MPSC_ChangeAccount();
					}
					case FPPacket.MPSC_ACTIVATE_150BB_CAP_TAG:
					{
						return new MPSC_Activate_150bbCap();
					}
					// An unknown system tag leaves the inner switch here and ends at the final
					// null.
					default:
						{

						}
						break;
				}

				break;
			#endregion

			#region case HPD_PLAY
			case FPPacket.HPD_PLAY:
				switch (LWord)
				{

					case FPPacket.MPSC_SEAT_DOWN2_TAG:
						{
							return new MPSC_SeatDown2();
						}
					case FPPacket.MPSC_SEAT_INFO_TAG:
						{
							return new MPSC_SeatInfo();
						}
					case FPPacket.MPSC_STAGE_INFO_TAG:
						{
							return new MPSC_StageInfo();
						}
					case FPPacket.MPSC_TIME_INFO_TAG:
						{
							return new MPSC_TimeInfo();
						}

					// MPCS_TimeOutInfo reads no body, so this yields a packet that carries only
					// its header fields.
					case FPPacket.MPCS_TIMEOUT_INFO_TAG:
						{
							return new MPCS_TimeOutInfo();
						}

					case FPPacket.MPCS_STAGE_END_RES_TAG:
						{
							return new MPCS_StageEndRes();
						}

					case FPPacket.MPSC_STAGE_CLEAR_TAG:
						{
							return new MPSC_StageClear();
						}

					case FPPacket.MPSC_TABLE_STATE_TAG:
						{
							return new MPSC_TableState();
						}



					case FPPacket.MPSC_STAGE_END_REQ_TAG:
						{
							return new MPSC_StageEndReq();
						}

					case FPPacket.MPSC_TIMEBANK_USE_REQ_TAG:
						{
							return new MPSC_TimeBankUseReq();
						}

					case FPPacket.MPSC_TIMEBANK_USE_INFO_TAG:
						{
							return new MPSC_TimeBankUseInfo();
						}
						
						// These tags are created only when HWord is HPD_PLAY.
						case FPPacket.MPSC_RANKING_INFO_TAG:
						{
							return new MPSC_RankingInfo();
						}

						case FPPacket.MPSC_LEAGUE_RANKING_INFO_TAG:
						{
							return new MPSC_LeagueRankingInfo();
						}

						case FPPacket.MPSC_MONTHLY_ARENA_DAILY_RANKING_RES_TAG:
						{
							return new MPSC_MonthlyArenaDailyRankingRes();
						}

						case FPPacket.MPSC_MONTHLY_ARENA_DAILY_INFO_TAG:
						{
							return new MPSC_MonthlyArenaDailyPrizeInfo();
						}

						case FPPacket.MPSC_QUEST_UPDATE_INFO_TAG:
						{
							return new MPSC_QuestUpdateInfo();
						}
						
						case FPPacket.MPCS_USER_PROFILE_REQ_TAG:
						{
							return new MPCS_UserProfileReq();
						}
						case FPPacket.MPSC_USER_PROFILE_RES_TAG:
						{
							return new MPSC_UserProfileRes();
						}

					#region Reactivate Packets
					// MPSC_STATUS_INFO_TAG is also an HPD_PLAY tag.
					case FPPacket.MPSC_STATUS_INFO_TAG:
						{
							return new MPSC_StatusInfo();
						}
					#endregion
				}
				break;
			#endregion

			#region case HPD_EVENT
			case FPPacket.HPD_EVENT:
				switch (LWord)
				{
					// Each of these cases returns on the same line as its tag.
					case FPPacket.MPSC_PRESENT_SEND_RES_TAG:		return new MPSC_PresentSendRes();

					case FPPacket.MPCS_DEALER_TIP_REQ_TAG:			return new MPCS_DealerTipReq();
					case FPPacket.MPSC_DEALER_TIP_RES_TAG:			return new MPSC_DealerTipRes();
				}
				break;


			#endregion
		}
		
		// Reached for an unknown group or for an unknown tag in a known group.
		return null;
	}
}
