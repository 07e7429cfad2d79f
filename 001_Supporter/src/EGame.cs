// 게임 종류(SINo): FPDefine.MD_CLIENTTYPE_* 와 같은 값
public static class EGame
{
	/// <summary>
	/// These consts copy FPDefine client-type codes at compile time, so each must fit in a byte and
	/// always matches its FPDefine code.
	/// </summary>
	public const byte Game_NL_Texas = FPDefine.MD_CLIENTTYPE_HO;
	public const byte Game_PL_Omaha = FPDefine.MD_CLIENTTYPE_OH;
	public const byte Game_OFC_Pineapple = FPDefine.MD_CLIENTTYPE_OFC;
	public const byte Game_FL_6Plus_Hold_Em = FPDefine.MD_CLIENTTYPE_FL_HO;
	public const byte Game_NL_AnteTexasHoldEm = FPDefine.MD_CLIENTTYPE_AN_HO;
}
