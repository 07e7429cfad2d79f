/*
 * Older quest row widget that fills one combined label from a caller-supplied format string.
 * SetData checks the quest number against the table, builds the info object and writes the labels.
 * It then activates the go, reward or rewarded state that matches the status byte and hooks the
 * click handlers of the go and reward buttons. Both click paths parse the GameObject name as the
 * quest number, so the object must be named with that number. The go click shows a loading overlay
 * and waits half a second. It then switches the quest popup to its daily tab, opens the popup the
 * shortcut helper names, or runs the shortcut into a game.
 */
using System.Collections;
using UnityEngine;

public class DailyQuestItem : MonoBehaviour 
{
	public UILabel		_lblCombine;
	public UILabel		_lblGameType;
	public UILabel		_lblState;
	public UILabel		_lblReward;

	public UISprite		_sprComplete;
	public UISprite		_sprGameKind;
	public UISprite		_sprWinIcon;
	
	public GameObject	_objActGo;
	public GameObject	_objRewardBtn;
	public GameObject	_objRewarded;

	protected DailyQuestInfoBase	_questInfo;
	protected bool					_isInProgressing;

	public virtual void SetData(string __str, ref MS_Quest __quest, bool __isInProgressing)
	{
		// An unknown number destroys the row and returns before _questInfo is set, so nothing
		// below runs with a missing table row.
		if (ClassSingleton<ObserverDailyQuest>.Instance.tableAdapter.IsVerifyQuestNo(ref __quest.wQuestNo) == false)
		{
			Debug.LogError("is wrong quest no:" + __quest.wQuestNo);
			Destroy(this.gameObject);
			return;
		}
		
		_isInProgressing	= __isInProgressing;
		_questInfo			= DailyQuestInfoBase.GetNewInstance(__quest);
		MS_Quest.Status				eStatus				= (MS_Quest.Status) __quest.bStatus;

		// Labels are written before the state switch because SetLabels reads _questInfo, which was
		// assigned just above.
		SetLabels(__str, eStatus, __quest.wQuestNo);

		switch (eStatus)
		{
			case MS_Quest.Status.InProgress:
				if (this._objActGo != null)
				{
					_objActGo.SetActive(true);
					// The go button is optional on this prefab; the reward button, rewarded object
					// and complete sprite are used without null checks.
					EventDelegate.Add(_objActGo.GetComponent<UIButton>().onClick, OnClick_ActGo);
				}

				_objRewardBtn.SetActive(false);
				this._objRewarded.SetActive(false);
				this._sprComplete.enabled			= false;
				break;

			case MS_Quest.Status.Completed:
				if (this._objActGo != null)
				{
					this._objActGo.SetActive(false);
				}

				_objRewardBtn.SetActive(true);
				EventDelegate.Add(_objRewardBtn.GetComponent<UIButton>().onClick, OnClickComplete);

				this._objRewarded.SetActive(false);
				this._sprComplete.enabled			= false;
				break;

			case MS_Quest.Status.Rewarded:
				if (this._objActGo != null)
				{
					this._objActGo.SetActive(false);
				}

				this._objRewardBtn.SetActive(false);
				this._objRewarded.SetActive(true);
				this._sprComplete.enabled			= true;
				break;

			default:
				Debug.LogError("__quest.bStatus is wrong. value: " + __quest.bStatus);
				break;
		}
	}

