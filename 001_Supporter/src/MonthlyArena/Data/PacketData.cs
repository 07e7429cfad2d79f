using System;
using System.Collections.Generic;

namespace MonthlyArena.Data
{
	/// <summary>
	/// The lobby's arena packets as last received. The Pop methods return the stored packet and
	/// leave it in place; pushing null forgets it.
	/// </summary>
	public class PacketData
	{
		private LMSC_MonthlyArenaInfoRes _arenaInfo = null;
		private LMSC_MonthlyArenaUserInfoRes _userInfo = null;

		private List<MS_MonthlyRankingInfo> _listRanking = new List<MS_MonthlyRankingInfo>();
		private RankInfo _myRanking = new RankInfo();
		private Action<List<MS_MonthlyRankingInfo>> _cbRankingList = null;

		private int _iPageNo = 1;
		private int _iRank = 0;

		public void PushPacket_ArenaInfoData(LMSC_MonthlyArenaInfoRes __packet)
		{
			_arenaInfo = __packet;
		}

		public LMSC_MonthlyArenaInfoRes PopPacket_ArenaInfoData()
		{
			return _arenaInfo;
		}

		public void PushPacket_UserInfoData(LMSC_MonthlyArenaUserInfoRes __packet)
		{
			_userInfo = __packet;
		}

		public LMSC_MonthlyArenaUserInfoRes PopPacket_UserInfoData()
		{
			return _userInfo;
		}

		/// <summary>
		/// The daily point popup has shown the reached tiers (1), so they count as received (2).
		/// </summary>
		public void DailyRewardComplete()
		{
			if (_userInfo == null)
				return;

			if (_userInfo.bDayPointPrizeStep1 == 1) _userInfo.bDayPointPrizeStep1 = 2;
			if (_userInfo.bDayPointPrizeStep2 == 1) _userInfo.bDayPointPrizeStep2 = 2;
			if (_userInfo.bDayPointPrizeStep3 == 1) _userInfo.bDayPointPrizeStep3 = 2;
			if (_userInfo.bDayPointPrizeStep4 == 1) _userInfo.bDayPointPrizeStep4 = 2;
			if (_userInfo.bDayPointPrizeStep5 == 1) _userInfo.bDayPointPrizeStep5 = 2;
		}

		/// <summary>
		/// Asks the lobby for the ranking of a month (0 this month, 1 the month before...); the
		/// callback gets the list each time a ranking packet comes in.
		/// </summary>
		public void Get_ArenaRankingList(int __iMonth, Action<List<MS_MonthlyRankingInfo>> __callback)
		{
			_listRanking.Clear();
			_myRanking = new RankInfo();
			_cbRankingList = __callback;

			SendPacketManager.Send_LMCS_MonthlyArenaRankingListReq(__iMonth);
		}

		/// <summary>
		/// A ranking may come in several packets; each one's rows are appended.
		/// </summary>
		public void PushPacket_ArenaRankingList(LMSC_MonthlyArenaRankingListRes __packet)
		{
			if (__packet.infos != null)
				_listRanking.AddRange(__packet.infos);

			_myRanking.iRank = __packet.nMyMonthlyRanking;
			_myRanking.lPoint = __packet.n64MyMonthlyWinPoint;

			if (_cbRankingList != null)
				_cbRankingList(_listRanking);
		}

		public List<MS_MonthlyRankingInfo> GetCurrentArenaRankingList()
		{
			return _listRanking;
		}

		public RankInfo GetCurrentMyRanking()
		{
			return _myRanking;
		}

		public void PushPacket_PageNo(int __iPageNo)
		{
			_iPageNo = __iPageNo;
		}

		public void PushPacket_Rank(int __iRank)
		{
			_iRank = __iRank;
		}

		/// <summary>
		/// Arena table options of the normal kinds (ante, all-in-or-fold); null when there is none.
		/// </summary>
		public List<TableInfo> Get_ArrayList_NormalMode()
		{
			return Get_ArrayList(false);
		}

		/// <summary>
		/// Arena table options of the turbo kind; null when there is none.
		/// </summary>
		public List<TableInfo> Get_ArrayList_FastMode()
		{
			return Get_ArrayList(true);
		}

		private List<TableInfo> Get_ArrayList(bool __isFast)
		{
			List<TableInfo> list = new List<TableInfo>();
			foreach (TableOption option in DataHelper.Instance().FindOrCreateNew<TableOptions>().table.Values)
			{
				if (DEF.IsArena(option.bSINo) && DEF.IsArena_Turbo(option.bSINo) == __isFast)
				{
					TableInfo info = new TableInfo();
					info.wTableOptionNo = option.wTableOptionNo;
					list.Add(info);
				}
			}
			return (list.Count > 0) ? list : null;
		}

		/// <summary>
		/// Called when the arena popup closes: the ranking it looked at and its page are dropped.
		/// </summary>
		public void RestoreData()
		{
			_listRanking.Clear();
			_myRanking = new RankInfo();
			_cbRankingList = null;
			_iPageNo = 1;
			_iRank = 0;
		}
	}
}
