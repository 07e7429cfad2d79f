// MPCS_MoreChipsReq.bButton 비트: 0x01 리바이, 0x02 더블, 0x08 티켓 결제
// (0x04 는 애드온: HoldemGame.OnMoreChipsResult, MPCS_MoreChipsReq.AddData)
public enum E_BitTournamentRegButton
{
	ReBuy = 0x01,
	ReBuy_Double = 0x02,
	ReBuy_Ticket = ReBuy | 0x08,
	ReBuy_Ticket_Double = ReBuy_Double | 0x08,
}
