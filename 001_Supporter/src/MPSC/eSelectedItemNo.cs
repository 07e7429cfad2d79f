/*
 * Byte constants for selectable item numbers: most copy FPDefine client-type codes, and four are
 * plain literals.
 */
namespace MPSC
{
	// 게임 종류(SINo): FPDefine.MD_CLIENTTYPE_* 와 같은 값, 토너먼트는 +100
	public static class eSelectedItemNo
	{
		public const byte HOLDEM_SEEDMONEY = FPDefine.MD_CLIENTTYPE_HO;
		public const byte OMAHA_SEEDMONEY = FPDefine.MD_CLIENTTYPE_OH;
		public const byte FL_HOLDEM_SEEDMONEY = FPDefine.MD_CLIENTTYPE_FL_HO;
		public const byte ANTE_HOLDEM_SEEDMONEY = FPDefine.MD_CLIENTTYPE_AN_HO;
		/// <summary>
		/// The literals 9 to 12 do not follow FPDefine, so they stay put if its codes change.
		/// </summary>
		public const byte SPEED_HOLDEM_SEEDMONEY = 9;
		public const byte DEEP_HOLDEM_SEEDMONEY = 10;
		public const byte SHORT_HOLDEM_SEEDMONEY = 11;
		public const byte FIVE_PLUS_SEEDMONEY = 12;
		public const byte ROYAL_HOLDEM_SEEDMONEY = FPDefine.MD_CLIENTTYPE_ROYAL_HO;
		public const byte SITANDGO_SEEDMONEY = FPDefine.MD_CLIENTTYPE_SITGO;
		public const byte GOLDHOLDEM_SEEDMONEY = FPDefine.MD_CLIENTTYPE_GOLD_HO;
		public const byte GOLDOMAHA_SEEDMONEY = FPDefine.MD_CLIENTTYPE_GOLD_OH;
		/// <summary>
		/// As a byte const, MD_CLIENTTYPE_HO + 100 must stay at most 255 or it will not compile.
		/// </summary>
		public const byte TOURNA_SEEDMONEY = FPDefine.MD_CLIENTTYPE_HO + 100;
	}
}
