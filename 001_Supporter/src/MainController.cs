/*
 * Fills the lobby's main page lists, meaning the cash game channels per game kind plus the
 * sit-and-go and tournament lists, and switches which list is shown. GetChanel sorts the channel
 * options for a game kind into buckets and moves the recommended option up. It then hands the
 * result to the list controller of that kind. SetScroll shows either the recommend grid or one
 * scroll list, and OnOffSuperScroll centers the shown list. After that, Animation_appear slides
 * its active items in with staggered delays. curSINo is static and records the last chosen game
 * kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainController : ControllerBase
{
	private View_Main _view_Main;
	private LobbyScene _lobbyScene;

	/// <summary>
	/// Rebuilt by ChanelListSorting on each GetChanel call and passed straight to the list
	/// controllers.
	/// </summary>
	private List<TableOption> _tableListOption = new List<TableOption>();
	private Dictionary<int, Action<LMSC_TMLobbyInfoRes>> _dic_action_tournaInfo = new Dictionary<int, Action<LMSC_TMLobbyInfoRes>>();
	private Coroutine scheduler_list = null;
	private Action<LMSC_TMLobbyInfoRes> action_tournaInfo;
	private int iIndex = 10;

	[SerializeField]
	private Transform UIGrid_RecommendObject	=null;

	[SerializeField]
	SuperScrollListWrapper[] _arrSuperScrollListWrapper	= null;
	/// <summary>
	/// Static, so every MainController instance shares the last game kind set by SetGameChanel or
	/// SetSitAndGoList.
	/// </summary>
	public static byte curSINo;

	void Start()
	{
		base.Start();
	}

	public override void InitController()
	{
		if(null != viewBase)
		{
			_view_Main = viewBase.GetComponent<View_Main> ();
		}

		if(null != sceneManager)
		{
			_lobbyScene = sceneManager.GetComponent<LobbyScene> ();
		}
	}

	public void SetGameChanel(byte bSINo)
	{
		curSINo = bSINo;
		GetChanel(bSINo);
	}

	public void Update_SitAndGoList()
	{
		_view_Main._sitandgoListController.Update_SitAndGoList ();
	}
	
	public void SetSitAndGoList(List<MS_QuarevanOption> __sortedList, bool __isUpward)
	{
		// Sit-and-go lists always record 16 as the current game kind.
		curSINo = 16;
		_view_Main._sitandgoListController.SetSitAndGoList(__sortedList);
	}
	
	public void SetTournamentList_Special(List<TournamentInfo> __sortedTournaList, bool __isUpward)
	{
		// Points each entry's actionTarget at the main view object.
		for(int i = 0 ; i < __sortedTournaList.Count ; ++i)
			__sortedTournaList[i].actionTarget = _view_Main.gameObject;

		_view_Main._tournaSpecialListController.SetTournamentList(__sortedTournaList);
	}

	public void SetTournamentList(List<TournamentInfo> __sortedTournaList, bool __isUpward)
	{
		for(int i = 0 ; i < __sortedTournaList.Count ; ++i)
			__sortedTournaList[i].actionTarget = _view_Main.gameObject;

		_view_Main._tournaListController.SetTournamentList(__sortedTournaList);
	}
	
	public void SetScroll(int index)
	{
		// Index 0 means the recommend grid; any other value n shows scroll list n-1, e.g.
		// SetScroll(2) shows wrapper 1 and turns off the rest.
		InitSuperScrollListWrapper();

		if(index == 0)
		{
			SetAllOffSuperScrollListWrapper();
			SetOnRecommendView ();
		}
		else
		{
			SetOffRecommendView ();
			index--;
			SetSuperScrollListWrapper (index);
		}
	}
	
	private void InitSuperScrollListWrapper()
	{
		// Filled lazily only when the serialized array is missing or empty. Slot i takes the
		// SuperScrollListWrapper under scroll view i, so both arrays share one index.
		if (null == _arrSuperScrollListWrapper || 0 == _arrSuperScrollListWrapper.Length)
		{
			UIScrollView[] refArrUIScrollView = _view_Main._mainScrollView;
			if (null != refArrUIScrollView)
			{
				_arrSuperScrollListWrapper = new SuperScrollListWrapper[refArrUIScrollView.Length];
				for (int index = 0; index < refArrUIScrollView.Length; index++)
				{
					_arrSuperScrollListWrapper[index] = refArrUIScrollView[index].GetComponentInChildren<SuperScrollListWrapper>();
				}
			}
		}
	}

	public void Animation_hide(GameObject targetObj)
	{
		// Stopping running tweens first keeps an earlier move from fighting this slide to x =
		// widget width.
		iTween.Stop(targetObj.gameObject);
		iTween.MoveTo(targetObj.gameObject,
		              iTween.Hash(
			"x", targetObj.GetComponent<UIWidget>().width,
			"time", 0.5f,
			"easeType", iTween.EaseType.easeOutSine,
			"isLocal", true,
			"onComplete", "OnComplete_Hide",
			"onCompleteTarget", this.gameObject, "onCompleteParams", targetObj
			));
	}

	public void OnComplete_Hide(GameObject targetObj)
	{
		targetObj.SetActive(false);
	}

	private void SetAllOffSuperScrollListWrapper()
	{
		for (int index = 0; index < _arrSuperScrollListWrapper.Length; index++)
		{
			if (null != _arrSuperScrollListWrapper[index])
			{
				OnOffSuperScroll(index, false);
			}
		}
	}

	private void SetOffRecommendView()
	{
		UIGrid_RecommendObject.gameObject.SetActive (false);
	}

	private void SetOnRecommendView()
	{
		UIGrid_RecommendObject.gameObject.SetActive (true);
	}


	private void SetSuperScrollListWrapper(int index)
	{
		for (int i = 0; i < _arrSuperScrollListWrapper.Length; i++)
		{
			if (null != _arrSuperScrollListWrapper[i])
			{
				OnOffSuperScroll(i, i == index);
			}
		}
	}

	private void OnOffSuperScroll(int index, bool b)
	{
		int sizeActiveItem = 0;

		// Uses the same index into the view's scroll views and the wrapper array, as set up by
		// InitSuperScrollListWrapper.
		UIScrollView scrollViewActive = _view_Main._mainScrollView[index];
		Transform superScrollListWrapperTransform = _arrSuperScrollListWrapper[index].transform;
		if (null == scrollViewActive || null == superScrollListWrapperTransform)
		{
			Debug.LogError("null == _arrUIScrollView[index] || null == _arrSuperScrollListWrapper[index]");
			return;
		}
		superScrollListWrapperTransform.gameObject.SetActive(b);

		if (b)
		{   
			// Resets the scroll position and springs to the current position before the active
			// children are counted and recentered.
			scrollViewActive.ResetPosition();

			Vector3 panelCenter = scrollViewActive.transform.localPosition;
			SpringPanel sp = SpringPanel.Begin(scrollViewActive.gameObject, panelCenter, 5000f);
			
			// Only children active at this moment are centered and animated.
			int childCnt = superScrollListWrapperTransform.transform.childCount;
			List<GameObject> listActiveObj = new List<GameObject>();
			for (int indexChild = 0; indexChild < childCnt; ++indexChild)
			{
				Transform trChild = superScrollListWrapperTransform.transform.GetChild(indexChild);
				if (trChild.gameObject.activeSelf)
				{
					listActiveObj.Add(trChild.gameObject);
				}
			}
			sizeActiveItem = listActiveObj.Count;
			ArrangeCenter(scrollViewActive, sizeActiveItem);
		
			// 애니매이션
			sp.onFinished = delegate()
			{
				// Assigned after ArrangeCenter on purpose: NGUI's SpringPanel.Begin reuses the
				// panel's one SpringPanel and clears onFinished, so the items animate once the
				// last spring ends.
				for (int j = 0; j < listActiveObj.Count; ++j)
				{	
					Animation_appear(listActiveObj[j], j, listActiveObj.Count);
				}
			};
		}
	}

	private void ArrangeCenter(UIScrollView selectScroll, int sizeActiveItem)
	{
		// Fixed pixel sizes for item width, small-item gap and per-item shift used to center short
		// lists.
		int ItemSize = 270;
		int devideSmallItem = 73;
		int distance = 130;
		float viewSize = selectScroll.GetComponent<UIPanel>().GetViewSize().x;
		// For a 1280 wide view this is 640 + 270 + 73 = 983.
		float halfCenter = viewSize*0.5f + ItemSize + devideSmallItem;
		// Recenters only when the items are narrower than the view. With 3 items (810 < 1280) the
		// panel goes to 983 - 2 * 130 = 723, while 5 items (1350) leave it where it is.
		if(viewSize > sizeActiveItem*ItemSize)
		{
			float result = halfCenter - ((sizeActiveItem-1)*distance);
			Vector3 panelCenter = selectScroll.transform.localPosition;
			panelCenter.x = result;
			SpringPanel.Begin(selectScroll.gameObject, panelCenter, 5000f);
		}
	}

	public void Animation_appear(GameObject targetObj, int index, int maxCount)
	{
		// Items with no child have nothing to slide and are skipped.
		if(targetObj.transform.childCount == 0)
			return;
		
		NGUITools.SetActiveChildren(targetObj, true);
		GameObject child = targetObj.transform.GetChild(0).gameObject;

		Vector3 enablePos = child.transform.localPosition;
		// The last item starts three widget widths times the item count to the left and the others
		// start at two, so it travels farther.
		if(index == maxCount - 1)
			enablePos.x = -(targetObj.GetComponent<UIWidget>().width*3)*maxCount;
		else
			enablePos.x = -(targetObj.GetComponent<UIWidget>().width*2)*maxCount;
		child.transform.localPosition = enablePos;
		
		iTween.Stop(child.gameObject);
		float delayintervel = 0.07f;

		// The start callback is sent only when the child is actually visible, and a missing
		// receiver is not an error.
		if(child.gameObject.activeInHierarchy == true)
			targetObj.SendMessage ("CallBack_OnGroupItemAnimationAppearStart", SendMessageOptions.DontRequireReceiver);

		// Delay is (maxCount - index) * 0.07, so with 4 items index 0 waits 0.28 s and index 3
		// waits 0.07 s.
		iTween.MoveTo(child,
		              iTween.Hash(
			"x", 0,
			"delay", (maxCount-index) * delayintervel,
			"time", 0.6f,
			"easeType", iTween.EaseType.easeOutBack,
			"isLocal", true,
			"oncompletetarget", targetObj,
			"oncomplete", "CallBack_OnGroupItemAnimationAppearEnd"
			));
	}

	public void Animation_appear(GameObject targetObj)
	{
		iTween.Stop(targetObj);

		// Keeps y and z and starts one widget width to the left, then eases back to x = 0.
		Vector3 enablePos = new Vector3 (0f, targetObj.transform.localPosition.y, targetObj.transform.localPosition.z);
		enablePos.x = -(targetObj.GetComponent < UIWidget > ().width);
		targetObj.transform.localPosition = enablePos;

		iTween.MoveTo(targetObj,
			iTween.Hash(
				"x", 0,
				"time", 0.75f,
				"easeType", iTween.EaseType.easeOutBack,
				"isLocal", true
			));
	}
	
	private void ChanelListSorting(byte bSINo)
	{
		TableOptions tableOption = DataHelper.Instance ().Find<TableOptions>();
		if(null == tableOption)
		{
			Debug.Log("_optionList null");
			return;
		}

		long AccountMoney = GlobalData.GetDBLoginInfo ().n64TotalAccount;

		// The free room options for the game kind are appended to the regular ones before sorting.
		_tableListOption = tableOption.GetList(bSINo);
		List<TableOption> _freeTableListOption = tableOption.GetList_FreeRoom (bSINo);
		_tableListOption.AddRange (_freeTableListOption);

		List<TableOption> _tableList_enable = new List<TableOption>();
		List<TableOption> _tableList_disable = new List<TableOption>();
		List<TableOption> _tableList_random = new List<TableOption>();

		_tableListOption.Sort(AssignManager.Instance.Sort_OptionSeed_Descending);	
		for(int i = 0; i < _tableListOption.Count; ++i)
		{
			// Minimum money for this table is the default buy-in for its seed and game kind.
			long _n64MinMoney = GameManager.Instance.GetDefaultBuyin(_tableListOption[i].n64SeedMoney, _tableListOption[i].bSINo);

			// Two-seat tables go to their own bucket whatever the balance is; the rest split on
			// whether the account covers the buy-in.
			if(_tableListOption[i].bMaxSeat == 2)
			{
				_tableList_random.Add(_tableListOption[i]);
			}
			else
			{
				if(AccountMoney >= _n64MinMoney)
					_tableList_enable.Add(_tableListOption[i]);
				else
					_tableList_disable.Add(_tableListOption[i]);
			}

			// Records each option's position in the seed-descending order before the list is
			// rebuilt.
			_tableListOption[i].iEnumerate = i;
		}

		// Affordable tables go largest seed first and unaffordable ones smallest seed first, so
		// the nearest ones to reach come first.
		_tableList_enable.Sort(AssignManager.Instance.Sort_OptionSeed_Descending);
		_tableList_disable.Sort(AssignManager.Instance.Sort_OptionSeed_Ascending);

		// Rebuilt order: the arena channel (if Add_ArenaChannel adds one), then affordable,
		// unaffordable and two-seat tables.
		_tableListOption.Clear();

		// monthly arena channel
		Add_ArenaChannel(bSINo);

		_tableListOption.AddRange(_tableList_enable);
		_tableListOption.AddRange(_tableList_disable);
		_tableListOption.AddRange(_tableList_random);
	}
	
	public void GetChanel(byte bSINo)
	{
		// channel list sorting
		ChanelListSorting (bSINo);

		//진행 중인 아레나
		int monthlyArenaCount = 0;
		// Arena entries sit at the front, so this count is the insert position for the recommended
		// option.
		for (int i=0; i < _tableListOption.Count; ++i)
		{
			if (MonthlyArena.DEF.IsArena(_tableListOption[i].bSINo))
			{
				monthlyArenaCount++;
			}
		}

		int recommandOptionNo = 0;
		long totalAccount = GlobalData.GetDBLoginInfo().n64TotalAccount;
		// If no option is recommended, the isRecommand flags are left as they were and the order
		// is kept.
		TableOption tableOption = LobbyManager.Instance.RecommendSearchChannel(totalAccount, bSINo , _tableListOption);

		if(null==tableOption) 
		{
			recommandOptionNo = 1;
		}
		else
		{
			recommandOptionNo = tableOption.wTableOptionNo;
		}

		_lobbyScene._listChannel.Clear();

		TableOption tmp = null;
		if(null != tableOption)
		{
			// Walks backward so removals do not shift unvisited indices. Every option with the
			// recommended number is removed, and the lowest-index one is reinserted after the
			// arena entries.
			for(int i = _tableListOption.Count-1; i >= 0 ; --i)
			{
				if(recommandOptionNo == _tableListOption[i].wTableOptionNo)
				{
					_tableListOption[i].isRecommand = true;
					tmp = _tableListOption[i];
					_tableListOption.Remove(_tableListOption[i]);
				}
				else
				{
					_tableListOption[i].isRecommand = false;
				}
			}

			int startIndex = monthlyArenaCount;

			if(null != tmp)
				_tableListOption.Insert(startIndex, tmp);
		}

		// Only kinds 1, 3 and 15 fill a list here; any other value leaves the view as it is.
		switch (bSINo)
		{
		case 1:
			_view_Main._holdemListController.SetList (_tableListOption);
			break;

		case 3:
			_view_Main._omahaListController.SetList (_tableListOption);
			break;

		case 15:
			// 대기중
			_view_Main._royalHoldemRankingUI.GetComponent<ChildPrefabSystem>().listChildPrefabModel[0].prefabInstance.SetActive(true);

			// Royal Hold'em shows a single table item built from the first option, or the item
			// marked as having no table when the list is empty.
			if(_tableListOption.Count > 0)
			{
				// 게임 등록
				GameObject royalHoldem_Chanel = _view_Main._royalHoldemTableItem.GetComponent<ChildPrefabSystem>().listChildPrefabModel[0].prefabInstance;
				royalHoldem_Chanel.SetActive(true);
				royalHoldem_Chanel.GetComponent<RoyalHoldem_Item_Chanel_DefaultSetter>().SetHasGameTable(true);

				royalHoldem_Chanel.GetComponent<Item_Chanel>().SetItem(_tableListOption[0],0);
			}
			else
			{
				Debug.LogWarning("_tableListOption count is 0. not event season.");
				GameObject royalHoldem_Chanel = _view_Main._royalHoldemTableItem.GetComponent<ChildPrefabSystem>().listChildPrefabModel[0].prefabInstance;
				royalHoldem_Chanel.SetActive(true);
				royalHoldem_Chanel.GetComponent<RoyalHoldem_Item_Chanel_DefaultSetter>().SetHasGameTable(false);
			}
			break;
		}
	}

    public bool Add_ArenaChannel(byte bSINo)
    {
        // Adds nothing unless the monthly arena is active and BITGAMEKIND(1, bSINo) is true.
        if (false == LobbyManager.Instance.isMonthlyArenaActive || false == Define.BITGAMEKIND(1, bSINo))
        {
            return false;
        }
        LMSC_MonthlyArenaInfoRes monthlyArenaInfoData = DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>().PopPacket_ArenaInfoData();
        if (null == monthlyArenaInfoData)
        {
            return false;
        }
        if (false == MonthlyArena.DEF.IsArena(monthlyArenaInfoData.bSINo))
        {
            return false;
        }
        // Looks up the arena's table option by number and appends it, which places it first
        // because the list was just cleared.
        TableOption tmp = DataHelper.Instance().Find<TableOptions>().Find(monthlyArenaInfoData.wTableOptionNo);
        if (null == tmp)
        {
            return false;
        }
        _tableListOption.Add(tmp);
        return true;
    }

	public void CreateItemRecommend()
	{
		// Fills the recommend list from the lobby scene, then shows the recommend grid and hides
		// every scroll list.
		_view_Main._recommendListController.SetList (_lobbyScene);
		SetScroll (0);
	}

	public void ClearRecommendItem()
	{
		NGUITools.DestroyChildren(UIGrid_RecommendObject);
	}

	public View_Main GetViewMain()
	{
		return _view_Main;
	}

}
