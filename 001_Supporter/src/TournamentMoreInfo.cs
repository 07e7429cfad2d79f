/*
 * Fills a tournament panel with rank, blinds, ante and a countdown to the next break. While
 * enabled, it listens for semi-info and level-info packets. A semi-info packet sets the break
 * total and restarts a stopwatch keyed by the class name. IETimeCheck subtracts the stopwatch's
 * elapsed seconds from that total, shows a break string once the result turns negative, and leaves
 * the label empty while there is no total or no running stopwatch.
 */
using syviTia;
using UnityEngine;

public class TournamentMoreInfo : MonoBehaviour
{	
    [SerializeField] private UILabel _lblRanking;
    [SerializeField] private UILabel _lblBlind;
    [SerializeField] private UILabel _lblAnte;
    [SerializeField] private UILabel _lblNextBreakTime;

    private float _fNextBreakTimeTotalSeconds;

    private float _fNextBreakTimeRemainSeconds;

    /// <summary>
    /// Labels and break state are cleared before the observers attach, so values from an earlier
    /// enable are never shown.
    /// </summary>
    void OnEnable()
    {
        Init();

        ClassSingletonInDictionary<ObserverParam_MPSC_SemiInfo>.Instance(-999).Attach(OnResMPSC_SemiInfo);
        ClassSingletonInDictionary<ObserverParam_MPSC_LevelInfo>.Instance(-999).Attach(OnResMPSC_LevelInfo);
        StartCoroutine(IETimeCheck());
    }

    void Init()
    {
        _lblNextBreakTime.text = "";
        _lblRanking.text = "";
        _lblBlind.text = "";
        _lblAnte.text = "";

        _fNextBreakTimeTotalSeconds = 0;
        _fNextBreakTimeRemainSeconds = 0;
    }

    void OnDisable()
    {
        ClassSingletonInDictionary<ObserverParam_MPSC_SemiInfo>.Instance(-999).Detach(OnResMPSC_SemiInfo);
        ClassSingletonInDictionary<ObserverParam_MPSC_LevelInfo>.Instance(-999).Detach(OnResMPSC_LevelInfo); 
        StopCoroutine(IETimeCheck());
    }

    /// <summary>
    /// Rank is shown as rank/remaining. tInBreakTime becomes the new countdown total and the
    /// stopwatch restarts from zero, so every packet resets the countdown.
    /// </summary>
    private void OnResMPSC_SemiInfo(MPSC_SemiInfo __param)
    {
        MPSC_SemiInfo pktInfo = __param as MPSC_SemiInfo;

        if (pktInfo == null)
        {
            return;
        }

        _lblRanking.text = string.Format("{0}/{1}", pktInfo.wRank.ToString(), pktInfo.wRemaining.ToString());
        
        // 다음 브레이크 타임 paket 셋팅
        _fNextBreakTimeTotalSeconds = (float)pktInfo.tInBreakTime;
		_fNextBreakTimeRemainSeconds = 0;

        StopWatchManager.Instance().StartNew(STR_STOPWATCH_KEY);
    }

    void OnResMPSC_LevelInfo(MPSC_LevelInfo __param)
    {
        MPSC_LevelInfo level = __param as MPSC_LevelInfo;

        if (level == null)
        {
            return;
        }

        _lblBlind.text = string.Format("{0}/{1}", level.n64SBlind.ToString(), level.n64BBlind.ToString());
        _lblAnte.text = string.Format("{0}", level.n64Ante.ToString());

    }

    private readonly string STR_STOPWATCH_KEY = typeof(TournamentMoreInfo).Name;

    WaitForSeconds _wfs = new WaitForSeconds(0.1f);
    WaitForSeconds _wfs_10 = new WaitForSeconds(1.0f);

    /// <summary>
    /// The first yield skips one frame. For example, a total of 600 with 125.5 s elapsed leaves
    /// 474.5 s, which is formatted by ToStringTime and refreshed every 0.1 s. A negative remainder
    /// is checked again once a second.
    /// </summary>
    System.Collections.IEnumerator IETimeCheck()
    {
        yield return null;

        while (true)
        {
			if (_fNextBreakTimeTotalSeconds == 0 || StopWatchManager.Instance().IsRunning(STR_STOPWATCH_KEY) == false)
			{
				_lblNextBreakTime.text = "";
				yield return _wfs_10; 
				continue;
			}

			_fNextBreakTimeRemainSeconds = _fNextBreakTimeTotalSeconds - StopWatchManager.Instance().GetTotalPlayedTimeSeconds(STR_STOPWATCH_KEY);
			if (_fNextBreakTimeRemainSeconds < 0)
			{
				_lblNextBreakTime.text = StringPack.GetString("STRING_TOURNAMENT_TIME_LEFT_BREAK");
				yield return _wfs_10; 
				continue;
			}

			_lblNextBreakTime.text = GameManager.Instance.ToStringTime(_fNextBreakTimeRemainSeconds);
			yield return _wfs;
			continue;
        }
    }

    /// <summary>
    /// The stopwatch is removed only here, so it lasts across disable and enable. Init zeroes the
    /// total on enable, so the label stays empty until the next semi-info packet.
    /// </summary>
    private void OnDestroy()
    {
        StopWatchManager.Instance().Remove(STR_STOPWATCH_KEY);
    }
}
