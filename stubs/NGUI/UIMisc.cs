// Stand-in for small NGUI components: UIWidgetContainer, UIRoot, UICamera, UISpriteAnimation, UITextList, UIDragScrollView.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public int activeHeight { get { return manualHeight; } }
}

public class UICamera : MonoBehaviour
{
	// Last point that an event hit; with no raycasting here it stays as a test or the code sets it.
	public static RaycastHit lastHit;

	public LayerMask eventReceiverMask = -1;
}

public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix = "";
}

public class UITextList : MonoBehaviour
{
	public int paragraphHistory = 100;

	readonly List<string> mParagraphs = new List<string>();

	public List<string> paragraphs { get { return mParagraphs; } }

	public void Add(string text)
	{
		mParagraphs.Add(text);
		if (mParagraphs.Count > paragraphHistory) mParagraphs.RemoveAt(0);
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
