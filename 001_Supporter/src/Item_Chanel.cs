/*
 * Renders one lobby table card from a TableOption and turns a click on it into a table join or a
 * store visit. SetItem derives the big blind and buy-in, then runs the setters for stake, buy-in,
 * background, stars, dice icon, arena timer and join state in that order. SetJoinAble runs last,
 * so its play-button and lock state override what SetBg set for arena cards. SetJoinAble stores
 * isEnughMoney and SetOptionNo stores the option number, and OnClickItem reads both. Stars are
 * switched on transparent and only become visible when DirOnStar fades them in.
 */
using System;
using System.Collections;
using UnityEngine;

public class Item_Chanel : MonoBehaviour
{
    [Header("Top UI")]
	[SerializeField]
	private UILabel _lblParticipantsCount;

	[SerializeField]
	private UILabel _lblStake_text;

	[SerializeField]
	private UILabel _lblStake_value;

	[SerializeField]
	private UILabel _lblAnte_value;

	[SerializeField]
	private UILabel _lblBuyIn_value;

	[SerializeField]
	private UISprite _sprBuyInBG;

	[SerializeField]
	protected UISprite _sprBg;

	[SerializeField]
	private UISprite _sprCardRank;

	[SerializeField]
	private GameObject _obj_EffHot;

	[SerializeField]
	private GameObject _obj_EffBest;

	[Header("Bottom UI")]
	[SerializeField]
	protected UIButton _btn_PlayNow_default;

	[SerializeField]
	protected UILabel _lbl_PlayNow;

	[SerializeField]
	protected GameObject Group_Lock;

	[SerializeField]
	private UISprite _spr_MiniGameDice;

	[SerializeField]
	public UIAtlas _atlas_Default;

	/// <summary>
	/// Table option number stored by SetItem; OnClickItem uses it to look up the option and to
	/// join.
	/// </summary>
	private int _iOption;

	[Header("MONTHLY ARENA")]
	[SerializeField]
	protected UIAtlas _atlas_Arena;

	[SerializeField]
	protected UIButton _btn_Arena_Play;

	[SerializeField]
	protected UILabel _lbl_Arena_Play;

	[SerializeField]
	protected GameObject _obj_Arena_EventTag;

	[SerializeField]
	protected GameObject _obj_Arena_Timer;

	[SerializeField]
	protected UILabel _lbl_Arena_Timer;

	/// <summary>
	/// Edge effect fetched once from EffectManager by CreateCardEffect and reused on later calls.
	/// </summary>
	private GameObject _CardEffect;

	private const int MAX_COUNT_CARDRANK = 7;

	[Header("Color")]
	[SerializeField]
	protected Color32 _colorLabelNormal;

	[SerializeField]
	protected Color32 _colorLabelAnte;

	[SerializeField]
	protected Color32 _colorLabelBuyIn;

	[SerializeField]
	protected Color32 _colorLabelEventBuyIn;

	[SerializeField]
	protected Color32 _colorLabelHeadsup;

	[SerializeField]
	protected Color32 _colorLabelFree;

    [Header("Star UI")]
    [SerializeField]
	protected GameObject _sprStarBG;

	[SerializeField]
	protected GameObject[] _sprArrStar;

	private UILabel lblParticipantsCount
	{
		get
		{
			return _lblParticipantsCount;
		}
	}

	private UILabel lblStake_text
	{
		get
		{
			return _lblStake_text;
		}
	}

	private UILabel lblStake_value
	{
		get
		{
			return _lblStake_value;
		}
	}

	private UILabel lblBuyIn_value
	{
		get
		{
			return _lblBuyIn_value;
		}
	}

	private int iOption
	{
		get
		{
			return _iOption;
		}
		set
		{
			_iOption = value;
		}
	}

	private UISprite spr_MiniGameDice
	{
		get
		{
			return _spr_MiniGameDice;
		}
	}

