/*
 * Plays a hand-rank animation and voice line for a rank passed in as a single power-of-two value.
 * PlayAnimation picks an animator from the serialized array and a clip name, shows that animator
 * and restarts the clip. A coroutine then watches the clip and hides the animator when it ends.
 * PlayAnimation and the coroutine share _iAniIndex and isPlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JokboAnimController : MonoBehaviour {

	/// <summary>
	/// Indexed 0 to 9 by rank, so the array needs ten entries; only the selected entry's GameObject
	/// is shown while its clip plays.
	/// </summary>
	[SerializeField]
	private Animator[] _animators;
	int _iAniIndex;
	bool isPlay = false;
	// Use this for initialization
	void Start () {

	}

	string _strAnimationClip = "";
	public void PlayAnimation(uint dwPHHandHi)
	{
		UnityEngine.Debug.Log ("PlayAnimation dwPHHandHi:" + dwPHHandHi +" isPlay:"+isPlay);

		// A call made mid-clip hides the current animator and stops the watcher first. Otherwise
		// the old loop would keep polling _iAniIndex after it changes and could hide the new
		// animator.
		if( isPlay && _animators[_iAniIndex].gameObject.activeInHierarchy )
		{
			_animators[_iAniIndex].gameObject.SetActive(false);
			StopAllCoroutines();
		}

		// Value 2 maps to index 0 and 8 to index 1; each doubling after that adds one, up to 2048
		// at index 9. For example, 256 plays the full-house voice on animator 6. Any other value,
		// such as 4, matches no case and replays the previous index and clip.
		switch (dwPHHandHi)
		{
			case 2048:
				Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.RANK_ROYALFLUSH);
				_iAniIndex = 9;
				_strAnimationClip = "Ani_RoyalFlush";
				break;
			case 1024:
				Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.RANK_STRAIGHTFULSH);
				_iAniIndex = 8;
				_strAnimationClip = "Ani_StraightFlush";
				break;
			case 512:
				Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.RANK_FOUROFAKIND);
				_iAniIndex = 7;
				_strAnimationClip = "Ani_FourKind";
				break;
			case 256:
				Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.RANK_FULLHOUSE);
				_iAniIndex = 6;
				_strAnimationClip = "Ani_FullHouse";
				break;
			case 128:
				Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.RANK_FLUSH);
				_iAniIndex = 5;
				_strAnimationClip = "Ani_FourKind";
				break;
			case 64:
				Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.RANK_STRAIGHT);
				_iAniIndex = 4;
				_strAnimationClip = "Ani_FourKind";
				break;
			case 32:
				Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.RANK_THREEOFAKIND);
				_iAniIndex = 3;
				_strAnimationClip = "Ani_FourKind";
				break;
			case 16:
				Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.RANK_TWOPAIR);
				_iAniIndex = 2;
				_strAnimationClip = "Ani_FourKind";
				break;
			case 8:
				Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.RANK_ONEPAIR);
				_iAniIndex = 1;
				_strAnimationClip = "Ani_FourKind";
				break;
			case 2:
				Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.RANK_HIGHCARD);
				_iAniIndex = 0;
				_strAnimationClip = "Ani_FourKind";
				break;
			default:
				break;
		}
		isPlay = true;

		_animators[_iAniIndex].gameObject.SetActive(true);
		// Layer -1 plays the first state with this name on any layer, and normalized time 0
		// restarts it even if it is already the current state.
		_animators[_iAniIndex].Play(_strAnimationClip, -1 , 0);
		StartCoroutine ("IECompleteAnimation");
	}

	IEnumerator IECompleteAnimation()
	{
        UnityEngine.Debug.Log(" IECompleteAnimation GetBool:" + _animators[_iAniIndex].GetCurrentAnimatorStateInfo(0).normalizedTime);
        // Polls once a frame until layer 0 reaches normalized time 1, the end of one pass.
        while (_animators[_iAniIndex].GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
            yield return null;

		_animators[_iAniIndex].gameObject.SetActive (false);
		isPlay = false;

	}

	IEnumerator PlayBigWin(float delay)
	{
		yield return new WaitForSeconds(delay);
	}

	IEnumerator DelayAfterDestory(float delay, GameObject destroyTarget)
	{
		yield return new WaitForSeconds(delay);
		isPlay = false;
		Destroy (destroyTarget);
	}
	
}
