public enum ME_LeagueRankingStatus
{
	WaitingSeason,
}
