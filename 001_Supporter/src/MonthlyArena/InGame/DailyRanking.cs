namespace MonthlyArena.InGame
{
	/// <summary>
	/// The table's daily arena ranking; the prize pool is the sum of the listed prizes.
	/// </summary>
	public class DailyRanking
	{
		public MPSC_MonthlyArenaDailyRankingRes PackData;

		public long TotalPrize
		{
			get
			{
				long total = 0;
				if (PackData != null && PackData.rRankingInfo != null)
				{
					foreach (MS_DailyRankingInfo info in PackData.rRankingInfo)
					{
						if (info != null)
							total += info.n64WinPrize;
					}
				}
				return total;
			}
		}
	}
}
