using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scroll list of rows made from one prefab. SpawnNewList makes a row per data entry under
/// its grid and hands each row and its data index to the refresh callback, as RefreshAllItems does.
/// Rows are added as NGUI adds children (made, then parented), so a row wakes before it is filled
/// even under a list that is hidden.
/// </summary>
public class SuperScrollListWrapper : MonoBehaviour
{
	public delegate void OnItemRefresh(GameObject __go, int __iIndex);

	private OnItemRefresh	_onItemRefresh;
	private List<Transform>	_listItem = new List<Transform>();
	private float			_fProgress = 0f;

	public UIGrid Grid
	{
		get { return GetComponentInChildren<UIGrid>(true); }
	}

	public UIScrollView ScrollView
	{
		get { return GetComponentInParent<UIScrollView>(); }
	}

	public float Progress
	{
		get { return _fProgress; }
	}

	public void SetRefreshCallback(OnItemRefresh __onItemRefresh)
	{
		_onItemRefresh = __onItemRefresh;
	}

	public void SetProgress(float __fProgress)
	{
		_fProgress = Mathf.Clamp01(__fProgress);
	}

	/// <summary>
	/// Replaces the rows with __iCount new ones, hands them to __onSpawned, then fills each one
	/// through the refresh callback.
	/// </summary>
	public void SpawnNewList(GameObject __goRefItem, int __iCount, float __fProgress = 0f, bool isScrollReset = true, System.Action<List<Transform>> __onSpawned = null)
	{
		for (int i = 0; i < _listItem.Count; i++)
		{
			if (_listItem[i] != null)
			{
				Destroy(_listItem[i].gameObject);
			}
		}
		_listItem.Clear();

		UIGrid grid = Grid;
		Transform parent = (grid != null) ? grid.transform : transform;
		for (int i = 0; i < __iCount; i++)
		{
			GameObject go = NGUITools.AddChild(parent.gameObject, __goRefItem);
			go.name = i.ToString();
			go.SetActive(true);
			_listItem.Add(go.transform);
		}
		SetProgress(isScrollReset ? 0f : __fProgress);

		if (grid != null)
		{
			grid.Reposition();
		}
		if (__onSpawned != null)
		{
			__onSpawned(_listItem);
		}
		RefreshAllItems();
	}

	public void RefreshAllItems()
	{
		if (_onItemRefresh == null)
		{
			return;
		}
		for (int i = 0; i < _listItem.Count; i++)
		{
			if (_listItem[i] != null)
			{
				_onItemRefresh(_listItem[i].gameObject, i);
			}
		}
	}
}
