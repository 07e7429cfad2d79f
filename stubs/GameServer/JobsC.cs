// Stand-in answers of the game's lobby and game servers for jobs J22-J29 (own and private rooms, Sit & Go, tournaments).
using System;
using System.Collections;
using System.Threading;

namespace StubServer
{
    static class JobsC
    {
        // Tournament numbers of the Sit & Go games the stand-in starts.
        static int _lastTournamentNo = 7000;

        // The Sit & Go options the stand-in runs: option no, register money, fee.
        static readonly (ushort no, long money, long fee)[] SitAndGo = { (7, 10000, 1000) };

        // The scheduled tournament the stand-in lists: number, name, buy-in, fee; it starts an hour
        // after it is listed.
        const int TournamentNo = 9001;
        const string TournamentName = "Daily 10K";

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            // LMCS_CreateRoomReq (MS_CreateRoom, bAutoSitdownType, cSeat) -> LMSC_CreateRoomRes: the room
            // opened as a new table (JobsRooms) on the game server of its kind.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_CREATE_ROOM, FPPacket_LSMC.LMCS_CREATEROOM_REQ_TAG)] = (session, pk) =>
            {
                MS_CreateRoom req = new MS_CreateRoom();
                int at = req.ReadContents(pk, HS_PK_HEADER.header_length);
                Room room = JobsRooms.Open(session.Host, req, false);
                ArrayList body = new ArrayList();
                req.WriteContents(body);
                body.Add(JobsB.GSNo(room.SINo));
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
                body.Add(JobsB.GSNo(room.SINo));
                body.AddRange(new byte[] { 127, 0, 0, 1 });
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
            // an unknown option is ER_NO_TMS, chips short of money and fee (when not paying by ticket)
            // ER_NO_MONEY, else a new tournament on this listener, registered, its money and fee paid.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_QUAREVAN_TOURNAMENT, FPPacket_LSMC.LMCS_QUAREVAN_REGISTRATION_REQ_TAG)] = (session, pk) =>
            {
                ushort optionNo = BitConverter.ToUInt16(pk, HS_PK_HEADER.header_length);
                byte type = pk[HS_PK_HEADER.header_length + 2];
                byte error = (byte)LMSC_QuarevanRegistrationRes.E_ResultCode.ER_NO_TMS;
                long cost = 0;
                foreach (var o in SitAndGo)
                {
                    if (o.no == optionNo)
                    {
                        cost = type != FPDefineMC.MD_BT_TICKET ? o.money + o.fee : 0;
                        error = session.User.Money < cost ? (byte)LMSC_QuarevanRegistrationRes.E_ResultCode.ER_NO_MONEY : (byte)0;
                    }
                }
                int tournamentNo = 0;
                if (error == 0)
                {
                    tournamentNo = Interlocked.Increment(ref _lastTournamentNo);
                    session.User.Money -= cost;
                    session.User.Registrations.Add(tournamentNo);
                }
                ArrayList body = new ArrayList();
                body.AddRange(new byte[] { 127, 0, 0, 1 });
                body.AddRange(BitConverter.GetBytes((ushort)session.Host.LobbyPort));
                body.AddRange(BitConverter.GetBytes(tournamentNo));
                body.Add((byte)0);
                body.Add(error);
                session.Send(FPPacket_LSMC.HPD_QUAREVAN_TOURNAMENT, FPPacket_LSMC.LMSC_QUAREVAN_REGISTRATION_RES_TAG, body);
            };

            // LMCS_T_ListReq (bSINo) -> LMSC_T_ListRes (RES6: bSINo, wTournamentCnt, bSendAll, then per
            // tournament MS_T_TourInfo, wBustOutRanking, n64TotalPrize, the UTF-16 name): the one
            // tournament, registering, not yet joined by anyone.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMCS_T_LIST_REQ_TAG)] = (session, pk) =>
            {
                ArrayList body = new ArrayList();
                body.Add(pk[HS_PK_HEADER.header_length]);
                body.AddRange(BitConverter.GetBytes((ushort)1));
                body.Add((byte)(1 | 16));                                      // bSendAll: a fresh list, its last part
                body.AddRange(BitConverter.GetBytes(TournamentNo));
                body.AddRange(BitConverter.GetBytes((uint)DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds()));
                body.Add((byte)FPDefineMC.MD_BT_MONEY);                        // bBuyinType
                body.AddRange(BitConverter.GetBytes(10000u));                  // dwBuyin
                body.AddRange(BitConverter.GetBytes(1000u));                   // dwFee
                body.AddRange(BitConverter.GetBytes(100u));                    // lGuarantee in thousands
                body.Add((byte)0);                                             // bOptionType
                body.Add((byte)TournamentName.Length);
                body.AddRange(BitConverter.GetBytes((ushort)0));               // wTotalEntrantCnt
                body.Add((byte)FPDefineMC.MD_CTS_REGISTRATION);                // bCurrentState: registering
                body.Add((byte)0);                                             // bParticipated
                body.Add((byte)0);                                             // bTournamentType
                body.Add((byte)1);                                             // bSINo: Hold'em
                body.Add((byte)0);                                             // bGold
                body.Add((byte)1);                                             // bDisplaySkin: the chip lobby's
                body.AddRange(new byte[2 + 1 + 4]);                            // wPrizeFeeRate, bReEntryLimitedCount, dwAddonFee
                body.AddRange(BitConverter.GetBytes((ushort)0));               // wBustOutRanking
                body.AddRange(BitConverter.GetBytes(0L));                      // n64TotalPrize
                body.AddRange(System.Text.Encoding.Unicode.GetBytes(TournamentName));
                session.Send(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMSC_T_LIST_RES6_TAG, body);
            };

            // LMCS_TLRegistrationReq (nTournamentNo, bRegistrationType, szBuyinPassword 8) ->
            // LMSC_TLRegistrationRes (nTournamentNo, bRegistrationType, bErrorCode): the listed
            // tournament takes the registration, once (2, no such tournament, otherwise).
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMCS_TL_REGISTRATION_REQ_TAG)] = (session, pk) =>
            {
                int tournamentNo = BitConverter.ToInt32(pk, HS_PK_HEADER.header_length);
                ArrayList body = new ArrayList();
                body.AddRange(BitConverter.GetBytes(tournamentNo));
                body.Add(pk[HS_PK_HEADER.header_length + 4]);
                body.Add(tournamentNo == TournamentNo ? (byte)0 : (byte)2);
                if (tournamentNo == TournamentNo && !session.User.Registrations.Contains(tournamentNo))
                    session.User.Registrations.Add(tournamentNo);
                session.Send(FPPacket_LSMC.HPD_LM_T_DATA, FPPacket_LSMC.LMSC_TL_REGISTRATION_RES_TAG, body);
            };

