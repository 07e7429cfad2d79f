/*
 * Shows the spin result panel with win, bonus and total chip amounts, and sends the collect
 * request. SetResult fills the main or mega labels from the result, then either plays Anim_Result
 * or, for a static result, shows the final layout at once. AnimTrigger_PlayResult resets the
 * targets and plays the info clip for the same mode. Collect locks the button and calls the API;
 * on success it hides the panel and hands control back to the popup.
 */
using UnityEngine;

public class BonusSpinResult : MonoBehaviour
{
	#region Editor	
	[Header("MainController")]
	public BonusSpinPopup bonusSpinPopup;
	
	[Header("Animation")]
	public Animation Anim_Result;
	public Animation Anim_ResultInfo;
	
	[Header("FowardAction UI")]
	public UILabel lbl_Panel_WinChip;
	
	[Header("ResultPanel UI")]
	public UISprite spr_ResultPanel;
	public UIButton btn_Collect;

	[Header("MainSpinResult UI")]
	public UIWidget con_MainSpinInfo;
	public AnimatedAlpha[] mainSpin_AnimTargets;
	public UILabel lbl_WinChip_value;
	public UILabel lbl_DailyStreak_value;
	public UILabel lbl_DailyStreakChip_value;
	public UILabel lbl_TiearBonus_value;
	public UILabel lbl_TiearBonusChip_value;
	public UISprite[] spr_Stars;
	
	public UILabel lbl_Total_GainChip;
	
	[Header("MegaSpinResult UI")]
	public UIWidget con_MegaSpinInfo;
	public AnimatedAlpha[] megaSpin_AnimTargets;
	public UILabel lbl_MegaWinChip_value;
	public UILabel lbl_MegaBonusChip_value;	
	public UILabel lbl_MegaTotal_GainChip_value;
	#endregion

	#region Private Value	
	/// <summary>
	/// Allows one collect request at a time; any reply clears it.
	/// </summary>
	private bool lock_btn_Collect = false;
	/// <summary>
	/// Set in SetResult and read by the later layout, animation and collect steps.
	/// </summary>
	private bool isMega;
	#endregion

	#region UI Settings
	private void Start()
	{
		if(btn_Collect != null)
		{
			EventDelegate.Add(btn_Collect.onClick, OnClick_Collect);			
		}
	}
	#endregion

