/*
 * Static store for the logged-in user's state. Many identity and money properties read and write
 * through the MS_DBLoginInfo returned by GetDBLoginInfo. That object is cached in g_DBLoginInfo
 * and fetched from DataHelper on first use, while other values live in plain static fields.
 * SetTotalAccount applies account updates only when their sequence number is newer than the last
 * one seen, so late or repeated updates are dropped.
 */
using System;
using UnityEngine;

public static class GlobalData
{
	public static int _Height = 0;
	public enum eLOGIN_TYPE { eLoginType_Calrivia = 3, eLoginType_Facebook = 2, eLoginType_Google = 1, eLoginType_Guest = 4,
		eLoginType_GameCenter = 5,
		eLoginType_SigninWithApple = 6,
		/// <summary>
		/// Fulpot is an alias with the same value, 3, as Calrivia.
		/// </summary>
		eLoginType_Fulpot = eLoginType_Calrivia,
	};

	private static eLOGIN_TYPE _eLoginType = eLOGIN_TYPE.eLoginType_Calrivia;
	public static eLOGIN_TYPE g_eLoginType
	{
		get { return _eLoginType; }
		set { _eLoginType = value; }
	}

	private static int _iMyUserNo = 0;
	private static int _iMyFHUserNo = 0;

	private static string _strID = string.Empty;
	public static string g_strID
	{
		get { return _strID; }
		set { _strID = value; }
	}

	private static string _strNickName = string.Empty;
	public static string g_strNickName
	{
		// Reads and writes the login info's nickname, not a field of this class.
		get { return GetDBLoginInfo().osNickName; }
		set { GetDBLoginInfo().osNickName = value; }
	}
		
	public static int g_iMyUserNo
	{
		get 
		{
			// Returns 0 when no login info exists. The setter has no such check.
			if (GetDBLoginInfo() == null)
			{
				return 0;
			}

			return GetDBLoginInfo().nUserNo;
		} 
		set { GetDBLoginInfo().nUserNo = value; }
	}

	private static int _iDiamond = 0;
	private static long _lGoldRakeback = 0;

	private static int _iWinRate;
	private static int _iTournaWinCnt;

	private static int _iAccountSeqNo = 0;

	public static long lAccountMoney
	{
		get { return GetDBLoginInfo().n64TotalAccount; }
	}

	public static long lPlayMoney
	{
		get { return GetDBLoginInfo().n64TotalPlayMoney; }
		set { GetDBLoginInfo().n64TotalPlayMoney = value; }
	}
	public static long lAccountGold
	{
		get { return GetDBLoginInfo().n64Gold; }
		set { GetDBLoginInfo().n64Gold = value; }
	}
	public static int g_iDiamond
	{
		get { return _iDiamond; }
		set { _iDiamond = value; }
	}
	public static long g_lGoldRakeback
	{
		get { return _lGoldRakeback; }
		set { _lGoldRakeback = value; }
	}

	private static int _iRemainFreeRefillCnt = 5;
	public static int iRemainFreeRefillCnt
	{
		get { return _iRemainFreeRefillCnt; }
		set { _iRemainFreeRefillCnt = value; }
	}

	private static long _lLimitChips = 0;
	private static long _lFixLimitChips = 0;

	public static long lFixLimitChips
	{
		get { return _lFixLimitChips; }
		set { _lFixLimitChips = value; }
	}
	public static long lLimitChips
	{
		get { return _lLimitChips; }
		set { _lLimitChips = value; }
	}
	
	public static MS_DBLoginInfo GetDBLoginInfo()
	{
		// Fetched lazily. If DataHelper has none, an error is logged, null is returned, and the
		// lookup is tried again on the next call.
		if (g_DBLoginInfo == null)
		{
			g_DBLoginInfo = DataHelper.Instance().Find<MS_DBLoginInfo>();
			if (g_DBLoginInfo == null)
			{
				Debug.LogError("GlobalData::GetDBLoginInfo DBLoginInfo null");
			}
		}
		return g_DBLoginInfo;
	}

	public static void SetDBLoginInfo(MS_DBLoginInfoBase __loginInfo)
	{
		Debug.Log("SetDBLoginInfo Type:" + __loginInfo.GetType());

		// Wraps the base info in a new MS_DBLoginInfo and overwrites DataHelper's copy, so later
		// Find calls return the same object.
		g_DBLoginInfo = new MS_DBLoginInfo(__loginInfo);
		DataHelper.Instance().Overwrite(g_DBLoginInfo);
	}

	public static int WinRate { get { return _iWinRate; } set { _iWinRate = value; } }
	public static int TournaWinCnt { get { return _iTournaWinCnt; } set { _iTournaWinCnt = value; } }

	public static MS_DBLoginInfo g_DBLoginInfo = null;

	public static void InitSeqNo(int iSeqNo)
	{
		_iAccountSeqNo = iSeqNo;
	}
	public static bool SetTotalAccount(int iSeqNo, long lAccountMoney)
	{
		bool isDBLoginUpdate = false;
		// Sequence numbers equal to or below the last one are ignored. For example, after sequence
		// 5, an update with 5 is dropped and one with 6 is applied.
		if (_iAccountSeqNo < iSeqNo)
		{
			_iAccountSeqNo = iSeqNo;

			// The stored sequence number and amount change only when the amount differs.
			if (GetDBLoginInfo().n64TotalAccount != lAccountMoney)
			{
				GetDBLoginInfo().nAccountSeqNo = iSeqNo;
				GetDBLoginInfo().n64TotalAccount = lAccountMoney;
			}
		}
		return isDBLoginUpdate;
	}
	public static bool SetTotalAccount(int iSeqNo, long lAccountMoney, long lGameMoney)
	{
		bool isDBLoginUpdate = false;
		// Checked here before the inner call updates _iAccountSeqNo, so play money is set only for
		// a newer sequence.
		if (_iAccountSeqNo < iSeqNo)
		{
			isDBLoginUpdate = SetTotalAccount( iSeqNo,  lAccountMoney);
			GetDBLoginInfo().n64TotalPlayMoney = lGameMoney;
		}
		return isDBLoginUpdate;
	}

	public static bool _isLimitTimeOffer = false;
	public static bool _isRewardToday = false;
	public static int _preLastDayCount = 0;
	public static int _lastDayCount = 0;
	public static bool _isRewardEventToday = false;
}
