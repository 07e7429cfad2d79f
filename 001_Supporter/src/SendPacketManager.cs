/*
 * Builds and sends the client's requests and replies for the lobby and game-server protocols, with
 * one static method per message. Each method creates a new packet object, fills its fields from
 * its arguments and from fixed values, and passes it to NetworkManager. SendPacketToLobby takes no
 * server id. SendPacketToGame routes by an integer server id, which comes from the caller or from
 * GameManager.Instance.ActiveServerID. Most methods also set a fixed HWord and LWord pair before
 * sending. The class holds no state, so calls are independent and may come in any order, and a few
 * game senders first pick one of several packet types from a game-kind value.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The class has only static methods and no fields. Every call builds a fresh packet, and the
/// packet is not kept or reused here after it is handed to NetworkManager.
/// </summary>
public class SendPacketManager
{
	/// <summary>
	/// Sets only the header pair, so nUserNo keeps whatever value the packet type gives it. The
	/// overload taking iUSN uses the same pair and also fills nUserNo.
	/// </summary>
	public static void Send_LMCS_GoldUserProfileReq()
	{
		LMCS_GoldUserProfileReq lmcs_GoldUserProfileReq = new LMCS_GoldUserProfileReq();
		lmcs_GoldUserProfileReq.HWord = 20485;
		lmcs_GoldUserProfileReq.LWord = 24652;
		NetworkManager.SendPacketToLobby(lmcs_GoldUserProfileReq);
	}

	/// <summary>
	/// Shares HWord 28928 with Send_LMCS_QuestRewardReq and differs from it only in LWord, 1809
	/// here against 1812 there.
	/// </summary>
	public static void Send_LMCS_QuestListReq()
	{
		LMCS_QuestListReq lmcs_QuestListReq = new LMCS_QuestListReq();
		lmcs_QuestListReq.HWord = 28928;
		lmcs_QuestListReq.LWord = 1809;
		NetworkManager.SendPacketToLobby(lmcs_QuestListReq);
	}

	/// <summary>
	/// __wQuestNo is copied as is, with no range check, so any ushort from 0 to 65535 is sent.
	/// </summary>
	public static void Send_LMCS_QuestRewardReq(ushort __wQuestNo)
	{
		LMCS_QuestRewardReq lmcs_QuestRewardReq = new LMCS_QuestRewardReq();
		lmcs_QuestRewardReq.HWord = 28928;
		lmcs_QuestRewardReq.LWord = 1812;
		lmcs_QuestRewardReq.wQuestNo = __wQuestNo;
		NetworkManager.SendPacketToLobby(lmcs_QuestRewardReq);
	}

	/// <summary>
	/// mixType, mixValue and sourceValue go straight into bMixType, nMixValue and nSourceValue, and
	/// none of them is checked here.
	/// </summary>
	public static void Send_LMCS_TicketMakingReq2(byte mixType, int mixValue, int sourceValue)
	{
		LMCS_TicketMakingReq2 lmcs_TicketMakingReq = new LMCS_TicketMakingReq2();
		lmcs_TicketMakingReq.HWord = 20485;
		lmcs_TicketMakingReq.LWord = 24647;
		lmcs_TicketMakingReq.bMixType = mixType;
		lmcs_TicketMakingReq.nMixValue = mixValue;
		lmcs_TicketMakingReq.nSourceValue = sourceValue;
		NetworkManager.SendPacketToLobby(lmcs_TicketMakingReq);
	}

	/// <summary>
	/// The user whose statistics are requested is chosen by __usn, which is copied into nUserNo.
	/// </summary>
	public static void SendPacket_LMCS_AllGameStatisticsReq(int __usn)
	{
		LMCS_AllStatisticsReq lmcs_AllStatisticsReq = new LMCS_AllStatisticsReq();
		lmcs_AllStatisticsReq.HWord = 20485;
		lmcs_AllStatisticsReq.LWord = 24650;
		lmcs_AllStatisticsReq.nUserNo = __usn;
		NetworkManager.SendPacketToLobby(lmcs_AllStatisticsReq);
	}

	/// <summary>
	/// Sets only the header pair before sending to the lobby.
	/// </summary>
	public static void Send_LMCS_TicketMakingListReq2()
	{
		LMCS_TicketMakingListReq2 lmcs_TicketMakingListReq = new LMCS_TicketMakingListReq2();
		lmcs_TicketMakingListReq.HWord = 20485;
		lmcs_TicketMakingListReq.LWord = 24648;
		NetworkManager.SendPacketToLobby(lmcs_TicketMakingListReq);
	}

	/// <summary>
	/// bCountryCode is always sent as 1, and callers cannot choose another value through this
	/// method.
	/// </summary>
	public static void Send_LMCS_UserTicketListReq()
	{
		LMCS_UserTicketListReq lmcs_UserTicketListReq = new LMCS_UserTicketListReq();
		lmcs_UserTicketListReq.bCountryCode = 1;
		lmcs_UserTicketListReq.HWord = 20486;
		lmcs_UserTicketListReq.LWord = 28768;
		NetworkManager.SendPacketToLobby(lmcs_UserTicketListReq);
	}

	/// <summary>
	/// Always goes to the lobby. The game-server counterpart, Send_MPCS_UserProfileReq, builds a
	/// different packet type and sends it to a chosen server id.
	/// </summary>
	public static void Send_LMCS_UserProfileReq(int iUSN)
	{
		LMCS_UserProfileReq lmcs_UserProfileReq = new LMCS_UserProfileReq();
		lmcs_UserProfileReq.LWord = 24585;
		lmcs_UserProfileReq.HWord = 20485;
		lmcs_UserProfileReq.nUserNo = iUSN;
		NetworkManager.SendPacketToLobby(lmcs_UserProfileReq);
	}

	/// <summary>
	/// Overload of the parameterless Send_LMCS_GoldUserProfileReq with the same header pair, which
	/// also fills nUserNo from iUSN.
	/// </summary>
	public static void Send_LMCS_GoldUserProfileReq(int iUSN)
	{
		LMCS_GoldUserProfileReq lmcs_GoldUserProfileReq = new LMCS_GoldUserProfileReq();
		lmcs_GoldUserProfileReq.LWord = 24652;
		lmcs_GoldUserProfileReq.HWord = 20485;
		lmcs_GoldUserProfileReq.nUserNo = iUSN;
		NetworkManager.SendPacketToLobby(lmcs_GoldUserProfileReq);
	}

	public static void Send_LMCS_GoldRakeBackReq()
	{
		LMCS_GoldRakeBackReq lmcs_GoldRakeBackReq = new LMCS_GoldRakeBackReq();
		lmcs_GoldRakeBackReq.HWord = 20485;
		lmcs_GoldRakeBackReq.LWord = 24654;
		NetworkManager.SendPacketToLobby(lmcs_GoldRakeBackReq);
	}

	/// <summary>
	/// Sends only the header pair. The refill itself is a separate request,
	/// Send_LMCS_GoldRefillReq, whose LWord is 2 higher.
	/// </summary>
	public static void Send_LMCS_GoldRefillTimeReq()
	{
		LMCS_GoldRefillTimeReq lmcs_GoldRefillTimeReq = new LMCS_GoldRefillTimeReq();
		lmcs_GoldRefillTimeReq.HWord = 20485;
		lmcs_GoldRefillTimeReq.LWord = 24656;
		NetworkManager.SendPacketToLobby(lmcs_GoldRefillTimeReq);
	}

	public static void Send_LMCS_GoldRefillReq()
	{
		LMCS_GoldRefillReq lmcs_GoldRefillReq = new LMCS_GoldRefillReq();
		lmcs_GoldRefillReq.HWord = 20485;
		lmcs_GoldRefillReq.LWord = 24658;
		NetworkManager.SendPacketToLobby(lmcs_GoldRefillReq);
	}

	/// <summary>
	/// The sports senders share HWord 20493 and differ in LWord: 57346 for the list, 57350 for one
	/// event's info and 57352 for a purchase.
	/// </summary>
	public static void Send_LMCS_SportsEventListReq()
	{
		LMCS_SportsEventListReq lmcs_SportsEventListReq = new LMCS_SportsEventListReq();
		lmcs_SportsEventListReq.HWord = 20493;
		lmcs_SportsEventListReq.LWord = 57346;
		NetworkManager.SendPacketToLobby(lmcs_SportsEventListReq);
	}

	public static void Send_LMCS_SportsEventInfoReq(int iEventNo)
	{
		LMCS_SportsEventInfoReq lmcs_SportsEventInfoReq = new LMCS_SportsEventInfoReq();
		lmcs_SportsEventInfoReq.HWord = 20493;
		lmcs_SportsEventInfoReq.LWord = 57350;
		lmcs_SportsEventInfoReq.nEventNo = iEventNo;
		NetworkManager.SendPacketToLobby(lmcs_SportsEventInfoReq);
	}

	/// <summary>
	/// Every betting value is forwarded as given. The signed cPickType goes into bPickType, and
	/// wOdds, lStake and lPossibleMoney are copied unchanged. Nothing here computes lPossibleMoney
	/// from lStake and wOdds, so whatever the caller worked out is what goes out.
	/// </summary>
	public static void Send_LMCS_SportsPurchaseReq(int nEventNo, sbyte cPickType, ushort wOdds, long lStake, long lPossibleMoney)
	{
		LMCS_SportsPurchaseReq lmcs_SportsPurchaseReq = new LMCS_SportsPurchaseReq();
		lmcs_SportsPurchaseReq.HWord = 20493;
		lmcs_SportsPurchaseReq.LWord = 57352;
		lmcs_SportsPurchaseReq.nEventNo = nEventNo;
		lmcs_SportsPurchaseReq.bPickType = cPickType;
		lmcs_SportsPurchaseReq.wOdds = wOdds;
		lmcs_SportsPurchaseReq.n64Stake = lStake;
		lmcs_SportsPurchaseReq.n64PossibleMoney = lPossibleMoney;
		NetworkManager.SendPacketToLobby(lmcs_SportsPurchaseReq);
	}

	/// <summary>
	/// A game-server request that sets no HWord or LWord and is routed by iServerId. rHCardFPos is
	/// stored on the packet as given, after its bCount is written to the Unity log.
	/// </summary>
	public static void Send_OFC_FantasyMoveCardReq(int iServerId, uint dwActionID, DRATATIA_OFCHCardFPos rHCardFPos)
	{
		MPCS_OFC_FantasyMoveCardReq mpcs_OFC_FantasyMoveCardReq = new MPCS_OFC_FantasyMoveCardReq();
		UnityEngine.Debug.Log("Send_OFC_FantasyMoveCardReq dwActionID:" + dwActionID + " CardCount:" + rHCardFPos.bCount);
		mpcs_OFC_FantasyMoveCardReq.dwActionId = dwActionID;
		mpcs_OFC_FantasyMoveCardReq.rHCardFPos = rHCardFPos;
		NetworkManager.SendPacketToGame(iServerId, mpcs_OFC_FantasyMoveCardReq);
	}

	/// <summary>
	/// Logs the action id, the card count and the first five positions, then stores rHCardPos and
	/// sends it to iServerId.
	/// </summary>
	public static void Send_OFC_MoveCardReq(int iServerId, uint dwActionID, DRATATIA_OFCHCardPos rHCardPos)
	{
		MPCS_OFC_MoveCardReq mpcs_OFC_MoveCardReq = new MPCS_OFC_MoveCardReq();
		// The log reads bPos[0] to bPos[4] whatever bCount says, so bPos must hold at least five
		// entries, or this line throws before anything is sent.
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"Send_OFC_MoveCardReq dwActionID:",
			dwActionID,
			" CardCount:",
			rHCardPos.bCount,
			" ",
			rHCardPos.bPos[0],
			" ",
			rHCardPos.bPos[1],
			" ",
			rHCardPos.bPos[2],
			" ",
			rHCardPos.bPos[3],
			" ",
			rHCardPos.bPos[4]
		}));
		mpcs_OFC_MoveCardReq.dwActionId = dwActionID;
		mpcs_OFC_MoveCardReq.rHCardPos = rHCardPos;
		NetworkManager.SendPacketToGame(iServerId, mpcs_OFC_MoveCardReq);
	}

	/// <summary>
	/// dwActionID, wRemainTime and rBCard are copied unchanged into the reply, and no header pair
	/// is set.
	/// </summary>
	public static void Send_MPCS_OFC_MakingHandRes(int iServerId, uint dwActionID, ushort wRemainTime, DRATATIA_OFCBCard rBCard)
	{
		MPCS_OFC_MakingHandRes mpcs_OFC_MakingHandRes = new MPCS_OFC_MakingHandRes();
		UnityEngine.Debug.Log("Send_MPCS_OFC_MakingHandRes dwActionID:" + dwActionID + " CardCount:" + rBCard.bCount);
		mpcs_OFC_MakingHandRes.dwActionId = dwActionID;
		mpcs_OFC_MakingHandRes.wRemainTime = wRemainTime;
		mpcs_OFC_MakingHandRes.rBCard = rBCard;
		NetworkManager.SendPacketToGame(iServerId, mpcs_OFC_MakingHandRes);
	}

	/// <summary>
	/// Has the same fields and flow as Send_MPCS_OFC_MakingHandRes but builds
	/// MPCS_OFC_FantasyMakingHandRes.
	/// </summary>
	public static void Send_MPCS_OFC_FantasyMakingHandRes(int iServerId, uint dwActionID, ushort wRemainTime, DRATATIA_OFCBCard rBCard)
	{
		MPCS_OFC_FantasyMakingHandRes mpcs_OFC_FantasyMakingHandRes = new MPCS_OFC_FantasyMakingHandRes();
		UnityEngine.Debug.Log("Send_MPCS_OFC_MakingHandRes dwActionID:" + dwActionID + " CardCount:" + rBCard.bCount);
		mpcs_OFC_FantasyMakingHandRes.dwActionId = dwActionID;
		mpcs_OFC_FantasyMakingHandRes.wRemainTime = wRemainTime;
		mpcs_OFC_FantasyMakingHandRes.rBCard = rBCard;
		NetworkManager.SendPacketToGame(iServerId, mpcs_OFC_FantasyMakingHandRes);
	}

	/// <summary>
	/// Replies with the stage number the caller passes, copied unchanged into dwStageNo.
	/// </summary>
	public static void Send_MPCS_AutoRebuyRes(int iServerId, uint dwStageNo)
	{
		MPCS_AutoRebuyRes mpcs_AutoRebuyRes = new MPCS_AutoRebuyRes();
		mpcs_AutoRebuyRes.HWord = 19;
		mpcs_AutoRebuyRes.LWord = 57;
		mpcs_AutoRebuyRes.dwStageNo = dwStageNo;
		NetworkManager.SendPacketToGame(iServerId, mpcs_AutoRebuyRes);
	}

	/// <summary>
	/// Fills dwTableActionID rather than dwActionId and sets no header pair. bCardPos goes into
	/// bChoiceCardPos without any check.
	/// </summary>
	public static void Send_MPCS_SC_Choice3GuReq(int iServerId, uint dwActionID, byte bCardPos)
	{
		MPCS_SC_Choice3GuReq mpcs_SC_Choice3GuReq = new MPCS_SC_Choice3GuReq();
		mpcs_SC_Choice3GuReq.dwTableActionID = dwActionID;
		mpcs_SC_Choice3GuReq.bChoiceCardPos = bCardPos;
		NetworkManager.SendPacketToGame(iServerId, mpcs_SC_Choice3GuReq);
	}

	/// <summary>
	/// Has the same shape as Send_MPCS_SC_Choice3GuReq, with bBtnFlag forwarded in place of a card
	/// position.
	/// </summary>
	public static void Send_MPCS_SC_Choice7GuReq(int iServerId, uint dwActionID, byte bBtnFlag)
	{
		MPCS_SC_Choice7GuReq mpcs_SC_Choice7GuReq = new MPCS_SC_Choice7GuReq();
		mpcs_SC_Choice7GuReq.dwTableActionID = dwActionID;
		mpcs_SC_Choice7GuReq.bBtnFlag = bBtnFlag;
		NetworkManager.SendPacketToGame(iServerId, mpcs_SC_Choice7GuReq);
	}

	public static void Send_LMCS_RakeBackReq()
	{
		LMCS_RakeBackReq lmcs_RakeBackReq = new LMCS_RakeBackReq();
		lmcs_RakeBackReq.HWord = 20485;
		lmcs_RakeBackReq.LWord = 24579;
		NetworkManager.SendPacketToLobby(lmcs_RakeBackReq);
	}

	/// <summary>
	/// The table is chosen by __bGSNo together with __wTableNo. bShowPassDlg is fixed at 1 for
	/// every request sent through here.
	/// </summary>
	public static void Send_LMCS_TableInfoReq(byte __bGSNo, ushort __wTableNo)
	{
		LMCS_TableInfoReq lmcs_TableInfoReq = new LMCS_TableInfoReq();
		lmcs_TableInfoReq.HWord = 20485;
		lmcs_TableInfoReq.LWord = 24577;
		lmcs_TableInfoReq.bGSNo = __bGSNo;
		lmcs_TableInfoReq.wTableNo = __wTableNo;
		lmcs_TableInfoReq.bShowPassDlg = 1;
		NetworkManager.SendPacketToLobby(lmcs_TableInfoReq);
	}

	/// <summary>
	/// The requested name goes to the Unity log and then into osRecvNickName. No length or
	/// character check happens here, so an empty or null string reaches the packet as is.
	/// </summary>
	public static void Send_LMCS_NickNameChangeReq(string strNickName)
	{
		UnityEngine.Debug.Log("Send_LMCS_NickNameChangeReq strNickName:" + strNickName);
		LMCS_NickNameChangeReq lmcs_NickNameChangeReq = new LMCS_NickNameChangeReq();
		lmcs_NickNameChangeReq.HWord = 20485;
		lmcs_NickNameChangeReq.LWord = 24589;
		lmcs_NickNameChangeReq.osRecvNickName = strNickName;
		NetworkManager.SendPacketToLobby(lmcs_NickNameChangeReq);
	}

	/// <summary>
	/// Both strings are copied unchanged. Nothing compares the old value with the new one or checks
	/// its format.
	/// </summary>
	public static void Send_LMCS_PasswordChangeReq(string strOldPW, string strNewPW)
	{
		LMCS_PasswordChangeReq lmcs_PasswordChangeReq = new LMCS_PasswordChangeReq();
		lmcs_PasswordChangeReq.HWord = 20485;
		lmcs_PasswordChangeReq.LWord = 24581;
		lmcs_PasswordChangeReq.szOldPassword = strOldPW;
		lmcs_PasswordChangeReq.szNewPassword = strNewPW;
		NetworkManager.SendPacketToLobby(lmcs_PasswordChangeReq);
	}

	/// <summary>
	/// The two free-refill senders differ only in packet type and LWord, 24591 for get and 24587
	/// for set, and carry no other fields.
	/// </summary>
	public static void Send_LMCS_FreeRefillGetReq()
	{
		LMCS_FreeRefillGetReq lmcs_FreeRefillGetReq = new LMCS_FreeRefillGetReq();
		lmcs_FreeRefillGetReq.HWord = 20485;
		lmcs_FreeRefillGetReq.LWord = 24591;
		NetworkManager.SendPacketToLobby(lmcs_FreeRefillGetReq);
	}

	public static void Send_LMCS_FreeRefillSetReq()
	{
		LMCS_FreeRefillSetReq lmcs_FreeRefillSetReq = new LMCS_FreeRefillSetReq();
		lmcs_FreeRefillSetReq.HWord = 20485;
		lmcs_FreeRefillSetReq.LWord = 24587;
		NetworkManager.SendPacketToLobby(lmcs_FreeRefillSetReq);
	}

	public static void Send_LMCS_AccountCheckReq()
	{
		LMCS_AccountCheckReq lmcs_AccountCheckReq = new LMCS_AccountCheckReq();
		lmcs_AccountCheckReq.HWord = 20482;
		lmcs_AccountCheckReq.LWord = 4101;
		NetworkManager.SendPacketToLobby(lmcs_AccountCheckReq);
	}

	/// <summary>
	/// bView and nTournaNo are forwarded as given into bView and nTournamentNo.
	/// </summary>
	public static void Send_LMSC_TLViewChangeReq(int nTournaNo, byte bView)
	{
		LMSC_TLViewChangeReq lmsc_TLViewChangeReq = new LMSC_TLViewChangeReq();
		lmsc_TLViewChangeReq.HWord = 20486;
		lmsc_TLViewChangeReq.LWord = 28705;
		lmsc_TLViewChangeReq.nTournamentNo = nTournaNo;
		lmsc_TLViewChangeReq.bView = bView;
		NetworkManager.SendPacketToLobby(lmsc_TLViewChangeReq);
	}

	public static void Send_LMCS_T_ListReq(byte bSINo)
	{
		UnityEngine.Debug.Log("Send_LMCS_T_ListReq bSINo:" + bSINo);
		LMCS_T_ListReq lmcs_T_ListReq = new LMCS_T_ListReq();
		lmcs_T_ListReq.HWord = 20486;
		lmcs_T_ListReq.LWord = 28673;
		lmcs_T_ListReq.bSINo = bSINo;
		NetworkManager.SendPacketToLobby(lmcs_T_ListReq);
	}

	/// <summary>
	/// The tournament number arrives as a byte, so only values 0 to 255 can be requested through
	/// this method.
	/// </summary>
	public static void Send_LMCS_TReEntryUserDataReq(byte nTournaNo)
	{
		UnityEngine.Debug.Log("Send_LMCS_TReEntryUserDataReq nTournaNo:" + nTournaNo);
		LMCS_TReEntryUserDataReq lmcs_TReEntryUserDataReq = new LMCS_TReEntryUserDataReq();
		lmcs_TReEntryUserDataReq.HWord = 20486;
		lmcs_TReEntryUserDataReq.LWord = 28693;
		lmcs_TReEntryUserDataReq.nTournamentNo = nTournaNo;
		NetworkManager.SendPacketToLobby(lmcs_TReEntryUserDataReq);
	}

	/// <summary>
	/// Sets no header pair. iTournaRoomNo is logged and then copied into nTournamentNo.
	/// </summary>
	public static void Send_LMCS_TMLobbyInfoReq(int iTournaRoomNo)
	{
		UnityEngine.Debug.Log("Send_LMCS_TMLobbyInfoReq iTournaRoomNo:" + iTournaRoomNo);
		LMCS_TMLobbyInfoReq lmcs_TMLobbyInfoReq = new LMCS_TMLobbyInfoReq();
		lmcs_TMLobbyInfoReq.nTournamentNo = iTournaRoomNo;
		NetworkManager.SendPacketToLobby(lmcs_TMLobbyInfoReq);
	}

	public static void Send_LMCS_TableListReq(byte bSINo)
	{
		LMCS_TableListReq lmcs_TableListReq = new LMCS_TableListReq();
		lmcs_TableListReq.HWord = 20482;
		lmcs_TableListReq.LWord = 8193;
		lmcs_TableListReq.bSINo = bSINo;
		NetworkManager.SendPacketToLobby(lmcs_TableListReq);
	}

	/// <summary>
	/// Sets no header pair. wOptionNo is stored in the field named wTalbeOptionNo.
	/// </summary>
	public static void Send_LMCS_MTableInfoReq(byte bSINo, ushort wOptionNo)
	{
		LMCS_MTableInfoReq lmcs_MTableInfoReq = new LMCS_MTableInfoReq();
		lmcs_MTableInfoReq.bSINo = bSINo;
		lmcs_MTableInfoReq.wTalbeOptionNo = wOptionNo;
		NetworkManager.SendPacketToLobby(lmcs_MTableInfoReq);
	}

	/// <summary>
	/// __bIsView is stored in bLobbyView. HWord 20490 is also used by Send_LMCS_MEnableRegTourReq.
	/// </summary>
	public static void Send_LMCS_MViewChangeReq(byte __bIsView)
	{
		LMCS_MViewChangeReq lmcs_MViewChangeReq = new LMCS_MViewChangeReq();
		lmcs_MViewChangeReq.HWord = 20490;
		lmcs_MViewChangeReq.LWord = 45063;
		lmcs_MViewChangeReq.bLobbyView = __bIsView;
		NetworkManager.SendPacketToLobby(lmcs_MViewChangeReq);
	}

	/// <summary>
	/// The room list is asked for one table, identified by bGSNo and wTableNo, as in
	/// Send_LMCS_TableInfoReq.
	/// </summary>
	public static void Send_LMCS_RoomListReq(byte bGSNo, ushort wTableNo)
	{
		LMCS_RoomListReq lmcs_RoomListReq = new LMCS_RoomListReq();
		lmcs_RoomListReq.HWord = 20482;
		lmcs_RoomListReq.LWord = 8196;
		lmcs_RoomListReq.bGSNo = bGSNo;
		lmcs_RoomListReq.wTableNo = wTableNo;
		NetworkManager.SendPacketToLobby(lmcs_RoomListReq);
	}

	/// <summary>
	/// Room settings go into the nested create_room member, while the seat and the auto-sit type go
	/// onto the outer packet. bDefaultSeat is signed, so negative seats pass through unchanged.
	/// </summary>
	public static void Send_LMCS_CreateRoomReq(byte bMaxUserCnt, byte bOptionType, byte bSINo, ushort wTableOptionNo, sbyte bDefaultSeat, byte __bAutoSitdownType, string __szTablePW)
	{
		LMCS_CreateRoomReq lmcs_CreateRoomReq = new LMCS_CreateRoomReq();
		lmcs_CreateRoomReq.HWord = 20484;
		lmcs_CreateRoomReq.LWord = 20481;
		lmcs_CreateRoomReq.create_room.bMaxSeat = bMaxUserCnt;
		lmcs_CreateRoomReq.create_room.bOptionType = bOptionType;
		lmcs_CreateRoomReq.create_room.bSINo = bSINo;
		lmcs_CreateRoomReq.create_room.wTableOptionNo = wTableOptionNo;
		lmcs_CreateRoomReq.cSeat = bDefaultSeat;
		lmcs_CreateRoomReq.bAutoSitdownType = __bAutoSitdownType;
		// The table password is copied into create_room.szTablePW unchanged, with no length check
		// here.
		lmcs_CreateRoomReq.create_room.szTablePW = __szTablePW;
		NetworkManager.SendPacketToLobby(lmcs_CreateRoomReq);
	}

	public static void Send_RankingResultRewardReq()
	{
		LMCS_RankingResultRewardReq lmcs_RankingResultRewardReq = new LMCS_RankingResultRewardReq();
		lmcs_RankingResultRewardReq.HWord = 32768;
		lmcs_RankingResultRewardReq.LWord = 2052;
		NetworkManager.SendPacketToLobby(lmcs_RankingResultRewardReq);
	}

	/// <summary>
	/// Builds and sends an LMCS_EventGameNoticeReq with only its header pair set.
	/// </summary>
	public static void Send_LMCS_EventGameInfoReq()
	{
		LMCS_EventGameNoticeReq lmcs_EventGameNoticeReq = new LMCS_EventGameNoticeReq();
		lmcs_EventGameNoticeReq.HWord = 20482;
		lmcs_EventGameNoticeReq.LWord = 12301;
		NetworkManager.SendPacketToLobby(lmcs_EventGameNoticeReq);
	}

	/// <summary>
	/// Sends a batch of wait entries in one packet, together with bAdd, and logs each entry as it
	/// is copied.
	/// </summary>
	public static void Send_LMCS_WaitListReq(byte bAdd, List<MS_WaitInfo> listWaitInfo)
	{
		LMCS_WaitListReq lmcs_WaitListReq = new LMCS_WaitListReq();
		lmcs_WaitListReq.HWord = 20483;
		lmcs_WaitListReq.LWord = 16385;
		// listWaitInfo must not be null, because reading Count would throw before any packet is
		// sent.
		int count = listWaitInfo.Count;
		// The cast keeps only the low 8 bits of the count. For example, 300 entries give bReqCount
		// 300 − 256 = 44, while arrInfo still gets all 300 entries.
		lmcs_WaitListReq.bReqCount = (byte)count;
		lmcs_WaitListReq.bAdd = bAdd;
		// For an empty list, arrInfo is never assigned, so only bReqCount 0 and bAdd are filled.
		if (count > 0)
		{
			lmcs_WaitListReq.arrInfo = new MS_WaitInfo[count];
			// num follows the enumeration order, so list entry i lands in arrInfo[i]. The array is
			// sized to count, and changing the list during the loop makes MoveNext throw
			// InvalidOperationException.
			int num = 0;
			using (List<MS_WaitInfo>.Enumerator enumerator = listWaitInfo.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MS_WaitInfo ms_WaitInfo = enumerator.Current;
					UnityEngine.Debug.Log(string.Concat(new object[]
					{
						"Send_LMCS_WaitListReq GSNo:",
						ms_WaitInfo.bGSNo,
						" tableNo:",
						ms_WaitInfo.wTableNo,
						" seat:",
						ms_WaitInfo.cSeat
					}));
					lmcs_WaitListReq.arrInfo[num] = ms_WaitInfo;
					num++;
				}
			}
		}
		NetworkManager.SendPacketToLobby(lmcs_WaitListReq);
	}

	/// <summary>
	/// Answers for one table, identified by bGSNo and wTableNo, and forwards bNoThanks as given.
	/// </summary>
	public static void Send_Send_LMCS_WaitListNoticeRes(byte bGSNo, ushort wTableNo, byte bNoThanks)
	{
		LMCS_WaitListNoticeRes lmcs_WaitListNoticeRes = new LMCS_WaitListNoticeRes();
		lmcs_WaitListNoticeRes.HWord = 20483;
		lmcs_WaitListNoticeRes.LWord = 16388;
		lmcs_WaitListNoticeRes.bGSNo = bGSNo;
		lmcs_WaitListNoticeRes.wTableNo = wTableNo;
		lmcs_WaitListNoticeRes.bNoThanks = bNoThanks;
		NetworkManager.SendPacketToLobby(lmcs_WaitListNoticeRes);
	}

	public static void Send_MPCS_GameStartRes(int iServerId)
	{
		MPCS_GameStartRes mpcs_GameStartRes = new MPCS_GameStartRes();
		mpcs_GameStartRes.HWord = 19;
		mpcs_GameStartRes.LWord = 73;
		NetworkManager.SendPacketToGame(iServerId, mpcs_GameStartRes);
	}

	/// <summary>
	/// Picks one of three client-option packet types from bGameKind, copies the rebuy settings into
	/// it and sends it to iServerId.
	/// </summary>
	public static void Send_MPCS_ClientOptionInfo(ushort bGameKind, int iServerId, byte bAutoRebuy, byte bPercent)
	{
		// bPercent is overwritten with 100 before any branch, so every packet built here carries
		// bRebuyPercent 100, whatever the caller passed.
		bPercent = 100;
		// The ushort kind is cast to byte for the Omaha test, which keeps the low 8 bits, so
		// 0x0105 becomes 0x05. BITGAMEKIND below receives the full value. The Omaha test runs
		// first, so a kind matching both tests takes the OH branch.
		if (FPDefine.IS_GAMEKIND_OMAHA((byte)bGameKind))
		{
			MPCS_OH_ClientOptoinInfo mpcs_OH_ClientOptoinInfo = new MPCS_OH_ClientOptoinInfo();
			mpcs_OH_ClientOptoinInfo.bUseAutoRebuy = bAutoRebuy;
			mpcs_OH_ClientOptoinInfo.bRebuyPercent = bPercent;
			// wDefaultBuyinBB is fixed at 0 in the OH and HO packets, and the OFC packet gets no
			// such assignment.
			mpcs_OH_ClientOptoinInfo.wDefaultBuyinBB = 0;
			NetworkManager.SendPacketToGame(iServerId, mpcs_OH_ClientOptoinInfo);
		}
		else if (Define.BITGAMEKIND(6u, bGameKind))
		{
			MPCS_OFC_ClientOptoinInfo mpcs_OFC_ClientOptoinInfo = new MPCS_OFC_ClientOptoinInfo();
			mpcs_OFC_ClientOptoinInfo.bUseAutoRebuy = bAutoRebuy;
			mpcs_OFC_ClientOptoinInfo.bRebuyPercent = bPercent;
			NetworkManager.SendPacketToGame(iServerId, mpcs_OFC_ClientOptoinInfo);
		}
		else
		{
			// Any kind that matches neither test gets the HO packet.
			MPCS_HO_ClientOptoinInfo mpcs_HO_ClientOptoinInfo = new MPCS_HO_ClientOptoinInfo();
			mpcs_HO_ClientOptoinInfo.bUseAutoRebuy = bAutoRebuy;
			mpcs_HO_ClientOptoinInfo.bRebuyPercent = bPercent;
			mpcs_HO_ClientOptoinInfo.wDefaultBuyinBB = 0;
			NetworkManager.SendPacketToGame(iServerId, mpcs_HO_ClientOptoinInfo);
		}
	}

	/// <summary>
	/// Uses the same three-way choice, in the same order, as Send_MPCS_ClientOptionInfo. bType and
	/// bCheck are copied unchanged into whichever packet is built.
	/// </summary>
	public static void Send_MPBT_CheckOptionInfo(ushort bGameKind, int iServerId, byte bType, byte bCheck)
	{
		if (FPDefine.IS_GAMEKIND_OMAHA((byte)bGameKind))
		{
			MPBT_OH_CheckOptionInfo mpbt_OH_CheckOptionInfo = new MPBT_OH_CheckOptionInfo();
			mpbt_OH_CheckOptionInfo.bType = bType;
			mpbt_OH_CheckOptionInfo.bCheck = bCheck;
			NetworkManager.SendPacketToGame(iServerId, mpbt_OH_CheckOptionInfo);
		}
		else if (Define.BITGAMEKIND(6u, bGameKind))
		{
			MPBT_OFC_CheckOptionInfo mpbt_OFC_CheckOptionInfo = new MPBT_OFC_CheckOptionInfo();
			mpbt_OFC_CheckOptionInfo.bType = bType;
			mpbt_OFC_CheckOptionInfo.bCheck = bCheck;
			NetworkManager.SendPacketToGame(iServerId, mpbt_OFC_CheckOptionInfo);
		}
		else
		{
			MPBT_HO_CheckOptionInfo mpbt_HO_CheckOptionInfo = new MPBT_HO_CheckOptionInfo();
			mpbt_HO_CheckOptionInfo.bType = bType;
			mpbt_HO_CheckOptionInfo.bCheck = bCheck;
			NetworkManager.SendPacketToGame(iServerId, mpbt_HO_CheckOptionInfo);
		}
	}

	/// <summary>
	/// Has only two branches. IS_GAMEKIND_OMAHA on the low byte selects OH, and every other kind
	/// gets the HO packet, because no BITGAMEKIND(6u, ...) branch exists here.
	/// </summary>
	public static void Send_MPCS_ShowRes(ushort bGameKind, int iServerId, uint dwStageNo, uint dwBtnFlag)
	{
		if (FPDefine.IS_GAMEKIND_OMAHA((byte)bGameKind))
		{
			MPCS_OH_ShowRes mpcs_OH_ShowRes = new MPCS_OH_ShowRes();
			mpcs_OH_ShowRes.dwStageNo = dwStageNo;
			mpcs_OH_ShowRes.dwBtnFlags = dwBtnFlag;
			NetworkManager.SendPacketToGame(iServerId, mpcs_OH_ShowRes);
		}
		else
		{
			MPCS_HO_ShowRes mpcs_HO_ShowRes = new MPCS_HO_ShowRes();
			mpcs_HO_ShowRes.dwStageNo = dwStageNo;
			mpcs_HO_ShowRes.dwBtnFlags = dwBtnFlag;
			NetworkManager.SendPacketToGame(iServerId, mpcs_HO_ShowRes);
		}
	}

	/// <summary>
	/// Uses the same two-way split as Send_MPCS_ShowRes. lBet goes into n64Bet and dwActionID into
	/// dwTableActionID, with no check on the bet amount.
	/// </summary>
	public static void Send_MPCS_SelectRes(ushort bGameKind, int iServerId, uint dwBtnFlag, long lBet, uint dwActionID)
	{
		if (FPDefine.IS_GAMEKIND_OMAHA((byte)bGameKind))
		{
			MPCS_OH_SelectRes mpcs_OH_SelectRes = new MPCS_OH_SelectRes();
			mpcs_OH_SelectRes.dwBtnFlags = dwBtnFlag;
			mpcs_OH_SelectRes.n64Bet = lBet;
			mpcs_OH_SelectRes.dwTableActionID = dwActionID;
			NetworkManager.SendPacketToGame(iServerId, mpcs_OH_SelectRes);
		}
		else
		{
			MPCS_HO_SelectRes mpcs_HO_SelectRes = new MPCS_HO_SelectRes();
			mpcs_HO_SelectRes.dwBtnFlags = dwBtnFlag;
			mpcs_HO_SelectRes.n64Bet = lBet;
			mpcs_HO_SelectRes.dwTableActionID = dwActionID;
			NetworkManager.SendPacketToGame(iServerId, mpcs_HO_SelectRes);
		}
	}

	/// <summary>
	/// Reports a timeout for the action identified by dwActionID, using the header pair 3 and 67.
	/// </summary>
	public static void Send_MPCS_TimeOutInfo(int iServerId, uint dwActionID)
	{
		MPCS_TimeOutInfo mpcs_TimeOutInfo = new MPCS_TimeOutInfo();
		mpcs_TimeOutInfo.HWord = 3;
		mpcs_TimeOutInfo.LWord = 67;
		mpcs_TimeOutInfo.dwTableActionID = dwActionID;
		NetworkManager.SendPacketToGame(iServerId, mpcs_TimeOutInfo);
	}

	/// <summary>
	/// bPlatform and bSiteKey come from GlobalDefine rather than from arguments. The casts keep
	/// only the low 8 bits, so a value of 300 would be sent as 44.
	/// </summary>
	public static void Send_MPBT_SysMsg(int iServerId, byte bType, sbyte cSeat, string strMsg)
	{
		MPBT_SysMsg mpbt_SysMsg = new MPBT_SysMsg();
		mpbt_SysMsg.HWord = 2;
		mpbt_SysMsg.LWord = 34;
		mpbt_SysMsg.bType = bType;
		mpbt_SysMsg.cSeat = cSeat;
		mpbt_SysMsg.bPlatform = (byte)GlobalDefine.iPlatform;
		mpbt_SysMsg.bSiteKey = (byte)GlobalDefine.iSiteKey;
		mpbt_SysMsg.pMsg = strMsg;
		NetworkManager.SendPacketToGame(iServerId, mpbt_SysMsg);
	}

	/// <summary>
	/// Sends the message number __dwMSGNo from __cFromSeat to __cToSeat. Both seats are signed
	/// bytes and are forwarded unchanged.
	/// </summary>
	public static void Send_MPBT_DefineMsg(int __iServerID, byte __bType, sbyte __cFromSeat, sbyte __cToSeat, uint __dwMSGNo)
	{
		MPBT_DefinedMsg mpbt_DefinedMsg = new MPBT_DefinedMsg();
		mpbt_DefinedMsg.HWord = 2;
		mpbt_DefinedMsg.LWord = 102;
		mpbt_DefinedMsg.bType = __bType;
		mpbt_DefinedMsg.cFromSeat = __cFromSeat;
		mpbt_DefinedMsg.cToSeat = __cToSeat;
		mpbt_DefinedMsg.dwMSGNo = __dwMSGNo;
		NetworkManager.SendPacketToGame(__iServerID, mpbt_DefinedMsg);
	}

	/// <summary>
	/// Sets only the header pair and sends it to the given game server.
	/// </summary>
	public static void Send_MPCS_DealerTipReq(int iServerId)
	{
		MPCS_DealerTipReq mpcs_DealerTipReq = new MPCS_DealerTipReq();
		mpcs_DealerTipReq.HWord = 4;
		mpcs_DealerTipReq.LWord = 16385;
		NetworkManager.SendPacketToGame(iServerId, mpcs_DealerTipReq);
	}

	public static void Send_MPCS_UserProfileReq(int iServerId, int iUSN)
	{
		MPCS_UserProfileReq mpcs_UserProfileReq = new MPCS_UserProfileReq();
		mpcs_UserProfileReq.HWord = 3;
		mpcs_UserProfileReq.LWord = 1810;
		mpcs_UserProfileReq.nUserNo = iUSN;
		NetworkManager.SendPacketToGame(iServerId, mpcs_UserProfileReq);
	}

	/// <summary>
	/// lMoney is stored in n64Cash. Neither it nor bType gets a sign or range check here.
	/// </summary>
	public static void Send_MPCS_AccountReq(int iServerId, byte bType, long lMoney)
	{
		MPCS_AccountReq mpcs_AccountReq = new MPCS_AccountReq();
		mpcs_AccountReq.HWord = 19;
		mpcs_AccountReq.LWord = 53;
		mpcs_AccountReq.bType = bType;
		mpcs_AccountReq.n64Cash = lMoney;
		NetworkManager.SendPacketToGame(iServerId, mpcs_AccountReq);
	}

	/// <summary>
	/// All four arguments are logged before the packet is built, and each is then copied unchanged.
	/// </summary>
	public static void Send_MPCS_SitDownReq(int iServerId, sbyte cSeat, byte bAutoSitDownType, byte bType)
	{
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"Send_MPCS_SitDownReq iServerId:",
			iServerId,
			"cSeat:",
			cSeat,
			" bAutoSitdownType:",
			bAutoSitDownType,
			" bType:",
			bType
		}));
		MPCS_SitDownReq mpcs_SitDownReq = new MPCS_SitDownReq();
		mpcs_SitDownReq.HWord = 19;
		mpcs_SitDownReq.LWord = 49;
		mpcs_SitDownReq.cSeat = cSeat;
		mpcs_SitDownReq.bAutoSitdownType = bAutoSitDownType;
		mpcs_SitDownReq.bType = bType;
		NetworkManager.SendPacketToGame(iServerId, mpcs_SitDownReq);
	}

	/// <summary>
	/// Sets no header pair. bButtonFlag goes into bButton, and bMethod is always 0.
	/// </summary>
	public static void Send_MPCS_MoreChipsReq(int iServerId, byte bButtonFlag)
	{
		UnityEngine.Debug.Log("Send_MPCS_MoreChipsReq bButtonFlag:" + bButtonFlag);
		MPCS_MoreChipsReq mpcs_MoreChipsReq = new MPCS_MoreChipsReq();
		mpcs_MoreChipsReq.bButton = bButtonFlag;
		mpcs_MoreChipsReq.bMethod = 0;
		NetworkManager.SendPacketToGame(iServerId, mpcs_MoreChipsReq);
	}

	/// <summary>
	/// Echoes the caller's stage number back to the game server in dwStageNo.
	/// </summary>
	public static void Send_MPCS_StageEndRes(int iServerId, uint StageNo)
	{
		MPCS_StageEndRes mpcs_StageEndRes = new MPCS_StageEndRes();
		mpcs_StageEndRes.HWord = 3;
		mpcs_StageEndRes.LWord = 70;
		mpcs_StageEndRes.dwStageNo = StageNo;
		NetworkManager.SendPacketToGame(iServerId, mpcs_StageEndRes);
	}

	/// <summary>
	/// Sends to GameManager.Instance.ActiveServerID without checking it. The parameterless
	/// Send_MPCS_BreakTimeUIInfoReq, by contrast, returns early when that id is negative.
	/// </summary>
	public static void Send_MPCS_LobbyInfoReq()
	{
		MPCS_LobbyInfoReq mpcs_LobbyInfoReq = new MPCS_LobbyInfoReq();
		mpcs_LobbyInfoReq.HWord = 36;
		mpcs_LobbyInfoReq.LWord = 162;
		NetworkManager.SendPacketToGame(GameManager.Instance.ActiveServerID, mpcs_LobbyInfoReq);
	}

	public static void Send_MPBT_ConnectClose(int iServerId)
	{
		MPBT_ConnectClose mpbt_ConnectClose = new MPBT_ConnectClose();
		mpbt_ConnectClose.HWord = 1;
		mpbt_ConnectClose.LWord = 3;
		NetworkManager.SendPacketToGame(iServerId, mpbt_ConnectClose);
	}

	/// <summary>
	/// Sends a new MPCS_DisconnectReq with no field set here.
	/// </summary>
	public static void Send_MPCS_DisconnectReq(int iServerId)
	{
		MPCS_DisconnectReq mSGPacket = new MPCS_DisconnectReq();
		NetworkManager.SendPacketToGame(iServerId, mSGPacket);
	}

	/// <summary>
	/// The three time-bank senders share HWord 3 and use LWord 129 for use, 131 for start and 132
	/// for end.
	/// </summary>
	public static void Send_MPCS_TimeBankUseRes(int iServerId, byte bReserved, uint dwAction)
	{
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"Send_MPCS_TimeBankUseRes bReserved:",
			bReserved,
			" dwAction:",
			dwAction
		}));
		MPCS_TimeBankUseRes mpcs_TimeBankUseRes = new MPCS_TimeBankUseRes();
		mpcs_TimeBankUseRes.HWord = 3;
		mpcs_TimeBankUseRes.LWord = 129;
		mpcs_TimeBankUseRes.bReserved = bReserved;
		mpcs_TimeBankUseRes.dwActionId = dwAction;
		NetworkManager.SendPacketToGame(iServerId, mpcs_TimeBankUseRes);
	}

	public static void Send_MPCS_TimeBankStart(int iServerId, byte bReserved, uint dwAction)
	{
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"Send_MPCS_TimeBankStart bReserved:",
			bReserved,
			" dwAction:",
			dwAction
		}));
		MPCS_TimeBankStart mpcs_TimeBankStart = new MPCS_TimeBankStart();
		mpcs_TimeBankStart.HWord = 3;
		mpcs_TimeBankStart.LWord = 131;
		mpcs_TimeBankStart.bReserved = bReserved;
		mpcs_TimeBankStart.dwActionId = dwAction;
		NetworkManager.SendPacketToGame(iServerId, mpcs_TimeBankStart);
	}

	/// <summary>
	/// The remaining time is a byte, so only 0 to 255 can be reported.
	/// </summary>
	public static void Send_MPCS_TimeBankEnd(int iServerId, byte bRemainTime, byte bReserved)
	{
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"Send_MPCS_TimeBankEnd bRemainTime:",
			bRemainTime,
			" bReserved:",
			bReserved
		}));
		MPCS_TimeBankEnd mpcs_TimeBankEnd = new MPCS_TimeBankEnd();
		mpcs_TimeBankEnd.HWord = 3;
		mpcs_TimeBankEnd.LWord = 132;
		mpcs_TimeBankEnd.bRemainTime = bRemainTime;
		mpcs_TimeBankEnd.bReserved = bReserved;
		NetworkManager.SendPacketToGame(iServerId, mpcs_TimeBankEnd);
	}

	/// <summary>
	/// Logs all three values, then copies them into the packet unchanged, with header pair 19 and
	/// 81.
	/// </summary>
	public static void Send_MPCS_R_StatusReq(int iServerId, byte bType, byte bData, int nData)
	{
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"Send_MPCS_R_StatusReq bType:",
			bType,
			" bData:",
			bData,
			" nData:",
			nData
		}));
		MPCS_R_StatusReq mpcs_R_StatusReq = new MPCS_R_StatusReq();
		mpcs_R_StatusReq.HWord = 19;
		mpcs_R_StatusReq.LWord = 81;
		mpcs_R_StatusReq.bType = bType;
		mpcs_R_StatusReq.bData = bData;
		mpcs_R_StatusReq.nData = nData;
		NetworkManager.SendPacketToGame(iServerId, mpcs_R_StatusReq);
	}

	/// <summary>
	/// Has the same fields as Send_MPCS_R_StatusReq but builds MPCS_T_StatusReq with header pair 35
	/// and 82.
	/// </summary>
	public static void Send_MPCS_T_StatusReq(int iServerId, byte bType, byte bData, int nData)
	{
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"MPSC_T_StatusReq bType:",
			bType,
			" bData:",
			bData,
			" nData:",
			nData
		}));
		MPCS_T_StatusReq mpcs_T_StatusReq = new MPCS_T_StatusReq();
		mpcs_T_StatusReq.HWord = 35;
		mpcs_T_StatusReq.LWord = 82;
		mpcs_T_StatusReq.bType = bType;
		mpcs_T_StatusReq.bData = bData;
		mpcs_T_StatusReq.nData = nData;
		NetworkManager.SendPacketToGame(iServerId, mpcs_T_StatusReq);
	}

	/// <summary>
	/// Sets no header pair. Only bSINo is filled.
	/// </summary>
	public static void Send_LMCS_MTableListReq(byte bSINo)
	{
		LMCS_MTableListReq lmcs_MTableListReq = new LMCS_MTableListReq();
		lmcs_MTableListReq.bSINo = bSINo;
		NetworkManager.SendPacketToLobby(lmcs_MTableListReq);
	}

	/// <summary>
	/// The int iPassword is copied into nPassword unchanged, and the request goes to the lobby.
	/// </summary>
	public static void Send_LMCS_FreeRoomInfoReq(int iPassword)
	{
		LMCS_FreeRoomInfoReq lmcs_FreeRoomInfoReq = new LMCS_FreeRoomInfoReq();
		lmcs_FreeRoomInfoReq.HWord = 20485;
		lmcs_FreeRoomInfoReq.LWord = 24609;
		lmcs_FreeRoomInfoReq.nPassword = iPassword;
		NetworkManager.SendPacketToLobby(lmcs_FreeRoomInfoReq);
	}

	/// <summary>
	/// Every room setting is fixed here: bSINo 1, bOptionType 32, bMaxSeat 9 and wTableOptionNo 0.
	/// </summary>
	public static void Send_LMCS_CreateFreeRoomReq(long lBuyinMoney)
	{
		LMCS_CreateFreeRoomReq lmcs_CreateFreeRoomReq = new LMCS_CreateFreeRoomReq();
		lmcs_CreateFreeRoomReq.HWord = 20484;
		lmcs_CreateFreeRoomReq.LWord = 20483;
		lmcs_CreateFreeRoomReq.create_room.bSINo = 1;
		lmcs_CreateFreeRoomReq.create_room.bOptionType = 32;
		lmcs_CreateFreeRoomReq.create_room.bMaxSeat = 9;
		lmcs_CreateFreeRoomReq.create_room.wTableOptionNo = 0;
		NetworkManager.SendPacketToLobby(lmcs_CreateFreeRoomReq);
	}

	public static void Send_MPCS_FreeRoomStartRes(int iServerId)
	{
		MPCS_FreeRoomStartRes mpcs_FreeRoomStartRes = new MPCS_FreeRoomStartRes();
		mpcs_FreeRoomStartRes.HWord = 19;
		mpcs_FreeRoomStartRes.LWord = 83;
		NetworkManager.SendPacketToGame(iServerId, mpcs_FreeRoomStartRes);
	}

	/// <summary>
	/// The two league senders share HWord 33024 and differ only in LWord, 33025 for ranking info
	/// and 33029 for the reward.
	/// </summary>
	public static void Send_LMCS_LeagueRankingInfoReq()
	{
		LMCS_LeagueRankingInfoReq lmcs_LeagueRankingInfoReq = new LMCS_LeagueRankingInfoReq();
		lmcs_LeagueRankingInfoReq.HWord = 33024;
		lmcs_LeagueRankingInfoReq.LWord = 33025;
		NetworkManager.SendPacketToLobby(lmcs_LeagueRankingInfoReq);
	}

	public static void Send_LMCS_LeagueRankingRewardReq()
	{
		LMCS_LeagueRankingRewardReq lmcs_LeagueRankingRewardReq = new LMCS_LeagueRankingRewardReq();
		lmcs_LeagueRankingRewardReq.HWord = 33024;
		lmcs_LeagueRankingRewardReq.LWord = 33029;
		NetworkManager.SendPacketToLobby(lmcs_LeagueRankingRewardReq);
	}

	public static void Send_LMCS_QuarevanOptionListReq()
	{
		LMCS_QuarevanOptionListReq lmcs_QuarevanOptionListReq = new LMCS_QuarevanOptionListReq();
		lmcs_QuarevanOptionListReq.HWord = 33280;
		lmcs_QuarevanOptionListReq.LWord = 33297;
		NetworkManager.SendPacketToLobby(lmcs_QuarevanOptionListReq);
	}

	/// <summary>
	/// Logs the option number and registration type, then sends them with HWord 33280, the pair
	/// family shared by the other Quarevan senders.
	/// </summary>
	public static void Send_LMCS_QuarevanRegistrationReq(ushort quarevanOptionNo, byte bRegistrationType)
	{
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"Send_LMCS_QuarevanRegistrationReq ",
			quarevanOptionNo,
			" ",
			bRegistrationType
		}));
		LMCS_QuarevanRegistrationReq lmcs_QuarevanRegistrationReq = new LMCS_QuarevanRegistrationReq();
		lmcs_QuarevanRegistrationReq.HWord = 33280;
		lmcs_QuarevanRegistrationReq.LWord = 33285;
		lmcs_QuarevanRegistrationReq.wQuarevanOptionNo = quarevanOptionNo;
		lmcs_QuarevanRegistrationReq.bRegistrationType = bRegistrationType;
		NetworkManager.SendPacketToLobby(lmcs_QuarevanRegistrationReq);
	}

	public static void Send_LMCS_QuarevanInplayConnectInfoReq(int nTournaNo)
	{
		LMCS_QuarevanInplayConnectInfoReq lmcs_QuarevanInplayConnectInfoReq = new LMCS_QuarevanInplayConnectInfoReq();
		lmcs_QuarevanInplayConnectInfoReq.HWord = 33280;
		lmcs_QuarevanInplayConnectInfoReq.LWord = 33287;
		lmcs_QuarevanInplayConnectInfoReq.nInplayTournamentNo = nTournaNo;
		NetworkManager.SendPacketToLobby(lmcs_QuarevanInplayConnectInfoReq);
	}

	public static void Send_LMCS_EnableRegTourReq(int nTicketNo)
	{
		LMCS_EnableRegTourReq lmcs_EnableRegTourReq = new LMCS_EnableRegTourReq();
		lmcs_EnableRegTourReq.HWord = 20486;
		lmcs_EnableRegTourReq.LWord = 28770;
		lmcs_EnableRegTourReq.nTicketNo = nTicketNo;
		NetworkManager.SendPacketToLobby(lmcs_EnableRegTourReq);
	}

	/// <summary>
	/// Builds the same LMCS_EnableRegTourReq type as Send_LMCS_EnableRegTourReq but with HWord
	/// 20490 and LWord 45064 instead of 20486 and 28770.
	/// </summary>
	public static void Send_LMCS_MEnableRegTourReq(int nTicketNo)
	{
		LMCS_EnableRegTourReq lmcs_EnableRegTourReq = new LMCS_EnableRegTourReq();
		lmcs_EnableRegTourReq.HWord = 20490;
		lmcs_EnableRegTourReq.LWord = 45064;
		lmcs_EnableRegTourReq.nTicketNo = nTicketNo;
		NetworkManager.SendPacketToLobby(lmcs_EnableRegTourReq);
	}

	/// <summary>
	/// pw defaults to an empty string when omitted. No header pair is set, and all three values are
	/// copied unchanged.
	/// </summary>
	public static void Send_LMCS_TLRegistrationReq(int nTournaNo, byte bRegType, string pw = "")
	{
		LMCS_TLRegistrationReq lmcs_TLRegistrationReq = new LMCS_TLRegistrationReq();
		lmcs_TLRegistrationReq.nTournamentNo = nTournaNo;
		lmcs_TLRegistrationReq.bRegistrationType = bRegType;
		lmcs_TLRegistrationReq.szBuyinPassword = pw;
		NetworkManager.SendPacketToLobby(lmcs_TLRegistrationReq);
	}

	public static void Send_LMCS_MonthlyArenaInfoReq()
	{
		LMCS_MonthlyArenaInfoReq lmcs_MonthlyArenaInfoReq = new LMCS_MonthlyArenaInfoReq();
		lmcs_MonthlyArenaInfoReq.HWord = 33536;
		lmcs_MonthlyArenaInfoReq.LWord = 33537;
		NetworkManager.SendPacketToLobby(lmcs_MonthlyArenaInfoReq);
	}

	public static void Send_LMCS_MonthlyArenaUserInfoReq()
	{
		LMCS_MonthlyArenaUserInfoReq lmcs_MonthlyArenaUserInfoReq = new LMCS_MonthlyArenaUserInfoReq();
		lmcs_MonthlyArenaUserInfoReq.HWord = 33536;
		lmcs_MonthlyArenaUserInfoReq.LWord = 33539;
		NetworkManager.SendPacketToLobby(lmcs_MonthlyArenaUserInfoReq);
	}

	/// <summary>
	/// __month is sent as nReqMonth with no range check.
	/// </summary>
	public static void Send_LMCS_MonthlyArenaRankingListReq(int __month)
	{
		LMCS_MonthlyArenaRankingListReq lmcs_MonthlyArenaRankingListReq = new LMCS_MonthlyArenaRankingListReq();
		lmcs_MonthlyArenaRankingListReq.HWord = 33536;
		lmcs_MonthlyArenaRankingListReq.LWord = 33541;
		lmcs_MonthlyArenaRankingListReq.nReqMonth = __month;
		NetworkManager.SendPacketToLobby(lmcs_MonthlyArenaRankingListReq);
	}

	/// <summary>
	/// Builds MPCS_MonthlyArenaDailyRankingReq with no field set and sends it to iServerId.
	/// </summary>
	public static void Send_MPCS_MonthlyArenaDailyRankingReq(int iServerId)
	{
		MPCS_MonthlyArenaDailyRankingReq msg = new MPCS_MonthlyArenaDailyRankingReq();
		NetworkManager.SendPacketToGame(iServerId, msg);
	}

	/// <summary>
	/// Returns without sending when GameManager.Instance.ActiveServerID is negative. Otherwise it
	/// reads that property a second time for the send.
	/// </summary>
	public static void Send_MPCS_BreakTimeUIInfoReq()
	{
		if (GameManager.Instance.ActiveServerID < 0)
		{
			return;
		}
		MPCS_BreakTimeUIInfoReq msg = new MPCS_BreakTimeUIInfoReq();
		msg.HWord = 35;
		msg.LWord = 151;
		NetworkManager.SendPacketToGame(GameManager.Instance.ActiveServerID, msg);
	}

	/// <summary>
	/// Overload that takes the server id directly and sends with no check on its value.
	/// </summary>
	public static void Send_MPCS_BreakTimeUIInfoReq(int serverID)
	{
		MPCS_BreakTimeUIInfoReq msg = new MPCS_BreakTimeUIInfoReq();
		msg.HWord = 35;
		msg.LWord = 151;
		NetworkManager.SendPacketToGame(serverID, msg);
	}

	/// <summary>
	/// The three results are copied unchanged and sent to GameManager.Instance.ActiveServerID,
	/// which is not checked here.
	/// </summary>
	public static void Send_MPCS_MemoryGameResultReq(byte _bClearTime, byte _bComboCount, uint _dwClearPoint)
	{
		MPCS_MemoryGameResultReq mpcs_MemoryGameResultReq = new MPCS_MemoryGameResultReq();
		mpcs_MemoryGameResultReq.HWord = 35;
		mpcs_MemoryGameResultReq.LWord = 153;
		mpcs_MemoryGameResultReq.bClearTime = _bClearTime;
		mpcs_MemoryGameResultReq.bComboCount = _bComboCount;
		mpcs_MemoryGameResultReq.dwClearPoint = _dwClearPoint;
		NetworkManager.SendPacketToGame(GameManager.Instance.ActiveServerID, mpcs_MemoryGameResultReq);
	}

	public static void Send_MPCS_MemoryRankingReq()
	{
		MPCS_MemoryRankingReq mpcs_MemoryRankingReq = new MPCS_MemoryRankingReq();
		mpcs_MemoryRankingReq.HWord = 35;
		mpcs_MemoryRankingReq.LWord = 154;
		NetworkManager.SendPacketToGame(GameManager.Instance.ActiveServerID, mpcs_MemoryRankingReq);
	}

	/// <summary>
	/// The money-type enum is cast to byte, so only its low 8 bits are sent. The four safe-box
	/// senders share HWord 20485.
	/// </summary>
	public static void Send_LMCS_SafeBoxDataReq(ME_MoneyType __bMoneyType)
	{
		LMCS_SafeBoxDataReq lmcs_SafeBoxDataReq = new LMCS_SafeBoxDataReq();
		lmcs_SafeBoxDataReq.HWord = 20485;
		lmcs_SafeBoxDataReq.LWord = 24660;
		lmcs_SafeBoxDataReq.bMoneyType = (byte)__bMoneyType;
		NetworkManager.SendPacketToLobby(lmcs_SafeBoxDataReq);
	}

	/// <summary>
	/// Both enums are narrowed to byte, and __n64BankingAmount is forwarded with no sign or balance
	/// check.
	/// </summary>
	public static void Send_LMCS_SafeBoxBankingReq(ME_MoneyType __bMoneyType, ME_BankingType __bBankingType, long __n64BankingAmount)
	{
		LMCS_SafeBoxBankingReq lmcs_SafeBoxBankingReq = new LMCS_SafeBoxBankingReq();
		lmcs_SafeBoxBankingReq.HWord = 20485;
		lmcs_SafeBoxBankingReq.LWord = 24662;
		lmcs_SafeBoxBankingReq.bMoneyType = (byte)__bMoneyType;
		lmcs_SafeBoxBankingReq.bBankingType = (byte)__bBankingType;
		lmcs_SafeBoxBankingReq.n64BankingAmount = __n64BankingAmount;
		NetworkManager.SendPacketToLobby(lmcs_SafeBoxBankingReq);
	}

	/// <summary>
	/// __nRequestPos is sent unchanged together with the money type.
	/// </summary>
	public static void Send_LMCS_SafeBoxHistoryReq(ME_MoneyType __bMoneyType, int __nRequestPos)
	{
		LMCS_SafeBoxHistoryReq lmcs_SafeBoxHistoryReq = new LMCS_SafeBoxHistoryReq();
		lmcs_SafeBoxHistoryReq.HWord = 20485;
		lmcs_SafeBoxHistoryReq.LWord = 24664;
		lmcs_SafeBoxHistoryReq.bMoneyType = (byte)__bMoneyType;
		lmcs_SafeBoxHistoryReq.nRequestPos = __nRequestPos;
		NetworkManager.SendPacketToLobby(lmcs_SafeBoxHistoryReq);
	}

	/// <summary>
	/// __n64DailyLossLimit is copied into n64DailyLossLimit unchanged, with no range check here.
	/// </summary>
	public static void Send_LMCS_SafeBoxLossLimitReq(ME_MoneyType __bMoneyType, long __n64DailyLossLimit)
	{
		LMCS_SafeBoxLossLimitReq lmcs_SafeBoxLossLimitReq = new LMCS_SafeBoxLossLimitReq();
		lmcs_SafeBoxLossLimitReq.HWord = 20485;
		lmcs_SafeBoxLossLimitReq.LWord = 24667;
		lmcs_SafeBoxLossLimitReq.bMoneyType = (byte)__bMoneyType;
		lmcs_SafeBoxLossLimitReq.n64DailyLossLimit = __n64DailyLossLimit;
		NetworkManager.SendPacketToLobby(lmcs_SafeBoxLossLimitReq);
	}
}
