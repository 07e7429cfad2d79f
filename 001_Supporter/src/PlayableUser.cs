/*
 * Adds local-player controls to the shared seat behavior: community reaction bubbles, a hand-rank
 * button and a first-run hand-rank guide. The seat always sits at MY_POS and shows the locally
 * stored nickname instead of the name callers pass. While enabled, it subscribes to league-ranking
 * updates to refresh its badge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayableUser : UserBase
{
	[Header("Player Only")]

	public GameObject panelCommunityBtn;
	public CommunityBubble[] btn_Community;

	public UISprite spr_HandRankGuide;

	public UIEventTrigger btn_HandRank;
	public UISprite[] spr_HandRankKind;

	void Start()
	{
		base.Start();

		// All bubbles start hidden and get a reference back to this user; EvtUser_CommunityButton
		// later fills and shows them.
		panelCommunityBtn.SetActive( false );
		for( int i = 0 ; i < btn_Community.Length ; ++i )
		{
			btn_Community[i].gameObject.SetActive( false );
			btn_Community[i]._user = this;
		}

		EventDelegate.Add( btn_HandRank.onPress , OnPress_BtnHandRank );

		// The guide shows only once, because the key is written before the coroutine starts and
		// later Start calls then skip it.
		if( PlayerPrefs.HasKey( "HANDRANK_GUIDE_OPEN" ) == false )
		{
			PlayerPrefs.SetString( "HANDRANK_GUIDE_OPEN" , "OPENED" );
			StartCoroutine( "Guide_HandRank" );
		}
	}

	// 족보 가이드
	IEnumerator Guide_HandRank()
	{
		spr_HandRankGuide.gameObject.SetActive( true );
		yield return YieldCache.WaitForSeconds( 3.0f );
		spr_HandRankGuide.gameObject.SetActive( false );
	}

	public override void OnOptionChange_HandRank()
	{
		Debug.Log( "Call OnOptionChange_HandRank GameKind:" + GameKind );

		// With the option off, the button, both rank-kind sprites and the guide are hidden. With
		// it on, only the button and the Omaha or non-Omaha sprite are switched on.
		if( GameManager.Instance.GetOption( stOPTION_DATA.eGameOption.GAME_OPTION_HAND_RANK ) == false )
		{
			btn_HandRank.gameObject.SetActive( false );
			spr_HandRankKind[0].gameObject.SetActive( false );
			spr_HandRankKind[1].gameObject.SetActive( false );
			spr_HandRankGuide.gameObject.SetActive( false );
		}
		else
		{
			btn_HandRank.gameObject.SetActive( true );

			if( FPDefine.IS_GAMEKIND_OMAHA( GameKind ) )
			{
				spr_HandRankKind[1].gameObject.SetActive( true );
			}
			else
			{
				spr_HandRankKind[0].gameObject.SetActive( true );
			}
		}
	}

	public void OnPress_BtnHandRank()
	{
		// Both press handlers look up the open scene's GameSceneManager and do nothing when the
		// scene has none.
		var gameScene = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();

		if( gameScene != null )
		{
			gameScene.gameUI.Active_HandRankingTable();
		}
	}

	public void OnRelease_BtnHandRank()
	{
		var gameScene = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();

		if( gameScene != null )
		{
			gameScene.gameUI.Deactive_HandRankingTable();
		}
	}

	public void HandsOnCard()
	{
		// HandsOnCard 네트워크 이벤트가 들어오면 스타팅 가이드를 꺼준다.
		spr_HandRankGuide.gameObject.SetActive( false );

		// 옵션에서 껐으면 유저 가이드도 꺼준다.
		if( GameManager.Instance.GetOption( stOPTION_DATA.eGameOption.GAME_OPTION_HAND_RANK ) == false )
		{
			return;
		}
		
		// The guide sprite was already hidden above; stopping its coroutine happens only when the
		// option is on.
		StopCoroutine( "Guide_HandRank" );

		Debug.Log( "Call HandsOn" );
	}

	// Update is called once per frame
	void Update()
	{
		base.Update();
	}
	
	public override void SetLocalPosition(Vector3 __pos)
	{
		// The passed position is ignored, so the player seat is always placed at MY_POS.
		base.SetLocalPosition(MY_POS);
	}

	public override void SetServerSeat(Vector3 pos)
	{
		// Tweens from the current local position to MY_POS over one second instead of jumping
		// there.
		_tpPos.from = myTrans.localPosition;
		_tpPos.duration = 1.0f;
		_tpPos.to = MY_POS;
		_tpPos.enabled = true;
		_tpPos.ResetToBeginning();
	}

	public override void SetName( string strName )
	{
		_lblName.text = GlobalData.g_strNickName;
	}

	void OnEnable()
	{
		//리스트 추가
		ClassSingleton<ObserverLeagueRanking>.Instance.Attach( UpdateLeagueUI );
	}
	
	void OnDisable()
	{
		//리스트 삭제
		ClassSingleton<ObserverLeagueRanking>.Instance.Detach( UpdateLeagueUI );
	}
	
	public void UpdateLeagueUI( LeagueRanking.RankingInfo data )
	{
		_sprLeagueMark.spriteName = LeagueRanking.StringName.LeagueBadgeImageName( data.RankGrade );
	}

	public void EvtUser_CommunityButton( string actionType, byte bSeat )
	{
		if( UserData.nUserNo == UserData.nUserNo )
		{
			foreach( KeyValuePair<string,Dictionary<int,string>> type in PopupManager.Instance.getDic_TableItem() )
			{
				if( type.Key.Equals( actionType ) )
				{
					int idx = 0;
					// Each non-blank text in the matching table entry fills the next bubble in
					// order, so blank entries leave no gaps between the shown bubbles.
					foreach( KeyValuePair<int,string> item in type.Value )
					{
						if( !item.Value.Trim().Equals( "" ) )
						{
							btn_Community[idx].Set_Bubble( item.Key, (sbyte)bSeat, item.Value, actionType, CommunityBubble.E_Type.Right_ButtonType );
							btn_Community[idx].gameObject.SetActive( true );
							
							++idx;
						}
					}
				}
			}
		}
	}
	
	public void EvtUser_DeactiveCommunityButton()
	{
		if( UserData.nUserNo == UserData.nUserNo )
		{
			for( int idx = 0 ; idx < btn_Community.Length ; ++idx )
			{
				btn_Community[idx].gameObject.SetActive(false);
			}
		}
	}
}
