/*
 * Drives one row of the inbox list: it lays the row out, fills it from a server message, folds its
 * content panel open and shut, and sends the player's choice to the server. InitItem must run
 * before MessageSetting, because it finds the collect label that MessageSetting writes and caches
 * the widget and height used by the fold animation. Every button handler funnels into
 * Api_SetInboxView with mode 1 or 2. The mode is kept in _iMode so that CBApiViewSet can turn the
 * server reply and the message's post type into a toast and an E_BTN_TYPE passed to
 * onClickDelegate.
 */
using SimpleJSON;
using System.Collections;
using UnityEngine;

public class itemMessage : MonoBehaviour
{
	/// <summary>
	/// Outcome codes passed to onClickDelegate after a successful server reply; CBApiViewSet picks
	/// one from the post type and _iMode.
	/// </summary>
	public enum E_BTN_TYPE
	{
		MESSAGE_OPEN = 0,
		MESSAGE_DELETE = 1,
		PACKAGE_OPEN = 2,
		FRIEND_REQ_ACCEPT = 3,
		FRIEND_REQ_REFUSAL = 4,
		FRIEND_WAR_ACCEPT = 5,
		FRIEND_WAR_REFUSAL = 6,
		COLLECT = 7
	}

	/// <summary>
	/// Content groups switched on by post type in MessageSetting. Indices 0 to 4 are used, and
	/// index 4 is shared by every gift-style post type, so at least five entries must be assigned.
	/// </summary>
	public GameObject[] _arrOjbectType;

	/// <summary>
	/// Position of the row in the list; InitItem places the row at y = -seqIndex * originHeight.
	/// </summary>
	public int seqIndex;

	public UIPanel panelFolding;

	private UIWidget myWidget;

	private float originHeight;

	public UILabel lblFolding;

	[Header("Header"), SerializeField]
	private UITexture _texPhoto;

	[SerializeField]
	private UILabel _lblForm;

	[SerializeField]
	private UILabel _lblDate;

	[SerializeField]
	private UILabel _lblTitle;

	[SerializeField]
	private UILabel _lblChip;

	[SerializeField]
	private UISprite _sprGiftType;

	private UILabel m_lblCollect;

	[Header("Contents"), SerializeField]
	private UIScrollView _scrContents;

	[SerializeField]
	private UISprite sprNewIcon;

	[SerializeField]
	private UILabel _lblContents;

	protected string sText;

	public BaseTabInbox.OnClickDelegate onClickDelegate;

	/// <summary>
	/// Mode of the last request, 1 or 2 as sent by the handlers. CBApiViewSet reads it back to
	/// choose between open/accept and delete/refusal.
	/// </summary>
	private int _iMode;

	/// <summary>
	/// True while the content panel is collapsed; rows start collapsed.
	/// </summary>
	private bool isFolding = true;

	private stAPI_INBOX_MESSAGE _info = new stAPI_INBOX_MESSAGE();

	/// <summary>
	/// Formatted reward amount for AD posts. MessageSetting captures it, and it is shown in the
	/// toast after a successful collect.
	/// </summary>
	private string sAdRewardChip = "";

	/// <summary>
	/// A message counts as new while its viewYN is 0; the new icon uses the same test.
	/// </summary>
	public bool IsNew => _info.viewYN == 0;

	public stAPI_INBOX_MESSAGE info => _info;

