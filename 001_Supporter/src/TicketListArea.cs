/*
 * Shows the player's grouped tickets as a sortable scroll list, plus a panel for the one
 * tournament currently registered with a ticket. Start finds the child widgets and builds two
 * comparers. SetScrollList sorts the given list in place with _delOrder0, then rebuilds one row
 * per entry. The two header buttons flip a direction sign and re-run SetScrollList on the last
 * list. The shortcut button switches between the ticket list and the ticket-making screen by
 * raising events through _cbTicketListEvent, and RegistedTourInfo, OnPacket_TLChangeState and
 * OnClickRegistedCancle control when a registration can be cancelled and send the cancel request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TicketListArea : TicketListAreaBase 
{
	/// <summary>
	/// Selects the arrow sprite in ChagneSpriteOrder; a positive direction field maps to
	/// ORDER_DESCENDING.
	/// </summary>
	private enum eOrder
	{
		ORDER_DESCENDING = 0,	// 내림차순 정렬.
		ORDER_ASCENDING,		// 오름차순 정렬.
	}

	/// <summary>
	/// Template row that SetScrollList clones once per entry.
	/// </summary>
	public itemTicketListArea _refItem;

	/// <summary>
	/// Row components in the same order as _listData; SetListCount searches them by ticket number.
	/// </summary>
	List<itemTicketListArea> 	_listItem = new List<itemTicketListArea>();


	private UIButton		_btnBuyinOrder;
	private UISprite		_sprBuyinArrow;
	private UIButton 		_btnExpirationOrder;
	private UISprite		_sprExpirationArrow;
	/// <summary>
	/// Direction signs for the comparers: +1 sorts that column from largest to smallest, -1 from
	/// smallest to largest. DefaultOrderSetting overwrites both starting values.
	/// </summary>
	private int				_iBuyinOrder			= 1;
	private int				_iExpirationOrder 		= 1;
	// 우측 티켓 생성리스트 바로가기 버튼
	private GameObject		_goTicketProd;
	private UIButton 		_btnTicketProd;
	private UISprite		_sprTicketProdArrow1;
	private UISprite		_sprTicketProdArrow2;
	private GameObject 		_goLblTicketProd;
	private UILabel 		_lblTicketProd;
	/// <summary>
	/// Starts at 1, meaning the ticket list is shown; OnClickTicketProd flips it, and -1 means the
	/// ticket-making screen.
	/// </summary>
	private int				_iChangeListProd		= 1;
	/// <summary>
	/// The same list object passed to the last SetScrollList call, sorted in place and sorted again
	/// when a header button is clicked.
	/// </summary>
	private List<dataTicketList>	_listData;
	/// <summary>
	/// _delOrder0 is the comparer SetScrollList sorts with; the header clicks change which column
	/// it points to.
	/// </summary>
	Comparison<dataTicketList> 		_delOrder0;
	Comparison<dataTicketList> 		_delOrder1;
	Comparison<dataTicketList> 		_delOrderBuyin;
	Comparison<dataTicketList> 		_delOrderExpiration;
	UIButton						_btnRegCancle = null;
	UILabel							_lblRegCancel = null;
	UILabel							_lblNoRegTourna = null;
	GameObject						_objRegTourna = null;
	UISprite						_sprLamp = null;
	UILabel							_lblRegStart = null;
	UILabel							_lblRegEnd = null;
	UILabel							_lblRegPrize = null;
	UILabel							_lblRegGameKind = null;

	/// <summary>
	/// Tournament the player is registered for, or 0 when none; RegistedTourInfo sets it and a
	/// confirmed cancel clears it.
	/// </summary>
	int								_nRegTournamentNo = 0;

	/// <summary>
	/// Must run before any other method here, because every handler uses the widgets found by these
	/// paths.
	/// </summary>
	private void InitUI()
	{
		Util.SafeFindComponent<UIScrollView>(ref _scroll, this.transform, "Scroll");
		Util.SafeFindComponent<UIGrid>(ref _grid, this.transform, "Scroll/grid");
		Util.SafeFindComponent<UILabel>(ref _lblNoItem, this.transform, "lbl_NoneTournament");
		Util.SafeFindComponent<UIButton>(ref _btnBuyinOrder, this.transform, "SubTitle/Header/btn_Buyin/btnOrder");
		Util.SafeFindComponent<UISprite>(ref _sprBuyinArrow, this.transform, "SubTitle/Header/btn_Buyin/btnOrder/sprArrow");
		Util.SafeFindComponent<UIButton>(ref _btnExpirationOrder, this.transform, "SubTitle/Header/btn_Expiration/btnOrder");
		Util.SafeFindComponent<UISprite>(ref _sprExpirationArrow, this.transform, "SubTitle/Header/btn_Expiration/btnOrder/sprArrow");
		Util.SafeFindComponent<UIButton>(ref _btnRegCancle, this.transform, "trRegCancle/btnRegCancle");
		Util.SafeFindComponent<UILabel>(ref _lblRegCancel, this.transform, "trRegCancle/btnRegCancle/lblRegCancle");
		Util.SafeFindComponent<UILabel>(ref _lblNoRegTourna, this.transform, "trRegCancle/lblNoReg");
		Util.SafeFindGameObject(ref _objRegTourna, this.transform, "trRegCancle/trRegTournaInfo");
		Util.SafeFindComponent<UISprite>(ref _sprLamp, this.transform, "trRegCancle/sprLamp");
		Util.SafeFindComponent<UILabel>(ref _lblRegStart, this.transform, "trRegCancle/trRegTournaInfo/lblStartTime");
		Util.SafeFindComponent<UILabel>(ref _lblRegEnd, this.transform, "trRegCancle/trRegTournaInfo/lblEndTime");
		Util.SafeFindComponent<UILabel>(ref _lblRegPrize, this.transform, "trRegCancle/trRegTournaInfo/lblPrize");
		Util.SafeFindComponent<UILabel>(ref _lblRegGameKind, this.transform, "trRegCancle/trRegTournaInfo/lblType");
		// 티켓 생성 바로가기 버튼
		Util.SafeFindGameObject(ref _goTicketProd, this.transform, "btn_ticketProd");
		Util.SafeFindComponent<UIButton>(ref _btnTicketProd, this.transform, "btn_ticketProd/btnTicketProd");
		Util.SafeFindComponent<UISprite>(ref _sprTicketProdArrow1, this.transform, "btn_ticketProd/btnTicketProd/sprArrow1");
		Util.SafeFindComponent<UISprite>(ref _sprTicketProdArrow2, this.transform, "btn_ticketProd/btnTicketProd/sprArrow2");
		Util.SafeFindGameObject(ref _goLblTicketProd, this.transform, "btn_ticketProd/lbl_ticketProd");
		Util.SafeFindComponent<UILabel>(ref _lblTicketProd, this.transform, "btn_ticketProd/lbl_ticketProd");

		EventDelegate.Add(_btnBuyinOrder.onClick, OnClickBuyinOrder);
		EventDelegate.Add(_btnExpirationOrder.onClick, OnClickExpirationOrder);
		EventDelegate.Add(_btnRegCancle.onClick, OnClickRegistedCancle);
		EventDelegate.Add(_btnTicketProd.onClick, OnClickTicketProd);
		// 티켓 만들기로 변경
		_lblTicketProd.text = StringPack.GetString("STRING_MAKING_TICKET_TITLE");
	}

	private void DefaultOrderSetting()
	{
		_iBuyinOrder 		= 1;
		// Buy-in starts largest first and expiration starts soonest first.
		_iExpirationOrder 	= -1;

		// A remaining time of 0 counts as double.MaxValue, so tickets without one sort after all
		// timed tickets in ascending order. Example with sign -1: times 50 and 20 give a1 > b1, so
		// it returns 1 and 20 comes first.
		_delOrderExpiration = (dataTicketList s1, dataTicketList s2) =>
		{
			var a1 = (s1.tRemainTime == 0 ? double.MaxValue : (s1.tRemainTime));
			var b1 = (s2.tRemainTime == 0 ? double.MaxValue : (s2.tRemainTime));

			if (a1 > b1)
				return _iExpirationOrder * -1;
			else if (a1 < b1)
				return _iExpirationOrder;
			return 0;
		};
		// With sign 1, buy-ins 500 and 100 return -1, which puts 500 first; with -1 the order
		// reverses.
		_delOrderBuyin	= (dataTicketList s1, dataTicketList s2) =>
		{
			if (s1.lBuyin > s2.lBuyin)
				return _iBuyinOrder * -1;
			else if (s1.lBuyin < s2.lBuyin)
				return _iBuyinOrder;
			return 0;
		};
		// 현재 리스트	
		_delOrder0	= _delOrderExpiration;
		_delOrder1	= _delOrderBuyin;
	}

	void Start () 
	{
		InitUI();
		DefaultOrderSetting();
	}

	// 티켓 생성 바로가기
	public void OnClickTicketProd()
	{
		// Going from 1 to -1 opens the ticket-making screen, and going from -1 to 1 returns to the
		// list; see ChangeSpriteProd.
		_iChangeListProd *= -1;
		ChangeSpriteProd(_iChangeListProd, _sprTicketProdArrow1, _sprTicketProdArrow2);
		TrackingManager.Instance.InAppEvent ("create_click");
		return;
	}

	public void OnClickBuyinOrder()
	{
		// The arrow sprite follows the new sign. Buy-in then becomes the active comparer, and the
		// stored list is sorted again and rebuilt.
		_iBuyinOrder *= -1;
		ChagneSpriteOrder((_iBuyinOrder > 0) ? eOrder.ORDER_DESCENDING : eOrder.ORDER_ASCENDING, _sprBuyinArrow);

		_delOrder0	= _delOrderBuyin;
		_delOrder1	= _delOrderExpiration;	

		SetScrollList(_listData);
	}

	public void OnClickExpirationOrder()
	{
		_iExpirationOrder *= -1;
		ChagneSpriteOrder((_iExpirationOrder > 0) ? eOrder.ORDER_DESCENDING : eOrder.ORDER_ASCENDING, _sprExpirationArrow);

		_delOrder0	= _delOrderExpiration;
		_delOrder1	= _delOrderBuyin;		

		SetScrollList(_listData);
	}

	private List<dataTicketList> SortingList(List<dataTicketList> list)
	{
		// List.Sort works in place and is not stable, so entries that compare equal may swap
		// between calls, and the caller's list is changed too.
		list.Sort(_delOrder0);
		return list;
	}

	public void SetScrollList(List<dataTicketList> list)
	{
		// All old rows are destroyed before new ones are cloned, so the grid and _listItem never
		// keep rows from an earlier call.
		_listItem.Clear();
		if (_grid.transform.childCount > 0)
			NGUITools.DestroyChildren(_grid.transform);

		_listData = SortingList(list);		// 정렬

		for(int i = 0;i < _listData.Count;i++)
		{
			// Each clone is parented to the grid with unit scale, then gets its data and the
			// shared event callback so row clicks reach the popup.
			GameObject obj		= (GameObject)Instantiate(_refItem.gameObject);
			obj.transform.SetParent(_grid.transform);
			obj.transform.localScale	= Vector3.one;
			obj.transform.position		= Vector3.zero;

			_listItem.Add(obj.GetComponent<itemTicketListArea>());

			obj.GetComponent<itemTicketListArea>().SetItemInfo(_listData[i], _cbTicketListEvent);
		}

		// Reposition lays out the new children and ResetPosition scrolls the view back to its
		// start.
		_grid.Reposition ();
		_scroll.ResetPosition ();

		if(_listData.Count == 0)
			_lblNoItem.gameObject.SetActive(true);
		else
			_lblNoItem.gameObject.SetActive(false);
	}

	/// <summary>
	/// Updates the tournament count on every row whose ticket number matches; if no row matches,
	/// nothing changes.
	/// </summary>
	public void SetListCount(int iTicketNo, int iTournaCnt)
	{
		for(int i = 0;i < _listItem.Count;i++)
		{
			if(_listItem[i].iTicketNo == iTicketNo)
				_listItem[i].SetListCount(iTournaCnt);
		}
	}

	
	private void ChagneSpriteOrder(eOrder oreder, UISprite spr)
	{	
		// Plays the lobby button sound on each sort click before swapping the arrow.
		Singleton<AudioManager>.Instance.EFFECT.Play (AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0);

		if(oreder == eOrder.ORDER_DESCENDING)
		{
			Debug.Log("내림차순");
			spr.spriteName = "ticketRe_icon_descendingorder";
		}
		else
		{
			Debug.Log("오름차순");
			spr.spriteName = "ticketRe_icon_ascendingorder";
		}
	}
		
	private void ChangeSpriteProd(int num, UISprite spr1, UISprite spr2)
	{	
		Singleton<AudioManager>.Instance.EFFECT.Play (AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0);

		// 티켓 생성 리스트 출력
		if(num > 0)
		{
			// A positive value returns to the ticket list: the event switches the popup's screen,
			// both arrows reset to 0 degrees, and over 0.2 seconds the button slides to local y
			// 223 and its label to y 5.
			_cbTicketListEvent (TicketListEvent.eEvent.Evt_ChangeTicketList, null);
			//우측하단 버튼 티켓으로 변경
			_lblTicketProd.text = StringPack.GetString("STRING_MAKING_TICKET_TITLE");
			spr1.transform.localRotation = Quaternion.Euler(0, 0, 0);
			spr2.transform.localRotation = Quaternion.Euler(0, 0, 0);

			iTween.MoveTo(_goTicketProd, iTween.Hash("y", 223, "time", 0.2f, "easeType", iTween.EaseType.linear, "isLocal", true));
			iTween.MoveTo(_goLblTicketProd, iTween.Hash("y", 5, "time", 0.2f, "easeType", iTween.EaseType.linear, "isLocal", true));
		}
		else
		{
			// Otherwise the ticket-making screen opens, the arrows turn 180 degrees, and the
			// button moves to y 234 with its label at y 0.
			_cbTicketListEvent (TicketListEvent.eEvent.Evt_ChangeTicketProd, null);
			//우측하단 버튼 만들기로 변경
			_lblTicketProd.text = StringPack.GetString("STRING_TICKET_U");
			spr1.transform.localRotation = Quaternion.Euler(0, 0, 180);
			spr2.transform.localRotation = Quaternion.Euler(0, 0, 180);


			iTween.MoveTo(_goTicketProd, iTween.Hash("y", 234, "time", 0.2f, "easeType", iTween.EaseType.linear, "isLocal", true));
			iTween.MoveTo(_goLblTicketProd, iTween.Hash("y", 0, "time", 0.2f, "easeType", iTween.EaseType.linear, "isLocal", true));
		}
	}

	public void RegistedTourInfo(int nTournamentNo, uint tStartTime, uint tRegistEndTime, long n64TotalPrize, byte bTournamentType)
	{
		// Stored first so OnPacket_TLChangeState and the cancel click see the new tournament; a
		// number of 0 or below hides the info block and disables cancel.
		_nRegTournamentNo = nTournamentNo;

		if(nTournamentNo > 0)
		{
			_objRegTourna.SetActive(true);
			_lblNoRegTourna.gameObject.SetActive(false);
			_sprLamp.spriteName = "ticketRe_icon_light_on";

			// The prize value is multiplied by 1000 before formatting.
			_lblRegPrize.text = GameManager.Instance.ToStringMoney(n64TotalPrize * 1000, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
			_lblRegGameKind.text = TicketListPopup.GetStringTournaType(bTournamentType);

			// For this type both time labels show a dash and the cancel button stays disabled.
			if(bTournamentType == Define.VALUE_TOURNAMENTTYPE_QUAREVAN)
			{
				string szMessage = "-";
				_lblRegStart.text = szMessage;
				_lblRegEnd.text = szMessage;

				ButtonRegCancel_Enable(false);
				return;
			}

			// Times are seconds added to the epoch base built here; ToLocalTime treats a value of
			// unspecified kind as UTC when converting it for display.
			DateTime LocalTime = new DateTime(1970, 1, 1, 0, 0, 0);
			DateTime StartTime = LocalTime.AddSeconds (tStartTime);
			DateTime RegTime = LocalTime.AddSeconds (tRegistEndTime);
			_lblRegStart.text = StartTime.ToLocalTime().ToString("MM/dd(ddd)\nHH:mm");
			_lblRegEnd.text   = RegTime.ToLocalTime ().ToString ("MM/dd(ddd)\nHH:mm");

			// Cancelling is allowed only while the start time is still later than the current UTC
			// time; both tick counts are compared as UTC.
			if(StartTime.Ticks > DateTime.UtcNow.Ticks)
				ButtonRegCancel_Enable(true);
			else
				ButtonRegCancel_Enable(false);
		}
		else
		{
			_objRegTourna.SetActive(false);
			_lblNoRegTourna.gameObject.SetActive(true);
			_sprLamp.spriteName = "ticketRe_icon_light_off";
			ButtonRegCancel_Enable(false);
		}
	}

	public void OnPacket_TLChangeState(int nTournamentNo, byte bCurrentState)
	{
		// State changes for other tournaments are ignored; for the registered one, cancel is
		// disabled whenever BITCOMPARE reports flag 4 in the state.
		if(_nRegTournamentNo == nTournamentNo)
			ButtonRegCancel_Enable(!Define.BITCOMPARE(4u, bCurrentState));
	}

	private void ButtonRegCancel_Enable(bool isEnable)
	{
		_btnRegCancle.isEnabled = isEnable;
		// The gray label text matches the disabled button.
		_lblRegCancel.color = (isEnable) ? Color.white : Color.gray;
	}

	public void OnClickRegistedCancle()
	{
		// Nothing happens when no tournament is registered.
		if(_nRegTournamentNo > 0)
		{
			PopupManager.Instance.CreatePopup_OkCancel(StringPack.GetString("STRING_TICKET_REGISTER_CANCLE_POPUP"), () =>
				{
					// The popup's OnRegistrationRes treats type 6 as a cancel. Resetting the
					// number makes later clicks do nothing until new registration info arrives.
					SendPacketManager.Send_LMCS_TLRegistrationReq(_nRegTournamentNo, 6, "");
					_nRegTournamentNo = 0;
				}, null);
		}
	}
}
