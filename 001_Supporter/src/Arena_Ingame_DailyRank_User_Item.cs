/*
 * Renders one daily-ranking user row: rank text chosen by language, the nickname, the converted
 * win point, and a background that marks the player's own row.
 */
using UnityEngine;

public class Arena_Ingame_DailyRank_User_Item : ADUI_Wrapper_ScrollItem<MS_DailyRankingInfo>
{
	[SerializeField] private UILabel _lbl_Rank;
	[SerializeField] private UILabel _lbl_UserName;
	[SerializeField] private UILabel _lbl_WinPoint;

	public override void SetData( MS_DailyRankingInfo __data, int __iIndex, bool __isUniqueItem ) 
	{
		InitUniqueUI( __isUniqueItem );
		
		int nRanking_Cache = __data.nRanking;
		if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
		{
			_lbl_Rank.text = GameManager.Instance.GetOrdinalSuffix(nRanking_Cache, false, false);
		}
		else
		{
			_lbl_Rank.text = string.Format( StringPack.GetString("STRING_DETAILINFO_RANK_OTHER"), nRanking_Cache );    
		}
			
		// A rank of 0 on the player's own entry means unranked, so the localized rank text is
		// replaced by a dash.
		if (__data.nRanking == 0 && __data.nUserNo.Equals( GlobalData.g_iMyUserNo ) )
		{
			_lbl_Rank.text = "-";
		}

		_lbl_UserName.text = __data.osNickName;
		
		// Resets the tint on every call so that an earlier color does not remain.
		GetComponent<UISprite>().color = Color.white;
		
		// N0 adds group separators and drops decimals. For example, 12345 shows as 12,345 under a
		// comma culture.
		_lbl_WinPoint.text = string.Format("{0:N0}", MonthlyArena.DEF.ConvertPoint(__data.n64WinPoint));  
	}

	public override void InitUniqueUI( bool __isUniqueItem )
	{
		string backgroundSpriteName = "";
		// The unique item, which is the player's own row, gets the distinct background.
		if( true == __isUniqueItem )
			backgroundSpriteName = "Tournament_list_bg_003";
		else
			backgroundSpriteName = "Tournament_list_bg_002";
		
		this.gameObject.GetComponent<UISprite>().spriteName = backgroundSpriteName;
	}
}
