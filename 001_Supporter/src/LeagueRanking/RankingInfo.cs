/*
 * Holds one player's league ranking state by extending API_RankingList_Res with UTC start and end
 * times and a total prize amount. Each UpdateData overload copies in only the fields its packet
 * carries and leaves the rest as they were, so the state builds up from several packets.
 */
using UnityEngine;


using syviTia;
using System;

namespace LeagueRanking
{	
	public class RankingInfo : API_RankingList_Res
	{
		public DateTime dtStartDateUTC;
		public DateTime dtEndDateUTC;
		public long n64TotalPrizeChips;

		#region old
		public void UpdateData(API_RankingList_Res pck)
		{
			ReturnCode = pck.ReturnCode;
			RankingStatus = pck.RankingStatus;
			// The parsed time is moved back nine hours before it is stored, so a StartDate of
			// 18:00 is stored as 09:00 on the same day.
			dtStartDateUTC = DateTime.Parse(pck.StartDate).AddHours(-9.0);
			dtEndDateUTC = DateTime.Parse(pck.EndDate).AddHours(-9.0);
			MyScreenName = pck.MyScreenName;
			RankGrade = pck.RankGrade;
			GroupIndex = pck.GroupIndex;
			MyRanking = pck.MyRanking;
			MyWinPoint = pck.MyWinPoint;
			MyPrizeChips = pck.MyPrizeChips;
			PreRankGrade = pck.PreRankGrade;
			PreGroupIndex = pck.PreGroupIndex;
			PreRanking = pck.PreRanking;
			PreWinPoint = pck.PreWinPoint;
			PrePrize = pck.PrePrize;
			PrizeReceiveYN = pck.PrizeReceiveYN;

			ListCount = pck.ListCount;
			RankingList = pck.RankingList;			
		}

		public void UpdateData(MPSC_LeagueRankingInfo pck)
		{
			RankingStatus = pck.bRankingStatus;
			RankGrade = pck.bRankGrade;
			MyRanking = pck.nRankingNo;
			MyWinPoint = pck.n64WinPoint;
		}
		#endregion

		public void UpdateData(LMSC_LeagueRankingInfoRes pck)
		{
			RankingStatus = pck.bRankingStatus;

			// tStartDate counts seconds from 1970-01-01 00:00, so 86400 gives 1970-01-02 00:00;
			// the resulting DateTime has DateTimeKind.Unspecified.
			dtStartDateUTC = new DateTime(1970, 1, 1).AddSeconds(pck.tStartDate);
			dtEndDateUTC = new DateTime(1970, 1, 1).AddSeconds(pck.tEndDate);
				RankGrade = pck.bRankGrade;
			MyRanking = pck.nRankingNo;
			MyWinPoint = pck.n64WinPoint;
			MyPrizeChips = pck.n64PrizeChips;
			n64TotalPrizeChips = pck.n64TotalPrizeChips;
			
			// ListCount comes from the group's user count here, while RankingList keeps whatever
			// an earlier update set.
			ListCount = pck.nGroupUserCount;
		}

		/// <summary>
		/// Only status, grade and rank change; points and prizes keep their earlier values.
		/// </summary>
		public void UpdateData(LMSC_LeagueRankingRes pck)
		{
			RankingStatus = pck.bRankingStatus;
			RankGrade = pck.bRankGrade;
			MyRanking = pck.nRankingNo;
		}

		/// <summary>
		/// Only the Pre fields are written, so the current ranking fields are untouched.
		/// </summary>
		public void UpdateData(LMSC_LeagueRankingRewardRes pck)
		{
			PreRankGrade = pck.bPreRankGrade;
			PreRanking = pck.nPreRankingNo;
			PreWinPoint = pck.n64PreWinPoint;
			PrePrize = pck.n64PrePrizeChips;
		}
	}
}
