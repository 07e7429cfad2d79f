/*
 * Holds the main lobby view's references (tab, scroll views and list controllers) and its color
 * tables, with helpers to reset the scroll views and look up colors by name.
 */
using UnityEngine;

public class View_Main : ViewBase
{
	public TabGameType _tabGameType;

	public UIScrollView[] _mainScrollView;

	public UIPanel _panel_OverScroll;

	public UIButton btn_TournaDeselect;

	public ChanelList_Controller_Recommend _recommendListController;

	public ChanelList_Controller _holdemListController;

	public ChanelList_Controller _omahaListController;

	public ChanelList_Controller _tournaListController;

	public ChanelList_Controller _sitandgoListController;

	public ChanelList_Controller _tournaSpecialListController;

	public GameObject _royalHoldemTableItem;

	public GameObject _royalHoldemRankingUI;

	private int _startIndex;

	[Header("Color")]
	public CColor[] COLOR_LINES;

	public CColor[] COLOR_LABELS;

	public Color32 COLOR_TOGGLE_ON;

	public Color32 COLOR_BUTTON_FINISH;

	public Color32 COLOR_BUTTON_NORMAL;

	public Color32 COLOR_BIG;

	public Color32 COLOR_GTD;

	public Color32 COLOR_FREE;

	private Transform _DirTransform;

	private void Start()
	{
	}

	private void OnEnable()
	{
	}

	public void ResetPosition_ScrollView()
	{
		for (int i = 0; i < _mainScrollView.Length; i++)
		{
			// After ResetPosition, a spring of strength 10000 toward the new local position makes
			// the panel settle there almost at once.
			_mainScrollView[i].ResetPosition();
			Vector3 localPosition = _mainScrollView[i].transform.localPosition;
			SpringPanel.Begin(_mainScrollView[i].gameObject, localPosition, 10000f);
		}
	}

	public Color GetColorLine(string colorName)
	{
		Color result = Color.white;
		// Linear search: the first entry with an exactly equal name wins, and an unknown name
		// returns white.
		for (int i = 0; i < COLOR_LINES.Length; i++)
		{
			if (COLOR_LINES[i].name.Equals(colorName))
			{
				result = COLOR_LINES[i].color;
				break;
			}
		}
		return result;
	}

	public Color GetColorLabel(string colorName)
	{
		// Same lookup over COLOR_LABELS; for example, a name missing from the array gives
		// Color.white.
		Color result = Color.white;
		for (int i = 0; i < COLOR_LABELS.Length; i++)
		{
			if (COLOR_LABELS[i].name.Equals(colorName))
			{
				result = COLOR_LABELS[i].color;
				break;
			}
		}
		return result;
	}
}
