namespace SimpleFriends
{
	public enum eExpireDateType
	{
		FriendRequest,
		ShowRecommend,
	}
}
