// Stand-in answers of the game's lobby and web servers for jobs J46-J52 (profile, social, inbox, settings, tutorial, report, quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace StubServer
{
    static class JobsF
    {
        // A friend's present of chips.
        const long PresentChips = 5000;

        // A friend request waiting in the receiver's inbox: the message box's post type 2 (a friend's),
        // which the gift list, reading every post type 10 up, shows as -8; no item.
        const int FriendRequest = 2 - 10;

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
                JobsA.WriteText(body, account == null ? "" : account.Nickname, 33);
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
                            sb.Append(gift == user.Inbox[0] ? "" : ",").Append("{\"Seq\":").Append(gift.Seq).Append(",\"PostType\":").Append(gift.PostType).Append(",\"SendUSN\":").Append(gift.SenderNo).Append(",\"SendPicture\":\"\",\"SendScreenName\":\"")
                                .Append(gift.Sender).Append("\",\"SendTitle\":\"").Append(gift.Title).Append("\",\"ItemType\":").Append(gift.ItemType).Append(",\"ItemContent\":\"")
                                .Append(gift.Count).Append("\",\"SendDate\":\"\",\"EndDate\":\"\",\"RemainingDayCount\":30,\"ViewYN\":0,\"SendMessage\":\"").Append(gift.Title).Append("\"}");
                        }
                    }
                }
                return sb.Append("]}").ToString();
            };

            // Collect all gifts (BoxType 2): the inbox's chips and gold (ItemType 0, 3) go to the account's chips and gold, the inbox empties.
            GameServerHost.WebAnswers["api_userinboxview_allclear_set.asp"] = query =>
            {
                Account user = query.User("USN");
                long chips = 0, gold = 0;
                if (user != null && query.GetValueOrDefault("BoxType") == "2")
                {
                    lock (user.Inbox)
                    {
                        foreach (Gift gift in user.Inbox)
                        {
                            chips += gift.ItemType == 0 ? gift.Count : 0;
                            gold += gift.ItemType == 3 ? gift.Count : 0;
                        }
                        user.Inbox.RemoveAll(gift => gift.ItemType == 0 || gift.ItemType == 3);
                        user.Money += chips;
                        user.Gold += gold;
                    }
                }
                return "{\"ReturnCode\":0,\"TicketCount\":0,\"ReceiveChip\":" + chips + ",\"SendChip\":0,\"ReceiveGold\":" + gold + ",\"ReceiveVoucher\":0}";
            };

            // One post (USN, InboxSeq): SetMode 1 collects a gift (chips or gold to the account's) or
            // accepts a friend request (both friends), 2 deletes or refuses it; 11 when the inbox holds no
            // such post. A friend's present collected is sent back (Sub_ReturnCode 0) unless the sender is
            // gone (11), no friend (15) or has one of the user's waiting (14).
            GameServerHost.WebAnswers["api_userinboxview_set.asp"] = query =>
            {
                Account user = query.User("USN");
                if (user == null)
                    return "{\"ReturnCode\":11}";
                Gift gift;
                bool accept = query.GetValueOrDefault("SetMode") == "1";
                lock (user.Inbox)
                {
                    gift = user.Inbox.Find(g => g.Seq.ToString() == query.GetValueOrDefault("InboxSeq"));
                    if (gift == null)
                        return "{\"ReturnCode\":11}";
                    if (accept && gift.ItemType == 0)
                        user.Money += gift.Count;
                    if (accept && gift.ItemType == 3)
                        user.Gold += gift.Count;
                    user.Inbox.Remove(gift);
                }
                Account sender = query.Host.FindAccount(gift.SenderNo);
                if (accept && gift.PostType == FriendRequest && sender != null)
                {
                    Befriend(user, sender);
                    Befriend(sender, user);
                }
                int sent = 0;
                if (accept && gift.PostType == 2)
                    sent = sender == null ? 11 : !Friends(user, sender) ? 15 : Send(sender, user, 2, 0, PresentChips) ? 0 : 14;
                return "{\"ReturnCode\":0,\"Sub_ReturnCode\":" + sent + "}";
            };

            // Sending to another account's inbox (USN receiver, SendUSN sender): BoxType 2 with PostType 2
            // is a present of chips (PresentChips, a friend's gift, post type 2), one at a time to each
            // receiver (12 while it waits uncollected); BoxType 1 PostType 2 a friend request, which waits in
            // the receiver's inbox until answered (12 while one waits); 11 for an unknown account.
            GameServerHost.WebAnswers["api_userinboxsend_set.asp"] = query =>
            {
                Account to = query.User("USN"), from = query.User("SendUSN");
                if (to == null || from == null || to == from)
                    return "{\"ReturnCode\":11}";
                string box = query.GetValueOrDefault("BoxType"), post = query.GetValueOrDefault("PostType");
                if (post != "2" || (box != "1" && box != "2"))
                    return "{\"ReturnCode\":11}";
                bool request = box == "1";
                return Send(to, from, request ? FriendRequest : 2, request ? -1 : 0, request ? 0 : PresentChips) ? "{\"ReturnCode\":0}" : "{\"ReturnCode\":12}";
            };

            // The friend list (buddyServerCall.asp, method BUMsgSC_BuddyUserListAns) of the user whose
            // login token is given, and the lobby's users (BUMsgSC_BuddyWaitListAns: the other accounts
            // logged in); proc_stat 12 for a wrong token.
            GameServerHost.WebAnswers["buddyservercall.asp"] = query =>
            {
                Account user = query.User("userUSN");
                if (user == null || user.LoginToken != query.GetValueOrDefault("userLoginToken"))
                    return "{\"proc_stat\":12}";
                List<int> listed = new List<int>();
                string method = query.GetValueOrDefault("method");
                // A friend removed (buddyUsn) is no friend of either; the remaining friends listed.
                Account removed = method == "BUMsgSC_BuddyUserDelAns" ? query.User("buddyUsn") : null;
                if (removed != null)
                {
                    lock (removed.Friends)
                        removed.Friends.Remove(user.UserNo);
                    lock (user.Friends)
                        user.Friends.Remove(removed.UserNo);
                }
                if (method == "BUMsgSC_BuddyUserListAns" || removed != null)
                {
                    lock (user.Friends)
                        listed.AddRange(user.Friends);
                }
                else
                {
                    foreach (Account a in query.Host.Accounts)
                        if (a.Online && a != user)
                            listed.Add(a.UserNo);
                }
                // No one listed: no list at all (the client's "no friends" branch); a removal lists the rest.
                if (listed.Count == 0 && removed == null)
                    return "{\"proc_stat\":0}";
                return "{\"proc_stat\":0,\"BUDDY_RETURN\":[" + string.Join(",", listed.ConvertAll(no => "{\"m_lusn\":" + no + "}")) + "]}";
            };

            // The listed users' details (api_UserListInfo_get.asp: USN "1002|1003|", MyUSN) and a search
            // by nickname (api_UserOnlineListInfo_get.asp: ScreenName, USN the searcher).
            GameServerHost.WebAnswers["api_userlistinfo_get.asp"] = query =>
            {
                List<Account> found = new List<Account>();
                foreach (string no in query.GetValueOrDefault("USN", "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Account a = query.Host.FindAccount(int.TryParse(no, out int userNo) ? userNo : 0);
                    if (a != null)
                        found.Add(a);
                }
                return UserList(query.Host, found, query.User("MyUSN"));
            };
            GameServerHost.WebAnswers["api_useronlinelistinfo_get.asp"] = query =>
            {
                List<Account> found = new List<Account>();
                string name = query.GetValueOrDefault("ScreenName", "");
                foreach (Account a in query.Host.Accounts)
                    if (name.Length > 0 && a.Nickname.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                        found.Add(a);
                return UserList(query.Host, found, query.User("USN"));
            };

            // A profile's web part (LoginUSN looking at ProfileUSN): open, no likes, its status text.
            GameServerHost.WebAnswers["api_userprofileview_get.asp"] = query =>
            {
                Account user = query.User("ProfileUSN");
                if (user == null)
                    return "{\"ReturnCode\":11}";
                return "{\"ReturnCode\":0,\"ProfileOpenYN\":1,\"LikeClickCount\":0,\"LikeClickLeftTime\":0,\"Thinking\":\"" + Escape(user.Thinking) + "\"}";
            };

            // The avatars the account owns (mall/api_UserAvatarList_get.asp, USN): code, image, no time limit.
            GameServerHost.WebAnswers["api_useravatarlist_get.asp"] = query =>
            {
                Account user = query.User("USN");
                if (user == null)
                    return "{\"ReturnCode\":11}";
                List<string> avatars;
                lock (user.Avatars)
                    avatars = new List<string>(user.Avatars);
                return "{\"ReturnCode\":0,\"Avatar\":[" + string.Join(",", avatars.ConvertAll(code => "{\"AvatarCode\":\"" + Escape(code) + "\",\"AvatarImage\":\""
                    + AvatarUrl(query.Host, code) + "\",\"AvatarDate\":0}")) + "]}";
            };

            // A user's picture (api/Mobile/Avatar/{usn}, as AvatarManager asks): the address of the avatar
            // that account wears.
            GameServerHost.WebAnswers["mobile/avatar"] = query =>
            {
                Account user = JobsEconomy.SegmentUser(query);
                return "{\"AVATAR\":\"" + AvatarUrl(query.Host, user == null ? "" : user.Avatar) + "\"}";
            };

            // The avatar worn (mall/api_UserAvatar_set.asp: USN, AvatarCode), one the account owns or its
            // Facebook picture; 11 for another.
            GameServerHost.WebAnswers["api_useravatar_set.asp"] = query =>
            {
                Account user = query.User("USN");
                string code = query.GetValueOrDefault("AvatarCode", "");
                bool owned;
                if (user == null)
                    return "{\"ReturnCode\":11}";
                lock (user.Avatars)
                    owned = code == "Facebook" || user.Avatars.Contains(code);
                if (!owned)
                    return "{\"ReturnCode\":11}";
                user.Avatar = code;
                return "{\"ReturnCode\":0}";
            };

            // A report (badUserReport.asp, a form: plaintiffUsn with its login token, defendantUsn,
            // reportType, reportComment); proc_stat 12 for a wrong token or an unknown account.
            GameServerHost.WebAnswers["baduserreport.asp"] = query =>
            {
                Account user = query.User("plaintiffUsn"), reported = query.User("defendantUsn");
                if (user == null || reported == null || user.LoginToken != query.GetValueOrDefault("plaintiffLoginToken"))
                    return "{\"proc_stat\":12}";
                return "{\"proc_stat\":0}";
            };

            // The profile's status text (USN, Thinking), kept for the account.
            GameServerHost.WebAnswers["api_todaythinking_set.asp"] = query =>
            {
                Account user = query.User("USN");
                if (user == null)
                    return "{\"ReturnCode\":11}";
                user.Thinking = query.GetValueOrDefault("Thinking", "");
                return "{\"ReturnCode\":0}";
            };
        }

        // Whether a present (post type 2) or a friend request of the sender's waits in the receiver's
        // inbox (the inbox lock held).
        static bool Presented(Account __to, Account __from, int __postType = 2)
        {
            return __to.Inbox.Exists(g => g.PostType == __postType && g.SenderNo == __from.UserNo);
        }

        // Puts a post of the sender's into the receiver's inbox, unless one of that post type waits there.
        static bool Send(Account __to, Account __from, int __postType, int __itemType, long __count)
        {
            lock (__to.Inbox)
            {
                if (Presented(__to, __from, __postType))
                    return false;
                int seq = 1;
                foreach (Gift g in __to.Inbox)
                    seq = Math.Max(seq, g.Seq + 1);
                __to.Inbox.Add(new Gift { Seq = seq, PostType = __postType, SenderNo = __from.UserNo, ItemType = __itemType, Count = __count, Sender = __from.Nickname, Title = __from.Nickname });
            }
            return true;
        }

        static bool Friends(Account __user, Account __other)
        {
            lock (__user.Friends)
                return __user.Friends.Contains(__other.UserNo);
        }

        static void Befriend(Account __user, Account __other)
        {
            lock (__user.Friends)
            {
                if (!__user.Friends.Contains(__other.UserNo))
                    __user.Friends.Add(__other.UserNo);
            }
        }

        // The social list's user entries (UserList) of these accounts, as seen by me: their avatar's
        // picture, level 1, the lobby position (1 online), whether a present can be sent, and friendship
        // (2 friends).
        static string UserList(GameServerHost __host, List<Account> __users, Account __me)
        {
            StringBuilder sb = new StringBuilder("{\"ReturnCode\":0,\"TotalCheeringCount\":0,\"UserList\":[");
            foreach (Account a in __users)
            {
                bool friend, presented, requested;
                lock (a.Friends)
                    friend = __me != null && a.Friends.Contains(__me.UserNo);
                lock (a.Inbox)
                {
                    presented = __me != null && Presented(a, __me);
                    requested = __me != null && Presented(a, __me, FriendRequest);
                }
                sb.Append(a == __users[0] ? "" : ",").Append("{\"USN\":").Append(a.UserNo).Append(",\"ScreenName\":\"").Append(Escape(a.Nickname))
                    .Append("\",\"AvatarUrl\":\"").Append(AvatarUrl(__host, a.Avatar)).Append("\",\"UserLevel\":1,\"ProfileOpenYN\":1,\"Position\":").Append(a.Online ? 1 : 0).Append(",\"GameType\":0,\"CheeringYN\":")
                    .Append(presented ? 0 : 1).Append(",\"SendLeftTime\":").Append(presented ? 86400 : 0).Append(",\"FriendInviteCheck\":").Append(friend ? 2 : requested ? 1 : 0).Append("}");
            }
            return sb.Append("]}").ToString();
        }

        // The address of an avatar's picture (a blank placeholder the web part serves): the code's, the
        // default one for none worn.
        internal static string AvatarUrl(GameServerHost __host, string __code)
        {
            return __host.WebUrl + "/cdn/avatar/" + Uri.EscapeDataString(__code.Length > 0 ? __code : "default") + ".png";
        }

        // A text as a JSON string holds it (a nickname may hold quotes or backslashes).
        internal static string Escape(string __text)
        {
            return __text.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
