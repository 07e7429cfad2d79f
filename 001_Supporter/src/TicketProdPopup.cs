/*
 * Shows the confirmation popup for making a ticket, in a normal or a special layout, and sends the
 * making request when OK is pressed. The static value fields and isNormalEvent must hold their
 * values before Start runs, since Start reads them. Start caches the prefab references in InitUI
 * and then runs setNormalEvent or setSpecialEvent, which fill the labels and set _mixType. The
 * set*Item methods pick normal or special artwork for each outcome panel by comparing a value with
 * 10,000,000. OnClickOk waits briefly under a loading indicator, sends _mixType with two of the
 * values, closes the popup and records a tracking event chosen by mix type.
 */
using UnityEngine;
using System.Collections;

public class TicketProdPopup : PopupBase {
	/// <summary>
	/// lMatTicketValue labels the failed panel, lcomTicketValue the succeed panel and
	/// lBigTicketValue the big-succeed panel. The first two are also sent in the request.
	/// </summary>
	public static long lMatTicketValue;
	public static long lcomTicketValue;
	public static long lBigTicketValue;
	/// <summary>
	/// Read once in Start: true runs setNormalEvent, false runs setSpecialEvent.
	/// </summary>
	public static bool isNormalEvent;
	/// <summary>
	/// Written by the layout method and read in Loadingterm for both the request and the tracking
	/// event name.
	/// </summary>
	public static byte _mixType;		// 1: mix_normal, 2: mix_special

	
	private UILabel			_lblTitle;

	private GameObject		_goInfo;
	private UIButton		_btnInfo;
	private GameObject		_goBarExplain;
	private GameObject		_goBgExplain;
	private UILabel			_lblMessage;
	private UILabel			_lblEtc;

	private GameObject		_goFailedItem;
	private UILabel			_lblFailedValue;
	private UILabel			_lblFailedTicket;
	private GameObject		_goNorTypeFail;			//normal Type failed
	private GameObject		_goSpeTypeFail;
	private UILabel			_lblFailedTitle;
	private GameObject		_goSpr_S_norFail;		//small normal type failed
	private GameObject		_goSpr_S_speFail;		//Small special type failed

	private GameObject		_goSucceedItem;
	private UILabel			_lblSucceedValue;
	private UILabel			_lblSucceedTicket;
	private GameObject		_goNorTypeSucceed;		//normal Type Succeed
	private GameObject		_goSpeTypeSucceed;
	private UILabel			_lblSucceedTitle;
	private GameObject		_goSpr_S_norSucceed;	//small normal type Succeed
	private GameObject		_goSpr_S_speSucceed;	//Small special type Succeed
	private GameObject		_goSpr_N_norSucceed;	//scale normal type Succeed
	private GameObject		_goSpr_N_speSucceed;	//scale special type Succeed

	private GameObject		_goBigSucceedItem;
	private UILabel			_lblBigSucceedAlarm;
	private UILabel			_lblBigSucceedValue;
	private UILabel			_lblBigSucceedTicket;
	private GameObject		_goNorTypeBigSucceed;	//normal Type Big Succeed
	private GameObject		_goSpeTypeBigSucceed;
	private UILabel			_lblBigSucceedTitle;
	private GameObject		_goSpr_S_norBigSucceed;	//small normal type Big Succeed
	private GameObject		_goSpr_S_speBigSucceed;	//Small special type Big Succeed

	/// <summary>
	/// Base of the artwork threshold used below: _unit * _unit * 10 = 10,000,000.
	/// </summary>
	private long _unit = 1000;
	private UIEventListener m_OkEvent;
	private UIEventListener m_CloseEvnet;


