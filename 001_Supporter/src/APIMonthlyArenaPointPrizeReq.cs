/// <summary>
/// Sent as a path segment: ".../api/MonthlyArena/PointPrize/{USN}".
/// </summary>
public class APIMonthlyArenaPointPrizeReq : API_BASE_REQ<APIMonthlyArenaPointPrizeReq>
{
	public int USN;
}
