// Stand-in for the game's lobby server: the client's framing and cipher (the game's own HSSendBuffer/HSRecvBuffer), handshake, login and the lobby's start-up requests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;

namespace StubServer
{
    public class LobbyServer
    {
        readonly GameServerHost _host;
        readonly TcpListener _listener;
        readonly List<TcpClient> _clients = new List<TcpClient>();

        public LobbyServer(GameServerHost __host, TcpListener __listener)
        {
            _host = __host;
            _listener = __listener;
            GameServerHost.Listen(__listener, "StubServer.Lobby", Accept);
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_clients)
            {
                foreach (TcpClient client in _clients)
                    client.Close();
                _clients.Clear();
            }
        }

        void Accept(TcpClient __client)
        {
            lock (_clients)
            {
                _clients.Add(__client);
            }
            Thread thread = new Thread(() => new LobbySession(_host, __client).Run());
            thread.IsBackground = true;
            thread.Name = "StubServer.LobbySession";
            thread.Start();
        }
    }

    /// <summary>
    /// One client connection. Packets are the game's HS_PK_HEADER layout (Length, HWord, LWord,
    /// wKeyIndex, bRelay, bReserved, then the body), read as the client's WriteContent writes them
    /// and answered as the client's ReadContent reads them.
    /// </summary>
    public class LobbySession
    {
        readonly GameServerHost _host;
        readonly TcpClient _client;
        readonly HSRecvBuffer _recv = new HSRecvBuffer();
        readonly HSSendBuffer _send = new HSSendBuffer();
        NetworkStream _stream;

        // The account logged in on this connection (null before the login); answers read it.
        public Account User;
        public GameServerHost Host { get { return _host; } }

        public LobbySession(GameServerHost __host, TcpClient __client)
        {
            _host = __host;
            _client = __client;
        }

        public void Run()
        {
            _recv.InitBuf();
            _send.InitBuf();
            byte[] chunk = new byte[8192];
            try
            {
                _stream = _client.GetStream();
                _host.Write("[lobby] connected " + _client.Client.RemoteEndPoint);
                int read;
                while ((read = _stream.Read(chunk, 0, chunk.Length)) > 0)
                {
                    byte[] data = new byte[read];
                    Buffer.BlockCopy(chunk, 0, data, 0, read);
                    _recv.AddRecvData(data);
                    while (_recv.EndReadWaiting() > 0)
                        Handle((byte[])_recv.recvPacketData.ToArray(typeof(byte)));
                }
            }
            catch (Exception e)
            {
                _host.Write("[lobby] " + e.Message);
            }
            if (User != null)
                User.Online = false;
            _host.Write("[lobby] closed");
            if (User != null && User.Session == this)
                User.Session = null;
            _client.Close();
            // A game connection closed without MPBT_ConnectClose leaves its table as that close does (its seat stands).
            try
            {
                GameServerHost.LobbyAnswers[(FPPacket.HPD_CONNECT, FPPacket.MPBT_CONNECT_CLOSE_TAG)](this, new byte[HS_PK_HEADER.header_length]);
            }
            catch (Exception e) when (e is ObjectDisposedException || e is System.IO.IOException)
            {
                // What the close sends another connection (the wait list's notice to another account's lobby,
                // the next turn to another seat) found it broken: only that is lost.
            }
        }

        void Handle(byte[] __pk)
        {
            if (__pk.Length < HS_PK_HEADER.header_length)
                return;
            int hWord = BitConverter.ToUInt16(__pk, 2);
            int lWord = BitConverter.ToUInt16(__pk, 4);
            int at = HS_PK_HEADER.header_length;
            _host.Saw("packet " + hWord + "/" + lWord);
            _host.Packets.Enqueue(__pk);
            _host.Write("[lobby] packet " + hWord + "/" + lWord + " (" + __pk.Length + " bytes)");

            switch ((hWord, lWord))
            {
                case (FPPacket_LSMC.HSD_PK_SYSTEM, FPPacket_LSMC.HSD_PK_ALIVE_PING):
                    Send(FPPacket_LSMC.HSD_PK_SYSTEM, FPPacket_LSMC.HSD_PK_ALIVE_PING, new ArrayList());
                    break;
                case (FPPacket_LSMC.HSD_PK_SYSTEM, FPPacket_LSMC.HSD_PK_REQ_SECRET_NUM):
                    OnSecretNumReq();
                    break;
                case (FPPacket_LSMC.HSD_PK_SYSTEM, FPPacket_LSMC.HSD_PK_RPT_CL_SECRET):
                    break;
                case (FPPacket_LSMC.HPD_LM_SYNC, FPPacket_LSMC.LMCS_LOGIN_REQ4_TAG):
                    // LMCS_LoginReq4: szID 51, szPW 16, lMacAddress 8, bSiteKey, bPlatform, bLanguage...
                    // ...wMCVersion 2, bForceLoginYN.
                    OnLogin(__pk, HS_PK_HEADER.ReadASCIIArray(__pk, at + 51, 16), false, __pk[at + 80] != 0, at + 75,
                        FPPacket_LSMC.HPD_LM_SYNC, FPPacket_LSMC.LMSC_LOGIN_RES5_TAG);
                    break;
                case (FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMCS_LOGIN_BY_TOKEN_REQ3_TAG):
                    // LMCS_LoginByTokenReq3: szID 51, szLoginToken 33, bSiteKey, bPlatform, bLanguage...
                    OnLogin(__pk, HS_PK_HEADER.ReadASCIIArray(__pk, at + 51, 33), true, true, at + 84,
                        FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMSC_LOGIN_BY_TOKEN_RES5_TAG);
                    break;
                case (FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_FREEREFILL_GET_REQ_TAG):
                {
                    // LMSC_FreeRefillGetRes: n64FreeRefillMoney, bRemainFreeRefillCount, bDailyFreeRefillCount, the account's.
                    ArrayList body = new ArrayList();
                    body.AddRange(BitConverter.GetBytes(Account.FreeRefillMoney));
                    body.Add((byte)User.RefillsLeft);
                    body.Add((byte)Account.DailyFreeRefills);
                    Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_FREEREFILL_GET_RES_TAG, body);
                    break;
                }
                case (FPPacket_LSMC.HPD_QUAREVAN_TOURNAMENT, FPPacket_LSMC.LMCS_QUAREVAN_OPTION_LIST_2_REQ_TAG):
                {
                    // LMSC_QuarevanOptionListRes: bCount, bSendAll 1, the option and tournament the
                    // account plays in, then JobsC's options (MS_QuarevanOption).
                    ArrayList body = new ArrayList();
                    body.Add((byte)JobsC.SitAndGo.Length);
                    body.Add((byte)1);
                    JobsTournament.Tournament playing = JobsTournament.SitAndGoOf(User);
                    body.AddRange(BitConverter.GetBytes(playing == null ? (ushort)0 : playing.OptionNo));
                    body.AddRange(BitConverter.GetBytes(playing == null ? 0 : playing.No));
                    foreach (var o in JobsC.SitAndGo)
                    {
                        body.AddRange(BitConverter.GetBytes(o.no));
                        body.AddRange(BitConverter.GetBytes(o.money));
                        body.AddRange(BitConverter.GetBytes(o.fee));
                        body.Add((byte)(JobsTournament.TicketMoney == o.money ? 1 : 0));    // bTicketBuyinYn
                        body.Add(o.seats);
                        body.AddRange(BitConverter.GetBytes((ushort)0));                  // bUserCnt
                    }
                    Send(FPPacket_LSMC.HPD_QUAREVAN_TOURNAMENT, FPPacket_LSMC.LMSC_QUAREVAN_OPTION_LIST_2_RES_TAG, body);
                    break;
                }
                case (FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_SAFEBOX_DATA_REQ_TAG):
                {
                    // LMSC_SafeBoxDataRes: bErrorCode ER_NO, MS_SafeBoxData (daily loss limit, what may still
                    // be lost today, box, reserved: the account's), nMaxHistoryCount, todaySetLeftTime (JobsE).
                    ArrayList body = new ArrayList();
                    body.Add((byte)0);
                    body.AddRange(BitConverter.GetBytes(User.DailyLossLimit));
                    body.AddRange(BitConverter.GetBytes(JobsE.RemainingLoss(User)));
                    body.AddRange(BitConverter.GetBytes(User.SafeBox));
                    body.AddRange(new byte[8 + 4]);
                    body.AddRange(BitConverter.GetBytes(JobsE.LimitLockLeft(User)));
                    Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_SAFEBOX_DATA_RES_TAG, body);
                    break;
                }
                case (FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_SAFEBOX_HISTORY_REQ_TAG):
                {
                    // LMSC_SafeBoxHistoryRes: ER_EMPTY (11), nCount 0, bSendAll 1.
                    ArrayList body = new ArrayList();
                    body.Add((byte)11);
                    body.AddRange(BitConverter.GetBytes(0));
                    body.Add((byte)1);
                    Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_SAFEBOX_HISTORY_RES_TAG, body);
                    break;
                }
                default:
                    Action<LobbySession, byte[]> job;
                    if (GameServerHost.LobbyAnswers.TryGetValue((hWord, lWord), out job))
                    {
                        job(this, __pk);
                        break;
                    }
                    _host.Write("[lobby] no answer for " + hWord + "/" + lWord);
                    break;
            }
        }

        /// <summary>
        /// MPSC_SecretNumRes: eight numbers, sent under the initial state. The client then receives
        /// with [0],[1],[2],[7] and sends with [3..6] (Networker.OnSecretNumRes), so this side
        /// takes the pairs the other way round.
        /// </summary>
        void OnSecretNumReq()
        {
            uint[] secret = new uint[8];
            ArrayList body = new ArrayList();
            for (int i = 0; i < 8; i++)
            {
                secret[i] = (uint)RandomNumberGenerator.GetInt32(int.MaxValue);
                body.AddRange(BitConverter.GetBytes(secret[i]));
            }
            Send(FPPacket_LSMC.HSD_PK_SYSTEM, FPPacket_LSMC.HSD_PK_RES_SECRET_NUM, body);
            _send.SetState(secret[0], secret[1], secret[2], secret[7]);
            _recv.SetState(secret[3], secret[4], secret[5], secret[6]);
        }

        /// <summary>
        /// LMSC_LoginRes5 (or LMSC_LoginByTokenRes5): MS_DBLoginInfo5 then bErrorCode. The block is
        /// sent whole, zeroed, with an error code too, because the client reads it either way. The ID
        /// is at the body's start; site key and platform are echoed from __siteAt. An account logged in
        /// on another connection is refused unless the login is forced (then that connection is
        /// closed); a token login continues its own login.
        /// </summary>
        void OnLogin(byte[] __pk, string __secret, bool __byToken, bool __force, int __siteAt, int __hWord, int __lWord)
        {
            string id = HS_PK_HEADER.ReadASCIIArray(__pk, HS_PK_HEADER.header_length, 51);
            Account account = _host.FindAccount(id);
            LMSC_LoginRes.Code error = LMSC_LoginRes.Code.ER_NO;
            if (account == null)
                error = LMSC_LoginRes.Code.ER_NO_ID;
            else if (__secret != (__byToken ? account.LoginToken : account.Password) || __secret.Length == 0)
                error = LMSC_LoginRes.Code.ER_PASSWORD;
            else if (!account.Certified)
                error = LMSC_LoginRes.Code.ER_NO_CERTIFICATION;
            else if (account.Session != null && account.Session != this && !__force)
                error = LMSC_LoginRes.Code.ER_ALREADY_LOGINED;
            _host.Write("[lobby] login " + id + (__byToken ? " by token" : "") + " -> " + (byte)error);

            ArrayList body = new ArrayList();
            if (error == LMSC_LoginRes.Code.ER_NO)
            {
                if (!__byToken)
                    account.LoginToken = Guid.NewGuid().ToString("N");
                LobbySession other = account.Session;
                if (other != null && other != this && !__byToken)
                    other._client.Close();
                account.Session = this;
                User = account;
                account.Online = true;
                WriteLoginInfo(body, account, __pk[__siteAt], __pk[__siteAt + 1]);
            }
            else
            {
                body.AddRange(new byte[LoginInfoSize()]);
            }
            body.Add((byte)error);
            Send(__hWord, __lWord, body);
        }

        /// <summary>The layout that MS_DBLoginInfo5.ReadContents reads.</summary>
        static void WriteLoginInfo(ArrayList __body, Account __account, byte __siteKey, byte __platform)
        {
            // MS_AccountInfo
            __body.AddRange(BitConverter.GetBytes(1));                  // nAccountSeqNo
            __body.AddRange(BitConverter.GetBytes(__account.Money));    // n64TotalAccount
            __body.AddRange(BitConverter.GetBytes((ushort)__account.Tickets.Values.Sum()));  // wTicketCount
            __body.AddRange(BitConverter.GetBytes(Table.InPlay(__account)));  // n64TotalPlayMoney: its chips at tables
            __body.AddRange(BitConverter.GetBytes(0L));                 // n64RakeBack
            __body.Add((byte)1);                                        // bUserLevel
            __body.AddRange(BitConverter.GetBytes(0L));                 // n64FP
            // MS_DBLoginInfoBase
            HS_PK_HEADER.WriteASCIIArray(__body, __account.LoginToken, 33);
            __body.AddRange(BitConverter.GetBytes(__account.UserNo));
            JobsA.WriteText(__body, __account.Nickname, 33);            // osNickName
            __body.Add(__siteKey);                                      // bSiteKey
            __body.Add(__platform);                                     // bPlatform
            __body.Add((byte)1);                                        // bMale
            HS_PK_HEADER.WriteASCIIArray(__body, __account.Email ?? "", 64);  // szEmail
            __body.Add((byte)0);                                        // bEmailAuthorized
            HS_PK_HEADER.WriteASCIIArray(__body, "US", 3);              // szCountry
            __body.Add((byte)0);                                        // bUserType
            __body.Add((byte)0);                                        // havePremiumTicket
            // MS_DBLoginInfo3: szAvata 5, bChatBlock, nAgent
            __body.AddRange(new byte[5 + 1 + 4]);
            // MS_DBLoginInfo4: n64Diamond; MS_DBLoginInfo5: n64Gold
            __body.AddRange(BitConverter.GetBytes(0L));
            __body.AddRange(BitConverter.GetBytes(__account.Gold));
        }

        static int LoginInfoSize()
        {
            ArrayList probe = new ArrayList();
            WriteLoginInfo(probe, new Account { Id = "" }, 0, 0);
            return probe.Count;
        }

        /// <summary>Frames the packet as HS_PK_HEADER.WritePacket does and scrambles it with the send state.</summary>
        public void Send(int __hWord, int __lWord, ArrayList __body)
        {
            RawPacket packet = new RawPacket((ushort)__hWord, (ushort)__lWord, __body);
            ArrayList plain = new ArrayList();
            packet.WritePacket(plain);
            byte[] bytes = (byte[])plain.ToArray(typeof(byte));
            lock (_send)
            {
                if (!_client.Connected)
                    return;     // closed: its table takes it off (Run)
                if (!_send.ScramblePacket(bytes, (uint)bytes.Length))
                {
                    _host.Write("[lobby] packet too long: " + __hWord + "/" + __lWord);
                    return;
                }
                byte[] wire = (byte[])_send.lpPacket.ToArray(typeof(byte));
                _stream.Write(wire, 0, wire.Length);
            }
        }

        /// <summary>To each of these connections (a table's viewers, the lobby's); one whose connection has closed (a table change drops it) leaves them.</summary>
        public static void SendAll(List<LobbySession> __viewers, int __hWord, int __lWord, ArrayList __body)
        {
            foreach (LobbySession s in __viewers.ToList())
            {
                try
                {
                    s.Send(__hWord, __lWord, __body);
                }
                catch (Exception e) when (e is ObjectDisposedException || e is System.IO.IOException)
                {
                    __viewers.Remove(s);
                }
            }
        }

        /// <summary>A reply whose body is already laid out.</summary>
        class RawPacket : HS_PK_HEADER
        {
            readonly ArrayList _body;

            public RawPacket(ushort __hWord, ushort __lWord, ArrayList __body)
            {
                HWord = __hWord;
                LWord = __lWord;
                _body = __body;
            }

            public override void WriteContent(ArrayList buffer)
            {
                buffer.AddRange(_body);
            }
        }
    }
}
