/// <summary>
/// The spin result that is still to be collected, plus the seconds until the next spin; the
/// callers open it as a BonusSpin_ResultInfo.
/// </summary>
public class APIBonusSpin_PlayLogGet_Res : BonusSpin_ResultInfo
{
	public int SpinRemainingTime;
}
