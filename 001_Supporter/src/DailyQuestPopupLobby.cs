using UnityEngine;

public class DailyQuestPopupLobby : DailyQuestPopupBase
{
    [SerializeField] GameObject				_goEveryQuestCleared_GuageEff			= null;

    [SerializeField] GameObject				_goGrpRefreshButtonAndText				= null;

    protected override void Start(){
        base.Start();
        //뒤로 버튼 액션을 코드로 일괄등록하도록 코드 변경 겸. OnPress 추가
        var	btnDecide	= transform.Find("Anchor(Center)/Popup_Container/btn_Close").gameObject.AddComponent<UIEventTrigger>();
        if(null != btnDecide) {
            EventDelegate.Add(btnDecide.onPress,ClosePopup);
        }
    }

    protected override float GetAniatingPosX() {
        return 1200;
    }
    protected override void SetQuestGuage( int __iClearQuestCount ) 
    {
        base.SetQuestGuage(__iClearQuestCount);

        // The gauge effect turns on at 5 or more, which matches the clamped full gauge in the base
        // class.
        if ( __iClearQuestCount >= DailyQuestPopupBase.QUEST_CLEAR_MAXIMUM_COUNT ) {
            _goEveryQuestCleared_GuageEff.SetActive(true);
        }
        else {
            _goEveryQuestCleared_GuageEff.SetActive(false);
        }

    }

    //Step01, 하루 퀘스트 전부 클리어 하지 못함
    protected override void SetQuestBody_EveryQuestNeedClear( ref IQuestListInfo __quest ) {
        base.SetQuestBody_EveryQuestNeedClear(ref __quest);

        _goGrpRefreshButtonAndText.SetActive(true);
    }

    //Step02, 하루 퀘스트 전부 클리어 했으나. 보너스 칩 수령 전
    protected override void SetQuestBody_EveryQuestCleared( ref IQuestListInfo __quest ) {
        base.SetQuestBody_EveryQuestCleared(ref __quest);

        _goGrpRefreshButtonAndText.SetActive(false);
    }

    //Step03, 하루 퀘스트 전부 클리어 했고 보너스 칩 수령 완료
    protected override void SetQuestBody_EveryQuestClearRewardReceived( ref IQuestListInfo __quest ) {
        base.SetQuestBody_EveryQuestClearRewardReceived(ref __quest);

        _goGrpRefreshButtonAndText.SetActive(false);
        // This dims the sprite that holds the bonus value label. Nothing in these classes sets the
        // alpha back afterwards.
        _goEveryClearChipRewardValueLabel.transform.parent.GetComponent<UISprite>().alpha		= 0.2f;
    }
}
