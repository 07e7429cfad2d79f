/// <summary>
/// Specializes ObserverBaseParamInDictionary with ObserverParam_MPSC_SemiInfo and adds no members.
/// </summary>
public class ObserverParamGS_MPSC_SemiInfo : ObserverBaseParamInDictionary<ObserverParam_MPSC_SemiInfo> {}
