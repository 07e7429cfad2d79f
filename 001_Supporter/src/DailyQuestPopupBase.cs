/*
 * Drives a daily-quest popup that has three states: the clear count is not five, all five are
 * cleared with the bonus unclaimed, or the bonus is claimed. On enable it subscribes to the quest
 * observer and redraws from the quest list that DataHelper holds, and every observer event repeats
 * that redraw. SetQuestBody picks the state, and each state method picks one of two scroll/grid
 * pairs through SetScroll. SetScroll either rebuilds the items at once, or slides the old items
 * out and lets the last tween's completion call CreateScrollItems. The _quest, _gridCurrent and
 * _scrollCurrent fields carry that choice from SetScroll to CreateScrollItems, which clears them
 * once the items are built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Subclasses supply GetAniatingPosX and may extend each state method; the state methods test for
/// DailyQuestPopupGame or DailyQuestPopupLobby to choose the list layout.
/// </summary>
public abstract class DailyQuestPopupBase : PopupBase, IPopupOption_CloseOnCurtainClick
{
    //  - 일일퀘스트가 5까지 가능
    protected const int					QUEST_CLEAR_MAXIMUM_COUNT = 5; /* 하루 달성 최대치*/

    /// <summary>
    /// Start fills each element of both arrays with the cost icon and cost text, so no element may
    /// be null.
    /// </summary>
    [SerializeField] UISprite[]			_arrSprRefreshCostType;
    [SerializeField] UILabel[]			_arrLblRefreshCost;
    [SerializeField] protected UILabel	lblClearQuestCount;
    [SerializeField] protected UISprite	_sprClearQuestGuage;
    [SerializeField] protected DailyQuestReloadQuestionPopup _nestedPopupReloadQuestion;

    [SerializeField] protected GameObject		_goGroupEveryQuestClear		= null;
	[SerializeField] protected UIButton			_btnEveryQuestClearReward	= null;
    [SerializeField] protected UILabel[]		_arrLblEveryQuestClearRewardChipValue;

    [SerializeField] protected GameObject				_goBottomReloadGroup				= null;
    /// <summary>
    /// There are two scroll/grid pairs: one leaves room for the reload tab and the other uses the
    /// full height; SetScroll activates one pair and hides the other.
    /// </summary>
    [SerializeField] protected UIScrollView				_scrDailyQuest_UpToReloadTab		= null;
    [SerializeField] protected UIGrid					_gridDailyQuestItem_UpToReloadTab	= null;
    [SerializeField] protected UIScrollView				_scrDailyQuest_UpToFullSize			= null;
    [SerializeField] protected UIGrid					_gridDailyQuestItem_UpToFullSize	= null;
    [SerializeField] protected DailyQuestItemBase		_refDailyQuestItem;
    [Header("* create on game playing")]
    [SerializeField] protected List<DailyQuestItemBase>	_listDailyQuestItem;

    [SerializeField] protected UILabel					_lblRemainingTimeValue				= null;

    [SerializeField] protected GameObject[]				_arrGoEveryQuestClearEffect;
    [SerializeField] protected GameObject				_goCompleteLabel					= null;
    [SerializeField] protected GameObject				_goEveryClearChipRewardValueLabel	= null;

    /// <summary>
    /// Set to true only after the all-cleared state is drawn, and passed to SetScroll as its
    /// skip-animation flag, so only the first all-cleared redraw can animate.
    /// </summary>
    protected bool				_isDailyQuestClearedAtAll;

    #region QUEST_REFRESH_COST -> QUEST_REFRESH_COST로 대체
    /// <summary>
    /// Read from the table adapter on each access, but the cost labels format it only once, in
    /// Start.
    /// </summary>
    public long QUEST_REFRESH_COST => ClassSingleton<ObserverDailyQuest>.Instance.tableAdapter.getCostCount;
    #endregion

    protected UIGrid						_gridCurrent;
    UIScrollView							_scrollCurrent;
    /// <summary>
    /// Set by SetScroll and used by CreateScrollItems, which resets it to null once the items
    /// exist.
    /// </summary>
    IQuestListInfo							_quest;
    bool									_isPlayCreateWaveEffect;

    protected override void Start(){
	    base.Start();

        // A CHIP cost type gets one icon; any other cost type gets the other.
        if ( ClassSingleton<ObserverDailyQuest>.Instance.tableAdapter.getCostType == DailyQuestTable.E_RefreshCostType.CHIP )
        {
            for ( int i = 0; i < _arrSprRefreshCostType.Length; i++ ) {
                _arrSprRefreshCostType[i].spriteName = "Dailybonus_icon_003";
            }
        }
        else
        {
            for ( int i = 0; i < _arrSprRefreshCostType.Length; i++ ) {
                _arrSprRefreshCostType[i].spriteName = "Dailybonus_icon_001";
            }
        }
        for ( int i = 0; i < _arrLblRefreshCost.Length; i++ ) {
            // Formats the cost as default money, then strips spaces and "$" so only the amount
            // sits beside the icon.
            _arrLblRefreshCost[i].text = GameManager.Instance.ToStringMoney(QUEST_REFRESH_COST, Define.eMoneyType.MONEY_DEFAULT).Replace(" ", "").Replace("$", "" );
        }
        

        //원래 1회성이니까...
        _isDailyQuestClearedAtAll		= false;

        {
            // Shows the bonus for clearing every quest: the lReward of that quest's table entry.
            // When the lookup returns null, it logs and leaves the labels unchanged.
            ushort clearQuest = ClassSingleton<ObserverDailyQuest>.Instance.dwQuestNoEveryClear;

            if( ClassSingleton<ObserverDailyQuest>.Instance.tableAdapter.GetQuestData(ref clearQuest) == null ) {
                Debug.LogError("clear QuestData is null. Clear wQuestNo:" + ClassSingleton<ObserverDailyQuest>.Instance.dwQuestNoEveryClear);
            }
            else {
                long rewardChips = ClassSingleton<ObserverDailyQuest>.Instance.tableAdapter.GetQuestData(ref clearQuest).lReward;


                for(int i=0; i<_arrLblEveryQuestClearRewardChipValue.Length; i++) {
                    _arrLblEveryQuestClearRewardChipValue[i].text = GameManager.Instance.ToStringMoney(rewardChips);
                }
            }
        }
    }

    /// <summary>
    /// Runs every frame, so the countdown label tracks the clock continuously.
    /// </summary>
    void Update() {
        SetRemainingTime();
    }

    protected override void OnEnable(){
        base.OnEnable();
        // Each enable starts with an empty item list; OnDisable clears the items and empties it
        // again.
        _listDailyQuestItem = new List<DailyQuestItemBase>();
        // The popup shows the quest list the lobby keeps, and again on each list or reward answer.
        ClassSingleton<ObserverDailyQuest>.Instance.Attach(OnQuestEvent);
        DailyQuestUIRefresh(DataHelper.Instance().Find<IQuestListInfo>());
    }
    void OnQuestEvent(Quest.E_Event __event, object __tParam) {
        DailyQuestUIRefresh(DataHelper.Instance().Find<IQuestListInfo>());
    }
    protected override void OnDisable(){
        base.OnDisable();
        ClassSingleton<ObserverDailyQuest>.Instance.Detach(OnQuestEvent);
        // Each item's Clear runs before the list is emptied, while the references still exist.
        if( _listDailyQuestItem != null) { 
            for(int i=0; i < _listDailyQuestItem.Count; ++i) { 
                _listDailyQuestItem[i].Clear();
            }
        }
        _listDailyQuestItem.Clear();
    }

    /// <summary>
    /// When the info or its rQuest is null, it logs and leaves the current UI as it is.
    /// </summary>
    public void DailyQuestUIRefresh( IQuestListInfo __param ) {
        if( __param == null) {
            Debug.LogError("quest is null.");
            return;
        }
        else if( __param.rQuest == null) {
            Debug.LogError("rQuest is null.");
            return;
        }

        SetQuestBody(ref __param);
    }

    protected void SetRemainingTime() {
        DateTime nowTimeUtc0 = DateTime.UtcNow;
        // The target is 19:00 by the UTC clock on the next calendar day. At 20:00 UTC, for
        // example, the span is 23 h 0 min and the label shows "23:00".
        DateTime timeSet19KSTtoUtc = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 19, 0, 0);
        timeSet19KSTtoUtc = timeSet19KSTtoUtc.AddDays(1);

        TimeSpan rLeft = timeSet19KSTtoUtc.Subtract(nowTimeUtc0);

        // Only the Hours and Minutes of the span are formatted, each padded to two digits.
        _lblRemainingTimeValue.text = (StringPack.GetString("STRING_DAILY_QUESTS_REMAINING_TIME0") + string.Format(StringPack.GetString("STRING_DAILY_QUESTS_REMAINING_TIME1"), rLeft.Hours.ToString("00") + ":" + rLeft.Minutes.ToString("00")));
    }

    protected virtual void SetQuestGuage( int __iClearQuestCount) {
        // The label shows the raw count, so 7 reads "7 / 5". The fill uses the clamped count: 3
        // gives 0.6 and 7 gives 1.0.
        lblClearQuestCount.text = string.Format("{0} / {1}", __iClearQuestCount, QUEST_CLEAR_MAXIMUM_COUNT);

		__iClearQuestCount = Mathf.Clamp(__iClearQuestCount, 0, QUEST_CLEAR_MAXIMUM_COUNT);

		float	fQuantity	= (float)(__iClearQuestCount) / (float)(QUEST_CLEAR_MAXIMUM_COUNT);
		_sprClearQuestGuage.fillAmount	= fQuantity;
    }

    protected void SetQuestBody( ref IQuestListInfo __quest)
    {
        // Closes the reload question before redrawing, so it does not stay open over a changed
        // list.
        if( _nestedPopupReloadQuestion.isActiveAndEnabled ) {
            _nestedPopupReloadQuestion.ClosePopup();
        }

        // bClearDailyQuestRewardYN is 0 while the bonus is unclaimed; any other value means it has
        // been received.
        if ( __quest.GetClearQuestCout() != DailyQuestPopupBase.QUEST_CLEAR_MAXIMUM_COUNT ) 
        {
            _goGroupEveryQuestClear.SetActive(false);
            SetQuestBody_EveryQuestNeedClear(ref __quest);
        }
        else
        {
            _goGroupEveryQuestClear.SetActive(true);

            if ( __quest.bClearDailyQuestRewardYN == 0 ){
                SetQuestBody_EveryQuestCleared(ref __quest);
            }
            else{
                SetQuestBody_EveryQuestClearRewardReceived(ref __quest);
            }

            // Set after the state method has run, so SetScroll sees false on the first all-cleared
            // redraw and true on later ones.
            _isDailyQuestClearedAtAll = true;
        }

    }

    //Step01, 하루 퀘스트 전부 클리어 하지 못함
    protected virtual void SetQuestBody_EveryQuestNeedClear( ref IQuestListInfo __quest ) {
        // With quests still open: effects are hidden, curtains are off, the reload tab and list
        // stay in place, and the bonus amount is shown.
        for(int i=0; i < _arrGoEveryQuestClearEffect.Length; i++) {
            _arrGoEveryQuestClearEffect[i].SetActive(false);
        }
        SetScrollItemCurtainActive(false);
        SetScroll(ref __quest, true, _isDailyQuestClearedAtAll);
        _goBottomReloadGroup.SetActive(true);
        _goCompleteLabel.SetActive(false);
        _goEveryClearChipRewardValueLabel.SetActive(true);
    }

    //Step02, 하루 퀘스트 전부 클리어 했으나. 보너스 칩 수령 전
    protected virtual void SetQuestBody_EveryQuestCleared( ref IQuestListInfo __quest ) {
        for(int i=0; i < _arrGoEveryQuestClearEffect.Length; i++) {
            _arrGoEveryQuestClearEffect[i].SetActive(true);
        }
        _btnEveryQuestClearReward.gameObject.SetActive(true);

        // In-game, the reload group is hidden and the full-size list is used; the lobby keeps the
        // reload tab. Only these two types call SetScroll here.
        if( this is DailyQuestPopupGame ) {
            _goBottomReloadGroup.SetActive(false);
            SetScroll(ref __quest, false, _isDailyQuestClearedAtAll);
        }
        else if( this is DailyQuestPopupLobby) {
            _goBottomReloadGroup.SetActive(true);
            SetScroll(ref __quest, true, _isDailyQuestClearedAtAll);
        }
        
        SetScrollItemCurtainActive(false);
        if ( _nestedPopupReloadQuestion.isActiveAndEnabled ) {
            _nestedPopupReloadQuestion.ClosePopup();
        }
        _goCompleteLabel.SetActive(false);
        _goEveryClearChipRewardValueLabel.SetActive(true);
    }

    //Step03, 하루 퀘스트 전부 클리어 했고 보너스 칩 수령 완료
    protected virtual void SetQuestBody_EveryQuestClearRewardReceived( ref IQuestListInfo __quest ) {
        for(int i=0; i < _arrGoEveryQuestClearEffect.Length; i++) {
            _arrGoEveryQuestClearEffect[i].SetActive(false);
        }
        _btnEveryQuestClearReward.gameObject.SetActive(false);

        if( this is DailyQuestPopupGame ) {
            _goBottomReloadGroup.SetActive(false);
            SetScroll(ref __quest, false, _isDailyQuestClearedAtAll);
        }
        else if( this is DailyQuestPopupLobby) {
            _goBottomReloadGroup.SetActive(true);
            SetScroll(ref __quest, true, _isDailyQuestClearedAtAll);
        }
        
        // Once the bonus is received, each listed item is covered by its curtain and the Complete
        // label replaces the bonus amount.
        SetScrollItemCurtainActive(true);
        if ( _nestedPopupReloadQuestion.isActiveAndEnabled ) {
            _nestedPopupReloadQuestion.ClosePopup();
        }
        _goCompleteLabel.SetActive(true);
        _goEveryClearChipRewardValueLabel.SetActive(false);
    }

    protected abstract float GetAniatingPosX();
    /// <summary>
    /// Places each new item at +X, then slides it to x 0 over j * 0.25 s. With five items the times
    /// are 0, 0.25, 0.5, 0.75 and 1.0 s, so the first item lands at once.
    /// </summary>
    protected void DoQuestItemWaveEffect() {
        for(int j=0; j < _listDailyQuestItem.Count; ++j) { 
            _listDailyQuestItem[j].gameObject.transform.localPosition = new Vector3( GetAniatingPosX(), _listDailyQuestItem[j].gameObject.transform.localPosition.y, _listDailyQuestItem[j].gameObject.transform.localPosition.z);
            iTween.MoveTo( _listDailyQuestItem[j].gameObject, iTween.Hash("x",0, "time", j *0.25f, "easeType", iTween.EaseType.easeInOutCirc, "isLocal", true, "Space", Space.Self ) );
        }
    }
    /// <summary>
    /// Touches only the items currently in _listDailyQuestItem.
    /// </summary>
    protected void SetScrollItemCurtainActive( bool __isActive ) {
        for(int j=0; j < _listDailyQuestItem.Count; ++j) { 
            _listDailyQuestItem[j].SetCurtainVisible(__isActive);
        }
    }
    /// <summary>
    /// Stores the quest info and shows the chosen scroll/grid pair. It then builds the items at
    /// once, or first slides the existing ones off to -X.
    /// </summary>
    protected virtual void SetScroll( ref IQuestListInfo __quest , bool __isVisibleReloadTab, bool __isSkipItemAnimation) {
        _quest				= __quest;
        
        if( __isVisibleReloadTab ) {
            _scrollCurrent	= _scrDailyQuest_UpToReloadTab;
            _scrDailyQuest_UpToFullSize.gameObject.SetActive(false);
            _gridCurrent	= _gridDailyQuestItem_UpToReloadTab;
            _gridDailyQuestItem_UpToFullSize.gameObject.SetActive(false);
        }
        else {
            _scrollCurrent	= _scrDailyQuest_UpToFullSize;
            _scrDailyQuest_UpToReloadTab.gameObject.SetActive(false);
            _gridCurrent	= _gridDailyQuestItem_UpToFullSize;
            _gridDailyQuestItem_UpToReloadTab.gameObject.SetActive(false);
        }

        _scrollCurrent.gameObject.SetActive(true);
        _gridCurrent.gameObject.SetActive(true);

        
        // Animates only when not told to skip, the chosen grid already has children and items
        // exist. Switching to the other grid, which has no children yet, goes straight to the
        // rebuild.
        if ( !__isSkipItemAnimation && _gridCurrent.transform.childCount > 0 && _listDailyQuestItem != null && _listDailyQuestItem.Count > 0 ) {
            
            if( _listDailyQuestItem != null) {
                for(int j=0; j < _listDailyQuestItem.Count; ++j) {
                    if(j == _listDailyQuestItem.Count -1) {
                        // Only the last item's tween calls CreateScrollItems when it completes. It
                        // has the longest duration, (Count - 1) * 0.25 s, so it finishes last. An
                        // empty list does not reach this branch.
                        iTween.MoveTo( _listDailyQuestItem[j].gameObject, iTween.Hash("x",-GetAniatingPosX(), "time", j *0.25f, "easeType", iTween.EaseType.easeInOutCirc, "isLocal", true, "Space", Space.Self
                            , "oncompletetarget", gameObject, "oncomplete", "CreateScrollItems" ) );
                    }
                    else {
                        // The exit tweens use the same stagger as the entry: with five items the
                        // last one finishes after 1.0 s, and only then does the rebuild run.
                        iTween.MoveTo( _listDailyQuestItem[j].gameObject, iTween.Hash("x",-GetAniatingPosX(), "time", j *0.25f, "easeType", iTween.EaseType.easeInOutCirc, "isLocal", true, "Space", Space.Self) );
                    }
                }
            }
            // Set once the tweens have started; CreateScrollItems reads it when the last tween
            // completes.
            _isPlayCreateWaveEffect = true;
        }
        else { 
            _isPlayCreateWaveEffect = false;
            CreateScrollItems();
        }
    }
    /// <summary>
    /// Called directly, or by name from the iTween oncomplete, so renaming it breaks the animated
    /// path. It depends on the fields that SetScroll set.
    /// </summary>
    protected virtual void CreateScrollItems() {
        // Destroys every child of the grid and empties the list, then creates one item per rQuest
        // entry, named after its wQuestNo.
        NGUITools.DestroyChildren(_gridCurrent.transform);
        _listDailyQuestItem.Clear();

        for(int i=0; i < _quest.rQuest.Length; ++i) { 
            DailyQuestItemBase	obj	= UnityEngine.Object.Instantiate<DailyQuestItemBase>(_refDailyQuestItem);

            obj.transform.SetParent(_gridCurrent.transform);
            obj.transform.localScale	= Vector3.one;
            obj.name					= _quest.rQuest[i].wQuestNo.ToString();
            // The flag is true while the all-clear bonus is still unclaimed.
            obj.SetData(ref _quest.rQuest[i], (_quest.bClearDailyQuestRewardYN == 0) );

            _listDailyQuestItem.Add(obj);
        }

        // Repositions the grid first, then resets the scroll view and refreshes its panel so they
        // match the new layout.
        _gridCurrent.Reposition();


        _scrollCurrent.ResetPosition();
        _scrollCurrent.panel.Refresh();

        if( _isPlayCreateWaveEffect ) {
            DoQuestItemWaveEffect();
        }

        // Clearing these means CreateScrollItems needs a fresh SetScroll before it can run again.
        _gridCurrent		= null;
        _scrollCurrent	= null;
        _quest				= null;
        _isPlayCreateWaveEffect = false;
    }
        
    public virtual void OnClick_ReloadQuestionPopupShow() {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        _nestedPopupReloadQuestion.OpenPopup();
    }

    /// 모든 하루 퀘스트를 완료했을 때 보상으로 나온 버튼 누름
    public void OnClick_EveryQuestClearReward() {
        // Changes no UI itself; any redraw comes through OnQuestEvent.
        ClassSingleton<ObserverDailyQuest>.Instance.DailyQuestClearAtAll();
    }

}
