/*
 * Base for quest views that follow the quest observer while enabled. OnEnable attaches
 * DailyQuestUIRefresh and runs it once as a list response. A list response reloads _quest from
 * DataHelper; a reward response first lets the subclass record the reward state. Both then rebuild
 * the items through CreateScrollItem and place them through ResetItemPos, and every event, handled
 * or not, ends in CheckQuestAlert.
 */
using UnityEngine;

public abstract class DailyQuest_VBase : MonoBehaviour {
    public UILabel					_lblRemainTime;
    public UISprite					_sprAlert;

    public GameObject				_objParent;
    public GameObject				_refItem;

    /// <summary>
    /// Fixed slots that subclasses fill lazily: a null slot gets a newly created child item.
    /// </summary>
    public DailyQuestItem[]			_item;
    public DailyQuestItem			_finalItem;
    public IQuestListInfo			_quest;

    public abstract void ResetItemPos();
    public abstract string GetLabelString(int __idx);

    public abstract void CheckQuestAlert();
    public abstract void RewardResPacket(IQuestRewardRes res);
    public abstract void CreateScrollItem();

    public void DailyQuestUIRefresh( Quest.E_Event __event, System.Object __object ) {
        switch( __event ) {
        case Quest.E_Event.ListRes: {
            _quest	= DataHelper.Instance().Find<IQuestListInfo>();
            CreateScrollItem();
            ResetItemPos();
            break;
            }

        case Quest.E_Event.RewardRes: {
            RewardResPacket( (IQuestRewardRes)__object );
            CreateScrollItem();
            ResetItemPos();
            break; 
            }
        }

        CheckQuestAlert();
    }


    protected virtual void OnEnable(){
        ClassSingleton<ObserverDailyQuest>.Instance.Attach(this.DailyQuestUIRefresh);

        IQuestListInfo tmpQuest = DataHelper.Instance().Find<IQuestListInfo>();
        // For ListRes the object argument is not read; the handler fetches the list from
        // DataHelper again.
        DailyQuestUIRefresh(Quest.E_Event.ListRes, tmpQuest);
    }
    protected virtual void OnDisable(){
        ClassSingleton<ObserverDailyQuest>.Instance.Detach(this.DailyQuestUIRefresh);
    }
}
