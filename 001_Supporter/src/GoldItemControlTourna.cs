/*
 * Concrete TournamentInfo list control. Both overrides only call the base, and GoldView_Center
 * finds it on the third wrapper's parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoldItemControlTourna : GoldItemControl<TournamentInfo>
{
	public override void SetList(List<TournamentInfo> listInfos, bool isRefreshAllItems = false)
	{
		base.SetList(listInfos, isRefreshAllItems);
	}

	public override void OnItemRefresh(GameObject go, int dataIndex)
	{
		base.OnItemRefresh(go, dataIndex);
	}
}
