/*
 * Holds the server's reply on the user's bonus-spin state: user and spin grades, spin coins and
 * their timer, the mega spin and its shop, and the item and bonus tables, each an array of small
 * nested rows.
 */
using System;

/// <summary>
/// Grades count from 1; the lists hold one entry per grade. Times are in seconds.
/// </summary>
public class APIBonusSpin_UserInfo_Res : API_HEADER_RES
{
	public int ReturnCode;
	public int UserGrade;
	public int SpinGrade;
	public int SpinCoin;
	public int SpinCoinRemainingTime;
	public int SpinRemainingTime;
	public int MegaSpinYN;
	public int MegaSpinShopOpenYN;
	public int MegaSpinShopRemainTime;
	/// <summary>
	/// Held as a long, like ItemCount below, so chip amounts beyond the int range still fit.
	/// </summary>
	public long MegaSpinMaxPrize;
	public ItemListInfo[] ItemList;
	public UserGradeListInfo[] UserGradeList;
	public SpinGradeListInfo[] SpinGradeList;

	[Serializable]
	public class ItemListInfo
	{
		public int ItemGrade;
		public long ItemCount;
	}

	[Serializable]
	public class UserGradeListInfo
	{
		public int UserGrade;
		public int BonusPercent;
	}

	[Serializable]
	public class SpinGradeListInfo
	{
		public int BonusGrade;
		public int BonusPercent;
	}
}
