/*
 * Tutorial start popup. OK closes it, plays the lobby button sound and opens the tutorial popup in
 * the mode stored by SetCurMode. Cancel closes it and tells the lobby scene to start its cancel
 * explanation.
 */
using UnityEngine;

public class TutorialStartPopup : PopupBase {

	public UIButton btnOK;
	public UIButton btnCancel;

	public Animation HoldemGuide;

	private TutorialPopup.MODE _curmode;
	
	protected override void Start()
	{
		base.Start();

		EventDelegate.Add(btnOK.onClick, OnClick_OK);

		// Cancel is wired through a UIEventTrigger added at runtime, so it fires on press rather
		// than on click.
		UIEventTrigger fold = btnCancel.gameObject.AddComponent<UIEventTrigger>();
		if(null != fold)
		{
			EventDelegate.Add(fold.onPress, OnClick_Cancel);
		}		
    }

	public void SetCurMode(TutorialPopup.MODE __mode)
	{
		_curmode = __mode;
	}

    public void OnClick_OK()
    {
		ClosePopup();

		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

		// SetCurMode must run before OK is pressed, or the tutorial opens with the enum's default
		// mode.
		TutorialPopup popup = (TutorialPopup)PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TUTORIAL_POPUP, PopupManager.Popup_ActionType.ScaleAction);
		popup.initWithMode(_curmode);
    }

	public void OnClick_Cancel()
	{
		ClosePopup();

		LobbyScene ls = FindObjectOfType<LobbyScene>();
		if(null != ls)		
			ls.Start_CancelExplain();
		else
			Debug.LogError("null == _reflobbyScene");
	}
}