	private void SetLabels(string __str, MS_Quest.Status __eStatus, ushort __wQuestNo)
	{
		string		strCurProgress;
		// Once a quest is completed or rewarded, the current progress is shown equal to the max. A
		// finished 30-count quest therefore reads 30/30 even if the server count differs.
		string		strMaxProgress	= this._questInfo.GetMaxProgressText();

		if (__eStatus == MS_Quest.Status.InProgress)
		{
			strCurProgress	= this._questInfo.GetCurProgressText();
		}
		else
		{
			// 보상 수령이 가능하기 때문에, progress를 max로 넣어준다.
			strCurProgress	= strMaxProgress;
		}

		long rewardChip		= this._questInfo.GetRewardChip();
		byte rewardType		= this._questInfo.GetRewardType();

		// 현재 진행한 횟수/ 총 횟수(스핀30/30회, 스핀30/100회 같은 문구입니다.)
		this._lblCombine.text	= System.String.Format(__str, strCurProgress, strMaxProgress);

		// The reward text is written only when the label exists and is active in the hierarchy;
		// hidden labels keep their old text.
		if (this._lblReward != null && this._lblReward.gameObject.activeInHierarchy == true)
		{
			// Reward type 0 formats as the default money type with STRING_QUEST_REWARD; any other
			// value formats as gold with STRING_QUEST_REWARD_GOLD.
			if (rewardType == 0)
			{
				this._lblReward.text	= System.String.Format(StringPack.GetString("STRING_QUEST_REWARD"), GameManager.Instance.ToStringMoney(rewardChip, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
			}
			else
			{
				this._lblReward.text	= System.String.Format(StringPack.GetString("STRING_QUEST_REWARD_GOLD"), GameManager.Instance.ToStringMoney(rewardChip, Define.eMoneyType.MONEY_GOLD, true, false, true));
			}
		}

		if (this._sprGameKind != null)
		{
			this._sprGameKind.spriteName	= this._questInfo.GetGameKindImageFileName();
			// Resizes the sprite to the native size of the newly chosen image.
			this._sprGameKind.MakePixelPerfect();
		}
	}

	// clicked.
	public void OnClickComplete()
	{
		// Disabling the pressed button before sending keeps a second tap from issuing another
		// reward request for the same quest.
		UIButton	button	= UIButton.current; 
		if (button != null)
			button.enabled	= false;
	
		// Convert.ToUInt16 throws when the object name is not a number in range, so the row must
		// be named with its quest number.
		ClassSingleton<ObserverDailyQuest>.Instance.QuestRewardReq(System.Convert.ToUInt16(this.gameObject.name));
		TrackingManager.Instance.InAppEvent("quest_collect");
	}

	public void OnClick_ActGo()
	{
		// The 1.5-second loading overlay covers the half-second wait in IEWaitAction and the popup
		// or scene change that follows.
		PopupManager.Instance.AddLoading(1.5f);
		UnityThread.DoStartCoroutine(IEWaitAction());
	}
	
	private IEnumerator IEWaitAction()
	{
		IObserverDailyQuestShotcuts		param		= new IObserverDailyQuestShotcuts();
		// ushort.Parse throws on a non-numeric name, as in OnClickComplete.
		ushort				wQuestNo	= ushort.Parse(this.gameObject.name);
		param.questData					= ClassSingleton<ObserverDailyQuest>.Instance.tableAdapter.GetQuestData(ref wQuestNo);
		param.bSequence					= 0;

		// The quest lookup above runs at once; everything after this yield runs half a second
		// later.
		yield return new WaitForSeconds(0.5f);
				
		#region daily-monthly
		PopupBase popup						= PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.QUEST_POPUP);
		
		// Monthly_DailyQuest quests only switch the open quest popup to its daily tab and stop,
		// leaving it open. The cast assumes the QUEST_POPUP is a DailyQuestPopup.
		if (param.questData.eGameKind == DailyQuestDefine.E_GameKind.Monthly_DailyQuest)
		{				
			(popup as DailyQuestPopup).OnSwitchDaily();
			yield break;
		}
		#endregion
		// For all other kinds the quest popup is closed before the shortcut decides where to go.
		if (popup)
		{
			popup.ClosePopup();
		}
		bool isPopup						= false;
		PopupManager.Popup_Type popupType	= param.CheckShotcuts_ShowPopup(out isPopup);
		
		if (isPopup)
		{
			// 특정 팝업이 존재하는 경우 팝업은 오픈
			if (popupType == PopupManager.Popup_Type.SOCIAL_POPUP)
			{
				// The social shortcut opens the social popup on its Facebook page, setting both
				// the button state and the selected page.
				SocialPopup pop = PopupManager.Instance.CreatePopup<SocialPopup>(PopupManager.Popup_Type.SOCIAL_POPUP, PopupManager.Popup_ActionType.ScaleAction);
				pop.ButtonState(SocialPopup.ePageIndex.Facebook);
				pop.SelectedPage(SocialPopup.ePageIndex.Facebook);
			}
			else
			{
				PopupManager.Instance.CreatePopup(popupType, PopupManager.Popup_ActionType.ScaleAction);
			}
		}
		else
		{
			// 팝업이 존재하지 않으면 인 게임으로 이동
			ClassSingleton<ObserverDailyQuestShotcuts>.Instance.Execute(param);
		}
	}
}
