/// <summary>
/// Response carrying two integers, ReturnCode and ActionValue, over API_HEADER_RES.
/// </summary>
public class API_ActionControll_Res : API_HEADER_RES
{
	public int ReturnCode;
	public int ActionValue;
}
