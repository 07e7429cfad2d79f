/// <summary>
/// SpinType 1 is a normal spin and 2 a mega spin (BonusSpinPopup.SpinType).
/// </summary>
public class APIBonusSpin_SpinPlaySet_Req : API_BASE_REQ<APIBonusSpin_SpinPlaySet_Req>
{
	public int USN;
	public int UserGrade;
	public int SpinType;
}
