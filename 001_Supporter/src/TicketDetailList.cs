/*
 * Shows a closable panel that lists a scrolling set of ticket detail rows. Show looks up the
 * panel, scroll view and grid by path, so it must run before SetScrollList. SetScrollList rebuilds
 * the grid from a template row for each ticket.
 */
using UnityEngine;

public class TicketDetailList : TicketListAreaBase
{
	private UIPanel _panel;

	private UIButton _btnClose;

	public itemTicketListDetail _refItem;

	/// <summary>
	/// Returns false before Show has found the panel.
	/// </summary>
	public bool isShow
	{
		get
		{
			if (_panel != null)
			{
				return _panel.gameObject.activeSelf;
			}
			return false;
		}
	}

	private void InitUI()
	{
		Util.SafeFindComponent(ref _scroll, base.transform, "panel/Scroll");
		Util.SafeFindComponent(ref _grid, base.transform, "panel/Scroll/grid");
		Util.SafeFindComponent(ref _panel, base.transform, "panel");
		Util.SafeFindComponent(ref _btnClose, base.transform, "panel/btnClose");
		EventDelegate.Add(_btnClose.onClick, OnClickClose);
	}

	public void OnClickClose()
	{
		_panel.gameObject.SetActive(value: false);
	}

	public void Show()
	{
		InitUI();
		_panel.gameObject.SetActive(value: true);
	}

	/// <summary>
	/// Destroys the existing rows and then clones _refItem once per ticket. After that it
	/// repositions the grid and scrolls back to the start, so an empty list leaves an empty grid.
	/// </summary>
	public void SetScrollList(dataTicketList data)
	{
		if (_grid.transform.childCount > 0)
		{
			NGUITools.DestroyChildren(_grid.transform);
		}
		Debug.Log("TicketDetailList::SetScrollList ListCnt:" + data.listTicket.Count);
		for (int i = 0; i < data.listTicket.Count; i++)
		{
			GameObject gameObject = Object.Instantiate(_refItem.gameObject);
			gameObject.transform.SetParent(_grid.transform);
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.position = Vector3.zero;
			gameObject.GetComponent<itemTicketListDetail>().SetItemInfo(data.listTicket[i]);
		}
		_grid.Reposition();
		_scroll.ResetPosition();
	}
}
