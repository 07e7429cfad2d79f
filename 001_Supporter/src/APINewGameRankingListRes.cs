/*
 * Ranking response with the caller's own rank, name, points and prize, the prize settings, stake
 * and buy-in values, and a list of ranked entries.
 */
using System.Collections.Generic;

public class APINewGameRankingListRes : API_HEADER_RES
{
	public int ReturnCode;
	public int MyRankNum;
	public string MyScreenName;
	public int MyWinPoint;
	public int MyPrizeChips;

	public int PrizeOpenYN;
	public int PrizeRankNum;
	public int PrizeChips;

	/// <summary>
	/// GameType is a byte here, while APINewGameRankingListReq sends it as an int.
	/// </summary>
	public byte GameType;
	public long MinStake;
	public long MaxStake;
	public long Buyin;
	public List<APIRankingList> RankingList;

	[System.Serializable]	
	public class APIRankingList
	{
		public int RankNum;
		public string ScreenName;
		public long WinPoint;
		public long PrizeChips;
		public int USN;
	}	
	
}
