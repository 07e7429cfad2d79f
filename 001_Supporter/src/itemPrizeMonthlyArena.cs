/*
 * Shows one monthly arena prize step with its point threshold and chip amount, plus a dark overlay
 * and a stamp marking the step's state. SetItem binds the children and fills the labels. Step 1
 * only shows the overlay, step 2 sets the overlay and stamp at their final tween values at once,
 * and any other step leaves both untouched. The coroutine path animates the stamp instead: after
 * the delay it scales the stamp from 3 to 1 and fades it in, and a stamp sound plays when the fade
 * ends.
 */
using System.Collections;
using MonthlyArena;
using UnityEngine;

public class itemPrizeMonthlyArena : MonoBehaviour
{
	private UILabel _lblPoint;

	private UILabel _lblChips;

	private GameObject _objComlete;

	private GameObject _sprComplete;

	private void InitUI()
	{
		Transform transform = base.transform;
		Util.SafeFindComponent(ref _lblPoint, transform, "lblPoint");
		Util.SafeFindComponent(ref _lblChips, transform, "lblChip");
		Util.SafeFindGameObject(ref _objComlete, transform, "sprDark");
		Util.SafeFindGameObject(ref _sprComplete, transform, "sprDark/sprComplete");
	}

	public void SetItem(long lPoint, long lChip, byte bStep, float fDelayTime)
	{
		InitUI();
		_lblPoint.text = string.Format("{0:N0}", DEF.ConvertPoint(lPoint));
		// The chip amount is inserted into the MONEY_CHIP_PRINT format string.
		_lblChips.text = string.Format(StringPack.GetString("MONEY_CHIP_PRINT"), lChip);
		if (bStep == 1)
		{
			_objComlete.SetActive(true);
		}
		else if (bStep == 2)
		{
			CallBackEndDirComplete(null);
		}
	}

	private void PlayAnimationComplete(float fDelayTime)
	{
		StartCoroutine(OnPlayCompleteAni(fDelayTime));
	}

	private IEnumerator OnPlayCompleteAni(float fDelayTime)
	{
		float timeScale = 0.2f;
		// The stamp scales over 0.2 seconds and fades in over half of that, 0.1 seconds.
		float timeAlpha = timeScale * 0.5f;
		yield return YieldCache.WaitForSeconds(fDelayTime);
		_objComlete.SetActive(true);
		_sprComplete.transform.localScale = Vector3.one * 3f;
		TweenScale.Begin(_sprComplete, timeScale, Vector3.one);
		PassParam __pass = new PassParam(timeAlpha.ToString(), false);
		// The fade runs from alpha 0 to 1 with no delay, and CallBackDirCompleteAlpha plays the
		// stamp sound when it finishes.
		DirectionManager.Instance.Alpha(_sprComplete, 0f, 1f, timeAlpha, 0f, __pass, CallBackDirCompleteAlpha);
	}

	public void CallBackDirCompleteAlpha(PassParam completeparams)
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_INGAME_DESCRIPTION_STAMP);
	}

	public void CallBackEndDirComplete(PassParam completeparams)
	{
		_objComlete.SetActive(true);
		// from and to are both set to the end values, so any replay of the attached TweenAlpha and
		// TweenScale keeps the overlay and stamp opaque at scale 1. Both objects must carry these
		// tween components.
		_objComlete.GetComponent<TweenAlpha>().from = 1f;
		_objComlete.GetComponent<TweenAlpha>().to = 1f;
		_sprComplete.SetActive(true);
		_sprComplete.GetComponent<TweenAlpha>().from = 1f;
		_sprComplete.GetComponent<TweenAlpha>().to = 1f;
		_sprComplete.GetComponent<TweenAlpha>().delay = 0f;
		_sprComplete.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
		_sprComplete.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
	}
}
