/// <summary>
/// Specializes ObserverBaseParam with itself and LMSC_EnabelTicketRes and adds no members.
/// </summary>
public class ObserverParam_LMSC_EnabelTicketRes : ObserverBaseParam<ObserverParam_LMSC_EnabelTicketRes, LMSC_EnabelTicketRes> {}
