/*
 * Fills one reward line with an icon and localized text chosen by item type. lChip is the amount
 * for every type, shown as money, gold money or a plain number depending on the type; iCount
 * appears only in the ticket and voucher texts. After the switch the icon is resized to
 * pixel-perfect size, even for an unlisted type, which keeps the previous icon and text.
 */
using UnityEngine;

public class itemPresent : MonoBehaviour
{
	[SerializeField]
	private UILabel _lblText;

	[SerializeField]
	private UISprite _sprImg;

	public void SetItem(ITEM_TYPE iItemType, long lChip, int iCount = 0, bool isSend = true)
	{
		switch (iItemType)
		{
		case ITEM_TYPE.GAME_CHIP:
		{
			// isSend picks both the chip icon variant and the sent-or-received text; game chips
			// are the only type that reads isSend.
			string spriteName = (isSend ? "inbox_item_001a" : "inbox_item_001b");
			_sprImg.spriteName = spriteName;
			string @string = ((!isSend) ? StringPack.GetString("STRING_INBOX_ALLRESEND_RESULT_GETCHIPS") : StringPack.GetString("STRING_INBOX_ALLRESEND_RESULT_SENDCHIPS"));
			_lblText.text = string.Format(@string, GameManager.Instance.ToStringMoney(lChip));
			break;
		}
		case ITEM_TYPE.TICKET:
			_sprImg.spriteName = "inbox_item_003";
			_lblText.text = string.Format(StringPack.GetString("STRING_INBOX_COLLECT_ALL_TICKET"), GameManager.Instance.ToStringMoney(lChip, Define.eMoneyType.MONEY_DEFAULT, true, false), iCount);
			break;
		case ITEM_TYPE.DIA:
			_sprImg.spriteName = "inbox_item_002";
			_lblText.text = string.Format(StringPack.GetString("STRING_INBOX_COLLECT_ALL_GEM"), lChip);
			break;
		case ITEM_TYPE.GOLD:
		{
			_sprImg.spriteName = "inbox_item_005";
			string string2 = StringPack.GetString("STRING_INBOX_POPUP_GOLD");
			string text = GameManager.Instance.GoldToStringMoney(lChip);
			_lblText.text = string.Format(string2, text);
			break;
		}
		// Voucher reuses the ticket text key but formats the amount as gold money.
		case ITEM_TYPE.VOUCHER:
			_sprImg.spriteName = "inbox_item_004";
			_lblText.text = string.Format(StringPack.GetString("STRING_INBOX_COLLECT_ALL_TICKET"), GameManager.Instance.GoldToStringMoney(lChip, Define.eMoneyType.MONEY_DEFAULT, true), iCount);
			break;
		// Both card pack types share the same text and differ only in icon.
		case ITEM_TYPE.CARD_PACK:
			_sprImg.spriteName = "card_back_006";
			_lblText.text = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD9"), lChip);
			break;
		case ITEM_TYPE.CARD_PACK_NINE:
			_sprImg.spriteName = Define.CARD_PACK_BACK_NAME;
			_lblText.text = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD9"), lChip);
			break;
		}
		_sprImg.MakePixelPerfect();
	}
}
