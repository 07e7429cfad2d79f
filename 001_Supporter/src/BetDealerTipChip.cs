/*
 * Drives one seat's bet marker on a poker table: an action label (blind, check, call, raise,
 * all-in, fold, ante) with a matching background and colours, the amount, and a stack of chip
 * sprites. Amounts from SetBet or SetDealerTip are added to a running total. MakeChipUnit splits
 * that total into decimal 1- and 5-unit chip counts, and AniStackChip drops up to five of those
 * chips in as sprites. SetRate starts a showdown state that shows a percentage after a delay;
 * while that flag is set, the clear methods delay or skip hiding the labels until DelayClearRate
 * resets it. SetDefaultPos should run before any bet, because SetBetMoney snaps the marker back to
 * the stored position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BetDealerTipChip : MonoBehaviour
{
	/// <summary>
	/// Passed to the audio manager with each chip sound.
	/// </summary>
	protected int _iServerId;

	[SerializeField]
	private readonly int MAX_CHIP_CNT = 12;

	public UILabel _lblMoney;
	public UISprite _sprBackground;
	public UILabel _lblBet;
	public UILabel _lblTie;
	public Transform _trChips;
	public GameObject[] _goChips;

	/// <summary>
	/// Running total for the current round. SetMoney and SetDealerTipMoney add to it, and the clear
	/// methods reset it to 0.
	/// </summary>
	private long _lMoney;
	private int _iGameKind;

	/// <summary>
	/// Chip counts from MakeChipUnit, two entries per decimal digit starting from the lowest. Even
	/// index 2k counts 1×10^k chips (0 to 4), and odd index 2k+1 counts 5×10^k chips (0 or 1). The
	/// index also serves as the chip sprite number.
	/// </summary>
	private List<int> _listChip = new List<int>();
	/// <summary>
	/// Sprite names of the chips currently shown, largest first, filled by AniStackChip.
	/// </summary>
	private List<string> _listChipName = new List<string>();

	private Color COLOR_BLIND = new Color(0f, 61f / 255f, 78f / 255f);
	private Color COLOR_BLIND_SHADOW = new Color(110f / 255f, 228f / 255f, 1f);

	private Color COLOR_CALL = new Color(7f / 255f, 67f / 255f, 46f / 255f);
	private Color COLOR_CALL_SHADOW = new Color(135f / 255f, 237f / 255f, 201f / 255f);

	private Color COLOR_RAISE = new Color(67f / 255f, 32f / 255f, 7f / 255f);
	private Color COLOR_RAISE_SHADOW = new Color(1f, 213f / 255f, 127f / 255f);

	private Color COLOR_ALLIN = new Color(84f / 255f, 13f / 255f, 13f / 255f);
	private Color COLOR_ALLIN_SHADOW = new Color(1f, 157f / 255f, 127f / 255f);

	private Color COLOR_FOLD = new Color(32f / 255f, 32f / 255f, 32f / 255f);
	private Color COLOR_FOLD_SHADOW = new Color(163f / 255f, 163f / 255f, 163f / 255f);

	private Color COLOR_CHECK = new Color(6f / 255f, 68f / 255f, 11f / 255f);
	private Color COLOR_CHECK_SHADOW = new Color(135f / 255f, 237f / 255f, 201f / 255f);

	private Color COLOR_RATE = new Color(1, 1, 1);
	private Color COLOR_RATE_SHADOW = new Color(1, 1, 1);

	public byte _bServerSeatNum;

	private Transform myTrans;
	private uint _dwBetType;
	/// <summary>
	/// Set by SetRate and cleared only by DelayClearRate. While it is true, clearing is delayed or
	/// skipped so the rate display stays up.
	/// </summary>
	private bool _isShowDown;
	private string _strTieString;

	#region Get
	public int ServerID { get { return _iServerId; } }
	public byte bServerSeatNum { set { _bServerSeatNum = value; } }

	public long lMoney { get { return _lMoney; } }
	public List<string> listChipName { get { return _listChipName; } }
	#endregion

	void Awake()
	{
		// SetInitPos and SetServerSeat use this cached transform, so they must not run before
		// Awake.
		myTrans = transform;
	}

	void Start()
	{
		_lblBet.text = string.Empty;
		_lblTie.text = string.Empty;
		// IESetRate uses this text as a format string, with the tie value as its argument.
		_strTieString = StringPack.GetString("STRING_GAME_TIE");
	}

	public void SetServerID(int iServerId)
	{
		_iServerId = iServerId;
	}

	Vector3 _posDefault;
	public void SetInitPos()
	{
		myTrans.localPosition = _posDefault;
	}

	public void SetDefaultPos(Vector3 pos)
	{
		_posDefault = pos;
		// The side the chips sit on depends on the sign of this position's x, so the chips are
		// placed again whenever the default changes.
		ResetChipsPosition();
	}

	public void SetServerSeat(Vector3 pos)
	{
		// Glides from wherever the marker is now to the seat over one second.
		Move(myTrans.localPosition, pos, 1);
	}

	public void Move(Vector3 pStart, Vector3 pEnd, float fTime)
	{
		// Snaps to the start first and stops any running iTween on this object, so a new move does
		// not compete with an earlier one.
		transform.localPosition = pStart;
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", pEnd,
			"time"    , fTime,
			"isLocal" , true,
			"easeType", iTween.EaseType.easeOutSine,
			"Space"   , Space.Self
		));

		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CHIP_MOVE_POT, ServerID);
	}

	public void MoveWinnerUser(long __lMoney, Vector3 posPot, Vector3 posUser)
	{
		// Collapses the marker to one centred chip showing the highest denomination not above the
		// amount. The chip then fades out over 0.5 s while it travels from the pot to the player
		// in the same time.
		SetCenterChipsPosition();

		_sprBackground.gameObject.SetActive(false);
		_lblMoney.gameObject.SetActive(false);
		_lblBet.gameObject.SetActive(false);
		_lblTie.gameObject.SetActive(false);

		_goChips[0].SetActive(true);
		_goChips[0].GetComponent<UISprite>().spriteName = GetChipHighFileName(__lMoney);

		FadeOut(0.5f);

		Move(posPot, posUser, 0.5f);
	}

	public void MoveFadeIn(Vector3 pStart, Vector3 pEnd, float fTime)
	{
	}

	public void SetBetMoney(long lMoney, int gameKind)
	{
		_sprBackground.gameObject.SetActive(true);
		// Returns to the stored default position, undoing any earlier move to the pot.
		transform.localPosition = _posDefault;
		SetMoney(lMoney, gameKind);
	}

	public void SetBet(int gameKind, uint dwBetType, long lMoney)
	{
		Debug.Log("BetChip::SetBet lMoney:" + lMoney + " dwBetType:" + dwBetType + " gameKind:" + gameKind);
		// Stops a pending rate display from SetRate, so its delayed write cannot overwrite the new
		// bet label. The string form matches how the coroutine was started.
		StopCoroutine("IESetRate");
		Bet(dwBetType);
		SetBetMoney(lMoney, gameKind);
	}

	public void SetDealerTip(int gameKind, long lMoney, Vector3 chipLocalPostion)
	{
		SetDealerTipMoney(lMoney, gameKind, chipLocalPostion);
	}

	public void SetRate(float __fRate, bool __isMaxRateUser, float __fLateTime, float __fTie)
	{
		// Set at once rather than when the delayed display appears, so a Clear during the wait
		// already takes the delayed path.
		_isShowDown = true;

		RateInfo2 rateInfo = new RateInfo2();
		rateInfo.fRate = __fRate;
		rateInfo.isMaxRate = __isMaxRateUser;
		rateInfo.fLateTime = __fLateTime;
		rateInfo.fTie = __fTie;
		StartCoroutine("IESetRate", rateInfo);
	}

	IEnumerator IESetRate(RateInfo2 info)
	{
		yield return new WaitForSeconds(info.fLateTime);
		_lblBet.gameObject.SetActive(true);
		_lblMoney.gameObject.SetActive(false);
		_sprBackground.gameObject.SetActive(true);
		
		_lblBet.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		_lblBet.fontSize = 24;
		// Shows two decimals; for example, a rate of 12.5 shows as "12.50%".
		_lblBet.text = string.Format("{0:F2}%", info.fRate);
		_lblBet.color = COLOR_RATE;
		_lblBet.effectColor = COLOR_RATE_SHADOW;

		// A tie share of 0.01 or less counts as none and hides the tie label.
		if( info.fTie > 0.01f )
		{
			_lblTie.gameObject.SetActive(true);
			_lblTie.text = string.Format(_strTieString, info.fTie);
		}
		else
		{
			_lblTie.gameObject.SetActive(false);
		}

		if( info.isMaxRate )
		{
			_sprBackground.spriteName = "Ingame_user_bar_percent_001";
		}
		else
		{
			_sprBackground.spriteName = "Ingame_user_bar_percent_002";
		}
	}

	/// <summary>
	/// Started by Clear during showdown. Keeps the rate visible for 1.5 s, then hides it and ends
	/// the showdown state.
	/// </summary>
	IEnumerator DelayClearRate()
	{
		yield return YieldCache.WaitForSeconds(1.5f);

		_isShowDown = false;
		_sprBackground.gameObject.SetActive(false);
		_lblBet.gameObject.SetActive(false);
		_lblTie.gameObject.SetActive(false);
	}

	public void Clear()
	{
		if (_isShowDown)
		{
			StartCoroutine("DelayClearRate");
		}
		else
		{
			_sprBackground.gameObject.SetActive(false);
			_lblBet.gameObject.SetActive(false);
			_lblTie.gameObject.SetActive(false);
		}

		// The amount and bet type reset at once, even when hiding the labels is delayed.
		_lMoney = 0;
		_dwBetType = 0;
		_lblMoney.gameObject.SetActive(false);

		ClearAniChips();
	}

	/// <summary>
	/// 딜러 팁을 지워준다
	/// </summary>
	public void EvtBetChip_Clear()
	{
		_lMoney = 0;
		
		// During showdown only the amount is reset; the bet type, labels and chips stay.
		if(_isShowDown == true)
			return ;
		
		_dwBetType = 0;
		_sprBackground.gameObject.SetActive(false);
		_lblMoney.gameObject.SetActive(false);
		_lblBet.gameObject.SetActive(false);
		_lblTie.gameObject.SetActive(false);
		ClearAniChips();
	}

	public void NextTableState()
	{
		_lMoney = 0;
		_listChipName.Clear();
		ClearAniChips();

		// Chips and the amount are cleared even in showdown; only the label handling is skipped.
		if(_isShowDown == true)
			return ;

		// All-in and fold keep their action label between betting rounds. With the amount now 0,
		// UpdateLablePos hides the money label and recentres the action label. These are exact
		// matches, unlike the bit tests in Bet.
		if (_dwBetType == (uint)Define.gsp_bettype.PLAYER_ALLINCALL ||
			_dwBetType == (uint)Define.gsp_bettype.PLAYER_FOLD ||
			_dwBetType == (uint)Define.gsp_bettype.PLAYER_ALLIN)
		{
			UpdateLablePos();
		}
		else
		{
			_sprBackground.gameObject.SetActive(false);
			_lblMoney.gameObject.SetActive(false);
			_lblBet.gameObject.SetActive(false);
			_lblTie.gameObject.SetActive(false);
		}
	}

    public void DealerTipClear()
    {
        _lMoney = 0;
        _listChipName.Clear();
        ClearAniChips();

        //텍스트를 리셋한다.
        _lblBet.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        // Uses the same centred position and size that UpdateLablePos uses when there is no
        // amount.
        _lblBet.fontSize = 20;

        _lblMoney.gameObject.SetActive(false);
        _sprBackground.gameObject.SetActive(false);
        _lblMoney.gameObject.SetActive(false);
        _lblBet.gameObject.SetActive(false);
        _lblTie.gameObject.SetActive(false);
    }

    private void ClearAniChips()
	{
		for (int i = 0; i < _goChips.Length; ++i)
		{
			_goChips[i].SetActive(false);
		}
	}

	public void BetChipAni(Vector3 pStart, Vector3 pEnd, float fArea)
	{
	}

	public bool IsAnimation()
	{
		return true;
	}

	void SetMoney(long __lMoney, int __gameKind)
	{
		// Adds rather than replaces. Bets of 100 and then 50 leave 150, and the chips are rebuilt
		// from that total.
		_lMoney += __lMoney;
		_iGameKind = __gameKind;

		// Zero or negative amounts leave the chips as they are but still refresh the labels.
		if (__lMoney > 0)
		{
			ClearAniChips();
			ResetChipsPosition();
			MakeChipUnit(_lMoney);
			StartCoroutine("AniStackChip");
		}

		UpdateLablePos();
	}

    void SetDealerTipMoney(long __lMoney, int __gameKind, Vector3 chipLocalPostion)
    {
		_lMoney += __lMoney;
		_iGameKind = __gameKind;

		if (__lMoney > 0)
		{
			ClearAniChips();
			// Unlike SetMoney, this places the chips at the caller's position, plays a call sound
			// and does not update the labels.
			_trChips.localPosition = chipLocalPostion;
			MakeChipUnit(_lMoney);

			Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CHIP_CALL, ServerID);
			StartCoroutine("AniStackChip");
		}
    }

	/// <summary>
	/// Tournament and QUAREVAN games format money with the tournament setting. With a positive amount
	/// the action label shifts up and shrinks to make room for the amount.
	/// </summary>
	void UpdateLablePos()
	{
		Define.eMoneyType eMType = Define.eMoneyType.MONEY_DEFAULT;
		if (Define.BITGAMETOURNA(_iGameKind) || Define.BITGAMEKIND((uint)DailyQuestDefine.E_GameKind.SitAndGo, (uint)_iGameKind))
			eMType = Define.eMoneyType.MONEY_SETTING_TOURNA;

		if (_lMoney > 0)
		{
			_lblMoney.gameObject.SetActive(true);
			_lblMoney.text = GameManager.Instance.ToStringMoney(lMoney, eMType);

			_lblBet.transform.localPosition = new Vector3(0.0f, 11.64f, 0.0f);
			_lblBet.fontSize = 18;
		}
		else
		{
			_lblBet.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			_lblBet.fontSize = 20;

			_lblMoney.gameObject.SetActive(false);
		}
	}

	void Bet(uint __dwBetType)
	{
		_dwBetType = __dwBetType;
		_lblBet.gameObject.SetActive(true);

		// The branches are tested in this order, and the first whose test passes sets the look. An
		// all-in call looks like an all-in, and an ante looks like a check.
		if (Define.BITCOMPARE((uint)Define.gsp_bettype.PLAYER_SBLIND, __dwBetType))
		{
			_sprBackground.spriteName = "Ingame_user_bar_Blind";
			_lblBet.text = StringPack.GetString("STRING_SBLIND_U");

			_lblBet.color = COLOR_BLIND;
			_lblBet.effectColor = COLOR_BLIND_SHADOW;

			_lblMoney.color = COLOR_BLIND;
			_lblMoney.effectColor = COLOR_BLIND_SHADOW;
		}
		else if (Define.BITCOMPARE((uint)Define.gsp_bettype.PLAYER_BBLIND, __dwBetType))
		{
			_sprBackground.spriteName = "Ingame_user_bar_Blind";
			_lblBet.text = StringPack.GetString("STRING_BBLIND_U");

			_lblBet.color = COLOR_BLIND;
			_lblBet.effectColor = COLOR_BLIND_SHADOW;

			_lblMoney.color = COLOR_BLIND;
			_lblMoney.effectColor = COLOR_BLIND_SHADOW;
		}
		else if (Define.BITCOMPARE((uint)Define.gsp_bettype.PLAYER_PBLIND, __dwBetType))
		{
			_sprBackground.spriteName = "Ingame_user_bar_Blind";
			_lblBet.text = StringPack.GetString("STRING_PBLIND_U");

			_lblBet.color = COLOR_BLIND;
			_lblBet.effectColor = COLOR_BLIND_SHADOW;

			_lblMoney.color = COLOR_BLIND;
			_lblMoney.effectColor = COLOR_BLIND_SHADOW;
		}
		else if (Define.BITCOMPARE((uint)Define.gsp_bettype.PLAYER_CHECK, __dwBetType))
		{
			_sprBackground.spriteName = "Ingame_user_bar_check";
			_lblBet.text = StringPack.GetString("STRING_CHECK_U");

			_lblBet.color = COLOR_CHECK;
			_lblBet.effectColor = COLOR_CHECK_SHADOW;

			_lblMoney.color = COLOR_CHECK;
			_lblMoney.effectColor = COLOR_CHECK_SHADOW;
		}
		else if (Define.BITCOMPARE((uint)Define.gsp_bettype.PLAYER_BET, __dwBetType))
		{
			_sprBackground.spriteName = "Ingame_user_bar_raise";
			_lblBet.text = StringPack.GetString("STRING_BET_U");

			_lblBet.color = COLOR_RAISE;
			_lblBet.effectColor = COLOR_RAISE_SHADOW;

			_lblMoney.color = COLOR_RAISE;
			_lblMoney.effectColor = COLOR_RAISE_SHADOW;
		}
		else if (Define.BITCOMPARE((uint)Define.gsp_bettype.PLAYER_CALL, __dwBetType))
		{
			_sprBackground.spriteName = "Ingame_user_bar_call";
			_lblBet.text = StringPack.GetString("STRING_CALL_U");

			_lblBet.color = COLOR_CALL;
			_lblBet.effectColor = COLOR_CALL_SHADOW;

			_lblMoney.color = COLOR_CALL;
			_lblMoney.effectColor = COLOR_CALL_SHADOW;
		}
		else if (Define.BITCOMPARE((uint)Define.gsp_bettype.PLAYER_RAISE, __dwBetType))
		{
			_sprBackground.spriteName = "Ingame_user_bar_raise";
			_lblBet.text = StringPack.GetString("STRING_RAISE_U");

			_lblBet.color = COLOR_RAISE;
			_lblBet.effectColor = COLOR_RAISE_SHADOW;

			_lblMoney.color = COLOR_RAISE;
			_lblMoney.effectColor = COLOR_RAISE_SHADOW;
		}
		else if (Define.BITCOMPARE((uint)Define.gsp_bettype.PLAYER_ALLIN, __dwBetType))
		{
			_sprBackground.spriteName = "Ingame_user_bar_allin";
			_lblBet.text = StringPack.GetString("STRING_ALLIN_U");

			_lblBet.color = COLOR_ALLIN;
			_lblBet.effectColor = COLOR_ALLIN_SHADOW;

			_lblMoney.color = COLOR_ALLIN;
			_lblMoney.effectColor = COLOR_ALLIN_SHADOW;
		}
		else if (Define.BITCOMPARE((uint)Define.gsp_bettype.PLAYER_ALLINCALL, __dwBetType))
		{
			_sprBackground.spriteName = "Ingame_user_bar_allin";
			_lblBet.text = StringPack.GetString("STRING_ALLIN_U");

			_lblBet.color = COLOR_ALLIN;
			_lblBet.effectColor = COLOR_ALLIN_SHADOW;

			_lblMoney.color = COLOR_ALLIN;
			_lblMoney.effectColor = COLOR_ALLIN_SHADOW;
		}
		else if (Define.BITCOMPARE((uint)Define.gsp_bettype.PLAYER_FOLD, __dwBetType))
		{
			_sprBackground.spriteName = "Ingame_user_bar_fold";
			_lblBet.text = StringPack.GetString("STRING_FOLD_U");

			_lblBet.color = COLOR_FOLD;
			_lblBet.effectColor = COLOR_FOLD_SHADOW;

			_lblMoney.color = COLOR_FOLD;
			_lblMoney.effectColor = COLOR_FOLD_SHADOW;
		}
		else if (Define.BITCOMPARE((uint)Define.gsp_bettype.PLAYER_ANTEE, __dwBetType))
		{
			_sprBackground.spriteName = "Ingame_user_bar_check";
			_lblBet.text = StringPack.GetString("STRING_ANTE_U");

			_lblBet.color = COLOR_CHECK;
			_lblBet.effectColor = COLOR_CHECK_SHADOW;

			_lblMoney.color = COLOR_CHECK;
			_lblMoney.effectColor = COLOR_CHECK_SHADOW;
		}
		else
		{
			// Unknown types get the call background and money colours with an empty action label.
			// The action label keeps its previous colours.
			_sprBackground.spriteName = "Ingame_user_bar_call";
			_lblMoney.color = COLOR_CALL;
			_lblMoney.effectColor = COLOR_CALL_SHADOW;
			_lblBet.text = "";
		}
	}

	void FadeOut(float fTime)
	{
		// Needs a TweenAlpha on the chip container. Resetting before enabling restarts the fade
		// from fully opaque.
		TweenAlpha tweenAlpha = _trChips.gameObject.GetComponent<TweenAlpha>();
		tweenAlpha.from = 1;
		tweenAlpha.to = 0;
		tweenAlpha.duration = fTime;
		tweenAlpha.ResetToBeginning();
		tweenAlpha.enabled = true;
	}

	IEnumerator AniStackChip()
	{
		WaitForSeconds twfs = YieldCache.WaitForSeconds(0.05f);

		_listChipName.Clear();
		// Restores full opacity in case FadeOut left the container transparent.
		_trChips.gameObject.GetComponent<UIWidget>().alpha = 1.0f;

		List<int> listChip = new List<int>();

		int iIdx = 0;
		// Expands the counts into one entry per chip, each holding its denomination index. With an
		// amount of 1270, [0,0,2,1,2,0,1,0] becomes [2,2,3,4,4,6].
		foreach (int iChip in _listChip)
		{
			for (int i = 0; i < iChip; ++i)
			{
				listChip.Add(iIdx);
			}
			iIdx++;
		}

		// Reversed so the largest chips come first and sit at the bottom of the stack.
		listChip.Reverse();

		iIdx = 0;
		foreach (int iChip in listChip)
		{
			_goChips[iIdx].SetActive(true);
			UISprite chipSprite = _goChips[iIdx].GetComponent<UISprite>();
			string strTemp = GetChipFileName(iChip);
			chipSprite.spriteName = strTemp;
			_listChipName.Add(strTemp);

			TweenPosition tweenPosition = _goChips[iIdx].GetComponent<TweenPosition>();
			tweenPosition.from = new Vector3(0, 80, 0);
			// Each chip drops from y=80 to 4 units above the one before it, one chip every 0.05 s.
			tweenPosition.to = new Vector3(0, (4 * iIdx), 0);
			tweenPosition.ResetToBeginning();
			tweenPosition.enabled = true;

			iIdx++;
			yield return twfs;

			// Only the five largest chips are shown. With [6,4,4,3,2,2], the last 2 is left out.
			if (iIdx >= 5)
				break;
		}
	}

	void MakeChipUnit(long __lMoney)
	{
		_listChip.Clear();

		// Takes off decimal digits starting from the lowest. A digit of 5 or more becomes one
		// 5-chip plus the rest as 1-chips. For 1270, the digits 0,7,2,1 give [0,0, 2,1, 2,0, 1,0].
		// An amount of zero gives an empty list.
		for (; 0 != __lMoney; __lMoney = __lMoney / 10)
		{
			int iChip = (int)(__lMoney % 10);
			if (iChip >= 5)
			{
				iChip = iChip - 5;
				_listChip.Add(iChip);
				_listChip.Add(1);
			}
			else
			{
				_listChip.Add(iChip);
				_listChip.Add(0);
			}
		}
	}

	string GetChipHighFileName(long __lMoney)
	{
		string strResult = "chip_0";

		long lStep = 1;
		// Walks up through the denominations 1, 5, 10, 50, and so on, keeping the last one not
		// above the amount. For 1270 it passes 1, 5, 10, 50, 100, 500 and 1000 (sprite 6), then
		// stops at 5000, returning chip_6. Amounts below 1 keep chip_0.
		for (int i = 0; i < (MAX_CHIP_CNT * 2); i += 2)
		{
			if (__lMoney < lStep)
				break;
			strResult = string.Format("chip_{0}", i % MAX_CHIP_CNT);

			if (__lMoney < (lStep * 5))
				break;

			strResult = string.Format("chip_{0}", (i + 1) % MAX_CHIP_CNT);

			lStep *= 10;
		}
		return strResult;
	}

	string GetChipFileName(int __iIdx)
	{
		// Wraps at the same count as MAX_CHIP_CNT, so index 13 maps to chip_1.
		int iIdx = __iIdx % 12;
		return string.Format("chip_{0}", iIdx);
	}

	private void SetCenterChipsPosition()
	{
		_trChips.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}

	private void ResetChipsPosition()
	{
		// Places the stack 60 units to the left when the default x is positive, and 60 units to
		// the right otherwise, with 15 units of height in both cases.
		if (_posDefault.x > 0)
			_trChips.localPosition = new Vector3(-60f, 15.0f, 0.0f);
		else
			_trChips.localPosition = new Vector3(60f, 15.0f, 0.0f);
	}
}
