/*
 * Builds and positions the gold-room table lists in the lobby. SetTableListOption filters the
 * shared table data by service number, sorts it, picks a recommended table and the top VIP buy-in,
 * and hands the list to GoldView_Center. SetScroll shows only the current tab's list, slides it
 * in, and calls RefreshSelect, which requests room details for the current or recommended table,
 * highlights it and scrolls it toward the middle. These steps share FilteredList, recommendTable,
 * iRecommendIdx, _InitDirYpos and _DirTransform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoldCenterController : ControllerBase
{
	private LobbyScene _LobbyScene;
	private GoldView_Center _GoldView_Center;

	private List<GameTable> FilteredList = new List<GameTable>();
	private List<TournamentInfo> FilteredTournaList = new List<TournamentInfo>();
	
	private SuperScrollListWrapper[] _arrSuperScrollListWrapper = null;
	private UIScrollView[] _arrUIScrollView = null;
	
	private Transform _DirTransform;
	/// <summary>
	/// Resting y of the active scroll view; recorded when a list slides in and moved by
	/// DirSelectSpringPosition to bring the selected row into view.
	/// </summary>
	private float _InitDirYpos;

	private GameTable recommendTable;
	private float _fHeight_CellHeight = 70f;

	/// <summary>
	/// Position of the recommended table counted from the end of FilteredList, or -1 when none was
	/// found.
	/// </summary>
	private int iRecommendIdx = -1;

	private long lVipBuyin ;
	
	public void SetTableListOption(byte bSINo)
	{
        // Service number 24 feeds the hold'em list, 25 the Omaha list and 101 the tournament list;
        // any other value changes nothing.
        switch (bSINo)
		{
		case 24:
		{
				SortGoldTable(bSINo);
				_GoldView_Center.SetGoldHoldemList(FilteredList);
		}
			break;
		
		case 25:
		{
				SortGoldTable(bSINo);
				_GoldView_Center.SetGoldOmahaList(FilteredList);
		}
			break;
			


		case 101:
		{
				SortGoldTournaTable(bSINo);
				_GoldView_Center.SetGoldTournaList(FilteredTournaList);
			}
			break;
		}

	}

	/// <summary>
	/// Two passes with an entry-fee multiplier of 1: first only tables that already have players,
	/// then empty tables too; null when neither pass finds one.
	/// </summary>
	public GameTable RecommendSearchRoom(long money, List<GameTable> Tables)
	{
		GameTable table = null;

		//1순위
		table = ConditionRoom(Tables, money, 1, true);
		if(table != null) 
            
            return table;
		
		//2순위
		table = ConditionRoom(Tables, money, 1, false);
		if(table != null) return table;

		return null;
	}

	public GameTable ConditionRoom(List<GameTable> Tables, long money, float fMultifl, bool isZeroSeatCont)
	{
        // Scans from the end and returns the first table that passes every check. Example with
        // 1,000 gold: a table with fee 2,000 fails, a full 6/6 table fails, and a 0/6 table with
        // fee 500 fails the first pass but passes the second.
        for (int i = Tables.Count-1; i >= 0; --i)
        {
            var table = Tables[i];
            var result = true;

            // Tables for which Define.BITCOMPARE reports the 8u flag in bOptionType are skipped.
            if (Define.BITCOMPARE(8u, table.bOptionType))
                result = false;

            if (money < table.EnterFee * fMultifl)
                result = false;
            if (table.bMaxSeat == table.bSeatCount)
                result = false;
            
            if (isZeroSeatCont)
            {
                if (table.bSeatCount == 0)
                    result = false;
            }

            if (result)
                return table;
        }
        return null;
	}
	
	private GameTable GetRecommandTable(List<GameTable> listData)
	{
		GameTable retTable = null;
		
		iRecommendIdx = -1;
		
		int index = 0;
		long money = GlobalData.lAccountGold;
		retTable = RecommendSearchRoom(money, listData);
		if(null != retTable) 
		{
			// index counts the non-matching tables met from the end, so a match at i = 2 in a
			// 5-item list gives iRecommendIdx 2, the same end-based position GetSelectTable uses.
			for(int i = listData.Count - 1; i >= 0; --i)
			{
				if(listData[i].wTableNo == retTable.wTableNo)
				{
					iRecommendIdx = index;
				}
				else
				{
					++index;
				}	
			}
		}
		
		return retTable;
	}
	
	private int GetSelectTable(int selectTableNo)
	{
		int index = 0;
		int selectIndex = 0;

        // Returns 0 when no table matches, which DirSelectSpringPosition treats as a row needing
        // no scroll; -1 comes back only when FilteredList is null.
        if (null != FilteredList)
		{
            for (int i = FilteredList.Count - 1; i >= 0; --i)
			{
                if ( FilteredList[i].wTableNo == selectTableNo )
				{
					selectIndex = index;
					break;
				}
				
                ++index;
			}
	
			return selectIndex;
		}
		
		return -1;
	}
	

	/// <summary>
	/// Highest big blind times 100 across the list, and 0 for an empty list. Example: big blinds
	/// 10, 50 and 20 give 5,000.
	/// </summary>
	private long GetVipBuyin(List<GameTable> listData)
	{
		long lVipBuyin = 0;


		for(int i = listData.Count - 1; i >= 0; --i)
		{
           
            long sum =listData[i].BBlindMoney * (long)100;
            
			if(lVipBuyin < sum)
			{

				lVipBuyin = sum;
			}
		}

		return lVipBuyin;
	}

	/// <summary>
	/// Exact match against the value cached by the last SortGoldTable call that had a non-empty
	/// list.
	/// </summary>
	public bool CheckVipBuyin(long buyin) {
		return this.lVipBuyin == buyin;
	}

	private void SortGoldTable(byte bSINo)
	{
		long money = GlobalData.lAccountGold;
		GameTableList listData = DataHelper.Instance().Find<GameTableList>();
		if (listData != null)
		{
			listData.FilteredList(bSINo, ref FilteredList);
		}

	    // When the filter result is empty, the sort is skipped and recommendTable and lVipBuyin
	    // keep their values from an earlier call.
	    if (FilteredList.Count > 0)
	    {
            FilteredList.Sort(AssignManager.Instance.Quick_Sort_Descending);
            recommendTable = GetRecommandTable(FilteredList);
	        lVipBuyin = GetVipBuyin(FilteredList);
        }
	}

	private void SortGoldTournaTable(byte bSINo)
	{
		TournamentList listData = DataHelper.Instance().Find<TournamentList>();
		if(null == listData) return;
		
		FilteredTournaList = listData.GetGoldTournaList();
		FilteredTournaList.Reverse();
	}
	
	public void SetScroll(LobbyManager.eLobby_Gold_Tab_Type goldTabType)
	{
		// The tab enum's integer value indexes the scroll arrays, so the wrappers from
		// GoldView_Center must be in eLobby_Gold_Tab_Type order.
		int curScroll = (int)goldTabType;
		
		if(null == _arrSuperScrollListWrapper && null == _arrUIScrollView)
		{
			_arrSuperScrollListWrapper = _GoldView_Center.GetSuperScrollListWrapper();
			_arrUIScrollView = new UIScrollView[_arrSuperScrollListWrapper.Length];
			for(int i = 0; i < _arrUIScrollView.Length; ++i)
			{
				_arrUIScrollView[i] = _arrSuperScrollListWrapper[i].transform.parent.GetComponent<UIScrollView>();
			}
		}
		
		for(int i = 0; i < _arrSuperScrollListWrapper.Length; ++i)
		{
			if(_arrSuperScrollListWrapper[i] != null)
			{
			OnOffSuperScroll(i, (i == curScroll));
		}
		}
		
		if(goldTabType != LobbyManager.eLobby_Gold_Tab_Type.Tab_Tourna)
{
		RefreshSelect();
	}
	}
	
	private void RefreshSelect()
	{
		int curScroll = (int)LobbyManager.Instance.CUR_GOLD_GAME_TYPE;
		
		UIScrollView scroll = _arrUIScrollView[curScroll];
		
		// A table number that is already chosen wins; otherwise the recommended table becomes the
		// current room.
		if(LobbyManager.Instance.CUR_ROOM_NUMBER != 0)
		{			
			ushort tableNo = (ushort)LobbyManager.Instance.CUR_ROOM_NUMBER;
			var tableData = DataHelper.Instance().Find<GameTableList>().Find(tableNo);
			
			if (tableData != null)
			{
				SendPacketManager.Send_LMCS_RoomListReq(tableData.bGSNo , tableData.wTableNo);
			}
			else
			{
				_GoldView_Center.SetSelect(null);
				
				RefreshSelect();
				return;
			}
			
		}
		else
		{
			if(recommendTable != null)
			{
				LobbyManager.Instance.CUR_ROOM_NUMBER = recommendTable.wTableNo;
				var tableData = DataHelper.Instance().Find<GameTableList>().Find(recommendTable.wTableNo);
				
				if(tableData != null)
				{
					SendPacketManager.Send_LMCS_RoomListReq(tableData.bGSNo, tableData.wTableNo);
				}
				
				Transform child = _arrSuperScrollListWrapper[curScroll].transform;
				
				if(null != child)
				{
					for(int i = 0, end = child.transform.childCount; i < end; ++i)
					{
						Transform child_transform = child.transform.GetChild(i);
						
						if(child_transform.gameObject.activeSelf)
						{
							BaseItemGold item = child_transform.GetComponent<BaseItemGold>();
							
							if(item.GetTableNumber() == recommendTable.wTableNo) 
							{
								_GoldView_Center.SetSelect(item);
							}
						}
					}
				}
			}
		}
		_DirTransform = scroll.transform;
		DirSelectSpringPosition();
	}

	private void OnOffSuperScroll(int index, bool active)
	{
		UIScrollView selectScroll = _arrUIScrollView[index];
		Transform selectGridTF = _arrSuperScrollListWrapper[index].transform;

		if(null == selectScroll || null == selectGridTF)
		{
			Debug.LogError("null == _arrUIScrollView[index] || null == _arrSuperScrollListWrapper[index]");
			return;
		}
		
        selectGridTF.gameObject.SetActive(active);
		
		if(active)
		{
			selectScroll.ResetPosition();
			
			_fHeight_CellHeight = _arrSuperScrollListWrapper[index].Grid.cellHeight;

			Vector3 localposTemp = selectScroll.transform.localPosition;
			_InitDirYpos = localposTemp.y;
			// Slide-in: the panel first springs 1,200 units below its resting y at strength 5,000.
			// onFinished then activates each active row's children and springs back to
			// _InitDirYpos, which RefreshSelect may have moved in the meantime.
			localposTemp.y = _InitDirYpos - 1200f;
			
			SpringPanel.Begin(selectScroll.gameObject, localposTemp, 5000f).onFinished = delegate()
			{
				for(int i = 0, end = selectGridTF.transform.childCount; i < end; ++i)
				{
					Transform child = selectGridTF.transform.GetChild(i);
					if(child.gameObject.activeSelf)
					{
						NGUITools.SetActiveChildren(child.gameObject, true);
					}
				}

				_DirTransform = selectScroll.transform;
				DirSpringPosition();
			};
		}	
	}
	
	public void SetScrollUserList(bool b)
	{
		_GoldView_Center.OnOffEmpty(false);
		
		// Index 3 is the fourth list wrapper, used here for the user list.
		Transform gridTF = _arrSuperScrollListWrapper[3].transform;
		gridTF.gameObject.SetActive(b);
		
		if(b)
		{	_arrUIScrollView[3].ResetPosition();
                int end = gridTF.childCount;
			
			int decreaseIndex = 0;

            for (int i = end - 1; i >= 0; i--)
			{
				Transform child = gridTF.transform.GetChild(i);
				
				if(child.gameObject.activeSelf)
				{
					NGUITools.SetActiveChildren(child.gameObject, true);

                    // Each active row's first child slides from x = 1,000 to 0 over 0.3 s. Delays
                    // step by 0.1 s starting with the last child, so three rows start at 0.1, 0.2
                    // and 0.3 s.
                    Vector3 targetPos = Vector3.right * 1000;

                    TweenPosition tweenPos = TweenPosition.Begin(child.GetChild(0).gameObject, 0.3f, targetPos);
					tweenPos.delay = (++decreaseIndex) * 0.1f;
					tweenPos.from = targetPos;
                    tweenPos.to = Vector3.zero;
                    tweenPos.method = UITweener.Method.Linear;
					tweenPos.ResetToBeginning();
				}
			}
		}
	}
	//===================SpringPosition=====================
	private void DirSelectSpringPosition()
	{
		int childIndex = iRecommendIdx;
		
		float fClipHalfLength = 0f;							//스크롤뷰 전체 길이/2
		float fCellHeight	 = _fHeight_CellHeight;			//그리드 셀의 높이
		float fClipLength = 0f;								//클립 길이
		float fMaxPosi = 0f;
		
		if(LobbyManager.Instance.CUR_ROOM_NUMBER != 0)
		{
			int idx = GetSelectTable(LobbyManager.Instance.CUR_ROOM_NUMBER);
			
			if(idx >= 0)
			{
				childIndex = idx;
			}
		}
		
		UIPanel _panel = _DirTransform.GetComponent<UIPanel>();
		fClipLength = _panel.GetViewSize().y;
		
		
		// Counted in rows: half the number of rows that fit in the view.
		fClipHalfLength = fClipLength / fCellHeight / 2;
		
		// Cap on the resting y: the start plus the height of the rows that do not fit in the view.
		fMaxPosi = _InitDirYpos + ((FilteredList.Count - fClipLength / fCellHeight) * fCellHeight);
		
		// Example: a view 420 high with 70-unit cells fits 6 rows, so the half is 3. Index 5 moves
		// the rest point by (5 - 3) * 70 = 140, and with 10 rows the cap is 4 * 70 = 280 past the
		// start. Indices up to 3 leave the list where it is.
		if(childIndex > fClipHalfLength) 
		{
			float tempPosY = (childIndex - fClipHalfLength) * fCellHeight;
			
			_InitDirYpos = _InitDirYpos + tempPosY;
			
			_InitDirYpos = _InitDirYpos > fMaxPosi ? fMaxPosi : _InitDirYpos;
			DirSpringPosition();
		}
	}
	
	
	private void DirSpringPosition()
	{
		// Restarted by name so only the latest spring target runs.
		StopCoroutine("IEDirSpringPosition");
		StartCoroutine("IEDirSpringPosition");

	}
	IEnumerator IEDirSpringPosition()
	{
		float delayTime = 0.1f;
		float springstrength = 10f;
		// The target y is read before the first wait, so later changes to _InitDirYpos take effect
		// only through another DirSpringPosition call.
		Vector3 pos = _DirTransform.localPosition;
		
		pos.y = _InitDirYpos;
		
		yield return YieldCache.WaitForSeconds(delayTime);
		SpringPanel.Begin(_DirTransform.gameObject, pos, springstrength);
        yield return YieldCache.WaitForSeconds(delayTime);
		// The loading indicator is cleared only after the list has been set in motion.
		PopupManager.Instance.ClearLoading();
	}
	
	public GoldView_Center GetGoldView_Center()
	{
		return _GoldView_Center;
	}
	
	public override void InitController()
	{
		base.InitController();
		
		if(viewBase != null)
		{
			_GoldView_Center = viewBase.GetComponent<GoldView_Center>();
		}
	}
	
	public override void InitWithSceneManager(GameObject __sceneManager)
	{
		base.InitWithSceneManager(__sceneManager);
		_LobbyScene = sceneManager.GetComponent<LobbyScene>();
	}
	
	public override void OnEventProcess(EParam eventType, string strParam0 = null)
	{
		switch (eventType)
		{
		case EParam.Evt_UpdateMoney:
			break;
		case EParam.Evt_LimitTimeOfferOff:
			break;
		case EParam.Evt_Purchase:
			break;
		case EParam.Evt_InBoxMsgReadAll:
			break;
		
		case EParam.Evt_InBoxMsgNew:
			break;
		case EParam.Evt_ChangeNickName:
			break;
		
		case EParam.Evt_ChangeAvatar:
			break;
		
		case EParam.Evt_TicketRedDot:
			break;
			
		case EParam.Evt_TicketCheckEnd:
			break;

		}
	}
}
