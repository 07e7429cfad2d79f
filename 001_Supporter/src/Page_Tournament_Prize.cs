/*
 * Rebuilds a tournament's prize list. It clears the grid, creates one Item_TournamentPrize for
 * each row of the controller's prize list, then repositions the grid. Ticket prizes show the
 * packet's ticket name, and other prizes show their money amount.
 */
using UnityEngine;
using System.Collections.Generic;

public class Page_Tournament_Prize : MonoBehaviour {

	// Prize
	public UILabel				lbl_prizeInfo;
	public UIScrollView			scr_Prize;
	public UIGrid				grid_Prize;
	public Item_TournamentPrize ref_Prize;

	public void SetPrize(LMSC_TMLobbyInfoRes info, string strPrize)
	{
		lbl_prizeInfo.text = strPrize;
		// Old rows are removed and the scroll view reset before the new rows are added.
		NGUITools.DestroyChildren(grid_Prize.transform);
		scr_Prize.ResetPosition();
		List<FPF_PrizeTable> list = ClassSingleton<TournamentController>.Instance.Data.GetPrizeList(info);
		for(int i=0; i<list.Count; ++i)
		{
			Item_TournamentPrize item = Instantiate(ref_Prize);
			item.transform.SetParent(grid_Prize.transform, false);
			if(list[i].bPrizeType == (int)TOURNAMENT_PRIZE.TOURNAMENT_PRIZE_TICKET)
			{
				// English splits the rank number and its ordinal suffix into two labels. Other
				// languages format the rank through a localized string and leave the suffix empty.
				if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
				{
					item.SetPrizeInfo(list[i].nRank.ToString(), GameManager.Instance.GetOrdinalSuffix(list[i].nRank), GameManager.Instance.ToStringTournament(info.wszTicketName));
				}
				else
				{
					item.SetPrizeInfo(string.Format(StringPack.GetString("STRING_TOURNAINFO_RANKING"), list[i].nRank.ToString()), "", GameManager.Instance.ToStringTournament(info.wszTicketName));
				}
			}
			else
			{
				if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
				{
					item.SetPrizeInfo(list[i].nRank.ToString(), GameManager.Instance.GetOrdinalSuffix(list[i].nRank), GameManager.Instance.ToStringMoney(list[i].lPrize));
				}
				else
				{
					item.SetPrizeInfo(string.Format(StringPack.GetString("STRING_TOURNAINFO_RANKING"), list[i].nRank.ToString()), "", GameManager.Instance.ToStringMoney(list[i].lPrize));
				}
			}
		}
		// Lays out all new children at once after the loop.
		grid_Prize.Reposition();
	}
}
