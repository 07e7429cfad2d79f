/*
 * Base behaviour for one inbox tab. It owns the itemMessage rows spawned under its own transform,
 * the two count labels and the present popup. Subclasses set onClickDelegate and supply
 * Api_GetInboxList, and when their server reply is parsed they call SetItemMessage to rebuild the
 * rows and counts. _listMessage is not created here, so a subclass must allocate it (as
 * GiftTabInbox does in OnEnable) before any method that touches it runs.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class BaseTabInbox : MonoBehaviour
{
	public delegate void OnClickDelegate(itemMessage clickObj, itemMessage.E_BTN_TYPE eBtnType);

	/// <summary>
	/// Copied into every row built by SetItemMessage, so it must be assigned before rows are built;
	/// rows built earlier keep the old value.
	/// </summary>
	protected OnClickDelegate onClickDelegate;

	protected OnClickDelegate onClickConfirm;

	protected InBoxPopup.OnNewIconUpdateDelegate onChangeItem;

	public itemMessage refMessage;

	protected List<itemMessage> _listMessage;

	[SerializeField]
	protected UIScrollView _scrPageView;

	[SerializeField]
	protected UILabel _lblBottomString;

	[SerializeField]
	protected UILabel _lblBottomCnt;

	[SerializeField]
	protected PresentPopup _presentPopup;

	[SerializeField]
	protected UILabel _lblNoItem;

	[SerializeField]
	protected UILabel m_lblConfirmAll;

	[SerializeField]
	protected UILabel m_lblMessageCnt;

	[SerializeField]
	protected GameObject m_btmConfirm;

	[SerializeField]
	protected UILabel m_lblCaution;

	protected string _sLoginUserId;

	protected string _sLoginToken;

	public virtual void OnEnable()
	{
	}

	private void OnDestory()
	{
		_listMessage.Clear();
		_listMessage = null;
	}

	public void RegOnChangeItemDelegate(InBoxPopup.OnNewIconUpdateDelegate __delegate)
	{
		onChangeItem = __delegate;
	}

	public virtual void Api_GetInboxList()
	{
	}

	/// <summary>
	/// Destroys all rows and zeroes both count labels. GiftTabInbox calls it right after queueing
	/// its own request, so the list empties without waiting for the reply.
	/// </summary>
	public virtual void OnClickDeleteAll()
	{
		foreach (itemMessage item in _listMessage)
		{
			Object.Destroy(item.gameObject);
		}
		_listMessage.Clear();
		_lblBottomCnt.text = "0";
		m_lblMessageCnt.text = "0";
	}

	public virtual void OnClickConfirmAll()
	{
		foreach (itemMessage item in _listMessage)
		{
			Object.Destroy(item.gameObject);
		}
		_listMessage.Clear();
		_lblBottomCnt.text = "0";
		m_lblMessageCnt.text = "0";
	}

	protected void SetItemMessage(List<stAPI_INBOX_MESSAGE> _listData)
	{
		_listMessage.Clear();
		// Destroy is deferred, so the children are also detached; otherwise rows about to be
		// destroyed would still sit under this transform while the new rows are added.
		NGUITools.DestroyChildren(base.transform);
		base.transform.DetachChildren();
		_lblBottomCnt.text = "0";
		m_lblMessageCnt.text = "0";
		// A null list leaves the tab empty with both counts at zero.
		if (_listData == null)
		{
			return;
		}
		for (int i = 0; i < _listData.Count; i++)
		{
			itemMessage message = Object.Instantiate(refMessage);
			message.seqIndex = i;
			message.transform.parent = base.transform;
			message.transform.localScale = new Vector3(1f, 1f, 1f);
			message.transform.localPosition = new Vector3(0f, 0f, 0f);
			message.transform.GetChild(0).gameObject.SetActive(true);
			message.onClickDelegate = onClickDelegate;
			_listMessage.Add(message);
			// Each row after the first is initialised with the previous row's GameObject, so row 2
			// gets row 1 and row 3 gets row 2; the first row gets null.
			if (message.seqIndex != 0 && _listMessage.Count > 0)
			{
				message.InitItem(_listMessage[i - 1].gameObject);
			}
			else
			{
				message.InitItem(null);
			}
			message.MessageSetting(_listData[i]);
		}
		_lblBottomCnt.text = _listData.Count.ToString();
		m_lblMessageCnt.text = _listData.Count.ToString();
		// The scroll view is reset only after every row exists.
		_scrPageView.ResetPosition();
	}

	public void OnClickHide()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		base.gameObject.SetActive(false);
	}

	public void ButtonEvent()
	{
		switch (UIButton.current.name)
		{
		case "Btn_Add":
			break;
		case "Btn_SendChip":
			break;
		case "Btn_Reply":
			break;
		case "Btn_Block":
			break;
		case "Btn_Delete":
			break;
		}
	}

	/// <summary>
	/// Reports whether the present popup is showing. ClosePresentPopup closes it through the
	/// popup's own close handler.
	/// </summary>
	public bool GetActivePresentPopup()
	{
		return _presentPopup.gameObject.activeSelf;
	}

	public void ClosePresentPopup()
	{
		_presentPopup.OnClickClose();
	}
}
