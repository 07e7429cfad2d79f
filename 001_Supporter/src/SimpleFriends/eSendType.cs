namespace SimpleFriends
{
	public enum eSendType
	{
		Friend,
		Invite,
	}
}
