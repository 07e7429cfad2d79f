// 게임 종류(SINo): 골드 목록에서 짝이 되는 종목(TableOptions.GetList_GoldGame: 24-1, 25-3,
// GameTableList: Holdem-TexasHoldem, OFC_PINEAPPLE-SAG_POKER), FPDefine.MD_CLIENTTYPE_* 와 같은 값
public enum eSTYLE_NO
{
	TexasHoldem = FPDefine.MD_CLIENTTYPE_HO,
	SAG_POKER = FPDefine.MD_CLIENTTYPE_OH,
	Holdem = FPDefine.MD_CLIENTTYPE_GOLD_HO,
	OFC_PINEAPPLE = FPDefine.MD_CLIENTTYPE_GOLD_OH,
	feverFlash = 26,
	Omaha8 = 27,
}
