// Stand-in answers of the game's lobby and web servers for jobs J46-J52 (profile, social, inbox, settings, tutorial, rating, quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace StubServer
{
    static class JobsF
    {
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
            // (its nickname, country, level 1, nothing played), then the user number asked.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_USER_PROFILE_REQ_TAG)] = (session, pk) =>
            {
                int userNo = BitConverter.ToInt32(pk, HS_PK_HEADER.header_length);
                Account account = session.Host.FindAccount(userNo);
                ArrayList body = new ArrayList();
                HS_PK_HEADER.WriteASCIIArray(body, account == null ? "" : account.Nickname, 33);
                HS_PK_HEADER.WriteASCIIArray(body, "US", 3);
                body.Add((byte)1);
                body.AddRange(new byte[new MS_UserProfile().ReadContents(new byte[1024], 0) - body.Count]);
                body.AddRange(BitConverter.GetBytes(userNo));
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_USER_PROFILE_RES_TAG, body);
            };

            // Gift box (BoxType 2) of the USN asked: the gifts in the account's inbox.
            GameServerHost.WebAnswers["api_userinboxlist_get.asp"] = query =>
            {
                Account user = query.User("USN");
                StringBuilder sb = new StringBuilder("{\"ReturnCode\":0,\"PostBoxList\":[");
                if (user != null && query.GetValueOrDefault("BoxType") == "2")
                {
                    lock (user.Inbox)
                    {
                        foreach (Gift gift in user.Inbox)
                        {
                            sb.Append(gift == user.Inbox[0] ? "" : ",").Append("{\"Seq\":").Append(gift.Seq).Append(",\"PostType\":1,\"SendUSN\":0,\"SendPicture\":\"\",\"SendScreenName\":\"")
                                .Append(gift.Sender).Append("\",\"SendTitle\":\"").Append(gift.Title).Append("\",\"ItemType\":").Append(gift.ItemType).Append(",\"ItemContent\":\"")
                                .Append(gift.Count).Append("\",\"SendDate\":\"\",\"EndDate\":\"\",\"RemainingDayCount\":30,\"ViewYN\":0,\"SendMessage\":\"").Append(gift.Title).Append("\"}");
                        }
                    }
                }
                return sb.Append("]}").ToString();
            };

            // Collect all gifts (BoxType 2): the inbox's chips go to the account's chips, the inbox empties.
            GameServerHost.WebAnswers["api_userinboxview_allclear_set.asp"] = query =>
            {
                Account user = query.User("USN");
                long chips = 0;
                if (user != null && query.GetValueOrDefault("BoxType") == "2")
                {
                    lock (user.Inbox)
                    {
                        foreach (Gift gift in user.Inbox)
                            chips += gift.ItemType == 0 ? gift.Count : 0;
                        user.Inbox.RemoveAll(gift => gift.ItemType == 0);
                        user.Money += chips;
                    }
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