            // MPCS_T_ConnectReq (FPPacket_T.HPD_CONNECT_T 33, MPCS_T_CONNECT_REQ_TAG 1: wClientType,
            // versions, platform, language, nTournamentNo, wTableNo, szUserID 51, szLoginToken 33,
            // nMCUserNo, bTakeMySeat) on the game connection ->
            // MPSC_ConnectRes (nUserNo) when the ID and token match the lobby login and the
            // tournament is one the stand-in runs.
            GameServerHost.LobbyAnswers[(33, 1)] = (session, pk) =>
            {
                int at = HS_PK_HEADER.header_length;
                int tournamentNo = BitConverter.ToInt32(pk, at + 8);
                Account user = session.Host.FindAccount(HS_PK_HEADER.ReadASCIIArray(pk, at + 14, 51));
                if (user == null || user.LoginToken != HS_PK_HEADER.ReadASCIIArray(pk, at + 65, 33)
                    || !(tournamentNo == TournamentNo || (tournamentNo > 7000 && tournamentNo <= _lastTournamentNo)))
                    return;
                session.User = user;
                session.Send(FPPacket.HPD_CONNECT, FPPacket.MPSC_CONNECT_RES_TAG, new ArrayList(BitConverter.GetBytes(user.UserNo)));
            };
        }
    }
}
