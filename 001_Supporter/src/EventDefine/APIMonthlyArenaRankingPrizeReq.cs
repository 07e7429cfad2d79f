namespace EventDefine
{
	/// <summary>
	/// Sent as a path segment: ".../api/MonthlyArena/RankingPrize/{USN}".
	/// </summary>
	public class APIMonthlyArenaRankingPrizeReq : API_BASE_REQ<APIMonthlyArenaRankingPrizeReq>
	{
		public int USN;
	}
}
