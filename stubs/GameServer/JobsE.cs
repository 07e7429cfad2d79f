// Stand-in answers of the game's lobby and web servers for jobs J38-J45 (safe box and loss limit, referral, push reward, league, arena, event game, banners).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace StubServer
{
    static class JobsE
    {
        // Each account's balance's sequence number (the login sent 1).
        static readonly Dictionary<Account, int> SeqNo = new Dictionary<Account, int>();
        // Referral codes registered and push reward codes claimed, by user number.
        static readonly HashSet<string> Referred = new HashSet<string>();
        static readonly HashSet<string> Claimed = new HashSet<string>();

        // Each account's day (UTC): whether its loss limit was set that day, the result in chips of its hands at
        // the cash tables, and its stack at the start of the hand dealt at each table.
        class LossDay
        {
            public readonly DateTime Day = DateTime.UtcNow.Date;
            public bool LimitSet;
            public long Result;
            public readonly Dictionary<Table, long> Dealt = new Dictionary<Table, long>();
        }
        static readonly Dictionary<Account, LossDay> Days = new Dictionary<Account, LossDay>();

        // The monthly arena: the turbo Holdem arena on table option 2001 (a channel of JobsB's table list).
        internal const byte ArenaSINo = FPDefine.MD_CLIENTTYPE_MONTHLY_TURBO_HO;
        internal const ushort ArenaOption = 2001;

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
            // limit set whole, kept until the day ends (todaySetLeftTime); a second change that day, like a
            // negative limit, is refused (11) with the limit kept and the time left.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_SAFEBOX_LOSSLIMIT_REQ_TAG)] = (session, pk) =>
            {
                int at = HS_PK_HEADER.header_length;
                long limit = BitConverter.ToInt64(pk, at + 1);
                Account user = session.User;
                byte error = 11;
                lock (Days)
                {
                    LossDay day = Today(user);
                    if (limit >= 0 && !day.LimitSet)
                    {
                        user.DailyLossLimit = limit;
                        day.LimitSet = true;
                        error = 0;
                    }
                }
                ArrayList body = new ArrayList();
                body.Add(error);
                body.Add(pk[at]);
                body.AddRange(BitConverter.GetBytes(user.DailyLossLimit));         // n64DailyLossLimit
                body.AddRange(BitConverter.GetBytes(RemainingLoss(user)));         // n64RemainLossLimit
                body.AddRange(BitConverter.GetBytes(LimitLockLeft(user)));         // todaySetLeftTime
                body.AddRange(BitConverter.GetBytes(0L));                           // reserved
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_SAFEBOX_LOSSLIMIT_RES_TAG, body);
            };

            // Referral (API_RecommenderReq): SetType 0 asks the time left to register (a day), SetType 1
            // registers AgentCode, an account's ID, once per user (ReturnCode 0, then 2); a code
            // that names no account is refused (1), as is an unknown user (14).
            GameServerHost.WebAnswers["api_member_recommend_set.asp"] = query =>
            {
                string usn, code, setType;
                query.TryGetValue("USN", out usn);
                query.TryGetValue("AgentCode", out code);
                query.TryGetValue("SetType", out setType);
                Account user = query.User("USN");
                int result = 0;
                if (setType == "1")
                {
                    Account agent = query.Host.FindAccount(code);
                    lock (Referred)
                        result = user == null ? 14 : agent == null ? 1 : Referred.Add(usn) ? 0 : 2;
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

            // LMCS_LeagueRankingInfoReq -> LMSC_LeagueRankingInfoRes: a week's season 1 running (status 1);
            // the user's grade, points and place among the accounts of that grade,
            // a prize to open (bPrizeOpenYN 0) while last season's is not taken.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LEAGUE_RANKING, FPPacket_LSMC.LMCS_LEAGUE_RANKING_INFO_REQ_TAG)] = (session, pk) =>
            {
                Account user = session.User;
                List<Account> group = LeagueGroup(session.Host, user);
                ArrayList body = new ArrayList();
                body.Add((byte)1);                                      // bRankingStatus
                body.Add((byte)1);                                      // bSeasonNo
                body.AddRange(BitConverter.GetBytes(Now - 86400));      // tStartDate
                body.AddRange(BitConverter.GetBytes(Now + 6 * 86400));  // tEndDate
                body.Add(user.LeagueGrade);                             // bRankGrade
                body.AddRange(BitConverter.GetBytes(group.IndexOf(user) + 1)); // nRankingNo
                body.AddRange(BitConverter.GetBytes(user.LeaguePoints));// n64WinPoint
                body.AddRange(new byte[8 + 8]);                         // prize, total prize
                body.Add((byte)(user.LeaguePrize > 0 ? 0 : 1));         // bPrizeOpenYN
                LeaguePreSeason(body, user);
                body.AddRange(BitConverter.GetBytes(group.Count));      // nGroupUserCount
                session.Send(FPPacket_LSMC.HPD_LEAGUE_RANKING, FPPacket_LSMC.LMSC_LEAGUE_RANKING_INFO_RES_TAG, body);
            };

            // The league list (api_RankingList_Get.asp, USN): the season in the server's time (UTC+9), the
            // user's grade, place and points, last season's prize, and the grade's accounts in order (with
            // their avatar's picture);
            // whole for an unknown user too (ReturnCode 12, no one listed), as the client reads the dates
            // either way.
            GameServerHost.WebAnswers["api_rankinglist_get.asp"] = query =>
            {
                Account user = query.User("USN") ?? new Account { Nickname = "", LeagueGrade = 0 };
                List<Account> group = LeagueGroup(query.Host, user);
                DateTime start = DateTime.UtcNow.AddDays(-1).AddHours(9);
                StringBuilder sb = new StringBuilder("{\"ReturnCode\":").Append(user.LeagueGrade == 0 ? 12 : 0).Append(",\"RankingStatus\":1,\"DateSeq\":1,\"StartDate\":\"").Append(start.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture))
                    .Append("\",\"EndDate\":\"").Append(start.AddDays(7).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)).Append("\",\"MyScreenName\":\"").Append(JobsF.Escape(user.Nickname))
                    .Append("\",\"RankGrade\":").Append(user.LeagueGrade).Append(",\"GroupIndex\":1,\"MyRanking\":").Append(group.IndexOf(user) + 1).Append(",\"MyWinPoint\":").Append(user.LeaguePoints)
                    .Append(",\"MyPrizeChips\":0,\"PreRankGrade\":").Append(user.LeagueGrade).Append(",\"PreGroupIndex\":1,\"PreRanking\":").Append(user.LeaguePrePlace).Append(",\"PreWinPoint\":").Append(user.LeaguePrePoints).Append(",\"PrePrize\":").Append(user.LeaguePrize)
                    .Append(",\"PrizeReceiveYN\":").Append(user.LeaguePrize > 0 ? 0 : 1).Append(",\"ListCount\":").Append(group.Count).Append(",\"RankingList\":[");
                for (int i = 0; i < group.Count; i++)
                    sb.Append(i == 0 ? "" : ",").Append("{\"ListRanking\":").Append(i + 1).Append(",\"ListScreenName\":\"").Append(JobsF.Escape(group[i].Nickname))
                        .Append("\",\"ListPicture\":\"").Append(JobsF.AvatarUrl(query.Host, group[i].Avatar)).Append("\",\"ListWinPoint\":").Append(group[i].LeaguePoints).Append(",\"ListPrize\":0}");
                return sb.Append("]}").ToString();
            };

            // LMCS_LeagueRankingRewardReq -> LMSC_LeagueRankingRewardRes: last season's prize goes to the
            // chips, once (bResult 0; 11 when there is none).
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LEAGUE_RANKING, FPPacket_LSMC.LMCS_LEAGUE_RANKING_REWARD_REQ_TAG)] = (session, pk) =>
            {
                Account user = session.User;
                ArrayList body = new ArrayList();
                long prize;
                lock (user)
                {
                    body.Add((byte)(user.LeaguePrize > 0 ? 0 : 11));
                    LeaguePreSeason(body, user);
                    prize = user.LeaguePrize;
                    user.Money += user.LeaguePrize;
                    user.LeaguePrize = 0;
                }
                session.Send(FPPacket_LSMC.HPD_LEAGUE_RANKING, FPPacket_LSMC.LMSC_LEAGUE_RANKING_REWARD_RES_TAG, body);
                // The client asks for nothing after the prize: the lobby sends the account.
                if (prize > 0)
                    Table.SendAccount(session, user, FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMSC_ACCOUNT_INFO3_TAG);
            };

            // LMCS_MonthlyArenaInfoReq -> LMSC_MonthlyArenaInfoRes: the arena running since an hour, until
            // the day ends; a pool of 3,000,000 a day.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_MONTHLY_ARENA, FPPacket_LSMC.LMCS_MONTHLY_ARENA_INFO_REQ_TAG)] = (session, pk) =>
            {
                long pool = 3000000;
                ArrayList body = new ArrayList();
                body.Add(ArenaSINo);
                body.AddRange(BitConverter.GetBytes(ArenaOption));
                body.AddRange(BitConverter.GetBytes(0u));                                   // dwStartRemainTime
                body.AddRange(BitConverter.GetBytes((uint)(86400 - Now % 86400)));          // dwEndRemainTime
                body.AddRange(BitConverter.GetBytes((ushort)60));                           // wRunningMinutes
                body.AddRange(BitConverter.GetBytes(0));                                    // nPlayerCount
                body.AddRange(BitConverter.GetBytes(pool));                                 // n64DailyTotalPrize
                foreach (long share in new long[] { 30, 20, 10, 5, 2, 1 })
                    body.AddRange(BitConverter.GetBytes(pool * share));                     // monthly prizes by rank band
                session.Send(FPPacket_LSMC.HPD_MONTHLY_ARENA, FPPacket_LSMC.LMSC_MONTHLY_ARENA_INFO_RES_TAG, body);
            };

            // LMCS_MonthlyArenaUserInfoReq -> LMSC_MonthlyArenaUserInfoRes: the month's points and place
            // (as the ranking list counts them), today's the same, no earlier ranks, prizes or reached steps.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_MONTHLY_ARENA, FPPacket_LSMC.LMCS_MONTHLY_ARENA_USERINFO_REQ_TAG)] = (session, pk) =>
            {
                List<Account> ranked = ArenaRanking(session.Host);
                int place = ranked.IndexOf(session.User) + 1;
                long points = place > 0 ? session.User.ArenaPoints : 0;
                ArrayList body = new ArrayList();
                body.AddRange(BitConverter.GetBytes(points));
                body.AddRange(BitConverter.GetBytes(place));
                body.AddRange(BitConverter.GetBytes(points));
                body.AddRange(BitConverter.GetBytes(place));
                body.AddRange(new byte[4 + 8 + 1 + 4 + 8 + 1 + 5]);
                session.Send(FPPacket_LSMC.HPD_MONTHLY_ARENA, FPPacket_LSMC.LMSC_MONTHLY_ARENA_USERINFO_RES_TAG, body);
            };

            // LMCS_MonthlyArenaRankingListReq (nReqMonth: 0 this month, n months before) ->
            // LMSC_MonthlyArenaRankingListRes, all at once: this month's accounts with arena points, more
            // points first, and the user's place (0 without points); the months before hold no ranking.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_MONTHLY_ARENA, FPPacket_LSMC.LMCS_MONTHLY_ARENA_RANKING_LIST_REQ_TAG)] = (session, pk) =>
            {
                List<Account> ranked = BitConverter.ToInt32(pk, HS_PK_HEADER.header_length) == 0 ? ArenaRanking(session.Host) : new List<Account>();
                ArrayList body = new ArrayList();
                body.AddRange(BitConverter.GetBytes((ushort)ranked.Count));
                body.Add((byte)1);                                                          // bSendAll
                body.AddRange(BitConverter.GetBytes(ranked.IndexOf(session.User) + 1));
                body.AddRange(BitConverter.GetBytes(ranked.Contains(session.User) ? session.User.ArenaPoints : 0L));
                for (int i = 0; i < ranked.Count; i++)
                {
                    body.AddRange(BitConverter.GetBytes(i + 1));
                    body.AddRange(BitConverter.GetBytes(ranked[i].UserNo));
                    JobsA.WriteText(body, ranked[i].Nickname, 33);
                    body.AddRange(BitConverter.GetBytes(ranked[i].ArenaPoints));
                }
                session.Send(FPPacket_LSMC.HPD_MONTHLY_ARENA, FPPacket_LSMC.LMSC_MONTHLY_ARENA_RANKING_LIST_RES_TAG, body);
            };

            // LMCS_EventGameNoticeReq -> LMSC_EventGameNoticeRes: a Royal Hold'em event (type 1) running
            // (status 1) until the day ends; the prize of the account's place in its last ranking opened
            // (bPrizeOpenYN 1) and paid to the chips as it is told, once, the account then sent anew.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMCS_EVENT_GAME_INFO_REQ_TAG)] = (session, pk) =>
            {
                Account user = session.User;
                long prize;
                lock (user)
                {
                    prize = user.EventPrize;
                    user.Money += prize;
                    user.EventPrize = 0;
                }
                ArrayList body = new ArrayList();
                body.Add((byte)1);                                                      // bGameStatus
                body.Add((byte)1);                                                      // bGameType
                body.AddRange(BitConverter.GetBytes((int)(Now - Now % 86400 + 86400))); // nGameEndTime
                HS_PK_HEADER.WriteASCIIArray(body, "event/royal.png", 101);
                HS_PK_HEADER.WriteASCIIArray(body, "Royal Holdem", 41);
                body.AddRange(BitConverter.GetBytes(5000000L));                         // n64TotalRankingPrizeChips
                body.AddRange(BitConverter.GetBytes(3600));                             // nRankingResetTime
                body.Add((byte)(prize > 0 ? 1 : 0));                                    // bPrizeOpenYN
                body.Add((byte)1);                                                      // bPrizeGameType
                body.AddRange(BitConverter.GetBytes(prize > 0 ? user.EventPlace : 0));  // nPrizeRankingNo
                body.AddRange(BitConverter.GetBytes(prize));                            // n64PrizeChips
                session.Send(FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMSC_EVENT_GAME_INFO_RES_TAG, body);
                if (prize > 0)
                    Table.SendAccount(session, user, FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMSC_ACCOUNT_INFO3_TAG);
            };

            // Promotion banners of a position (ProcessLobby.ApiOpeningPopup asks Position=1): two opening
            // banners, the shop's (type 7, SHOP_NORMAL) and a web link's (type 1), their images on this web
            // server named by the asked language; the web link's page there too.
            GameServerHost.WebAnswers["api_mobilepromotionbanner_get.asp"] = query =>
            {
                string position, lang;
                query.TryGetValue("Position", out position);
                query.TryGetValue("Lang", out lang);
                if (position != "1")
                    return "{\"Result\":0,\"TotalCount\":0,\"Banner\":[]}";
                string banners = query.Host.WebUrl + "/banner/";
                return "{\"Result\":0,\"TotalCount\":2,\"Banner\":["
                    + "{\"BannerSeq\":7,\"BannerImage\":\"" + banners + lang + "/shop.png\",\"BannerType\":7,\"BannerContent\":\"shop\",\"SortNum\":1},"
                    + "{\"BannerSeq\":8,\"BannerImage\":\"" + banners + lang + "/event.png\",\"BannerType\":1,\"BannerContent\":\"" + banners + "event.htm\",\"SortNum\":5}]}";
            };
        }

        // What the account may still lose today: its loss limit less the day's losses at the cash tables (none
        // below 0); without a limit (0), its chips.
        internal static long RemainingLoss(Account __user)
        {
            if (__user.DailyLossLimit == 0)
                return __user.Money;
            lock (Days)
                return Math.Max(0, __user.DailyLossLimit + Math.Min(0, Today(__user).Result));
        }

        // The seconds until the day ends when the loss limit was set today (it holds until then), else 0.
        internal static uint LimitLockLeft(Account __user)
        {
            lock (Days)
                return Today(__user).LimitSet ? (uint)(86400 - Now % 86400) : 0;
        }

        // A hand dealt at a cash table (JobsTable's StartHand; no gold room's, no tournament's): each player's
        // stack at its start.
        internal static void Dealt(Table __table, IEnumerable<(Account user, long chips)> __seats)
        {
            if (__table.Gold || __table.HandOver != null)
                return;
            lock (Days)
                foreach (var seat in __seats)
                    Today(seat.user).Dealt[__table] = seat.chips;
        }

        // That hand settled (JobsTable's Settle): each player's stack now less its stack at the start goes to the
        // day's result.
        internal static void Settled(Table __table, IEnumerable<(Account user, long chips)> __seats)
        {
            lock (Days)
                foreach (var seat in __seats)
                {
                    LossDay day = Today(seat.user);
                    long dealt;
                    if (day.Dealt.TryGetValue(__table, out dealt) && day.Dealt.Remove(__table))
                        day.Result += seat.chips - dealt;
                }
        }

        // The account's day (UTC), a new one once the day has turned; under lock (Days).
        static LossDay Today(Account __user)
        {
            LossDay day;
            if (!Days.TryGetValue(__user, out day) || day.Day != DateTime.UtcNow.Date)
                Days[__user] = day = new LossDay();
            return day;
        }

        // This month's arena ranking: the accounts with arena points, more points first.
        static List<Account> ArenaRanking(GameServerHost __host)
        {
            List<Account> ranked = new List<Account>();
            foreach (Account a in __host.Accounts)
                if (a.ArenaPoints > 0)
                    ranked.Add(a);
            ranked.Sort((a, b) => b.ArenaPoints.CompareTo(a.ArenaPoints));
            return ranked;
        }

        // The accounts of the user's league grade, more points first.
        static List<Account> LeagueGroup(GameServerHost __host, Account __user)
        {
            List<Account> group = new List<Account>();
            foreach (Account a in __host.Accounts)
                if (a.LeagueGrade == __user.LeagueGrade)
                    group.Add(a);
            group.Sort((a, b) => b.LeaguePoints.CompareTo(a.LeaguePoints));
            return group;
        }

        // Last season's grade (the grade kept), place, points and prize, as the account holds them.
        static void LeaguePreSeason(ArrayList __body, Account __user)
        {
            __body.Add(__user.LeagueGrade);
            __body.AddRange(BitConverter.GetBytes(__user.LeaguePrePlace));
            __body.AddRange(BitConverter.GetBytes(__user.LeaguePrePoints));
            __body.AddRange(BitConverter.GetBytes(__user.LeaguePrize));
        }

        internal static int NextSeqNo(Account __user)
        {
            int seq;
            lock (SeqNo)
                SeqNo[__user] = seq = (SeqNo.TryGetValue(__user, out seq) ? seq : 1) + 1;
            return seq;
        }
    }
}
