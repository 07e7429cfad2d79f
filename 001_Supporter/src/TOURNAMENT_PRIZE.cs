// 상금 종류(bPrizeType): FPDefineMC.MD_PT_* 와 같은 값
public enum TOURNAMENT_PRIZE
{
	TOURNAMENT_PRIZE_TICKET = FPDefineMC.MD_PT_TICKET,
}
