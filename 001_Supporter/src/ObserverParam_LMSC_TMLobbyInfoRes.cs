/// <summary>
/// Specializes ObserverBaseParam with itself and LMSC_TMLobbyInfoRes and adds no members.
/// </summary>
public class ObserverParam_LMSC_TMLobbyInfoRes : ObserverBaseParam<ObserverParam_LMSC_TMLobbyInfoRes, LMSC_TMLobbyInfoRes> {}
