// Stand-in for NGUI's UIInput: value shown on its label, selection, onChange/onSubmit fired with UIInput.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public static UIInput selection;

	[PrefabPart] public UILabel label;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public int characterLimit;

	protected string mValue = "";
	protected string mDefaultText;

	public string defaultText
	{
		get
		{
			if (mDefaultText == null) mDefaultText = label != null ? label.text : "";
			return mDefaultText;
		}
		set
		{
			mDefaultText = value;
			UpdateLabel();
		}
	}

	public string value
	{
		get { return mValue; }
		set { Set(value); }
	}

	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (value == isSelected) return;
			if (value)
			{
				if (selection != null) selection.OnSelect(false);
				OnSelect(true);
			}
			else OnSelect(false);
		}
	}

	/// <summary>
	/// No validation or input type is applied here. NGUI's UIInput can filter characters through
	/// its validation setting before storing the value.
	/// </summary>
	public void Set(string value, bool notify = true)
	{
		if (value == null) value = "";
		if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
		if (mValue == value) return;
		if (mDefaultText == null) mDefaultText = label != null ? label.text : "";
		mValue = value;
		UpdateLabel();
		if (notify) ExecuteOnChange();
	}

	protected void ExecuteOnChange()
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

	// Pressing Enter (a test calls this to stand for the keyboard's submit).
	public void Submit()
	{
		if (current != null) return;
		current = this;
		try
		{
			EventDelegate.Execute(onSubmit);
		}
		finally
		{
			current = null;
		}
	}

	protected virtual void OnSelect(bool isSelected)
	{
		if (isSelected)
		{
			if (mDefaultText == null) mDefaultText = label != null ? label.text : "";
			selection = this;
		}
		else if (selection == this) selection = null;
		UpdateLabel();
	}

	public void UpdateLabel()
	{
		if (label == null) return;
		label.text = (string.IsNullOrEmpty(mValue) && !isSelected) ? defaultText : mValue;
	}
}
