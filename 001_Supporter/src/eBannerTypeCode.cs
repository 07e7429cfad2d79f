/// <summary>
/// Banner type codes as int constants, from BannerType_Normal at 0 up to BannerType_TourPage at 6,
/// without gaps.
/// </summary>
public static class eBannerTypeCode
{
	public const int BannerType_Normal = 0;
	public const int BannerType_UserComment = 1;
	public const int BannerType_ChargingCompleteEvt = 2;
	public const int BannerType_ChargingCompleteGift = 3;
	public const int BannerType_OnlineCountCheckGift = 4;
	public const int BannerType_Postit = 5;
	public const int BannerType_TourPage = 6;
}
