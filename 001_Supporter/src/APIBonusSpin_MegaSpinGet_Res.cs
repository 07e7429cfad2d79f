/// <summary>
/// Response that adds a single integer ReturnCode to the API_HEADER_RES fields.
/// </summary>
public class APIBonusSpin_MegaSpinGet_Res : API_HEADER_RES
{
	public int ReturnCode;
}
