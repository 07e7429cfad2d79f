/*
 * Links the GameUI from the first child prefab to the serialized main camera, then gives that
 * GameUI and the camera's first child Camera to the sibling GameSceneManager; any missing piece
 * logs an error and skips the remaining wiring.
 */
using UnityEngine;

public class GameSceneManagerAddOn : ChildPrefabSystem {

	[SerializeField]
	private GameObject goMainCamera;

	protected override void Awake() {
		base.Awake();

		GameObject goGameUI = listChildPrefabModel[0].prefabInstance;
		if (goGameUI == null) {
			Debug.LogError("GameUI GameObject is null.");
			return;
		}

		GameUI gameUI = goGameUI.GetComponent<GameUI>();
		if (gameUI == null) {
			Debug.LogError("GameUI Script is null.");
			return;
		}

		if (goMainCamera == null) {
			Debug.LogError("goMainCamera is null.");
			return;
		}

		gameUI.setMainCamera = goMainCamera;

		
		GameSceneManager gameSceneManager = GetComponent<GameSceneManager>();
		if (gameSceneManager == null) {
			Debug.LogError("gameSceneManager is null.");
			return;
		}
		gameSceneManager.gameUI = gameUI;		
		// The culling camera is read from the main camera's first child transform.
		Camera cullingCamera = goMainCamera.transform.GetChild(0).GetComponent<Camera>();
		gameSceneManager.InitCullingCamera(cullingCamera);

	}

}
