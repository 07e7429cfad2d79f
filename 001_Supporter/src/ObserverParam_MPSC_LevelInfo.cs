/// <summary>
/// Specializes ObserverBaseParam with itself and MPSC_LevelInfo and adds no members.
/// </summary>
public class ObserverParam_MPSC_LevelInfo : ObserverBaseParam<ObserverParam_MPSC_LevelInfo, MPSC_LevelInfo>
{
	// Nothing Code
}
