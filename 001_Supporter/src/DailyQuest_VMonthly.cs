/*
 * Monthly tab of the quest view. It lists the monthly quests in fixed slots, adds a final item for
 * quest 711 that completes after ten clears, and shows the days left until 19:00 UTC on the first
 * of next month. The first placement after each enable also slides the scroll list into view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DailyQuest_VMonthly : DailyQuest_VBase {
    public UIScrollView				_scrList;
    /// <summary>
    /// Set before base.OnEnable, because that call's list refresh reaches ResetItemPos; only that
    /// first placement plays the scroll animation.
    /// </summary>
    private bool					_isFirstEnable;

    protected override void OnEnable(){
        _isFirstEnable = true;
        base.OnEnable();

        StartCoroutine("IETime");
    }

    System.Collections.IEnumerator IETime() {
        while( gameObject.activeInHierarchy ) {
            RemainTime();

            // The countdown shows whole days, so it refreshes once a minute rather than every
            // second.
            yield return YieldCache.WaitForSeconds(60);
        }
    }

    public override void RewardResPacket(IQuestRewardRes res) {

        // Only responses for quest 711 change the monthly flag: a COMPLETE status gives 1, any
        // other status gives 0.
        if( (int)res.wQuestNo == 711 ) {
            _quest.bClearMonthlyQuestRewardYN = (res.bStatus == (int)Quest.E_Reward_Status.COMPLETE) ? (byte)1 : (byte)0;
        }
    }

    public override void CreateScrollItem() {
        string		label				= string.Empty;
        int 		nClearCnt			= 0;
        int			nListIdx			= 0;
        for( int i = 0; i < _quest.rQuest.Length; ++i ) {
            ushort _wQuestNo			= _quest.rQuest[i].wQuestNo;
            // Keeps only monthly quests, so slot indexes follow monthly order and _item needs that
            // many slots.
            if( ClassSingleton<ObserverDailyQuest>.Instance.GetQuesType(_wQuestNo) != Quest.E_Quest_Type.Monthy ) {
                continue;
            }

            DailyQuestItem data		= default(DailyQuestItem);
            if( _item[nListIdx] == null ) {
				data		        = (_item[nListIdx] = NGUITools.AddChild(_objParent, _refItem).GetComponent<DailyQuestItem>());
            }
            else {
                data				= _item[nListIdx];
            }
            
            label					= GetLabelString(nListIdx);
            data.name				= _wQuestNo.ToString();
            data.SetData(label, ref _quest.rQuest[i], (_quest.bClearMonthlyQuestRewardYN == 0));

            if( _quest.rQuest[i].bStatus != Quest.E_Quest_Status.NotComplete ) {
                ++nClearCnt;
            }

            ++nListIdx;
        }

        FinalQuest(nClearCnt);
    }

    private void FinalQuest(int __iQuestCompleteCnt) {
        // Ten cleared monthly quests are needed: with 9 the item is NotComplete with progress 0;
        // with 10 it is HaveClear, or RewardComplete once the flag is 1.
        const int	NEED_CLEAR_COUNT_FOR_FINAL_REWRD	= 10;
        MS_Quest		quest			= new MS_Quest();
        quest.wQuestNo					= 711;																				//최종 보상 번호
        quest.n64ProgressCount			= (long)((NEED_CLEAR_COUNT_FOR_FINAL_REWRD <= __iQuestCompleteCnt) ? 1 : 0);			//일부러 n64ProgressCount's nomenclature override

        if( NEED_CLEAR_COUNT_FOR_FINAL_REWRD > __iQuestCompleteCnt ) {
            quest.bStatus				= Quest.E_Quest_Status.NotComplete;
        }
        else {
            if( _quest.bClearMonthlyQuestRewardYN == 1 ) {
                quest.bStatus			= Quest.E_Quest_Status.RewardComplete;
            }
            else {
                quest.bStatus			= Quest.E_Quest_Status.HaveClear;
            }
        }

        // Index 10 plus 1 reads STRING_QUEST_MONTHLY11.
        string label					= GetLabelString(NEED_CLEAR_COUNT_FOR_FINAL_REWRD);
        _finalItem.name					= 711.ToString();
        _finalItem.SetData(label, ref quest, (_quest.bClearMonthlyQuestRewardYN == 0) );
    }

    public override void CheckQuestAlert() {
        bool bShow = ClassSingleton<ObserverDailyQuest>.Instance.IsCompleteDaily();
        _sprAlert.gameObject.SetActive(bShow);
    }

    public override string GetLabelString(int __idx) {
        return StringPack.GetString(string.Format("STRING_QUEST_MONTHLY{0}", __idx + 1));
    }

    public override void ResetItemPos() {
        Vector3	vecTargetPos	= new Vector3(-1070.0f, 92.0f, 0.0f);
        Vector3	vecTargetPos2	= new Vector3(-905.0f, -175.0f, 0.0f);
        float	margin			= 355.0f;
        // Five columns, 355 apart. The top row (even slots) runs from x -1070 to 350, and the
        // bottom row (odd slots) from -905 to 515.
        int		cnt				= 5;
        for( int i = 0; i < cnt; ++i ) {
            try {
                Vector3 item	= new Vector3(vecTargetPos.x + (i * margin), vecTargetPos.y, vecTargetPos.z);
                Vector3 item2	= new Vector3(vecTargetPos2.x + (i * margin), vecTargetPos2.y, vecTargetPos2.z);

                _item[i*2].transform.localPosition		= item;
                _item[i*2+1].transform.localPosition	= item2;
            }
            catch {
                Debug.Log("DailyQuest_VMonthly::ResetItemPos Error _item null index:" + i);
            }
        }

        // Cleared after the first placement, so later refreshes while enabled do not replay the
        // scroll slide.
        if( _isFirstEnable) {
            MonthlyScrollAnimation();
        }
        _isFirstEnable = false;
    }

    private void AniMoveitem(GameObject __objTarget, Vector3 __vecTargetPos ) {
        iTween.Stop(_scrList.gameObject);
        // Starts the target 2600 units left of its place and eases it back over 1 s, after
        // stopping any tween on the scroll list.
        __objTarget.transform.localPosition = new Vector3(__vecTargetPos.x - 2600.0f, __vecTargetPos.y);        
        iTween.MoveTo( __objTarget , iTween.Hash("x", __vecTargetPos.x, "time", 1.0f,  "isLocal", true, "easeType",iTween.EaseType.easeOutSine) );
    }

    private void MonthlyScrollAnimation() {
        iTween.Stop(_scrList.gameObject);
        // Stops any running tween first, then eases the horizontal drag amount from 1 to 0 over 1
        // s.
        iTween.ValueTo( _scrList.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 1.0f, "easeType", iTween.EaseType.easeOutSine
            , "onupdate", (System.Action<System.Object>)((newVal) => {
                _scrList.SetDragAmount( (float)newVal, 0, false);
            } ) ) );
    }

    void RemainTime() {
        DateTime nowTimeUtc0			= DateTime.UtcNow;
        // Uses the 1st of the current month plus one month, so a December date rolls into January
        // of the next year.
        DateTime timeSet19KSTtoUtc		= new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1, 19, 0, 0);	// 1일 19
        timeSet19KSTtoUtc				= timeSet19KSTtoUtc.AddMonths(1);
        
        TimeSpan rLeft					= timeSet19KSTtoUtc.Subtract(nowTimeUtc0);

        // Only Days is shown. On the 15th at 12:00 UTC of a 30-day month, the span is 16 days 7 h,
        // which shows as 16.
        _lblRemainTime.text				= string.Format(StringPack.GetString("STRING_QUEST_LEFTTIME2"), rLeft.Days);
    }
}
