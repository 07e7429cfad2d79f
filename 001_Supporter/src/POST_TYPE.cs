// An inbox row's post type. The message box's types are the server's own: SocialManager sends memo
// 1 and friend 2; an invite to a private room (FRIEND_WAR, titled as one) is 3; the package (SPECIAL)
// is the 4 that itemMessage.OnClickOpen only marks viewed. The gift box's types are the server's plus
// 10 (GiftTabInbox): a GM's gift (server type 1) is 11, a friend's chips (SocialManager sends them to
// the gift box as type 2) 12; the other gift types, of which the code gives no number, follow from 13.
public enum POST_TYPE
{
	MESSAGE = 1,
	FRIEND = 2,
	FRIEND_WAR = 3,
	SPECIAL = 4,
	GIFT_GM = 11,
	GIFT_FRIEND = 12,
	GIFT_FACEBOOK = 13,
	GIFT_MARK = 14,
	REFERRAL = 15,
	COUPON = 16,
	GOLDTOCHIP = 17,
	AD = 18,
}
