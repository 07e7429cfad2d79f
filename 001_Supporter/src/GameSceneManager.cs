/*
 * Keeps several game rooms open at once in one scene, each a BaseGame stored by server id in
 * listEnterRoom, and routes network traffic to them. Update pumps the packet queue, and OnPacket
 * hands each packet to the matching room, or to every room when the server id is 0, and then to a
 * lobby handler looked up by packet type. AddGameKind builds a room from a prefab, registers it
 * with GameManager and makes it active. OnQuitGame, OnChangeTable and OnDisconnect take rooms down
 * and then switch room, rejoin another table or return to the lobby. It also runs the local user's
 * action emoticon flow and creates its in-game popups lazily under _Ingame_PopupTF. Start has to
 * run before any packet arrives, because OnPacket and OnBaseGamePacket read the handler tables
 * that Start builds through InitHandlerTable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameSceneManager : MonoBehaviour
{
	/// <summary>
	/// Click-catching curtain behind the emoticon preview. OnOffActionPopupBack creates it on first
	/// use, and CheckBackActionEmoticon reports its active state.
	/// </summary>
	[SerializeField] GameObject _ActionPopupBack;
	/// <summary>
	/// Holds the preview clone made by CreateActionEmoticon. DirActionEmoticon, OnClickClose or
	/// OnDestroy destroys it.
	/// </summary>
	[SerializeField] GameObject _TempCreateActionEmoticon;               // 이모티콘 임시 생성 오브젝트
	/// <summary>
	/// The local player's emoticon panel. It is cached on the first CreateActionEmoticon call and
	/// is the point where previews spawn.
	/// </summary>
	[SerializeField] GameObject _UserObj;
	/// <summary>
	/// Last emoticon index the local user picked. CreateActionEmoticon stores it and
	/// GetCurActionIndex returns it.
	/// </summary>
	[SerializeField] UInt32 _curActionIndex;

	/// <summary>
	/// Prefab that CreatePopupBreakTime instantiates at most once.
	/// </summary>
	[SerializeField]
	GameObject _refPopupBreakTime;

	/// <summary>
	/// Instance made from _refPopupBreakTime. While it is non-null, CreatePopupBreakTime creates no
	/// second copy.
	/// </summary>
	[SerializeField]
	private PopupBreakTime _PopupBreakTime;
	public PopupBreakTime POPUP_BREAK_TIME { get; set; }

	/// <summary>
	/// Prefab for the waiting popup, which AddGameKind requests for DIECIDE-category rooms.
	/// </summary>
	[SerializeField]
	GameObject _refPopupWaitingQuarevan;

	/// <summary>
	/// Instance made from _refPopupWaitingQuarevan. The on/off and user-count methods do nothing
	/// while it is null.
	/// </summary>
	[SerializeField]
	private PopupWaitingQuarevan _PopupWaitingQuarevan;
	public PopupWaitingQuarevan POPUP_WAITING_QUAREVAN { get; set; }

	/// <summary>
	/// Shared room prefab for the Holdem, AntiHoldem, FLHoldem, Omaha and SCardAndHiLo kinds.
	/// AddGameKind keeps one game component on the instance and destroys the others.
	/// </summary>
	public GameObject refBaseGameScene;
	/// <summary>
	/// Room prefab used only for the OFC scene kind.
	/// </summary>
	public GameObject refOFCGameScene;
	/// <summary>
	/// Not serialized, so other code must assign it before Start calls InitComponet, which reads
	/// gameUI.transform.
	/// </summary>
	[HideInInspector] public GameUI gameUI;

	/// <summary>
	/// Parent transform for the curtain and for every popup this class instantiates.
	/// </summary>
	public Transform _Ingame_PopupTF;
	/// <summary>
	/// Handed to each new room through SetGameInfo in AddGameKind.
	/// </summary>
	public GameObject _goMainCamera;
	/// <summary>
	/// Stays null until OnCommunityPopup_Active first needs it. After that it is reused rather than
	/// recreated.
	/// </summary>
	[HideInInspector] public CommunityPopup getCommunityPopup = null;

	/// <summary>
	/// Used when GlobalDefine.eLanguage is not Korean.
	/// </summary>
	[SerializeField]
	private GameObject _refCommunityPopupGlobal = null;

	/// <summary>
	/// Used only when GlobalDefine.eLanguage is eLanguage_Kor.
	/// </summary>
	[SerializeField]
	private GameObject _refCommunityPopupKorea = null;

	/// <summary>
	/// Optional callback. OnChangeTable invokes it after the old room's records are removed and
	/// before the rejoin coroutine starts.
	/// </summary>
	public Action _cbDisconnectFun;

	/// <summary>
	/// Open rooms keyed by server id. Its count decides whether Update pumps packets and which
	/// branch OnQuitGame takes.
	/// </summary>
	Dictionary<int, BaseGame> listEnterRoom = new Dictionary<int, BaseGame>();
	/// <summary>
	/// Queue of server ids. The head entry is made active when it is the first one added, and again
	/// after any removal that leaves entries behind.
	/// </summary>
	List<int> _listAutoQuick = new List<int>();
	/// <summary>
	/// Horizontal drag total that OnDrag adds to. Nothing in this class resets it.
	/// </summary>
	protected int iMoveDragX = 0;

	#region Loop
	/// <summary>
	/// Destroys only the preview clone. The curtain and the user panel are just dropped as
	/// references.
	/// </summary>
	void OnDestroy()
	{
		Util.SafeDestroy(_TempCreateActionEmoticon);
		_TempCreateActionEmoticon = null;
		_ActionPopupBack = null;
		_UserObj = null;
	}

	/// <summary>
	/// Looks up a Camera and a UICamera on the same child path and turns on the FRONT_ACTION layer.
	/// It then copies the camera's culling mask into the event mask, so the layers that are drawn
	/// are also the ones that take clicks.
	/// </summary>
	public void InitComponet()
	{
		Camera popupCam = null;
		UICamera popupUIcam = null;

		Util.SafeFindComponent<Camera>(ref popupCam, transform, "Cameras/CameraUIPopup");
		Util.SafeFindComponent<UICamera>(ref popupUIcam, transform, "Cameras/CameraUIPopup");

		Util.ShowLayerCulling(popupCam, "FRONT_ACTION");                 // 액션창 카메라
		// Has to come after ShowLayerCulling. Otherwise the copied mask would lack FRONT_ACTION,
		// and clicks on the emoticon preview would not be received.
		popupUIcam.eventReceiverMask = popupCam.cullingMask;  // 이벤트 처리 (클릭이벤트등)

		// Anchors DirectionManager's in-game effects to the Anchor_Center child of the game UI.
		DirectionManager.Instance.InitAnchorIngameTF(gameUI.transform.Find("Anchor_Center"));
	}

	/// <summary>
	/// Applies the emoticon layer setup to a camera supplied by the caller, rather than to the
	/// popup camera that InitComponet finds.
	/// </summary>
	public void InitCullingCamera(Camera cam)
	{
		Util.ShowLayerCulling(cam, "FRONT_ACTION");                       // 액션창 카메라
		// A depth of 20 renders this camera after any camera with a lower depth, so the emoticon
		// is drawn on top.
		cam.depth = 20;                                       // 이모티콘 표시됨
	}

	public UInt32 GetCurActionIndex()
	{
		return (_curActionIndex);
	}

	/// <summary>
	/// Creates the curtain lazily from AssignManager's curtain prefab, puts it on the GamePopup
	/// layer and routes its clicks to OnClickClose. If that prefab is null, the curtain stays null
	/// and the call changes nothing.
	/// </summary>
	public void OnOffActionPopupBack(bool b)
	{
		if (null == _ActionPopupBack) {
			var panelSimpleCurtain = AssignManager.Instance._refPanelSimpleCurtain;
			if (null != panelSimpleCurtain) {
				_ActionPopupBack = NGUITools.AddChild(_Ingame_PopupTF.gameObject, panelSimpleCurtain);
				Util.ChangeLayerAll(_ActionPopupBack, "GamePopup");
				// Only runs on the creation path, so the curtain gets exactly one click listener
				// however often this method is called.
				var colActionPopupBack = _ActionPopupBack.AddComponent<UIEventListener>();
				colActionPopupBack.onClick = OnClickClose;
			}
		}
		if (null != _ActionPopupBack) {
			_ActionPopupBack.gameObject.SetActive(b);
		}
	}

	/// <summary>
	/// True only while the curtain exists and is itself active. OnClickClose uses it to ignore
	/// clicks when no preview is up.
	/// </summary>
	public bool CheckBackActionEmoticon()
	{
		return null != _ActionPopupBack && _ActionPopupBack.activeSelf;
	}

	/// <summary>
	/// Starts the local preview. It stores the index, switches the current game's layers with
	/// ChageAllLayer(true) and clones the chosen emoticon at the player's panel. It then moves the
	/// clone onto the FRONT_ACTION layer, which the popup camera draws, and shows the curtain. If
	/// no panel is found, the index and the layer change still take effect but nothing is shown.
	/// </summary>
	public void CreateActionEmoticon(int iNum)                        // 로컬유저에서 호출 (엑션생성)
	{
		_curActionIndex = (UInt32)iNum;

		BaseGame curGame = gameUI.GetCurBaseGame();
		if (curGame != null)
			curGame.ChageAllLayer(true);

		GameObject refObj = null;

		// The same index passed in here is used later by DirActionEmoticon to look up the shared
		// emoticon.
		refObj = AssignManager.Instance.GetActionEmoticon(iNum);                   // 엑션 오브젝트 찾아서
		// Cached once. Later calls reuse the panel even if the current game changes.
		if (null == _UserObj)
			_UserObj = gameUI.GetCurBaseGame()._goUserSlot._objPlayer.GetComponent<PlayableUser>()._panelEmoticon;

		if (null != _UserObj) {
			Vector3 _UserEmoticonPos = DirectionManager.Instance.GetCalculatePos(_UserObj);
			_TempCreateActionEmoticon = DirectionManager.Instance.CreateCloneObject(refObj, _UserEmoticonPos, true);

			if (null != _TempCreateActionEmoticon) {
				// Gives the clone the prefab's name, so the preview is identified by the
				// emoticon's prefab name.
				_TempCreateActionEmoticon.name = refObj.name;
				// The layer change is what lets the popup camera set up in InitComponet draw the
				// preview and send clicks to it.
				Util.ChangeLayerAll(_TempCreateActionEmoticon, "FRONT_ACTION");
				OnOffActionPopupBack(true);
				// The first tween grows the clone from 0.1x to 1.4x. The next call brings it back
				// to 0.9x, which gives a pop-and-settle effect.
				DirectionManager.Instance.Scale(_TempCreateActionEmoticon, Vector3.one * 0.1f, Vector3.one * 1.4f, .15f, .05f, null, null, iTween.EaseType.easeOutSine);
				DirectionManager.Instance.Scale(_TempCreateActionEmoticon, Vector3.one * 0.9f, .15f, .3f, null, null, iTween.EaseType.easeInSine);   // 이동시 커졌다 작아지면서 날라감
			}
		}
	}

	/// <summary>
	/// Plays a shared emoticon flying from startTF toward seat __cSeatReceiver. With isPlayer it
	/// first closes the local preview by restoring layers, hiding the curtain and destroying the
	/// clone. It then clones the emoticon at the start position, plays a sound, picks scale and
	/// rotation tweens by the move type AssignManager gives for the prefab name, and attaches the
	/// component that performs the flight.
	/// </summary>
	public void DirActionEmoticon(Transform startTF, SByte __cSeatReceiver, UInt32 index, bool isPlayer = false)
	{
		if (isPlayer)
		{
			BaseGame curGame = gameUI.GetCurBaseGame();
			if (curGame != null)
				curGame.ChageAllLayer(false);

			OnOffActionPopupBack(false);
			Util.SafeDestroy(_TempCreateActionEmoticon);
		}

		GameObject refObj = null;

		// Index is cast from UInt32 to Int32, so it must fit in Int32 to find the same emoticon
		// that CreateActionEmoticon used.
		refObj = AssignManager.Instance.GetActionEmoticon((Int32)index);                   // 공유하는 이모티콘 찾아서

		Vector3 _startPos = DirectionManager.Instance.GetCalculatePos(startTF.gameObject);
		GameObject _moveEmoticonObj = DirectionManager.Instance.CreateCloneObject(refObj, _startPos, true);    // 이모티콘 오브젝트 만들어짐

		// Scale Animation
		if (null != _moveEmoticonObj)
		{
			Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.ACTION_EMOTICON_MOVE, 0, 0);
			
			// TYPE_A and the default branch run the same two scale tweens. Only TYPE_B adds a
			// rotation.
			switch (AssignManager.Instance.GetMoveType(refObj.name))
			{
				case AssignManager.ACTION_MOVE_TYPE.TYPE_A:
					// Grows from 1x to 1.6x, and the next call returns it to 1x.
					DirectionManager.Instance.Scale(_moveEmoticonObj, Vector3.one, Vector3.one * 1.6f, .4f, 0.1f, null, null, iTween.EaseType.linear);      // 1.이모티콘이 커짐
					DirectionManager.Instance.Scale(_moveEmoticonObj, Vector3.one, .25f, .55f, null, null, iTween.EaseType.linear);      // 2.이동시 커졌다 작아지면서 날라감
					break;
				case AssignManager.ACTION_MOVE_TYPE.TYPE_B:
					DirectionManager.Instance.Scale(_moveEmoticonObj, Vector3.one, Vector3.one * 1.6f, .4f, 0.1f, null, null, iTween.EaseType.linear);      // 1.이모티콘이 커짐
					DirectionManager.Instance.Scale(_moveEmoticonObj, Vector3.one, .25f, .55f, null, null, iTween.EaseType.linear);      // 2.이동시 커졌다 작아지면서 날라감
					// Swings between -30 and +30 degrees on the x axis in ping-pong style, with
					// 0.3 as the tween's time value.
					DirectionManager.Instance.Rotation(_moveEmoticonObj, Vector3.left * 30f, Vector3.right * 30f, .3f, 0f, null, null, UITweener.Style.PingPong);
					break;
				default:
					DirectionManager.Instance.Scale(_moveEmoticonObj, Vector3.one, Vector3.one * 1.6f, .4f, 0.1f, null, null, iTween.EaseType.linear);      // 1.이모티콘이 커짐
					DirectionManager.Instance.Scale(_moveEmoticonObj, Vector3.one, .25f, .55f, null, null, iTween.EaseType.linear);      // 2.이동시 커졌다 작아지면서 날라감
					break;
			}

			// 이동 Animation
			DirActionEmoticon _dirComp = _moveEmoticonObj.AddComponent<DirActionEmoticon>();
			_dirComp.StartTween(refObj.name, __cSeatReceiver);
		}

		// Runs on every call, remote ones included, so any local preview still pending is
		// destroyed whenever an emoticon is played.
		Util.SafeDestroy(_TempCreateActionEmoticon);
	}

	/// <summary>
	/// Handles a click on the curtain. It also runs when OnResSeatInfo calls it with a null object.
	/// It only acts while the curtain is showing: it restores layers, hides the curtain and
	/// destroys the preview.
	/// </summary>
	public void OnClickClose(GameObject obj)                       // 엑션창 클릭(로컬유저)
	{
		if (CheckBackActionEmoticon())
		{
			BaseGame curGame = gameUI.GetCurBaseGame();
			if (curGame != null)
				curGame.ChageAllLayer(false);

			OnOffActionPopupBack(false);
			Util.SafeDestroyGameObject(_TempCreateActionEmoticon);
		}
	}

	/// <summary>
	/// Creates the popup only when a prefab is set and no instance exists yet, so repeated
	/// tournament room joins reuse the first instance. Init runs once, right after creation.
	/// </summary>
	public void CreatePopupBreakTime()
	{
		if (null != _refPopupBreakTime && null == _PopupBreakTime)
		{
			GameObject go = GameObject.Instantiate(_refPopupBreakTime);
			// Setting transform.parent keeps the world position. Unlike CreateCommunityPopup, this
			// method does not reset local position or scale.
			go.transform.parent = _Ingame_PopupTF;
			_PopupBreakTime = go.GetComponent<PopupBreakTime>();
			_PopupBreakTime.Init();
		}
	}

	/// <summary>
	/// Follows the same create-once rule as CreatePopupBreakTime, for the waiting popup that
	/// AddGameKind requests for DIECIDE rooms.
	/// </summary>
	public void CreatePopupWaitingQuarevan()
	{
		if (null != _refPopupWaitingQuarevan && null == _PopupWaitingQuarevan)
		{
			GameObject go = GameObject.Instantiate(_refPopupWaitingQuarevan);
			go.transform.parent = _Ingame_PopupTF;
			_PopupWaitingQuarevan = go.GetComponent<PopupWaitingQuarevan>();
			_PopupWaitingQuarevan.Init();
		}
	}

	public PopupBreakTime GetPopupBreakTime()
	{
		return _PopupBreakTime;
	}

	/// <summary>
	/// Hides the waiting popup without destroying it. A later onPopupWaitingQuarevan can show it
	/// again.
	/// </summary>
	public void offPopupWaitingQuarevan()
	{
		if (null != _PopupWaitingQuarevan)
		{
			_PopupWaitingQuarevan.gameObject.SetActive(false);
		}
	}

	public void onPopupWaitingQuarevan()
	{
		if (null != _PopupWaitingQuarevan)
		{
			_PopupWaitingQuarevan.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Forwards current and maximum user counts to the waiting popup. The counts are dropped when
	/// the popup was never created.
	/// </summary>
	public void SetCurrentUserCnt(int iCnt, int iMaxCnt)
	{
		if (null != _PopupWaitingQuarevan)
		{
			_PopupWaitingQuarevan.SetCurrentUserCnt(iCnt, iMaxCnt);
		}
	}

	/// <summary>
	/// Sets up the scene once: the screen never sleeps, the sit-out button is disabled, and the
	/// auto-quick queue and blocked users are cleared. It then builds the handler tables and starts
	/// joining wait-listed tables. Audio, social and hand-history state are reset, and InitComponet
	/// runs last, after gameUI is expected to be assigned.
	/// </summary>
	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		PopupManager.Instance.SitOutButtonEnable = false;
		_listAutoQuick.Clear();

		GameManager.Instance.ClearBlockUser();
		InitHandlerTable();
		// Starting by string name allows the coroutine to be stopped by the same name.
		StartCoroutine("ConnectWaitList");

		Singleton<AudioManager>.Instance.BGM.SetScene(Define.eStage.STAGE_GAME);

		Singleton<SocialManager>.Instance.InitInGameData();

		HandHistoryData.Clear();

		InitComponet();
	}

	/// <summary>
	/// Instantiates the Korean or the global community popup by language. It resets local position
	/// and scale after reparenting and leaves the popup hidden. Each call creates a new instance,
	/// so callers check getCommunityPopup first.
	/// </summary>
	public void CreateCommunityPopup()
	{
		if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Kor)
		{
			GameObject go = GameObject.Instantiate(_refCommunityPopupKorea);
			go.transform.parent = _Ingame_PopupTF;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;

			getCommunityPopup = go.GetComponent<CommunityPopup>();
			getCommunityPopup.SetActive(false);
		}
		else
		{

			GameObject go = GameObject.Instantiate(_refCommunityPopupGlobal);
			go.transform.parent = _Ingame_PopupTF;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;

			getCommunityPopup = go.GetComponent<CommunityPopup>();
			getCommunityPopup.SetActive(false);
		}
	}
	#endregion

	private void InitTopLabel()
	{
	}

	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so a server id has to be removed before the same
	/// id can be added again.
	/// </summary>
	private void AddEnterListRoom(Int32 iKey, BaseGame baseGame)
	{
		listEnterRoom.Add(iKey, baseGame);
	}

	/// <summary>
	/// Destroys the room's GameObject and then removes its entry. An unknown key is ignored.
	/// </summary>
	private void RemoveEnterListRoom(Int32 iKey)
	{
		if (listEnterRoom.ContainsKey(iKey))
		{
			Destroy(listEnterRoom[iKey].gameObject);
			listEnterRoom.Remove(iKey);
		}
	}

	/// <summary>
	/// Adds each drag's x delta, truncated toward zero. For example, 2.7 adds 2 and -2.7 adds -2,
	/// so small moves below 1 pixel are lost.
	/// </summary>
	private void OnDrag(Vector2 delta)
	{
		iMoveDragX += (int)delta.x;
	}

	/// <summary>
	/// Only the first entry makes a room active. Ids added later wait until the ones before them
	/// are removed.
	/// </summary>
	private void AddAutoQuickList(Int32 iId)
	{
		_listAutoQuick.Add(iId);
		if (_listAutoQuick.Count == 1)
		{
			SetActiveGameRoom(_listAutoQuick[0]);
		}
	}

	/// <summary>
	/// Removes the first occurrence of the id and activates whichever id is now at the head. For
	/// example, with [5, 7], removing 5 activates 7, and removing 9 re-activates 5.
	/// </summary>
	private void DelAutoQuickList(Int32 iId)
	{
		_listAutoQuick.Remove(iId);
		if (_listAutoQuick.Count > 0)
		{
			SetActiveGameRoom(_listAutoQuick[0]);
		}
	}


	public void OnClickShortItem(Int32 iId)
	{
		SetActiveGameRoom(iId);
	}

	/// <summary>
	/// Returns null when the game UI has no event bet controller. gameUI itself must be set.
	/// </summary>
	public EventBetButtonController GetEventBetButtonController()
	{
		if (gameUI.eventBetController != null)
		{
			return (gameUI.eventBetController);
		}
		return (null);
	}

	#region Action
	/// <summary>
	/// Does nothing when the id is already active, so GameManager is only told about real changes.
	/// </summary>
	public void SetActiveGameRoom(Int32 id)
	{
		if (GameManager.Instance.ActiveServerID == id)
			return;

		GameManager.Instance.SetActiveServerID(id);
	}

	void SwitchGameScreen(Int32 iOld, Int32 iNew)
	{
	}

	/// <summary>
	/// Sends the option refresh only to the active room. Other open rooms are not updated.
	/// </summary>
	public void UpdateOption()
	{
		BaseGame baseGame = null;
		if (listEnterRoom.TryGetValue(GameManager.Instance.ActiveServerID, out baseGame))
		{
			baseGame.UpdateOption();
		}
	}
	public void UpdateDiamond()
	{
	}

	/// <summary>
	/// Broadcasts Evt_UpdateMoney with no parameter, so listeners reread the money values
	/// themselves.
	/// </summary>
	public void UpdateTopMoney()
	{
		EventManager.Instance.OnEvtPut(EParam.Evt_UpdateMoney, null);
	}

	/// <summary>
	/// Opens the store only when the player has entered at least one room and the seat count from
	/// GameManager is 0.
	/// </summary>
	public void OnPopupStore()
	{
		var enter_room_nos = GameManager.Instance.GetEnterRoomNoList();
		SByte bSeatCnt = GameManager.Instance.GetMySeaingCnt();

		Debug.Log("GameSceneManager::OnPopupStore RoomNoCnt:" + enter_room_nos.Count + " bSeatCnt:" + bSeatCnt);

		if (enter_room_nos.Count > 0 && bSeatCnt == 0)
			PopupManager.Instance.ShowStore();
	}


	/// <summary>
	/// Creates the popup on first use and then activates it for the given seat.
	/// </summary>
	public void OnCommunityPopup_Active(SByte mySeat)
	{
		if (getCommunityPopup == null)
			CreateCommunityPopup();

		getCommunityPopup.ActivePopup(mySeat);
	}

	/// <summary>
	/// The click sound plays even when no room matches the active server id.
	/// </summary>
	public void OnBackButton()
	{
		BaseGame baseGame = null;

		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0);

		if (listEnterRoom.TryGetValue(GameManager.Instance.ActiveServerID, out baseGame))
		{
			baseGame.OnBackButton();
		}
	}


	/// <summary>
	/// Leaves a room. An unknown id sends the player straight to the lobby, and the call is ignored
	/// while the loading scene is open. For the last room it tears the room down, disconnects and
	/// clears the active id, then goes to the lobby unless a tournament result or end popup is
	/// open. With several rooms it tears this one down and activates one of the rooms that remain.
	/// </summary>
	public void OnQuitGame(Int32 iServerId)
	{
		if (listEnterRoom.ContainsKey(iServerId) == false)
		{
			SceneManager.Instance.SetScene(SceneManager.eScene.Lobby, __isShowLoading: true);
			return;
		}

		// Comes after the unknown-id check, so an unknown id still requests the lobby even during
		// loading.
		if (SceneManager.Instance._eOpenScene == SceneManager.eScene.Loading)
			return;

		if (listEnterRoom.Count == 1)
		{
			DoQuitGame(iServerId);
			NetworkManager.DisconnectFromGame(iServerId);
			// -1 means no active room. Later queries such as hasPlayerOwnCard then find no room
			// and return false.
			GameManager.Instance.SetActiveServerID(-1);

			// ignore the quarevan result
			if (PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.TOURNAMENT_RESULT) != null
			 || PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.TOURNAMENT_END) != null)
				return;

			SceneManager.Instance.SetScene(SceneManager.eScene.Lobby, __isShowLoading: true);
		}
		else if (listEnterRoom.Count > 0)
		{
			DoQuitGame(iServerId);
			NetworkManager.DisconnectFromGame(iServerId);

			// Takes the first key the enumerator yields. Dictionary does not promise any order, so
			// which room becomes active is not fixed.
			foreach (KeyValuePair<int, BaseGame> room in listEnterRoom)
			{
				SetActiveGameRoom(room.Key);
				break;
			}
		}
		else
		{
			Debug.LogError("don't found joined room. server id: " + iServerId);
		}
	}

	/// <summary>
	/// Clears local and GameManager records for a room and destroys its object. It does not
	/// disconnect, so callers that need that call NetworkManager.DisconnectFromGame themselves.
	/// </summary>
	void DoQuitGame(Int32 __iServerId)
	{
		_listAutoQuick.Remove(__iServerId);

		GameManager.Instance.DelGameInfo(__iServerId);
		RemoveEnterListRoom(__iServerId);
	}

	/// <summary>
	/// Builds a room once a game-server connection is ready. It needs pending connect info for
	/// info.iServerId and otherwise logs an error and stops. It creates the game object for the
	/// scene kind in info.iArg1, registers the room here and in GameManager, clears the pending
	/// connect info and makes the room active. Tournament rooms and DIECIDE rooms also get their
	/// popups.
	/// </summary>
	public void AddGameKind(ServerIdInfo info)
	{
		TargetGameTable c = ClassSingleton<ConnectGameInfo>.Instance.GetConnectingGameInfo(info.iServerId);
		if (c == null)
		{
			Debug.LogError("GameSceneManager::AddGameKind No Data TargetGameTable");
			return;
		}

		// During a table change that is not a reconnect, the previous room is torn down first.
		// This is the object that OnChangeTable kept alive.
		if (GameManager.Instance.isOnChangeTable && !ReconnectBase.isReconnecting)
		{
			gameUI.init();
			BaseGame curBaseGame = gameUI.GetCurBaseGame();
			if (curBaseGame != null)
			{
				DoQuitGame(curBaseGame.ServerID);
				// DestroyImmediate removes the old room at once, not at the end of the frame,
				// before the new room is created below.
				DestroyImmediate(curBaseGame.gameObject);
			}
			else
			{
				Debug.Log("curBaseGame Null");
			}
		}

		BaseGame baseGame = null;
		// iArg1 carries the scene kind for the room to build.
		SceneManager.eScene eScene = (SceneManager.eScene)info.iArg1;
		// Every kind except OFC uses the shared prefab and keeps one of HoldemGame, OmahaGame or
		// SevenGame. The three Holdem variants differ only in the object name and the scene kind
		// passed to gameUI. baseGame must be set by one of these cases before SetGameInfo below.
		switch (eScene)
		{
				case SceneManager.eScene.HoldemGame:
				{
					var instanceBaseGame = NGUITools.AddChild(this.gameObject, refBaseGameScene) as GameObject;
					baseGame = (instanceBaseGame.GetComponent<HoldemGame>()) as HoldemGame;
					// The kept component is enabled explicitly. The other game components are
					// removed with Destroy, which takes effect at the end of the frame.
					baseGame.enabled = true;
					instanceBaseGame.name = string.Format("BaseGame(NLHoldem)");
					Destroy(instanceBaseGame.GetComponent<OmahaGame>());
					Destroy(instanceBaseGame.GetComponent<SevenGame>());

					baseGame.SetGameSceneManager(this);
					gameUI.SetCurBaseGame(baseGame, SceneManager.eScene.HoldemGame);
				}
					break;

				case SceneManager.eScene.AntiHoldemGame:
				{
					var instanceBaseGame = NGUITools.AddChild(this.gameObject, refBaseGameScene) as GameObject;
					baseGame = (instanceBaseGame.GetComponent<HoldemGame>()) as HoldemGame;
					baseGame.enabled = true;
					instanceBaseGame.name = string.Format("BaseGame(AntiHoldem)");
					Destroy(instanceBaseGame.GetComponent<OmahaGame>());
					Destroy(instanceBaseGame.GetComponent<SevenGame>());

					baseGame.SetGameSceneManager(this);
					gameUI.SetCurBaseGame(baseGame, SceneManager.eScene.AntiHoldemGame);
				}
					break;

				case SceneManager.eScene.FLHoldemGame:
				{
					var instanceBaseGame = NGUITools.AddChild(this.gameObject, refBaseGameScene) as GameObject;
					baseGame = (instanceBaseGame.GetComponent<HoldemGame>()) as HoldemGame;
					baseGame.enabled = true;
					instanceBaseGame.name = string.Format("BaseGame(FLHoldem)");
					Destroy(instanceBaseGame.GetComponent<OmahaGame>());
					Destroy(instanceBaseGame.GetComponent<SevenGame>());
			
					baseGame.SetGameSceneManager(this);
					gameUI.SetCurBaseGame(baseGame, SceneManager.eScene.FLHoldemGame);
				}
					break;
					
				case SceneManager.eScene.OmahaGame:
				{
					var instanceBaseGame = NGUITools.AddChild(this.gameObject, refBaseGameScene) as GameObject;
					baseGame = (instanceBaseGame.GetComponent<OmahaGame>()) as OmahaGame;
					baseGame.enabled = true;
					instanceBaseGame.name = string.Format("BaseGame(Omaha)");
					Destroy(instanceBaseGame.GetComponent<HoldemGame>());
					Destroy(instanceBaseGame.GetComponent<SevenGame>());

					baseGame.SetGameSceneManager(this);
					gameUI.SetCurBaseGame(baseGame, SceneManager.eScene.OmahaGame);
				}
					break;
					
				case SceneManager.eScene.OFC:
				{
					var instanceBaseGame = NGUITools.AddChild(this.gameObject, refOFCGameScene) as GameObject;
					baseGame = (instanceBaseGame.GetComponent<OFCGame>()) as OFCGame;
					baseGame.enabled = true;
					instanceBaseGame.name = string.Format("BaseGame(OFC)");

					baseGame.SetGameSceneManager(this);
					gameUI.SetCurBaseGame(baseGame, SceneManager.eScene.OFC);
				}
					break;

				case SceneManager.eScene.SCardAndHiLo:
				{
					var instanceBaseGame = NGUITools.AddChild(this.gameObject, refBaseGameScene) as GameObject;
					baseGame = (instanceBaseGame.GetComponent<SevenGame>()) as SevenGame;
					baseGame.enabled = true;
					instanceBaseGame.name = string.Format("BaseGame(SCardAndHiLo)");
					Destroy(instanceBaseGame.GetComponent<HoldemGame>());
					Destroy(instanceBaseGame.GetComponent<OmahaGame>());

					baseGame.SetGameSceneManager(this);
					gameUI.SetCurBaseGame(baseGame, SceneManager.eScene.SCardAndHiLo);
				}
					break;
		}

		// Registration order matters: AddEnterListRoom throws if the server id is already in the
		// list, and that would stop GameManager's record from being added.
		baseGame.SetGameInfo(_goMainCamera, info.iServerId, c);
		AddEnterListRoom(info.iServerId, baseGame);
		GameManager.Instance.AddGameInfo(info.iServerId, c);


		ClassSingleton<ConnectGameInfo>.Instance.IsGSConnectReady = true;
		// Once this is deleted, a second AddGameKind for the same server id fails the lookup at
		// the top and returns early.
		ClassSingleton<ConnectGameInfo>.Instance.DeleteConnectingGameInfo(info.iServerId);

		// A room whose table number is in the lobby wait list is marked as a reservation. Several
		// matching entries set the same flag.
		foreach (var tempInfo in LobbyManager.Instance.listWaitInfo)
		{
			if (tempInfo.wTableNo == c._wTableNo)
			{
				baseGame.Reservation = true;
			}
		}

		SetActiveGameRoom(info.iServerId);

		// check if quarevan room
		if (Define.BITGAMETOURNA(c._SINo))
		{
			CreatePopupBreakTime();

			// clear static break time cache
			GameManager.Instance.ClearBreakTimeUIInfo();

			// init static value
			int iAddonCount = ClassSingleton<TournamentController>.Instance.Data.GetTournaInfoAddonCount(info.iServerId);
			int iRebuyCount = ClassSingleton<TournamentController>.Instance.Data.GetTournaInfoRebuyCount(info.iServerId);
			int iReEntryCount = ClassSingleton<TournamentController>.Instance.Data.GetTournaInfoReEntryCount(info.iServerId);

			GameManager.Instance.SetData_Relay_TournamentEnd(iAddonCount, iRebuyCount, iReEntryCount);
		}

		if (c._SINo == (byte)eBITGAMECATEGORY.eBITGAMECATEGORY_DIECIDE)
		{
			CreatePopupWaitingQuarevan();
		}
	}

	/// <summary>
	/// Quick packets go only to the room with that server id. Packets for unknown ids are dropped.
	/// </summary>
	public void OnQuickPacket(PacketPackage packetData)
	{
		if (listEnterRoom.ContainsKey(packetData.iServerId))
		{
			listEnterRoom[packetData.iServerId].OnQuickPacket(packetData.pck);
		}
	}

	public delegate void PacketHandler(PacketPackage packetData);
	/// <summary>
	/// Keyed by the packet's exact runtime type. A subclass of a registered type does not match.
	/// </summary>
	public Dictionary<Type, PacketHandler> _handlerLobbyPacket;

	/// <summary>
	/// Dispatches in three steps, in order: the room with the matching id, every room when the id
	/// is 0, and then the lobby handler registered for the packet type. So one packet can reach a
	/// room and a lobby handler. For example, a packet with id 0 whose type is LMSC_DelTable
	/// reaches each room's OnPacket and then OnResDelTable.
	/// </summary>
	public void OnPacket(PacketPackage packetData)
	{
		if (listEnterRoom.ContainsKey(packetData.iServerId))
		{
			listEnterRoom[packetData.iServerId].OnPacket(packetData.pck);
		}

		if (packetData.iServerId == 0)
		{
			foreach (KeyValuePair<int, BaseGame> enter_room in listEnterRoom)
			{
				enter_room.Value.OnPacket(packetData.pck);
			}
		}

		Type t = packetData.pck.GetType();
		if (_handlerLobbyPacket.ContainsKey(t))
			_handlerLobbyPacket[t](packetData);
	}

	public Dictionary<Type, PacketHandler> _handlerGamePacket;

	/// <summary>
	/// Runs only the game-packet handler for the exact packet type. Unregistered types are ignored.
	/// </summary>
	public void OnBaseGamePacket(PacketPackage packetData)
	{
		Type t = packetData.pck.GetType();
		if (_handlerGamePacket.ContainsKey(t))
			_handlerGamePacket[t](packetData);
	}
	#endregion

	#region etc
	/// <summary>
	/// Waits one second, then asks to connect to each lobby wait-list table whose number is not
	/// among the entered rooms and whose game server is known. Requests are half a second apart.
	/// The entered-room list is read once, so rooms joined while the loop runs are not seen.
	/// </summary>
	IEnumerator ConnectWaitList()
	{
		yield return YieldCache.WaitForSeconds(1);
		List<UInt16> listEnterRoomList = GameManager.Instance.GetEnterRoomNoList();

		foreach (var info in LobbyManager.Instance.listWaitInfo)
		{
			bool isExists = listEnterRoomList.Exists(item => { return item == info.wTableNo; });
			Debug.Log("GameSceneManager::ConnectWaitList TableNo:" + info.wTableNo + " isExists:" + isExists);
			if (isExists == false)
			{
				int iRebuyAddonCheck = 0;
				MS_GSInfo gsInfo = DataHelper.Instance().Find<GameServerList>().Find(info.bGSNo);
				if (gsInfo != null)
				{
					// The rebuy/add-on value is always 0 here and the fifth argument is 1.
					// OnResCreateRoom and OnMTableInfoRes pass different values for these.
					ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(gsInfo, info.wTableNo, info.bGSNo, gsInfo.bSINo, (byte)iRebuyAddonCheck, (byte)1, 0);
					// The pause follows only a request that was actually sent. Skipped tables cost
					// no time.
					yield return YieldCache.WaitForSeconds(0.5f);
				}
			}
		}
	}

	/// <summary>
	/// Shows the first child prefab of the reconnect UI and sends it OnDisconnect with the server
	/// id. DontRequireReceiver avoids an error when nothing handles the message.
	/// </summary>
	public void ReconnectMsg(int iServerId)
	{
		gameUI.trReconnect.gameObject.GetComponent<ChildPrefabSystem>().listChildPrefabModel[0].prefabInstance.SetActive(true);
		gameUI.trReconnect.gameObject.GetComponent<ChildPrefabSystem>().listChildPrefabModel[0].prefabInstance.SendMessage("OnDisconnect", iServerId, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Reacts to a lost game connection. It closes any tooltip, then does nothing while a reconnect
	/// is running or while a tournament re-entry or result flow is open. Otherwise it leaves the
	/// room through OnQuitGame, unless a table change is in progress.
	/// </summary>
	public void OnDisconnect(int iServerId)
	{
		bool isOnChangeTable = GameManager.Instance.isOnChangeTable && !ReconnectBase.isReconnecting;

        Singleton<ToolTip>.Instance.Close();

        if (ReconnectBase.isReconnecting)
		{
			Debug.Log("ReconnectBase.isReconnecting:" + ReconnectBase.isReconnecting);
			return;
		}

		if (ClassSingleton<TournamentController>.Instance.bReEntryOkButton
			|| ClassSingleton<TournamentController>.Instance.openTournamentReEntryPopup
			|| ClassSingleton<TournamentController>.Instance.openTournamentResultPopup)
			return;

		if (!isOnChangeTable)
			OnQuitGame(iServerId);
	}

	/// <summary>
	/// Drops the current table ahead of a rejoin. It clears the active id, disconnects, and removes
	/// the id from the auto-quick queue, GameManager and listEnterRoom. Unlike DoQuitGame it does
	/// not destroy the room's object; AddGameKind destroys the current room when the new table
	/// arrives.
	/// </summary>
	public void OnChangeTable(int iServerId)
	{
		GameManager.Instance.SetActiveServerID(-1);
		NetworkManager.DisconnectFromGame(iServerId);

		_listAutoQuick.Remove(iServerId);

		GameManager.Instance.DelGameInfo(iServerId);
		listEnterRoom.Remove(iServerId);

		if(_cbDisconnectFun != null)
		{
			_cbDisconnectFun();
		}

		// Stopping before starting keeps at most one pending rejoin, even when table changes
		// arrive close together.
		StopCoroutine("DealyAfterJoinTable");
		StartCoroutine("DealyAfterJoinTable");
	}

	/// <summary>
	/// Rejoins after a table change. If the change-table UI is visible, it waits one second and
	/// calls JoinTable. Otherwise it first sends a registration request for the lobby's table
	/// option, waits one second, then turns the UI on only for the JoinTable call and off again
	/// afterwards.
	/// </summary>
	IEnumerator DealyAfterJoinTable()
	{
		if (gameUI.obj_ChangeTable.activeInHierarchy)
		{
			yield return YieldCache.WaitForSeconds(1);
			GetUI_ChangeTable().JoinTable();
		}
		else
		{
			SendPacketManager.Send_LMCS_QuarevanRegistrationReq(LobbyManager.Instance._wGameTableOptionNo, 1);

			yield return YieldCache.WaitForSeconds(1);
			
			gameUI.obj_ChangeTable.SetActive(true);
			GetUI_ChangeTable().JoinTable();
			gameUI.obj_ChangeTable.SetActive(false);
		}
	}

	/// <summary>
	/// Goes through the first child prefab model of the change-table UI. That model and its
	/// instance must exist, or this throws.
	/// </summary>
	public UI_ChangeTable GetUI_ChangeTable()
	{
		return gameUI.obj_ChangeTable.GetComponent<ChildPrefabSystem>().listChildPrefabModel[0].prefabInstance.GetComponent<UI_ChangeTable>();
	}
	#endregion

	/// <summary>
	/// This and the next three queries share one pattern: false when no room matches the active
	/// server id, and otherwise the answer the user slot gives for the room's own seat bMySeat.
	/// </summary>
	public bool hasPlayerOwnCard()
	{
		bool b = false;

		BaseGame baseGame = null;
		if (listEnterRoom.TryGetValue(GameManager.Instance.ActiveServerID, out baseGame))
			b = baseGame._goUserSlot.EvtUser_IsOwnCard((byte)baseGame.bMySeat);

		return b;
	}

	public bool isPlayerSitOut()
	{
		bool b = false;

		BaseGame baseGame = null;
		if (listEnterRoom.TryGetValue(GameManager.Instance.ActiveServerID, out baseGame))
			b = baseGame._goUserSlot.EvtUser_GetUserSitOut(baseGame.bMySeat);

		return b;
	}

	public bool isPlayerPlaying()
	{
		bool b = false;

		BaseGame baseGame = null;
		if (listEnterRoom.TryGetValue(GameManager.Instance.ActiveServerID, out baseGame))
			b = baseGame._goUserSlot.EvtUser_IsPlayingMask((byte)baseGame.bMySeat);

		return b;
	}

	public bool isPlayerFolded()
	{
		bool b = false;

		BaseGame baseGame = null;
		if (listEnterRoom.TryGetValue(GameManager.Instance.ActiveServerID, out baseGame))
			b = baseGame._goUserSlot.EvtUser_GetUserFold(baseGame.bMySeat);

		return b;
	}

	public void OnTimeBank_Start(ServerIdInfo serverInfo)
	{
	}

	/// <summary>
	/// Passes iArg1 to the matching room as an unsigned error code. Unknown server ids are ignored.
	/// </summary>
	public void OnSysError(ServerIdInfo serverInfo)
	{
		if (listEnterRoom.ContainsKey(serverInfo.iServerId))
		{
			listEnterRoom[serverInfo.iServerId].OnSysError((uint)serverInfo.iArg1);
		}
	}

	/// <summary>
	/// Only logs the pause state. No game state changes here.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		Debug.Log("GameSceneManager::OnApplicationPause " + pause);
	}

	/// <summary>
	/// Pumps the network queue once per frame. It stays idle only when there are no rooms and
	/// neither a table change nor a reconnect is running, so the moments between leaving one table
	/// and joining the next still receive packets.
	/// </summary>
	void Update()
	{
		if (listEnterRoom.Count <= 0 && !GameManager.Instance.isOnChangeTable && !ReconnectBase.isReconnecting)
			return;

		if (NetworkManager.instance)
			NetworkManager.instance.PopPacket();
	}

	/// <summary>
	/// The early return keeps a second call from adding duplicate keys, which Dictionary.Add would
	/// reject. Both tables are built in the same call.
	/// </summary>
	void InitHandlerTable()
	{
		if (_handlerLobbyPacket != null)
			return;

		_handlerLobbyPacket = new Dictionary<Type, PacketHandler>();

		_handlerLobbyPacket.Add(typeof(LMSC_AccountInfo3), OnResAccountInfo);
		_handlerLobbyPacket.Add(typeof(LMSC_TableList), OnResTableList);
		_handlerLobbyPacket.Add(typeof(LMSC_AddGs), OnResAddGS);
		_handlerLobbyPacket.Add(typeof(LMSC_DelGs), OnResDelGS);
		_handlerLobbyPacket.Add(typeof(LMSC_RoomListRes), OnResRoomListRes);
		_handlerLobbyPacket.Add(typeof(LMSC_WaitListRes), OnResWaitListRes);
		_handlerLobbyPacket.Add(typeof(LMSC_AddWaitInfo), OnResAddWaitInfo);
		_handlerLobbyPacket.Add(typeof(LMSC_DelWaitInfo), OnResDelWaitInfo);
		_handlerLobbyPacket.Add(typeof(LMSC_OperatorMessage), OnResOperatorMessage);
		_handlerLobbyPacket.Add(typeof(LMSC_CreateRoomRes), OnResCreateRoom);
		_handlerLobbyPacket.Add(typeof(LMSC_FreeRefillSetRes), OnResFreeRefillSetRes);
		_handlerLobbyPacket.Add(typeof(LMSC_MiddleTableInfo), OnResMiddleTableInfo);
		_handlerLobbyPacket.Add(typeof(LMSC_AddTable), OnResAddTable);
		_handlerLobbyPacket.Add(typeof(LMSC_DelTable), OnResDelTable);
		_handlerLobbyPacket.Add(typeof(LMSC_NoticeSlippaper), OnNoticeSlippaper);
		_handlerLobbyPacket.Add(typeof(LMSC_SystemMessageNotice), OnSystemMessageNotice);
		_handlerLobbyPacket.Add(typeof(LMSC_T_ListRes), OnResTListRes);
		_handlerLobbyPacket.Add(typeof(LMSC_TEntranceNotice2), OnResTEntranceNotice);
		_handlerLobbyPacket.Add(typeof(LMSC_TLRegistrationRes), OnResTLRegistrationRes);
		_handlerLobbyPacket.Add(typeof(LMSC_TMLobbyInfoRes), OnResTMLobbyInfoRes);
		_handlerLobbyPacket.Add(typeof(LMSC_EnabelTicketRes), OnResEnableTicketRes);
		_handlerLobbyPacket.Add(typeof(LMSC_TLEntrantsInfo), OnResTLEntrantsInfo);
		_handlerLobbyPacket.Add(typeof(LMSC_TLChangeState), OnResTChangeState);
		_handlerLobbyPacket.Add(typeof(LMSC_UserProfileRes), OnResUserProfile);
		_handlerLobbyPacket.Add(typeof(LMSC_GoldUserProfileRes), OnResGoldUserProfile);
		_handlerLobbyPacket.Add(typeof(LMSC_QuestUpdateInfo), OnResQuestUpdateInfo);
		_handlerLobbyPacket.Add(typeof(LMSC_MTableInfoRes), OnMTableInfoRes);
		_handlerLobbyPacket.Add(typeof(LMSC_LeagueRankingResultNotice), OnLeagueRankingResultNotice);
		_handlerLobbyPacket.Add(typeof(LMSC_LeagueRankingInfoRes), OnLeagueRankingInfoRes);
		_handlerLobbyPacket.Add(typeof(LMSC_LeagueRankingSeasonEnd), OnLeagueRankingSeasonEnd);
		_handlerLobbyPacket.Add(typeof(LMSC_MonthlyArenaNoticeInfo), On_MonthlyArenaNoticeInfo);

		/////////////////////////////////////// BaseGamePacket 
		if (_handlerGamePacket != null)
			return;

		_handlerGamePacket = new Dictionary<Type, PacketHandler>();

		_handlerGamePacket.Add(typeof(MPSC_UserProfileRes), OnMPSC_UserProfileRes);
		_handlerGamePacket.Add(typeof(MPSC_BuyinInfo), OnBuyinInfo);
		_handlerGamePacket.Add(typeof(MPSC_ChangeAccount), OnResChangeAccount);
		_handlerGamePacket.Add(typeof(MPSC_AccountCashRes), OnResAccountCashRes);
		_handlerGamePacket.Add(typeof(MPSC_CloseInfo), OnCloseInfo);
		_handlerGamePacket.Add(typeof(MPSC_StageClear), OnResStageClear);
		_handlerGamePacket.Add(typeof(MPSC_TableState), OnResTableState);
		_handlerGamePacket.Add(typeof(MPSC_HO_TableInfo2), OnResHOTableInfo2);
		_handlerGamePacket.Add(typeof(MPSC_OH_TableInfo2), OnResOHTableInfo2);
		_handlerGamePacket.Add(typeof(MPSC_SC_TableInfo2), OnResSCTableInfo2);
		_handlerGamePacket.Add(typeof(MPSC_OFC_TableInfo), OnResOFCTableInfo);
		_handlerGamePacket.Add(typeof(MPSC_SeatDown2), OnResSeatDown2);
		_handlerGamePacket.Add(typeof(MPSC_SeatInfo), OnResSeatInfo);
		_handlerGamePacket.Add(typeof(MPSC_HO_DealtCardInfo), OnResHODealtCardInfo);
		_handlerGamePacket.Add(typeof(MPSC_OH_DealtCardInfo), OnResOHDealtCardInfo);
		_handlerGamePacket.Add(typeof(MPSC_SC_Choice3GuStart), OnResSCChoice3GuStart);
		_handlerGamePacket.Add(typeof(MPSC_SC_Choice3GuRes), OnResSCChoice3GuRes);
		_handlerGamePacket.Add(typeof(MPSC_SC_Choice7GuStart), OnResSCChoice7GuStart);
		_handlerGamePacket.Add(typeof(MPSC_SC_Choice7GuRes), OnResSCChoice7GuRes);
		_handlerGamePacket.Add(typeof(MPSC_SC_PCard3Info), OnResSCPCard3Info);
		_handlerGamePacket.Add(typeof(MPSC_SC_Choice3GuInfo), OnResChoice3GuInfo);
		_handlerGamePacket.Add(typeof(MPSC_SC_PCard1Info), OnResSCPCard1Info);
		_handlerGamePacket.Add(typeof(MPSC_OFC_MakingHandReq), OnResMakingHandReq);
		_handlerGamePacket.Add(typeof(MPSC_OFC_FantasyMakingHandReq), OnResFantasyMakingHandReq);
		_handlerGamePacket.Add(typeof(MPSC_OFC_MakingHandInfo), OnResMakingHandInfo);
		_handlerGamePacket.Add(typeof(MPSC_OFC_FantasyMakingHandInfo), OnResFantasyMakingHandInfo);
		// OnResQuestUpdateInfo is registered in both tables and accepts either quest packet type.
		_handlerGamePacket.Add(typeof(MPSC_QuestUpdateInfo), OnResQuestUpdateInfo);
		_handlerGamePacket.Add(typeof(MPSC_TimeInfo), OnResTimeInfo);
		_handlerGamePacket.Add(typeof(MPSC_HO_SelectReq), OnResHOSelectReq);
		_handlerGamePacket.Add(typeof(MPSC_OH_SelectReq), OnResOHSelectReq);
		_handlerGamePacket.Add(typeof(MPSC_SC_SelectReq), OnResSCSelectReq);
		_handlerGamePacket.Add(typeof(MPSC_HO_SelectInfo), OnResHOSelectInfo);
		_handlerGamePacket.Add(typeof(MPSC_OH_SelectInfo), OnResOHSelectInfo);
		_handlerGamePacket.Add(typeof(MPSC_SC_SelectInfo), OnResSCSelectInfo);
		_handlerGamePacket.Add(typeof(MPSC_SC_ResultInfo), OnResSCResultInfo);
		_handlerGamePacket.Add(typeof(MPSC_OH_ResultInfo), OnResOHResultInfo);
		_handlerGamePacket.Add(typeof(MPSC_HO_ResultInfo), OnResHOResultInfo);
	}

	private void OnResMakingHandReq(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_OFC_MakingHandReq;
		Int32 iServerId = packetData.iServerId;
		int seat = GameManager.Instance.GetMySeatNo(iServerId);
	}

	private void OnResMakingHandInfo(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_OFC_MakingHandInfo;
		Int32 iServerId = packetData.iServerId;
		int seat = GameManager.Instance.GetMySeatNo(iServerId);
	}

	private void OnResFantasyMakingHandReq(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_OFC_FantasyMakingHandReq;
		Int32 iServerId = packetData.iServerId;
		int seat = GameManager.Instance.GetMySeatNo(iServerId);
	}

	private void OnResFantasyMakingHandInfo(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_OFC_FantasyMakingHandInfo;
		Int32 iServerId = packetData.iServerId;
		int seat = GameManager.Instance.GetMySeatNo(iServerId);
	}

	private void OnResTableState(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_TableState;
	}

	private void OnBuyinInfo(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_BuyinInfo;
		Int32 iServerId = packetData.iServerId;

		int seat = GameManager.Instance.GetMySeatNo(iServerId);
	}

	/// <summary>
	/// Copies the new account totals and FP into global data, refreshes the money display, then
	/// asks the lobby server to check the account.
	/// </summary>
	private void OnResChangeAccount(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_ChangeAccount;

		GlobalData.SetTotalAccount(re.account_info.nAccountSeqNo, re.account_info.n64TotalAccount, re.account_info.n64TotalPlayMoney);
		DataHelper.Instance().Find<MS_DBLoginInfo>().n64FP = re.account_info.n64FP;
		UpdateTopMoney();

		SendPacketManager.Send_LMCS_AccountCheckReq();
	}

	/// <summary>
	/// When the cash change is a buy-in (bType 0) at the local seat, the room leaves the auto-quick
	/// queue, so the next queued room becomes active.
	/// </summary>
	private void OnResAccountCashRes(PacketPackage packetData)
	{
		MPSC_AccountCashRes re = packetData.pck as MPSC_AccountCashRes;
		Int32 iServerId = packetData.iServerId;

		int seat = GameManager.Instance.GetMySeatNo(iServerId);
		if (seat == re.cSeat)
		{
			if (re.bType == 0) // Buyin
			{
				{
					DelAutoQuickList(iServerId);
				}
			}
		}
	}

	/// <summary>
	/// A closed connection during a table change goes to OnChangeTable, which keeps the room object
	/// for AddGameKind. Any other close leaves the room through OnQuitGame.
	/// </summary>
	private void OnCloseInfo(PacketPackage packetData)
	{
		var c = packetData.pck as MPSC_CloseInfo;
		Int32 iServerId = packetData.iServerId;

		bool isOnChangeTable = GameManager.Instance.isOnChangeTable && !ReconnectBase.isReconnecting;
		if (isOnChangeTable)
		{
			OnChangeTable(iServerId);
		}
		else
		{
			OnQuitGame(iServerId);
		}
	}

	/// <summary>
	/// Each table-info variant records the local seat that the server reports for its server id.
	/// </summary>
	private void OnResHOTableInfo2(PacketPackage packetData)
	{
		MPSC_HO_TableInfo2 re = packetData.pck as MPSC_HO_TableInfo2;
		GameManager.Instance.SetMySeatNo(packetData.iServerId, re.cSeat);
	}

	private void OnResOHTableInfo2(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_OH_TableInfo2;
		GameManager.Instance.SetMySeatNo(packetData.iServerId, re.cSeat);
	}
	
	private void OnResSCTableInfo2(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_SC_TableInfo2;
		GameManager.Instance.SetMySeatNo(packetData.iServerId, re.cSeat);
	}

	private void OnResOFCTableInfo(PacketPackage packetData)
	{
		
	}

	/// <summary>
	/// Only records the seat when the seated user is the local user. Other players' seat-downs are
	/// ignored.
	/// </summary>
	private void OnResSeatDown2(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_SeatDown2;

		int myUserNo = GlobalData.g_iMyUserNo;

		if (re.rSeatData.nUserNo == myUserNo)
		{
			GameManager.Instance.SetMySeatNo(packetData.iServerId, re.cSeat);
			GameManager.Instance.FindGameInfo(packetData.iServerId);
		}
	}

	/// <summary>
	/// Treats a seat update for the local seat as leaving it, unless the DELAYED bit is set. It
	/// drops the room from the auto-quick queue and sets the local seat to -1. When the state is
	/// exactly 0, it also closes any open emoticon preview. For example, a state with DELAYED set
	/// is ignored, and a state with other bits only clears the seat but keeps the preview.
	/// </summary>
	private void OnResSeatInfo(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_SeatInfo;
		Int32 iServerId = packetData.iServerId;

		if ((re.dwSeatState & (uint)eSeatState.DELAYED) == 0)
		{
			if (GameManager.Instance.GetMySeatNo(packetData.iServerId) == re.cSeat)
			{
				DelAutoQuickList(iServerId);
				GameManager.Instance.SetMySeatNo(packetData.iServerId, (sbyte)-1);

				if (re.dwSeatState == 0)
				{
					// Gets the manager from the currently open scene object, not from this
					// instance.
					GameSceneManager gameSceneMng = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
					if (null != gameSceneMng)
					{
						gameSceneMng.OnClickClose(null);
					}
				}
			}
		}
	}

	private void OnResHODealtCardInfo(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_HO_DealtCardInfo;
		Int32 iServerId = packetData.iServerId;


	}

	private void OnResOHDealtCardInfo(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_OH_DealtCardInfo;
		Int32 iServerId = packetData.iServerId;
		int seat = GameManager.Instance.GetMySeatNo(iServerId);
	}

	private void OnResSCChoice3GuStart(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_SC_Choice3GuStart;
		Int32 iServerId = packetData.iServerId;
		int seat = GameManager.Instance.GetMySeatNo(iServerId);
	}

	private void OnResSCChoice3GuRes(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_SC_Choice3GuRes;

		Int32 iServerId = packetData.iServerId;
		int seat = GameManager.Instance.GetMySeatNo(iServerId);
	}

	private void OnResSCPCard1Info(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_SC_PCard1Info;
		Int32 iServerId = packetData.iServerId;
		int seat = GameManager.Instance.GetMySeatNo(iServerId);
	}

	private void OnResSCChoice7GuStart(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_SC_Choice7GuStart;
		Int32 iServerId = packetData.iServerId;
		int seat = GameManager.Instance.GetMySeatNo(iServerId);
	}

	private void OnResSCPCard3Info(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_SC_PCard3Info;
		Int32 iServerId = packetData.iServerId;
	}

	private void OnResChoice3GuInfo(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_SC_Choice3GuInfo;
		Int32 iServerId = packetData.iServerId;
		int seat = GameManager.Instance.GetMySeatNo(iServerId);
	}

	private void OnResSCChoice7GuRes(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_SC_Choice7GuRes;

		Int32 iServerId = packetData.iServerId;
		int seat = GameManager.Instance.GetMySeatNo(iServerId);
	}



	/// <summary>
	/// 서버에서 시간상향시 보내주는 패킷
	/// </summary>
	private void OnResTimeInfo(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_TimeInfo;
		Int32 iServerId = packetData.iServerId;
	}

	private void OnResHOSelectReq(PacketPackage packetData)
	{
	}

	private void OnResOHSelectReq(PacketPackage packetData)
	{
	}

	private void OnResSCSelectReq(PacketPackage packetData)
	{
	}

	private void OnResHOSelectInfo(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_HO_SelectInfo;
		Int32 iServerId = packetData.iServerId;
	}

	private void OnResOHSelectInfo(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_OH_SelectInfo;
		Int32 iServerId = packetData.iServerId;
	}

	private void OnResSCSelectInfo(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_SC_SelectInfo;
		Int32 iServerId = packetData.iServerId;

	}

	private void OnResSCResultInfo(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_SC_ResultInfo;
		Int32 iServerId = packetData.iServerId;
	}

	
	private void OnResOHResultInfo(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_OH_ResultInfo;
		Int32 iServerId = packetData.iServerId;
	}

	private void OnResHOResultInfo(PacketPackage packetData)
	{
		var re = packetData.pck as MPSC_HO_ResultInfo;
		Int32 iServerId = packetData.iServerId;
	}

	private void OnResStageClear(PacketPackage packetData)
	{
		MPSC_StageClear resPacket = packetData.pck as MPSC_StageClear;
		Int32 iServerId = packetData.iServerId;

	}

	/// <summary>
	/// Copies the lobby account fields into global login data and refreshes the money display and,
	/// if it is visible, the change-table buttons. If a dealer tip is pending and the dealer object
	/// exists, it shows the tip for the current big blind and clears the pending flag.
	/// </summary>
	private void OnResAccountInfo(PacketPackage packetData)
	{
		var re = packetData.pck as LMSC_AccountInfo3;

		GlobalData.SetTotalAccount(re.account_info.nAccountSeqNo, re.account_info.n64TotalAccount);
		GlobalData.GetDBLoginInfo().bUserLevel = re.account_info.bUserLevel;
		GlobalData.GetDBLoginInfo().n64RakeBack = re.account_info.n64RakeBack;
		GlobalData.GetDBLoginInfo().wTicketCount = re.account_info.wTicketCount;
		GlobalData.GetDBLoginInfo().n64FP = re.account_info.n64FP;
		GlobalData.GetDBLoginInfo().n64TotalPlayMoney = re.account_info.n64TotalPlayMoney;
		GlobalData.GetDBLoginInfo().n64Gold = re.account_info.n64Gold;


		UpdateTopMoney();

		if (gameUI.obj_ChangeTable.activeInHierarchy)
			GetUI_ChangeTable().Check_ButtonState();

		if (null != GameObject.Find("texDealer") && Dealer._clickDealerTip)
		{
			GameObject.Find("texDealer").GetComponent<Dealer>().SetDealerMsgTip(Dealer._lBBlind);
			Dealer._clickDealerTip = false;
		}
	}

	private void OnResTableList(PacketPackage packetData)
	{
	}

	private void OnResAddGS(PacketPackage packetData)
	{
		var re = packetData.pck as LMSC_AddGs;
	}

	private void OnResDelGS(PacketPackage packetData)
	{
		var re = packetData.pck as LMSC_DelGs;
	}

	private void OnResRoomListRes(PacketPackage packetData)
	{
	}

	private void OnResWaitListRes(PacketPackage packetData)
	{
		var re = packetData.pck as LMSC_WaitListRes;
	}

	private void OnResAddWaitInfo(PacketPackage packetData)
	{
		var re = packetData.pck as LMSC_AddWaitInfo;
	}

	private void OnResDelWaitInfo(PacketPackage packetData)
	{
		var re = packetData.pck as LMSC_DelWaitInfo;
	}

	/// <summary>
	/// When bit 1 of bSendAll is set, the cached tournament list is removed first, so this packet
	/// starts a fresh list. Otherwise its entries are appended to the cached list, or create one if
	/// there is none.
	/// </summary>
	private void OnResTListRes(PacketPackage packetData)
	{
		var re = packetData.pck as LMSC_T_ListRes;

		if (Define.BITCOMPARE(re.bSendAll, 1u))
			DataHelper.Instance().Remove<TournamentList>();

		var tList = DataHelper.Instance().Find<TournamentList>();
		if (tList != null)
		{
			tList.AddRange(re.infos, re.szTouraNames, re.wBustOutRanking, re.n64TotalPrize);
		}
		else
		{
			DataHelper.Instance().Overwrite<TournamentList>(new TournamentList(re.infos, re.szTouraNames, re.wBustOutRanking, re.n64TotalPrize));
		}
	}

	/// <summary>
	/// 토너먼트 로비 정보
	/// </summary>
	private void OnResTMLobbyInfoRes(PacketPackage packetData)
	{
		var recv = packetData.pck as LMSC_TMLobbyInfoRes;

		// Only values 0 and 2 reach the observer. Any other value, such as 1, is dropped.
		if (recv.bPopupFoirMobile == 0 || recv.bPopupFoirMobile == 2)
		{
			ClassSingleton<ObserverParam_LMSC_TMLobbyInfoRes>.Instance.Execute(recv);
		}
	}

	private void OnResEnableTicketRes(PacketPackage packetData)
	{
		var recvData = packetData.pck as LMSC_EnabelTicketRes;

		ClassSingleton<ObserverParam_LMSC_EnabelTicketRes>.Instance.Execute(recvData);
	}

	private void OnResTLEntrantsInfo(PacketPackage packetData)
	{
		var re = packetData.pck as LMSC_TLEntrantsInfo;

		// Forwards only when bit 16 is set, to the observer instance keyed by -999.
		if (Define.BITCOMPARE(re.bSendAll, 16u))
		{
			ClassSingletonInDictionary<ObserverParam_LMSC_TLEntrantsInfo>.Instance(-999).Execute(re);
		}
	}

	private void OnResTChangeState(PacketPackage packetData)
	{
		var re = packetData.pck as LMSC_TLChangeState;
		Debug.Log("LMSC_TLChangeState nTournamentNo:" + re.nTournamentNo + " bCurrentState:" + re.bCurrentState);
	}

	private void OnResOperatorMessage(PacketPackage packetData)
	{

	}

	/// <summary>
	/// On success, with a known game server, caches the created room and connects to it with
	/// BUYIN_ONLY. Failures and unknown servers are ignored.
	/// </summary>
	private void OnResCreateRoom(PacketPackage packetData)
	{
		var info = packetData.pck as LMSC_CreateRoomRes;
		if (info.bErrorCode == (byte)eCreateRoomResult.CRR_SUCCESS)
		{
			MS_GSInfo gsInfo = DataHelper.Instance().Find<GameServerList>().Find(info.bGSNo);
			if (gsInfo != null)
			{
				DataHelper.Instance().Overwrite<CreateRoom>(new CreateRoom(info.create_room));
				ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(gsInfo, info.wTableNo, info.bGSNo, gsInfo.bSINo, (byte)eBITGAMEINFO.BUYIN_ONLY, (byte)0, 0);
			}
		}
	}

	/// <summary>
	/// Error code 0 adds the refill to the total account, stores the remaining count and shows the
	/// completion popup, then updates the store. The label differs when no refills remain. Error
	/// code 1 and any other code each show their own message.
	/// </summary>
	private void OnResFreeRefillSetRes(PacketPackage packetData)
	{
		LMSC_FreeRefillSetRes info = packetData.pck as LMSC_FreeRefillSetRes;
		if (info.bErrorCode == 0)
		{
			GlobalData.iRemainFreeRefillCnt = info.nRemainFreeRefillCount;
			// Only the login info total changes here. The money display is not refreshed in this
			// handler.
			GlobalData.GetDBLoginInfo().n64TotalAccount += info.n64FreeRefillMoney;

			string strRemainCount = string.Empty;
			if (info.nRemainFreeRefillCount == 0)
				strRemainCount = string.Format(StringPack.GetString("STRING_POP_FREE_REFILL_LABEL_0"), info.nRemainFreeRefillCount);
			else
				strRemainCount = string.Format(StringPack.GetString("STRING_POP_FREE_REFILL_LABEL_1"), info.nRemainFreeRefillCount);

			string str = string.Format(StringPack.GetString("STRING_POP_FREE_REFILL_COMPLETE"), GameManager.Instance.ToStringMoney(info.n64FreeRefillMoney), strRemainCount);
			PopupManager.Instance.CreatePopup_Ok_FontColor(str, null);

			PopupManager.Instance.EvtStore_SetFreeRefill(info.n64FreeRefillMoney, info.nRemainFreeRefillCount);
		}
		else if (info.bErrorCode == 1)//무료충전이 끝났다.
		{
			string str = string.Format(StringPack.GetString("STRING_POP_FREE_REFILL1"));
			PopupManager.Instance.CreatePopup_Ok(str, null, 30);
		}
		else  //오류
		{
			string str = string.Format(StringPack.GetString("STRING_POP_FREE_REFILL2"));
			PopupManager.Instance.CreatePopup_Ok(str, null, 30);
		}
	}

	private void OnResMiddleTableInfo(PacketPackage packetData)
	{
		var re = packetData.pck as LMSC_MiddleTableInfo;
	}

	private void OnResAddTable(PacketPackage packetData)
	{
		var re = packetData.pck as LMSC_AddTable;
	}

	private void OnResDelTable(PacketPackage packetData)
	{
		var re = packetData.pck as LMSC_DelTable;
		UInt32 tableNo = re.wTableNo;

		// Iterates over a copy, so listEnterRoom can change during the loop without invalidating
		// the enumerator. Each room at the deleted table gets a popup and a disconnect request.
		List<KeyValuePair<int, BaseGame>> listGameRoom = new List<KeyValuePair<int, BaseGame>>(listEnterRoom);
		foreach (KeyValuePair<int, BaseGame> game in listGameRoom)
		{
			if (game.Value.TableNo == tableNo)
			{
				string str = string.Format(StringPack.GetString("ERROR_TABLE_REV_DESTROY"), tableNo);
				PopupManager.Instance.CreatePopup_Ok(str, null, 30);

				NetworkManager.instance.SetRequestDisconnect(game.Key);
			}
		}
	}

	private void OnNoticeSlippaper(PacketPackage packetData)
	{
		var re = packetData.pck as LMSC_NoticeSlippaper;
	}

	/// <summary>
	/// Builds a rolling notice from the message type, using the current language's entry in the
	/// content arrays. For the tournament winner type, nEtc2 equal to 1 selects the WINNER0 text
	/// and any other value selects WINNER1. Unlisted types leave the text empty, but it is still
	/// registered and the sound still plays.
	/// </summary>
	private void OnSystemMessageNotice(PacketPackage packetData)
	{
		var message = packetData.pck as LMSC_SystemMessageNotice;

		// The language enum's value is used directly as the array index, so the content arrays
		// follow the enum's order.
		int iLanguageIndex = (int)GlobalDefine.eLanguage;
		string strMessage = "";
		Int32 etc2 = message.nEtc2;
		switch (message.bMessageType)
		{
			case (byte)eBITRESULT.eBITRESULT_WINNER:
				{
					strMessage = message.wszContent1[iLanguageIndex];
				}
				break;
			case 2:
				{
					strMessage = message.wszContent1[iLanguageIndex];
				}
				break;
			case (byte)eBITRESULT.eBITRESULT_TOURNA_START:
				{
					strMessage = string.Format(StringPack.GetString("STRING_ROLLING_NOTICE_TOURNA_START"),
						GameManager.Instance.ToStringTournament(message.wszContent1[iLanguageIndex]),
						message.wszContent2[iLanguageIndex]);
				}
				break;
			case (byte)eBITRESULT.eBITRESULT_TOURNA_WINNER:
				{
					if (etc2 == 1)
					{
						strMessage = string.Format(StringPack.GetString("STRING_ROLLING_NOTICE_TOURNA_WINNER0"),
							message.wszContent2[iLanguageIndex],
							GameManager.Instance.ToStringTournament(message.wszContent1[iLanguageIndex]),
							GameManager.Instance.ToStringMoney(message.n64Etc1));
					}
					else
					{
						strMessage = string.Format(StringPack.GetString("STRING_ROLLING_NOTICE_TOURNA_WINNER1"),
							message.wszContent2[iLanguageIndex],
							GameManager.Instance.ToStringTournament(message.wszContent1[iLanguageIndex]),
							GameManager.Instance.ToStringMoney(message.n64Etc1));
					}
				}
				break;

			case (byte)eBITRESULT.eBITRESULT_CHIPMISMATCH:
				{
					strMessage = message.wszContent1[iLanguageIndex];
				}
				break;
		}

        gameUI.rollingMessage.RegistNotice(message.bMessageType, strMessage);        // 공지 전체메시지
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_NOTICE);
	}

	private void OnResEventRewardTicket(PacketPackage packetData)
	{
		var message = packetData.pck as LMSC_AddRewardTicketInfo;
	}

	private void OnResTEntranceNotice(PacketPackage packetData)
	{
		var re = packetData.pck as LMSC_TEntranceNotice2;
	}


	/// <summary>
	/// Second half of a profile lookup. OnResUserProfile stores the lobby profile and requests this
	/// game-server reply, and both are combined here, so _LMSC_UserProfileRes must already be set.
	/// The game category is 0 when the active server has no game info.
	/// </summary>
	private void OnMPSC_UserProfileRes(PacketPackage packetData)
	{
		MPSC_UserProfileRes recvData = packetData.pck as MPSC_UserProfileRes;

		Byte bSINo = 0;

		TargetGameTable targetGameTable = GameManager.Instance.FindGameInfo(GameManager.Instance.ActiveServerID);

		if (targetGameTable != null)
		{
			bSINo = targetGameTable._SINo;
		}

		UserBoxPopup userBoxPopup = PopupManager.Instance.CreatePopup<UserBoxPopup>(PopupManager.Popup_Type.USERBOX_POPUP, PopupManager.Popup_ActionType.ScaleAction);
		userBoxPopup.SetPlayerDetailInfo(recvData);
		userBoxPopup.SetUserDefaultInfo(_LMSC_UserProfileRes.user_profile, bSINo, _LMSC_UserProfileRes.nUserNo);
	}

	/// <summary>
	/// Lobby profile kept between OnResUserProfile and OnMPSC_UserProfileRes. A newer lobby reply
	/// overwrites it.
	/// </summary>
	LMSC_UserProfileRes _LMSC_UserProfileRes = null;

	private void OnResUserProfile(PacketPackage packetData)
	{
		LMSC_UserProfileRes ResData = packetData.pck as LMSC_UserProfileRes;
		_LMSC_UserProfileRes = ResData;

		// Requests the matching game-server profile on the active server.
		SendPacketManager.Send_MPCS_UserProfileReq(GameManager.Instance.ActiveServerID, ResData.nUserNo);
	}

	// User 프로필 배팅금
	private void OnResGoldUserProfile(PacketPackage packetData)
	{
		// Unlike the plain profile, a single packet fills both the detail and the default info.
		LMSC_GoldUserProfileRes recvData = packetData.pck as LMSC_GoldUserProfileRes;
		Byte bSINo = 0;
		TargetGameTable targetGameTable = GameManager.Instance.FindGameInfo(GameManager.Instance.ActiveServerID);

		if (targetGameTable != null)
		{
			bSINo = targetGameTable._SINo;
		}

		GoldUserBoxPopup userBoxPopup = PopupManager.Instance.CreatePopup<GoldUserBoxPopup>(PopupManager.Popup_Type.GOLD_USERBOX_POPUP, PopupManager.Popup_ActionType.ScaleAction);
		userBoxPopup.SetGoldPlayerDetailInfo(recvData);
		userBoxPopup.SetGoldUserDefaultInfo(recvData, bSINo, recvData.nUserNo);
	}

	//자리이동
	public void OnMTableInfoRes(PacketPackage packetData)
	{
		// Connects to the server given in the packet, using its four IP parts and port. When the
		// current table option's entry fee is at most the account money, it asks for BUYIN_ONLY: a
		// fee of 1000 with 1000 money does, and with 999 money it sends 0. A missing option logs
		// an error and stops.
		LMSC_MTableInfoRes recvData = packetData.pck as LMSC_MTableInfoRes;

		MS_GSInfo gsInfo = new MS_GSInfo();
		gsInfo.dwServerIp[0] = recvData.dwServerip[0];
		gsInfo.dwServerIp[1] = recvData.dwServerip[1];
		gsInfo.dwServerIp[2] = recvData.dwServerip[2];
		gsInfo.dwServerIp[3] = recvData.dwServerip[3];
		gsInfo.wGSPort = recvData.wPort;

		byte bRebuyAndAddon = 0;
		TableOption curOption = DataHelper.Instance().Find<TableOptions>().Find(LobbyManager.Instance._wGameTableOptionNo);

		if (curOption != null)
		{
			if (curOption.n64EnterFee <= GlobalData.lAccountMoney )
			{
				bRebuyAndAddon = (byte)eBITGAMEINFO.BUYIN_ONLY;
			}
		}
		else
		{
			Debug.LogError("LMSC_MTableInfoRes Null OptionInfo");
			return;
		}

		// Game server number 0 is passed because the address comes from the packet rather than
		// from the server list.
		ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(gsInfo, recvData.wTableNo, (byte)0, curOption.bSINo, (byte)bRebuyAndAddon, (byte)eBITCONNECT.AUTO, LobbyManager.Instance._wGameTableOptionNo);
	}

	/// <summary>
	/// A new-season notice triggers a fresh request for ranking info.
	/// </summary>
	private void OnLeagueRankingResultNotice(PacketPackage packetData)
	{
		// new season
		SendPacketManager.Send_LMCS_LeagueRankingInfoReq();
	}

	private void OnLeagueRankingInfoRes(PacketPackage packetData)
	{
		LMSC_LeagueRankingInfoRes recvData = packetData.pck as LMSC_LeagueRankingInfoRes;
		ClassSingleton<ObserverLeagueRanking>.Instance.OnLMSCLeagueRankingInfo(recvData);
	}

	private void OnLeagueRankingSeasonEnd(PacketPackage packetData)
	{
		ClassSingleton<ObserverLeagueRanking>.Instance.OnLMSCLeagueRankingSeasonEnd();
	}

	private void On_MonthlyArenaNoticeInfo(PacketPackage packetData)
	{
		string strMessage = MonthlyArena.SysMessage.Get_Message(packetData.pck as LMSC_MonthlyArenaNoticeInfo);
		// A null message means there is nothing to show, so no notice or sound.
		if (strMessage == null)
			return;

		gameUI.rollingMessage.RegistNotice((Int32)eBITRESULT.eBITRESULT_MONTHLY_ARENA, strMessage);
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_NOTICE);
	}

	/// <summary>
	/// Shows a popup for each registration result. On success, a set ticket-entry bit selects the
	/// cancel text. On TIMEOVER with an active room, it flags the re-entry timeout, closes the
	/// connection if the player is seated (seat 0 or above), and otherwise asks the open scene to
	/// quit the room. Unknown codes show the raw error code.
	/// </summary>
	private void OnResTLRegistrationRes(PacketPackage packetData)
	{
		LMSC_TLRegistrationRes recvData = packetData.pck as LMSC_TLRegistrationRes;
		byte bErrorCode = recvData.bErrorCode;

		switch (bErrorCode)
		{
			case (byte)eTLRegistrationResult.TLRR_SUCCESS:
				{
					// Masking with the flag and comparing to it is true whenever that bit is set,
					// whatever the other bits are.
					if ((byte)eTNRegistType.TNRT_TICKET_ENTRY_REGIST == ((byte)eTNRegistType.TNRT_TICKET_ENTRY_REGIST & recvData.bRegistrationType))
					{
						string str = StringPack.GetString("STRING_TN_CANCEL");
						PopupManager.Instance.CreatePopup_Ok(str, null, 30);
					}
					else
					{
						string str = StringPack.GetString("STRING_TN_SUCCESS");
						PopupManager.Instance.CreatePopup_Ok(str, null, 30);
					}
				}
				break;
			case (byte)eTLRegistrationResult.TLRR_NOTOURNAMENTSERVER:
				{
					string str = StringPack.GetString("STRING_TNRES_NO_TMS");
					PopupManager.Instance.CreatePopup_Ok(str, null, 30);
				}
				break;
			case (byte)eTLRegistrationResult.TLRR_WRONGTOURNAMENT:
				{
					string str = StringPack.GetString("STRING_TNRES_NO_TOURNAMENT");
					PopupManager.Instance.CreatePopup_Ok(str, null, 30);
				}
				break;
			case (byte)eTLRegistrationResult.TLRR_TIMEOVER:
				{
					string str = StringPack.GetString("STRING_TNRES_TIMEOVER");
					PopupManager.Instance.CreatePopup_Ok(str, null, 30);

					if (GameManager.Instance.ActiveServerID != -1)
					{
						SByte bSeatCnt = GameManager.Instance.GetMySeatNo(GameManager.Instance.ActiveServerID);
						ClassSingleton<TournamentController>.Instance.bReEntryOverTime = true;
						if (bSeatCnt >= 0)
							SendPacketManager.Send_MPBT_ConnectClose(GameManager.Instance.ActiveServerID);
						else
							SceneManager.Instance.getOpenScene.SendMessage("OnQuitGame", GameManager.Instance.ActiveServerID, SendMessageOptions.DontRequireReceiver);
					}
				}
				break;
			case (byte)eTLRegistrationResult.TLRR_MAXREGISTERED:
				{
					string str = StringPack.GetString("STRING_TNRES_MAX_REGISTRATION");
					PopupManager.Instance.CreatePopup_Ok(str, null, 30);
				}
				break;
			case (byte)eTLRegistrationResult.TLRR_ALREADYREGISTERED:
				{
					string str = StringPack.GetString("STRING_TN_ALREADY");
					PopupManager.Instance.CreatePopup_Ok(str, null, 30);
				}
				break;
			case (byte)eTLRegistrationResult.TLRR_MONEYERROR:
				{
					string str = StringPack.GetString("STRING_TN_MONEY");
					PopupManager.Instance.CreatePopup_Ok(str, null, 30);
				}
				break;
			case (byte)eTLRegistrationResult.TLRR_DBERROR:
				{
					string str = StringPack.GetString("STRING_TNRES_DB_ERROR");
					PopupManager.Instance.CreatePopup_Ok(str, null, 30);
				}
				break;

			case (byte)eTLRegistrationResult.TLRR_NOPASSWORD:
				{
					string str = StringPack.GetString("STRING_TNRES_NO_TMS");
					PopupManager.Instance.CreatePopup_Ok(str, null, 30);
				}
				break;
			case (byte)eTLRegistrationResult.TLRR_PASSWORDNOMATCH:
				{
					string str = StringPack.GetString("STRING_TNRES_PASSWORD_NOMATCH");
					PopupManager.Instance.CreatePopup_Ok(str, null, 30);
				}
				break;
			case (byte)eTLRegistrationResult.TLRR_NOTICKET:
				{
					string str = StringPack.GetString("STRING_TNRES_NO_TICKET");
					PopupManager.Instance.CreatePopup_Ok(str, null, 30);
				}
				break;
			case (byte)eTLRegistrationResult.TLRR_NOBUYIN:
				{
					string str = StringPack.GetString("STRING_TNRES_NO_BUYIN");
					PopupManager.Instance.CreatePopup_Ok(str, null, 30);
				}
				break;
			case (byte)eTLRegistrationResult.TLRR_JUST_ONEGAME_FOR_KOR:
				{
					string str = StringPack.GetString("STRING_TNRES_JUST_ONEGAME_FOR_KOR");
					PopupManager.Instance.CreatePopup_Ok(str, null, 30);
				}
				break;
			default:
				{
					string strError = "LMSC_TLRegistrationRes " + string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), recvData.bErrorCode);
					PopupManager.Instance.CreatePopup_Ok(strError, null, 30);
				}
				break;
		}
	}

	/// <summary>
	/// Takes the quest from whichever of the two quest packet types arrived. Any other type passes
	/// null to the observer.
	/// </summary>
	private void OnResQuestUpdateInfo(PacketPackage packetData)
	{
		MS_Quest rQuest = null;
		if (packetData.pck is LMSC_QuestUpdateInfo)
		{
			rQuest = (packetData.pck as LMSC_QuestUpdateInfo).rQuest;
		}
		else if (packetData.pck is MPSC_QuestUpdateInfo)
		{
			rQuest = (packetData.pck as MPSC_QuestUpdateInfo).rQuest;
		}
        ClassSingleton<ObserverDailyQuest>.Instance.DailyQuestUpdateRes(rQuest);
    }
}
