/*
 * Supplies monthly ranking rows to the lobby scroll view from the shared packet data. Entries from
 * index 3 onward are listed, so the first three are left out here. The player's own row is
 * appended when isRankerMe is false and their rank is above 100 or is 0. The player's entry is
 * flagged unique.
 */
using System.Collections.Generic;
using UnityEngine;

public class MontylyArenaRankListView_Lobby : ADUI_Wrapper_ScrollView<itemMonthlyArenaRank, MS_MonthlyRankingInfo>
{
	private List<MS_MonthlyRankingInfo> _listEntrantData = new List<MS_MonthlyRankingInfo>();
	private bool _isRankerMe = false;
	
	public bool isRankerMe { set { _isRankerMe = value; } }

	protected override List<MS_MonthlyRankingInfo> LoadTDataList()
	{
		MonthlyArena.Data.PacketData pd = DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>();

		List<MS_MonthlyRankingInfo > _MS_MonthlyRankingInfoList = pd.GetCurrentArenaRankingList();
		
		// The list is cleared on each load, so repeated loads do not duplicate rows.
		_listEntrantData.Clear();

		if( null == _MS_MonthlyRankingInfoList )
		{
			Debug.LogError("LMSC_MonthlyArenaRankingListRes is null");
			return new List<MS_MonthlyRankingInfo>();
		}


		// Starting at 3 skips indices 0 to 2, so a list of three or fewer entries yields no ranked
		// rows.
		for( int i = 3; i < _MS_MonthlyRankingInfoList.Count; ++i )
		{
			MS_MonthlyRankingInfo item = _MS_MonthlyRankingInfoList[i];

			Debug.LogWarning( string.Format( "MontylyArenaRankListView_Lobby [{0}], wRank:{1} n64Chips:{2} Nickj:{3}", i, item.nMonthlyRanking, item.n64WinPoint, item.osNickName ) );

			_listEntrantData.Add( item );
		}

		if( false == _isRankerMe )
		{
			MonthlyArena.Data.RankInfo myRankingInfo = pd.GetCurrentMyRanking();
			
			// For example, a rank of 150 or 0 adds a built row for the player, while a rank of 50
			// adds nothing here.
			if( myRankingInfo.iRank > 100 || myRankingInfo.iRank == 0)
			{
				MS_MonthlyRankingInfo MyMS_MonthlyRankingInfo = new MS_MonthlyRankingInfo();
				MyMS_MonthlyRankingInfo.nMonthlyRanking = myRankingInfo.iRank;
				MyMS_MonthlyRankingInfo.n64WinPoint = myRankingInfo.lPoint;
				MyMS_MonthlyRankingInfo.nUserNo = GlobalData.g_iMyUserNo;
				MyMS_MonthlyRankingInfo.osNickName = GlobalData.g_strNickName;
				
				_listEntrantData.Add(MyMS_MonthlyRankingInfo);
			}
		}

		return _listEntrantData;
	}

	protected override bool IsUniqueItem( MS_MonthlyRankingInfo __tData )
	{
		if( __tData.nUserNo.Equals(GlobalData.g_iMyUserNo) )
			return true;

		return false;
	}
}
