/*
 * Shows the monthly arena ranking. Four tab buttons choose the current month or one of the three
 * previous months, the top three rankers fill the left side, and the full list is drawn by the
 * scroll view on the right. Start binds the UI by path, labels the tabs, wires events and requests
 * month 0; each later tab change requests its month with UpdateRankingList as the callback.
 * UpdateRankingList reads the current list from PacketData, fills the three ranker slots and tells
 * the scroll view whether the local user is among them before rebuilding it. Close and profile
 * actions go to the MonthlyArenaPopup found through PopupManager.
 */
using System;
using System.Collections.Generic;
using MonthlyArena;
using MonthlyArena.Data;
using UnityEngine;

public class VMonthlyArena_RankPopup : MonoBehaviour
{
	public const int MAX_BEFORE_MONTH_CNT = 4;

	public const int MAX_RANKING_USER_CNT = 3;

	/// <summary>
	/// Index 0 is the current-month tab and indexes 1 to 3 are the tabs for one to three months
	/// earlier. _lblTopLabels uses the same indexes.
	/// </summary>
	private UIEventTrigger[] _btnTopButtons = new UIEventTrigger[4];

	private UILabel[] _lblTopLabels = new UILabel[4];

	private UITexture[] _texAvatar = new UITexture[3];

	private UILabel[] _lblNickName = new UILabel[3];

	private UILabel[] _lblPoint = new UILabel[3];

	/// <summary>
	/// Holds the user numbers of the three shown rankers. A 0 marks an empty slot, so
	/// OnClickUserInfo opens no profile for it.
	/// </summary>
	private int[] _iRankUsn = new int[3];

	private MontylyArenaRankListView_Lobby _scrViewRanking;

	private UIEventTrigger _btnClose;

	/// <summary>
	/// Starts at 0, which matches the month requested in Start.
	/// </summary>
	private int _iActiveMonthButton;

	private Color COLOR_DEACTIVE = NGUIMath.HexToColor(2324206847u);

	private Color COLOR_ACTIVE = Color.white;

	private Color COLOR_DEACTIVE_FONT = NGUIMath.HexToColor(2072885503u);

	private Color COLOR_ACTIVE_FONT = Color.white;

	private Color COLOR_DEACTIVE_FONT_EFFECT = Color.black;

	private Color COLOR_ACTIVE_FONT_EFFECT = NGUIMath.HexToColor(724911615u);

	private void Start()
	{
		InitUI();
		InitEvent();
		DataHelper.Instance().FindOrCreateNew<PacketData>().Get_ArenaRankingList(0, UpdateRankingList);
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
		Util.SafeFindComponent(ref _btnTopButtons[0], transform, "trPopup/trTopButton/btnNowRanking");
		Util.SafeFindComponent(ref _btnTopButtons[1], transform, "trPopup/trTopButton/btnBefore1");
		Util.SafeFindComponent(ref _btnTopButtons[2], transform, "trPopup/trTopButton/btnBefore2");
		Util.SafeFindComponent(ref _btnTopButtons[3], transform, "trPopup/trTopButton/btnBefore3");
		Util.SafeFindComponent(ref _lblTopLabels[0], transform, "trPopup/trTopButton/btnNowRanking/lblName");
		Util.SafeFindComponent(ref _lblTopLabels[1], transform, "trPopup/trTopButton/btnBefore1/lblName");
		Util.SafeFindComponent(ref _lblTopLabels[2], transform, "trPopup/trTopButton/btnBefore2/lblName");
		Util.SafeFindComponent(ref _lblTopLabels[3], transform, "trPopup/trTopButton/btnBefore3/lblName");
		Util.SafeFindComponent(ref _texAvatar[0], transform, "trPopup/trLeft/trRankArea/Ranker1/sprAvatarBG/texAvatar");
		Util.SafeFindComponent(ref _texAvatar[1], transform, "trPopup/trLeft/trRankArea/Ranker2/sprAvatarBG/texAvatar");
		Util.SafeFindComponent(ref _texAvatar[2], transform, "trPopup/trLeft/trRankArea/Ranker3/sprAvatarBG/texAvatar");
		Util.SafeFindComponent(ref _lblNickName[0], transform, "trPopup/trLeft/trRankArea/Ranker1/lblNick");
		Util.SafeFindComponent(ref _lblNickName[1], transform, "trPopup/trLeft/trRankArea/Ranker2/lblNick");
		Util.SafeFindComponent(ref _lblNickName[2], transform, "trPopup/trLeft/trRankArea/Ranker3/lblNick");
		Util.SafeFindComponent(ref _lblPoint[0], transform, "trPopup/trLeft/trRankArea/Ranker1/lblPoint");
		Util.SafeFindComponent(ref _lblPoint[1], transform, "trPopup/trLeft/trRankArea/Ranker2/lblPoint");
		Util.SafeFindComponent(ref _lblPoint[2], transform, "trPopup/trLeft/trRankArea/Ranker3/lblPoint");
		Util.SafeFindComponent(ref _scrViewRanking, transform, "trPopup/trRight/trRankArea/MonthlyArenaRankListView");
		Util.SafeFindComponent(ref _btnClose, transform, "trPopup/trTitle/sprClose");
		InitTopButton();
	}

