/*
 * Runs one player's betting controls at a poker-style table. The server's allowed actions and
 * amounts are copied into the shared _rSelect by an EvtBettingBtnSelect overload, and
 * EvtBettingBtn then shows the matching action buttons and builds the quick-bet amounts and slider
 * anchor positions. Bet and raise open a slider or a keypad. The chosen amount goes out through
 * SendBetPacket, which then hides every button and unchecks every speed toggle. Speed toggles set
 * _uiSpeedFlag ahead of the turn and can send an action as soon as the turn arrives. Turn and
 * time-bank countdowns run as coroutines that are started and stopped by name. The per-seat bet
 * lists are filled in Start, so Start must run before any bet event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventBetButtonController : MonoBehaviour
{
#region [Raise Input]

	[Header("Raise Input")]
	[SerializeField]
	private GameObject _Spr_GuageBg;
	[SerializeField]
	private GameObject _Group_btn;
	[SerializeField]
	private KeyPadRaise _KeyPadRaise;

	private INPUT_TYPE _CurInputType;
	private Color normalSliderColor;
	
	/// <summary>
	/// Shows or hides the slider's gauge background and its button group together; SetInputType is
	/// its only caller.
	/// </summary>
	private void OnOffSlider(bool b)
	{
		_Spr_GuageBg.SetActive(b);
		_Group_btn.SetActive(b);
	}

	/// <summary>
	/// On activation the keypad is re-initialised with a minimum equal to this seat's committed bet
	/// plus the pending amount: committed 200 and pending 400 give 600. The active state is applied
	/// afterwards for both true and false. With no keypad assigned, both steps are skipped.
	/// </summary>
	private void OnOffRaiseInput(bool active)
	{
		if(active && null != _KeyPadRaise)
		{
			bool isTournament = IsTournamentTable();
			bool isGoldTable = IsGoldTable();
			long minBet = _listBetMoney[_bMySeat] + _lBetMoney;
			_KeyPadRaise.SetIsTournament(isTournament);
			_KeyPadRaise.InitKeyPad(minBet, isGoldTable, isTournament, KeyPad.DOT_LABEL_TYPE.DOT, null);
			_KeyPadRaise.SetIntDotUI(_GameKind, lBBlind);
		}

		if(null != _KeyPadRaise)
			_KeyPadRaise.SetKeyPadActive(active);
	}

	public void OnClickBtnInput(GameObject obj)
	{
		SetInputType(INPUT_TYPE.TOUCH_PAD);
	}

	/// <summary>
	/// Restores the minimum amount and clears the all-in display, then reopens whichever of bet or
	/// raise was chosen before. In AI game kinds those calls send the default amount straight away.
	/// The final call puts the input back in slider mode even when neither flag was set.
	/// </summary>
	public void OnClickBtnBack(GameObject obj)
	{
		UpdateAllinState(false);

		_lBetMoney = _lDefualtMoney;

		if (_uiButtonFlag == BIT_BET)
		{
			OnBetButton();
		}
		else if (_uiButtonFlag == BIT_RAISE)
		{
			OnRaiseButton();
		}
				
		SetInputType(INPUT_TYPE.SLIDER);
	}

	/// <summary>
	/// The keypad value is a street total, because it is compared with minimum and maximum values
	/// that include the seat's committed bet. The return value subtracts that committed bet to give
	/// the extra chips to send. With committed 100, min 300 and max 5000, typing 1000 returns 900,
	/// while typing 200 returns 0, which OnConfirmButton rejects.
	/// </summary>
	public long GetInputBetMoney(bool isCheckUnitsDigit = false)
	{
		long lMin = GetMyMinRaise();
		long lMax = GetMyMaxRaise();

		// Only shows a warning toast; it does not change the returned amount.
		if(isCheckUnitsDigit)
			ToastAlarm();

		long lUserInput = (null != _KeyPadRaise) ? _KeyPadRaise.GetKeyPadText() : 0;

		long lRet = 0;
		if(lUserInput >= lMin && lUserInput <= lMax)
		{
			lRet = lUserInput - _listBetMoney[_bMySeat];
		}

		return lRet;
	}

	/// <summary>
	/// Uses the raise amount when raise or all-in is allowed and the bet amount otherwise, then
	/// adds the committed bet so the result can be compared with keypad totals. With a raise of 400
	/// and 100 committed, the result is 500.
	/// </summary>
	public long GetMyMinRaise()
	{
		long lRaise = 0;
		if (Define.BITCOMPARE(BIT_ALLIN, _rSelect.dwBtnFlags) ||
			Define.BITCOMPARE(BIT_RAISE, _rSelect.dwBtnFlags))
			lRaise = _rSelect.n64Raise;
		else
			lRaise = _rSelect.n64Bet;
		
		return lRaise + _listBetMoney[_bMySeat];
	}

	/// <summary>
	/// Also a street total: the server's extra maximum plus what this seat has already committed.
	/// </summary>
	public long GetMyMaxRaise()
	{
		return _rSelect.n64MaxRaise + _listBetMoney[_bMySeat];
	}
	
	private bool IsTournamentTable()
	{
		return Define.BITGAMETOURNA(_GameKind) || Define.BITGAMEKIND(_GameKind, GAMEKIND_BIT_TOURNAMENT);
	}

	/// <summary>
	/// Passes half the big blind as the small blind. SendBetPacket uses the same expression to
	/// decide whether the run-it-twice bit is added.
	/// </summary>
	private bool IsGoldTable()
	{
		long smallBlind = lBBlind / 2;
		return Define.IS_GAMEKIND_GOLD(_GameKind, smallBlind);
	}

	// 숫자 하나로 베팅금액 입력시 토스트 알림 (토너먼트, 골드전은 BB보다 이동단위가 큼)
	// 본게임도 BB만 입력가능하던 조건 풀리면서 이동값 증가
	private void ToastAlarm()
	{
		bool isGoldTable = IsGoldTable();
		bool isTournament = IsTournamentTable();
		if(isGoldTable || isTournament)
			return;
		
		if(null != _KeyPadRaise && _KeyPadRaise.GetIsNumberOneDigit())
			Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_KEYPAD_BUTTON8"), ToastPopup.ePos.ePos_Center, false);
	}

	/// <summary>
	/// Stores the mode that OnConfirmButton reads to choose where the amount comes from. The slider
	/// and the keypad are never shown together, and NONE hides both.
	/// </summary>
	public void SetInputType(INPUT_TYPE type)
	{
		_CurInputType = type;
		switch (type)
		{
			case INPUT_TYPE.NONE: 
				OnOffSlider(false);
				OnOffRaiseInput(false);
				break;
			case INPUT_TYPE.SLIDER:
				OnOffSlider(true);
				OnOffRaiseInput(false);
				break;
			case INPUT_TYPE.TOUCH_PAD:
				OnOffSlider(false);
				OnOffRaiseInput(true);
				break;
		}
	}

	/// <summary>
	/// Called once from Start. It records the slider text's starting colour so SetNormalColor can
	/// restore it after SetRedColor. Calling SetNormalColor before this would apply Color's default
	/// value, which is transparent black.
	/// </summary>
	private void InitColor()
	{
		normalSliderColor = _txtSlider.color;

		if(null != _KeyPadRaise)
			_KeyPadRaise.InitColor();
	}
	public void SetNormalColor()
	{
		_txtSlider.color = normalSliderColor;
	}
	public void SetRedColor()
	{
		_txtSlider.color = Color.red;
	}
	#endregion

	#region [Flags]
	/// <summary>
	/// Action bits tested against _rSelect.dwBtnFlags and sent in the select packet. BIT_CHECKCALL
	/// joins the call and call-all-in bits so one test covers both. STATE_SITOUT_RESV has the same
	/// value as BIT_ALLIN but is only ever tested against a seat state word.
	/// </summary>
	const uint BIT_CHECK = 16u;
	const uint BIT_BET = 32u;
	const uint BIT_CALL = 64u;
	const uint BIT_RAISE = 128u;
	const uint BIT_CALLALLIN = 256u;
	const uint BIT_CHECKCALL = BIT_CALL | BIT_CALLALLIN;
	const uint BIT_ALLIN = 512u;
	const uint BIT_FOLD = 1024u;
	const uint BIT_POT3 = 4096u;
	const uint BIT_POT2 = 8192u;
	const uint BIT_POT1 = 16384u;
	const uint BIT_HALFPOT1 = 32768u;
	const uint BIT_HALFPOT2 = 65536u;
	const uint BIT_HALFPOT3 = 131072u;
	const uint RES_FLAG_SHOW = 262144u;
	const uint RES_FLAG_MUCK_MASK = 1572864u;
	const uint BETTING_RIT_TRUE = 67108864u;
	const uint STATE_SITOUT = 4u;
	const uint STATE_SITOUT_RESV = 512u;
	const uint BETTINGRULE_NOTUSED = 160u;

	/// <summary>
	/// A separate bit space for _uiSpeedFlag and for the speed-toggle mask. These values overlap
	/// numerically with the BIT_ constants (64 and 128, for example), so the two sets must never be
	/// mixed in one test.
	/// </summary>
	const uint SPEED_FOLD = 1u;
	const uint SPEED_CHECK = 2u;
	const uint SPEED_BET = 4u;
	const uint SPEED_FOLD_CHECK = 8u;
	const uint SPEED_CALL = 64u;
	const uint SPEED_RAISE = 128u;

	const uint GAMEKIND_BIT_AI = 7u;
	const uint GAMEKIND_BIT_TOURNAMENT = 16u;
	/// <summary>
	/// Sizes the per-seat lists in Start; every seat index passed in must be below this value.
	/// </summary>
	const int SEAT_MAX_PLAY = 9;
	#endregion

	[Header("EventBetButtonController")]
	public UserSlot _goUserSlot;
	public GameUI gameUI;
	public GameObject _objAddOn;
	public GameObject _objJoinWaitList;
	public UILabel _lblWaitPlayer;

	public GameObject _objWaitBB;
	/// <summary>
	/// _isSendWaitForBB blocks further wait-for-BB packets until the server's EvtWaitBB_Check
	/// clears it.
	/// </summary>
	private bool _isShowWaitBB = false;
	private bool _isSendWaitForBB = false;

	public GameObject _objNextHand;
	public TweenPosition _tpAway;
	public GameObject[] _goAwayIcon;
	public GameObject _objMeter;
	public UISprite _sprMeterGage;

	public UIButton _btnTimeBank;
	public UILabel _lblTimeBankTime;
	/// <summary>
	/// Remaining time-bank seconds, counted down by IETimeBankRemain. _isTimeBanking marks a
	/// running bank so SendBetPacket can stop it. _isTimeBankUseReq enables the button, and
	/// _isTimeBankUse gates both showing the button and spending the bank. EvtBet_SetTurn resets
	/// all three flags.
	/// </summary>
	byte _bTimeBankRemain = 0;
	bool _isTimeBanking = false;
	bool _isTimeBankUseReq = false;
	bool _isTimeBankUse = false;

	public GameObject _objImBack;

	public GameObject _go7GuChoice;
	public UISprite _spr7GuGage;

	public GameObject _objFold;
	public GameObject _objCheck;
	public GameObject _objCall;
	public GameObject _objBet;
	public GameObject _objRaise;
	public GameObject _objConfirm;
	public GameObject _objAllin;
	public UILabel _lblCallMoney;
	public UILabel _lblBetMoney;
	public UILabel _lblRaiseMoney;
	public UILabel _lblAllinMoney;
	public UILabel _lblConfirmMoney;
	public UILabel _lblBBingMoney;
	public UILabel _lblHalfMoney;

	public GameObject _objChkFold;
	public GameObject _objChkCheck;
	public GameObject _objChkFoldCheck;
	public GameObject _objChkCall;
	public GameObject _objChkBet;
	public GameObject _objChkRaise;
	public GameObject _objChkStraddle;
	public GameObject _objChkNoLookAllIn;

	public UILabel _lblChkCallMoney;
	public UILabel _lblChkBetMoney;
	public UILabel _lblChkRaiseMoney;

#region [Raise Slider]

	[Header("Raise Slider")]
	public GameObject _objSlider;
	public UISlider _Slider;
	public UILabel _txtSlider;
	public UISprite _sprSliderMoneyBG;
	public GameObject _objAllinSprite;
	public GameObject _objPlus;
	public GameObject _objMinus;

	public UIQuickBetButton[] _qbtnBet;
	public UIQuickBetButton[] _qbtnPot;
	public UILabel[] _qbtnLabel;

	/// <summary>
	/// Up to three quick amounts, followed by the max raise in the next slot. _arrfAttach holds
	/// each amount's slider position from 0 to 1. The snapping, interpolation and GetSliderPer code
	/// all read both arrays together.
	/// </summary>
	private long[] _arrlPot = new long[4];
	private float[] _arrfAttach = new float[4] { 0, 0, 0, 1 };
#endregion
	
	public GameObject _objShow;
	public GameObject _objMuck;
	uint _uiShowMuckFlag = 0;
	uint _uiStageNo = 0;

	bool _isFold = false;
	/// <summary>
	/// _lDefualtMoney is this turn's minimum extra amount and the bottom of the slider. _lBetMoney
	/// is the extra amount currently chosen on top of the seat's committed bet. _uiButtonFlag
	/// records whether bet or raise opened the input.
	/// </summary>
	long _lDefualtMoney = 0;
	long _lBetMoney = 0;
	uint _uiActionID = 0;
	uint _uiButtonFlag = 0;
	uint _uiShowSpeedBtn = 0;
	uint _uiSpeedFlag = 0;
	uint _uiSendBtnFlag = 0;
	long _n64Account = 0;
	/// <summary>
	/// _lMaxBetMoney is the highest amount any seat has committed this street. _lCurSpeedMoney is a
	/// snapshot of it taken when a speed toggle is picked. It lets the auto-call skip a raised pot
	/// and lets EvtSpeedBtn_ActiveFlag detect that the bet has moved.
	/// </summary>
	long _lMaxBetMoney = 0;
	long _lCurSpeedMoney = 0;
	uint _dwTableState = 0;

	/// <summary>
	/// Must be set through bMySeat before the keypad is used, because -1 is not a valid list index.
	/// Slider and speed code index the lists with _cSeat instead, which EvtBettingBtn sets.
	/// </summary>
	protected sbyte _bMySeat = -1;
	bool _isAllinBet = false;

	bool _isSliderClick = false;
	bool _isManualClick = false;
	bool _is7GuGage = false;
	float _f7GuGageTime = 0;
	float _f7GuGageCurrentTime = 0;
	bool _isRIT = false;
	int _iAttachCnt = 0;
	/// <summary>
	/// _listBetMoney holds each seat's bet for the current street and is zeroed by
	/// EvtBetData_Clear. _listTotBetMoney keeps adding up until EvtPotMoney_StageClear.
	/// </summary>
	List<long> _listBetMoney = new List<long>();
	List<long> _listTotBetMoney = new List<long>();
	enum E_BetScrollType
	{
		E_BetScrollType_Normal,
		E_BetScrollType_Bet,
		E_BetScrollType_Pot,
	};

	private bool _checkStartOption = false;

	public long Get64Account()
	{
		return _n64Account;
	}

#region [Server Id Copy Function]
	/// <summary>
	/// Setting the server id also reloads _GameKind from the game info, so it must be assigned
	/// before any game-kind check.
	/// </summary>
	public int ServerID
	{
		get{ return _iServerId; }
		set{ _iServerId = value; 
			_GameKind = GameManager.Instance.FindGameInfo(value)._SINo;
		}
	}
	#endregion

	#region [Variables]
	/// <summary>
	/// Holds the latest allowed actions and amounts. Each EvtBettingBtnSelect overload overwrites
	/// it, and most other methods read it.
	/// </summary>
	private DRATATIA_SELECT _rSelect = new DRATATIA_SELECT();
	sbyte _cSeat = -1;
	protected ushort _GameKind = 0;
	protected int _iServerId = 0;
	
	bool _isNextHandEnable = true;
	#endregion

	#region [Properties]
	public long lBBlind
	{
		get { return _lBBlind; }
		set { _lBBlind = value; }
	}
	protected long _lBBlind = 0;

	public uint StageNo
	{
		get { return _uiStageNo; }
	}

	public uint dwSpeedFlag
	{
		get { return _uiSpeedFlag; }
	}

	public uint dwSendBtnFlag
	{
		get { return _uiSendBtnFlag; }
	}

	public sbyte bMySeat
	{
		get { return _bMySeat; }
		set { _bMySeat = value; }
	}

	#endregion

	#region [Functions]
	// Use this for initialization
	void Awake()
	{
	}

	/// <summary>
	/// The per-seat lists get one zero for each seat. The sit-out callback is registered on
	/// GameManager. InitColor runs before SetInputType(NONE) hides both inputs.
	/// </summary>
	void Start()
	{
		_sprSliderMoneyBG.gameObject.SetActive(false);

		for(int i = 0;i<SEAT_MAX_PLAY;i++)
		{
			_listBetMoney.Add(0);
			_listTotBetMoney.Add(0);
		}

		GameManager.Instance._callback_evtSitOut = evtSitOutRsv;

		InitQbtn();

		InitColor();
		SetInputType(INPUT_TYPE.NONE);
	}

	/// <summary>
	/// Hides the first three quick buttons of each kind, so both arrays need at least three
	/// entries.
	/// </summary>
	void InitQbtn()
	{
		for (int i = 0; i < 3; ++i)
		{
			_qbtnBet[i].SetActive(false);
			_qbtnPot[i].SetActive(false);
		}
	}
	IEnumerator TestCode()
	{
		yield return new WaitForSeconds(2f);
	}

	// Update is called once per frame
	void Update()
	{
		// Counts the seven-card choice time down and shows the remaining fraction: with a
		// 10-second choice, the gauge reads 0.75 after 2.5 seconds. The countdown keeps running
		// below zero until On7GuChoice clears the flag.
		if (true == _is7GuGage)
		{
			_f7GuGageCurrentTime -= Time.deltaTime;
			_spr7GuGage.fillAmount = _f7GuGageCurrentTime / _f7GuGageTime;
		}
	}

	/// <summary>
	/// Stopping coroutines by string only works because TurnTimeOut and IETimeBankRemain are
	/// started by string name. Also hides every action button, the slider, the add-on button and
	/// the quick buttons.
	/// </summary>
	public void EvtBettingBtnClear()
	{
		// btn 중지
		StopCoroutine("TurnTimeOut");

		StopCoroutine("IETimeBankRemain");
		_btnTimeBank.gameObject.SetActive(false);

		_objFold.SetActive(false);
		_objCheck.SetActive(false);
		_objCall.SetActive(false);
		_objBet.SetActive(false);
		_objRaise.SetActive(false);
		_objConfirm.SetActive(false);
		_objAllin.SetActive(false);
		_objSlider.SetActive(false);
		_objAddOn.SetActive(false);
		ShowSliderButton(false);
	}

	/// <summary>
	/// Runs when the turn timer runs out. If seconds remain and the bank is enabled, it tells the
	/// server, starts the per-second countdown and notifies the open scene. Otherwise it reports
	/// the timeout at once.
	/// </summary>
	void EvtTimeBank_Start()
	{
		if(_bTimeBankRemain > 0 && _isTimeBankUse)
		{
			_isTimeBanking = true;
			
			SendPacketManager.Send_MPCS_TimeBankStart(ServerID, 1, _uiActionID);

			EvtTimeBank_StartTime();

			ServerIdInfo sendData = new ServerIdInfo(ServerID, _bTimeBankRemain);

			SceneManager.Instance.getOpenScene.SendMessage("OnTimeBank_Start", sendData, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			SendTimeOutInfo();
		}
	}

	/// <summary>
	/// The button is enabled only after a use request has arrived and while seconds remain. At zero
	/// seconds, isEnabled keeps its previous value.
	/// </summary>
	public void EvtTimeBank_ShowBtn()
	{
		if(_isTimeBankUse)
		{
			if(_bTimeBankRemain > 0)
			{
				_btnTimeBank.isEnabled = _isTimeBankUseReq;
			}
			_btnTimeBank.gameObject.SetActive(true);
			UpdateTimeBankLable();
		}
	}

	/// <summary>
	/// Reports the seconds still unused to the server and cancels the countdown chain;
	/// SendBetPacket calls this when a bank is running.
	/// </summary>
	void EvtTimeBank_Stop()
	{
		SendPacketManager.Send_MPCS_TimeBankEnd(ServerID, _bTimeBankRemain, 0);
		StopCoroutine("IETimeBankRemain");
	}

	public void EvtTimeBank_StartTime()
	{
		StartCoroutine("IETimeBankRemain");
	}

	/// <summary>
	/// Each run waits one second, then either counts down and restarts itself by name, so that
	/// StopCoroutine by name can cancel the chain, or sends the end and the timeout. With 3 seconds
	/// left, three runs count down and a fourth run, 4 seconds in, sends the timeout.
	/// </summary>
	IEnumerator IETimeBankRemain()
	{
		yield return YieldCache.WaitForSeconds(1.0f);

		if (_bTimeBankRemain > 0)
		{
			_bTimeBankRemain--;
			UpdateTimeBankLable();
			StartCoroutine("IETimeBankRemain");
		}
		else
		{
			SendPacketManager.Send_MPCS_TimeBankEnd(ServerID, 0, 0);
			SendTimeOutInfo();
		}

	}

	void UpdateTimeBankLable()
	{
		_lblTimeBankTime.text = string.Format(StringPack.GetString("TIMEBANK_SEC"), _bTimeBankRemain);
	}

	/// <summary>
	/// Enables time-bank use and overwrites the remaining seconds. Because EvtBet_SetTurn resets
	/// the flag, this must arrive after the turn starts to take effect.
	/// </summary>
	public void EvtTimeBank_Info(byte bReserved, byte bTime)
	{
		_isTimeBankUse = true;
		_bTimeBankRemain = bTime;
	}

	/// <summary>
	/// Enables the button on the next EvtTimeBank_ShowBtn and also overwrites the remaining
	/// seconds.
	/// </summary>
	public void EvtTimeBank_UseReq(byte bReserved, byte bTime)
	{
		_isTimeBankUseReq = true;
		_bTimeBankRemain = bTime;
	}

	/// <summary>
	/// Disables the button so it cannot be pressed again, and marks the bank for use so
	/// EvtTimeBank_Start spends it when the turn timer runs out.
	/// </summary>
	public void OnTimeBank()
	{
		_isTimeBankUse = true;
		_btnTimeBank.isEnabled = false;

		// 패킷
		SendPacketManager.Send_MPCS_TimeBankUseRes(ServerID, 1, _uiActionID);
	}

	/// <summary>
	/// ShowSliderButton reads this state to choose between the bet and pot quick-button sets.
	/// </summary>
	public void SetTableState(uint dwTableState)
	{
		_dwTableState = dwTableState;
	}

	// 7구 라운드
	public void Evt7Gu_Choice(uint dwTableActionID, ushort wTime)
	{
		// Starts the gauge that Update drains and keeps the action id that On7GuChoice sends back.
		_is7GuGage = true;
		_f7GuGageTime = wTime;
		_f7GuGageCurrentTime = _f7GuGageTime;
		_uiActionID = dwTableActionID;

		_go7GuChoice.SetActive(true);
	}

	public void EvtSitoutCheck_SetSitout(uint dwState)
	{
		bool isSitout = (dwState & STATE_SITOUT) > 0 ? true : false;
		bool isSitoutResv = (dwState & STATE_SITOUT_RESV) > 0 ? true : false;

		PopupManager.Instance.isEvtSitout = isSitout || isSitoutResv;

		_objImBack.SetActive(PopupManager.Instance.isEvtSitout);

		if (PopupManager.Instance.isEvtSitout)
		{
			PopupManager.Instance.MenuPopup_UpdateSitOutResv();
		}
		if (isSitout)
		{
			_objShow.SetActive(false);
			_objMuck.SetActive(false);
		}
	}

	/// <summary>
	/// Clears the sit-out flag locally before evtSitOutRsv hides the button and sends option 2 with
	/// value 0.
	/// </summary>
	public void OnImBackButton()
	{
		Debug.Log("OnImBack");
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

		PopupManager.Instance.isEvtSitout = false;

		PopupManager.Instance.MenuPopup_UpdateSitOutResv();
		evtSitOutRsv(false);
	}

	public void evtSitOutRsv(bool isSitOut)
	{
		if (false == isSitOut)
		{
			_objImBack.SetActive(false);
		}
		SendPacketManager.Send_MPBT_CheckOptionInfo(_GameKind, ServerID, 2, (byte)(isSitOut ? 1 : 0));
	}

	public void EvtWaitList_Show(bool isShow)
	{
	}

	public void EvtWaitList_Count(sbyte bPlayer)
	{
	}

	public void EvtWaitBB_ShowButton(bool isShow)
	{
		_isShowWaitBB = isShow;
		_objWaitBB.SetActive(isShow);
	}

	/// <summary>
	/// The server's reply sets the toggle and re-arms OnWaitForBB.
	/// </summary>
	public void EvtWaitBB_Check(bool isCheck)
	{
		UIToggle toggle = _objWaitBB.GetComponent<UIToggle>();
		toggle.value = isCheck;
		_isSendWaitForBB = false;
	}

	/// <summary>
	/// Sends the toggle state once. Clicks made before EvtWaitBB_Check replies send nothing.
	/// </summary>
	public void OnWaitForBB()
	{
		UIToggle toggle = _objWaitBB.GetComponent<UIToggle>();

		//sound
		if (UIToggleSound.current != null)
		{
			Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
		}
		
		if (_isSendWaitForBB == false)
		{
			Debug.Log("Send WaitForBB Check:" + toggle.value + " GameKind:" + _GameKind + " ServerID:" + ServerID);

			_isSendWaitForBB = true;
			SendPacketManager.Send_MPBT_CheckOptionInfo(_GameKind, ServerID, 0, (byte)(true == toggle.value ? 1 : 0));
		}
	}

	/// <summary>
	/// Showing the button also clears the sit-out flag. The menu popup is closed in both cases so
	/// it refreshes.
	/// </summary>
	public void EvtNextHand_ShowButton(bool isShow)
	{
		PopupManager.Instance.SitOutButtonEnable = isShow;
		// Refresh the options
		if (isShow == true)
			PopupManager.Instance.isEvtSitout = false;
		PopupManager.Instance.CloseMenuPopup();
	}

	/// <summary>
	/// Stores the sit-out choice, and a checked choice hides show and muck.
	/// </summary>
	public void EvtNextHand_Check(bool isCheck)
	{
		Debug.Log("Controller:;EvtNextHand_Check isCheck:");
		PopupManager.Instance.isEvtSitout = isCheck; 

		if (isCheck == true)
		{
			_objShow.SetActive(false);
			_objMuck.SetActive(false);
		}
	}

	public void InitAwayType()
	{
		foreach (GameObject go in _goAwayIcon)
		{
			UIToogleButton toogle = go.GetComponent<UIToogleButton>();
			toogle.Check = false;
		}
	}

	/// <summary>
	/// Clicking an icon that is already checked clears all icons and sends status 0. Otherwise only
	/// the clicked icon is checked and its object name is mapped to a code from 1 to 4. Any other
	/// name sends 0.
	/// </summary>
	public void OnClickAwayType()
	{
		byte bAwayType = 0;
		GameObject goClickedObject = UIEventTrigger.current.gameObject;
		if (goClickedObject.GetComponent<UIToogleButton>().Check)
		{
			InitAwayType();
			SendPacketManager.Send_MPCS_R_StatusReq(ServerID, 0, 0, 0);
		}
		else
		{
			foreach (GameObject go in _goAwayIcon)
			{
				UIToogleButton toogle = go.GetComponent<UIToogleButton>();
				if (go.name.Equals(goClickedObject.name))
				{
					toogle.Check = true;
					switch (go.name)
					{
						case "tglToilet":
							bAwayType = 1;
							break;
						case "tglCall":
							bAwayType = 2;
							break;
						case "tglTea":
							bAwayType = 3;
							break;
						case "tglSmoke":
							bAwayType = 4;
							break;
						default:
							bAwayType = 0;
							break;
					}
					SendPacketManager.Send_MPCS_R_StatusReq(ServerID, 0, bAwayType, 0);
				}
				else
				{
					toogle.Check = false;
				}
			}
		}
	}

	/// <summary>
	/// Resets the time-bank flags for the new turn, so time-bank info received earlier is
	/// discarded.
	/// </summary>
	public void EvtBet_SetTurn(byte bTime)
	{
		Debug.Log("EvtBet_SetTurn bTime:"+bTime);
		_isTimeBanking = false;
		_isTimeBankUseReq = false;
		_isTimeBankUse = false;
		StartCoroutine("TurnTimeOut", bTime);
	}
	
	/// <summary>
	/// Splits the turn into two halves. With bTime 20, the time-bank button appears and the phone
	/// vibrates (if that option is on) after 10 seconds, and EvtTimeBank_Start runs after 20.
	/// </summary>
	IEnumerator TurnTimeOut(byte bTime)
	{
		float delayTime = bTime * 0.5f;
		yield return YieldCache.WaitForSeconds(delayTime);
		
		EvtTimeBank_ShowBtn();
		if( GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_VIBRATION))
		{
			Debug.Log ("_______________ isMe:true Vibrator");
			Handheld.Vibrate();
		}
		
		yield return YieldCache.WaitForSeconds(delayTime);
		EvtTimeBank_Start();
	}

	/// <summary>
	/// Main turn entry. It clears the speed toggles and records the action id, seat and account. If
	/// a pre-selected speed action matches, that action is sent and no buttons are shown. Otherwise
	/// a button is shown for each allowed bit, and a raise takes priority over a bare all-in.
	/// </summary>
	public void EvtBettingBtn(sbyte cSeat, long n64Account, uint dwTableActionID)
	{
		Define.eMoneyType _moneyType = Define.eMoneyType.MONEY_INGAME;
		if (Define.BITGAMETOURNA(_GameKind) || Define.BITGAMEKIND(GAMEKIND_BIT_TOURNAMENT, _GameKind))
			_moneyType = Define.eMoneyType.MONEY_TOURNA;

		EvtToggleBtnClear();

		_uiSendBtnFlag = 0;
		_uiActionID = dwTableActionID;
		_cSeat = cSeat;
		_n64Account = n64Account;
		
		// 속도상향 ( CHECK, CALL, PASS), RAISE
		if (true == CheckSpeedBtnProcess())
		{
			return;
		}

		if (Define.BITCOMPARE(BIT_FOLD, _rSelect.dwBtnFlags) == true)
		{
			_objFold.SetActive(true);
		}

		if (Define.BITCOMPARE(BIT_CHECK, _rSelect.dwBtnFlags) == true)
			_objCheck.SetActive(true);

		if (Define.BITCOMPARE(BIT_CALL, _rSelect.dwBtnFlags) == true)
		{
			_objCall.SetActive(true);
			_lblCallMoney.text = string.Format("{0}", GameManager.Instance.ToStringMoney(_rSelect.n64Bet, _moneyType));
		}

		if (Define.BITCOMPARE(BIT_RAISE, _rSelect.dwBtnFlags) == true)
		{
			_objRaise.SetActive(true);
			_lblRaiseMoney.text = string.Format("{0}", GameManager.Instance.ToStringMoney(_listBetMoney[cSeat] + _rSelect.n64Raise, _moneyType));
		}
		else if (Define.BITCOMPARE(BIT_ALLIN, _rSelect.dwBtnFlags) == true)
		{
			_txtSlider.gameObject.SetActive(false);
			_objAllin.SetActive(true);
			_lblAllinMoney.text = GameManager.Instance.ToStringMoney(_rSelect.n64Raise + _listBetMoney[cSeat], _moneyType);
		}

		if (Define.BITCOMPARE(BIT_BET, _rSelect.dwBtnFlags) == true)
		{
			_objBet.SetActive(true);
			_lblBetMoney.text = string.Format("{0}", GameManager.Instance.ToStringMoney(_listBetMoney[cSeat] + _rSelect.n64Bet, _moneyType));
		}

		if (Define.BITCOMPARE(BIT_CALLALLIN, _rSelect.dwBtnFlags) == true)
		{
			_objCall.SetActive(true);
			_lblCallMoney.text = string.Format("{0}", GameManager.Instance.ToStringMoney(_rSelect.n64Bet, _moneyType));
		}

		// Rebuilds the quick amounts. Pot bits take priority over half-pot bits. Amounts are
		// packed in order from slot 0, and for half-pot bits HALFPOT3 takes the low pot first.
		_iAttachCnt = 0;
		for (int i = 0; i < 3; ++i)
		{
			_arrfAttach[i] = 1f;
			_arrlPot[i] = 0;
		}

		if (Define.BITCOMPARE(BIT_POT1, _rSelect.dwBtnFlags) == true
			|| Define.BITCOMPARE(BIT_POT2, _rSelect.dwBtnFlags) == true
			|| Define.BITCOMPARE(BIT_POT3, _rSelect.dwBtnFlags) == true)
		{
			if (Define.BITCOMPARE(BIT_POT1, _rSelect.dwBtnFlags) == true)
				_arrlPot[_iAttachCnt++] = _rSelect.n64LowPot;
			if (Define.BITCOMPARE(BIT_POT2, _rSelect.dwBtnFlags) == true)
				_arrlPot[_iAttachCnt++] = _rSelect.n64MiddlePot;
			if (Define.BITCOMPARE(BIT_POT3, _rSelect.dwBtnFlags) == true)
				_arrlPot[_iAttachCnt++] = _rSelect.n64HighPot;
		}
		else if (Define.BITCOMPARE(BIT_HALFPOT1, _rSelect.dwBtnFlags) == true
				 || Define.BITCOMPARE(BIT_HALFPOT2, _rSelect.dwBtnFlags) == true
				 || Define.BITCOMPARE(BIT_HALFPOT3, _rSelect.dwBtnFlags) == true)
		{
			if (Define.BITCOMPARE(BIT_HALFPOT3, _rSelect.dwBtnFlags) == true)
				_arrlPot[_iAttachCnt++] = _rSelect.n64LowPot;
			if (Define.BITCOMPARE(BIT_HALFPOT2, _rSelect.dwBtnFlags) == true)
				_arrlPot[_iAttachCnt++] = _rSelect.n64MiddlePot;
			if (Define.BITCOMPARE(BIT_HALFPOT1, _rSelect.dwBtnFlags) == true)
				_arrlPot[_iAttachCnt++] = _rSelect.n64HighPot;
		}

		// The largest quick amount picks the set of positions. Ten times it is compared with the
		// max raise: a biggest amount of 1000 against a max of 8000 gives 10000 > 8000, so the
		// 0.25/0.5/0.75 set is used.
		long lBigPot = 0;
		for (int j = 0; j < 3; ++j)
		{
			if (_arrlPot[j] > lBigPot)
				lBigPot = _arrlPot[j];
		}

		_arrlPot[_iAttachCnt] = _rSelect.n64MaxRaise;
		_arrfAttach[_iAttachCnt] = 1f;

		// The minimum is the raise amount when raise or all-in is allowed and the bet amount
		// otherwise. It is also the starting pending amount.
		_lDefualtMoney = 0;

		if (Define.BITCOMPARE(BIT_ALLIN, _rSelect.dwBtnFlags) == true
			|| Define.BITCOMPARE(BIT_RAISE, _rSelect.dwBtnFlags) == true)
		{
			_lDefualtMoney = _rSelect.n64Raise;
		}
		else
		{
			_lDefualtMoney = _rSelect.n64Bet;
		}
		_lBetMoney = _lDefualtMoney;

		float[] arrfPer;
		if (lBigPot * 10 > _rSelect.n64MaxRaise)
		{
			arrfPer = new float[3] { 0.25f, 0.5f, 0.75f }; // POT
		}
		else
		{
			arrfPer = new float[3] { 0.15f, 0.3f, 0.5f }; // HALF
		}

		// Positions are handed out from the end, so the largest packed amount gets the highest
		// percentage: two amounts get 0.5 and 0.75 from the pot set. Zero amounts get position 0,
		// which slider snapping skips.
		int ArrIndex = 2;

		for (int j = _iAttachCnt - 1; j >= 0; j--)
		{
			if (_arrlPot[j] > 0)
				_arrfAttach[j] = arrfPer[ArrIndex--];
			else
				_arrfAttach[j] = 0;
		}
		_Slider.value = 0;

		// Applies a pre-selected bet or raise toggle last, after the amounts above are ready.
		CheckSpeedBtnProcessBetAndRaise();
	}

	// BIT_BET BIT_RAISE 타입에서 다른 타입으로 바뀌었을때 처리
	public void CheckSpeedBtnProcessBetAndRaise()
	{
		// Opens the raise or bet input if that speed toggle was chosen and the action is allowed
		// now. The speed flag is always cleared afterwards, so a pre-selection lasts only one
		// turn.
		if (Define.BITCOMPARE(BIT_RAISE, _rSelect.dwBtnFlags) == true && Define.BITCOMPARE(SPEED_RAISE, _uiSpeedFlag) == true)
		{
			OnRaiseButton();
		}

		if (Define.BITCOMPARE(BIT_BET, _rSelect.dwBtnFlags) == true && Define.BITCOMPARE(SPEED_BET, _uiSpeedFlag) == true)
		{
			OnBetButton();
		}

		_uiSpeedFlag = 0;
	}

	// 속도상향 버튼 값이 있을경우
	bool CheckSpeedBtnProcess()
	{
		// Check beats fold, so fold-or-check becomes check whenever checking is allowed. A speed
		// call fires only if the snapshot still covers the price: a snapshot of 400 with 100
		// committed and n64Bet 300 calls, but n64Bet 700 does not. When it fires, the call
		// overrides a fold or check choice, keeping only the server's call or call-all-in bit.
		bool isSendBtn = false;
		if (_uiSpeedFlag > 0)
		{
			Debug.Log("MyTurn SpeedFlag:" + _uiSpeedFlag+" _lCurSpeedMoney:"+_lCurSpeedMoney);
			long n64Money = 0;
			uint uiSendBtnFlag = 0;
			if (Define.BITCOMPARE(BIT_CHECK, _rSelect.dwBtnFlags) == true
				&& (Define.BITCOMPARE(SPEED_CHECK, _uiSpeedFlag) == true
					|| Define.BITCOMPARE(SPEED_FOLD_CHECK, _uiSpeedFlag) == true))
			{
				uiSendBtnFlag = BIT_CHECK;
				n64Money = 0;
			}
			else if (Define.BITCOMPARE(BIT_FOLD, _rSelect.dwBtnFlags) == true
				&& (Define.BITCOMPARE(SPEED_FOLD, _uiSpeedFlag) == true
					|| Define.BITCOMPARE(SPEED_FOLD_CHECK, _uiSpeedFlag) == true))
			{
				uiSendBtnFlag = BIT_FOLD;
				n64Money = 0;
			}

			if (Define.BITCOMPARE(BIT_CHECKCALL, _rSelect.dwBtnFlags) == true
				&& Define.BITCOMPARE(SPEED_CALL, _uiSpeedFlag) == true)
			{
				Debug.Log("----------CALL--------SpeedMoney:" + _lCurSpeedMoney + " n64Bet:" + _rSelect.n64Bet);
				if (_lCurSpeedMoney >= (_rSelect.n64Bet + _listBetMoney[_cSeat]))
				{
					uiSendBtnFlag = _rSelect.dwBtnFlags & BIT_CHECKCALL;
					n64Money = _rSelect.n64Bet;
				}
			}

			if (uiSendBtnFlag > 0)
			{
				SendBetPacket(uiSendBtnFlag, n64Money);
				isSendBtn = true;
			}
		}
		return isSendBtn;
	}

	/// <summary>
	/// The currency comes from the tournament's gold setting. HideAddonButton is passed as the
	/// popup's callback.
	/// </summary>
	public void OnAddonButton()
	{
		var tournamentGame = ClassSingleton<TournamentController>.Instance;

		var data = tournamentGame.Data.FindTournaInfoByServerID(ServerID);
		Define.E_Currency type = data.t_tour_info.bGold == 0 ? Define.E_Currency.Money : Define.E_Currency.Gold;

		TournamentGamePopup.ShowPopup_AddOn(ServerID, StageNo, 0, type, HideAddonButton);
	}


	public void ShowAddonButton()
	{
		_objAddOn.SetActive(true);
	}

	public void HideAddonButton()
	{
		_objAddOn.SetActive(false);
	}

	public void CheckButtons()
	{
	}

	public void EvtBetScroll()
	{
	}

	/// <summary>
	/// Adds to both the street and total lists and keeps the highest street bet for the speed
	/// toggles.
	/// </summary>
	public void EvtBetData_AddBet(byte cSeat, long n64Bet)
	{
		_listBetMoney[cSeat] += n64Bet;
		_listTotBetMoney[cSeat] += n64Bet;
		Debug.Log("EvtBetData_AddBet Seat:"+cSeat+" Money:"+_listBetMoney[cSeat]+" MaxMoney:"+_lMaxBetMoney);

		if (_listBetMoney[(int) cSeat] > _lMaxBetMoney)
			_lMaxBetMoney = _listBetMoney[cSeat];
	}

	public void EvtBetData_Fold()
	{
		_isFold = true;

		EvtMeter_Show(false);
	}

	/// <summary>
	/// Zeroes only the street bets. The totals survive until EvtPotMoney_StageClear.
	/// </summary>
	public void EvtBetData_Clear()
	{
		_lMaxBetMoney = 0;
		_lCurSpeedMoney = 0;

		for (int i = 0; i < _listBetMoney.Count; ++i)
		{
			_listBetMoney[i] = 0;
		}
	}

	public void EvtSpeedBtn_ActiveFlag(uint uSpeedBtn)
	{
		if (true == _objImBack.activeSelf
			|| true == _objWaitBB.activeSelf)
		{
			EvtToggleBtnClear();
			return;
		}
		if (_uiShowSpeedBtn != uSpeedBtn ||
			_lCurSpeedMoney != _lMaxBetMoney)
		{
			EvtSpeedBtn_Update();
		}

		_uiShowSpeedBtn = uSpeedBtn;

		EvtToggleBtnClear();
		if (Define.BITCOMPARE(SPEED_FOLD_CHECK, uSpeedBtn))
		{
			_objChkFoldCheck.SetActive(true);
		}
		else if (Define.BITCOMPARE(SPEED_FOLD, uSpeedBtn))
		{
			_objChkFold.SetActive(true);
			if (_uiSpeedFlag == SPEED_FOLD_CHECK)
			{
				_objChkFold.GetComponent<UIToggle>().value = true;
			}
		}

		if (Define.BITCOMPARE(SPEED_CHECK, uSpeedBtn))
			_objChkCheck.SetActive(true);
		if (Define.BITCOMPARE(SPEED_CALL, uSpeedBtn))
		{
			_objChkCall.SetActive(true);
		}
		if (Define.BITCOMPARE(SPEED_BET, uSpeedBtn))
			_objChkBet.SetActive(true);
		if (Define.BITCOMPARE(SPEED_RAISE, uSpeedBtn))
			_objChkRaise.SetActive(true);
	}

	public void EvtToggleBtnClear()
	{
		_objChkFold.SetActive(false);
		_objChkCheck.SetActive(false);
		_objChkFoldCheck.SetActive(false);
		_objChkCall.SetActive(false);
		_objChkBet.SetActive(false);
		_objChkRaise.SetActive(false);
	}

	/// <summary>
	/// Passing null means no toggle is excluded, so all three are unchecked.
	/// </summary>
	void EvtSpeedBtn_Update()
	{
		// maxbetmoney가 reset되기 전에 버튼상태를 업데이트한다.
		GameObject goFirst = null;
		UnCheck_Process(goFirst, _objChkCheck);
		UnCheck_Process(goFirst, _objChkCall);
		UnCheck_Process(goFirst, _objChkBet);
	}


	/// <summary>
	/// Gives the toggles radio-button behaviour. Passing null unchecks all six.
	/// </summary>
	public void EvtSpeedBtn_UnCheckExcept(GameObject obj)
	{
		UnCheck_Process(obj, _objChkFold);
		UnCheck_Process(obj, _objChkCheck);
		UnCheck_Process(obj, _objChkFoldCheck);
		UnCheck_Process(obj, _objChkCall);
		UnCheck_Process(obj, _objChkBet);
		UnCheck_Process(obj, _objChkRaise);
	}

	/// <summary>
	/// Clears the fold state and the meter for the next hand and zeroes each seat's running total.
	/// </summary>
	public void EvtPotMoney_StageClear()
	{
		_isFold = false;
		EvtMeter_Show(false);
		EvtMeter_SetPer(0);
		for (int i = 0; i < SEAT_MAX_PLAY; ++i)
			_listTotBetMoney[i] = 0;
	}

	bool GetCheckValue(GameObject obj)
	{
		return obj.GetComponent<UIToggle>().value;
	}

	/// <summary>
	/// Unchecks obj2 unless it is the toggle being kept.
	/// </summary>
	void UnCheck_Process(GameObject obj1, GameObject obj2)
	{
		if (obj1 != obj2)
			obj2.GetComponent<UIToggle>().value = false;
	}

	/// <summary>
	/// Maps the clicked button's name to a choice code, and any other name sends 0. The gauge stops
	/// in either case.
	/// </summary>
	public void On7GuChoice()
	{
		byte bBet = 0;
		Debug.Log("On7GuChoice UIButtonName:"+UIButton.current.name);
		switch (UIButton.current.name)
		{
			case "btnSwing":
				bBet = 4;
				break;
			case "btnHigh":
				bBet = 1;
				break;
			case "btnLow":
				bBet = 2;
				break;
		}
		SendPacketManager.Send_MPCS_SC_Choice7GuReq(ServerID, _uiActionID, bBet);

		_is7GuGage = false;
		_go7GuChoice.SetActive(false);
	}

	public void OnToggleFold()
	{
		OnChangeToggle(_objChkFold);
	}

	public void OnToggleCheck()
	{
		OnChangeToggle(_objChkCheck);
	}

	public void OnToggleCheckFold()
	{
		OnChangeToggle(_objChkFoldCheck);
	}

	public void OnToggleCall()
	{
		OnChangeToggle(_objChkCall);
	}

	public void OnToggleBet()
	{
		OnChangeToggle(_objChkBet);
	}

	public void OnToggleRaise()
	{
		OnChangeToggle(_objChkRaise);
	}

	public void OnToggleStraddle()
	{
		OnStartOptionToggle(_objChkStraddle);
	}

	public void OnToggleNoLookAllIn()
	{
		OnStartOptionToggle(_objChkNoLookAllIn);
	}

	/// <summary>
	/// Checking sends status type 3 or 4 with value 1 and records a tracking event. Unchecking
	/// sends value 0 only when a server id is set. The no-look tooltip opens only if the
	/// hand-option button is active in the hierarchy.
	/// </summary>
	void OnStartOptionToggle(GameObject obj)
	{
		//sound
		if (UIToggleSound.current != null)
		{
			Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
		}
		if (obj.GetComponent<UIToggle>().value)
		{
			switch (obj.name)
			{
				case "Chk_Straddle":
					SendPacketManager.Send_MPCS_R_StatusReq(this.ServerID, 3, 1, 0);
					TrackingManager.Instance.InAppEvent("straddle_action");
					break;
				case "Chk_NoLookAllIn":
					SendPacketManager.Send_MPCS_R_StatusReq(this.ServerID, 4, 1, 0);
					TrackingManager.Instance.InAppEvent("nolook_action");
					if (gameUI._btn_HandOption.gameObject.activeInHierarchy)
					{
						Singleton<ToolTip>.Instance.AutHideTooltip_Open(gameUI._btn_HandOption.transform,
							new Vector2(300, 80), StringPack.GetString("STRING_SECOND_CURRENCY_INGAME_STR20"), 2.0f,
							UIWidget.Pivot.Bottom, false, "PopUp");
					}
					break;
			}
		}
		else
		{
			switch (obj.name)
			{
				case "Chk_Straddle":
					if (_iServerId != 0)
					{
						SendPacketManager.Send_MPCS_R_StatusReq(this.ServerID, 3, 0, 0);
					}

					break;
				case "Chk_NoLookAllIn":
					if (_iServerId != 0)
					{
						SendPacketManager.Send_MPCS_R_StatusReq(this.ServerID, 4, 0, 0);
					}
					break;
			}
		}
	}

	/// <summary>
	/// Turns the toggle off only when it is on.
	/// </summary>
	public void InitToggleNoLookAllIn()
	{
		UIToggle toggle = _objChkNoLookAllIn.GetComponent<UIToggle>();
		if (toggle.value == true)
		{
			toggle.value = !toggle.value;
		}
	}

	public void InitToggleStraddle()
	{
		UIToggle toggle = _objChkStraddle.GetComponent<UIToggle>();
		if (toggle.value == true)
		{
			toggle.value = !toggle.value;
		}
	}

	/// <summary>
	/// A betting-rule bit in the base game option disables the start options. Otherwise only the
	/// listed game kinds allow them.
	/// </summary>
	bool IsEnableStartOptionGameKind()
	{
		byte bTestGameKind = GameManager.Instance.FindGameInfo(ServerID)._SINo;
		if (Define.BITCOMPARE(gameUI.GetCurBaseGame().bGameOption, BETTINGRULE_NOTUSED))
			return false;

		if (bTestGameKind == 1 ||
			bTestGameKind == 24 ||
			bTestGameKind == 8)
			return true;

		return false;
	}

	/// <summary>
	/// The start options are shown only when requested, allowed for the game kind, and enabled in
	/// the user's straddle option. Otherwise both toggles are reset and both statuses are sent as
	/// off, even if they were already off.
	/// </summary>
	public void EnableStartOption(bool __isEnable)
	{
		bool bStartOptionEnable = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_STRADDLE) ? true : false;
		if (__isEnable && IsEnableStartOptionGameKind() && bStartOptionEnable)
		{
			_objChkStraddle.SetActive(true);
			_objChkNoLookAllIn.SetActive(true);
		}
		else
		{
			InitToggleNoLookAllIn();
			InitToggleStraddle();
			SendPacketManager.Send_MPCS_R_StatusReq(this.ServerID, 3, 0, 0);
			SendPacketManager.Send_MPCS_R_StatusReq(this.ServerID, 4, 0, 0);
			_objChkStraddle.SetActive(false);
			_objChkNoLookAllIn.SetActive(false);
		}
	}

	/// <summary>
	/// Checking a toggle replaces the whole speed flag with one bit and unchecks the others. Every
	/// choice except fold snapshots the current max bet. Unchecking clears only that toggle's bit.
	/// </summary>
	void OnChangeToggle(GameObject obj)
	{
		//sound
		if (UIToggleSound.current != null)
		{
			Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
		}
		if (obj.GetComponent<UIToggle>().value)
		{
			_uiSpeedFlag = 0;

			EvtSpeedBtn_UnCheckExcept(obj);

			switch (obj.name)
			{
				case "Chk_Fold":
					_uiSpeedFlag = SPEED_FOLD;
					break;
				case "Chk_Check":
					_uiSpeedFlag = SPEED_CHECK;
					_lCurSpeedMoney = _lMaxBetMoney;
					break;
				case "Chk_FoldCheck":
					_uiSpeedFlag = SPEED_FOLD_CHECK;
					_lCurSpeedMoney = _lMaxBetMoney;
					break;
				case "Chk_Call":
					_uiSpeedFlag = SPEED_CALL;
					_lCurSpeedMoney = _lMaxBetMoney;
					break;
				case "Chk_Bet":
					_uiSpeedFlag = SPEED_BET;
					_lCurSpeedMoney = _lMaxBetMoney;
					break;
				case "Chk_Raise":
					_uiSpeedFlag = SPEED_RAISE;
					_lCurSpeedMoney = _lMaxBetMoney;
					break;
			}
		}
		else
		{
			switch (obj.name)
			{
				case "Chk_Fold":
					_uiSpeedFlag &= ~SPEED_FOLD;
					break;
				case "Chk_Check":
					_uiSpeedFlag &= ~SPEED_CHECK;
					break;
				case "Chk_FoldCheck":
					_uiSpeedFlag &= ~SPEED_FOLD_CHECK;
					break;
				case "Chk_Call":
					_uiSpeedFlag &= ~SPEED_CALL;
					break;
				case "Chk_Bet":
					_uiSpeedFlag &= ~SPEED_BET;
					break;
				case "Chk_Raise":
					_uiSpeedFlag &= ~SPEED_RAISE;
					break;
			}
		}
	}

	public void OnFoldButton()
	{
		SendBetPacket(BIT_FOLD, 0);
	}

	public void OnCheckButton()
	{
		SendBetPacket(BIT_CHECK, 0);
	}

	/// <summary>
	/// Sends whichever call bits the server allowed, with the call amount.
	/// </summary>
	public void OnCallButton()
	{
		uint uiCallType = _rSelect.dwBtnFlags & BIT_CHECKCALL;
		SendBetPacket(uiCallType, _rSelect.n64Bet);
	}

	/// <summary>
	/// AI game kinds send the minimum amount at once. Other kinds open the slider, the confirm
	/// button and the quick buttons, starting at the minimum.
	/// </summary>
	public void OnBetButton()
	{
		_uiButtonFlag = BIT_BET;
		_objBet.SetActive(false);

		if (Define.BITGAMEKIND(GAMEKIND_BIT_AI, _GameKind))
		{
			SendBetPacket(_uiButtonFlag, _lDefualtMoney);
		}
		else
		{
			SetInputType(INPUT_TYPE.SLIDER);
			_objConfirm.SetActive(true);
			_objSlider.SetActive(true);
			ShowSliderButton(true);
			SetBetTextMoney(_lDefualtMoney);
		}

	}

	/// <summary>
	/// Same flow as OnBetButton, but records raise so the confirm step sends a raise.
	/// </summary>
	public void OnRaiseButton()
	{
		_uiButtonFlag = BIT_RAISE;
		_objRaise.SetActive(false);

		if (Define.BITGAMEKIND(GAMEKIND_BIT_AI, _GameKind))
		{
			SendBetPacket(_uiButtonFlag, _lDefualtMoney);
		}
		else
		{
			SetInputType(INPUT_TYPE.SLIDER);
			_objConfirm.SetActive(true);
			_objSlider.SetActive(true);
			ShowSliderButton(true);
			SetBetTextMoney(_lDefualtMoney);
		}
	}

	public void OnStraddleButton()
	{
	}

	public void OnNoLookAllInButton()
	{
	}

	public void ShowSliderButton(bool isShow)
	{
		if (isShow)
		{
			if (UIButton.current != null)
			{
				Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
			}

			// Table state 4 uses the bet quick buttons driven by the half-pot bits; every other
			// state uses the pot buttons driven by the pot bits.
			if (4u != _dwTableState)
			{
				_qbtnPot[0].SetActive(true);
				_qbtnPot[1].SetActive(true);
				_qbtnPot[2].SetActive(true);

				// The index advances only for enabled buttons, which matches the packed order
				// EvtBettingBtn used to fill _arrlPot.
				int iIndex = 0;
				if (Define.BITCOMPARE(BIT_POT1, _rSelect.dwBtnFlags))
				{
					_qbtnPot[0].lMoney = _arrlPot[iIndex++];
					_qbtnPot[0].Disable(false);
				}
				else
				{
					_qbtnPot[0].Disable(true);
				}

				if (Define.BITCOMPARE(BIT_POT2, _rSelect.dwBtnFlags))
				{
					_qbtnPot[1].lMoney = _arrlPot[iIndex++];
					_qbtnPot[1].Disable(false);
				}
				else
				{
					_qbtnPot[1].Disable(true);
				}

				if (Define.BITCOMPARE(BIT_POT3, _rSelect.dwBtnFlags))
				{
					_qbtnPot[2].lMoney = _arrlPot[iIndex++];
					_qbtnPot[2].Disable(false);
				}
				else
				{
					_qbtnPot[2].Disable(true);
				}
			}
			else
			{
				_qbtnBet[0].SetActive(true);
				_qbtnBet[1].SetActive(true);
				_qbtnBet[2].SetActive(true);

				int iIndex = 0;
				if (Define.BITCOMPARE(BIT_HALFPOT3, _rSelect.dwBtnFlags))
				{
					_qbtnBet[0].lMoney = _arrlPot[iIndex++];
					_qbtnBet[0].Disable(false);
				}
				else
				{
					_qbtnBet[0].Disable(true);
				}

				if (Define.BITCOMPARE(BIT_HALFPOT2, _rSelect.dwBtnFlags))
				{
					_qbtnBet[1].lMoney = _arrlPot[iIndex++];
					_qbtnBet[1].Disable(false);
				}
				else
				{
					_qbtnBet[1].Disable(true);
				}

				if (Define.BITCOMPARE(BIT_HALFPOT1, _rSelect.dwBtnFlags))
				{
					_qbtnBet[2].lMoney = _arrlPot[iIndex++];
					_qbtnBet[2].Disable(false);
				}
				else
				{
					_qbtnBet[2].Disable(true);
				}
			}

			// Only the button labels depend on the game kind; the amounts come from the server's
			// values.
			if (FPDefine.IS_GAMEKIND_OMAHA((byte)_GameKind))
			{
				_qbtnLabel[0].text = "x2";
				_qbtnLabel[1].text = "x3";
				_qbtnLabel[2].text = "Pot";
			}
			else
			{
				_qbtnLabel[0].text = "x3";
				_qbtnLabel[1].text = "x4";
				_qbtnLabel[2].text = "x6";
			}
		}
		else
		{
			// Hiding also restores the slider text and removes the all-in sprite.
			for (int i = 0; i < 3; ++i)
			{
				_qbtnBet[i].SetActive(false);
				_qbtnPot[i].SetActive(false);
			}

			_txtSlider.gameObject.SetActive(true);
			_objAllinSprite.SetActive(false);
		}
	}

	/// <summary>
	/// Slider mode sends the pending amount. In keypad mode an out-of-range entry shows a toast and
	/// returns, leaving the keypad open. The input closes only after a send.
	/// </summary>
	public void OnConfirmButton()
	{
		if (_CurInputType == INPUT_TYPE.SLIDER)
		{
			SendBetPacket(_uiButtonFlag, _lBetMoney);
		}
		else
		{
			long lInputMoney = GetInputBetMoney(true);
			if (lInputMoney <= 0)
			{
				Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_KEYPAD_BUTTON7"), ToastPopup.ePos.ePos_Center, false);
				return;
			}
			SendBetPacket(_uiButtonFlag, lInputMoney);
		}

		SetInputType(INPUT_TYPE.NONE);
	}

	/// <summary>
	/// AI kinds send the raise amount. Otherwise call-all-in is preferred over all-in, which sends
	/// the max raise. With neither bit set, nothing is sent.
	/// </summary>
	public void OnAllinButton()
	{
		if (Define.BITGAMEKIND(GAMEKIND_BIT_AI, _GameKind))
		{
			SendBetPacket(BIT_ALLIN, _rSelect.n64Raise);
		}
		else if (Define.BITCOMPARE(BIT_CALLALLIN, _rSelect.dwBtnFlags))
		{
			SendBetPacket(BIT_CALLALLIN, _rSelect.n64Bet);
		}
		else if (Define.BITCOMPARE(BIT_ALLIN, _rSelect.dwBtnFlags))
		{
			SendBetPacket(BIT_ALLIN, _rSelect.n64MaxRaise);
		}
	}

	void SendTimeOutInfo()
	{
		SendPacketManager.Send_MPCS_TimeOutInfo(ServerID, _uiActionID);
	}

	/// <summary>
	/// Returns early when the state is unchanged, so the slider text and all-in sprite are toggled
	/// only on a real change.
	/// </summary>
	public void UpdateAllinState(bool isAllin)
	{
		if (_isAllinBet == isAllin)
			return;

		_isAllinBet = isAllin;
		if (_isAllinBet)
		{
			_txtSlider.gameObject.SetActive(false);
			_objAllinSprite.SetActive(true);
		}
		else
		{
			_txtSlider.gameObject.SetActive(true);
			_objAllinSprite.SetActive(false);
		}
	}

	public void OnSliderValueChange()
	{
		float value = _Slider.value;

		bool isCheck = false;
		// While dragging, the slider snaps to any nonzero anchor within 0.025 of the value. Only
		// indexes 0 to 2 are checked, so the max-raise slot at 1 is reached through the clamp
		// below.
		if (0 < _iAttachCnt && _isSliderClick == true)
		{
			var delta = 0.025f;
			for (int i = 0; i < _arrfAttach.Length - 1; ++i)
			{
				if (_arrfAttach[i] != 0 && Mathf.Abs(value - _arrfAttach[i]) < delta)
				{
					_Slider.value = _arrfAttach[i];
					isCheck = true;
					_lBetMoney = _arrlPot[i];
					SetBetTextMoney(_lBetMoney);
					break;
				}
			}
		}

		if (false == isCheck)
		{
			value = _Slider.value;
			long maxMoney = _rSelect.n64MaxRaise;
			long LowPot = _lDefualtMoney;
			if (_isSliderClick == true)
			{
				long LowPotblind = LowPot;
				long HighPotblind = _arrlPot[0];
				float fLowAttach = 0;
				float fHighAttach = _arrfAttach[0];

				// Picks the last anchor at or below the value; i + 1 can land on the max-raise
				// slot.
				for (int i = 0; i < _iAttachCnt; ++i)
				{
					if (_arrlPot[i] != 0 && _arrfAttach[i] <= value)
					{
						LowPotblind = _arrlPot[i];
						HighPotblind = _arrlPot[i + 1];
						fLowAttach = _arrfAttach[i];
						fHighAttach = _arrfAttach[i + 1];
					}
				}
				// Interpolates and rounds to the nearest big blind, so lBBlind must not be zero.
				// With low 200 at 0, high 1000 at 0.25, value 0.1 and BB 100: 800 × 0.4 = 320, the
				// remainder 20 ≤ 50 rounds down to 300, giving 500.
				long Potblind = (long)((HighPotblind - LowPotblind) * ((value - fLowAttach) / (fHighAttach - fLowAttach)));
				long lBet_unit = lBBlind;
				long lBlind = Potblind % lBet_unit;
				if (lBlind > lBet_unit / 2)
					Potblind = Potblind + (lBet_unit - lBlind);
				else
					Potblind = Potblind - (lBlind);
				Potblind = LowPotblind + Potblind;
				if (value >= 1 || maxMoney <= Potblind)
					Potblind = maxMoney;
				_lBetMoney = Potblind;
				SetBetTextMoney(Potblind);
			}
			else
			{
				// When the change came from a quick button or a step, the amount they set is kept
				// and the flag is cleared. Otherwise the value is interpolated without rounding.
				if (false == _isManualClick)
				{
					long LowPotblind = LowPot;
					long HighPotblind = _arrlPot[0];
					float fLowAttach = 0;
					float fHighAttach = _arrfAttach[0];

					for (int i = 0; i < _iAttachCnt; ++i)
					{
						if (_arrlPot[i] != 0 && _arrfAttach[i] <= value)
						{
							LowPotblind = _arrlPot[i];
							HighPotblind = _arrlPot[i + 1];
							fLowAttach = _arrfAttach[i];
							fHighAttach = _arrfAttach[i + 1];
						}
					}
					long Potblind = LowPotblind + (long)((HighPotblind - LowPotblind) * ((value - fLowAttach) / (fHighAttach - fLowAttach)));
					if (maxMoney <= Potblind)
					{
						Potblind = maxMoney;
					}
					_lBetMoney = Potblind;
					SetBetTextMoney(Potblind);
				}
				else
				{
					_isManualClick = false;
					long Potblind = _lBetMoney;
					SetBetTextMoney(Potblind);
				}
			}
		}

		// Lights the quick button that matches the amount and shows all-in when it equals the
		// whole account.
		UpdateSliderButton();
		UpdateAllinState(_lBetMoney == _n64Account);
	}

	/// <summary>
	/// Shows the total rather than the extra amount: 100 committed plus 500 pending reads 600. It
	/// also resets the text colour to normal.
	/// </summary>
	void SetBetTextMoney(long lMoney)
	{
		SetNormalColor();

		// betting text info update
		Define.eMoneyType _moneyType = Define.eMoneyType.MONEY_INGAME;
		if (Define.BITGAMETOURNA(_GameKind) || Define.BITGAMEKIND(GAMEKIND_BIT_TOURNAMENT, _GameKind))
			_moneyType = Define.eMoneyType.MONEY_TOURNA;

		long lTemp = _listBetMoney[_cSeat] + lMoney;
		_txtSlider.text = GameManager.Instance.ToStringMoney(lTemp, _moneyType);

		if (_uiButtonFlag == BIT_BET)
		{
			_lblConfirmMoney.text = string.Format("{0}", GameManager.Instance.ToStringMoney(lTemp, _moneyType));
		}
		else if (_uiButtonFlag == BIT_RAISE)
		{
			_lblConfirmMoney.text = string.Format("{0}", GameManager.Instance.ToStringMoney(lTemp, _moneyType));
		}
	}
	/// <summary>
	/// When the second and third amounts differ, every button compares itself with the amount. When
	/// they are equal, only one of the two lights: bet buttons use the third at a position of 0.75
	/// or more, pot buttons only at exactly 1.
	/// </summary>
	void UpdateSliderButton()
	{
		for (int i = 0; i < 3; ++i)
		{
			if (_qbtnBet[1].lMoney != _qbtnBet[2].lMoney)
			{
				_qbtnBet[i].UpdateSliderValue(_lBetMoney);
			}
			else if (_Slider.value == 1 || _Slider.value >= 0.75f)
			{
				_qbtnBet[i].LightOff();
				_qbtnBet[2].UpdateSliderValue(_lBetMoney);
			}
			else if (i < 2)
			{
				_qbtnBet[i].UpdateSliderValue(_lBetMoney);
				_qbtnBet[2].LightOff();
			}

			if (_qbtnPot[1].lMoney != _qbtnPot[2].lMoney)
			{
				_qbtnPot[i].UpdateSliderValue(_lBetMoney);
			}
			else if (_Slider.value == 1)
			{
				_qbtnPot[2].UpdateSliderValue(_lBetMoney);
				_qbtnPot[i].LightOff();
			}
			else if (i < 2)
			{
				_qbtnPot[i].UpdateSliderValue(_lBetMoney);
				_qbtnPot[2].LightOff();
			}
		}
	}

	public void OnSliderClick()
	{
	}

	/// <summary>
	/// Press and release bracket a drag, so snapping and rounding apply only while dragging.
	/// </summary>
	public void OnSliderRelease()
	{
		_isSliderClick = false;
	}

	public void OnSliderPress()
	{
		_isSliderClick = true;
	}

	#region [Holdem, Omaha, OmahaHiLo]
	/// <summary>
	/// All three overloads copy into the same _rSelect, and this must happen before EvtBettingBtn
	/// reads it.
	/// </summary>
	public void EvtBettingBtnSelect(DRATATIA_HO_SELECT rSelect)
	{
		_rSelect.SetDRATATIA_SELECT(rSelect);
	}
	#endregion
	#region [HiLo]
	public void EvtBettingBtnSelect(DRATATIA_OH_SELECT rSelect)
	{
		_rSelect.SetDRATATIA_SELECT(rSelect);
	}
	#endregion
	#region [SC]
	public void EvtBettingBtnSelect(DRATATIA_SC_SELECT rSelect)
	{
		_rSelect.SetDRATATIA_SELECT(rSelect);
	}
	#endregion
	#endregion

	#region ShowMuck, ShowMeter
	/// <summary>
	/// Currently only hides the meter.
	/// </summary>
	public void EvtMeter_Update()
	{
		EvtMeter_Show(false);
	}

	private void EvtMeter_SetPer(float fPer)
	{
	}

	public void EvtMeter_Show(bool isShow)
	{
	}

	// ShowMuck
	public void EvtShowMuck_SetStageNo(uint uiStageNo)
	{
		// This stage number goes out with the show and muck packets, the add-on popup and the
		// bet-range log.
		_uiStageNo = uiStageNo;
	}

	// Show Button > 0 Show
	public void EvtShowMuck_SetFlag(uint uiFlag)
	{
		_uiShowMuckFlag = uiFlag;
		if (!_objImBack.activeSelf && !_objWaitBB.activeSelf)
		{
			if ((uiFlag & RES_FLAG_SHOW) > 0)
			{
				// ShowMuck
				_objShow.SetActive(true);
			}
			else
			{
				_objShow.SetActive(false);
			}
		}
	}

	public void OnShowButton()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

		SendPacketManager.Send_MPCS_ShowRes(_GameKind, ServerID, _uiStageNo, RES_FLAG_SHOW);

		_objShow.SetActive(false);
		_objMuck.SetActive(false);
	}

	public void OnMuckButton()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

		// Sends the stored server flag reduced to its muck bits.
		SendPacketManager.Send_MPCS_ShowRes(_GameKind, ServerID, _uiStageNo, _uiShowMuckFlag & RES_FLAG_MUCK_MASK);

		_objShow.SetActive(false);
		_objMuck.SetActive(false);
	}

	/// <summary>
	/// Sends one wait-list entry for this table with seat 0.
	/// </summary>
	public void OnClickJoinWaitList()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

		TargetGameTable data = GameManager.Instance.FindGameInfo(ServerID);

		List<MS_WaitInfo> list = new List<MS_WaitInfo>();
		MS_WaitInfo data1 = new MS_WaitInfo();
		data1.bGSNo = data._GSNo;
		data1.wTableNo = data._wTableNo;
		data1.cSeat = 0;
		list.Add(data1);

		SendPacketManager.Send_LMCS_WaitListReq(1, list);
	}

	#endregion

	/// <summary>
	/// Buttons are named btnBet1 to btnBet3, and the index counts only enabled buttons, as in
	/// ShowSliderButton. With the first button disabled, btnBet2 uses slot 0. _isManualClick makes
	/// OnSliderValueChange keep this amount instead of recomputing it from the position.
	/// </summary>
	public void OnSliderBet(GameObject go)
	{
		_isManualClick = true;
		int iIndex = 0;
		for (int i = 0; i < 3; ++i)
		{
			string btnName = "btnBet" + (i + 1);
			if (false == _qbtnBet[i].isDisable)
			{
				if (go.name.Equals(btnName))
				{
					_lBetMoney = _arrlPot[iIndex];
					_Slider.value = _arrfAttach[iIndex];
					break;
				}
				++iIndex;
			}
		}
	}

	public void OnSliderPot(GameObject go)
	{
		_isManualClick = true;
		int iIndex = 0;
		for (int i = 0; i < 3; ++i)
		{
			string btnName = "btnPot" + (i + 1);
			if (false == _qbtnPot[i].isDisable)
			{
				if (go.name.Equals(btnName))
				{
					_lBetMoney = _arrlPot[iIndex];
					_Slider.value = _arrfAttach[iIndex];
					break;
				}
				++iIndex;
			}
		}
	}

	// +, -키로 입력했을 때 _arrlPot[] 값에 해당하는 경우 _arrfAttach 값을 조절해줘야하는데
	// 자릿수에 따른 계산으로 오차가 발생하여 +, -키로 입력했을 때
	// _arrlPot의 중간값들이 _arrfAttach에 잘 반영되지 못하는 문제 발생
	public void OnSliderStep(GameObject go)
	{
		// Steps by one big blind and keeps the total on a big-blind multiple. Plus with BB 100, 50
		// committed and 300 pending: 400, total 450, minus the remainder 50 gives 350. The result
		// is capped at the max raise with the slider at 1.
		long lBBMoney = lBBlind;
		if (go.name.Equals("btnPlus"))
		{
			Debug.Log("OnSlider Plus1 _lBetMoney:"+_lBetMoney+" lBetStep:"+lBBMoney);
			_isManualClick = true;

			long lTemp = _lBetMoney + lBBMoney;
			long mod = (lTemp + _listBetMoney[_cSeat]) % lBBMoney;
			lTemp -= mod;

			float fPer = 0;

			if (lTemp > _rSelect.n64MaxRaise)  // preventing max slider limit
			{
				lTemp = _rSelect.n64MaxRaise;
				fPer = 1.0f;
			}
			else
			{
				fPer = GetSliderPer(lTemp);
			}

			_lBetMoney = lTemp;
			_Slider.value = fPer;
		}
		else if (go.name.Equals("btnMinus"))
		{
			_isManualClick = true;

			// Minus with 50 committed and 350 pending: 350 + 50 - 100 = 300, the remainder is 0,
			// and subtracting the committed 50 gives 250. The result never goes below the minimum,
			// which puts the slider at 0.
			long lTemp = _lBetMoney + _listBetMoney[_cSeat] - lBBMoney;

			long mod = lTemp % lBBMoney;
			lTemp -= mod;

			lTemp -= _listBetMoney[_cSeat];

			float fPer;

			if (lTemp < _lDefualtMoney)      //	lDefualtMoney: MinBetRaiseCheckCall
			{
				lTemp = _lDefualtMoney;
				fPer = 0.0f;
			}
			else
			{
				fPer = GetSliderPer(lTemp);
			}

			_lBetMoney = lTemp;
			_Slider.value = fPer;
		}
	}

	/// <summary>
	/// The inverse of the slider interpolation. With one anchor of 1000 at 0.25 and a max of 5000
	/// at 1, an amount of 3000 gives a ratio of 0.5 and a position of 0.625. Equal bounds with an
	/// equal amount give 0/0, and that NaN becomes 0.
	/// </summary>
	public float GetSliderPer(long lMoney)
	{
		long backPot = _lDefualtMoney;
		long frontPot = _arrlPot[0];

		float backPer = 0;
		float frontFer = _arrfAttach[0];

		for (int i = 0; i < _iAttachCnt; ++i)
		{
			if (_arrlPot[i] <= lMoney)
			{
				backPot = _arrlPot[i];
				frontPot = _arrlPot[i + 1];
				backPer = _arrfAttach[i];
				frontFer = _arrfAttach[i + 1];
			}
		}

		float fRatio = (float)(lMoney - backPot) / (float)(frontPot - backPot);

		if (float.IsNaN(fRatio))
			fRatio = 0;

		return backPer + (fRatio) * (frontFer - backPer);
	}

	void SendBetPacket(uint iBtnFlag, long lBetMoney)
	{
		if (UIButton.current != null)
		{
			Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
		}

		// For non-AI kinds, amounts above the larger of max raise and bet are logged but still
		// sent.
		long n64MaxMoless = System.Math.Max(_rSelect.n64MaxRaise, _rSelect.n64Bet);
		if (!Define.BITGAMEKIND(GAMEKIND_BIT_AI, _GameKind) && lBetMoney > n64MaxMoless)
		{
			string log = string.Format("Time:{0:MMddHmm}RN:{1}UID:{2}StageNo:{3}MyBet:{4}n64Bet:{5}n64MaxRaise:{6}"
				, System.DateTime.Now
				, GameManager.Instance.FindGameInfo(ServerID)._wTableNo
				, GlobalData.g_iMyUserNo
				, StageNo, lBetMoney, _rSelect.n64Bet, _rSelect.n64MaxRaise);

			GameManager.Instance.DebugAPILog(log);
			Debug.LogError("SendBetPacket - " + log);
		}

		if (_isTimeBanking)
		{
			EvtTimeBank_Stop();
		}

		// Gold tables add the run-it-twice bit when the table toggle is on.
		if (Define.IS_GAMEKIND_GOLD(_GameKind, lBBlind / 2))
		{
			if (gameUI._tglRIT.value)
			{
				iBtnFlag |= BETTING_RIT_TRUE;
			}
		}

		// Stored before sending, so dwSendBtnFlag reports what was sent; afterwards all buttons
		// and speed toggles are cleared.
		_uiSendBtnFlag = iBtnFlag;

		SendPacketManager.Send_MPCS_SelectRes(_GameKind, ServerID, iBtnFlag, lBetMoney, _uiActionID);
		EvtBettingBtnClear();
		EvtSpeedBtn_UnCheckExcept(null);
	}

	/// <summary>
	/// The input mode that SetInputType switches to and OnConfirmButton reads.
	/// </summary>
	public enum INPUT_TYPE
	{
		NONE,
		SLIDER,
		TOUCH_PAD
	}

}
