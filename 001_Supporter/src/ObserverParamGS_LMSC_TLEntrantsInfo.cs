/// <summary>
/// Specializes ObserverBaseParamInDictionary with ObserverParam_LMSC_TLEntrantsInfo and adds no
/// members.
/// </summary>
public class ObserverParamGS_LMSC_TLEntrantsInfo : ObserverBaseParamInDictionary<ObserverParam_LMSC_TLEntrantsInfo>
{
	// Nothing Code
}
