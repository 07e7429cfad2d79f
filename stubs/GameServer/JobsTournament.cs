// Stand-in for the game's tournament server (J27-J30): the Sit & Go games and tournaments it runs, who
// registered, the account's tickets spent on them, and the tournament's table on the game server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace StubServer
{
    static class JobsTournament
    {
        // A ticket's number is its kind: the kind every account starts with pays a register money of
        // 10000 (the 5-seat Sit & Go's and the scheduled tournament's buy-in); the OFC tournament's
        // kind (20000) and the kinds the ticket making gives (30000 and up) are numbered by their
        // value. The fee is a tenth of it.
        internal const long TicketMoney = 10000;
        static readonly long[] MakingValues = { 50, 100, 500, 1000, 3000, 5000, 10000, 15000, 30 };

        internal static long TicketValue(int __no)
        {
            return __no >= OfcTournament.Buyin ? __no : TicketMoney;
        }

        // How many tickets of this value the account holds.
        internal static int TicketCount(Account __user, long __value)
        {
            lock (__user.Tickets)
                return __user.Tickets.Where(k => TicketValue(k.Key) == __value).Sum(k => k.Value);
        }

        /// <summary>A Sit & Go game or a scheduled tournament: its option, seats, entry and players.</summary>
        internal class Tournament
        {
            public int No;
            // When a scheduled tournament starts (its registration closes then).
            public DateTimeOffset StartsAt = DateTimeOffset.MaxValue;
            public ushort OptionNo;
            public int Seats;
            public long Money;
            public bool Finished;
            public readonly DateTime Opened = DateTime.UtcNow;
            // Rebuys each player may make (the tournament info's bRebuyCount), and those made.
            public int Rebuys;
            public readonly Dictionary<Account, int> Rebought = new Dictionary<Account, int>();
            // Whether a rebuy may be doubled; the rebuy period (the hands from the start in which
            // the rebuys are offered, 0 for all); the add-on offered at its end (money, chips; 0 for
            // none) and who took it; the re-entries each player out of the game may make, those
            // made, and the players out who may still re-enter.
            public bool Double;
            public int RebuyHands;
            public int Hands;
            public long AddOnMoney;
            public long AddOnChips;
            public readonly HashSet<Account> AddedOn = new HashSet<Account>();
            public int ReEntries;
            public readonly Dictionary<Account, int> ReEntered = new Dictionary<Account, int>();
            public readonly HashSet<Account> Out = new HashSet<Account>();
            // A Sit & Go's clock that seats its house players (HouseEvery), and the clock that ends
            // the stage of a rebuy offer left unanswered.
            public System.Threading.Timer Seating;
            public System.Threading.Timer RebuyClock;
            // Each player's connection to the table (its seat's).
            public readonly Dictionary<Account, LobbySession> Connections = new Dictionary<Account, LobbySession>();
            public readonly List<Account> Players = new List<Account>();
            // What each registered account paid: chips, and the ticket spent (its number, 0 for none).
            public readonly Dictionary<Account, (long money, int ticketNo)> Paid = new Dictionary<Account, (long, int)>();

            // The add-on is open to a player from the rebuy period's end until taken.
            public bool AddOnOpen(Account __user) => AddOnMoney > 0 && Hands >= RebuyHands && !AddedOn.Contains(__user);
        }

        static readonly Dictionary<int, Tournament> Tournaments = new Dictionary<int, Tournament>();

        // Play: the starting chips and the one blind level (small blind), short so that a game is
        // over in a few hands; the prize pool (seats x register money) split by rank, in percent
        // as UI_SitAndGo shows it (3 seats: all to the winner, 5: 70/30, 9: 50/30/20).
        internal const long StartChips = 1000;
        const long SmallBlind = 500;
        const ushort LevelSeconds = 60;
        // The seconds a rebuy offer waits for the player's choice.
        const byte RebuyWait = 30;
        // A Sit & Go's table fills as its house players sit down, one every three seconds.
        static readonly TimeSpan HouseEvery = TimeSpan.FromSeconds(3);
        static readonly Dictionary<int, int[]> Splits = new Dictionary<int, int[]> { { 3, new[] { 100 } }, { 5, new[] { 70, 30 } }, { 9, new[] { 50, 30, 20 } } };

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            // MPCS_LobbyInfoReq (36/162) at a tournament's table -> MPSC_LobbyInfoRes (36/163): the
            // buy-ins (every seat), no rebuys or add-ons, the next level (the one level's blinds
            // stay), one table left.
            GameServerHost.LobbyAnswers[(FPPacket_T.HPD_MOBILE_T, FPPacket_T.MPCS_LOBBYINFO_REQ_TAG)] = (session, pk) =>
            {
                Tournament t = Of(session);
                if (t == null)
                    return;
                ArrayList body = new ArrayList();
                body.AddRange(BitConverter.GetBytes((ushort)t.Seats));
                body.AddRange(new byte[2 + 2]);
                body.Add((byte)1);
                body.AddRange(BitConverter.GetBytes(SmallBlind));
                body.AddRange(BitConverter.GetBytes(SmallBlind * 2));
                body.AddRange(BitConverter.GetBytes(0L));
                body.AddRange(BitConverter.GetBytes((ushort)1));
                session.Send(FPPacket_T.HPD_MOBILE_T, FPPacket_T.MPSC_LOBBYINFO_RES_TAG, body);
            };

            // MPCS_MoreChipsReq (35/132: bButton, bMethod) from the rebuy or add-on popup's OK: a rebuy
            // (0x01) or a double one (0x02) buys the starting chips once or twice for the register
            // money each, an add-on (0x04, once, after the rebuy period) its chips for its money; a
            // ticket of the register money (0x08) pays one register money of it. The seat gets the
            // chips (MPSC_MoreChipsResult, 35/133: bErrorCode, bButton, cSeat, n64Chips the seat's
            // chips, bMethod), the account is told to the lobby connection and, as the rebuy popup
            // answers the stage end for the client, the next hand is dealt. With none left, out of its
            // time or short of chips, error 1 (to the player's seat, its chips as they were) and nothing changes.
            GameServerHost.LobbyAnswers[(FPPacket_T.HPD_PLAY_T, FPPacket_T.MPCS_MORECHIPS_REQ_TAG)] = (session, pk) =>
            {
                Table table = Table.Of(session);
                Tournament t = Of(session);
                if (t == null)
                    return;
                byte button = pk[HS_PK_HEADER.header_length];
                bool addOn = (button & 0x04) != 0;
                int count = !addOn && (button & 0x02) != 0 && t.Double ? 2 : 1;
                Account user = session.User;
                long cost = addOn ? t.AddOnMoney : t.Money * count;
                byte error = 1;
                lock (user)
                {
                    int made = t.Rebought.TryGetValue(user, out int n) ? n : 0;
                    bool open = addOn ? t.AddOnOpen(user) : made < t.Rebuys;
                    if (open && ((button & 0x08) == 0 || SpendTicket(user, t.Money) != 0))
                    {
                        if ((button & 0x08) != 0)
                            cost = Math.Max(0, cost - t.Money);
                        if (user.Money >= cost)
                        {
                            user.Money -= cost;
                            if (addOn)
                                t.AddedOn.Add(user);
                            else
                                t.Rebought[user] = made + 1;
                            error = 0;
                        }
                    }
                }
                if (error == 0)
                    Table.TellLobby(user);
                (sbyte seat, long chips) stack = table.AddChips(session, error != 0 ? 0 : addOn ? t.AddOnChips : StartChips * count);
                ArrayList body = new ArrayList();
                body.Add(error);
                body.Add(button);
                body.Add(unchecked((byte)stack.seat));
                body.AddRange(BitConverter.GetBytes(stack.chips));
                body.Add(pk[HS_PK_HEADER.header_length + 1]);
                session.Send(FPPacket_T.HPD_PLAY_T, FPPacket_T.MPSC_MORECHIPS_RESULT_TAG, body);
                if (error == 0 && !addOn)
                    table.OnStageEnd(session);
            };

            // LMCS_MEnableRegTourReq (nTicketNo) -> LMSC_M_EnabelRegTourRes (nTicketNo, wTournamentCnt,
            // bSendAll, MS_M_EnableRegTourInfo...): the tournaments whose buy-in that ticket pays (the
            // scheduled one, or the OFC one: its start a few seconds after a registration until one
            // sets it, the prize in thousands), registering until they start.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_MOBILE, FPPacket_LSMC.LMCS_M_ENABLE_REG_TOUR_REQ_TAG)] = (session, pk) =>
            {
                int no = BitConverter.ToInt32(pk, HS_PK_HEADER.header_length);
                ArrayList body = new ArrayList();
                body.AddRange(BitConverter.GetBytes(no));
                Tournament t = TicketValue(no) == JobsC.Buyin ? JobsC.Scheduled : TicketValue(no) == OfcTournament.Buyin ? OfcTournament.Game : null;
                body.AddRange(BitConverter.GetBytes((ushort)(t != null ? 1 : 0)));
                body.Add((byte)1);
                if (t != null)
                    lock (t)
                    {
                        DateTimeOffset start = t.StartsAt != DateTimeOffset.MaxValue ? t.StartsAt : DateTimeOffset.UtcNow + OfcTournament.StartDelay;
                        body.AddRange(BitConverter.GetBytes(t.No));
                        body.AddRange(BitConverter.GetBytes((uint)start.ToUnixTimeSeconds()));
                        body.AddRange(BitConverter.GetBytes((uint)start.ToUnixTimeSeconds()));
                        body.AddRange(BitConverter.GetBytes(t == JobsC.Scheduled ? 0L : OfcTournament.Prize / 1000));
                        body.Add((byte)0);
                        body.AddRange(BitConverter.GetBytes((ushort)t.Players.Count));
                        body.Add((byte)(DateTimeOffset.UtcNow >= t.StartsAt ? FPDefineMC.MD_CTS_PLAY : FPDefineMC.MD_CTS_REGISTRATION));
                        body.Add((byte)(t.Players.Contains(session.User) ? 1 : 0));
                    }
                session.Send(FPPacket_LSMC.HPD_MOBILE, FPPacket_LSMC.LMSC_M_ENABLE_REG_TOUR_RES_TAG, body);
            };

            // LMCS_TicketMakingListReq2 -> LMSC_TicketMakingListRes2 (bErrorCode, then the account's
            // tickets of each value the making knows: 50, 100, 500, 1000, 3000, 5000, 10000, 15000 and
            // 30 thousand).
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_TICKET_MAKING_LIST_REQ2_TAG)] = (session, pk) =>
            {
                ArrayList body = new ArrayList();
                body.Add((byte)0);
                foreach (long value in MakingValues)
                    body.AddRange(BitConverter.GetBytes(TicketCount(session.User, value * 1000)));
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_TICKET_MAKING_LIST_RES2_TAG, body);
            };

            // LMCS_TicketMakingReq2 (bMixType, nMixValue, nSourceValue) -> LMSC_TicketMakingRes
            // (bErrorCode, bResultType, nResultTicketValue): as many source tickets as the made value
            // holds of them (two for the 30 thousand ones, as the making list asks) become one ticket
            // of the made value; short of them, ER_NOT_ENOUGH_TICKET (12). Both mix types succeed. A
            // making changes both lists that the client shows only as sent: the making list and the
            // account's tickets follow.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_TICKET_MAKING_REQ_TAG2)] = (session, pk) =>
            {
                int at = HS_PK_HEADER.header_length;
                int made = BitConverter.ToInt32(pk, at + 1);
                int source = BitConverter.ToInt32(pk, at + 5);
                int need = source == 30000 ? 2 : source > 0 ? made / source : 0;
                Account user = session.User;
                byte error = (byte)LMSC_TicketMakingRes.ErrorCode.ER_NOT_ENOUGH_TICKET;
                lock (user.Tickets)
                {
                    if (need > 0 && source >= 30000 && made >= 30000 && TicketCount(user, source) >= need)
                    {
                        user.Tickets[source] -= need;
                        if (user.Tickets[source] == 0)
                            user.Tickets.Remove(source);
                        user.Tickets[made] = (user.Tickets.TryGetValue(made, out int n) ? n : 0) + 1;
                        error = (byte)LMSC_TicketMakingRes.ErrorCode.ER_NO;
                    }
                }
                ArrayList body = new ArrayList();
                body.Add(error);
                body.Add((byte)(error == 0 ? LMSC_TicketMakingRes.ResultType.RESULT_TYPE_NORMAL_SUCCESS : LMSC_TicketMakingRes.ResultType.RESULT_TYPE_FAILED));
                body.AddRange(BitConverter.GetBytes(error == 0 ? made : 0));
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_TICKET_MAKING_RES_TAG, body);
                if (error == 0)
                {
                    GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_TICKET_MAKING_LIST_REQ2_TAG)](session, pk);
                    GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMCS_USER_TICKET_LIST_REQ_TAG)](session, pk);
                }
            };
        }

        /// <summary>A new Sit & Go game of an option, with its first player registered.</summary>
        internal static Tournament Open(int __no, ushort __optionNo, int __seats, long __money, Account __user)
        {
            Tournament t = new Tournament { No = __no, OptionNo = __optionNo, Seats = __seats, Money = __money };
            t.Players.Add(__user);
            __user.Registrations.Add(__no);
            lock (Tournaments)
                Tournaments[__no] = t;
            return t;
        }

        /// <summary>The scheduled tournament or the Sit & Go game of this number (a tournament's table is numbered as it), if any.</summary>
        internal static Tournament Find(int __no)
        {
            if (__no == JobsC.Scheduled.No)
                return JobsC.Scheduled;
            lock (Tournaments)
            {
                Tournament t;
                return Tournaments.TryGetValue(__no, out t) ? t : null;
            }
        }

        /// <summary>The tournament of the table this connection sits at, if it is one.</summary>
        internal static Tournament Of(LobbySession __session)
        {
            Table table = Table.Of(__session);
            return table == null ? null : Find(table.No);
        }

        /// <summary>The Sit & Go game this account is registered for and that is not over, if any.</summary>
        internal static Tournament SitAndGoOf(Account __user)
        {
            if (__user == null)
                return null;
            lock (Tournaments)
                return Tournaments.Values.FirstOrDefault(t => t.OptionNo != 0 && !t.Finished && t.Players.Contains(__user));
        }

        /// <summary>
        /// After the game connection's yes (MPCS_T_ConnectReq): the player's seat at the tournament's
        /// table (its former connection closed first: a seat kept with its chips is its again), then the
        /// tournament option (0x3065/0x201: running, seconds to the next level (a Sit & Go's: its
        /// option number), one level, the rebuy's and the add-on's money and chips, the re-entries
        /// made), the level (35/116) and the standing (36/161); a Sit & Go's house players then sit
        /// down one by one; the first hand starts when the table is full.
        /// </summary>
        internal static void Sit(LobbySession __session, Tournament __t)
        {
            Table table = Table.Tournament(__session.Host, __t.No, __t.Seats, __t.OptionNo != 0 ? 0 : __t.Seats - 1, StartChips, SmallBlind);
            Account user = __session.User;
            LobbySession former;
            lock (__t)
            {
                __t.Connections.TryGetValue(user, out former);
                __t.Connections[user] = __session;
            }
            if (former != null && former != __session)
                try
                {
                    table.OnClose(former);
                }
                catch (Exception e) when (e is ObjectDisposedException || e is System.IO.IOException)
                {
                    // The former connection is closed: only its close info is lost.
                }
            table.HandOver = tb => Next(__session, __t, tb);
            // A player out of chips with a rebuy left in the rebuy period: the rebuy popup
            // (MPSC_MoreChipsInfo, 35/131: cSeat, bMode 0, bButton 1 a rebuy (| 2 may be doubled),
            // bWaitTime). Shown 2 s after the offer, the popup answers the stage end itself a second
            // after its wait has run out; one that its own money check closed answers nothing, so
            // the stage ends (unless it has already) a little after that.
            table.Busted = (tb, session, seat) =>
            {
                if ((__t.Rebought.TryGetValue(session.User, out int n) ? n : 0) < __t.Rebuys && (__t.RebuyHands == 0 || __t.Hands < __t.RebuyHands))
                {
                    session.Send(FPPacket_T.HPD_PLAY_T, FPPacket_T.MPSC_MORECHIPS_INFO_TAG,
                        new ArrayList { (byte)seat, (byte)0, (byte)(__t.Double ? 3 : 1), RebuyWait });
                    uint stage = tb.StageNo;
                    __t.RebuyClock?.Dispose();
                    __t.RebuyClock = new System.Threading.Timer(o =>
                    {
                        try
                        {
                            tb.EndStage(stage);
                        }
                        catch (Exception e) when (e is ObjectDisposedException || e is System.IO.IOException)
                        {
                            // The player's connection closed meanwhile.
                        }
                    }, null, TimeSpan.FromSeconds(RebuyWait + 5), System.Threading.Timeout.InfiniteTimeSpan);
                }
            };
            // A double buy-in (two buy-ins paid, a ticket's counted) starts with twice the chips.
            (long money, int ticketNo) paid;
            lock (__t)
                __t.Paid.TryGetValue(user, out paid);
            table.Enter(__session, paid.money + (paid.ticketNo != 0 ? __t.Money : 0) >= 2 * __t.Money ? 2 * StartChips : StartChips, () =>
            {
                // A Sit & Go's option gives its option number in the level's time (HoldemGame keeps it
                // for the result's "again") and its register money (in thousands) as the rebuy money.
                ArrayList option = new ArrayList();
                option.Add((byte)0);
                option.AddRange(BitConverter.GetBytes((uint)(__t.OptionNo != 0 ? __t.OptionNo : LevelSeconds)));
                option.Add((byte)1);
                option.AddRange(BitConverter.GetBytes((uint)(__t.Money / 1000)));
                option.AddRange(BitConverter.GetBytes((uint)(__t.Rebuys > 0 ? StartChips : 0)));   // lRebuyChips
                option.AddRange(BitConverter.GetBytes((uint)(__t.AddOnMoney / 1000)));
                option.AddRange(BitConverter.GetBytes((uint)__t.AddOnChips));
                option.Add((byte)(__t.ReEntered.TryGetValue(user, out int reEntries) ? reEntries : 0));
                option.AddRange(new byte[5]);
                __session.Send(FPPacketHO_T.HPD_THO, FPPacketHO_T.MPSC_HO_TOURNAMENT_OPTION_TAG, option);
                ArrayList level = new ArrayList();
                level.Add((byte)1);
                level.AddRange(BitConverter.GetBytes(0L));
                level.AddRange(BitConverter.GetBytes(SmallBlind));
                level.AddRange(BitConverter.GetBytes(SmallBlind * 2));
                level.AddRange(BitConverter.GetBytes(LevelSeconds));
                __session.Send(FPPacket_T.HPD_PLAY_T, FPPacket_T.MPSC_LEVEL_INFO_TAG, level);
                SendSemiInfo(__session, __t, table.Stacks(__session));
                JobsBreak.Back(__session, __t, table);
                // Seated again after the rebuy period with the add-on not taken: the add-on offered anew, as at that period's end (Next).
                lock (user)
                    if (__t.RebuyHands > 0 && __t.AddOnOpen(user))
                        OfferAddOn(__session);
            });
            // A Sit & Go's house players come one at a time, until the table is full.
            if (__t.OptionNo != 0)
                lock (__t)
                    __t.Seating ??= new System.Threading.Timer(o =>
                    {
                        try
                        {
                            if (!table.SeatHouse())
                                __t.Seating.Dispose();
                        }
                        catch (Exception e) when (e is ObjectDisposedException || e is System.IO.IOException)
                        {
                            // The player's connection closed while its first hand was dealt.
                        }
                    }, null, HouseEvery, HouseEvery);
        }

        // The add-on offer (35/131).
        static void OfferAddOn(LobbySession __session)
        {
            __session.Send(FPPacket_T.HPD_PLAY_T, FPPacket_T.MPSC_MORECHIPS_INFO_TAG, new ArrayList { unchecked((byte)-1), (byte)1, (byte)0x04, (byte)0 });
        }

        // MPSC_SemiInfo (36/161): players left, entrants (every seat), the player's rank by chips, no break.
        static void SendSemiInfo(LobbySession __session, Tournament __t, List<(bool mine, long chips)> __stacks)
        {
            long mine = __stacks.Where(x => x.mine).Select(x => x.chips).FirstOrDefault();
            ArrayList body = new ArrayList();
            body.AddRange(BitConverter.GetBytes((ushort)__stacks.Count));
            body.AddRange(BitConverter.GetBytes((ushort)__t.Seats));
            body.AddRange(BitConverter.GetBytes((ushort)(1 + __stacks.Count(x => !x.mine && x.chips > mine))));
            body.AddRange(BitConverter.GetBytes(0u));
            __session.Send(FPPacket_T.HPD_MOBILE_T, FPPacket_T.MPSC_SEMI_INFO_TAG, body);
        }

        // After a hand: play goes on while the player and another seat have chips, the player
        // offered the add-on (35/131: my seat -1, bMode 1, bButton 4, no wait) when the hand ends the
        // rebuy period; otherwise the player's rank (1 when alone with chips, else one behind those
        // left), the prize of that rank paid to the account (and told to its lobby connection) with
        // MPSC_PrizeInfo3 (35/118), its seat out of play (Table.Over), and the game is over for the
        // account, unless a re-entry is left for it: the result offers it and the game goes on at the table.
        static bool Next(LobbySession __session, Tournament __t, Table __table)
        {
            lock (__t)
                __t.Hands++;
            List<(bool mine, long chips)> stacks = __table.Stacks(__session);
            bool inPlay = stacks.Exists(x => x.mine);
            if (inPlay && stacks.Count > 1)
            {
                SendSemiInfo(__session, __t, stacks);
                if (__t.Hands == __t.RebuyHands && __t.AddOnMoney > 0)
                    OfferAddOn(__session);
                return JobsBreak.HandOver(__session, __t, __table, stacks);
            }
            int rank = inPlay ? 1 : stacks.Count + 1;
            int[] split = Splits[__t.Seats];
            long prize = rank <= split.Length ? __t.Seats * __t.Money / 100 * split[rank - 1] : 0;
            Account user = __session.User;
            bool reEnter;
            lock (user)
                lock (__t)
                {
                    reEnter = !inPlay && (__t.ReEntered.TryGetValue(user, out int n) ? n : 0) < __t.ReEntries;
                    user.Money += prize;
                    user.Registrations.Remove(__t.No);
                    __t.Players.Remove(user);
                    __t.Paid.Remove(user);
                    if (reEnter)
                        __t.Out.Add(user);
                    else
                        __t.Finished = true;
                }
            if (prize > 0)
                Table.TellLobby(user);
            ArrayList body = new ArrayList();
            body.AddRange(BitConverter.GetBytes((ushort)rank));
            body.Add((byte)(prize > 0 ? 1 : 0));                        // bTicketType: chips, or no prize
            body.AddRange(BitConverter.GetBytes(prize));
            body.AddRange(new byte[101 * 2]);                           // no ticket name
            body.AddRange(BitConverter.GetBytes(0L));
            body.Add((byte)1);
            body.AddRange(BitConverter.GetBytes(0L));
            body.Add(unchecked((byte)-1));                              // cTopRankSeatIdx: not the final table's end
            body.Add((byte)(reEnter ? 1 : 0));                          // bShowReEntry
            __session.Send(FPPacket_T.HPD_PLAY_T, FPPacket_T.MPSC_PRIZE_INFO3_TAG, body);
            __table.Over(__session);
            return false;
        }

        /// <summary>Spends one of the account's tickets on an entry of this register money: the ticket's number, 0 when it has none for it.</summary>
        internal static int SpendTicket(Account __user, long __money)
        {
            lock (__user.Tickets)
            {
                int no = __user.Tickets.Where(k => k.Value > 0 && TicketValue(k.Key) == __money).Select(k => k.Key).FirstOrDefault();
                if (no == 0)
                    return 0;
                if (--__user.Tickets[no] == 0)
                    __user.Tickets.Remove(no);
                return no;
            }
        }
    }
}
