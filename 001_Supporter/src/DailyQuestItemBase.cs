using System.Collections;
using UnityEngine;

/// <summary>
/// Daily quest script.
/// 
/// How to use
/// 1. Request the quest list from the server.
/// 2. If you recevied server-packet, call SetData() function in this script.
/// 
/// Data struct
/// 1. import to csv.
/// 2. wQuestNo = csv["ID"]
/// 3. lProgressCount = now-user's point
/// 4. bStatus = 0:progressing, 1:complate and waiting for reward, 2:complate and finished.
/// </summary>
public abstract class DailyQuestItemBase : MonoBehaviour
{
	[Header("Link - DailyQuestItemBase")]
	[SerializeField] protected UILabel[]		arrLblQuestBody;
	[SerializeField] protected UILabel			lblQuestReward;
	[SerializeField] protected GameObject		goCompleteText;
	[SerializeField] protected UIButton			btnComplete;
	
	[SerializeField] protected GameObject		_goRewardedCurtain;
	[SerializeField] protected UISprite			_sprProgress;

    [SerializeField] private UILabel            _lblProgress;
	
    protected DailyQuestInfoBase    	        _questInfo;

    protected const string                      BG_SPRITE_NORMAL            = "Dailybonus_item_bg_001_normal";
    protected const string                      BG_SPRITE_CLEAR             = "Dailybonus_item_bg_001_over";

	protected WaitForSeconds						wfs							= new WaitForSeconds(0.2f);
	protected bool									_isGameTimeThreading;
	protected bool									_isInProgressing;

	#region initialize
    /// <summary>
    /// item 정보를 세팅
    /// 서버와 통신으로 퀘스트 리스트를 요청했을 때 응답으로 받은 item정보를 세팅하고 자식객체에게 업데이트하도록 지점를 마련해줌
    /// </summary>
    /// <param name="info">Info.</param>
    public void SetItem(MS_Quest info)
    {
		// Items set this way are always treated as not in a running game.
		SetData(ref info, false);
	}

    /// <summary>
    /// Puts the data.
    /// display main-label, button.
    /// </summary>
    /// <param name="__quest">quest info..</param>
	public virtual void SetData(ref MS_Quest __quest, bool __isInProgressing)
	{
		// An unknown quest number destroys the item and returns before any label or button is
		// touched.
		if (ClassSingleton<ObserverDailyQuest>.Instance.tableAdapter.IsVerifyQuestNo(ref __quest.wQuestNo) == false)
		{
			Debug.LogError("is wrong quest no:" + __quest.wQuestNo);
			Destroy(this.gameObject);
			return;
		}

		_isInProgressing	= __isInProgressing;
		_questInfo			= DailyQuestInfoBase.GetNewInstance(__quest);
		MS_Quest.Status		eStatus				= (MS_Quest.Status) __quest.bStatus;

		SetLabels(eStatus, __quest.wQuestNo, __quest.n64ProgressCount);
		SetRewardInfoVisible(eStatus, __quest.wQuestNo);

		switch (eStatus)
		{
			case MS_Quest.Status.InProgress:
				SetCurtainVisible(false);
				SetCircularProgress(__quest.wQuestNo, __quest.n64ProgressCount);
				break;
			
			case MS_Quest.Status.Completed:
				SetCurtainVisible(false);
				// Completed and Rewarded show a full ring regardless of the stored progress count.
				SetCircularProgress(1f);
				break;
			
			case MS_Quest.Status.Rewarded:
				SetCurtainVisible(true);
				SetCircularProgress(1f);
				break;
			
			default:
				Debug.LogError("__quest.bStatus is wrong. value: " + __quest.bStatus);
				break;
		}
	}
    #endregion

