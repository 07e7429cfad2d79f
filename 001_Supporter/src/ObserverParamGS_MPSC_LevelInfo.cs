/// <summary>
/// Specializes ObserverBaseParamInDictionary with ObserverParam_MPSC_LevelInfo and adds no members.
/// </summary>
public class ObserverParamGS_MPSC_LevelInfo : ObserverBaseParamInDictionary<ObserverParam_MPSC_LevelInfo>
{
	// Nothing Code
}
