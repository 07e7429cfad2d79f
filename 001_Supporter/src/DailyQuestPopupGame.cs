using UnityEngine;

/// <summary>
/// This is the in-game variant. The base class branches on this type to hide the reload area and
/// use the full-height list once all quests are cleared.
/// </summary>
public class DailyQuestPopupGame : DailyQuestPopupBase, IPopupOption_CurtainAlphaClear_OnInGame
{
    protected override float GetAniatingPosX() {
        return 600;
    }
    //Step01, 하루 퀘스트 전부 클리어 하지 못함
    protected override void SetQuestBody_EveryQuestNeedClear( ref IQuestListInfo __quest ) {
        base.SetQuestBody_EveryQuestNeedClear(ref __quest);
    }

    //Step02, 하루 퀘스트 전부 클리어 했으나. 보너스 칩 수령 전
    protected override void SetQuestBody_EveryQuestCleared( ref IQuestListInfo __quest ) {

        base.SetQuestBody_EveryQuestCleared(ref __quest);
    }

    //Step03, 하루 퀘스트 전부 클리어 했고 보너스 칩 수령 완료
    protected override void SetQuestBody_EveryQuestClearRewardReceived( ref IQuestListInfo __quest ) {
        base.SetQuestBody_EveryQuestClearRewardReceived(ref __quest);
    }

}
