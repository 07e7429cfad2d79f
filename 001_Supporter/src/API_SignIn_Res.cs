/// <summary>
/// Response holding a ReturnCode, a ReturnMsg and a Token string.
/// </summary>
public class API_SignIn_Res : API_HEADER_RES
{
	public int ReturnCode;
	public string ReturnMsg;
	public string Token;
}
