/*
 * Gift tab of the inbox. Each time it is enabled it resets its list and asks the server for the
 * gift box (BoxType=2), and the reply is parsed into InBoxPopup._listApiDataGift, a shared list
 * that feeds the rows. Delete-all sends a collect-all request and empties the rows at once; its
 * reply shows a present summary, clears the shared list and reports the change through
 * onChangeItem. A row's delete or collect click reloads the whole list from the server.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SimpleJSON;
using UnityEngine;

public class GiftTabInbox : BaseTabInbox
{
	/// <summary>
	/// Start runs after the first OnEnable, so rows only get this handler if SetItemMessage builds
	/// them after Start.
	/// </summary>
	private void Start()
	{
		onClickDelegate = CallBackItemResetContent;
	}

	public override void OnEnable()
	{
		m_btmConfirm.SetActive(value: false);
		m_lblCaution.gameObject.SetActive(value: true);
		// The list is created lazily here, and BaseTabInbox relies on it existing.
		if (_listMessage == null)
		{
			_listMessage = new List<itemMessage>();
		}
		else
		{
			_listMessage.Clear();
		}
		_scrPageView.ResetPosition();
		_lblBottomCnt.text = "0";
		_lblBottomString.text = StringPack.GetString("STRING_INBOX_ALLRESEND_CHIPS_BUTTON");
		Api_GetInboxList();
	}

	private void CallBackItemResetContent(itemMessage clickObj, itemMessage.E_BTN_TYPE eBtnType)
	{
		// Only delete and collect clicks trigger a reload; any other button type is ignored here.
		if (eBtnType == itemMessage.E_BTN_TYPE.MESSAGE_DELETE || eBtnType == itemMessage.E_BTN_TYPE.COLLECT)
		{
			_scrPageView.ResetPosition();
			Api_GetInboxList();
		}
	}

	public override void OnClickDeleteAll()
	{
		// Nothing is sent when the shared gift list is empty. The rows are destroyed right after
		// the request is queued and before its reply, so they are gone even if the request later
		// fails.
		if (InBoxPopup._listApiDataGift.Count > 0)
		{
			PopupManager.Instance.AddLoading();
			string makeString = Util.GetMakeString("USN=", _sLoginUserId, "&BoxType=2", "&SetMode=1");
			string webUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebreqAddressType_InboxView_All, makeString);
			DownManager.Add(EDownManagerType.API, webUrl, false, base.gameObject, "CBApiCollectAll", "CBApiFailCollectAll");
			base.OnClickDeleteAll();
		}
	}

	private void CBApiFailCollectAll()
	{
		PopupManager.Instance.ClearLoading();
	}

	/// <summary>
	/// The loading overlay is cleared first. A null parse or any non-zero ReturnCode then returns
	/// early and leaves the shared list and labels as they were.
	/// </summary>
	private void CBApiCollectAll(CDownManagerItem item)
	{
		PopupManager.Instance.ClearLoading();
		string text = item.objDownloaded as string;
		try
		{
			JSONNode json = JSONNode.Parse(text);
			if (json == null || json["ReturnCode"].AsInt != 0)
			{
				return;
			}
			int ticketCount = json["TicketCount"].AsInt;
			int receiveChip = json["ReceiveChip"].AsInt;
			int sendChip = json["SendChip"].AsInt;
			int receiveGold = json["ReceiveGold"].AsInt;
			int receiveVoucher = json["ReceiveVoucher"].AsInt;
			// The summary opens only if any of the five counts is positive. For example, 0 tickets
			// and 500 received chips with everything else at 0 sums to 500 and shows it. The popup
			// itself is given only the gift list and the chip and gold counts.
			if (ticketCount + receiveChip + sendChip + receiveGold + receiveVoucher > 0)
			{
				_presentPopup.gameObject.SetActive(value: true);
				_presentPopup.SetItem(InBoxPopup._listApiDataGift, receiveChip, sendChip, receiveGold);
			}
			Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BONUS_COLLECT);
			// Cleared only after SetItem has been handed the list; the tab then shows its no-gift
			// label.
			InBoxPopup._listApiDataGift.Clear();
			onChangeItem.Invoke(base.gameObject);
			_lblNoItem.text = StringPack.GetString("STRING_POPUP_INBOX_GIFT_NO");
			_lblNoItem.gameObject.SetActive(value: true);
		}
		catch (System.Exception message)
		{
			Debug.LogError("Error BaseTabInbox msg:" + message);
			PopupManager.Instance.CreatePopup_Ok("Exception Error : JSON Parse - Quotation marks seems to be messed up", null, 30);
		}
	}

	public override void OnClickConfirmAll()
	{
	}

	public override void Api_GetInboxList()
	{
		_lblNoItem.gameObject.SetActive(value: false);
		// Both lists are emptied before the request so stale entries never mix with the reply. The
		// row objects stay until SetItemMessage rebuilds them.
		InBoxPopup._listApiDataGift.Clear();
		_listMessage.Clear();
		_sLoginUserId = GlobalData.GetDBLoginInfo().nUserNo.ToString();
		// Language is sent as the enum's integer value.
		string text = string.Format("USN={0}&Language={1}&BoxType=2", _sLoginUserId, (int)GlobalDefine.eLanguage);
		string webUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebreqAddressType_InboxList_Get, text);
		DownManager.Add(EDownManagerType.API, webUrl, false, base.gameObject, "CBApiGetGiftList", "CBApiFailGetGiftList");
	}

	private void CBApiFailGetGiftList()
	{
	}

	private void CBApiGetGiftList(CDownManagerItem item)
	{
		string text = item.objDownloaded as string;
		try
		{
			JSONNode json = JSONNode.Parse(text);
			if (json != null)
			{
				int returnCode = json["ReturnCode"].AsInt;
				// Only ReturnCode 0 is parsed. Any other code skips parsing but still reaches
				// onChangeItem and ClearLoading.
				switch (returnCode)
				{
				case 0:
				{
					_lblNoItem.gameObject.SetActive(value: false);
					JSONNode postBoxList = json["PostBoxList"];
					if (!(postBoxList != null))
					{
						break;
					}
					for (int i = 0; i < postBoxList.Count; i++)
					{
						stAPI_INBOX_MESSAGE message = new stAPI_INBOX_MESSAGE();
						message.seq = postBoxList[i]["Seq"].AsInt;
						// Server post types are shifted by 10, so PostType 1 becomes 11.
						message.postType = postBoxList[i]["PostType"].AsInt + 10;
						message.usn = postBoxList[i]["SendUSN"].AsInt;
						message.sendPictureUrl = postBoxList[i]["SendPicture"].Value;
						message.sendScreenName = postBoxList[i]["SendScreenName"].Value;
						message.sendTitle = postBoxList[i]["SendTitle"].Value;
						message.itemType = postBoxList[i]["ItemType"].AsInt;
						// Empty ItemContent becomes 0. Non-numeric text makes long.Parse throw,
						// which ends the loop and lands in the catch below.
						message.itemCount = ((!string.IsNullOrEmpty(postBoxList[i]["ItemContent"].Value)) ? long.Parse(postBoxList[i]["ItemContent"].Value) : 0);
						message.sendDate = postBoxList[i]["SendDate"].Value;
						message.endDate = postBoxList[i]["EndDate"].Value;
						message.remainingDayCount = postBoxList[i]["RemainingDayCount"].AsInt;
						message.viewYN = postBoxList[i]["ViewYN"].AsInt;
						message.sendMessage = postBoxList[i]["SendMessage"].Value;
						// Turns HTML line breaks such as <br>, <BR/> or <br /> into newlines;
						// "Hi<br/>there" becomes "Hi" and "there" on two lines.
						string pattern = "<[bB][rR](\\s)?(/)?>";
						RegexOptions options = RegexOptions.IgnoreCase;
						string newValue = "\n";
						string sendMessage = Regex.Replace(message.sendMessage, pattern, newValue, options);
						message.sendMessage = sendMessage;
						InBoxPopup._listApiDataGift.Add(message);
					}
					// An empty PostBoxList still calls SetItemMessage(null), so the old rows are
					// destroyed and the counts reset.
					if (InBoxPopup._listApiDataGift.Count == 0)
					{
						_lblNoItem.gameObject.SetActive(value: true);
						_lblNoItem.text = StringPack.GetString("STRING_POPUP_INBOX_GIFT_NO");
						SetItemMessage(null);
					}
					else
					{
						SetItemMessage(InBoxPopup._listApiDataGift);
					}
					break;
				}
				}
			}
			onChangeItem.Invoke(base.gameObject);
		}
		catch (System.Exception message)
		{
			Debug.LogError("Error BaseTabInbox msg:" + message);
			PopupManager.Instance.CreatePopup_Ok("Exception Error : JSON Parse - Quotation marks seems to be messed up", null, 30);
		}
		// Runs on both the success path and the exception path.
		PopupManager.Instance.ClearLoading();
	}
}