	public void InitItem(GameObject target = null)
	{
		myWidget = base.transform.GetComponent<UIWidget>();
		originHeight = myWidget.height;
		// Rows stack downward by index; with a widget height of 150, seqIndex 3 lands at y = -450.
		base.transform.localPosition = new Vector3(0f, (float)(-seqIndex) * originHeight, 0f);
		// When a target is given, both anchors use the target's relative 0 edge, with a top offset
		// of 0 and a bottom offset of -150, so the row spans 150 units below that edge.
		if (target != null)
		{
			UIWidget component = target.GetComponent<UIWidget>();
			myWidget.bottomAnchor.target = component.transform;
			myWidget.topAnchor.target = component.transform;
			myWidget.bottomAnchor.relative = 0f;
			myWidget.topAnchor.relative = 0f;
			myWidget.bottomAnchor.absolute = -150;
			myWidget.topAnchor.absolute = 0;
			myWidget.UpdateAnchors();
		}
		if (isFolding)
		{
			lblFolding.text = StringPack.GetString("STRING_OPEN");
		}
		else
		{
			lblFolding.text = StringPack.GetString("STRING_CLOSE");
		}
		// MessageSetting writes this label for several item types, so this lookup has to happen
		// first.
		m_lblCollect = base.transform.Find("typeGift/btnCollect/lblCollect").GetComponent<UILabel>();
		// Nested panels under the fold panel get depths starting two above the enclosing scroll
		// view's panel. With a scroll depth of 5 they become 7, 8, 9 and so on, so the folded
		// content draws over the list.
		if (null != (Object)panelFolding)
		{
			UIScrollView uIScrollView = NGUITools.FindInParents<UIScrollView>(base.transform);
			if (null != (Object)uIScrollView)
			{
				int depth = uIScrollView.GetComponent<UIPanel>().depth;
				UIPanel[] componentsInChildren = panelFolding.GetComponentsInChildren<UIPanel>();
				int i = 0;
				for (int num = componentsInChildren.Length; i < num; i++)
				{
					componentsInChildren[i].depth = depth + (i + 2);
				}
			}
		}
	}

