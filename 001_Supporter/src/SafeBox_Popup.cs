/*
 * Moves chips between the player's account and a safe box by a keypad entry, and lists past
 * transactions. Update_LMSC_SafeBoxDataRes loads the safe balance and opens the deposit tab.
 * Update_LMSC_SafeBoxBankingRes animates the new balance after a transfer. The keypad calls
 * UpdateLbl_Guide on every change, which caps the entry at the money available for the current
 * _tab and enables the matching button. The deposit and withdraw clicks send the keypad value as a
 * chip banking request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SafeBox_Popup : PopupBase
{
    #region -- Variables

#pragma warning disable 0414, 0649
    [Header("-- only SafeBox_Popup")]
	[Header("-- common")]
	[SerializeField]
	private UILabel							_lbl_Account;
	[SerializeField]
	private UILabel							_lbl_SafeBoxMoney;
	[SerializeField]
	private GameObject[]					_tabList_Selected;
	[SerializeField]
	private GameObject[]					_tabList;
	[SerializeField]
	private GameObject						_pane_Banker;
	[SerializeField]
	private GameObject						_pane_History;

	[Header("-- Banker")]
	[SerializeField]
	private UILabel							_lbl_ManualMoney;
	[SerializeField]
	private UIButton						_btn_Deposit;
	[SerializeField]
	private UIButton						_btn_WithDraw;
	[SerializeField]
	private GameObject						_obj_DepositGroup;
	[SerializeField]
	private GameObject						_obj_WithDrawGroup;
	[SerializeField]
	private SafeBox_KeyPad					_keypad;

	[Header("-- History")]
	[SerializeField]
	private GameObject						_prfb_HitoryItem;
	[SerializeField]
	private UIScrollView					_scrollview_History;
	[SerializeField]
	private UIGrid							_grid_HitoryList;
	[SerializeField]
	private GameObject						_lbl_NoneHistory;

    #endregion // Variables


    #region -- custom Variables

    private enum TabState
	{
		NONE = -1,
		deposit = 0,
		withdraw,
		history
	}
	/// <summary>
	/// This stays NONE until the first TabChange, so keypad input before then is ignored by
	/// UpdateLbl_Guide.
	/// </summary>
	private TabState						_tab = TabState.NONE;

	private long							_safeMoney = 0;
	private long							_account = 0;
	/// <summary>
	/// This is false until Update_Account first runs, so the first account value is written
	/// directly instead of being animated.
	/// </summary>
	private bool							_isNotSetAccount = false;

	private const int						Ratio = 10000;
	private const int						MaxCount_HistoryList = 50;
	/// <summary>
	/// The handles are kept so that a new count-up on the same label can stop the running one
	/// first, instead of two coroutines writing the same text.
	/// </summary>
	Coroutine								co_Effect_SafeMoney;
	Coroutine								co_Effect_Account;
    #endregion // custom Variables



    #region -- Function

    protected override void Start()
	{
		Init();
		base.Start();
	}

	protected override void OnEnable()
	{
		Init();
		base.OnEnable();
	}

	private void Init()
	{
		// Init runs on both Start and OnEnable, so the keypad is set up again each time the popup
		// is shown. Ratio is passed through unchanged.
		_keypad.InitKeyPad(false, false, Ratio, KeyPad.DOT_LABEL_TYPE.NUMBER_ZERO, UpdateLbl_Guide);
	}

	public void Update_LMSC_SafeBoxDataRes()
	{
		var data = DataHelper.Instance().FindOrCreateNew<SafeBox.Module.Data>();
		_safeMoney = data.SafeBoxMoney;

		_lbl_SafeBoxMoney.text = GameManager.Instance.ToStringMoney(data.SafeBoxMoney, Define.eMoneyType.MONEY_DEFAULT, true, false, true);

		TabChange(TabState.deposit);
	}


	public void Update_LMSC_SafeBoxBankingRes()
	{
		_keypad.OnClickBtnClear();

		// The old balance is read before the data refresh, so the animation counts from the old
		// value to the new one.
		var past = _safeMoney;
		var data = DataHelper.Instance().FindOrCreateNew<SafeBox.Module.Data>();
		_safeMoney = data.SafeBoxMoney;

		if(co_Effect_SafeMoney != null)
			StopCoroutine(co_Effect_SafeMoney);

		co_Effect_SafeMoney = StartCoroutine(IE_Effect_Money(_lbl_SafeBoxMoney, past, data.SafeBoxMoney)); 
	} 

	public void Update_Account(bool __playEffect = true)
	{
		if(__playEffect && _isNotSetAccount)
		{
			var past = _account; 
			if(co_Effect_Account != null)
				StopCoroutine(co_Effect_Account);
			co_Effect_Account = StartCoroutine(IE_Effect_Money(_lbl_Account, past, GlobalData.lAccountMoney));
            _account = GlobalData.lAccountMoney;
		}
		else
		{
			_account =GlobalData.lAccountMoney;
			_lbl_Account.text = GameManager.Instance.ToStringMoney(GlobalData.lAccountMoney, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
		}
		_isNotSetAccount = true;
	}
 
	/// <summary>
	/// Counts the label from __past to __goal in about 50 steps after a 0.25s pause, then writes
	/// the exact goal. For 1000 to 600: diff is 400 and step is 8, so the label shows 1000, 992 and
	/// so on down to 600. If diff is under 50, step is clamped to 1. If diff is not a multiple of
	/// step (1234 gives step 24 and last shows 1224), the final line fills the gap.
	/// </summary>
	IEnumerator IE_Effect_Money(UILabel __label, long __past, long __goal)
	{
		bool isUp = __goal > __past;
		long diff = (isUp) ? __goal - __past : __past - __goal;
		long step = diff / 50;
		if(step <= 0)
			step = 1;
		long var = 0;
		yield return new WaitForSeconds(0.25f);
		while(var <= diff)
		{
			long num = var;
			if(!isUp) 
				num *= -1;	
			__label.text = GameManager.Instance.ToStringMoney(__past + num, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
			yield return new WaitForSeconds(0.005f);
			var += step;
		}
		__label.text = GameManager.Instance.ToStringMoney(__goal, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
	}

	private void Make_HistoryScrollView()
	{
		var data = DataHelper.Instance().FindOrCreateNew<SafeBox.Module.Data>();
		// This is true when the list has entries. The empty label is shown, and the method
		// returns, only when there are none.
		bool isEmpty = 0 < data._HistoryList.Count;
		_lbl_NoneHistory.SetActive(!isEmpty);

		if(!isEmpty)
			return;

		int count = data._HistoryList.Count;
		// At most the first 50 entries are built, and each one gets its list index.
		if(MaxCount_HistoryList < count)
			count = MaxCount_HistoryList;
		
		for (int i = 0; i < count; i++)
		{
			GameObject item = Instantiate(_prfb_HitoryItem);

			item.transform.SetParent(_grid_HitoryList.transform);
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			item.GetComponent<SafeBox_History_ListItem>().Set_Data(i, data._HistoryList[i]);
		}

		_grid_HitoryList.Reposition();
		_scrollview_History.ResetPosition();
	}


	public void UpdateLbl_Guide()
	{
		long input = _keypad.GetInputNumber();

		if(TabState.deposit != _tab && TabState.withdraw != _tab)
			return;
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

		UIButton btn = null;
		if(TabState.deposit == _tab)
			btn = _btn_Deposit;
		else if(TabState.withdraw == _tab)
			btn = _btn_WithDraw;
		
		var enable_State = UIButtonColor.State.Disabled;
		bool enable_Collider = false;
		if(0 < input)
		{
			long targetMoney = 0;
			if(TabState.deposit == _tab)
				targetMoney = GlobalData.lAccountMoney;
			else if(TabState.withdraw == _tab)
				targetMoney = _safeMoney;

			// The entry is capped at the balance it draws from: the account for deposit and the
			// safe box for withdraw. The keypad is then set to that cap. Withdrawing 8000 with
			// 5000 in the safe makes the entry 5000. With 0 in the source, the button stays
			// disabled.
			if(targetMoney < input)
			{
				input = targetMoney;
				_keypad.Set_MaxMoney(input);
			}

			if(0 < input)
			{
				enable_State = UIButtonColor.State.Normal;
				enable_Collider = true;
			}
		}
		btn.SetState(enable_State);
		btn.GetComponent<BoxCollider>().enabled = enable_Collider;
	}
	public void OnClick_Deposit()
	{
		PopupManager.Instance.AddLoading();
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		long number = _keypad.GetInputNumber();

		SendPacketManager.Send_LMCS_SafeBoxBankingReq(ME_MoneyType.eChip, ME_BankingType.eDeposit, number);
		// Tracking Log
		TrackingManager.Instance.InAppEvent("safe_chip_deposit");
	}
	public void OnClick_Withdraw()
	{
		PopupManager.Instance.AddLoading();
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		long number = _keypad.GetInputNumber();

		SendPacketManager.Send_LMCS_SafeBoxBankingReq(ME_MoneyType.eChip, ME_BankingType.eWithdraw, number);
		// Tracking Log
		TrackingManager.Instance.InAppEvent("safe_chip_withdraw");
	}


	public void OnTap_Kind(GameObject obj)
	{ 
		TabState state = TabState.NONE;
		// The order of _tabList must match the TabState values: deposit, withdraw, history. Taps
		// on any other object are ignored.
		if(_tabList[0].Equals(obj)){
			state = TabState.deposit;			
		}
		else if(_tabList[1].Equals(obj)){
			state = TabState.withdraw;			
		}
		else if(_tabList[2].Equals(obj)){
			state = TabState.history;			
		}
		
		if(state != TabState.NONE)
		{
			Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
			TabChange(state);
		}
	}


	public void OnClick_KeypadMax()
	{
		// On any tab other than deposit or withdraw, the keypad is set to 0.
		long targetMoney = 0;
		if(TabState.deposit == _tab)
			targetMoney = GlobalData.lAccountMoney;
		else if(TabState.withdraw == _tab)
			targetMoney = _safeMoney;

		_keypad.Set_MaxMoney(targetMoney);
	}


	void TabChange(TabState __tab)
	{
		// NONE is -1 and matches no index, so it would show every tab unselected.
		int index = (int)__tab;

		for(int i = 0; i < 3; i++)
		{
			bool selected = index == i;
			_tabList[i].SetActive(!selected);
			_tabList_Selected[i].SetActive(selected);
		}
		_keypad.OnClickBtnClear();

		if(TabState.history == __tab)
		{
			_pane_Banker.SetActive(false);
			_pane_History.SetActive(true);
			Make_HistoryScrollView();
		}
		else 
		{
			// Leaving the history tab destroys its built items, so opening it again rebuilds them
			// without duplicates.
			if(0 < _grid_HitoryList.transform.childCount)
				NGUITools.DestroyChildren(_grid_HitoryList.transform);
			
			_pane_History.SetActive(false);
			_pane_Banker.SetActive(true);

            bool isDeposit = __tab == TabState.deposit;
            _obj_DepositGroup.SetActive(isDeposit);
            _obj_WithDrawGroup.SetActive(!isDeposit);

            // Both action buttons start disabled. UpdateLbl_Guide enables one of them once a
            // positive amount that fits the balance is entered.
            _btn_Deposit.SetState(UIButtonColor.State.Disabled);
            _btn_Deposit.GetComponent<BoxCollider>().enabled = false;
            _btn_WithDraw.SetState(UIButtonColor.State.Disabled);
            _btn_WithDraw.GetComponent<BoxCollider>().enabled = false;
        }
        _tab = __tab;
    }


	public override void ClosePopup()
	{
		// Before closing, this turns the radar effect back on for whichever profile popups are
		// open.
		var popup = PopupManager.Instance.GetSafePopupByType<ProfilePopup>(PopupManager.Popup_Type.PROFILE_POPUP);
		if(null != popup)
			popup.OnOff_ProfileRadarEffect(true);
		var popup_GP = PopupManager.Instance.GetSafePopupByType<GoldProfilePopup>(PopupManager.Popup_Type.GOLD_PROFILE_POPUP);
		if(null != popup_GP)
			popup_GP.OnOff_ProfileRadarEffect(true);

		base.ClosePopup();
	}

    public void OnClick_Close()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		ClosePopup();
	}
    #endregion  // Function

}
