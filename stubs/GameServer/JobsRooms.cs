// Stand-in answers of the game's lobby and game servers for own rooms, secret rooms and private matches (J22, J23): each room is a table of the stand-in (Table), listed, described and joined from the rooms made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace StubServer
{
    /// <summary>A room a player made: its table, option, seats, option bits, password and (a private match) its join code.</summary>
    public class Room
    {
        public GameServerHost Host;
        public ushort TableNo;
        public byte SINo;
        public ushort OptionNo;
        public byte MaxSeat;
        public byte OptionType;
        public string Password = "";
        public int Code;
    }

    static class JobsRooms
    {
        // Table numbers the stand-in gives the rooms it opens.
        static int _lastTableNo = 500;
        static readonly Random Codes = new Random(16);

        /// <summary>The rooms made on every server of this process.</summary>
        public static readonly List<Room> Rooms = new List<Room>();

        /// <summary>Opens a room as a new table of its seats and option bits: Omaha for an Omaha kind, its blinds from the option's seed; a free room gets a five-digit join code.</summary>
        public static Room Open(GameServerHost __host, MS_CreateRoom __req, bool __free)
        {
            Room room = new Room { Host = __host, TableNo = (ushort)Interlocked.Increment(ref _lastTableNo), SINo = __req.bSINo, OptionNo = __req.wTableOptionNo,
                MaxSeat = __req.bMaxSeat, OptionType = __req.bOptionType, Password = __req.szTablePW ?? "" };
            lock (Rooms)
            {
                if (__free)
                    room.Code = Codes.Next(10000, 100000);
                Rooms.Add(room);
            }
            Table.Get(__host, room.TableNo, FPDefine.IS_GAMEKIND_OMAHA(room.SINo), JobsB.Seed(room.OptionNo),
                FPDefine.GAME_CURRENCY(room.SINo) == Define.E_Currency.eCurrency_Second, room.MaxSeat).OptionType = room.OptionType;
            return room;
        }

        static Room Find(GameServerHost __host, Predicate<Room> __match)
        {
            lock (Rooms)
                return Rooms.Find(r => r.Host == __host && __match(r));
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            int at = HS_PK_HEADER.header_length;

            // LMCS_TableListReq (bSINo) -> LMSC_TableList: bSINo, wTableCount, bSendAll, then per room of
            // that game kind MS_TableInfo (table no, option no, manual ante, max seat, option type; seated,
            // waiting; average pot, players to the flop, hands an hour; game server no).
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMCS_TABLELIST_REQ_TAG)] = (session, pk) =>
            {
                byte siNo = pk[at];
                ArrayList tables = new ArrayList();
                int count = 0;
                lock (Rooms)
                {
                    foreach (Room r in Rooms)
                    {
                        if (r.Host != session.Host || r.SINo != siNo || r.Code != 0)
                            continue;
                        count++;
                        tables.AddRange(BitConverter.GetBytes(r.TableNo));
                        tables.AddRange(BitConverter.GetBytes(r.OptionNo));
                        tables.AddRange(new byte[] { 0, r.MaxSeat, r.OptionType, 0, 0 });
                        tables.AddRange(new byte[8 + 1 + 1]);
                        tables.Add(r.SINo);
                    }
                }
                ArrayList body = new ArrayList { siNo };
                body.AddRange(BitConverter.GetBytes((ushort)count));
                body.Add((byte)1);
                body.AddRange(tables);
                session.Send(FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMSC_TABLELIST_TAG, body);
            };

            // LMCS_RoomListReq (bGSNo, wTableNo) -> LMSC_RoomListRes (bGSNo, wTableNo, seated, waiting,
            // bSendAll): 255 in bSendAll when no such room is open.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMCS_ROOMLIST_REQ_TAG)] = (session, pk) =>
            {
                ushort tableNo = BitConverter.ToUInt16(pk, at + 1);
                Room room = Find(session.Host, r => r.TableNo == tableNo);
                ArrayList body = new ArrayList { pk[at] };
                body.AddRange(BitConverter.GetBytes(tableNo));
                body.AddRange(new byte[] { 0, 0, room != null ? (byte)1 : (byte)255 });
                session.Send(FPPacket_LSMC.HPD_LM_DATA, FPPacket_LSMC.LMSC_ROOMLIST_RES_TAG, body);
            };

            // LMCS_TableInfoReq (bGSNo, wTableNo, bShowPassDlg) -> LMSC_TableInfoRes: the room's game
            // server (MS_GSInfo), table no, password, seats, whether to ask for the password (a room
            // with one), error 1 when no such room is open.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_TABLEINFO_REQ_TAG)] = (session, pk) =>
            {
                ushort tableNo = BitConverter.ToUInt16(pk, at + 1);
                Room room = Find(session.Host, r => r.TableNo == tableNo);
                ArrayList body = new ArrayList();
                body.AddRange(new byte[] { room != null ? room.SINo : (byte)0, pk[at] });
                body.AddRange(JobsB.ServerIp);
                body.AddRange(BitConverter.GetBytes((ushort)session.Host.LobbyPort));
                body.AddRange(BitConverter.GetBytes(tableNo));
                HS_PK_HEADER.WriteASCIIArray(body, room != null ? room.Password : "", FPDefineMC.MD_MAX_TABLE_PW);
                body.Add(room != null ? room.MaxSeat : (byte)0);
                body.Add((byte)(room != null && room.Password != "" ? pk[at + 3] : 0));
                body.Add((byte)(room != null ? 0 : 1));
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_TABLEINFO_RES_TAG, body);
            };

            // LMCS_FreeRoomInfoReq (nPassword: the join code) -> LMSC_FreeRoomInfoRes (bErrorCode, bGSNo,
            // server ip and port, wTableNo, nPassword): error 1 when no private match has that code.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_FREE_ROOM_INFO_REQ_TAG)] = (session, pk) =>
            {
                int code = BitConverter.ToInt32(pk, at);
                Room room = Find(session.Host, r => r.Code != 0 && r.Code == code);
                ArrayList body = new ArrayList { room != null ? (byte)0 : (byte)1, (byte)1 };
                body.AddRange(JobsB.ServerIp);
                body.AddRange(BitConverter.GetBytes((ushort)session.Host.LobbyPort));
                body.AddRange(BitConverter.GetBytes(room != null ? room.TableNo : (ushort)0));
                body.AddRange(BitConverter.GetBytes(code));
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_FREE_ROOM_INFO_RES_TAG, body);
            };

            // MPCS_CreateRoomReq (17/5: MPCS_R_ConnectReq's fields, then nMCUserNo, wTableOptionNo,
            // bOptionType, bMaxSeat) on the game connection: the maker of a room the lobby opened
            // enters it: MPSC_CreateRoomRes (ER_NO_OPTION for a table that is no room), MPSC_ConnectRes,
            // the table; a private match's code (MPSC_R_StatusInfo eSI_FREE_ROOM_PASSWORD).
            GameServerHost.LobbyAnswers[(FPPacket_R.HPD_CONNECT_R, 5)] = (session, pk) =>
            {
                Account user = session.Host.FindAccount(HS_PK_HEADER.ReadASCIIArray(pk, at + 36, 51));
                if (user == null || user.LoginToken != HS_PK_HEADER.ReadASCIIArray(pk, at + 87, 33))
                    return;
                ushort tableNo = BitConverter.ToUInt16(pk, at + 8);
                Room room = Find(session.Host, r => r.TableNo == tableNo);
                session.Send(FPPacket_R.HPD_CONNECT_R, 6, new ArrayList { room != null ? (byte)0 : (byte)MPSC_CreateRoomRes.Code.ER_NO_OPTION });
                if (room == null)
                    return;
                session.User = user;
                session.Send(FPPacket.HPD_CONNECT, FPPacket.MPSC_CONNECT_RES_TAG, new ArrayList(BitConverter.GetBytes(user.UserNo)));
                Table.Get(session.Host, tableNo, false, 0).Join(session);
                if (room.Code != 0)
                {
                    ArrayList status = new ArrayList { (byte)MPSC_R_StatusInfo.Type.eSI_FREE_ROOM_PASSWORD };
                    status.AddRange(BitConverter.GetBytes((long)room.Code));
                    session.Send(FPPacket_R.HPD_PLAY_R, 0x050, status);
                }
            };
        }
    }
}
