/*
 * Central menu of the break-time popup. Init stores a callback and wires the user-info and
 * mini-game buttons. Each click reports the chosen content type to that callback. RefreshOnOff
 * keeps this menu visible only while CENTER is the current type.
 */
using UnityEngine;

public class CenterBreakTime : MonoBehaviour
{

    System.Action<PopupBreakTime.CONTENTS_TYPE> _ClickAction;
    public void Init(System.Action<PopupBreakTime.CONTENTS_TYPE> _action)
    {
        _ClickAction = _action;

        // Requires child objects named btn_UserInfo and btn_MiniGame, each carrying a
        // UIEventTrigger.
        EventDelegate.Add(transform.Find("btn_UserInfo").GetComponent<UIEventTrigger>().onClick, OnClickUserInfo);
        EventDelegate.Add(transform.Find("btn_MiniGame").GetComponent<UIEventTrigger>().onClick, OnClickMiniGame);
    }


    /// <summary>
    /// 화면 On off
    /// </summary>
    /// <param name="_ContentsType"></param>
    public void RefreshOnOff(PopupBreakTime.CONTENTS_TYPE _ContentsType)
    {
        // Any other type, such as USER_INFO or MINI_GAME, hides this menu.
        bool b = (_ContentsType == PopupBreakTime.CONTENTS_TYPE.CENTER) ? true : false;

        OnOffObject(b);
    }

    private void OnOffObject(bool b)
    {
        gameObject.SetActive(b);
    }

    #region 페이지 리프레시


    /// <summary>
    /// 유저가 보고자 하는 컨텐츠에 따라 UI업데이트    
    /// </summary>
    private void RefreshUI()
    {

    }

    #endregion


    public void OnClickUserInfo()
    {
        if (_ClickAction != null)
        {
            _ClickAction(PopupBreakTime.CONTENTS_TYPE.USER_INFO);
            TopBreakTime.isGame = false;
        }
    }

    public void OnClickMiniGame()
    {
        if (_ClickAction != null)
        {
            _ClickAction(PopupBreakTime.CONTENTS_TYPE.MINI_GAME);
            TopBreakTime.isGame = false;
        }

        // The tracking event is sent even when no callback was registered.
        TrackingManager.Instance.InAppEvent("matchcard_click");
    }
}