	#region Event Binder
	/// <summary>
	/// Every amount is the server count times FPDefine.MD_MULTIPLY_CHIPS, truncated to long and
	/// shown with N0 grouping and no decimals, e.g. 75000 as 75,000 in an en-US culture. Each label
	/// gets its final text plus a counter that runs from 0 to the value over 1 second.
	/// </summary>
	public void SetResult(BonusSpin_ResultInfo info, bool isResult)
	{
		InitUI();
		gameObject.SetActive(true);
		spr_ResultPanel.gameObject.SetActive(true);
		
		bonusSpinPopup.SetSpinState(BonusSpinPopup.SpinState.RESULT);
		long curItemValues = (long)(info.ItemCount * FPDefine.MD_MULTIPLY_CHIPS);		
		lbl_Panel_WinChip.text = string.Format("{0:N0}", curItemValues);

		// Mega results use the mega bonus lines. Other results show the daily streak (spin grade)
		// and tier (user grade) bonus lines with their percents.
		isMega = (info.SpinType == (int)BonusSpinPopup.SpinType.MEGA_SPIN);

		if(!isMega) {			
			con_MainSpinInfo.gameObject.SetActive(true);
			con_MegaSpinInfo.gameObject.SetActive(false);

			long total_WinChip = (long)(info.ItemCount * FPDefine.MD_MULTIPLY_CHIPS);
			lbl_WinChip_value.text = string.Format("{0:N0}", total_WinChip);
			lbl_WinChip_value.GetComponent<UILabelIncrease_SetValue>().SetInfo(0, total_WinChip, 1f);
			
			long total_dailyStrikeBonus = (long)(info.SpinGradeBonusItemCount * FPDefine.MD_MULTIPLY_CHIPS);
						
			lbl_DailyStreak_value.text = string.Format(StringPack.GetString("STRING_SPIN_BONUS_SPIN_RESULT1"), info.SpinGradeBonusPercent);					
			lbl_DailyStreakChip_value.text = string.Format("{0:N0}", total_dailyStrikeBonus);
			lbl_DailyStreakChip_value.GetComponent<UILabelIncrease_SetValue>().SetInfo(0, total_dailyStrikeBonus, 1f);
			
			long total_tierBonus = (long)(info.UserGradeBonusItemCount * FPDefine.MD_MULTIPLY_CHIPS);

			lbl_TiearBonus_value.text = string.Format(StringPack.GetString("STRING_SPIN_BONUS_SPIN_RESULT2"), info.UserGradeBonusPercent);
			lbl_TiearBonusChip_value.text = string.Format("{0:N0}", total_tierBonus);
			lbl_TiearBonusChip_value.GetComponent<UILabelIncrease_SetValue>().SetInfo(0, total_tierBonus, 1f);
			
			long total_getChip = (long)(info.TotalItemCount * FPDefine.MD_MULTIPLY_CHIPS);
			lbl_Total_GainChip.text = string.Format("{0:N0}", total_getChip);
			lbl_Total_GainChip.GetComponent<UILabelIncrease_SetValue>().SetInfo(0, total_getChip, 1f);
					
			// Grade 6 and above, the double-up grade, shows the second star.
			if(info.SpinGrade < 6) {
				spr_Stars[0].gameObject.SetActive(true);
				spr_Stars[1].gameObject.SetActive(false);
			} else {
				spr_Stars[0].gameObject.SetActive(false);
				spr_Stars[1].gameObject.SetActive(true);
			}
		} else {
			con_MainSpinInfo.gameObject.SetActive(false);
			con_MegaSpinInfo.gameObject.SetActive(true);

			long total_WinChip = (long)(info.ItemCount * FPDefine.MD_MULTIPLY_CHIPS);
			lbl_MegaWinChip_value.text = string.Format("{0:N0}", total_WinChip);
			lbl_MegaWinChip_value.GetComponent<UILabelIncrease_SetValue>().SetInfo(0, total_WinChip, 1f);
			
			long total_dailyStrikeBonus = (long)(info.MegaSpinBonusItemCount * FPDefine.MD_MULTIPLY_CHIPS);
			lbl_MegaBonusChip_value.text = string.Format("{0:N0}", total_dailyStrikeBonus);
			lbl_MegaBonusChip_value.GetComponent<UILabelIncrease_SetValue>().SetInfo(0, total_dailyStrikeBonus, 1f);
			
			long total_getChip = (long)(info.TotalItemCount * FPDefine.MD_MULTIPLY_CHIPS);
			lbl_MegaTotal_GainChip_value.text = string.Format("{0:N0}", total_getChip);
			lbl_MegaTotal_GainChip_value.GetComponent<UILabelIncrease_SetValue>().SetInfo(0, total_getChip, 1f);

			// Sent each time a mega result is shown.
			TrackingManager.Instance.InAppEvent("mega_purchase");
		}
		
		spr_ResultPanel.gameObject.SetActive(true);
		// A static result shows the final layout now; otherwise Anim_Result plays.
		if(isResult) {
			InitUI_Result();
		} else {
			Anim_Result.Play();
		}
	}

