// The kind (SINo) whose bets BetChip shows in chips beside the tournaments. Nothing names Gun8; it is
// taken as the sit & go heads-up kind that UserBase and PotMoney show in tournament money
// (Define.eGAMEKIND), so a seat's bet reads in the same money as its stack.
public enum eGAMEKIND
{
	Gun8 = FPDefine_T.MD_CLIENTTYPE_SITNGO_HO,
}
