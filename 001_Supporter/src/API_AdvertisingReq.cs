/// <summary>
/// Derives from API_BASE_REQ, not the USN base, so it declares USN itself.
/// </summary>
public class API_AdvertisingReq :API_BASE_REQ<API_AdvertisingReq>
{
	/// <summary>
	/// USN
	/// </summary>
	public int USN;
	/// <summary>
	/// 설정 타입(1 : 조회, 2 : 표시, 3 : 광고보기 성공시, 4 : 광고보기 실패시
	/// </summary>
	public int SetTpye;
	//설정 타입에 따라서 "AOS" or "IOS" or "등등"
	public string Advertising;
}
