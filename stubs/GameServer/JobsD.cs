// Stand-in answers of the game's servers for jobs J30-J34 (tickets, shop list and spending limit, free refill, gold refill, profile and rake-back, quests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace StubServer
{
    static class JobsD
    {
        // What each account holds here: when its next free gold is due; its quests' states (0 in progress,
        // 1 done, 2 rewarded) and progress by quest number, none done to start.
        class State
        {
            // When the next free gold may be taken.
            public DateTime NextGoldRefill = DateTime.MinValue;
            public readonly SortedDictionary<ushort, byte> Quests = new SortedDictionary<ushort, byte>();
            public readonly Dictionary<ushort, long> Progress = new Dictionary<ushort, long>();

            public State()
            {
                foreach (var quest in QuestTable)
                    Quests[quest.no] = 0;
            }
        }

        // The quest table: the daily quests 601-604 and their final 605 (every daily quest done), the monthly
        // 701-710 and their final 711, as the client reads them: the type, the game kind (DailyQuestDefine.
        // E_GameKind: 1 Hold'em, 3 Omaha, 205 the daily quests, 301/302 the finals), the table's blinds
        // (Param0/Param1, those of the table that the go button's recommended channel joins with a
        // starting account's chips) and the count to reach (Param2).
        static readonly (ushort no, string type, int kind, long sb, long bb, long count)[] QuestTable =
        {
            (601, "Play", 1, 500, 1000, 2), (602, "Raise", 1, 500, 1000, 1), (603, "Showdown", 1, 500, 1000, 1), (604, "Play", 3, 500, 1000, 1),
            (605, "QuestClear", 301, 0, 0, 1),
            (701, "Play", 1, 500, 1000, 20), (702, "Play", 3, 500, 1000, 20), (703, "Raise", 1, 500, 1000, 10), (704, "Raise", 3, 500, 1000, 10),
            (705, "Showdown", 1, 500, 1000, 10), (706, "Showdown", 3, 500, 1000, 10), (707, "Allin", 1, 500, 1000, 3), (708, "Allin", 3, 500, 1000, 3),
            (709, "Play", 1, 50, 100, 30), (710, "QuestClear", 205, 0, 0, 5),
            (711, "QuestClear", 302, 0, 0, 1),
        };
        // The finals: done once every other quest of their group (the hundreds) is; the quest list
        // (LMSC_QuestListRes' 14 quests) leaves them out, its flags telling whether they were rewarded.
        static readonly ushort[] Finals = { 605, 711 };

        // The free gold: how much, and how long until the next.
        const long FreeGold = 10000;
        static readonly TimeSpan FreeGoldWait = TimeSpan.FromHours(1);
        // The shop's products, the ids the init info's CashShop names: id, chips, price.
        static readonly string[][] Products = { new[] { "chips_1", "100000", "0.99" }, new[] { "chips_2", "500000", "4.99" } };
        // The review version's monthly spending limit.
        const long MonthlyCash = 500000;
        // By user number.
        static readonly Dictionary<int, State> States = new Dictionary<int, State>();

        static long QuestReward(ushort __no)
        {
            return (__no % 100) * 1000;
        }

        static State Of(int __userNo)
        {
            lock (States)
            {
                State state;
                if (!States.TryGetValue(__userNo, out state))
                    States[__userNo] = state = new State();
                return state;
            }
        }

        // An MS_TicketInfo: number, no expiry, count, not changeable, gold or not, register money and
        // a tenth of it as the fee, no name.
        static void WriteTicket(ArrayList __body, int __no, int __count, byte __gold, long __money)
        {
            __body.AddRange(BitConverter.GetBytes(__no));
            __body.AddRange(BitConverter.GetBytes(0u));
            __body.AddRange(BitConverter.GetBytes(__count));
            __body.Add((byte)0);
            __body.Add(__gold);
            __body.AddRange(BitConverter.GetBytes(__money));
            __body.AddRange(BitConverter.GetBytes(__money / 10));
            __body.Add((byte)0);
        }

        // An MS_Quest: status, number, progress.
        static void WriteQuest(ArrayList __body, State __state, ushort __no)
        {
            long progress;
            __state.Progress.TryGetValue(__no, out progress);
            __body.Add(__state.Quests[__no]);
            __body.AddRange(BitConverter.GetBytes(__no));
            __body.AddRange(BitConverter.GetBytes(progress));
        }

        // A seat's action at a table (JobsTable's Apply): a bet or raise, and one that left no chips, count
        // for the Raise and Allin quests of the table.
        internal static void Acted(Table __table, LobbySession __session, bool __raised, bool __allin)
        {
            if (__raised)
                Played(__table, __session, "Raise");
            if (__allin)
                Played(__table, __session, "Allin");
        }

        // The seats of a hand just settled (JobsTable's Settle): each counts for the Play quests of the table,
        // and one that showed its cards for the Showdown quests.
        internal static void Settled(Table __table, List<(LobbySession session, bool shown)> __seats)
        {
            foreach (var seat in __seats)
            {
                Played(__table, seat.session, "Play");
                if (seat.shown)
                    Played(__table, seat.session, "Showdown");
            }
        }

        // What a player did at a cash table (no gold room's, no tournament's) counts for the quests of that
        // type at the table's game and blinds, told at the table (MPSC_QuestUpdateInfo).
        static void Played(Table __table, LobbySession __session, string __type)
        {
            if (__session != null && __session.User != null && !__table.Gold && __table.HandOver == null)
                Count(__session, FPPacket.HPD_PLAY, FPPacket.MPSC_QUEST_UPDATE_INFO_TAG, q => q.type == __type && q.kind == (__table.Omaha ? 3 : 1) && q.sb == __table.SBlind && q.bb == __table.BBlind);
        }

        // Each quest in progress that __meets advances by one, done at its count; each change told to the
        // session (MS_Quest). A final is done once the rest of its group is.
        static void Count(LobbySession __session, int __hWord, int __lWord, Func<(ushort no, string type, int kind, long sb, long bb, long count), bool> __meets)
        {
            State state = Of(__session.User.UserNo);
            lock (state)
            {
                foreach (var q in QuestTable)
                {
                    if (!__meets(q) || state.Quests[q.no] != 0)
                        continue;
                    long progress;
                    state.Progress.TryGetValue(q.no, out progress);
                    state.Progress[q.no] = ++progress;
                    if (progress >= q.count)
                        state.Quests[q.no] = 1;
                    ArrayList body = new ArrayList();
                    WriteQuest(body, state, q.no);
                    __session.Send(__hWord, __lWord, body);
                }
                foreach (ushort final in Finals)
                {
                    if (state.Quests[final] == 0 && state.Quests.All(o => o.Key / 100 != final / 100 || o.Key == final || o.Value != 0))
                        state.Quests[final] = 1;
                }
            }
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            // LMCS_UserTicketListReq -> LMSC_UserTicketListRes4 (count, bSendAll, MS_TicketInfo...): the
            // account's tickets, each kind with the register money it pays (JobsTournament.TicketValue)
            // and a tenth of it as the fee, then its gold vouchers (bGold), each paying its number in gold.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMCS_USER_TICKET_LIST_REQ_TAG)] = (session, pk) =>
            {
                ArrayList body = new ArrayList();
                lock (session.User.Tickets)
                {
                    body.Add((byte)(session.User.Tickets.Count + session.User.Vouchers.Count));
                    body.Add((byte)1);
                    foreach (KeyValuePair<int, int> ticket in session.User.Tickets)
                        WriteTicket(body, ticket.Key, ticket.Value, 0, JobsTournament.TicketValue(ticket.Key));
                    foreach (KeyValuePair<int, int> voucher in session.User.Vouchers)
                        WriteTicket(body, voucher.Key, voucher.Value, 1, voucher.Key);
                }
                session.Send(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMSC_USER_TICKET_LIST_RES4_TAG, body);
            };

            // LMCS_FreeRefillSetReq -> LMSC_FreeRefillSetRes (error, money, remaining, daily): a refill
            // only below the refill amount, three a day.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_FREEREFILL_SET_REQ_TAG)] = (session, pk) =>
            {
                Account user = session.User;
                byte error = 0;
                lock (user)
                {
                    if (user.RefillsLeft == 0)
                        error = 2;
                    else if (user.Money >= Account.FreeRefillMoney)
                        error = 1;
                    else
                    {
                        user.RefillsLeft--;
                        user.Money += Account.FreeRefillMoney;
                    }
                }
                ArrayList body = new ArrayList();
                body.Add(error);
                body.AddRange(BitConverter.GetBytes(error == 0 ? Account.FreeRefillMoney : 0L));
                body.AddRange(BitConverter.GetBytes(user.RefillsLeft));
                body.AddRange(BitConverter.GetBytes(Account.DailyFreeRefills));
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_FREEREFILL_SET_RES_TAG, body);
            };

            // LMCS_GoldRefillTimeReq -> LMSC_GoldRefillTimeRes (nRemainingSeconds until the free gold).
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_GOLD_REFILL_TIME_REQ_TAG)] = (session, pk) =>
            {
                State state = Of(session.User.UserNo);
                int seconds;
                lock (state)
                    seconds = Math.Max(0, (int)Math.Ceiling((state.NextGoldRefill - DateTime.UtcNow).TotalSeconds));
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_GOLD_REFILL_TIME_RES_TAG, new ArrayList(BitConverter.GetBytes(seconds)));
            };

            // LMCS_GoldRefillReq -> LMSC_GoldRefillRes (n64TotalGold): the free gold once its wait is over;
            // before that the gold stays as it is.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_GOLD_REFILL_REQ_TAG)] = (session, pk) =>
            {
                Account user = session.User;
                State state = Of(user.UserNo);
                lock (state)
                {
                    if (state.NextGoldRefill <= DateTime.UtcNow)
                    {
                        user.Gold += FreeGold;
                        state.NextGoldRefill = DateTime.UtcNow + FreeGoldWait;
                    }
                }
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_GOLD_REFILL_RES_TAG, new ArrayList(BitConverter.GetBytes(user.Gold)));
            };

            // LMCS_GoldRakeBackReq -> LMSC_GoldRakeBackRes (ER_NO, n64RakeBackGold): the rake-back put
            // aside moves into the account's gold.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_GOLD_RAKEBACK_REQ_TAG)] = (session, pk) =>
            {
                Account user = session.User;
                long gold;
                lock (user)
                {
                    gold = user.GoldRakeBack;
                    user.Gold += gold;
                    user.GoldRakeBack = 0;
                }
                ArrayList body = new ArrayList();
                body.Add((byte)0);
                body.AddRange(BitConverter.GetBytes(gold));
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_GOLD_RAKEBACK_RES_TAG, body);
            };

            // LMCS_GoldUserProfileReq (nUserNo) -> LMSC_GoldUserProfileRes (24669, the code the client reads: the asked account's profile:
            // nickname, level 1, no rank or arena place, gold, rake-back put aside, no gold in play and no
            // gold play counted; then its number); a number of no account is not answered.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_GOLD_USER_PROFILE_REQ_TAG)] = (session, pk) =>
            {
                int no = BitConverter.ToInt32(pk, HS_PK_HEADER.header_length);
                Account user = session.Host.FindAccount(no);
                if (user == null)
                    return;
                ArrayList body = new ArrayList();
                JobsA.WriteText(body, user.Nickname, FPDefineMC.MD_MAX_NICKNAME);
                body.Add((byte)1);
                body.AddRange(new byte[2]);
                lock (user)
                {
                    body.AddRange(BitConverter.GetBytes(user.Gold));
                    body.AddRange(BitConverter.GetBytes(user.GoldRakeBack));
                }
                // n64InplayGold, the total, Hold'em and Omaha play, the gold tournaments' and the reserved 8.
                body.AddRange(new byte[8 + 37 * 3 + 20 + 20 + 8]);
                body.AddRange(BitConverter.GetBytes(no));
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_GOLD_USER_PROFILE_RES2_TAG, body);
            };

            // LMCS_QuestListReq -> LMSC_QuestListRes (error, daily and monthly final rewards taken, 14 MS_Quest: all but the finals).
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_QUEST2, FPPacket_LSMC.LMCS_QUEST_LIST_REQ_TAG)] = (session, pk) =>
            {
                State state = Of(session.User.UserNo);
                ArrayList body = new ArrayList();
                lock (state)
                {
                    body.Add((byte)0);
                    body.Add(state.Quests[605] == 2 ? (byte)1 : (byte)0);
                    body.Add(state.Quests[711] == 2 ? (byte)1 : (byte)0);
                    foreach (ushort no in state.Quests.Keys)
                    {
                        if (Array.IndexOf(Finals, no) < 0)
                            WriteQuest(body, state, no);
                    }
                }
                session.Send(FPPacket_LSMC.HPD_QUEST2, FPPacket_LSMC.LMSC_QUEST_LIST_RES_TAG, body);
            };

            // LMCS_QuestRewardReq (wQuestNo) -> LMSC_QuestRewardRes (error, status, quest): a done quest
            // becomes rewarded and its reward (the quest table's) is credited, and the account's chips
            // told (LMSC_AccountInfo3); a daily one counts for the monthly quest of the daily quests. Any
            // other is refused (error 1) with its status unchanged.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_QUEST2, FPPacket_LSMC.LMCS_QUEST_REWARD_REQ_TAG)] = (session, pk) =>
            {
                State state = Of(session.User.UserNo);
                ushort no = BitConverter.ToUInt16(pk, HS_PK_HEADER.header_length);
                byte error = 1;
                byte status = 0;
                lock (state)
                {
                    if (state.Quests.TryGetValue(no, out status) && status == 1)
                    {
                        error = 0;
                        state.Quests[no] = status = 2;
                        session.User.Money += QuestReward(no);
                    }
                }
                ArrayList body = new ArrayList();
                body.Add(error);
                body.Add(status);
                body.AddRange(BitConverter.GetBytes(no));
                session.Send(FPPacket_LSMC.HPD_QUEST2, FPPacket_LSMC.LMSC_QUEST_REWARD_RES_TAG, body);
                if (error != 0)
                    return;
                Table.SendAccount(session, session.User, FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMSC_ACCOUNT_INFO3_TAG);
                if (no / 100 == 6)
                    Count(session, FPPacket_LSMC.HPD_QUEST2, FPPacket_LSMC.LMSC_QUEST_UPDATE_INFO_TAG, q => q.type == "QuestClear" && q.kind == 205);
            };

            // The quest table (QuestVersion 4): QuestTable, reward 1000 chips a step of the quest's number.
            GameServerHost.WebAnswers["api_dailyquestinfo_get.asp"] = query =>
            {
                string version;
                if (!query.TryGetValue("QuestVersion", out version) || version != "4")
                    return "{\"ReturnCode\":11}";
                StringBuilder sb = new StringBuilder("{\"ReturnCode\":0,\"DailyQuestVersion\":4,\"DailyQuestList\":[");
                foreach (var q in QuestTable)
                {
                    sb.Append(q.no == 601 ? "" : ",").Append("{\"ID\":").Append(q.no).Append(",\"Kind\":\"Normal\",\"QuestType\":\"").Append(q.type)
                        .Append("\",\"GameKind\":").Append(q.kind).Append(",\"Param0\":").Append(q.sb).Append(",\"Param1\":").Append(q.bb).Append(",\"Param2\":")
                        .Append(q.count).Append(",\"Reward\":").Append(QuestReward(q.no)).Append(",\"AccountType\":0}");
                }
                return sb.Append("]}").ToString();
            };

            // The review version's spending limit (member/api_CashInfo_get.asp, USN): the month's limit, what
            // the account spent of it (nothing: the stand-in's shop completes no purchase) and what is left.
            GameServerHost.WebAnswers["api_cashinfo_get.asp"] = query =>
            {
                Account user = query.User("USN");
                if (user == null)
                    return "{\"ReturnCode\":11}";
                return "{\"ReturnCode\":0,\"UserId\":\"" + user.Id + "\",\"Cash\":" + MonthlyCash + ",\"UsedCash\":0,\"UsableCash\":" + MonthlyCash + ",\"Token\":\"\"}";
            };

            // The shop's chip products (ShopType 2, the normal shop); other shops have none here.
            GameServerHost.WebAnswers["api_gamechipshoplist_get_v4.asp"] = query =>
            {
                string type;
                if (!query.TryGetValue("ShopType", out type) || type != "2")
                    return "{\"ReturnCode\":11}";
                StringBuilder sb = new StringBuilder("{\"ReturnCode\":0,\"Cash\":[");
                for (int i = 0; i < Products.Length; i++)
                {
                    sb.Append(i == 0 ? "" : ",").Append("{\"MallCode\":\"").Append(Products[i][0]).Append("\",\"ItemType\":1,\"ItemCount\":").Append(Products[i][1])
                        .Append(",\"BaseValue\":").Append(Products[i][1]).Append(",\"TotalValue\":").Append(Products[i][1]).Append(",\"BonusPercent\":0,\"BasePrice\":")
                        .Append(Products[i][2]).Append(",\"ResultPrice\":").Append(Products[i][2]).Append(",\"Name\":\"").Append(Products[i][0])
                        .Append("\",\"Image\":\"\",\"TagType\":\"\",\"BuyYN\":1}");
                }
                return sb.Append("],\"Event\":[]}").ToString();
            };
        }
    }
}
