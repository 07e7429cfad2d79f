/*
 * Holds one ranking record that lobby packets and the ranking-list API response update in place
 * before broadcasting it to receivers. It also keeps each user's last known season and rank in
 * PlayerPrefs as JSON. The in-memory prefs object is changed by WritePrefabData and replaced from
 * storage only by ReadPrefabData.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class ObserverLeagueRanking : ObserverBaseParam<ObserverLeagueRanking, LeagueRanking.RankingInfo> {
	LeagueRanking.RankingPlayerPrefs dataRankingPlayerPrefs = new LeagueRanking.RankingPlayerPrefs();
	LeagueRanking.RankingInfo tempRankingData = new LeagueRanking.RankingInfo();

	public LeagueRanking.RankingInfo RankData{
		get { return tempRankingData; }
	}
	
	public LeagueRanking.RankingPlayerPrefs RankPlayerPrefs{
		get { return dataRankingPlayerPrefs; }
	}

	string PlayerPrefsKey = "Ranking.PlayerPrefsData";

	#region api
	public void OnApiRankListReq()
	{
		API_RankingList_Req req = new API_RankingList_Req();
		req.USN 				= GlobalData.g_iMyUserNo;
		
		// The prefs entry is written for every response, before ReturnCode is checked; receivers
		// hear only about responses with ReturnCode 0.
		Singleton<APIManager>.Instance.SendAPI<API_RankingList_Res>(req, (res) => {
			WritePrefabData(GlobalData.g_iMyUserNo, res.DateSeq, res.MyRanking);
            tempRankingData.UpdateData(res);
            if (tempRankingData.ReturnCode == 0)
            {
                Execute(tempRankingData);
            }
			
        }, APIManager.eParamType.QueryString);
	}
	#endregion

	#region lobby

	/// <summary>
	/// Packet handlers update the one shared record in place, so receivers that kept it see later
	/// changes. Only the info response also records season and rank in PlayerPrefs.
	/// </summary>
	public void OnMPSCLeagueRankingInfo(MPSC_LeagueRankingInfo pck)
	{
        tempRankingData.UpdateData(pck);
        Execute(tempRankingData);
    }

	public void OnLMSCLeagueRankingInfo(LMSC_LeagueRankingInfoRes pck)
	{
        WritePrefabData(GlobalData.g_iMyUserNo, pck.bSeasonNo, pck.nRankingNo);
        tempRankingData.UpdateData(pck);
        Execute(tempRankingData);
    }

	public void OnLMSCLeagueRanking(LMSC_LeagueRankingRes pck)
	{
        tempRankingData.UpdateData(pck);
        Execute(tempRankingData);
    }

	public void OnLMSCLeagueRankingReward(LMSC_LeagueRankingRewardRes pck)
	{
        tempRankingData.UpdateData(pck);
        Execute(tempRankingData);
    }

	/// <summary>
	/// Only the status changes here; the rest of the record keeps its last values.
	/// </summary>
	public void OnLMSCLeagueRankingSeasonEnd()
	{
        tempRankingData.RankingStatus = 2;
        Execute(tempRankingData);
	}
	#endregion

	/// <summary>
	/// PlayerPrefs JSON 기록방식
	/// </summary>
	/// <param name="__usn">int</param>
	/// <param name="__nSeason">int</param>
	/// <param name="__nRank">int</param>
	public void WritePrefabData(int __usn, int __nSeason, int __nRank)
	{
		// An existing entry for the user is updated in place; otherwise the array is rebuilt with
		// the new entry appended. Any exception is only logged.
		LeagueRanking.RankingUserData mine = RankPlayerPrefs.FindData( __usn);
		try
		{
			//data가 없는 경우 추가, 있는경우 데이터 최신화
			if( mine != null)
			{
				mine.nSeason 		= __nSeason;
				mine.nRank 			= __nRank;
			}
			else
			{
				List<LeagueRanking.RankingUserData> listRankingData = new List<LeagueRanking.RankingUserData>();
				if(RankPlayerPrefs.arrRankingData != null)
					listRankingData.AddRange(RankPlayerPrefs.arrRankingData);
				
				mine = new LeagueRanking.RankingUserData( __usn, __nSeason, __nRank);
				listRankingData.Add( mine);
				RankPlayerPrefs.arrRankingData = listRankingData.ToArray();
			}
			
			string playerPrefsJson = JsonUtility.ToJson( RankPlayerPrefs);

			PlayerPrefs.SetString( PlayerPrefsKey, playerPrefsJson);
		}
		catch
		{
			Debug.LogWarning("Error RankingPlayerPrefs Json Write Parsing");
		}
	}

	public LeagueRanking.RankingUserData ReadPrefabData( int usn)
	{
		// Replaces the in-memory prefs with the stored JSON and returns that user's entry. A
		// missing or empty value returns null; if parsing throws, the error is logged, the
		// in-memory prefs stay as they were, and null is returned.
		string		playerPrefsJson = PlayerPrefs.GetString( PlayerPrefsKey);
		if( string.IsNullOrEmpty( playerPrefsJson) == false)
		{
			try
			{
				dataRankingPlayerPrefs = JsonUtility.FromJson<LeagueRanking.RankingPlayerPrefs>( playerPrefsJson);
				
				return dataRankingPlayerPrefs.FindData( usn);
			}
			catch
			{
				Debug.LogWarning("Error RankingPlayerPrefs Json Read Parsing");
			}
		}

		return null;
	}
}
