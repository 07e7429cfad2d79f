/*
 * Pages through five rule pages by sliding a grid horizontally, 1100 units per step, with arrow
 * buttons. Each move clamps the grid offset, tweens the grid, recolors the arrows and derives the
 * page index from the offset. DirText uses that index to replay an entrance animation on the
 * page's first two children. Start must run InitUI and DirInit before DirText(0), because DirText
 * reads the page array that DirInit builds.
 */
using UnityEngine;

public class VMonthlyArena_RulePopup : MonoBehaviour
{
	private readonly int PAGE_X = 1100;

	private readonly int MAX_PAGE = 5;

	private UIEventTrigger _btnLeft;

	private UIEventTrigger _btnRight;

	private UIEventTrigger _btnClose;

	private GameObject _objGridPage;

	/// <summary>
	/// Local x offset of the grid, a multiple of -PAGE_X from 0 to -4400. The page index is this
	/// value divided by -PAGE_X, so -2200 is page 2.
	/// </summary>
	private int _iCurrentPosX;

	/// <summary>
	/// Set to -1 so that the first DirText(0) call runs the animation.
	/// </summary>
	private int oldIndex = -1;

	private GameObject[] _PageObject;

	private void Start()
	{
		InitUI();
		InitEvent();
		DirInit();
		DirText(0);
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void InitUI()
	{
		Transform transform = base.transform;
		Util.SafeFindComponent(ref _btnLeft, transform, "trPopup/trButton/sprArrowL");
		Util.SafeFindComponent(ref _btnRight, transform, "trPopup/trButton/sprArrowR");
		Util.SafeFindComponent(ref _btnClose, transform, "trPopup/trTitle/sprClose");
		Util.SafeFindGameObject(ref _objGridPage, transform, "trPopup/VRulePage/Grid");
	}

	private void InitEvent()
	{
		MonthlyArenaPopup component = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.MONTHLY_ARENA_POPUP).GetComponent<MonthlyArenaPopup>();
		if (!(component == null))
		{
			EventDelegate.Add(_btnClose.onPress, component.OnClick_Close);
			// The arrow events, like the close event, are registered only when the
			// MonthlyArenaPopup is found.
			EventDelegate.Add(_btnLeft.onPress, OnClick_Left);
			EventDelegate.Add(_btnRight.onPress, OnClick_Right);
		}
	}

	private void OnClick_Left()
	{
		// Moving left raises the offset and clamps it at 0, the first page.
		_iCurrentPosX += PAGE_X;
		if (_iCurrentPosX > 0)
		{
			_iCurrentPosX = 0;
		}
		MovePage();
		DirText(_iCurrentPosX / -PAGE_X);
	}

	private void OnClick_Right()
	{
		_iCurrentPosX -= PAGE_X;
		// Clamps at -(1100 × 4) = -4400, the offset of the last of five pages.
		if (_iCurrentPosX < -(PAGE_X * (MAX_PAGE - 1)))
		{
			_iCurrentPosX = -(PAGE_X * (MAX_PAGE - 1));
		}
		MovePage();
		DirText(_iCurrentPosX / -PAGE_X);
	}

	private void MovePage()
	{
		float time = 0.2f;
		iTween.MoveTo(_objGridPage, iTween.Hash("x", _iCurrentPosX, "time", time, "easeType", iTween.EaseType.linear, "isLocal", true, "space", Space.Self));
		ConditionalArrowButton();
	}

	private void ConditionalArrowButton()
	{
		int num = -(PAGE_X * (MAX_PAGE - 1));
		int num2 = 0;
		float duration = 0.5f;
		GameObject gameObject = _btnLeft.gameObject;
		GameObject gameObject2 = _btnRight.gameObject;
		// The arrow pointing past an end is tinted gray; between the ends both arrows are white.
		if (_iCurrentPosX == num)
		{
			TweenColor.Begin(gameObject, duration, Color.white);
			TweenColor.Begin(gameObject2, duration, Color.gray);
		}
		else if (_iCurrentPosX == num2)
		{
			TweenColor.Begin(gameObject, duration, Color.gray);
			TweenColor.Begin(gameObject2, duration, Color.white);
		}
		else
		{
			TweenColor.Begin(gameObject, duration, Color.white);
			TweenColor.Begin(gameObject2, duration, Color.white);
		}
	}

	private void DirInit()
	{
		string[] array = new string[5]
		{
			"trPopup/VRulePage/Grid/Page0",
			"trPopup/VRulePage/Grid/Page1",
			"trPopup/VRulePage/Grid/Page2",
			"trPopup/VRulePage/Grid/Page3",
			"trPopup/VRulePage/Grid/Page4"
		};
		_PageObject = new GameObject[MAX_PAGE];
		for (int i = 0; i < MAX_PAGE; i++)
		{
			// Each page path must resolve, or this line throws.
			_PageObject[i] = base.transform.Find(array[i]).gameObject;
		}
	}

	private void DirText(int index)
	{
		if (oldIndex == index)
		{
			return;
		}
		// Indexes at or beyond MAX_PAGE play no animation but still update oldIndex.
		GameObject gameObject = ((index < MAX_PAGE) ? _PageObject[index] : null);
		if (null != gameObject)
		{
			float num = 20f;
			float duration = 0.4f;
			// Child 0 starts 20 units above its target y of 225 and slides down to it; child 1
			// starts 20 units below -22 and slides up. Each page therefore needs at least two
			// children.
			Transform child = gameObject.transform.GetChild(0);
			Vector3 localPosition = child.localPosition;
			localPosition.y = 225f + num;
			child.localPosition = localPosition;
			localPosition.y -= num;
			TweenPosition.Begin(child.gameObject, duration, localPosition);
			// The zero-duration tween puts alpha at 0 at once. The next tween then fades to 1 over
			// 0.4 seconds after a 0.1-second delay.
			TweenAlpha.Begin(child.gameObject, 0f, 0f, 0f);
			TweenAlpha.Begin(child.gameObject, duration, 1f, 0.1f);
			Transform child2 = gameObject.transform.GetChild(1);
			Vector3 localPosition2 = child2.localPosition;
			localPosition2.y = -22f - num;
			child2.localPosition = localPosition2;
			localPosition2.y += num;
			TweenPosition.Begin(child2.gameObject, duration, localPosition2);
			TweenAlpha.Begin(child2.gameObject, 0f, 0f, 0f);
			TweenAlpha.Begin(child2.gameObject, duration, 1f, 0.1f);
		}
		oldIndex = index;
	}
}
