namespace SimpleFriends
{
	// The inbox send's PostType, as SocialManager's note reads it (2: make friends). An invite to a
	// private room arrives as POST_TYPE.FRIEND_WAR, so it takes that type's number.
	public enum eSendType
	{
		Friend = 2,
		Invite = (int)POST_TYPE.FRIEND_WAR,
	}
}
