// 토너먼트 참가 유형(LMCS_TLRegistrationReq): FPDefineMC.MD_TRT_* 와 같은 값
public enum E_TournamentRegType
{
	Chip = FPDefineMC.MD_TRT_BUYIN,
	DoubleChip = FPDefineMC.MD_TRT_DOUBLE_BUYIN,
	Ticket = FPDefineMC.MD_TRT_TICKET,
	ChipAndTicket = FPDefineMC.MD_TRT_DOUBLE_TICKET,
}
