/// <summary>
/// Request body with one USN field, built on API_BASE_REQ of itself.
/// </summary>
public class APIBonusSpin_SpinBonusItemSet_Req : API_BASE_REQ<APIBonusSpin_SpinBonusItemSet_Req>
{
	public int USN;
}