	/// <summary>
	/// Wires both the play button and the lock overlay to OnClickItem, so a click on a locked card
	/// still reaches it and opens the store.
	/// </summary>
	private void Start()
	{
		if (null != _btn_PlayNow_default)
		{
			EventDelegate.Add(_btn_PlayNow_default.onClick, OnClickItem);
		}
		InitGroupLock();
	}

	/// <summary>
	/// Stops iTween animations on the card's first child, the same child CreateCardEffect parents
	/// the edge effect to.
	/// </summary>
	private void OnDisable()
	{
		iTween.Stop(base.transform.GetChild(0).gameObject);
	}

	public void SetItem(TableOption tableOption, int countOnlyNormal = 0)
	{
		// A null option only logs, and the card keeps whatever it showed before.
		if (tableOption == null)
		{
			UnityEngine.Debug.Log("Option Null");
			return;
		}
		long n64SeedMoney = tableOption.n64SeedMoney;
		// The big blind is twice the seed and the default buy-in is 40 big blinds, e.g. seed 1000
		// gives BB 2000 and buy-in 80000.
		long lBB = tableOption.n64SeedMoney * 2;
		long __lBuyin = tableOption.n64SeedMoney * 2 * 40;
		// Ante arenas take the buy-in from the table money; otherwise heads-up (two-seat) tables
		// use 10 big blinds, e.g. BB 2000 gives 20000.
		if (MonthlyArena.DEF.IsArena_Ante(tableOption.bSINo))
		{
			__lBuyin = tableOption.n64TableMoney;
		}
		else if (tableOption.bMaxSeat == 2)
		{
			__lBuyin = lBB * 10;
		}
		int wTableOptionNo = tableOption.wTableOptionNo;
		// Only seeds of exactly 2500 or 25000 mark the card as hot.
		bool isHot = n64SeedMoney == 2500 || n64SeedMoney == 25000;
		Set_StakeTXT(tableOption.bSINo);
		SetParticipantsCount(tableOption.userCount);
		SetOptionNo(wTableOptionNo);
		SetStake(n64SeedMoney, lBB, tableOption.bSINo);
		SetBuyIn(__lBuyin, tableOption.bSINo, tableOption.bMaxSeat);
		SetBg(tableOption.isRecommand, tableOption.bSINo, tableOption.bMaxSeat, tableOption.iEnumerate, isHot);
		// Heads-up cards show every star with the heads-up sprite; other cards scale their star
		// count by rank.
		if (tableOption.bMaxSeat == 2)
		{
			OnAllAtar_FreeRoom();
		}
		else
		{
			SetStar(tableOption.bSINo, tableOption.iEnumerate, countOnlyNormal);
		}
		// The card object is renamed to its option number.
		base.gameObject.name = wTableOptionNo.ToString();
		Set_MiniGameDice(tableOption.bSINo, lBB);
		Set_Arena(tableOption.bSINo, tableOption.wTableOptionNo);
		// Runs last and compares the entry fee, not the buy-in, against the player's money.
		SetJoinAble(tableOption.bSINo, tableOption.n64EnterFee, tableOption.bMaxSeat);
	}

	protected void CardRank(byte bSINo, int iRank, byte bMaxSeat = 5)
	{
		// Arena and heads-up cards hide the rank badge entirely.
		if (MonthlyArena.DEF.IsArena(bSINo) || bMaxSeat == 2)
		{
			_sprCardRank.gameObject.SetActive(false);
			return;
		}
		_sprCardRank.gameObject.SetActive(true);
		// Ranks above 7 share the last badge, e.g. rank 9 with bSINo 1 becomes sprite
		// Lobby_btn_main001_7.
		if (iRank > 7)
		{
			iRank = 7;
		}
		// bSINo 3 uses the main002 badge set; every other value uses main001.
		if (bSINo == 3)
		{
			_sprCardRank.spriteName = $"Lobby_btn_main002_{iRank}";
		}
		else
		{
			_sprCardRank.spriteName = $"Lobby_btn_main001_{iRank}";
		}
	}

