// Stand-in answers of the game's lobby and web servers for jobs J46-J52 (profile, social, inbox, settings, tutorial, rating, quit).
using System;
using System.Collections;
using System.Collections.Generic;

namespace StubServer
{
    static class JobsF
    {
        // Each user's inbox starts with the operator's welcome gift of chips, until collected.
        const long WelcomeChips = 10000;
        static readonly HashSet<string> Collected = new HashSet<string>();

        // The accounts that have sent their rating.
        static readonly HashSet<string> Rated = new HashSet<string>();

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            // LMCS_AllStatisticsReq (nUserNo) -> LMSC_AllGameStatisticsRes: no hands played yet.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_ALL_GAME_STATISTICS_REQ_TAG)] = (session, pk) =>
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_ALL_GAME_STATISTICS_RES_TAG,
                    new ArrayList(new byte[new LMSC_AllGameStatisticsRes().ReadContent(new byte[256], 0)]));

            // LMCS_UserProfileReq (nUserNo) -> LMSC_UserProfileRes: MS_UserProfile of the asked account
            // (nickname = its ID, country, level 1, nothing played), then the user number asked.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_USER_PROFILE_REQ_TAG)] = (session, pk) =>
            {
                int userNo = BitConverter.ToInt32(pk, HS_PK_HEADER.header_length);
                Account account = null;
                foreach (Account a in session.Host.Accounts)
                    if (a.UserNo == userNo)
                        account = a;
                ArrayList body = new ArrayList();
                HS_PK_HEADER.WriteASCIIArray(body, account == null ? "" : account.Id, 33);
                HS_PK_HEADER.WriteASCIIArray(body, "US", 3);
                body.Add((byte)1);
                body.AddRange(new byte[new MS_UserProfile().ReadContents(new byte[1024], 0) - body.Count]);
                body.AddRange(BitConverter.GetBytes(userNo));
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_USER_PROFILE_RES_TAG, body);
            };

            // Gift box (BoxType 2) of the USN asked: the welcome gift while not collected.
            GameServerHost.WebAnswers["api_userinboxlist_get.asp"] = query =>
            {
                string usn;
                query.TryGetValue("USN", out usn);
                bool has;
                lock (Collected)
                    has = usn != null && query.GetValueOrDefault("BoxType") == "2" && !Collected.Contains(usn);
                return "{\"ReturnCode\":0,\"PostBoxList\":[" + (has ? "{\"Seq\":1,\"PostType\":1,\"SendUSN\":0,\"SendPicture\":\"\",\"SendScreenName\":\"Operator\","
                    + "\"SendTitle\":\"Welcome\",\"ItemType\":0,\"ItemContent\":\"" + WelcomeChips + "\",\"SendDate\":\"\",\"EndDate\":\"\",\"RemainingDayCount\":30,"
                    + "\"ViewYN\":0,\"SendMessage\":\"Welcome\"}" : "") + "]}";
            };

            // Collect all gifts (BoxType 2): the welcome chips, once.
            GameServerHost.WebAnswers["api_userinboxview_allclear_set.asp"] = query =>
            {
                string usn;
                query.TryGetValue("USN", out usn);
                long chips = 0;
                lock (Collected)
                {
                    if (usn != null && query.GetValueOrDefault("BoxType") == "2" && Collected.Add(usn))
                        chips = WelcomeChips;
                }
                return "{\"ReturnCode\":0,\"TicketCount\":0,\"ReceiveChip\":" + chips + ",\"SendChip\":0,\"ReceiveGold\":0,\"ReceiveVoucher\":0}";
            };

            // Game rating: taken once per USN (0), then 11 (already rated).
            GameServerHost.WebAnswers["api_gameevaluation_set.asp"] = query =>
            {
                string usn;
                query.TryGetValue("USN", out usn);
                lock (Rated)
                    return "{\"ReturnCode\":" + (usn != null && Rated.Add(usn) ? 0 : 11) + "}";
            };
        }
    }
}
