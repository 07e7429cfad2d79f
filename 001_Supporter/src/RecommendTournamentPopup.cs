/*
 * Fills a recommended-tournament popup from a lobby info packet and lets the player register,
 * unregister, re-enter or join the table. SetInitTournament must run before SetTournaInfo, because
 * the stored view, rank, ticket count and name feed the labels, and Update_RegisterLabel returns
 * early without the view. SetTournaInfo resets both buy-in toggles, refreshes every label and
 * derives curStateType. Each click on the ticket or double toggle then reruns Update_MoreInfo,
 * which reads the toggle values to choose the buy-in text and ticket count. OnClickRegister
 * branches on curStateType to register, unregister or connect to a game server, and closes the
 * popup unless a password pad was opened instead.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class RecommendTournamentPopup : PopupBase, IEventProcess, IPopupOption_CloseOnCurtainClick
{

	[Header( "UILabel" )]
	[SerializeField]
	protected UILabel _lbl_wTotalEntrantCnt;

	[SerializeField]
	protected UILabel _lbl_TournaTitle_value;

	[SerializeField]
	protected UILabel _lbl_Register;

	[SerializeField]
	protected UILabel _lbl_ticket_cnt;


	[Space]
	[Header( "UISprite" )]
	[SerializeField]
	protected UISprite _spr_txt_bg;

	[SerializeField]
	protected UISprite _spr_Secret;


	[Space]
	[Header( "MoreInfo" )]
	[SerializeField]
	UIToggle _toggle_Ticket;

	[SerializeField]
	UILabel _lbl_toggle_Ticket;

	[SerializeField]
	UIToggle _toggle_Double;

	[SerializeField]
	UILabel _lbl_toggle_Double;

	[SerializeField]
	UILabel _lbl_moreInfo_title;

	[SerializeField]
	UILabel _lbl_moreInfo_value;


	[SerializeField]
	Action_Item_Tournament action_Item_Tournament;
	[SerializeField]
	Page_Tournament_Info _page_Tournament_Info;
	[SerializeField]
	Page_Tournament_Prize _page_Tournament_Prize;
	[SerializeField]
	PasswordPad_Tourna _page_Tournament_Password;

	/// <summary>
	/// Set only by SetTournaInfo. Several Update_ methods, Registration, OnRegistration and
	/// Unregist read it without a null check, so they depend on that call having run first.
	/// </summary>
	MS_T_TourInfo _MS_T_TourInfo = null; //현재 사용중인 토너 정보

	/// <summary>
	/// Passed in by SetTournaInfo, then possibly overwritten by Update_State. Update_MoreInfo,
	/// Update_StartIn and OnClickRegister all branch on it.
	/// </summary>
	Item_Tournament.StateType curStateType;

	View_Main _View_Main;

	ushort bustOutRank;
	int _iTicketCnt;
	string tournamentName;
	protected override void Start()
	{
		base.Start();
		// The double toggle's change handler is attached only when both pages exist;
		// OnClickToggleDouble calls into the info page.
		if ( null != _toggle_Double && null != _page_Tournament_Info && null != _page_Tournament_Prize )
			EventDelegate.Add( _toggle_Double.onChange, OnClickToggleDouble );

		if ( null != _toggle_Ticket )
			EventDelegate.Add( _toggle_Ticket.onChange, OnClickToggleTicket );

		// The close button is found by its hierarchy path, so renaming or moving it in the prefab
		// breaks this lookup.
		EventDelegate.Add( this.transform.Find( "Anchor(Center)/Popup_Container/btnClose" ).GetComponent<UIEventTrigger>().onClick, ClosePopup );

		//기본 반영되어야 하는 정보.

		_toggle_Ticket.value = false;
		_toggle_Double.value = false;

		if ( action_Item_Tournament )
		{
			action_Item_Tournament.Init();
		}

		//액션 ing 처리.
		if( null == action_Item_Tournament || true == action_Item_Tournament.isAnim ) {
			return;
		}

        //상단바 내리기
        action_Item_Tournament.CallBackOnOffSidePanels(true);

        //슬라이드 올림
		action_Item_Tournament.Open();


	}

	public Type GetDerivedClassType()
	{
		return typeof( RecommendTournamentPopup );
	}

	public void OnEventProcess( EParam eventType, string strParam0 = null )
	{
	}

	public override void ClosePopup()
	{
		base.ClosePopup();
	}
	/// <summary>
	/// Recommend에서 사용되는 함수입니다. 해당함수가 상당히 중요한 함수가아닌 용도를 보기 위하여 쓸수 있게 해주는 함수입니다.
	/// </summary>
	public void SetInitTournament(View_Main view_Main, ushort bustOutRank, int _iTicketCnt, string tournamentName)
	{
		_View_Main = view_Main;
		this.bustOutRank = bustOutRank;
		this._iTicketCnt = _iTicketCnt;
		this.tournamentName = tournamentName;
	}
	public void SetTournaInfo( LMSC_TMLobbyInfoRes packet, long n64TotalPrize, Item_Tournament.StateType curStateType = Item_Tournament.StateType.REGISTER )
	{
		_MS_T_TourInfo = packet.t_tour_info;
		this.curStateType = curStateType;

		//마크 비활성화
		_toggle_Ticket.activeSprite.alpha = 0;
		_toggle_Ticket.value = false;
		_toggle_Double.value = false;

		_page_Tournament_Info.SetInfo( packet );

		//ToggleButton 상태를 다시 한번 체크해준다.
		Update_DoubleToggleButton();

		Update_TournamentEnterCount();
		Update_TournamentNameBG();
		Update_TournamentName(tournamentName);
		// Update_RegisterLabel also recomputes curStateType through Update_State, so the state
		// passed in here only survives when no rule there matches.
		Update_RegisterLabel();
		// Update_OptionType must come before UpdateSecretSprite, which sets the lock sprite only
		// while the secret sprite is active.
		Update_OptionType();
		UpdateSecretSprite();

		// For ticket-only tournaments the value label gets the ticket-only text here, but
		// Update_MoreInfo below rewrites that label in every state branch.
		if ( IsOnlyTicketRegTourna( _MS_T_TourInfo.bBuyinType ) )
			_lbl_moreInfo_value.text = StringPack.GetString( "STRING_LOBBY_TOURNAMENT_LIST_INFO_TICKETONLY" );

		//상금
		_page_Tournament_Prize.SetPrize( packet, GameManager.Instance.ToStringMoney( n64TotalPrize * 1000 ) );


		Update_MoreInfo();
	}


	public void Update_DoubleToggleButton()
	{
		if ( null == _MS_T_TourInfo )
		{
			UnityEngine.Debug.LogError( "(_MS_T_TourInfo == null" );
			return;
		}

		// This is the cost the double option needs. With a ticket selected it is the plain buy-in;
		// otherwise it is twice the buy-in plus the fee, so buy-in 100 and fee 10 require 210 in
		// the account.
		long buyin = _MS_T_TourInfo.dwBuyin;

		if ( !_toggle_Ticket.value )
			buyin = ( _MS_T_TourInfo.dwBuyin * 2 ) + _MS_T_TourInfo.dwFee;

		// The toggle becomes clickable only when the option bit for double is set, the account
		// covers the cost and the tournament is not ticket-only. Every branch leaves it off with
		// its mark hidden.
		if ( ( int ) FPDefineMC.ME_TourOption.TO_ACC_DOUBLE == ( ( int ) FPDefineMC.ME_TourOption.TO_ACC_DOUBLE & _MS_T_TourInfo.bOptionType ) )
		{
			if ( GlobalData.GetDBLoginInfo().n64TotalAccount >= buyin && false == IsOnlyTicketRegTourna( _MS_T_TourInfo.bBuyinType ) )
			{
				_toggle_Double.GetComponent<BoxCollider>().enabled = true;
				_toggle_Double.value = false;

				//마크 비활성화
				_toggle_Double.activeSprite.alpha = 0;

				_lbl_toggle_Double.color = Color.white;
			}
			else
			{
				_toggle_Double.GetComponent<BoxCollider>().enabled = false;

				_toggle_Double.activeSprite.color = Color.gray;
				_toggle_Double.GetComponent<UISprite>().color = Color.gray;

				_toggle_Double.value = false;

				//마크 비활성화
				_toggle_Double.activeSprite.alpha = 0;

				_lbl_toggle_Double.color = Color.gray;
			}
		}
		else
		{
			_toggle_Double.GetComponent<BoxCollider>().enabled = false;

			_toggle_Double.activeSprite.color = Color.gray;
			_toggle_Double.GetComponent<UISprite>().color = Color.gray;

			_toggle_Double.value = false;

			//마크 비활성화
			_toggle_Double.activeSprite.alpha = 0;

			_lbl_toggle_Double.color = Color.gray;
		}
	}

	public void Update_MoreInfo()
	{
		if ( null == _MS_T_TourInfo )
		{
			UnityEngine.Debug.LogError( "_MS_T_TourInfo == null" );
			return;
		}

		//티켓. 티켓 표시는 상시 표시
		_lbl_ticket_cnt.color = Color.white;

		_lbl_ticket_cnt.text = $"{StringPack.GetString( "STRING_LOBBY_TOURNAMENT_LIST_REGISTER_AVAILABLE_TICKET" )} x {_iTicketCnt}";

		// REGISTERING hides both toggles and shows a start countdown that the info page feeds
		// through Update_StartIn. FINISH hides them and shows bustOutRank. Every other state shows
		// the buy-in for the current toggle combination.
		if ( curStateType == Item_Tournament.StateType.REGISTERING )
		{
			_lbl_moreInfo_title.text = StringPack.GetString( "STRING_LOBBY_TOURNAMENT_LIST_INFO_STARTS" );
			_lbl_moreInfo_value.text = "-";
			_lbl_moreInfo_value.color = Color.white;

			_page_Tournament_Info.Add_callBack_StartIn( Update_StartIn );

			_toggle_Double.transform.parent.gameObject.SetActive( false );
			_toggle_Ticket.transform.parent.gameObject.SetActive( false );
		}
		else if ( curStateType == Item_Tournament.StateType.FINISH )
		{
			_toggle_Double.transform.parent.gameObject.SetActive( false );
			_toggle_Ticket.transform.parent.gameObject.SetActive( false );


			_lbl_moreInfo_title.text = StringPack.GetString( "STRING_LOBBY_TOURNAMENT_LIST_INFO_RANKED" );
			if ( GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng )
			{
				// English formats the rank through GetOrdinalSuffix; other languages insert it
				// into a localized format string.
				_lbl_moreInfo_value.text = GameManager.Instance.GetOrdinalSuffix( bustOutRank );
			}
			else
			{
				_lbl_moreInfo_value.text = string.Format( StringPack.GetString( "STRING_TOURNAINFO_RANKING" ), bustOutRank );
			}
		}
		else
		{
			//버튼 보여주고
			_toggle_Double.transform.parent.gameObject.SetActive( true );
			_toggle_Ticket.transform.parent.gameObject.SetActive( true );


			_lbl_moreInfo_title.text = StringPack.GetString( "STRING_LOBBY_TOURNAMENT_LIST_REGISTER_BUYIN" );

			string strBuyIn = ""; //바이인

			// With ticket and double both on, the text reads ticket plus one dwBuyin of money with
			// no fee, and the shown ticket count drops by one.
			if ( _toggle_Ticket.value && _toggle_Double.value )
			{
				strBuyIn = string.Format( "{0}+{1}", StringPack.GetString( "STRING_LOBBY_TOURNAMENT_LIST_REGISTER_TICKET" ), GameManager.Instance.ToStringMoney( _MS_T_TourInfo.dwBuyin ) );
				_lbl_moreInfo_value.color = Color.yellow;
				//티켓 1개를 이미 현재 토너먼트에 사용했으니까 -1 해서 표시한다.
				_lbl_ticket_cnt.color = Color.red;
				_lbl_ticket_cnt.text = $"{StringPack.GetString( "STRING_LOBBY_TOURNAMENT_LIST_REGISTER_AVAILABLE_TICKET" )} x {_iTicketCnt - 1}";
			}
			else if ( _toggle_Ticket.value && !_toggle_Double.value )
			{
				_lbl_moreInfo_value.color = Color.white;

				if ( IsOnlyTicketRegTourna( _MS_T_TourInfo.bBuyinType ) )
				{
					strBuyIn = StringPack.GetString( "STRING_LOBBY_TOURNAMENT_LIST_INFO_TICKETONLY" );
				}
				else
				{
					strBuyIn = StringPack.GetString( "STRING_LOBBY_TOURNAMENT_LIST_REGISTER_TICKET" );
				}
				//티켓 1개를 이미 현재 토너먼트에 사용했으니까 -1 해서 표시한다.
				_lbl_ticket_cnt.color = Color.red;
				_lbl_ticket_cnt.text = $"{StringPack.GetString( "STRING_LOBBY_TOURNAMENT_LIST_REGISTER_AVAILABLE_TICKET" )} x {_iTicketCnt - 1}";
			}
			else if ( !_toggle_Ticket.value && _toggle_Double.value )
			{
				// Double without a ticket shows twice the buy-in plus one fee, the same cost
				// checked in Update_DoubleToggleButton; for example 100 and 10 give 210.
				strBuyIn = string.Format( "{0}", GameManager.Instance.ToStringMoney( ( _MS_T_TourInfo.dwBuyin * 2 ) + _MS_T_TourInfo.dwFee ) );
				_lbl_moreInfo_value.color = Color.yellow;
			}
			else
			{//둘다 선택안되있는 일반 빈 버튼
				if ( IsOnlyTicketRegTourna( _MS_T_TourInfo.bBuyinType ) )
				{
					strBuyIn = StringPack.GetString( "STRING_LOBBY_TOURNAMENT_LIST_INFO_TICKETONLY" );
				}
				else
				{
					// Plain registration shows buy-in plus fee, for example 100 + 10 = 110.
					strBuyIn = string.Format( "{0}", GameManager.Instance.ToStringMoney( _MS_T_TourInfo.dwBuyin + _MS_T_TourInfo.dwFee ) );
				}

				_lbl_moreInfo_value.color = Color.white;
			}


			//정보 입력
			_lbl_moreInfo_value.text = strBuyIn;

			// Outside the countdown state the start-time callback is removed, so it can no longer
			// write into the value label.
			_page_Tournament_Info.Remove_callback_StartIn();
		}
	}

	public void Update_StartIn( string sTime )
	{
		// This guard stops a late countdown tick from overwriting the buy-in or rank text after
		// the state has changed.
		if ( curStateType == Item_Tournament.StateType.REGISTERING )
		{
			_lbl_moreInfo_value.text = sTime;
		}
	}

	void Update_TournamentEnterCount()
	{
		_lbl_wTotalEntrantCnt.text = _MS_T_TourInfo.wTotalEntrantCnt.ToString();
	}
	void Update_TournamentNameBG()
	{
		// Maps the tournament type to a name background. Big and middle share one sprite,
		// guaranteed has its own, and freeroll, ticket and any other type share a third.
		switch ( ( FPDefineMC.ME_TourType ) _MS_T_TourInfo.bTournamentType )
		{
			case FPDefineMC.ME_TourType.TT_BIG:
				_spr_txt_bg.spriteName = "Lobby_btn_004box";
				break;
			case FPDefineMC.ME_TourType.TT_FREEROLL:
				_spr_txt_bg.spriteName = "Lobby_btn_004box_2";
				break;
			case FPDefineMC.ME_TourType.TT_GUARANTED:
				_spr_txt_bg.spriteName = "Lobby_btn_004box_1";
				break;
			case FPDefineMC.ME_TourType.TT_TICKET:
				_spr_txt_bg.spriteName = "Lobby_btn_004box_2";
				break;
			case FPDefineMC.ME_TourType.TT_MIDDLE:
				_spr_txt_bg.spriteName = "Lobby_btn_004box";
				break;
			default:
				_spr_txt_bg.spriteName = "Lobby_btn_004box_2";
				break;
		}
	}
	void Update_TournamentName(string strTournaTitle)
	{
		_lbl_TournaTitle_value.text = GameManager.Instance.ToStringTournament(strTournaTitle);
	}
	protected void UpdateSecretSprite()
	{
		// The lock sprite is set only while the secret marker is shown. A bParticipated of 0 shows
		// lock_on, and any nonzero value shows lock_off.
		if ( _spr_Secret.gameObject.activeSelf )
		{
			if ( 0 == _MS_T_TourInfo.bParticipated )
			{
				//닫혀있음
				_spr_Secret.spriteName = "lock_on";
			}
			else
			{
				//열려있음
				_spr_Secret.spriteName = "lock_off";
			}
		}
	}
	protected void Update_OptionType()
	{
		bool activeSelf = Define.BITCOMPARE( _MS_T_TourInfo.bOptionType, ( byte ) FPDefineMC.ME_TourOption.TO_SECRET );
		_spr_Secret.gameObject.SetActive( activeSelf );
	}
	void Update_State()
	{
		// bParticipated is compared as a count. Above 1 on a re-entry tournament means REENTRY;
		// above 0 otherwise means registered or playing.
		byte particpated = _MS_T_TourInfo.bParticipated;

		// reentryList에 있다면 reentry 가능
		if ( ClassSingleton<TournamentController>.Instance.Data.IsReEntryTournaNo( _MS_T_TourInfo.nTournamentNo ) )
		{
			if ( particpated > 1 )
			{
				curStateType = Item_Tournament.StateType.REENTRY;
			}
			else
			{
				curStateType = Item_Tournament.StateType.PLAYING;
			}
			return;
		}

		// 종료 상태
		if ( Define.BITCOMPARE( _MS_T_TourInfo.bCurrentState, ( byte ) ( FPDefineMC.ME_TourState.TS_END | FPDefineMC.ME_TourState.TS_TERATE ) ) )
		{
			curStateType = Item_Tournament.StateType.FINISH;
		}
		else if ( particpated > 0 )
		{
			if ( Define.BITCOMPARE( _MS_T_TourInfo.bCurrentState, ( byte ) FPDefineMC.ME_TourState.TS_REGIST ) )
			{
				curStateType = Item_Tournament.StateType.REGISTERING;
			}
			else
			{
				curStateType = Item_Tournament.StateType.PLAYING;
			}
		}
	}
	public void Update_RegisterLabel()
	{
		// Without a view, both the label update and Update_State are skipped, so curStateType
		// stays as passed in.
		if ( _View_Main == null )
		{
			return;
		}

		Update_State();
		// Each state sets a text colour, an outline colour and a localized text. The view resolves
		// the hex strings into colours.
		switch ( curStateType )
		{
			case Item_Tournament.StateType.REGISTER:
				_lbl_Register.color = _View_Main.GetColorLabel( "FFED78" );
				_lbl_Register.effectColor = _View_Main.GetColorLine( "6F2815" );
				_lbl_Register.text = StringPack.GetString( "STRING_LOBBY_TOURNA_ITEM_REGISTER" );
				break;
			case Item_Tournament.StateType.REGISTERING:
				_lbl_Register.color = _View_Main.GetColorLabel( "FF6363" );
				_lbl_Register.effectColor = _View_Main.GetColorLine( "110400" );
				_lbl_Register.text = StringPack.GetString( "STRING_LOBBY_TOURNAMENT_LIST_INFO_UNREGISTER" );
				break;
			case Item_Tournament.StateType.LATEREGI:
				_lbl_Register.color = _View_Main.GetColorLabel( "F28B40" );
				_lbl_Register.effectColor = _View_Main.GetColorLine( "000000" );
				_lbl_Register.text = StringPack.GetString( "STRING_LOBBY_TOURNA_ITEM_LATEREGI" );
				break;
			case Item_Tournament.StateType.PLAYING:
				_lbl_Register.color = _View_Main.GetColorLabel( "91FEFF" );
				_lbl_Register.effectColor = _View_Main.GetColorLine( "003531" );
				_lbl_Register.text = StringPack.GetString( "STRING_LOBBY_TOURNA_ITEM_PLAYING" );
				break;
			case Item_Tournament.StateType.FINISH:
				_lbl_Register.color = _View_Main.GetColorLabel( "9A9A9A" );
				_lbl_Register.effectColor = _View_Main.GetColorLine( "131313" );
				_lbl_Register.text = StringPack.GetString( "STRING_LOBBY_TOURNA_ITEM_FINISH" );
				break;
			case Item_Tournament.StateType.REENTRY:
				_lbl_Register.color = _View_Main.GetColorLabel( "FFED78" );
				_lbl_Register.effectColor = _View_Main.GetColorLine( "6F2815" );
				_lbl_Register.text = StringPack.GetString( "STRING_TOURNAMENT_BUTTON_REENTRY3" ); // 리엔트리 버튼
				break;
		}
	}



	/// <summary>
	/// 해당 bBuyinType의 비트가 티켓 등록만 가능한지 판단합니다. "티켓 또는 바이인" 구분.
	/// </summary>
	/// <param name="bBuyinType"></param>
	/// <returns></returns>
	public bool IsOnlyTicketRegTourna( byte bBuyinType )
	{
		// Returns true only when the ticket-only bit is set and the money bit is clear. A type
		// with both bits accepts either a ticket or money.
		if ( Define.BITCOMPARE( bBuyinType, ( byte ) FPDefineMC.ME_TourBuyinType.TBT_TICKETONLY ) && false == Define.BITCOMPARE( bBuyinType, ( byte ) FPDefineMC.ME_TourBuyinType.TBT_MONEY ) )
		{
			return true;
		}

		return false;
	}


	public void EnableToggleTicket( bool isEnable)
	{
		// The toggle is turned off and its mark hidden first, whether it is being enabled or
		// disabled.
		_toggle_Ticket.value = false;
		//마크 비활성화
		_toggle_Ticket.activeSprite.alpha = 0;


		if ( isEnable )
		{
			_toggle_Ticket.GetComponent<BoxCollider>().enabled = true;
			_lbl_toggle_Ticket.color = Color.white;
		}
		else
		{
			_toggle_Ticket.GetComponent<BoxCollider>().enabled = false;
			_lbl_toggle_Ticket.color = Color.gray;
			_toggle_Ticket.value = false;
			_toggle_Ticket.GetComponent<UISprite>().color = Color.gray;
		}
	}

	#region Button Callback

	public void OnClickRegister()
	{
		bool isClosePopup = true;
		// REGISTER, LATEREGI and REENTRY go through Registration, whose result decides whether the
		// popup closes, and they send a tracking event when opened from the event tab.
		// Unregistering and connecting always close it, as does any state without a case, such as
		// FINISH.
		switch ( curStateType )
		{
			case Item_Tournament.StateType.REGISTER:
				isClosePopup = Registration();
				if ( LobbyManager.Instance.LobbyTabKind == LobbyManager.eLobby_Tab_Type.Tab_Event )
					TrackingManager.Instance.InAppEvent( "featured_tourney_reg" ); // 출전하기
				break;
			case Item_Tournament.StateType.REGISTERING:
				Unregist();
				break;
			case Item_Tournament.StateType.LATEREGI:
				isClosePopup = Registration();
				if ( LobbyManager.Instance.LobbyTabKind == LobbyManager.eLobby_Tab_Type.Tab_Event )
					TrackingManager.Instance.InAppEvent( "featured_tourney_reg" ); // 출전하기
				break;
			case Item_Tournament.StateType.PLAYING:
				ConnectTable();
				break;
			case Item_Tournament.StateType.REENTRY:
				isClosePopup = Registration();
				if ( LobbyManager.Instance.LobbyTabKind == LobbyManager.eLobby_Tab_Type.Tab_Event )
					TrackingManager.Instance.InAppEvent( "featured_tourney_reg" ); // 출전하기
				break;
		}

		if ( isClosePopup )
			ClosePopup();
	}
	#endregion

	public void OnClickToggleTicket()
	{
		// Update_MoreInfo runs first and reads the toggle's new value, so the buy-in text and
		// ticket count follow the click before the mark is restyled.
		Update_MoreInfo();

		// UIToggle.current is the toggle whose onChange fired. The ON colour comes from
		// _View_Main, so SetInitTournament must have supplied the view.
		if ( UIToggle.current.value )
		{
			//마크 활성화
			_toggle_Ticket.activeSprite.color = _View_Main.COLOR_TOGGLE_ON;
			_toggle_Ticket.GetComponent<UISprite>().color = _View_Main.COLOR_TOGGLE_ON;

			_toggle_Ticket.activeSprite.alpha = 1;
		}
		else
		{
			//마크 비활성화
			_toggle_Ticket.activeSprite.color = Color.white;
			_toggle_Ticket.GetComponent<UISprite>().color = Color.white;

			_toggle_Ticket.activeSprite.alpha = 0;
		}
	}

	/// <summary>
	/// 듀블 버튼을 누를때
	/// </summary>
	public void OnClickToggleDouble()
	{
		Update_MoreInfo();

		//칩 갯수, 바이인, 칩 표시 다시하기
		_page_Tournament_Info.Update_StartChips_ByDouble( _toggle_Double.value );

		if ( UIToggle.current.value )
		{
			//마크 활성화
			_toggle_Double.activeSprite.color = _View_Main.COLOR_TOGGLE_ON;
			_toggle_Double.activeSprite.alpha = 1;
		}
		else
		{
			//마크 비활성화
			_toggle_Double.activeSprite.color = Color.white;
			_toggle_Double.activeSprite.alpha = 0;
		}
	}


	/// <summary>
	/// Called by the password pad: it sends the registration with the entered password and then
	/// closes the popup, completing the path that Registration left open.
	/// </summary>
	void CBPaswwordPopup( string __strPW )
	{
		OnRegistration( __strPW );
		ClosePopup();
	}

	private void OnRegistration( string __strPW = "" )
	{
		// The toggle pair maps to a buy-in flag: ticket plus double gives TBF_TICKET_ACCRE, ticket
		// gives TBF_TICKET, double gives TBF_ACCRE and neither gives TBF_NORMAL. The password is
		// empty unless the call comes from the pad.
		byte bitFlag = 0x00;

		if ( true == _toggle_Ticket.value )
		{
			if ( true == _toggle_Double.value ) //티켓 + 더블
			{
				bitFlag = ( byte ) FPDefineMC.ME_TourBuyinFlag.TBF_TICKET_ACCRE;
			}
			else //티켓
			{
				bitFlag = ( byte ) FPDefineMC.ME_TourBuyinFlag.TBF_TICKET;
			}
		}
		else if ( true == _toggle_Double.value ) //더블
		{
			bitFlag = ( byte ) FPDefineMC.ME_TourBuyinFlag.TBF_ACCRE;
		}
		else //일번 등록
		{
			bitFlag = ( byte ) FPDefineMC.ME_TourBuyinFlag.TBF_NORMAL;
		}

		SendPacketManager.Send_LMCS_TLRegistrationReq( _MS_T_TourInfo.nTournamentNo, bitFlag, __strPW );
	}
	bool Registration()
	{
		// Returns true, so the popup closes, after either an OK message or a sent request. It
		// returns false only for secret tournaments, where the password pad stays open until
		// CBPaswwordPopup sends and closes.
		if ( IsOnlyTicketRegTourna( _MS_T_TourInfo.bBuyinType ) && false == _toggle_Ticket.value ) //티켓 등록만 가능한데 티켓을 선택 안햇을때
		{
			PopupManager.Instance.CreatePopup_Ok( StringPack.GetString( "STRING_LOBBY_TOURNAMENT_REGIZTER_POPUP3" ), null, 30 );
		}
		else if ( Define.BITCOMPARE( _MS_T_TourInfo.bOptionType, ( byte ) FPDefineMC.ME_TourOption.TO_SECRET ) ) //비밀번호 모드
		{
			_page_Tournament_Password.gameObject.SetActive( true );
			_page_Tournament_Password.RegCBResultMethod( CBPaswwordPopup );
			return false;
		}
		else
		{
			//비밀번호 등록이 없는 테이블 입니다.
			OnRegistration();
		}


		return true;
	}

	void ConnectTable()
	{
		if ( null != _MS_T_TourInfo )
		{
			int tournaRoomNo = _MS_T_TourInfo.nTournamentNo;
			byte siNo = _MS_T_TourInfo.bSINo;

			//토너먼트는 방번호가 소켓마다 다를 수 있으니, 기존 로비 방번호를 기억했다가 토너먼트 방으로 들어가면 다시 되돌릴때 사용한다.
			LobbyManager.Instance.iTournaRoomNo = tournaRoomNo;

			// The game-server info is looked up by tournament number in the lobby's table, and the
			// same number is passed as the room number.
			ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo( LobbyManager.Instance.dicTournaGSInfo[tournaRoomNo], 0, 0, siNo, 0, ( byte ) FPDefineMC.ME_ServiceType.ST_PLAYGAME, 0, tournaRoomNo );
		}
		else
		{
			UnityEngine.Debug.LogError( "null != _MS_T_TourInfo" );
		}
	}
	void Unregist()
	{
		int tournamentNo = _MS_T_TourInfo.nTournamentNo;
		//획정짓기.
		if ( _page_Tournament_Info.GetRemainTime() <= 60 )
		{
			//불가능.
			string strText = StringPack.GetString( "STRING_LOBBY_TOURNAMENT_CANT_UNREGIST" );
			PopupManager.Instance.CreatePopup_Ok( strText, null, 30 );
		}
		else
		{
			NetworkManager.SendPacketToLobby( new LMCS_TLRegistrationReq { nTournamentNo = tournamentNo, bRegistrationType = ( byte ) FPDefineMC.ME_TourBuyinFlag.TBF_UNREGISTER, szBuyinPassword = "" } );
		}
	}
}
