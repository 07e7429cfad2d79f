/*
 * Fills one prize-pool row with the rank text, the formatted prize and a background sprite chosen
 * by rank.
 */
using UnityEngine;

public class Arena_Ingame_DailyRank_PrizePool_Item : MonoBehaviour
{
	[SerializeField] private UILabel _lbl_Rank;
	[SerializeField] private UILabel _lbl_Prize;

	public void Set_Data( int __rank, long __prize )
	{
		_lbl_Rank.text = __rank.ToString();
		_lbl_Prize.text = __prize.ToString();
		
		// Ranks 1, 2 and 3 get the gold, silver and bronze bars. Every other rank, including 0,
		// keeps the purple default.
		string sprName = "Tournament_list_bg_Purple";
		if( 1 == __rank )
			sprName = "Tournament_list_bg_Goldbar";
		else if( 2 == __rank )
			sprName = "Tournament_list_bg_Silverbar";
		else if( 3 == __rank )
			sprName = "Tournament_list_bg_Bronzebar";
		
		GetComponent<UISprite>().spriteName = sprName; //배경 이미지
		
		string str = "-";
		// English shows the rank as an ordinal. Other languages insert the rank into a localized
		// format string.
		if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
		{
			str = GameManager.Instance.GetOrdinalSuffix(__rank, false, false);
		}
		else
		{
			str = string.Format( StringPack.GetString("STRING_DETAILINFO_RANK_OTHER"), __rank );
		}
		_lbl_Rank.text = str;

		_lbl_Prize.text = GameManager.Instance.ToStringMoney( __prize, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
	}
}
