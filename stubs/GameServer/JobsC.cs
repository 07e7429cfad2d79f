// Stand-in answers of the game's lobby and game servers for jobs J22-J29 (own and private rooms, Sit & Go, tournaments).
using System;
using System.Collections;
using System.Linq;
using System.Threading;

namespace StubServer
{
    static class JobsC
    {
        // Tournament numbers of the Sit & Go games the stand-in starts.
        static int _lastTournamentNo = 7000;

        // The Sit & Go options the stand-in runs (UI_SitAndGo splits prizes for 3, 5 or 9 seats), six
        // as the quick start's slider has steps: option no, seats, register money, fee; the 5-seat one
        // of 10000 also takes the account's tickets (of its register money, as the ticket list says).
        internal static readonly (ushort no, byte seats, long money, long fee)[] SitAndGo = { (3, 3, 5000, 500), (5, 5, 10000, 1000), (9, 9, 50000, 5000),
            (13, 3, 20000, 2000), (15, 5, 30000, 3000), (19, 9, 100000, 10000) };

        // The scheduled tournament the stand-in lists: number, name.
        const int TournamentNo = 9001;
        const string TournamentName = "Daily 10K";

        // The scheduled tournament's buy-in and fee; it starts an hour after the stand-in begins (or
        // STUB_TOURNAMENT_START seconds), and plays at one 3-seat table: one rebuy (or a double one)
        // in its first two hands, then an add-on (the buy-in for 1500 chips), and one re-entry.
        internal const long Buyin = 10000;
        internal static readonly DateTimeOffset ScheduledStart = DateTimeOffset.UtcNow.AddSeconds(
            int.TryParse(Environment.GetEnvironmentVariable("STUB_TOURNAMENT_START"), out int seconds) ? seconds : 3600);
        internal static readonly JobsTournament.Tournament Scheduled = new JobsTournament.Tournament { No = TournamentNo, StartsAt = ScheduledStart, Seats = 3, Money = Buyin, Rebuys = 1,
            Double = true, RebuyHands = 2, AddOnMoney = Buyin, AddOnChips = 1500, ReEntries = 1 };
        static Timer _start;
        // Its game kind: Hold'em's as a tournament's (the kind + 100, Define.BITGAMETOURNA).
        const byte TournamentSINo = 101;

        static bool Started { get { return DateTimeOffset.UtcNow >= ScheduledStart; } }

        // A tournament's fee: a tenth of its buy-in.
        static long Fee(long __buyin)
        {
            return __buyin / 10;
        }

        // At a tournament's start: the start notice to each registered account's lobby connection.
        internal static void Start(JobsTournament.Tournament __t, byte __siNo)
        {
            lock (__t)
                foreach (Account user in __t.Players)
                    if (user.Session != null)
                        SendEntrance(user.Session, __t.No, __t.Seats, __siNo);
        }

        // LMSC_TLGameServerInfo (this listener as the tournament's game server, which the running
        // row's press connects to), then LMSC_TEntranceNotice2 (the same, tournament start, the
        // tournament's seats and game kind), so that the client connects.
        internal static void SendEntrance(LobbySession __session, int __no, int __seats, byte __siNo)
        {
            ArrayList body = new ArrayList();
            body.AddRange(JobsB.ServerIp);
            body.AddRange(BitConverter.GetBytes((ushort)__session.Host.LobbyPort));
            body.AddRange(BitConverter.GetBytes(__no));
            ArrayList server = new ArrayList(body);
            body.Add((byte)LMSC_TEntranceNotice2.Type.eTournamentStart);
            body.Add((byte)__seats);
            body.Add(__siNo);
            body.Add((byte)0);
            body.AddRange(new byte[8]);
            try
            {
                __session.Send(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMSC_TL_GAMESSERVER_INFO_TAG, server);
                __session.Send(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMSC_T_ENTRANCE_NOTICE_TAG, body);
            }
            catch (Exception)
            {
                // The connection closed meanwhile.
            }
        }

