/*
 * Generic bridge between a data list and a SuperScrollListWrapper. SetList gives the wrapper the
 * row count and the refresh callback, and OnItemRefresh pushes the entry at each shown index into
 * that row's BaseItemGold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class GoldItemControl<T> : MonoBehaviour
{
	[SerializeField]
	private SuperScrollListWrapper _SuperScrollListWrapper;

	[SerializeField]
	private GameObject _RefItem;

	protected List<T> _ListInfos;

	public virtual void SetList(List<T> listInfos, bool isRefreshAllItems = false)
	{
		_ListInfos = listInfos;
		if (_ListInfos == null)
		{
			Debug.LogError("Error SetList as ~~");
		}
		_SuperScrollListWrapper.SetRefreshCallback(OnItemRefresh);
		// Newly spawned rows have their children hidden right away.
		_SuperScrollListWrapper.SpawnNewList(_RefItem, _ListInfos.Count, 0f, false, delegate(List<Transform> trList)
		{
			for (int i = 0; i < trList.Count; i++)
			{
				NGUITools.SetActiveChildren(trList[i].gameObject, false);
			}
		});
		if (isRefreshAllItems)
		{
			_SuperScrollListWrapper.RefreshAllItems();
		}
	}

	public virtual void OnItemRefresh(GameObject go, int dataIndex)
	{
		// Indexes past the end are ignored; for example, with Count 3, dataIndex 3 is skipped.
		if (_ListInfos != null && dataIndex > _ListInfos.Count - 1)
		{
			return;
		}
		BaseItemGold component = go.GetComponent<BaseItemGold>();
		if ((bool)component)
		{
			component.SetItem(_ListInfos[dataIndex]);
		}
	}
}
