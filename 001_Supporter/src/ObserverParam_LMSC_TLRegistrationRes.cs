/// <summary>
/// Specializes ObserverBaseParam with itself and LMSC_TLRegistrationRes and adds no members.
/// </summary>
public class ObserverParam_LMSC_TLRegistrationRes : ObserverBaseParam<ObserverParam_LMSC_TLRegistrationRes, LMSC_TLRegistrationRes> {}
