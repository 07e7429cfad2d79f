/*
 * Keeps the client's social data: the friend list, other users in the lobby, invite cooldowns per
 * user and the set of users now playing. It also handles friend add and remove, chip presents,
 * room invites and name search. Each server call goes through DownManager with the names of a
 * success handler and a failure handler on this object; the handlers parse the SimpleJSON reply
 * and answer with toasts, item refreshes or delegate calls. Lobby and friend lists load in two
 * stages: a list reply fills _listUSN and a dictionary, then IEReqApiSplitPlayerInfo and
 * CBApiPlayerList take turns fetching details 50 USNs at a time until HandOverPlayerList passes
 * the users to callback_CurTarget. isReqFriend, iSplitReqCnt and the temp item fields are shared
 * across these steps, so each new list or item request replaces the state of the one before it.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using SimpleFriends;

using UnityEngine.Networking;
using SimpleJSON;

/// <summary>
/// Runs on a GameObject: it starts coroutines, and it passes gameObject to DownManager so the named
/// response handlers below can be reached.
/// </summary>
public class SocialManager : Singleton<SocialManager> 
{
    /// <summary>
    /// isScrollReset is true on the first hand-over after a new list request and false on later
    /// ones, through isResetScroolView.
    /// </summary>
    public delegate void Callback_SocialUserList(List<Info_SocialUser> list, bool isScrollReset);
    /// <summary>
    /// Gets every finished list: the lobby or friend hand-over, the list left after a friend
    /// removal, and search results. Search adds to it with +=, and CBApiSearch sets it back to
    /// null.
    /// </summary>
    private Callback_SocialUserList callback_CurTarget;

    public delegate void Callback_SocialUserInfo(Info_SocialUser info);
    /// <summary>
    /// Set by OnApiGetPlayerInfo and called by CBApiPlayerInfo once per user in the reply.
    /// </summary>
    private Callback_SocialUserInfo callback_SocialUserInfo;

    public delegate void Callback_CheerupCount(int count);
    /// <summary>
    /// Public listener that UpdateCheerupCount calls with curSenedChipCount.
    /// </summary>
    public Callback_CheerupCount callback_CheerupCount;

    /// <summary>
    /// Cached from the login info by the two list requests and used as the sender in later remove,
    /// present, invite and player-info requests. It stays 0 until one of those list requests runs.
    /// </summary>
    private int iUSN;
    /// <summary>
    /// Room password sent with invites. While it is 0, ReqAPI_InviteFriend sends nothing.
    /// </summary>
    private int iCurRoomPw = 0;
    /// <summary>
    /// Chooses the dictionary that CBApiPlayerList fills, HandOverPlayerList reads and Search
    /// filters: _dicFirendInfo when true, _dicOnlineInfo when false.
    /// </summary>
    private bool isReqFriend = false;
    /// <summary>
    /// TotalCheeringCount taken from the last player-info or search reply.
    /// </summary>
    public int curSenedChipCount;
    /// <summary>
    /// Index in _listUSN of the next USN to batch. The list requests set it to 0, and the batching
    /// coroutine moves it forward before each request is sent.
    /// </summary>
    private int iSplitReqCnt = 0;

    private List<Info_SocialUser> _listFriendInfo = new List<Info_SocialUser>();
    private List<Info_SocialUser> _listSocialUserInfo = new List<Info_SocialUser>();
    /// <summary>
    /// Reused for search results. Search clears it, Search or CBApiSearch fills it, and the same
    /// list object goes to the callback.
    /// </summary>
    private List<Info_SocialUser> _listSearchedUseredInfo = new List<Info_SocialUser>();

    /// <summary>
    /// Friends keyed by USN. CBApiFriendList and CBApiPlayerInfo fill it, and FindFriend reads it,
    /// which also removes friends from the lobby list.
    /// </summary>
    private Dictionary<int, Info_SocialUser> _dicFirendInfo = new Dictionary<int, Info_SocialUser>();
    /// <summary>
    /// Lobby users who are not friends, keyed by USN. It is filled by CBApiLobbyList and detailed
    /// by CBApiPlayerList.
    /// </summary>
    private Dictionary<int, Info_SocialUser> _dicOnlineInfo = new Dictionary<int, Info_SocialUser>();

    /// <summary>
    /// USNs of users now playing; the Contains checks keep it free of duplicates.
    /// </summary>
    private List<int> list_curPlayingUserUSNs = new List<int>();

    /// <summary>
    /// Invite cooldown per USN. IETickTime counts it down and removes entries that have run out.
    /// </summary>
    private Dictionary<int, InviteDelayTime> _dicInvieteDelayTime = new Dictionary<int, InviteDelayTime>();

    /// <summary>
    /// USNs from the last list reply, in reply order. They are the source of the detail batches.
    /// </summary>
    private List<int> _listUSN = new List<int>();

    /// <summary>
    /// Seconds of invite cooldown left for one USN.
    /// </summary>
    [Serializable]
    public class InviteDelayTime
    {
        public int usn;
        public int time;

        public InviteDelayTime(int __usn, int __time)
        {
            usn = __usn;
            time = __time;
        }
        /// <summary>
        /// Returns false, leaving time unchanged, once time is 0 or less; IETickTime then drops the
        /// entry. With time 2 the ticks give 1, then 0, and on the third tick false.
        /// </summary>
        public bool MinusOneSecond()
        {
            if (time > 0)
            {
                time--;
                return true;
            }
            else
                return false;
        }
    }

    /// <summary>
    /// True right after a list request; HandOverPlayerList clears it after its first call.
    /// </summary>
    private bool isResetScroolView = true;

    

    private void Start()
    {
        // Started by name, so the cooldown clock runs for the whole life of this object.
        StartCoroutine("IETickTime");
    }
    public void SetInviteMode(int __iRoomPw)
    {
        iCurRoomPw = __iRoomPw;
    }
    public int GetRoomPw()
    {
        return iCurRoomPw;
    }
    /// <summary>
    /// About once a second, takes a second off every invite cooldown. An entry that has reached 0
    /// is removed on the next tick, so it stays one extra second, during which GetInviteDelayTime
    /// already returns 0.
    /// </summary>
    IEnumerator IETickTime()
    {
        while(true)
        {
            yield return YieldCache.WaitForSeconds(1f);

            // Keys are gathered first and removed after the loop, because removing from a
            // Dictionary while enumerating it with foreach throws InvalidOperationException.
            List<int> listIndex = new List<int>();
            
            foreach(var pair in _dicInvieteDelayTime)
            {
                if(pair.Value.MinusOneSecond() == false)
                {
                    listIndex.Add(pair.Key);
                }
            }

            listIndex.ForEach((item) => _dicInvieteDelayTime.Remove(item));
        }
    }
    /// <summary>
    /// Clears the playing set and all invite cooldowns.
    /// </summary>
    public void InitInGameData()
    {
        list_curPlayingUserUSNs.Clear();
        _dicInvieteDelayTime.Clear();
    }
    public List<int> Get_PlayingUSNs()
    {
        return list_curPlayingUserUSNs;
    }
    /// <summary>
    /// Marks the user as playing, then closes any open InvitePopup with a toast instead of
    /// refreshing it.
    /// </summary>
    public void Close_PlayingUSN(int usn)
    {
        if (list_curPlayingUserUSNs.Contains(usn) == false)
            list_curPlayingUserUSNs.Add(usn);

        var popup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.INVITE_POPUP) as InvitePopup;
        if (popup != null)
        {
            Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_SOCIAL_PRIVATE_FRIEND_ENTRY"), ToastPopup.ePos.ePos_Center, false);
            popup.ForceClosePopup();
        }
    }
    /// <summary>
    /// Marks the user as playing and redraws the friend list of an open InvitePopup, if there is
    /// one.
    /// </summary>
    public void Collect_PlayingUSN(int usn)
    {
        if (list_curPlayingUserUSNs.Contains(usn) == false)
            list_curPlayingUserUSNs.Add(usn);

        var popup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.INVITE_POPUP) as InvitePopup;
        if (popup != null)
        {
            popup.UpdateFriendList();
        }
    }

    /// <summary>
    /// Unmarks the user and redraws an open InvitePopup's friend list.
    /// </summary>
    public void Remove_PlayingUSN(int usn)
    {
        if (list_curPlayingUserUSNs.Contains(usn))
            list_curPlayingUserUSNs.Remove(usn);

        var popup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.INVITE_POPUP) as InvitePopup;
        if (popup != null)
        {
            popup.UpdateFriendList();
        }
    }
    /// <summary>
    /// A new list of the USNs that still have a cooldown entry, including ones at 0 that are
    /// waiting for the next tick.
    /// </summary>
    public List<int> GetInvitedList()
    {
        var result = new List<int>();
        result.AddRange(_dicInvieteDelayTime.Keys);
        return result;
    }
    /// <summary>
    /// Seconds left for the USN, or 0 if it has no entry.
    /// </summary>
    public int GetInviteDelayTime(int usn)
    {
        if(_dicInvieteDelayTime.ContainsKey(usn))
        {
            return _dicInvieteDelayTime[usn].time;
        }
        else
            return 0;
    }
    /// <summary>
    /// Starts a cooldown of INVITE_DELAY_TIME seconds. A USN that already has one keeps its current
    /// count instead of starting over.
    /// </summary>
    public void Collect_InvitedUSN(int usn)
    {
        if (_dicInvieteDelayTime.ContainsKey(usn) == false)
            _dicInvieteDelayTime.Add(usn, new InviteDelayTime(usn, Info_SocialUser.INVITE_DELAY_TIME));
    }
    public void Remove_InvitedUSN(int usn)
    {
        if (_dicInvieteDelayTime.ContainsKey(usn))
            _dicInvieteDelayTime.Remove(usn);
    }
    /// <summary>
    /// 온라인 로비 유저들.
    /// </summary>
    public void ReqAPI_LobbyList(int iPage, Callback_SocialUserList callback)
    {
        // A null callback makes the call do nothing: no state is reset and no request goes out.
        if (callback == null)
            return;

        // Resets the batching state so the chain that CBApiLobbyList starts begins at index 0, and
        // the first hand-over asks for a scroll reset.
        _listUSN.Clear();
        _dicOnlineInfo.Clear();
        iSplitReqCnt = 0;
        isResetScroolView = true;
        isReqFriend = false;
        iUSN = GlobalData.GetDBLoginInfo().nUserNo;
        callback_CurTarget = callback;

        isReqFriend = false;

        string strLoginToken = GlobalData.GetDBLoginInfo().szLoginToken;

        // Lobby pages ask for 500 users, while ReqAPI_FriendList asks for 900.
        int pageSize = 500;
        //요청 파라메터
        string str = string.Format("userUSN={0}&userLoginToken={1}&pageNo={2}&pageSize={3}",
                                    iUSN,
                                    strLoginToken,
                                    iPage,
                                    pageSize);

        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqaddressType_LobbyUserList, str);

        // The handler names are plain strings, so they must match the method names below.
        DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiLobbyList", "CBApiFailLobbyList");
    }

    /// <summary>
    /// 현재 로비에 들어온 유저들.
    /// </summary>
    void CBApiLobbyList(CDownManagerItem item)
    {
        JSONNode apiJsonObject = JSONNode.Parse(item.objDownloaded as string);

        // A reply that does not parse, or that has a non-zero proc_stat, is dropped, and
        // callback_CurTarget is never called for this request.
        if (apiJsonObject == null)
            return;

        int errorCode = Int32.Parse(apiJsonObject["proc_stat"].Value);
        if (errorCode != 0)
            return;


        JSONNode lobbyList = apiJsonObject["BUDDY_RETURN"];

        if (lobbyList != null)
        {
            _listUSN.Clear();
            for (int i = 0; i < lobbyList.Count; i++)
            {
                var info = lobbyList[i];

                int __usn = info["m_lusn"].AsInt;

                // 친구가 아닌 것들.
                if (FindFriend(__usn) == null)
                {
                    // The third constructor argument is false here and true in the friend list
                    // branch.
                    _dicOnlineInfo[info["m_lusn"].AsInt] = new Info_SocialUser(info["m_lusn"].AsInt, i, false);
                    _listUSN.Add(info["m_lusn"].AsInt);
                }
            }
            // Starts the detail batches at iSplitReqCnt 0; the name-based Stop lets the chain be
            // restarted by name.
            StopCoroutine("IEReqApiSplitPlayerInfo");
            StartCoroutine("IEReqApiSplitPlayerInfo");
        }
        else
            callback_CurTarget(new List<Info_SocialUser>(), isResetScroolView);
    }
    void CBApiFailLobbyList()
    {
    }

    /// <summary>
    /// Unlike ReqAPI_LobbyList, this has no null check on the callback. It sets isReqFriend so the
    /// detail replies fill _dicFirendInfo.
    /// </summary>
    public void ReqAPI_FriendList(int iPage, Callback_SocialUserList infoList)
    {
        _listUSN.Clear();
        _dicFirendInfo.Clear();
        iSplitReqCnt = 0;
        isResetScroolView = true;
        isReqFriend = true;
        callback_CurTarget = infoList;
        iUSN = GlobalData.GetDBLoginInfo().nUserNo;

        string strLoginToken = GlobalData.GetDBLoginInfo().szLoginToken;

        int pageSize = 900;
        //요청 파라메터
        string str = string.Format("userUSN={0}&userLoginToken={1}&pageNo={2}&pageSize={3}",
                                    iUSN,
                                    strLoginToken,
                                    iPage,
                                    pageSize);


        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqaddressType_BuddyUserList, str);
        DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiFriendList", "CBApiFailFriendList");
    }

    /// <summary>
    /// 수신 :: 내 친구목록.
    /// </summary>
    void CBApiFriendList(CDownManagerItem item)
    {
        JSONNode apiJsonObject = JSONNode.Parse(item.objDownloaded as string);

        if (apiJsonObject == null)
            return;
        // Non-zero proc_stat drops the reply with no callback.
        int errorCode = int.Parse(apiJsonObject["proc_stat"].Value);
        if (errorCode != 0)
            return;

        JSONNode friendList = apiJsonObject["BUDDY_RETURN"];

        if (friendList != null)
        {
            _listUSN.Clear();
            for (int i = 0; i < friendList.Count; i++)
            {
                // Each friend gets its list index i and starts with only a USN; the names and
                // other fields come from the detail batches.
                _dicFirendInfo[friendList[i]["m_lusn"].AsInt]  = new Info_SocialUser(friendList[i]["m_lusn"].AsInt, i, true);
                _listUSN.Add(friendList[i]["m_lusn"].AsInt);
            }

            StopCoroutine("IEReqApiSplitPlayerInfo");
            StartCoroutine("IEReqApiSplitPlayerInfo");
            // Returning here skips UpdateCheerupCount; HandOverPlayerList calls it at the end of
            // the batch chain instead.
            return;
        }
        else
            callback_CurTarget(new List<Info_SocialUser>(), isResetScroolView);

        // Reached only in the branch for a missing list.
        UpdateCheerupCount();
    }
     
    void CBApiFailFriendInfoList()
    {
    }

    /// <summary>
    /// Builds one group of up to 50 USNs, each followed by "|", starting at iSplitReqCnt, and sends
    /// it. It has no yield return, so each start runs to completion right away. For 120 USNs: the
    /// first start sends 0–49 and sets iSplitReqCnt to 50, the second sends 50–99 and sets 100, and
    /// the third sends 100–119 and sets 120, after which CBApiPlayerList hands the list over.
    /// </summary>
    private IEnumerator IEReqApiSplitPlayerInfo()
    {
        StringBuilder strNames = new StringBuilder();

        int splt = 50;
        int cnt = iSplitReqCnt;

        for(; cnt < iSplitReqCnt + splt; cnt++)
        {
            // The end of _listUSN came before 50 items. iSplitReqCnt is set to the exact count, so
            // CBApiPlayerList sees that every USN was requested.
            if(cnt >= _listUSN.Count)
            {
                iSplitReqCnt = cnt;
                // Nothing was appended: the batch started at or past the end, as with an empty
                // list or a count that is an exact multiple of 50. The users are handed over with
                // no request.
                if (strNames.Length == 0)
                {
                    HandOverPlayerList();
                    yield break;
                }
                OnApiGetPlayerInfos(strNames.ToString());
                yield break;

            }
            else
            {
                strNames.AppendFormat("{0}|", _listUSN[cnt].ToString());
            }
        }


        if(splt >= cnt)
        {

            int usn = -1;
            int last = _listUSN.Count - 1;
            {
                usn = _listUSN[last];
                strNames.AppendFormat("{0}|", usn.ToString());
            }

        }

        // A full batch of 50 was taken, so the next start begins 50 further on.
        iSplitReqCnt += splt; // 50;

        OnApiGetPlayerInfos(strNames.ToString());



    }
    /// <summary>
    /// An empty group means nothing was appended, which happens when the batch start is already
    /// past the end of _listUSN. No request is sent; IEReqApiSplitPlayerInfo then hands the empty
    /// list to callback_CurTarget itself.
    /// </summary>
    void OnApiGetPlayerInfos(string usnGroup)
    {
        if (usnGroup == "")
            return;

        // iSplitReqCnt has already been moved forward, so this shows how many USNs have been
        // requested, for example "Loading Count: 50/120" for the first of three batches.
        Singleton<ToastPopup>.Instance.toastMessage(string.Format("Loading Count: {0}/{1}", iSplitReqCnt, _listUSN.Count), ToastPopup.ePos.ePos_Center, false);

        // The group, such as "12|34|", is URL-escaped because "|" is not a plain query character.
        string param = string.Format("USN={0}&SiteKey={1}&ClientVer={2}&LangType={3}&Platform={4}&MyUSN={5}",
                                UnityWebRequest.EscapeURL(usnGroup),
                                GlobalDefine.iSiteKey,
                                GlobalDefine.strVersion,
                                (int)GlobalDefine.eLanguage,
                                GlobalDefine.iPlatform,
                                iUSN);


        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_RecentlyUserListInfo_Get, param);

        DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiPlayerList", "CBApiFailGetRecentlyPlayerList");
    }

    /// <summary>
    /// 수신 :: 매치에 근접한 유저들의 리스팅.
    /// </summary>
    void CBApiPlayerList(CDownManagerItem json)
    {
        JSONNode apiJsonObject = JSONNode.Parse(json.objDownloaded as string);

        if (apiJsonObject == null)
            return;

        int returnCode = apiJsonObject["ReturnCode"].AsInt;

        // A non-zero ReturnCode ends the chain silently: no next batch and no hand-over.
        if (returnCode == 0)
        {
            JSONNode UserList = apiJsonObject["UserList"];


            // The same flag that chose the list request decides which dictionary gets the details.
            var dicOnlineList = isReqFriend ? _dicFirendInfo : _dicOnlineInfo;


            for (int i = 0; i < UserList.Count; i++)
            {
                int usn = UserList[i]["USN"].AsInt;

                // Users in the reply that have no entry in the chosen dictionary are ignored.
                if (dicOnlineList.ContainsKey(usn))
                {
                    Info_SocialUser userInfo = dicOnlineList[usn];

                    userInfo.iUsn = UserList[i]["USN"].AsInt;
                    userInfo.strNickName = UserList[i]["ScreenName"].Value;
                    userInfo.strAvataURL = UserList[i]["AvatarUrl"].Value;
                    userInfo.iLevel = UserList[i]["UserLevel"].AsInt;
                    userInfo.isPublicProfile = UserList[i]["ProfileOpenYN"].AsInt == 0 ? false : true;
                    userInfo.iStateLogin = UserList[i]["Position"].AsInt;
                    userInfo.GameType = UserList[i]["GameType"].AsInt;
                    userInfo.isCheeringAble = UserList[i]["CheeringYN"].AsInt == 0 ? false : true;
                    userInfo.iSendleftTime = UserList[i]["SendLeftTime"].AsInt;
                    userInfo.isAddingFriends = UserList[i]["FriendInviteCheck"].AsInt == 0 ? false : true;
                    // Wires the item's buttons back to this manager's request methods.
                    userInfo.onClick_AddFriend = ReqAPI_AddFriend;
                    userInfo.onClick_RemoveFriend = ReqAPI_RemoveFriend;
                    userInfo.onClick_PresentChip = ReqAPI_PresentChip;
                    userInfo.onClick_Invite = ReqAPI_InviteFriend;

                    // Turns the seconds left into a time: with SendLeftTime 3600 it holds the UTC
                    // time one hour from now, written with the current culture's format.
                    DateTime time = DateTime.UtcNow;
                    DateTime dateTime = time.AddSeconds(userInfo.iSendleftTime);
                    userInfo.strSendleftTime = dateTime.ToString();
                }
            }
            curSenedChipCount = apiJsonObject["TotalCheeringCount"].AsInt;


            // Either every USN has been requested and the list is handed over, or the next batch
            // is started from iSplitReqCnt.
            if (iSplitReqCnt >= _listUSN.Count)
            {
                HandOverPlayerList();
            }
            else
                StartCoroutine("IEReqApiSplitPlayerInfo");
        }
    }

    /// <summary>
    /// Once every batch is in (or none was needed), hands the filled dictionary that isReqFriend
    /// picks to the list callback, and clears the scroll-reset flag.
    /// </summary>
    void HandOverPlayerList()
    {
        var dicOnlineList = isReqFriend ? _dicFirendInfo : _dicOnlineInfo;
        // A new List is built, so the callback gets its own list, though the Info_SocialUser
        // objects in it are the same ones held in the dictionary.
        List<Info_SocialUser> infoList = new List<Info_SocialUser>(dicOnlineList.Values);
        callback_CurTarget(infoList, isResetScroolView);
        // Only the first hand-over after a list request asks the view to reset its scroll.
        isResetScroolView = false;


        UpdateCheerupCount();
    }
    /// <summary>
    /// Asks for details on one user for a chip present or an invite. The callback is stored before
    /// the empty check and replaces any earlier one.
    /// </summary>
    void OnApiGetPlayerInfo(string strTargetUSN, Callback_SocialUserInfo callbackSocialUserInfo)
    {
        callback_SocialUserInfo = callbackSocialUserInfo;

        // An empty target removes the loading indicator and sends nothing.
        if (strTargetUSN == "")
        {
            PopupManager.Instance.DeleteLoading();
            return;
        }

        string param = string.Format("USN={0}&SiteKey={1}&ClientVer={2}&LangType={3}&Platform={4}&MyUSN={5}",
            UnityWebRequest.EscapeURL(strTargetUSN),
            GlobalDefine.iSiteKey,
            GlobalDefine.strVersion,
            (int)GlobalDefine.eLanguage,
            GlobalDefine.iPlatform,
            iUSN);

        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_RecentlyUserListInfo_Get, param);
        DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiPlayerInfo", "CBApiFailGetRecentlyPlayerList");
    }

    /// <summary>
    /// Always works on _dicFirendInfo, even when the lobby list is showing. A user not yet in it is
    /// added with index 500 and true.
    /// </summary>
    void CBApiPlayerInfo(CDownManagerItem json)
    {
        JSONNode apiJsonObject = JSONNode.Parse(json.objDownloaded as string);

        if (apiJsonObject == null)
        {
            // A reply that does not parse still removes the loading indicator. A non-zero
            // ReturnCode leaves it in place, and no callback is made.
            PopupManager.Instance.DeleteLoading();
            return;
        }

        int returnCode = apiJsonObject["ReturnCode"].AsInt;

        if (returnCode == 0)
        {
            JSONNode UserList = apiJsonObject["UserList"];

            for (int i = 0; i < UserList.Count; i++)
            {
                int usn = UserList[i]["USN"].AsInt;

                Info_SocialUser userInfo = null;

                if (_dicFirendInfo.ContainsKey(usn))
                {
                    userInfo = _dicFirendInfo[usn];
                }
                else
                {
                    userInfo = new Info_SocialUser(usn, 500, true);
                    _dicFirendInfo.Add(usn, userInfo);
                }

                userInfo.iUsn = UserList[i]["USN"].AsInt;
                userInfo.strNickName = UserList[i]["ScreenName"].Value;
                userInfo.strAvataURL = UserList[i]["AvatarUrl"].Value;
                userInfo.iLevel = UserList[i]["UserLevel"].AsInt;
                userInfo.isPublicProfile = UserList[i]["ProfileOpenYN"].AsInt == 0 ? false : true;
                userInfo.iStateLogin = UserList[i]["Position"].AsInt;
                userInfo.GameType = UserList[i]["GameType"].AsInt;
                userInfo.isCheeringAble = UserList[i]["CheeringYN"].AsInt == 0 ? false : true;
                userInfo.iSendleftTime = UserList[i]["SendLeftTime"].AsInt;
                userInfo.isAddingFriends = UserList[i]["FriendInviteCheck"].AsInt == 0 ? false : true;
                userInfo.onClick_AddFriend = ReqAPI_AddFriend;
                userInfo.onClick_RemoveFriend = ReqAPI_RemoveFriend;
                userInfo.onClick_PresentChip = ReqAPI_PresentChip;
                userInfo.onClick_Invite = ReqAPI_InviteFriend;

                DateTime time = DateTime.UtcNow;
                DateTime dateTime = time.AddSeconds(userInfo.iSendleftTime);
                userInfo.strSendleftTime = dateTime.ToString();

                // The stored callback runs once for each user in the reply.
                if (callback_SocialUserInfo != null)
                {
                    callback_SocialUserInfo(userInfo);
                }
            }
            curSenedChipCount = apiJsonObject["TotalCheeringCount"].AsInt;
            // Pushes the refreshed cheer count to the listener.
            UpdateCheerupCount();
        }
    }
    public void CBApiFailPlayerInfo(CDownManagerItem json)
    {
    }

    /// <summary>
    /// Holds the item from the latest add, remove or present request. Each reply acts on whatever
    /// item is stored when it arrives, so a later request changes which item an earlier reply
    /// updates.
    /// </summary>
    Item_SocialUser temp_SocialUser = null;
    public void ReqAPI_AddFriend(Item_SocialUser itemInfo)
    {
        temp_SocialUser = null;
        temp_SocialUser = itemInfo;
        UnityEngine.Debug.Log("OnClickAddBuddy");
        // SendUSN comes from the login info here, while the present and invite requests use the
        // cached iUSN.
        int iUserNo = GlobalData.GetDBLoginInfo().nUserNo;
        string strLoginToken = GlobalData.GetDBLoginInfo().szLoginToken;

        //BoxType (1: 친구신청, 2: 추천보기, 3: 초대보내기)  PostType ( 1: 개인쪽지, 2: 친구맺기)
        string param = string.Format("BoxType={0}&PostType={1}&USN={2}&SendUSN={3}",
                                        (int)eExpireDateType.FriendRequest,
                                        (int)eSendType.Friend,
                                        itemInfo.GetInfo().iUsn,
                                        iUserNo);

        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebreqAddressType_InboxSend_Set, param);
        DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiFriendAdd", "CBApiFailFriendAdd");
    }
    void CBApiFriendAdd(CDownManagerItem item)
    {
        JSONNode apiJsonObject = JSONNode.Parse(item.objDownloaded as string);

        if (apiJsonObject == null)
            return;

        // A code of 12 gets the time-limit message; any other non-zero code is put into the
        // general failure message.
        int errCode = apiJsonObject["ReturnCode"].AsInt;

        if (errCode != 0)
        {
            if (errCode == 12)
            {
                Singleton<ToastPopup>.Instance.toastMessage(string.Format(StringPack.GetString("STRING_SOCIAL_FRIENDREQ_TIMELIMIT_CODE17")), ToastPopup.ePos.ePos_Center, false);
            }
            else
            {
                Singleton<ToastPopup>.Instance.toastMessage(string.Format(StringPack.GetString("STRING_REQ_FRIEND_FAIL"), errCode), ToastPopup.ePos.ePos_Center, false);
            }

            return;
        }
        else
        {
            // Only lobby entries get the pending-request flag; friend entries are left as they
            // are.
            if (_dicOnlineInfo.ContainsKey(temp_SocialUser.GetInfo().iUsn))
            {
                _dicOnlineInfo[temp_SocialUser.GetInfo().iUsn].isAddingFriends = true;
            }

        }

        UnityEngine.Debug.Log("AddFriend Success");

        // Redraws the item's friend buttons after a successful request.
        temp_SocialUser.UpdateButtonState_FriendFunc();

        Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_REQ_FRIEND_SUCCESS"), ToastPopup.ePos.ePos_Center, false);
    }
    void CBApiFailFriendAdd(CDownManagerItem item)
    {
        // A failure toast with code 0 appears only when the reply does not parse; a parsed failure
        // reply shows nothing.
        JSONNode apiJsonObject = JSONNode.Parse(item.objDownloaded as string);

        if (apiJsonObject == null)
        {
            Singleton<ToastPopup>.Instance.toastMessage(string.Format(StringPack.GetString("STRING_REQ_FRIEND_FAIL"), 0), ToastPopup.ePos.ePos_Center, false);
            return;
        }

    }
    /// <summary>
    /// 친구 삭제
    /// </summary>
    public void ReqAPI_RemoveFriend(Item_SocialUser itemInfo)
    {
        temp_SocialUser = null;
        temp_SocialUser = itemInfo;
        UnityEngine.Debug.Log("OnClickRemoveBuddy");
        string userLoginToken = GlobalData.GetDBLoginInfo().szLoginToken;

        // Sends the cached iUSN as the user doing the removal.
        string param = string.Format("userUSN={0}&userLoginToken={1}&buddyUsn={2}",
                                        iUSN, 
                                        userLoginToken, 
                                        itemInfo.GetInfo().iUsn);

        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqaddressType_BuddyUserDelAns, param);
        DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiFriendRemove", "CBApiFailFriendRemove");
    }
    /// <summary>
    /// 수신 :: 친구삭제
    /// </summary>
    void CBApiFriendRemove(CDownManagerItem item)
    {
        JSONNode apiJsonObject = JSONNode.Parse(item.objDownloaded as string);

        if (apiJsonObject == null)
            return;
        // A non-zero proc_stat shows the cannot-remove toast and leaves the friend list unchanged.
        int procErrCode = apiJsonObject["proc_stat"].AsInt;
        if (procErrCode != 0)
        {
            Singleton<ToastPopup>.Instance.toastMessage(string.Format(StringPack.GetString("STRING_POPUP_SOCIAL_FRIENDS_ALERT_CANT_REMOVE")), ToastPopup.ePos.ePos_Center, false);
            return;
        }

        JSONNode friendList = apiJsonObject["BUDDY_RETURN"];

        if (friendList == null)
            return;

        // If the stored item is not a known friend, the reply is ignored with no toast.
        if (FindFriend(temp_SocialUser.GetInfo().iUsn) == null)
            return;

        _dicFirendInfo.Remove(temp_SocialUser.GetInfo().iUsn);

        // The remaining friends are sent with a scroll reset. No callback is made if a finished
        // search has already set callback_CurTarget to null.
        List<Info_SocialUser> infoList = new List<Info_SocialUser>(_dicFirendInfo.Values);
        if (callback_CurTarget != null)
            callback_CurTarget(infoList, true);

        Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_SOCIAL_FRIENDS_ALERT_REMOVE"), ToastPopup.ePos.ePos_Center, false);


    }
    void CBApiFailFriendRemove()
    {
        UnityEngine.Debug.Log("CBApiFailBuddyRemove ");
        // Any transport failure gets the same toast as a refused removal.
        Singleton<ToastPopup>.Instance.toastMessage(string.Format(StringPack.GetString("STRING_POPUP_SOCIAL_FRIENDS_ALERT_CANT_REMOVE")), ToastPopup.ePos.ePos_Center, false);

    }

    /// <summary>
    /// 칩 선물
    /// </summary>
    public void ReqAPI_PresentChip(Item_SocialUser itemInfo)
    {
        // Goes through the same inbox endpoint as a friend request, but with the ShowRecommend box
        // type.
        temp_SocialUser = null;
        temp_SocialUser = itemInfo;

        //BoxType (1: 친구신청, 2: 추천보기, 3: 초대보내기)  PostType ( 1: 개인쪽지, 2: 친구맺기)
        string param = string.Format("BoxType={0}&PostType={1}&USN={2}&SendUSN={3}",
                                        (int)eExpireDateType.ShowRecommend,
                                        (int)eSendType.Friend,
                                        itemInfo.GetInfo().iUsn,
                                        iUSN);

        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebreqAddressType_InboxSend_Set, param);
        DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiPresentChip", "CBApiFailPresentChip");
    }
    /// <summary>
    /// 칩 선물 콜백.
    /// </summary>
    public void CBApiPresentChip(CDownManagerItem item)
    {
        JSONNode apiJsonObject = JSONNode.Parse(item.objDownloaded as string);

        if (apiJsonObject == null)
            return;
        int returnCode = apiJsonObject["ReturnCode"].AsInt;
        // Codes 12 and 13 share the time-limit message, 14 and 15 have their own messages, 11 has
        // no toast, and any other non-zero code shows the generic error with its number.
        switch (returnCode)
        {
            case 12:
                Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_SOCIAL_FRIENDREQ_TIMELIMIT_CODE17"), ToastPopup.ePos.ePos_Center, false);
                break;
            case 13:
                Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_SOCIAL_FRIENDREQ_TIMELIMIT_CODE17"), ToastPopup.ePos.ePos_Center, false);
                break;
            case 14:
                Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_SOCIAL_FRIENDS_ALERT_WAITCHIP"), ToastPopup.ePos.ePos_Center, false);
                break;
            case 15:
                Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_SOCIAL_FRIENDS_ALERT_CANT_SENDCHIP"), ToastPopup.ePos.ePos_Center, false);
                break;
            case 11:
                break;
            // On success the target's details are fetched again; CallbackPresentChip then updates
            // the item. The return skips the failure log below.
            case 0:
                OnApiGetPlayerInfo(temp_SocialUser.GetInfo().iUsn.ToString(), CallbackPresentChip);
                return;
            default:
                string toastMsg = string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), returnCode);
                Singleton<ToastPopup>.Instance.toastMessage(toastMsg, ToastPopup.ePos.ePos_Center, false);
                break;

        }
        // Reached by every non-zero code, including 11.
        UnityEngine.Debug.Log("Send Fail");
    }

    /// <summary>
    /// Runs from CBApiPlayerInfo with the refreshed user. It stores that user, redraws the item
    /// stored by the present request and plays the collect sound.
    /// </summary>
    public void CallbackPresentChip(Info_SocialUser info)
    {
        UnityEngine.Debug.Log("Send Complete And Update Item Info");
        Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_SOCIAL_FRIENDS_ALERT_SENDCHIP"), ToastPopup.ePos.ePos_Center, false);

        if (_dicFirendInfo.ContainsKey(info.iUsn))
            _dicFirendInfo[info.iUsn] = info;

        temp_SocialUser.SetItem(info);
        AudioManager.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BONUS_COLLECT, 0, 0f);
    }

    public void CBApiFailPresentChip(CDownManagerItem item)
    {
    }
    item_InviteAbleFriend tempInviteInfo = null;
    public void ReqAPI_InviteFriend(item_InviteAbleFriend itemInfo)
    {
        // No room password means no invite. The loading indicator that the caller is expected to
        // have opened is closed here.
        if (iCurRoomPw == 0)
        {
            PopupManager.Instance.DeleteLoading();
            return;
        }

        tempInviteInfo = null;
        tempInviteInfo = itemInfo;
        //BoxType (1: 친구신청, 2: 추천보기, 3: 초대보내기)  PostType ( 1: 개인쪽지, 2: 친구맺기)
        string param = string.Format("BoxType={0}&PostType={1}&USN={2}&SendUSN={3}&ItemContent={4}",
                                        (int)eExpireDateType.FriendRequest,
                                        (int)eSendType.Invite,
                                        itemInfo.GetInfo().iUsn,
                                        iUSN,
                                        iCurRoomPw);

        // The room password goes in ItemContent, with the Invite post type.
        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebreqAddressType_InboxSend_Set, param);
        DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiInviteFriend", "CBApiFailInviteFriend");
    }
    public void CBApiInviteFriend(CDownManagerItem item)
    {
        JSONNode apiJsonObject = JSONNode.Parse(item.objDownloaded as string);

        if (apiJsonObject == null)
        {
            PopupManager.Instance.DeleteLoading();
            return;
        }

        // Any non-zero ReturnCode is shown as the daily-limit message.
        if (apiJsonObject["ReturnCode"].AsInt != 0)
        {
            PopupManager.Instance.DeleteLoading();
            Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_SOCIAL_FACEBOOK_ALERT_ONEDAYLIMIT"), ToastPopup.ePos.ePos_Center, false);
            UnityEngine.Debug.Log("Send Fail");
            return;
        }

        // On success the invited user's details are fetched again, and CallbackInviteFriend then
        // finishes the invite.
        OnApiGetPlayerInfo(tempInviteInfo.GetInfo().iUsn.ToString(), CallbackInviteFriend);
    }
    public void CallbackInviteFriend(Info_SocialUser info)
    {
        // Sets the item's own cooldown. This does not add an entry to _dicInvieteDelayTime; that
        // is done only through Collect_InvitedUSN.
        info.iInvitedDelayTime = Info_SocialUser.INVITE_DELAY_TIME;

        UnityEngine.Debug.Log("Send Complete And Update Item Info");

        if (_dicFirendInfo.ContainsKey(info.iUsn))
            _dicFirendInfo[info.iUsn] = info;

        // Redraws the stored invite item and closes the loading indicator.
        tempInviteInfo.SetItem(info);
        Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_SOCIAL_FACEBOOK_ALERT_INVITE"), ToastPopup.ePos.ePos_Center, false);

        PopupManager.Instance.DeleteLoading();
    }
    public void CBApiFailInviteFriend(CDownManagerItem item)
    {
        PopupManager.Instance.DeleteLoading();
    }

    /// <summary>
    /// In friend mode it filters the loaded friends on the spot. In lobby mode, an empty name lists
    /// every loaded lobby user, and any other name is looked up on the server.
    /// </summary>
    public void Search(string strName, Callback_SocialUserList callback)
    {
        // The search callback is added to whatever list callback is already set, so both get the
        // results. Only CBApiSearch clears the combined delegate; the two local branches below
        // leave it in place.
        callback_CurTarget += callback;

        _listSearchedUseredInfo.Clear();

        if (isReqFriend)
        {
            foreach (var pair in _dicFirendInfo)
            {
                // Matching is case-sensitive and ordinal. An empty name matches every friend,
                // because Contains("") is true.
                if(pair.Value.strNickName.Contains(strName))
                    _listSearchedUseredInfo.Add(pair.Value);
            }
            
            if (callback_CurTarget != null)
                callback_CurTarget(_listSearchedUseredInfo, isResetScroolView);
            return;
        }
        else
        {
            if (string.IsNullOrEmpty(strName))
            {
                _listSearchedUseredInfo.AddRange(_dicOnlineInfo.Values);
                if (callback_CurTarget != null)
                    callback_CurTarget(_listSearchedUseredInfo, isResetScroolView);
                return;
            }
            else
            {
                // The minimum length is measured in Encoding.Default bytes, not characters. For
                // example, three ASCII letters count as 3 bytes, so the popup appears and no
                // request is sent.
                int iLength = Encoding.Default.GetBytes(strName).Length;

                if (iLength < 4)
                {
                    PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_POPUP_FRIEND_FIND"), null, 30);
                    return;
                }

                string strScreenNameParam = UnityWebRequest.EscapeURL(strName);

                // Uses GlobalData.g_iMyUserNo rather than the cached iUSN.
                string reqParam = string.Format("USN={0}&ScreenName={1}", GlobalData.g_iMyUserNo, strScreenNameParam);
                string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqaddressType_UserOnlineListInfo, reqParam);

                DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiSearch", "CBApiFailSearch");
            }
        }
    }

    /// <summary>
    /// Builds new user entries from the reply without adding them to either dictionary, then
    /// reports the results once and clears callback_CurTarget.
    /// </summary>
    void CBApiSearch(CDownManagerItem p_item)
    {
        JSONNode apiJsonObject = JSONNode.Parse(p_item.objDownloaded as string);

        if (apiJsonObject == null)
            return;

        if (apiJsonObject["ReturnCode"].AsInt == 0)
        {
            JSONNode UserList = apiJsonObject["UserList"];

            for (int i = 0; i < UserList.Count; i++)
            {
                int iUsn = UserList[i]["USN"].AsInt;

                // Each result gets its index in the reply and false, the same as a lobby user.
                Info_SocialUser userInfo = new Info_SocialUser(iUsn, i, false);
                userInfo.strNickName = UserList[i]["ScreenName"].Value;
                userInfo.strAvataURL = UserList[i]["AvatarUrl"].Value;
                userInfo.iLevel = UserList[i]["UserLevel"].AsInt;
                userInfo.isPublicProfile = UserList[i]["ProfileOpenYN"].AsInt == 0 ? false : true;
                userInfo.iStateLogin = UserList[i]["Position"].AsInt;
                userInfo.GameType = UserList[i]["GameType"].AsInt;
                userInfo.isCheeringAble = UserList[i]["CheeringYN"].AsInt == 0 ? false : true;
                userInfo.iSendleftTime = UserList[i]["SendLeftTime"].AsInt;
                // A FriendInviteCheck of 2 marks the user as a friend. Any non-zero value, 2
                // included, also sets isAddingFriends.
                userInfo.isFriend = UserList[i]["FriendInviteCheck"].AsInt == 2 ? true : false;
                userInfo.isAddingFriends = UserList[i]["FriendInviteCheck"].AsInt == 0 ? false : true;
                userInfo.onClick_AddFriend = ReqAPI_AddFriend;
                userInfo.onClick_RemoveFriend = ReqAPI_RemoveFriend;
                userInfo.onClick_PresentChip = ReqAPI_PresentChip;
                userInfo.onClick_Invite = ReqAPI_InviteFriend;

                DateTime time = DateTime.UtcNow;
                DateTime dateTime = time.AddSeconds(userInfo.iSendleftTime);
                userInfo.strSendleftTime = dateTime.ToString();

                // Skips a USN already in the results, so a repeated user in the reply appears only
                // once.
                Info_SocialUser temp = _listSearchedUseredInfo.Find((Info_SocialUser data) => { return data.iUsn == userInfo.iUsn; });
                if (temp == null)
                    _listSearchedUseredInfo.Add(userInfo);
            }
            curSenedChipCount = apiJsonObject["TotalCheeringCount"].AsInt;
        }

        // Runs even when ReturnCode is non-zero, so the caller still gets the list, which is empty
        // after Search cleared it.
        if (callback_CurTarget != null)
        {
            callback_CurTarget(_listSearchedUseredInfo, isResetScroolView);
            // Dropping the delegate means later friend removals call nothing until another list
            // request sets a callback.
            callback_CurTarget = null;
            // stop calling
        }
    }

    void CBApiFailSearch()
    {

        UnityEngine.Debug.Log("CBApiFailSearch");

    }
    /// <summary>
    /// 친구인지 찾음
    /// </summary>
    public Info_SocialUser FindFriend(int iUserNo)
    {
        Info_SocialUser temp = null;

        // Returns the friend entry, or null if the USN is not in the loaded friend list.
        if (_dicFirendInfo.TryGetValue(iUserNo, out temp))
            return temp;
        return null;
    }

    /// <summary>
    /// Pushes the cheer count to the listener, if one is set.
    /// </summary>
    void UpdateCheerupCount()
    {
        if (callback_CheerupCount != null)
        {
            callback_CheerupCount(curSenedChipCount);
        }
    }
}
