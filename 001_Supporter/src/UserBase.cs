/*
 * Drives one seat at a poker table. It holds the seated user's server record, builds and moves
 * that seat's card objects, and turns server events into UI, animation and sound: bets, dealt and
 * revealed cards, showdown hands, seat-state bits, chat, emoticons and level-ups. A typical path
 * is InitUser, then EvtUser with the seat data, then card events and SetBet during a hand, then
 * SetJokboHi/Lo and SetWinner at showdown, and finally Clear or EvtUser_Out. SetRIT switches
 * showdown labels and winner banners to two-slot arrays, one slot per run; Clear switches them
 * back. The methods share _iHand (best rank shown per slot), _isFold/_isOwnCard, the seat-state
 * bits in _sData, and the _isTurn flag read by Update and the time-bank coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UserBase : MonoBehaviour
{
	#region RIT_ RunItTwice Test Vairable
	/// <summary>
	/// Guide object handed in by InitActionEmoticonGuide; OnOffActionEmoticonGuide shows or hides
	/// it, and IsActionEmoticonGuide reports whether one is assigned.
	/// </summary>
	[SerializeField] private GameObject _ActionEmoticonGuide;
	public void OnDestroy_UserBase_ActionEmoticon()
	{
		Util.SafeDestroy(_ActionEmoticonGuide);
	}
	public bool IsActionEmoticonGuide()
	{
		// Unity's overloaded null comparison also treats a destroyed GameObject as null, so this
		// returns false after the guide object is destroyed.
		if(null != _ActionEmoticonGuide)
			return true;

		return false;
	}

	// 액션 이모티콘을 첨 할때 열때마다 한번 보여줘야 하는 조건 로직.
	public void InitActionEmoticonGuide(GameObject obj)
	{
		_ActionEmoticonGuide = obj;
	}

	// 액션 이모티콘을 첨 할때 열때마다 한번 보여줘야 하는 조건 로직.(close가 없는 OnOffActionEmoticonGuide)
	public void OnOffActionEmoticonGuide(bool b)
	{
		if(null != _ActionEmoticonGuide)
		{
			_ActionEmoticonGuide.SetActive(b);
			if(b == true)
			{
				// Showing the guide requires a TweenAlpha on the root and a TweenPosition
				// somewhere in its hierarchy (GetComponentInChildren also searches the root);
				// otherwise these lines throw.
				_ActionEmoticonGuide.GetComponent<TweenAlpha>().ResetToBeginning();
				TweenPosition _tweenPos = _ActionEmoticonGuide.GetComponentInChildren<TweenPosition>();
				_tweenPos.transform.localPosition = Vector3.up * 86f;
				_tweenPos.ResetToBeginning();
			}
		}
	}

	/// <summary>
	/// Sends the currently chosen action emoticon from the local user to the user in this seat.
	/// Both user numbers are resolved to seats, and the packet goes out only when both seats are
	/// valid.
	/// </summary>
	void Req_ActionEmoticon(uint index)//액션과 이모티콘을 하나로 합침.
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

		int iUsnSender = GlobalData.g_iMyUserNo;
		int iUsnReceiver = this.USN; /// 상호작용 생성
		sbyte iSeatSender	= ClassSingleton<ObserverUserCommunication>.Instance.GetUserSeat(iUsnSender);
		sbyte iSeatReceiver = ClassSingleton<ObserverUserCommunication>.Instance.GetUserSeat(iUsnReceiver);
		// A negative seat from GetUserSeat is treated as invalid; in that case the send is skipped
		// and only an error is logged.
		if(iSeatSender >= 0 && iSeatReceiver >= 0)
		{
			SendPacketManager.Send_MPBT_DefineMsg(GameManager.Instance.ActiveServerID , 1, iSeatSender, iSeatReceiver, index);
		}
		else
		{
			Debug.LogError("[DevLog]" + "LikeIt.SeatDataIsWrong."+ "From:"  + iSeatSender + ", To:" + iSeatReceiver);
		}

		// The local playback is scheduled 0.1 s later and is not guarded by the seat check above,
		// so it runs even when no packet was sent.
		UnityThread.WaitAction(0.1f, () =>
		{
			ClassSingleton<ObserverUserCommunication>.Instance.Execute_ActionEmoticonFromUsn(iUsnSender, iUsnReceiver, (MPBT_DefinedMsg.Type)(MPBT_DefinedMsg.Type.ACTION_EMOTICON), index);
		});


	}

	// 리타이아 로직
	[HeaderAttribute("RunItTwice")] public GameObject[] _RIT_goWinner;//승리배너
	public UISprite[] _RIT_sprShowDownHand;//족보
	public UILabel[]   _RIT_lblKicker;
	/// <summary>
	/// Set by SetRIT and cleared by Clear. It decides whether SetJokbo, IEShowdownHand and
	/// SetWinner use the two-slot run-it-twice path or the single sprite and banner.
	/// </summary>
	bool _isRIT = false;

	public void SetWinner_RIT(int __iRITIdx)//승리 뽀글이 BigWin
	{
		_RIT_goWinner[__iRITIdx].SetActive(true);
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_WINNER, this.ServerID);
	}
	void Clear_RIT()
	{
		// Hides both the single hand sprite and the two run sprites and blanks every kicker label.
		// _iHand is reset to 0 so the next showdown accepts any non-negative rank.
		_sprShowDownHand.gameObject.SetActive(false);
		_RIT_sprShowDownHand[0].gameObject.SetActive(false);
		_RIT_sprShowDownHand[1].gameObject.SetActive(false);

		_lbl_Kicker.text = "";
		_RIT_lblKicker[0].text = "";
		_RIT_lblKicker[1].text = "";
		_iHand[0] =  _iHand[1] = 0;
	}
	void WinnerEffectErase_RIT()
	{
		_RIT_goWinner[0].SetActive(false);
		_RIT_goWinner[1].SetActive(false);
	}
	void ShowdownHand_RIT(int __idx, int __iHand, string __strKicker)//쇼다운
	{
		// Keeps the best rank per slot: a lower rank than the one already shown is ignored, while
		// an equal or higher one replaces it. For example, with slot 0 showing rank 5, an incoming
		// 3 is dropped and an incoming 7 replaces it.
		if(_iHand[__idx] > __iHand) return;

		int iHand = (int)__iHand;
		string strFileName = FindSpriteHandFileName(iHand);
		
		Debug.Log("ShowdownHand_RIT Seat:" + _bServerSeatNum + "__idx" + __idx + " iHand:" + iHand + " strFileName:" + strFileName);

		_RIT_sprShowDownHand[__idx].gameObject.SetActive(true);
		_RIT_sprShowDownHand[__idx].spriteName = strFileName;
		// The kicker is wrapped in parentheses here; SetRIT copies already-wrapped text, so it
		// formats with plain "{0}".
		_RIT_lblKicker[__idx].text = string.Format("({0})", __strKicker);
		_iHand[__idx] = __iHand;
	}
	/// <summary>
	/// Besides setting the mode, entering run-it-twice while a single showdown hand is visible
	/// moves that hand into both run slots. It copies the sprite and kicker to slots 0 and 1, then
	/// hides the single sprite and blanks its kicker.
	/// </summary>
	public void SetRIT(bool isRunitTwice)//빨간족보 띄우기
	{
		_isRIT = isRunitTwice;
		if(isRunitTwice == true && this._sprShowDownHand.gameObject.activeSelf == true)//쇼다운으로 승리한경우.
		{
			_RIT_sprShowDownHand[0].gameObject.SetActive(true);
			_RIT_sprShowDownHand[1].gameObject.SetActive(true);

			_RIT_sprShowDownHand[0].spriteName = this._sprShowDownHand.spriteName.ToString();
			_RIT_sprShowDownHand[1].spriteName = this._sprShowDownHand.spriteName.ToString();

			_RIT_lblKicker[0].text = _RIT_lblKicker[1].text = string.Format("{0}", this._lbl_Kicker.text.ToString());
			_sprShowDownHand.gameObject.SetActive(false);
			_lbl_Kicker.text = "";
		}
	}

	/// <summary>
	/// Shared body of SetJokboHi (slot 0) and SetJokboLo (slot 1). Nothing happens unless the first
	/// card passes Define.IS_EFFECTIVE_CARD. A negative rank hides the hand display instead: in
	/// run-it-twice mode both run slots are hidden whatever iIdx is; otherwise the single sprite is
	/// hidden.
	/// </summary>
	void SetJokbo( int iIdx, int iPHHandHi, string strKicker )
	{
		if ( !Define.IS_EFFECTIVE_CARD( _Card[0].bCardNum ) ) return;

		if ( _isRIT )
		{
			if ( iPHHandHi < 0 )
			{
				_RIT_sprShowDownHand[0].gameObject.SetActive( false );
				_RIT_sprShowDownHand[1].gameObject.SetActive( false );
				return;
			}
		}
		else if ( iPHHandHi < 0 )
		{
			_sprShowDownHand.gameObject.SetActive( false );
			return;
		}

		UserHandInfo info = new UserHandInfo();
		// The slot index only matters in run-it-twice mode; in normal mode everything goes to slot
		// 0, which ShowDownHand uses.
		info.index = _isRIT ? iIdx : 0;
		info.iHand = iPHHandHi;
		info.strKicker = strKicker;
		info.fLateTime = 0.5f;
		// Started by string name, so StopCoroutine("IEShowdownHand") could cancel it. Because the
		// coroutine has no wait before its work, the hand is shown during this call.
		StartCoroutine( "IEShowdownHand", info );
	}
	#endregion


	[HeaderAttribute("UI")]
	public UITexture	_texImage;
	public UILabel		_lblName;
	public UILabel		_lblChip;
	public UILabel		_lblStateText;
	public UILabel		_lblHandRank;
	public UISprite		_sprTeamPro;
	public UISprite		_sprLeagueMark;
	public UISprite		_sprShowDownHand;
	public GameObject	_objAllinEffect;
	public GameObject	_objFoldDarkBox;
	public UISprite		_sprTurn;

	public UserTurnAniKey	_TurnKey;
	public UserTurnEffect	_UserTurnEffect;

	public GameObject _panelEmoticon;

	[HeaderAttribute("Position")]
	public Transform	_trCenter;
	public Transform	_trFoldCards;
	public Transform	_trPanelBackCard;
	public Transform	_trPanelOpenCard;
	public Transform[]	_trBackCard;
	public Transform[]	_trOpenCard;
	private Transform[]	_trCard;

	protected Transform myTrans;

	/// <summary>
	/// Rank currently shown per slot. Slot 0 serves the single display and run 0; slot 1 serves run
	/// 1. Clear_RIT resets both to 0.
	/// </summary>
	private int[] _iHand = new int[2];

	/// <summary>
	/// Seven slots, but InitUser fills only the first bMaxCardCnt (4 for Omaha, 2 otherwise). The
	/// card methods other than EvtUser_PixelPerfectCard index without a null check, so callers must
	/// pass indices below bMaxCardCnt.
	/// </summary>
	private Card[]	_Card = new Card[7];

	public Card[]	_FoldCard = new Card[2];
    #region data

    byte	_GameKind;			public byte   GameKind			{ get{ return _GameKind;		} }
	/// <summary>
	/// Setting the server id also derives _GameKind from that game's info. InitUser sets ServerID
	/// before it tests for Omaha, so that order matters.
	/// </summary>
	int		_iServerId;			public int    ServerID			{ 
		get{ return _iServerId;			} 
		set
		{
			_iServerId = value;
			_GameKind = GameManager.Instance.FindGameInfo(value)._SINo;
		}
	}
	bool	_isShowdown;		public bool   isShowdown		{ get{ return _isShowdown;		} }
	bool	_isOwnCard = false;	public bool   isOwnCard			{ get { return _isOwnCard;	} set { _isOwnCard = value; } }
	bool	_isPlayingMask;		public bool   isPlayingMask		{ get { return _isPlayingMask; } set { _isPlayingMask = value; } }
	bool	_isSitout;			public bool	  isSitOut			{ get{ return _isSitout;		} }
	bool	_isMe;				public bool	  IsMe				{ get{ return _isMe;			} }
	byte	_bServerSeatNum;	public byte	  bServerSeatNum	{ set{ _bServerSeatNum = value; } }
	/// <summary>
	/// Setting the client seat also chooses which side the seat faces, using a 9-seat, a 6-seat or
	/// a 5-entry table. Any _bMaxUser other than 9 or 6 uses the 5-entry table. For example, with 9
	/// seats, seat 4 gets L; with 6 seats, seat 0 gets L. The seat number must be smaller than the
	/// table length, or the lookup throws. _bMaxUser comes from InitUser, so InitUser should run
	/// first.
	/// </summary>
	byte	_bClientSeatNum;	public byte	  bClientSeatNum	
	{
		get{ return _bClientSeatNum; } 
		set
		{
			_bClientSeatNum = value;

			if ( _bMaxUser == 9 )
			{
				ePHOTOSTAND_POINT[]	standPoint = new ePHOTOSTAND_POINT[9]	
				{	
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R, 
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R, 
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R, 
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R, 
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L, 
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L, 
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L,
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L, 
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L
				};
				_eStandPoint = standPoint[_bClientSeatNum];
			}
			else if ( _bMaxUser == 6 )
			{
				ePHOTOSTAND_POINT[]	standPoint = new ePHOTOSTAND_POINT[6]	
				{
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L, 
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R, 
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R, 
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L,
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L, 
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L	
				};
				_eStandPoint = standPoint[_bClientSeatNum];
			}
			else
			{
				ePHOTOSTAND_POINT[]	standPoint = new ePHOTOSTAND_POINT[5]	
				{	
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L,
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L, 
					ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L
				};
				_eStandPoint = standPoint[_bClientSeatNum];
			}

			ResetPosUserInfo();
		}
	}

	/// <summary>
	/// Read by EvtUser_ChatMsg to choose the left or right chat bubble for other users.
	/// </summary>
	public ePHOTOSTAND_POINT	eStandPoint		{ get{ return _eStandPoint;		} set{ _eStandPoint = value;	} }
	public long					lUserMoney    	{ get{ return _lUserMoney; } }
	public byte						bUserLevel  {
		get{	return _sData.bUserLevel;	}
		set
		{
			_sData.bUserLevel = value;
		}
	}

	public MS_SeatData2		UserData		{ get{ return _sData;			} }
	public int				USN				{ get{ return _sData.nUserNo;	} }
	
	#endregion
	#region variable
	
	ePHOTOSTAND_POINT			_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L;
	bool						_isAlphaTrun = true;
	long						_lUserMoney;
	bool						_isFold;
	byte						_bAwayIcon;
	public string				_strUserName;
	byte						bMaxCardCnt;
	byte						_bMaxUser;

	#endregion

	MS_SeatData2				_sData = new MS_SeatData2();

	// 원래는 베스가 해줘야 하나 백에서 이팩트 문제를 조치해야 해서 여기서 한다.
	void Awake()
	{
        // Caches the transform and the TweenPosition that SetServerSeat drives. The emoticon panel
        // gets useSortingOrder so its content can be sorted by order.
        myTrans = transform;
		_tpPos = GetComponent<TweenPosition>();

		if ( null != _panelEmoticon )
			_panelEmoticon.GetComponent<UIPanel>().useSortingOrder = true;
	}

	[SerializeField]
	protected ChildPrefabSystem.ChildPrefabModel	_cpmTournamentSituationallyMsgIconController;
	TournamentBadgeController _situationallyMsgIconController;

	protected virtual void Start()
	{
		// Creates the tournament badge controller. EvtUser_TournaBadge_Show/Hide dereference it,
		// so they must not be called before Start has run.
		_situationallyMsgIconController = _cpmTournamentSituationallyMsgIconController.CreateInstance<TournamentBadgeController>();
	}

	string myCurGrade = "";

	/// <summary>
	/// Maps a card index to an anchor slot in _trCard. In Omaha, 0 to 3 map to themselves;
	/// otherwise card 0 goes to slot 1 and card 1 to slot 2. Every other index falls through to
	/// slot 0. The anchor arrays therefore need at least 4 entries for Omaha and 3 otherwise.
	/// </summary>
	public byte GetCardPosIdx(int iCardIndex )
	{ 
		if ( FPDefine.IS_GAMEKIND_OMAHA( _GameKind ) )
		{
			switch( iCardIndex )
			{
				case 0:	return 0;
				case 1:	return 1;
				case 2:	return 2;
				case 3:	return 3;			
			}
		}
		else
		{
			switch( iCardIndex )
			{
				case 0:	return 1;
				case 1:	return 2;
			}
		}

		return 0;
	}

	/// <summary>
	/// Sets the table size and the server id (which also sets the game kind). It then creates one
	/// card object per held card under that card's back anchor, configures each card and hides it,
	/// hides both fold cards, resets the cached grade and clears the arena frame.
	/// </summary>
	public void InitUser( int iIdx, int iServerId, byte iMaxuUserCnt )
	{
		_bMaxUser = iMaxuUserCnt;

		bMaxCardCnt = 0;

		ServerID = iServerId;

		GameObject[] objCard = new GameObject[4];
		Transform[]  tr      = new Transform[4]; 

		if( FPDefine.IS_GAMEKIND_OMAHA( _GameKind ) ) 
		{
			bMaxCardCnt = 4;
			// Both branches point _trCard at the back-card anchors; only the card count differs.
			_trCard = _trBackCard;
		}
		else 
		{
			bMaxCardCnt = 2;
			_trCard = _trBackCard;
		}
		
		for (int i = 0; i < bMaxCardCnt; i++) 
		{
			tr[i] = _trCard[GetCardPosIdx((int)i)];

			objCard[i] = NGUITools.AddChild( tr[i].gameObject, AssignManager.Instance.goCard );
		}
		
		for ( int i = 0; i < bMaxCardCnt; i++ )
		{
			objCard[i].name = string.Format( "Card(User) {0}_{1}", iIdx, i );

			_Card[i] = objCard[i].GetComponent<Card>();
			// Depth rises by 5 per card: cards 0 to 3 get 200, 205, 210 and 215, so each later
			// card draws above the one before.
			_Card[i].SetDepth( 200 + (i * 5) );
			_Card[i].SetCardType( Card.CARD_TYPE.eCardType_User );
			_Card[i].SetServerID( iServerId );
			_Card[i].Hide();
		}

		_FoldCard[0].Hide();
		_FoldCard[1].Hide();

		// Clearing the cached grade makes the next grade comparison in EvtUser_LevelUp start fresh
		// for this seat.
		myCurGrade = "";
		eff_QueenMark.gameObject.SetActive(false);

		Set_ArenaRank(0);
	}

	public void ResetCardPos()
	{
		_trCard = _trBackCard;
	}

	const float _fFixBetStateTime = 3.0f;

	public virtual void SetName( string strName )
	{
		_lblName.text = strName;
	}

	public virtual void OnOptionChange_HandRank()
	{
	}

	/// <summary>
	/// Shows the stack size. Tournament and heads-up game kinds format the amount as tournament
	/// money and everything else as in-game money; ReturnMoney and DeductMoney use the same rule.
	/// </summary>
	public void SetPanMoney( long i64Money )
	{
		Define.eMoneyType moneyType = Define.eMoneyType.MONEY_INGAME;
		if ( Define.BITGAMETOURNA( _GameKind ) || Define.BITGAMEKIND( (uint)Define.eGAMEKIND.BIT_GAMEKIND_HEADSUP, _GameKind ))
			moneyType = Define.eMoneyType.MONEY_TOURNA;
		_lUserMoney = i64Money;
		_lblChip.text = GameManager.Instance.ToStringMoney(i64Money, moneyType);
	}

	public bool IsPlayActive()
	{
		return isOwnCard && !_isFold;
	}

	public bool IsFold()
	{
		return _isFold;
	}

	/// <summary>
	/// Returns -1 when the seat holds no cards or has folded. Otherwise it returns 1 while the
	/// all-in effect is hidden and 0 once it is showing. For example, an active player who went
	/// all-in returns 0.
	/// </summary>
	public int GetUserAllin()
	{
		if ( !isOwnCard ) return -1;

		if ( IsFold() ) return -1;

		if ( _objAllinEffect.activeSelf == false )
			return 1;

		return 0;
	}

	public bool IsAllinBattleEffect()
	{
		if ( isOwnCard && IsFold() == false ) return true;
		
		return false;
	}

	public virtual void SetServerSeat( Vector3  pos)
	{ 
		// Moves the seat from its current local position to pos over 1 s. This depends on _tpPos,
		// which Awake caches.
		_tpPos.from		= myTrans.localPosition;
		_tpPos.duration	= 1.0f;
		_tpPos.to		= pos;
		_tpPos.enabled = true;
		_tpPos.ResetToBeginning();
	}

	protected Vector3 MY_POS = new Vector3( -116, -238, 0 );

	/// <summary>
	/// Converts the other seat-data format into MS_SeatData2 with copy(), stamps the local platform
	/// on it, and then takes the normal EvtUser path.
	/// </summary>
	public void EvtUser( MS_SeatDataFH sData )
	{
		var s = new MS_SeatData2();
		s.copy( sData );
		s.bPlatform = (byte)GlobalDefine.iPlatform;
		EvtUser( s );
	}

	/// <summary>
	/// Applies a full seat record. The name and stack are shown from the argument before it is
	/// stored, the record is registered with UserSeatData, and _isMe is derived from the user
	/// number. The avatar shows the default texture first, and a real avatar is queued only for a
	/// non-zero user number. Seat state, away icon and arena rank then refresh from the record.
	/// </summary>
	public void EvtUser( MS_SeatData2 sData )
	{
		_strUserName = sData.osNickName;
		SetName( sData.osNickName );
		SetPanMoney( sData.n64Account );

		_sData = sData;
		DataHelper.Instance().Find<UserSeatData>().AddData( sData );

		int myUserNo = GlobalData.g_iMyUserNo;
		_isMe = UserData.nUserNo == myUserNo ? true : false;

		_sprLeagueMark.spriteName = LeagueRanking.StringName.LeagueBadgeImageName(sData.bRankGrade);

		ResetCardPos();
		OnOptionChange_HandRank();
		{// 사진
			_texImage.mainTexture = AssignManager.Instance.texBaseAvata;
			
			if( _sData.nUserNo != 0)
			{
				Singleton<AvatarManager>.Instance.EnqueueReadyAvata( _sData.nUserNo, _texImage, this.gameObject );
			}
		}
		// 상태
		SetUserState( _sData.dwSeatState );
		// EvtUser_SetAwayIcon ignores its argument and only re-runs UpdateState.
		EvtUser_SetAwayIcon( sData.bIconIdx );

		//update ArenaRank
		Set_ArenaRank(sData.bMonthlyRanking);
	}

    /// <summary>
    /// Looks the user up in GameManager's mark dictionary and falls back to GAMEUSER_NONE when the
    /// user number is absent.
    /// </summary>
    public Define.eGMAEUSER GetUserMarkType()
    {
        int userNo = _sData.nUserNo;
        Define.eGMAEUSER _eGMAEUSER = Define.eGMAEUSER.GAMEUSER_NONE;
        if (GameManager.Instance._listGameMarkFP.ContainsKey(userNo) == true)
            _eGMAEUSER = GameManager.Instance._listGameMarkFP[userNo];
        return _eGMAEUSER;
    }


	public void SetTurnImgColor()
	{
	}

	/// <summary>
	/// Starts this seat's turn. The colour animation runs one second shorter than the turn. The
	/// animation frame time splits half the turn over 20 images: a 20 s turn gives 20/2/20 = 0.5 s
	/// per frame. IETimeBank_Delay then waits the full turn and starts the time bank only if the
	/// turn is still active.
	/// </summary>
	public void SetTurn( float fTurnTime )
	{
		_isAlphaTrun = false;

		_fFlashTime = 5.0f;

		_isTurn = true;
		_TurnKey.StartAniColor( fTurnTime - 1.0f );
		_UserTurnEffect.SetTurn( fTurnTime, _isMe );

		_fFixedTurnTime = fTurnTime;
		_fCurrentTurnTime = 0;
		_fFixedAniTime = fTurnTime / 2f / 20f;  // 정해진 턴시간에 이미지 20개임...
		_fCurrentAniTime = 0;
		
		StartCoroutine("IETimeBank_Delay");
    }

	uint _uiActionID;
	bool _isTurn = false;

	public void SetActionID( uint dwTableActionID )
	{
		_uiActionID = dwTableActionID;
	}

	public void UpdateStateBar()
	{
	}

	/// <summary>
	/// Applies a bet action from the server. TurnClear runs first, so the seat's turn ends even
	/// when the type is 0 or the seat is both sitting out and ready. The branches are tested in
	/// order and only the first whose BITCOMPARE test passes runs. A type that matches none resets
	/// _BetState to 0.
	/// </summary>
	public void SetBet( uint dwBetType )
	{ 
		TurnClear();

		if ( dwBetType == 0 ) return;

		if ( _isSitout && _isReady ) return;

		UpdateStateBar();

		_BetState = dwBetType;

        if (Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_SMALL_BLIND, dwBetType)) {
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CHIP_SMALL_BLIND, ServerID);
        }
        else if (Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_BIG_BLIND, dwBetType)) {
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CHIP_BIG_BLIND, ServerID);
        }
        else if (Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_ANTE, dwBetType)) {
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CHIP_BIG_BLIND, ServerID);
        }
        else if (Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_CHECK, dwBetType)) {
            if (this.IsMe)
            {
                Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.ACTION_CHECK, ServerID);
            }
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_CHECK, ServerID);
        }
        else if (Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_BET, dwBetType)) {
            if (this.IsMe)
            {
                Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.ACTION_BET, ServerID);
            }
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CHIP_MOVE_BET, ServerID);
        }
        else if (Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_CALL, dwBetType)) {
            if (this.IsMe)
            {
                Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.ACTION_CALL, ServerID);
            }
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CHIP_CALL, ServerID);
        }
        else if (Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_RAISE, dwBetType)) {
            if (this.IsMe)
            {
                Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.ACTION_RAISE, ServerID);
            }
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CHIP_RAISE, ServerID);
        }
        else if (Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_ALL_IN, dwBetType)) {
            // The all-in effect makes GetUserAllin return 0. Setting the global isAllinUser flag
            // means that, outside a final table, later all-in calls skip the other-player all-in
            // sound.
            _objAllinEffect.SetActive(true);
            if (this.IsMe)
            {
                Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.ACTION_ALLIN, ServerID);
            }
            if (GameManager.Instance.isTounaFinalTable == false) {
                    Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_OTHERPLAYER_ALLIN, 0);
            }
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CHIP_ALL_IN, ServerID);
            GameManager.Instance.isAllinUser = true;
        }
        else if (Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_ALLIN_CALL, dwBetType)) {
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CHIP_ALL_IN, ServerID);

            _objAllinEffect.SetActive(true);

            if (this.IsMe)
            {
                Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.ACTION_ALLIN);
            }

            // At a final table the other-player all-in sound plays for every all-in call.
            // Elsewhere it plays only while no all-in has yet been recorded in GameManager.
            if (GameManager.Instance.isTounaFinalTable == true) {
                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_OTHERPLAYER_ALLIN);
            }
            else
            {
                if (!GameManager.Instance.isAllinUser)
                {
                    Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_OTHERPLAYER_ALLIN);
                }
            }
            GameManager.Instance.isAllinUser = true;
        }
        else if (Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_FOLD, dwBetType)) {
            // Folding marks the seat out and darkens or hides its cards. The two fold cards then
            // animate using the seat's negated local position.
            SetUserFold();
            EvtUserCard_Fold();

            Vector3 InitUserpos = -this.myTrans.localPosition;
            _FoldCard[0].SetFoldCardAnimation( InitUserpos );
			_FoldCard[1].SetFoldCardAnimation( InitUserpos );

            if (IsMe)
            {
                Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.ACTION_FOLD);
            }
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CARD_FOLD);
        }
        else if (Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_ST_BET, dwBetType))
        {
        }
        else if (Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_STRADDLE, dwBetType))
        {
        }
        else if (Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_POST, dwBetType))
        {
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CHIP_MOVE_BET, ServerID);
        }
        else if (Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_RAISE_CAP, dwBetType))
        {
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CHIP_BIG_BLIND, ServerID);
        }
        else {
            _BetState = 0;
        }
	}
	
	/// <summary>
	/// After this, IsPlayActive, GetUserAllin and IsAllinBattleEffect all report the seat as out
	/// until Clear resets _isFold.
	/// </summary>
	public void SetUserFold()
	{
		_objFoldDarkBox.SetActive( true );
		_sprShowDownHand.gameObject.SetActive( false );
		_isFold = true;
	}

	#region win, showhand effect ctrl

	/// <summary>
	/// In run-it-twice mode the banner for the given run lights; otherwise the single winner
	/// animation plays and the index is ignored.
	/// </summary>
	public void SetWinner( int __iRITIdx )   
	{
		if ( _isRIT )
		{
			SetWinner_RIT(__iRITIdx);			
		}
		else
			_animObj_Winner.SetActive(true);

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_WINNER, ServerID);
    }

	public void SetJokboHi( int iPHHandHi, string strKicker )
	{
		
		SetJokbo ( 0, iPHHandHi, strKicker );
	}
	
	public void SetJokboLo( int iPHHandHi, string strKicker )
	{
		SetJokbo ( 1, iPHHandHi, strKicker );
	}
	
	public class UserHandInfo
	{
		public int index;
		public int iHand;
		public string strKicker;
		public float fLateTime;
	}
	
	/// <summary>
	/// Converts 11 to 14 to J, Q, K and A; any other grade prints as its number, for example 10
	/// becomes "10".
	/// </summary>
	private string CardGradeToString( int cardGrade )
	{
		string tempStr = "";		
		if ( cardGrade == 14 ) tempStr = "A";
		else if ( cardGrade == 11 ) tempStr = "J";
		else if ( cardGrade == 12 ) tempStr = "Q";
		else if ( cardGrade == 13 ) tempStr = "K";
		else tempStr = cardGrade.ToString();
		
		return tempStr;
	}

	/// <summary>
	/// Maps a PHPOINT hand rank to its label sprite. Any value not listed, including a negative
	/// one, gets the high-card sprite.
	/// </summary>
	private string FindSpriteHandFileName( int __iHand )
	{
		string strFileName = "";

		switch ( __iHand )
		{
		case (int)PHPOINT.PHPOINT_POKER_ROYALFLUSH :		// 로얄 플러쉬
			strFileName = "HnadRankingText_Royalflush";
			break;
		case (int)PHPOINT.PHPOINT_POKER_STRAIGHTFLUSH :		// 스트레이트 플러쉬
			strFileName = "HnadRankingText_Straightflush";
			break;
		case (int)PHPOINT.PHPOINT_POKER_FOUR :				// 포카드
			strFileName = "HnadRankingText_Four";
			break;
		case (int)PHPOINT.PHPOINT_POKER_FULLHOUSE :			// 풀하우스
			strFileName = "HnadRankingText_FullHouse";
			break;
		case (int)PHPOINT.PHPOINT_POKER_FLUSH :				// 플러쉬
			strFileName = "HnadRankingText_Flush";
			break;
		case (int)PHPOINT.PHPOINT_POKER_STRAIGHT :			// 스트레이트
			strFileName = "HnadRankingText_Straight";
			break;
		case (int)PHPOINT.PHPOINT_POKER_THREE :				// 트리플
			strFileName = "HnadRankingText_Three";
			break;
		case (int)PHPOINT.PHPOINT_POKER_TWOCARD :			// 투페어
			strFileName = "HnadRankingText_TwoPair";
			break;
		case (int)PHPOINT.PHPOINT_POKER_ONECARD :			// 원페어		
			strFileName = "HnadRankingText_OnePair";
			break;
		default :			
			strFileName = "HnadRankingText_HighCard";
			break;
		}

		return strFileName;
	}

	IEnumerator IEShowdownHand( UserHandInfo info )
	{

		// The mode is read when the coroutine runs. Because it runs immediately inside
		// StartCoroutine, this is the same _isRIT that SetJokbo just tested.
		if ( _isRIT )
		{			
			ShowdownHand_RIT(info.index, info.iHand, info.strKicker);
		}
		else
			ShowDownHand( info.iHand, info.strKicker );
		
		yield break;
	}
	
	void ShowDownHand( int iHand, string strKicker )
	{
		// Same keep-the-best rule as the run-it-twice path, applied to slot 0: a lower rank never
		// replaces a higher one already shown.
		if(_iHand[0] > iHand) return;

		string strFileName = FindSpriteHandFileName( (int)iHand );

		if(string.IsNullOrEmpty(strFileName))
		{
			_sprShowDownHand.gameObject.SetActive(false);
			_lbl_Kicker.text = "";
		}
		else
		{
			_sprShowDownHand.gameObject.SetActive(true);
			_sprShowDownHand.spriteName = strFileName;
			_lbl_Kicker.text = string.Format("({0})", strKicker);
		}
		
		_iHand[0] = iHand;
	}
	#endregion
	
	/// <summary>
	/// Empties the seat. Zeroing the user number makes USN read 0. Cards, effects, the queen mark
	/// and all per-hand state are then cleared.
	/// </summary>
	public void EvtUser_Out()
	{
		_isMe = false;
		_sData.nUserNo = 0;
		EvtUserCard_Erase();
		EvtUser_EffectErase();
		eff_QueenMark.gameObject.SetActive(false);
		Clear();
	}

	public void ResetCard( Transform tr )
	{
		// Only the cards created by InitUser are moved, up to bMaxCardCnt; the remaining slots
		// stay empty.
		for ( int i = 0; i < bMaxCardCnt; i++ )
		{
			_Card[i].SetParentPosZero( tr );
			_Card[i].InitCard();
		}
	}

	public GameObject _animObj_Winner;

	void EvtUser_EffectErase()
	{
		WinnerEffectErase_RIT();
		_animObj_Winner.SetActive(false);
		_animobj_LevelupTierUp.gameObject.SetActive(false);
		_animObj_WinMoney.gameObject.SetActive(false);
	}

    /// <summary>
    /// Resets per-hand state for the next deal. Clear_RIT must run before _isRIT is cleared so both
    /// run slots are hidden. The fold cards are re-parented under _trFoldCards at x = -25 and x =
    /// +25, then hidden.
    /// </summary>
    public void Clear()
    {
        Clear_RIT();

        _BetState = 0;
        _isFold = false;
        isOwnCard = false;
        _isShowdown = false;
        _isRIT = false;

        StateClear();
        ResetCardPos();

        _objFoldDarkBox.SetActive(false);

        _sprShowDownHand.gameObject.SetActive(false);

        // Allin Effect
        _objAllinEffect.SetActive(false);
		
		_FoldCard[0].SetParent(_trFoldCards);
		_FoldCard[1].SetParent(_trFoldCards);
		
		_FoldCard[0].transform.localPosition = new Vector3(-25, 0, 0);
		_FoldCard[1].transform.localPosition = new Vector3(25, 0, 0);
		
		_FoldCard[0].Hide();
		_FoldCard[1].Hide();

		EvtUser_SetTimeBank(0);
    }

    public void StateClear()
    {
        WinnerEffectErase_RIT();

		// _sData starts as a new record, so this return only applies if it was later set to null.
		// The run banners are hidden before the check either way.
		if ( _sData == null ) return;

		TurnClear();

		_animObj_Winner.SetActive(false);
    }

	public void TurnClear()
	{
		_isTurn = false;
		_isAniHurryup = false;

		_UserTurnEffect.DisableTurn();
		_TurnKey.DisableAni();

		// Both coroutines are started by string name, so these string-based stops can cancel them.
		StopCoroutine( "IETimeBank_Delay" );
		StopCoroutine( "IETimeBank_Sec" );

		SetTimeBank( false );
	}

	/// <summary>
	/// AddUserState and DelUserState change bits without refreshing the UI; callers run UpdateState
	/// afterwards, as EvtUser_SitoutNextHandCheck does. For example, state 0b0101 minus bit 0b0100
	/// leaves 0b0001.
	/// </summary>
	public void AddUserState( uint dwState )
	{
		_sData.dwSeatState |= dwState;
	}
	
	public void DelUserState( uint dwState )
	{
		_sData.dwSeatState &= ~dwState;		
	}

	public void	SetUserState( uint dwState )
	{
		_sData.dwSeatState = dwState;
		UpdateState();
	}

	public uint GetUserState()
	{
		return _sData.dwSeatState;
	}

	bool	_isReady;
	
	public void UpdateState()
	{
		// Sit-out is tested with BITCOMPARE, but ready is tested with BITCOMPAREEQUAL.
		_isSitout = Define.BITCOMPARE( (uint)Define.eSeatState.SEAT_STATE_SITOUT, _sData.dwSeatState );
		_isReady = Define.BITCOMPAREEQUAL( (uint)Define.eSeatState.SEAT_STATE_READY, _sData.dwSeatState );

		if ( ( _isSitout == true ) || ( _isReady == true ) )
		{
			_lblStateText.gameObject.SetActive( false );
		}

		// Order matters here. SetReady runs first; SetSitout(true) then overwrites the label with
		// the away text, while SetSitout(false) leaves the ready label alone when the seat is
		// ready.
		SetReady( _isReady );
		SetSitout( _isSitout );
	}

	public void SetDisconnectWait( uint dwLockTime )
	{
	}

	float _fFixedTurnTime = 0.0f;
	float _fFlashTime = 0.0f;

	/// <summary>
	/// Waits the whole turn length that SetTurn stored, then one more frame. It starts the time
	/// bank only if the turn has not been cleared in the meantime.
	/// </summary>
	IEnumerator IETimeBank_Delay()
	{
		yield return new WaitForSeconds( _fFixedTurnTime );

		if ( _isTurn )
		{
			yield return null;
			EvtUser_StartTimeBank();
		}
	}

	IEnumerator IETimeBank_Sec()
	{
		yield break;
	}

	public void EvtUser_StartTimeBank()
	{
	}

	public void EvtUser_SetTimeBank( byte bTime )
	{
	}
    
	public void SetTimeBank( bool isTimeBank )
    {
	}

	float _fCurrentTurnTime = 0.0f;
	bool  _isAniHurryup = false;

	float _fFixedAniTime = 0.0f; 
	float _fCurrentAniTime = 0.0f;
	uint  _BetState;

	public void UpdateTimeBank_Label()
	{		
	}

	public void SetSitout( bool bSitout )
	{		
		if ( bSitout )
		{
			_lblStateText.text = StringPack.GetString( "USER_STATE_AWAY" );
			_lblStateText.gameObject.SetActive( true );
			_lblName.gameObject.SetActive( false );
		}
		else
		{
			if ( _isReady == false )
			{
				_lblStateText.gameObject.SetActive( false );
				_lblName.gameObject.SetActive( true );
			}
		}

		UpdateStateBar();
	}

	public void SetReady( bool bReady )
	{
		if ( bReady )
		{
			_lblStateText.gameObject.SetActive( true );
			_lblStateText.text = StringPack.GetString( "USER_STATE_READY" );
			
			_lblName.gameObject.SetActive( false );
		}
		else
		{
			_lblStateText.gameObject.SetActive( false );
			
			_lblName.gameObject.SetActive( true );
		}

		UpdateStateBar();
	}

	public void EvtUserCard_SetNumber( byte[] bCard )
	{
		for ( int i = 0; i < bMaxCardCnt; i++ )
		{
			_Card[i].SetFrontCard( bCard[i] );
		}
	}

	/// <summary>
	/// ai 전용
	/// </summary>
	/// <param name="iCardIdx"></param>
	public void EvtUserCard_AddCard( int iCardIdx )
	{
		_isOwnCard = true;

		// Marks the seat as holding cards and slides this card to its anchor over 0.7 s. The
		// HandsOnCard message is optional for receivers.
		_Card[iCardIdx].SetParent( _trCard[ GetCardPosIdx(iCardIdx) ] );
		_Card[iCardIdx].SetMoveZero(0.7f);
		_Card[iCardIdx].IdentityQuaternion();

		SendMessage("HandsOnCard", SendMessageOptions.DontRequireReceiver);
	}

	public void EvtUserCard_Setting( byte bIdx, byte bCard )
	{
		_Card[bIdx].SettingCard( _trCard[ GetCardPosIdx(bIdx) ], bCard);
		_Card[bIdx].IdentityQuaternion();

		SendMessage("HandsOnCard", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Loops over the array's length, not bMaxCardCnt, so the array must not be longer than the
	/// number of cards InitUser created. Any non-zero card marks ownership, and zero entries are
	/// still passed to SettingCard.
	/// </summary>
	public void EvtUserCard_Setting( byte[] bCard )
	{
		for ( int i = 0; i < bCard.Length; i++ )
		{
			if ( bCard[i] > 0 ) _isOwnCard = true;

			_Card[i].SettingCard( _trCard[ GetCardPosIdx(i) ], bCard[i] );
			_Card[i].IdentityQuaternion();
		}
	}

	void EvtUserCard_Erase()
	{
		for ( int i = 0; i < bMaxCardCnt; i++ )
		{
			_Card[i].Hide();
		}
	}


	public void EvtUserCard_Dark(  )
	{
		for ( int i = 0; i < bMaxCardCnt; i++ )
		{
			_Card[i].SetDark();
		}
	}

	public void EvtUserCard_Fold()
	{
		for ( int i = 0; i < bMaxCardCnt; i++ )
		{
			// The local player's own cards stay visible but darkened; other players' cards are
			// hidden.
			if ( _isMe)
			{
				_Card[i].SetDark();
			}
			else
			{
				_Card[i].Hide();
			}
		}
	}

	public void EvtUserCard_ResetEdge()
	{
		for ( int i = 0; i < bMaxCardCnt; i++ )
		{
			_Card[i].SetEdgeReset();
		}
	}

	public void EvtUserCard_SetEdge( byte bCardNum )
	{
		_Card[bCardNum].SetEdge();
	}

	public void EvtUserCard_Turn()
	{
		for ( int i = 0; i < bMaxCardCnt; i++ )
		{
			_Card[i].TurnCard();
		}
	}
	
	public void EvtUserCard_OpenUserCard( int iCardIdx, byte bCard )
	{
		// Ownership is set before the zero check, so a 0 card still marks the seat as holding
		// cards and then returns without moving anything.
		_isOwnCard = true;
		
		if ( bCard == 0 ) return;

		if ( iCardIdx == 6 ) _Card[iCardIdx].Curver( true );

		_Card[iCardIdx].SetParent( _trCard[ GetCardPosIdx(iCardIdx) ] );
		_Card[iCardIdx].InitCard();
		_Card[iCardIdx].SetFrontCard( bCard );
		_Card[iCardIdx].SetToMoveTurn(0.7f,0f);
		SendMessage("HandsOnCard", SendMessageOptions.DontRequireReceiver);
	}
	
	public void EvtUserCard_CloseUserCard( int iCardIdx, byte bCard )
	{
		_isOwnCard = true;
		
		if ( bCard == 0 ) return;

		if ( iCardIdx == 6 ) _Card[iCardIdx].Curver( true );

		_Card[iCardIdx].SetParent( _trCard[ GetCardPosIdx(iCardIdx) ] );
		_Card[iCardIdx].InitCard();
		_Card[iCardIdx].SetFrontCard( bCard );
		_Card[iCardIdx].SetMoveZero(0.7f);
	}

	/// <summary>
	/// Moves the card to the open-card anchors through the same GetCardPosIdx mapping, so
	/// _trOpenCard must be laid out like _trBackCard. The card is flattened, moved over 0.5 s,
	/// given its face and turned.
	/// </summary>
	public void EvtUserCard_OpenResult( byte bCard, int iCardIdx )
	{
		Transform[] tr = _trOpenCard;
		
		_Card[iCardIdx].Curver( false );
		_Card[iCardIdx].SetParent( tr[ GetCardPosIdx(iCardIdx) ] );
		_Card[iCardIdx].InitCard();
		_Card[iCardIdx].SetMoveZero(0.5f);

		_Card[iCardIdx].SetFrontCard( bCard );

		_Card[iCardIdx].TurnCard();

		SendMessage("HandsOnCard", SendMessageOptions.DontRequireReceiver);	
	}

	public void EvtUser_Lock( byte bTime )
	{
		// A positive lock time shows the reconnecting label and runs a turn timer of that many
		// seconds; 0 restores the name. The 0 branch does not call TurnClear.
		if ( bTime > 0 )
		{
			_lblStateText.gameObject.SetActive( true );
			_lblStateText.text = StringPack.GetString( "USER_STATE_RECONNECTING" );
			_lblName.gameObject.SetActive( false );
			SetTurn( bTime );
		}
		else
		{
			_lblStateText.gameObject.SetActive( false );
			_lblName.gameObject.SetActive( true );
		}
	}

	public void EvtUser_AllinBattle()
	{
		_isShowdown = true;
	}

	#region LEVELUP & TIERUP Ani
	public GameObject _animobj_LevelupTierUp;
	public GameObject _animObj_WinMoney;
	public UILabel _lbl_WinMoney;
	public UILabel _lbl_DeductMoney;

	protected TweenPosition		_tpPos;		// 자리비움 애니메이션용

	/// <summary>
	/// Looks up the grade name for the new level and compares it with the cached one. A different
	/// name plays the tier-up effect, and the same name plays the level-up effect. It always
	/// returns true.
	/// </summary>
	public bool EvtUser_LevelUp( byte __level )
	{
		int levelup=(int)__level;

		string grade=GameManager.Instance.getUserGrade(levelup);

		bool isGradeChange = false;
		if(!myCurGrade.Equals(grade))
		{
			isGradeChange = true;
		}

		PlayEff_LevelUP(isGradeChange);

		EvtUser_UpdateLevel( __level , isGradeChange );
		
		return true;
	}

	public void EvtUser_UpdateLevel( byte _level , bool __isTierUp = false)
	{
		EvtUser_SetGrade( _level , __isTierUp);
    }

	/// <summary>
	/// Stores the level and updates the grade sprites. Team-pro users always show the master
	/// sprite. On a tier-up, the current sprite takes the next sprite's name after 3 s through a
	/// callback tied to this object. On a plain level-up, the level text and the level-up sprite
	/// are set. The grade name is cached at the end for the next comparison.
	/// </summary>
	public void EvtUser_SetGrade( byte _level , bool __isTierUp )
	{
		int level =(int) _level;

		this._sData.bUserLevel = _level;

		if (GetUserMarkType().Equals(Define.eGMAEUSER.GAMEUSER_TEAMPRO))
		{
			_sprGradeMark_Curr.spriteName = "master";
			_sprGradeMark_Next.spriteName = "master";
		}
		else if(__isTierUp)
		{
			_sprGradeMark_Curr.spriteName = GameManager.Instance.getUserGradeImgFileName(_level, false);
			_sprGradeMark_Next.spriteName = GameManager.Instance.getUserGradeImgFileName(level, false);

            UnityThread.WaitActionMono(this ,3f, ()=>{
				_sprGradeMark_Curr.spriteName = _sprGradeMark_Next.spriteName;
			});
		}
		else  
		{
			_lblLvUpText.text = _level.ToString();

			_sprGradeMark_Curr.spriteName = GameManager.Instance.getUserGradeImgFileName( level, false );

			_sprGradeMark_LvUp.spriteName = GameManager.Instance.getUserGradeImgFileName( level, true );
		}

        string grade=GameManager.Instance.getUserGrade(level);
		myCurGrade = grade;
	}
	#endregion
	
	/// <summary>
	/// Ignores blocked users. A message that is not an emoticon becomes a text bubble; an emoticon
	/// index restarts CEmoticon.
	/// </summary>
	public void EvtUser_ChatMsg(string msg)
	{
		if (GameManager.Instance.IsBlockUser(this.USN)) return;
		
		int emoticonIndex = GameManager.Instance.GetEmoticonIndex(msg);
		if (emoticonIndex == -1)
		{
			// Only one bubble exists per seat: the previous one is destroyed before a new one is
			// made.
			Destroy(_curChatBubble);

			string strCommunityItemName = PopupManager.Instance.GetCommunityItemName(msg);

			// The local user and right-facing seats get the right bubble; left-facing seats get
			// the left bubble. Each bubble rises 20 units over 0.5 s and is destroyed after 3 s.
			if (IsMe)
			{
				_curChatBubble = NGUITools.AddChild( _panelEmoticon, _ref_BubbleR );
				_curChatBubble.transform.localPosition = new Vector3( -70f, 40f, 0f );
				TweenPosition.Begin( _curChatBubble, 0.5f, new Vector3( -70f, 60f, 0f ) );
			}
			else
			{
				if ( _eStandPoint == ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L )
				{
					_curChatBubble = NGUITools.AddChild( _panelEmoticon, _ref_BubbleL );
					_curChatBubble.transform.localPosition = new Vector3( -70f, 40f, 0f );
					TweenPosition.Begin( _curChatBubble, 0.5f, new Vector3( -70f, 60f, 0f ) );
				}
				else
				{
					_curChatBubble = NGUITools.AddChild( _panelEmoticon, _ref_BubbleR );
					_curChatBubble.transform.localPosition = new Vector3( -90f, 40f, 0f );
					TweenPosition.Begin( _curChatBubble, 0.5f, new Vector3( -90f, 60f, 0f ) );
				}
			}
			
			// When the message names a community item, the item name is shown instead of the raw
			// text.
			if( strCommunityItemName.Equals("") == false)
			{
				_curChatBubble.SendMessage("SetChat", strCommunityItemName, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				_curChatBubble.SendMessage("SetChat", msg, SendMessageOptions.DontRequireReceiver);
			}
		  
			Destroy( _curChatBubble, 3f );            
		}
		else
		{
			// The emoticon coroutine destroys whatever _curEmoticon points to after 3 s. Stopping
			// the old run first keeps it from destroying a newer emoticon.
			StopCoroutine("CEmoticon");

			StartCoroutine("CEmoticon", emoticonIndex); 
		}
	}

	public void EvtUser_Ongoing()
	{
	}

	public void EvtUser_Standby()
	{
	}
	
    private GameObject _curLikeHeart;
    [SerializeField] private GameObject _ref_LikeHeart;
	public void EvtUser_SendLikeHeart(Vector3 __vec3TargetPos)
	{
		// Each call makes a new heart. It flies to the target over 1.5 s with an ease-out and is
		// destroyed at the end; earlier hearts still expire on their own timers.
		_curLikeHeart = NGUITools.AddChild( _panelEmoticon, _ref_LikeHeart );
		_curLikeHeart.transform.localPosition = Vector3.zero;
		iTween.MoveTo(_curLikeHeart, iTween.Hash("time", 1.5f, "position", __vec3TargetPos, "easeType", iTween.EaseType.easeOutExpo));
		Destroy( _curLikeHeart, 1.5f );  
	}
	
	public void EvtUser_SitoutNextHandCheck(bool isCheck)
	{
		if(isCheck)
		{
			// 쉬리분 다음판 체크
			this.AddUserState((uint)Define.eSeatState.SEAT_STATE_SITOUT_NEXTHAND);
		}
		else
		{
			// 취소
			this.DelUserState((uint)Define.eSeatState.SEAT_STATE_SITOUT_NEXTHAND);
		}
		this.UpdateState();
	}
	
	public void EvtUser_PixelPerfectCard()
	{
		
		// Walks all seven slots with a null check, so slots InitUser left empty are skipped.
		for ( int i = 0; i < _Card.Length; i++ ) 
		{
			if( _Card[i] != null)
			{
				_Card[i].SetPixelPerfectCard();
			}
		}
	}

	public void EvtUser_SetAwayIcon( byte bType )
	{
		UpdateState();
	}

	public void EvtUser_SelectCardDelete()
	{
	}
	
	public void EvtUser_Choice7GuInfo( byte bChoice7 )
	{
	}

	IEnumerator CEmoticon(int iEmoticonIdx)
	{
		GameObject item = AssignManager.Instance.GetEmoticon( iEmoticonIdx );
		if( null != item )
		{
			if( _curEmoticon != null )
				Destroy( _curEmoticon );
			
			Util.ChangeLayerAll( item, _panelEmoticon.layer );
			_curEmoticon = NGUITools.AddChild( _panelEmoticon, item );
			
			_curEmoticon.transform.localPosition = new Vector3( 0,0,0 ) ;
			// The local player's emoticon is full size; other seats show it at 0.8 scale.
			_curEmoticon.transform.localScale = _isMe ? Vector3.one : new Vector3(0.8f, 0.8f, 0.8f);

			yield return YieldCache.WaitForSeconds( 3f );
				
			Util.SafeDestroyGameObject( _curEmoticon );
		}
	}
	
    private GameObject _curChatBubble;
    [HeaderAttribute("Refrence")]
    public GameObject _ref_BubbleL;
    public GameObject _ref_BubbleR;
    private GameObject _curEmoticon;
	
	
	/// <summary>
	/// Shows the returned amount with a "+" prefix using the same money-type rule as SetPanMoney.
	/// InitDeductMoney clears the deduct area 2.5 s later.
	/// </summary>
	public void ReturnMoney( long lMoney )
	{
		Define.eMoneyType moneyType = Define.eMoneyType.MONEY_INGAME;
		if ( Define.BITGAMETOURNA( _GameKind ) || Define.BITGAMEKIND( (uint)Define.eGAMEKIND.BIT_GAMEKIND_HEADSUP, _GameKind ))
			moneyType = Define.eMoneyType.MONEY_TOURNA;
		_lbl_WinMoney.text = "+" + GameManager.Instance.ToStringMoney(lMoney, moneyType, false, true);
		_animObj_WinMoney.gameObject.SetActive( true );

		StartCoroutine("InitDeductMoney");
	}
	
	/// <summary>
	/// Replays the win-money animation with a blank label and schedules the same deduct-area reset.
	/// </summary>
	public void ReturnDeductMoney()
	{
		_lbl_WinMoney.text = " ";
		_animObj_WinMoney.gameObject.SetActive( true );

		StartCoroutine("InitDeductMoney");
	}


	
	/// <summary>
	/// Writes the deducted amount with a "D" prefix. The label is blanked by InitDeductMoney after
	/// ReturnMoney or ReturnDeductMoney.
	/// </summary>
	public void DeductMoney( long lMoney )
	{
		Define.eMoneyType moneyType = Define.eMoneyType.MONEY_INGAME;
		if ( Define.BITGAMETOURNA( _GameKind ) || Define.BITGAMEKIND( (uint)Define.eGAMEKIND.BIT_GAMEKIND_HEADSUP, _GameKind ))
			moneyType = Define.eMoneyType.MONEY_TOURNA;
		Debug.Log("DeductMoney lMoney:" + lMoney + " moneyType:" + moneyType + " " + GameManager.Instance.ToStringMoney(lMoney, moneyType, false, true));
		_lbl_DeductMoney.text = "D" + GameManager.Instance.ToStringMoney(lMoney, moneyType, false, true);		
	}

	IEnumerator InitDeductMoney()
	{
		yield return new WaitForSeconds(2.5f);
		// Closes the deduct area on the open scene's game UI; the scene must have a
		// GameSceneManager.
		SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>().gameUI.offDeductArea();
		_lbl_DeductMoney.text = " ";

		yield break;
	}

	public void OnUserBoxClick()
	{
	}

	IEnumerator IEUserInfo()
	{
		yield break;
	}

	public void EvtUser_InfoClick(GameObject obj)
	{
	}

	public virtual void SetLocalPosition( Vector3 __pos )
	{
		transform.localPosition = __pos;
	}

	public void ResetPosUserInfo()
	{
	}
	
	public void OnSendMessage()
	{
		PopupManager.Instance.CreatePopup_SendMessage( _sData.osNickName, _sData.nUserNo );
	}

	
	public void setAvatUrl(string url)
	{
	}

	/// <summary>
	/// The turn timers advance only while _isTurn is true. SetTurn resets them, and TurnClear stops
	/// them by clearing the flag.
	/// </summary>
	public void Update()
	{
		float fDT = Time.deltaTime;
		
		if ( _isTurn )
		{
			_fFlashTime		+= fDT;
			_fCurrentTurnTime	+= fDT;
		}
	}

	/// <summary>
	/// The object is turned off and on again so its animation restarts even if it was still
	/// playing. A tier-up plays the tier-up voice and clip; otherwise the level-up voice and clip
	/// play.
	/// </summary>
	public void PlayEff_LevelUP(bool isGradeChange)
	{
		if(isGradeChange == true)
		{
			_animobj_LevelupTierUp.gameObject.SetActive(false);
			_animobj_LevelupTierUp.gameObject.SetActive(true);
			Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.TIERUP);
			_animobj_LevelupTierUp.GetComponent<Animation>().Play("TierUp_Renewal");
		}
		else
		{
			_animobj_LevelupTierUp.gameObject.SetActive(false);
			_animobj_LevelupTierUp.gameObject.SetActive(true);
			Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.LEVELUP);			
			_animobj_LevelupTierUp.GetComponent<Animation>().Play("LevelUp_Renewal");
		}
	}

	public UISprite _sprGradeMark_LvUp;
	public UISprite _sprGradeMark_Curr;
	public UISprite _sprGradeMark_Next;
	public UILabel  _lblLvUpText;

	public ParticleSystem eff_QueenMark;
	public UILabel			_lbl_Kicker;

    public UISprite _spr_UserBox;

		// Arena

	public UISprite _spr_ArenaMark;
	/// <summary>
	/// Resets the user box to the default frame on the sprite and all three button states first. It
	/// then maps the rank to a grade: no grade hides the mark and stops there. If the mark lacks an
	/// lbl_ArenaRank child, the mark stays visible but keeps its old sprite.
	/// </summary>
	public void Set_ArenaRank( int __rank)
	{
		_spr_UserBox.spriteName = "default_frame";

		UIButton userBoxBtn = ((Component)_spr_UserBox).GetComponent<UIButton>();
		userBoxBtn.normalSprite = "default_frame";
		userBoxBtn.hoverSprite = "default_frame";
		userBoxBtn.pressedSprite = "default_frame";

		MonthlyArena.DEF.eGrade rankGrade = MonthlyArena.DEF.Get_GradeByRank(__rank);

		if(MonthlyArena.DEF.eGrade.NONE == rankGrade) // 요청받은형식이 __rank가 0일때 랭커프레임 제거임.
		{								   				    //_iRank는 보여주지 않는다고 하여, 조건문에서 뺌.			
			_spr_ArenaMark.gameObject.SetActive(false);
			return;
		}
		else
		{
			if(_spr_ArenaMark.gameObject.activeSelf == false)
				_spr_ArenaMark.gameObject.SetActive(true);				
		}

		Transform _lbl_Arena_RankMark = _spr_ArenaMark.transform.Find("lbl_ArenaRank");

		if(!_lbl_Arena_RankMark)
			return;

		string strUserBoxSpriteName = MonthlyArena.DEF.Get_SpriteName_UserBox(rankGrade);
		string strMarkSpriteName    = MonthlyArena.DEF.Get_SpriteName_Mark(rankGrade);

		// A non-empty frame name replaces the default frame on the sprite and on every button
		// state.
		if(strUserBoxSpriteName.CompareTo("") != 0)
		{
			_spr_UserBox.spriteName = strUserBoxSpriteName;

            UIButton btn_box = ((Component)_spr_UserBox).GetComponent<UIButton>();
            btn_box.normalSprite = strUserBoxSpriteName;
            btn_box.hoverSprite = strUserBoxSpriteName;
            btn_box.pressedSprite = strUserBoxSpriteName;
		}

		_spr_ArenaMark.spriteName = strMarkSpriteName;
		((Component)_lbl_Arena_RankMark).GetComponent<UILabel>().text = "" + __rank;
	}


    IEnumerator Scheduler_LevelUpEff() {
        yield return YieldCache.WaitForSeconds(1.0f);
    }

	// LevelUpEff
	private void EndEff()
	{
	}
	
	
	/// <summary>
	/// Shows a loading indicator, then requests this seat's profile. A gold room uses the gold
	/// profile request; any other room uses the normal one.
	/// </summary>
	public void Req_ProfileInfo()
	{

		int iUsn;

		if(this.IsMe == true)
		{
			iUsn = GlobalData.g_iMyUserNo;
		}
		else
		{
			iUsn = USN;
		}

        PopupManager.Instance.AddLoading();

        BaseGame curBaseGame = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>().gameUI.GetCurBaseGame();

        if(curBaseGame.isGoldRoom)
        {
            SendPacketManager.Send_LMCS_GoldUserProfileReq(iUsn);
        }
        else
        {
            SendPacketManager.Send_LMCS_UserProfileReq(iUsn);
        }
	}

	/// <summary>
	/// Tapping a seat sends the selected action emoticon when that mode is active, and otherwise
	/// opens the profile. Nothing happens if the open scene has no GameSceneManager.
	/// </summary>
	public void OnClickUserArea_Press()
	{

		GameSceneManager gameSceneManager = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();

		if(gameSceneManager != null)
		{
			if(gameSceneManager.CheckBackActionEmoticon() ==  true)
			{
				uint iItemIndex = gameSceneManager.GetCurActionIndex(); 
				Req_ActionEmoticon(iItemIndex);
			}
			else
			{
				Req_ProfileInfo();
			}
		}
	}

	public void EvtUser_TournaBadge_Show(TournamentBadgeController.E_BadgeKind __eBadgeKind)
	{
		_situationallyMsgIconController.DoShowBadge(__eBadgeKind);
	}	

	public void EvtUser_TournaBadge_Hide(TournamentBadgeController.E_BadgeKind __eBadgeKind)
	{
		_situationallyMsgIconController.DoHideBadge(__eBadgeKind);
	}

	public GameObject	trUserActive;
	/// <summary>
	/// Hiding the active marker also releases the hand-rank button. This happens only on a
	/// PlayableUser and only once the FIRST_HANDRANKING preference key exists.
	/// </summary>
	public void SetUserActive( bool isActive )
	{
		trUserActive.gameObject.SetActive( isActive );

		if(this.trUserActive.gameObject.activeSelf == false)
		{
			PlayableUser thisUser = this.GetComponent<PlayableUser>();
			if(null != thisUser && PlayerPrefs.HasKey("FIRST_HANDRANKING") == true)
				thisUser.OnRelease_BtnHandRank();
		}
	}

	public GameObject _go_NoLookAllIn;
	public void SetNoLookAllIn( bool flag )
	{
		_go_NoLookAllIn.SetActive( flag );
	}

	/// <summary>
	/// Which side of the table a seat faces. The field default is L.
	/// </summary>
	public enum ePHOTOSTAND_POINT
	{
		ePHOTOSTANDPOINT_R = 0,
		ePHOTOSTANDPOINT_L = 1,
	}
}
