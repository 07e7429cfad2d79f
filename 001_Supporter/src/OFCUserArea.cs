/*
 * Drives one seat's player panel, switching between the sit button and the user panel and showing
 * name, money, flag, avatar, turn marker, countdown, away icons and fantasy markers. Chat text is
 * checked for an emoticon index: emoticons spawn a short-lived child, while plain text goes into a
 * single bubble that each new message replaces. Init starts the seat empty, and SetPhotoTexture
 * and OutUser later switch it between occupied and empty.
 */
using UnityEngine;
using System.Collections;

public class OFCUserArea : MonoBehaviour
{
	// 서버에서 받은 고유키
	protected int _iServerId = 0;
	public int ServerID{
		get{
			return _iServerId;
		}
	}

	// 착석버튼
	public GameObject _objSitButton;

	// 유저 정보 패널;
	public UIPanel _panelUser;
	public BoxCollider _colUserArea;
	
	// 유저 정보
	public UILabel _lblTime;
	public UILabel _lblNickName;
	public UILabel _lblMoney;
	public UITexture _texImage;

	// 새로운 판타지
	public GameObject _objNextFantasy;
	public GameObject  _objFantasy;

	// 자리비움 Icon
	public GameObject _objSitout;
	public GameObject _goSitoutIcon;
	public GameObject _goSitoutSmallIcon;

	// 유저 턴
	public GameObject _objUserTurn;

	// Emoticon
	public GameObject _panelEmoticon;

	// 모바일 표시
	public UISprite _sprMobileIcon;

	// User Nation Flag
	public UISprite _sprUserFlag;

	/// <summary>
	/// Seat number stored by Init and sent in the sit-down request when the sit button is clicked.
	/// </summary>
	private byte _bSeat;

	public GameObject _refChatBubble;
	/// <summary>
	/// Current chat bubble, kept so the next text message can destroy it before creating a new one.
	/// </summary>
	private GameObject _goChatBubble;

	private bool _isMe = false;

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Starts the seat looking empty until SetPhotoTexture receives a nonzero user number.
	/// </summary>
	public void Init( int iServerID , byte bSeat)
	{
		_iServerId = iServerID;
		_bSeat = bSeat;

		_panelUser.enabled = false;
		_objSitButton.SetActive(true);
	}

	// 판타지 이펙트 삭제
	public void DeleteFantasyLandEffect()
	{
		_objNextFantasy.SetActive( false );
		_objFantasy.SetActive( false );
	}


	public void ShowSitButton( bool isShow )
	{
		_objSitButton.SetActive(isShow);
	}


	public void SetFlag(string strFlag)
	{
		_sprUserFlag.spriteName = GameManager.Instance.GetFlag(strFlag);
	}

	// 모바일 유저 표시
	public void SetPlatform( bool isMobile )
	{
		_sprMobileIcon.enabled = isMobile;
	}

	// 이미지 세팅
	public void SetPhotoTexture(int nUserNo)
	{
		// A user number of 0 means an empty seat; any other value queues the avatar into _texImage
		// and swaps the sit button for the user panel.
		if (nUserNo != 0)
		{
			Singleton<AvatarManager>.Instance.EnqueueReadyAvata( nUserNo , _texImage , null );

			_panelUser.enabled = true;
			_objSitButton.SetActive(false);
		}
		else
		{
			_panelUser.enabled = false;
			_objSitButton.SetActive(true);
		}
	}
		
	public void SetUserTurn( bool isTurn )
	{
		_objUserTurn.SetActive( isTurn );
	}

	// 자리 비움 Icon
	public void SetSitout( bool bSitout )
	{
		UnityEngine.Debug.Log("______________SetSitout bSitout:" + bSitout.ToString() );

		_objSitout.SetActive( bSitout );
	}

	// 대기 시간
	public void SetTime( ushort _wTime )
	{
		// Splits seconds into minutes and seconds, e.g. 125 gives 02:05. The format pads each part
		// to at least two digits, so 6000 seconds shows 100:00.
		ushort wM = (ushort)( _wTime / 60);
		ushort wS = (ushort)( _wTime % 60 );
		_lblTime.text = string.Format( "{0:00}:{1:00}" , wM ,wS );
	}

	// ready /unready
	public void SetReady( bool bReady )
	{
	}


	// 유저 아웃 처리
	public void OutUser( bool isShowSit )
	{
		_isMe = false;
		_colUserArea.enabled = false;
		_panelUser.enabled = false;

		//자리에 앉지 않는데 조건상 켰다면, UI나갔다가 다시오기 할 때 꺼줌.
		_objSitButton.SetActive(isShowSit);
	}

	// 닉네임 세팅
	public void SetName( string name )
	{
		_lblNickName.text = name;
	}
	
