// Stand-in for NGUI's UIProgressBar and UISlider: a value 0..1 (in steps), onChange fired with UIProgressBar.current set once started.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public static UIProgressBar current;

	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;
	bool mStarted;

	/// <summary>
	/// No foreground or thumb widget follows the value here. NGUI's bar resizes its foreground and
	/// moves its thumb.
	/// </summary>
	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set { Set(value, true); }
	}

	protected void Start()
	{
		mStarted = true;
	}

	public void Set(float val, bool notify = true)
	{
		val = Mathf.Clamp01(val);
		if (mValue == val) return;
		float before = value;
		mValue = val;
		if (mStarted && notify && before != value && current == null)
		{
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
	}
}

public class UISlider : UIProgressBar
{
}