	/// <summary>
	/// Copies sData into the row and fills the labels. It then sets the icon and collect caption
	/// from the item type, and the title and visible group from the post type. DIA leaves the
	/// collect caption unchanged, AVATA and SPECIAL only set the icon, and item types without a
	/// case keep what the prefab shows. The sender's picture is fetched from sendPictureUrl.
	/// </summary>
	public void MessageSetting(stAPI_INBOX_MESSAGE sData)
	{
		_info = sData;
		_lblDate.text = _info.sendDate;
		_lblForm.text = _info.sendScreenName;
		_lblContents.text = _info.sendMessage;
		ITEM_TYPE iTEM_TYPE = (ITEM_TYPE)_info.itemType;
		POST_TYPE pOST_TYPE = (POST_TYPE)_info.postType;
		if (pOST_TYPE == POST_TYPE.AD)
		{
			sAdRewardChip = GameManager.Instance.ToStringMoney(sData.itemCount);
		}
		switch (iTEM_TYPE)
		{
		case ITEM_TYPE.GAME_CHIP:
			_lblChip.text = string.Format(StringPack.GetString("MONEY_CHIP_PRINT"), GameManager.Instance.ToStringMoney(sData.itemCount));
			// Chip gifts choose their icon and caption by post type: GM gifts get the collect
			// caption, friend gifts get the resend caption, and any other post type gets the
			// STRING_AD_GET caption.
			if (pOST_TYPE == POST_TYPE.GIFT_GM)
			{
				_sprGiftType.spriteName = "inbox_icon_000";
				m_lblCollect.text = StringPack.GetString("STRING_REWARD_PUSH_COLLECT");
			}
			else if (pOST_TYPE == POST_TYPE.GIFT_FRIEND)
			{
				_sprGiftType.spriteName = "inbox_icon_001";
				m_lblCollect.text = StringPack.GetString("STRING_INBOX_RESEND_CHIPS_BUTTON");
			}
			else
			{
				_sprGiftType.spriteName = "inbox_icon_000";
				m_lblCollect.text = StringPack.GetString("STRING_AD_GET");
			}
			break;
		case ITEM_TYPE.TICKET:
			_lblChip.text = string.Format(StringPack.GetString("MONEY_TICKET_PRINT"), GameManager.Instance.ToStringMoney(sData.itemCount));
			_sprGiftType.spriteName = "inbox_icon_003";
			m_lblCollect.text = StringPack.GetString("STRING_REWARD_PUSH_COLLECT");
			break;
		case ITEM_TYPE.DIA:
			_lblChip.text = string.Format(StringPack.GetString("MONEY_DIA_PRINT"), _info.itemCount);
			_sprGiftType.spriteName = "inbox_icon_002";
			break;
		case ITEM_TYPE.AVATA:
			_sprGiftType.spriteName = "inbox_icon_001";
			break;
		case ITEM_TYPE.SPECIAL:
			_sprGiftType.spriteName = "inbox_icon_001";
			break;
		case ITEM_TYPE.GOLD:
			_lblChip.text = GameManager.Instance.GoldToStringMoney(sData.itemCount);
			_sprGiftType.spriteName = "inbox_icon_005";
			m_lblCollect.text = StringPack.GetString("STRING_REWARD_PUSH_COLLECT");
			break;
		case ITEM_TYPE.VOUCHER:
			_lblChip.text = string.Format(StringPack.GetString("MONEY_TICKET_PRINT"), GameManager.Instance.ToStringMoney(sData.itemCount));
			_sprGiftType.spriteName = "inbox_icon_004";
			m_lblCollect.text = StringPack.GetString("STRING_REWARD_PUSH_COLLECT");
			break;
		}
		// MakePixelPerfect resizes the sprite to the native size of its new image after the name
		// change.
		_sprGiftType.MakePixelPerfect();
		sprNewIcon.gameObject.SetActive(_info.viewYN == 0);
		// Each post type turns on one group, and several post types also override the sender and
		// title labels set above. A post type without a case shows no group.
		switch (pOST_TYPE)
		{
		case POST_TYPE.MESSAGE:
			_arrOjbectType[0].SetActive(true);
			_lblTitle.text = _info.sendTitle;
			break;
		case POST_TYPE.FRIEND:
			_arrOjbectType[1].SetActive(true);
			_lblTitle.text = StringPack.GetString("STRING_SOCIAL_FRIENDS_INVITE_SEND_MESSAGE");
			break;
		case POST_TYPE.FRIEND_WAR:
			_arrOjbectType[2].SetActive(true);
			_lblTitle.text = StringPack.GetString("STRING_SOCIAL_FRIENDS_PRIVATE_SEND_MESSAGE");
			break;
		case POST_TYPE.SPECIAL:
			_arrOjbectType[3].SetActive(true);
			_lblTitle.text = _info.sendTitle;
			break;
		case POST_TYPE.AD:
			_lblForm.text = StringPack.GetString("STRING_AD_CHIP");
			_lblTitle.text = StringPack.GetString("STRING_AD_REWARD");
			_arrOjbectType[4].SetActive(true);
			break;
		case POST_TYPE.GIFT_GM:
			_lblForm.text = _info.sendTitle;
			_lblTitle.text = _info.sendMessage;
			_arrOjbectType[4].SetActive(true);
			break;
		case POST_TYPE.GIFT_FRIEND:
			_lblTitle.text = StringPack.GetString("STRING_PRESENT_CHEERING_CHIPS");
			_arrOjbectType[4].SetActive(true);
			break;
		case POST_TYPE.GIFT_FACEBOOK:
			_lblTitle.text = StringPack.GetString("STRING_LIKE_FACEBOOK");
			_arrOjbectType[4].SetActive(true);
			break;
		case POST_TYPE.GIFT_MARK:
			_lblTitle.text = StringPack.GetString("STRING_RATE_IT");
			_arrOjbectType[4].SetActive(true);
			break;
		case POST_TYPE.REFERRAL:
			_lblForm.text = StringPack.GetString("STRING_REFERRAL_INBOX_TITLE");
			_lblTitle.text = StringPack.GetString("STRING_REFERRAL_INBOX_TXT");
			_arrOjbectType[4].SetActive(true);
			break;
		case POST_TYPE.COUPON:
			_lblForm.text = StringPack.GetString("STRING_COUPON_INBOX_TITLE");
			_lblTitle.text = StringPack.GetString("STRING_COUPON_INBOX_TXT");
			_arrOjbectType[4].SetActive(true);
			break;
		case POST_TYPE.GOLDTOCHIP:
			_lblForm.text = StringPack.GetString("STRING_GOLDTOCHIP_INBOX_TITLE");
			_lblTitle.text = StringPack.GetString("STRING_GOLDTOCHIP_INBOX_TXT");
			_arrOjbectType[4].SetActive(true);
			break;
		}
		_sprGiftType.MakePixelPerfect();
		Singleton<TextureManager>.Instance.WebDownloadCacheMemory(_info.sendPictureUrl, _texPhoto, null, true);
	}

