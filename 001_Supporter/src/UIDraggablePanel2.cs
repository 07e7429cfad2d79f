using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list panel: Init makes one row per entry from the template row and hands each to the
/// caller to fill.
/// </summary>
public class UIDraggablePanel2 : MonoBehaviour
{
	public GameObject	TemplatePrefab;
	public Transform	trItemParent;

	private List<UIListItem> _listItem = new List<UIListItem>();

	public List<UIListItem> ItemList
	{
		get { return _listItem; }
	}

	public void Init(int __iCount, System.Action<UIListItem, int> __onItemInit)
	{
		RemoveAll();
		Transform parent = (trItemParent != null) ? trItemParent : transform;
		for (int i = 0; i < __iCount; i++)
		{
			UIListItem item = new UIListItem();
			item.Target = (GameObject)Instantiate(TemplatePrefab, parent);
			item.Target.name = i.ToString();
			item.Target.SetActive(true);
			_listItem.Add(item);
			if (__onItemInit != null)
			{
				__onItemInit(item, i);
			}
		}
	}

	public void RemoveAll()
	{
		for (int i = 0; i < _listItem.Count; i++)
		{
			if (_listItem[i].Target != null)
			{
				Destroy(_listItem[i].Target);
			}
		}
		_listItem.Clear();
	}

	/// <summary>
	/// Lays the rows out again through the parent's UIGrid, when there is one.
	/// </summary>
	public void UpdatePosition()
	{
		Transform parent = (trItemParent != null) ? trItemParent : transform;
		UIGrid grid = parent.GetComponent<UIGrid>();
		if (grid != null)
		{
			grid.Reposition();
		}
	}
}
