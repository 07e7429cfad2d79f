namespace DataCache
{
	/// <summary>
	/// ReturnCode comes as text; "0" is success.
	/// </summary>
	public class API_MemberGuest_Res : API_HEADER_RES
	{
		public string ReturnCode;
		public string UserId;
		public string Token;
	}
}