	public void Set_StakeTXT(byte __bSINo)
	{
		// The text is rebuilt from the base string on each call, so the ante suffix is never
		// appended twice.
		lblStake_text.text = StringPack.GetString("STRING_STAKES_U");
		if (MonthlyArena.DEF.IsArena_Ante(__bSINo))
		{
			lblStake_text.text += string.Format("({0})", StringPack.GetString("STRING_ANTE_U"));
		}
	}

	public void SetParticipantsCount(int __iCount)
	{
		// Pads to at least three digits: 5 shows as 005, while 1234 stays 1234.
		lblParticipantsCount.text = $"{__iCount:d3}";
	}

	public void SetStake(long __lSB, long __lBB, byte bSINo)
	{
		_lblStake_value.text = string.Format("{0} / {1}", GameManager.Instance.ToStringMoney(__lSB, Define.eMoneyType.MONEY_DEFAULT), GameManager.Instance.ToStringMoney(__lBB, Define.eMoneyType.MONEY_DEFAULT));
		// Without an ante label only the stake text is set.
		if (!_lblAnte_value)
		{
			return;
		}
		if (!MonthlyArena.DEF.IsArena_Ante(bSINo))
		{
			_lblAnte_value.gameObject.SetActive(false);
			return;
		}
		_lblAnte_value.gameObject.SetActive(true);
		// The ante is derived from the big blind by MonthlyArena.DEF.Get_AnteByBB and shown in
		// parentheses.
		_lblAnte_value.text = string.Format("({0})", GameManager.Instance.ToStringMoney(MonthlyArena.DEF.Get_AnteByBB(__lBB), Define.eMoneyType.MONEY_DEFAULT));
	}

	public void SetBuyIn(long __lBuyin, byte bSINo, byte __bMaxSeat)
	{
		// Heads-up is checked first, so a two-seat table gets the heads-up color, format string
		// and 34-pixel background even in an ante arena.
		if (__bMaxSeat == 2)
		{
			_lblBuyIn_value.color = _colorLabelHeadsup;
			_lblBuyIn_value.effectColor = _colorLabelHeadsup;
			if ((bool)_sprBuyInBG)
			{
				_sprBuyInBG.SetDimensions(200, 34);
			}
			_lblBuyIn_value.text = string.Format(StringPack.GetString("STRING_HEADSUP_TITLE"), GameManager.Instance.ToStringMoney(__lBuyin, Define.eMoneyType.MONEY_DEFAULT));
			return;
		}
		if (MonthlyArena.DEF.IsArena_Ante(bSINo))
		{
			_lblBuyIn_value.color = _colorLabelEventBuyIn;
			_lblBuyIn_value.effectColor = _colorLabelEventBuyIn;
			if ((bool)_sprBuyInBG)
			{
				// The ante layout uses a taller 59-pixel background than the 34 used in the other
				// cases.
				_sprBuyInBG.SetDimensions(200, 59);
			}
		}
		else
		{
			_lblBuyIn_value.color = _colorLabelBuyIn;
			_lblBuyIn_value.effectColor = _colorLabelBuyIn;
			if ((bool)_sprBuyInBG)
			{
				_sprBuyInBG.SetDimensions(200, 34);
			}
		}
		_lblBuyIn_value.text = string.Format(StringPack.GetString("STRING_LOBBY_TABLE_BUYIN"), GameManager.Instance.ToStringMoney(__lBuyin, Define.eMoneyType.MONEY_DEFAULT));
	}

