using UnityEngine;

namespace EventDefine
{
	/// <summary>
	/// Previous month's and previous day's arena results; a YN of 1 means that prize is waiting.
	/// </summary>
	public class APIMonthlyArenaRankingPrizeRes : API_HEADER_RES
	{
		public int MonthlyPrizeYN;
		public int PreStandardYear;
		public int PreStandardMonth;
		public int PreMonthlyRank;
		public long PreMonthlyPrize;
		public int DayPrizeYN;
		public int PreDayRank;
		public long PreDayPrize;

		public void PrintLog()
		{
			Debug.Log("APIMonthlyArenaRankingPrizeRes MonthlyPrizeYN:" + MonthlyPrizeYN + " PreMonthlyRank:" + PreMonthlyRank + " DayPrizeYN:" + DayPrizeYN + " PreDayRank:" + PreDayRank);
		}
	}
}
