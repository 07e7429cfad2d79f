namespace DataCache
{
	/// <summary>
	/// Creates a guest account; the reply carries its id and login token.
	/// </summary>
	public class API_MemberGuest_Req : API_BASE_REQ<API_MemberGuest_Req>
	{
		public int SiteKey;
		public int Platform;
		public int LangType;
	}
}
