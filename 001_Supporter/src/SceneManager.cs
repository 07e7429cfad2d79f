/*
 * Switches the game between login, lobby and table screens. SetScene records the target and
 * previous screens, marks the open screen as Loading and asks PopupManager to build the next
 * screen from a goScene prefab. OnNextSceneCreated then stores the new screen, sets the game stage
 * and runs the one-shot success callback. During a table change that is not a reconnect,
 * SceneRefrash updates the already-open screen instead of loading a new one. Start fixes the frame
 * rate and opens Login. Instance finds the component in the scene the first time it is read.
 */
using System;
using UnityEngine;

public class SceneManager : MonoBehaviour
{
	// 싱글톤 오브젝트
	private static SceneManager _instance;

	// Define
	public enum eScene
	{
		// 로딩중
		Loading = -1,

		// 로그인
		Login = 0,
		// 로비
		Lobby = 1,

		// 텍사스홀덤
		HoldemGame = 2,

		// 안티 텍사스홀덤
		AntiHoldemGame = 3,

		// 7포커
		FLHoldemGame = 4,

		// 오마하
		OmahaGame = 5,

		// 섞고
		SCardAndHiLo = 6,

		// OFC
		OFC = 7,

		// Losing the lobby connection on a screen up to this one (loading, login, lobby) goes back
		// to login; a table (HoldemGame..OFC) keeps its game connection and shows a popup.
		PlayGame = Lobby,
		None = 9,

		// 게임 종류(SINo) 값
		ROYAL_HOLDEM = FPDefine.MD_CLIENTTYPE_ROYAL_HO,
		COLLEGE_HOLDEM = 17,
	}

	public enum eClass
	{
		Beginer,	//초급장
		Regular,	//중급장
		Vip			//고급장
	}

	// Scene Container
	public GameObject[] goScene;

	// Current Scene
	public GameObject _goOpenScene;
	public eScene _eOpenScene;
	public eScene _ePrevScene;

	public eScene _eTargetScene;

	public GameObject goTempScene;

	public eClass _eClass;

	// 어플리케이션 Pause 체크 유무
	public bool _isApplicationPause;
	bool _isAutoLogin;
	public DateTime sDate;
	public bool isAutoLogin { get { return _isAutoLogin; } set { _isAutoLogin = value; } }
	/// <summary>
	/// SetScene or SceneRefrash stores this callback, and it is cleared after its single run.
	/// </summary>
	Action _onSuccess;

	public GameObject getOpenScene { get { return _goOpenScene; } }

	private void Start()
	{
		Application.targetFrameRate = 60;

		SceneSwapResouce.Init();

		SetScene(eScene.Login, 0, null);
	}

	public void SceneRefrash(int iServerid = 0, Action __onSuccess = null)
	{
		_onSuccess = __onSuccess;
		// For an int-backed enum, GetHashCode gives the numeric value, so HoldemGame passes 2.
		ServerIdInfo serverIdInfo = new ServerIdInfo(iServerid, _eOpenScene.GetHashCode());

		GameManager.Instance.Stage = Define.eStage.STAGE_GAME;
		// DontRequireReceiver means no error is raised when no component handles AddGameKind.
		getOpenScene.SendMessage("AddGameKind", serverIdInfo, SendMessageOptions.DontRequireReceiver);

		if (_onSuccess != null)
		{
			_onSuccess();
			_onSuccess = null;
		}
	}

