/*
 * Represents one Facebook friend row: it shows the friend's name and profile picture, sends a
 * Facebook app request to that one friend and plays the success animation. SetItem stores the
 * friend and the completion callback. OnClick_Invite shows loading and sends the request.
 * FBRequest_callback removes loading and, on success, passes the result and this row to that
 * callback. ActionStart_InviteSuccess then runs two iTween moves whose completion messages call
 * back into the row, which hands the effect object to the two stored delegates.
 */
using Facebook.Unity;
using UnityEngine;

public class Item_FBFriend : MonoBehaviour
{
    public UITexture tex_Profile;
    public UILabel lbl_name;
    public GameObject obj_InviteCompleteActionTarget;

    [Header("Facebook Friend")]
    public UIButton btn_Invite;
    public OnComplete_Invite _onComplete_Invite = null;          //친구 초대가 완료되었을때, Item_Invite에 있는 함수를 참조하기 위한 콜백. 

    public OnComplete_InviteAction _onComplete_InviteSuccessAction = null;
    public OnComplete_InviteAction _onComplete_ItemMoveAction = null;

    string _fbid = "";

    public FacebookUserInfo info;

    void Start()
    {
        EventDelegate.Add(btn_Invite.onClick, OnClick_Invite);
    }



    /// <summary>
    /// fb 친구  정보 세팅
    /// 프로필 이미지를 받아옴.
    /// </summary>
    public void SetItem(FacebookUserInfo __info, OnComplete_Invite onComplete_Invite)
    {

        info = __info;
        _fbid = __info.strFBID;
        lbl_name.text = __info.strName;
        Debug.Log("Item_FBFriend::SetItem FBID:" + __info.strFBID + " Name:" + __info.strName);
        // The picture request is asynchronous. The texture changes only if the Graph call returns
        // with no error and was not cancelled; otherwise the previous texture stays.
        FB.API(string.Format("https://graph.facebook.com/{0}/picture?type=normal", __info.strFBID), HttpMethod.GET, 
            delegate (IGraphResult __result) {
	        if (string.IsNullOrEmpty(__result.Error) && !__result.Cancelled) {
	               tex_Profile.mainTexture = __result.Texture;
	        }
	   });
        _onComplete_Invite = onComplete_Invite;
    }

    /// <summary>
    /// 친구 초대 클릭.
    /// 특정 사람에게 보내고싶으면 toArray에 fbid를 넣으면됨. 
    /// </summary>
    public void OnClick_Invite()
    {
        PopupManager.Instance.AddLoading();
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        string strReasion = StringPack.GetString(StringPack.KEY.FACEBOOK_INVITE_FRIEND0);
        // The arguments follow FB.AppRequest's order: message, the single recipient id, no
        // filters, no excluded ids, no recipient limit and no data, then strReasion as the dialog
        // title and the result callback.
        FB.AppRequest(StringPack.GetString(StringPack.KEY.FACEBOOK_INVITE_FRIEND1), new[] {_fbid}, null, 
            null, null, null,strReasion ,FBRequest_callback);
    }

    /// <summary>
    /// 선택한 친구에게 보내는게 성공하면 콜백이 옵니다. 
    /// 콜백에서는 성공한 유저 아이디도 받을수 있습니다. .
    /// </summary>
    /// <param name="result"></param>
    public void FBRequest_callback(IAppRequestResult result)
    {
        // Loading is removed first, so the indicator added in OnClick_Invite is cleared whether
        // the result is a cancel, an error or a success.
        PopupManager.Instance.DeleteLoading();
        //facebook 캔슬
        if (result.Cancelled)
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString(StringPack.KEY.STRING_POPUP_FB_FRIENDCANCLE_INVITE));
            return;
        }
        //오류가난경우.
        if (!string.IsNullOrEmpty(result.Error))
        {
            // Errors end here without any message to the user. On success _onComplete_Invite is
            // invoked without a null check, so SetItem must have supplied it beforehand.
            return;
        }

        //여기까지는 fb쪽 질문지까지 보내진상태. 거절, 승낙시에는 각각 상태변화가 날라옴. 
        _onComplete_Invite.Invoke(result, this);
    }

    /// <summary>
    /// 초대를 성공하였으면 초대완료를 알림. 
    /// 완료이펙트(이동이펙트)와 카운트 증가 아이템이 있음. 
    /// </summary>
    public void ActionStart_InviteSuccess(Transform __trActionTarget, OnComplete_InviteAction onComplete_InviteSuccessAction, OnComplete_InviteAction onComplete_ItemMoveAction)
    {
        // Clears whatever an earlier run left under the target, stopping each child's tweens
        // before destroying it. Destroy is deferred to the end of the frame, so destroying
        // children while iterating over them does not skip any.
        foreach (Transform _childInfo in __trActionTarget)
        {
            var _tempChildInfo = (Transform)_childInfo;

            iTween.Stop(_tempChildInfo.gameObject);
            Destroy(_tempChildInfo.gameObject);
        }

        // After reparenting, the NGUI widget is told that its parent changed and checks its layer,
        // so the effect is drawn with the target's panel and layer.
        obj_InviteCompleteActionTarget.transform.parent = __trActionTarget;
        obj_InviteCompleteActionTarget.GetComponent<UIWidget>().ParentHasChanged();
        obj_InviteCompleteActionTarget.GetComponent<UIWidget>().CheckLayer();

        // iTween calls the completion methods by name through SendMessage on this object, so
        // renaming ActionEnd_InviteSucess or ActionEnd_ItemMove breaks the callbacks. The row
        // slide (0.3 s) ends before the effect move (0.7 s).
        iTween.MoveTo(obj_InviteCompleteActionTarget, iTween.Hash(
            "position", __trActionTarget.position,
            "time", 0.7f,
             "easeType", iTween.EaseType.easeOutExpo,
             "onComplete", "ActionEnd_InviteSucess",
            "onCompleteTarget", this.gameObject
            ));

        iTween.MoveTo(this.gameObject, iTween.Hash(
            "y", -300,
            "time", 0.3f,
            "isLocal",true,
             "easeType", iTween.EaseType.easeInBack,
             "onComplete", "ActionEnd_ItemMove",
            "onCompleteTarget", this.gameObject
            ));

        //완료뒤 처리를 위해..
        _onComplete_InviteSuccessAction = onComplete_InviteSuccessAction;
        // The delegates are read only when the tweens finish, at least 0.3 seconds later, so
        // storing them after the tweens start is enough.
        _onComplete_ItemMoveAction = onComplete_ItemMoveAction;
    }

    public void ActionEnd_InviteSucess()
    {
        // The delegate receives the effect object before it is destroyed on the next line.
        _onComplete_InviteSuccessAction(obj_InviteCompleteActionTarget);
        
        Destroy(obj_InviteCompleteActionTarget);

        PopupManager.Instance.DeleteLoading();
    }

    public void ActionEnd_ItemMove()
    {
        _onComplete_ItemMoveAction(obj_InviteCompleteActionTarget);
    }




}
