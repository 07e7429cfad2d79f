/*
 * Drives the gold lobby's center panel. It shows either the table view or the tournament view,
 * feeds four lists to their GoldItemControl instances, keeps one selected row and recolors the
 * panel per game tab. Each list control comes from the Inspector or, failing that, from the
 * matching wrapper's parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoldView_Center : ViewBase
{
	/// <summary>
	/// Index 0 holds the Holdem and Omaha table lists; index 1 holds the tournament list.
	/// </summary>
	[SerializeField]
	private GameObject[] _arrView;

	[SerializeField]
	private TabGoldType _TabGoldType;

	/// <summary>
	/// Order matters: 0 is Holdem, 1 Omaha, 2 tournament and 3 seated users, and each control is
	/// fetched from its wrapper's parent.
	/// </summary>
	[SerializeField]
	private SuperScrollListWrapper[] _arrSuperScrollListWrapper;

	[SerializeField]
	private GoldItemControl<GameTable> _goldItemControlHoldem;

	[SerializeField]
	private GoldItemControl<GameTable> _goldItemControlOmaha;

	[SerializeField]
	private GoldItemControl<TournamentInfo> _goldItemControlTourna;

	[SerializeField]
	private GoldItemControl<CGoldUserInfo> _goldItemControlSeatUserInfo;

	[SerializeField]
	private UILabel lbl_Empty;

	[SerializeField]
	private UISprite Left_BG_Top;

	[SerializeField]
	private UISprite Left_BG;

	[SerializeField]
	private UISprite spr_Center_BG;

	[SerializeField]
	private UILabel[] arrTopLabels;

	[SerializeField]
	private UISprite[] arrLeftlines;

	[SerializeField]
	private GameObject objGroupSecret;

	/// <summary>
	/// Read only through GetColor, which falls back to entry 0.
	/// </summary>
	[SerializeField]
	private Color[] Colors;

	/// <summary>
	/// Indexed by tab: 0 is Holdem, 1 Omaha, 2 tournament.
	/// </summary>
	[SerializeField]
	private Color[] ColorsBack;

	/// <summary>
	/// Index 0 is Holdem and 1 is Omaha; tournaments leave the text color unchanged.
	/// </summary>
	[SerializeField]
	private Color[] ColorsText;

	[SerializeField]
	private Color[] ColorsLine;

	/// <summary>
	/// The one row kept highlighted; SetSelect turns it off before another is selected.
	/// </summary>
	private BaseItemGold _CurSelItem;

	public void Awake()
	{
		// InitUI comes first because it may locate objGroupSecret by path, and OnOffSecret uses
		// that field without a check.
		InitUI();
		OnOffSecret(false);
	}

	public void Start()
	{
		// The list setters repeat this lookup, so they do not depend on Start having run.
		if (null == _goldItemControlHoldem)
		{
			_goldItemControlHoldem = _arrSuperScrollListWrapper[0].transform.parent.GetComponent<GoldItemControlHoldem>();
		}
		if (null == _goldItemControlOmaha)
		{
			_goldItemControlOmaha = _arrSuperScrollListWrapper[1].transform.parent.GetComponent<GoldItemControlOmaha>();
		}
		if (null == _goldItemControlTourna)
		{
			_goldItemControlTourna = _arrSuperScrollListWrapper[2].transform.parent.GetComponent<GoldItemControlTourna>();
		}
		if (null == _goldItemControlSeatUserInfo)
		{
			_goldItemControlSeatUserInfo = _arrSuperScrollListWrapper[3].transform.parent.GetComponent<GoldItemControlSeatUserInfo>();
		}
	}

	private void InitUI()
	{
		Transform transform = base.transform;
		// Serialized references win; each path lookup runs only for an unassigned field.
		if (null == lbl_Empty)
		{
			lbl_Empty = transform.Find("Anchor/Anchored/trNormalView/lbl_Empty").GetComponent<UILabel>();
		}
		if (null == Left_BG_Top)
		{
			Left_BG_Top = transform.Find("Anchor/Anchored/trNormalView/Left_BG_Top").GetComponent<UISprite>();
		}
		if (null == Left_BG)
		{
			Left_BG = transform.Find("Anchor/Anchored/trNormalView/Left_BG").GetComponent<UISprite>();
		}
		if (null == spr_Center_BG)
		{
			spr_Center_BG = transform.Find("Anchor/Anchored/spr_Center_BG").GetComponent<UISprite>();
		}
		if (null == objGroupSecret)
		{
			objGroupSecret = transform.Find("Anchor/Anchored/trNormalView/Group_Secret").gameObject;
		}
		// Rebuilt from the children on every Awake, replacing any serialized array. A child
		// without a UILabel leaves a null entry.
		if (null != Left_BG_Top)
		{
			int childCount = Left_BG_Top.transform.childCount;
			arrTopLabels = new UILabel[childCount];
			for (int i = 0; i < arrTopLabels.Length; i++)
			{
				arrTopLabels[i] = Left_BG_Top.transform.GetChild(i).GetComponent<UILabel>();
			}
		}
		if (null != Left_BG)
		{
			int childCount2 = Left_BG.transform.childCount;
			arrLeftlines = new UISprite[childCount2];
			for (int j = 0; j < arrLeftlines.Length; j++)
			{
				arrLeftlines[j] = Left_BG.transform.GetChild(j).GetComponent<UISprite>();
			}
		}
	}

	public void SetGoldHoldemList(List<GameTable> listTableObtion)
	{
		// Shows the table view and hides the tournament view before filling the list;
		// isRefreshAllItems stays false.
		_arrView[0].SetActive(true);
		_arrView[1].SetActive(false);
		if (null == _goldItemControlHoldem)
		{
			_goldItemControlHoldem = _arrSuperScrollListWrapper[0].transform.parent.GetComponent<GoldItemControlHoldem>();
		}
		if ((bool)_goldItemControlHoldem)
		{
			_goldItemControlHoldem.SetList(listTableObtion);
		}
		else
		{
			Debug.LogError("null == _goldItemControlHoldem");
		}
	}

	public void SetGoldOmahaList(List<GameTable> listTableObtion)
	{
		_arrView[0].SetActive(true);
		_arrView[1].SetActive(false);
		if (null == _goldItemControlOmaha)
		{
			_goldItemControlOmaha = _arrSuperScrollListWrapper[1].transform.parent.GetComponent<GoldItemControlOmaha>();
		}
		if ((bool)_goldItemControlOmaha)
		{
			_goldItemControlOmaha.SetList(listTableObtion);
		}
		else
		{
			Debug.LogError("null == _goldItemControlOmaha");
		}
	}

	public void SetGoldTournaList(List<TournamentInfo> listTableOption)
	{
		_arrView[0].SetActive(false);
		_arrView[1].SetActive(true);
		if (null == _goldItemControlTourna)
		{
			_goldItemControlTourna = _arrSuperScrollListWrapper[2].transform.parent.GetComponent<GoldItemControlTourna>();
		}
		if ((bool)_goldItemControlTourna)
		{
			_goldItemControlTourna.SetList(listTableOption);
		}
		else
		{
			Debug.LogError("null == _goldItemControlTourna");
		}
	}

	public void SetGoldUserList(List<CGoldUserInfo> listUserInfo)
	{
		if (null == _goldItemControlSeatUserInfo)
		{
			_goldItemControlSeatUserInfo = _arrSuperScrollListWrapper[3].transform.parent.GetComponent<GoldItemControlSeatUserInfo>();
		}
		if ((bool)_goldItemControlSeatUserInfo)
		{
			// A null list shows the empty label and leaves the previous rows in place. An empty
			// but non-null list hides the label and still goes to SetList, and _arrView is left as
			// it is.
			bool b = listUserInfo == null;
			OnOffEmpty(b);
			if (!b)
			{
				_goldItemControlSeatUserInfo.SetList(listUserInfo);
			}
		}
		else
		{
			Debug.LogError("null == _goldItemControlSeatUserInfo");
		}
	}

	public SuperScrollListWrapper[] GetSuperScrollListWrapper()
	{
		return _arrSuperScrollListWrapper;
	}

	public void SetSelect(BaseItemGold big)
	{
		// Re-selecting the current row calls DisableSelect and then EnableSelect on the same item.
		if (null != big)
		{
			if (null != _CurSelItem)
			{
				_CurSelItem.DisableSelect();
			}
			_CurSelItem = big;
			big.EnableSelect();
		}
		else
		{
			// Clearing resets the lobby's current room number to 0 but does not call DisableSelect
			// on the previous row.
			LobbyManager.Instance.CUR_ROOM_NUMBER = 0;
			_CurSelItem = null;
		}
	}

	public void SetTabGameType(bool isInit = false)
	{
		_TabGoldType.SetTabGameType(LobbyManager.Instance.CUR_GOLD_GAME_TYPE, isInit);
	}

	public void SetTabGameType(LobbyManager.eLobby_Gold_Tab_Type type, bool isInit = false)
	{
		_TabGoldType.SetTabGameType(type, isInit);
	}

	public void ChangeUI()
	{
		// Any tab other than Holdem or Omaha gets the tournament look.
		if (LobbyManager.Instance.CUR_GOLD_GAME_TYPE == LobbyManager.eLobby_Gold_Tab_Type.Tab_Holdem)
		{
			HoldemUI();
		}
		else if (LobbyManager.Instance.CUR_GOLD_GAME_TYPE == LobbyManager.eLobby_Gold_Tab_Type.Tab_Omaha)
		{
			OmahaUI();
		}
		else
		{
			TournaUI();
		}
	}

	private void HoldemUI()
	{
		Left_BG_Top.spriteName = "Lobby_bg_03";
		spr_Center_BG.color = ColorsBack[0];
		for (int i = 0; i < arrTopLabels.Length; i++)
		{
			arrTopLabels[i].color = ColorsText[0];
		}
		for (int j = 0; j < arrLeftlines.Length; j++)
		{
			arrLeftlines[j].color = ColorsLine[0];
		}
	}

	private void OmahaUI()
	{
		Left_BG_Top.spriteName = "Lobby_bg_05";
		spr_Center_BG.color = ColorsBack[1];
		for (int i = 0; i < arrTopLabels.Length; i++)
		{
			arrTopLabels[i].color = ColorsText[1];
		}
		for (int j = 0; j < arrLeftlines.Length; j++)
		{
			arrLeftlines[j].color = ColorsLine[1];
		}
	}

	private void TournaUI()
	{
		// Only the center background changes here; the top sprite, labels and lines keep whatever
		// the previous tab set.
		spr_Center_BG.color = ColorsBack[2];
	}

	public void ResetUIUserList()
	{
		// Rows call this on click, before showing a new row's users or the secret group.
		OnOffEmpty(false);
		OnOffSecret(false);
	}

	public void OnOffEmpty(bool b)
	{
		if (null != lbl_Empty)
		{
			lbl_Empty.gameObject.SetActive(b);
		}
	}

	public void OnOffSecret(bool b)
	{
		objGroupSecret.SetActive(b);
	}

	public Color GetColor(int index)
	{
		// An out-of-range index maps to 0; for example, with 2 colors, GetColor(5) returns
		// Colors[0]. Rows compare their button label with GetColor(1).
		index = ((index >= Colors.Length) ? 0 : index);
		return Colors[index];
	}
}
