/*
 * Lobby tab bar that switches between six game-type tabs. SetEvent binds one click handler per
 * tab, in the same order as _arrTabGame. Each handler plays a sound and calls SetTabGameType,
 * which uses the enum's integer value as the tab index, slides the selection marker there and
 * highlights that tab. Only when the slide finishes does CallbackEndMove store the tab in
 * LobbyManager and ask LobbyScene to switch menus.
 */
using UnityEngine;

public class TabGameType : BaseTabType
{
	[SerializeField]
	private LobbyManager.eLobby_Tab_Type _curGameType;

    public Transform _tfSelect;

	private LobbyScene _lobbyScene;

	protected override void Init()
	{
		// The lobby scene is fetched before InitTab, so CallbackEndMove, reached after the first
		// slide, can forward the selection.
		_lobbyScene = SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>();
		InitTab();
	}

	protected override void SetEvent()
	{
		EventDelegate.Callback[] array = new EventDelegate.Callback[6]
		{
			OnClickTabEvent,
			OnClickTabHoldem,
			OnClickTabOmaha,
			OnClickTabTounament,
			OnClickTabSit_Go,
			OnClickTabSpecial
		};
		// The handler array must have exactly one entry per tab; on a mismatch no tab is wired and
		// effect sizes are not set.
		if (array.Length != _arrTabGame.Length)
		{
			UnityEngine.Debug.LogError("SetEvent:  actions.Length != _arrTabGame.Length");
			return;
		}
		for (int i = 0; i < _arrTabGame.Length; i++)
		{
			_arrTabGame[i].InitSnab();
			_arrTabGame[i].SetUIEventTrigger(array[i]);
			_arrTabGame[i].OnEvent = OnEvent;
		}
		SetEffectSize();
	}

	protected override void InitTab()
	{
		_curGameType = LobbyManager.Instance.LobbyTabKind;
		SetTabGameType(_curGameType, isInit: true);
	}

	/// <summary>
	/// Gives every tab's effect the width of the widest on-sprite, e.g. widths 180 and 220 make all
	/// effects 220 by 102.
	/// </summary>
	private void SetEffectSize()
	{
		float num = 0f;
		for (int i = 0; i < _arrTabGame.Length; i++)
		{
			UISprite component = _arrTabGame[i].GetSprOn().GetComponent<UISprite>();
			if (num < component.localSize.x)
			{
				num = component.localSize.x;
			}
		}
		for (int j = 0; j < _arrTabGame.Length; j++)
		{
			_arrTabGame[j].GetSprOn().transform.GetChild(0).GetComponent<UISprite>()
				.SetDimensions((int)num, 102);
		}
	}

	public void OnEvent(GameObject obj1, GameObject obj2, Transform tf)
	{
		// Pops obj1 from 0.7 to full size over 0.2 s, then grows its first child vertically from
		// zero over 0.3 s after a 0.2 s delay.
		obj1.transform.localScale = Vector3.one * 0.7f;
		TweenScale tweenScale = TweenScale.Begin(obj1, 0.2f, Vector3.one);
		tweenScale.method = UITweener.Method.EaseInOut;
		tweenScale.PlayForward();
		Transform transform = obj1.transform.GetChild(0);
		transform.localScale = new Vector3(1f, 0f, 1f);
		TweenScale tweenScale2 = TweenScale.Begin(transform.gameObject, 0.3f, Vector3.one);
		tweenScale2.delay = 0.2f;
		tweenScale2.PlayForward();
	}

	public void SetTabGameType(LobbyManager.eLobby_Tab_Type type, bool isInit = false)
	{
		// Selecting the current tab again does nothing unless isInit forces it, as InitTab does
		// for the starting tab.
		if (_curGameType != type || isInit)
		{
			int num = (int)type;
			_curGameType = type;
			// A type whose value has no tab index is recorded, but it shows no loading and moves
			// no marker.
			if (num < _arrTabGame.Length)
			{
				PopupManager.Instance.AddLoading();
				SetTabSelect(num);
			}
		}
	}

	public void SetTabSelect(int index)
	{
		// Only x changes, so the marker keeps its height while sliding to the tab's root position.
		Vector3 localPosition = _tfSelect.localPosition;
		localPosition.x = _arrTabGame[index].GetRootPos().x;
		TweenPosition tweenPosition = TweenPosition.Begin(_tfSelect.gameObject, 0.2f, localPosition);
		tweenPosition.method = UITweener.Method.EaseInOut;
		tweenPosition.AddOnFinished(CallbackEndMove);
		tweenPosition.PlayForward();
		for (int i = 0; i < _arrTabGame.Length; i++)
		{
			_arrTabGame[i].OnOffSprite(i == index);
		}
	}

	public void CallbackEndMove()
	{
		if (null != _lobbyScene)
		{
			// The lobby tab kind is written only here, after the slide ends, not at click time.
			LobbyManager.Instance.LobbyTabKind = _curGameType;
			_lobbyScene.Bridge_SelectLobbyMenu((int)_curGameType, true);
		}
	}

	public void OnClickTabEvent()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		SetTabGameType(LobbyManager.eLobby_Tab_Type.Tab_Event);
	}

	public void OnClickTabHoldem()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		SetTabGameType(LobbyManager.eLobby_Tab_Type.Tab_Holdem);
	}

	public void OnClickTabOmaha()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		SetTabGameType(LobbyManager.eLobby_Tab_Type.Tab_Omaha);
	}

	public void OnClickTabSpecial()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		SetTabGameType(LobbyManager.eLobby_Tab_Type.Tab_Special);
	}

	public void OnClickTabTounament()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		SetTabGameType(LobbyManager.eLobby_Tab_Type.Tab_Tourna);
	}

	public void OnClickTabSit_Go()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		SetTabGameType(LobbyManager.eLobby_Tab_Type.Tab_SitAndGo);
	}
}
