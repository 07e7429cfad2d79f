/*
 * One selectable buddy in the receiver list. SetUserInfo fills it from a stAPI_BUDDY_INFO and
 * queues the avatar. A click hands its texture, user number and name to
 * LobbyManager.SetSendChipInfo and then closes the receiver selector.
 */
using UnityEngine;

#region SendChipUserItem

public class SendChipUserItem : MonoBehaviour
{
    public UITexture _texUserFace;
    public UIToggle _toggleOn;
    public UILabel _lblNickName;

    int _nUserNo = -1;
    string _strNickName = "";
    int _uiIndex;
    bool _isOnline;

    void Start()
    {
        // Both handlers go on the same onClick list in this order, so the choice is passed on
        // before the selector closes.
        EventDelegate.Add(GetComponent<UIEventTrigger>().onClick, OnUserClick);
        EventDelegate.Add(GetComponent<UIEventTrigger>().onClick, LobbyManager.Instance._selectReceiver.OnClose);
    }

    public void OnUserClick()
    {
        LobbyManager.Instance.SetSendChipInfo(_texUserFace.mainTexture, _nUserNo, _strNickName);
    }

    public void CBImgDownload(CDownManagerItem item)
    {
        Texture2D imgResult = (Texture2D)item.objDownloaded;

        // Fits a non-square image into a 90-pixel box and keeps its ratio: a 60x120 image sets the
        // width to 90*60/120 = 45. Square or zero-size images leave the widget size unchanged.
        if (imgResult.width != 0 && imgResult.height != 0 && imgResult.width != imgResult.height)
        {
            if (imgResult.height > imgResult.width)
            {
                _texUserFace.width = 90 * imgResult.width / imgResult.height;
            }
            else
            {
                _texUserFace.height = imgResult.height * 90 / imgResult.width;
            }
        }

        _texUserFace.mainTexture = imgResult;
    }

    public void SetUserInfo(stAPI_BUDDY_INFO obj)
    {
        _uiIndex = obj.nNum;
        _nUserNo = obj.iUsn;
        _strNickName = obj.strNickName;
        _lblNickName.text = obj.strNickName;

        // An iStateLogin of -1 shows the user as offline; any other value turns the online toggle
        // on.
        _isOnline = obj.iStateLogin == -1 ? false : true;

        _toggleOn.value = _isOnline;

        Debug.Log("SetUserInfo index:" + _uiIndex + " UserNo:" + _nUserNo);

        Singleton<AvatarManager>.Instance.EnqueueReadyAvata(obj.iUsn, _texUserFace);
    }
}
#endregion SendChipUserItem
