/// <summary>
/// What the ticket list areas report to TicketListPopup.
/// </summary>
public class TicketListEvent
{
	public enum eEvent
	{
		Evt_TicketReg,
		Evt_TicketJoin,
		Evt_TicketSitAndGo,
		Evt_ChangeTicketList,
		Evt_ChangeTournaList,
		Evt_ChangeTicketProd,
		Evt_TicketDetailInfo,
	}

	public delegate void OnTicketListEvent(eEvent ev, object obj);
}
