/// <summary>
/// Its one member takes the value of FPDefineMC.MD_BT_TICKET.
/// </summary>
public enum eTNRegistType
{
	TNRT_TICKET_ENTRY_REGIST = FPDefineMC.MD_BT_TICKET,
}
