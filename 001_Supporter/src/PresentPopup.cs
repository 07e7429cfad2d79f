/*
 * Fills a scrolling grid with one reward entry per item kind from an inbox result, and moves short
 * lists to a fixed offset. SetItem clears the grid, then appends entries in a fixed order: ticket
 * messages grouped by amount, received chips, sent chips, gold, then voucher messages grouped by
 * amount. Each helper returns how many entries it added, and the total decides the scroll offset.
 * Start wires the caution button to a help tooltip, so OnClickHelp relies on Start having found
 * that button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PresentPopup : MonoBehaviour
{
	[SerializeField]
	private UIScrollView _scrView;

	[SerializeField]
	private UIGrid _grd;

	[SerializeField]
	private GameObject _refItemPresent;

	private GameObject inbox_btn_004;

	private Transform m_btnCaution;

	private bool m_IsDirection;

	private void Start()
	{
		// The caution button is found by child name and is also the anchor for the tooltip in
		// OnClickHelp.
		m_btnCaution = base.transform.Find("btnCaution");
		m_btnCaution.GetComponent<UIEventListener>().onClick = OnClickHelp;
	}

	public void SetItem(List<stAPI_INBOX_MESSAGE> __list, int receiveChip, int sendChip, int ReceiveGold)
	{
		int num = 0;
		// Destroyed objects stay in the hierarchy until the end of the frame, so the old entries
		// are also detached; otherwise Reposition below would still lay them out beside the new
		// ones.
		NGUITools.DestroyChildren(_grd.transform);
		_grd.transform.DetachChildren();
		num += AddTournaTicket(__list);
		num += AddItemRecevChip(receiveChip);
		num += AddItemSendChip(sendChip);
		num += AddItemReceiveGold(ReceiveGold);
		num += AddItemReceiveVoucher(__list);
		_grd.Reposition();
		_scrView.ResetPosition();
		// With four or fewer entries the view springs to x = (num - 1) * -150. For example, 3
		// entries give -300, 1 gives 0, and an empty result gives 150. Longer lists keep the
		// position that ResetPosition set.
		if (num <= 4)
		{
			Vector3 vector = new Vector3((num - 1) * -150, 19f, 0f);
			SpringPanel.Begin(_scrView.gameObject, vector, 200f);
		}
	}

	/// <summary>
	/// Counts messages with itemType 2 by itemCount and adds one ticket entry per distinct amount,
	/// passing the amount and how many messages share it. Counts of 5, 5 and 10 give two entries,
	/// (5, 2) and (10, 1), and return 2. Other item types are skipped.
	/// </summary>
	private int AddTournaTicket(List<stAPI_INBOX_MESSAGE> __list)
	{
		int result = 0;
		Dictionary<long, int> dictionary = new Dictionary<long, int>();
		foreach (stAPI_INBOX_MESSAGE item in __list)
		{
			switch (item.itemType)
			{
			case 2:
				if (dictionary.ContainsKey(item.itemCount))
				{
					dictionary[item.itemCount]++;
				}
				else
				{
					dictionary.Add(item.itemCount, 1);
				}
				break;
			}
		}
		foreach (KeyValuePair<long, int> item2 in dictionary)
		{
			GameObject gameObject = NGUITools.AddChild(_grd.gameObject, _refItemPresent);
			gameObject.GetComponent<itemPresent>().SetItem(ITEM_TYPE.TICKET, item2.Key, item2.Value, true);
			// The clone is activated explicitly so it shows even when the template object is kept
			// inactive.
			gameObject.SetActive(true);
			result++;
		}
		return result;
	}

	/// <summary>
	/// Adds a single chip entry only for a positive amount; zero or a negative amount adds nothing
	/// and returns 0. Unlike the other entries, it passes false as the last argument.
	/// </summary>
	private int AddItemRecevChip(int receiveChip)
	{
		int result = 0;
		if (receiveChip > 0)
		{
			GameObject gameObject = NGUITools.AddChild(_grd.gameObject, _refItemPresent);
			gameObject.GetComponent<itemPresent>().SetItem(ITEM_TYPE.GAME_CHIP, receiveChip, 0, false);
			gameObject.SetActive(true);
			result++;
		}
		return result;
	}

	private int AddItemSendChip(int sendChip)
	{
		int result = 0;
		if (sendChip > 0)
		{
			GameObject gameObject = NGUITools.AddChild(_grd.gameObject, _refItemPresent);
			gameObject.GetComponent<itemPresent>().SetItem(ITEM_TYPE.GAME_CHIP, sendChip, 0, true);
			gameObject.SetActive(true);
			result++;
		}
		return result;
	}

	private int AddItemReceiveGold(int ReceiveGold)
	{
		int result = 0;
		if (ReceiveGold > 0)
		{
			GameObject gameObject = NGUITools.AddChild(_grd.gameObject, _refItemPresent);
			gameObject.GetComponent<itemPresent>().SetItem(ITEM_TYPE.GOLD, ReceiveGold, 0, true);
			gameObject.SetActive(true);
			result++;
		}
		return result;
	}

	/// <summary>
	/// Uses the same grouping as AddTournaTicket, but for itemType 7, and renders each group as a
	/// voucher entry. The enumeration order of the dictionary decides the order of the entries.
	/// </summary>
	private int AddItemReceiveVoucher(List<stAPI_INBOX_MESSAGE> __list)
	{
		int result = 0;
		Dictionary<long, int> dictionary = new Dictionary<long, int>();
		foreach (stAPI_INBOX_MESSAGE item in __list)
		{
			switch (item.itemType)
			{
			case 7:
				if (dictionary.ContainsKey(item.itemCount))
				{
					dictionary[item.itemCount]++;
				}
				else
				{
					dictionary.Add(item.itemCount, 1);
				}
				break;
			}
		}
		foreach (KeyValuePair<long, int> item2 in dictionary)
		{
			GameObject gameObject = NGUITools.AddChild(_grd.gameObject, _refItemPresent);
			gameObject.GetComponent<itemPresent>().SetItem(ITEM_TYPE.VOUCHER, item2.Key, item2.Value, true);
			gameObject.SetActive(true);
			result++;
		}
		return result;
	}

	public void OnClickClose()
	{
		base.gameObject.SetActive(false);
	}

	public void OnClickHelp(GameObject obj)
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		string @string = StringPack.GetString("STRING_INBOX_ALLRESEND_RESULT_TOOLTIP");
		// The tooltip is anchored to the caution button at a fixed size of 400 by 170, with its
		// title and body read from the string pack.
		Singleton<ToolTip>.Instance.Open(m_btnCaution.transform, new Vector2(400f, 170f), StringPack.GetString("STRING_TOOLTIP_SOCIAL_FRIENDS1"), @string, UIWidget.Pivot.TopLeft, true, "PopUp", null);
	}

	private IEnumerator IEDirectionItem(GameObject item, int chip)
	{
		yield return YieldCache.WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Spawns a label of NGUI color markup, "+ " and the passed data at the start position. The
	/// label rises 100 units and fades out after a 0.3 second delay, while its 1.3x scale starts at
	/// once; each tween lasts 0.5 seconds.
	/// </summary>
	private void CBDirEnd(PassParam objParam)
	{
		float time = 0.5f;
		float delay = 0.3f;
		Vector3 startPos = objParam.m_StartPos;
		string text = "[-][ff0000]+ " + objParam.m_PassData;
		GameObject gameObject = DirectionManager.Instance.CreateDirObject(DirectionManager.DIR_OBJECT_TYPE.LABEL, startPos, text, "");
		Vector3 endPos = startPos;
		endPos.y += 100f;
		DirectionManager.Instance.Move(gameObject, endPos, time, delay, null, null, iTween.EaseType.linear);
		DirectionManager.Instance.Scale(gameObject, Vector3.one, Vector3.one * 1.3f, time, 0f, null, null, iTween.EaseType.linear);
		DirectionManager.Instance.Alpha(gameObject, 1f, 0f, time, delay, null, null);
	}
}