	#region Init
	/// <summary>
	/// Every lookup path is relative to this popup's transform and must match the prefab hierarchy.
	/// </summary>
	void InitUI() { 
		// Get Components from Prefab  
		Util.SafeFindComponent<UILabel>(ref _lblTitle, transform, "Popup_Container(NonAnchored)/spr_bg/lbl_title");

		Util.SafeFindGameObject(ref _goInfo, transform, "Popup_Container(NonAnchored)/go_info");
		Util.SafeFindComponent<UIButton>(ref _btnInfo, transform, "Popup_Container(NonAnchored)/go_info/btn_info");
		Util.SafeFindGameObject(ref _goBarExplain, transform, "Popup_Container(NonAnchored)/grb_explain/spr_Bar_01");
		Util.SafeFindGameObject(ref _goBgExplain, transform, "Popup_Container(NonAnchored)/grb_explain/spr_bg_01");
		Util.SafeFindComponent<UILabel>(ref _lblMessage, transform, "Popup_Container(NonAnchored)/grb_explain/lbl_Message");
		Util.SafeFindComponent<UILabel>(ref _lblEtc, transform, "Popup_Container(NonAnchored)/grb_explain/lbl_Etc1");

		Util.SafeFindComponent<UIEventListener>(ref m_OkEvent, transform, "Popup_Container(NonAnchored)/grb_btn/btnOK");
		Util.SafeFindComponent<UIEventListener>(ref m_CloseEvnet, transform, "Popup_Container(NonAnchored)/grb_btn/btnCancel");

		Util.SafeFindGameObject(ref _goFailedItem, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Failed");
		Util.SafeFindComponent<UILabel>(ref _lblFailedValue, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Failed/lbl_value");
		Util.SafeFindComponent<UILabel>(ref _lblFailedTicket, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Failed/lbl_ticket");
		Util.SafeFindGameObject(ref _goNorTypeFail, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Failed/grb_ticketType/go_norType");
		Util.SafeFindGameObject(ref _goSpeTypeFail, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Failed/grb_ticketType/go_speType");
		Util.SafeFindComponent<UILabel>(ref _lblFailedTitle, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Failed/grb_result/lbl_result");
		Util.SafeFindGameObject(ref _goSpr_S_norFail, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Failed/grb_result/spr_S_nor");
		Util.SafeFindGameObject(ref _goSpr_S_speFail, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Failed/grb_result/spr_S_spe");

		
		Util.SafeFindGameObject(ref _goSucceedItem, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Succeed");
		Util.SafeFindComponent<UILabel>(ref _lblSucceedValue, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Succeed/lbl_value");
		Util.SafeFindComponent<UILabel>(ref _lblSucceedTicket, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Succeed/lbl_ticket");
		Util.SafeFindGameObject(ref _goNorTypeSucceed, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Succeed/grb_ticketType/go_norType");
		Util.SafeFindGameObject(ref _goSpeTypeSucceed, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Succeed/grb_ticketType/go_speType");
		Util.SafeFindComponent<UILabel>(ref _lblSucceedTitle, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Succeed/grb_result/lbl_result");
		Util.SafeFindGameObject(ref _goSpr_S_norSucceed, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Succeed/grb_result/spr_S_nor");
		Util.SafeFindGameObject(ref _goSpr_S_speSucceed, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Succeed/grb_result/spr_S_spe");
		Util.SafeFindGameObject(ref _goSpr_N_norSucceed, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Succeed/grb_result/spr_N_nor");
		Util.SafeFindGameObject(ref _goSpr_N_speSucceed, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_Succeed/grb_result/spr_N_spe");
		
		Util.SafeFindGameObject(ref _goBigSucceedItem, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_BigSucceed");
		Util.SafeFindComponent<UILabel>(ref _lblBigSucceedAlarm, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_BigSucceed/lbl_alarm");
		Util.SafeFindComponent<UILabel>(ref _lblBigSucceedValue, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_BigSucceed/lbl_value");
		Util.SafeFindComponent<UILabel>(ref _lblBigSucceedTicket, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_BigSucceed/lbl_ticket");
		Util.SafeFindGameObject(ref _goNorTypeBigSucceed, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_BigSucceed/grb_ticketType/go_norType");
		Util.SafeFindGameObject(ref _goSpeTypeBigSucceed, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_BigSucceed/grb_ticketType/go_speType");
		Util.SafeFindComponent<UILabel>(ref _lblBigSucceedTitle, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_BigSucceed/grb_result/lbl_result");
		Util.SafeFindGameObject(ref _goSpr_S_norBigSucceed, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_BigSucceed/grb_result/spr_S_nor");
		Util.SafeFindGameObject(ref _goSpr_S_speBigSucceed, transform, "Popup_Container(NonAnchored)/grb_itemTicketEnchant/itemTicketEnchant_BigSucceed/grb_result/spr_S_spe");

		// Bind Event Handlers to UI
		m_OkEvent.onClick = OnClickOk;
		m_CloseEvnet.onClick = OnClickClose;


		// Set ToolTip - Event Delegate
		EventDelegate.Add (_btnInfo.onClick, OnClick_ToolTip);

		//add string
		_lblBigSucceedAlarm.text = null;
		// The three result titles are fixed here. Only the big-succeed alarm, cleared just above,
		// can change later: setBigSucceedItem sets it when the big value is 0.
		_lblFailedTitle.text = StringPack.GetString ("STRING_MAKING_TICKET_SPECIAL_FAIL");
		_lblSucceedTitle.text = StringPack.GetString ("STRING_MAKING_TICKET_SPECIAL_SUCESS");
		_lblBigSucceedTitle.text = StringPack.GetString ("STRING_MAKING_TICKET_SPECIAL_BIG_SUCESS");
	}
	#endregion


	#region MonoBehaviour functions
	// Use this for initialization
	void Start () { 
		// InitUI must run first because both layout methods write through the references it
		// caches.
		InitUI (); // Get Components from Prefab  
		if (isNormalEvent) {
			setNormalEvent();
		} else {
			setSpecialEvent();
		}
	}

	// Update is called once per frame
	void Update () {
	}
	#endregion
	/// <summary>
	/// Only the succeed panel is shown in this layout, with the info button visible and the explain
	/// bar and background hidden. Passing isSpecial false makes setSucceedItem use the N_ sprites.
	/// </summary>
	public void setNormalEvent(){
		//set mix_item
		_mixType = 1;
		//set "제작 완료"
		_lblTitle.text = StringPack.GetString ("STRING_MAKING_TICKET_TITLE");

		//Set visible
		_goInfo.SetActive (true);
		_goBarExplain.SetActive (false);
		_goBgExplain.SetActive (false);
		//Set Message & ToolTip
		_lblMessage.text = StringPack.GetString ("STRING_MAKING_TICKET_POPUP");
		_lblEtc.text = StringPack.GetString ("STRING_MAKING_TICKET_TIP1");
		_lblEtc.alignment = NGUIText.Alignment.Center;
		
		//Set Item
		_goFailedItem.SetActive (false);
		_goSucceedItem.SetActive (true);
		_lblSucceedValue.text = GameManager.Instance.ToStringMoney(lcomTicketValue,Define.eMoneyType.MONEY_DEFAULT, true, false, true);
		_lblSucceedTicket.text = StringPack.GetString ("STRING_TICKETS_U");
		setSucceedItem (lcomTicketValue, false);
		_goBigSucceedItem.SetActive (false);
	}

	/// <summary>
	/// All three outcome panels are shown, each labelled with its own value, and the info button is
	/// hidden. The explain bar and background keep whatever state they had. Passing isSpecial true
	/// makes setSucceedItem use the S_ sprites.
	/// </summary>
	public void setSpecialEvent(){
		//set special_mix_item
		_mixType = 2;
		//set "제작 완료"
		_lblTitle.text = StringPack.GetString ("STRING_MAKING_TICKET_SPECAIL_TITLE");


		//Set visible
		_goInfo.SetActive (false);

		//Set Message & ToolTip
		_lblMessage.text = StringPack.GetString ("STRING_MAKING_TICKET_SPECAIL_TIP1");
		_lblEtc.text = StringPack.GetString ("STRING_MAKING_TICKET_SPECAIL_TIP2");
		_lblEtc.alignment = NGUIText.Alignment.Left;

		//Set Item
		_goFailedItem.SetActive (true);
		_lblFailedValue.text = GameManager.Instance.ToStringMoney(lMatTicketValue,Define.eMoneyType.MONEY_DEFAULT, true, false, true);
		_lblFailedTicket.text = StringPack.GetString ("STRING_TICKETS_U");
		setFailedItem (lMatTicketValue);

		_goSucceedItem.SetActive (true);
		_lblSucceedValue.text = GameManager.Instance.ToStringMoney(lcomTicketValue,Define.eMoneyType.MONEY_DEFAULT, true, false, true);
		_lblSucceedTicket.text = StringPack.GetString ("STRING_TICKETS_U");
		setSucceedItem (lcomTicketValue, true);

		_goBigSucceedItem.SetActive (true);
		// The value label is written before setBigSucceedItem, which clears it again when
		// lBigTicketValue is 0. Reversing these steps would leave the number showing beside the
		// alarm.
		_lblBigSucceedValue.text = GameManager.Instance.ToStringMoney(lBigTicketValue,Define.eMoneyType.MONEY_DEFAULT, true, false, true);
		_lblBigSucceedTicket.text = StringPack.GetString ("STRING_TICKETS_U");
		setBigSucceedItem (lBigTicketValue);
	}

	#region Event Handlers
	public void OnClickOk(GameObject obj) {
		// The coroutine is started by name, so this string must match the method name Loadingterm
		// exactly.
		StartCoroutine ("Loadingterm");
	}

	private IEnumerator Loadingterm(){
		// Shows the loading indicator and waits 0.1 seconds before the request is sent.
		PopupManager.Instance.AddLoading();
		yield return new WaitForSeconds (0.1f);
		
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		// Both values are cast to int for the request, so they must fit in int. For example,
		// 30,000,000 fits, while values above 2,147,483,647 would wrap in the default unchecked
		// context.
		SendPacketManager.Send_LMCS_TicketMakingReq2 (_mixType, (int)lcomTicketValue, (int)lMatTicketValue);

		// Once this runs, a later click on OK no longer calls OnClickOk.
		m_OkEvent.onClick = null;

		PopupManager.Instance.ClosePopup (this);
		// Mix type 1 records "create_normal", 2 records "create_special", and any other value
		// records nothing.
		if (_mixType == 1) { //mix type tracking
			TrackingManager.Instance.InAppEvent("create_normal");
		} else if (_mixType == 2) {
			TrackingManager.Instance.InAppEvent("create_special");
		}
	}
	
	/// <summary>
	/// Closes without sending a request. The handler is unbound first, so later clicks on the
	/// cancel button no longer call it.
	/// </summary>
	public void OnClickClose(GameObject obj) {
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		m_CloseEvnet.onClick = null;
		PopupManager.Instance.ClosePopup(this);
	}

	public void OnClick_ToolTip()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		string _tempString = StringPack.GetString ("STRING_MAKING_TICKET_TOOLTIP");
		// Anchors the tooltip at the title label with a 400 by 300 size and top-right pivot. Its
		// heading is the normal making title in either layout.
		Singleton<ToolTip>.Instance.Open(_lblTitle.transform, new Vector2(400, 300), StringPack.GetString("STRING_MAKING_TICKET_TITLE"), 
		                                 _tempString, UIWidget.Pivot.TopRight, true, "PopUp");
	}
	#endregion

	/// <summary>
	/// Values of 10,000,000 or more get the special type frame and small special sprite; lower
	/// values, such as 500,000, get the normal pair. The parameter hides the static field of the
	/// same name, so only the argument is compared.
	/// </summary>
	public void setFailedItem(long lMatTicketValue){
		//failed item
		if (lMatTicketValue >= _unit * _unit * 10) {
			_goNorTypeFail.SetActive (false);
			_goSpeTypeFail.SetActive (true);
			_goSpr_S_norFail.SetActive (false);
			_goSpr_S_speFail.SetActive (true);
		} else {
			_goNorTypeFail.SetActive (true);
			_goSpeTypeFail.SetActive (false);
			_goSpr_S_norFail.SetActive (true);
			_goSpr_S_speFail.SetActive (false);
		}
	}

	/// <summary>
	/// Exactly one of the four result sprites ends up active. isSpecial selects the S_ pair,
	/// otherwise the N_ pair, and the value picks the special or normal sprite and type frame. For
	/// example, isSpecial false with 15,000,000 shows the special frame and N_spe, while isSpecial
	/// true with 5,000,000 shows the normal frame and S_nor.
	/// </summary>
	public void setSucceedItem(long lcomTicketValue, bool isSpecial){
		//Succeed item
		if (isSpecial) {
			if (lcomTicketValue >= _unit * _unit * 10) {
				_goNorTypeSucceed.SetActive (false);
				_goSpeTypeSucceed.SetActive (true);
				_goSpr_S_norSucceed.SetActive (false);
				_goSpr_S_speSucceed.SetActive (true);
				_goSpr_N_norSucceed.SetActive (false);
				_goSpr_N_speSucceed.SetActive (false);
			} else {
				_goNorTypeSucceed.SetActive (true);
				_goSpeTypeSucceed.SetActive (false);
				_goSpr_S_norSucceed.SetActive (true);
				_goSpr_S_speSucceed.SetActive (false);
				_goSpr_N_norSucceed.SetActive (false);
				_goSpr_N_speSucceed.SetActive (false);
			}
		} else {
			if (lcomTicketValue >= _unit * _unit * 10) {
				_goNorTypeSucceed.SetActive (false);
				_goSpeTypeSucceed.SetActive (true);
				_goSpr_S_norSucceed.SetActive (false);
				_goSpr_S_speSucceed.SetActive (false);
				_goSpr_N_norSucceed.SetActive (false);
				_goSpr_N_speSucceed.SetActive (true);
			} else {
				_goNorTypeSucceed.SetActive (true);
				_goSpeTypeSucceed.SetActive (false);
				_goSpr_S_norSucceed.SetActive (false);
				_goSpr_S_speSucceed.SetActive (false);
				_goSpr_N_norSucceed.SetActive (true);
				_goSpr_N_speSucceed.SetActive (false);
			}
		}

	}

	/// <summary>
	/// Values of 10,000,000 or more get special artwork, and any other nonzero value, including a
	/// negative one, gets normal artwork. Exactly 0 shows the special frame with both small sprites
	/// hidden, sets the alarm text and empties the value and ticket labels. Only the 0 case writes
	/// labels.
	/// </summary>
	public void setBigSucceedItem(long lBigTicketValue){
		//BigSucceed item
		if (lBigTicketValue >= _unit*_unit*10) {
			_goNorTypeBigSucceed.SetActive (false);
			_goSpeTypeBigSucceed.SetActive (true);
			_goSpr_S_norBigSucceed.SetActive (false);
			_goSpr_S_speBigSucceed.SetActive (true);
		} else if (lBigTicketValue == 0) {
			_lblBigSucceedAlarm.text = StringPack.GetString("STRING_MAKING_TICKET_TOPRATE") ;
			_lblBigSucceedValue.text = null ;
			_lblBigSucceedTicket.text = null ;
			_goNorTypeBigSucceed.SetActive (false);
			_goSpeTypeBigSucceed.SetActive (true);
			_goSpr_S_norBigSucceed.SetActive (false);
			_goSpr_S_speBigSucceed.SetActive (false);
		} else {
			_goNorTypeBigSucceed.SetActive (true);
			_goSpeTypeBigSucceed.SetActive (false);
			_goSpr_S_norBigSucceed.SetActive (true);
			_goSpr_S_speBigSucceed.SetActive (false);
		}
	}
}
