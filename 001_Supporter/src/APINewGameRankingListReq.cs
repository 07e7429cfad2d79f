/// <summary>
/// Ranking list request that adds an int GameType to the inherited USN.
/// </summary>
public class APINewGameRankingListReq : API_BASE_USN_REQ<APINewGameRankingListReq>
{
	public int GameType;
}