        // MS_T_TourInfo of the scheduled tournament as this account sees it: number, start, its
        // buy-in (chips or a ticket of it) and fee, a guarantee, its double buy-in, registering,
        // whether the account joined (or is out of it with a re-entry left), Hold'em, the chip lobby.
        static void WriteTourInfo(ArrayList __body, Account __user)
        {
            __body.AddRange(BitConverter.GetBytes(TournamentNo));
            __body.AddRange(BitConverter.GetBytes((uint)ScheduledStart.ToUnixTimeSeconds()));
            __body.Add((byte)(FPDefineMC.MD_BT_MONEY | FPDefineMC.MD_BT_TICKET));   // bBuyinType
            __body.AddRange(BitConverter.GetBytes((uint)Buyin));                   // dwBuyin
            __body.AddRange(BitConverter.GetBytes((uint)Fee(Buyin)));              // dwFee
            __body.AddRange(BitConverter.GetBytes(100u));                          // lGuarantee in thousands
            __body.Add((byte)FPDefineMC.MD_TOT_DOUBLE_BUYIN);                     // bOptionType: a double buy-in registers
            __body.Add((byte)TournamentName.Length);
            lock (Scheduled)
            {
                __body.AddRange(BitConverter.GetBytes((ushort)Scheduled.Players.Count));   // wTotalEntrantCnt
                __body.Add((byte)(Started ? FPDefineMC.MD_CTS_PLAY : FPDefineMC.MD_CTS_REGISTRATION));   // bCurrentState
                __body.Add((byte)(Scheduled.Players.Contains(__user) ? 1 : Scheduled.Out.Contains(__user) ? 2 : 0));   // bParticipated: 2 out, a re-entry left
            }
            __body.Add((byte)0);                                                   // bTournamentType
            __body.Add((byte)TournamentSINo);
            __body.Add((byte)0);                                                   // bGold
            __body.Add((byte)1);                                                   // bDisplaySkin: the chip lobby's
            __body.AddRange(new byte[2]);                                          // wPrizeFeeRate
            __body.Add((byte)Scheduled.ReEntries);                                 // bReEntryLimitedCount
            __body.AddRange(new byte[4]);                                          // dwAddonFee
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
        static void SitAndGoInfo(LobbySession __session, int __no)
        {
            JobsTournament.Tournament t = JobsTournament.Find(__no);
            if (t == null)
                return;
            var o = Array.Find(SitAndGo, x => x.no == t.OptionNo);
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
            TimeSpan due = ScheduledStart - DateTimeOffset.UtcNow;
            _start = new Timer(_ => Start(Scheduled, TournamentSINo), null, due > TimeSpan.Zero ? due : TimeSpan.Zero, Timeout.InfiniteTimeSpan);

            // LMCS_CreateRoomReq (MS_CreateRoom, bAutoSitdownType, cSeat) -> LMSC_CreateRoomRes: the room
            // opened as a new table (JobsRooms) on the game server of its kind.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_CREATE_ROOM, FPPacket_LSMC.LMCS_CREATEROOM_REQ_TAG)] = (session, pk) =>
            {
                MS_CreateRoom req = new MS_CreateRoom();
                int at = req.ReadContents(pk, HS_PK_HEADER.header_length);
                Room room = JobsRooms.Open(session.Host, req, false);
                ArrayList body = new ArrayList();
                req.WriteContents(body);
                body.Add(room.SINo);
                body.AddRange(BitConverter.GetBytes(room.TableNo));
                body.Add(pk[at]);
                body.Add(pk[at + 1]);
                body.Add((byte)0);
                session.Send(FPPacket_LSMC.HPD_LM_CREATE_ROOM, FPPacket_LSMC.LMSC_CREATEROOM_RES_TAG, body);
            };

            // LMCS_CreateFreeRoomReq (MS_CreateRoom) -> LMSC_CreateFreeRoomRes: the private match opened as
            // a new table with a join code (JobsRooms) on this listener, auto-sit.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_CREATE_ROOM, FPPacket_LSMC.LMCS_CREATE_FREEROOM_REQ_TAG)] = (session, pk) =>
            {
                MS_CreateRoom req = new MS_CreateRoom();
                req.ReadContents(pk, HS_PK_HEADER.header_length);
                Room room = JobsRooms.Open(session.Host, req, true);
                ArrayList body = new ArrayList();
                req.WriteContents(body);
                body.Add(room.SINo);
                body.AddRange(JobsB.ServerIp);
                body.AddRange(BitConverter.GetBytes((ushort)session.Host.LobbyPort));
                body.AddRange(BitConverter.GetBytes(room.TableNo));
                body.Add((byte)1);
                body.Add((byte)0xFF);
                body.Add((byte)0);
                session.Send(FPPacket_LSMC.HPD_LM_CREATE_ROOM, FPPacket_LSMC.LMSC_CREATE_FREEROOM_RES_TAG, body);
            };

            // lobby/api_FreeTableSitOpenMoney_get.asp (USN): the private-match limits; the account's chips
            // are what it may sit with.
            GameServerHost.WebAnswers["api_freetablesitopenmoney_get.asp"] = query =>
            {
                Account user = query.User("USN");
                long money = user == null ? 0 : user.Money;
                return "{\"ReturnCode\":0,\"AccountReal\":" + money + ",\"SitOpenMaxMoney\":" + money
                    + ",\"ViewMinMoney\":1000,\"ViewMaxMoney\":70000,\"SendMsg\":\"\"}";
            };

            // LMCS_QuarevanRegistrationReq (wQuarevanOptionNo, bRegistrationType) ->
            // LMSC_QuarevanRegistrationRes (MS_T_GSInfo, nTournamentNo, bRegistrationType, bErrorCode):
            // an unknown option is ER_NO_TMS, one already joined ER_ALREADY_REGISTRATION; by ticket
            // (MD_BT_TICKET) a ticket of the option's register money is spent (ER_NO_TICKET without
            // one), else chips short of money and fee are ER_NO_MONEY. Otherwise a new tournament on
            // this listener, whose other seats house players take one by one (JobsTournament.Sit),
            // and the account told to the lobby connection.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_QUAREVAN_TOURNAMENT, FPPacket_LSMC.LMCS_QUAREVAN_REGISTRATION_REQ_TAG)] = (session, pk) =>
            {
                ushort optionNo = BitConverter.ToUInt16(pk, HS_PK_HEADER.header_length);
                byte type = pk[HS_PK_HEADER.header_length + 2];
                Account user = session.User;
                var o = Array.Find(SitAndGo, x => x.no == optionNo);
                LMSC_QuarevanRegistrationRes.E_ResultCode error = LMSC_QuarevanRegistrationRes.E_ResultCode.ER_NO;
                int tournamentNo = 0;
                lock (user)
                {
                    if (o.no == 0)
                        error = LMSC_QuarevanRegistrationRes.E_ResultCode.ER_NO_TMS;
                    else if (JobsTournament.SitAndGoOf(user) != null)
                        error = LMSC_QuarevanRegistrationRes.E_ResultCode.ER_ALREADY_REGISTRATION;
                    else if (type == FPDefineMC.MD_BT_TICKET ? JobsTournament.SpendTicket(user, o.money) == 0 : user.Money < o.money + o.fee)
                        error = type == FPDefineMC.MD_BT_TICKET ? LMSC_QuarevanRegistrationRes.E_ResultCode.ER_NO_TICKET : LMSC_QuarevanRegistrationRes.E_ResultCode.ER_NO_MONEY;
                    else
                    {
                        if (type != FPDefineMC.MD_BT_TICKET)
                            user.Money -= o.money + o.fee;
                        tournamentNo = Interlocked.Increment(ref _lastTournamentNo);
                        JobsTournament.Open(tournamentNo, optionNo, o.seats, o.money, user);
                    }
                }
                ArrayList body = new ArrayList();
                body.AddRange(JobsB.ServerIp);
                body.AddRange(BitConverter.GetBytes((ushort)session.Host.LobbyPort));
                body.AddRange(BitConverter.GetBytes(tournamentNo));
                body.Add((byte)0);                                             // bRegistrationType: not a server move
                body.Add((byte)error);
                session.Send(FPPacket_LSMC.HPD_QUAREVAN_TOURNAMENT, FPPacket_LSMC.LMSC_QUAREVAN_REGISTRATION_RES_TAG, body);
                if (error == LMSC_QuarevanRegistrationRes.E_ResultCode.ER_NO)
                    Table.TellLobby(user);
            };

            // LMCS_QuarevanInplayConnectInfoReq (nInplayTournamentNo) -> LMSC_QuarevanInplayConnectInfoRes
            // (MS_T_GSInfo): this listener while the account plays that Sit & Go, port 0 once it is over.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_QUAREVAN_TOURNAMENT, FPPacket_LSMC.LMCS_QUAREVAN_INPLAY_CONNECT_INFO_REQ_TAG)] = (session, pk) =>
            {
                JobsTournament.Tournament t = JobsTournament.SitAndGoOf(session.User);
                bool playing = t != null && t.No == BitConverter.ToInt32(pk, HS_PK_HEADER.header_length);
                ArrayList body = new ArrayList();
                body.AddRange(JobsB.ServerIp);
                body.AddRange(BitConverter.GetBytes((ushort)(playing ? session.Host.LobbyPort : 0)));
                session.Send(FPPacket_LSMC.HPD_QUAREVAN_TOURNAMENT, FPPacket_LSMC.LMSC_QUAREVAN_INPLAY_CONNECT_INFO_RES_TAG, body);
            };

            // LMCS_T_ListReq (bSINo) -> LMSC_T_ListRes (RES6: bSINo, wTournamentCnt, bSendAll, then per
            // tournament MS_T_TourInfo, wBustOutRanking, n64TotalPrize, the UTF-16 name): the one
            // tournament, registering.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMCS_T_LIST_REQ_TAG)] = (session, pk) =>
            {
                ArrayList body = new ArrayList();
                body.Add(pk[HS_PK_HEADER.header_length]);
                body.AddRange(BitConverter.GetBytes((ushort)1));
                body.Add((byte)(1 | 16));                                      // bSendAll: a fresh list, its last part
                WriteTourInfo(body, session.User);
                body.AddRange(BitConverter.GetBytes((ushort)0));               // wBustOutRanking
                body.AddRange(BitConverter.GetBytes(0L));                      // n64TotalPrize
                body.AddRange(System.Text.Encoding.Unicode.GetBytes(TournamentName));
                session.Send(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMSC_T_LIST_RES6_TAG, body);
            };

            // LMCS_TMLobbyInfoReq (nTournamentNo) -> LMSC_TMLobbyInfoRes2: MS_T_TourInfo, MS_T_SemiInfo
            // (Hold'em, 9 seats, starting chips, its rebuys and add-on), MS_T_ChipInfo (buy-ins so far),
            // the seconds to the start, the entrants, then the name; a Sit & Go game's is SitAndGoInfo.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_MOBILE, FPPacket_LSMC.LMCS_TM_LOBBYINFO_REQ_TAG)] = (session, pk) =>
            {
                if (BitConverter.ToInt32(pk, HS_PK_HEADER.header_length) != TournamentNo)
                {
                    SitAndGoInfo(session, BitConverter.ToInt32(pk, HS_PK_HEADER.header_length));
                    return;
                }
                JobsTournament.Tournament t = Scheduled;
                ArrayList body = new ArrayList();
                WriteTourInfo(body, session.User);
                body.AddRange(new byte[] { 1, 0, (byte)t.Seats, 5, 5, 4 });     // bSINo, bGameType, bMaxSeat, level-up, break minutes, levels to a break
                body.AddRange(BitConverter.GetBytes((uint)JobsTournament.StartChips));
                body.Add((byte)t.Rebuys);                                      // bRebuyCount
                body.Add((byte)(t.AddOnMoney > 0 ? 1 : 0));                    // bAddonCount, dwAddon, dwAddonChips
                body.AddRange(BitConverter.GetBytes((uint)t.AddOnMoney));
                body.AddRange(BitConverter.GetBytes((uint)t.AddOnChips));
                body.AddRange(new byte[] { 10, 0 });                           // bMaxLevel, bAnteLevel
                body.AddRange(BitConverter.GetBytes((uint)ScheduledStart.ToUnixTimeSeconds()));
                body.AddRange(BitConverter.GetBytes((ushort)0));               // no description
                lock (t)
                    body.AddRange(BitConverter.GetBytes((ushort)t.Players.Count));
                body.AddRange(new byte[2 + 2 + 2]);                            // double buy-ins, rebuys, add-ons
                body.Add((byte)0);                                             // bPrizeSet
                body.AddRange(BitConverter.GetBytes((uint)Math.Max(0, (ScheduledStart - DateTimeOffset.UtcNow).TotalSeconds)));
                lock (t)
                    body.AddRange(BitConverter.GetBytes((ushort)t.Players.Count));
                body.AddRange(BitConverter.GetBytes((ushort)t.Seats));          // wMaxRegistration
                body.AddRange(BitConverter.GetBytes((ushort)2));                // wMinRegistration
                body.AddRange(BitConverter.GetBytes(0L));                       // n64PrizePerTicket
                body.AddRange(new byte[1 + 1 + 4 + 4]);                         // no ticket name, popup, prev, next
                body.AddRange(System.Text.Encoding.Unicode.GetBytes(TournamentName));
                session.Send(FPPacket_LSMC.HPD_MOBILE, FPPacket_LSMC.LMSC_TM_LOBBYINFO_RES2_TAG, body);
            };

            // LMCS_EnableTicketReq (nTournamentNo) -> LMSC_EnabelTicketRes (nTournamentNo,
            // bIncludeFeeYN, nTicketCnt): the account's tickets that pay this tournament's buy-in.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMCS_ENABLE_TICKET_REQ_TAG)] = (session, pk) =>
            {
                int tournamentNo = BitConverter.ToInt32(pk, HS_PK_HEADER.header_length);
                int count = tournamentNo == TournamentNo ? JobsTournament.TicketCount(session.User, Buyin) : 0;
                ArrayList body = new ArrayList();
                body.AddRange(BitConverter.GetBytes(tournamentNo));
                body.Add((byte)1);
                body.AddRange(BitConverter.GetBytes(count));
                session.Send(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMSC_ENABLE_TICKET_RES_TAG, body);
            };

            // LMCS_TLRegistrationReq (nTournamentNo, bRegistrationType, szBuyinPassword 8) ->
            // LMSC_TLRegistrationRes (nTournamentNo, bRegistrationType, bErrorCode). Types (MD_TRT_*):
            // 1 buy-in + fee, 2 double (two buy-ins, one fee), 3 a ticket, 4 a ticket and a buy-in,
            // 6 cancel (what was paid goes back). Errors: 2 no such tournament (or nothing to cancel),
            // 3 started already, 5 already registered, 6 chips short, 10 no ticket for it. After the
            // start only a player out of it with a re-entry left registers (a re-entry); the start
            // notice then brings it back to the table. The OFC tournament (OfcTournament) registers
            // the same way, its buy-in its own; its first registration sets its start. A registration
            // or its cancel tells the account (its chips, its tickets) to the lobby connection, and the
            // tournament's entrants (LMSC_TListChangePlayer: its number, its players) to every one.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMCS_TL_REGISTRATION_REQ_TAG)] = (session, pk) =>
            {
                int tournamentNo = BitConverter.ToInt32(pk, HS_PK_HEADER.header_length);
                byte type = pk[HS_PK_HEADER.header_length + 4];
                Account user = session.User;
                JobsTournament.Tournament t = tournamentNo == OfcTournament.No ? OfcTournament.Game : Scheduled;
                long buyin = t.Money;
                bool started = DateTimeOffset.UtcNow >= t.StartsAt;
                byte error = 0;
                lock (user)
                    lock (t)
                    {
                        bool registered = t.Paid.ContainsKey(user);
                        long money = type == FPDefineMC.MD_TRT_BUYIN ? buyin + Fee(buyin) : type == FPDefineMC.MD_TRT_DOUBLE_BUYIN ? 2 * buyin + Fee(buyin)
                            : type == FPDefineMC.MD_TRT_DOUBLE_TICKET ? buyin : 0;
                        bool ticket = type == FPDefineMC.MD_TRT_TICKET || type == FPDefineMC.MD_TRT_DOUBLE_TICKET;
                        if (tournamentNo != t.No || (type == FPDefineMC.MD_TRT_BUYIN_CANCEL && !registered))
                            error = 2;
                        else if (started && (type == FPDefineMC.MD_TRT_BUYIN_CANCEL || !t.Out.Contains(user)))
                            error = 3;
                        else if (type == FPDefineMC.MD_TRT_BUYIN_CANCEL)
                        {
                            (long paid, int ticketNo) = t.Paid[user];
                            user.Money += paid;
                            if (ticketNo != 0)
                                lock (user.Tickets)
                                    user.Tickets[ticketNo] = (user.Tickets.TryGetValue(ticketNo, out int n) ? n : 0) + 1;
                            t.Paid.Remove(user);
                            t.Players.Remove(user);
                            user.Registrations.Remove(tournamentNo);
                        }
                        else if (registered)
                            error = 5;
                        else if (user.Money < money)
                            error = 6;
                        else
                        {
                            int ticketNo = ticket ? JobsTournament.SpendTicket(user, buyin) : 0;
                            if (ticket && ticketNo == 0)
                                error = 10;
                            else
                            {
                                user.Money -= money;
                                t.Paid[user] = (money, ticketNo);
                                t.Players.Add(user);
                                user.Registrations.Add(tournamentNo);
                                if (t.Out.Remove(user))
                                    t.ReEntered[user] = (t.ReEntered.TryGetValue(user, out int n) ? n : 0) + 1;
                            }
                        }
                    }
                ArrayList body = new ArrayList();
                body.AddRange(BitConverter.GetBytes(tournamentNo));
                body.Add(type);
                body.Add(error);
                session.Send(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMSC_TL_REGISTRATION_RES_TAG, body);
                if (error == 0)
                {
                    Table.TellLobby(user);
                    ArrayList entrants = new ArrayList(BitConverter.GetBytes(tournamentNo));
                    lock (t)
                        entrants.AddRange(BitConverter.GetBytes((ushort)t.Players.Count));
                    LobbySession.SendAll(session.Host.Accounts.Where(a => a.Session != null).Select(a => a.Session).ToList(),
                        FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMSC_T_LIST_CHANGEPLAYER_TAG, entrants);
                }
                if (error == 0 && type != FPDefineMC.MD_TRT_BUYIN_CANCEL && t != Scheduled)
                    OfcTournament.Registered(t);
                else if (error == 0 && started && type != FPDefineMC.MD_TRT_BUYIN_CANCEL)
                    SendEntrance(session, TournamentNo, Scheduled.Seats, TournamentSINo);
            };

            // MPCS_T_ConnectReq (wClientType, versions, platform, language, nTournamentNo, wTableNo,
            // szUserID 51, szLoginToken 33, nMCUserNo, bTakeMySeat) on the game connection ->
            // MPSC_ConnectRes (nUserNo) when the ID and token match the lobby login and the
            // tournament is one the stand-in runs; a Sit & Go's or a tournament's player then sits at its
            // table (the OFC tournament's at an OFC table).
            GameServerHost.LobbyAnswers[(FPPacket_T.HPD_CONNECT_T, FPPacket_T.MPCS_T_CONNECT_REQ_TAG)] = (session, pk) =>
            {
                int at = HS_PK_HEADER.header_length;
                int tournamentNo = BitConverter.ToInt32(pk, at + 8);
                Account user = session.Host.FindAccount(HS_PK_HEADER.ReadASCIIArray(pk, at + 14, 51));
                if (user == null || user.LoginToken != HS_PK_HEADER.ReadASCIIArray(pk, at + 65, 33)
                    || !(tournamentNo == TournamentNo || tournamentNo == OfcTournament.No || (tournamentNo > 7000 && tournamentNo <= _lastTournamentNo)))
                    return;
                session.User = user;
                session.Send(FPPacket.HPD_CONNECT, FPPacket.MPSC_CONNECT_RES_TAG, new ArrayList(BitConverter.GetBytes(user.UserNo)));
                if (tournamentNo == OfcTournament.No)
                {
                    OfcTournament.Sit(session);
                    return;
                }
                JobsTournament.Tournament t = JobsTournament.Find(tournamentNo);
                if (t != null && !t.Finished && t.Players.Contains(user))
                    JobsTournament.Sit(session, t);
            };
        }
    }
}
