/*
 * Shows one friend entry with a name, an avatar and an invite button that has a cooldown. SetItem
 * loads the entry and its remaining delay. A one-second coroutine counts the delay down, shows the
 * seconds left, and switches the button back to its invite look when the count reaches zero. A
 * click passes this item to the callback held in the user info.
 */
using System.Collections;
using UnityEngine;

public class item_InviteAbleFriend : MonoBehaviour
{
	[Header("UI")]
	[SerializeField]
	private UITexture tex_Profile;

	[SerializeField]
	private UILabel lbl_name;

	[SerializeField]
	private UIButton btn_invite;

	[SerializeField]
	private GameObject spr_Ani;

	private Info_SocialUser curInfo;

	private bool isInviteBtnEnable = true;

	private int iInvitedDelayTime;

	private void Start()
	{
		if (btn_invite != null)
		{
			EventDelegate.Add(btn_invite.onClick, OnClick_Invite);
		}
		StartCoroutine("IETickTime");
	}

	/// <summary>
	/// Runs once per second. For example, a delay of 3 gives the labels "2" and "1", and on the
	/// third tick the count hits 0 and the button switches back to invite. The sprites change only
	/// when the enabled state flips.
	/// </summary>
	private IEnumerator IETickTime()
	{
		while (true)
		{
			if (iInvitedDelayTime > 0)
			{
				iInvitedDelayTime--;
			}
			bool flag = iInvitedDelayTime == 0;
			if (flag != isInviteBtnEnable)
			{
				isInviteBtnEnable = flag;
				SetInivteBtnState(isInviteBtnEnable);
			}
			if (!isInviteBtnEnable)
			{
				UpdateBtnTimeLabel();
			}
			yield return YieldCache.WaitForSeconds(1f);
		}
	}

	public void SetItem(Info_SocialUser info)
	{
		curInfo = info;
		SetUserName(info.strNickName);
		SetUserProfile(info.iUsn);
		iInvitedDelayTime = curInfo.iInvitedDelayTime;
		// A non-zero delay marks the button as disabled at once and records the user as already
		// invited.
		isInviteBtnEnable = iInvitedDelayTime == 0;
		SetInivteBtnState(isInviteBtnEnable);
		if (!isInviteBtnEnable)
		{
			OnInvited();
		}
	}

	private void SetInivteBtnState(bool __isInviteBtnEnable)
	{
		Debug.Log("[dev]item_InviteAbleFriends SetInivteBtnState __isInvite:" + __isInviteBtnEnable);
		UILabel component = btn_invite.transform.GetChild(0).GetComponent<UILabel>();
		if (!__isInviteBtnEnable)
		{
			btn_invite.normalSprite = "Social_btn_ingame02";
			btn_invite.pressedSprite = "Social_btn_ingame02";
			btn_invite.hoverSprite = "Social_btn_ingame02";
			// The disabled label shows the fixed INVITE_DELAY_TIME until the first tick replaces
			// it with the remaining seconds.
			component.text = Info_SocialUser.INVITE_DELAY_TIME.ToString();
		}
		else
		{
			btn_invite.normalSprite = "Social_btn_ingame01";
			btn_invite.pressedSprite = "Social_btn_ingame01";
			btn_invite.hoverSprite = "Social_btn_ingame01";
			if (component != null)
			{
				component.text = StringPack.GetString("STRING_INVITE_U");
			}
		}
	}

	private void UpdateBtnTimeLabel()
	{
		UILabel component = btn_invite.transform.GetChild(0).GetComponent<UILabel>();
		if (component != null)
		{
			component.text = $"{iInvitedDelayTime}";
		}
	}

	public Info_SocialUser GetInfo()
	{
		return curInfo;
	}

	private void SetUserName(string __strName)
	{
		lbl_name.text = __strName;
	}

	/// <summary>
	/// Clears the old picture and shows the loading animation while the avatar request is queued.
	/// </summary>
	private void SetUserProfile(int __usn)
	{
		tex_Profile.mainTexture = null;
		spr_Ani.SetActive(value: true);
		Singleton<AvatarManager>.Instance.EnqueueReadyAvata(__usn, tex_Profile, base.gameObject);
	}

	public void OnInvited()
	{
		Singleton<SocialManager>.Instance.Collect_InvitedUSN(curInfo.iUsn);
	}

	/// <summary>
	/// Does nothing when the info has no invite callback. Otherwise it shows a loading indicator,
	/// passes this item to the callback, and switches to the disabled look.
	/// </summary>
	private void OnClick_Invite()
	{
		if (curInfo.onClick_Invite != null)
		{
			if (isInviteBtnEnable)
			{
				PopupManager.Instance.AddLoading();
				curInfo.onClick_Invite.Invoke(this);
				SetInivteBtnState(__isInviteBtnEnable: false);
			}
			else
			{
				Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_INVITE_ALREADY_INVITED_USER"), ToastPopup.ePos.ePos_Center);
			}
		}
	}

	/// <summary>
	/// Hides the loading animation only when a non-empty URL arrives.
	/// </summary>
	private void setAvatUrl(string __url)
	{
		if (!string.IsNullOrEmpty(__url))
		{
			spr_Ani.SetActive(value: false);
		}
	}
}
