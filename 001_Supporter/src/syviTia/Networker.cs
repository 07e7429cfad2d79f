/*
 * Runs one TCP client connection that sends and receives block-scrambled packets over
 * SocketAsyncEventArgs callbacks. Initialize must be called first, then Connect. OnConnect sends a
 * secret-number request and starts receiving, and OnSecretNumRes loads the key values into both
 * scramblers, sends MPCS_SecretCLRPT and only then marks the connection connected. Outgoing bytes
 * queue in _send_buf and drain through one outstanding send at a time. Incoming bytes pile up in
 * _recv_buf until _hs_recv yields whole packets, which wait in _just_received for PopPacket.
 * Failures end in Disconnect, which records a numeric disconnect type.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;

namespace syviTia {
    public class Networker
    {
		/// <summary>
		/// Sizes the receive, decrypt and encrypt arrays and caps how many bytes one SendAsync
		/// takes from _send_buf.
		/// </summary>
		protected const int Init_Buffer_Size = 5524;

        /// <summary>
        /// Stays -1 until Initialize sets it; it is passed to the buffer helpers and to
        /// SocketReceiver.OnConnected.
        /// </summary>
        protected int _id = -1;
        protected string _server_ip;
        protected int _server_port;
        protected bool _isConnecting = false;
        protected bool _isConnected = false;
        protected bool _isRequestDisconnect = false;
        protected bool _isDisConnected = false;

        /// <summary>
        /// Landing area for every ReceiveAsync; its bytes are copied into _recv_buf right away, so
        /// the same array is reused for each read.
        /// </summary>
        protected byte[] _recv_unit = new byte[Init_Buffer_Size];
        /// <summary>
        /// Holds received bytes not yet consumed by _hs_recv. The front is trimmed by the raw size
        /// each decoded packet used, so a partial packet waits here for the next read.
        /// </summary>
        protected ArrayList _recv_buf = new ArrayList();

        /// <summary>
        /// Holds scrambled bytes waiting to be sent; SendPacket appends to it and OnSend trims it,
        /// both while holding a lock on this list.
        /// </summary>
        protected ArrayList _send_buf = new ArrayList();

        /// <summary>
        /// Each decoded packet is copied here, and a packet larger than this array makes
        /// recv_EndReadWaiting return -1.
        /// </summary>
        protected byte[] _recv_decripted = new byte[Init_Buffer_Size];
        /// <summary>
        /// Output of send_ScramblePacket, so one scrambled packet must fit in it.
        /// </summary>
        protected byte[] _send_encripted = new byte[Init_Buffer_Size];

        /// <summary>
        /// Filled by the receive callback and emptied by PopPacket and Disconnect, and every access
        /// locks it.
        /// </summary>
        protected Queue<PacketObject> _just_received = new Queue<PacketObject>(64);

        
        protected bool _first_connect = false;
        protected int _disconnected_cnt = 0;
        
        protected SocketReceiver _socket_receiver = null;

        protected Socket _socket = null;

        /// <summary>
        /// Stays true while one SendAsync is outstanding; Send returns early while it is set, so
        /// sends never overlap.
        /// </summary>
        protected bool _sending = false;

        /// <summary>
        /// Counts the bytes left in _recv_buf after the last decode pass; Receive shrinks the next
        /// read by this amount.
        /// </summary>
        protected int _iCurrentSize = 0;

        protected bool _isProces = false;

        // Ping Check
        [SerializeField]
        protected float _ping_send_time = 6.0f;
        /// <summary>
        /// Sets how many seconds may pass without a decoded packet before UpdatePingCheck
        /// disconnects; _ping_send_time above is the interval between alive pings.
        /// </summary>
        [SerializeField]
        protected float _ping_recv_time = 45.0f;
        /// <summary>
        /// Countdowns decremented by UpdatePingCheck: the send timer reloads on each ping, and the
        /// receive timer reloads on each decoded packet and on handshake completion.
        /// </summary>
        protected float _real_send_ping_time = 0.0f;
        protected float _real_recv_ping_time = 0.0f;



        #region Access

        public int ID { get { return _id; } }

        public string SERVER_IP {
            get { return _server_ip; }
            set { _server_ip = value; }
        }

        public int SERVER_PORT {
            get { return _server_port; }
            set { _server_port = value; }
        }

        public bool CONNECTING { get { return _isConnecting; } }
        public bool CONNECTED { get { return _isConnected; } }
        /// <summary>
        /// Disconnect sets this only when it ends a connection that was connecting or connected;
        /// Terminate does not clear it.
        /// </summary>
        public bool DISCONNECTED {
            get { return _isDisConnected; }
            set { _isDisConnected = value; }
        }
        /// <summary>
        /// True when no connection is up or in progress, which is exactly when Connect does not
        /// return ER_ALREADY_CONNECT.
        /// </summary>
        public bool READY { get { return !_isConnected && !_isConnecting; } }
        public bool REQUEST_DISCONNECT {
            get { return _isRequestDisconnect; }
            set { _isRequestDisconnect = value; }
        }
        public bool isFirstConnect {
            get { return _first_connect; }
            set { _first_connect = value; }
        }

        public int disconnectCnt {
            get { return _disconnected_cnt; }
            set { _disconnected_cnt = value; }

        }

        /// <summary>
        /// Each Disconnect call sets this to its reason code, either a NETWORK_ERROR_TYPE value or,
        /// from OnReceive, a SocketError value.
        /// </summary>
        public int iDisconnectedType
        {
            get;
            set;
        }


        /// <summary>
        /// Must be assigned before the handshake completes, because OnSecretNumRes calls
        /// OnConnected on it.
        /// </summary>
        public SocketReceiver socket_receiver {
            get { return _socket_receiver; }
            set { _socket_receiver = value; }
        }


        #endregion

        #region 블럭 암호화

        /// <summary>
        /// Scrambler state for each direction; the first InitSocketBuffer call creates it and every
        /// later Terminate reinitializes it.
        /// </summary>
        HSRecvBuffer _hs_recv = null;
        HSSendBuffer _hs_send = null;


        /// <summary>
        /// The first call creates both buffers and later calls reinitialize them in place. Either
        /// way, buffered received bytes are dropped so a new connection starts fresh. Returns true
        /// on every path.
        /// </summary>
        bool InitSocketBuffer(int nSocketIndex)
        {
            if (null == _hs_recv && null == _hs_send)
            {
                _hs_recv = new HSRecvBuffer();
                _hs_recv.InitBuf();

                _hs_send = new HSSendBuffer();
                _hs_send.InitBuf();
            }
            else
            {
                _hs_recv.InitBuf();
                _hs_send.InitBuf();
            }

            _recv_buf.Clear();

            return true;
        }


        /// <summary>
        /// 서버로 보낼 패킷을 암호화 패킷으로 가공한다.
        /// </summary>
        /// <param name="nSocketIndex"> 소켓 인덱스 </param>
        /// <param name="pMemory"> 원본 데이터 </param>
        /// <param name="dwSize"> 원본 데이터 크기 </param>
        /// <param name="pResultMemory"> 가공한 바이트 데이터 </param>
        /// <returns> 가공한 데이터 크기 </returns>
        uint send_ScramblePacket(int nSocketIndex, byte[] pMemory, uint dwSize, byte[] pResultMemory)
        {
            // Copies the scrambled output into pResultMemory and returns its length; a failed
            // scramble or empty output gives 0, which SendPacket turns into Send_Failed.
            if (_hs_send.ScramblePacket(pMemory, dwSize))
            {
                System.Buffer.BlockCopy((Array)_hs_send.lpPacket.ToArray(typeof(byte)), 0, pResultMemory, 0, _hs_send.lpPacket.Count);

                if (0 >= _hs_send.lpPacket.Count)
                    return 0;
                return (uint)_hs_send.lpPacket.Count;
            }
            return 0;
        }

        void recv_AddReadSize(int nSocketIndex, byte[] pMemory, uint dwSize)
        {
            // Only the first dwSize bytes of pMemory are appended. _hs_recv is then cleared and
            // handed the whole accumulated _recv_buf, so it sees the leftover bytes plus the new
            // ones.
            System.IO.MemoryStream ms = new System.IO.MemoryStream(pMemory, 0, (int)dwSize);
            ms.Position = 0;
            ms.SetLength(dwSize);

            _recv_buf.AddRange(ms.ToArray());

            _hs_recv.ClearRecvData();
            _hs_recv.AddRecvData((byte[])_recv_buf.ToArray(typeof(byte)));
        }

        int recv_EndReadWaiting(int nSocketIndex, byte[] lpResultMemory)
        {
            // 패킷 파싱
            // return : 읽은 원본 데이터 크기
            int nReadSize = 0;
            // A positive result is the number of raw bytes dropped from the front of _recv_buf,
            // while the method returns the decoded length, which can differ from it.
            if (0 < (nReadSize = _hs_recv.EndReadWaiting()))
            {
                // A decoded packet too big for the destination gives -1, which OnReceive turns
                // into Decrypt_Failed; its raw bytes are not removed.
                if (_hs_recv.recvPacketData.Count > lpResultMemory.Length)
                    return -1;

                System.Buffer.BlockCopy((Array)_hs_recv.recvPacketData.ToArray(typeof(byte)), 0, lpResultMemory, 0, _hs_recv.recvPacketData.Count);

                _recv_buf.RemoveRange(0, nReadSize);

                return _hs_recv.recvPacketData.Count;
            }

            return 0;
        }

        /// <summary>
        /// recv_SetState and send_SetState each load four key words into one scrambler, and
        /// OnSecretNumRes calls both.
        /// </summary>
        void recv_SetState(int nSocketIndex, uint dwState1, uint dwState2, uint dwState3, uint dwState4)
        {
            _hs_recv.SetState(dwState1, dwState2, dwState3, dwState4);
        }

        void send_SetState(int nSocketIndex, uint dwState1, uint dwState2, uint dwState3, uint dwState4)
        {
            _hs_send.SetState(dwState1, dwState2, dwState3, dwState4);
        }

        #endregion

        #region Socket Control

        /// <summary>
        /// Must be called before Connect. The reusable send and receive event args are created once
        /// here. Terminate at the end resets the state; no socket exists yet.
        /// </summary>
        public void Initialize(int id)
        {
            _id = id;

            // The handlers are stored and attached once, and these two event-args objects are
            // reused for every send and receive.
            _send_handler = new EventHandler<SocketAsyncEventArgs>(OnSend);
            _recv_handler = new EventHandler<SocketAsyncEventArgs>(OnReceive);

            _send_event = new SocketAsyncEventArgs();
            _recv_event = new SocketAsyncEventArgs();

            _send_event.Completed += _send_handler;
            _recv_event.Completed += _recv_handler;

            // Terminate also creates the HS buffers here, since they are null until the first
            // InitSocketBuffer call.
            Terminate();

        }

        /// <summary>
        /// Resets to the not-connected state and drops pending sends, queued packets and buffered
        /// received bytes; DISCONNECTED and iDisconnectedType keep their values.
        /// </summary>
        public void Terminate()
        {
            _isConnecting = false;
            _isConnected = false;
            _isRequestDisconnect = false;
            // Closes a socket left from the last attempt (one that never connected, or whose
            // Shutdown failed) before dropping the reference.
            if (null != _socket)
                _socket.Close();
            _socket = null;
            _sending = false;

            _send_buf.Clear();

            _just_received.Clear();

            InitSocketBuffer(_id);
        }

        public const int ER_NETWORK_NULL = -1001;
        public const int ER_ALREADY_CONNECT = -1002;
        public const int ER_CONNECT_EXCEPT = -1003;

        /// <summary>
        /// Drops pending sends and received packets under the same locks the callbacks use, then
        /// records disconnectedType.
        /// </summary>
        public void Disconnect(int disconnectedType)
        {
            lock (_send_buf)
            {
                _send_buf.Clear();
                _sending = false;
            }
            lock (_just_received)
            {
                _just_received.Clear();
            }
            
            iDisconnectedType = disconnectedType;
            
            if (null != _socket)
            {
				if( _socket.Connected )
				{
	                try
					{
						_socket.Shutdown(SocketShutdown.Both);
						_socket.Close();
						// Clearing the socket makes later OnConnect, OnSend and OnReceive calls
						// return at their null check.
						_socket = null;
	                }
	                catch (SocketException se)
	                {
						Debug.Log("Exception : " + se);						
	                }
				}
            }

            // Only a connection that was in progress or up raises DISCONNECTED, so a repeat call
            // changes nothing but iDisconnectedType.
            if ( CONNECTING || CONNECTED )
            {
                DISCONNECTED = true;
                _isConnecting = false;
                _isConnected = false;
            }
        }

        /// <summary>
        /// Uses SERVER_IP and SERVER_PORT, which must be set first.
        /// </summary>
        public int Connect()
        {
            return Connect( _server_ip, _server_port );
        }

        /// <summary>
        /// Returns ER_ALREADY_CONNECT when a connection is busy and 0 otherwise, even when the
        /// attempt fails. A failure shows as CONNECTING turning false, DISCONNECTED being set, and
        /// iDisconnectedType.
        /// </summary>
        public int Connect(string ip, int port)
        {
            if (CONNECTING || CONNECTED)
            {
                return ER_ALREADY_CONNECT;
            }

            // Terminate runs first, so buffers and scrambler state from the previous connection
            // are reset before the new socket exists.
            Terminate();
            _isConnecting = true;

            try
            {
                // ip 자릿수만큼 포문을 돌며, byte형 변환이 가능한 체크
                // 변환 불가능한 자릿수가 있으면 isIPChk를 false로 체크
                bool isIPChk = true;
                byte bTry = 0;

                // Every dot-separated part must parse as a byte to take the IP path; a part such
                // as "256", or any letters, sends the string to DNS instead.
                foreach (string whatYouWant in ip.Split(new char[]{'.'} ))
                {
                    if (!byte.TryParse(whatYouWant, out bTry))
                    {
                        isIPChk = false;
                    }
                }

                // 소켓 이벤트 생성
                SocketAsyncEventArgs socketEventArgs = new SocketAsyncEventArgs();

				SocketError err;

                // isIPChk 에 따른 분기처리
                // true : 정상적인 ip 입력으로 처리(기존)
                // false : 도메인 입력으로 처리(추가)
                if (true == isIPChk)
                {
					Debug.Log("Networker::Connect IP");
                    // The IP path always creates an IPv4 socket.
                    _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                    socketEventArgs.UserToken = _socket;
                    socketEventArgs.RemoteEndPoint = new IPEndPoint(IPAddress.Parse(ip), port);
                    socketEventArgs.Completed += new EventHandler<SocketAsyncEventArgs>(OnConnect);
                    if (!_socket.ConnectAsync(socketEventArgs))
                        OnConnect(_socket, socketEventArgs);
                }
                else
                {
                    // 도메인 처리 하는 곳
					Debug.Log("Networker::Connect Domain");
                    // Uses the first resolved address and builds the socket for its address
                    // family, so an IPv6 result gets an IPv6 socket. An empty result throws and
                    // lands in the catch.
                    IPAddress[] addresses = System.Net.Dns.GetHostAddresses(ip);
                    _socket = new System.Net.Sockets.Socket(addresses[0].AddressFamily, SocketType.Stream, ProtocolType.Tcp);

                    socketEventArgs.UserToken = _socket;
                    socketEventArgs.RemoteEndPoint = new IPEndPoint(addresses[0], port);
                    socketEventArgs.Completed += new EventHandler<SocketAsyncEventArgs>(OnConnect);
                    if (!_socket.ConnectAsync(socketEventArgs))
                        OnConnect(_socket, socketEventArgs);
                }

                // When ConnectAsync fails synchronously, OnConnect has already disconnected with
                // Connect_Canceled, and this check then overwrites iDisconnectedType with
                // Connect_Failed.
                err = socketEventArgs.SocketError;
                if ( err != SocketError.Success)
                {
					Debug.Log("Socket Connect Error:" + err);
                    Disconnect((int)NETWORK_ERROR_TYPE.Connect_Failed);
                }
            } 
            catch( Exception e )
            {
				Debug.LogError(e);
				// Resolution, parse and socket-creation exceptions all end here as
				// Socket_Unknown_External.
				Disconnect((int)NETWORK_ERROR_TYPE.Socket_Unknown_External);
            }

            return 0;
        }
        
        /// <summary>
        /// Runs from the Completed event, or inline from Connect when ConnectAsync finishes at
        /// once. The secret-number request is queued before the first receive is armed, and the
        /// state stays CONNECTING until OnSecretNumRes.
        /// </summary>
        void OnConnect(object sender, SocketAsyncEventArgs e) 
        {
            if (null == _socket)
                return;

            if (e.SocketError != SocketError.Success)
            {
				Debug.Log("OnConnect Error(Error:" + e.SocketError + ")");
                Disconnect((int)NETWORK_ERROR_TYPE.Connect_Canceled);
                return;
            }

			// generate secret num 
			MPCS_SecretNumReq secret_num = new MPCS_SecretNumReq();
			SendPacket( secret_num );

            if (!Receive())
            {
                Disconnect((int)NETWORK_ERROR_TYPE.Prepare_Recv_Failed);
                return;
            }
        }

        /// <summary>
        /// Expects the seconds elapsed since its last call. With the defaults, an alive ping goes
        /// out every 6 seconds, and 45 seconds without a decoded packet disconnects with
        /// Receiving_Timeover unless GlobalDefine._isDevoper is set. Without a socket, the ping's
        /// SendPacket returns -1.
        /// </summary>
        public void UpdatePingCheck(float fDeltaTime)
        {
            _real_send_ping_time -= fDeltaTime;
            if (_real_send_ping_time <= 0.0f)
            {
                _real_send_ping_time = _ping_send_time;

                // 생존신고
                HSD_AlivePing alive = new HSD_AlivePing();
                SendPacket(alive);
            }

            _real_recv_ping_time -= fDeltaTime;
            if (!GlobalDefine._isDevoper && _real_recv_ping_time <= 0.0f)
            {
                // 수신 대기 시간 종료, Disconnect
                Disconnect( (int)(NETWORK_ERROR_TYPE.Receiving_Timeover ) );
            }
        }

        /// <summary>
        /// Serializes into a fresh PacketObject, scrambles it into _send_encripted and appends the
        /// result to _send_buf. Returns 0 when queued, -1 with no socket, -2 when Send fails and -3
        /// when scrambling yields nothing; both -2 and -3 also disconnect.
        /// </summary>
        public int SendPacket(HS_PK_HEADER packet) {
			if (null == _socket)
				return -1;
			
			PacketObject pck = new PacketObject ();
			ArrayList lst = pck.GetWriteBuffer ();

			packet.WritePacket (lst);
			byte[] buf = (byte[])pck.GetWriteBuffer ().ToArray (typeof(byte));
			uint send_size = 0;
			if ((send_size = send_ScramblePacket (_id, buf, (uint)pck.GetWriteBuffer ().Count, _send_encripted)) > 0) {
                // The running total counts scrambled bytes, not the serialized size.
                NetworkManager.instance._dwSendAccumulateSize += send_size;

				// The stream covers the whole array, but SetLength keeps only the first send_size
				// bytes; with send_size 40, only 40 bytes are appended.
				MemoryStream ms = new MemoryStream (_send_encripted, 0, _send_encripted.Length);

				ms.Position = 0;
				ms.SetLength (send_size);
				// Holding this lock while appending and calling Send means SendPacket and OnSend
				// never change _send_buf or _sending at the same time.
				lock (_send_buf) {
					_send_buf.AddRange (ms.ToArray());
					if (!Send()) {
						Disconnect ((int)NETWORK_ERROR_TYPE.Sending_Failed);
						return -2;
					}

					return 0;
				}
			} else {
				Disconnect ((int)NETWORK_ERROR_TYPE.Send_Failed);
				return -3;
			}
        }

        protected SocketAsyncEventArgs _send_event;
        protected SocketAsyncEventArgs _recv_event;

        protected EventHandler<SocketAsyncEventArgs> _send_handler;
        protected EventHandler<SocketAsyncEventArgs> _recv_handler;

        /// <summary>
        /// Both callers hold the _send_buf lock while calling this. It starts a send only when none
        /// is in flight and bytes are queued, and returns false only when there is no socket or
        /// SendAsync throws.
        /// </summary>
        private bool Send()
        {
            if (null == _socket)
                return false;

            if (_sending)
                return true;

            if (0 < _send_buf.Count)
            {
                _sending = true;

                try
                {
                    // Sends at most Init_Buffer_Size bytes from the front of the queue; with 7000
                    // bytes queued, 5524 go now and the remaining 1476 go from OnSend.
                    int nSendSize = Math.Min(_send_buf.Count, Init_Buffer_Size);
                    _send_event.SetBuffer((byte[])_send_buf.ToArray(typeof(byte)), 0, (int)nSendSize);
                    // When SendAsync finishes synchronously it returns false and Completed is not
                    // raised, so OnSend is called here.
                    if (!_socket.SendAsync(_send_event))
                        OnSend(_socket, _send_event);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    _sending = false;

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A transfer of zero bytes counts as failure. After the sent bytes are trimmed, Send
        /// either starts the next chunk or, with nothing left, leaves _sending false.
        /// </summary>
        void OnSend(object sender, SocketAsyncEventArgs e)
        {
            if (null == _socket)
                return;

            if (e.BytesTransferred <= 0 || e.SocketError != SocketError.Success)
            {
				Debug.Log("OnSend Error(Error:" + e.SocketError + ", RecvBytes:" + e.BytesTransferred + ")");
                Disconnect((int)NETWORK_ERROR_TYPE.Sending_Canceled);
                return;
            }

            lock (_send_buf)
            {
                _sending = false;

                // Only BytesTransferred bytes are removed, so after a partial send the unsent tail
                // goes out next.
                _send_buf.RemoveRange(0, e.BytesTransferred);

                if (!Send())
                {
                    Disconnect((int)NETWORK_ERROR_TYPE.Prepare_Send_Failed);
                }
            }
        }

        /// <summary>
        /// The read length is the array size minus the bytes still pending in _recv_buf; with 1000
        /// bytes pending, at most 4524 are read, always at offset 0 of _recv_unit.
        /// </summary>
        private bool Receive()
        {
            if (null == _socket)
                return false;

            // 예외 처리
            try
            {
                _recv_event.SetBuffer(_recv_unit, 0, _recv_unit.Length - _iCurrentSize);
                if (!_socket.ReceiveAsync(_recv_event))
                    OnReceive(_socket, _recv_event);
            }
            catch (Exception e)
            {                
                Debug.LogError(e);
                Debug.Log("Receive Exception!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// A zero-byte read or a socket error disconnects, using the SocketError value as the
        /// disconnect type. Otherwise each complete packet is decoded, checked and queued, and then
        /// another receive is armed.
        /// </summary>
        void OnReceive(object sender, SocketAsyncEventArgs e)
        {
            if (null == _socket)
                return;

            if (e.BytesTransferred <= 0 || e.SocketError != SocketError.Success)
            {
				Debug.Log("[Receive]Error(Error:" + e.SocketError + ", RecvBytes:" + e.BytesTransferred + ")");
				Disconnect((int)e.SocketError);
                return;
            }

			

            recv_AddReadSize(_id, _recv_unit, (uint)e.BytesTransferred);

            int nReadSize = 0;
            // The loop stops on 0, meaning no whole packet is left, or on a negative value, which
            // is handled after the loop.
            while (0 < (nReadSize = recv_EndReadWaiting(_id, _recv_decripted)))
            {
                // A decoded packet must at least hold its two-byte length field.
                if (nReadSize < sizeof(UInt16))
                {
                    Debug.Log("recv_EndReadWaiting Error(Size:" + nReadSize + ")");
                    Disconnect((int)NETWORK_ERROR_TYPE.Decrypt_Failed);
                    return;
                }

                // BitConverter reads the length in the machine's byte order, and only len bytes
                // are kept. With nReadSize 20 and len 16, a 16-byte packet is queued; with len 24,
                // the result is Decrypt_Failed.
                UInt16 len = System.BitConverter.ToUInt16(_recv_decripted, 0);

                if (len > nReadSize)
                {
                    Debug.Log("recv_EndReadWaiting Error(Length:" + len + ", Size:" + nReadSize + ")");
                    Disconnect((int)NETWORK_ERROR_TYPE.Decrypt_Failed);
                    return;
                }

                PacketObject pck = new PacketObject();
                pck.SetBytes(_recv_decripted, len);

                // Any decoded packet resets the receive timeout, not only alive pings.
                _real_recv_ping_time = _ping_recv_time;

                lock (_just_received)
                {
                    _just_received.Enqueue(pck);                    
                }
            }

            // Both branches store the number of bytes still pending, which Receive subtracts from
            // its next read length.
            if (0 == _recv_buf.Count)
            {
                _iCurrentSize = 0;
            }
            else
            {
                _iCurrentSize = _recv_buf.Count;
            }

            if (0 > nReadSize)
            {
				Debug.Log("recv_EndReadWaiting Error(Code:" + nReadSize + ")");
                Disconnect((int)NETWORK_ERROR_TYPE.Decrypt_Failed);
                return;
            }

            if (!Receive())
            {
                Disconnect((int)NETWORK_ERROR_TYPE.Prepare_Recv_Failed);
            }
        }

        /// <summary>
        /// Returns packets in arrival order, one per call, or null when the queue is empty, so
        /// callers poll it.
        /// </summary>
        public PacketObject PopPacket()
        {
            lock (_just_received)
            {
                if (_just_received.Count > 0)
                    return _just_received.Dequeue();
            }

            return null;
        }

        #endregion

        #region Packet

        /// <summary>
        /// Expects at least eight values: indexes 0, 1, 2 and 7 go to the receive scrambler and 3
        /// to 6 go to the send scrambler, both set before MPCS_SecretCLRPT is sent. If that send
        /// fails, SendPacket has already disconnected and the state never becomes CONNECTED.
        /// </summary>
        public void OnSecretNumRes(uint[] secret_num) {
            recv_SetState(ID, secret_num[0], secret_num[1], secret_num[2], secret_num[7]);
            send_SetState(ID, secret_num[3], secret_num[4], secret_num[5], secret_num[6]);

            // encryption enable
            MPCS_SecretCLRPT clr = new MPCS_SecretCLRPT();
            if (SendPacket(clr) != 0)
                return;

            _isConnecting = false;
            _isConnected = true;

            _socket_receiver.OnConnected(_id);

			// A zero send timer makes the next UpdatePingCheck send an alive ping at once.
			_real_send_ping_time = 0.0f;
			// 최초 접속시 대기 시간
			_real_recv_ping_time = _ping_recv_time;
		}

        #endregion

    }

}
