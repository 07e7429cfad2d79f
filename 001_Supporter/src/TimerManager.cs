using System;
using System.Collections.Generic;

/// <summary>
/// Countdowns by id: AddTimeIDNow starts one that ends some seconds from now (UTC), and the
/// screens read what is left.
/// </summary>
public class TimerManager : syviTia.Singleton<TimerManager>
{
	private Dictionary<int, DateTime> _dicEndTime = new Dictionary<int, DateTime>();
	private int _iNextID = 0;

	/// <summary>
	/// Restarts the countdown of __iID when it is one of ours, else makes a new id; returns the id.
	/// </summary>
	public int AddTimeIDNow(uint __dwSeconds, int __iID = -1)
	{
		if (__iID < 0 || _dicEndTime.ContainsKey(__iID) == false)
		{
			__iID = _iNextID++;
		}
		_dicEndTime[__iID] = DateTime.UtcNow.AddSeconds(__dwSeconds);
		return __iID;
	}

	/// <summary>
	/// Seconds left (negative once passed); 0 for an unknown id.
	/// </summary>
	public double GetRemainTotalSeconds(int __iID)
	{
		DateTime dtEnd;
		if (_dicEndTime.TryGetValue(__iID, out dtEnd) == false)
		{
			return 0;
		}
		return RemainUTCTime(dtEnd).TotalSeconds;
	}

	public TimeSpan RemainUTCTime(DateTime __dtEndUTC)
	{
		return __dtEndUTC - DateTime.UtcNow;
	}

	/// <summary>
	/// The next time of day h:m:s (UTC) from now.
	/// </summary>
	public DateTime GetOneDayRemainTime(int __iHour, int __iMinute, int __iSecond)
	{
		DateTime now = DateTime.UtcNow;
		DateTime target = new DateTime(now.Year, now.Month, now.Day, __iHour, __iMinute, __iSecond, DateTimeKind.Utc);
		if (target <= now)
		{
			target = target.AddDays(1);
		}
		return target;
	}
}
