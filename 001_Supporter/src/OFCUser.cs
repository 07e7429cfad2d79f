using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One seat at the open-face table: seat data, turn timer, away state and the deal and arrangement
/// of this player's cards.
/// </summary>
public class OFCUser : MonoBehaviour
{
	// 서버에서 받은 고유키
	protected int _iServerId = 0;
	public int ServerID{
		get{
			return _iServerId;
		}
	}

	public GameObject _objDealPos;

	// OFC UserArea
	public OFCUserArea _UserArea;
	
	// OFC CardArea
	public OFCCardArea _CardArea;

	// seat_userdata
	private MS_SeatData2 _sData = new MS_SeatData2();

	private bool _isMe = false;

	public byte _bSerSeatNum = 0; // serverSeatNum
	public byte _bClientServerNum = 0; // serverSeatNum=>clientSeatNum
	public bool _isFoul = false;

	private bool _isAnimation = false;
	
	/// <summary>
	/// Adding 3 keeps seat differences from -3 upward non-negative before the modulo, e.g. server
	/// seat 0 seen from my seat 2 gives -2 + 3 = 1, so slot 1.
	/// </summary>
	private byte GetLimitSeat( int iSeat )
	{
		iSeat = iSeat + 3;
		return ((byte)(iSeat % 3));
	}

	public bool GetAnimation()
	{
		return _isAnimation;
	}

	public MS_SeatData2 GetUserData()
	{
		return _sData;
	}
		
	public void AddUserState(uint dwState)
	{
		_sData.dwSeatState |= dwState;
	}
	public void DelUserState(uint dwState)
	{
		_sData.dwSeatState &= ~dwState;
	}

	public void Init( int iServerID , byte bSeat )
	{
		_iServerId = iServerID;
		_bSerSeatNum = bSeat;

		SetClientPos(bSeat);
		_bClientServerNum = bSeat;

		_UserArea.Init( iServerID , bSeat );
		_CardArea.Init( iServerID , bSeat );
	}

	public void Evt_ResetGame()
	{
		_UserArea.DeleteFantasyLandEffect();
		_CardArea.ResetGame();

		_isFoul = false;
	}

	public byte CheckHandCard()
	{
		return _CardArea.CheckHandCard();
	}

	// 보드카드 위치를 정한다
	public void ResetPos( int bMySeat )
	{
		// Slot 0 is the local player's position; slots 1 and 2 are the other two seats.
		Vector3[] vecUser = { new Vector3 (236, -248, 0) , new Vector3 (-550, 160, 0) , new Vector3 (553,161, 0) };
			
		// 상대적인 위치
		byte bTemp = GetLimitSeat( (int) (_bSerSeatNum - bMySeat));
		// This must run before the indexing below, since it sets _bClientServerNum to the relative
		// slot.
		SetClientPos( bTemp );

		this.gameObject.transform.localPosition = vecUser[_bClientServerNum];
	}

	/// <summary>
	/// Sets the client position.
	/// </summary>
	/// <param name="bSeat">B seat.</param>
	void SetClientPos(byte bSeat)
	{
		_bClientServerNum = bSeat;
		
		// 카드덱 위치
		_CardArea.SetClientPos(bSeat);
	}

	// 파울이 되었는지
	public bool IsFoul()
	{
		return _isFoul;
	}

	// IngamePlayer만 착석버튼을 보여준다
	public void ShowSitButton(bool isShow)
	{
		if( _sData.nUserNo == 0)
			_UserArea.ShowSitButton( isShow );
		
	}

	// 아래쪽 카드 정보 가져오기
	public byte UnderCard()
	{
		return _CardArea.UnderCard();
	}


	// 하단 카드의 정보를 가져온다
	public DRATATIA_OFCBCard GetMyBCard()
	{
		// Every board card is copied in order, empty slots included, but bCount holds only the
		// non-zero (already placed) ones.
		DRATATIA_OFCBCard rBCard = new DRATATIA_OFCBCard();

		// 카드 정보 넣는다
		int iCount = 0;
		List<byte> listCard = _CardArea.GetBCardList();

		// 이미 lock 된 카드가 있으면 미리 카운트 한다
		int iAlready = 0;
		
		foreach( byte bCard  in listCard)
		{
			if( bCard >0)
				iAlready++;

			// The list from the card area must not be longer than the packet's bCard array.
			rBCard.bCard[iCount] = bCard;
			iCount++;
		}
		rBCard.bCount = (byte) iAlready; 

		return rBCard;
	}

