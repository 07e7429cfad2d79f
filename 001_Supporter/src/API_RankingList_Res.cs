using System;

/// <summary>
/// League ranking of the user's group. LeagueRanking.RankingInfo extends it with the packet-fed
/// values; RankingInfo here is one row of RankingList.
/// </summary>
public class API_RankingList_Res : API_HEADER_RES
{
	public int ReturnCode;
	public int RankingStatus;
	public int DateSeq;
	public string StartDate;
	public string EndDate;
	public string MyScreenName;
	public int RankGrade;
	public int GroupIndex;
	public int MyRanking;
	public long MyWinPoint;
	public long MyPrizeChips;
	public int PreRankGrade;
	public int PreGroupIndex;
	public int PreRanking;
	public long PreWinPoint;
	public long PrePrize;
	public int PrizeReceiveYN;
	public int ListCount;
	public RankingInfo[] RankingList;

	[Serializable]
	public class RankingInfo
	{
		public int ListRanking;
		public string ListScreenName;
		public string ListPicture;
		public long ListWinPoint;
		public long ListPrize;
	}
}
