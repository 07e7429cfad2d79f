/*
 * Shows Facebook friends the user can still invite, and sends each invite to the game server.
 * Start asks the server for invite info. The reply fills the count labels and the list of
 * already-invited IDs, then GetFBFriendList loads friends from the Facebook Graph API, drops those
 * IDs, sorts the rest by name and builds one Item_FBFriend per friend. When an item reports an
 * invite result, OnInviteComplete posts the friend's ID to the server. CBApiInviteComplete then
 * plays the item's success animation and updates the counters from the reply. _listSendedUserID
 * must be filled before the friend list is filtered, and temp_inviteCompleteTarget holds only the
 * most recent invited item.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;

public class Social_Facebook : MonoBehaviour
{
	[Header("Head Info")]
	public UILabel lbl_curInviteCount;

	public UILabel lbl_MaxInviteCount;

	public UIButton btn_info;

	[Header("Invite ProgressBar")]
	public InviteProgress invite_progress;

	[Header("Friend List")]
	public UIScrollView scr_FBUserList;

	public UIGrid grid_FBUserList;

	public Item_FBFriend item_FBFriend;

	[Header("FaceBook Login")]
	public GameObject obj_FacebookLogin;

	public UIButton btn_FacebookLogin;

	public GameObject AnimObj_Loading;

	[Header("Invite Complete")]
	public Transform trCompleteAnimTarget;

	private List<FacebookUserInfo> _listFBUserInfo = new List<FacebookUserInfo>();

	/// <summary>
	/// IDs read from the server's "PhoneNumber" array and compared with Facebook friend IDs to hide
	/// friends who were already invited.
	/// </summary>
	private List<string> _listSendedUserID = new List<string>();

	private int _todayInviteCnt;

	public UILabel lbl_NoUser;

	/// <summary>
	/// Set in OnInviteComplete and read in CBApiInviteComplete, so it links a server reply to the
	/// item that caused it.
	/// </summary>
	private Item_FBFriend temp_inviteCompleteTarget;

	private void Start()
	{
		Req_FriendInvteInfo();
		EventDelegate.Add(btn_FacebookLogin.onClick, OnClick_FacebookLogin);
		EventDelegate.Add(btn_info.onClick, OnClick_ToolTip);
	}

	private void OnEnable()
	{
		scr_FBUserList.ResetPosition();
	}

	public void OnClick_ToolTip()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0f);
		string content = "";
		content = StringPack.GetString("STRING_TOOLTIP_SOCIAL_FACEBOOK2") + "\n\n" + StringPack.GetString("STRING_TOOLTIP_SOCIAL_FACEBOOK3") + "\n\n" + StringPack.GetString("STRING_TOOLTIP_SOCIAL_FACEBOOK4");
		Singleton<ToolTip>.Instance.Open(btn_info.transform, new Vector2(400f, 300f), StringPack.GetString("STRING_TOOLTIP_SOCIAL_FACEBOOK1"), content, UIWidget.Pivot.TopLeft, true, "PopUp", null, false);
	}

	public void OnClick_FacebookLogin()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0f);
		AnimObj_Loading.SetActive(value: true);
		obj_FacebookLogin.gameObject.SetActive(value: false);
		// Each branch that does not go on to load friends shows the login button again and hides
		// the spinner, so a cancelled or failed login returns to the login screen.
		Singleton<LoginProcess>.Instance.FBLogin_WithReadPermissions(delegate(ILoginResult __result)
		{
			if (string.IsNullOrEmpty(__result.Error))
			{
				if (__result.Cancelled)
				{
					AnimObj_Loading.SetActive(value: false);
					obj_FacebookLogin.gameObject.SetActive(value: true);
				}
				else
				{
					GetFBFriendList();
				}
			}
			else
			{
				AnimObj_Loading.SetActive(value: false);
				obj_FacebookLogin.gameObject.SetActive(value: true);
			}
		});
	}

	public void Req_FriendInvteInfo()
	{
		string postParam = string.Format("USN={0}", GlobalData.g_iMyUserNo);
		string webUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_FriendSendSMS, postParam);
		// The result is delivered by method name to this GameObject: CBApiFriendInviteInfo on
		// success, CBApiFailFriendInviteInfo on failure.
		DownManager.Add(EDownManagerType.API, webUrl, false, base.gameObject, "CBApiFriendInviteInfo", "CBApiFailFriendInviteInfo");
	}

	private void CBApiFriendInviteInfo(CDownManagerItem item)
	{
		string data = item.objDownloaded as string;
		SimpleJSON.JSONNode jSONNode = SimpleJSON.JSONNode.Parse(data);
		if (!(jSONNode == null))
		{
			UpdateInviteInfos(jSONNode);
			GetFBFriendList();
		}
	}

	private void CBApiFailFriendInviteInfo()
	{
		// The friend list is still loaded on failure, just with no already-invited IDs to filter
		// out.
		GetFBFriendList();
	}

	public void UpdateInviteInfos(SimpleJSON.JSONNode p_node)
	{
		// Nothing is updated unless the reply contains a "Result" key.
		if (!(p_node["Result"] == null))
		{
			_ = p_node["LeftDate"].AsInt;
			int asInt = p_node["SendCount"].AsInt;
			_ = p_node["SendCompleteStep"].AsInt;
			_todayInviteCnt = p_node["TodaySendCount"].AsInt;
			invite_progress.SetCurrentCount(__isAnim: false, asInt);
			lbl_curInviteCount.text = asInt.ToString();
			scr_FBUserList.ResetPosition();
			SimpleJSON.JSONNode jSONNode = p_node["PhoneNumber"];
			if (jSONNode != null)
			{
				_listSendedUserID.Clear();
				_ = string.Empty;
				for (int i = 0; i < jSONNode.Count; i++)
				{
					string value = jSONNode[i].Value;
					_listSendedUserID.Add(value);
				}
			}
			// Runs before GetFBFriendList has filled _listFBUserInfo. SetFBFriendList sets this
			// label again once the list is built.
			if (FB.IsLoggedIn && _listFBUserInfo.Count == 0)
			{
				lbl_NoUser.gameObject.SetActive(value: true);
				lbl_NoUser.text = StringPack.GetString("STRING_SOCIAL_FACEBOOK_NO_INVITEABLE_USER");
			}
			else
			{
				lbl_NoUser.gameObject.SetActive(value: false);
			}
		}
	}

	private void GetFBFriendList()
	{
		if (Singleton<LoginProcess>.Instance.IsFBLoggedIn())
		{
			obj_FacebookLogin.gameObject.SetActive(value: false);
			AnimObj_Loading.SetActive(value: true);
			// Asks the Graph API for the user's friends with only their name and id fields, and
			// reads them from ResultDictionary["friends"]["data"].
			FB.API("/me?fields=friends.fields(name,id)", HttpMethod.GET, delegate(IGraphResult __result)
			{
				List<object> list = new List<object>();
				if (__result.ResultDictionary.TryGetValue("friends", out var value))
				{
					list = (List<object>)((Dictionary<string, object>)value)["data"];
				}
				if (list.Count > 0)
				{
					foreach (object item2 in list)
					{
						bool flag = true;
						Dictionary<string, object> dictionary = (Dictionary<string, object>)item2;
						FacebookUserInfo facebookUserInfo = new FacebookUserInfo();
						facebookUserInfo.strName = dictionary["name"].ToString();
						facebookUserInfo.strFBID = dictionary["id"].ToString();
						// Skips a friend whose ID was already sent: with sent IDs {"111"} and
						// friends 111 and 222, only 222 is added.
						foreach (string listSendedUserID in _listSendedUserID)
						{
							if (facebookUserInfo.strFBID.Equals(listSendedUserID))
							{
								flag = false;
								break;
							}
						}
						if (flag)
						{
							_listFBUserInfo.Add(facebookUserInfo);
						}
					}
					// Sorts by display name with string.CompareTo, so items appear in name order,
					// for example Anna, Ben, Cara.
					_listFBUserInfo.Sort((FacebookUserInfo x, FacebookUserInfo y) => x.strName.CompareTo(y.strName));
					SetFBFriendList(_listFBUserInfo);
				}
				else
				{
					AnimObj_Loading.SetActive(value: false);
				}
			}, null);
		}
		else
		{
			AnimObj_Loading.SetActive(value: false);
			obj_FacebookLogin.gameObject.SetActive(value: true);
			scr_FBUserList.gameObject.SetActive(value: false);
		}
	}

	public void SetFBFriendList(List<FacebookUserInfo> __list)
	{
		AnimObj_Loading.SetActive(value: false);
		scr_FBUserList.gameObject.SetActive(value: true);
		// Removes the old items before building the new ones, so the grid never shows items from
		// an earlier list.
		NGUITools.DestroyChildren(grid_FBUserList.transform);
		for (int i = 0; i < __list.Count; i++)
		{
			Item_FBFriend item_FBFriend = Object.Instantiate(this.item_FBFriend);
			item_FBFriend.transform.parent = grid_FBUserList.transform;
			item_FBFriend.transform.localScale = Vector3.one;
			item_FBFriend.transform.localPosition = Vector3.zero;
			// Each item gets OnInviteComplete as its callback, so every invite result comes back
			// through this component.
			item_FBFriend.SetItem(__list[i], OnInviteComplete);
		}
		if (__list.Count == 0)
		{
			lbl_NoUser.gameObject.SetActive(value: true);
			lbl_NoUser.text = StringPack.GetString("STRING_SOCIAL_FACEBOOK_NO_INVITEABLE_USER");
		}
		else
		{
			lbl_NoUser.gameObject.SetActive(value: false);
		}
		grid_FBUserList.repositionNow = true;
	}

	public void OnInviteComplete(IAppRequestResult __result, Item_FBFriend __target)
	{
		temp_inviteCompleteTarget = __target;
		// The friend is removed whether the invite worked or failed.
		_listFBUserInfo.Remove(__target.info);
		if (string.IsNullOrEmpty(__result.Error))
		{
			Req_InviteComplete(__target.info);
			return;
		}
		PopupManager.Instance.DeleteLoading();
		PopupManager.Instance.CreatePopup_Ok("  [Social_Facebook] - String Not NUll OnInviteComplete: " + __result.Error, null, 30);
	}

	private void Req_InviteComplete(FacebookUserInfo __targetInfo)
	{
		WWWForm wWWForm = new WWWForm();
		wWWForm.AddField("USN", GlobalData.g_iMyUserNo);
		// Sends the Facebook ID in the "Phone" field, the same field whose values come back in the
		// "PhoneNumber" array.
		wWWForm.AddField("Phone", __targetInfo.strFBID);
		// Uses the same endpoint as Req_FriendInvteInfo, but posts a form instead of sending a
		// query parameter.
		string webUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_FriendSendSMS, null);
		DownManager.Add(EDownManagerType.API, webUrl, wWWForm, false, base.gameObject, "CBApiInviteComplete", "CBApiFailInvite");
	}

	private void CBApiInviteComplete(CDownManagerItem item)
	{
		string data = item.objDownloaded as string;
		SimpleJSON.JSONNode jSONNode = SimpleJSON.JSONNode.Parse(data);
		if (!(jSONNode == null))
		{
			_ = jSONNode["Result"];
			// Copying the item to a local keeps the animation callbacks on this item even if
			// another invite replaces temp_inviteCompleteTarget.
			Item_FBFriend target = temp_inviteCompleteTarget;
			target.ActionStart_InviteSuccess(trCompleteAnimTarget, delegate
			{
				// Refreshes the counters and sent IDs from this reply, pulses the count label, and
				// destroys the item at once.
				UpdateInviteInfos(jSONNode);
				iTween.PunchScale(lbl_curInviteCount.gameObject, new Vector3(1.1f, 1.1f, 0f), 0.7f);
				Object.DestroyImmediate(target.gameObject);
			}, delegate
			{
				// Moves the item out of the grid and repositions the grid, so the other items
				// close the gap while the item animates.
				target.transform.parent = grid_FBUserList.transform.parent;
				grid_FBUserList.repositionNow = true;
			});
		}
	}

	public void CBApiFailInvite()
	{
		PopupManager.Instance.DeleteLoading();
	}
}
