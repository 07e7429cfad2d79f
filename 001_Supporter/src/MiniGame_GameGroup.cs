/*
 * Runs the horse-running scene of the mini game. On Start it finds the horse skeleton, the
 * scrolling background and the tile controller under fixed child paths, sets the horse to its idle
 * pose, and asks the shared ObserverMiniGame for user info. While the group is enabled it listens
 * to that observer. When user info arrives, it passes the distance prize list to the tile
 * controller and raises the play-ready event. When a spin finishes, it starts the horse,
 * background and tiles running; Aniamtion_Complete undoes each of those settings.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

public class MiniGame_GameGroup : MonoBehaviour
{
    SkeletonAnimation _aniHorse;

    MiniGame_BgController _controlBG;
    MiniGame_CtlTile      _ctlBlock;

    bool _isRun = false;

    void OnGUI()
    {

    }

    private void InitUI()
    {
        // SafeFindComponent fills the field by reference from the child path under this transform.
        Util.SafeFindComponent<SkeletonAnimation>(ref _aniHorse, transform, "anchor_Left/horse");

        Util.SafeFindComponent<MiniGame_BgController>(ref _controlBG, transform, "scrollBG");

        Util.SafeFindComponent<MiniGame_CtlTile>(ref _ctlBlock, transform, "anchor_Left/scrBlock");
        // This runs right after the lookup because the next lines use _ctlBlock and _aniHorse with
        // no null check.
        _ctlBlock.InitUI(this);

        _aniHorse.AnimationName =
        "basic";
        Vector3 posHorse     = _aniHorse.transform.localPosition;
        posHorse.y           = -200;
        _aniHorse.transform.localPosition = posHorse;
    }// InitUI()

    // Start is called before the first frame update
    void Start()
    {
        InitUI();

        // The request is sent after InitUI so every field is set before the Evt_Api_UserInfo reply
        // reaches OnApiUserInfoRes through EvtProcess.
        ClassSingleton<ObserverMiniGame>.Instance.OnApiUserInfoReq();
    }//Start()

    private void OnApiUserInfoRes()
    {
        // The prize array is copied into a new list, so the tile controller holds its own list
        // rather than the response array.
        List<API_MiniGame_BasicInfo_Res.Distance_Prize> listPrize = new List<API_MiniGame_BasicInfo_Res.Distance_Prize>();
        listPrize.AddRange(ClassSingleton<ObserverMiniGame>.Instance.basicInfo.Distance_PrizeInfo);

        _ctlBlock.SetBlockDataList(listPrize);

        // No isExecute flag is passed, so ChangeEvent's auto-start rule decides whether listeners
        // get this event or Evt_None.
        ClassSingleton<ObserverMiniGame>.Instance.ChangeEvent(MiniGame.eEvent.Evt_Api_GamePlayReady);
    }// OnApiUserInfoRes()

    public void Animation_SetStart()
    {
        _isRun                    = true;
        _aniHorse.AnimationName   = "run";
        _aniHorse.timeScale       = 1.5f;

        _controlBG.Run(true);
        _ctlBlock.Ani_Run(ClassSingleton<ObserverMiniGame>.Instance.gamePlayInfo.RollNumber);
    }// Animation_SetStart()

    public void Aniamtion_Complete()
    {
        _isRun                    = false;
        _aniHorse.AnimationName   = "basic";
        _aniHorse.timeScale       = 1.0f;

        _controlBG.Run(false);
        _ctlBlock.Ani_Stop();
    }

    //###################################################################################
    // Observer영역
    //###################################################################################
    private void OnEnable()
    {
        // Attach here and Detach in OnDisable keep the subscription paired, so a disabled group
        // gets no events.
        ClassSingleton<ObserverMiniGame>.Instance.Attach(EvtProcess);
    }

    private void OnDisable()
    {
        ClassSingleton<ObserverMiniGame>.Instance.Detach(EvtProcess);
    }

    public void EvtProcess(MiniGame.eEvent _event)
    {
        // Only these two events act here; every other event falls through to default and is
        // ignored.
        switch(_event)
        {
        case MiniGame.eEvent.Evt_Api_UserInfo       : OnApiUserInfoRes();   break;
        case MiniGame.eEvent.Evt_Api_SpinProcessEnd : Animation_SetStart(); break;
        default:
            break;
        }
    }// EvtProcess()
    //###################################################################################

}
