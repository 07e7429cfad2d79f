// Stand-in for NGUI's UIEventTrigger: EventDelegate lists run from the OnHover/OnPress/OnClick messages, UIEventTrigger.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onHoverOver = new List<EventDelegate>();
	public List<EventDelegate> onHoverOut = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>
	/// Only hover, press and click run lists here. NGUI also offers select, double click, drag and
	/// drop lists.
	/// </summary>
	void Run(List<EventDelegate> list)
	{
		if (current != null) return;
		current = this;
		try
		{
			EventDelegate.Execute(list);
		}
		finally
		{
			current = null;
		}
	}

	void OnHover(bool isOver)
	{
		Run(isOver ? onHoverOver : onHoverOut);
	}

	void OnPress(bool pressed)
	{
		Run(pressed ? onPress : onRelease);
	}

	void OnClick()
	{
		Run(onClick);
	}
}