	/// <summary>
	/// Steps the month back one at a time, wrapping to 12 and decrementing the year whenever the
	/// month reaches 0. From month 2, subtracting 3 gives 1, then 12 of the previous year, then 11.
	/// The result is the year, a dot and the month, with no zero padding.
	/// </summary>
	private string GetSubMonth(DateTime date, int iSubValue)
	{
		int num = date.Month;
		int num2 = date.Year;
		for (int i = 0; i < iSubValue; i++)
		{
			num--;
			if (num <= 0)
			{
				num = 12;
				num2--;
			}
		}
		return $"{num2}.{num}";
	}

	private void InitTopButton()
	{
		// Shifts UTC by nine hours before deriving the month labels. Index 0 is skipped, so the
		// current-month tab keeps its label from the scene.
		DateTime date = DateTime.UtcNow.AddHours(9.0);
		for (int i = 1; i < 4; i++)
		{
			string subMonth = GetSubMonth(date, i);
			_lblTopLabels[i].text = string.Format(StringPack.GetString("STRING_DEFORMED_HOLDEM_MAIN_STR57"), subMonth);
		}
	}

	private void InitEvent()
	{
		EventDelegate.Add(_btnTopButtons[0].onPress, OnClickRank);
		EventDelegate.Add(_btnTopButtons[1].onPress, OnClickRank);
		EventDelegate.Add(_btnTopButtons[2].onPress, OnClickRank);
		EventDelegate.Add(_btnTopButtons[3].onPress, OnClickRank);
		// The close button is wired only when the MonthlyArenaPopup is found; the tab events above
		// are wired regardless.
		MonthlyArenaPopup component = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.MONTHLY_ARENA_POPUP).GetComponent<MonthlyArenaPopup>();
		if (!(component == null))
		{
			EventDelegate.Add(_btnClose.onPress, component.OnClick_Close);
		}
	}

	public void OnClickUserInfo()
	{
		int num = 0;
		// Maps the pressed background sprite's name to a stored user number. Any other name leaves
		// 0, and 0 also marks an empty slot, so in both cases no profile opens.
		switch (UIEventTrigger.current.name.ToString())
		{
		case "sprBG1":
			num = _iRankUsn[0];
			break;
		case "sprBG2":
			num = _iRankUsn[1];
			break;
		case "sprBG3":
			num = _iRankUsn[2];
			break;
		}
		MonthlyArenaPopup component = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.MONTHLY_ARENA_POPUP).GetComponent<MonthlyArenaPopup>();
		if (!(component == null) && num != 0)
		{
			component.OnClick_Profile(num);
		}
	}

	private void OnClickRank()
	{
		int num = 0;
		// The default branch covers btnNowRanking and any unknown name, and both map to the
		// current month.
		switch (UIEventTrigger.current.name.ToString())
		{
		case "btnBefore1":
			num = 1;
			break;
		case "btnBefore2":
			num = 2;
			break;
		case "btnBefore3":
			num = 3;
			break;
		default:
			num = 0;
			break;
		}
		// A request is sent only when the selection changes, so pressing the already active tab
		// does nothing. The tab colors update in the same step.
		if (_iActiveMonthButton != num)
		{
			_iActiveMonthButton = num;
			DataHelper.Instance().FindOrCreateNew<PacketData>().Get_ArenaRankingList(_iActiveMonthButton, UpdateRankingList);
			UpdateTopButtonState(_iActiveMonthButton);
		}
	}

	private void UpdateTopButtonState(int iActiveButton)
	{
		// Exactly one tab, the one matching iActiveButton, gets the active colors; the other three
		// get the inactive ones.
		for (int i = 0; i < 4; i++)
		{
			if (iActiveButton == i)
			{
				_btnTopButtons[i].gameObject.GetComponent<UISprite>().color = COLOR_ACTIVE;
				_lblTopLabels[i].color = COLOR_ACTIVE_FONT;
				_lblTopLabels[i].effectColor = COLOR_ACTIVE_FONT_EFFECT;
			}
			else
			{
				_btnTopButtons[i].gameObject.GetComponent<UISprite>().color = COLOR_DEACTIVE;
				_lblTopLabels[i].color = COLOR_DEACTIVE_FONT;
				_lblTopLabels[i].effectColor = COLOR_DEACTIVE_FONT_EFFECT;
			}
		}
	}

	private void UpdateRankingList(List<MS_MonthlyRankingInfo> cbResRanking)
	{
		try
		{
			bool flag = false;
			// The shown rankers come from PacketData's current ranking list. Slots beyond its
			// count are cleared, so a list of two fills ranks 1 and 2 and blanks rank 3.
			List<MS_MonthlyRankingInfo> currentArenaRankingList = DataHelper.Instance().FindOrCreateNew<PacketData>().GetCurrentArenaRankingList();
			for (int i = 0; i < 3; i++)
			{
				if (currentArenaRankingList.Count <= i)
				{
					SetBestRanker(i, null);
					continue;
				}
				SetBestRanker(i, currentArenaRankingList[i]);
				if (currentArenaRankingList[i].nUserNo == GlobalData.g_iMyUserNo)
				{
					flag = true;
				}
			}
			// isRankerMe is true only when the local user number matches one of the top three
			// entries.
			_scrViewRanking.isRankerMe = flag;
		}
		catch
		{
			// Any exception in the loop is logged as a warning, and the scroll view is still
			// rebuilt after it.
			Debug.LogWarning("VMonthlyArena_RankPopup::UpdateRankingList Error");
		}
		_scrViewRanking.CreateScrollViewItems();
	}

	private void SetBestRanker(int iRankIdx, MS_MonthlyRankingInfo info)
	{
		if (info == null)
		{
			// A null entry resets the slot: blank nickname, point text "0", no avatar texture and
			// user number 0.
			_lblNickName[iRankIdx].text = "";
			_lblPoint[iRankIdx].text = "0";
			_texAvatar[iRankIdx].mainTexture = null;
			_iRankUsn[iRankIdx] = 0;
		}
		else if (iRankIdx <= 3)
		{
			_iRankUsn[iRankIdx] = info.nUserNo;
			_lblNickName[iRankIdx].text = info.osNickName;
			// Points pass through DEF.ConvertPoint and are formatted with thousands separators.
			// The avatar is queued on AvatarManager to load into the slot's texture.
			_lblPoint[iRankIdx].text = string.Format("{0:N0}", DEF.ConvertPoint(info.n64WinPoint));
			Singleton<AvatarManager>.Instance.EnqueueReadyAvata(info.nUserNo, _texAvatar[iRankIdx]);
		}
	}
}
