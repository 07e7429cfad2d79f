namespace Protocols
{
	/// <summary>
	/// Sent as path segments in field order: ".../api/Shop/BonusPackage/{USN}/{Platform}/{Lanuage}".
	/// </summary>
	public class API_BonusPackage_Req : API_BASE_REQ<API_BonusPackage_Req>
	{
		public int USN;
		public int Platform;
		public int Lanuage;
	}
}
