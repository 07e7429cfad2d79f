/*
 * Shows one prize row by writing rank, ordinal suffix and prize value, exactly as given, into
 * their own labels.
 */
using UnityEngine;

public class Item_TournamentPrize : MonoBehaviour {

	public UILabel			lbl_rank;
	public UILabel			lbl_rankOrdinalSuffix;
	public UILabel			lbl_prizeValue;

	public void SetPrizeInfo(string strRank, string strOrdinalSuffix, string strPrizeValue)
	{
		lbl_rank.text = strRank;
		lbl_prizeValue.text = strPrizeValue;
		lbl_rankOrdinalSuffix.text = strOrdinalSuffix;
	}
}
