using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The inbox popup (message and gift tabs). The gift list fetched by the gift tab stays here
/// while the popup is closed; CheckInboxNewIcon shows the lobby's new mark from the inbox bits.
/// </summary>
public class InBoxPopup : PopupBase
{
	public delegate void OnNewIconUpdateDelegate(GameObject __goTab);

	public static List<stAPI_INBOX_MESSAGE> _listApiDataGift = new List<stAPI_INBOX_MESSAGE>();

	public BaseTabInbox[] _arrTab;

	protected override void Start()
	{
		base.Start();
		if (_arrTab != null)
		{
			for (int i = 0; i < _arrTab.Length; i++)
			{
				_arrTab[i].RegOnChangeItemDelegate(OnNewIconUpdate);
			}
		}
	}

	void OnNewIconUpdate(GameObject __goTab)
	{
		if (_listApiDataGift.Count == 0)
		{
			InboxNewIconBit.DelBit((int)InboxNewIconBit.E_TAB_BIT.TAB_GIFT);
		}
		CheckInboxNewIcon();
	}

	public static void CheckInboxNewIcon()
	{
		BottomController bottom = Object.FindObjectOfType<BottomController>();
		if (bottom != null)
		{
			bottom.SetInboxNewItem((byte)InboxNewIconBit.GetBit());
		}
	}
}
