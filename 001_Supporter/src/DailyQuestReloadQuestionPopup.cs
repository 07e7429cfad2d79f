/*
 * Asks whether to reload the daily quest list. On confirm, it checks the player's total account
 * against the table's refresh cost. It sends the reload request when the account covers the cost,
 * otherwise it shows an OK message, and it closes in both cases.
 */
using UnityEngine;

public class DailyQuestReloadQuestionPopup : NestedPopupBase, IPopupOption_CloseOnCurtainClick, IPopupOption_CurtainAlphaClear_OnAlways
{
    long RELOAD_CASH_COST => ClassSingleton<ObserverDailyQuest>.Instance.tableAdapter.getCostCount;

    protected override void Start() {
        base.Start();
    }

    public void OnClick_QuestReload() {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        MS_DBLoginInfo	userInfo	= GlobalData.GetDBLoginInfo() ;
        
        // Without login info it returns early, and the popup stays open.
        if( userInfo == null ) {
            Debug.LogError("user info is why null?");
            return;
        }
        if (userInfo.n64TotalAccount >= RELOAD_CASH_COST) {
            ClassSingleton<ObserverDailyQuest>.Instance.DailyQuestListReloadReq();
        }
        else {
            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_MANAGER_STOREPOP_MSG5"), null, 30);
        }

        ClosePopup();
    }

}
