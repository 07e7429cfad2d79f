namespace MonthlyArena.ObserverParam
{
	/// <summary>
	/// Hands the table's daily arena ranking to the ranking popup while it is open.
	/// </summary>
	public class Ingame_DailyRanking : ObserverBaseParam<Ingame_DailyRanking, MPSC_MonthlyArenaDailyRankingRes>
	{
	}
}
