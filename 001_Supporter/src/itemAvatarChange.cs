/*
 * One slot in an avatar inventory scroll list. InitItems resets the slot to empty and stores its
 * index and the object that receives clicks. SetItem fills the slot with an avatar code, image and
 * date label. UpdateSelect switches the frame sprite between the empty, filled and selected
 * states.
 */
using UnityEngine;

public class itemAvatarChange : cUIScrollListBase {
   
    public UITexture _texImg;
    public UISprite _sprBG;
    public UILabel _lblDate;

    public GameObject _eventMethod;

    string _strAvatarCode = string.Empty;
    string _strAvatarUrl = string.Empty;
    int _iAvatarLimitDate = 0;
    int _iNum = 0;

    public string AvatarCode {
        get {
            return _strAvatarCode;
        }
    }
    public string AvatarUrl {
        get {
            return _strAvatarUrl;
        }
    }

    void Start() {
        
    }

    public void InitItems(int iNum, GameObject objEvent) {
        _iNum = iNum;
        _eventMethod = objEvent;
        _texImg.mainTexture = null;
        _sprBG.spriteName = "Popup_avatacharge_frame01";
        _lblDate.gameObject.SetActive(false);

        _strAvatarCode = string.Empty;
        _strAvatarUrl = "";
        _iAvatarLimitDate = 0;
 }

    public void SetItem(CAvatarInvenItem data) {
        SetItem(data.strCode, data.strUrl, data.iLimitDate);
    }

    public void SetItem(string strCode, string strUrl, int iLimitDate) {
        Debug.Log("ItemAvatarChange::SetItem strCode:" +strCode + " iLimitDate:"+ iLimitDate + " strUrl:"+strUrl);
        _strAvatarCode = strCode;
        _strAvatarUrl = strUrl;
        _iAvatarLimitDate = iLimitDate;

        if (!string.IsNullOrEmpty(strCode)) {
            _sprBG.spriteName = "Popup_avatacharge_frame02";
        }
        
        _lblDate.gameObject.SetActive(true);
        // A limit of 0 shows the no-limit text; any other value is passed to the limit-date format
        // string.
        if (iLimitDate == 0) {
            _lblDate.text = string.Format(StringPack.GetString("AVATAR_INVEN_NOLIMIT_DATE"));
        }
        else {
            _lblDate.text = string.Format(StringPack.GetString("AVATAR_INVEN_LIMIT_DATE"), iLimitDate);
        }
        _texImg.gameObject.name = strCode;
        TextureManager.Instance.WebDownloadCacheMemory(_strAvatarUrl, _texImg);
    }


    public void OnClick() {
        // Passes this slot's index to OnClickItem on the stored event object. Because of
        // DontRequireReceiver, nothing is raised if that object has no such method.
        _eventMethod.SendMessage("OnClickItem", _iNum, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Returns true only for a filled slot whose index equals iNum. A slot with an empty code
    /// always gets frame01 and returns false.
    /// </summary>
    public bool UpdateSelect(int iNum) {
        if (string.IsNullOrEmpty(_strAvatarCode)) {
            _sprBG.spriteName = "Popup_avatacharge_frame01";
            return false;
        }
        if (iNum.Equals(_iNum)) {
            _sprBG.spriteName = "Popup_avatacharge_frame03";
            return true;
        }
        else {
            _sprBG.spriteName = "Popup_avatacharge_frame02";
            return false;
        }
    }
}
