/*
 * Lobby quest row. It adds a go-to-game button that shows only while a quest is in progress and
 * IsShowShotcuts allows it, and the rewarded curtain hides it. Body strings are copied up to the
 * shorter of the two arrays, and missing labels are skipped. OnClick_ActGo closes the quest popup
 * first, then, after half a second, opens the popup the shortcut helper names or runs the shortcut
 * into a game. Unlike DailyQuestItem, it shows no loading overlay and has no daily-tab branch.
 */
using System.Collections;
using UnityEngine;

public class DailyQuestItemLobby : DailyQuestItemBase
{
	[Header("Link - DailyQuestItemLobby")]
	[SerializeField] private GameObject		_goActGo;

	protected override string GetButtonSpritePath()
	{
		return "spr_Bg/spr_RewardIcon";
	}

	protected override void SetRewardInfoVisible(MS_Quest.Status __eStatus, ushort __wQuestNo)
	{
		base.SetRewardInfoVisible(__eStatus, __wQuestNo);

		// In this prefab the effect group sits under spr_Bg and is used without a null check in
		// every status branch.
		Transform	trGrpEffect	= this.btnComplete.transform.Find("spr_Bg/[Grp]Effect");
		bool		isShow		= this._questInfo.IsShowShotcuts();

		// Only a claimable (Completed) quest lights the effect; the go button is limited to
		// InProgress and then follows IsShowShotcuts.
		switch (__eStatus)
		{
			case MS_Quest.Status.InProgress:
				trGrpEffect.gameObject.SetActive(false);
				// 게임 이동 버튼 visible On/Off flag가 True로 설정시 버튼 출력
				_goActGo.SetActive(isShow);
				break;

			case MS_Quest.Status.Completed:
				trGrpEffect.gameObject.SetActive(true);
				_goActGo.SetActive(false);
				break;
			
			case MS_Quest.Status.Rewarded:
				trGrpEffect.gameObject.SetActive(false);
				_goActGo.SetActive(false);
				break;
		}
	}



	protected override void SetCircularProgress(float __fFillAmount)
	{
		this._sprProgress.fillAmount	= __fFillAmount;
	}

	protected override void SetLabels(string[] __arrLabelText)
	{
		if (__arrLabelText == null)
		{
			Debug.LogError("DailyQuestItemLobby.SetLabels fail. __arrLabelText is null.");
			return;
		}

		if (__arrLabelText.Length < 3)
		{
			Debug.LogError("DailyQuestItemLobby.SetLabels fail. __arrLabelText.Length is wrong. length:"+ __arrLabelText.Length);
			return;
		}

		// Copies strings up to the shorter of the two arrays and skips unassigned label slots, so
		// prefabs with fewer labels still work.
		for (int i = 0; i < __arrLabelText.Length; i++)
		{
			if (i >= this.arrLblQuestBody.Length)
				break;

			if (this.arrLblQuestBody[i] != null)
			{
				this.arrLblQuestBody[i].text	= __arrLabelText[i];
			}
		}


		// 사용자가 입력한 문자열이 아닐때만, 컬러를 변경시킨다
		if (__arrLabelText[0].Contains("[") == false)
		{
			// The tint is applied only to text without "["; other text keeps its existing colour.
			arrLblQuestBody[0].color	= this._questInfo.GetGameKindColor();
		}
	}

	public override void SetCurtainVisible(bool __isVisible)
	{
		base.SetCurtainVisible(__isVisible);

		if (__isVisible)
		{
			// When the rewarded curtain shows, the go button is forced off as well, matching what
			// SetRewardInfoVisible does for the Rewarded status.
			_goActGo.gameObject.SetActive(false);
		}
	}

	public void OnClick_ActGo()
	{
		Debug.Log("OnClick_ActGo Clicked.");
		
		// 팝업 종료
		PopupBase popup					= PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.QUEST_POPUP);
		if (popup)
		{
			popup.ClosePopup();
		}

		// The popup is closed before the coroutine starts, so the half-second wait runs with the
		// quest popup already gone.
		UnityThread.DoStartCoroutine(IEWaitAction());
	}

	private IEnumerator IEWaitAction()
	{
		IObserverDailyQuestShotcuts		param		= new IObserverDailyQuestShotcuts();
		// The quest number again comes from the object name and throws if that name is not
		// numeric.
		ushort				wQuestNo	= ushort.Parse(this.gameObject.name);
		param.questData					= ClassSingleton<ObserverDailyQuest>.Instance.tableAdapter.GetQuestData(ref wQuestNo);
		param.bSequence					= 0;

		yield return new WaitForSeconds(0.5f);
		
		bool	isPopup					= false;		
		PopupManager.Popup_Type popupType	= param.CheckShotcuts_ShowPopup(out isPopup);
       
		if (isPopup)
		{
			// 특정 팝업이 존재하는 경우 팝업은 오픈
			if (popupType == PopupManager.Popup_Type.SOCIAL_POPUP)
			{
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
