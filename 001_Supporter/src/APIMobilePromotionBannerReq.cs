/// <summary>
/// Banner request carrying USN, Lang and Position; Position is a plain int, so E_Position values
/// must be cast when assigned.
/// </summary>
public class APIMobilePromotionBannerReq : API_BASE_USN_REQ<APIMobilePromotionBannerReq>
{
	public int Position;
    public string Lang;
    public enum E_Position
    {
        NONE = 0,
        OPENING_BANNER = 1,
        BOTTOM_ROLLING_BANNER = 2,
        EVENT_TAP_TOP = 3,
        EVENT_TAP_BOTTOM = 4,
    }

}
