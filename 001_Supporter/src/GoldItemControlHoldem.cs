/*
 * Concrete GameTable list control for Holdem. Both overrides only call the base, and
 * GoldView_Center finds this type with GetComponent.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoldItemControlHoldem : GoldItemControl<GameTable>
{
	public override void SetList(List<GameTable> listInfos, bool isRefreshAllItems = false)
	{
		base.SetList(listInfos, isRefreshAllItems);
	}

	public override void OnItemRefresh(GameObject go, int dataIndex)
	{
		base.OnItemRefresh(go, dataIndex);
	}
}
