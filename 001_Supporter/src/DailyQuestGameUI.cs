/*
 * Queues daily-quest completion alarms and plays them one at a time in the game screen. It
 * subscribes to the quest observer while enabled, and UpdateRes events pass the notice option and
 * progress check before being queued. IEDoAnimating takes quests from the front of the list, fills
 * the alarm view and keeps it up for up to three seconds. The alarm ends early on close, and it
 * stays up one more second if the reward was claimed; then the view hides before the next quest.
 * OnEnable copies the editor-set tween values off the reward label and destroys those tweens.
 * OnClickQuestClear replays them and sends the reward request.
 */
using syviTia;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DailyQuestGameUI : MonoBehaviour
{
    [System.Serializable]
    public class QuestClearAlarmView
    {
        /// <summary>
        /// Quest number of the alarm currently shown; OnClickQuestClear sends the reward request
        /// for this quest.
        /// </summary>
        public ushort wQuestNo { get; set; }
        public UILabel lblComplete;
        public UILabel lblGameKind;
        public UILabel lblBody;
        public UILabel lblRewardValue;
        public UISprite sprRewardChip;
        public float ALPHA_from { get; set; }
        public float ALPHA_to { get; set; }
        public float ALPHA_duration { get; set; }
        public Vector3 POSITION_from { get; set; }
        public Vector3 POSITION_to { get; set; }
        public float POSITION_duration { get; set; }
        /// <summary>
        /// Local position of the reward label before any tween, restored for each new alarm.
        /// </summary>
        public Vector3 vec3RewardValueOrigin;
    }
    private const string ANIKEY_BTN_SHOW = "DailyQuestGameUI_BtnShow";
    private const string ANIKEY_BTN_HIDE = "DailyQuestGameUI_BtnHide";
    private const string ANIKEY_ALARM_SHOW = "DailyQuestGameUI_AlarmShow";
    private const string ANIKEY_ALARM_HIDE = "DailyQuestGameUI_AlarmHide";
    private const float _fAlarmShowTime_Target = 3f;

    [SerializeField]
    private GameObject goDailyQuestCompleteAlarm;
    [SerializeField]
    private Animation anim;
    /// <summary>
    /// Set by a close or a reward click to end the current alarm's wait before the three-second
    /// limit.
    /// </summary>
    private bool _isCloseCurrentAlarm = false;
    private bool _isClickRewardChip = false;
    /// <summary>
    /// Guards against starting a second IEDoAnimating while one is already working through the
    /// queue.
    /// </summary>
    private bool _isAnimating = false;

    [SerializeField]
    private QuestClearAlarmView viewQuestClearAlarm;

    private readonly WaitForSeconds wfsWaitFrameTime = new WaitForSeconds(0.1f);
    private readonly WaitForSeconds wfsWaitButtonAnimateTime = new WaitForSeconds(0.25f); // anim 시간
    private readonly WaitForSeconds wfsWaitRewardEffect = new WaitForSeconds(1f); // 보상 이펙트 흐르는 시간
    private readonly string STOPWATCH_KEY = typeof(DailyQuestGameUI).Name;
    /// <summary>
    /// FIFO queue of completed quests waiting to be shown; duplicates are rejected via Contains.
    /// </summary>
    private List<MS_Quest> listQuestJob = new List<MS_Quest>();

    private void Awake()
    {
        // When quests are locked the whole object is deactivated here, so it never subscribes to
        // quest events.
        if (ClassSingleton<ObserverDailyQuest>.Instance.isQuestLock)
        {
            gameObject.SetActive(false);
            return;
        }        
    }

    private void OnEnable()
    {
        goDailyQuestCompleteAlarm.SetActive(false); // 처음엔 가려둬야 함

        // Tween settings are copied and the tween components destroyed, so the reward effect plays
        // only when OnClickQuestClear rebuilds it.
        var component = viewQuestClearAlarm.lblRewardValue.GetComponent<TweenAlpha>();
        if(null != component)
        {
            viewQuestClearAlarm.ALPHA_from = component.from;
            viewQuestClearAlarm.ALPHA_to = component.to;
            viewQuestClearAlarm.ALPHA_duration = component.duration;

            Destroy(component);
        }

        var component2 = viewQuestClearAlarm.lblRewardValue.GetComponent<TweenPosition>();
        if (null != component2)
        {
            viewQuestClearAlarm.POSITION_from = component2.from;
            viewQuestClearAlarm.POSITION_to = component2.to;
            viewQuestClearAlarm.POSITION_duration = component2.duration;

            Destroy(component2);
        }
        viewQuestClearAlarm.vec3RewardValueOrigin = viewQuestClearAlarm.lblRewardValue.transform.localPosition;
        ClassSingleton<ObserverDailyQuest>.Instance.Attach(DailyQuestUIRefresh);
        // Resumes alarms that were queued before the object was disabled.
        if (listQuestJob.Count > 0)
            StartCoroutine(IEDoAnimating());
    }

    private void OnDisable()
    {
        ClassSingleton<ObserverDailyQuest>.Instance.Detach(DailyQuestUIRefresh);
        // Cleared so that the next enable or the next queued quest can start a fresh coroutine.
        _isAnimating = false;
    }

    private void OnUpdateRes(MS_Quest __quest)
    {
        if (false == GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_QUEST_NOTICE)) return;
        var questData = ClassSingleton<ObserverDailyQuest>.Instance.tableAdapter.GetQuestData(ref __quest.wQuestNo);
        // Skips quests whose progress is zero or above the table maximum in lParam2; only progress
        // from 1 up to lParam2 raises an alarm.
        if(questData.lParam2 < __quest.n64ProgressCount || __quest.n64ProgressCount == 0)
        {
            Debug.LogWarning("Quest Progress Max:" + questData.lParam2 + " CurrnetCnt:" + __quest.n64ProgressCount);
            return;
        }
        QuestClearAlarm(__quest);
    }

    public void DailyQuestUIRefresh(Quest.E_Event __event, object __param)
    {
        switch (__event)
        {
            case Quest.E_Event.UpdateRes: OnUpdateRes((MS_Quest)__param); break;
            default: break;
        }
    }

    private void QuestClearAlarm(MS_Quest __msQuest)
    {
        Debug.Log("[Caltenix.Debug]QuestClearAlarm");
        if (true == listQuestJob.Contains(__msQuest))
        {
            Debug.LogWarning("already exist quest wQuestNo:" + __msQuest.wQuestNo);
            return;
        }
        listQuestJob.Add(__msQuest);
        if (false == _isAnimating)
            StartCoroutine(IEDoAnimating());
    }

    /// <summary>
    /// Fills the alarm for one quest: a reward type of 0 shows a chip amount, any other type shows
    /// gold. The body string array gives the game kind at index 0 and the text at index 1.
    /// </summary>
    private void AlarmSetData(MS_Quest __msQuest)
    {
        var questInfo = DailyQuestInfoBase.GetNewInstance(__msQuest);
        viewQuestClearAlarm.sprRewardChip.spriteName = questInfo.GetGameKindImageFileName();
        var rewardType = questInfo.GetRewardType();
        var chip = questInfo.GetRewardChip();
        if (rewardType == 0)
            viewQuestClearAlarm.lblRewardValue.text = string.Format(StringPack.GetString("STRING_REWARD_PUSH_CHIP"), GameManager.Instance.ToStringMoney(chip));
        else
            viewQuestClearAlarm.lblRewardValue.text = string.Format(StringPack.GetString("STRING_INGAME_QUEST_GOLD"), GameManager.Instance.ToStringMoney(chip, Define.eMoneyType.MONEY_GOLD));

        var questGameKindBodyString = questInfo.GetQuestBodyString();
        viewQuestClearAlarm.lblGameKind.text = questGameKindBodyString[0];
        viewQuestClearAlarm.lblComplete.text = questInfo.GetQuestStatus();
        viewQuestClearAlarm.lblBody.text = questGameKindBodyString[1];
        viewQuestClearAlarm.wQuestNo = __msQuest.wQuestNo;

        // Restores full alpha and the original position, which the previous alarm's reward tween
        // may have changed.
        var oldColor = viewQuestClearAlarm.lblRewardValue.color;
        oldColor.a = 1f;
        viewQuestClearAlarm.lblRewardValue.color = oldColor;
        viewQuestClearAlarm.lblRewardValue.transform.localPosition = viewQuestClearAlarm.vec3RewardValueOrigin;
    }

    private IEnumerator IEDoAnimating()
    {
        _isAnimating = true;
        // Short wait before the first alarm.
        yield return wfsWaitButtonAnimateTime;
        while (listQuestJob.Count > 0)
        {
            var questAlarmData = listQuestJob[0];
            listQuestJob.RemoveAt(0);
            AlarmSetData(questAlarmData);
            _isCloseCurrentAlarm = false;
            _isClickRewardChip = false;
            anim.Play(ANIKEY_ALARM_SHOW);
            syviTia.Singleton<StopWatchManager>.Instance().StartNew(STOPWATCH_KEY);
            // The loop runs while the reward is claimed, or while the alarm is open and under
            // three seconds old; a claim waits one second for the reward effect and then leaves.
            while (_isClickRewardChip || (false == _isCloseCurrentAlarm && syviTia.Singleton<StopWatchManager>.Instance().GetTotalPlayedTimeSeconds(STOPWATCH_KEY) < _fAlarmShowTime_Target))
            {
                if (_isClickRewardChip)
                {
                    yield return wfsWaitRewardEffect;
                    break;
                }
                yield return wfsWaitFrameTime;
            }

            anim.Play(ANIKEY_ALARM_HIDE);
            // Polls until the alarm object is inactive, so the next quest's data is not written
            // into a view that is still showing.
            while (true == goDailyQuestCompleteAlarm.activeSelf)
                yield return wfsWaitFrameTime;
        }
        _isAnimating = false;
        yield break;
    }

    public void DoAlarmViewClose()
    {
        this._isCloseCurrentAlarm = true;
    }

    /// <summary>
    /// Plays the reward tweens, requests the reward for the shown quest and sets both flags, so
    /// IEDoAnimating waits for the effect and then hides the alarm.
    /// </summary>
    public void OnClickQuestClear()
    {
        if (ClassSingleton<ObserverDailyQuest>.Instance.isQuestLock)
            return;

        AssignManager.Instance.SetTweenAnpha(viewQuestClearAlarm.lblRewardValue.gameObject, viewQuestClearAlarm.ALPHA_from, viewQuestClearAlarm.ALPHA_to, viewQuestClearAlarm.ALPHA_duration);
        AssignManager.Instance.SetTweenPosition(viewQuestClearAlarm.lblRewardValue.gameObject, viewQuestClearAlarm.POSITION_from, viewQuestClearAlarm.POSITION_to, viewQuestClearAlarm.POSITION_duration);
        ClassSingleton<ObserverDailyQuest>.Instance.QuestRewardReq(viewQuestClearAlarm.wQuestNo);
        this._isClickRewardChip = true;
        DoAlarmViewClose();
    }
}
