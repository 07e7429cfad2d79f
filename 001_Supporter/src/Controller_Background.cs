/*
 * Lobby background controller: SetBackground forwards the tab type to its view once that view
 * exists. On a money update it pushes account plus play money to the lobby scene, and it refreshes
 * the chip table list only while no minigame popup is open.
 */
using syviTia;
using UnityEngine;

public class Controller_Background : ControllerBase
{
	private LobbyScene _LobbyScene;

	private View_Background _View_Background;

	public void SetBackground(LobbyManager.eLobby_Tab_Type type)
	{
		if ((bool)_View_Background)
		{
			_View_Background.SetBackground(type);
		}
	}

	public override void OnEventProcess(EParam eventType, string strParam0 = null)
	{
		switch (eventType)
		{
		case EParam.Evt_UpdateMoney:
			if (null != _LobbyScene)
			{
				_LobbyScene.UpdateMoney(GlobalData.lAccountMoney + GlobalData.lPlayMoney);
				if (null == PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.MINIGAME))
				{
					_LobbyScene.UpdateChipTableList();
				}
			}
			break;
		}
	}

	public override void InitController()
	{
		if (viewBase != null)
		{
			_View_Background = viewBase.GetComponent<View_Background>();
		}
	}

	public override void InitWithSceneManager(GameObject __sceneManager)
	{
		// Evt_UpdateMoney is ignored until this assignment has run.
		_LobbyScene = __sceneManager.GetComponent<LobbyScene>();
		base.InitWithSceneManager(__sceneManager);
	}
}
