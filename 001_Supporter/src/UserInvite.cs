/*
 * Shows the invite button only to the room master. A click plays the lobby button sound, shows the
 * loading indicator and opens the invite popup.
 */
using UnityEngine;

public class UserInvite : MonoBehaviour {

    TweenPosition _tpPos;
    public UISprite sprCaseInvite;
    public UILabel _lblPassword;
    public UISprite _sprUserInvite;
    Transform myTrans;
    int _iPw;
    private bool _isRoomMaster;
    void Awake()
    {
        myTrans = transform;
        _tpPos = GetComponent<TweenPosition>();
    }

    /// <summary>
    /// Tweens from the current local position to pos over one second; ResetToBeginning restarts the
    /// tween even if it has run before.
    /// </summary>
    public void SetServerSeat(Vector3 pos)
    {
        _tpPos.from = myTrans.localPosition;
        _tpPos.duration = 1;
        _tpPos.to = pos;
        _tpPos.enabled = true;
        _tpPos.ResetToBeginning();
    }

    public void SetRoomPW(int iPw) 
    {
        _iPw = iPw;
    }

    public void SetActive(bool isRoomMaster = false, bool isMatchType = true)
    {
        _isRoomMaster = isRoomMaster;

        if (!_isRoomMaster) 
        {
            this.gameObject.SetActive(false);

            return;
        }

        this.gameObject.SetActive(true);
    }

    public void OnClickInvite()
    {
        AudioManager.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0);

        PopupManager.Instance.AddLoading();
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.INVITE_POPUP, PopupManager.Popup_ActionType.ScaleAction);
    }
}
