/*
 * Runs the tournament break-time popup: a countdown driven by a named stopwatch, switching between
 * a center view, a user info view and a mini game view, and a final chip result effect. Child
 * views receive SetContentsType as their click callback, so every view change comes back here and
 * then goes out to all three children through RefreshPopupBreakTime. SetBreakTime starts the
 * stopwatch and ensures OnEnable runs, which starts the IECounting coroutine. IECounting polls the
 * remaining seconds and calls EndBreakTime at zero, which removes the stopwatch, leaves the
 * current view and closes any open break ranking popup.
 */
using System;
using System.Collections;
using syviTia;
using UnityEngine;

public class PopupBreakTime : MonoBehaviour
{
	public enum CONTENTS_TYPE
	{
		NONE,
		CENTER,
		USER_INFO,
		MINI_GAME,
		WAITING,
	}

	/// <summary>
	/// Shared by all instances: eEffectFinal shows it in the point label.
	/// </summary>
	public static int iBestScore;

	/// <summary>
	/// Gates startEffectFinal, which does nothing unless this is above zero, and is reset to 0 by
	/// offFinalEffect.
	/// </summary>
	public static int iSumChip;

	private CONTENTS_TYPE _ContentsType;

	public CenterBreakTime _CenterBreakTime;

	public TopBreakTime _TopBreakTime;

	public ContentsBreakTime _ContentsBreakTime;

	public GameObject _goReStart;

	public BoxCollider _bcEffect;

	public Animator _aniEffect;

	public GameObject _goEffect;

	public GameObject _goPsEffect;

	public UILabel _lblPoint;

	public UILabel _lblChip;

	[SerializeField]
	private UIPanel _UIPanel;

	/// <summary>
	/// Stopwatch entry key; whether this entry is running is what marks a break as in progress for
	/// SetRemainTime and OnEnable.
	/// </summary>
	private readonly string STR_STOPWATCH_KEY = typeof(PopupBreakTime).Name;

	private uint _dwRemainTime;

	private float _fTotalTime;

	/// <summary>
	/// Last whole second acted on by IECounting, so the labels are redrawn only when the second
	/// changes.
	/// </summary>
	private int _dwPrevSeconds;

	private int _dwCurrSeconds;

	/// <summary>
	/// Starts empty, so the first RefreshLayer call always applies a layer.
	/// </summary>
	private string _curLayer = "";

	private readonly string UI_LAYER = "UI";

	private readonly string GAME_POPUP_LAYER = "GamePopup";

	public void Init()
	{
		Transform transform = base.transform;
		_UIPanel = GetComponent<UIPanel>();
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		// The children call back into SetContentsType when their buttons are clicked.
		_CenterBreakTime.Init(SetContentsType);
		_TopBreakTime.Init(SetContentsType);
		_ContentsBreakTime.Init(SetContentsType);
		// Effect objects start hidden with their collider off; startEffectFinal repeats the same
		// reset before each run.
		_bcEffect.enabled = false;
		_goEffect.SetActive(true);
		_aniEffect.speed = 1f;
		_goEffect.SetActive(false);
		_goPsEffect.SetActive(false);
		SetContentsType(CONTENTS_TYPE.NONE);
	}

	public void RefreshPopupBreakTime()
	{
		_ContentsBreakTime.RefreshOnOff(_ContentsType);
		_CenterBreakTime.RefreshOnOff(_ContentsType);
		_TopBreakTime.RefreshOnOff(_ContentsType);
		// Ranking is requested only for the center view and only while the final effect is not on
		// screen.
		if (_ContentsType == CONTENTS_TYPE.CENTER && !_goEffect.activeSelf)
		{
			SendPacketManager.Send_MPCS_MemoryRankingReq();
		}
	}

	public void RefreshLayer()
	{
		// CENTER goes to the UI layer, every other view to the GamePopup layer.
		string text = ((_ContentsType != CONTENTS_TYPE.CENTER) ? GAME_POPUP_LAYER : UI_LAYER);
		// The layer is changed on the whole hierarchy only when it differs from the cached one.
		if (!text.Equals(_curLayer))
		{
			Util.ChangeLayerAll(base.gameObject, text);
			_curLayer = text;
		}
	}

