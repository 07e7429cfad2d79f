/*
 * Shows the arena's daily ranking: a title and blind info for the arena kind, a countdown, the
 * total prize pool, the player's rank, a prize-pool list and a user list. A request shows a
 * loading indicator and sends the ranking packet. The response arrives through an observer
 * attached in Awake and detached in OnDestroy. It is stored in a DailyRanking object and then
 * drives both scroll views. The user scroll view reads the response back through Get_DailyRanking,
 * so it must be stored before that list is rebuilt.
 */
using UnityEngine;
using System.Collections;
using MonthlyArena.InGame;

public class Arena_Popup_RankList : PopupBase , IPopupOption_CloseOnCurtainClick , IPopupOption_CurtainAlphaClear_OnAlways
{
	[Header("Header - 기본정보")]
	[SerializeField] private UILabel _lbl_Title;
	[SerializeField] private UILabel _lbl_BlindInfo;
	[SerializeField] private UILabel _lbl_Timer;
	
	[Header("Top - 랭킹정보")]
	[SerializeField] private UILabel _lbl_PrizePool;
	[SerializeField] private UILabel _lbl_Rank;

	[Header("Header - 스크롤뷰")]
	[SerializeField] private Arena_Ingame_DailyRank_PrizePool_ScrollView _scrview_PrizePool;
	[SerializeField] private Arena_Ingame_DailyRank_User_ScrollView _scrview_User;

	/// <summary>
	/// Holds the last ranking response. The prize label reads TotalPrize from it, and the rank
	/// label and lists read PackData.
	/// </summary>
	private MonthlyArena.InGame.DailyRanking _dailyRanking = new DailyRanking();

	private void Awake()
	{
		ClassSingleton<MonthlyArena.ObserverParam.Ingame_DailyRanking>.Instance.Attach( OnResMPSC_MonthlyArenaDailyRankingRes );
	}

	protected override void Start()
	{
		base.Start();
	}	
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		ClassSingleton<MonthlyArena.ObserverParam.Ingame_DailyRanking>.Instance.Detach( OnResMPSC_MonthlyArenaDailyRankingRes );
	}

	public override void ClosePopup()
	{
		StopCoroutine( IEUpdate_Arena_Time() );
	
		base.ClosePopup();
	}
	
	public void Req_MonthlyArenaDailyRankingReq( int __ServerID )
	{
		// The loading indicator is removed either by the response handler or by Fail_RecvPackData.
		PopupManager.Instance.AddLoading();
		
		SendPacketManager.Send_MPCS_MonthlyArenaDailyRankingReq( __ServerID );
	}
	
	public void Set_HeaderInfo( byte __SINo, long __sb, long __ante )
	{
		string strKey = "";
		
		// The title key is picked by checking turbo first, then ante, then all-in-fold. If none of
		// them match, the key stays empty.
		if( true == MonthlyArena.DEF.IsArena_Turbo(__SINo) )
			strKey = "STRING_DEFORMED_HOLDEM_INGAME_STR10";
		else if( true == MonthlyArena.DEF.IsArena_Ante( __SINo ) )
			strKey = "STRING_DEFORMED_HOLDEM_INGAME_STR19";
		else if( true == MonthlyArena.DEF.ISArena_AllInFold( __SINo ) )
			strKey = "STRING_DEFORMED_HOLDEM_INGAME_STR28";

		_lbl_Title.text = StringPack.GetString(strKey);
		
		// The big blind is shown as twice the small blind. For example, sb 100 shows 100 / 200,
		// and ante arenas add the ante in parentheses.
		if( MonthlyArena.DEF.IsArena_Ante(__SINo) )
		{
			string strFormat = string.Format( "{0}({1}) : {2} / {3}({4})",
			StringPack.GetString("STRING_STAKE_U"),
			StringPack.GetString("STRING_ANTE_U"),
			GameManager.Instance.ToStringMoney( __sb, Define.eMoneyType.MONEY_DEFAULT, true, false, true),
			GameManager.Instance.ToStringMoney( __sb*2, Define.eMoneyType.MONEY_DEFAULT, true, false, true),
			GameManager.Instance.ToStringMoney( __ante, Define.eMoneyType.MONEY_DEFAULT, true, false, true)
			);
			
			_lbl_BlindInfo.text = strFormat;
		}
		else
		{
			_lbl_BlindInfo.text = string.Format( "{0} : {1} / {2}",
			StringPack.GetString("STRING_STAKE_U"),
			GameManager.Instance.ToStringMoney( __sb, Define.eMoneyType.MONEY_DEFAULT, true, false, true),
			GameManager.Instance.ToStringMoney( __sb*2, Define.eMoneyType.MONEY_DEFAULT, true, false, true)
			);
		}
	}
	
	public void Check_RemainTime()
	{
		StartCoroutine( IEUpdate_Arena_Time() );
	}
	
	/// <summary>
	/// Refreshes the countdown every second until the coroutine is stopped. Whole days are counted
	/// into the hours.
	/// </summary>
	private IEnumerator IEUpdate_Arena_Time()
	{
		while( true )
		{
			System.TimeSpan remainTime = ClassSingleton<MonthlyArena.Process>.Instance.GetCurrentRemainEndTime();
			
			// For example, 1 day, 2 h, 3 m and 4 s shows as 26:03:04.
			string strRemainTime = string.Format("{0:00}:{1:00}:{2:00}", (int)remainTime.TotalHours, remainTime.Minutes, remainTime.Seconds );
			
			_lbl_Timer.text = string.Format( StringPack.GetString("STRING_DEFORMED_HOLDEM_INGAME_STR12"), strRemainTime );
		
			yield return YieldCache.WaitForSeconds( 1 );
		}
	}
	
	private void OnResMPSC_MonthlyArenaDailyRankingRes(MPSC_MonthlyArenaDailyRankingRes __param)
	{
		// The response is stored first because Update_Controll and the user scroll view both read
		// PackData.
		_dailyRanking.PackData = __param;
		
		Update_Controll();
		
		PopupManager.Instance.DeleteLoading();
	}
	
	private void Update_Controll()
	{
		_lbl_PrizePool.text = GameManager.Instance.ToStringMoney( _dailyRanking.TotalPrize, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
		
		// A rank of 0 means unranked and is shown as a dash, for example "- / 150".
		string strRank = (0 == _dailyRanking.PackData.nMyDailyRanking) ? "-" : _dailyRanking.PackData.nMyDailyRanking.ToString();
		
		_lbl_Rank.text = string.Format( "{0} / {1}", strRank, _dailyRanking.PackData.nTotalDailyCount );

		_scrview_PrizePool.Update_Scroll( _dailyRanking.PackData.rRankingInfo );
		
		// LoadTDataList appends to a list kept between calls, so the list is cleared before the
		// rows are rebuilt.
		_scrview_User.Reset_List();
		_scrview_User.CreateScrollViewItems();
	}
	
	public void Fail_RecvPackData()
	{
		// On failure the rank shows dashes on both sides, and the loading indicator opened by the
		// request is removed.
		_lbl_Rank.text = "- / -";
	
		PopupManager.Instance.DeleteLoading();
	}
	
	public MPSC_MonthlyArenaDailyRankingRes Get_DailyRanking()
	{
		return _dailyRanking.PackData;
	}

    void Update()
    {
	
    }
}
