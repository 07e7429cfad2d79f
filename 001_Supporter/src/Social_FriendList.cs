/*
 * Shows the player's friends, online lobby players, or search results in a recycled scroll list.
 * Each tab or search asks SocialManager for a list, stores it in _list_Info_SocialUser and spawns
 * that many rows. The wrapper then fills each row through OnItemRefresh by index, so the stored
 * list must be set before SpawnNewList. The count label and the loading spinner are updated
 * through a callback that Start registers on SocialManager and OnDestroy removes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Social_FriendList : MonoBehaviour
{
	public UIScrollView scr_FriendsView;

	public UIButton btn_AllFriendTap;

	public UIButton btn_OnlinePlayerTap;

	public UIInput_Event input_Search;

	public GameObject Anim_Loading;

	public UILabel lbl_Msg_NoUser;

	public UILabel lbl_sendCount;

	public UIButton btn_ToolTip;

	private int iUSN;

	public SuperScrollListWrapper _listWrapper;

	public List<Info_SocialUser> _list_Info_SocialUser;

	private bool isAllFriendTap = true;

	public GameObject _ref_Item_SocialUser;

	private void OnDestroy()
	{
		// Clears the callback so SocialManager does not call into this destroyed object.
		if (Singleton<SocialManager>.Instance.callback_CheerupCount != null)
		{
			Singleton<SocialManager>.Instance.callback_CheerupCount = null;
		}
	}

	private void Start()
	{
		EventDelegate.Add(btn_AllFriendTap.onClick, OnClick_AllFriendTap);
		EventDelegate.Add(btn_OnlinePlayerTap.onClick, OnClick_OnlinePlayerTap);
		EventDelegate.Add(input_Search.onSubmit, OnSubmit_Search);
		EventDelegate.Add(btn_ToolTip.onClick, OnClick_ToolTip);
		Util.ChangeLayerAll(_listWrapper.gameObject, "PopUp");
		// Registered here, and this callback is also the one place that hides Anim_Loading, which
		// the tab handlers turn on.
		Singleton<SocialManager>.Instance.callback_CheerupCount = CallbackFuncCheerupCount;
		OnClick_AllFriendTap();
		iUSN = GlobalData.GetDBLoginInfo().nUserNo;
		_list_Info_SocialUser = new List<Info_SocialUser>();
	}

	public void CallbackFuncCheerupCount(int count)
	{
		// Values above 20 are shown as 20, so a count of 25 reads "20 / 20".
		if (count > 20)
		{
			count = 20;
		}
		lbl_sendCount.text = $"{count.ToString()} / 20";
		Anim_Loading.SetActive(value: false);
	}

	private void OnEnable()
	{
		Scroll_ResetPosition();
	}

	public void OnClick_AllFriendTap()
	{
		Anim_Loading.SetActive(value: true);
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0f);
		// Hides the rows from the previous list while the new request is pending.
		OffChildItem();
		lbl_Msg_NoUser.text = "";
		scr_FriendsView.ResetPosition();
		Scroll_ResetPosition();
		Singleton<SocialManager>.Instance.ReqAPI_FriendList(1, CallBack_AllFriendTap);
	}

	private void CallBack_AllFriendTap(List<Info_SocialUser> list, bool isScrollReset)
	{
		// The list is replaced and rows are rebuilt only when isScrollReset is true. The
		// empty-list message is checked in either case.
		if (isScrollReset)
		{
			_list_Info_SocialUser = list;
			for (int i = 0; i < _list_Info_SocialUser.Count; i++)
			{
				DateTime utcNow = DateTime.UtcNow;
				Info_SocialUser value = _list_Info_SocialUser[i];
				// Turns the remaining seconds into an absolute UTC time: 3600 seconds left gives
				// the time one hour from now, stored as a string.
				DateTime dateTime = utcNow.AddSeconds(_list_Info_SocialUser[i].iSendleftTime);
				value.strSendleftTime = dateTime.ToString();
				// Writes the changed element back into the list, which works whether
				// Info_SocialUser is a value type or a reference type.
				_list_Info_SocialUser[i] = value;
			}
			_listWrapper.SetRefreshCallback(OnItemRefresh);
			_listWrapper.SpawnNewList(_ref_Item_SocialUser, list.Count, 0f, isScrollReset: false, delegate
			{
			});
		}
		if (list.Count == 0)
		{
			lbl_Msg_NoUser.text = StringPack.GetString("STRING_POPUP_SOCIAL_FRIENDS_NO_FRIEDNS");
		}
	}

	private void OnItemRefresh(GameObject go, int index)
	{
		// index is the position in _list_Info_SocialUser, which matches the count passed to
		// SpawnNewList.
		go.GetComponent<Item_SocialUser>().SetItem(_list_Info_SocialUser[index]);
	}

	public void OnClick_OnlinePlayerTap()
	{
		Anim_Loading.SetActive(value: true);
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0f);
		OffChildItem();
		lbl_Msg_NoUser.text = "";
		scr_FriendsView.ResetPosition();
		Scroll_ResetPosition();
		Singleton<SocialManager>.Instance.ReqAPI_LobbyList(1, CallBack_OnlinePlayerTap);
	}

	private void CallBack_OnlinePlayerTap(List<Info_SocialUser> list, bool isScrollReset)
	{
		// On an empty result the method returns early, so the old list and its hidden rows are
		// kept.
		if (list.Count == 0)
		{
			lbl_Msg_NoUser.text = StringPack.GetString("STRING_POPUP_SOCIAL_FRIENDS_NO_PLAYERS");
			return;
		}
		lbl_Msg_NoUser.text = "";
		_list_Info_SocialUser = list;
		_listWrapper.SetRefreshCallback(OnItemRefresh);
		_listWrapper.SpawnNewList(_ref_Item_SocialUser, list.Count, 0f, isScrollReset: false, delegate
		{
		});
	}

	public void Scroll_ResetPosition()
	{
		scr_FriendsView.ResetPosition();
		// Keeps y and z but always sets x to 108, and the clip offset is reset to zero, so each
		// new list starts at the same scroll position.
		scr_FriendsView.transform.localPosition = new Vector3(108f, scr_FriendsView.transform.localPosition.y, scr_FriendsView.transform.localPosition.z);
		scr_FriendsView.panel.clipOffset = new Vector2(0f, 0f);
		scr_FriendsView.restrictWithinPanel = true;
	}

	public void OnClick_ToolTip()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0f);
		string content = StringPack.GetString("STRING_TOOLTIP_SOCIAL_FRIENDS2") + "\n\n" + StringPack.GetString("STRING_TOOLTIP_SOCIAL_FRIENDS3") + "\n\n" + StringPack.GetString("STRING_TOOLTIP_SOCIAL_FRIENDS4");
		Singleton<ToolTip>.Instance.Open(btn_ToolTip.transform, new Vector2(400f, 300f), StringPack.GetString("STRING_TOOLTIP_SOCIAL_FRIENDS1"), content, UIWidget.Pivot.TopRight, true, "PopUp", null, false);
	}

	private void OffChildItem()
	{
		Transform transform = _listWrapper.transform;
		int childCount = transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(value: false);
		}
	}

	public void OnSubmit_Search()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0f);
		lbl_Msg_NoUser.text = "";
		// UIInput.current is the input that fired onSubmit, so the query is the text just
		// submitted.
		Singleton<SocialManager>.Instance.Search(UIInput.current.value, delegate(List<Info_SocialUser> __list, bool __isReset)
		{
			if (__list.Count == 0)
			{
				lbl_Msg_NoUser.text = StringPack.GetString("STRING_POPUP_SOCIAL_FRIENDS_NO_SEARCH");
				_list_Info_SocialUser = __list;
				_listWrapper.SetRefreshCallback(OnItemRefresh);
				// Spawns zero rows, which clears the visible results while the no-result message
				// is shown.
				_listWrapper.SpawnNewList(_ref_Item_SocialUser, __list.Count, 0f, isScrollReset: false, delegate
				{
				});
				_listWrapper.RefreshAllItems();
			}
			else
			{
				_list_Info_SocialUser = __list;
				_listWrapper.SetRefreshCallback(OnItemRefresh);
				_listWrapper.SpawnNewList(_ref_Item_SocialUser, __list.Count, 0f, isScrollReset: false, delegate(List<Transform> trList)
				{
					Debug.Log("dev : GetList" + trList.Count);
				});
				// Refreshes every row at once so rows that are reused show the new search results.
				_listWrapper.RefreshAllItems();
			}
		});
	}
}
