/*
 * Runs the client's two socket connections, with the lobby in slot 0 and a game server in slot 1,
 * and routes everything they receive. Start creates both Networker objects and makes this
 * component their receiver. Each frame, Update pulls at most one packet per slot and turns it into
 * a typed packet. Login, connect and system-error packets are handled here; everything else is
 * queued for the open scene, with quick packets ahead of the rest. OnConnected sends the opening
 * request for its slot, and OnDisconnected chooses between a popup, a scene change or a deferred
 * report that a once-a-second coroutine turns into a reconnect offer or a return to login.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using syviTia;

public class NetworkManager : MonoBehaviour, SocketReceiver {
	#region static
	/// <summary>
	/// Assigned in Awake and never cleared; getNetworker and the static connect, send and
	/// disconnect helpers all go through it, so they must not run before Awake.
	/// </summary>
	protected static NetworkManager _instance = null;
	public static NetworkManager instance {
		get { return _instance; }
	}

	/// <summary>
	/// Slot indices into _networker: the lobby is always slot 0 and the game server slot 1.
	/// MAX_NETWORKER bounds every loop, and ids of 2 or more are rejected by each entry point.
	/// </summary>
	public const byte SERVER_TYPE_LOBBY = 0;
	public const byte SERVER_TYPE_GAME 	= 1;
	public const byte MAX_NETWORKER 	= 2;

	/// <summary>
	/// Negative results returned by SendPacket, ConnectToServer and DisconnectToServer. A
	/// successful DisconnectToServer returns 0, and the send and connect paths otherwise pass on
	/// whatever the Networker returns.
	/// </summary>
	public const int ER_NETWORK_NULL = -1001;
	public const int ER_NETWORK_ID = -1002;
	public const int ER_ALREADY_CONNECTING = -1003;
	public const int ER_ALREADY_DISCONNECTED = -1004;
	
	private const string	_live_ip	= "203.0.113.15";
	private const string	_test_ip 	= "gsconn.test.example";
	private const string	_qa_ip		= "172.16.10.31";
	private const string	_ServerLocal_ip 	= "172.16.10.189";
    /// <summary>
    /// Sent as bForceLoginYN in the lobby login request when no reconnect is in progress. It is set
    /// to 1 when the already-logged-in popup is confirmed and back to 0 on a successful password
    /// login, so forcing covers one retry cycle.
    /// </summary>
    private byte _bForceLoginYN =0;

    [SerializeField]
	protected E_SERVER	_eServerKind 	= E_SERVER.DEVELOPER; public E_SERVER eServerKind {
		get { return _eServerKind; }
		set { 
			switch(value) {
				case E_SERVER.DEVELOPER:
                        _svr_ip = _test_ip;
						_eServerKind 	= E_SERVER.DEVELOPER;
				break;
				case E_SERVER.QA:
					_svr_ip = _qa_ip;
					_eServerKind	= E_SERVER.QA;
				break;
				case E_SERVER.REAL:
					_svr_ip 		= _live_ip;
					_svr_port 		= 17001;
					_eServerKind	= E_SERVER.REAL;
				break;
				case E_SERVER.SERVER_DEV:
					_svr_ip = _ServerLocal_ip;
					_svr_port 		= 7204;
					_eServerKind = E_SERVER.SERVER_DEV;
				break;
			}
		}
	}

    [SerializeField]
    public string _svr_ip = _live_ip;
    [SerializeField]
    protected int _svr_port = 17001;
    /// <summary>
    /// Filled in Start. Until then every slot is null, so getNetworker returns null even for valid
    /// ids and the send and connect helpers return ER_NETWORK_NULL.
    /// </summary>
    protected Networker[] _networker = new Networker[MAX_NETWORKER];

    [HideInInspector]
    public uint _dwSendAccumulateSize; //우선 구현
    [HideInInspector]
    public uint _dwRecvAccumulateSize; //우선 구현

    private string _strLocalIP = string.Empty;
    public string strLocalIP { get { return _strLocalIP; } }
    #endregion
    /// <summary>
    /// Ids of 2 or more give null. The id must also be non-negative, since nothing else guards the
    /// array index here.
    /// </summary>
    public static Networker getNetworker(int id) {
		if(2 <= id) return null;
		return instance._networker[id];
	}

    /// <summary>
    /// Kept current both by the polling coroutine and by IsNetworkReachabilityChanged, so both
    /// compare against the same last-seen value.
    /// </summary>
    public NetworkReachability eNetworkReachability;//네트워크 체크 결과

    /// <summary>
    /// Only OnDisconnected adds to this list, and only for connections that had completed and then
    /// dropped without being requested. The reconnect coroutine reads the first entry and empties
    /// the list; DisConnectAll also empties it.
    /// </summary>
    private List<int> listDisconnectID = new List<int>();//접속을 종료한 서버의 ID 리스트
    /// <summary>
    /// PopPacket drains this list before listPacket, so a quick packet that arrives later still
    /// reaches the scene ahead of older normal packets.
    /// </summary>
    private List<PacketPackage> listQuickPacket = new List<PacketPackage>();//씬이 시작되기 전에 우선적으로 처리해 줄 패킷의 리스트
    private List<PacketPackage> listPacket = new List<PacketPackage>();//패킷 리스트
    /// <summary>
    /// Slot of the most recent OnConnected call, or -1 before any. The security-key and password
    /// error paths mark this slot as a requested disconnect; SetRequestDisconnect ignores the -1
    /// value.
    /// </summary>
    protected int _iConnectId = -1;

    [HideInInspector]
    public int _iFHServerVersion = 1;

	/// <summary>
	/// Registers the singleton before any Start runs, then begins reachability polling. The
	/// coroutine is started by its name string, so renaming IENetworkReachabilityCheck also means
	/// changing this string.
	/// </summary>
	protected void Awake() { //ClassSingleton 방식으로 하다가 GameManager와의 종속성때문에 일반 싱글톤으로 바꿈
		_instance = this;
        StartCoroutine("IENetworkReachabilityCheck");
	}

    /// <summary>
    /// Seeds the last-seen state, then polls every 0.2 seconds. Each change is stamped with the
    /// current time, which IsNetworkReachabilityChanged uses as the start of its five-second
    /// window.
    /// </summary>
    IEnumerator IENetworkReachabilityCheck()
    {
        eNetworkReachability = Application.internetReachability;
        while (true)
        {
            yield return YieldCache.WaitForSeconds(0.2f);
            if (Application.internetReachability != eNetworkReachability)
            {
                eNetworkReachability = Application.internetReachability;
                _dtLastNetworkReachabilityChangedTime = System.DateTime.Now;
            }
        }
    }

    private System.DateTime _dtLastNetworkReachabilityChangedTime = System.DateTime.Now;
    /// <summary>
    /// True when reachability differs right now, or when the last recorded change was at most five
    /// seconds ago. Example: a change stamped at 12.0 s makes a call at 15.0 s return true (3 s
    /// elapsed) and a call at 17.5 s return false (5.5 s). A true result makes the reconnect
    /// coroutine offer a reconnect instead of forcing the login scene.
    /// </summary>
    bool IsNetworkReachabilityChanged()
    {
        if (Application.internetReachability != eNetworkReachability)
        {
            eNetworkReachability = Application.internetReachability;
            _dtLastNetworkReachabilityChangedTime = System.DateTime.Now;
            return true;
        }

        if ((System.DateTime.Now - _dtLastNetworkReachabilityChangedTime).TotalSeconds <= 5)  // 5초 
        {
            return true;
        }

        return false;
    }




    bool InitDllData(int nMaxSocketCnt)
    {

        return true;
    }

    void DestoryDllData()
    {

    }

	void Start() {
        _dwSendAccumulateSize = 0;
        _dwRecvAccumulateSize = 0;
        // In developer builds the inspector choice is pushed to the global setting. Otherwise the
        // global setting drives the setter, which picks the address and possibly the port before
        // anything below uses them.
        if (GlobalDefine._isDevoper)
            GlobalDefine._eServerKind = eServerKind;
        else
            eServerKind = GlobalDefine._eServerKind;

        try
        {
            // GetLocalIPAddress throws when no IPv4 address exists, and the DNS calls can throw
            // too. The fallback keeps Start running, so the networkers below are still created.
            _strLocalIP = GetLocalIPAddress();
        }
        catch (System.Exception e)
        {
            Debug.LogWarning("GetLocalIPAddress failed: " + e.Message);
            _strLocalIP = "0.0.0.0";
        }
		// Built after the server kind is applied, so the HTTP prefix uses the same host as the
		// socket connection, on fixed port 8080.
		syviTia.Singleton<XmlNetwork>.Instance().prefix = "http://"+_svr_ip+":8080/";

		// Each Networker gets its slot index and this component as socket_receiver, which is the
		// path by which OnConnected is reached when a slot connects.
		for(int i=0;i<MAX_NETWORKER;i++) {
			_networker[i] = new Networker();
			_networker[i].Initialize(i);
			_networker[i].socket_receiver = this;
		}
		// Started by name. Besides handling disconnect reports, it advances ConnectGameInfo's
		// pending game-server connection once a second.
		StartCoroutine("IEUpdateConnectAndDisconnect");
	}

    /// <summary>
    /// Resolves the host's own name and returns the first IPv4 address in the order DNS lists them,
    /// skipping IPv6 entries. The exception at the end is the one Start catches.
    /// </summary>
    public string GetLocalIPAddress()
    {
        var host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
        foreach (var ip in host.AddressList)
        {
            if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
            {
                return ip.ToString();
            }
        }
        throw new System.Exception("No network adapters with an IPv4 address in the system!");
    }


    /// <summary>
    /// Closes both slots as requested disconnects when the component is destroyed.
    /// </summary>
    public void OnDestroy(){
		DisConnectAll();
	}

	/// <summary>
	/// Pending disconnect reports are dropped first so the coroutine does not act on them after an
	/// intentional shutdown. A slot that is not connected just returns ER_ALREADY_DISCONNECTED and
	/// is skipped.
	/// </summary>
	public void DisConnectAll() {
		listDisconnectID.Clear();
		for(int i=0;i<NetworkManager.MAX_NETWORKER;i++) {
			if(NetworkManager.getNetworker(i) != null) {
				NetworkManager.DisconnectToServer(i, true);
			}
		}
	}

	/// <summary>
	/// Ping checks run only on connected slots, using the frame's delta time; packet intake follows
	/// in the same frame.
	/// </summary>
	void Update() {
		float delta = Time.deltaTime;
		for(int i=0;i<MAX_NETWORKER;i++) {
			if(_networker[i] != null && _networker[i].CONNECTED) {
				_networker[i].UpdatePingCheck(delta);
			}
		}
        //수신 패킷 처리
        UpdatePacket();
    }
    /// <summary>
    /// Hands exactly one packet to the open scene per call, preferring the quick list, through
    /// SendMessage OnQuickPacket or OnPacket. A scene without a receiver still causes the packet to
    /// be removed. During the Loading scene or with no open scene nothing is removed, so packets
    /// wait.
    /// </summary>
    public void PopPacket()
    {
        //로딩씬에서 패킷 읽기 막기
        if (SceneManager.Instance._eOpenScene == SceneManager.eScene.Loading) return;
        if (SceneManager.Instance.getOpenScene != null)
        {
            if (listQuickPacket.Count > 0)
            {
                SceneManager.Instance.getOpenScene.SendMessage("OnQuickPacket", listQuickPacket[0], SendMessageOptions.DontRequireReceiver);
                listQuickPacket.RemoveAt(0);
                return;
            }
            else if (listPacket.Count > 0)
            {
                SceneManager.Instance.getOpenScene.SendMessage("OnPacket", listPacket[0], SendMessageOptions.DontRequireReceiver);
                listPacket.RemoveAt(0);
                return;
            }
        }
    }

    /// <summary>
    /// Reads at most one packet per slot on each call, so a burst of N packets on one slot takes N
    /// frames to parse. While the Loading scene is open nothing is read, which leaves packets and
    /// disconnect notices in the Networkers until loading ends.
    /// </summary>
    public void UpdatePacket() {
        //로딩씬에서 패킷 읽기 막기
        if (SceneManager.Instance._eOpenScene == SceneManager.eScene.Loading) return;

        for (int i=0;i<MAX_NETWORKER; i++) {
            if(_networker[i] != null) {
                PacketObject packetObj = _networker[i].PopPacket();

                // A null packet together with a raised DISCONNECTED flag is the disconnect signal.
                // OnDisconnected lowers the flag, so each closure is handled once.
                if (packetObj == null)
                {
                    if (_networker[i].DISCONNECTED)
                        OnDisconnected(i);
                }
                else
                {
                    HS_PK_HEADER pck = null;
                    // A packet the factory cannot build comes back null and is dropped without
                    // being counted or queued.
                    pck = FPFactory.CreatePacket(packetObj);

                    //씬에 패킷을 보내는 객체 생성
                    PacketPackage packet = new PacketPackage();
                    // The slot id travels with the packet so scene handlers can tell lobby traffic
                    // from game traffic.
                    packet.iServerId = i;
                    packet.pck = pck;

                    // Packets consumed by ConnectAndLoginPacket (a true result) never reach the
                    // scene. All others go to one of the two queues that PopPacket reads.
                    if (pck != null) {
                        //수신 누적 바이트 데이터
                        _dwRecvAccumulateSize += pck.Length;

                        //공통 패킷 처리
                        if (!ConnectAndLoginPacket(i, pck)) {
                            //큐빠른 패킷과 일반 패킷의 리스트를 구분한다.
                            if (IsQuickPacket(pck))
                                listQuickPacket.Add(packet);
                            else
                                listPacket.Add(packet);
						}
                    }//if(pck != null)
                }//if(packetObj == null) else 
            }//if(_networker[i] != null) {
        }//for(int i=0;i<MAX_NETWORKER; i++) {
    }

    /// <summary>
    /// Close, system-message and semi-info packets are placed on the quick list and jump ahead of
    /// normal traffic.
    /// </summary>
    bool IsQuickPacket(object pck)
    {
        if (pck is MPSC_CloseInfo || pck is MPBT_SysMsg || pck is MPSC_SemiInfo)
            return true;
        return false;
    }

    /// <summary>
    /// Packet types answered by CommonServeraPacketPro regardless of which slot delivered them.
    /// </summary>
    bool IsCommonPakcet(object pck)
    {
        if (pck is MPSC_SecretNumRes
            || pck is HSD_AlivePing
            || pck is MPSC_SecretNumRes
            || pck is LMSC_SysError
            || pck is MPBT_SysError)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true when the packet was fully handled here and must not reach the scene. It returns
    /// false for non-common packets and for ER_NO_MAX_SEAT, ER_JOIN_TIMEOVER and unknown codes with
    /// no message text. Those error packets then match no branch in ConnectAndLoginPacket, so
    /// UpdatePacket queues them and the scene receives them through OnPacket.
    /// </summary>
    bool CommonServeraPacketPro(int id, object pck)
    {
        if (IsCommonPakcet(pck))
        {
            #region Aliveping
            if (pck is MPSC_SecretNumRes)
            {
                MPSC_SecretNumRes res = pck as MPSC_SecretNumRes;
                _networker[id].OnSecretNumRes(res.dwSecretNum);

            }
            else if (pck is HSD_AlivePing)
            {
                //do nothing
            }
            else if (pck is LMSC_SysError || pck is MPBT_SysError)
            {
                // Both system-error packet types carry bType and dwCode, so they are read into
                // locals and handled by a single switch.
                byte bType = 0;
                uint dwCode = 0;
                if (pck is MPBT_SysError)
                {
                    MPBT_SysError res = pck as MPBT_SysError;
                    bType = res.bType;
                    dwCode = res.dwCode;
                }
                else
                {
                    LMSC_SysError res = pck as LMSC_SysError;
                    bType = res.bType;
                    dwCode = res.dwCode;
                }
                // A bType of 0 closes the slot as a requested disconnect before any popup appears.
                // OnDisconnected later forwards OnDisconnect to the scene instead of showing its
                // own network error.
                if (bType == 0)
                    DisconnectToServer(id, true);

                // Carries the slot and the error code to scenes that implement OnSysError.
                ServerIdInfo info = new ServerIdInfo();
                info.iServerId = id;
                info.iArg1 = (int)dwCode;

                // Looked up once for the listed cases. The default branch looks it up again and
                // treats an empty result as an unknown code.
                var errorMSg = FPDefineString.BasicString((int)dwCode);

                #region 공통 에러코드 처리
                switch (dwCode)
                {
                    case (uint)emError.ER_NO_FIND_TABLE:
                        SceneManager.Instance.SetScene(SceneManager.eScene.Login, 0, null, false);
                        PopupManager.Instance.CreatePopup_Ok(errorMSg, null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                        break;
                    case (uint)emError.ER_WRONG_TABLE_VERSION:
                        PopupManager.Instance.CreatePopup_Ok(errorMSg, null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                        OnGotoLoginPage();
                        break;
                    case (uint)emError.ER_INVALID_SECURITY_KEY:
                        //이유: 보안키가 달라 재접속 시도
                        SetRequestDisconnect(_iConnectId);
                        PopupManager.Instance.CreatePopup_Ok(errorMSg, null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                        break;
                    case (uint)emError.ER_AT_THERE:
                        SceneManager.Instance.getOpenScene.SendMessage("OnSysError", info, SendMessageOptions.DontRequireReceiver);
                        break;
                    case (uint)emError.ER_WATCH_PERSON_NUM:
                        SceneManager.Instance.getOpenScene.SendMessage("OnSysError", info, SendMessageOptions.DontRequireReceiver);
                        break;
                    case (uint)emError.ER_NO_MAX_SEAT:
                        //최대 인원 초과
                        return false;
                    case (uint)emError.ER_ALREADY_USING_SEAT:
                        SceneManager.Instance.getOpenScene.SendMessage("OnSysError", info, SendMessageOptions.DontRequireReceiver);
                        break;
                    case (uint)emError.ER_DB_ERROR:
                        SceneManager.Instance.getOpenScene.SendMessage("OnSysError", info, SendMessageOptions.DontRequireReceiver);
                        break;
                    case (uint)emError.ER_NOT_PLAYING_TIME:
                        // The popup is created in the scene-change callback, so it appears only
                        // after the lobby has opened.
                        SceneManager.Instance.SetScene(SceneManager.eScene.Lobby, 0, () =>
                        {
                            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_SYS_TOUR_DESTROY_BY_MINPLAYER), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                        }
                        );
                        break;
                    case (uint)emError.ER_MONIY_MSG:
                        SceneManager.Instance.getOpenScene.SendMessage("OnSysError", info, SendMessageOptions.DontRequireReceiver);
                        PopupManager.Instance.CreatePopup_Ok(errorMSg, null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                        break;
                    case (uint)emError.ER_JOIN_TIMEOVER:
                        //입장종료 후 입장 시도
                        return false;
                    case (uint)emError.ER_NOT_USED:
                        SceneManager.Instance.getOpenScene.SendMessage("OnSysError", info, SendMessageOptions.DontRequireReceiver);
                        PopupManager.Instance.CreatePopup_Ok(errorMSg, null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                        break;
                    case (uint)emError.ER_IS_NOT_REGISTERED:
                        SceneManager.Instance.getOpenScene.SendMessage("OnSysError", info, SendMessageOptions.DontRequireReceiver);
                        break;
                    case (uint)emError.ER_INFO_IS_NULL:
                        SceneManager.Instance.getOpenScene.SendMessage("OnSysError", info, SendMessageOptions.DontRequireReceiver);
                        break;
                    case (uint)emError.ER_TIME_FINISH:
                        SceneManager.Instance.getOpenScene.SendMessage("OnSysError", info, SendMessageOptions.DontRequireReceiver);
                        break;

                    case (uint)emError.ER_TOURNAMENTASSASS:
                       PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_TOURNAMENT_END), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                        PopupManager.Instance.DeleteLoading();
                        break;
                    default:
                        // Unknown codes with no text are logged and return false, so the raw error
                        // still reaches the scene through OnPacket.
                        errorMSg = FPDefineString.BasicString((int)dwCode);
                        if (string.IsNullOrEmpty(errorMSg))
                        {
                            Debug.Log("MPBT_SysError Code:" + dwCode);
                            return false;
                        }
                        PopupManager.Instance.CreatePopup_Ok(errorMSg, null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                        break;
                }
                #endregion
            }
            #endregion
            // Every common packet that was not returned early counts as handled, including the
            // AlivePing that does nothing.
            return true;
        }
        return false;
    }

	/// <summary>
	/// Tries the common handler first, then dispatches by slot. Slot 0 handles login replies,
	/// entrance notices, tournament registration and notices; slot 1 handles room creation, connect
	/// and token-login replies. The result tells UpdatePacket whether the packet was consumed.
	/// Several lobby branches act on the packet but leave bResult false, and the early returns of
	/// false do the same, so those packets are also queued for the scene.
	/// </summary>
	bool ConnectAndLoginPacket(int id, object pck) {
        bool bResult = false;

        #region 공통 패킷처리
        if(CommonServeraPacketPro(id,pck))
        {
            bResult = true;
        }
        #endregion

        #region 로비서버 패킷처리
        else if (id == SERVER_TYPE_LOBBY)
        {
			// On a successful token login the account sequence number is set up and the login info
			// stored. The scene changes to the lobby only from the login scene; a token login
			// anywhere else keeps the current scene.
			if(pck is LMSC_LoginByTokenRes5) {
				LMSC_LoginByTokenRes5 res = pck as LMSC_LoginByTokenRes5;
				LMSC_LoginRes.Code error = ((LMSC_LoginRes.Code)res.bErrorCode);
				switch(error) {
					case LMSC_LoginRes.Code.ER_NO:
						LMSC_LoginRes packet = pck as LMSC_LoginRes;
						GlobalData.InitSeqNo(packet.login_info.nAccountSeqNo); //  ★★★★★★★★★ 시퀀스 번호 초기화

                        //로컬 플레이어 정보를 갱신하고 다운로드 항목에 추가한다.
                        GlobalData.SetDBLoginInfo(packet.login_info);
						
						if(SceneManager.Instance._eOpenScene == SceneManager.eScene.Login) {
                            //로딩씬을 통해 로비씬으로 이동
                            SceneManager.Instance.SetScene(SceneManager.eScene.Lobby);
						}

                        // Success returns straight away and skips the error handling below, so it
                        // never closes the lobby connection.
                        return true;

					case LMSC_LoginRes.Code.ER_NO_ID:
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_NO_ID), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_ALREADY_CALL:
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_ERROR_ALREADY), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_PASSWORD:
						// Marks the last connected slot as a requested disconnect before the lobby
						// is closed below. OnGotoLoginPage runs when the popup is confirmed.
						SetRequestDisconnect(_iConnectId);
						//Token으로 로그인하는 경우는 패스워드가 달라져 ER_PASSWORD에러가 발생할 경우는 이상 상태가 아니다.
						//단지 자동 로그인 처리까지 실패하지 않았기에 띄워줘야 한다.
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_PASSWORD), OnGotoLoginPage, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						string __strLogData = string.Format("LMSC_LoginByTokenRes5 id:{0}",DataHelper.Instance().Find<UserID>().id);
						GameManager.Instance.DebugAPILog(__strLogData);
						break;
					case LMSC_LoginRes.Code.ER_LOGIN_CALL_COUNT:
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_CALL_COUNT), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_LEAVE:
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_LEAVE), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_ISOLATION:
						string strMsg = StringPack.GetString(StringFPS.STRING_LOGIN_ISOLATION) +"\n" + StringPack.GetString(StringFPS.STRING_HELP_EMAIL);
						PopupManager.Instance.CreatePopup_Ok(strMsg, null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						ApiErrorLog_ISOLATION("SERVER_TYPE_LOBBY.LMSC_LoginByTokenRes5.Code.ER_ISOLATION");
						break;
					case LMSC_LoginRes.Code.ER_ALREADY_LOGINED:
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_LOGINED), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_DB_ERROR:
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_DB_ERROR), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_VERSION_ERROR:
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_VERSION), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_NO_CERTIFICATION: //본인인증 필요
                        PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_NO_CERTIFICATION), OpenWebCertification, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_MAC_ADDRESS: //MAC 어드레스 에러(클라에서 보낼 필요 없음 자동으로 채팅 되기 때문)
						PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString(StringFPS.STRING_COMMON_ERRORCODE), res.bErrorCode), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_GAME_GRADE_ERROR: //게임등급에 문제발생 등급에 따른 입,퇴장 허가 문제
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_GAME_GRADE), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_OTHER_LAST_LOGIN_IP:
						//다른 IP 에서 처음 로그인
						break;
					case LMSC_LoginRes.Code.ER_INCORRECT_SITEKEY:
						break;
                    case LMSC_LoginRes.Code.ER_MIGRATION_USER:
						break;
					default:
						Debug.Log ((LMSC_LoginRes.Code)res.bErrorCode);
					break;
				}
				// Any code other than 0, including the cases that show no popup, closes the lobby
				// connection and reports the code to the open scene through OnSysError.
				if(res.bErrorCode != 0) {
					//로그인 오류시 접속 해지
					DisconnectFromLobby();
					ServerIdInfo info = new ServerIdInfo();
					info.iServerId = id;
					info.iArg1 = res.bErrorCode;
					SceneManager.Instance.getOpenScene.SendMessage("OnSysError", info, SendMessageOptions.DontRequireReceiver);
				}

                // A token login reply is always consumed, whether it reports success or failure.
                bResult = true;
					
			} else if (pck is LMSC_LoginRes5) {
			    // The login popup is told the result first, whatever it is, so its state is
			    // updated before any scene change or error popup.
			    LMSC_LoginRes5 res = pck as LMSC_LoginRes5;

					LoginPopup popup = (LoginPopup) PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.LOGIN_POPUP);
					if(popup != null) popup.ChangeLoginState((LMSC_LoginRes.Code)res.bErrorCode);

					LMSC_LoginRes.Code error = ((LMSC_LoginRes.Code)res.bErrorCode);
					switch(error) {
						case LMSC_LoginRes.Code.ER_NO:
							//로그인 성공시 강제 로그인 처리 방지
		                   _bForceLoginYN = (byte)0;

		 					// The sequence number and login info are stored before the device id
		 					// and service key go to _CALDERA and before the scene change, so the
		 					// lobby opens with them in place.
		 					GlobalData.InitSeqNo(res.login_info.nAccountSeqNo); //  ★★★★★★★★★ 시퀀스 번호 초기화
		
		                    //로컬 플레이어 정보를 갱신하고 다운로드 항목에 추가한다.
		                    GlobalData.SetDBLoginInfo(res.login_info);

                        //SetServiceKey라는 정보에 gameice_service_key라는 것을 줌.

                        string gameice_service_key = "YOUR_SERVICE_KEY";
                        GameManager.Instance._CALDERA.SetDeviceID(NativePluginManager.Instance.devId);
                        GameManager.Instance._CALDERA.SetServiceKey(gameice_service_key);
                        
                        // 추가접속 로직 삭제/재접속 중이였다면 1대1 게임중 씬으로 진입 되서 로비씬으로 강제 진입 안함
                        if (ReconnectBase.isReconnecting == true && SceneManager.Instance._eOpenScene > SceneManager.eScene.Lobby)
                            return true;

                        // Reached unless a reconnect is in progress from a scene past the lobby.
                        // In that case the method has already returned true and the game scene
                        // stays open.
                        SceneManager.Instance.SetScene(SceneManager.eScene.Lobby);

                        break;

                    case LMSC_LoginRes.Code.ER_NO_ID:
							PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_NO_ID), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
							break;
						case LMSC_LoginRes.Code.ER_ALREADY_CALL:
							PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_ERROR_ALREADY), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
							break;
						case LMSC_LoginRes.Code.ER_PASSWORD:
							PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_PASSWORD), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
							break;
						case LMSC_LoginRes.Code.ER_LOGIN_CALL_COUNT:
							PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_CALL_COUNT), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
							break;
						case LMSC_LoginRes.Code.ER_LEAVE:
							PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_LEAVE), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
							break;
						case LMSC_LoginRes.Code.ER_ISOLATION:
							string strMsg = StringPack.GetString(StringFPS.STRING_LOGIN_ISOLATION)+"\n"+StringPack.GetString(StringFPS.STRING_HELP_EMAIL);
							PopupManager.Instance.CreatePopup_Ok(strMsg, null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
							ApiErrorLog_ISOLATION("SERVER_TYPE_LOBBY.LMSC_LoginRes5.Code.ER_ISOLATION");
							break;
						case LMSC_LoginRes.Code.ER_ALREADY_LOGINED:
							// Confirming runs OnEvtOkCancelPopup_AlreadyLogin, which sets the
							// force flag and retries the login, so the next lobby request carries
							// bForceLoginYN 1.
							PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_SYS_MULTI_LOGIN_ERROR1),OnEvtOkCancelPopup_AlreadyLogin, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
							break;
						case LMSC_LoginRes.Code.ER_DB_ERROR:
							PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_DB_ERROR), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
							break;
						case LMSC_LoginRes.Code.ER_VERSION_ERROR:
							PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_VERSION), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
							break;
						case LMSC_LoginRes.Code.ER_NO_CERTIFICATION: //본인인증 필요
							PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_NO_CERTIFICATION),OpenWebCertification, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
							break;
						case LMSC_LoginRes.Code.ER_MAC_ADDRESS: //MAC 어드레스 에러(클라에서 보낼 필요 없음 자동으로 채팅 되기 때문)
							PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString(StringFPS.STRING_COMMON_ERRORCODE), res.bErrorCode), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
							break;
						case LMSC_LoginRes.Code.ER_GAME_GRADE_ERROR: //게임등급에 문제발생 등급에 따른 입,퇴장 허가 문제
							PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_GAME_GRADE), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
							break;
						case LMSC_LoginRes.Code.ER_OTHER_LAST_LOGIN_IP:
							//다른 IP 에서 처음 로그인
							PopupManager.Instance.CreatePopup_OkCancel(StringPack.GetString(StringFPS.STRING_LOGIN_OTHER_LAST_LOGIN_IP),OnIdentityVerification,null);
							break;
						case LMSC_LoginRes.Code.ER_INCORRECT_SITEKEY:
							//로그인 시 일반 팝업 띠우기
							PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_TRY_LOGIN_NO_OBNEVIO_USER),null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
							break;
                    case LMSC_LoginRes.Code.ER_MIGRATION_USER:
							break;
						default:
							Debug.Log ((LMSC_LoginRes.Code)res.bErrorCode);
							PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString(StringFPS.STRING_COMMON_ERRORCODE), res.bErrorCode), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					}
					// Unlike the token path, a failed password login also removes the loading
					// indicator and deletes the saved id, pw and LoginType keys from PlayerPrefs,
					// after the lobby is closed and the scene notified.
					if(res.bErrorCode != 0) {
						PopupManager.Instance.DeleteLoading();
						//로그인 오류시 접속 해지
						DisconnectFromLobby();
						ServerIdInfo info = new ServerIdInfo();
						info.iServerId = id;
						info.iArg1 = res.bErrorCode;
						SceneManager.Instance.getOpenScene.SendMessage("OnSysError", info, SendMessageOptions.DontRequireReceiver);
                        PlayerPrefs.DeleteKey("id");
                        PlayerPrefs.DeleteKey("pw");
                        PlayerPrefs.DeleteKey("LoginType");
					}

					// Every password login reply is consumed and never reaches the scene's packet
					// queue.
					bResult = true;
			} 

			#region 게임서버 패킷처리
			else if(pck is LMSC_EntranceNotice) {//게임서버 접속 정보
				// While a reconnect is in progress, the notice returns false without connecting
				// and is queued for the scene. Otherwise the connection is scheduled and, because
				// bResult stays false, the notice is queued as well.
				LMSC_EntranceNotice tLMSC_EntranceNotice = pck as LMSC_EntranceNotice;
				MS_GSInfo gsInfo = tLMSC_EntranceNotice.table_access_info.gsInfo;
				MS_TableInfo_H tableInfo = tLMSC_EntranceNotice.table_access_info.tableInfo;
                if (ReconnectBase.isReconnecting == true)
                    return false;
                // Option bit 32 of the table selects the mobile-avatar join type. Both calls pass
                // the table number and the GS and SI numbers from the notice.
                if (Define.BITCOMPARE(tableInfo.bOptionType,32))
                    ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(gsInfo, tableInfo.wTableNo, gsInfo.bGSNo, gsInfo.bSINo, (byte)Define.E_JOIN_TYPE_GAME.MOBILE_AVATAR, 1);
                else
				    ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(gsInfo, tableInfo.wTableNo, gsInfo.bGSNo, gsInfo.bSINo, (byte)Define.E_JOIN_TYPE_GAME.DEFAULT, 1);
			} else if(pck is LMSC_TEntranceNotice2) {//토너먼트 게임서버 접속 정보
				// From a scene past the lobby, the game server is contacted only when the re-entry
				// flag is set, and the flag is cleared so it applies once. Otherwise a
				// scheduled-tournament popup appears and the server info is stored in
				// dicTournaGSInfo under the tournament number.
				LMSC_TEntranceNotice2 tLMSC_TEntranceNotice2 = pck as LMSC_TEntranceNotice2;
                if (ReconnectBase.isReconnecting == true)
                    return false;

                if (SceneManager.Instance._eOpenScene > SceneManager.eScene.Lobby)// [로비 방장] 20190628 보너스 토너먼트 이동부분 수정
                {
                    // [로비 방장] 보너스 토너먼트바로가기
                    if (ClassSingleton<TournamentController>.Instance.bReEntryOkButton)
                    {
                        ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(tLMSC_TEntranceNotice2.gs_info, 0, 0, tLMSC_TEntranceNotice2.bSINo, 0, 1, 0, tLMSC_TEntranceNotice2.nTournamentNo);
                        ClassSingleton<TournamentController>.Instance.bReEntryOkButton = false;
                    }
                    else
                    {
                        PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.ERROR_TOURNA_SCHEDUALED), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                        //대기방 이동으로 수정 요청
                        LobbyManager.Instance.dicTournaGSInfo[tLMSC_TEntranceNotice2.nTournamentNo] = tLMSC_TEntranceNotice2.gs_info;

                    }
                }
                else
                {
                    // From the lobby or earlier, the room number is recorded before connecting.
                    // Entrance type 3 passes the TOURNAMENT selector instead of the notice's bSINo
                    // and uses the stored room number.
                    LobbyManager.Instance.iTournaRoomNo = tLMSC_TEntranceNotice2.nTournamentNo;
				    if(tLMSC_TEntranceNotice2.bEntranceType == 3)//게임서버 입장 유형 0: 입장 라인업 1: 게임시작 방송 2: 게임시작 3: 예약후 재입장
					    ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(tLMSC_TEntranceNotice2.gs_info, 0, 0, (byte)Define.E_SELECT_GAME.TOURNAMENT, 0, 1, 0, LobbyManager.Instance.iTournaRoomNo);
				    else
					    ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(tLMSC_TEntranceNotice2.gs_info, 0, 0, tLMSC_TEntranceNotice2.bSINo, 0, 1, 0, tLMSC_TEntranceNotice2.nTournamentNo);
                }

            }
            else if (pck is LMSC_QuarevanInplayConnectInfoRes)
            {
                // While a reconnect is in progress, the response returns false and is queued for
                // the scene without connecting.
                LMSC_QuarevanInplayConnectInfoRes tLMSC_QuarevanInplayConnectInfoRes = pck as LMSC_QuarevanInplayConnectInfoRes;
                if (ReconnectBase.isReconnecting == true) return false;
                //종료되었을경우
                if (tLMSC_QuarevanInplayConnectInfoRes.msTGSInfo.wPort == 0)
                {
                    PopupManager.Instance.DeleteLoading();
                    PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_SITANDGO_DESTROY), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                    //신규사이앤고 제거(임시)
                    DataHelper.Instance().Find<SitAndGoList>().wInplayQuarevanOptionNo = 0;
                    // Requires the open scene to carry a LobbyScene component with a
                    // MainController, which redraws the sit-and-go list after the option number is
                    // cleared.
                    SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>().GetController<MainController>().Update_SitAndGoList();
                    return false;
                }
                // The tournament number comes from the stored SitAndGoList rather than from this
                // response.
                LobbyManager.Instance.iTournaRoomNo = (int)DataHelper.Instance().Find<SitAndGoList>().nInplayQuarevanTournamentNo;
                //사이앤고게임  //임시 토너입장타입...
                ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(tLMSC_QuarevanInplayConnectInfoRes.msTGSInfo, 0, 0, (byte)Define.E_SELECT_GAME.TOURNAMENT, 0, 1, 0, LobbyManager.Instance.iTournaRoomNo);
            }
                        
            else if (pck is LMSC_QuarevanRegistrationRes)
            {
                // A server-move registration result returns true and is consumed with no further
                // handling. Success records the tournament number and connects to the game server
                // named in the response. Failure clears isOnChangeTable and the loading indicator
                // before the matching popup; codes not listed show no popup.
                LMSC_QuarevanRegistrationRes tPck = pck as LMSC_QuarevanRegistrationRes;

                //만약 결과값이 서버 이동이면 신청서버 리턴으로 처리하지 않고 넘긴다
                if (tPck.bRegistrationType == (byte)emQuarevanRegistration.ER_NO_SERVER_MOVE)
                    return true;

                if (tPck.bErrorCode == 0) // [로비 유저] 토너먼트 입장 시도하면 팝업 발생하며 입장 지연현상 (로딩 없어졌을 때 서버연동 끊기는 부분 때문에)
                {
                    if (ReconnectBase.isReconnecting == true)
                        return false;
                    int nQuarevanTorunamentNo = tPck.nTournamentNo;
                    LobbyManager.Instance.iTournaRoomNo = tPck.nTournamentNo;//신청 성공 후 전달 받아야 해당 정보가 정확할 것으로 보임..즉 tnum이 0일수 있는것 !!!
                    ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(tPck.msTGSInfo, 0, 0, (byte)Define.E_SELECT_GAME.TOURNAMENT, 0, 1, 0, nQuarevanTorunamentNo);//임시 토너입장타입...
                }
                else //서버가 터지는 케이스는 처리 안함
                {
                    GameManager.Instance.isOnChangeTable = false;//메인화면으로 가지않는 화면을 위해 사용 하는 변수
                    PopupManager.Instance.DeleteLoading();
                    switch (tPck.bErrorCode)
                    {
                        case (byte)emQuarevanRegistrationRes.ER_INVALID_OPTION_INFO:  //유효하지 않은 옵션 정보
                        case (byte)emQuarevanRegistrationRes.ER_TN_RESTRICTED_SSNO:   // 제한된 주민등록번호 또는 핸드폰 번호  //사용자의 본인 인증 처리
                            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_TNRES_NO_TMS), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                            break;
                        case (byte)emQuarevanRegistrationRes.ER_TN_NO_TOURNAMENT: //토너 존재하지 않음 (개최준비중), 무언가 문제가 생겨서 empty TN이 됨
                            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_TNRES_NO_TOURNAMENT), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                            break;
                        case (byte)emQuarevanRegistrationRes.ER_TN_TIMEOVER:
                            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_TNRES_TIMEOVER), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                            break;
                        case (byte)emQuarevanRegistrationRes.ER_TN_MAX_REGISTRATION: //최대 신청자 수를 초과함
                            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_TNRES_MAX_REGISTRATION), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                            break;
                        case (byte)emQuarevanRegistrationRes.ER_TN_ALREADY:
                            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_TN_ALREADY), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                            break;
                        case (byte)emQuarevanRegistrationRes.ER_TN_MONEY://금액 부족
                            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_TN_MONEY), () =>
                             {
                                 PopupManager.Instance.ShowStore();
                             }, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                            break;
                        case (byte)emQuarevanRegistrationRes.ER_TN_DB_ERROR:
                            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_TNRES_DB_ERROR), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                            break;
                        case (byte)emQuarevanRegistrationRes.ER_TN_ALREADY_IN_PAY://결제중
                            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_TNRES_NO_TMS), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                            break;
                        case (byte)emQuarevanRegistrationRes.ER_TN_PASSWORD_NOMATCH:
                            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_TNRES_PASSWORD_NOMATCH), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                            break;
                        case (byte)emQuarevanRegistrationRes.ER_TN_NO_TICKET:
                            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_TNRES_NO_TICKET), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                            break;
                        case (byte)emQuarevanRegistrationRes.ER_TN_DAYLIMIT://파산와 뜻으로 금액 제한
                            // Asks for the daily-limit data, then shows a countdown popup. The
                            // StopWatchManager loop rebuilds the message from the elapsed seconds
                            // __f, truncated to whole seconds. Example: with lLeftSecondTime 3725
                            // the text starts at 01:02:05 and at __f 5.0 reads 01:02:00. Hours
                            // leaves out whole days, so 90000 seconds shows 01:00:00.
                            GameManager.Instance.DayLimit_ReqData((lUserLimitChips, lPublicLimitChips, lLeftSecondTime) =>
                            {
                                TimeSpan tsNow = new TimeSpan(lLeftSecondTime * TimeSpan.TicksPerSecond);                                string strMsg = string.Format(StringPack.GetString(StringFPS.STRING_SYS_ENTER_ROOM_FAIL_FOR_DAILY_LIMIT3), GameManager.Instance.ToStringMoney(lPublicLimitChips, Define.eMoneyType.MONEY_DEFAULT, true, false, true), GameManager.Instance.ToStringMoney(lUserLimitChips, Define.eMoneyType.MONEY_DEFAULT, true, false, true), tsNow.Hours.ToString("00") + ":" + tsNow.Minutes.ToString("00") + ":" + tsNow.Seconds.ToString("00"));
                                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BANKRUPTCY);
                                PopupManager.Instance.CreatePopup_Ok(strMsg, null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                                // The popup is looked up right after it is created and is captured
                                // by the loop, which updates its message only while that reference
                                // is non-null.
                                PopupBase popup = PopupManager.Instance.GetPopupByClassType<CommonPopup>();
                                //창이 열려 있는 상태면 시간이 실행되도록 한다
                                syviTia.Singleton<StopWatchManager>.Instance().AddLoop("LobbyNetHandlers.OnResponse.LMSC_TLRegistrationRes.bErrorCode.11",
                                (__f) =>
                                {
                                    if (popup == null)
                                        return;
                                    tsNow = new TimeSpan(lLeftSecondTime * TimeSpan.TicksPerSecond + -(long)__f * TimeSpan.TicksPerSecond);
                                    strMsg = string.Format(StringPack.GetString(StringFPS.STRING_SYS_ENTER_ROOM_FAIL_FOR_DAILY_LIMIT3), GameManager.Instance.ToStringMoney(lPublicLimitChips, Define.eMoneyType.MONEY_DEFAULT, true, false, true), GameManager.Instance.ToStringMoney(lUserLimitChips, Define.eMoneyType.MONEY_DEFAULT, true, false, true), tsNow.Hours.ToString("00") + ":" + tsNow.Minutes.ToString("00") + ":" + tsNow.Seconds.ToString("00"));
                                    (popup as CommonPopup).SetMessage(strMsg);
                                }
                                );

                            });

                            break;
                        case (byte)emQuarevanRegistrationRes.ER_TN_JUST_ONEGAME_FOR_KOR: // 국내 유저 토너먼트, 캐릭터 게임에 1개 모두 참여하도록 조건 지정 요청
                            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_TNRES_JUST_ONEGAME_FOR_KOR), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                            break;
                        case (byte)emQuarevanRegistrationRes.ER_TN_SITE_DOWN:
                            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_TNRES_SITE_DOWN), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                            break;
                    }

                }
            }
            else if (pck is LMSC_NoticeMessage)//게임 서버 패킷 처리
			{
                // Only game block, system down and update-needed notices show a popup; chat and
                // memo notices do nothing here. Because bResult stays false, every notice is also
                // queued for the scene.
                LMSC_NoticeMessage.Code errorCode = (LMSC_NoticeMessage.Code)(pck as LMSC_NoticeMessage).bMessageCode;
				switch(errorCode)
				{
				case LMSC_NoticeMessage.Code.ER_CHAT_BLOCK:
					// 채팅 정지
					break;
				case LMSC_NoticeMessage.Code.ER_CHAT_UNBLOCK:
					// 채팅 풀림
					break;
				case LMSC_NoticeMessage.Code.ER_NoticeMemo:
					// 공지
					break;
				case LMSC_NoticeMessage.Code.ER_GAMEBLOCK:
					// 게임 차단
					string _str = StringPack.GetString(StringFPS.ERROR_NOTICE_MSG_0) +"\n" +StringPack.GetString(StringFPS.STRING_HELP_EMAIL);
					PopupManager.Instance.CreatePopup_Ok(_str, null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
					break;
				case LMSC_NoticeMessage.Code.ER_SYSTEM_DOWN:
					// 시스템 다운
					PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.ERROR_NOTICE_MSG_1), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
					break;
				case LMSC_NoticeMessage.Code.ER_NEED_UPDATE:
					// 업데이트 필요
					PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.ERROR_NOTICE_MSG_2), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
					break;
				}
			}
			#endregion
			
      	}
		else if (id == SERVER_TYPE_GAME) {
			// On success the friend-match buy-in is reset. Every listed failure shows the same
			// message, and the packet is always consumed.
			if(pck is MPSC_CreateRoomRes) {
				MPSC_CreateRoomRes.Code ResultCode = (MPSC_CreateRoomRes.Code)(pck as MPSC_CreateRoomRes).bErrorCode;
				switch(ResultCode)
				{
				case MPSC_CreateRoomRes.Code.ER_NO:
					LobbyManager.Instance._lFriendMatchBuyinMoney = 0;
					break;
				case MPSC_CreateRoomRes.Code.ER_NO_NEUTRALTABLE:
					PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_ERROR_ALREADY), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
					break;
				case MPSC_CreateRoomRes.Code.ER_NO_OPTION:
					PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_ERROR_ALREADY), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
					break;
				case MPSC_CreateRoomRes.Code.ER_CANT_ADDLIST:
					PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_ERROR_ALREADY), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
					break;
				}
				bResult = true;
			}
			else if(pck is MPSC_ConnectRes) {
				
				// Picks the game scene from the connecting table's game kind. The checks run in
				// order and the first match wins: BITGAMEKIND 8 gives AntiHoldemGame, 7 gives
				// FLHoldemGame, then Omaha, then 6 gives OFC, and anything else stays on
				// HoldemGame. The slot id is passed to the scene change.
				TargetGameTable targetGameTable = ClassSingleton<ConnectGameInfo>.Instance.GetConnectingGameInfo(id);
				SceneManager.eScene eSceneToBe = SceneManager.eScene.HoldemGame;
				if(Define.BITGAMEKIND(8, targetGameTable._SINo)) {
					eSceneToBe = SceneManager.eScene.AntiHoldemGame; 
				} else if(Define.BITGAMEKIND(7, targetGameTable._SINo)) {
					eSceneToBe = SceneManager.eScene.FLHoldemGame;
				} else if(FPDefine.IS_GAMEKIND_OMAHA(targetGameTable._SINo)) {
					eSceneToBe = SceneManager.eScene.OmahaGame;
				} else if(Define.BITGAMEKIND(6,targetGameTable._SINo)) {
					eSceneToBe = SceneManager.eScene.OFC; 
				}
				SceneManager.Instance.SetScene(eSceneToBe, id, () => { });

				bResult = true;
			} else if(pck  is LMSC_LoginByTokenRes5) {
				// On success, the stored MS_DBLoginInfo is replaced with a copy built from the
				// response. Failures only show popups and, unlike the lobby path, do not close the
				// connection.
				LMSC_LoginByTokenRes5 res = pck as LMSC_LoginByTokenRes5;
				LoginPopup popup = (LoginPopup) PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.LOGIN_POPUP);
				if(popup != null) popup.ChangeLoginState((LMSC_LoginRes.Code)res.bErrorCode);

				LMSC_LoginRes.Code error = ((LMSC_LoginRes.Code)res.bErrorCode);
				switch(error) {
					case LMSC_LoginRes.Code.ER_NO:
						MS_DBLoginInfo packet = new MS_DBLoginInfo(res.login_info);
						GlobalData.InitSeqNo(packet.nAccountSeqNo); //  ★★★★★★★★★ 시퀀스 번호 초기화
						
						//로컬 플레이어 정보를 갱신하고 다운로드 항목에 추가한다.
						DataHelper.Instance().Overwrite<MS_DBLoginInfo>(packet);
						break;
					case LMSC_LoginRes.Code.ER_NO_ID:
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_NO_ID), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_ALREADY_CALL:
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_ERROR_ALREADY), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_PASSWORD:
						SetRequestDisconnect(_iConnectId);
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_PASSWORD), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						string __strLogData = string.Format("LMSC_LoginByTokenRes5 id:{0}",DataHelper.Instance().Find<UserID>().id);
						GameManager.Instance.DebugAPILog(__strLogData);
						break;
					case LMSC_LoginRes.Code.ER_LOGIN_CALL_COUNT:
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_CALL_COUNT), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_LEAVE:
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_LEAVE), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_ISOLATION:
						string strMsg = StringPack.GetString(StringFPS.STRING_LOGIN_ISOLATION) +"\n"+StringPack.GetString(StringFPS.STRING_HELP_EMAIL);
						PopupManager.Instance.CreatePopup_Ok(strMsg, null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						ApiErrorLog_ISOLATION("SERVER_TYPE_GAME.LMSC_LoginByTokenRes5.ER_ISOLATION");
						break;
					case LMSC_LoginRes.Code.ER_ALREADY_LOGINED:
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_LOGINED), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_DB_ERROR:
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_DB_ERROR), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_VERSION_ERROR:
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_VERSION), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_NO_CERTIFICATION: //본인인증 필요
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_NO_CERTIFICATION), OpenWebCertification, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_MAC_ADDRESS: //MAC 어드레스 에러(클라에서 보낼 필요 없음 자동으로 채팅 되기 때문)
						PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString(StringFPS.STRING_COMMON_ERRORCODE), res.bErrorCode), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_GAME_GRADE_ERROR: //게임등급에 문제발생 등급에 따른 입,퇴장 허가 문제
						PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_LOGIN_GAME_GRADE), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
						break;
					case LMSC_LoginRes.Code.ER_OTHER_LAST_LOGIN_IP:
						//다른 IP 에서 처음 로그인
						break;
					case LMSC_LoginRes.Code.ER_INCORRECT_SITEKEY:
						break;
                    case LMSC_LoginRes.Code.ER_MIGRATION_USER:
						break;
					default:
						Debug.Log ((LMSC_LoginRes.Code)res.bErrorCode);
					break;
				}

				bResult = true;
			}
		}
		#endregion

        return bResult;
	}

	/// <summary>
	/// Reached through SocketReceiver when a slot finishes connecting. It records the slot as the
	/// last connected id and zeroes the disconnect count. It also sets isFirstConnect to true;
	/// ConnectToServer had set it to false, which is how OnDisconnected tells a dropped connection
	/// from a failed attempt. Then it sends the slot's opening request.
	/// </summary>
	public void OnConnected(int id) {
		if(2 <= id) return;
		_iConnectId = id;
		_networker[id].isFirstConnect = true;
		_networker[id].disconnectCnt = 0;
		
		//로비 서버인 경우와 게임 서버인 경우 보내는 패킷 양식이 다름.
		if(id == SERVER_TYPE_LOBBY) {
            // Credentials come from the stored UserID. A reconnect in progress always sends
            // bForceLoginYN 1; otherwise the current _bForceLoginYN is sent. The local IP string
            // is converted to bytes for bIP.
            LMCS_LoginReq4 tLMCS_LoginReq4 = new LMCS_LoginReq4();
            tLMCS_LoginReq4.szID = DataHelper.Instance().Find<UserID>().id;
            tLMCS_LoginReq4.szPW = DataHelper.Instance().Find<UserID>().pw;
            tLMCS_LoginReq4.bPlatform = (byte)GlobalDefine.iPlatform;
            tLMCS_LoginReq4.bLanguage = (byte)GlobalDefine.eLanguage;
            tLMCS_LoginReq4.bSiteKey = (byte)GlobalDefine.iSiteKey;
            tLMCS_LoginReq4.wMCVersion = 32;
            tLMCS_LoginReq4.bForceLoginYN = ReconnectBase.isReconnecting == true ? (byte)1 : _bForceLoginYN;
            tLMCS_LoginReq4.bIP =  Define.StringIPToByte(instance.strLocalIP);
            SendPacket(id, tLMCS_LoginReq4); //Protocol.MPCS_T_CONNECT
        } else {
			// Game-slot requests are built from the table that ConnectGameInfo holds for this
			// slot; OnDisconnected deletes that entry.
			TargetGameTable connectingGameInfo = ClassSingleton<ConnectGameInfo>.Instance.GetConnectingGameInfo(id);
			//토너먼트 게임인 경우
			if (Define.BITGAMETOURNA(connectingGameInfo._SINo) || connectingGameInfo._SINo == (byte)Define.E_SELECT_GAME.TOURNAMENT) {
	            MPCS_T_ConnectReq tMPCS_T_ConnectReq = new MPCS_T_ConnectReq();
                if (Define.BITGAMEKIND(1, connectingGameInfo._SINo) || connectingGameInfo._SINo == (byte)Define.E_SELECT_GAME.TOURNAMENT)
                {
					tMPCS_T_ConnectReq.wClientType = (ushort)Define.E_CLIENT_TYPE.CLIENT_BASIC;
                    tMPCS_T_ConnectReq.wVersionHigh = 1;
	                tMPCS_T_ConnectReq.wVersionLow = 5;
				} 
				else if(Define.BITGAMEKIND (15,connectingGameInfo._SINo))
				{
					tMPCS_T_ConnectReq.wClientType = (ushort)Define.E_CLIENT_TYPE.CLIENT_BASIC;
					tMPCS_T_ConnectReq.wVersionHigh = 1;
					tMPCS_T_ConnectReq.wVersionLow = 5;
				} else { //FH
					tMPCS_T_ConnectReq.wClientType = (ushort)Define.E_CLIENT_TYPE.CLIENT_FLH;

	                tMPCS_T_ConnectReq.wVersionHigh = 1;
	                tMPCS_T_ConnectReq.wVersionLow = 3;
				}

                tMPCS_T_ConnectReq.bPlatform = (byte)GlobalDefine.iPlatform;
                tMPCS_T_ConnectReq.bLanguage = (byte)GlobalDefine.eLanguage;
                tMPCS_T_ConnectReq.nTournamentNo = connectingGameInfo.nTournamentNo;
				// The TOURNAMENT selector sends table 1; every other tournament kind sends table
				// 0.
				if(connectingGameInfo._SINo == (byte)Define.E_SELECT_GAME.TOURNAMENT)
                    tMPCS_T_ConnectReq.wTableNo = 1;
				else
	                tMPCS_T_ConnectReq.wTableNo = 0;
	            tMPCS_T_ConnectReq.szUserID = DataHelper.Instance().Find<UserID>().id;
                tMPCS_T_ConnectReq.szLoginToken = GlobalData.GetDBLoginInfo().szLoginToken;
                tMPCS_T_ConnectReq.nMCUserNo = GlobalData.GetDBLoginInfo().nUserNo;
                tMPCS_T_ConnectReq.bTakeMySeat = 1;
                SendPacket(id, tMPCS_T_ConnectReq);//Protocol.MPCS_T_CONNECT
			} else { //일반 게임인 경우
				// A nonzero join type joins an existing table with its password (empty when none)
				// and seat -1. Zero creates a room from the stored CreateRoom settings. Every
				// game-kind branch sets version 1.8.
				if(connectingGameInfo._bJoinType != 0) { //입장인 경우
					MPCS_R_ConnectReq tMPCS_R_ConnectReq = new MPCS_R_ConnectReq();
					tMPCS_R_ConnectReq.wClientType = connectingGameInfo._SINo;
					if(Define.BITGAMEKIND(1, connectingGameInfo._SINo)) {
						tMPCS_R_ConnectReq.wVersionHigh = 1;
						tMPCS_R_ConnectReq.wVersionLow = 8;
					} else if(Define.BITGAMEKIND(15, connectingGameInfo._SINo)) {
						tMPCS_R_ConnectReq.wVersionHigh = 1;
						tMPCS_R_ConnectReq.wVersionLow = 8;
					} else if(Define.BITGAMEKIND(24, connectingGameInfo._SINo)) {
						tMPCS_R_ConnectReq.wVersionHigh = 1;
						tMPCS_R_ConnectReq.wVersionLow = 8;
					} else if(Define.BITGAMEKIND(25, connectingGameInfo._SINo))
					{
						tMPCS_R_ConnectReq.wVersionHigh = 1;
						tMPCS_R_ConnectReq.wVersionLow = 8;
					}
					else {
						tMPCS_R_ConnectReq.wVersionHigh = 1;
						tMPCS_R_ConnectReq.wVersionLow = 8;
					}

					tMPCS_R_ConnectReq.bPlatform = (byte)GlobalDefine.iPlatform;
					tMPCS_R_ConnectReq.bLanguage = (byte)GlobalDefine.eLanguage;
					tMPCS_R_ConnectReq.wTableNo = connectingGameInfo._wTableNo;
					tMPCS_R_ConnectReq.szTablePW = string.IsNullOrEmpty(connectingGameInfo._strPW) ? "" : connectingGameInfo._strPW;
					tMPCS_R_ConnectReq.szUserID = DataHelper.Instance().Find<UserID>().id;
                    tMPCS_R_ConnectReq.szLoginToken = GlobalData.GetDBLoginInfo().szLoginToken;
                    tMPCS_R_ConnectReq.bAutoSitdownType = connectingGameInfo._bSeatType;
					tMPCS_R_ConnectReq.cSeat = -1;

                    SendPacket(id, tMPCS_R_ConnectReq);//Protocol.MPCS_R_CONNECT
				} else { //방 생성인 경우
					MPCS_CreateRoomReq tMPCS_CreateRoomReq = new MPCS_CreateRoomReq();
					tMPCS_CreateRoomReq.HWord = 17;
					tMPCS_CreateRoomReq.LWord = 5;

					tMPCS_CreateRoomReq.wClientType = connectingGameInfo._SINo;
					if(Define.BITGAMEKIND(1, connectingGameInfo._SINo)) {
						tMPCS_CreateRoomReq.wVersionHigh = 1;
						tMPCS_CreateRoomReq.wVersionLow = 8;
					} else if(Define.BITGAMEKIND(15, connectingGameInfo._SINo)) {
						tMPCS_CreateRoomReq.wVersionHigh = 1;
						tMPCS_CreateRoomReq.wVersionLow = 8;
					} else if(Define.BITGAMEKIND(24, connectingGameInfo._SINo)) {
						tMPCS_CreateRoomReq.wVersionHigh = 1;
						tMPCS_CreateRoomReq.wVersionLow = 8;
					}else if(Define.BITGAMEKIND(25, connectingGameInfo._SINo))
					{
						tMPCS_CreateRoomReq.wVersionHigh = 1;
						tMPCS_CreateRoomReq.wVersionLow = 8;
					}else {
						tMPCS_CreateRoomReq.wVersionHigh = 1;
						tMPCS_CreateRoomReq.wVersionLow = 8;
					}

					tMPCS_CreateRoomReq.bPlatform = (byte)GlobalDefine.iPlatform;
					tMPCS_CreateRoomReq.bLanguage = (byte)GlobalDefine.eLanguage;
					tMPCS_CreateRoomReq.wTableNo = connectingGameInfo._wTableNo;
					tMPCS_CreateRoomReq.szUserID = DataHelper.Instance().Find<UserID>().id;
                    tMPCS_CreateRoomReq.szLoginToken = GlobalData.GetDBLoginInfo().szLoginToken;
                    tMPCS_CreateRoomReq.bAutoSitdownType = connectingGameInfo._bSeatType;
					tMPCS_CreateRoomReq.cSeat = -1;
					tMPCS_CreateRoomReq.nMCUserNo = GlobalData.g_iMyUserNo;
					tMPCS_CreateRoomReq.wTableOptionNo = DataHelper.Instance().Find<CreateRoom>().wTableOptionNo;
					tMPCS_CreateRoomReq.bOptionType = DataHelper.Instance().Find<CreateRoom>().bOptionType;
					tMPCS_CreateRoomReq.bMaxSeat = DataHelper.Instance().Find<CreateRoom>().bMaxSeat;
					tMPCS_CreateRoomReq.szTablePW = DataHelper.Instance().Find<CreateRoom>().szTablePW;
					SendPacket(id, tMPCS_CreateRoomReq);//Protocol.MPCS_CREATEROOM_REQ
				}
			}
		}
	}

	/// <summary>
	/// UpdatePacket calls this when it sees a slot's DISCONNECTED flag. Lowering the flag first
	/// stops the next frame from reporting the same closure, and the slot's connecting-table info
	/// is dropped. Requested closures are forwarded to the scene as OnDisconnect; unrequested ones
	/// are handled according to whether the slot had completed its connection.
	/// </summary>
	public void OnDisconnected(int id) {
		//두번 불리는 현상이 있음. (아직 이유 모름)
		if(2 <= id) return;

		_networker[id].DISCONNECTED = false;
		_networker[id].disconnectCnt += 1;

            ClassSingleton<ConnectGameInfo>.Instance.DeleteConnectingGameInfo(id);

        if (_networker[id].REQUEST_DISCONNECT == false)
        {
            //공통
            /* 이유: 이 코드는 접속 종료 하면서 서버에서 어떠한 이유로 보낸 메시지를 캐치하지 못해
			 * 강제로 로그인 씬으로 리셋 시키느라 추가된 코드
			 * DISCONNECTED == false 코드가 추가된 이유는 추후 조사 필요:
			 * 접속 종료 시키는 코드를 제거하면서 중복 메시지 팝업이 생기는 것으로 추정 됨
			 * 사용자가 접속 종료 시킨 경우는 서버에서 메시지를 보내지 않으니 캐치를 못할테니
			 * 상황이 다른데 if문으로 묶이지 않은게 의문*/
            if (!_networker[id].isFirstConnect)
            {
                if (id == 0)
                {
                    if (SceneManager.Instance._eOpenScene <= SceneManager.eScene.PlayGame)
                    {
                        SceneManager.Instance.SetScene(SceneManager.eScene.Login);
                    }
                    else
                    {
                        PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_POP_NETWORK_ERROR), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                    }
                }
                else if (id >= 1)
                {
                    //접속 종료에 대한 에러 팝업은 필요하다 판단
                    PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_POP_NETWORK_ERROR), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                }

            }
            else
            {
                // A connection that was established and then dropped is only recorded here. Within
                // a second, IEUpdateConnectAndDisconnect decides whether to offer a reconnect or
                // force the login scene.
                Debug.Log("예상치 못한 접속 종료 server ID :" + id);
                listDisconnectID.Add(id);
            }

            // Applies to any unrequested lobby closure, failed attempt or dropped connection,
            // unless the application is paused: the ping log is written and the active domain is
            // changed.
            if (id == 0 && !SceneManager.Instance._isApplicationPause)
            {
                PingCheckerManager.Instance.PrintPingLog(_networker[id].isFirstConnect, _networker[id].iDisconnectedType);
                PingCheckerManager.Instance.ChangeActiveDomain();
            }
        }
        else {
			SceneManager.Instance.getOpenScene.SendMessage("OnDisconnect", id, SendMessageOptions.DontRequireReceiver);
		}

        // Any game-slot closure, requested or not, marks ConnectGameInfo ready for a new
        // game-server connection.
        if (id != 0)
        {
            ClassSingleton<ConnectGameInfo>.Instance.IsGSConnectReady = true;
        }

    }

	/// <summary>
	/// Checks the slot id, that the Networker exists and that it is connected, returning
	/// ER_NETWORK_ID, ER_NETWORK_NULL or ER_ALREADY_DISCONNECTED. Otherwise it returns whatever the
	/// Networker's SendPacket returns. Sent bytes are not added to _dwSendAccumulateSize here.
	/// </summary>
	private static int SendPacket(int id, HS_PK_HEADER packet) {
		if(2 <= id) return ER_NETWORK_ID;

		Networker networker = null;
		if((networker = getNetworker(id)) == null) {
			Debug.LogWarning("Error(ER_NETWORK_NULL) SendPacket  ServerID:" + id);
			return ER_NETWORK_NULL;
		}

		if(!networker.CONNECTED) {
			Debug.LogWarning("Error(ER_ALREADY_DISCONNECTED) SendPacket  ServerID:" + id);
			return ER_ALREADY_DISCONNECTED;
		}

		return networker.SendPacket(packet);
	}
	
	public static int SendPacketToLobby(HS_PK_HEADER pck) {
		return SendPacket(SERVER_TYPE_LOBBY, pck);
	}
	
	/// <summary>
	/// There is no check that id is a game slot; passing 0 sends to the lobby.
	/// </summary>
	public static int SendPacketToGame(int id, HS_PK_HEADER pck) {
		return SendPacket(id, pck);
	}

	/// <summary>
	/// A recommended address from PingCheckerManager takes precedence over strIP; the port always
	/// comes from the argument.
	/// </summary>
	public void SetConnectServerInfo(string strIP, int iPort) {
		string strRecommendIp = PingCheckerManager.Instance.GetRecommendIP();
		if (string.IsNullOrEmpty(strRecommendIp) == true) {
			_instance._svr_ip = strIP;
		} else {
			_instance._svr_ip = strRecommendIp;
		}
		_instance._svr_port = iPort;
	}

	public void SetConnectServerPort(int iPort)
	{
		_instance._svr_port = iPort;
	}

	/// <summary>
	/// Uses the stored address and port, though ConnectToServer may still replace the address with
	/// a recommended one.
	/// </summary>
	public static int ConnectToLobby() {
        return ConnectToServer(SERVER_TYPE_LOBBY, _instance._svr_ip, _instance._svr_port);
	}
	public static int ConnectToGame(byte __serverId,string __ip, int __port) {
		return ConnectToServer(__serverId, __ip, __port);
	}

	/// <summary>
	/// Only slot 1 is ever offered, and only while its Networker reports READY; -1 tells the caller
	/// no game slot is available. bType is used only in the log.
	/// </summary>
	public int GetPossibleGameId(byte bType) {
        if (_networker[(int) SERVER_TYPE_GAME].READY)
            return (int)SERVER_TYPE_GAME;

        Debug.LogError("GetPossibleGameId - Possible not Network bType"+ bType );
		//현재 가용중인 서버가 없기 때문에 로비로 돌아간다.
		return -1;
	}

    /// <summary>
    /// Once a second, advances ConnectGameInfo's pending connection, then handles pending
    /// disconnect reports as one batch. After a recent reachability change, the scene gets
    /// ReconnectMsg for the first reported id. Otherwise a lobby id anywhere in the list sends the
    /// user to the login scene with a network error, and without one the first id gets
    /// ReconnectMsg. The whole list is then cleared, so later ids in the batch get no message of
    /// their own. Example: [1, 0] with steady reachability goes to login.
    /// </summary>
    IEnumerator IEUpdateConnectAndDisconnect()
    {
        while (true)
        {
            ClassSingleton<ConnectGameInfo>.Instance.UpdateConnectingGameServer();

            if(listDisconnectID.Count > 0)
            {
                int iDisconnectId = listDisconnectID[0];

                if (IsNetworkReachabilityChanged())
                {
                    SceneManager.Instance.getOpenScene.SendMessage("ReconnectMsg", iDisconnectId, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    bool bLogin = false;
                    foreach (int iId in listDisconnectID)
                    {
                        if (iId == NetworkManager.SERVER_TYPE_LOBBY)
                        {
                            bLogin = true;
                        }
                    }

                    if (bLogin == true)
                    {
                        SceneManager.Instance.SetScene(SceneManager.eScene.Login, 0, null, false);

                        PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringFPS.STRING_POP_NETWORK_ERROR), null, CLEAR_OPEN_SCENE_TYPE.LOUNGE);
                    }
                    else
                    {
                        //접속 종료에 대한 에러 팝업은 필요하다 판단
                        SceneManager.Instance.getOpenScene.SendMessage("ReconnectMsg", iDisconnectId, SendMessageOptions.DontRequireReceiver);
                    }
                }

                listDisconnectID.Clear();
            }

            yield return YieldCache.WaitForSeconds(1f);
        }
    }

	/// <summary>
	/// Both wrappers mark the closure as requested, so OnDisconnected forwards it to the scene
	/// instead of treating it as a failure.
	/// </summary>
	public static int DisconnectFromLobby() {
		return DisconnectToServer(SERVER_TYPE_LOBBY, true);
	}

	public static int DisconnectFromGame(int id) {
		return DisconnectToServer(id, true);
	}

	/// <summary>
	/// A recommended address replaces ip for any slot, lobby or game, before the ping-log
	/// comparison; the id check comes only after that. An already connected slot returns
	/// ER_ALREADY_CONNECTING. isFirstConnect is set false so a closure before OnConnected counts as
	/// a failed attempt, and the final address and port are stored on the Networker before Connect
	/// is called.
	/// </summary>
	protected static int ConnectToServer(int id, string ip, int port) {
		string strIp = PingCheckerManager.Instance.GetRecommendIP();
		if (string.IsNullOrEmpty(strIp) == false) ip = strIp;

		// [라이브] 도메인으로 접근하는 서버 핑 로그 전송
		if (ip.Equals("203.0.113.38") || ip.Equals("203.0.113.40"))
		{
			PingCheckerManager.Instance.LogConnect(ip, port);
		}

		if(2 <= id) return ER_NETWORK_ID;
		
		Networker networker = null;
		if((networker = getNetworker(id)) == null) {
			return ER_NETWORK_NULL;
		}

		if(networker.CONNECTED) {
			return ER_ALREADY_CONNECTING;
		}
		networker.isFirstConnect = false;
		networker.disconnectCnt = 0;

		networker.SERVER_IP = ip;
		networker.SERVER_PORT = port;

		return networker.Connect(ip, port);
	}

	/// <summary>
	/// Returns ER_NETWORK_ID, ER_NETWORK_NULL or ER_ALREADY_DISCONNECTED, or 0 after asking the
	/// Networker to disconnect. REQUEST_DISCONNECT is set before Disconnect, so OnDisconnected,
	/// which runs later from UpdatePacket, sees the intended value. True forwards OnDisconnect to
	/// the scene; false takes the unexpected-drop path.
	/// </summary>
	protected static int DisconnectToServer(int id, bool requestDisconnect) {
		if(2 <= id) return ER_NETWORK_ID;
		Networker networker = null;
		if((networker = getNetworker(id)) == null) {
			return ER_NETWORK_NULL;
		}

		if(networker == null) return ER_NETWORK_NULL;
		if(!networker.CONNECTED) return ER_ALREADY_DISCONNECTED;

		networker.REQUEST_DISCONNECT = requestDisconnect;
		networker.Disconnect(9);

		return 0;
	}

    /// <summary>
    /// Closes both slots as unrequested disconnects. A slot that had completed its connection
    /// therefore lands in listDisconnectID. Within a second the coroutine either offers a reconnect
    /// or, for the lobby with steady reachability, returns to the login scene.
    /// </summary>
    public static void ResetConnection()
    {
        for(int i = 0; i < NetworkManager.MAX_NETWORKER; i++)
        {
            if (NetworkManager.getNetworker(i) != null)
            {
                DisconnectToServer(i, false);
            }
        }
    }

    /// <summary>
    /// Out-of-range ids, including the initial -1 of _iConnectId, are ignored.
    /// </summary>
    public void SetRequestDisconnect(int iServerId)
    {
        if (iServerId >= 0 && iServerId < MAX_NETWORKER)
        {
            _networker[iServerId].REQUEST_DISCONNECT = true;
        }
    }

    /// <summary>
    /// Clears the stored login info, closes slot 0 as a requested disconnect in either branch, then
    /// opens the login scene.
    /// </summary>
    public void OnGotoLoginPage()
    {
        DataHelper.Instance().Remove<MS_DBLoginInfo>();
        if (SceneManager.Instance._eOpenScene == SceneManager.eScene.Lobby)
        {
            DisconnectFromLobby();
        }
        else
        {
            DisconnectFromGame(SERVER_TYPE_LOBBY);
        }

		SceneManager.Instance.SetScene(SceneManager.eScene.Login, 0, null, true);
	}
    /// <summary>
    /// Confirm handler for the already-logged-in popup. The flag is set before the login popup's
    /// button handler runs, so the request that OnConnected sends on the next lobby connection
    /// carries bForceLoginYN 1.
    /// </summary>
    public void OnEvtOkCancelPopup_AlreadyLogin()
    {
        _bForceLoginYN = 1;
        LoginPopup popup = (LoginPopup)PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.LOGIN_POPUP);
        if (popup != null) popup.OnClickLogin();
    }

    /// <summary>
    /// Builds the certification query from the global user id and site key, and sets the deep-link
    /// request flag before the URL is opened, so it is already set when the app is left.
    /// </summary>
    public void OpenWebCertification()
    {
        string strID = GlobalData.g_strID;
        string strParam = "CertType=5&UserID=" + strID + "&SiteKey=" + GlobalDefine.iSiteKey;

        string strUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_WebUserCert2, strParam);

        Singleton<LoginProcess>.Instance.isReqDeepLink = true;	//딥링크 요청 상태로 변경(기존에 딥링크를 사용하였으므로)
        Application.OpenURL(strUrl);

    }

    public void OnIdentityVerification()
    {
        string strUserId = PlayerPrefs.GetString("id");
        string strUrl = string.Format("{0}/manager/IPConfirm_Input.asp?SiteKey={1}&UserId={2}", GlobalDefine.szApiUrl, GlobalDefine.iSiteKey, strUserId);
    }
    /// <summary>
    /// Posts the user number and the given text as form fields to the API log endpoint. DownManager
    /// reports back by calling the two named callback methods on this GameObject.
    /// </summary>
    public void ApiErrorLog_ISOLATION(string __str)
    {
        WWWForm form = new WWWForm();
        //usn-유저번호
        form.AddField("usn", GlobalData.g_iMyUserNo);
        //debugText-뭔가 포인트가 되는 로그를 남겨두자
        form.AddField("debugText", __str);
        //액션종류 추가 디버깅 로그 출력을 요청한다.
        string strUrl = string.Format("{0}/api/etc/mobileDebugSet.asp", GlobalDefine.szApiUrl);
        DownManager.Add(EDownManagerType.API, strUrl, form, false, gameObject, "CBApiLog_ISOLATION", "CBApiFailLog_ISOLATION");
    }
    void CBApiLog_ISOLATION(CDownManagerItem item)
    {
    }
    void CBApiFailLog_ISOLATION(CDownManagerItem item)
    {
    }
} 
