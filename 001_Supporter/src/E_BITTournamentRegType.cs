// 바이인 유형(bBuyinType): FPDefineMC.MD_BT_* 와 같은 값
public enum E_BITTournamentRegType
{
	Chip = FPDefineMC.MD_BT_MONEY,
	Ticket = FPDefineMC.MD_BT_TICKET,
}
