// MPCS_MoreChipsReq.bButton 비트
public enum E_BitTournamentRegButton
{
	ReBuy = 0x01,
	ReBuy_Double = 0x02,
	ReBuy_Ticket = 0x04,
	ReBuy_Ticket_Double = 0x08,
}