	// 뭉쳐진 카드 정보를 가져온다
	public DRATATIA_OFCHCardFPos GetMyHCardFPos()
	{
		DRATATIA_OFCHCardFPos rHCardFPos = new DRATATIA_OFCHCardFPos();
		
		// The same position list feeds both the fantasy and the normal packet layouts.
		List<byte> listHCardPos = _CardArea.GetHCardPosList();
		rHCardFPos.bCount = (byte)listHCardPos.Count;
		
		int iIdx = 0;
		foreach( byte bCard in listHCardPos)
		{
			rHCardFPos.bPos[iIdx] = bCard;
			iIdx++;
		}

		return rHCardFPos;
	}

	// 손에쥔 카드의 위치 정보를 가져온다
	public DRATATIA_OFCHCardPos GetMyHCardPos()
	{
		DRATATIA_OFCHCardPos rHCardPos = new DRATATIA_OFCHCardPos();

		List<byte> listHCardPos = _CardArea.GetHCardPosList();
		rHCardPos.bCount = (byte)listHCardPos.Count;

		int iIdx = 0;
		foreach( byte bCard in listHCardPos)
		{
			rHCardPos.bPos[iIdx] = bCard;
			iIdx++;
		}
		return rHCardPos;
	}




	/////////////////////////////////////////////////////
	///  Receiver Event
	/////////////////////////////////////////////////////
	
	// user enter
	public void EvtUser_EnterUser( MS_SeatData2 data, ushort wTurnTime )
	{
		// Seat data without a valid user number is ignored.
		if (data.nUserNo <= 0)
			return;

		_sData = data;
		// Store the turn time before SetTime below displays it.
		_wFixTurnTime = wTurnTime;

		// _isMe is only ever set true here; it is cleared again in Evt_OutUser.
		if( _sData.nUserNo == GlobalData.g_iMyUserNo )
		{
			_isMe = true;
		}

		_UserArea.SetName( data.osNickName );
		_UserArea.SetPanMoney( data.n64Account );

		if( _isMe )
		{
			_UserArea._colUserArea.enabled = true;
		}

		// 국가 set
		_UserArea.SetFlag(data.szCountry);

		// 이미지를 불러온다
		_UserArea.SetPhotoTexture(data.nUserNo);
		_UserArea.SetTime( _wFixTurnTime );

		UpdateState();
	}

	short _sTime = 0;
	ushort _wFixTurnTime = 0;
	public ushort GetTime()
	{
		return (ushort) _sTime;
	}

	// user set time
	public void EvtUser_SetTime( ushort wTime , bool isTurn )
	{
		_sTime = (short)wTime;
		_UserArea.SetUserTurn( isTurn );

		// The countdown is started and stopped by name so that StopCoroutine(string) can reach it
		// from anywhere in this class.
		if (isTurn)
		{
			// Vibrates and starts counting only if the time given is not already below zero.
			if( CheckTime () )
			{
				if( (_isMe == true) && ( GameManager.Instance.GetOption( stOPTION_DATA.eGameOption.GAME_OPTION_VIBRATION)))
				{
					Handheld.Vibrate();
				}

				StopCoroutine( "IETurnTime" );
				StartCoroutine( "IETurnTime" );
			}
		}
		else
		{
			StopCoroutine( "IETurnTime" );
		}

		UpdateTime();
	}

	// Turn TimeOut
	IEnumerator IETurnTime()
	{
		yield return YieldCache.WaitForSeconds(1.0f);

		// Each tick runs for one second and starts the next tick while time is left, so only one
		// tick chain runs per turn.
		--_sTime;
		if (CheckTime ())
		{
			StartCoroutine( "IETurnTime" );
		}

		UpdateTime();
	}

	bool CheckTime()
	{
		bool isLoop = true;
		// On the first tick below zero, time is clamped to 0 and the parent gets OnTimeOut once
		// with the server seat number.
		if (_sTime < 0)
		{
			_sTime = 0;
			StopCoroutine( "IETurnTime" );
			this.gameObject.transform.parent.SendMessage( "OnTimeOut" , _bSerSeatNum , SendMessageOptions.DontRequireReceiver );
			isLoop = false;
		}
		return isLoop;
	}

	void UpdateTime()
	{
		_UserArea.SetTime( (ushort)_sTime );
	}