	public virtual void SetBg(bool isRecommand, byte bSINo, byte bMaxSeat, int iEnumerate, bool isHot)
	{
		// Rank 0 marks the top table, which alone gets the big edge effect outside arenas.
		bool isBig = iEnumerate == 0;
		CardRank(bSINo, iEnumerate, bMaxSeat);
		UIAtlas atlas = null;
		string spriteName = "";
		// Arena cards use the arena atlas and pick a sprite and edge effect by arena kind; if none
		// of turbo, ante or all-in matches, the sprite name stays empty.
		if (MonthlyArena.DEF.IsArena(bSINo))
		{
			atlas = _atlas_Arena;
			if (MonthlyArena.DEF.IsArena_Turbo(bSINo))
			{
				spriteName = "Lobby_btn_turbo";
				CreateCardEffect(EffectManager.LOBBY_CHANNEL_EDGE.TYPE_TURBO);
			}
			else if (MonthlyArena.DEF.IsArena_Ante(bSINo))
			{
				spriteName = "Lobby_btn_ante";
				CreateCardEffect(EffectManager.LOBBY_CHANNEL_EDGE.TYPE_ANTE);
			}
			else if (MonthlyArena.DEF.ISArena_AllInFold(bSINo))
			{
				spriteName = "Lobby_btn_allin";
				CreateCardEffect(EffectManager.LOBBY_CHANNEL_EDGE.TYPE_ALLIN);
			}
			// Arena cards show the arena play button and event tag and hide the default play
			// button, the lock and the hot and best effects; SetJoinAble may show the lock again
			// afterwards.
			_btn_Arena_Play.gameObject.SetActive(true);
			OnOffBtnPlayNowDefault(false);
			OnOffGroupLock(false);
			_obj_Arena_EventTag.SetActive(true);
			_obj_EffBest.SetActive(false);
			_obj_EffHot.SetActive(false);
		}
		else
		{
			atlas = _atlas_Default;
			// Outside arenas, bSINo 3 and 1 each have a heads-up and a normal background; any
			// other value leaves the sprite name empty.
			if (bSINo == 3)
			{
				if (bMaxSeat == 2)
				{
					spriteName = "Lobby_btn_omaha";
				}
				else
				{
					spriteName = "Lobby_btn_main002";
				}
			}
			else if (bSINo == 1)
			{
				if (bMaxSeat == 2)
				{
					spriteName = "Lobby_btn_holdem";
				}
				else
				{
					spriteName = "Lobby_btn_main001";
				}
			}
			if (isBig)
			{
				CreateCardEffect(EffectManager.LOBBY_CHANNEL_EDGE.TYPE_BIG);
			}
			if ((bool)_btn_Arena_Play)
			{
				_btn_Arena_Play.gameObject.SetActive(false);
			}
			if ((bool)_obj_Arena_EventTag)
			{
				_obj_Arena_EventTag.SetActive(false);
			}
			_obj_EffBest.SetActive(false);
			_obj_EffHot.SetActive(false);
			// After both effects are cleared, only the recommended and hot flags decide which of
			// them shows.
			_obj_EffBest.SetActive(isRecommand);
			_obj_EffHot.SetActive(isHot);
		}
		_sprBg.atlas = atlas;
		_sprBg.spriteName = spriteName;
	}

	/// <summary>
	/// Picks the label to update, checking heads-up first, then arena, then normal, along with the
	/// colors used when the player can afford the table.
	/// </summary>
	protected virtual void SetJoinAble(byte bSINo, long n64TableMoney, byte bMaxSeat)
	{
		UILabel uILabel = null;
		Color32 color = Color.white;
		Color32 effectColor = Color.white;
		if (bMaxSeat == 2)
		{
			uILabel = _lbl_PlayNow;
			color = _colorLabelFree;
			effectColor = _colorLabelFree;
		}
		else if (MonthlyArena.DEF.IsArena(bSINo))
		{
			uILabel = _lbl_Arena_Play;
			color = _colorLabelAnte;
			effectColor = Color.black;
		}
		else
		{
			uILabel = _lbl_PlayNow;
			color = _colorLabelNormal;
			effectColor = _colorLabelNormal;
		}
		// Affordable means account plus play money covers the fee; e.g. 3000 + 500 against a fee
		// of 4000 is not, so the label asks for chips and the lock shows.
		if (GlobalData.GetDBLoginInfo().n64TotalAccount + GlobalData.GetDBLoginInfo().n64TotalPlayMoney >= n64TableMoney)
		{
			isEnughMoney = true;
			uILabel.text = StringPack.GetString("STRING_LOBBY_ROOMLIST_BUTTON_PLAYNOW");
			uILabel.color = color;
			uILabel.effectColor = effectColor;
			// Arena cards keep the default play button hidden even when affordable, since they use
			// the arena button.
			if (!MonthlyArena.DEF.IsArena(bSINo))
			{
				OnOffBtnPlayNowDefault(true);
			}
			OnOffGroupLock(false);
		}
		else
		{
			isEnughMoney = false;
			uILabel.text = StringPack.GetString("STRING_LOBBY_GETCHIP_TOPLAY");
			uILabel.color = Color.white;
			uILabel.effectColor = Color.black;
			OnOffBtnPlayNowDefault(false);
			OnOffGroupLock(true);
		}
	}

