/// <summary>
/// Request carrying just a USN; API_BASE_REQ takes this class as its type argument.
/// </summary>
public class APIBonusSpin_PlayLogGet_Req : API_BASE_REQ<APIBonusSpin_PlayLogGet_Req>
{
	public int USN;
}
