namespace MonthlyArena
{
	/// <summary>
	/// Arena rules keyed by the table's SINo: 20 turbo, 21 ante and 22 all-in-or-fold hold'em
	/// (FPDefine.MD_CLIENTTYPE_MONTHLY_*), and grades by monthly rank in the prize bands of
	/// LMSC_MonthlyArenaInfoRes (1, 2, 3, 4-30, 31-50, 51-100).
	/// </summary>
	public static class DEF
	{
		public enum eGrade
		{
			NONE = 0,
			king,		// 1위
			duke,		// 2위
			marquis,	// 3위
			earl,		// 4 ~ 30위
			viscount,	// 31 ~ 50위
			baron,		// 51 ~ 100위
		}

		/// <summary>
		/// Arena info carries this SINo while the month's results are being tallied.
		/// </summary>
		public const int SINO_COMPILING = 200;

		public static bool IsArena_Turbo(uint __bSINo)
		{
			return __bSINo == FPDefine.MD_CLIENTTYPE_MONTHLY_TURBO_HO;
		}

		public static bool IsArena_Ante(uint __bSINo)
		{
			return __bSINo == FPDefine.MD_CLIENTTYPE_MONTHLY_ANTE_HO;
		}

		public static bool ISArena_AllInFold(uint __bSINo)
		{
			return __bSINo == FPDefine.MD_CLIENTTYPE_MONTHLY_ALLIN_FOLD_HO;
		}

		public static bool IsArena(uint __bSINo)
		{
			return IsArena_Turbo(__bSINo) || IsArena_Ante(__bSINo) || ISArena_AllInFold(__bSINo);
		}

		public static bool IsCompilingState(uint __bSINo)
		{
			return __bSINo == SINO_COMPILING;
		}

		/// <summary>
		/// The arena now announced by the lobby (its SINo), 0 before any arena info came.
		/// </summary>
		public static byte Get_SelectedArenaType()
		{
			LMSC_MonthlyArenaInfoRes info = DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>().PopPacket_ArenaInfoData();
			return (info == null) ? (byte)0 : info.bSINo;
		}

		public static bool Get_IsActive(uint __bSINo)
		{
			return IsArena(__bSINo);
		}

		/// <summary>
		/// Ante arenas play an ante of ten big blinds: seed, seed x 2, seed x 20 in VMonthlyArenaMain.
		/// </summary>
		public static long Get_AnteByBB(long __lBB)
		{
			return __lBB * 10;
		}

		/// <summary>
		/// Points are shown as the server counts them; the lobby gauge compares the raw value with
		/// the tier labels it shows.
		/// </summary>
		public static long ConvertPoint(long __lPoint)
		{
			return __lPoint;
		}

		public static eGrade Get_GradeByRank(int __iRank)
		{
			if (__iRank <= 0 || __iRank > 100)
				return eGrade.NONE;
			if (__iRank == 1)
				return eGrade.king;
			if (__iRank == 2)
				return eGrade.duke;
			if (__iRank == 3)
				return eGrade.marquis;
			if (__iRank <= 30)
				return eGrade.earl;
			if (__iRank <= 50)
				return eGrade.viscount;
			return eGrade.baron;
		}

		/// <summary>
		/// Every grade has a mark; NONE has none.
		/// </summary>
		public static string Get_SpriteName_Mark(eGrade __eGrade)
		{
			if (eGrade.NONE == __eGrade)
				return "";
			return "arena_mark_" + __eGrade.ToString();
		}

		/// <summary>
		/// Only the grades above baron have a frame; "" keeps the default frame.
		/// </summary>
		public static string Get_SpriteName_UserBox(eGrade __eGrade)
		{
			if (eGrade.NONE == __eGrade || eGrade.baron == __eGrade)
				return "";
			return "arena_frame_" + __eGrade.ToString();
		}
	}
}
