/*
 * Shows the end-of-tournament summary popup: rank, prize, play statistics, a play-style radar
 * graph and the best hand. SetTournamentEnd stores the result and then calls three steps in order:
 * Init finds the UI parts by child path and hides the popup, InitDetail blanks the labels, and
 * UpdateDetail reads the break-time stats from GameManager, shows the popup and fills everything
 * in. If no break-time stats are cached, the popup closes instead of showing. On close it clears
 * those stats and either sends a connection-close packet for the server if the player still has a
 * seat there, or sends OnQuitGame to the open scene.
 */
using UnityEngine;

public class TournamentEnd : PopupBase
{
	/// <summary>
	/// These four values are set only by SetTournamentEnd; the rank picks the background and label
	/// text, the money and gold flag drive the prize label, and the server id is used by
	/// ClosePopup.
	/// </summary>
	private int _iServerId	= 0;
	private int _iRank		= 0;
	private long _lMoney	= 0L;
	private bool _isGoldMoneyType = false;
	
	public UITexture _UITextureBg;
	/// <summary>
	/// RefReshBG indexes this array by rank and can read index 3, so it needs at least four
	/// textures.
	/// </summary>
	public Texture2D[] TexBG;
	
	/// <summary>
	/// Cached by Init; OnOffTourna_UserInfo and the lookups depend on it, so Init must run before
	/// the other steps.
	/// </summary>
	private Transform myTF = null;
	
	/// <summary>
	/// Nine labels whose positions have fixed meanings in RefreshCenterCount (0 rank, 1 biggest
	/// chip, 2 rebuy, 3 re-entry, 4 add-on, 5 hands, 6 win rate, 7 raise, 8 fold); the right-hand
	/// array holds rank and prize.
	/// </summary>
	public UILabel[] _ArrCenterLabels = null;
	public UILabel[] _ArrRightLabels = null;
	
	public UISprite _sprBestHand = null;
	/// <summary>
	/// Five card sprites, filled in order from the cached best hand.
	/// </summary>
	public UISprite[] _sprCards = null;
	
	// 표정.
	public GameObject _refProfileRadarGraph = null;
	public Transform _Root_RadarGraph = null;		// position을 주기 위함.
	public ProfileRadar _ProfileRadar = null;		// 표정.

	protected override void Start()
	{
		base.Start();
	}

