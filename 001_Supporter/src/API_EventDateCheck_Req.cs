/// <summary>
/// Request carrying a USN and a SiteKey, both integers, over API_BASE_REQ.
/// </summary>
public class API_EventDateCheck_Req : API_BASE_REQ<API_EventDateCheck_Req>
{
	public int USN;
	public int SiteKey;
}
