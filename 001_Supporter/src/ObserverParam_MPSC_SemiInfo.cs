/// <summary>
/// Specializes ObserverBaseParam with itself and MPSC_SemiInfo and adds no members.
/// </summary>
public class ObserverParam_MPSC_SemiInfo : ObserverBaseParam<ObserverParam_MPSC_SemiInfo, MPSC_SemiInfo>
{
	// Nothing Code
}
