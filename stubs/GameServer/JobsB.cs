// Stand-in answers of the game's lobby and game servers for jobs J15-J21 (lobby lists and channels, daily-loss check, joining a cash table); the game server is this same listener.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace StubServer
{
    static class JobsB
    {
        // The cash-table options the lobby offers: option no, SINo (1 Holdem, 3 Omaha, 6 OFC, 24/25 their
        // gold rooms' stakes), seed; buy-in 20..100 big blinds (recommended 50). Each option has one table,
        // numbered as the option; any table number a game connection names is served (own rooms,
        // tournaments too). Six Hold'em and six Omaha stakes, one for each step of the quick start's
        // slider (GameQuickStart): four small ones below 50/100, whose table the table-change panel
        // steps up from to 500/1,000, the highest stake, which a recommendation (a quest's shortcut)
        // takes; the last is the monthly arena's (JobsE).
        static readonly (ushort no, byte siNo, long seed)[] Options = { (101, 1, 50), (102, 1, 500), (103, 1, 15), (104, 1, 20), (105, 1, 25), (106, 1, 40),
            (301, 3, 50), (302, 3, 500), (303, 3, 15), (304, 3, 20), (305, 3, 25), (306, 3, 40), (601, 6, 50), (2401, 24, 100), (2501, 25, 100),
            (JobsE.ArenaOption, JobsE.ArenaSINo, 100) };

        // Where every game server that the lobby names is (dwServerIp): this listener. There is one a
        // game kind offered, numbered as the kind (bGSNo).
        public static readonly byte[] ServerIp = { 127, 0, 0, 1 };

        // The logins (by their token) whose lobby was sent the table options and the game servers.
        static readonly HashSet<string> Listed = new HashSet<string>();

        // An option's seed (the first option's for an unknown one).
        public static long Seed(ushort __optionNo)
        {
            var o = Array.Find(Options, x => x.no == __optionNo);
            return o.no != 0 ? o.seed : Options[0].seed;
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            // LMCS_AccountCheckReq (the lobby on each visit, the table after a purchase): the account as
            // LMSC_AccountInfo3.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMCS_ACCOUNT_CHACK_REQ_TAG)] = (session, pk) =>
            {
                if (session.User != null)
                    Table.SendAccount(session, session.User, FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMSC_ACCOUNT_INFO3_TAG);
            };
            // LMCS_M_ViewChangeReq (bIsView): on entering the lobby view the first time a login, the table
            // options and the game servers (LMSC_TableOptionList, LMSC_GSList), which the client keeps
            // until its next login (new options would drop the money type that its table lists set).
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_MOBILE, FPPacket_LSMC.LMCS_M_VIEWCHANGE_REQ_TAG)] = (session, pk) =>
            {
                lock (Listed)
                    if (pk[HS_PK_HEADER.header_length] == 0 || !Listed.Add(session.User.LoginToken))
                        return;
                ArrayList body = new ArrayList();
                body.Add((byte)Options.Length);
                body.Add((byte)1);
                foreach (var o in Options)
                {
                    MS_TableOption option = new MS_TableOption();
                    option.wTableOptionNo = o.no;
                    option.n64SeedMoney = o.seed;
                    option.n64TableMoney = o.seed * 100;
                    option.bSINo = o.siNo;
                    option.wBuyInLimitMin = 20;
                    option.wBuyInLimitMax = 100;
                    option.wBuyInLimitRecommend = 50;
                    option.WriteContents(body);
                }
                session.Send(FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMSC_TABLEOPTION_LIST_TAG, body);
                // LMSC_GSList: bSINo, bGSCount, bSendAll, MS_GSInfo (bSINo, bGSNo, dwServerIp, wGSPort) per kind.
                byte[] kinds = Options.Select(o => o.siNo).Distinct().ToArray();
                ArrayList gs = new ArrayList { (byte)1, (byte)kinds.Length, (byte)1 };
                foreach (byte k in kinds)
                {
                    gs.AddRange(new byte[] { k, k });
                    gs.AddRange(ServerIp);
                    gs.AddRange(BitConverter.GetBytes((ushort)session.Host.LobbyPort));
                }
                session.Send(FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMSC_GSLIST_TAG, gs);
            };

            // mem/userDailyLossLimitRemainCntGet.asp: what the account may still lose today (JobsE) and its
            // loss limit (that same amount without one).
            GameServerHost.WebAnswers["userdailylosslimitremaincntget.asp"] = query =>
            {
                Account user = query.User("usn");
                long remaining = user == null ? 0 : JobsE.RemainingLoss(user);
                long limit = user == null || user.DailyLossLimit == 0 ? remaining : user.DailyLossLimit;
                return "{\"proc_stat\":0,\"LOSS_LIMIT_REMAIN\":[{\"user_daily_limit_chips\":" + remaining + ",\"public_daily_limit_chips\":" + limit
                    + ",\"proc_msg\":\"SUCCESS\",\"leftsecondtime\":3600}]}";
            };

            // LMCS_MTableListReq (bSINo) -> LMSC_MTableListRes: bSINo, the channel count, then an
            // MS_MCChannelInfo (option no, seed, table money, users, usable tables, seats, 5 reserved)
            // per option of that game kind: its one table, nobody seated, the game kind's full ring.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_MOBILE, FPPacket_LSMC.LMCS_M_TABLELIST_REQ_TAG)] = (session, pk) =>
            {
                byte siNo = pk[HS_PK_HEADER.header_length];
                ArrayList channels = new ArrayList();
                foreach (var o in Options)
                {
                    if (o.siNo != siNo)
                        continue;
                    channels.AddRange(BitConverter.GetBytes(o.no));
                    channels.AddRange(BitConverter.GetBytes(o.seed));
                    channels.AddRange(BitConverter.GetBytes(o.seed * 100));
                    channels.AddRange(BitConverter.GetBytes(0));
                    channels.AddRange(BitConverter.GetBytes(1));
                    channels.Add((byte)(FPDefine.IS_GAMEKIND_OMAHA(siNo) ? FPDefine.MD_OH_MAX_SEAT : FPDefine.MD_HO_MAX_SEAT));
                    channels.AddRange(new byte[5]);
                }
                ArrayList body = new ArrayList { siNo, (byte)(channels.Count / 32) };
                body.AddRange(channels);
                session.Send(FPPacket_LSMC.HPD_MOBILE, FPPacket_LSMC.LMSC_M_TABLELIST_RES_TAG, body);
            };

            // LMCS_MTableInfoReq (bSINo, wTableOptionNo) -> LMSC_MTableInfoRes: the game server (this
            // listener) and the option's table.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_MOBILE, FPPacket_LSMC.LMCS_M_TABLEINFO_REQ_TAG)] = (session, pk) =>
            {
                ArrayList body = new ArrayList();
                body.AddRange(ServerIp);
                body.AddRange(BitConverter.GetBytes((ushort)session.Host.LobbyPort));
                body.AddRange(BitConverter.GetBytes(BitConverter.ToUInt16(pk, HS_PK_HEADER.header_length + 1)));
                session.Send(FPPacket_LSMC.HPD_MOBILE, FPPacket_LSMC.LMSC_M_TABLEINFO_RES_TAG, body);
            };

            // LMCS_WaitListReq (bReqCount, bAdd, an MS_WaitInfo each: bGSNo, wTableNo, cSeat) ->
            // LMSC_WaitListRes (bAdd, bResCount, bErrorCode, the entries taken): the account joins or
            // leaves each table's wait list; a table not open is ER_NO_TABLE, one joined already
            // ER_ALREADY_ADD, one not joined ER_ALREADY_DEL, one the player sits at ER_PARTICIPATED_SEAT.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_WAITLIST, FPPacket_LSMC.LMCS_WAITLIST_REQ_TAG)] = (session, pk) =>
            {
                int at = HS_PK_HEADER.header_length;
                bool add = pk[at + 1] != 0;
                LMSC_WaitListRes.Code error = LMSC_WaitListRes.Code.ER_NO;
                ArrayList taken = new ArrayList();
                for (int i = 0, e = at + 2; i < pk[at]; i++, e += 4)
                {
                    ushort tableNo = BitConverter.ToUInt16(pk, e + 1);
                    Table table = Table.Find(session.Host, tableNo);
                    LMSC_WaitListRes.Code code = table == null ? LMSC_WaitListRes.Code.ER_NO_TABLE
                        : table.Seats(session.User) ? LMSC_WaitListRes.Code.ER_PARTICIPATED_SEAT
                        : session.User.WaitTables.ContainsKey(tableNo) == add ? (add ? LMSC_WaitListRes.Code.ER_ALREADY_ADD : LMSC_WaitListRes.Code.ER_ALREADY_DEL)
                        : LMSC_WaitListRes.Code.ER_NO;
                    if (code != LMSC_WaitListRes.Code.ER_NO)
                    {
                        error = code;
                        continue;
                    }
                    if (add)
                        session.User.WaitTables[tableNo] = pk[e];
                    else
                        session.User.WaitTables.Remove(tableNo);
                    for (int b = 0; b < 4; b++)
                        taken.Add(pk[e + b]);
                }
                ArrayList body = new ArrayList { (byte)(add ? 1 : 0), (byte)(taken.Count / 4), (byte)error };
                body.AddRange(taken);
                session.Send(FPPacket_LSMC.HPD_LM_WAITLIST, FPPacket_LSMC.LMSC_WAITLIST_RES_TAG, body);
            };

            // LMCS_WaitListNoticeRes (bGSNo, wTableNo, bNoThanks): the client connects to the table by
            // itself; nothing is answered.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_WAITLIST, FPPacket_LSMC.LMCS_WAITLIST_NOTICE_RES_TAG)] = (session, pk) => { };

            // MPCS_R_ConnectReq (wClientType, versions, platform, language, wTableNo, szTablePW 26,
            // szUserID 51, szLoginToken 33, bAutoSitdownType, cSeat) on the game connection ->
            // MPSC_ConnectRes (nUserNo) when the ID and token match the lobby login.
            GameServerHost.LobbyAnswers[(FPPacket_R.HPD_CONNECT_R, FPPacket_R.MPCS_R_CONNECT_REQ_TAG)] = (session, pk) =>
            {
                int at = HS_PK_HEADER.header_length;
                Account user = session.Host.FindAccount(HS_PK_HEADER.ReadASCIIArray(pk, at + 36, 51));
                if (user == null || user.LoginToken != HS_PK_HEADER.ReadASCIIArray(pk, at + 87, 33))
                    return;
                session.User = user;
                session.Send(FPPacket.HPD_CONNECT, FPPacket.MPSC_CONNECT_RES_TAG, new ArrayList(BitConverter.GetBytes(user.UserNo)));
                // Then the table: an option's table plays as the option says (OFC's: JobsOFC), a room as it was made (JobsRooms), any other number as Hold'em.
                ushort tableNo = BitConverter.ToUInt16(pk, at + 8);
                var o = Array.Find(Options, x => x.no == tableNo);
                if (o.siNo == FPDefine.MD_CLIENTTYPE_OFC)
                {
                    OfcTable.Get(session.Host, tableNo, o.seed).Join(session);
                    return;
                }
                Table.Get(session.Host, tableNo, FPDefine.IS_GAMEKIND_OMAHA(o.siNo), Seed(tableNo)).Join(session);
            };
        }
    }
}
