/*
 * Maps a league grade to asset names and display text. Every method handles grades 1 through 5 and
 * treats any other value, including 0 or negatives, as grade 1. Three methods return fixed image
 * name strings, and LeagueString returns text looked up from StringPack by key.
 */
using LeagueRanking;

namespace LeagueRanking
{
public class StringName
{
	/// <summary>
	/// Grade 3 gives "RankBagde_03", and grade 7 falls to the default branch and gives
	/// "RankBagde_01".
	/// </summary>
	public static string LeagueBadgeImageName(int iGrade)
	{
		string strImageName = string.Empty;
		switch (iGrade)
		{
			case 1:
				strImageName = "RankBagde_01";
				break;
			case 2:
				strImageName = "RankBagde_02";
				break;
			case 3:
				strImageName = "RankBagde_03";
				break;
			case 4:
				strImageName = "RankBagde_04";
				break;
			case 5:
				strImageName = "RankBagde_05";
				break;
			default:
				strImageName = "RankBagde_01";
				break;
		}

		return strImageName;
	}


	/// <summary>
	/// Uses the same grade rule as the badge: grade 5 gives "RankTrophy_05", and anything outside 1
	/// to 5 gives "RankTrophy_01".
	/// </summary>
	public static string LeagueTrophyImageName(int iGrade)
	{
		string strImageName = string.Empty;
		switch (iGrade)
		{
			case 1:
				strImageName = "RankTrophy_01";
				break;
			case 2:
				strImageName = "RankTrophy_02";
				break;
			case 3:
				strImageName = "RankTrophy_03";
				break;
			case 4:
				strImageName = "RankTrophy_04";
				break;
			case 5:
				strImageName = "RankTrophy_05";
				break;
			default:
				strImageName = "RankTrophy_01";
				break;
		}

		return strImageName;
	}

	/// <summary>
	/// The returned text is whatever StringPack.GetString gives for the key, and grades outside 1
	/// to 5 use the grade 1 key.
	/// </summary>
	public static string LeagueString(int iGrade)
	{
		string strString = string.Empty;
		switch (iGrade)
		{
			case 1:
				strString = StringPack.GetString("STRING_LEAGUE_GROUP_NEWBIE");
				break;
			case 2:
				strString = StringPack.GetString("STRING_LEAGUE_GROUP_BEGINNER");
				break;
			case 3:
				strString = StringPack.GetString("STRING_LEAGUE_GROUP_AMATEUR");
				break;
			case 4:
				strString = StringPack.GetString("STRING_LEAGUE_GROUP_PRO");
				break;
			case 5:
				strString = StringPack.GetString("STRING_LEAGUE_GROUP_MASTER");
				break;
			default:
				strString = StringPack.GetString("STRING_LEAGUE_GROUP_NEWBIE");
				break;
		}

		return strString;
	}

	/// <summary>
	/// Grade 2 maps to "rank_txt_Beginer_01", and unknown grades map to the grade 1 name.
	/// </summary>
	public static string LeagueGradeImageName(int iGrade)
	{
		string strImageName = string.Empty;
		switch (iGrade)
		{
			case 1:
				strImageName = "rank_txt_newbie_01";
				break;
			case 2:
				strImageName = "rank_txt_Beginer_01";
				break;
			case 3:
				strImageName = "rank_txt_Amateur_01";
				break;
			case 4:
				strImageName = "rank_txt_Pro_01";
				break;
			case 5:
				strImageName = "rank_txt_Master_01";
				break;
			default:
				strImageName = "rank_txt_newbie_01";
				break;
		}

		return strImageName;
	}

}
}
