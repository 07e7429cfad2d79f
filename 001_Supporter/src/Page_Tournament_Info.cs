/*
 * Fills a tournament info page from a lobby info packet and keeps a once-per-second timer running
 * toward the start, or counting up from it. SetInfo restarts the NumTime coroutine. Update_StartIn
 * then turns the packet's remaining or elapsed seconds into an absolute start time, dtStartTime,
 * which both NumTime and Update_Registration read. Each tick stores the distance to that start for
 * GetRemainTime and passes the formatted text to at most one registered callback. The rebuy,
 * add-on and re-entry rows share one rule: 0 shows dashes and 255 shows an infinity sign.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Page_Tournament_Info : MonoBehaviour
{
	// 왼쪽부분
	[SerializeField]
	private UILabel							_lbl_StartIn			= null;
	[SerializeField]
	private UILabel							_lbl_StartIn_value		= null;

	[SerializeField]
	private UILabel							_lbl_Registration_value = null;
	[SerializeField]
	private UILabel							_lbl_Entrants_value		= null;
	[SerializeField]
	private UILabel							_lbl_StartingChips_value= null;

	[SerializeField]
	private UILabel							_lbl_Rebuy_value		= null;
	[SerializeField]
	private UILabel							_lbl_Rebuy_count		= null;
	[SerializeField]
	private UILabel							_lbl_AddOn_value		= null;
	[SerializeField]
	private UILabel							_lbl_AddOn_count		= null;
	[SerializeField]
	private UILabel							_lbl_ReEntry_value		= null;
	[SerializeField]
	private UILabel							_lbl_ReEntry_count		= null;

	/// <summary>
	/// Last packet passed to SetInfo; it stays null until then, which Update_StartChips_ByDouble
	/// checks.
	/// </summary>
	private LMSC_TMLobbyInfoRes				_curInfo				= null;
	/// <summary>
	/// Absolute UTC start time derived in Update_StartIn; NumTime measures the current UTC time
	/// against it.
	/// </summary>
	private DateTime						dtStartTime;
	protected int							iHour					= 0;
	protected int							iMinute					= 0;
	protected int							iSecond					= 0;
	/// <summary>
	/// Absolute seconds between now and dtStartTime at the last tick, so the value is positive both
	/// before and after the start.
	/// </summary>
	private double							_dRemainTotalSeconds    = 0;
	/// <summary>
	/// Single listener for the formatted timer text; Add_callBack_StartIn replaces any earlier
	/// listener rather than adding another.
	/// </summary>
	private Action<string>					callBack_StartIn		= null;

	public void Start()
	{

	}

	public void SetInfo(LMSC_TMLobbyInfoRes info)
	{
		_curInfo = info;
		iHour = 0;
		iMinute = 0;
		iSecond = 0;
		_dRemainTotalSeconds = 0;

		// Stopping by name ends the loop from an earlier SetInfo, so only one loop writes the
		// label. StartCoroutine runs the body up to its first yield at once, so that first pass
		// still sees the old dtStartTime; it is forced to show "-" anyway.
		StopCoroutine("NumTime");
		StartCoroutine("NumTime", info);
		Update_StartIn(_curInfo.dwRemainOrPassedTime, _curInfo.t_tour_info.tStartTime, _curInfo.t_tour_info.bCurrentState);
		// Must run after Update_StartIn, because a zero registration end time falls back to
		// dtStartTime.
		Update_Registration(info);
		Update_TotalEntrantCount(_curInfo.t_tour_info.wTotalEntrantCnt);
		Update_StartingChips(_curInfo.t_semi_info.dwNormalChips);
		Update_Rebuy(_curInfo.t_semi_info.bRebuyCount, _curInfo.t_tour_info.dwBuyin, _curInfo.t_semi_info.dwNormalChips);
		Update_Addon(_curInfo.t_semi_info.bAddonCount, _curInfo.t_semi_info.dwAddon, _curInfo.t_semi_info.dwAddonChips);
		Update_ReEntry(_curInfo.t_tour_info.bReEntryLimitedCount, _curInfo.t_tour_info.dwBuyin, _curInfo.t_semi_info.dwNormalChips);
	}

	/// <summary>
	/// 시작시간 업데이트
	/// </summary>
	private void Update_StartIn(uint dwRemainOrPassedTime, uint tStartTime, byte bCurrentState)
	{
		Debug.Log("SetTournaPop::SetInfoPop tStartTime:" + tStartTime + " dwRemainOrPassedTime:" + dwRemainOrPassedTime);
		uint remainTime = dwRemainOrPassedTime;


		dtStartTime = DateTime.UtcNow;
		// In the playing state the packet value is time already passed, so the start lies in the
		// past; otherwise it is time remaining. Example: not playing with 90 gives now plus 90
		// seconds, and NumTime then counts down from 00:01:30.
		if (Define.BITCOMPARE(bCurrentState, (int)E_TOUR_STATE.eTOUR_STATE_PLAYING))
		{
			_lbl_StartIn_value.text = "00:00:00";
			dtStartTime = dtStartTime.AddSeconds(-remainTime);
			_lbl_StartIn.text       = StringPack.GetString("TOURNAINFO_PLAYING");
		}
		else
		{
			_lbl_StartIn_value.text = "-";
			dtStartTime = dtStartTime.AddSeconds(remainTime);
			_lbl_StartIn.text       = StringPack.GetString("STRING_LOBBY_TOURNAMENT_LIST_INFO_STARTS");
		}
	}

	/// <summary>
	/// 신청시간 업데이트
	/// </summary>
	private void Update_Registration(LMSC_TMLobbyInfoRes packet)
	{
		
		// The value is added as seconds from the Unix epoch. ToLocalTime treats the resulting
		// DateTime, whose kind is unspecified, as UTC.
		int minutes = (int)packet.t_semi_info.tRegistEndTime;

		DateTime dtRegEndTime = new DateTime(1970, 1, 1, 0, 0, 0);
		dtRegEndTime = dtRegEndTime.AddSeconds(minutes);

		// Zero means there is no separate registration end, so the start time is shown instead.
		if (packet.t_semi_info.tRegistEndTime == 0)
		{
			_lbl_Registration_value.text = dtStartTime.ToLocalTime().ToShortDateString() + " " + dtStartTime.ToLocalTime().ToShortTimeString();
		}
		else
		{
			_lbl_Registration_value.text = dtRegEndTime.ToLocalTime().ToShortDateString() + " " + dtRegEndTime.ToLocalTime().ToShortTimeString();
		}
	}

	private void Update_TotalEntrantCount(ushort wTotalEntrantCnt)
	{
		_lbl_Entrants_value.text = wTotalEntrantCnt.ToString();
	}

	private void Update_StartingChips(ulong dwNormalChips)
	{
		_lbl_StartingChips_value.text = string.Format("{0} {1}", dwNormalChips, StringPack.GetString("STRING_CHIPS_U"));
	}

	/// <summary>
	/// 리바이 업데이트
	/// </summary>
	private void Update_Rebuy(byte bRebuyCount, uint dwBuyin, uint dwNormalChips)
	{
		// 불가능
		if(bRebuyCount == 0)
		{
			_lbl_Rebuy_count.text = "-";
			_lbl_Rebuy_value.text = "-";
		}
		else
		{
			_lbl_Rebuy_count.text = string.Format("{0} {1}", bRebuyCount, StringPack.GetString("STRING_RE_BUY_U"));
			_lbl_Rebuy_value.text = GameManager.Instance.ToStringMoney(dwBuyin) + "(" + dwNormalChips + StringPack.GetString("LOBBY_TOURNAINFO_CHIPS");
		}

		// 255 means unlimited. It overrides the count text the else branch has just written with
		// an infinity sign. Example: 3 shows "3" plus the rebuy word, and 0 shows dashes.
		if(bRebuyCount == 255)
		{
			// 무한대
			_lbl_Rebuy_count.text = "∞";
			_lbl_Rebuy_value.text = GameManager.Instance.ToStringMoney(dwBuyin) + "(" + dwNormalChips + StringPack.GetString("LOBBY_TOURNAINFO_CHIPS");
		}
	}

	private void Update_Addon(byte bAddonCount, uint dwAddon, uint dwAddonChips)
	{
		// None
		if(bAddonCount == 0)
		{
			_lbl_AddOn_count.text = "-";
			_lbl_AddOn_value.text = "-";
		}
		else
		{
			_lbl_AddOn_count.text = string.Format("{0} {1}", bAddonCount, StringPack.GetString("STRING_ADD_ON_U"));
			_lbl_AddOn_value.text = GameManager.Instance.ToStringMoney(dwAddon) + "(" + dwAddonChips + StringPack.GetString("LOBBY_TOURNAINFO_CHIPS");
		}

		if(bAddonCount == 255)
		{
			// 무한
			_lbl_AddOn_count.text = "∞";
			_lbl_AddOn_value.text = GameManager.Instance.ToStringMoney(dwAddon) + "(" + dwAddonChips + StringPack.GetString("LOBBY_TOURNAINFO_CHIPS");
		}
	}

	private void Update_ReEntry(byte bReEntryCount, uint dwReEntry, uint dwReEntryChips)
	{
		// SetInfo passes the tournament buy-in and normal chips here, so the re-entry row shows
		// the same amounts as the rebuy row.
		if(bReEntryCount == 0)
		{
			_lbl_ReEntry_count.text = "-";
			_lbl_ReEntry_value.text = "-";
		}
		else
		{
			_lbl_ReEntry_count.text = string.Format("{0} {1}", bReEntryCount, StringPack.GetString("STRING_RE_ENTRY_U"));
			_lbl_ReEntry_value.text = GameManager.Instance.ToStringMoney(dwReEntry) + "(" + dwReEntryChips + StringPack.GetString("LOBBY_TOURNAINFO_CHIPS");
		}

		if(bReEntryCount == 255)
		{
			// 무한
			_lbl_ReEntry_count.text = "∞";
			_lbl_ReEntry_value.text = GameManager.Instance.ToStringMoney(dwReEntry) + "(" + dwReEntryChips + StringPack.GetString("LOBBY_TOURNAINFO_CHIPS");
		}
	}

	private IEnumerator NumTime(LMSC_TMLobbyInfoRes packet)
	{
		int count = 0;

		while (true)
		{
			string strRemain = "-";

			DateTime now = DateTime.UtcNow;
			TimeSpan span = new TimeSpan();

			if(Define.BITCOMPARE(_curInfo.t_tour_info.bCurrentState, (int)E_TOUR_STATE.eTOUR_STATE_PLAYING))
			{
				_lbl_StartIn_value.text = "00:00:00";
			}
				
			// The span is always taken in the positive direction, so one display serves both the
			// countdown before the start and the elapsed time after it.
			if (dtStartTime.Ticks > now.Ticks)
			{
				span = dtStartTime.Subtract(now);
			}
			else
			{
				span = now.Subtract(dtStartTime);
			}
				

			_dRemainTotalSeconds = span.TotalSeconds;

			// 현재 남은 초수를 대입시킨다.
			strRemain = string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
			// Hours wrap at 24, so whole days go into a prefix. Example: 1 day 2 h 3 min 4 s shows
			// the day string formatted with 1, followed by 02:03:04.
			if (span.Days > 0)
			{
				//00:00:00 뒤에 실행 하는 문자열을 임시 앞에 처리한다.
				strRemain = string.Format(StringPack.GetString("STRING_TOURNAMENT_LEFTDAY"), span.Days) + strRemain;
			}

			// count is local to each run, so every restart from SetInfo shows "-" during its first
			// second.
			if (count <= 0)
			{
				strRemain = "-";
				count += 1;
			}

			_lbl_StartIn_value.text = strRemain;
			if(callBack_StartIn != null)
			{
				callBack_StartIn(strRemain);
			}
			// Ticks once per second until StopCoroutine ends it or Unity stops it when the object
			// is deactivated or destroyed.
			yield return YieldCache.WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// DataTime을 INT형으로 변경
	/// </summary>
	/// <param name="ticks"></param>
	/// <returns></returns>
	private long ConvertDateTimeToInt(System.Int64 ticks)
	{
		// Converts a tick count to whole seconds since the Unix epoch. DateTime subtraction
		// ignores Kind, so the ticks are effectively read as UTC. Example: epoch ticks plus 60
		// seconds gives 60.
		DateTime origin = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		DateTime convertDateTime = new DateTime(ticks);
		TimeSpan diff = convertDateTime - origin;
		return (long)diff.TotalSeconds;
	}

	public void Update_StartChips_ByDouble(bool _isDouble)
	{
		// Returns early if SetInfo has not yet supplied a packet.
		if (_curInfo == null)
		{
			Debug.Log("Update_StartChips_ByDouble null");
			return;
		}
		Debug.Log("Update_StartChips_ByDouble");
		if (_isDouble)
		{
			// Doubled chips are shown as a plain number in yellow; the other branch restores the
			// single amount in white.
			_lbl_StartingChips_value.text = (_curInfo.t_semi_info.dwNormalChips * 2).ToString();
			_lbl_StartingChips_value.color = Color.yellow;
		}
		else
		{
			_lbl_StartingChips_value.text = (_curInfo.t_semi_info.dwNormalChips).ToString();
			_lbl_StartingChips_value.color = Color.white;
		}

	}

	public void Add_callBack_StartIn(System.Action<string> callback)
	{
		callBack_StartIn = callback;
	}

	public void Remove_callback_StartIn()
	{
		callBack_StartIn = null;
	}
	
	/// <summary>
	/// Returns the absolute seconds stored by the most recent NumTime tick, refreshed once per
	/// second.
	/// </summary>
	public double GetRemainTime()
	{
		return _dRemainTotalSeconds;
	}
}