	// state 에 따라 action visible
	public void UpdateState()
	{
		// sitout 여부
		bool isSitout = Define.BITCOMPARE((uint)Define.eUserSetState.seat_sitout | (uint)Define.eUserSetState.seat_nextsitout, _sData.dwSeatState );

		// ready 여부
		bool isReady = !Define.BITCOMPARE((uint)Define.eUserSetState.seat_ready, _sData.dwSeatState);

		_UserArea.SetReady( isReady );    // 변경 시켜줌.
		_UserArea.SetSitout( isSitout ); // 변경 시켜줌.
		UpdateAwayIcon();
	}
	// user state change
	public void EvtUser_SetState( uint dwState )
	{
		_sData.dwSeatState = dwState;
		UpdateState();
	}

	// user set paymoney
	public void EvtUser_SetPanMoney( long money )
	{
		_UserArea.SetPanMoney( money );
	}

	byte _bAwayIcon = 0;

	// event none auto check
	public void EvtUser_SetNextHandIcon( byte bType )
	{
		_bAwayIcon = bType;
		UpdateAwayIcon();
	}

	// userset away
	public void EvtUser_SitOut( bool isSitOut )
	{
		if (isSitOut)
		{
			AddUserState( (uint)Define.eUserSetState.seat_sitout );
		}
		else
		{
			DelUserState( (uint)Define.eUserSetState.seat_sitout );
		}
		UpdateState();
	}

	public void UpdateAwayIcon()
	{
		// Both icons are cleared first so that at most one of them is shown.
		_UserArea.AwaySmallIcon( (byte)0 );
		_UserArea.AwayIcon( (byte)0 );

		if( Define.BITCOMPARE((uint)Define.eUserSetState.seat_sitout, _sData.dwSeatState ) || Define.BITCOMPARE((uint)Define.eUserSetState.seat_nextsitout, _sData.dwSeatState ))
		{
			// sitout 여부
			if( Define.BITCOMPARE((uint)Define.eUserSetState.seat_player, _sData.dwSeatState) )
			{
				_UserArea.AwaySmallIcon(_bAwayIcon);
			}
			else
			{
				_UserArea.AwayIcon(_bAwayIcon);
			}
		}
	}
	

	// userset FantasyLand
	public void Evt_SetFantasyLand()
	{
		_UserArea.EvtFantasyLand();

		if (_isMe == false)
		{
			_CardArea.SetEvent(3);
		}
	}
	
	// userset FantasyLand
	public void Evt_SetNextFantasyLand()
	{
		_UserArea.EvtNextFantasyLand();
	}

	// 카드UI에만 적용하고 초기화 하지 않는다
	public void EvtUser_ChatMsg(string msg)
	{
		_UserArea.EvtUser_ChatMsg(msg);
	}





	/////////////////////////////////////////////////////
	///  Receiver Event (CardReceiver)
	/////////////////////////////////////////////////////
	List<byte> _listbHandCard = new List<byte>();

	/// <summary>
	/// Returns true only for the local player when fouled or out of time; returns false otherwise,
	/// including for other players.
	/// </summary>
	public bool EvtCard_FantasyMakingHandReq( DRATATIA_OFCHCardF rHCard)
	{
		// 손에 든 카드 위치를 초기화 한다
		_CardArea.ClearHCard();

		// 리스트에 카드를 넣는다
		_listbHandCard.Clear();
		// The list is refilled before the deal coroutine starts, because that coroutine enumerates
		// it; changing the list while it runs makes List enumeration throw.
		for( byte i = 0 ; i < rHCard.bCount ; i++ )
		{
			_listbHandCard.Add(rHCard.bCard[i] );
		}

		// clientCard 리스트 정보를 최신화 해둔다
		_CardArea.SetHandListReg( _listbHandCard );

		// The local player sees the hand dealt; other players get the cards dealt straight to
		// their boards.
		if( _isMe )
		{
			// 카드 분배
			StartCoroutine( "IEDistributtionHCard" );
		}
		else
		{
			StartCoroutine( "IEDistributtionBCard" );
		}

		// 나만 타임아웃 처리 한다 
		if( _isMe )
		{
			bool isTurn = GetTime() > 0;

			// 파울이면 보드에서 노출 시키지 않는다
			if ( IsFoul() || isTurn == false )
				return true;

			// The sort button appears only from five cards up.
			if( _listbHandCard.Count >= 5 )
			{
				_CardArea.ShowSortButton( OFCCardArea.eCACRD_SORTTYPE.eCard_Sort_Number );
			}
			// 나만 RPC를 보낸다
			_CardArea.BoardCardUnLock();           
		}
		return false;
	}


