// Stand-in for the game server's OFC (open-face Chinese pineapple, J25) tables: each table, by its number, seats the players who sit down and a house player, deals five cards and then three a turn, takes each player's placed rows and scores the rows when every board holds thirteen cards; and the OFC tournament that a ticket registers for, played at such a table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace StubServer
{
    /// <summary>
    /// One OFC table: three seats, the house player at seat 0. A round is five turns: five cards to
    /// place, then four times three of which two are placed and one thrown away. Each board holds 13
    /// cards: 0-4 the bottom row, 5-9 the middle, 10-12 the top (as OFCCardArea lays them out).
    /// </summary>
    public class OfcTable
    {
        class Seat
        {
            public sbyte No;
            public LobbySession Session;
            public Account User;
            public int UserNo;
            public string Name;
            public long Chips;
            public byte[] Board = new byte[FPDefineOFC.OFC_MAX_BCARD];
            public byte[] Hand = new byte[0];
            public byte[] HandPos = new byte[FPDefineOFC.OFC_MAX_HCARD];
        }

        const int Seats = 3;
        const ushort TurnTime = 30;
        const int HouseUserNo = 999;
        // A pair's rows when one of its seats is empty: the client skips that pair.
        const short NoPair = -10000;

        static readonly Dictionary<(GameServerHost, int), OfcTable> Tables = new Dictionary<(GameServerHost, int), OfcTable>();

        public readonly int No;
        public readonly long Seed;
        readonly Seat[] _seat = new Seat[Seats];
        readonly List<LobbySession> _viewers = new List<LobbySession>();
        readonly Random _random;
        Queue<byte> _deck;
        uint _stageNo;
        uint _actionId;
        int _turn = -1;
        // The tournament the table plays (OfcTournament), null for an option's table: its seats play
        // in the table money without the account's chips, and its one round ends it.
        internal JobsTournament.Tournament Tournament;
        bool _waitEnd;

        OfcTable(int __no, long __seed)
        {
            No = __no;
            Seed = __seed;
            _random = new Random(__no);
            _seat[0] = new Seat { No = 0, UserNo = HouseUserNo, Name = "house", Chips = TableMoney };
        }

        /// <summary>The table money a seat plays with (OFC enters with the option's table money).</summary>
        public long TableMoney { get { return Seed * 100; } }

        public static OfcTable Get(GameServerHost __host, int __no, long __seed)
        {
            lock (Tables)
            {
                OfcTable table;
                if (!Tables.TryGetValue((__host, __no), out table))
                    Tables[(__host, __no)] = table = new OfcTable(__no, __seed);
                return table;
            }
        }

        /// <summary>The table of a tournament (its number), closed when the tournament ends.</summary>
        internal static OfcTable Get(GameServerHost __host, JobsTournament.Tournament __t, long __seed)
        {
            OfcTable table = Get(__host, __t.No, __seed);
            table.Tournament = __t;
            return table;
        }

        public static OfcTable Of(LobbySession __session)
        {
            lock (Tables)
                return Tables.Values.FirstOrDefault(t => t._viewers.Contains(__session));
        }

        /// <summary>The account's chips at the seats of the option tables (a tournament's table plays without them).</summary>
        internal static long InPlay(Account __user)
        {
            List<OfcTable> tables;
            lock (Tables)
                tables = Tables.Values.ToList();
            return tables.Where(t => t.Tournament == null).Sum(t => t._seat.Where(s => s != null && s.User == __user).Sum(s => s.Chips));
        }

        Seat SeatOf(LobbySession __session)
        {
            return _seat.FirstOrDefault(s => s != null && s.Session == __session);
        }

        IEnumerable<Seat> Seated { get { return _seat.Where(s => s != null); } }

        void Broadcast(int __lWord, ArrayList __body, int __hWord = FPPacketOFC.HPD_OFC)
        {
            LobbySession.SendAll(_viewers, __hWord, __lWord, __body);
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            int at = HS_PK_HEADER.header_length;
            // MPCS_OFC_MoveCardReq (dwActionId, DRATATIA_OFCHCardPos: count, 5 positions).
            On(FPPacketOFC.MPCS_OFC_MOVECARD_REQ_TAG, (t, s, pk) => t.OnMoveCard(s, BitConverter.ToUInt32(pk, at), pk.Skip(at + 5).Take(FPDefineOFC.OFC_MAX_HCARD).ToArray()));
            // MPCS_OFC_MakingHandRes (dwActionId, wRemainTime, DRATATIA_OFCBCard: state, count, 13 cards).
            On(FPPacketOFC.MPCS_OFC_MAKINGHAND_RES_TAG, (t, s, pk) => t.OnMakingHand(s, BitConverter.ToUInt32(pk, at), BitConverter.ToUInt16(pk, at + 4), pk.Skip(at + 8).Take(FPDefineOFC.OFC_MAX_BCARD).ToArray()));
            // MPBT_OFC_CheckOptionInfo (bType, bCheck, cSeat; the away toggle's sit-out, type 2):
            // told back to the table with the seat. The round plays on (a table deals one round).
            On(FPPacketOFC.MPBT_OFC_CHECKOPTION_INFO_TAG, (t, s, pk) =>
            {
                Seat seat = t.SeatOf(s);
                if (seat != null)
                    t.Broadcast(FPPacketOFC.MPBT_OFC_CHECKOPTION_INFO_TAG, new ArrayList { pk[at], pk[at + 1], (byte)seat.No });
            });
        }

        static void On(int __lWord, Action<OfcTable, LobbySession, byte[]> __answer)
        {
            GameServerHost.LobbyAnswers[(FPPacketOFC.HPD_OFC, __lWord)] = (session, pk) =>
            {
                OfcTable table = Of(session);
                if (table != null)
                    lock (table)
                        __answer(table, session, pk);
            };
        }

        /// <summary>The table packets the game server shares with the other tables (JobsTable): sit down, stand up at the stage end, leave.</summary>
        public void OnShared(int __hWord, int __lWord, LobbySession __session, byte[] __pk)
        {
            lock (this)
            {
                int at = HS_PK_HEADER.header_length;
                if (__hWord == FPPacket_R.HPD_PLAY_R && __lWord == FPPacket_R.MPCS_SITDOWN_REQ_TAG && __pk[at] != 0)
                    OnSitDown(__session, (sbyte)__pk[at + 2]);
                else if (__hWord == FPPacket.HPD_CONNECT && __lWord == FPPacket.MPBT_CONNECT_CLOSE_TAG)
                    OnClose(__session);
                else if (__hWord == FPPacket.HPD_PLAY && __lWord == FPPacket.MPCS_STAGE_END_RES_TAG && _waitEnd)
                    EndTournament();
            }
        }

        /// <summary>After the connect reply: the table option (0x1006/0x101) and the table as this viewer sees it (0x140).</summary>
        public void Join(LobbySession __session)
        {
            lock (this)
            {
                if (!_viewers.Contains(__session))
                    _viewers.Add(__session);
                // MPSC_OFC_TableOption: max players, game type, option type, table money, seed, turn time, rebuy percent.
                ArrayList option = new ArrayList { (byte)Seats, (byte)FPDefine.MD_CLIENTTYPE_OFC, (byte)0 };
                option.AddRange(BitConverter.GetBytes(TableMoney));
                option.AddRange(BitConverter.GetBytes(Seed));
                option.AddRange(BitConverter.GetBytes(TurnTime));
                option.Add((byte)0);
                __session.Send(FPPacketOFC.HPD_OFC, FPPacketOFC.MPSC_OFC_TABLE_OPTION_TAG, option);
                __session.Send(FPPacketOFC.HPD_OFC, FPPacketOFC.MPSC_OFC_TABLE_INFO_TAG, TableInfo(__session));
            }
        }

        // MPSC_OFC_TableInfo: action id, table no, stage no, the viewer's seat, state, dealer, wait
        // list; per seat the turn time, lock, MS_SeatData2, hand (count, 14), hand positions
        // (count, 14), board (state, count, 13); the thrown-away cards (count, 5).
        ArrayList TableInfo(LobbySession __viewer)
        {
            Seat me = SeatOf(__viewer);
            ArrayList body = new ArrayList();
            body.AddRange(BitConverter.GetBytes(_actionId));
            body.AddRange(BitConverter.GetBytes((uint)No));
            body.AddRange(BitConverter.GetBytes(_stageNo));
            body.Add((byte)(me != null ? me.No : -1));
            body.AddRange(BitConverter.GetBytes(0u));
            body.Add((byte)0);
            body.Add((byte)0);
            for (int i = 0; i < Seats; i++)
                body.AddRange(BitConverter.GetBytes((ushort)0));
            body.AddRange(new byte[Seats]);
            for (int i = 0; i < Seats; i++)
                WriteSeatData(body, _seat[i]);
            for (int i = 0; i < Seats; i++)
                body.AddRange(new byte[2 * (1 + FPDefineOFC.OFC_MAX_HCARDF)]);
            for (int i = 0; i < Seats; i++)
                WriteBoard(body, _seat[i]);
            body.AddRange(new byte[1 + FPDefineOFC.OFC_MAX_HCARD]);
            return body;
        }

        static void WriteSeatData(ArrayList __body, Seat __s)
        {
            Table.WriteSeatData(__body, __s == null ? 0u : (uint)FPDefine.MD_ST_SITDOWN, __s == null ? 0 : __s.UserNo, __s == null ? 0L : __s.Chips, __s == null ? "" : __s.Name);
        }

        // DRATATIA_OFCBCard: hand state (1 foul), count, the 13 places.
        void WriteBoard(ArrayList __body, Seat __s)
        {
            byte[] board = __s == null ? new byte[FPDefineOFC.OFC_MAX_BCARD] : __s.Board;
            __body.Add((byte)(__s != null && Full(__s) && Foul(__s.Board) ? DRATATIA_OFCBCard.eOFCBCard.eHS_Foul : 0));
            __body.Add((byte)board.Count(c => c != 0));
            __body.AddRange(board);
        }

        static bool Full(Seat __s)
        {
            return __s.Board.All(c => c != 0);
        }

        /// <summary>
        /// MPCS_SitDownReq on a free seat: the seat takes the table money from the account
        /// (MPSC_SeatDown2 3/50, the account 2/39); with two seated a round starts.
        /// </summary>
        void OnSitDown(LobbySession __session, sbyte __seat)
        {
            Account user = __session.User;
            if (Tournament != null || SeatOf(__session) != null || __seat < 0 || __seat >= Seats || _seat[__seat] != null || user == null || user.Money < TableMoney)
                return;
            user.Money -= TableMoney;
            Seat s = SeatDown(__session, __seat);
            Table.SendAccount(s.Session, s.User);
            if (_turn < 0)
                StartRound();
        }

        // The player takes that seat with the table money (MPSC_SeatDown2 3/50 to the table).
        Seat SeatDown(LobbySession __session, sbyte __seat)
        {
            Account user = __session.User;
            Seat s = new Seat { No = __seat, Session = __session, User = user, UserNo = user.UserNo, Name = user.Id, Chips = TableMoney };
            _seat[__seat] = s;
            ArrayList down = new ArrayList { (byte)s.No };
            WriteSeatData(down, s);
            Broadcast(FPPacket.MPSC_SEAT_DOWN2_TAG, down, FPPacket.HPD_PLAY);
            return s;
        }

        /// <summary>
        /// A tournament's player at its table (after MPCS_T_ConnectReq): seated by the table at
        /// the first free seat in the tournament's chips, then the table as it sees it (Join); with
        /// two seated the round starts.
        /// </summary>
        internal void SitIn(LobbySession __session)
        {
            lock (this)
            {
                if (SeatOf(__session) == null)
                {
                    int free = Array.IndexOf(_seat, null);
                    if (free < 0)
                        return;
                    SeatDown(__session, (sbyte)free);
                }
                Join(__session);
                if (_turn < 0)
                    StartRound();
            }
        }

        /// <summary>MPBT_ConnectClose: the leaver's chips go back to the account, then the close info (1/4).</summary>
        void OnClose(LobbySession __session)
        {
            Seat s = SeatOf(__session);
            if (s != null)
            {
                if (Tournament == null)
                    s.User.Money += s.Chips;
                _seat[s.No] = null;
                ArrayList info = new ArrayList { (byte)s.No };
                info.AddRange(BitConverter.GetBytes(0u));
                Broadcast(FPPacket.MPSC_SEAT_INFO_TAG, info, FPPacket.HPD_PLAY);
                _turn = -1;
            }
            __session.Send(FPPacket.HPD_CONNECT, FPPacket.MPSC_CONNECT_CLOSE_INFO_TAG, new ArrayList { (byte)(s != null ? s.No : -1) });
            _viewers.Remove(__session);
        }

        // ---- a round ----

        void StartRound()
        {
            if (Seated.Count() < 2)
                return;
            _stageNo++;
            _deck = new Queue<byte>(Enumerable.Range(1, 52).Select(c => (byte)c).OrderBy(c => _random.Next()));
            uint mark = 0;
            foreach (Seat s in Seated)
            {
                s.Board = new byte[FPDefineOFC.OFC_MAX_BCARD];
                mark |= 1u << s.No;
            }
            // MPSC_StageInfo (3/65): stage no, dealer (the house), seated mark.
            ArrayList stage = new ArrayList();
            stage.AddRange(BitConverter.GetBytes(_stageNo));
            stage.Add((byte)0);
            stage.AddRange(BitConverter.GetBytes(mark));
            Broadcast(FPPacket.MPSC_STAGE_INFO_TAG, stage, FPPacket.HPD_PLAY);
            _turn = 0;
            Deal();
        }

        // A turn: each seat gets five cards (the first turn) or three; the house places its own at
        // once, the players are asked (MPSC_OFC_MakingHandReq 0x110).
        void Deal()
        {
            _actionId++;
            foreach (Seat s in Seated)
            {
                s.Hand = Enumerable.Range(0, _turn == 0 ? 5 : 3).Select(i => _deck.Dequeue()).ToArray();
                s.HandPos = new byte[FPDefineOFC.OFC_MAX_HCARD];
                if (s.Session == null)
                    continue;
                ArrayList req = new ArrayList();
                req.AddRange(BitConverter.GetBytes(_actionId));
                req.Add((byte)s.No);
                req.AddRange(BitConverter.GetBytes(TurnTime));
                req.Add((byte)s.Hand.Length);
                req.AddRange(s.Hand);
                req.AddRange(new byte[FPDefineOFC.OFC_MAX_HCARD - s.Hand.Length]);
                Broadcast(FPPacketOFC.MPSC_OFC_MAKINGHAND_REQ_TAG, req);
            }
        }

        /// <summary>
        /// MPCS_OFC_MoveCardReq: where the player has put each hand card (a board place 1-13, 0 still
        /// in the hand); answered with the positions kept and the result (0x116): a place off the
        /// board or already taken, or an old action, is refused and the last positions are kept.
        /// </summary>
        void OnMoveCard(LobbySession __session, uint __actionId, byte[] __pos)
        {
            Seat s = SeatOf(__session);
            if (s == null)
                return;
            MPSC_OFC_MoveCardRes.eMC_Result result = MPSC_OFC_MoveCardRes.eMC_Result.eMC_NOERR;
            if (__actionId != _actionId)
                result = MPSC_OFC_MoveCardRes.eMC_Result.eMC_ACTIONIDERR;
            else if (__pos.Take(s.Hand.Length).Any(p => p > FPDefineOFC.OFC_MAX_BCARD || p > 0 && s.Board[p - 1] != 0)
                || __pos.Where(p => p > 0).Distinct().Count() != __pos.Count(p => p > 0))
                result = MPSC_OFC_MoveCardRes.eMC_Result.eMC_IDXERR;
            if (result == MPSC_OFC_MoveCardRes.eMC_Result.eMC_NOERR)
                s.HandPos = __pos;
            ArrayList res = new ArrayList { (byte)s.Hand.Length };
            res.AddRange(s.HandPos);
            res.Add((byte)result);
            __session.Send(FPPacketOFC.HPD_OFC, FPPacketOFC.MPSC_OFC_MOVECARD_RES_TAG, res);
        }

        /// <summary>
        /// MPCS_OFC_MakingHandRes: the player's board after the turn. Taken when it keeps the cards
        /// already placed and adds the dealt cards (all five in the first turn, two of three later)
        /// where the last move put them;
        /// shown to the table (MPSC_OFC_MakingHandInfo 0x112) with the house's board. When every
        /// player has placed, the next turn, or after the fifth the result.
        /// </summary>
        void OnMakingHand(LobbySession __session, uint __actionId, ushort __remain, byte[] __board)
        {
            Seat s = SeatOf(__session);
            if (s == null || __actionId != _actionId || s.Hand.Length == 0)
                return;
            byte[] added = __board.Where((c, i) => c != 0 && s.Board[i] == 0).ToArray();
            bool kept = s.Board.Select((c, i) => c == 0 || __board[i] == c).All(b => b);
            bool moved = s.Hand.Select((c, i) => s.HandPos[i] == 0 || __board[s.HandPos[i] - 1] == c).All(b => b);
            if (!kept || !moved || added.Length != (_turn == 0 ? 5 : 2) || added.Any(c => !s.Hand.Contains(c)))
                return;
            s.Board = __board;
            s.Hand = new byte[0];
            SendBoard(s, __remain);
            if (Seated.Any(o => o.Session != null && o.Hand.Length > 0))
                return;
            // The house places its cards after the players: the dealt cards in the first free
            // places, bottom row first, the last of three thrown away.
            Seat house = _seat[0];
            foreach (byte c in house.Hand.Take(_turn == 0 ? 5 : 2))
                house.Board[Array.IndexOf(house.Board, (byte)0)] = c;
            house.Hand = new byte[0];
            SendBoard(house, 0);
            if (++_turn < 5)
                Deal();
            else
                Score();
        }

        void SendBoard(Seat __s, ushort __remain)
        {
            ArrayList info = new ArrayList { (byte)__s.No };
            info.AddRange(BitConverter.GetBytes(__remain));
            WriteBoard(info, __s);
            Broadcast(FPPacketOFC.MPSC_OFC_MAKINGHAND_INFO_TAG, info);
        }

        // ---- the result ----

        /// <summary>
        /// Each pair of seats compares row by row (bottom, middle, top): a row won is 1 point, all
        /// three won a bonus of 3 more (the pair's fourth score); a fouled board (a row stronger than the row below it) loses every row to
        /// a board that isn't fouled. Each point moves the seed from the loser's chips to the
        /// winner's: MPSC_OFC_ResultInfo (0x135) and MPSC_OFC_WinnerposInfo (0x141).
        /// </summary>
        void Score()
        {
            short[,,] score = new short[Seats, Seats, 4];
            short[] total = new short[Seats];
            for (int i = 0; i < Seats; i++)
                for (int j = 0; j < Seats; j++)
                {
                    if (i == j || _seat[i] == null || _seat[j] == null)
                    {
                        score[i, j, 0] = NoPair;
                        continue;
                    }
                    int[] rows = Compare(_seat[i].Board, _seat[j].Board);
                    for (int r = 0; r < 3; r++)
                        score[i, j, r] = (short)rows[r];
                    score[i, j, 3] = (short)(Math.Abs(rows.Sum()) == 3 ? rows.Sum() : 0);
                    total[i] += (short)(rows.Sum() + score[i, j, 3]);
                }
            long[] account = new long[Seats];
            long[] income = new long[Seats];
            foreach (Seat s in Seated)
            {
                income[s.No] = total[s.No] * Seed;
                s.Chips += income[s.No];
                account[s.No] = s.Chips;
            }
            ArrayList result = Scores(score, total);
            foreach (long[] values in new[] { account, income, income })
                foreach (long v in values)
                    result.AddRange(BitConverter.GetBytes(v));
            Broadcast(FPPacketOFC.MPSC_OFC_RESULT_INFO_TAG, result);
            ArrayList winners = Scores(score, total);
            foreach (long v in income)
                winners.AddRange(BitConverter.GetBytes(v));
            Broadcast(FPPacketOFC.MPSC_OFC_WINNERPOS_INFO_TAG, winners);
            _turn = -1;
            // A tournament's round ends when the result has played (MPSC_StageEndReq 3/69, the
            // client's MPCS_StageEndRes).
            if (Tournament != null)
            {
                _waitEnd = true;
                Broadcast(FPPacket.MPSC_STAGE_END_REQ_TAG, new ArrayList(), FPPacket.HPD_PLAY);
            }
        }

        /// <summary>
        /// The tournament's end after its round: each player's rank by chips (one more than the
        /// seats holding more), the prize to a first place (told to its lobby connection), the
        /// registration over; the table tells each player it closes (MPSC_CloseInfo 1/4) and is gone.
        /// </summary>
        void EndTournament()
        {
            _waitEnd = false;
            foreach (Seat s in Seated.Where(o => o.Session != null).ToList())
            {
                int rank = 1 + Seated.Count(o => o.Chips > s.Chips);
                lock (s.User)
                {
                    if (rank == 1)
                        s.User.Money += OfcTournament.Prize;
                    s.User.Registrations.Remove(Tournament.No);
                }
                if (rank == 1)
                    Table.TellLobby(s.User);
                _seat[s.No] = null;
                _viewers.Remove(s.Session);
                s.Session.Send(FPPacket.HPD_CONNECT, FPPacket.MPSC_CONNECT_CLOSE_INFO_TAG, new ArrayList { (byte)s.No });
            }
            lock (Tables)
                Tables.Remove(Tables.First(k => k.Value == this).Key);
            OfcTournament.Finish(Tournament);
        }

        static ArrayList Scores(short[,,] __score, short[] __total)
        {
            ArrayList body = new ArrayList();
            foreach (short v in __score)
                body.AddRange(BitConverter.GetBytes(v));
            foreach (short v in __total)
                body.AddRange(BitConverter.GetBytes(v));
            return body;
        }

        /// <summary>Row points of board a against board b (bottom, middle, top): 1 won, -1 lost, 0 tie.</summary>
        public static int[] Compare(byte[] __a, byte[] __b)
        {
            bool foulA = Foul(__a), foulB = Foul(__b);
            if (foulA || foulB)
                return Enumerable.Repeat(foulA == foulB ? 0 : foulA ? -1 : 1, 3).ToArray();
            long[] a = Rows(__a), b = Rows(__b);
            return Enumerable.Range(0, 3).Select(r => Math.Sign(a[r].CompareTo(b[r]))).ToArray();
        }

        // A board is fouled when the middle row beats the bottom or the top beats the middle.
        static bool Foul(byte[] __board)
        {
            long[] rows = Rows(__board);
            return rows[1] > rows[0] || rows[2] > rows[1];
        }

        static long[] Rows(byte[] __board)
        {
            return new[] { RowValue(__board.Skip(0).Take(5)), RowValue(__board.Skip(5).Take(5)), RowValue(__board.Skip(10).Take(3)) };
        }

        /// <summary>
        /// A row's strength: five cards by the game's hand ranking (HandRanking_Calculator, as the
        /// tables rank them); the top row's three cards as high card, pair or trips; then the
        /// ranks, aces high, the more often a rank is held the sooner it counts.
        /// </summary>
        static long RowValue(IEnumerable<byte> __row)
        {
            byte[] cards = __row.ToArray();
            int[] values = cards.Select(c => (c - 1) % 13 == 0 ? 14 : (c - 1) % 13 + 1).ToArray();
            int rank;
            if (cards.Length == 5)
            {
                rank = 0;
                int[] modi = new int[5];
                new HandRanking_Calculator().checker(cards.Select(c => (int)c).ToArray(), ref rank, ref modi);
                if ((rank == 4 || rank == 8) && values.Contains(14) && values.Contains(2))
                    values = values.Select(v => v == 14 ? 1 : v).ToArray();
            }
            else
            {
                int most = values.Max(v => values.Count(w => w == v));
                rank = most == 3 ? 3 : most - 1;
            }
            long value = rank;
            foreach (int v in values.OrderByDescending(v => values.Count(w => w == v)).ThenByDescending(v => v).Concat(Enumerable.Repeat(0, 5 - values.Length)))
                value = value * 16 + v;
            return value;
        }
    }
}

