namespace MonthlyArena.Data
{
	/// <summary>
	/// The user's own monthly rank and points; rank 0 is unranked.
	/// </summary>
	public class RankInfo
	{
		public int iRank;
		public long lPoint;
	}
}