	public void SetScene(eScene eSceneState, int iServerid = 0, Action __onSuccess = null, bool __isShowLoading = true)
	{
		Time.timeScale = 1;
		PopupManager.Instance.CloseAllPopup(false);

		Singleton<ToolTip>.Instance.Close();

		// A table change that is not a reconnect skips the loading popup and refreshes the open
		// screen in place.
		if (GameManager.Instance.isOnChangeTable && ReconnectBase.isReconnecting == false)
		{
			Debug.Log("On SceneRefrash");
			GameManager.Instance.SetActiveServerID(iServerid);
			SceneRefrash(iServerid, __onSuccess);
			return;
		}

		// Force mode needs both a loading request and an open screen, so the first Login call from
		// Start never uses it.
		bool isUseForceMode = __isShowLoading && (getOpenScene != null);
		_onSuccess = __onSuccess;
		_eTargetScene = eSceneState;
		// The previous screen is kept when called during Loading. For example, going from Lobby to
		// a table sets prev to Lobby, and a second call while loading keeps Lobby.
		_ePrevScene = (_eOpenScene != eScene.Loading) ? _eOpenScene : _ePrevScene;
		_eOpenScene = eScene.Loading;

		SceneSwapResouce.instance.SetScene(eSceneState);

		// An eSceneState outside these branches leaves _eOpenScene at Loading and shows no popup.
		if (eSceneState == eScene.Login)
		{
			// goScene is indexed by the enum value: Login is 0 and Lobby is 1.
			PopupManager.Instance.ShowSceneLoadingPopup(getOpenScene, goScene[(int)eScene.Login], eSceneState, isUseForceMode, iServerid, OnNextSceneCreated);
		}
		else if (eSceneState == eScene.Lobby)
		{
			PopupManager.Instance.ShowSceneLoadingPopup(getOpenScene, goScene[(int)eScene.Lobby], eSceneState, isUseForceMode, iServerid, OnNextSceneCreated);
		}
		else if (eSceneState == eScene.HoldemGame || eSceneState == eScene.AntiHoldemGame ||
				 eSceneState == eScene.FLHoldemGame || eSceneState == eScene.OmahaGame ||
				 eSceneState == eScene.SCardAndHiLo || eSceneState == eScene.OFC)
		{
			// Every table kind uses the goScene[2] prefab, and eSceneState tells the popup which
			// game to build.
			if (ReconnectBase.isReconnecting)
			{
				GameManager.Instance.SetActiveServerID(iServerid);

				// While reconnecting, force mode is always on, whatever __isShowLoading says.
				PopupManager.Instance.ShowSceneLoadingPopup(getOpenScene, goScene[(int)eScene.HoldemGame], eSceneState, true, iServerid, OnNextSceneCreated);
			}
			else
			{
				GameManager.Instance.SetActiveServerID(iServerid);

				PopupManager.Instance.ShowSceneLoadingPopup(getOpenScene, goScene[(int)eScene.HoldemGame], eSceneState, isUseForceMode, iServerid, OnNextSceneCreated);
			}
		}
	}

	/// <summary>
	/// This is the loading popup's callback once the new screen object exists. The object is
	/// renamed after its enum value.
	/// </summary>
	void OnNextSceneCreated(eScene __eSceneState, GameObject __goOpenScene, int __iServerID)
	{
		_eOpenScene = __eSceneState;
		_goOpenScene = __goOpenScene;
		getOpenScene.name = __eSceneState.ToString();

		PopupManager.Instance.SnowEffect_ClearBit();
		switch (_eOpenScene)
		{
			case eScene.Login:
				GameManager.Instance.Stage = Define.eStage.STAGE_LOGIN;
				break;
			case eScene.Lobby:
				GameManager.Instance.Stage = Define.eStage.STAGE_LOBBY;
				break;
			case eScene.HoldemGame:
			case eScene.AntiHoldemGame:
			case eScene.FLHoldemGame:
			case eScene.OmahaGame:
			case eScene.SCardAndHiLo:
			case eScene.OFC:
				ServerIdInfo serverIdInfo = new ServerIdInfo(__iServerID, _eOpenScene.GetHashCode());

				GameManager.Instance.Stage = Define.eStage.STAGE_GAME;
				getOpenScene.SendMessage("AddGameKind", serverIdInfo, SendMessageOptions.DontRequireReceiver);
				break;
			default:
				Debug.LogError($"_eOpenScene:{_eOpenScene} is wrong.");
				break;
		}

		// The callback runs after the stage is set, so it sees the new screen.
		if (_onSuccess != null)
		{
			_onSuccess();
			_onSuccess = null;
		}
	}

	// 싱글톤 오브젝트를 리턴한다.
	public static SceneManager Instance
	{
		get
		{
			// Unity's bool check also treats a destroyed instance as missing, which triggers a
			// fresh scene search.
			if (!_instance)
			{
				// 현재 씬에서 찾는다
				_instance = FindObjectOfType(typeof(SceneManager)) as SceneManager;
			}

			return _instance;
		}
	}

	private void OnApplicationPause(bool pause)
	{
		Debug.Log($"OnApplicationPause pause:{pause}");

		// Only stores the flag; other code reads _isApplicationPause.
		_isApplicationPause = pause;
	}
}
