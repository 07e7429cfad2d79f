/*
 * Carries one daily quest's shortcut data to receivers through ObserverDailyQuestShotcuts and
 * reports which shortcut applies: joining a game table with the quest's game kind and blinds, or
 * opening a popup.
 */
using UnityEngine;

public class IObserverDailyQuestShotcuts
{
    public byte bSequence;
    public DailyQuestTable.QuestData questData;

    public class GameTableDataShotcutsOnly
    {
        public DailyQuestDefine.E_GameKind eGameKind;
        public long lSmallBlind;
        public long lBigBlind;
    }
    public GameTableDataShotcutsOnly CheckShotcuts_GameTableJoin(out bool __isGameTableJoinShotcuts)
    {
        __isGameTableJoinShotcuts = true;
        GameTableDataShotcutsOnly newData = new GameTableDataShotcutsOnly();
        // Copied into a local so the ref lookup cannot change questData's quest number; lParam0
        // and lParam1 supply the small and big blinds.
        ushort questNo = questData.wQuestNo;
        newData.eGameKind = ClassSingleton<ObserverDailyQuest>.Instance.tableAdapter.GetQuestData(ref questNo).eGameKind;
        newData.lSmallBlind = questData.lParam0;
        newData.lBigBlind = questData.lParam1;
        
        return newData;
    }

    public PopupManager.Popup_Type CheckShotcuts_ShowPopup(out bool __isShowPopupShotcuts)
    {
        __isShowPopupShotcuts = false;
        PopupManager.Popup_Type ePopupShotcuts = PopupManager.Popup_Type.NONE;

        DailyQuestDefine.E_QuestType eType = questData.eQuestType;
        // Only Invite quests map to the social popup; every other type returns NONE with the flag
        // false.
        if (eType == DailyQuestDefine.E_QuestType.Invite)
        {
            __isShowPopupShotcuts = true;
            ePopupShotcuts = PopupManager.Popup_Type.SOCIAL_POPUP;
        }

        return ePopupShotcuts;
    }
}

public class ObserverDailyQuestShotcuts : ObserverBaseParam<ObserverDailyQuestShotcuts, IObserverDailyQuestShotcuts>
{
}
