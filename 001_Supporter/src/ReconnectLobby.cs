/*
 * Lobby reconnect that stays only when the open scene is the lobby, reconnects by reopening the
 * lobby connection, and loads the login scene on giving up.
 */
using System.Collections;
using System.Collections.Generic;

public class ReconnectLobby : ReconnectBase
{
    public override bool IsDestroyCondition()
    {
        if (SceneManager.Instance._eOpenScene != SceneManager.eScene.Lobby)
            return true;

        return false;
    }

    protected override IEnumerator TryReconnect()
    {
        NetworkManager.ConnectToLobby();
        yield break;
    }

    protected override IEnumerator FoldReconnect()
    {
        SceneManager.Instance.SetScene(SceneManager.eScene.Login, 0);
        yield break;
    }
}
