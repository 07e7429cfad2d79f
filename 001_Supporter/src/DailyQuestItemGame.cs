/*
 * In-game quest row: it names where the reward sprite sits under the complete button and drives
 * the fill sprite directly. It also shows an optional effect group only while the reward is
 * claimable and copies the body strings into its labels.
 */
using UnityEngine;

public class DailyQuestItemGame : DailyQuestItemBase
{
	protected override string GetButtonSpritePath()
	{
		// The path is resolved under btnComplete by the base SetRewardInfoVisible.
		return "spr_RewardChip";
	}

	public override void SetData(ref MS_Quest __quest, bool __isInProgressing)
	{
		base.SetData(ref __quest, __isInProgressing);
	}

	protected override void SetRewardInfoVisible(MS_Quest.Status __eStatus, ushort __wQuestNo)
	{
		base.SetRewardInfoVisible(__eStatus, __wQuestNo);
		
		// The effect group is optional; when missing, only the base visibility changes apply.
		Transform trGrpEffect			= this.btnComplete.transform.Find("[Grp]Effect");

		if (trGrpEffect != null)
		{
			if (__eStatus == MS_Quest.Status.Completed)
			{
				trGrpEffect.gameObject.SetActive(true);
			}
			else
			{
				trGrpEffect.gameObject.SetActive(false);
			}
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
		
		for (int i = 0; i < this.arrLblQuestBody.Length; i++)
		{
			this.arrLblQuestBody[i].text	= __arrLabelText[i];
		}


		// 사용자가 입력한 문자열이 아닐때만, 컬러를 변경시킨다
		if (__arrLabelText[0].Contains("[") == false)
		{
			// Body text containing "[" keeps its own colour; otherwise the first label takes the
			// game-kind tint, which is white for kinds without one.
			arrLblQuestBody[0].color		= this._questInfo.GetGameKindColor();
		}
	}
}
