/*
 * Tournament overlay on the game table that passes tournament events to three child views: a
 * message panel, a blind-up display and a situational-message animator. Start resolves those views
 * from the ChildPrefabSystem, so the Set and Hide methods work only after Start has run. Update
 * counts _fStartTime down each frame for the start-time and break-time message types and writes it
 * to _lblTime.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TournamentGameUI : MonoBehaviour
{
    [Header("Set OnRuntime")]
    [SerializeField]
    TournamentMessage _tournamentMsg;
    [SerializeField]
    TournamentBlindUp _tournamentBlindUp;
    [SerializeField]
    TournamentSituationallyMsgAnimController _tournamentSituationallyMsgAnimController;
    
    [Header("Need Binding(Link)")]
    public UILabel _lblMsg;
    public UILabel _lblTime;


    public enum eMsgType { 
        eType_None = 0,
        eType_StartTime,
        eType_Start,    //게임시작(2안블라인드) (세미파이널,파이널)
        eType_BlindUp,  //(일반블라인드)
        eType_BreakTime,
        eType_BreakTimeOver,
    }

    /// <summary>
    /// Selects the countdown behaviour in Update; other values leave the time label untouched.
    /// </summary>
    eMsgType _type;
    
    float _fStartTime;

    // Use this for initialization
    void Start() {
        var childSystem = gameObject.GetComponent<ChildPrefabSystem>();

        // The child prefab order is fixed: index 0 is the message panel, 1 the blind-up view and 2
        // the situational animator; reordering the ChildPrefabSystem list breaks these lookups.
        _tournamentMsg = childSystem.listChildPrefabModel[0].prefabInstance.
            GetComponent<TournamentMessage>();

        _tournamentBlindUp = childSystem.listChildPrefabModel[1].prefabInstance.
            GetComponent<TournamentBlindUp>();

        _tournamentSituationallyMsgAnimController =
            childSystem.listChildPrefabModel[2].prefabInstance.
            GetComponent<TournamentSituationallyMsgAnimController>();

        _tournamentSituationallyMsgAnimController.gameObject.SetActive(true);
    }


    // -------------------------------------------------
    // - 자주타입 에 따라 Update
    // -------------------------------------------------
    void Update() {

        switch (_type) {
            case eMsgType.eType_StartTime:
                // For example, at 60 frames per second deltaTime is about 0.0167, so a value of 10
                // reaches 0 after about 600 frames.
                _fStartTime -= Time.deltaTime;
                // The start countdown is clamped at zero, unlike the break-time branch, which
                // keeps subtracting.
                if (_fStartTime < 0)
                    _fStartTime = 0;

                _lblTime.text = GameManager.Instance.ToStringTime(_fStartTime);
                break;

            case eMsgType.eType_BreakTime:
                _fStartTime -= Time.deltaTime;
                _lblTime.text = GameManager.Instance.ToStringTime(_fStartTime);
                break;
        }
    }


    public void SetTournaLevelInfo(MPSC_LevelInfo pck) {     
        _tournamentBlindUp.Show(pck);
    }

    public void SetTournamentStartTime(uint dwTime) {
        _tournamentMsg.SetTitleLabelToRemainStartTime(dwTime);
    }

    public void SetTournamentSituationallyMessage(TournamentSituationallyMsgAnimController.E_Animation __eAnim, bool __isShow) {

        // true hands the animation to DoStackAnimation, false hides that same animation through
        // DoHide.
        if (__isShow) {
            _tournamentSituationallyMsgAnimController.DoStackAnimation(__eAnim);
        }
        else {
            _tournamentSituationallyMsgAnimController.DoHide(__eAnim);
        }
    }

    public void SetTournamentSituationallyMessageAnimationPlay() {
        _tournamentSituationallyMsgAnimController.DoAnimationPlay();
    }

    public void SetBreakTime(uint dwTime) {
        _tournamentMsg.SetTItleLabelToBreakTime(dwTime);
    }

    public void SetBreakTimeOver() {
    }

    /// <summary>
    /// 테이블 밸런싱
    /// </summary>
    /// <param name="bShow"></param>
    public void SetTableBalancing(bool bShow) {
        if (bShow)
        {
            Debug.Log("SetTableBalancing Show");
            _tournamentMsg.SetTableBalancing();
        }
        else
        {
            Debug.Log("SetTableBalancing Hide");
            _tournamentMsg.EndTableBalancing();
        }
           
    }

    /// <summary>
    /// 테이블체인지, 이벤트창, 쳐보기창 등 진행동안
    /// 대회에서 쓰던 데이터들 초기화 
    /// (처음 대회 진입시 데이터 전부다 밀어버림..)
    /// </summary>
    public void DataHelperClear() {
        // Both the level info and the semi-final info are removed from the DataHelperMultiple
        // instance keyed -999.
        DataHelperMultiple.Instance(-999).Remove<MPSC_LevelInfo>();
        DataHelperMultiple.Instance(-999).Remove<MPSC_SemiInfo>();
    }

    public void HideWaitingMessage()
    {
        _tournamentMsg.HideWaitingMessage();
    }


    public void HideAll()
    {
        _tournamentMsg.gameObject.SetActive(false);
        _tournamentBlindUp.gameObject.SetActive(false);

        // The situational animator is hidden through DoHide with NONE instead of being deactivated
        // like the other two views.
        _tournamentSituationallyMsgAnimController.DoHide(TournamentSituationallyMsgAnimController.E_Animation.NONE);
    }
}
