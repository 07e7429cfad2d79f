/*
 * Asks for a private table's password, shows each typed character in its own label, and compares
 * it with the password in the table info packet passed to Init. On a match, it requests the room
 * list and leaves a callback on LobbyScene that joins the game server or refreshes the lobby when
 * the table is gone. On a mismatch, it turns the letters and message to the wrong state and shakes
 * the popup until the next edit.
 */
using UnityEngine;

public class SecretRoomPassword_Popup : PopupBase, IPopupOption_CloseOnCurtainClick
{	 
	#region -- Variables

#pragma warning disable 0414, 0649
    [Header(" **   Only SecretRoom   **")]
	[Header(" -- Password")]
	[SerializeField]
	private UILabel							_lbl_Password_Message;
	[SerializeField]
	private UILabel[]						_lblList_Password_Input;
	[SerializeField]
	private UIInput_Event					_input_Password;
	[SerializeField]
	private UILabel							_lbl_Password_StateMessage;

	[Header(" -- Default")]
	[SerializeField]
	private UIButton						_btn_OK;
	[SerializeField]
	private UIButton						_btn_Close;

    #endregion // Variables

	/// <summary>
	/// This colour is applied to the letter labels after a wrong password. OnChange_Input_Password
	/// resets them to white.
	/// </summary>
	private readonly Color					Color_PasswordWrong = new Color((255f/255f), (13f/255f), (0f/255f));


    #region -- custom Variables

    private string                          _password = "";
	private LMSC_TableInfoRes				_packInfo;
	private ushort							_tableOptionNo;
	private bool							_is_PasswordWrong = false;

    #endregion // custom Variables


    #region -- Function

    private void Awake()
	{
		
	}

	protected override void Start()
	{
		base.Start();
		
		Init_EventDelegate();

		for(int i = 0; i < _lblList_Password_Input.Length; i++)
			_lblList_Password_Input[i].text = "";
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}


	public void Init(LMSC_TableInfoRes __packInfo)
	{
		_packInfo = __packInfo;
		// The table is looked up by number to keep its option number for the join call.
		var table = DataHelper.Instance().Find<GameTableList>().Find(__packInfo.wTableNo);
		_tableOptionNo = table.wTableOptionNo;

		Change_PssswordStateMessage();
		_is_PasswordWrong = false;
	}


	public void OnChange_Input_Password()
	{
		_password = UIInput.current.label.text;

		// The first edit after a wrong attempt brings back the normal message and white letters.
		if(_is_PasswordWrong)
		{
			Change_PssswordStateMessage();

			_is_PasswordWrong = false;
			foreach(var letter in _lblList_Password_Input)
				letter.color = Color.white;
		}

		// Fills four letter slots from the text and blanks the rest. "12" shows "1" and "2"
		// followed by two blanks, and characters past the fourth are not shown.
		for(int i = 0; i < 4; i++)
		{
			if(_password.Length <= i)
				_lblList_Password_Input[i].text = "";
			else
				_lblList_Password_Input[i].text = _password[i] + "";
		}
	}

	public void OnSubmit_Input_Password()
	{

	}

	private void OnSelect_Input_Password(bool isSelected)
	{
		
	}

	private void OnClick_OK()
	{
		// 비밀번호 확인
		if(_packInfo.szTablePW.Equals(_password))
		{
			PopupManager.Instance.AddLoading();

			SendPacketManager.Send_LMCS_RoomListReq(_packInfo.gs_info.bGSNo, _packInfo.wTableNo);
			var lobby_Scene = SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>();
			if(lobby_Scene)
			{
				// Whether the table still exists arrives later through this callback. If it is not
				// live, the lobby list is refreshed. If it is live, the game server is joined only
				// when it is found in GameServerList.
				lobby_Scene.CallBack_Check_Table = new System.Action<bool>((isLive)=>{
					if(!isLive)
					{
						RefreshList();
					}
					else
					{
						var gameServerInfo = DataHelper.Instance().Find<GameServerList>().Find(_packInfo.gs_info.bGSNo); 
						if(gameServerInfo != null)
						{
							ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(_packInfo.gs_info,	// serverInfo
																_packInfo.wTableNo,							// tableNo
																_packInfo.gs_info.bGSNo,					// gsNo
																_packInfo.gs_info.bSINo,					// sgNo
																(byte)0,									// joinType
																(byte)1,									// eUserKind
																_tableOptionNo,								// tableOptionNo
																0,											// userIndex
																_password									// password
															);		
						}
					}
				});
			}
		}
		else	// 비밀번호가 틀렸을때
		{
			_is_PasswordWrong = true;
			Change_PssswordStateMessage(true);
			foreach(var letter in _lblList_Password_Input)
				letter.color = Color_PasswordWrong;

			iTween.ShakePosition(gameObject, new Vector3(0.02f, 0, 0), 0.5f);
		} 
	}


	protected void RefreshList()
	{
		Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_SECOND_CURRENCY_LOBBY_STR47"), ToastPopup.ePos.ePos_Center, false);

		var lobby_Scene = SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>();

		var controller = lobby_Scene.GetGoldController<GoldCenterController>();
		if(controller)
			controller.GetGoldView_Center().SetSelect(null);

		
		LobbyManager.eLobby_Gold_Tab_Type type = LobbyManager.eLobby_Gold_Tab_Type.Tab_Holdem;

		// The tab defaults to Hold'em and switches to Omaha when either bit check on bSINo passes.
		if(Define.BITGAMEKIND(_packInfo.gs_info.bSINo, 0x03)
			|| Define.BITGAMEKIND(_packInfo.gs_info.bSINo, 0x19))
		{
			type = LobbyManager.eLobby_Gold_Tab_Type.Tab_Omaha;
		} 

		ClosePopup();
		lobby_Scene.OnGoldTabGameKind(type, false);
	}  


	public override void ClosePopup()
    {
		base.ClosePopup();
	}

	/// <summary>
	/// This override is empty, so curtain clicks leave the popup open.
	/// </summary>
	public override void OnClickedCurtain(){}

	protected override void OnDestroy()
	{
		_input_Password.onSelect -= OnSelect_Input_Password;
		_input_Password._onSubmit -= OnSubmit_Input_Password;
		_input_Password._onChange -= OnChange_Input_Password;

		base.OnDestroy();
		// This also removes a loading indicator, such as the one that OnClick_OK adds.
		PopupManager.Instance.DeleteLoading();
	}

	void Init_EventDelegate()
	{
		_input_Password._onChange += OnChange_Input_Password;
		_input_Password._onSubmit += OnSubmit_Input_Password;
		_input_Password.onSelect += OnSelect_Input_Password;

		EventDelegate.Add(_btn_OK.onClick, OnClick_OK);
		EventDelegate.Add(_btn_Close.onClick, ClosePopup);
	}


	/// <summary>
	/// Sets the status line to the normal prompt and colour, or to the wrong-password text and
	/// colour when __isWrong is true.
	/// </summary>
	void Change_PssswordStateMessage(bool __isWrong = false)
	{
		string code = "STRING_SECOND_CURRENCY_LOBBY_STR25";
		Color c = new Color((120f/255f), (151f/255f), (236f/255f));

		if(__isWrong)
		{
			code = "STRING_SECOND_CURRENCY_LOBBY_STR26";
			c = new Color((255f/255f), (121f/255f), (114f/255f));
		}

		_lbl_Password_StateMessage.text = StringPack.GetString(code);
		_lbl_Password_StateMessage.color = c;
	}

    #endregion  // Function

}
