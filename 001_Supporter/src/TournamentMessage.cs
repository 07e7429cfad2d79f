/*
 * Shows a tournament countdown to the start or to a break on a small or a large UI, and plays a
 * table-balancing animation. SetTitleLabelToRemainStartTime and SetTItleLabelToBreakTime both go
 * through SetRemainTime, which restarts a stopwatch keyed by the class name and selects the small
 * UI. Enabling the object, or calling OnEnable directly when it is already active, then starts
 * IECounting. IECounting turns the stopwatch into whole remaining seconds and switches to the
 * large UI at ten seconds or fewer. At zero it plays the start voice and the end animation, then
 * deactivates the object. The radio object's active index and _eType are shared state that decide
 * what hiding, enabling and disabling do.
 */
using syviTia;
using UnityEngine;

public class TournamentMessage : MonoBehaviour
{
    /// <summary>
    /// The small label shows time formatted by ToStringTime; the large label shows plain seconds.
    /// </summary>
    [SerializeField] private UILabel _lblRemainTimeSmall;
    [SerializeField] private UILabel _lblRemainTimeLarge;

    [SerializeField] private Animator _animatorLargeUICount;
    /// <summary>
    /// Each state is played on layer 0 from normalized time 0, so every Play call restarts the
    /// animation.
    /// </summary>
    private const string ANIM_START_COUNTING = "anim_start_counting";
    private const string ANIM_START_COUNTING_END = "anim_start_counting_end";
    private const string ANIM_START_BALANCING = "anim_start_balancing";
    private const string ANIM_END_BALANCING = "anim_end_balancing";