	protected void SetOptionNo(int __iOption)
	{
		iOption = __iOption;
	}

	public int GetOptionNo()
	{
		return iOption;
	}

	public void Set_MiniGameDice(byte bSINo, long __lBB)
	{
		// The dice icon is hidden on arena cards and whenever the mini-game cannot hand out event
		// tickets.
		if (MonthlyArena.DEF.IsArena(bSINo) || !ClassSingleton<ObserverMiniGame>.Instance.IsPossible_Get_EventTicket())
		{
			spr_MiniGameDice.gameObject.SetActive(false);
			return;
		}
		int num = ClassSingleton<ObserverMiniGame>.Instance.basicInfo.Get_TicketType(bSINo, __lBB);
		// Ticket types outside 1 to 3 return early, leaving the icon's visibility and sprite as
		// they were.
		if (num < 1 || num > 3)
		{
			return;
		}
		spr_MiniGameDice.gameObject.SetActive(true);
		string spriteName = "";
		if (num == 1)
		{
			spriteName = "EventGame1_iconSpin_A";
		}
		else if (num == 2)
		{
			spriteName = "EventGame1_iconSpin_B";
		}
		else if (num == 3)
		{
			spriteName = "EventGame1_iconSpin_C";
		}
		spr_MiniGameDice.spriteName = spriteName;
	}

	public void Set_Arena(byte __bSINo, ushort __optionNo)
	{
		// Without a timer object nothing happens; the countdown coroutine starts only when the
		// arena info packet yields a non-null result.
		bool flag = MonthlyArena.DEF.IsArena(__bSINo);
		if ((bool)_obj_Arena_Timer)
		{
			_obj_Arena_Timer.SetActive(flag);
			if (flag)
			{
				MonthlyArena.Data.PacketData packetData = DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>();
				LMSC_MonthlyArenaInfoRes lMSC_MonthlyArenaInfoRes = packetData.PopPacket_ArenaInfoData();
                if (lMSC_MonthlyArenaInfoRes != null)
                {
					StartCoroutine(IEUpdate_Arena_Time());
					return;
				}
			}
			else
			{
				StopCoroutine(IEUpdate_Arena_Time());
			}
		}
	}

	private IEnumerator IEUpdate_Arena_Time()
	{
		int iRemainHours = 0;
		int iRemainMinutes = 0;
		string keystr_Remain = "";
		// One cached one-second wait is reused, so the label refreshes about once a second.
		WaitForSeconds wfs = YieldCache.WaitForSeconds(1f);
		while (true)
		{
			// Before the arena starts, the label counts down to the start; once it has started, it
			// counts down to the end.
			TimeSpan timeSpan = ClassSingleton<MonthlyArena.Process>.Instance.GetCurrentRemainStartTime();
			if (0.0 >= timeSpan.TotalSeconds)
			{
				TimeSpan timeSpan2 = ClassSingleton<MonthlyArena.Process>.Instance.GetCurrentRemainEndTime();
				if (timeSpan2.TotalSeconds >= 0.0)
				{
					// Whole days are counted into the hours, so 1 day 2 h 5 min shows as 26 and 5.
					iRemainHours = (int)timeSpan2.TotalHours;
					iRemainMinutes = timeSpan2.Minutes;
					keystr_Remain = "STRING_DEFORMED_HOLDEM_LOBBY_STR4";
				}
			}
			else
			{
				// Minutes is the 0 to 59 component, so 90 minutes left shows as 1 and 30.
				iRemainHours = (int)timeSpan.TotalHours;
				iRemainMinutes = timeSpan.Minutes;
				keystr_Remain = "STRING_DEFORMED_HOLDEM_LOBBY_STR3";
			}
			// An empty key means neither countdown ever applied, so the label is cleared; after
			// the end time the locals keep their last values and the same text is shown again.
			if (keystr_Remain.CompareTo("") == 0)
			{
				_lbl_Arena_Timer.text = "";
			}
			else
			{
				_lbl_Arena_Timer.text = string.Format(StringPack.GetString(keystr_Remain), iRemainHours, iRemainMinutes);
			}
			yield return wfs;
		}
	}

