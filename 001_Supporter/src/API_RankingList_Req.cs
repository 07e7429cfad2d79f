/// <summary>
/// Request with a single USN field, typed through API_BASE_REQ of itself.
/// </summary>
public class API_RankingList_Req : API_BASE_REQ<API_RankingList_Req>
{
	public int USN;
}