	public override void ClosePopup()
	{
		base.ClosePopup();
		PopupManager.Instance.AddLoading();
		// TourDown 판단.
		GameManager.Instance.ClearBreakTimeUIInfo();
		if (GameManager.Instance.GetMySeatNo(_iServerId) >= 0)	// 게이밍 사이트에 참여한 상태면.
			SendPacketManager.Send_MPBT_ConnectClose(_iServerId);	// 퇴장 보내기.
		else
			SceneManager.Instance.getOpenScene.SendMessage("OnQuitGame", _iServerId, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Overridden with an empty body, so a curtain tap does nothing here.
	/// </summary>
	public override void OnClickedCurtain() {}

	/// <summary>
	/// Also empty, so the escape key does nothing here.
	/// </summary>
	public override void RunEscapeKeyEvent() {}
	
	public void RelayData()
	{
		
	}

	/// <summary>
	/// The parameters share the field names, hence the this. prefix. Init must come first because
	/// InitDetail and UpdateDetail use the labels and sprites that it resolves.
	/// </summary>
	public void SetTournamentEnd( int _iServerId, int _iRank, long _lMoney, bool __isGoldMoneyType )
	{
		this._iServerId = _iServerId;
		this._iRank = _iRank;
		this._lMoney = _lMoney;
		this._isGoldMoneyType = __isGoldMoneyType;
		
		// Create
		this.Init();
		
		// Init
		this.InitDetail();
		
		// Update
		this.UpdateDetail();
	}

	private void CreateProfileRadar()
	{
		// Creates the radar only once; later calls reuse the existing instance.
		if( _ProfileRadar == null || null == _ProfileRadar )
		{
			// instantiate
			GameObject go_clone = Instantiate(_refProfileRadarGraph) as GameObject;
			// Parented under _Root_RadarGraph so that the clone takes its position from that
			// anchor.
			go_clone.transform.parent = _Root_RadarGraph;
			_ProfileRadar	= go_clone.GetComponent<ProfileRadar>();
		}
	}
	
	/// <summary>
	/// Keeps references set in the inspector and looks up only those arrays or sprites that are
	/// null or empty.
	/// </summary>
	public void Init()
	{
		if( null == myTF )
			myTF = transform;
		myTF.localPosition	= Vector3.zero;
		myTF.localScale		= Vector3.one;
		
		if( _ArrCenterLabels == null || _ArrCenterLabels.Length == 0 )
		{
			_ArrCenterLabels	= new UILabel[9];
			for( int i = 0; i < _ArrCenterLabels.Length; i++ )
			{
				// For i = 0 this gives "Anchor/Center/lbl_Counts/lbl_Count01", and for i = 8 it
				// gives "lbl_Count09". Every one of these child paths must exist.
				string sFind = string.Format( "{0}{1}", "Anchor/Center/lbl_Counts/lbl_Count", (i+1).ToString("00") );
				_ArrCenterLabels[i] = myTF.Find(sFind).GetComponent<UILabel>();
			}
		}
		if( _ArrRightLabels == null || _ArrRightLabels.Length == 0 )
		{
			_ArrRightLabels	= new UILabel[2];
			for( int i = 0; i < _ArrRightLabels.Length; i++ )
			{
				string sFind = string.Format( "{0}{1}", "Anchor/Right/lbl_Counts/lbl_Count", (i+1).ToString("00") );
				_ArrRightLabels[i] = myTF.Find(sFind).GetComponent<UILabel>();
			}
		}
		
		if( null == _sprBestHand )
			Util.SafeFindComponent<UISprite>(ref _sprBestHand, myTF, "Anchor/Right/Group_Best/spr_BestHand_Bg");
		if( _sprCards == null || _sprCards.Length == 0 )
		{
			_sprCards = new UISprite[5];
			for( int i = 0; i < _sprCards.Length; i++ )
			{
				// Card names are not zero-padded and start at 0, so the paths run from
				// "spr_BestHand_Card_0" to "spr_BestHand_Card_4".
				string sFind = string.Format( "{0}{1}", "Anchor/Right/Group_Best/spr_BestHand_Card_", i.ToString() );
				Util.SafeFindComponent<UISprite>(ref _sprCards[i], myTF, sFind);
			}
		}
			
		
		// Assigning with = replaces any earlier handler, so calling Init again does not stack
		// click handlers.
		myTF.Find("Anchor/Left/Spr_Help").GetComponent<UIEventListener>().onClick = OnClickHelpRadar;
		myTF.Find("Anchor/Right/Spr_Help").GetComponent<UIEventListener>().onClick = OnClickHelpBestHand;
		
		// UI Off
		OnOffTourna_UserInfo(false);
	}
	
	/// <summary>
	/// Resets the labels and the best-hand sprite to a blank state before UpdateDetail fills them.
	/// </summary>
	private void InitDetail()
	{
		InitCenterCount();
		InitRightCount();
		InitBestHands();
	}
	
	private void UpdateDetail()
	{
		// Refresh
		MPSC_BreakTimeUIInfoRes _pstBreakTimeUIInfo_Recv	= GameManager.Instance.GetBreakTimeUIInfo();
		// Without break-time info, the popup closes while it is still hidden, and nothing below
		// runs.
		if( null == _pstBreakTimeUIInfo_Recv )
		{
			ClosePopup();
			return;
		}
		
		// UI On
		OnOffTourna_UserInfo(true);
		
		// radar graph create.
		CreateProfileRadar();
		
		// profile
		float fTotal	= _pstBreakTimeUIInfo_Recv.dwTourRaiseCount + _pstBreakTimeUIInfo_Recv.dwTourCallCount + _pstBreakTimeUIInfo_Recv.dwTourFoldCount + _pstBreakTimeUIInfo_Recv.dwTourCheckCount;
		// Each action becomes a whole percent of all actions, truncated by the byte cast. For
		// example, raise 3, call 4, fold 2 and check 1 give a total of 10, so the ratios are 30,
		// 40, 20 and 10. With thirds, each ratio truncates to 33, so the four can sum to less than
		// 100.
		byte btRaiseRatio	= (byte)((float)_pstBreakTimeUIInfo_Recv.dwTourRaiseCount / fTotal * 100.0f);
		byte btCallRatio	= (byte)((float)_pstBreakTimeUIInfo_Recv.dwTourCallCount / fTotal * 100.0f);
		byte btFoldRatio	= (byte)((float)_pstBreakTimeUIInfo_Recv.dwTourFoldCount / fTotal * 100.0f);
		byte btCheckRatio	= (byte)((float)_pstBreakTimeUIInfo_Recv.dwTourCheckCount / fTotal * 100.0f);
		// The data goes in first, then the radar is updated, then its animation starts.
		_ProfileRadar.InitData( btRaiseRatio, btCallRatio, btFoldRatio, btCheckRatio );
		_ProfileRadar.UpdateProfileRadar( 0.0f, 0.0f, 1.5f, 163, 0 );
		_ProfileRadar.StartDirRadar();
		
		RefReshBG();
		
		// Refresh count label.
		RefreshCenterCount();
		
		// Refresh BestHandArea.
		RefreshBestHands();
		
		// Refresh count label.
		RefreshRightCount();
	}
	
	private void RefReshBG()
	{
		// Maps rank to background: rank 1 uses TexBG[0], rank 2 uses [1], ranks 3 and 4 use [2],
		// and rank 5 or higher uses [3]. A rank beyond the array length falls back to index 3.
		if( 5 <= _iRank )
		{
			_UITextureBg.mainTexture	= TexBG[ 3 ];
		}
		else if( 3 < _iRank && 5 > _iRank )
		{
			_UITextureBg.mainTexture	= TexBG[ 2 ];
		}
		else if( TexBG.Length <= _iRank - 1 )
		{
			_UITextureBg.mainTexture	= TexBG[ 3 ];
		}
		else
		{
			_UITextureBg.mainTexture	= TexBG[ _iRank - 1 ];	
		}
		
	}
		
	private void InitCenterCount()
	{
		// Starts at index 2, so the rank and biggest-chip labels keep their text until
		// RefreshCenterCount.
		for( int i = 2; i < _ArrCenterLabels.Length; i++ )
			_ArrCenterLabels[i].text = "";
	}
	
	private void RefreshCenterCount()
	{
		// 값.
		MPSC_BreakTimeUIInfoRes _pstBreakTimeUIInfo_Recv	= GameManager.Instance.GetBreakTimeUIInfo();
		// Re-reads the break-time info instead of taking it from UpdateDetail, so it checks for
		// null again.
		if( null == _pstBreakTimeUIInfo_Recv )
		{
			ClosePopup();
			return;
		}
		
		float fTotal	= _pstBreakTimeUIInfo_Recv.dwTourRaiseCount + _pstBreakTimeUIInfo_Recv.dwTourCallCount + _pstBreakTimeUIInfo_Recv.dwTourFoldCount + _pstBreakTimeUIInfo_Recv.dwTourCheckCount;
		// 최종결과.
		if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
		{

			// English uses the ordinal form from GetOrdinalSuffix; other languages format the
			// localized string with the rank as {0}.
			_ArrCenterLabels[0].text = GameManager.Instance.GetOrdinalSuffix(_iRank);
		}
		else
		{
			_ArrCenterLabels[0].text = string.Format (StringPack.GetString ("STRING_DETAILINFO_RANK_OTHER"), _iRank);
		}
		// 일단 MyBiggestChip.
		_ArrCenterLabels[1].text = _pstBreakTimeUIInfo_Recv.n64MyBiggestChip.ToString();
		// 리바이/재진입
		int iAddonTotalCount	= GameManager.Instance.GetAddonTotalCount();
		// btReBuy and btReEntry are the allowed totals; iRebuy and btReentry are the counts used.
		// A total of 255 is shown as ∞. For example, 2 rebuys with a limit of 3 show "2/3", and
		// with a limit of 255 they show "2/∞".
		int btReBuy				= GameManager.Instance.GetRebuyTotalCount();
		int btReEntry			= GameManager.Instance.GetReEntryTotalCount();

		int iRebuy				= _pstBreakTimeUIInfo_Recv.wRebuyCount;
		int iAddon				= _pstBreakTimeUIInfo_Recv.wAddonCount;
		byte btReentry			= _pstBreakTimeUIInfo_Recv.bReEntryCount;
		if( 255 == btReBuy )
			_ArrCenterLabels[2].text = string.Format( "{0}/∞", iRebuy );
		else
			_ArrCenterLabels[2].text = string.Format( "{0}/{1}", iRebuy, btReBuy );
		if( 255 == btReEntry )
			_ArrCenterLabels[3].text = string.Format( "{0}/∞", btReentry );
		else
			_ArrCenterLabels[3].text = string.Format( "{0}/{1}", btReentry, btReEntry );
		// 애드온.
		_ArrCenterLabels[4].text = string.Format( "{0}/{1}", iAddon, iAddonTotalCount );
		
		// 핸드 수
		_ArrCenterLabels[5].text = _pstBreakTimeUIInfo_Recv.dwTotalHandCount.ToString();
		
		// 승률.
		float fWinRate	= 0 < _pstBreakTimeUIInfo_Recv.dwTotalHandCount ? (float)_pstBreakTimeUIInfo_Recv.dwWinHandCount/(float)_pstBreakTimeUIInfo_Recv.dwTotalHandCount*100.0f : 0.0f;
		// The ternary guards against zero hands, which gives 0%. For example, 7 wins in 20 hands
		// gives 35, shown as "35%" because F0 rounds.
		_ArrCenterLabels[6].text = string.Format("{0:F0}%", fWinRate );
		// 레이즈.
		byte btRaiseRatio	= (byte)((float)_pstBreakTimeUIInfo_Recv.dwTourRaiseCount / fTotal * 100.0f);
		_ArrCenterLabels[7].text = string.Format("{0}%", btRaiseRatio );
		// 폴드.
		byte btFoldRatio	= (byte)((float)_pstBreakTimeUIInfo_Recv.dwTourFoldCount / fTotal * 100.0f);
		_ArrCenterLabels[8].text = string.Format("{0}%", btFoldRatio );
	}
	
	private void InitRightCount()
	{
		_ArrRightLabels[0].text = "";
		_ArrRightLabels[1].text = "";
	}
	
	private void RefreshRightCount()
	{
		// 최종결과.
		if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
		{
			
			_ArrRightLabels[0].text = GameManager.Instance.GetOrdinalSuffix(_iRank);
		}
		else
		{
			_ArrRightLabels[0].text = string.Format (StringPack.GetString ("STRING_DETAILINFO_RANK_OTHER"), _iRank);
		}
		
		// 재화
		Define.eMoneyType eMoneyType	= _isGoldMoneyType ? Define.eMoneyType.GOLD : Define.eMoneyType.GAME;
		// The gold flag chooses between the gold and game-money formats for the prize amount.
		_ArrRightLabels[1].text	= GameManager.Instance.ToStringMoney_FullExp(_lMoney, eMoneyType);
	}
	
	private void InitBestHands()
	{
		if( null != _sprBestHand )
			if( null != _sprBestHand )
				_sprBestHand.spriteName = "Profile_besthand_basic";
	}
	
	private void RefreshBestHands()
	{
		// The best-hand cache comes from GameManager, and a null result means no best hand is
		// recorded.
		BestHandCached pstBestHandCached	= GameManager.Instance.GetdBestHandCached();
		
		if( null != pstBestHandCached )
		{
			if( null != _sprBestHand )
				_sprBestHand.spriteName	= GetBestHandSpriteName( pstBestHandCached.dwHand );
			
			// One sprite per cached card, in list order; the loop skips when there are no card
			// sprites.
			for( int i = 0; i < pstBestHandCached.listHands.Count; i++ )
			{
				if( 0 == _sprCards.Length )
					continue;
				
				_sprCards[i].spriteName	= GameManager.Instance.GetCardFileName( pstBestHandCached.listHands[i] );
			}
		}
		else
		{
			// With no cached best hand, the sprite falls back to the same default that
			// InitBestHands sets.
			if( null != _sprBestHand )
				_sprBestHand.spriteName	= "Profile_besthand_basic";
		}
	}

	/// <summary>
	/// Matches the hand value exactly against single values, so any other value, including 0, shows
	/// the high-card sprite.
	/// </summary>
	private string GetBestHandSpriteName(uint bestHand)
	{
		string s;
		switch (bestHand)
		{
		case 2048:	// Royal Flush
			s = "Profile_besthand_royalflush";
			break;
			
		case 1024:	// Straight Flush
			s = "Profile_besthand_straightflush";
			break;
			
		case 512:	// Four of a kind (Four Cards)
			s = "Profile_besthand_fourofakind";
			break;
			
		case 256:	// Full House
			s = "Profile_besthand_fullhouse";
			break;
			
		case 128:	// Flush
			s = "Profile_besthand_flush";
			break;
			
		case 64:	// Straight
			s = "Profile_besthand_straight";
			break;
			
		case 32:	// Three of a Kind (Triplet)
			s = "Profile_besthand_threeofakind";
			break;
			
		case 16:	// Two Pair
			s = "Profile_besthand_twopair";
			break;
			
		case 8:		// One Pair
			s = "Profile_besthand_onepair";
			break;
			
		default:
			s = "Profile_besthand_highcard";
			break;
		}
		return s;
	}

	private void OnOffTourna_UserInfo(bool b)
	{
		// Toggles the whole popup object, so it stays hidden from Init until UpdateDetail finds
		// break-time info.
		myTF.gameObject.SetActive( b );
	}

	public void OnClickHelpRadar( GameObject obj ){
		string _strTitle = StringPack.GetString("STRING_PLAYER_TYPE_TOOLTIPTITLE");
		string _strContent = StringPack.GetString("STRING_BREAKTIME_RECORD_TOOLTIP");
		
		// Tooltip anchored at the clicked help icon, 320 by 200 in size.
		Singleton<ToolTip>.Instance.Open(obj.transform, new Vector2(320f, 200f), _strTitle, _strContent);
	}
	
	public void OnClickHelpBestHand( GameObject obj ){
		string _strTitle = StringPack.GetString("STRING_BREAKTIME_RECORD_HIGHHANDTIP2");
		string _strContent = StringPack.GetString("STRING_BREAKTIME_RECORD_HIGHHANDTIP");
		
		// Uses a TopRight pivot because this help icon sits in the right anchor, and the tooltip
		// is slightly wider.
		Singleton<ToolTip>.Instance.Open(obj.transform, new Vector2(340f, 200f), _strTitle, _strContent, UIWidget.Pivot.TopRight);
	}
}
