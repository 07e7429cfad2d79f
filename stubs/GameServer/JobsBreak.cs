// Stand-in for the game server's tournament break (J29): the break a tournament table takes between hands,
// the player's play so far that the break screen shows, and the break's memory game with its ranking.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace StubServer
{
    static class JobsBreak
    {
        // The tournaments' break, as their info tells it (five minutes after four levels of five): a
        // break every BreakEvery seconds of play (STUB_BREAK_EVERY, counted from the player's first hand),
        // taken at the end of the hand then played, for BreakSeconds; no hand is dealt meanwhile.
        const int BreakEvery = 4 * 5 * 60;
        const int BreakSeconds = 5 * 60;

        /// <summary>A player's play in one tournament: what the break screen shows, and its memory game's best.</summary>
        class Play
        {
            public uint Hands, Won, Raises, Calls, Folds, Checks;
            public long Chips = JobsTournament.StartChips;
            public long Biggest = JobsTournament.StartChips;
            public long Leader;
            public int Every;
            public DateTime NextBreak;
            public byte Breaks;
            // The memory game's best clear: seconds left, combo, points (0 for none).
            public byte ClearTime, Combo;
            public uint Points;
        }

        static readonly Dictionary<(JobsTournament.Tournament, Account), Play> Plays = new Dictionary<(JobsTournament.Tournament, Account), Play>();

        // The tournament of the table this connection sits at, if it is one.
        static JobsTournament.Tournament TournamentOf(LobbySession __session)
        {
            Table table = Table.Of(__session);
            return table == null ? null : TournamentOf(table.No);
        }

        // The tournament of this number (a tournament's table is numbered as it), if any.
        static JobsTournament.Tournament TournamentOf(int __no)
        {
            return __no == JobsC.Scheduled.No ? JobsC.Scheduled : JobsTournament.Find(__no);
        }

        static Play PlayOf(JobsTournament.Tournament __t, Account __user)
        {
            lock (Plays)
            {
                Play p;
                if (!Plays.TryGetValue((__t, __user), out p))
                {
                    int seconds;
                    p = Plays[(__t, __user)] = new Play();
                    p.Every = int.TryParse(Environment.GetEnvironmentVariable("STUB_BREAK_EVERY"), out seconds) ? seconds : BreakEvery;
                    p.NextBreak = DateTime.UtcNow.AddSeconds(p.Every);
                }
                return p;
            }
        }

        /// <summary>
        /// After a hand that play goes on from (a scheduled tournament's HandOver): the player's play counted;
        /// when the break is due, the break notice (MPSC_BreakTimeInfo, 35/114: bShowMsg, bBreakTimeIndex,
        /// dwBreakTime) and false, the table dealing again when the break is over; else true.
        /// </summary>
        internal static bool HandOver(LobbySession __session, JobsTournament.Tournament __t, Table __table, List<(bool mine, long chips)> __stacks)
        {
            // A Sit & Go (an option's game) has no break: the client makes the break screen for the
            // scheduled tournaments' kinds only (Define.BITGAMETOURNA).
            if (__t.OptionNo != 0)
                return true;
            Play p = PlayOf(__t, __session.User);
            long chips = __stacks.Where(x => x.mine).Select(x => x.chips).FirstOrDefault();
            lock (p)
            {
                p.Hands++;
                if (chips > p.Chips)
                    p.Won++;
                p.Chips = chips;
                p.Biggest = Math.Max(p.Biggest, chips);
                p.Leader = __stacks.Max(x => x.chips);
                if (DateTime.UtcNow < p.NextBreak)
                    return true;
                p.Breaks++;
                p.NextBreak = DateTime.UtcNow.AddSeconds(BreakSeconds + p.Every);
            }
            ArrayList body = new ArrayList { (byte)1, p.Breaks };
            body.AddRange(BitConverter.GetBytes((uint)BreakSeconds));
            __session.Send(35, 114, body);
            Timer end = null;
            end = new Timer(_ =>
            {
                end.Dispose();
                try
                {
                    __table.Resume();
                }
                catch (Exception)
                {
                    // The connection closed meanwhile.
                }
            }, null, BreakSeconds * 1000, Timeout.Infinite);
            return false;
        }

        // The rebuys, add-ons and re-entries this account made in the tournament.
        static (int rebuys, int addOns, int entries) Made(JobsTournament.Tournament __t, Account __user)
        {
            lock (__t)
                return (__t.Rebought.TryGetValue(__user, out int rebuys) ? rebuys : 0, __t.AddedOn.Contains(__user) ? 1 : 0,
                    __t.ReEntered.TryGetValue(__user, out int entries) ? entries : 0);
        }

        /// <summary>The player's choice at a table (MPCS_HO_SelectRes's flags), counted for the break screen.</summary>
        internal static void Chose(LobbySession __session, int __tableNo, uint __flags)
        {
            JobsTournament.Tournament t = TournamentOf(__tableNo);
            if (t == null)
                return;
            Play p = PlayOf(t, __session.User);
            lock (p)
            {
                if ((__flags & FPDefine.MD_BTN_FOLD) != 0)
                    p.Folds++;
                else if ((__flags & FPDefine.MD_BTN_CHECK) != 0)
                    p.Checks++;
                else if ((__flags & (FPDefine.MD_BTN_CALL | FPDefine.MD_BTN_ALLIN_CALL)) != 0)
                    p.Calls++;
                else
                    p.Raises++;
            }
        }

        /// <summary>
        /// LMSC_TMLobbyInfoRes2 of a Sit & Go game the client asks about (the table's tournament info):
        /// MS_T_TourInfo (its number, start, buy-in (chips, or a ticket where the option takes one, as
        /// its list says) and fee of its option, every seat an
        /// entrant, playing or over, whether the account joined, the Sit & Go kind), MS_T_SemiInfo
        /// (Hold'em, its seats, a one-minute level, no break, the starting chips, its rebuys, no
        /// add-on, one level), MS_T_ChipInfo (a buy-in a seat), the time played, the players left,
        /// the seats as the limits, then the name. An unknown game has no answer.
        /// </summary>
        internal static void SitAndGoInfo(LobbySession __session, int __no)
        {
            JobsTournament.Tournament t = JobsTournament.Find(__no);
            if (t == null)
                return;
            var o = Array.Find(JobsC.SitAndGo, x => x.no == t.OptionNo);
            string name = "Sit & Go " + t.Seats;
            uint start = (uint)new DateTimeOffset(t.Opened).ToUnixTimeSeconds();
            ArrayList body = new ArrayList();
            body.AddRange(BitConverter.GetBytes(t.No));
            body.AddRange(BitConverter.GetBytes(start));
            body.Add((byte)(FPDefineMC.MD_BT_MONEY | (o.money == JobsTournament.TicketMoney ? FPDefineMC.MD_BT_TICKET : 0)));
            body.AddRange(BitConverter.GetBytes((uint)o.money));
            body.AddRange(BitConverter.GetBytes((uint)o.fee));
            body.AddRange(BitConverter.GetBytes(0u));                                  // no guarantee
            body.Add((byte)0);
            body.Add((byte)name.Length);
            body.AddRange(BitConverter.GetBytes((ushort)t.Seats));
            lock (t)
            {
                body.Add((byte)(t.Finished ? FPDefineMC.MD_CTS_END : FPDefineMC.MD_CTS_PLAY));
                body.Add((byte)(t.Players.Contains(__session.User) ? 1 : 0));
            }
            body.AddRange(new byte[] { 0, (byte)FPDefine.MD_CLIENTTYPE_SITGO, 0, 1 });     // type, kind, not gold, the chip lobby's skin
            body.AddRange(new byte[2 + 1 + 4]);                                        // fee rate, re-entries, add-on fee
            body.AddRange(new byte[] { 1, 0, (byte)t.Seats, 1, 0, 2 });                  // bSINo, bGameType, bMaxSeat, level-up, no break: due after two of its one level
            body.AddRange(BitConverter.GetBytes((uint)JobsTournament.StartChips));
            body.Add((byte)t.Rebuys);
            body.AddRange(new byte[1 + 4 + 4]);                                        // no add-on
            body.AddRange(new byte[] { 1, 0 });                                        // bMaxLevel, bAnteLevel
            body.AddRange(BitConverter.GetBytes(start));
            body.AddRange(BitConverter.GetBytes((ushort)0));                           // no description
            body.AddRange(BitConverter.GetBytes((ushort)t.Seats));                     // buy-ins
            body.AddRange(new byte[2 + 2 + 2 + 1]);                                    // double buy-ins, rebuys, add-ons, bPrizeSet
            body.AddRange(BitConverter.GetBytes((uint)(DateTime.UtcNow - t.Opened).TotalSeconds));
            Table table = Table.Of(__session);
            body.AddRange(BitConverter.GetBytes((ushort)(table != null && table.No == t.No ? table.Stacks(__session).Count : 0)));
            body.AddRange(BitConverter.GetBytes((ushort)t.Seats));
            body.AddRange(BitConverter.GetBytes((ushort)t.Seats));
            body.AddRange(new byte[8 + 1 + 1 + 4 + 4]);                                // prize per ticket, no ticket name, popup, prev, next
            body.AddRange(System.Text.Encoding.Unicode.GetBytes(name));
            __session.Send(FPPacket_LSMC.HPD_MOBILE, FPPacket_LSMC.LMSC_TM_LOBBYINFO_RES2_TAG, body);
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            // LMCS_TLViewChangeReq (nTournamentNo, bView) on the lobby connection: the view the client
            // shows of a tournament it plays. A view of its state (the detail popup, the break's player
            // info) gets the players seated at the account's table, by chips (LMSC_TLEntrantsInfo: nTournamentNo,
            // wTotalEntrantCnt, bSendAll 1|16 a whole list in one part, then MS_T_EntrantInfo each: wRank, nUserNo,
            // bTicketType, n64Chips, wTableNo, bNickSize, bReEntryCount, wAccRebuyCount, wAccAddonCount,
            // the nickname); the base view gets nothing.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMCS_TL_VIEWCHANGE_REQ_TAG)] = (session, pk) =>
            {
                int no = BitConverter.ToInt32(pk, HS_PK_HEADER.header_length);
                JobsTournament.Tournament t = TournamentOf(no);
                LobbySession seat = null;
                if (t != null)
                    lock (t)
                        t.Connections.TryGetValue(session.User, out seat);
                Table table = seat == null ? null : Table.Of(seat);
                if (pk[HS_PK_HEADER.header_length + 4] == 0 || table == null)
                    return;
                List<(int userNo, string name, long chips)> entrants = table.Entrants().OrderByDescending(e => e.chips).ToList();
                ArrayList body = new ArrayList();
                body.AddRange(BitConverter.GetBytes(no));
                body.AddRange(BitConverter.GetBytes((ushort)entrants.Count));
                body.Add((byte)(1 | 16));
                for (int i = 0; i < entrants.Count; i++)
                {
                    bool mine = entrants[i].userNo == session.User.UserNo;
                    string name = mine ? session.User.Nickname : entrants[i].name;
                    (int rebuys, int addOns, int entries) made = mine ? Made(t, session.User) : (0, 0, 0);
                    body.AddRange(BitConverter.GetBytes((ushort)(i + 1)));
                    body.AddRange(BitConverter.GetBytes(entrants[i].userNo));
                    body.Add((byte)0);
                    body.AddRange(BitConverter.GetBytes(entrants[i].chips));
                    body.AddRange(BitConverter.GetBytes((ushort)table.No));
                    body.Add((byte)name.Length);
                    body.Add((byte)made.entries);
                    body.AddRange(BitConverter.GetBytes((ushort)made.rebuys));
                    body.AddRange(BitConverter.GetBytes((ushort)made.addOns));
                    body.AddRange(System.Text.Encoding.ASCII.GetBytes(name));
                }
                session.Send(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMSC_TL_ENTRANTS_INFO_TAG, body);
            };

            // MPCS_BreakTimeUIInfoReq (35/151) -> MPSC_BreakTimeUIInfoRes (35/152): the player's hands,
            // hands won, raises, calls, folds, checks, the chip leader's chips, the player's most chips,
            // its rebuys, add-ons and re-entries, 5 reserved bytes.
            GameServerHost.LobbyAnswers[(35, 151)] = (session, pk) =>
            {
                JobsTournament.Tournament t = TournamentOf(session);
                if (t == null)
                    return;
                Play p = PlayOf(t, session.User);
                ArrayList body = new ArrayList();
                lock (p)
                {
                    foreach (uint n in new[] { p.Hands, p.Won, p.Raises, p.Calls, p.Folds, p.Checks })
                        body.AddRange(BitConverter.GetBytes(n));
                    body.AddRange(BitConverter.GetBytes(p.Leader));
                    body.AddRange(BitConverter.GetBytes(p.Biggest));
                }
                (int rebuys, int addOns, int entries) made = Made(t, session.User);
                body.AddRange(BitConverter.GetBytes((ushort)made.rebuys));
                body.AddRange(BitConverter.GetBytes((ushort)made.addOns));
                body.Add((byte)made.entries);
                body.AddRange(new byte[5]);
                session.Send(35, 152, body);
            };

            // MPCS_MemoryGameResultReq (35/153: bClearTime the seconds left, bComboCount, dwClearPoint):
            // the player's best clear of this tournament's memory game kept, by its points.
            GameServerHost.LobbyAnswers[(35, 153)] = (session, pk) =>
            {
                JobsTournament.Tournament t = TournamentOf(session);
                if (t == null)
                    return;
                int at = HS_PK_HEADER.header_length;
                Play p = PlayOf(t, session.User);
                uint points = BitConverter.ToUInt32(pk, at + 2);
                lock (p)
                    if (points > p.Points)
                    {
                        p.ClearTime = pk[at];
                        p.Combo = pk[at + 1];
                        p.Points = points;
                    }
            };

            // MPCS_MemoryRankingReq (35/154) -> MPSC_MemoryRankingRes (35/155: wRankingCount, bSendAll
            // 1|16 a whole list in one part, then per player wRank, szNickName 33, bClearTime,
            // bComboCount, dwGamePoint): the tournament's players who cleared the game, best first.
            GameServerHost.LobbyAnswers[(35, 154)] = (session, pk) =>
            {
                JobsTournament.Tournament t = TournamentOf(session);
                if (t == null)
                    return;
                List<(Account user, Play p)> cleared;
                lock (Plays)
                    cleared = Plays.Where(k => k.Key.Item1 == t && k.Value.Points > 0).OrderByDescending(k => k.Value.Points).Select(k => (k.Key.Item2, k.Value)).ToList();
                ArrayList body = new ArrayList();
                body.AddRange(BitConverter.GetBytes((ushort)cleared.Count));
                body.Add((byte)(1 | 16));
                for (int i = 0; i < cleared.Count; i++)
                {
                    body.AddRange(BitConverter.GetBytes((ushort)(i + 1)));
                    HS_PK_HEADER.WriteASCIIArray(body, cleared[i].user.Nickname, 33);
                    body.Add(cleared[i].p.ClearTime);
                    body.Add(cleared[i].p.Combo);
                    body.AddRange(BitConverter.GetBytes(cleared[i].p.Points));
                }
                session.Send(35, 155, body);
            };
        }
    }
}
