/// <summary>
/// Specializes ObserverBaseParam with itself and LMSC_TLEntrantsInfo and adds no members.
/// </summary>
public class ObserverParam_LMSC_TLEntrantsInfo : ObserverBaseParam<ObserverParam_LMSC_TLEntrantsInfo, LMSC_TLEntrantsInfo>
{
	// Nothing Code
}
