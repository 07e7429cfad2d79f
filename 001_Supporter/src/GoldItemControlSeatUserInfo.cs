/*
 * Concrete CGoldUserInfo list control for seated users. Both overrides only call the base, and
 * GoldView_Center finds it on the fourth wrapper's parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoldItemControlSeatUserInfo : GoldItemControl<CGoldUserInfo>
{
	public override void SetList(List<CGoldUserInfo> listInfos, bool isRefreshAllItems = false)
	{
		base.SetList(listInfos, isRefreshAllItems);
	}

	public override void OnItemRefresh(GameObject go, int dataIndex)
	{
		base.OnItemRefresh(go, dataIndex);
	}
}