    /// <summary>
    /// Does nothing when the time is zero or a countdown is already running. OnEnable is called
    /// directly when the object is already active, because SetActive(true) would not raise it
    /// again.
    /// </summary>
    public void SetTitleLabelToRemainStartTime(uint __dwTime)
    {
        if (!SetRemainTime(__dwTime))
        {
            return;
        }

        _eType = E_Type.STARTING_MESSAGE;

        lblTitleSmall.text = StringPack.GetString("STRING_TOURNAMENT_START_TIME");
        lblTitleLarge.text = StringPack.GetString("STRING_TOURNAMENT_START_TIME");

        if (gameObject.activeInHierarchy == true)
        {
            OnEnable();
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same flow as the start message, but it also plays the break-time voice once the countdown
    /// has been accepted.
    /// </summary>
    public void SetTItleLabelToBreakTime(uint __dwTime)
    {
        if (!SetRemainTime(__dwTime))
        {
            return;
        }

        _eType = E_Type.BREAK_TIME;

        AudioManager.Instance.VOICE.Play(AudioModelVoice.E_Voice.BREAKTIME);

        lblTitleSmall.text = StringPack.GetString("STRING_TOURNAMENT_BREAK_TIME");
        lblTitleLarge.text = StringPack.GetString("STRING_TOURNAMENT_BREAK_TIME");

        if (gameObject.activeInHierarchy == true)
        {
            OnEnable();
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// A start countdown is never hidden here. Any other message is hidden only while the radio
    /// object's active index is 0 or 1, and its counting coroutine is stopped first.
    /// </summary>
    public void HideWaitingMessage()
    {
		if (_eType == E_Type.STARTING_MESSAGE)
		{
			return;
		}

        if (roMainUI.iActivatedObjectIndex == 0 || roMainUI.iActivatedObjectIndex == 1)
        {
            StopAllCoroutines();
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Any running countdown and its stopwatch are cancelled first. The radio object is switched to
    /// the balancing index before SetActive(true), so the OnEnable that follows sees that index and
    /// does not start counting.
    /// </summary>
    public void SetTableBalancing()
    {
		StopAllCoroutines();
		if (StopWatchManager.Instance().IsRunning(STR_STOPWATCH_KEY) == true)
		{
			StopWatchManager.Instance().Remove(STR_STOPWATCH_KEY);
		}

		roMainUI.Set((int)E_UIIndex.TABLE_BALANING, true);
		gameObject.SetActive(true);

		_animatorLargeUICount.Play(ANIM_START_BALANCING, 0, 0.0f);
		_eType = E_Type.TABLE_BALLANCING;
    }

	/// <summary>
	/// Stops coroutines and plays the end animation; the object stays active and _eType keeps its
	/// value.
	/// </summary>
	public void EndTableBalancing()
	{
		StopAllCoroutines();
		_animatorLargeUICount.Play(ANIM_END_BALANCING, 0, 0.0f);
	}

    /// <summary>
    /// Every other method uses roMainUI without a null check, so it is looked up on this GameObject
    /// whenever it has not been assigned.
    /// </summary>
    void Awake()
    {
        if(roMainUI == null)
        {
            roMainUI = gameObject.GetComponent<UIRadioObject>();
        }
    }

    /// <summary>
    /// Returns false for a zero time or while this key's stopwatch is running, so a second
    /// countdown can never overwrite one in progress. On success it clears both labels, stores the
    /// total, selects the small UI and restarts the stopwatch.
    /// </summary>
    private bool SetRemainTime(uint __dwTime)
    {
        if(__dwTime == 0)
        {
            return false;
        }

        if(StopWatchManager.Instance().IsRunning(STR_STOPWATCH_KEY) == true)
        {
            return false;
        }

        // Makes IECounting wait one frame before its first read of the stopwatch.
        _isFirstFrame = true; 
        _lblRemainTimeSmall.text = "";
        _lblRemainTimeLarge.text = "";

        _fTotalTime = (float)__dwTime;
        // Starting with the full time as the previous value means that value is never drawn: with
        // 30 seconds, the first number shown is 29.
        _dwPrevSeconds = (int)__dwTime;
        
        roMainUI.Set((int)E_UIIndex.ACTIVE_UI_SMALL, true);
        StopWatchManager.Instance().StartNew(STR_STOPWATCH_KEY);

        return true;
    }

    /// <summary>
    /// Counting starts only when a stopwatch is live and the balancing UI is not active. The
    /// coroutine is started by name, and StopAllCoroutines stops it as well.
    /// </summary>
    void OnEnable()
    {
        if (roMainUI.iActivatedObjectIndex != (int)E_UIIndex.TABLE_BALANING)
        {
            if (StopWatchManager.Instance().IsRunning(STR_STOPWATCH_KEY) == true)
            {
                StartCoroutine("IECounting");
            }
        }
    }

    /// <summary>
    /// Outside balancing, disabling discards the stopwatch so that a later SetRemainTime can start
    /// again. _eType is reset in every case.
    /// </summary>
    void OnDisable()
    {
        if (roMainUI.iActivatedObjectIndex != (int)E_UIIndex.TABLE_BALANING)
        {
            if (StopWatchManager.Instance().IsRunning(STR_STOPWATCH_KEY) == true)
            {
                StopWatchManager.Instance().Remove(STR_STOPWATCH_KEY);
            }
        }
        _eType = E_Type.NONE;
    }

    /// <summary>
    /// The key is the class name, so every instance of this class uses the same stopwatch key.
    /// </summary>
    private readonly string STR_STOPWATCH_KEY = typeof(TournamentMessage).Name;
    /// <summary>
    /// At or below this many remaining seconds, the counter moves from the small UI to the large
    /// one.
    /// </summary>
    private const int ON_LARGE_UI_COUNT = 10;
    
    private float _fTotalTime;
	private int _dwPrevSeconds;
    private int _dwCurrSeconds;
    private bool _isFirstFrame;

    /// <summary>
    /// Polls about every 0.1 s and redraws only when the whole remaining seconds change. For
    /// example, with a total of 15 and 5.3 s elapsed, the remainder 9.7 becomes 9, which is at most
    /// 10, so the large UI is selected and shows 9 with the count animation and the timer effects.
    /// </summary>
    System.Collections.IEnumerator IECounting()
    {
        while (true)
        {
            if (_isFirstFrame == true)
            {
                _isFirstFrame = false;
                yield return null;
            }

            // The cast truncates toward zero: 12.0 - 2.4 = 9.6 gives 9, and a remainder of -0.5
            // gives 0.
            _dwCurrSeconds = (int)(_fTotalTime - StopWatchManager.Instance().GetTotalPlayedTimeSeconds(STR_STOPWATCH_KEY));
            if (_dwCurrSeconds == _dwPrevSeconds) // 정수 단위 변경 안됨
            {
                yield return wfs_1;
                continue;
            }

            _dwPrevSeconds = _dwCurrSeconds;

			// Clamping keeps the large label from ever showing a negative number.
			if (_dwCurrSeconds < 0)
			{
				_dwCurrSeconds = 0;
			}

            if (_dwCurrSeconds <= ON_LARGE_UI_COUNT)
            {
                // The switch happens only from the small UI, so any other active index is left as
                // it is.
                if (roMainUI.iActivatedObjectIndex == (int)E_UIIndex.ACTIVE_UI_SMALL)
                {
                    roMainUI.Set((int)E_UIIndex.ACTIVE_UI_LARGE, true);
                }
            }

            if (roMainUI.iActivatedObjectIndex == (int)E_UIIndex.ACTIVE_UI_SMALL)
            {
				_lblRemainTimeSmall.text = GameManager.Instance.ToStringTime(_dwCurrSeconds);
            }
            else
            {
				_lblRemainTimeLarge.text = _dwCurrSeconds.ToString();
				_animatorLargeUICount.Play(ANIM_START_COUNTING, 0, 0.0f);

                // At zero the stopwatch is removed first, so the OnDisable raised by the final
                // SetActive(false) has nothing to remove. The sequence is the start voice, one
                // second, the end animation, one more second, then the object is hidden.
                if (_dwCurrSeconds <= 0)
                {
                    StopWatchManager.Instance().Remove(STR_STOPWATCH_KEY);
                    AudioManager.Instance.VOICE.Play(AudioModelVoice.E_Voice.START);
                    yield return wfs_10;
					_animatorLargeUICount.Play(ANIM_START_COUNTING_END, 0, 0.0f);
                    yield return wfs_10;
                    gameObject.SetActive(false);
                    yield break;
                }
                else
                {
					// The open and close effects are 0.1 s apart, and another 0.1 s wait follows
					// at the end of the loop.
					AudioManager.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_TIMER_OPEN);
					yield return wfs_1;
					AudioManager.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_TIMER_CLOSE);
                }
            }

            yield return wfs_1;
        }
    }
    /// <summary>
    /// The 0.1 s and 1.0 s waits used by IECounting.
    /// </summary>
    private readonly WaitForSeconds wfs_1 = YieldCache.WaitForSeconds(0.1f);
    private readonly WaitForSeconds wfs_10 = YieldCache.WaitForSeconds(1.0f);

    private UIRadioObject roMainUI;

    /// <summary>
    /// Records which message is showing; HideWaitingMessage reads it to keep the start countdown on
    /// screen.
    /// </summary>
    enum E_Type
    {
        NONE,
        STARTING_MESSAGE,
        BREAK_TIME,
		TABLE_BALLANCING,
    }
    private E_Type _eType = E_Type.NONE;

    [SerializeField] private UILabel lblTitleSmall;
    [SerializeField] private UILabel lblTitleLarge;
}
