/*
 * Game-scene reconnect: reopens the lobby connection, then drops and re-requests the game server
 * connection for the table held in static fields. Callers set the server info with SetGameServer,
 * and set the table and ServerID, before a disconnect. IsGSConnectReady is held false while the
 * game reconnect runs and set back to true at its end, or when this component is destroyed after a
 * run has started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReconnectGame : ReconnectBase
{
    static bool _isRunning = false;

    static public MS_GSInfo refFP_GS_Info { get; private set;}
    static public MS_T_GSInfo refFP_T_GS_INFO { get; private set; }
    static public TargetGameTable currentGameTable { private get; set; }
    static public int ServerID { private get; set; }

    /// <summary>
    /// Both overloads clear both fields first, so at most one server info is set, and that one
    /// decides which connect call runs below.
    /// </summary>
    static public void SetGameServer(MS_GSInfo __refFP_GS_Info)
    {
        ClearGameServer();
        refFP_GS_Info = __refFP_GS_Info;
    }

    static public void SetGameServer(MS_T_GSInfo __refFP_T_GS_INFO)
    {
        ClearGameServer();
        refFP_T_GS_INFO = __refFP_T_GS_INFO;
    }

    static void ClearGameServer()
    {
        refFP_GS_Info = null;
        refFP_T_GS_INFO = null;
    }

    /// <summary>
    /// Relies on the order of eScene: any scene before Lobby removes this component.
    /// </summary>
    public override bool IsDestroyCondition()
    {
        if (SceneManager.Instance._eOpenScene < SceneManager.eScene.Lobby)
            return true;

        return false;
    }

    protected override IEnumerator TryReconnect()
    {
        yield return ReconnectLobbyServer();
        yield return ReconnectGameServer();
    }

    private IEnumerator ReconnectLobbyServer()
    {
        NetworkManager.ConnectToLobby();
        yield break;
    }

    private IEnumerator ReconnectGameServer()
    {
        // Drops the old game info and requests a disconnect, then waits 1 s before reading the
        // table.
        GameManager.Instance.DelGameInfo(ServerID);
        NetworkManager.instance.SetRequestDisconnect(ServerID);
        ClassSingleton<ConnectGameInfo>.Instance.IsGSConnectReady = false;
        _isRunning = true;

        yield return YieldCache.WaitForSeconds(1.0f);
        TargetGameTable tgtable = currentGameTable;

        if (refFP_GS_Info != null)
            ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(refFP_GS_Info, tgtable._wTableNo, tgtable._GSNo
                                            , tgtable._SINo, 2, 1, LobbyManager.Instance._wGameTableOptionNo, tgtable.nTournamentNo, null);
        else if (refFP_T_GS_INFO != null)
            ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(refFP_T_GS_INFO, tgtable._wTableNo, tgtable._GSNo
                                            , tgtable._SINo, 2, 1, LobbyManager.Instance._wGameTableOptionNo, tgtable.nTournamentNo);

        else
            Debug.LogError("Reconnect::OnClickOK GSNo:" + tgtable._GSNo + " gsInfo:" + refFP_GS_Info);
       
        // Readiness is restored one frame after the connect request.
        yield return null;

        ClassSingleton<ConnectGameInfo>.Instance.IsGSConnectReady = true;

    }

    /// <summary>
    /// Restores readiness if the component is destroyed after a game reconnect started, so it is
    /// not left false.
    /// </summary>
    void OnDestroy()
    {
        if (_isRunning)
        {
            _isRunning = false;
            ClassSingleton<ConnectGameInfo>.Instance.IsGSConnectReady = true;
        }
    }

    protected override IEnumerator FoldReconnect()
    {
        SceneManager.Instance.SetScene(SceneManager.eScene.Login, 0);
        yield break;
    }
}
