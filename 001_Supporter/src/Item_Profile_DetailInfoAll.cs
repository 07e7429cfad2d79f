/*
 * Shows four betting rates and a best-hand badge on a profile, finding its child widgets by path
 * under its own transform. SetDetailInfo is the entry point: it caches the transform, replaces the
 * stored rates, wires the help button, then refreshes labels, the empty-state group and the badge.
 * The empty-state group is visible only when the rates sum to zero. Gold mode looks up the best
 * hand over one set of game numbers and normal mode over another, with a basic sprite when nothing
 * is returned.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_Profile_DetailInfoAll : Item_Profile_DetailInfo
{
	private readonly int MAX = 4;

	/// <summary>
	/// Assigned at the start of SetDetailInfo; InitUI and InitLabel search under it, so they must
	/// not run before that call.
	/// </summary>
	private Transform myTF;

	private Transform _Root_RadarGraph;

	private Transform _Group_None;

	private List<byte> _listDatas;

	private List<UILabel> _listLabels;

	public UISprite _sprBestHand;

	/// <summary>
	/// The rates are stored on every call, replacing earlier values, and the UI is refreshed.
	/// </summary>
	public void SetDetailInfo(byte bTotalRaiseRate, byte bTotalCallRate, byte bTotalFoldRate, byte bTotalCheckRate, bool bGold = false)
	{
		myTF = base.transform;
		if (_listDatas == null)
		{
			_listDatas = new List<byte>();
		}
		_listDatas.Clear();
		_listDatas.Add(bTotalRaiseRate);
		_listDatas.Add(bTotalCallRate);
		_listDatas.Add(bTotalFoldRate);
		_listDatas.Add(bTotalCheckRate);
		InitUI();
		UpdateUI(bGold);
	}

	/// <summary>
	/// The labels are found once by path and cached, so later calls reuse the first list. Every
	/// path must exist under myTF, and list order must match the rate order raise, call, fold,
	/// check used in SetDetailInfo.
	/// </summary>
	private void InitLabel()
	{
		if (_listLabels == null)
		{
			string[] array = new string[4] { "Group_Betting_Rate/lbl_Raise_Title/lbl_Raise_Value", "Group_Betting_Rate/lbl_Call_Title/lbl_Call_Value", "Group_Betting_Rate/lbl_Fold_Title/lbl_Fold_Value", "Group_Betting_Rate/lbl_Check_Title/lbl_Check_Value" };
			_listLabels = new List<UILabel>();
			for (int i = 0; i < array.Length; i++)
			{
				_listLabels.Add(myTF.Find(array[i]).GetComponent<UILabel>());
				_listLabels[i].text = "";
			}
		}
	}

	/// <summary>
	/// The root and the empty-state group are looked up only while null, but the help listener is
	/// found and its onClick reassigned on every call. The empty-state group is hidden here, and
	/// UpdateUI then decides whether to show it.
	/// </summary>
	private void InitUI()
	{
		if (null == _Root_RadarGraph)
		{
			Util.SafeFindComponent(ref _Root_RadarGraph, myTF, "Root_RadarGraph");
		}
		if (null == _Group_None)
		{
			Util.SafeFindComponent(ref _Group_None, myTF, "Group_None");
		}
		UIEventListener component = null;
		Util.SafeFindComponent(ref component, myTF, "spr_Help");
		component.onClick = OnClickHelp;
		InitLabel();
		OnOffGroup_None(false);
	}

	/// <summary>
	/// Labels and rates are paired by index; a label without a matching rate shows "0 %". A rate of
	/// 35 renders as "35 %".
	/// </summary>
	private void UpdateLabel()
	{
		for (int i = 0; i < _listLabels.Count; i++)
		{
			if (_listDatas.Count > i)
			{
				_listLabels[i].text = string.Format("{0} %", _listDatas[i]);
			}
			else
			{
				_listLabels[i].text = "0 %";
			}
		}
	}

	/// <summary>
	/// The whole array of game numbers goes to GetBestHandWithByte; a null result sets the basic
	/// sprite, and a missing _sprBestHand leaves nothing to update.
	/// </summary>
	public void UpdateHands(bool bGold)
	{
		if (bGold)
		{
			byte[] bSINo = new byte[2] { 24, 25 };
			BestHandCached bestHandWithByte = GameManager.Instance.GetBestHandWithByte(bGold, bSINo);
			if (bestHandWithByte != null)
			{
				if (null != _sprBestHand)
				{
					_sprBestHand.spriteName = GetBestHandSpriteName(bestHandWithByte.dwHand);
				}
			}
			else if (null != _sprBestHand)
			{
				_sprBestHand.spriteName = "Profile_besthand_basic";
			}
		}
		else
		{
			byte[] bSINo2 = new byte[4] { 1, 3, 101, 16 };
			BestHandCached bestHandWithByte2 = GameManager.Instance.GetBestHandWithByte(bGold, bSINo2);
			if (bestHandWithByte2 != null)
			{
				if (null != _sprBestHand)
				{
					_sprBestHand.spriteName = GetBestHandSpriteName(bestHandWithByte2.dwHand);
				}
			}
			else if (null != _sprBestHand)
			{
				_sprBestHand.spriteName = "Profile_besthand_basic";
			}
		}
	}

	/// <summary>
	/// Same mapping as GetBestHandFileName in the base class; a change to one should be made to
	/// both.
	/// </summary>
	private string GetBestHandSpriteName(uint bestHand)
	{
		string result;
		switch (bestHand)
		{
		case 8u:
			result = "Profile_besthand_onepair";
			break;
		case 16u:
			result = "Profile_besthand_twopair";
			break;
		case 32u:
			result = "Profile_besthand_threeofakind";
			break;
		case 64u:
			result = "Profile_besthand_straight";
			break;
		case 128u:
			result = "Profile_besthand_flush";
			break;
		case 256u:
			result = "Profile_besthand_fullhouse";
			break;
		case 512u:
			result = "Profile_besthand_fourofakind";
			break;
		case 1024u:
			result = "Profile_besthand_straightflush";
			break;
		case 2048u:
			result = "Profile_besthand_royalflush";
			break;
		default:
			result = "Profile_besthand_highcard";
			break;
		}
		return result;
	}

	private void UpdateUI(bool bGold)
	{
		// Labels are filled first, then the empty-state group follows the rate sum, then the badge
		// is updated.
		bool flag = false;
		UpdateLabel();
		flag = CheckViewTrend();
		OnOffGroup_None(!flag);
		UpdateHands(bGold);
	}

	private void OnOffGroup_None(bool b)
	{
		NGUITools.SetActive(_Group_None.gameObject, b);
	}

	/// <summary>
	/// The sum is an int, so four byte rates up to 255 each cannot wrap. Rates 0, 0, 0, 0 give
	/// false, and UpdateUI then shows the empty-state group.
	/// </summary>
	public bool CheckViewTrend()
	{
		int num = 0;
		for (int i = 0; i < _listDatas.Count; i++)
		{
			num += _listDatas[i];
		}
		return num > 0;
	}

	/// <summary>
	/// The tooltip is anchored at the clicked object with a fixed 320 by 200 size and a top-right
	/// pivot.
	/// </summary>
	public void OnClickHelp(GameObject obj)
	{
		string @string = StringPack.GetString("STRING_BREAKTIME_RECORD_TOOLTIP");
		string string2 = StringPack.GetString("STRING_PLAYER_TYPE_TOOLTIPTITLE");
		Singleton<ToolTip>.Instance.Open(obj.transform, new Vector2(320f, 200f), string2, @string, UIWidget.Pivot.TopRight);
	}
}
