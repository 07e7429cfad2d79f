// Stand-in for the game server's tables (J17-J21, and the own rooms and tournaments that are tables too): each table, by its number, seats the players who connect and a house player who checks or calls, deals Hold'em or Omaha hands and settles them by the hand ranking.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace StubServer
{
    /// <summary>The game server's table packets, answered by the table the connection joined.</summary>
    static class JobsTable
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            int at = HS_PK_HEADER.header_length;
            // MPCS_SitDownReq (bType, bAutoSitdownType, cSeat).
            On(FPPacket_R.HPD_PLAY_R, FPPacket_R.MPCS_SITDOWN_REQ_TAG, (t, s, pk) => t.OnSitDown(s, pk[at], (sbyte)pk[at + 2]));
            // MPCS_AccountReq (bType, n64Cash).
            On(FPPacket_R.HPD_PLAY_R, FPPacket_R.MPCS_ACCOUNT_REQ_TAG, (t, s, pk) => t.OnBuyin(s, BitConverter.ToInt64(pk, at + 1)));
            // MPCS_HO_SelectRes / MPCS_OH_SelectRes (dwBtnFlags, n64Bet, dwTableActionID).
            foreach (int hw in new[] { FPPacketHO.HPD_HO, FPPacketOH.HPD_OH })
            {
                On(hw, FPPacketHO.MPCS_HO_SELECT_RES_TAG, (t, s, pk) => t.OnSelect(s, BitConverter.ToUInt32(pk, at), BitConverter.ToInt64(pk, at + 4), BitConverter.ToUInt32(pk, at + 12)));
                // MPBT_HO_CheckOptionInfo / MPBT_OH_CheckOptionInfo (bType, bCheck, cSeat).
                On(hw, FPPacketHO.MPBT_HO_CHECKOPTION_INFO_TAG, (t, s, pk) => t.OnCheckOption(s, pk[at], pk[at + 1]));
            }
            On(FPPacket.HPD_PLAY, FPPacket.MPCS_STAGE_END_RES_TAG, (t, s, pk) => t.OnStageEnd(s));
            // MPCS_TimeOutInfo (dwTableActionID); MPCS_TimeBankUseRes / MPCS_TimeBankStart (bReserved,
            // dwActionId); MPCS_TimeBankEnd (bRemainTime, bReserved).
            On(FPPacket.HPD_PLAY, FPPacket.MPCS_TIMEOUT_INFO_TAG, (t, s, pk) => t.OnTimeOut(s, BitConverter.ToUInt32(pk, at)));
            On(FPPacket.HPD_PLAY, FPPacket.MPCS_TIMEBANK_USE_RES_TAG, (t, s, pk) => t.OnTimeBank(s, false, BitConverter.ToUInt32(pk, at + 1)));
            On(FPPacket.HPD_PLAY, FPPacket.MPCS_TIMEBANK_START_TAG, (t, s, pk) => t.OnTimeBank(s, true, BitConverter.ToUInt32(pk, at + 1)));
            On(FPPacket.HPD_PLAY, FPPacket.MPCS_TIMEBANK_END_TAG, (t, s, pk) => t.OnTimeBankEnd(s, pk[at]));
            On(FPPacket.HPD_CONNECT, FPPacket.MPBT_CONNECT_CLOSE_TAG, (t, s, pk) => t.OnClose(s));
            // The player's table options, which the client sends as it sits and as they change and to
            // which it reads no answer: MPCS_R_StatusReq (bType 0 away, 3 straddle, 4 no-look all-in,
            // 5 the 150-big-blind cap; bData, nData) and MPCS_HO/OH_ClientOptoinInfo (auto rebuy,
            // its percent, the default buy-in). The house table posts no straddle, deals no no-look
            // all-in and buys in again by the buy-in popup only: they are taken and kept no further.
            foreach (int hw in new[] { FPPacketHO_R.HPD_RHO, FPPacketOH_R.HPD_ROH })
                On(hw, FPPacketHO_R.MPCS_HO_CLIENTOPTION_INFO_TAG, (t, s, pk) => { });
            On(FPPacket_R.HPD_PLAY_R, FPPacket_R.MPCS_R_STATUS_REQ_TAG, (t, s, pk) => { });
            // MPCS_UserProfileReq (nUserNo): a seated player's play.
            On(FPPacket.HPD_PLAY, FPPacket.MPCS_USER_PROFILE_REQ_TAG, (t, s, pk) => t.OnProfile(s, BitConverter.ToInt32(pk, at)));
            // MPBT_SysMsg (bType, cSeat, ...): a player's chat (sent as eB_CHAT) is passed on as eB_CHAT_PLAYER, the type the tables show.
            On(FPPacket.HPD_SYS, FPPacket.MPBT_MSG_TAG, (t, s, pk) => { byte[] chat = (byte[])pk.Clone(); chat[at] = (byte)MPBT_SysMsg.Type.eB_CHAT_PLAYER; t.PassOn(chat); });
            On(FPPacket.HPD_SYS, FPPacket.MPBT_DEFINED_MSG_TAG, (t, s, pk) => t.PassOn(pk));
            // The community popup's action emoticons and their prices (api/GameData/ActionEmoticonInfo):
            // the server's rows, "Action_Emoticon" + number, in their sort order.
            GameServerHost.WebAnswers["gamedata/actionemoticoninfo"] = query => "{\"Result\":0,\"ActionEmoticonList\":["
                + string.Join(",", ActionEmoticons.Select((chips, i) => "{\"EmoticonIndex\":\"Action_Emoticon" + (i + 1) + "\",\"GameChips\":" + chips + ",\"SortNum\":" + (i + 1) + "}")) + "]}";
            // The phrase list (event/api_CommunicationControl_get.asp, Language): the server's phrases as
            // the basic items, none for tables or tournaments.
            GameServerHost.WebAnswers["api_communicationcontrol_get.asp"] = query => "{\"ReturnCode\":0,\"BasicItem\":["
                + string.Join(",", Phrases.Select((text, i) => "{\"ActionType\":\"1\",\"ContentsSeq\":" + (i + 1) + ",\"Contents\":\"" + text + "\"}")) + "],\"TableItem\":[],\"TourItem\":[]}";
        }

        // The action emoticons' prices in chips, numbered from 1.
        static readonly int[] ActionEmoticons = { 1000, 2000, 5000 };

        // The community popup's phrases (its third tab), numbered from 1, one action type.
        static readonly string[] Phrases = { "Nice hand!", "Good luck!", "Thank you", "Well played" };

        static void On(int __hWord, int __lWord, Action<Table, LobbySession, byte[]> __answer)
        {
            GameServerHost.LobbyAnswers[(__hWord, __lWord)] = (session, pk) =>
            {
                Table table = Table.Of(session);
                if (table != null)
                    __answer(table, session, pk);
                else    // a connection at an OFC table (JobsOFC)
                    OfcTable.Of(session)?.OnShared(__hWord, __lWord, session, pk);
            };
        }
    }

    /// <summary>
    /// One table of the game server. Packets are laid out as the client's ReadContent reads them;
    /// Omaha uses its own group (HPD_OH) with the same tags, six seats and four hole cards.
    /// </summary>
    public class Table
    {
        /// <summary>A seat: a connected player's (Session set) or the house player's.</summary>
        class Seat
        {
            public sbyte No;
            public LobbySession Session;
            public Account User;
            public int UserNo;
            public string Name;
            public long Chips;
            public long RoundBet;
            public bool InHand;
            public bool Folded;
            public bool Acted;
            public bool SitOut;
            public byte[] Cards;
            // Seconds of the time bank used so far.
            public int BankUsed;
        }

        const uint ST_SITDOWN = FPDefine.MD_ST_SITDOWN;
        const uint ST_PLAY = FPDefine.MD_ST_SITDOWN | FPDefine.MD_ST_SITPLAY;
        const int HouseUserNo = 999;

        static readonly Dictionary<(GameServerHost, int), Table> Tables = new Dictionary<(GameServerHost, int), Table>();

        public readonly int No;
        public readonly bool Omaha;
        public readonly long SBlind;
        public readonly long BBlind;
        // A gold room's table buys in and pays out in the account's gold.
        public bool Gold;
        // A room's option bits as it was made (a private match's, a password's), which its table option tells.
        public byte OptionType;
        readonly int _seats;
        readonly int _hw;
        readonly int _arrays;
        readonly int _hole;
        readonly Seat[] _seat;
        readonly List<LobbySession> _viewers = new List<LobbySession>();
        readonly Random _random;
        uint _stageNo;
        uint _actionId;
        uint _state;
        sbyte _dealer = -1;
        sbyte _turn = -1;
        long _curBet;
        long _pot;
        byte[] _board = new byte[5];
        int _boardCount;
        Queue<byte> _deck;
        bool _waitEnd;
        // The turn's time (the option's select time) and each seat's time bank, in seconds
        // (STUB_TURN_TIME, STUB_TIME_BANK); the clock acts for a seat whose time ran out.
        readonly byte _turnTime = Seconds("STUB_TURN_TIME", 15);
        readonly byte _timeBank = Seconds("STUB_TIME_BANK", 30);
        System.Threading.Timer _clock;
        // A tournament's table: its starting chips, no buy-in; the house players don't buy in again,
        // and after each hand HandOver (the tournament's) says whether the next one is dealt.
        long _startChips;
        public Func<Table, bool> HandOver;
        // ... and a player whose chips ran out is offered the tournament's rebuy before the stage ends.
        public Action<Table, LobbySession, sbyte> Busted;
        // A tournament's break (JobsBreak): no hand is dealt until it is over.
        public bool OnBreak;

        Table(int __no, bool __omaha, long __seed, int __seats = 6)
        {
            No = __no;
            Omaha = __omaha;
            SBlind = __seed;
            BBlind = __seed * 2;
            _seats = __seats;
            _hw = __omaha ? FPPacketOH.HPD_OH : FPPacketHO.HPD_HO;
            _arrays = __omaha ? 6 : 9;
            _hole = __omaha ? 4 : 2;
            _seat = new Seat[_seats];
            _random = new Random(__no);
            // The house player sits at seat 0 with the table's largest buy-in.
            _seat[0] = new Seat { No = 0, UserNo = HouseUserNo, Name = "house", Chips = BuyinMax, User = new Account() };
        }

        static byte Seconds(string __name, byte __default)
        {
            byte value;
            return byte.TryParse(Environment.GetEnvironmentVariable(__name), out value) ? value : __default;
        }

        public long BuyinMin { get { return BBlind * 20; } }
        public long BuyinMax { get { return BBlind * 100; } }

        /// <summary>The table of this number on this server, made on first use (with that many seats).</summary>
        public static Table Get(GameServerHost __host, int __no, bool __omaha, long __seed, bool __gold = false, int __seats = 6)
        {
            lock (Tables)
            {
                Table table;
                if (!Tables.TryGetValue((__host, __no), out table))
                    Tables[(__host, __no)] = table = new Table(__no, __omaha, __seed, __seats) { Gold = __gold };
                return table;
            }
        }

        /// <summary>
        /// A tournament's table (numbered as the tournament): that many seats (the first) taken by
        /// house players, all with the same starting chips.
        /// </summary>
        public static Table Tournament(GameServerHost __host, int __no, int __seats, int __houses, long __chips, long __seed)
        {
            lock (Tables)
            {
                Table table;
                if (!Tables.TryGetValue((__host, __no), out table))
                {
                    Tables[(__host, __no)] = table = new Table(__no, false, __seed, __seats);
                    table._startChips = __chips;
                    table._seat[0] = null;      // no cash table's house player: the tournament's sit below
                    for (int i = 0; i < __houses; i++)
                        table.House();
                }
                return table;
            }
        }

        // A house player at the first free seat, with the starting chips: the seat, null when none is free.
        Seat House()
        {
            sbyte free = (sbyte)Array.IndexOf(_seat, null);
            return free < 0 ? null : _seat[free] = new Seat { No = free, UserNo = HouseUserNo - free, Name = "house" + free, Chips = _startChips, User = new Account() };
        }

        /// <summary>
        /// A house player sits down at the tournament's table (MPSC_SeatDown2 to the table, the
        /// client counts the seats by it); the first hand starts when the table is full. False when
        /// no seat was free.
        /// </summary>
        public bool SeatHouse()
        {
            lock (this)
            {
                Seat s = House();
                if (s == null)
                    return false;
                ArrayList down = new ArrayList { (byte)s.No };
                WriteSeatData(down, s);
                Broadcast(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN2_TAG, down);
                Resume();
                return true;
            }
        }

        /// <summary>
        /// A tournament player comes to the table: back in the seat it kept (Stand), or seated in the
        /// free seat with its starting chips, shown the table, told the tournament's state (__seated),
        /// then the next hand starts once every seat is taken.
        /// </summary>
        public void Enter(LobbySession __session, long __chips, Action __seated)
        {
            lock (this)
            {
                sbyte free = (sbyte)Array.IndexOf(_seat, null);
                Seat kept = Seated.FirstOrDefault(s => s.User == __session.User);
                if (kept != null)
                    kept.Session = __session;
                else if (free >= 0)
                    _seat[free] = new Seat { No = free, Session = __session, User = __session.User, UserNo = __session.User.UserNo, Name = __session.User.Id, Chips = __chips };
                Join(__session);
                __seated();
                Resume();
            }
        }

        /// <summary>Chips of the seats still in play (with chips), by whether the seat is this connection's.</summary>
        public List<(bool mine, long chips)> Stacks(LobbySession __session)
        {
            return Seated.Where(s => s.Chips > 0).Select(s => (s.Session == __session, s.Chips)).ToList();
        }

        /// <summary>The seats: user number, name, chips.</summary>
        public List<(int userNo, string name, long chips)> Entrants()
        {
            lock (this)
                return Seated.Select(s => (s.UserNo, s.Name, s.Chips)).ToList();
        }

        /// <summary>Adds chips to this connection's seat: its seat and the chips it then holds.</summary>
        public (sbyte seat, long chips) AddChips(LobbySession __session, long __chips)
        {
            lock (this)
            {
                Seat s = SeatOf(__session);
                s.Chips += __chips;
                return (s.No, s.Chips);
            }
        }

        /// <summary>The table of this number on this server, if it is open.</summary>
        public static Table Find(GameServerHost __host, int __no)
        {
            lock (Tables)
            {
                Table table;
                return Tables.TryGetValue((__host, __no), out table) ? table : null;
            }
        }

        /// <summary>Whether the account sits at this table.</summary>
        public bool Seats(Account __user)
        {
            lock (this)
            {
                return Seated.Any(s => s.User == __user);
            }
        }

        /// <summary>The table a connection has joined, if any.</summary>
        public static Table Of(LobbySession __session)
        {
            foreach (Table t in All())
                lock (t)
                    if (t._viewers.Contains(__session))
                        return t;
            return null;
        }

        // The open tables; no table's lock is taken while Tables is held.
        static List<Table> All()
        {
            lock (Tables)
                return Tables.Values.ToList();
        }

        /// <summary>The account's play money: its seats' chips at the tables it bought in at with chips (a tournament's chips and a gold room's gold are not the account's chips), and at the OFC tables.</summary>
        internal static long InPlay(Account __user)
        {
            return All().Where(t => t._startChips == 0 && !t.Gold).Sum(t => t._seat.Where(s => s != null && s.User == __user).Sum(s => s.Chips)) + OfcTable.InPlay(__user);
        }

        Seat SeatOf(LobbySession __session)
        {
            return _seat.FirstOrDefault(s => s != null && s.Session == __session);
        }

        IEnumerable<Seat> Seated { get { return _seat.Where(s => s != null); } }

        IEnumerable<Seat> InHand { get { return Seated.Where(s => s.InHand && !s.Folded); } }

        // To every viewer; one whose connection has closed (a table change drops it) leaves the table.
        void Broadcast(int __hWord, int __lWord, ArrayList __body)
        {
            LobbySession.SendAll(_viewers, __hWord, __lWord, __body);
        }

        // ---- joining, seats and buy-in ----

        /// <summary>After the connect reply: the table option (0x101: seats, game type, option bits, blinds, turn time) and the table as this viewer sees it (0x140).</summary>
        public void Join(LobbySession __session)
        {
            lock (this)
            {
                if (!_viewers.Contains(__session))
                    _viewers.Add(__session);
                ArrayList option = new ArrayList();
                option.Add((byte)_seats);
                option.Add((byte)0);
                option.Add(OptionType);
                option.AddRange(BitConverter.GetBytes(SBlind));
                option.AddRange(BitConverter.GetBytes(BBlind));
                option.Add(_turnTime);
                option.Add((byte)0);
                __session.Send(_hw, FPPacketHO.MPSC_HO_TABLE_OPTION_TAG, option);
                __session.Send(_hw, FPPacketHO.MPSC_HO_TABLE_INFO2_TAG, TableInfo(__session));
            }
        }

        ArrayList TableInfo(LobbySession __viewer)
        {
            Seat me = SeatOf(__viewer);
            ArrayList body = new ArrayList();
            body.AddRange(BitConverter.GetBytes((uint)No));
            body.AddRange(BitConverter.GetBytes(_stageNo));
            body.Add((byte)(me != null ? me.No : -1));
            body.Add(_turnTime);
            body.AddRange(BitConverter.GetBytes(_state));
            body.Add((byte)_dealer);
            body.Add((byte)0xFF);
            body.Add((byte)0);
            body.Add((byte)0);
            body.Add((byte)0);
            for (int i = 0; i < _arrays; i++)
                WriteSeatData(body, i < _seats ? _seat[i] : null);
            for (int i = 0; i < _arrays; i++)
                WriteCards(body, i < _seats ? _seat[i] : null, __viewer);
            for (int b = 0; b < 2; b++)
            {
                body.Add((byte)_boardCount);
                body.AddRange(b == 0 ? _board : new byte[5]);
            }
            for (int i = 0; i < _arrays; i++)
                body.AddRange(BitConverter.GetBytes(i == 0 ? _pot : 0L));
            for (int i = 0; i < _arrays; i++)
                body.AddRange(BitConverter.GetBytes(i < _seats && _seat[i] != null ? _seat[i].RoundBet : 0L));
            return body;
        }

        // What the account buys in with: its gold at a gold table, else its chips.
        long Purse(Account __user)
        {
            return Gold ? __user.Gold : __user.Money;
        }

        // Chips taken from (negative) or paid back to the account, in the table's currency.
        void Pay(Account __user, long __chips)
        {
            if (Gold)
                __user.Gold += __chips;
            else
                __user.Money += __chips;
        }

        // A seat's state: seated, playing (folded), sitting out (the next hand while it plays this one).
        static uint State(Seat __s)
        {
            if (__s == null)
                return 0;
            uint state = __s.InHand ? ST_PLAY | (__s.Folded ? (uint)FPDefine.MD_ST_FOLDED_SEAT : 0) : ST_SITDOWN;
            return state | (!__s.SitOut ? 0 : __s.InHand ? (uint)FPDefine.MD_ST_SITOUTNEXTHAND : FPDefine.MD_ST_SITOUT);
        }

        // MPSC_SeatInfo (cSeat, dwSeatState): a seat's state to every viewer.
        void SeatInfo(sbyte __seat, uint __state)
        {
            ArrayList info = new ArrayList();
            info.Add((byte)__seat);
            info.AddRange(BitConverter.GetBytes(__state));
            Broadcast(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_INFO_TAG, info);
        }

        // MS_SeatData2: state, user no, chips, grade, level, income, nick 33, type, site, country 3,
        // monthly ranking, tournament wins, platform, icon, avatar 3 (the OFC table's seats too).
        internal static void WriteSeatData(ArrayList __body, uint __state, int __userNo, long __chips, string __name)
        {
            __body.AddRange(BitConverter.GetBytes(__state));
            __body.AddRange(BitConverter.GetBytes(__userNo));
            __body.AddRange(BitConverter.GetBytes(__chips));
            __body.Add((byte)0);
            __body.Add((byte)1);
            __body.AddRange(BitConverter.GetBytes(0L));
            JobsA.WriteText(__body, __name, 33);
            __body.Add((byte)0);
            __body.Add((byte)161);
            HS_PK_HEADER.WriteASCIIArray(__body, "US", 3);
            __body.Add((byte)0);
            __body.AddRange(BitConverter.GetBytes(0));
            __body.AddRange(new byte[5]);
        }

        void WriteSeatData(ArrayList __body, Seat __s)
        {
            WriteSeatData(__body, State(__s), __s == null ? 0 : __s.UserNo, __s == null ? 0L : __s.Chips, __s == null ? "" : __s.Name);
        }

        // A seat's hole cards as this receiver may see them: its own, or face down (128).
        void WriteCards(ArrayList __body, Seat __s, LobbySession __viewer)
        {
            bool has = __s != null && __s.InHand && __s.Cards != null;
            __body.Add((byte)(has ? _hole : 0));
            for (int c = 0; c < _hole; c++)
                __body.Add(!has ? (byte)0 : __s.Session == __viewer ? __s.Cards[c] : (byte)128);
        }

        /// <summary>
        /// MPCS_SitDownReq (bType 1 sit, 0 stand; bAutoSitdownType; cSeat): seat-down (3/50), then the
        /// buy-in info (19/52) once the client knows its seat; standing gives the table chips back.
        /// </summary>
        public void OnSitDown(LobbySession __session, byte __type, sbyte __seat)
        {
            lock (this)
            {
                Seat mine = SeatOf(__session);
                if (__type == 0)
                {
                    if (mine != null)
                        Stand(mine);
                    return;
                }
                if (mine != null || __seat < 0 || __seat >= _seats || _seat[__seat] != null || __session.User == null)
                    return;
                Account user = __session.User;
                Seat s = new Seat { No = __seat, Session = __session, User = user, UserNo = user.UserNo, Name = string.IsNullOrEmpty(user.Nickname) ? user.Id : user.Nickname };
                _seat[__seat] = s;
                user.WaitTables.Remove(No);
                ArrayList down = new ArrayList();
                down.Add((byte)s.No);
                WriteSeatData(down, s);
                Broadcast(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN2_TAG, down);
                ArrayList buyin = new ArrayList();
                buyin.Add((byte)MPSC_BuyinInfo.Type.eBI_NORMAL);
                buyin.Add((byte)s.No);
                buyin.AddRange(BitConverter.GetBytes(Math.Min(BuyinMax, Purse(user))));
                buyin.AddRange(BitConverter.GetBytes(Math.Min(BuyinMin, Purse(user))));
                buyin.AddRange(BitConverter.GetBytes(Purse(user)));
                buyin.AddRange(BitConverter.GetBytes(Math.Min(BBlind * 50, Purse(user))));
                __session.Send(FPPacket_R.HPD_PLAY_R, FPPacket_R.MPSC_BUYIN_INFO_TAG, buyin);
            }
        }

        /// <summary>
        /// MPCS_AccountReq (bType, n64Cash): a buy-in within the range and the account's chips is
        /// taken from the account, answered with 19/55 and the account change 2/39; then a hand starts.
        /// </summary>
        public void OnBuyin(LobbySession __session, long __cash)
        {
            lock (this)
            {
                Seat s = SeatOf(__session);
                if (s == null || s.Chips > 0)
                    return;
                Account user = s.User;
                // Error 1: out of the range or more than the account holds.
                byte error = (byte)(__cash < BuyinMin || __cash > BuyinMax || __cash > Purse(user) ? 1 : 0);
                if (error == 0)
                {
                    Pay(user, -__cash);
                    s.Chips = __cash;
                }
                ArrayList res = new ArrayList();
                res.Add((byte)MPSC_AccountCashRes.Type.eAR_BUYIN);
                res.Add(error);
                res.Add((byte)s.No);
                res.AddRange(BitConverter.GetBytes(s.UserNo));
                res.AddRange(BitConverter.GetBytes(s.Chips));
                res.AddRange(BitConverter.GetBytes(Purse(user)));
                Broadcast(FPPacket_R.HPD_PLAY_R, FPPacket_R.MPSC_ACCOUNT_RES_TAG, res);
                SendAccount(s.Session, s.User);
                if (error == 0 && _turn < 0 && !_waitEnd)
                    StartHand();
            }
        }

        // MPSC_ChangeAccount (2/39), or the lobby's LMSC_AccountInfo3: MS_AccountInfo3 of the account,
        // under a sequence number newer than the login's (the client drops older ones).
        internal static void SendAccount(LobbySession __session, Account __user, int __hWord = FPPacket.HPD_SYS, int __lWord = FPPacket.MPSC_CHANGE_ACCOUNT3_TAG)
        {
            ArrayList body = new ArrayList();
            body.AddRange(BitConverter.GetBytes(JobsE.NextSeqNo(__user)));
            body.AddRange(BitConverter.GetBytes(__user.Money));
            body.AddRange(BitConverter.GetBytes((ushort)__user.Tickets.Values.Sum()));
            body.AddRange(BitConverter.GetBytes(InPlay(__user)));
            body.AddRange(BitConverter.GetBytes(0L));
            body.Add((byte)1);
            body.AddRange(BitConverter.GetBytes(0L));
            body.AddRange(BitConverter.GetBytes(0L));
            body.AddRange(BitConverter.GetBytes(__user.Gold));
            __session.Send(__hWord, __lWord, body);
        }

        /// <summary>
        /// The account (LMSC_AccountInfo3) to its lobby connection, if it has one, after a change the
        /// client asks nothing of (a registration, a rebuy, a prize); one broken meanwhile loses only that.
        /// </summary>
        internal static void TellLobby(Account __user)
        {
            LobbySession lobby = __user.Session;
            if (lobby == null)
                return;
            try
            {
                SendAccount(lobby, __user, FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMSC_ACCOUNT_INFO3_TAG);
            }
            catch (Exception e) when (e is ObjectDisposedException || e is System.IO.IOException)
            {
                // The lobby connection is broken: the client asks for its account at its next lobby visit.
            }
        }

        // The seat's chips go back to the account (a tournament's chips are not the account's: its
        // seat keeps them and its place for its player's return, unless they ran out); a player in a
        // hand folds first.
        void Stand(Seat __s)
        {
            if (__s.InHand && !__s.Folded && _turn >= 0)
                Apply(__s, FPDefine.MD_BTN_FOLD, 0, (byte)MPSC_HO_SelectInfo.Type.eSELECT_BY_CLOSE_REQUEST);
            if (_startChips != 0 && __s.Chips > 0)
                return;
            if (_startChips == 0)
                Pay(__s.User, __s.Chips);
            __s.Chips = 0;
            // What it bet this round stays in the pot.
            _pot += __s.RoundBet;
            _seat[__s.No] = null;
            SeatInfo(__s.No, 0);
            if (__s.Session != null)
            {
                SendAccount(__s.Session, __s.User);
                // ... and to its lobby connection, which a leaver (a table change) goes on reading.
                TellLobby(__s.User);
            }
            // The first account waiting for this table with a lobby connection is told of the free
            // seat (LMSC_WaitListNoticeReq: its MS_WaitInfo) and leaves the wait list.
            Account next = __s.Session?.Host.Accounts.FirstOrDefault(a => a.WaitTables.ContainsKey(No) && a.Session != null);
            if (next != null)
            {
                ArrayList notice = new ArrayList { next.WaitTables[No] };
                notice.AddRange(BitConverter.GetBytes((ushort)No));
                notice.Add((byte)__s.No);
                next.WaitTables.Remove(No);
                next.Session.Send(FPPacket_LSMC.HPD_LM_WAITLIST, FPPacket_LSMC.LMSC_WAITLIST_NOTICE_REQ_TAG, notice);
            }
        }

        /// <summary>
        /// MPBT_ConnectClose (1/3): the close info (1/4) to the leaver, who stands up (Stand) and
        /// leaves the table; a stage end that no connection is left to answer ends as its answer would.
        /// </summary>
        public void OnClose(LobbySession __session)
        {
            lock (this)
            {
                Seat s = SeatOf(__session);
                ArrayList body = new ArrayList();
                body.Add((byte)(s != null ? s.No : -1));
                // The leaver is told only of its close; the others see its seat emptied.
                _viewers.Remove(__session);
                if (s != null)
                    Stand(s);
                if (_viewers.Count == 0)
                    OnStageEnd(null);
                __session.Send(FPPacket.HPD_CONNECT, FPPacket.MPSC_CONNECT_CLOSE_INFO_TAG, body);
            }
        }

        /// <summary>
        /// A tournament player whose game is over (its result told): its seat's state to the table
        /// without the play reserve bit, no hand being its any more. The client then takes the seat as
        /// no longer its own (GameSceneManager.OnResSeatInfo), so its "again" and its exit leave the
        /// table without a close, which a refused "again" has already made.
        /// </summary>
        public void Over(LobbySession __session)
        {
            lock (this)
            {
                Seat s = SeatOf(__session);
                if (s != null)
                    SeatInfo(s.No, State(s));
            }
        }

        /// <summary>
        /// MPBT_HO_CheckOptionInfo / MPBT_OH_CheckOptionInfo (bType, bCheck, cSeat): told back to the
        /// table with the seat; type 2 (sit out next hand) keeps the seat out of the hands until it
        /// is unticked (I'm back), when a hand starts if none is running; the seat's state follows,
        /// with the reserve bit of a seat kept (GameSceneManager.OnResSeatInfo reads a state without
        /// it as the player's seat gone).
        /// </summary>
        public void OnCheckOption(LobbySession __session, byte __type, byte __check)
        {
            lock (this)
            {
                Seat s = SeatOf(__session);
                if (s == null)
                    return;
                Broadcast(_hw, FPPacketHO.MPBT_HO_CHECKOPTION_INFO_TAG, new ArrayList(new[] { __type, __check, (byte)s.No }));
                if (__type != (byte)MPBT_HO_CheckOptionInfo.Type.eCI_SITOUTNEXTHAND)
                    return;
                s.SitOut = __check != 0;
                SeatInfo(s.No, State(s) | FPDefine.MD_ST_PLAY_RESERVE);
                if (!s.SitOut && _turn < 0 && !_waitEnd)
                    StartHand();
            }
        }

        /// <summary>
        /// MPCS_UserProfileReq (3/1810, nUserNo) -> MPSC_UserProfileRes (3/1811): the seated player's
        /// hands, largest pot and wins, Hold'em and Omaha win rates, no tournament prizes, and the
        /// share of each action (raise, call, fold, check).
        /// </summary>
        public void OnProfile(LobbySession __session, int __userNo)
        {
            lock (this)
            {
                Seat s = Seated.FirstOrDefault(o => o.UserNo == __userNo);
                if (s == null)
                    return;
                Account a = s.User;
                int actions = Math.Max(1, a.Actions.Sum());
                ArrayList body = new ArrayList();
                body.AddRange(BitConverter.GetBytes(a.Hands.Sum()));
                body.AddRange(BitConverter.GetBytes(a.MaxGain));
                body.AddRange(BitConverter.GetBytes(a.Wins.Sum()));
                for (int g = 0; g < 2; g++)
                    body.Add((byte)(a.Wins[g] * 100 / Math.Max(1, a.Hands[g])));
                body.AddRange(new byte[24]);
                foreach (int n in a.Actions)
                    body.Add((byte)(n * 100 / actions));
                __session.Send(FPPacket.HPD_PLAY, FPPacket.MPSC_USER_PROFILE_RES_TAG, body);
            }
        }

        /// <summary>A chat or emoticon (MPBT_SysMsg, MPBT_DefinedMsg) passed on to everyone at the table.</summary>
        public void PassOn(byte[] __pk)
        {
            lock (this)
            {
                ArrayList body = new ArrayList();
                for (int i = HS_PK_HEADER.header_length; i < __pk.Length; i++)
                    body.Add(__pk[i]);
                Broadcast(BitConverter.ToUInt16(__pk, 2), BitConverter.ToUInt16(__pk, 4), body);
            }
        }

        // ---- a hand ----

        void SendState(uint __state)
        {
            _state = __state;
            Broadcast(FPPacket.HPD_PLAY, FPPacket.MPSC_TABLE_STATE_TAG, new ArrayList(BitConverter.GetBytes(__state)));
        }

        // Needs two seats with chips; the house player buys in again when it has none.
        void StartHand()
        {
            if (_startChips == 0 && _seat[0] != null && _seat[0].Chips < BBlind)
                _seat[0].Chips = BuyinMax;
            List<Seat> players = Seated.Where(s => s.Chips >= (_startChips == 0 ? BBlind : 1) && !s.SitOut).ToList();
            if (players.Count < 2)
                return;
            _stageNo++;
            _pot = 0;
            _curBet = 0;
            _board = new byte[5];
            _boardCount = 0;
            List<byte> cards = Enumerable.Range(1, 52).Select(c => (byte)c).OrderBy(c => _random.Next()).ToList();
            _deck = new Queue<byte>(cards);
            uint mark = 0;
            foreach (Seat s in Seated)
            {
                s.InHand = players.Contains(s);
                s.Folded = false;
                s.RoundBet = 0;
                s.Cards = null;
                if (s.InHand)
                    mark |= 1u << s.No;
            }
            _dealer = Next(_dealer, o => o.InHand);
            JobsE.Dealt(this, players.Select(o => (o.User, o.Chips)));
            SendState((uint)FPDefineTableState.HO_STATE_START_TIME);
            ArrayList stage = new ArrayList();
            stage.AddRange(BitConverter.GetBytes(_stageNo));
            stage.Add((byte)_dealer);
            stage.AddRange(BitConverter.GetBytes(mark));
            Broadcast(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_INFO_TAG, stage);
            SendState((uint)FPDefineTableState.HO_STATE_BLIND);
            // Heads-up the dealer posts the small blind; otherwise the seat after the dealer does.
            Func<Seat, bool> playing = o => o.InHand && !o.Folded;
            Seat sb = players.Count == 2 ? _seat[_dealer] : _seat[Next(_dealer, playing)];
            Seat bb = _seat[Next(sb.No, playing)];
            Blind(sb, FPDefine.MD_BTN_SMALL, SBlind);
            Blind(bb, FPDefine.MD_BTN_BIG, BBlind);
            foreach (Seat s in players)
                s.Cards = Enumerable.Range(0, _hole).Select(i => _deck.Dequeue()).ToArray();
            foreach (LobbySession viewer in _viewers)
            {
                ArrayList dealt = new ArrayList();
                for (int i = 0; i < _arrays; i++)
                    WriteCards(dealt, i < _seats ? _seat[i] : null, viewer);
                viewer.Send(_hw, FPPacketHO.MPSC_HO_DEALTCARD_INFO_TAG, dealt);
            }
            SendState((uint)FPDefineTableState.HO_STATE_BET_FIRST);
            foreach (Seat s in players)
                s.Acted = false;
            Ask(Next(bb.No, playing));
        }

        // The next seat after this one that holds (a seat with chips before a hand, one still in it during a hand).
        sbyte Next(sbyte __from, Func<Seat, bool> __holds)
        {
            for (int i = 1; i <= _seats; i++)
            {
                Seat s = _seat[(__from + i + _seats) % _seats];
                if (s != null && __holds(s))
                    return s.No;
            }
            return __from;
        }

        void Blind(Seat __s, uint __flag, long __amount)
        {
            long bet = Math.Min(__amount, __s.Chips);
            __s.Chips -= bet;
            __s.RoundBet += bet;
            _curBet = Math.Max(_curBet, __s.RoundBet);
            ArrayList body = new ArrayList();
            body.Add((byte)__s.No);
            body.AddRange(BitConverter.GetBytes(__s.Chips));
            body.AddRange(BitConverter.GetBytes(__flag));
            body.AddRange(BitConverter.GetBytes(bet));
            body.AddRange(BitConverter.GetBytes(0L));
            body.AddRange(BitConverter.GetBytes(__s.Chips + __s.RoundBet));
            Broadcast(_hw, FPPacketHO.MPSC_HO_BLIND_INFO_TAG, body);
        }

        // The turn request (0x117) to the acting seat only; the house player answers at once.
        void Ask(sbyte __seat)
        {
            _turn = __seat;
            _actionId++;
            Seat s = _seat[__seat];
            long toCall = Math.Min(_curBet - s.RoundBet, s.Chips);
            // The least bet (a big blind) or raise (the call and a big blind); a stack that it takes
            // whole is offered the all-in instead.
            long least = toCall + BBlind;
            uint flags = FPDefine.MD_BTN_FOLD;
            if (toCall == 0)
                flags |= FPDefine.MD_BTN_CHECK;
            else if (toCall >= s.Chips)
                flags |= FPDefine.MD_BTN_ALLIN_CALL;
            else
                flags |= FPDefine.MD_BTN_CALL;
            if (toCall < s.Chips)
                flags |= s.Chips <= least ? FPDefine.MD_BTN_ALLIN_RAISE : toCall == 0 ? FPDefine.MD_BTN_BET : FPDefine.MD_BTN_RAISE;
            // The quick amounts (low, middle, high) as the buttons name them: before the flop
            // multiples of the table's bet (Hold'em x3, x4, x6; Omaha x2, x3 and the pot), after it
            // half, two thirds and the whole pot (with the call: pot-limit sizes); each offered
            // where it is a bet or raise the stack can make.
            long pot = _pot + Seated.Sum(o => o.RoundBet) + toCall;
            long bet = Math.Max(_curBet, BBlind);
            bool first = _state == (uint)FPDefineTableState.HO_STATE_BET_FIRST;
            long[] quick = first ? (Omaha ? new[] { 2 * bet - s.RoundBet, 3 * bet - s.RoundBet, toCall + pot } : new[] { 3 * bet - s.RoundBet, 4 * bet - s.RoundBet, 6 * bet - s.RoundBet })
                : new[] { toCall + pot / 2, toCall + pot * 2 / 3, toCall + pot };
            uint[] quickFlags = first ? new[] { FPDefine.MD_BTN_2MULTIPLE, FPDefine.MD_BTN_4MULTIPLE, FPDefine.MD_BTN_6MULTIPLE }
                : new[] { FPDefine.MD_BTN_HALF_BETPOT, FPDefine.MD_BTN_TWOTHIRDS_BETPOT, FPDefine.MD_BTN_BETPOT };
            for (int q = 0; q < 3; q++)
                if ((flags & (FPDefine.MD_BTN_BET | FPDefine.MD_BTN_RAISE)) != 0 && quick[q] >= least && quick[q] <= s.Chips)
                    flags |= quickFlags[q];
            if (s.Session == null)
            {
                Apply(s, toCall == 0 ? FPDefine.MD_BTN_CHECK : flags & (FPDefine.MD_BTN_CALL | FPDefine.MD_BTN_ALLIN_CALL), toCall, 0);
                return;
            }
            ArrayList body = new ArrayList();
            body.Add((byte)s.No);
            body.AddRange(BitConverter.GetBytes(s.Chips));
            body.AddRange(BitConverter.GetBytes(flags));
            body.AddRange(BitConverter.GetBytes(s.Chips + s.RoundBet));
            // The bet: what is left to call, or when nothing is, the least bet (a big blind).
            body.AddRange(BitConverter.GetBytes(toCall > 0 ? toCall : Math.Min(BBlind, s.Chips)));
            body.AddRange(BitConverter.GetBytes(Math.Min(least, s.Chips)));
            body.AddRange(BitConverter.GetBytes(s.Chips));
            for (int q = 2; q >= 0; q--)
                body.AddRange(BitConverter.GetBytes(quick[q]));
            body.AddRange(BitConverter.GetBytes(_actionId));
            // The turn's time to every seat (3/66), the request, then the time bank left to the seat
            // (3/128, its button enabled) and to every seat (3/130, the bank taken when the turn's time runs out).
            Broadcast(FPPacket.HPD_PLAY, FPPacket.MPSC_TIME_INFO_TAG, new ArrayList { (byte)MPSC_TimeInfo.TimerType.eTI_NORMAL, _turnTime, (byte)s.No });
            s.Session.Send(_hw, FPPacketHO.MPSC_HO_SELECT_REQ_TAG, body);
            if (s.BankUsed < _timeBank)
            {
                s.Session.Send(FPPacket.HPD_PLAY, FPPacket.MPSC_TIMEBANK_USE_REQ_TAG, new ArrayList { (byte)(_timeBank - s.BankUsed), (byte)0 });
                BankInfo(s);
            }
            Clock(_turnTime);
        }

        // The clock of this turn: when the seconds pass unanswered, the seat is acted for. The
        // client reports its own time-out (3/67) by its frames' clock, which may fall behind this
        // one: the clock gives it twice the time and two seconds.
        void Clock(int __seconds)
        {
            uint action = _actionId;
            _clock?.Dispose();
            _clock = new System.Threading.Timer(o =>
            {
                lock (this)
                {
                    try
                    {
                        if (_turn >= 0 && _actionId == action)
                            TimeOut(_seat[_turn]);
                    }
                    catch (Exception e) when (e is ObjectDisposedException || e is System.IO.IOException)
                    {
                        // A connection at the table has closed (the server stopped).
                    }
                }
            }, null, (__seconds * 2 + 2) * 1000, System.Threading.Timeout.Infinite);
        }

        // A turn that ran out: checked when it costs nothing, else folded.
        void TimeOut(Seat __s)
        {
            bool free = _curBet <= __s.RoundBet;
            Apply(__s, free ? FPDefine.MD_BTN_CHECK : FPDefine.MD_BTN_FOLD, 0, (byte)MPSC_HO_SelectInfo.Type.eSELECT_BY_TIMEOUT);
        }

        /// <summary>MPCS_TimeOutInfo (3/67): the client's report that its turn (and time bank) ran out.</summary>
        public void OnTimeOut(LobbySession __session, uint __actionId)
        {
            lock (this)
            {
                Seat s = SeatOf(__session);
                if (s != null && s.No == _turn && __actionId == _actionId)
                    TimeOut(s);
            }
        }

        // MPSC_TimeBankUseInfo (bTime, cSeat, bReserved): the seat's bank left, to every seat.
        void BankInfo(Seat __s)
        {
            Broadcast(FPPacket.HPD_PLAY, FPPacket.MPSC_TIMEBANK_USE_INFO_TAG, new ArrayList { (byte)(_timeBank - __s.BankUsed), (byte)__s.No, (byte)0 });
        }

        /// <summary>
        /// MPCS_TimeBankUseRes (3/129, the time bank button): the bank taken now, the turn going on
        /// for it, shown to every seat (3/130); MPCS_TimeBankStart (3/131, the turn's time ran out):
        /// the turn goes on for the bank.
        /// </summary>
        public void OnTimeBank(LobbySession __session, bool __start, uint __actionId)
        {
            lock (this)
            {
                Seat s = SeatOf(__session);
                if (s == null || s.No != _turn || __actionId != _actionId || s.BankUsed >= _timeBank)
                    return;
                Clock(_timeBank - s.BankUsed + (__start ? 0 : _turnTime));
                if (!__start)
                    BankInfo(s);
            }
        }

        /// <summary>MPCS_TimeBankEnd (3/132, bRemainTime): what is left of the seat's bank for its next turns.</summary>
        public void OnTimeBankEnd(LobbySession __session, byte __remain)
        {
            lock (this)
            {
                Seat s = SeatOf(__session);
                if (s != null)
                    s.BankUsed = Math.Max(s.BankUsed, _timeBank - __remain);
            }
        }

        /// <summary>MPCS_HO_SelectRes / MPCS_OH_SelectRes (dwBtnFlags, n64Bet, dwTableActionID) of the seat whose turn it is.</summary>
        public void OnSelect(LobbySession __session, uint __flags, long __bet, uint __actionId)
        {
            lock (this)
            {
                Seat s = SeatOf(__session);
                if (s == null || s.No != _turn || __actionId != _actionId)
                    return;
                Apply(s, __flags, __bet, (byte)MPSC_HO_SelectInfo.Type.eSELECT_BY_USER);
            }
        }

        // Applies an action, tells every seat (0x119) and moves the hand on.
        void Apply(Seat __s, uint __flags, long __bet, byte __by)
        {
            long toCall = Math.Max(0, _curBet - __s.RoundBet);
            long bet = 0;
            if ((__flags & FPDefine.MD_BTN_FOLD) != 0)
                __s.Folded = true;
            else if ((__flags & (FPDefine.MD_BTN_CALL | FPDefine.MD_BTN_ALLIN_CALL)) != 0)
                bet = Math.Min(toCall, __s.Chips);
            else if ((__flags & (FPDefine.MD_BTN_BET | FPDefine.MD_BTN_RAISE | FPDefine.MD_BTN_ALLIN_RAISE)) != 0)
                bet = Math.Min(Math.Max(__bet, toCall + BBlind), __s.Chips);
            __s.Chips -= bet;
            __s.RoundBet += bet;
            int kind = __s.Folded ? 2 : bet == 0 ? 3 : __s.RoundBet > _curBet ? 0 : 1;
            __s.User.Actions[kind]++;
            JobsBreak.Acted(__s.User, No, kind);
            JobsD.Acted(this, __s.Session, kind == 0, bet > 0 && __s.Chips == 0);
            if (__s.RoundBet > _curBet)
            {
                _curBet = __s.RoundBet;
                foreach (Seat o in InHand)
                    o.Acted = false;
            }
            __s.Acted = true;
            ArrayList body = new ArrayList();
            body.Add(__by);
            body.Add((byte)__s.No);
            body.AddRange(BitConverter.GetBytes(__s.Chips));
            body.AddRange(BitConverter.GetBytes(__flags));
            body.AddRange(BitConverter.GetBytes(bet));
            body.AddRange(BitConverter.GetBytes(__s.Chips + __s.RoundBet));
            Broadcast(_hw, FPPacketHO.MPSC_HO_SELECT_INFO_TAG, body);
            Proceed();
        }

        void Proceed()
        {
            List<Seat> live = InHand.ToList();
            if (live.Count == 1)
            {
                Settle();
                return;
            }
            Seat next = live.Where(o => o.Chips > 0 && (!o.Acted || o.RoundBet < _curBet)).OrderBy(o => (o.No - _turn - 1 + _seats) % _seats).FirstOrDefault();
            if (next != null && (live.Count(o => o.Chips > 0) > 1 || next.RoundBet < _curBet))
            {
                Ask(next.No);
                return;
            }
            // The round is over: its bets go to the pot and the next cards come, or the showdown.
            ReturnUncalled();
            foreach (Seat o in Seated)
            {
                _pot += o.RoundBet;
                o.RoundBet = 0;
                o.Acted = false;
            }
            _curBet = 0;
            while (_boardCount < 5)
            {
                if (_boardCount == 0)
                {
                    SendState((uint)FPDefineTableState.HO_STATE_BET_SECOND);
                    ArrayList flop = new ArrayList();
                    for (int i = 0; i < 3; i++)
                        flop.Add(_board[_boardCount++] = _deck.Dequeue());
                    Broadcast(_hw, FPPacketHO.MPSC_HO_BCARD3_INFO_TAG, flop);
                }
                else
                {
                    SendState(_boardCount == 3 ? (uint)FPDefineTableState.HO_STATE_BET_THIRD : (uint)FPDefineTableState.HO_STATE_BET_THIRD << 1);
                    ArrayList one = new ArrayList();
                    one.Add((byte)_boardCount);
                    one.Add(_board[_boardCount++] = _deck.Dequeue());
                    Broadcast(_hw, FPPacketHO.MPSC_HO_BCARD1_INFO_TAG, one);
                }
                if (live.Count(o => o.Chips > 0) > 1)
                {
                    Ask(Next(_dealer, o => o.InHand && !o.Folded && o.Chips > 0));
                    return;
                }
            }
            Settle();
        }

        // The part of the round's largest bet that no other seat matched (beyond an all-in stack, or
        // not called at all) goes back to its bettor (0x130: seat, chips back, the seat's chips).
        void ReturnUncalled()
        {
            Seat top = Seated.OrderByDescending(o => o.RoundBet).First();
            long back = top.RoundBet - Seated.Where(o => o != top).Select(o => o.RoundBet).DefaultIfEmpty(0).Max();
            if (back <= 0)
                return;
            top.RoundBet -= back;
            top.Chips += back;
            ArrayList body = new ArrayList();
            body.Add((byte)top.No);
            body.AddRange(BitConverter.GetBytes(back));
            body.AddRange(BitConverter.GetBytes(top.Chips));
            Broadcast(_hw, FPPacketHO.MPSC_HO_RETURNCHIP_INFO_TAG, body);
        }

        // Showdown (or a fold): shown cards (0x113), hands (0x133), the pot (0x134), the result
        // (0x135), then the end request (3/69).
        void Settle()
        {
            _turn = -1;
            ReturnUncalled();
            foreach (Seat o in Seated)
            {
                _pot += o.RoundBet;
                o.RoundBet = 0;
            }
            List<Seat> live = InHand.ToList();
            bool show = live.Count > 1;
            SendState((uint)FPDefineTableState.HO_STATE_SHOW);
            Dictionary<Seat, (long score, uint flag, byte[] best)> hands = new Dictionary<Seat, (long, uint, byte[])>();
            foreach (Seat o in live)
            {
                if (show)
                {
                    ArrayList shown = new ArrayList();
                    shown.Add((byte)o.No);
                    shown.Add((byte)_hole);
                    shown.AddRange(o.Cards);
                    Broadcast(_hw, FPPacketHO.MPSC_HO_PCARD_INFO_TAG, shown);
                }
                hands[o] = show ? HandRank.Best(o.Cards, _board, Omaha) : (0L, 0u, new byte[5]);
            }
            ArrayList handsInfo = new ArrayList();
            for (int i = 0; i < _arrays; i++)
            {
                Seat o = i < _seats ? _seat[i] : null;
                bool has = o != null && hands.ContainsKey(o) && show;
                handsInfo.Add((byte)(has ? 1 : 0));
                handsInfo.AddRange(has ? hands[o].best : new byte[5]);
                handsInfo.AddRange(BitConverter.GetBytes(has ? hands[o].flag : 0u));
            }
            Broadcast(_hw, FPPacketHO.MPSC_HO_HANDS_INFO_TAG, handsInfo);
            long top = hands.Values.Max(h => h.score);
            List<Seat> winners = live.Where(o => hands[o].score == top).ToList();
            long[] won = new long[_arrays];
            foreach (Seat w in winners)
                won[w.No] = _pot / winners.Count;
            won[winners[0].No] += _pot % winners.Count;
            ArrayList pot = new ArrayList();
            pot.Add((byte)0);
            pot.AddRange(BitConverter.GetBytes(_pot));
            foreach (long w in won)
                pot.AddRange(BitConverter.GetBytes(w));
            Broadcast(_hw, FPPacketHO.MPSC_HO_POT_INFO_TAG, pot);
            foreach (Seat w in winners)
            {
                w.Chips += won[w.No];
                w.User.Wins[Omaha ? 1 : 0]++;
                w.User.MaxGain = Math.Max(w.User.MaxGain, won[w.No]);
            }
            foreach (Seat o in Seated.Where(o => o.InHand))
                o.User.Hands[Omaha ? 1 : 0]++;
            JobsD.Settled(this, Seated.Where(o => o.InHand).Select(o => (o.Session, show && !o.Folded)).ToList());
            JobsE.Settled(this, Seated.Where(o => o.InHand).Select(o => (o.User, o.Chips)));
            ArrayList result = new ArrayList();
            for (int i = 0; i < _arrays; i++)
                result.AddRange(BitConverter.GetBytes(i < _seats && _seat[i] != null ? _seat[i].Chips : 0L));
            for (int i = 0; i < _arrays; i++)
                result.AddRange(BitConverter.GetBytes(won[i]));
            Broadcast(_hw, FPPacketHO.MPSC_HO_RESULT_INFO_TAG, result);
            _pot = 0;
            _waitEnd = true;
            foreach (Seat b in Seated.Where(o => o.Session != null && o.Chips == 0).ToList())
                Busted?.Invoke(this, b.Session, b.No);
            Broadcast(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_END_REQ_TAG, new ArrayList());
        }

        /// <summary>
        /// Deals the next hand after a stage or a pause, unless one is running, a tournament's seat
        /// is free or it is on its break, or a player's seat has no connection at the table.
        /// </summary>
        public void Resume()
        {
            lock (this)
                if (_turn < 0 && !_waitEnd && !OnBreak && (_startChips == 0 || Array.IndexOf(_seat, null) < 0)
                    && Seated.All(s => s.Session == null || _viewers.Contains(s.Session)))
                    StartHand();
        }

        /// <summary>The number of the hand dealt last (its stage).</summary>
        public uint StageNo { get { return _stageNo; } }

        /// <summary>The stage of this number ended as its end answer would end it, if it still waits for it.</summary>
        public void EndStage(uint __stageNo)
        {
            lock (this)
                if (_stageNo == __stageNo)
                    OnStageEnd(null);
        }

        /// <summary>MPCS_StageEndRes (3/70): the stage clear (3/71), then the next hand.</summary>
        public void OnStageEnd(LobbySession __session)
        {
            lock (this)
            {
                if (!_waitEnd)
                    return;
                _waitEnd = false;
                foreach (Seat o in Seated)
                {
                    o.InHand = false;
                    o.Cards = null;
                }
                _state = 0;
                Broadcast(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG, new ArrayList());
                if (HandOver == null || HandOver(this))
                    Resume();
            }
        }
    
        /// <summary>
        /// The best five cards of a hand by the game's hand ranking (HandRanking_Calculator), ties
        /// broken by the ranks; Omaha uses exactly two hole cards and three of the board. The flag
        /// is the rank as the client names it (GameManager.GetStringJokbo: 2 high card ... 2048 royal flush).
        /// </summary>
        static class HandRank
        {
            static readonly uint[] Flags = { 2, 8, 16, 32, 64, 128, 256, 512, 1024, 2048 };

            public static (long score, uint flag, byte[] best) Best(byte[] __hole, byte[] __board, bool __omaha)
            {
                (long score, uint flag, byte[] best) top = (-1, 0, null);
                byte[] all = __hole.Concat(__board).ToArray();
                for (int mask = 0; mask < 1 << all.Length; mask++)
                {
                    int fromHole = Enumerable.Range(0, __hole.Length).Count(i => (mask & 1 << i) != 0);
                    if (CountBits(mask) != 5 || __omaha && fromHole != 2)
                        continue;
                    byte[] five = Enumerable.Range(0, all.Length).Where(i => (mask & 1 << i) != 0).Select(i => all[i]).ToArray();
                    int rank = 0;
                    int[] modi = new int[5];
                    new HandRanking_Calculator().checker(five.Select(c => (int)c).ToArray(), ref rank, ref modi);
                    // Aces high, except in the five-high straight.
                    int[] values = five.Select(c => (c - 1) % 13 == 0 ? 14 : (c - 1) % 13 + 1).ToArray();
                    if ((rank == 4 || rank == 8) && values.Contains(14) && values.Contains(2))
                        values = values.Select(v => v == 14 ? 1 : v).ToArray();
                    long score = rank;
                    foreach (int v in values.OrderByDescending(v => values.Count(w => w == v)).ThenByDescending(v => v))
                        score = score * 16 + v;
                    // The client reads the five as indexes (TableCardInfo.GetHICard): Hold'em 0-1 the
                    // hole cards and 2-6 the board; Omaha two hole indexes, then three board indexes.
                    int[] picked = Enumerable.Range(0, all.Length).Where(i => (mask & 1 << i) != 0).ToArray();
                    byte[] indexes = picked.Select((i, n) => (byte)(__omaha && n >= 2 ? i - __hole.Length : i)).ToArray();
                    if (score > top.score)
                        top = (score, Flags[rank], indexes);
                }
                return top;
            }

            static int CountBits(int __mask)
            {
                int n = 0;
                for (; __mask != 0; __mask &= __mask - 1)
                    n++;
                return n;
            }
        }
    }
}
