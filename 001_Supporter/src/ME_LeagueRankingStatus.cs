// 리그 랭킹 상태(RankingStatus): 1 진행, 2 시즌 정산/대기(LeagueRankingGameUI, LobbyScene 이 2 에서 안내 토스트)
public enum ME_LeagueRankingStatus
{
	WaitingSeason = 2,
}
