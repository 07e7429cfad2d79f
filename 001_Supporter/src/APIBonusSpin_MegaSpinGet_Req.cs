/// <summary>
/// Request body holding only a USN, passed to API_BASE_REQ as its own type argument.
/// </summary>
public class APIBonusSpin_MegaSpinGet_Req : API_BASE_REQ<APIBonusSpin_MegaSpinGet_Req>
{
	public int USN;
}