	/// <summary>
	/// Stops any running fold tween first so a new one does not fight it. Post type 4 only marks
	/// the message as viewed and never folds. Otherwise each expand also marks the message as
	/// viewed.
	/// </summary>
	public void OnClickOpen()
	{
		iTween.Stop(panelFolding.gameObject);
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		if (_info.postType == 4)
		{
			Api_SetInboxView(1);
			return;
		}
		if (isFolding)
		{
			Api_SetInboxView(1);
			isFolding = false;
			lblFolding.text = StringPack.GetString("STRING_CLOSE");
			// As the value v goes from 1 to 170 over 0.2 seconds, the panel rect is centered at y
			// = 10 - v/2 with height v, and the row grows to originHeight + v; at v = 170 the
			// center sits at -75. Only this expand tween calls OnCompleteAniContents when it
			// finishes.
			iTween.ValueTo(panelFolding.gameObject, iTween.Hash("from", 1f, "to", 170f, "time", 0.2f, "easeType", iTween.EaseType.easeOutSine, "oncompletetarget", base.gameObject, "oncomplete", "OnCompleteAniContents", "onupdate", (System.Action<object>)delegate(object newVal)
			{
				panelFolding.SetRect(0f, 10f - (float)newVal / 2f, 1021f, (float)newVal);
				myWidget.height = (int)(originHeight + (float)newVal);
			}));
		}
		else
		{
			isFolding = true;
			lblFolding.text = StringPack.GetString("STRING_OPEN");
			iTween.ValueTo(panelFolding.gameObject, iTween.Hash("from", 170f, "to", 1f, "time", 0.2f, "easeType", iTween.EaseType.easeOutSine, "onupdate", (System.Action<object>)delegate(object newVal)
			{
				panelFolding.SetRect(0f, 10f - (float)newVal / 2f, 1021f, (float)newVal);
				myWidget.height = (int)(originHeight + (float)newVal);
			}));
		}
	}

	/// <summary>
	/// Scrolls the contents back to the start once the panel is fully open.
	/// </summary>
	public void OnCompleteAniContents()
	{
		_scrContents.SetDragAmount(0f, 0f, false);
	}

	public void OnClickAccept()
	{
		Api_SetInboxView(1);
	}

	public void OnClickRefusal()
	{
		Api_SetInboxView(2);
	}

