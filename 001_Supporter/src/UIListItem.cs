using UnityEngine;

/// <summary>
/// One row of a UIDraggablePanel2: the row's object.
/// </summary>
public class UIListItem
{
	public GameObject Target;
}
