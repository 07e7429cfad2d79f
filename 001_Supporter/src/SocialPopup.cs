/*
 * Runs a social popup that shows one of three pages (friend list, Facebook invites, private match)
 * and keeps the other two hidden. Start wires the three tab buttons to OnClick_Tap, opens the page
 * held in _curIndex, and hooks the close button. OnClick_Tap and SelectedPage share _curIndex, so
 * clicking the tab that is already open does nothing. ButtonState marks a tab's UIToggle as on
 * after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SocialPopup : PopupBase, IPopupOption_CloseOnCurtainClick
{
	/// <summary>
	/// The numeric values (Friend 0, Facebook 1, Private 2) must match the number at the start of
	/// each tab button's name, because OnClick_Tap parses that number.
	/// </summary>
	public enum ePageIndex
	{
		Friend,
		Facebook,
		Private
	}

	[Header("[Main UI]")]
	public Social_FriendList social_friend;

	public Social_Facebook social_facebook;

	public Social_PrivateMatch social_private;

	[Header("[Button]")]
	public UIButton btn_toggle_friend;

	public UIButton btn_toggle_facebook;

	public UIButton btn_toggle_private;

	/// <summary>
	/// Defaults to Friend (0), so Start opens the friend page unless SelectedPage has already been
	/// called.
	/// </summary>
	private ePageIndex _curIndex;

	protected override void Start()
	{
		base.Start();
		EventDelegate.Add(btn_toggle_friend.onClick, OnClick_Tap);
		EventDelegate.Add(btn_toggle_facebook.onClick, OnClick_Tap);
		EventDelegate.Add(btn_toggle_private.onClick, OnClick_Tap);
		SelectedPage(_curIndex);
		// The UIEventTrigger is added at runtime, so the close button reacts on press rather than
		// through a UIButton click.
		EventDelegate.Add(base.transform.Find("Anchor(Bottom)/Popup_Container(NonAnchored)/btn_close").gameObject.AddComponent<UIEventTrigger>().onPress, ClosePopup);
	}

	protected override void OnDestroy()
	{
		EventDelegate.Remove(btn_toggle_friend.onClick, OnClick_Tap);
		EventDelegate.Remove(btn_toggle_facebook.onClick, OnClick_Tap);
		EventDelegate.Remove(btn_toggle_private.onClick, OnClick_Tap);
		base.OnDestroy();
		PopupManager.Instance.DeleteLoading();
	}

	public void OnClick_Tap()
	{
		// Takes the name of the button that fired and reads the text before the first '_', so a
		// button named "1_Facebook" gives 1, which is Facebook.
		ePageIndex ePageIndex = (ePageIndex)int.Parse(UIButton.current.name.Split('_')[0]);
		if (_curIndex != ePageIndex)
		{
			Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0f);
			SelectedPage(ePageIndex);
		}
	}

	public void ButtonState(ePageIndex index)
	{
		// Starting the coroutine by its string name lets it be stopped with StopCoroutine using
		// the same name.
		StartCoroutine("Scheduler_DelayAfterEnable", index);
	}

	private IEnumerator Scheduler_DelayAfterEnable(ePageIndex index)
	{
		// The toggle is set only after 0.05 seconds, so the change comes after the tab objects
		// have been enabled.
		yield return YieldCache.WaitForSeconds(0.05f);
		UIToggle uIToggle = null;
		if (index == ePageIndex.Facebook)
		{
			uIToggle = btn_toggle_facebook.GetComponent<UIToggle>();
		}
		else if (index == ePageIndex.Friend)
		{
			uIToggle = btn_toggle_friend.GetComponent<UIToggle>();
		}
		else if (index == ePageIndex.Private)
		{
			uIToggle = btn_toggle_private.GetComponent<UIToggle>();
		}
		uIToggle.startsActive = true;
		uIToggle.value = true;
		uIToggle.Set(true, true);
	}

	public void SelectedPage(ePageIndex index)
	{
		// Each case turns on one page and turns off the other two, so exactly one page is visible
		// after any of the three values.
		switch (index)
		{
		case ePageIndex.Facebook:
			social_facebook.gameObject.SetActive(true);
			social_friend.gameObject.SetActive(false);
			social_private.gameObject.SetActive(false);
			break;
		case ePageIndex.Friend:
			social_friend.gameObject.SetActive(true);
			social_facebook.gameObject.SetActive(false);
			social_private.gameObject.SetActive(false);
			break;
		case ePageIndex.Private:
			social_private.gameObject.SetActive(true);
			social_facebook.gameObject.SetActive(false);
			social_friend.gameObject.SetActive(false);
			break;
		}
		_curIndex = index;
	}
}
