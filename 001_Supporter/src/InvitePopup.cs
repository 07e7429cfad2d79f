/*
 * Shows a popup listing friends who can be invited to the current room, with the room password at
 * the top. UpdateFriendList first takes snapshots of the playing and invited user numbers from
 * SocialManager, then requests the friend list. CallBack_AllFriendTap filters that list and fills
 * the scroll list, and OnItemRefresh binds each row. The popup makes itself SocialManager's
 * callback_CheerupCount handler. Each call to that handler restarts a 0.5 second delay, after
 * which the popup shows the empty-list label if needed and removes the loading indicator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InvitePopup : PopupBase, IPopupOption_CloseOnCurtainClick
{
    List<int> playing_usnGroups = new List<int>();

    List<int> invited_usnGroups = new List<int>();

    public SuperScrollListWrapper _listWraper;
    public  GameObject _ref_item_InviteableFriend;

    List<Info_SocialUser> _list_Friend = new List<Info_SocialUser>();

    public UILabel lbl_RoomPw;
    public UILabel lbl_NoUser;

    int _isCheckCount;

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The handler is cleared on destroy so SocialManager no longer holds a delegate that
        // points into this popup.
        Singleton<SocialManager>.Instance.callback_CheerupCount = null;
    }

    protected override void Start()
    {
        base.Start();

        _isCheckCount = 0;
        lbl_NoUser.text = "";

        lbl_RoomPw.text = StringPack.GetString(StringPack.KEY.STRING_PASSWORD_U) + string.Format(" : {0}", Singleton<SocialManager>.Instance.GetRoomPw().ToString());

        playing_usnGroups.Clear();
        invited_usnGroups.Clear();

        Singleton<SocialManager>.Instance.callback_CheerupCount -= CallbackFuncInvitePopup;
        // Plain assignment replaces any other handler, so this popup becomes the only subscriber
        // to callback_CheerupCount.
        Singleton<SocialManager>.Instance.callback_CheerupCount = CallbackFuncInvitePopup;

        UpdateFriendList();
    }
    
    public void CallbackFuncInvitePopup(int count)
    {
        // Restarting the coroutine by name works as a debounce: several calls within 0.5 seconds
        // leave only the last delay running, so the empty-list check happens once.
        StopCoroutine("IEDelayCountCheck");
        StartCoroutine("IEDelayCountCheck");
    }

	public void UpdateFriendList()
	{
        lbl_NoUser.gameObject.SetActive(false);
        // This must run before the request, because the list callback filters against these
        // snapshots.
        import_usnGroups();
        
        Singleton<SocialManager>.Instance.ReqAPI_FriendList(1, CallBack_AllFriendTap);
    }
        
    void CallBack_AllFriendTap(List<Info_SocialUser> __list, bool isScrollReset)
    {
        _list_Friend.Clear();

		// Invited friends get their remaining invite delay from SocialManager. A user number that
		// appears twice in the invited list just sets the same value again.
		for (int i = __list.Count - 1; i >= 0; i--) {
            for(int j=0;j< invited_usnGroups.Count;j++)
            {
                if(__list[i].iUsn==invited_usnGroups[j])
                {
                    __list[i].iInvitedDelayTime = Singleton<SocialManager>.Instance.GetInviteDelayTime(__list[i].iUsn);
                }
			}
		}

		//게임중인 유저 목록에서 해제
		var removes = new List<Info_SocialUser>();
		for(int i = __list.Count-1; i >=0; --i) {

			// Friends with login state 0 are dropped, and so is anyone whose iUsn is in the
			// playing list. Neither kind ever reaches the scroll list.
			if(__list[i].iStateLogin == 0)
				removes.Add(__list[i]);
			else {
				for(int j = 0; j < playing_usnGroups.Count; ++j) {
					if(__list[i].iUsn == playing_usnGroups[j]) {
						removes.Add(__list[i]);
					}
				}
			}
		}
		// Entries are collected first and removed afterwards so the list isn't changed while it is
		// being scanned. A friend added to removes twice is still removed once. __list is the
		// caller's list and is changed in place.
		__list.RemoveAll(removes.Contains);

        _list_Friend.AddRange(__list);

        _listWraper.SetRefreshCallback(OnItemRefresh);
        _listWraper.SpawnNewList(_ref_item_InviteableFriend, _list_Friend.Count);
        _listWraper.RefreshAllItems();

        Singleton<SocialManager>.Instance.callback_CheerupCount -= CallbackFuncInvitePopup;
        Singleton<SocialManager>.Instance.callback_CheerupCount = CallbackFuncInvitePopup;
    }

    IEnumerator IEDelayCountCheck()
    {
        yield return YieldCache.WaitForSeconds(0.5f);
        lbl_NoUser.gameObject.SetActive(_list_Friend.Count == 0);
        PopupManager.Instance.DeleteLoading();
    }

    void OnItemRefresh(GameObject go, int index)
    {
        go.GetComponent<item_InviteAbleFriend>().SetItem(_list_Friend[index]);
        // Registers the handler again if something cleared it while rows are being shown.
        if (Singleton<SocialManager>.Instance.callback_CheerupCount == null)
            Singleton<SocialManager>.Instance.callback_CheerupCount = CallbackFuncInvitePopup;
    }

    public void import_usnGroups()
    {
        playing_usnGroups.Clear();
        playing_usnGroups.AddRange(Singleton<SocialManager>.Instance.Get_PlayingUSNs());

        invited_usnGroups.Clear();
        invited_usnGroups.AddRange(Singleton<SocialManager>.Instance.GetInvitedList());
    }
    public override void ClosePopup()
    {
        base.ClosePopup();
    }

    public void ForceClosePopup()
    {
        base.ClosePopup();
    }
}
