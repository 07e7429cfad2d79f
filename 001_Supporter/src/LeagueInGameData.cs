/// <summary>
/// Plain data holder for one player's league rank, name, image and points, with no behavior.
/// </summary>
public class LeagueInGameData
{
	public int iUsn;

	public int iRank;

	public string strImgUrl;

	public string strNickName;

	public long lPoint;
}
