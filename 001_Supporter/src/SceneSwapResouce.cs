/*
 * Keeps one loading overlay that survives scene loads. Init creates it once from a Resources
 * prefab and stores it for the static instance property. SetScene shows the Spine logo and
 * background for the Loading and Login scenes and picks the logo animation from the current
 * language; every other scene hides both. The scale coroutine matches the overlay's scale to the
 * scene's root object.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class SceneSwapResouce : MonoBehaviour
{
	private static SceneSwapResouce _instance;
	public SkeletonAnimation _spineLoadingLogo;
	public GameObject _objBackgroundImage;
	/// <summary>
	/// Stays true until the scale coroutine finds its target object, which ends that loop.
	/// </summary>
	private bool _isLoop = true;

	public static SceneSwapResouce instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake()
	{
		// Keeps this object across scene loads, so the instance that Init stores stays valid.
		DontDestroyOnLoad(this.gameObject);
	}

	public static void Init()
	{
		// Only the first successful call loads the prefab. If the prefab has no SceneSwapResouce
		// component, _instance stays null and a later call loads it again.
		if (_instance == null)
		{
			SceneSwapResouce refSwap = (Instantiate(Resources.Load("prefab/SceneSwapResouce", typeof(GameObject))) as GameObject).GetComponent<SceneSwapResouce>();
			if (refSwap != null)
			{
				_instance = refSwap;
			}
		}
	}

	#region Coroutine
	private IEnumerator IEUpdateScale()
	{
		while (_isLoop == true)
		{
			GameObject refObj = null;

			// Looks for LoadingScene first and falls back to Login. If neither exists, the loop
			// yields a frame and tries again.
			if ((refObj = GameObject.Find("LoadingScene")) == null)
			{
				refObj = GameObject.Find("Login");
			}

			if (refObj != null)
			{
				// Copies that object's x scale plus 0.0011 to all three axes, so 1.0 becomes
				// 1.0011. The loop then ends.
				float tempScale = refObj.transform.localScale.x + 0.0011f;
				this.transform.localScale = new Vector3(tempScale, tempScale, tempScale);
				_isLoop = false;
			}

			yield return null;
		}
	}
	#endregion

	public void SetScene(SceneManager.eScene __scene)
	{
		switch( __scene )
		{
            case SceneManager.eScene.Loading:
            case SceneManager.eScene.Login: SetLanguage(); break;

			default: DisableResouce(); break;
		}
	}

	#region Function : Private
	void DisableResouce()
	{
		_spineLoadingLogo.gameObject.SetActive(false);
		_objBackgroundImage.SetActive(false);
	}

	void SetLanguage()
	{
		_spineLoadingLogo.gameObject.SetActive(true);
		_objBackgroundImage.SetActive(true);

		// The slots are used by language: Korean takes 1, traditional Chinese 2, simplified
		// Chinese 3, and any other language 0.
		string[] arrstrLoadingLogoAnimationTrackEntryName = new string[] {"en","kr","ct","cs"};

		switch (GlobalDefine.eLanguage)
		{
			case E_LANGUAGE.eLanguage_Kor:
				{
					// Puts the animation on track 0 and loops it, replacing whatever that track
					// was playing.
					_spineLoadingLogo.AnimationState.SetAnimation(0, arrstrLoadingLogoAnimationTrackEntryName[1], true);
				}
				break;
			case E_LANGUAGE.eLanguage_Chn_TC:
				{
					_spineLoadingLogo.AnimationState.SetAnimation(0, arrstrLoadingLogoAnimationTrackEntryName[2], true);
				}
				break;
			case E_LANGUAGE.eLanguage_Chn_SC:
				{
					_spineLoadingLogo.AnimationState.SetAnimation(0, arrstrLoadingLogoAnimationTrackEntryName[3], true);
				}
				break;
			default:
				{
					_spineLoadingLogo.AnimationState.SetAnimation(0, arrstrLoadingLogoAnimationTrackEntryName[0], true);
				}
				break;
		}
	}
	#endregion
}
