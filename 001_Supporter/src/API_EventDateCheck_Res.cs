/// <summary>
/// The YN fields are 1 for yes and 0 for no.
/// </summary>
public class API_EventDateCheck_Res : API_HEADER_RES
{
	public int EventYN;
	public int EventOfferYN;
	public string EventShopIcon_Lobby;
}
