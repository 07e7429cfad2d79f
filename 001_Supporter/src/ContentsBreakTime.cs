/*
 * Shows the detail area of the break-time popup for USER_INFO or MINI_GAME and hides it for
 * WAITING or CENTER. User info is built in two steps: RefreshUI shows a loading indicator and
 * requests data from the server, then CBUpdateChild, called when the reply arrives, fills the view
 * and reports the break-time view to the lobby server. The user-info view is created on the first
 * reply and the mini game on first selection. After that both are reused and only switched on or
 * off.
 */
using UnityEngine;

public class ContentsBreakTime : MonoBehaviour
{
    private System.Action<PopupBreakTime.CONTENTS_TYPE> _ClickAction;
    /// <summary>
    /// CBUpdateChild reads this to ignore a reply that arrives after the user has switched away
    /// from USER_INFO.
    /// </summary>
    private PopupBreakTime.CONTENTS_TYPE _CurContentsType;

    public GameObject _refTourna_UserInfo;
    public Transform _parent_Tourna_UserInfo;
    public GameObject _refTourna_MiniGame;
    public Transform _parent_Tourna_MiniGame;


    Tourna_UserInfo _Tourna_UserInfo;
    Tourna_MiniGame _Tourna_MiniGame;


    /// <summary>
    /// 초기화
    /// </summary>
    /// <param name="_action"></param>
    public void Init(System.Action<PopupBreakTime.CONTENTS_TYPE> _action)
    {
        _ClickAction = _action;

    }

    /// <summary>
    /// 화면 On off
    /// </summary>
    /// <param name="_ContentsType"></param>
    public void RefreshOnOff(PopupBreakTime.CONTENTS_TYPE _ContentsType)
    {
        _CurContentsType = _ContentsType;
        // Types not listed here leave the active state unchanged.
        switch (_ContentsType)
        {
            case PopupBreakTime.CONTENTS_TYPE.WAITING:
            case PopupBreakTime.CONTENTS_TYPE.CENTER:
                OnOffObject(false);
                break;

            case PopupBreakTime.CONTENTS_TYPE.USER_INFO:
            case PopupBreakTime.CONTENTS_TYPE.MINI_GAME:
                OnOffObject(true);
                RefreshUI(_ContentsType);
                break;
        }
    }
    private void OnOffObject(bool b)
    {
        if (gameObject.activeSelf && (b == false)) //만약 켜진상태에서 꺼지는 경우 
        {
            // Sends eType_None only on a change from active to inactive, so hiding an already
            // hidden object sends no packet.
            SendPacketManager.Send_LMSC_TLViewChangeReq(LobbyManager.Instance.iTournaRoomNo, (int)MERMAID_SERVER.eTournamentLoadingDataType.eType_None);
        }
        gameObject.SetActive(b);
    }

    /// <summary>
    /// 유저가 보고자 하는 컨텐츠에 따라 UI업데이트    
    /// </summary>
    /// <param name="_ContentsType"></param>
    private void RefreshUI(PopupBreakTime.CONTENTS_TYPE _ContentsType)
    {
        _CurContentsType = _ContentsType;

        if (PopupBreakTime.CONTENTS_TYPE.USER_INFO == _ContentsType)
        {
            PopupManager.Instance.AddLoading(); //로딩창 띄우기.

            if (null == _Tourna_UserInfo) //기존 한번도 눌러본적 없음 
            {
                //일단 패킷을 보내는걸로.
                SendPacketManager.Send_MPCS_BreakTimeUIInfoReq();
            }
            else // 기존에 누른기록이 있음
            {
                _Tourna_UserInfo.OnOffTourna_UserInfo(false); //끈다.
                // Both branches send the same request; an existing view is only hidden until
                // CBUpdateChild refreshes it.
                SendPacketManager.Send_MPCS_BreakTimeUIInfoReq();

            }

            if (null != _Tourna_MiniGame)
                _Tourna_MiniGame.OnOffTourna_MiniGame(false); //일단 미니겜은 꺼버림
        }
        else if (PopupBreakTime.CONTENTS_TYPE.MINI_GAME == _ContentsType)
        {
            if (null != _Tourna_UserInfo) //만약 유저인포가 이미 켜져 있는 상태라면 꺼주기
                _Tourna_UserInfo.OnOffTourna_UserInfo(false);

            if (null == _Tourna_MiniGame) //기존 한번도 눌러본적이 없음, 게임 시작! 
            {
                Transform obj = Instantiate(_refTourna_MiniGame).transform;
                // Setting parent keeps the world transform, so scale and position are reset
                // afterwards in the parent's local space.
                obj.parent = _parent_Tourna_MiniGame;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                _Tourna_MiniGame = obj.GetComponent<Tourna_MiniGame>();
            }

            _Tourna_MiniGame.OnOffTourna_MiniGame(true);
            // InitGame runs on every selection, not only when the instance is first created.
            _Tourna_MiniGame.InitGame();
        }
    }



    /// <summary>
    /// 서버에서 데이터 받았을 경우 UI 업데이트 해줌.
    /// </summary>
    public void CBUpdateChild()
    {
        // The loading indicator added in RefreshUI is removed whatever the current type is.
        PopupManager.Instance.DeleteLoading(); //로딩화면 삭제.

        if (_CurContentsType == PopupBreakTime.CONTENTS_TYPE.USER_INFO) //유저인포일경우만 처리해준다.
        {
            if (null == _Tourna_UserInfo) //기존 한번도 눌러본적 없음 
            {
                Transform obj = Instantiate(_refTourna_UserInfo).transform;
                // Init runs once on creation, while InitDetail and UpdateDetail run on every
                // reply.
                obj.parent = _parent_Tourna_UserInfo;
                _Tourna_UserInfo = obj.GetComponent<Tourna_UserInfo>();
                _Tourna_UserInfo.Init();
            }
            //초기화
            _Tourna_UserInfo.InitDetail();
            //업데이트
            _Tourna_UserInfo.UpdateDetail();
            //전송
            SendPacketManager.Send_LMSC_TLViewChangeReq(LobbyManager.Instance.iTournaRoomNo, (int)MERMAID_SERVER.eTournamentLoadingDataType.eType_BreakTime);
        }
    }
}