	public void OnClickItem()
	{
		// Cards the player cannot afford send the click to the store instead of joining.
		if (!isEnughMoney)
		{
			PopupManager.Instance.ShowStore();
			return;
		}
		// Arena tables can be joined only between the arena start and end times; outside that
		// window a toast is shown instead.
		if (MonthlyArena.DEF.IsArena(DataHelper.Instance().FindOrCreateNew<TableOptions>().Find((uint)iOption).bSINo))
		{
			if (0.0 < ClassSingleton<MonthlyArena.Process>.Instance.GetCurrentRemainStartTime().TotalSeconds || 0.0 >= ClassSingleton<MonthlyArena.Process>.Instance.GetCurrentRemainEndTime().TotalSeconds)
			{
				Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_DEFORMED_HOLDEM_LOBBY_STR6"));
				return;
			}
			TrackingManager.Instance.InAppEvent("monthly_playnow");
		}
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		// The join goes through LobbyManager with the stored option number.
		LobbyManager.Instance.OnJoinRecommendTable(iOption);
		LobbyManager.eLobby_Tab_Type lobbyTabKind = LobbyManager.Instance.LobbyTabKind;
		if (lobbyTabKind == LobbyManager.eLobby_Tab_Type.Tab_Event)
		{
			TrackingManager.Instance.InAppEvent("featured_hot_join");
		}
	}

	private void InitGroupLock()
	{
		if ((bool)Group_Lock)
		{
			// Adds a new UIEventTrigger on each call, which is why it is called only from Start.
			UIEventTrigger uIEventTrigger = Group_Lock.AddComponent<UIEventTrigger>();
			EventDelegate.Add(uIEventTrigger.onClick, OnClickItem);
		}
	}

	public void OnOffGroupLock(bool b)
	{
		if ((bool)Group_Lock)
		{
			Group_Lock.SetActive(b);
		}
	}

	protected void CreateCardEffect(EffectManager.LOBBY_CHANNEL_EDGE type)
	{
		// Only the first call fetches an effect; later calls rename and reposition that same
		// object for the new type.
		if (_CardEffect == null)
		{
			_CardEffect = EffectManager.Instance.GetLobbyChannelEnge(type);
		}
		_CardEffect.name = $"{"CardEffect"}{type.ToString()}";
		_CardEffect.transform.parent = base.transform.GetChild(0);
		_CardEffect.transform.localScale = Vector3.one;
		Vector3 zero = Vector3.zero;
		// Per-type offsets: ante shifts x by -0.25 and turbo by (-2, -3); all-in and big stay at
		// the origin.
		switch (type)
		{
		case EffectManager.LOBBY_CHANNEL_EDGE.TYPE_ANTE:
			zero.x = -0.25f;
			break;
		case EffectManager.LOBBY_CHANNEL_EDGE.TYPE_TURBO:
			zero.x = -2f;
			zero.y = -3f;
			break;
		case EffectManager.LOBBY_CHANNEL_EDGE.TYPE_ALLIN:
			break;
		}
		_CardEffect.transform.localPosition = zero;
		_CardEffect.transform.localScale = Vector3.one;
	}

