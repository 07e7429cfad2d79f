/*
 * Drives the top bar of the break-time popup: a title and countdown label, a user info tab, a mini
 * game tab and a back button, all reporting the chosen view through the callback handed to Init.
 * While the static isGame flag is set, switching to user info or going back first opens a restart
 * confirmation panel; opening it adds handlers to its OK, close and restart controls, and the
 * matching close method removes them. The restart control is wired to the first child under the
 * object named Parent_MiniGame. The bar registers for the escape key only while a user info or
 * mini game view is shown.
 */
using System;
using syviTia;
using UnityEngine;

public class TopBreakTime : MonoBehaviour, IEscapeKey
{
	[Serializable]
	public class CButton
	{
		/// <summary>
		/// Label colors for an inactive and an active tab.
		/// </summary>
		private Color COLOR_OFF = new Color32(150, 174, 211, byte.MaxValue);

		private Color COLOR_ON = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);

		public UISprite _BtnImages;

		public UISprite _OnOffStroks;

		public UILabel _BtnLabel;

		/// <summary>
		/// Swaps the tab sprite, shows the stroke only when active and colors the label.
		/// </summary>
		public void OnOffButton(bool b)
		{
			_BtnImages.spriteName = (b ? "TournamentBreak_btn_01_act" : "TournamentBreak_btn_01_inact");
			_OnOffStroks.gameObject.SetActive(b);
			_BtnLabel.color = (b ? COLOR_ON : COLOR_OFF);
		}
	}

	private Action<PopupBreakTime.CONTENTS_TYPE> _ClickAction;

	public CButton[] _Buttons;

	/// <summary>
	/// Index 0 is the title label and index 1 the time label; they exist only after Init.
	/// </summary>
	private UILabel[] _Labels;

	public static bool isGame = false;

	public GameObject _goReStart;

	public UIEventTrigger _eTOkChange;

	public UIEventTrigger _eTOkExit;

	public UIEventListener _eLReStart;

	public UIEventTrigger _eTClose;

	public void Init(Action<PopupBreakTime.CONTENTS_TYPE> _action)
	{
		_ClickAction = _action;
		// The user info and back buttons go through the restart check; the mini game button calls
		// its handler directly.
		EventDelegate.Add(base.transform.Find("btn_UserInfo").GetComponent<UIEventTrigger>().onClick, onClickOpenRestartChange);
		EventDelegate.Add(base.transform.Find("btn_MiniGame").GetComponent<UIEventTrigger>().onClick, OnClickMiniGame);
		EventDelegate.Add(base.transform.Find("btn_Back").GetComponent<UIEventTrigger>().onClick, onClickOpenRestartExit);
		_Labels = new UILabel[2];
		Util.SafeFindComponent(ref _Labels[0], base.transform, "Group_Time/lbl_Title");
		Util.SafeFindComponent(ref _Labels[1], base.transform, "Group_Time/lbl_Time");
		// Labels start empty until PopupBreakTime sets the title and time.
		InitLabels();
	}

	public void InitLabels()
	{
		for (int i = 0; i < _Labels.Length; i++)
		{
			_Labels[i].text = "";
		}
	}

	public void RefreshOnOff(PopupBreakTime.CONTENTS_TYPE _ContentsType)
	{
		switch (_ContentsType)
		{
		case PopupBreakTime.CONTENTS_TYPE.NONE:
		case PopupBreakTime.CONTENTS_TYPE.CENTER:
			// Hidden views also stop listening for the escape key.
			OnOffObject(b: false);
			ClassSingleton<ObserverEscapeKey>.Instance.Detach(this);
			break;
		case PopupBreakTime.CONTENTS_TYPE.USER_INFO:
		case PopupBreakTime.CONTENTS_TYPE.MINI_GAME:
			// WAITING matches no case and leaves the bar unchanged.
			ClassSingleton<ObserverEscapeKey>.Instance.Attach(this);
			OnOffObject(b: true);
			RefreshUI(_ContentsType);
			break;
		}
	}

	private void OnOffObject(bool b)
	{
		// The view change request is sent only when an active bar is being hidden, not on repeated
		// hides.
		if (base.gameObject.activeSelf && !b)
		{
			SendPacketManager.Send_LMSC_TLViewChangeReq(LobbyManager.Instance.iTournaRoomNo, 0);
		}
		base.gameObject.SetActive(b);
	}

	private void RefreshUI(PopupBreakTime.CONTENTS_TYPE _ContentsType)
	{
		if (_ContentsType == PopupBreakTime.CONTENTS_TYPE.USER_INFO)
		{
			// Button 0 is the user info tab and button 1 the mini game tab.
			_Buttons[0].OnOffButton(b: true);
			_Buttons[1].OnOffButton(b: false);
		}
		else if (_ContentsType == PopupBreakTime.CONTENTS_TYPE.MINI_GAME)
		{
			_Buttons[0].OnOffButton(b: false);
			_Buttons[1].OnOffButton(b: true);
		}
	}

	public void RefreshLabelTitle(string str)
	{
		_Labels[0].text = str;
	}

	public void RefreshLabelTime(string str, bool isDir = false)
	{
		_Labels[1].text = str;
		// The countdown of the last seconds is drawn 1.3 times larger.
		float d = ((!isDir) ? 1f : 1.3f);
		_Labels[1].transform.localScale = Vector3.one * d;
		if (!isDir)
		{
			return;
		}
		GameObject gameObject = _Labels[1].gameObject;
		if (null != gameObject)
		{
			float num = 1000f;
			float duration = 0.4f;
			// The label is placed 1000 units left of (0, 276, 0) and bounces back into place over
			// 0.4 s.
			Vector3 vector = new Vector3(0f, 276f, 0f);
			Vector3 localPosition = vector;
			localPosition.x -= num;
			gameObject.transform.localPosition = localPosition;
			TweenPosition tweenPosition = TweenPosition.Begin(gameObject, duration, vector);
			tweenPosition.method = UITweener.Method.BounceOut;
			tweenPosition.PlayForward();
			// The zero-duration call sets alpha to 0 at once, so the label fades in rather than
			// flashing in.
			TweenAlpha.Begin(gameObject, 0f, 0f, 0f);
			TweenAlpha.Begin(gameObject, duration, 1f, 0.07f);
		}
	}

	public void OnClickUserInfo()
	{
		if (isGame)
		{
			// Closing the panel first removes the handlers added when it was opened.
			onClickCloseRestartChange();
		}
		if (_ClickAction != null)
		{
			_ClickAction(PopupBreakTime.CONTENTS_TYPE.USER_INFO);
			// isGame is cleared only when the callback exists.
			isGame = false;
		}
	}

	public void OnClickMiniGame()
	{
		// Ignored while a mini game is running.
		if (_ClickAction != null && !isGame)
		{
			_ClickAction(PopupBreakTime.CONTENTS_TYPE.MINI_GAME);
		}
	}

	public void OnClickBack()
	{
		if (isGame)
		{
			onClickCloseRestartExit();
		}
		SendPacketManager.Send_LMSC_TLViewChangeReq(LobbyManager.Instance.iTournaRoomNo, 0);
		if (_ClickAction != null)
		{
			// SetContentsType may turn this CENTER into NONE in the last 10 seconds.
			_ClickAction(PopupBreakTime.CONTENTS_TYPE.CENTER);
		}
	}

	public void onClickOpenRestartChange()
	{
		if (isGame)
		{
			// Each open adds handlers again, so the matching close must run to avoid stacking
			// duplicates.
			_goReStart.SetActive(true);
			EventDelegate.Add(_eTOkChange.onPress, OnClickUserInfo);
			GameObject gameObject = GameObject.Find("Parent_MiniGame").transform.GetChild(0).gameObject;
			_eLReStart.onClick += gameObject.GetComponent<Tourna_MiniGame>().restartGameChange;
			EventDelegate.Add(_eTClose.onPress, onClickCloseRestartChange);
		}
		else
		{
			if (_ClickAction != null)
			{
				_ClickAction(PopupBreakTime.CONTENTS_TYPE.USER_INFO);
			}
			// Without a running game the view switches at once and the panel is kept hidden.
			_goReStart.SetActive(false);
		}
	}

	public void onClickOpenRestartExit()
	{
		if (isGame)
		{
			_goReStart.SetActive(true);
			EventDelegate.Add(_eTOkExit.onPress, OnClickBack);
			GameObject gameObject = GameObject.Find("Parent_MiniGame").transform.GetChild(0).gameObject;
			_eLReStart.onClick += gameObject.GetComponent<Tourna_MiniGame>().restartGameExit;
			EventDelegate.Add(_eTClose.onPress, onClickCloseRestartExit);
		}
		else
		{
			// Without a running game back acts at once.
			OnClickBack();
		}
	}

	public void onClickCloseRestartChange()
	{
		GameObject gameObject = GameObject.Find("Parent_MiniGame").transform.GetChild(0).gameObject;
		_eLReStart.onClick -= gameObject.GetComponent<Tourna_MiniGame>().restartGameChange;
		EventDelegate.Remove(_eTOkChange.onPress, OnClickUserInfo);
		EventDelegate.Remove(_eTClose.onPress, onClickCloseRestartChange);
		_goReStart.SetActive(false);
	}

	public void onClickCloseRestartExit()
	{
		GameObject gameObject = GameObject.Find("Parent_MiniGame").transform.GetChild(0).gameObject;
		_eLReStart.onClick -= gameObject.GetComponent<Tourna_MiniGame>().restartGameExit;
		EventDelegate.Remove(_eTOkExit.onPress, OnClickBack);
		EventDelegate.Remove(_eTClose.onPress, onClickCloseRestartExit);
		_goReStart.SetActive(false);
	}

	/// <summary>
	/// Does the same teardown as onClickCloseRestartChange.
	/// </summary>
	public void offRestartChange()
	{
		GameObject gameObject = GameObject.Find("Parent_MiniGame").transform.GetChild(0).gameObject;
		_eLReStart.onClick -= gameObject.GetComponent<Tourna_MiniGame>().restartGameChange;
		EventDelegate.Remove(_eTOkChange.onPress, OnClickUserInfo);
		EventDelegate.Remove(_eTClose.onPress, onClickCloseRestartChange);
		_goReStart.SetActive(false);
	}

	/// <summary>
	/// Does the same teardown as onClickCloseRestartExit.
	/// </summary>
	public void offRestartExit()
	{
		GameObject gameObject = GameObject.Find("Parent_MiniGame").transform.GetChild(0).gameObject;
		_eLReStart.onClick -= gameObject.GetComponent<Tourna_MiniGame>().restartGameExit;
		EventDelegate.Remove(_eTOkExit.onPress, OnClickBack);
		EventDelegate.Remove(_eTClose.onPress, onClickCloseRestartExit);
		_goReStart.SetActive(false);
	}

	public void RunEscapeKeyEvent()
	{
		// The escape key acts like the back button, including the restart check.
		onClickOpenRestartExit();
	}
}
