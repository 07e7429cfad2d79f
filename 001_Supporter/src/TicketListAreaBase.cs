/*
 * Holds the scroll view, grid, empty-list label and event callback that each list area fills and
 * uses.
 */
using UnityEngine;

public abstract class TicketListAreaBase : MonoBehaviour 
{
	protected UIScrollView		_scroll;
	protected UIGrid			_grid;
	protected UILabel			_lblNoItem;

	public TicketListEvent.OnTicketListEvent	_cbTicketListEvent	= null;

	protected TicketListAreaBase()
	{}
}
