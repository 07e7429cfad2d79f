/*
 * Drives one seat's bet display: an action label, a running money total and a small animated stack
 * of chip sprites. SetBet styles the label from the bet-type bits. SetBetMoney then adds the
 * amount, and MakeChipUnit splits the total into chip counts. The AniStackChip coroutine stacks at
 * most five chips and records their sprite names in listChipName. SetRate later swaps the label
 * for a percentage after a delay and raises _isShowDown. While that flag is up, Clear hides the
 * labels 1.5 seconds late, and EvtBetChip_Clear and NextTableState leave them up. MoveWinnerUser
 * reuses the chip group to fly one chip from the pot to the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RateInfo2
{
	public float fRate;
	public bool isMaxRate;
	public float fLateTime;
	public float fTie;

}


public class BetChip : MonoBehaviour {

	#region[private]
	
	/// <summary>
	/// Chip counts filled by MakeChipUnit. Entry 2k counts the chips for decimal digit k's
	/// remainder below five, and entry 2k+1 is 1 when that digit needs a five chip; the entry index
	/// is also the chip sprite index.
	/// </summary>
	private List<int> _listChip				= new List<int>();
	/// <summary>
	/// Sprite names of the chips AniStackChip last showed, in stacking order. It is exposed through
	/// listChipName and emptied by NextTableState, DealerTipClear and every restack.
	/// </summary>
	private List<string> _listChipName		= new List<string>();
	/// <summary>
	/// Number of distinct chip sprites; GetChipHighFileName wraps sprite indices modulo this value.
	/// </summary>
	private readonly int MAX_CHIP_CNT		= 12;
	private Color COLOR_BLIND				= new Color( 0/255.0f, 62/255.0f, 78/255.0f );	//003E4E
	private Color COLOR_BLIND_SHADOW		= new Color( 110/255.0f, 228/255.0f, 255/255.0f );	//6EE4FF
	private Color COLOR_CALL				= new Color( 7/255.0f, 67/255.0f, 46/255.0f );		//07432E
	private Color COLOR_CALL_SHADOW			= new Color( 135/255.0f, 237/255.0f, 201/255.0f );	//87EDC9
	private Color COLOR_RAISE				= new Color( 67/255.0f, 32/255.0f, 7/255.0f );		//432007
	private Color COLOR_RAISE_SHADOW		= new Color( 255/255.0f, 213/255.0f, 127/255.0f );	//FFD57F
	private Color COLOR_ALLIN				= new Color( 84/255.0f, 13/255.0f, 13/255.0f );		//540D0D
	private Color COLOR_ALLIN_SHADOW		= new Color( 255/255.0f, 157/255.0f, 127/255.0f );	//FF9D7F
	private Color COLOR_FOLD				= new Color( 32/255.0f, 32/255.0f, 32/255.0f );		//202020
	private Color COLOR_FOLD_SHADOW			= new Color( 163/255.0f, 163/255.0f, 163/255.0f );	//A3A3A3
	private Color COLOR_CHECK				= new Color( 6/255.0f, 68/255.0f, 11/255.0f );		//06440B
	private Color COLOR_CHECK_SHADOW		= new Color( 135/255.0f, 237/255.0f, 201/255.0f );	//87EDC9
	private Color COLOR_RATE				= new Color( 255/255.0f, 255/255.0f, 255/255.0f	);	//FFFFFF
	private Color COLOR_RATE_SHADOW			= new Color( 255/255.0f, 255/255.0f, 255/255.0f );	//FFFFFF
	private Color COLOR_STRADDLE			= new Color( 78/255.0f, 0/255.0f, 0/255.0f );			//4E0000
	private Color COLOR_STRADDLE_SHADOW		= new Color( 245/255.0f, 178/255.0f, 178/255.0f );	//F5B2B2

	#endregion

	#region[protected]
	
	protected int	_iServerId;

	public int ServerID
	{
		get { return _iServerId; }
	}

	#endregion

	#region[public]

	public UILabel		_lblMoney; 
	public UISprite		_sprBackground;
	public UILabel		_lblBet;
	public UILabel		_lblTie;
	public Transform	_trChips;

	/// <summary>
	/// Write-only; stores into the public _bServerSeatNum, which is kept out of serialization.
	/// </summary>
	public byte bServerSeatNum
	{
		set{ _bServerSeatNum = value;}
	}
	
	public long lMoney
	{
		get { return _lMoney; }
	}

	public List<string> listChipName
	{
		get { return _listChipName; }
	}

	/// <summary>
	/// Chip sprite objects. AniStackChip fills at most the first five, MoveWinnerUser uses only the
	/// first, and ClearAniChips hides all of them.
	/// </summary>
	public GameObject[] _goChips;

	[System.NonSerialized]
	public byte			_bServerSeatNum;

	#endregion

	#region[private]

	/// <summary>
	/// Accumulated bet total for the current round; SetMoney adds to it and the clear methods reset
	/// it to 0.
	/// </summary>
	private long		_lMoney;
	private int			_iGameKind;
	/// <summary>
	/// Resting local position from SetDefaultPos. SetInitPos and SetBetMoney snap back to it, and
	/// ResetChipsPosition reads its x sign.
	/// </summary>
	private Vector3		_posDefault;
	private Transform	myTrans;
	/// <summary>
	/// Bet-type bit flags from the last Bet call; NextTableState reads it to decide whether the
	/// action label stays.
	/// </summary>
	private uint		_dwBetType;
	/// <summary>
	/// Raised by SetRate; while set, the clear methods keep the rate display. Only DelayClearRate
	/// lowers it.
	/// </summary>
	private bool		_isShowDown;
	private string		_strTieString;
	#endregion

	#region[initialize]

	void Awake()
	{
		myTrans	= transform;
	}

	// Use this for initialization
	void Start () {
		_lblBet.text	= string.Empty;
		_lblTie.text	= string.Empty;
		// Loaded once and used by IESetRate as the format string for the tie value.
		_strTieString	= StringPack.GetString( "STRING_GAME_TIE" );
	}

	#endregion

	public void SetServerID(int iServerId)
	{
		_iServerId = iServerId;
	}

	public void SetInitPos()
	{
		myTrans.localPosition	= _posDefault;
	}

	public void SetDefaultPos( Vector3 pos )
	{
		_posDefault				= pos;
		// Runs after the assignment because the chip side depends on the new x.
		ResetChipsPosition();
	}

	#region[chip move]

	public void SetServerSeat( Vector3 pos )
	{
		// Slides from wherever the widget currently is to the new seat position over one second.
		Move( myTrans.localPosition , pos, 1.0f);
	}
	
	
	public void Move( Vector3 pStart, Vector3 pEnd, float fTime)
	{
		// Snaps to pStart and stops any running iTween on this object so a new move never blends
		// with an unfinished one. The move runs in local space with an ease-out sine, and the chip
		// sound is tagged with ServerID.
		transform.localPosition = pStart;
		iTween.Stop( gameObject );
		iTween.MoveTo( gameObject, iTween.Hash( "position",pEnd, "time", fTime,"isLocal", true, "easeType", iTween.EaseType.easeOutSine, "Space", Space.Self ) );
		
		Singleton<AudioManager>.Instance.EFFECT.Play( AudioModelEffect.E_Effect.CHIP_MOVE_POT, ServerID, 0 );
	}



	public void MoveWinnerUser( long __lMoney, Vector3 posPot, Vector3 posUser )
	{
		// Chips are centered and all labels hidden so only one chip travels. Its sprite is the
		// largest denomination the amount reaches, and the group fades over the same 0.5 seconds
		// as the move.
		SetCenterChipsPosition();

		_sprBackground.gameObject.SetActive( false );
		_lblMoney.gameObject.SetActive( false );
		_lblBet.gameObject.SetActive( false );
		_lblTie.gameObject.SetActive( false );

		_goChips[0].SetActive( true );
		_goChips[0].GetComponent<UISprite>().spriteName = GetChipHighFileName(__lMoney);

		FadeOut( 0.5f );
		Move( posPot, posUser, 0.5f );
	}

	public void MoveFadeIn( Vector3 pStart, Vector3 pEnd, float fTime)
	{

	}
	#endregion

	public void SetBetMoney( long lMoney, int gameKind )
	{
		_sprBackground.gameObject.SetActive( true );		

		// Resets to the default position because Move and MoveWinnerUser may have left the widget
		// elsewhere.
		myTrans.localPosition		= _posDefault;

		SetMoney( lMoney, gameKind );
	}

	public void SetBet( int gameKind, uint dwBetType, long lMoney)
	{
		Debug.Log("BetChip::SetBet lMoney:" + lMoney + " dwBetType:" + dwBetType + " gameKind:" + gameKind);
		// 이전에 Action 표시가 아직 종료 안 되었다면 중단시킴.(아직 Action을 보여주는 버그 수정)
		StopCoroutine("IESetRate");

		// Bet runs first: it records the bet type and colors the money label before SetMoney shows
		// that label.
		Bet( dwBetType );
		SetBetMoney( lMoney, gameKind );
	}

	public void SetRate(float __fRate, bool __isMaxRateUser, float __fLateTime, float __fTie)
	{
		// Set before the delay, so a Clear during the wait already defers hiding.
		_isShowDown = true;

		RateInfo rateInfo = new RateInfo();
		rateInfo.fRate		= __fRate;
		rateInfo.isMaxRate	= __isMaxRateUser;
		rateInfo.fLateTime	= __fLateTime;
		rateInfo.fTie		= __fTie;

		// Started by name so SetBet can cancel a pending display with StopCoroutine("IESetRate"),
		// which only stops coroutines started through the string overload.
		StartCoroutine("IESetRate", rateInfo);
	}

	IEnumerator IESetRate( RateInfo info )
	{	
		yield return new WaitForSeconds(info.fLateTime);		

		_lblBet.gameObject.SetActive( true );
		_lblMoney.gameObject.SetActive( false );
		_sprBackground.gameObject.SetActive( true );
		// Centered at size 24 since the money label is hidden; a rate of 33.333 shows as "33.33%".
		_lblBet.transform.localPosition	= new Vector3( 0, 0, 0 );
		_lblBet.fontSize 				= 24;
		_lblBet.text 					= string.Format("{0:F2}%", info.fRate);
		_lblBet.color 					= COLOR_RATE;
		_lblBet.effectColor 			= COLOR_RATE_SHADOW; 

		// A tie share of 0.01 or less counts as no tie and hides the tie label.
		if( 0.01f < info.fTie)
		{
			_lblTie.gameObject.SetActive( true );
			_lblTie.text 				= string.Format(_strTieString, info.fTie);
		}
		else
			_lblTie.gameObject.SetActive( false );
			


		// The background sprite marks whether this seat holds the highest rate.
		if( info.isMaxRate )
			_sprBackground.spriteName = "Ingame_user_bar_percent_001";
		else
			_sprBackground.spriteName = "Ingame_user_bar_percent_002";

	}

	IEnumerator DelayClearRate()
	{
		// Keeps the rate display on screen 1.5 seconds before hiding it and lowering _isShowDown.
		yield return YieldCache.WaitForSeconds( 1.5f );

		_isShowDown = false;
		_sprBackground.gameObject.SetActive( false );
		_lblBet.gameObject.SetActive( false );
		_lblTie.gameObject.SetActive( false );
	}
	

	public void Clear()
	{
		// During showdown only the labels wait; money, bet type, the money label and the chips are
		// cleared at once.
		if( _isShowDown )
		{
			StartCoroutine("DelayClearRate");
		}
		else
		{
			_sprBackground.gameObject.SetActive( false );
			_lblBet.gameObject.SetActive( false );
			_lblTie.gameObject.SetActive( false );
		}

		_lMoney		= 0;
		_dwBetType	= 0;
		_lblMoney.gameObject.SetActive( false );

		ClearAniChips();
	}

	public void EvtBetChip_Clear()
	{
		// Money is zeroed even in showdown, but bet type, labels and chips stay until the rate
		// display is cleared.
		_lMoney		= 0;

		if(_isShowDown)
		{
			return;
		}

		_dwBetType	= 0;

		_sprBackground.gameObject.SetActive( false );		
		_lblMoney.gameObject.SetActive( false );
		_lblBet.gameObject.SetActive( false );
		_lblTie.gameObject.SetActive( false );

		ClearAniChips();
	}

	public void NextTableState()
	{
		_lMoney		= 0;
		_listChipName.Clear( );

		ClearAniChips();

		// Chips and the total are already cleared, so only label handling depends on the showdown
		// state.
		if(_isShowDown)
		{
			return;
		}

		// Exact matches only. For the all-in (256, 512) and fold (1024) values the action label
		// stays, and UpdateLablePos, now seeing a zero total, hides the money label and recenters
		// the label. A value combined with any other bit falls through and is hidden.
		if( 512 == _dwBetType || 256 == _dwBetType || 1024 == _dwBetType )
		{
			UpdateLablePos();
			return;
		}
		
		_sprBackground.gameObject.SetActive( false );
		_lblMoney.gameObject.SetActive( false );
		_lblBet.gameObject.SetActive( false );
		_lblTie.gameObject.SetActive( false );
	}	

	public void DealerTipClear()
	{
          // Ignores _isShowDown and leaves the action label in the centered, size-20 layout that
          // UpdateLablePos uses for a zero total.
          _lMoney = 0;
          _listChipName.Clear();

          ClearAniChips();

          _lblBet.transform.localPosition = new Vector3(0, 0, 0);
          _lblBet.fontSize = 20;
          _lblMoney.gameObject.SetActive(false);
          _sprBackground.gameObject.SetActive(false);
          _lblMoney.gameObject.SetActive(false);
          _lblBet.gameObject.SetActive(false);
          _lblTie.gameObject.SetActive(false);
     }

	private void ClearAniChips()
	{
		for( int i = 0; i < _goChips.Length; i++ )
		{
			_goChips[i].SetActive( false );
		}
	}

	public void BetChipAni( Vector3 pStart, Vector3 pEnd, float fArea )
	{		
		
	}

	public bool	IsAnimation()
	{
		return true;
	}

	#region[private]
	
	private void SetMoney( long __lMoney, int __gameKind )
	{
		// Adds rather than replaces: 100 then 150 shows 250, and the chips are restacked from the
		// 250 total, not from the increment.
		_lMoney			+= __lMoney;
		_iGameKind		 = __gameKind;

		// A zero or negative amount keeps the current chips and only refreshes the labels.
		if( 0 < __lMoney )
		{
			
			ClearAniChips();
			ResetChipsPosition();
			MakeChipUnit( _lMoney );
			StartCoroutine("AniStackChip");
		}

		UpdateLablePos();
	}

	private void UpdateLablePos()
	{
		Define.eMoneyType MoneyType = Define.eMoneyType.MONEY_INGAME; 
		// Tournament games and the Gun8 kind show amounts as chips; all others as in-game money.
		MoneyType = Define.BITGAMETOURNA( _iGameKind ) || Define.BITGAMEKIND( (uint)eGAMEKIND.Gun8, (uint)_iGameKind ) ? Define.eMoneyType.CHIP : Define.eMoneyType.MONEY_INGAME;

		// With a total, the action label moves up and shrinks to 18 to make room for the money
		// label; without one it returns to center at size 20.
		if( 0 < _lMoney )
		{
			_lblMoney.gameObject.SetActive( true );
			_lblMoney.text = GameManager.Instance.ToStringMoney( lMoney, MoneyType, true, false, true );
			_lblBet.transform.localPosition	= new Vector3( 0, 11.64f, 0 );
			_lblBet.fontSize = 18;
		}
		else
		{
			_lblBet.transform.localPosition	= new Vector3( 0, 0, 0 );
			_lblBet.fontSize = 20;
			_lblMoney.gameObject.SetActive( false );
		}
	}
	
	private void Bet(uint __dwBetType)
	{
		_dwBetType	= __dwBetType;
		_lblBet.gameObject.SetActive( true );

		// Bits are tested in this order and the first set bit wins, so a value carrying several
		// flags takes the earliest branch's style; 0x00800000 is tested before 2048.
		if( Define.BITCOMPARE( 1, __dwBetType ) )		// SB
		{
			_sprBackground.spriteName	= "Ingame_user_bar_Blind";
			_lblBet.text				= StringPack.GetString("STRING_SBLIND_U");
			_lblBet.color				= COLOR_BLIND;
			_lblBet.effectColor			= COLOR_BLIND_SHADOW;

			_lblMoney.color				= COLOR_BLIND;
			_lblMoney.effectColor		= COLOR_BLIND_SHADOW;
		}
		else if( Define.BITCOMPARE( 2, __dwBetType ) ) 	// BB
		{
			_sprBackground.spriteName	= "Ingame_user_bar_Blind";
			_lblBet.text				= StringPack.GetString("STRING_BBLIND_U");
			_lblBet.color				= COLOR_BLIND;
			_lblBet.effectColor			= COLOR_BLIND_SHADOW;

			_lblMoney.color				= COLOR_BLIND;
			_lblMoney.effectColor		= COLOR_BLIND_SHADOW;
		}
		else if( Define.BITCOMPARE( 4, __dwBetType ) ) 	// PBB
		{
			_sprBackground.spriteName	= "Ingame_user_bar_Blind";
			_lblBet.text				= StringPack.GetString("STRING_PBLIND_U");
			_lblBet.color				= COLOR_BLIND;
			_lblBet.effectColor			= COLOR_BLIND_SHADOW;

			_lblMoney.color				= COLOR_BLIND;
			_lblMoney.effectColor		= COLOR_BLIND_SHADOW;
		}
		else if( Define.BITCOMPARE( 16, __dwBetType ) ) 		// CHECK
		{
			_sprBackground.spriteName	= "Ingame_user_bar_check";
			_lblBet.text				= StringPack.GetString("STRING_CHECK_U");
			_lblBet.color				= COLOR_CHECK;
			_lblBet.effectColor			= COLOR_CHECK_SHADOW;

			_lblMoney.color				= COLOR_CHECK;
			_lblMoney.effectColor		= COLOR_CHECK_SHADOW;
		}
		else if( Define.BITCOMPARE( 32, __dwBetType ) ) 		// BET
		{
			_sprBackground.spriteName	= "Ingame_user_bar_raise";
			_lblBet.text				= StringPack.GetString("STRING_BET_U");
			_lblBet.color				= COLOR_RAISE;
			_lblBet.effectColor			= COLOR_RAISE_SHADOW;

			_lblMoney.color				= COLOR_RAISE;
			_lblMoney.effectColor		= COLOR_RAISE_SHADOW;
		}
		else if( Define.BITCOMPARE( 64, __dwBetType ) ) 		// CALL
		{
			_sprBackground.spriteName	= "Ingame_user_bar_call";
			_lblBet.text				= StringPack.GetString("STRING_CALL_U");
			_lblBet.color				= COLOR_CALL;
			_lblBet.effectColor			= COLOR_CALL_SHADOW;

			_lblMoney.color				= COLOR_CALL;
			_lblMoney.effectColor		= COLOR_CALL_SHADOW;
		}
		else if( Define.BITCOMPARE( 128, __dwBetType ) ) 	// RAISE
		{
			_sprBackground.spriteName	= "Ingame_user_bar_raise";
			_lblBet.text				= StringPack.GetString("STRING_RAISE_U");
			_lblBet.color				= COLOR_RAISE;
			_lblBet.effectColor			= COLOR_RAISE_SHADOW;

			_lblMoney.color				= COLOR_RAISE;
			_lblMoney.effectColor		= COLOR_RAISE_SHADOW;
		}
		else if( Define.BITCOMPARE( 256, __dwBetType ) ) 	// ALLIN Original
		{
			_sprBackground.spriteName	= "Ingame_user_bar_allin";
			_lblBet.text				= StringPack.GetString("STRING_ALLIN_U");
			_lblBet.color				= COLOR_ALLIN;
			_lblBet.effectColor			= COLOR_ALLIN_SHADOW;

			_lblMoney.color				= COLOR_ALLIN;
			_lblMoney.effectColor		= COLOR_ALLIN_SHADOW;
		}
		else if( Define.BITCOMPARE( 512, __dwBetType ) ) 	// ALLIN Ok!
		{
			_sprBackground.spriteName	= "Ingame_user_bar_allin";
			_lblBet.text				= StringPack.GetString("STRING_ALLIN_U");	
			_lblBet.color				= COLOR_ALLIN;
			_lblBet.effectColor			= COLOR_ALLIN_SHADOW;

			_lblMoney.color				= COLOR_ALLIN;
			_lblMoney.effectColor		= COLOR_ALLIN_SHADOW;
		}
		else if( Define.BITCOMPARE( 1024, __dwBetType ) ) 		// FOLD
		{
			_sprBackground.spriteName	= "Ingame_user_bar_fold";
			_lblBet.text				= StringPack.GetString("STRING_FOLD_U");
			_lblBet.color				= COLOR_FOLD;
			_lblBet.effectColor			= COLOR_FOLD_SHADOW;

			_lblMoney.color				= COLOR_FOLD;
			_lblMoney.effectColor		= COLOR_FOLD_SHADOW;
		}
		else if( Define.BITCOMPARE( 0x00800000, __dwBetType ) )	//안떼
		{
			_sprBackground.spriteName	= "Ingame_user_bar_check";
			_lblBet.text				= StringPack.GetString("STRING_ANTE_U");
			_lblBet.color				= COLOR_CHECK;
			_lblBet.effectColor			= COLOR_CHECK_SHADOW;

			_lblMoney.color				= COLOR_CHECK;
			_lblMoney.effectColor		= COLOR_CHECK_SHADOW;
		}
		else if( Define.BITCOMPARE( 2048, __dwBetType ) ) 		// 스트래들		
		{	
			_sprBackground.spriteName	= "Ingame_user_bar_st";
			_lblBet.text				= StringPack.GetString("STRING_START_OPTION_STR5");
			_lblBet.color				= COLOR_STRADDLE;
			_lblBet.effectColor			= COLOR_STRADDLE_SHADOW;

			_lblMoney.color				= COLOR_STRADDLE;
			_lblMoney.effectColor		= COLOR_STRADDLE_SHADOW;
		}
		else{
			_sprBackground.spriteName	= "Ingame_user_bar_call";
			_lblMoney.color				= COLOR_CALL;
			_lblMoney.effectColor		= COLOR_CALL_SHADOW;

			_lblBet.text				= "";
		}
	}

	private void FadeOut(float fTime)
	{
		// Needs a TweenAlpha on the _trChips object; it is rewound and re-enabled so each call
		// replays from fully opaque.
		TweenAlpha ta = _trChips.gameObject.GetComponent<TweenAlpha>();
		
		ta.from			= 1.0f;
		ta.to			= 0.0f;
		ta.duration 	= fTime;
		ta.ResetToBeginning();
		ta.enabled 		= true;
	}

	

	private IEnumerator AniStackChip()
	{
		WaitForSeconds twfs = YieldCache.WaitForSeconds(0.05f);

		_listChipName.Clear();

		// Restores full opacity, since FadeOut leaves the chip group at alpha 0.
		_trChips.gameObject.GetComponent<UIWidget>().alpha = 1;

		List<int> listChip	= new List<int>();

		int iIdx = 0;

		// Expands counts into one entry per chip. For a total of 1270, _listChip is
		// [0,0,2,1,2,0,1,0], giving [2,2,3,4,4,6]; reversing puts the largest sprite first:
		// [6,4,4,3,2,2].
		foreach(int iChip in _listChip)
		{
			for( int i = 0; i < iChip ; i++ )
			{
				listChip.Add(iIdx);
			}
			++iIdx;
		}
		listChip.Reverse();

		iIdx = 0;

		foreach(int iChip in listChip)
		{
			// The first chip sits lowest. Each chip drops from y 80 to 4 units above the previous
			// one, with 0.05 seconds between chips.
			_goChips[iIdx].SetActive( true );

			UISprite	 sprChip			= _goChips[iIdx].GetComponent<UISprite>();
			string chipFile		 = GetChipFileName(iChip);
			sprChip.spriteName	 = chipFile;

			_listChipName.Add( chipFile );

			TweenPosition tpPos	 = _goChips[iIdx].GetComponent<TweenPosition>();
			tpPos.from			 = new Vector3(0,80,0);
			tpPos.to			 = new Vector3(0,(4*iIdx),0);
			tpPos.ResetToBeginning();
			tpPos.enabled		 = true;

			yield return twfs;

			++iIdx;
			// At most five chips show: for 1270 the last chip 2 is dropped, and _listChipName
			// holds chip_6, chip_4, chip_4, chip_3, chip_2.
			if(5<= iIdx) break;
		}

		yield break;
	}

	private void MakeChipUnit( long __lMoney )
	{
		_listChip.Clear();

		// Reads the total one decimal digit at a time from the lowest. A digit of 7 adds [2,1] and
		// a digit of 3 adds [3,0]. A total of 0 leaves the list empty.
		for(;__lMoney != 0 ; __lMoney /= 10 )
		{
			int iMod = (int)( __lMoney % 10 );

			if( 5 <= iMod )					// 5 이상
			{
				iMod -= 5;
				_listChip.Add( iMod );
				_listChip.Add( 1 );
			}
			else							// 5 미만
			{
				_listChip.Add( iMod );
				_listChip.Add( 0 );
			}
		}
	}
	
	private string GetChipHighFileName( long __lMoney )
	{
		// Keeps the last step the amount reaches in the series 1, 5, 10, 50, 100 and so on. For
		// 1270 that is chip_6 at 1000, since 1270 < 5000 stops the loop. Amounts below 1 give
		// chip_0.
		string ret = "chip_0";
		long base_money = 1;

		for(int i = 0; i < MAX_CHIP_CNT*2; i+=2 )
		{
			if(__lMoney < base_money) break;
			ret = string.Format("chip_{0}", (i   )%MAX_CHIP_CNT );
			if(__lMoney < base_money * 5) break;

			ret = string.Format("chip_{0}", (i +1)%MAX_CHIP_CNT );
			base_money *= 10;
		}

		return ret;
	}


	private string GetChipFileName( int __iIdx )
	{
		int iMax	= 12;
		// Index 13 wraps to chip_1.
		int iExp	= __iIdx % iMax;

		return string.Format("chip_{0}", iExp );
	}

	private void SetCenterChipsPosition()
	{
		_trChips.localPosition = new Vector3( 0, 0, 0 );
	}

	private void ResetChipsPosition()
	{
		// Chips go on the side opposite the sign of the default x, so SetDefaultPos must have set
		// it first.
		if( 0 < _posDefault.x )
			_trChips.localPosition = new Vector3( -60, 15, 0 );
		else
			_trChips.localPosition = new Vector3( 60, 15, 0 );
	}
	#endregion
}
