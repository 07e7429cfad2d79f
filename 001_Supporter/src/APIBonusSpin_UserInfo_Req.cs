/// <summary>
/// Request that sends a USN alone, typed through API_BASE_REQ of itself.
/// </summary>
public class APIBonusSpin_UserInfo_Req : API_BASE_REQ<APIBonusSpin_UserInfo_Req>
{
	public int USN;
}