	IEnumerator IEDistributtionBCard()
	{
		_isAnimation = true;
		
		// Cards are dealt one every 0.1 s, with a 0.3 s pause at the end; _isAnimation stays true
		// until then.
		bool isMyCard = _isMe;

		byte bIdx = 0;
		foreach( byte bCard in _listbHandCard )
		{
			_CardArea.DistributtionBCard( _objDealPos , bIdx , bCard , !isMyCard);
			++bIdx;
			
			yield return YieldCache.WaitForSeconds(0.1f);
		}
		yield return YieldCache.WaitForSeconds(0.3f);
		
		_isAnimation = false;
	}




	// 카드 받기
	public bool EvtCard_MakingHandReq( DRATATIA_OFCHCard rHCard )
	{ 
		// 손에 든 카드 위치를 초기화 한다
		_CardArea.ClearHCard();
		
		// 리스트에 카드를 넣는다
		_listbHandCard.Clear();
		for( byte i = 0 ; i < rHCard.bCount ; i++ )
		{
			_listbHandCard.Add(rHCard.bCard[i] );
		}		

		// clientCard 리스트 정보를 최신화 해둔다
		_CardArea.SetHandListReg( _listbHandCard );						

		// 카드 분배
    	StartCoroutine( "IEDistributtionHCard" );

		// 나만 타임아웃 처리 한다 
		if( _isMe )
		{
			bool isTurn = GetTime() > 0;

			// 파울이면 호출하지 않는다
			if ( IsFoul() || isTurn == false )
				return true;

			if( _listbHandCard.Count >= 5 )
			{
				_CardArea.ShowSortButton( OFCCardArea.eCACRD_SORTTYPE.eCard_Sort_Number );
			}

			// 나만 RPC를 보낸다
			_CardArea.BoardCardUnLock();           
		}
		return false;
	}

	IEnumerator IEDistributtionHCard()
	{
		_isAnimation = true;

		bool isMyCard = _isMe;
		int iCardCnt = _listbHandCard.Count ;

		byte bIdx = 0;
		foreach( byte bCard in _listbHandCard )
		{
			_CardArea.DistributtionHCard( _objDealPos , iCardCnt , bIdx , bCard , !isMyCard);
			++bIdx;   

			yield return YieldCache.WaitForSeconds(0.1f);
		}
		yield return YieldCache.WaitForSeconds(0.3f);

		_isAnimation = false;
	}



	// rebuyAfterGame에서 카드 리스트가 사라진 경우
	public void EvtCard_SetHCardF( DRATATIA_OFCHCardF rHCardF )
	{
		// Another player's hand of more than five cards is not redrawn.
		if ( rHCardF.bCount > 5 && !_isMe )
		{
			return;
		}
		// 손에 든 카드 위치를 초기화 한다
		_CardArea.ClearHCard();
		
		// 리스트에 카드를 넣는다
		_listbHandCard.Clear();
		for( byte i = 0 ; i < rHCardF.bCount ; i++ )
		{
			_listbHandCard.Add(rHCardF.bCard[i] );
		}
		
		// clientCard 리스트 정보를 최신화 해둔다
		_CardArea.SetHandListReg( _listbHandCard );
		
		// 나머지 카드는 코인 뒷면으로 보여준다
		_CardArea.SetHCard( rHCardF.bCount , rHCardF.bCard , !_isMe );

		if( _isMe && _listbHandCard.Count >= 5 )
		{
			_CardArea.ShowSortButton( OFCCardArea.eCACRD_SORTTYPE.eCard_Sort_Number );
		}
	}



	public void EvtCard_SetFantasyBCard( )
	{
		// The board has 13 slots; all are set to the coin back while the fantasy hand is being
		// arranged.
		for( byte bIdx = 0; bIdx < 13 ; ++bIdx )
		{
			// 코인 카드로 깔고 unlock / lock card
			_CardArea.SetBCard( bIdx , (byte)Define.eCARD_STATE.eCARD_BGCOIN , true );
		}
	}

	// 카드 정보를 설정 한다
	public void EvtCard_SetBCard( DRATATIA_OFCBCard rBCard )
	{
		for( byte bIdx = 0; bIdx < 13 ; ++bIdx )
		{
			// 나는 카드가 있으면, 다른놈은 포지션이 지정된 자리는 앞면으로 보여준다
			bool bIsFront = _isMe && (rBCard.bCard[bIdx] == 0)? false : true;
			
			_CardArea.SetBCard( bIdx , rBCard.bCard[bIdx] , bIsFront );
		}
	}
			
