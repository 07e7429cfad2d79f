namespace MonthlyArena.Data
{
	/// <summary>
	/// The five daily point tiers (LMSC_MonthlyArenaUserInfoRes.bDayPointPrizeStep1..5) and the chips
	/// each one pays; the last tier fills the lobby gauge.
	/// </summary>
	public static class DefaultPoint
	{
		public static readonly long[] arrDailyPoint = { 100, 300, 500, 1000, 2000 };
		public static readonly long[] arrDailyPointReward = { 1000, 3000, 5000, 10000, 20000 };
		public static readonly int MAX_POINT_INDEX = arrDailyPoint.Length - 1;
	}
}
