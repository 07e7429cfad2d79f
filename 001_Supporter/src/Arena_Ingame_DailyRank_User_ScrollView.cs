/*
 * Supplies daily user-ranking rows to the generic scroll view. It reads the popup's stored ranking
 * response, keeps entries with a nonzero user number, and appends the player's own entry when they
 * are outside the top 20 or unranked. The list is a field that only grows here, so Reset_List has
 * to run before each rebuild.
 */
using System.Collections.Generic;
using UnityEngine;

public class Arena_Ingame_DailyRank_User_ScrollView : ADUI_Wrapper_ScrollView<Arena_Ingame_DailyRank_User_Item, MS_DailyRankingInfo>
{
	[SerializeField] private Arena_Popup_RankList _ref_Popup;
	private List<MS_DailyRankingInfo> _lst_DaliyRanking = new List<MS_DailyRankingInfo>();
	
	protected override List<MS_DailyRankingInfo> LoadTDataList() 
	{
		MPSC_MonthlyArenaDailyRankingRes __res = _ref_Popup.Get_DailyRanking();
		if( null == __res )
		{
			Debug.LogError("MS_DailyRankingInfo is null");
			return new List<MS_DailyRankingInfo>();
		}
		
		for( int i = 0; i < __res.rRankingInfo.Length; ++i )
		{
			MS_DailyRankingInfo item = __res.rRankingInfo[i];
			if( 0 == item.nUserNo ) continue;
		
			_lst_DaliyRanking.Add(item);
		}
		
		// For example, a rank of 35 or 0 adds a built row with zero prize. Ranks 1 to 20 add
		// nothing, leaving the player to appear in the received entries.
		if( 20 < __res.nMyDailyRanking || 0 == __res.nMyDailyRanking )
		{
			MS_DailyRankingInfo __myRankingInfo = new MS_DailyRankingInfo();
			__myRankingInfo.nRanking = __res.nMyDailyRanking;
			__myRankingInfo.nUserNo = GlobalData.g_iMyUserNo;
			__myRankingInfo.osNickName = GlobalData.g_strNickName;
			__myRankingInfo.n64WinPoint = __res.n64MyDailyWinPoint;
			__myRankingInfo.n64WinPrize = 0;

			_lst_DaliyRanking.Add( __myRankingInfo );
		}
		
		return _lst_DaliyRanking;
	}
	
	protected override bool IsUniqueItem( MS_DailyRankingInfo __tData )
	{
		// Only the player's own row counts as unique, which switches its background sprite.
		if( __tData.nUserNo.Equals(GlobalData.g_iMyUserNo) )
			return true;

		return false;
	}
	
	public void Reset_List()
	{
		if( 0 < _lst_DaliyRanking.Count )
			_lst_DaliyRanking.Clear();
	}
}
