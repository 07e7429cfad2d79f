/*
 * Fills one prize-table row; a rank of zero or less leaves the labels untouched. Otherwise it
 * shows the rank text, plus the money when bPrizeType is 1 or the ticket name from SetTicketName
 * for any other type.
 */
using UnityEngine;

public class RankingItem : cUIScrollListBase 
{
	#region Inspector
	public UILabel	lblNo;
	public UILabel	lblMoney;

	#endregion
	private string 	_strTicketName = string.Empty;

	public void SetTicketName(string strTicketName)
	{
		_strTicketName = strTicketName;
	}
	public void SetItem(FPF_PrizeTable prize)
	{
		long 	money 	= prize.lPrize;
		Debug.Log("Ranking Item Ranking:"+ prize.nRank + " Money:" + money);
		if(prize.nRank > 0)
		{
			lblNo.text = string.Format(StringPack.GetString("STRING_TOURNAINFO_RANKING"), prize.nRank);
			if(prize.bPrizeType == 1) //머니
				lblMoney.text = GameManager.Instance.ToStringMoney(money);
			else					  //티켓
				lblMoney.text = GameManager.Instance.ToStringTournament(_strTicketName);
		}
	}
}