	/// <summary>
	/// Starting pose for the animations: every target of both modes is hidden at alpha 0, the panel
	/// drops to y -176 and Collect is hidden.
	/// </summary>
	public void InitUI()
	{
		for(int i=0; i < mainSpin_AnimTargets.Length; i++)
		{
			mainSpin_AnimTargets[i].alpha = 0f;
			mainSpin_AnimTargets[i].gameObject.SetActive(false);
		}

		for(int i=0; i < megaSpin_AnimTargets.Length; i++)
		{
			megaSpin_AnimTargets[i].alpha = 0f;
			megaSpin_AnimTargets[i].gameObject.SetActive(false);
		}
		
		spr_ResultPanel.transform.localPosition = new Vector3(0, -176, 0);
		btn_Collect.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Final pose: only the current mode's targets are shown fully opaque, the panel sits at y 60
	/// and Collect is shown.
	/// </summary>
	public void InitUI_Result()
	{		
		if(!isMega) {
			for(int i=0; i < mainSpin_AnimTargets.Length; i++)
			{
				mainSpin_AnimTargets[i].alpha = 1f;
				mainSpin_AnimTargets[i].gameObject.SetActive(true);
			}
		} else {
			for(int i=0; i < megaSpin_AnimTargets.Length; i++)
			{
				megaSpin_AnimTargets[i].alpha = 1f;
				megaSpin_AnimTargets[i].gameObject.SetActive(true);
			}
		}
		
		spr_ResultPanel.transform.localPosition = new Vector3(0, 60, 0);
		btn_Collect.gameObject.SetActive(true);
	}

	/// <summary>
	/// Depends on isMega from SetResult; the targets are reset before the info clip plays.
	/// </summary>
	public void AnimTrigger_PlayResult()
	{
		InitUI();
		if(!isMega) {
			Anim_MainSpinResult();
		} else {
			Anim_MegaSpinResult();
		}
	}
	
	public void Anim_MainSpinResult()
	{
		Anim_ResultInfo.Play("Anim_Result_Info_Normal");
	}
	
	public void Anim_MegaSpinResult()
	{
		Anim_ResultInfo.Play("Anim_Result_Info_Mega");
	}

	/// <summary>
	/// The lock blocks a second request until a reply arrives. Tracking runs on every click, locked
	/// or not, and picks its event by whether the main spin info is active.
	/// </summary>
	public void OnClick_Collect()
	{
		if(!lock_btn_Collect)
		{
			lock_btn_Collect = true;
			APIBonusSpin_SpinBonusItemSet();
		}

        // 픽업버튼을 눌렀을때 실행할 TRACK
        if(con_MainSpinInfo.gameObject.activeInHierarchy){
            TrackingManager.Instance.InAppEvent("bonus_spin_earned");
        } else {
            TrackingManager.Instance.InAppEvent("mega_earned");            
        }

    }
	
	/// <summary>
	/// Any reply unlocks Collect. On code 0 the popup re-inits, the panel and this object are
	/// hidden and, for non-mega spins, the lobby's bonus spin is updated. Code 11 does nothing, and
	/// 99 shows the error popup.
	/// </summary>
	private void APIBonusSpin_SpinBonusItemSet()
	{
		APIBonusSpin_SpinBonusItemSet_Req req = new APIBonusSpin_SpinBonusItemSet_Req();
		req.USN = GlobalData.g_iMyUserNo;
		
		Singleton<APIManager>.Instance.SendAPI<BonusSpin_ResultInfo>(req, (__res) =>
		{			
			lock_btn_Collect = false;
			if(__res.ReturnCode == 0)
			{
				bonusSpinPopup.SetMegaSpinPopup();
				bonusSpinPopup._isResultState = true;
				spr_ResultPanel.gameObject.SetActive(false);
				gameObject.SetActive(false);
				Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.PURCHASE_COMPLETE);

				LobbyScene lobby = FindObjectOfType<LobbyScene>();
				if(lobby != null && isMega == false)
					lobby.Update_LobbyBonusSpin();
					
			} else if(__res.ReturnCode == 11) {

			} else if(__res.ReturnCode == 99) {
				PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), __res.ReturnCode));
			}
		}, APIManager.eParamType.QueryString );
	}
		
	/// <summary>
	/// Maps user grades 1 to 6 to fixed names; other grades reach the final empty-string return.
	/// </summary>
	private string GetUserGradeByName(int userGrade)
	{
		switch(userGrade)
		{
			case 1:	return "iron01";
			case 2:	return "bronze01";
			case 3:	return "silver01";
			case 4:	return "gold01";
			case 5:	return "platinum01";
			case 6:	return "diamond01";			
		}

		return "";
	}
	#endregion

	
}