    #region common
    /// <summary>
    /// Sets the labels.
    /// </summary>
    /// <param name="__eStatus">status.</param>
    /// <param name="__wQuestNo">Quest number.</param>
    /// <param name="__n64ProgressCount">Current progress count.</param>
	private void SetLabels(MS_Quest.Status __eStatus, ushort __wQuestNo, long __n64ProgressCount)
	{
        string strCurProgress;
        string strMaxProgress = _questInfo.GetMaxProgressText();

        if (__eStatus == MS_Quest.Status.InProgress)
        {
            strCurProgress  = _questInfo.GetCurProgressText();
        }
        else
        {
            // 보상 수령이 가능하기 때문에, progress를 max로 넣어준다.
            strCurProgress = strMaxProgress;
        }

		// Finished quests show max/max, e.g. "30/30", even if the server count differs.
		_lblProgress.text	= string.Format("{0}/{1}", strCurProgress, strMaxProgress);

		// The table reward is divided by FPDefine.MD_MULTIPLY_CHIPS before formatting, unlike the
		// lobby item which formats the raw amount.
		long rewardChip			= (long)(_questInfo.GetRewardChip() / FPDefine.MD_MULTIPLY_CHIPS);
        string rewardText       = GameManager.Instance.ToStringMoney(rewardChip, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
        this.lblQuestReward.text    = rewardText;

        string[] arrLabelText       = _questInfo.GetQuestBodyString();
        
        if (arrLabelText != null)
        {
            this.SetLabels(arrLabelText);
        }
        else
        {
            Debug.LogError("arrLabel is null.");
        }
    }

    /// <summary>
    /// Goes the game time auto refreshing.
    /// </summary>
    /// <returns>The game time auto refreshing.</returns>
    private IEnumerator IESetGameTimeAutoRefreshing()
    {
        // Re-applies the stored quest every 0.2 seconds until Clear nulls _questInfo; each pass
        // rebuilds the info object.
        while (true)
        {
            yield return this.wfs;

            if (null == _questInfo)
            {
                break;
            }

            SetData(ref _questInfo.msQuest, _isInProgressing);
        }
    }

	/// <summary>
	/// Sets the circular progress.
	/// </summary>
	/// <param name="__wQuestNo">QUEST no.</param>
	/// <param name="__n64ProgressCount">progress count.</param>
	private void SetCircularProgress(ushort __wQuestNo, long __n64ProgressCount)
	{
		// Both parameters go unused; the fill comes only from the stored quest info.
		SetCircularProgress(_questInfo.GetFillAmount(_isInProgressing));
	}

	public virtual void SetCurtainVisible(bool __isVisible)
	{
		_goRewardedCurtain.SetActive(__isVisible);
	}

    /// <summary>
    /// Sets the reward information visible.
    /// </summary>
    /// <param name="__eStatus">Status of quest.</param>
    /// <param name="__wQuestNo">QUEST no.</param>
	protected virtual void SetRewardInfoVisible(MS_Quest.Status __eStatus, ushort __wQuestNo)
	{	
		switch (__eStatus)
		{
			case MS_Quest.Status.InProgress:
			case MS_Quest.Status.Completed:
			{
                // Only the reward icon sprite changes; if the child path from the subclass is
                // missing, this step is silently skipped.
                UnityEngine.Transform tr    = btnComplete.transform.Find(GetButtonSpritePath());
                if (tr)
                {
                    UISprite sprite             = tr.GetComponent<UISprite>();
                    if (sprite)
                    {
                        sprite.spriteName           = _questInfo.GetRewardChipSpriteName();
                    }
                }
				break;
			}
			
		}

		switch (__eStatus)
		{
            // The collider is what blocks input, so an in-progress reward button stays visible but
            // cannot be pressed.
            case MS_Quest.Status.InProgress:
                goCompleteText.SetActive(false);
                btnComplete.gameObject.SetActive(true);
                btnComplete.GetComponent<BoxCollider>().enabled = false;
                break;
            case MS_Quest.Status.Completed:
                goCompleteText.SetActive(false);
                btnComplete.gameObject.SetActive(true);
                btnComplete.GetComponent<BoxCollider>().enabled = true;
                break;

            case MS_Quest.Status.Rewarded:
                goCompleteText.SetActive(true);
                btnComplete.gameObject.SetActive(false);
                btnComplete.GetComponent<BoxCollider>().enabled = true;
                break;
		}
	}

	/// <summary>
	/// Sets the label and circular value to empty. it use to pooling.(retention lobby-popup)
	/// </summary>
	public void Clear()
	{
		// Nulling the info also ends the auto-refresh loop on its next tick.
		_questInfo		= null;
	}

	/// <summary>
	/// Raises the click complete event. BUTTON EVENT
	/// </summary>
	public void OnClickComplete()
	{
		UIButton	button			= UIButton.current; 
		if (button != null)
			button.enabled			= false;

		// The GameObject name must parse as a ushort quest number.
		ClassSingleton<ObserverDailyQuest>.Instance.QuestRewardReq(System.Convert.ToUInt16(this.gameObject.name));
	}
    #endregion

	#region implements
	protected abstract void	SetLabels(string[] __arrLabelText);
	protected abstract void	SetCircularProgress(float __fFillAmount);
	protected abstract string	GetButtonSpritePath();
	#endregion
}
