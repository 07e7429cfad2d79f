/*
 * Runs a conveyor of reward blocks under a fixed press point: the grid tweens left one block width
 * per step and blocks leaving the left edge are moved to the right end with new prize data.
 * Callers use InitUI, then SetBlockDataList to create the blocks, then Ani_Run to move and
 * Ani_Stop to recycle. While moving, Update highlights the block under the point, and after the
 * last step the block there starts its reward effect and the game group is told the move ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGame_CtlTile : MonoBehaviour
{
	MiniGame_GameGroup m_MiniGame_GameGroup;
	public  GameObject _refTile;
	private Queue<GameObject> _queueInfo 									= new Queue<GameObject>()		;
	public 	int _iBlockWidth												= 95							;
	private UIGrid _grid;
	private TweenPosition _gridTP;
	private Transform _trPressPoint;
	private bool _isAnimation												= false							;

	public int	_iUpdateBlockIdx;
	int m_EndIndex;
	//temp
	private List<API_MiniGame_BasicInfo_Res.Distance_Prize> _listInfo;
	public void InitUI(MiniGame_GameGroup miniGame_GameGroup)
	{
		m_MiniGame_GameGroup = miniGame_GameGroup;
		Util.SafeFindComponent<UIGrid>(ref _grid, transform, "grid");
		Util.SafeFindComponent<TweenPosition>(ref _gridTP, transform, "grid");
		_trPressPoint = Util.FindTransform(transform, "point");

		Vector3 vPos = _grid.transform.localPosition;

		// The grid starts at x -785; all later positions are offsets from the tweened grid
		// position.
		vPos.x = -785;
		_grid.transform.localPosition = vPos;
	}
	private void InitPressBlock()
	{
		int iPoint = (int)_trPressPoint.localPosition.x;
		int iGridPos = (int)_grid.transform.localPosition.x;
		GameObject goPreInfo = null;
		foreach(GameObject goInfo in _queueInfo)
		{
			Vector3 vPos = goInfo.transform.localPosition;
			
			
			// A block is under the point when the point lies strictly inside [grid x + block x, +
			// 95]; e.g. grid -785, block 760, point 0 gives -25 < 0 < 70. The previous block in
			// the queue gets unpressed.
			if(iGridPos + vPos.x < iPoint && iGridPos + vPos.x + _iBlockWidth > iPoint)
			{
				goInfo.GetComponent<itemMiniGameBlock>().SetPress(true, true);
				if(goPreInfo != null)
					goPreInfo.GetComponent<itemMiniGameBlock>().SetPress(false, false);
				break;
			}
			goPreInfo = goInfo;
		}
	}
	void Update()
	{
		CheckPressBlock();
	}
	private void CheckPressBlock()
	{
		// Highlighting only runs while a move is in progress.
		if(_isAnimation == false)
			return;
		int iPoint = (int)_trPressPoint.localPosition.x;
		int iGridPos = (int)_grid.transform.localPosition.x;
		GameObject goPreInfo = null;
		foreach(GameObject goInfo in _queueInfo)
		{
			Vector3 vPos = goInfo.transform.localPosition;
			
			
			if(iGridPos + vPos.x < iPoint && iGridPos + vPos.x + _iBlockWidth > iPoint)
			{
				goInfo.GetComponent<itemMiniGameBlock>().SetPress(true, false);
				if(goPreInfo != null)
					goPreInfo.GetComponent<itemMiniGameBlock>().SetPress(false, false);
				break;
			}
			goPreInfo = goInfo;
		}
	}
	private void CheckCompleteBlock()
	{
		itemMiniGameBlock mBlock = null;
		int iPoint = (int)_trPressPoint.localPosition.x;
		int iGridPos = (int)_grid.transform.localPosition.x;
		foreach(GameObject goInfo in _queueInfo)
		{
			Vector3 vPos = goInfo.transform.localPosition;
			
			
			if(iGridPos + vPos.x < iPoint && iGridPos + vPos.x + _iBlockWidth > iPoint)
			{
				mBlock = goInfo.GetComponent<itemMiniGameBlock>();
				if(mBlock != null)
				{
					// Starts the block's effect, passing whether it carries any items.
					mBlock.DirStartitemBlock(mBlock.ITEM_COUNT > 0 );	
				}			
				break;
			}
		}
	}
	/// <summary>
	/// Moves the grid one block width left over fAniBlockTime; onFinished is cleared first so only
	/// one handler fires per step.
	/// </summary>
	public void Ani_Run()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_HORSE_MOVE);
		_isAnimation = true;
		Vector3 vPos = _grid.transform.localPosition;
		_gridTP.from = vPos;
		_gridTP.to = new Vector3(vPos.x - _iBlockWidth, vPos.y, vPos.z);
		_gridTP.style = UITweener.Style.Once;
		_gridTP.duration = MiniGame.Define.fAniBlockTime;
		_gridTP.enabled = true;
		_gridTP.ignoreTimeScale = false;
		_gridTP.onFinished.Clear();
		EventDelegate.Add(_gridTP.onFinished, onFinished);
		_gridTP.ResetToBeginning();


	}
	/// <summary>
	/// Sets how many steps to take; Ani_Run(3) runs three tweens, while 0 or 1 still run one step.
	/// </summary>
	public void Ani_Run(int iBlockCount)
	{
		m_EndIndex = iBlockCount;
	
		Ani_Run ();

	}

	public void onFinished()
	{
		// Each finished step counts down; at 0 or below the move ends, the group is notified and
		// the block under the point is triggered.
		--m_EndIndex;
		if(m_EndIndex > 0 )
		{
			Ani_Run();
		}
		else
		{
			m_MiniGame_GameGroup.Aniamtion_Complete();
			CheckCompleteBlock();
		}
	}
	
	public void Ani_Stop()
	{
		// Stops highlighting and recycles blocks that have moved past the left edge.
		_isAnimation = false;
		RepositionBlock();
	}
	public void SetBlockDataList(List<API_MiniGame_BasicInfo_Res.Distance_Prize> infos)
	{
		// A null list is ignored; a short list only logs an error and blocks are still built.
		if(infos == null)
			return;
		if(infos.Count < MiniGame.Define.MAX_ITEM_COUNT)
		{
			Debug.LogError("MiniGame List  Count Error");
		}
		_listInfo = infos;
		CreateBlocks();
		
		InitPressBlock();
	}
	void CreateBlocks()
	{
		int iYetIndex = 0;
		int iCount = ClassSingleton<ObserverMiniGame>.Instance.userInfo.TotalDistance;
		// Starting prize slot is total distance / 10 wrapped by BLOCK_CNT; e.g. distance 57 gives
		// slot 5 when BLOCK_CNT is above 5.
		iYetIndex = (int)(iCount/10) + MiniGame.Define.BLOCK_CNT;
		iYetIndex %= MiniGame.Define.BLOCK_CNT;
		for(int i=0; i<MiniGame.Define.MAX_ITEM_COUNT; ++i)
		{
			GameObject mPrefab = NGUITools.AddChild(_grid.gameObject, _refTile);
			mPrefab.SetActive(true);
			itemMiniGameBlock itemMinigameBlock = mPrefab.GetComponent<itemMiniGameBlock>();
            API_MiniGame_BasicInfo_Res.Distance_Prize info =  GetBlockInfo(iYetIndex +i);
			// Block i stands for distance TotalDistance + 10i - 30, so the first three blocks lie
			// behind the player's position.
			API_MiniGame_BasicInfo_Res.TotalDistance_Prize totalinfo = GetBlockTotalInfo(iCount + i* 10);
			int iTotalDistance = GetTotalDistance(iCount + i * 10);
			itemMinigameBlock.SetItem(info,totalinfo,iTotalDistance);
	
			_queueInfo.Enqueue(mPrefab);
			// Ends at the last created slot so recycling continues from the next one.
			_iUpdateBlockIdx = (iYetIndex +i);
		}
		_grid.Reposition();
	}
	private API_MiniGame_BasicInfo_Res.Distance_Prize GetBlockInfo(int iBlockIdx)
	{
		API_MiniGame_BasicInfo_Res.Distance_Prize info=null;
		try{
			int iListCnt = ClassSingleton<ObserverMiniGame>.Instance.basicInfo.Distance_PrizeInfo.Length;
			// Slots below 4 get no prize; others wrap over the list, e.g. slot 6 with 3 prizes
			// uses entry 2. An empty list throws on the modulo and is logged, returning null.
			int iIndex = -4 + iBlockIdx;
			if(iIndex < 0)
			{
				return null;
			}
			iIndex = iIndex % iListCnt;
			info = ClassSingleton<ObserverMiniGame>.Instance.basicInfo.Distance_PrizeInfo[iIndex];
		}
		catch{
			Debug.LogError("MiniGame_CtlTile:;GetBlockInfo idx:" +iBlockIdx);
		}
		return info;
	}
	private API_MiniGame_BasicInfo_Res.TotalDistance_Prize GetBlockTotalInfo(int totalDistance)
	{
		API_MiniGame_BasicInfo_Res.TotalDistance_Prize info=null;
		try{
			// Finds the total-distance prize whose distance equals the value shifted back 30;
			// negative or unmatched distances give null.
			int iBaseDistance = GetTotalDistance(totalDistance);
			if(iBaseDistance < 0)
			{
				return null;
			}
			int iTotalDistanceCnt = ClassSingleton<ObserverMiniGame>.Instance.basicInfo.TotalDistance_PrizeInfo.Length;
			for(int i=0; i< iTotalDistanceCnt; ++i)
			{
				if(ClassSingleton<ObserverMiniGame>.Instance.basicInfo.TotalDistance_PrizeInfo[i].Distance == iBaseDistance)
				{
					info = ClassSingleton<ObserverMiniGame>.Instance.basicInfo.TotalDistance_PrizeInfo[i];
					break;
				}
			}

		}
		catch{
			Debug.LogError("totalDistance + DEFAULT_PASS_BLOCK * 10:"+ totalDistance+ (-30));
		}
		return info;
	}

	int GetTotalDistance(int totalDistance)
	{
		
		// Shifts back three blocks of 10; e.g. 57 becomes 27.
		int iPass = -3;		
		return totalDistance + (iPass * 10);
	}

	void RepositionBlock()
	{
		// iYet starts at the block slot after the ones still ahead, counted from the current roll
		// number.
		int iYet = MiniGame.Define.MAX_ITEM_COUNT - ClassSingleton<ObserverMiniGame>.Instance.gamePlayInfo.RollNumber;
		int iLeftWidth = -850; //왼쪽 
		int iPos = (int)_grid.transform.localPosition.x;
		bool isActive = true;
		int iTotalCount = ClassSingleton<ObserverMiniGame>.Instance.userInfo.TotalDistance;
		while(isActive)
		{
			GameObject goInfo = _queueInfo.Peek();

			Vector3 vPos = goInfo.transform.localPosition;
			// Front blocks left of -850 on screen are moved MAX_ITEM_COUNT widths right, given the
			// next slot's data and re-queued at the back, until the front block is back in view.
			if(vPos.x + iPos < iLeftWidth)
			{
				itemMiniGameBlock itemMinigameBlock = goInfo.GetComponent<itemMiniGameBlock>();
				goInfo.transform.localPosition = new Vector3(vPos.x + MiniGame.Define.MAX_ITEM_COUNT*_iBlockWidth, vPos.y, vPos.z);

				++_iUpdateBlockIdx;
				API_MiniGame_BasicInfo_Res.Distance_Prize info2 =  GetBlockInfo(_iUpdateBlockIdx);
				API_MiniGame_BasicInfo_Res.TotalDistance_Prize totalinfo = GetBlockTotalInfo(iTotalCount + iYet *10);
				int iTotalDistance = GetTotalDistance(iTotalCount + iYet * 10);



				itemMinigameBlock.SetItem(info2,totalinfo,iTotalDistance);

				
				_queueInfo.Dequeue();
				_queueInfo.Enqueue(goInfo);
				++iYet;
			}
			else
			{
				isActive = false;
			}
		}

	}
}
