/// <summary>
/// Fields go out in this order, as LoginProcess.LoginApiGoogleAndFacebook writes them; the caller
/// escapes the text values.
/// </summary>
public class API_SignIn_Req : API_BASE_REQ<API_SignIn_Req>
{
	public string UserId;
	public int SiteKey;
	public string MediaSource;
	public string Campaign;
	public string AdSet;
	public int LangType;
}
