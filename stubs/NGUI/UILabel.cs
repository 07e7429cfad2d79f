// Stand-in for NGUI's UILabel: text, font size, alignment and effect as state; no glyphs are laid out.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
		Outline8,
	}

	string mText = "";

	public int fontSize = 16;
	public int spacingX;
	public int spacingY;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (autoResizeBoxCollider) ResizeCollider();
		}
	}

	// Without a layout the position can't be told; the label's first [url=...] link is taken.
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		int start = mText.IndexOf("[url=");
		if (start < 0) return null;
		start += 5;
		int end = mText.IndexOf(']', start);
		return end < 0 ? null : mText.Substring(start, end - start);
	}

	// Shows the value of the popup list whose onChange is running.
	public void SetCurrentSelection()
	{
		if (UIPopupList.current != null) text = UIPopupList.current.value;
	}

	public void Update() { }
}
