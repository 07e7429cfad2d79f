using System.Collections.Generic;

/// <summary>
/// Game-server connection bookkeeping. ConnectGameServerInfo leaves one request waiting;
/// UpdateConnectingGameServer (NetworkManager's loop) opens it on the game networker once
/// IsGSConnectReady allows, and keeps its table by networker id until the table took it
/// (DeleteConnectingGameInfo).
/// </summary>
public class ConnectGameInfo : ClassSingleton<ConnectGameInfo>
{
	private class ConnectRequest
	{
		public string			strIP;
		public int				iPort;
		public TargetGameTable	table;
	}

	public bool IsGSConnectReady = true;

	private ConnectRequest _requestWaiting;
	private Dictionary<int, TargetGameTable> _dicConnecting = new Dictionary<int, TargetGameTable>();

	public void ConnectGameServerInfo(MS_GSInfo __gsInfo, ushort __wTableNo, byte __bGSNo, byte __bSINo, byte __bSeatType = 0, byte __bJoinType = 1, ushort __wOptionNo = 0, int __nTournamentNo = 0, string __strPW = null)
	{
		// The game server joined is the one a reconnect at the table rejoins.
		ReconnectGame.SetGameServer(__gsInfo);
		SetRequest(__gsInfo.dwServerIp, __gsInfo.wGSPort, new TargetGameTable(__wTableNo, __bGSNo, __bSINo, __bSeatType, __bJoinType, __wOptionNo, __nTournamentNo, __strPW));
	}

	public void ConnectGameServerInfo(MS_T_GSInfo __gsInfo, ushort __wTableNo, byte __bGSNo, byte __bSINo, byte __bSeatType = 0, byte __bJoinType = 1, ushort __wOptionNo = 0, int __nTournamentNo = 0, string __strPW = null)
	{
		ReconnectGame.SetGameServer(__gsInfo);
		SetRequest(__gsInfo.dwServerIp, __gsInfo.wPort, new TargetGameTable(__wTableNo, __bGSNo, __bSINo, __bSeatType, __bJoinType, __wOptionNo, __nTournamentNo, __strPW));
	}

	void SetRequest(byte[] __dwIp, int __iPort, TargetGameTable __table)
	{
		_requestWaiting = new ConnectRequest();
		_requestWaiting.strIP = string.Format("{0}.{1}.{2}.{3}", __dwIp[0], __dwIp[1], __dwIp[2], __dwIp[3]);
		_requestWaiting.iPort = __iPort;
		_requestWaiting.table = __table;
	}

	public void UpdateConnectingGameServer()
	{
		if (IsGSConnectReady == false || _requestWaiting == null)
		{
			return;
		}

		ConnectRequest request = _requestWaiting;
		_requestWaiting = null;
		IsGSConnectReady = false;
		_dicConnecting[NetworkManager.SERVER_TYPE_GAME] = request.table;
		NetworkManager.ConnectToGame(NetworkManager.SERVER_TYPE_GAME, request.strIP, request.iPort);
	}

	/// <summary>
	/// The table being joined on this networker, or null.
	/// </summary>
	public TargetGameTable GetConnectingGameInfo(int __iServerId)
	{
		TargetGameTable table;
		_dicConnecting.TryGetValue(__iServerId, out table);
		return table;
	}

	public void DeleteConnectingGameInfo(int __iServerId)
	{
		_dicConnecting.Remove(__iServerId);
	}
}