	public void SetStar(byte bSINo, int iEnumerate, int countOnlyNormal)
	{
		// All stars are cleared first, so a reused card never keeps stars from a previous option.
		OffAllStar();
		if (MonthlyArena.DEF.IsArena(bSINo))
		{
			_sprStarBG.gameObject.SetActive(false);
			return;
		}
		// num counts how far this table sits from the bottom of the list; e.g. 10 normal tables, 5
		// stars and rank 4 give num 6, ratio 0.5, and round(3) = 3 stars.
		int num = countOnlyNormal - iEnumerate;
		// A num of 1 or less shows a single star; this also covers the default countOnlyNormal of
		// 0 whenever the rank is 0 or higher.
		if (num <= 1)
		{
			OnOffStar(0, b: true);
			return;
		}
		// num reaches countOnlyNormal only when the rank is 0 or below, and only that case lights
		// every star.
		if (num >= countOnlyNormal)
		{
			OnAllStar();
			return;
		}
		float num2 = (float)_sprArrStar.Length / (float)countOnlyNormal;
		int num3 = Mathf.RoundToInt((float)num * num2);
		// Scaled counts are held between 2 and one less than the star count, so only the top case
		// fills the whole row.
		num3 = Mathf.Clamp(num3, 2, _sprArrStar.Length - 1);
		for (int i = 0; i < num3; i++)
		{
			OnOffStar(i, b: true);
		}
	}

	protected void OffAllStar()
	{
		for (int i = 0; i < _sprArrStar.Length; i++)
		{
			OnOffStar(i, b: false);
		}
	}

	protected void OnAllAtar_FreeRoom()
	{
		for (int i = 0; i < _sprArrStar.Length; i++)
		{
			// Heads-up stars all use the star3 sprite and start transparent for DirOnStar to fade
			// in.
			_sprArrStar[i].GetComponent<UISprite>().alpha = 0f;
			_sprArrStar[i].GetComponent<UISprite>().spriteName = "Lobby_blind_star3";
			_sprArrStar[i].SetActive(value: true);
		}
	}

	protected void OnAllStar()
	{
		for (int i = 0; i < _sprArrStar.Length; i++)
		{
			OnOffStar(i, b: true);
		}
	}

	protected void OnOffStar(int index, bool b)
	{
		// An out-of-range index only logs an error.
		if (index >= _sprArrStar.Length)
		{
			UnityEngine.Debug.LogError("OnOffStar index Over" + index);
		}
		else
		{
			if (b)
			{
				// Turning a star on resets it to transparent so DirOnStar can fade it in; turning
				// it off leaves alpha untouched.
				_sprArrStar[index].GetComponent<UISprite>().alpha = 0f;
			}
			_sprArrStar[index].SetActive(b);
		}
	}

	public void DirOnStar()
	{
		for (int i = 0; i < _sprArrStar.Length; i++)
		{
			if (_sprArrStar[i].activeSelf)
			{
				// Each active star fades to full alpha over 0.3 s, staggered 0.1 s by index, e.g.
				// the fourth star starts at 0.3 s.
				TweenAlpha.Begin(_sprArrStar[i], 0.3f, 1f, (float)i * 0.1f);
			}
		}
	}

	/// <summary>
	/// Re-enables the play button colliders after the appear animation, then fades the stars in.
	/// </summary>
	private void CallBack_OnGroupItemAnimationAppearEnd()
	{
		if (null != _btn_PlayNow_default)
		{
			_btn_PlayNow_default.GetComponent<BoxCollider>().enabled = true;
		}
		if (_btn_Arena_Play != null)
		{
			_btn_Arena_Play.GetComponent<BoxCollider>().enabled = true;
		}
		DirOnStar();
	}

	public void OnOffBtnPlayNowDefault(bool b)
	{
		if (null != _btn_PlayNow_default)
		{
			_btn_PlayNow_default.gameObject.SetActive(b);
		}
	}

	/// <summary>
	/// Starts true, so a click before SetJoinAble has run takes the join path.
	/// </summary>
	protected bool isEnughMoney = true;
}