	/// <summary>
	/// The loading indicator shown here is cleared in both request callbacks.
	/// </summary>
	public void OnClickCollect()
	{
		PopupManager.Instance.AddLoading();
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BONUS_COLLECT);
		Api_SetInboxView(1);
	}

	public void OnClickDelete()
	{
		Api_SetInboxView(2);
	}

	/// <summary>
	/// Sends the user number, message sequence and mode as a query to the inbox view endpoint. The
	/// success and failure callbacks are named by string on this game object.
	/// </summary>
	private void Api_SetInboxView(int __iMode)
	{
		_iMode = __iMode;
		string makeString = Util.GetMakeString("USN=", GlobalData.GetDBLoginInfo().nUserNo.ToString(), "&InboxSeq=", _info.seq.ToString(), "&SetMode=", __iMode.ToString());
		string webUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebreqAddressType_InboxView_Set, makeString);
		DownManager.Add(EDownManagerType.API, webUrl, false, base.gameObject, "CBApiViewSet", "CBApiFailViewSet");
	}

	/// <summary>
	/// Clears the loading indicator and parses the reply. It stops if parsing fails, or on a
	/// non-zero ReturnCode, which shows a toast with the code and leaves the new icon on. On
	/// success it hides the new icon and reacts by post type; most gift types show a toast and
	/// report COLLECT. onClickDelegate is called without a null check, so it must be set before any
	/// successful reply.
	/// </summary>
	private void CBApiViewSet(CDownManagerItem p_item)
	{
		PopupManager.Instance.ClearLoading();
		JSONNode jSONNode = JSONNode.Parse(p_item.objDownloaded as string);
		if (null == jSONNode)
		{
			return;
		}
		int asInt = jSONNode["ReturnCode"].AsInt;
		int _subRetCode = jSONNode["Sub_ReturnCode"].AsInt;
		if (asInt != 0)
		{
			Singleton<ToastPopup>.Instance.toastMessage(string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), asInt), ToastPopup.ePos.ePos_Center, false);
			return;
		}
		sprNewIcon.gameObject.SetActive(false);
		switch ((POST_TYPE)_info.postType)
		{
		case POST_TYPE.GIFT_GM:
			Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_INBOX_COLLECT_MESSAGE"), ToastPopup.ePos.ePos_Center, false);
			onClickDelegate(this, E_BTN_TYPE.COLLECT);
			break;
		case POST_TYPE.GIFT_FRIEND:
			// Friend gifts show a toast chosen by Sub_ReturnCode instead of the fixed collect
			// message.
			StartCoroutine(IEDirSend());
			ViewToastMessate(_subRetCode);
			onClickDelegate(this, E_BTN_TYPE.COLLECT);
			break;
		case POST_TYPE.GIFT_FACEBOOK:
			Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_INBOX_COLLECT_MESSAGE"), ToastPopup.ePos.ePos_Center, false);
			onClickDelegate(this, E_BTN_TYPE.COLLECT);
			break;
		case POST_TYPE.GIFT_MARK:
			Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_INBOX_COLLECT_MESSAGE"), ToastPopup.ePos.ePos_Center, false);
			onClickDelegate(this, E_BTN_TYPE.COLLECT);
			break;
		// For messages, mode 1 resets the content scroll and reports an open, and mode 2 reports a
		// delete; other modes report nothing.
		case POST_TYPE.MESSAGE:
			switch (_iMode)
			{
			case 1:
				_scrContents.ResetPosition();
				onClickDelegate(this, E_BTN_TYPE.MESSAGE_OPEN);
				break;
			case 2:
				onClickDelegate(this, E_BTN_TYPE.MESSAGE_DELETE);
				break;
			}
			break;
		case POST_TYPE.REFERRAL:
			Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_INBOX_COLLECT_MESSAGE"), ToastPopup.ePos.ePos_Center, false);
			onClickDelegate(this, E_BTN_TYPE.COLLECT);
			break;
		case POST_TYPE.COUPON:
			Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_INBOX_COLLECT_MESSAGE"), ToastPopup.ePos.ePos_Center, false);
			onClickDelegate(this, E_BTN_TYPE.COLLECT);
			break;
		case POST_TYPE.GOLDTOCHIP:
			Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_INBOX_COLLECT_MESSAGE"), ToastPopup.ePos.ePos_Center, false);
			onClickDelegate(this, E_BTN_TYPE.COLLECT);
			break;
		case POST_TYPE.FRIEND:
			switch (_iMode)
			{
			case 1:
				Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_INBOX_FRIEND_ACCEPT_MESSAGE"), ToastPopup.ePos.ePos_Center, false);
				onClickDelegate(this, E_BTN_TYPE.FRIEND_REQ_ACCEPT);
				break;
			case 2:
				Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_INBOX_FRIEND_REFUSAL_MESSAGE"), ToastPopup.ePos.ePos_Center, false);
				onClickDelegate(this, E_BTN_TYPE.FRIEND_REQ_REFUSAL);
				break;
			}
			break;
		case POST_TYPE.FRIEND_WAR:
			switch (_iMode)
			{
			case 1:
				onClickDelegate(this, E_BTN_TYPE.FRIEND_WAR_ACCEPT);
				break;
			case 2:
				onClickDelegate(this, E_BTN_TYPE.FRIEND_WAR_REFUSAL);
				break;
			}
			break;
		case POST_TYPE.SPECIAL:
			onClickDelegate(this, E_BTN_TYPE.PACKAGE_OPEN);
			break;
		// The toast shows the amount captured in MessageSetting.
		case POST_TYPE.AD:
			Singleton<ToastPopup>.Instance.toastMessage(string.Format(StringPack.GetString("STRING_FREECHIPS_ADS_REWARD"), sAdRewardChip), ToastPopup.ePos.ePos_Center, false);
			onClickDelegate(this, E_BTN_TYPE.COLLECT);
			break;
		}
	}

	private void CBApiFailViewSet()
	{
		PopupManager.Instance.ClearLoading();
		Debug.LogError("CBApiMessageDeleteFail");
	}

	/// <summary>
	/// Maps the resend sub code to a toast. Codes 12 and 13 share one message, 15 and 16 share
	/// another, and 14 has its own. Code 11 shows nothing, and any other code counts as success and
	/// also starts IEDirSend.
	/// </summary>
	private void ViewToastMessate(int Sub_ReturnCode)
	{
		switch (Sub_ReturnCode)
		{
		case 12:
			Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_INBOX_RESEND_FAIL_DAILYLIMIT"), ToastPopup.ePos.ePos_Center, false);
			break;
		case 13:
			Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_INBOX_RESEND_FAIL_DAILYLIMIT"), ToastPopup.ePos.ePos_Center, false);
			break;
		case 14:
			Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_INBOX_RESEND_FAIL_ALREADY"), ToastPopup.ePos.ePos_Center, false);
			break;
		case 15:
			Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_INBOX_RESEND_FAIL_NOTFRIEND"), ToastPopup.ePos.ePos_Center, false);
			break;
		case 16:
			Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_INBOX_RESEND_FAIL_NOTFRIEND"), ToastPopup.ePos.ePos_Center, false);
			break;
		case 11:
			break;
		default:
			Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_INBOX_RESEND_SUCCESS"), ToastPopup.ePos.ePos_Center, false);
			StartCoroutine(IEDirSend());
			break;
		}
	}

	private IEnumerator IEDirSend()
	{
		yield return null;
	}

	/// <summary>
	/// Finds the accept button and the lobby chip icon by path and launches 20 flying sprites
	/// between them in the same frame.
	/// </summary>
	private IEnumerator IEDirRecv()
	{
		GameObject startPos = base.transform.Find("typeInviteFriend/sprAccept").gameObject;
		GameObject endPos = GameObject.Find("LobbyView_Root/View(Clone)/Top/Presenter_Top(Clone)/Controller_Top/View_Top/Panel_Top/Anchor/spr_Bg_Chip/btn_Chip/spr_Icon_chip");
		for (int i = 0; i < 20; i++)
		{
			DirAcceptFriend(startPos, endPos);
		}
		yield return null;
	}

	/// <summary>
	/// Does nothing unless both ends exist. Each sprite first moves from the start point by a
	/// random offset of -70 to 69 on each axis. It then heads to the end point with 0.7 and 0.4 as
	/// its timing values and calls CBDirEnd with the data "1000". The curve starts at x = 200 when
	/// the offset's x is positive, else at -200, so an x of exactly 0 takes -200. The sprite
	/// shrinks to half its size.
	/// </summary>
	private void DirAcceptFriend(GameObject startPos, GameObject endPos)
	{
		if (null != startPos && null != endPos)
		{
			float time = 0.4f;
			float delay = 0.7f;
			Vector3 calculatePos = DirectionManager.Instance.GetCalculatePos(startPos);
			Vector3 calculatePos2 = DirectionManager.Instance.GetCalculatePos(endPos);
			GameObject gameObject = DirectionManager.Instance.CreateDirObject(DirectionManager.DIR_OBJECT_TYPE.SPRITE, "", "");
			PassParam target = new PassParam("1000");
			Vector3 zero = Vector3.zero;
			zero.x += Random.Range(-70, 70);
			zero.y += Random.Range(-70, 70);
			DirectionManager.Instance.Move(gameObject, calculatePos, zero, time, 0f, null, null, iTween.EaseType.linear);
			DirectionManager.Instance.Move(gameObject, calculatePos2, delay, time, target, CBDirEnd, iTween.EaseType.linear);
			int num = 0;
			int num2 = (!(zero.x > 0f)) ? (-200) : 200;
			Vector2 start = new Vector2(num2, num);
			DirectionManager.Instance.MoveCurve(gameObject, start, delay, time);
			DirectionManager.Instance.Scale(gameObject, Vector3.one, Vector3.one * 0.5f, delay, time, null, null, iTween.EaseType.linear);
		}
	}

	/// <summary>
	/// Spawns a label of "+ " and the passed data at the arrival point. The label moves by a random
	/// -100 to 99 in x and -60 to -31 in y, and grows to 1.5x while it fades out, all over 0.5
	/// seconds with no delay.
	/// </summary>
	public void CBDirEnd(PassParam objParam)
	{
		Vector3 startPos = objParam.m_StartPos;
		string text = "[-][ff00ff]+ " + objParam.m_PassData;
		GameObject gameObject = DirectionManager.Instance.CreateDirObject(DirectionManager.DIR_OBJECT_TYPE.LABEL, startPos, text, "");
		Vector3 endPos = startPos;
		endPos.x += Random.Range(-100, 100);
		endPos.y += Random.Range(-60, -30);
		DirectionManager.Instance.Move(gameObject, endPos, 0.5f, 0f, null, null, iTween.EaseType.linear);
		DirectionManager.Instance.Scale(gameObject, Vector3.one, Vector3.one * 1.5f, 0.5f, 0f, null, null, iTween.EaseType.linear);
		DirectionManager.Instance.Alpha(gameObject, 1f, 0f, 0.5f, 0f);
	}
}