	public void RefreshPanelDepth()
	{
		// CENTER draws at depth 600, every other view at 0.
		int depth = ((_ContentsType != CONTENTS_TYPE.CENTER) ? 0 : 600);
		_UIPanel.depth = depth;
	}

	public void startEffectFinal()
	{
		if (iSumChip > 0)
		{
			_bcEffect.enabled = true;
			_goEffect.SetActive(true);
			_aniEffect.speed = 1f;
			_goEffect.SetActive(false);
			_goPsEffect.SetActive(false);
			// Started by name so that StopCoroutine("eEffectFinal") in offFinalEffect can stop it.
			StartCoroutine("eEffectFinal");
		}
	}

	private IEnumerator eEffectFinal()
	{
		_goEffect.SetActive(true);
		_lblPoint.text = $"{iBestScore}";
		_lblChip.text = $"{iSumChip}";
		// Waits until the result animation is 55% through, or another state is playing, before
		// showing the particle effect.
		while (_aniEffect.GetCurrentAnimatorStateInfo(0).IsName("Ani_ResultFinal") && _aniEffect.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.55f)
		{
			yield return null;
		}
		_goPsEffect.SetActive(true);
		while (_aniEffect.GetCurrentAnimatorStateInfo(0).IsName("Ani_ResultFinal") && _aniEffect.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.95f)
		{
			yield return null;
		}
		// Stops the animator near its end so the result stays on screen until offFinalEffect hides
		// it.
		_aniEffect.speed = 0f;
		yield return null;
	}

	public void offFinalEffect()
	{
		StopCoroutine("eEffectFinal");
		_bcEffect.enabled = false;
		_goEffect.SetActive(false);
		_goPsEffect.SetActive(false);
		// Zeroing the chips means startEffectFinal is skipped until new chips are added.
		iSumChip = 0;
		TrackingManager.Instance.InAppEvent("matchcard_done");
	}

	public void SetContentsType(CONTENTS_TYPE type)
	{
		Singleton<ToolTip>.Instance.Close();
		// With 10 or fewer seconds left, or before any counting, IsBrekTime is false and a CENTER
		// request falls back to NONE.
		if (!IsBrekTime() && type == CONTENTS_TYPE.CENTER)
		{
			type = CONTENTS_TYPE.NONE;
		}
		// The layer and depth must be set before the children refresh, since all read the new
		// type.
		_ContentsType = type;
		RefreshLayer();
		RefreshPanelDepth();
		RefreshPopupBreakTime();
	}

	public void SetBreakTime(uint dwTime)
	{
		if (SetRemainTime(dwTime))
		{
			// Unity does not call OnEnable again on an object that is already active, so it is
			// called here to start counting.
			if (base.gameObject.activeInHierarchy)
			{
				OnEnable();
			}
			else
			{
				base.gameObject.SetActive(true);
			}
		}
	}

	private void OnEnable()
	{
		if (syviTia.Singleton<StopWatchManager>.Instance().IsRunning(STR_STOPWATCH_KEY))
		{
			StartCoroutine("IECounting");
		}
	}

	private void OnDisable()
	{
		// Removing the stopwatch on disable ends the break, so a later SetBreakTime can start a
		// new one.
		if (syviTia.Singleton<StopWatchManager>.Instance().IsRunning(STR_STOPWATCH_KEY))
		{
			syviTia.Singleton<StopWatchManager>.Instance().Remove(STR_STOPWATCH_KEY);
		}
	}

