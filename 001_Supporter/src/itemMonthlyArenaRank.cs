/*
 * Fills one row of the monthly arena ranking scroll list from an MS_MonthlyRankingInfo. Clicking
 * the row opens that user's profile through MonthlyArenaPopup. Each SetData call binds the child
 * components by path, wires the click and sets the background color, then writes rank, points and
 * nickname and queues the avatar.
 */
using MonthlyArena;
using UnityEngine;

public class itemMonthlyArenaRank : ADUI_Wrapper_ScrollItem<MS_MonthlyRankingInfo>
{
	private UILabel _lblRank;

	private UITexture _texAvatar;

	private UILabel _lblNickName;

	private UILabel _lblPoint;

	private UISprite _sprBG;

	private UIButton _btnItem;

	private MS_MonthlyRankingInfo _data;

	private void InitUI()
	{
		Transform transform = base.transform;
		Util.SafeFindComponent(ref _lblRank, transform, "lblRank");
		Util.SafeFindComponent(ref _lblNickName, transform, "lblNick");
		Util.SafeFindComponent(ref _lblPoint, transform, "lblPoint");
		Util.SafeFindComponent(ref _texAvatar, transform, "sprAvatarBG/texAvatar");
		Util.SafeFindComponent(ref _sprBG, transform, "sprBG");
		Util.SafeFindComponent(ref _btnItem, transform, "");
	}

	private void InitEvent()
	{
		EventDelegate.Add(_btnItem.onClick, OnClick_Item);
	}

	public override void InitUniqueUI(bool __isUniqueItem)
	{
		if (__isUniqueItem)
		{
			// The unique-item flag passed to SetData picks one of the two background colors.
			_sprBG.color = NGUIMath.HexToColor(2253882367u);
		}
		else
		{
			_sprBG.color = NGUIMath.HexToColor(556742911u);
		}
	}

	public override void SetData(MS_MonthlyRankingInfo __data, int __iIndex, bool __isUniqueItem)
	{
		InitUI();
		InitEvent();
		InitUniqueUI(__isUniqueItem);
		_data = __data;
		// The texture is cleared before the avatar request, so a reused row shows nothing from its
		// previous user while the new avatar loads.
		_texAvatar.mainTexture = null;
		// A ranking of 0 is shown as "-" instead of a number.
		if (__data.nMonthlyRanking == 0)
		{
			_lblRank.text = "-";
		}
		else
		{
			_lblRank.text = __data.nMonthlyRanking.ToString();
		}
		_lblPoint.text = string.Format("{0:N0}", DEF.ConvertPoint(__data.n64WinPoint));
		_lblNickName.text = __data.osNickName;
		Singleton<AvatarManager>.Instance.EnqueueReadyAvata(_data.nUserNo, _texAvatar);
	}

	private void OnClick_Item()
	{
		MonthlyArenaPopup component = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.MONTHLY_ARENA_POPUP).GetComponent<MonthlyArenaPopup>();
		if (!(component == null))
		{
			// The row's stored data supplies the user number for the profile.
			component.OnClick_Profile(_data.nUserNo);
		}
	}
}
