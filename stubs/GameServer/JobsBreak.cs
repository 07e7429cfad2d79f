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
            public uint Hands, Won;
            // Its actions at the table as Table.Apply counts them (raise, call, fold, check).
            public readonly uint[] Actions = new uint[4];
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
            Notice(__session, p.Breaks, BreakSeconds);
            __table.OnBreak = true;
            Timer end = null;
            end = new Timer(_ =>
            {
                end.Dispose();
                __table.OnBreak = false;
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

        // The break notice: its number and its seconds.
        static void Notice(LobbySession __session, byte __index, uint __seconds)
        {
            ArrayList body = new ArrayList { (byte)1, __index };
            body.AddRange(BitConverter.GetBytes(__seconds));
            __session.Send(FPPacket_T.HPD_PLAY_T, FPPacket_T.MPSC_BREAKTIME_INFO_TAG, body);
        }

        /// <summary>A player back at its table on its break: the break notice with the seconds left of it.</summary>
        internal static void Back(LobbySession __session, JobsTournament.Tournament __t, Table __table)
        {
            if (!__table.OnBreak)
                return;
            Play p = PlayOf(__t, __session.User);
            lock (p)
                Notice(__session, p.Breaks, (uint)Math.Max(0, (p.NextBreak.AddSeconds(-p.Every) - DateTime.UtcNow).TotalSeconds));
        }

        // The rebuys, add-ons and re-entries this account made in the tournament.
        static (int rebuys, int addOns, int entries) Made(JobsTournament.Tournament __t, Account __user)
        {
            lock (__t)
                return (__t.Rebought.TryGetValue(__user, out int rebuys) ? rebuys : 0, __t.AddedOn.Contains(__user) ? 1 : 0,
                    __t.ReEntered.TryGetValue(__user, out int entries) ? entries : 0);
        }

        /// <summary>An action at a tournament's table (Table.Apply's kind: raise, call, fold, check), counted for the break screen.</summary>
        internal static void Acted(Account __user, int __tableNo, int __kind)
        {
            JobsTournament.Tournament t = JobsTournament.Find(__tableNo);
            if (t == null)
                return;
            Play p = PlayOf(t, __user);
            lock (p)
                p.Actions[__kind]++;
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
                JobsTournament.Tournament t = JobsTournament.Find(no);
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
                    byte[] name = System.Text.Encoding.UTF8.GetBytes(mine ? session.User.Nickname : entrants[i].name);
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
                    body.AddRange(name);
                }
                session.Send(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMSC_TL_ENTRANTS_INFO_TAG, body);
            };

            // MPCS_BreakTimeUIInfoReq (35/151) -> MPSC_BreakTimeUIInfoRes (35/152): the player's hands,
            // hands won, raises, calls, folds, checks, the chip leader's chips, the player's most chips,
            // its rebuys, add-ons and re-entries, 5 reserved bytes.
            GameServerHost.LobbyAnswers[(FPPacket_T.HPD_PLAY_T, FPPacket_T.MPCS_BREAK_TIME_UI_INFO_REQ_TAG)] = (session, pk) =>
            {
                JobsTournament.Tournament t = JobsTournament.Of(session);
                if (t == null)
                    return;
                Play p = PlayOf(t, session.User);
                ArrayList body = new ArrayList();
                lock (p)
                {
                    foreach (uint n in new[] { p.Hands, p.Won }.Concat(p.Actions))
                        body.AddRange(BitConverter.GetBytes(n));
                    body.AddRange(BitConverter.GetBytes(p.Leader));
                    body.AddRange(BitConverter.GetBytes(p.Biggest));
                }
                (int rebuys, int addOns, int entries) made = Made(t, session.User);
                body.AddRange(BitConverter.GetBytes((ushort)made.rebuys));
                body.AddRange(BitConverter.GetBytes((ushort)made.addOns));
                body.Add((byte)made.entries);
                body.AddRange(new byte[5]);
                session.Send(FPPacket_T.HPD_PLAY_T, FPPacket_T.MPSC_BREAK_TIME_UI_INFO_RES_TAG, body);
            };

            // MPCS_MemoryGameResultReq (35/153: bClearTime the seconds left, bComboCount, dwClearPoint):
            // the player's best clear of this tournament's memory game kept, by its points.
            GameServerHost.LobbyAnswers[(FPPacket_T.HPD_PLAY_T, FPPacket_T.MPCS_MEMORY_GAME_RESULT_TAG)] = (session, pk) =>
            {
                JobsTournament.Tournament t = JobsTournament.Of(session);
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
            GameServerHost.LobbyAnswers[(FPPacket_T.HPD_PLAY_T, FPPacket_T.MPCS_MEMORY_RANKING_REQ_TAG)] = (session, pk) =>
            {
                JobsTournament.Tournament t = JobsTournament.Of(session);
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
                    JobsA.WriteText(body, cleared[i].user.Nickname, 33);
                    body.Add(cleared[i].p.ClearTime);
                    body.Add(cleared[i].p.Combo);
                    body.AddRange(BitConverter.GetBytes(cleared[i].p.Points));
                }
                session.Send(FPPacket_T.HPD_PLAY_T, FPPacket_T.MPSC_MEMORY_RANKING_RES_TAG, body);
            };
        }
    }
}
