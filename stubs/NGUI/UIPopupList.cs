// Stand-in for NGUI's UIPopupList: items and the chosen value; onChange (UIPopupList.current set) on each change and once on the first frame; onOpen/onClose kept.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onOpen = new List<EventDelegate>();
	public List<EventDelegate> onClose = new List<EventDelegate>();

	string mSelectedItem = "";
	bool mStarted;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			TriggerCallbacks();
		}
	}

	// The first frame announces the starting value to the listeners added by then.
	protected void Update()
	{
		if (mStarted) return;
		mStarted = true;
		TriggerCallbacks();
	}

	void TriggerCallbacks()
	{
		if (current != null) return;
		current = this;
		try
		{
			EventDelegate.Execute(onChange);
		}
		finally
		{
			current = null;
		}
	}

	public void Clear()
	{
		items.Clear();
	}
}
