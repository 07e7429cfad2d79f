namespace SimpleFriends
{
	// The inbox send's BoxType, as SocialManager's note reads it (1: friend request, 2: show recommend)
	public enum eExpireDateType
	{
		FriendRequest = 1,
		ShowRecommend = 2,
	}
}