	private bool SetRemainTime(uint __dwTime)
	{
		// A zero time or a break already running is rejected, and SetBreakTime then does nothing.
		if (__dwTime == 0)
		{
			return false;
		}
		if (syviTia.Singleton<StopWatchManager>.Instance().IsRunning(STR_STOPWATCH_KEY))
		{
			return false;
		}
		_TopBreakTime.InitLabels();
		_TopBreakTime.RefreshLabelTitle(StringPack.GetString("STRING_TOURNAMENT_BREAK_TIME"));
		_fTotalTime = __dwTime;
		// Seeding the previous second with the total means no redraw happens until the first whole
		// second has passed.
		_dwPrevSeconds = (int)__dwTime;
		syviTia.Singleton<StopWatchManager>.Instance().StartNew(STR_STOPWATCH_KEY);
		return true;
	}

	private IEnumerator IECounting()
	{
		WaitForSeconds wfs = YieldCache.WaitForSeconds(0.1f);
		while (true)
		{
			// Remaining time is the total minus the stopwatch's elapsed seconds, truncated; for
			// example 30 - 20.4 gives 9.
			_dwCurrSeconds = (int)(_fTotalTime - syviTia.Singleton<StopWatchManager>.Instance().GetTotalPlayedTimeSeconds(STR_STOPWATCH_KEY));
			if (_dwCurrSeconds == _dwPrevSeconds)
			{
				// Polls every 0.1 s while the second has not changed.
				yield return wfs;
				continue;
			}
			_dwPrevSeconds = _dwCurrSeconds;
			if (_dwCurrSeconds < 0)
			{
				_dwCurrSeconds = 0;
			}
			// Above 10 seconds the time is shown formatted; the loop goes straight back, finds the
			// second unchanged and then waits.
			if (_dwCurrSeconds > 10)
			{
				_TopBreakTime.RefreshLabelTime(GameManager.Instance.ToStringTime(_dwCurrSeconds));
				continue;
			}
			// In the last 10 seconds the bare number is shown with the bounce animation and the
			// center view is hidden.
			_TopBreakTime.RefreshLabelTime(_dwCurrSeconds.ToString(), isDir: true);
			_CenterBreakTime.RefreshOnOff(CONTENTS_TYPE.NONE);
			if (_dwCurrSeconds <= 0)
			{
				break;
			}
		}
		EndBreakTime();
	}

	private void EndBreakTime()
	{
		StopCoroutine("IECounting");
		_goReStart.SetActive(false);
		syviTia.Singleton<StopWatchManager>.Instance().Remove(STR_STOPWATCH_KEY);
		// Ranking is requested at the end unless the final effect is on screen.
		if (!_goEffect.activeSelf)
		{
			SendPacketManager.Send_MPCS_MemoryRankingReq();
		}
		// Leaving the user info or mini game view also shows a finish toast; leaving the center
		// view does not.
		if (_ContentsType == CONTENTS_TYPE.USER_INFO)
		{
			SetContentsType(CONTENTS_TYPE.NONE);
			string @string = StringPack.GetString("STRING_BREAKTIME_FINISH1");
			Singleton<ToastPopup>.Instance.toastMessage(@string, ToastPopup.ePos.ePos_Center, false);
		}
		else if (_ContentsType == CONTENTS_TYPE.CENTER)
		{
			SetContentsType(CONTENTS_TYPE.NONE);
		}
		else if (_ContentsType == CONTENTS_TYPE.MINI_GAME)
		{
			SetContentsType(CONTENTS_TYPE.NONE);
			string string2 = StringPack.GetString("STRING_BREAKTIME_FINISH1");
			Singleton<ToastPopup>.Instance.toastMessage(string2, ToastPopup.ePos.ePos_Center, false);
		}
		Tourna_BreakRankingPopup safePopupByType = PopupManager.Instance.GetSafePopupByType<Tourna_BreakRankingPopup>(PopupManager.Popup_Type.TOURNA_BREAK_RANKING_POPUP);
		if (null != safePopupByType)
		{
			PopupManager.Instance.ClosePopup(safePopupByType);
		}
	}

	public void CBBreakTimeUIInfoRes()
	{
		if (null != _ContentsBreakTime)
		{
			_ContentsBreakTime.CBUpdateChild();
		}
	}

	private bool IsBrekTime()
	{
		// True only while more than 10 seconds of the break remain.
		return _dwCurrSeconds > 10;
	}
}
