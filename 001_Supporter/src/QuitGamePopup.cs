/*
 * Confirms or cancels leaving a game; SetServerID must run first to choose the server. OK sends a
 * connection close when the player holds a seat on that server, otherwise tells the open scene to
 * quit. Either button hides the popup.
 */
using UnityEngine;

public class QuitGamePopup : MonoBehaviour
{
	public enum eQuitType
	{	QUIT_TYPE_NORMAL = 0,
		QUIT_TYPE_RESERVATION = 1,
	}
	protected eQuitType _type;

	private UIButton _btn;

	public void SetServerID(int iServerId, eQuitType type)
	{
		_iServerId = iServerId;
		_type = type;
	} 
	
	public void OnExitPopupOK()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
			 
		if(GameManager.Instance.GetMySeatNo(_iServerId) >= 0)
		{
			SendPacketManager.Send_MPBT_ConnectClose(_iServerId);
		}
		else
		{
			SceneManager.Instance.getOpenScene.SendMessage("OnQuitGame", _iServerId, SendMessageOptions.DontRequireReceiver);
		}

		gameObject.SetActive(false);
	}

	public void OnExitPopupCancel()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		gameObject.SetActive(false);
	}

	protected int _iServerId = -1;
}