	// 금액 setting
	public void SetPanMoney( long lAccount )
	{
		_lblMoney.text = GameManager.Instance.ToStringMoney(lAccount, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
	}

	// sitbutton 클릭 이벤트를 받는다
	public void OnClickSitButton( )
	{
		// 나에게 자리 앉기.
		SendPacketManager.Send_MPCS_SitDownReq( GameManager.Instance.ActiveServerID , (sbyte)_bSeat , 2 , 1 );
	}



	// 팬타지 이벤트를 처리한다
	public void EvtFantasyLand()
	{
		_objFantasy.SetActive(true);
	}
	
	// 다음 판타지 이벤트를 처리한다
	public void EvtNextFantasyLand()
	{
		_objNextFantasy.SetActive(true);
	}
	

	/// <summary>
	/// Maps an away state to an animated sprite whose first frame is the base name plus "1" and
	/// whose animation prefix is the base name, e.g. toilet gives frame ani_ofc_toilet01 with
	/// prefix ani_ofc_toilet0. States without a case leave the icon hidden.
	/// </summary>
	public void AwayIcon( byte bType )
	{
		// Hidden first so that a call with an unmapped state clears any icon left by an earlier
		// call.
		_goSitoutIcon.SetActive(false);
		
		string strEvent = string.Empty;
		switch( bType )
		{
			// 	화장실
			case (byte)Define.eNextHandState.e_tinyman_std : 
				strEvent = "ani_ofc_toilet0";
				break;
			// 	전화
			case (byte)Define.eNextHandState.e_call_std : 
				strEvent = "ani_ofc_call0";
				break;
			// 	시간
			case (byte)Define.eNextHandState.e_tea : 
				strEvent = "ani_ofc_tea0";
				break;
			// 	연기
			case (byte)Define.eNextHandState.e_smoke_std : 
				strEvent = "ani_ofc_smoke0";
				break;
			default:
				strEvent = string.Empty;
				break;
		}
		
		if( string.IsNullOrEmpty(strEvent) )
		{
			_goSitoutIcon.SetActive(false);
			return;
		}
		
		_goSitoutIcon.SetActive(true);
		
		UISprite uisprite = _goSitoutIcon.GetComponent<UISprite>();
		UISpriteAnimation uiAni = _goSitoutIcon.GetComponent<UISpriteAnimation>();
		
		uisprite.spriteName = strEvent + "1";
		uiAni.namePrefix = strEvent;
	}

	/// <summary>
	/// Same state mapping as AwayIcon, but it sets a static sprite for the small icon and does not
	/// touch an animation.
	/// </summary>
	public void AwaySmallIcon( byte bType )
	{
		_goSitoutSmallIcon.SetActive(false);
		
		string strEvent = string.Empty;
		switch( bType )
		{
			// 	화장실
		case (byte)Define.eNextHandState.e_tinyman_std : 
			strEvent = "img_toilet";
			break;
			// 	전화
		case (byte)Define.eNextHandState.e_call_std : 
			strEvent = "img_call";
			break;
			// 	시간
		case (byte)Define.eNextHandState.e_tea : 
			strEvent = "img_tea";
			break;
			// 	연기
		case (byte)Define.eNextHandState.e_smoke_std : 
			strEvent = "img_smoke";
			break;
		default:
			strEvent = string.Empty;
			break;
		}
		
		if( string.IsNullOrEmpty(strEvent) )
		{
			_goSitoutSmallIcon.SetActive(false);
			return;
		}
		
		_goSitoutSmallIcon.SetActive(true);
		
		UISprite uisprite = _goSitoutSmallIcon.GetComponent<UISprite>();
		uisprite.spriteName = strEvent ;
	}

	// 채팅 메세지 받기
	public void EvtUser_ChatMsg( string msg )
	{
		int index = GameManager.Instance.GetEmoticonIndex(msg);
		
		// GetEmoticonIndex returns -1 when the text is not an emoticon.
		if(index == -1) 
		{
			if (_goChatBubble != null) 
			{
				// Only one bubble exists at a time. The old one is destroyed before the new one is
				// added under the user panel.
				Destroy(_goChatBubble);
			}
			
			_goChatBubble = NGUITools.AddChild(_panelUser.gameObject, _refChatBubble);
			
			// 말풍선 위치 조정
			_goChatBubble.transform.localPosition	= new Vector3(-50, 90, 0);
			_goChatBubble.SendMessage("SetChat", msg, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			// if emoticon message
			UnityEngine.Debug.Log("EvtUser_ChatMsg EmoticonName:" + index);
			
			// Started by name so that StopCoroutine with the same name can reach it.
			StopCoroutine("CEmoticon");
			StartCoroutine("CEmoticon", index);
		}
	}

	// 이모티콘 구현(애니메이션 및 생성)
	IEnumerator CEmoticon( int iEmoticonIdx )
	{
		GameObject objEmoticon = AssignManager.Instance.GetEmoticon(iEmoticonIdx);
		// A null prefab from GetEmoticon leaves the emoticon panel unchanged.
		if(null != objEmoticon)
		{
			_panelEmoticon.SetActive(true);
			
			GameObject goEmoti = NGUITools.AddChild( _panelEmoticon , objEmoticon );
			goEmoti.transform.localPosition = new Vector3(0, 0, 0);
			goEmoti.transform.localScale = new Vector3(70, 70, 70);
			
			// Each spawned emoticon removes itself after three seconds, so messages sent close
			// together can show several emoticons at once.
			Destroy(goEmoti, 3.0f);
		}
		yield break;
	}
}
