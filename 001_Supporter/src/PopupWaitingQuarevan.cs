/*
 * Waiting window that switches between a center menu and a top menu holding the card-matching mini
 * game. offStateType hides the previous state's objects before the new state's objects are shown.
 * Leaving the mini game during a running round opens a restart confirmation instead of switching.
 * SetCurrentUserCnt shows the player count and, once the count equals the maximum, returns to the
 * center menu and restarts the mini game.
 */
using UnityEngine;

/// <summary>
/// Sit&go 대기창
/// </summary>
public class PopupWaitingQuarevan : MonoBehaviour
{
    public enum STATE_TYPE
    {
        NONE,
        TOP_MENU,
        CENTER_MENU,
    }

    /// <summary>
    /// setStateType reads the old value to know which objects to hide, then stores the new one.
    /// </summary>
    private STATE_TYPE _StateType;
    public GameObject _goTopMenu;
    public GameObject _goCenterMenu;
    public GameObject _goMiniGame;

    public GameObject _goRestart;

    public UILabel _lblInfoMsg;


    [SerializeField] WaitingQuarevan_MiniGame miniGame;
    [SerializeField] UIPanel _UIPanel;

    public void Init()
    {
        Transform tr = transform;
       _UIPanel = GetComponent<UIPanel>();

        tr.localPosition = Vector3.zero;
        tr.localScale = Vector3.one;

        // _StateType starts as NONE, its default, so this first call hides all three objects
        // before the center menu is shown.
        setStateType(STATE_TYPE.CENTER_MENU);

    }

    public void setStateType(STATE_TYPE _stateType)
    {
        switch (_stateType)
        {
            // NONE hides everything directly instead of going through offStateType.
            case STATE_TYPE.NONE:
                _goTopMenu.SetActive(false);
                _goCenterMenu.SetActive(false);
                _goMiniGame.SetActive(false);
                break;
            case STATE_TYPE.TOP_MENU:
                offStateType(_StateType);
                _goTopMenu.SetActive(true);
                _goMiniGame.SetActive(true);
                break;
            case STATE_TYPE.CENTER_MENU:
                offStateType(_StateType);
                _goCenterMenu.SetActive(true);
                break;

        }

        _StateType = _stateType;
    }

    public void onClickCardMatching()
    {
        setStateType(STATE_TYPE.TOP_MENU);
    }

    public void onClickBackTable()
    {
        // While a round is running, the restart popup opens and the state stays at TOP_MENU.
        if (miniGame.isGame)
        {
            _goRestart.SetActive(true);
        }
        else
        {
            setStateType(STATE_TYPE.CENTER_MENU);
        }
    }

    public void onClickOK()
    {
        setStateType(STATE_TYPE.CENTER_MENU);
        // This calls InitGame rather than restartGame, so the board returns to its start screen.
        miniGame.InitGame();
        closeRestartPopup();
    }

    public void onClickRestart()
    {
        miniGame.restartGame();
        closeRestartPopup();

    }

    public void closeRestartPopup()
    {
        _goRestart.SetActive(false);
    }

    public void SetCurrentUserCnt(int iCnt,int iMaxCnt)
    {
        // Only an exact match counts as full; for example 6 of 6 switches menus, while 5 of 6
        // falls through to the progress message.
        if (iCnt == iMaxCnt)
        {
            _lblInfoMsg.text = string.Format(StringPack.GetString("STRING_SITANDGO_MAG1"));
            setStateType(STATE_TYPE.CENTER_MENU);
            // Restarts the mini game and closes the restart popup in case it was open.
            onClickRestart();
            return;
        }

        _lblInfoMsg.text = string.Format(StringPack.GetString("STRING_SITANDGO_MAG2"), iCnt, iMaxCnt);

    }

    /// <summary>
    /// 활성화되어있는 컨텐츠들 비활성화
    /// </summary>
    /// <param name="_stateType"></param>
    private void offStateType(STATE_TYPE _stateType)
    {
        switch (_stateType)
        {
            case STATE_TYPE.NONE:
                _goTopMenu.SetActive(false);
                _goCenterMenu.SetActive(false);
                _goMiniGame.SetActive(false);
                break;
            case STATE_TYPE.TOP_MENU:
                _goTopMenu.SetActive(false);
                _goMiniGame.SetActive(false);
                break;
            case STATE_TYPE.CENTER_MENU:
                _goCenterMenu.SetActive(false);
                break;

        }
    }
}