namespace StubServer
{
    /// <summary>
    /// The OFC tournament (J25): listed for the ticket kind that pays its buy-in only (the ticket
    /// list's tournaments, LMCS_MEnableRegTourReq), registered by that ticket (LMCS_TLRegistrationReq,
    /// JobsC); a few seconds after its first registration it starts: the start notice of its kind
    /// (tournament OFC, 106) to each registered player, whose connect (MPCS_T_ConnectReq) seats it
    /// at the tournament's OFC table against the house. One round: the first place wins the prize.
    /// Over, a new one opens for registration.
    /// </summary>
    static class OfcTournament
    {
        internal const int No = 9003;
        internal const byte SINo = 100 + FPDefine.MD_CLIENTTYPE_OFC;
        // The buy-in (a ticket kind of its own: JobsTournament.TicketValue), the prize, the seed
        // (the table money a hundred of it).
        internal const long Buyin = 20000;
        internal const long Prize = 50000;
        const long Seed = 50;
        internal static readonly TimeSpan StartDelay = TimeSpan.FromSeconds(3);
        internal static JobsTournament.Tournament Game = New();
        static Timer _start;

        static JobsTournament.Tournament New()
        {
            return new JobsTournament.Tournament { No = No, Seats = 3, Money = Buyin };
        }

        /// <summary>After a registration: the first one sets the start (its notices a timer sends).</summary>
        internal static void Registered(JobsTournament.Tournament __t)
        {
            lock (__t)
            {
                if (__t.StartsAt != DateTimeOffset.MaxValue)
                    return;
                __t.StartsAt = DateTimeOffset.UtcNow + StartDelay;
                _start = new Timer(_ => JobsC.Start(__t, SINo), null, StartDelay, Timeout.InfiniteTimeSpan);
            }
        }

        /// <summary>MPCS_T_ConnectReq of a registered player of the running tournament: its seat at the table.</summary>
        internal static void Sit(LobbySession __session)
        {
            JobsTournament.Tournament t = Game;
            if (!t.Finished && t.Players.Contains(__session.User))
                OfcTable.Get(__session.Host, t, Seed).SitIn(__session);
        }

        internal static void Finish(JobsTournament.Tournament __t)
        {
            lock (__t)
            {
                __t.Finished = true;
                __t.Players.Clear();
                __t.Paid.Clear();
            }
            Game = New();
        }
    }
}
