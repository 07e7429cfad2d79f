/*
 * Shows one social-list user row in Unity with NGUI and turns its buttons into friend and chip
 * requests. Info_SocialUser carries the user's data and click delegates. SetItem copies that data
 * into the name label, online icon, friend button sprite and chip button, and records
 * SocialUserState, which OnClick_FriendFunc reads to choose an add or remove request on
 * SocialManager. Two string-named coroutines run in the background: TimerRemain counts down to the
 * stored cheer-up end time, and IEEventImgWebDownload resolves and downloads the avatar through
 * LocalCacheTexture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data for one user row. The constructor sets only usn, index and friend flag, so the caller must
/// assign every other field and delegate before passing it to SetItem.
/// </summary>
public class Info_SocialUser
{
    public delegate void OnClick_FriendFunc(Item_SocialUser itemInfo);
    public delegate void OnClick_Invite(item_InviteAbleFriend itemInfo);

    public int                  index;
    public int                  iUsn;                           //User usn
    public string               strNickName;                    //User nickname
    public string               strAvataURL;                    //User avatar image url
    public int                  iLevel;                         //User playing level
    public int                  iStateLogin;                    //0 offline , 1 online
    public bool                 isPublicProfile;                //user facebook's profile is public? 1 = public
    public int                  GameType;                       //0 : lobby , 1 poker, 2 JOKER
    public bool                 isCheeringAble;                 //send cheer up chip enable
    public int                  iSendleftTime;                  //send cheer up chip left waitting time
    public string               strSendleftTime;                //send cheer up chip left waitting end utc time
    public bool                 isAddingFriends;                //is send adding reqeust ?
    public bool                 isFriend;                       //is user friend

    public static int INVITE_DELAY_TIME = 30;
    
    public int                  iInvitedDelayTime;              //초대 딜레이 타임

    public OnClick_FriendFunc      onClick_AddFriend;         //친구추가 클릭 델리게이트
    public OnClick_FriendFunc      onClick_RemoveFriend;      //친구 끊기 클릭 델리게이트
    public OnClick_FriendFunc      onClick_PresentChip;       //칩선물하기 클릭 델리게이트
    public OnClick_Invite          onClick_Invite;           //초대하기 버튼

    /// <summary>
    /// Nickname, avatar, timer and delegate fields keep their defaults (null, 0, false) until the
    /// caller assigns them.
    /// </summary>
    public Info_SocialUser(int usn, int no, bool friend)
    {
        iUsn = usn;
        index = no;
        isFriend = friend;
    }

}

/// <summary>
/// Row component that keeps the Info_SocialUser from the last successful SetItem and forwards its
/// button clicks.
/// </summary>
public class Item_SocialUser : MonoBehaviour {

    /// <summary>
    /// ADD_ABLE and REMOVE_ABLE make the friend button send a request; IN_PROGRECE makes the button
    /// do nothing.
    /// </summary>
    public enum eFriendState
    {
        ADD_ABLE        ,
        REMOVE_ABLE     ,
        IN_PROGRECE     ,
    }
    //------ 게임에서 쓰이는 변수들 --------
    public eFriendState SocialUserState;
    
    //------ UI에서 쓰이는 변수들 --------
    [SerializeField] private UITexture tex_Profile;
    [SerializeField] private UILabel   lbl_name;
    [Header("UI")]
    [SerializeField] private UISprite spr_icon_Online;          //한명당 하나의 온라인 유무 아이콘
    [SerializeField] private UISprite spr_bg_timer;             //한명당 하나의 타이머 배경
    [SerializeField] private UILabel  lbl_timer;                //한명당 하나의 타이머
    private double remainCheerUpTime;
    [SerializeField] private UISprite spr_friendfunc;        //한명당 하나의 버튼 스프라이트
	[SerializeField] private UIButton btn_friendFunc;			   //한명당 하나의 버튼
	[SerializeField] private UIButton btn_sendChip;			   //한명당 하나의 버튼

	//서버에서 바로받아온 Info클래스
	private Info_SocialUser info_SocialUser;

    private bool _isTextureLoaded;

    /// <summary>
    /// Registers the click handlers once per component lifetime, so repeated SetItem calls do not
    /// add duplicate handlers.
    /// </summary>
    void Start()
    {
        EventDelegate.Add(btn_friendFunc.onClick, OnClick_FriendFunc);
        EventDelegate.Add(btn_sendChip.onClick, OnClick_PresentChip);
        spr_icon_Online.gameObject.SetActive(true);

	}

    /// <summary>
    /// Unity stops a component's coroutines when it is disabled, so the countdown is restarted on
    /// each enable, using the end time left by the last SetItem.
    /// </summary>
    void OnEnable()
    {
        StopCoroutine("TimerRemain");
        StartCoroutine("TimerRemain");
    }

    //저장
    public void SetItem( Info_SocialUser info )
    {
        // On an inactive row the info is not stored, and the earlier info (or null) stays in
        // place, because the coroutines started below cannot run while the object is inactive.
        if(!gameObject.activeInHierarchy) return;

        info_SocialUser = info;
        // Only logs; the row is still filled in with the missing remove delegate.
        if(info_SocialUser.onClick_RemoveFriend == null)
             Debug.LogError("info_SocialUser.onClick_RemoveFriend null : " + info_SocialUser.strNickName);


        SetUserName(info_SocialUser.strNickName);
        SetUserProfile(info_SocialUser.iUsn);
        // The countdown reads the string end time copied next, not this number of seconds.
        remainCheerUpTime = info_SocialUser.iSendleftTime;
        strRmainCheerUpTime = info_SocialUser.strSendleftTime;
        // Only 0 counts as offline, with a grey name; any other value shows the online icon and a
        // white name.
        if (info_SocialUser.iStateLogin == 0)
        {
            spr_icon_Online.spriteName = "Social_icon_off";
            lbl_name.color = new Color32(100, 100, 100, 255);
        }
        else
        {
            spr_icon_Online.spriteName = "Social_icon_on";
            lbl_name.color = new Color32(255, 255, 255, 255);
        }
        
        //이미 친구인지에 대한 정보
        if (info_SocialUser.isFriend == true)          //친구라면
        {
            btn_sendChip.GetComponent<Collider>().enabled = true;
            spr_bg_timer.gameObject.SetActive(true);
            btn_sendChip.enabled = true;
            btn_sendChip.state = UIButtonColor.State.Normal;
            spr_friendfunc.spriteName = "Social_icon_friend01";
            SocialUserState = eFriendState.REMOVE_ABLE;

            // Send is possible only when cheering is allowed; otherwise the button is disabled and
            // the timer background stays visible unless iSendleftTime is 0.
            if(info_SocialUser.isCheeringAble == true)       //칩을 보낼 수 있으면
            {
                btn_sendChip.GetComponent<Collider>().enabled = true;
                btn_sendChip.state = UIButtonColor.State.Normal;
                spr_bg_timer.gameObject.SetActive(false);
            }
            else                                            //칩을 보낼 수 없으면
            {
                btn_sendChip.GetComponent<Collider>().enabled = false;
                btn_sendChip.state = UIButtonColor.State.Disabled;
                spr_bg_timer.gameObject.SetActive(true);
                if (info_SocialUser.iSendleftTime == 0)
                {
                    spr_bg_timer.gameObject.SetActive(false);
                }
            }
        }
        else                                            //친구가 아니라면
        {
            btn_sendChip.GetComponent<Collider>().enabled = false;
            spr_bg_timer.gameObject.SetActive(false);
            btn_sendChip.enabled = false;
            btn_sendChip.state = UIButtonColor.State.Disabled;
            spr_friendfunc.spriteName = "Social_icon_friend02";
            SocialUserState = eFriendState.ADD_ABLE;
        }
        
        //친구가 아니라면 / 추가를 시도중이라면 버튼모양 수정 
        if(info_SocialUser.isAddingFriends == true && info_SocialUser.isFriend == false)
        {
            spr_friendfunc.spriteName = "Social_icon_friend03";
            SocialUserState = eFriendState.IN_PROGRECE;

        }

        spr_friendfunc.MakePixelPerfect();

        // The countdown restarts only when the timer background is visible, so a hidden timer
        // keeps its old label.
        if (spr_bg_timer.gameObject.activeSelf)
            {
                StopCoroutine("TimerRemain");
                StartCoroutine("TimerRemain");
            }
    }

    public Info_SocialUser GetInfo()
    {
        return info_SocialUser;
    }

    public int GetInfoUsn()
    {
        // Throws NullReferenceException if no info has been stored yet.
        return info_SocialUser.iUsn;
    }

    void SetUserName(string __strName)
    {
        lbl_name.text = __strName;
    }

    void SetUserProfile(int __usn)
    {
        // Clears the old texture so a reused row shows no stale avatar while the new one
        // downloads.
        tex_Profile.mainTexture = null;
        SetAvatar(__usn);
    }

    public void OnClick_PresentChip()
    {
        // Blocked with a toast when no chip delegate is set or when SocialManager's sent count has
        // reached 20.
        if (info_SocialUser.onClick_PresentChip == null || Singleton<SocialManager>.Instance.curSenedChipCount >= 20)
            Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_SOCIAL_FRIENDS_ALERT_CANT_SENDCHIP"), ToastPopup.ePos.ePos_Center, false);
        else
            info_SocialUser.onClick_PresentChip(this);
    }

    /// <summary>
    /// IN_PROGRECE falls through both branches, so clicks during a pending request send nothing.
    /// </summary>
    public void OnClick_FriendFunc()
    {
        if (SocialUserState == eFriendState.ADD_ABLE)
        {
            //친구추가 요청
            Singleton<SocialManager>.Instance.ReqAPI_AddFriend(this);
        }
        else if (SocialUserState == eFriendState.REMOVE_ABLE)
        {
            //친구삭제 요청
            Singleton<SocialManager>.Instance.ReqAPI_RemoveFriend(this);
        }
    }


    /// <summary>
    /// Shows the pending state without a full SetItem; the next SetItem recomputes it from the info
    /// flags.
    /// </summary>
    public void UpdateButtonState_FriendFunc()
    {
        //친구추가 요청됨
        SocialUserState = eFriendState.IN_PROGRECE;
        spr_friendfunc.spriteName = "Social_icon_friend03";
    }

    IEnumerator TimerRemain()
    {
        System.DateTime cur = DateTime.UtcNow;
        // DateTime subtraction ignores DateTimeKind, so the parsed string is compared directly
        // with UtcNow. With the default "1970-01-01" the difference is negative, the loop never
        // runs and the label keeps its old text.
        System.DateTime remainTime = System.DateTime.Parse(strRmainCheerUpTime);
        System.TimeSpan calRemainTime = remainTime - cur;
        WaitForSeconds wfs = YieldCache.WaitForSeconds(1);

        // Each pass recomputes the difference, so the display follows the real clock. For example,
        // 1h 2m 5.4s left shows "01:02:05". Only the Hours component is printed, so 25 hours left
        // shows "01:00:00".
        while (calRemainTime.TotalSeconds > 0)
        {
            cur = DateTime.UtcNow;
            calRemainTime = remainTime - cur;

            string strRemain = string.Format("{0}:{1}:{2}",
                                                calRemainTime.Hours.ToString("D2"),
                                                calRemainTime.Minutes.ToString("D2"),
                                                calRemainTime.Seconds.ToString("D2"));
            lbl_timer.text = strRemain;

            yield return wfs;
        }
    }

    /// <summary>
    /// Default end time in the past, so the countdown ends at once until SetItem provides a real
    /// end time.
    /// </summary>
    string strRmainCheerUpTime = "1970-01-01";

    /// <summary>
    /// Stops any download in progress before starting a new one, so a quickly reused row loads only
    /// its latest user.
    /// </summary>
    public void SetAvatar(int __iUsn)
    {
        StopCoroutine("IEEventImgWebDownload");
        StartCoroutine("IEEventImgWebDownload", __iUsn);
    }

    IEnumerator IEEventImgWebDownload(int __iUsn)
    {
        // The avatar lookup takes two requests: this URL returns JSON, and its AVATAR field holds
        // the image URL.
        string url = Singleton<AvatarManager>.Instance.GetAvatarURL(__iUsn);
        UITexture tex_Avatar = tex_Profile.GetComponent<UITexture>();
        string resUrl = "";

        using(WWW www = new WWW(url))
        {
            yield return www;

            try
            {
                SimpleJSON.JSONNode X = SimpleJSON.JSONNode.Parse(www.text);
                if (X == null){
                    Debug.LogError("AvatarManager::IEDownLoadAvatar Parse Fail");
                    // A parse failure ends the coroutine and leaves the profile texture cleared.
                    yield break;
                }
                resUrl = (string)X["AVATAR"];
                if (string.IsNullOrEmpty(resUrl))
                {
                    // Falls back to an AVATAR field on the first element, for a reply that is an
                    // array.
                    resUrl = (string)X[0]["AVATAR"];
                }
            }
            catch (Exception e)
            {
                // After an exception resUrl may still be empty, and the code continues to the
                // cache and download steps with it.
                Debug.LogError("Avatar exception" + e);
            }
        }

        bool exists;
        Texture2D texture;

        // 캐시에 있으면 캐시에서 읽어오자
        texture = Singleton<LocalCacheTexture>.Instance.Read(resUrl, out exists);
        // Both a non-null texture and the exists flag are needed before the network download is
        // skipped.
        if (texture != null && exists)
        {
            tex_Avatar.mainTexture = texture;
            _isTextureLoaded = true;
            yield break;
        }

        using(WWW pic = new WWW(resUrl))
        {
            yield return pic;

            // On a download error the texture stays null, as cleared in SetUserProfile, and
            // nothing is cached.
            if (pic.error != null && pic.error.Length > 0)
            {
                Debug.LogError("Error Item_Event::IEEventImgWebDownload Msg:" + pic.error + " url:" + url);
            }
            else
            {
                bool bError = false;
                Texture2D downloaded = null;
                try
                {
                    downloaded = pic.texture;
                    tex_Avatar.mainTexture = downloaded;
                }
                catch(System.Exception e)
                {
                    Debug.LogError("Item_Event::IEEventImgWebDownload Error :" + e.ToString());
                    bError = true;
                }
                finally
                {
                    // Caches the texture and marks it loaded only when the assignment did not
                    // throw.
                    if (!bError)
                    {
                        Singleton<LocalCacheTexture>.Instance.Write(resUrl, downloaded);
                        _isTextureLoaded = true;
                    }
                }
            }
        }
    }
}
