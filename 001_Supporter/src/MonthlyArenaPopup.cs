/*
 * Monthly arena popup that swaps sub-views created from a ChildPrefabSystem on its container. Each
 * enum value is used as an index into the model list, so the enum order must match the model list
 * order. Opening a view records it as active. Closing destroys the active view and returns to
 * MAIN, and only a close while MAIN is active restores the arena data and closes the popup. Packet
 * handlers refresh the MAIN view's data.
 */
using UnityEngine;

public class MonthlyArenaPopup : PopupBase
{
	private enum EMONTHLY_POPUP
	{
		MAIN = 0,
		DAILY_POINT,
		RANK,
		RULE,
		REWARD_INFO,
	}
	private EMONTHLY_POPUP _eActiveView;

	private ChildPrefabSystem _ChildPrefabSystem;
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		_ChildPrefabSystem = null;
	}
	
	protected override void Start()
	{
		base.Start();
		
		if( null == _ChildPrefabSystem )
		{
			_ChildPrefabSystem = _container.gameObject.GetComponent<ChildPrefabSystem>();
		}
	}

	public void OnClick_Close()
	{
		// For example, with RANK (2) active, a close destroys model 2 and returns to MAIN. A
		// second close then restores data and shuts the popup.
		int iIndex = (int)_eActiveView;
		if( iIndex > 0 )
		{
			_ChildPrefabSystem.listChildPrefabModel[ iIndex ].DoDestroy();
			_eActiveView = EMONTHLY_POPUP.MAIN;
		}
		else
		{
			ClassSingleton<MonthlyArena.Process>.Instance.RestoreData();
			base.ClosePopup();
		}
	}
	
	public override void ClosePopup()
	{
		// A generic close is routed through OnClick_Close, so it also steps back one view first.
		OnClick_Close();
	}
	
	public void OnClick_GetReward()
	{
		CreatePrefab( EMONTHLY_POPUP.DAILY_POINT );
	}
	
	public void OnClick_Rank()
	{
		CreatePrefab( EMONTHLY_POPUP.RANK );
	}
	
	public void OnClick_RewardInfo()
	{
		CreatePrefab( EMONTHLY_POPUP.REWARD_INFO );
	}
	
	public void OnClick_Rule()
	{
		CreatePrefab( EMONTHLY_POPUP.RULE );
	}
	
	public void OnClick_PlayNow()
	{
		ClassSingleton<MonthlyArena.Process>.Instance.OnClickEnterButton();
	}
	
	public void OnClick_Profile(int iUsn)
	{
		SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>().SendPacket_LMCS_AllGameStatisticsReq( iUsn );
	}
	
	#region / POPUP LIST
	
	private void CreatePrefab( EMONTHLY_POPUP eMonthly_Type )
	{
		_eActiveView = eMonthly_Type;
		int iNumber = (int)eMonthly_Type;
		_ChildPrefabSystem.listChildPrefabModel[iNumber].DoCreate();
	}
	#endregion
	
	#region / RECV
	// 유저 정보 받음
	public void OnPacket_LMSC_MonthlyArenaUserInfoRes()
	{
		// 유저 정보 뷰가 생성되어 있음
		if( null != _ChildPrefabSystem && 0 < _ChildPrefabSystem.listChildPrefabModel.Count )
		{
			// Assumes the MAIN model's instance exists and carries VMonthlyArenaMain. The count
			// check only ensures that index 0 is present.
			_ChildPrefabSystem.listChildPrefabModel[ (int)EMONTHLY_POPUP.MAIN ].prefabInstance.GetComponent<VMonthlyArenaMain>().SetData();
		}
	}
	// 정산 정보 받음
	public void OnPacket_LMSC_MonthlyArenaInfoRes()
	{
		if( null != _ChildPrefabSystem && 0 < _ChildPrefabSystem.listChildPrefabModel.Count )
		{
			_ChildPrefabSystem.listChildPrefabModel[ (int)EMONTHLY_POPUP.MAIN ].prefabInstance.GetComponent<VMonthlyArenaMain>().SetData();
		}
	}
	#endregion
}
