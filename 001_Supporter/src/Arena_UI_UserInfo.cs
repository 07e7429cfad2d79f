/*
 * Writes the player's arena rank and point into two labels. The rank is shown as an English
 * ordinal or in a localized format, and the point is passed through ConvertPoint into a localized
 * format.
 */
using UnityEngine;

public class Arena_UI_UserInfo : MonoBehaviour
{
	public UILabel lbl_Rank;
	public UILabel lbl_Point;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	public void Set_Rank( int __rank )
	{
		string strRanking = "";
		
		if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
		{
			strRanking = GameManager.Instance.GetOrdinalSuffix(__rank, false, true);
		}
		else
		{
			strRanking = string.Format( StringPack.GetString("STRING_DEFORMED_HOLDEM_INGAME_STR21"), __rank );
		}
		
		lbl_Rank.text = strRanking;
	}
	
	public void Set_Point( long __point )
	{
		lbl_Point.text = string.Format( StringPack.GetString("STRING_DEFORMED_HOLDEM_INGAME_STR22"), MonthlyArena.DEF.ConvertPoint( __point ) );
	}
}