	// 카드의 족보를 확인한다
	public void EvtCard_CardHandInfo( byte bBoardPos , DRATATIA_OFC_CardHand rCardHand)
	{
		// bBoardPos <= 카드 위치를 알려준다 : 지정된 위치에 족보를 기입한다
		_CardArea.SetHandHi( bBoardPos , rCardHand );
	}

	// 파울 확인 후 카드 방향 정보 같이 보냄.
	public void EvtCard_MoveCardInfo( DRATATIA_OFCHCardPos rHCardPos  )
	{
		for( byte bIdx = 0; bIdx < rHCardPos.bCount; ++bIdx )
		{
			// 뭉쳐진 카드를 pos 위치로 이동 시킨다
			_CardArea.MoveHandCard( bIdx  ,rHCardPos.bPos[bIdx] , true);
		}
	}

	// 핸드족 보너스 카드 정보를 가져옴 :  나에게는 바닥의 보너스 카드 전부를 알려줌 .내 카드도 보여줌.
	public void EvtCard_TurnBCard(byte[] bCard)
	{
		// 정렬 버튼을 없엔다
		_CardArea.ShowSortButton( OFCCardArea.eCACRD_SORTTYPE.eCard_Sort_None );

		_CardArea.ClearHCard();

		// bCard must hold at least 13 entries.
		for( byte bIdx = 0; bIdx < 13 ; ++bIdx )
		{
			_CardArea.TurnBCard(bIdx , bCard[bIdx]);
		}
		
		_CardArea.BoardCardLock();
	}

	// 현재 자신의 패가 특수족보인지 알려줌
	public void EvtCard_EventHandsState( byte bHandState )
	{
		// The foul is applied once; a repeat of the same state after a foul is ignored.
		if( bHandState == (byte)DRATATIA_OFCBCard.eOFCBCard.eHS_Foul && !IsFoul() )
		{
			// call 파울 함수
			_CardArea.SetEventFoul();

			// 파울 체크 한다
			_isFoul = true;
		}
		else if( bHandState == (byte)Define.eOFC_ResultBonus.eOFC_BONUSRESULT_FANTASYNEXT )
		{
			_UserArea.EvtNextFantasyLand();
		}
	}

	public void EvtCard_SetEvent(sbyte bEvent)
	{
		_CardArea.SetEvent(bEvent);
	}
	
	// 자동으로 패를 정렬 시킨다
	public void EvtCard_AutoHandCard()
	{
		_CardArea.AutoHandCard();
	}

	// 카드를 핸드위치에서 보드 위치로 강제 이동 시킨다
	public void EvtCard_ResetPosBoardCard()
	{
		_CardArea.ResetPosBoardCard();
	}
	
	// 위치잡힌 정보를 재생성 시킨다
	public void EvtCard_ResetHCardPos( DRATATIA_OFCHCardPos rHCardPos )
	{
		_CardArea.ResetHCard( rHCardPos );
	}

	// 위치잡힌 정보를 재생성 시킨다
	public void EvtCard_ResetHCardFPos( DRATATIA_OFCHCardFPos rHCardFPos )
	{
		_CardArea.ResetHCard( rHCardFPos );
	}
	
	// 버리기 전 카드를 오픈시킨다
	public void EvtCard_SetThrowCard( byte[] bCard)
	{
		_CardArea.ResetThrowCard( bCard );
	}
	
		
	// 보너스,핸드 패 에서 버릴 카드를 선택했다
	public void EvtCard_ThrowCard( DRATATIA_OFCBCard rBCard )
	{
		if( _isMe )
		{
			_CardArea.ThrowCard( rBCard );
		}
	}

	// 보여줌 여부
	public void EvtCard_ShowHandCard( bool isShow )
	{
		if( _isMe == false)
		{
			_CardArea.ShowHandCard( isShow );
		}
	}


	// 유저 OUT 처리
	public void Evt_OutUser( bool isShowSit)
	{
		// 나가면 더이상 나가 아니다.
		_isMe = false;
		// 닉네임 리셋
		_sData.nUserNo = 0;
		
		// 유저 데이터 초기화
		_UserArea.OutUser(isShowSit);
		
		// 카드 초기화
		_CardArea.ClearBCard();
		_CardArea.ClearHCard();
	}





	// sitbutton 클릭 이벤트를 받는다
	public void OnClickSitButton( )
	{
		// 나에게 자리 앉기.
		SendPacketManager.Send_MPCS_SitDownReq( GameManager.Instance.ActiveServerID , (sbyte)_bSerSeatNum , 2 , 1 );
	}
}
