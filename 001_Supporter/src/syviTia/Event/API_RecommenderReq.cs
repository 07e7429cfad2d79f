namespace syviTia.Event
{
	/// <summary>
	/// RECEIVE_COUNT only asks for the remaining referral time; REGISTER registers AgentCode.
	/// </summary>
	public class API_RecommenderReq : API_BASE_REQ<API_RecommenderReq>
	{
		public enum ReferralSetType
		{
			RECEIVE_COUNT,
			REGISTER,
		}

		public int USN;
		public string AgentCode;
		public int SetType;
	}
}
