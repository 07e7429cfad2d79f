/*
 * Daily tab of the quest view. It lists the daily quests from the shared quest info in fixed
 * slots, adds a final item for quest 605 whose state follows how many daily quests are cleared,
 * and shows a countdown updated each second. A reward response for quest 605 updates the daily
 * reward flag before the list is rebuilt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DailyQuest_VDaily : DailyQuest_VBase {

    protected override void OnEnable(){
        base.OnEnable();

        StartCoroutine("IETime");
    }

    /// <summary>
    /// Started by name on each enable; the loop ends once the object is inactive in the hierarchy.
    /// </summary>
    System.Collections.IEnumerator IETime() {
        while( gameObject.activeInHierarchy ) {
            RemainTime();

            yield return YieldCache.WaitForSeconds(1);
        }
    }

    public override void RewardResPacket(IQuestRewardRes res) {

        // Only responses for quest 605 touch the flag: a COMPLETE status sets it to 1, any other
        // status sets it to 0.
        if ((int)res.wQuestNo == 605) {
            _quest.bClearDailyQuestRewardYN = (res.bStatus == (int)Quest.E_Reward_Status.COMPLETE) ? (byte)1 : (byte)0;
        }
    }

    public override void CreateScrollItem() {

        string		label		= string.Empty;
        int 		nClearCnt	= 0;
        int			nListIdx	= 0;

        for( int i = 0; i < _quest.rQuest.Length; ++i ) {
            ushort _wQuestNo = _quest.rQuest[i].wQuestNo;
            // Skips non-daily quests, so nListIdx counts only the daily ones. _item needs at least
            // that many slots.
            if( ClassSingleton<ObserverDailyQuest>.Instance.GetQuesType(_wQuestNo) != Quest.E_Quest_Type.Daily ) {
                continue;
            }

            DailyQuestItem data		= default(DailyQuestItem);
            if( _item[nListIdx] == null ) {
                data				= _item[nListIdx] = NGUITools.AddChild(_objParent, _refItem).GetComponent<DailyQuestItem>();
            }
            else {
                data				= _item[nListIdx];
            }

            label					= GetLabelString(nListIdx);
            data.name				= _wQuestNo.ToString();
            data.SetData(label, ref _quest.rQuest[i], (_quest.bClearDailyQuestRewardYN == 0));

            // Any status other than NotComplete counts as cleared, including a claimed reward.
            if( _quest.rQuest[i].bStatus != Quest.E_Quest_Status.NotComplete ) {
                ++nClearCnt;
            }

            ++nListIdx;
        }

        FinalQuest(nClearCnt);
    }

    private void FinalQuest(int __iQuestCompleteCnt) {
        const int	NEED_CLEAR_COUNT_FOR_FINAL_REWRD	= 4;
        MS_Quest		quest			= new MS_Quest();
        quest.wQuestNo					= 605;																				//최종 보상 번호
        // Builds the final item locally: progress is 1 once at least 4 daily quests are cleared,
        // otherwise 0. With 3 cleared it is NotComplete; with 4 it is HaveClear, or RewardComplete
        // once the flag is 1.
        quest.n64ProgressCount			= (long)((NEED_CLEAR_COUNT_FOR_FINAL_REWRD <= __iQuestCompleteCnt) ? 1 : 0);			//일부러 n64ProgressCount's nomenclature override

        if( NEED_CLEAR_COUNT_FOR_FINAL_REWRD > __iQuestCompleteCnt ) {
            quest.bStatus				= Quest.E_Quest_Status.NotComplete;
        }
        else {
            if (_quest.bClearDailyQuestRewardYN == 1 ) {
                quest.bStatus			= Quest.E_Quest_Status.RewardComplete;
            }
            else {
                quest.bStatus			= Quest.E_Quest_Status.HaveClear;
            }
        }

        // GetLabelString adds 1, so index 4 reads STRING_QUEST_DAILY5.
        string label					= GetLabelString(NEED_CLEAR_COUNT_FOR_FINAL_REWRD);
        _finalItem.name					= 605.ToString();
        _finalItem.SetData(label, ref quest, (_quest.bClearDailyQuestRewardYN == 0) );

    }

    public override void CheckQuestAlert() {
        bool bShow = ClassSingleton<ObserverDailyQuest>.Instance.IsCompleteMonthly();
        _sprAlert.gameObject.SetActive(bShow);
    }

    public override string GetLabelString(int __idx) {
        return StringPack.GetString(string.Format("STRING_QUEST_DAILY{0}", __idx + 1));
    }

    public override void ResetItemPos() {
        Vector3	vecTargetPos	= new Vector3(-460.0f, 92.0f, 0.0f);
        Vector3	vecTargetPos2	= new Vector3(-285.0f, -175.0f, 0.0f);
        float	margin			= 355.0f;

        // Two columns of two items. Even slots go on the top row at x -460 and -105, odd slots on
        // the bottom row at x -285 and 70.
        int		cnt				= 2;
        for( int i = 0; i < cnt; ++i ) {
            try {
                Vector3 item	= new Vector3(vecTargetPos.x + (i * margin), vecTargetPos.y, vecTargetPos.z);
                Vector3 item2	= new Vector3(vecTargetPos2.x + (i * margin), vecTargetPos2.y, vecTargetPos2.z);

                _item[i*2].transform.localPosition		= item;
                _item[i*2+1].transform.localPosition	= item2;
            }
            catch {
                Debug.Log("DailyQuest_VDaily::ResetItemPos Error _item null index:" + i);
            }
        }
    }

    void RemainTime() {
        DateTime nowTimeUtc0			= DateTime.UtcNow;
        // Same target as the popup, 19:00 UTC on the next day, but it also shows seconds.
        DateTime timeSet19KSTtoUtc		= new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 19, 0, 0);

        timeSet19KSTtoUtc				= timeSet19KSTtoUtc.AddDays(1);

        TimeSpan rLeft					= timeSet19KSTtoUtc.Subtract(nowTimeUtc0);

        _lblRemainTime.text				= string.Format(StringPack.GetString("STRING_QUEST_LEFTTIME1"), rLeft.Hours, rLeft.Minutes, rLeft.Seconds);
    }
}
