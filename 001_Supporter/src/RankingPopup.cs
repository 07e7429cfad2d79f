/*
 * Popup hosting two child views, a notice view and a main ranking view, taken by index from a
 * ChildPrefabSystem. Each public SetPopup entry first calls initView, which rebinds both views to
 * this popup, hides them and subscribes ClosedPopup, then shows one view for placement, result or
 * the player's own league. Active_Tutorial switches from the notice to the main view's rules using
 * the stored _rankingInfo, so one of the SetPopup entries must run before it.
 */
using UnityEngine;

public class RankingPopup : PopupBase
{
	public ChildPrefabSystem childs;

	[Header("Views")]
	public View_RankingNotice view_RankingNotice;

	public View_RankingMain view_RankingMain;

	private bool isNewUser;

	private LMSC_LeagueRankingInfoRes _rankingInfo;

	public System.Action<LMSC_LeagueRankingRewardRes> callback_LMSC_LeagueRankingRewardRes;

	private void Awake()
	{
		int count = childs.listChildPrefabModel.Count;
		Debug.Log("Child count : " + count);
	}

	public void SetPopupInfo_Placed(LMSC_LeagueRankingInfoRes __res)
	{
		initView();
		// The reward callback is reset on every entry, so a handler assigned before this call is
		// dropped.
		callback_LMSC_LeagueRankingRewardRes = null;
		_rankingInfo = __res;
		if (_rankingInfo != null)
		{
			view_RankingNotice.gameObject.SetActive(value: true);
			view_RankingNotice.SetPlaced(__res);
			view_RankingNotice.isTutorial = true;
		}
	}

	public void SetPopupInfo_Result(LMSC_LeagueRankingInfoRes __res)
	{
		initView();
		_rankingInfo = __res;
		callback_LMSC_LeagueRankingRewardRes = null;
		if (_rankingInfo != null)
		{
			Debug.Log("bPrizeOpenYN = " + __res.bPrizeOpenYN);
			view_RankingNotice.gameObject.SetActive(value: true);
			// The callback was cleared just above, so the notice view is given null here.
			view_RankingNotice.SetResult(__res, callback_LMSC_LeagueRankingRewardRes);
		}
	}

	public void SetPopup(LMSC_LeagueRankingInfoRes __res)
	{
		initView();
		_rankingInfo = __res;
		view_RankingMain.gameObject.SetActive(value: true);
		view_RankingMain.initWith_MyLeague(__res);
	}

	public void Active_Tutorial()
	{
		view_RankingNotice.gameObject.SetActive(value: false);
		view_RankingMain.gameObject.SetActive(value: true);
		view_RankingMain.initWith_Rules(_rankingInfo);
	}

	private void initView()
	{
		// Child 0 must carry View_RankingNotice and child 1 View_RankingMain, otherwise
		// GetComponent returns null and the following lines throw.
		view_RankingNotice = childs.listChildPrefabModel[0].prefabInstance.GetComponent<View_RankingNotice>();
		view_RankingMain = childs.listChildPrefabModel[1].prefabInstance.GetComponent<View_RankingMain>();
		view_RankingNotice._base_RankingPopup = this;
		view_RankingMain._base_RankingPopup = this;
		view_RankingNotice.gameObject.SetActive(value: false);
		view_RankingMain.gameObject.SetActive(value: false);
		// This runs on every SetPopup call, so repeated calls add ClosedPopup more than once while
		// ClosedPopup removes one subscription per close.
		onCloseCallback += ClosedPopup;
	}

	private void MovePage(int index)
	{
	}

	public void ClosedPopup(PopupBase popupBase)
	{
		// Only when a profile popup exists does this restore its effect sort, unsubscribe and
		// close; otherwise it does nothing and the subscription stays.
		ProfilePopup safePopupByType = PopupManager.Instance.GetSafePopupByType<ProfilePopup>(PopupManager.Popup_Type.PROFILE_POPUP);
		if (null != safePopupByType)
		{
			safePopupByType.UpdateEffectSort(163, 2000);
			popupBase.onCloseCallback -= ClosedPopup;
			ClosePopup();
		}
	}
}
