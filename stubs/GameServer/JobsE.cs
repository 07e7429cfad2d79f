// Stand-in answers of the game's lobby and web servers for jobs J38-J45 (safe box, chip transfer, referral, push reward, league, arena, event game, banners).
using System;
using System.Collections;
using System.Collections.Generic;

namespace StubServer
{
    static class JobsE
    {
        // Each account's balance's sequence number (the login sent 1).
        static readonly Dictionary<Account, int> SeqNo = new Dictionary<Account, int>();
        // Referral codes registered and push reward codes claimed, by user number.
        static readonly HashSet<string> Referred = new HashSet<string>();
        static readonly HashSet<string> Claimed = new HashSet<string>();
        // The chip transfers made: number, sender, receiver, amount, time.
        static readonly List<(int Seq, Account From, Account To, long Amount, uint Time)> Transfers = new List<(int, Account, Account, long, uint)>();

        static uint Now { get { return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            // LMCS_SafeBoxBankingReq (bMoneyType, bBankingType 1 in / 2 out, n64BankingAmount) ->
            // LMSC_SafeBoxBankingRes (error, money type, banking type, amount, box, on hand, seq no).
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_SAFEBOX_BANKING_REQ_TAG)] = (session, pk) =>
            {
                int at = HS_PK_HEADER.header_length;
                byte type = pk[at + 1];
                long amount = BitConverter.ToInt64(pk, at + 2);
                Account user = session.User;
                byte error = 0;
                lock (user)
                {
                    long from = type == 1 ? user.Money : user.SafeBox;
                    if (amount <= 0 || amount > from)
                        error = 11;
                    else if (type == 1)
                    {
                        user.Money -= amount;
                        user.SafeBox += amount;
                    }
                    else
                    {
                        user.Money += amount;
                        user.SafeBox -= amount;
                    }
                    ArrayList body = new ArrayList();
                    body.Add(error);
                    body.Add(pk[at]);
                    body.Add(type);
                    body.AddRange(BitConverter.GetBytes(amount));
                    body.AddRange(BitConverter.GetBytes(user.SafeBox));
                    body.AddRange(BitConverter.GetBytes(user.Money));
                    body.AddRange(BitConverter.GetBytes(NextSeqNo(user)));
                    session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_SAFEBOX_BANKING_RES_TAG, body);
                }
                if (error != 0)
                    return;
                // LMSC_SafeBoxHistoryAdd: the new entry (bBankingType, bankingDate, amount, reserved), then bMoneyType.
                ArrayList history = new ArrayList();
                history.Add(type);
                history.AddRange(BitConverter.GetBytes(Now));
                history.AddRange(BitConverter.GetBytes(amount));
                history.AddRange(BitConverter.GetBytes(0L));
                history.Add(pk[at]);
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_SAFEBOX_HISTORY_ADD_TAG, history);
            };

            // LMCS_SafeBoxLossLimitReq (bMoneyType, n64DailyLossLimit) -> LMSC_SafeBoxLossLimitRes: the
            // limit set whole, locked until the day ends (todaySetLeftTime).
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_SAFEBOX_LOSSLIMIT_REQ_TAG)] = (session, pk) =>
            {
                int at = HS_PK_HEADER.header_length;
                long limit = BitConverter.ToInt64(pk, at + 1);
                if (limit >= 0)
                    session.User.DailyLossLimit = limit;
                ArrayList body = new ArrayList();
                body.Add((byte)(limit < 0 ? 11 : 0));
                body.Add(pk[at]);
                body.AddRange(BitConverter.GetBytes(limit));                        // n64DailyLossLimit
                body.AddRange(BitConverter.GetBytes(limit));                        // n64RemainLossLimit
                body.AddRange(BitConverter.GetBytes(86400 - Now % 86400));          // todaySetLeftTime
                body.AddRange(BitConverter.GetBytes(0L));                           // reserved
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_SAFEBOX_LOSSLIMIT_RES_TAG, body);
            };

            // LMCS_CheckChipsTransferReq (nRecverUserNo, n64TransferMoney) -> LMSC_CheckChipsTransferRes
            // (error: 12 no such receiver, 15 not enough chips; receiver's number, amount, nickname 33).
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_CHECK_CHIPS_TRANSFER_REQ_TAG)] = (session, pk) =>
            {
                int at = HS_PK_HEADER.header_length;
                int to = BitConverter.ToInt32(pk, at);
                long amount = BitConverter.ToInt64(pk, at + 4);
                Account receiver = null;
                foreach (Account account in session.Host.Accounts)
                    if (account.UserNo == to && account != session.User)
                        receiver = account;
                byte error = receiver == null ? (byte)12 : amount > session.User.Money ? (byte)15 : (byte)0;
                ArrayList body = new ArrayList();
                body.Add(error);
                body.AddRange(BitConverter.GetBytes(to));
                body.AddRange(BitConverter.GetBytes(amount));
                HS_PK_HEADER.WriteASCIIArray(body, receiver == null ? "" : receiver.Nickname, 33);
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_CHECK_CHIPS_TRANSFER_RES_TAG, body);
            };

            // LMCS_ChipsTransferReq (nRecverUserNo, n64TransferMoney) -> LMSC_ChipsTransferRes (error, isSender 1,
            // transfer number, amount, receiver's number and nickname 33, seq no, chips left, date): the
            // chips move from the sender's account to the receiver's, and the transfer is kept for the history.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_CHIPS_TRANSFER_REQ_TAG)] = (session, pk) =>
            {
                int at = HS_PK_HEADER.header_length;
                int to = BitConverter.ToInt32(pk, at);
                long amount = BitConverter.ToInt64(pk, at + 4);
                Account user = session.User;
                Account receiver = null;
                foreach (Account account in session.Host.Accounts)
                    if (account.UserNo == to && account != user)
                        receiver = account;
                byte error = receiver == null ? (byte)12 : amount <= 0 ? (byte)14 : amount > user.Money ? (byte)15 : (byte)0;
                int seq = 0;
                lock (Transfers)
                {
                    if (error == 0)
                    {
                        user.Money -= amount;
                        receiver.Money += amount;
                        Transfers.Add((seq = Transfers.Count + 1, user, receiver, amount, Now));
                    }
                }
                ArrayList body = new ArrayList();
                body.Add(error);
                body.Add((byte)1);
                body.AddRange(BitConverter.GetBytes(seq));
                body.AddRange(BitConverter.GetBytes(amount));
                body.AddRange(BitConverter.GetBytes(to));
                HS_PK_HEADER.WriteASCIIArray(body, receiver == null ? "" : receiver.Nickname, 33);
                body.AddRange(BitConverter.GetBytes(NextSeqNo(user)));
                body.AddRange(BitConverter.GetBytes(user.Money));
                body.AddRange(BitConverter.GetBytes(Now));
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_CHIPS_TRANSFER_RES_TAG, body);
            };

            // The user's transfers, sent and received, newest first (SendChipHistory reads the numbers as text).
            GameServerHost.WebAnswers["userchiptransferhistoryget.asp"] = query =>
            {
                string usn;
                query.TryGetValue("usn", out usn);
                System.Text.StringBuilder sb = new System.Text.StringBuilder("{\"proc_stat\":0,\"CHIP_TRANSFER_LIST\":[");
                lock (Transfers)
                {
                    bool first = true;
                    for (int i = Transfers.Count - 1; i >= 0; i--)
                    {
                        var t = Transfers[i];
                        Account from = t.From, to = t.To;
                        if (from.UserNo.ToString() != usn && to.UserNo.ToString() != usn)
                            continue;
                        sb.Append(first ? "" : ",").Append("{\"transfer_seq\":\"").Append(t.Seq).Append("\",\"sender_usn\":").Append(from.UserNo)
                            .Append(",\"sender_screen_name\":\"").Append(from.Nickname).Append("\",\"receiver_usn\":").Append(to.UserNo)
                            .Append(",\"receiver_screen_name\":\"").Append(to.Nickname).Append("\",\"transfer_chip_cnt\":\"").Append(t.Amount)
                            .Append("\",\"transfer_date\":\"\",\"transfer_dts\":\"").Append(t.Time).Append("\"}");
                        first = false;
                    }
                }
                return sb.Append("]}").ToString();
            };

            // Whether a user is logged in (SendChip.CheckLoginUser): the stand-in counts every other user as online.
            GameServerHost.WebAnswers["userloginchecker.asp"] = query =>
            {
                string user, checker;
                query.TryGetValue("userUSN", out user);
                query.TryGetValue("checkerUSN", out checker);
                bool online = int.TryParse(user, out int usn) && usn > 0 && user != checker;
                return "[{\"login_check\":" + (online ? "true" : "false") + "}]";
            };

            // Referral (API_RecommenderReq): SetType 0 asks the time left to register (a day), SetType 1
            // registers AgentCode, once per user (ReturnCode 0, then 2).
            GameServerHost.WebAnswers["api_member_recommend_set.asp"] = query =>
            {
                string usn, code, setType;
                query.TryGetValue("USN", out usn);
                query.TryGetValue("AgentCode", out code);
                query.TryGetValue("SetType", out setType);
                int result = 0;
                if (setType == "1")
                {
                    lock (Referred)
                        result = string.IsNullOrEmpty(code) ? 1 : Referred.Add(usn) ? 0 : 2;
                }
                return "{\"ReturnCode\":" + result + ",\"RemainTime\":86400}";
            };

            // Push reward claim (TrackingManager.OnApiRewardPush): each code once per user, 10,000 chips
            // (ItemType 1) credited to the account; a code claimed before answers 13.
            GameServerHost.WebAnswers["api_pushreward_get.asp"] = query =>
            {
                string usn, code;
                query.TryGetValue("USN", out usn);
                query.TryGetValue("RewardCode", out code);
                Account user = query.User("USN");
                if (string.IsNullOrEmpty(code) || user == null)
                    return "{\"ReturnCode\":12}";
                lock (Claimed)
                {
                    if (!Claimed.Add(usn + "/" + code))
                        return "{\"ReturnCode\":13}";
                }
                lock (user)
                    user.Money += 10000;
                return "{\"ReturnCode\":0,\"ItemType\":1,\"ItemCount\":10000,\"ItemValue\":0}";
            };

            // LMCS_LeagueRankingInfoReq -> LMSC_LeagueRankingInfoRes: a week's season 1 running (status 1),
            // the user first of grade 1 with no points, no prize to open (bPrizeOpenYN 1).
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LEAGUE_RANKING, FPPacket_LSMC.LMCS_LEAGUE_RANKING_INFO_REQ_TAG)] = (session, pk) =>
            {
                ArrayList body = new ArrayList();
                body.Add((byte)1);                                      // bRankingStatus
                body.Add((byte)1);                                      // bSeasonNo
                body.AddRange(BitConverter.GetBytes(Now - 86400));      // tStartDate
                body.AddRange(BitConverter.GetBytes(Now + 6 * 86400));  // tEndDate
                body.Add((byte)1);                                      // bRankGrade
                body.AddRange(BitConverter.GetBytes(1));                // nRankingNo
                body.AddRange(new byte[8 + 8 + 8]);                     // win points, prize, total prize
                body.Add((byte)1);                                      // bPrizeOpenYN
                body.Add((byte)0);                                      // bPreRankGrade
                body.AddRange(new byte[4 + 8 + 8]);                     // last season's rank, points, prize
                body.AddRange(BitConverter.GetBytes(1));                // nGroupUserCount
                session.Send(FPPacket_LSMC.HPD_LEAGUE_RANKING, FPPacket_LSMC.LMSC_LEAGUE_RANKING_INFO_RES_TAG, body);
            };

            // LMCS_MonthlyArenaInfoReq -> LMSC_MonthlyArenaInfoRes: the turbo arena (SINo 20) on table
            // option 2001, running since an hour, until the day ends; a pool of 3,000,000 a day.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_MONTHLY_ARENA, FPPacket_LSMC.LMCS_MONTHLY_ARENA_INFO_REQ_TAG)] = (session, pk) =>
            {
                long pool = 3000000;
                ArrayList body = new ArrayList();
                body.Add((byte)FPDefine.MD_CLIENTTYPE_MONTHLY_TURBO_HO);
                body.AddRange(BitConverter.GetBytes((ushort)2001));
                body.AddRange(BitConverter.GetBytes(0u));                                   // dwStartRemainTime
                body.AddRange(BitConverter.GetBytes((uint)(86400 - Now % 86400)));          // dwEndRemainTime
                body.AddRange(BitConverter.GetBytes((ushort)60));                           // wRunningMinutes
                body.AddRange(BitConverter.GetBytes(0));                                    // nPlayerCount
                body.AddRange(BitConverter.GetBytes(pool));                                 // n64DailyTotalPrize
                foreach (long share in new long[] { 30, 20, 10, 5, 2, 1 })
                    body.AddRange(BitConverter.GetBytes(pool * share));                     // monthly prizes by rank band
                session.Send(FPPacket_LSMC.HPD_MONTHLY_ARENA, FPPacket_LSMC.LMSC_MONTHLY_ARENA_INFO_RES_TAG, body);
            };

            // LMCS_EventGameNoticeReq -> LMSC_EventGameNoticeRes: a Royal Hold'em event (type 1) running
            // (status 1) until the day ends, no prize of the user's to open.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMCS_EVENT_GAME_INFO_REQ_TAG)] = (session, pk) =>
            {
                ArrayList body = new ArrayList();
                body.Add((byte)1);                                                      // bGameStatus
                body.Add((byte)1);                                                      // bGameType
                body.AddRange(BitConverter.GetBytes((int)(Now - Now % 86400 + 86400))); // nGameEndTime
                HS_PK_HEADER.WriteASCIIArray(body, "event/royal.png", 101);
                HS_PK_HEADER.WriteASCIIArray(body, "Royal Holdem", 41);
                body.AddRange(BitConverter.GetBytes(5000000L));                         // n64TotalRankingPrizeChips
                body.AddRange(BitConverter.GetBytes(3600));                             // nRankingResetTime
                body.Add((byte)0);                                                      // bPrizeOpenYN
                body.Add((byte)0);                                                      // bPrizeGameType
                body.AddRange(BitConverter.GetBytes(0));                                // nPrizeRankingNo
                body.AddRange(BitConverter.GetBytes(0L));                               // n64PrizeChips
                session.Send(FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMSC_EVENT_GAME_INFO_RES_TAG, body);
            };

            // Promotion banners of a position (ProcessLobby.ApiOpeningPopup asks Position=1): two opening
            // banners, images named by the asked language.
            GameServerHost.WebAnswers["api_mobilepromotionbanner_get.asp"] = query =>
            {
                string position, lang;
                query.TryGetValue("Position", out position);
                query.TryGetValue("Lang", out lang);
                if (position != "1")
                    return "{\"Result\":0,\"TotalCount\":0,\"Banner\":[]}";
                return "{\"Result\":0,\"TotalCount\":2,\"Banner\":["
                    + "{\"BannerSeq\":7,\"BannerImage\":\"banner/" + lang + "/shop.png\",\"BannerType\":3,\"BannerContent\":\"shop\",\"SortNum\":1},"
                    + "{\"BannerSeq\":8,\"BannerImage\":\"banner/" + lang + "/event.png\",\"BannerType\":1,\"BannerContent\":\"event\",\"SortNum\":5}]}";
            };
        }

        static int NextSeqNo(Account __user)
        {
            int seq;
            lock (SeqNo)
                SeqNo[__user] = seq = (SeqNo.TryGetValue(__user, out seq) ? seq : 1) + 1;
            return seq;
        }
    }
}
