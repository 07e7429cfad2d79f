using System.Collections.Generic;

/// <summary>
/// Builds a tournament's prize rows (FPF_PrizeTable) from its pool, at most __iMaxRank of them.
/// Money tables pay a tenth of the field (MakeForMoney) or its top three (MakeForMoney2), each
/// place a share of 1/rank of the weights; ticket tables give one ticket per prize-per-ticket in
/// the pool and the rest in money to the next place.
/// </summary>
public static class TournamentPrizeTable
{
	public static void MakeForMoney(int __iPlayers, long __lTotalPrize, ref List<FPF_PrizeTable> __list, int __iMaxRank)
	{
		MakeMoneyRows(__iPlayers / 10, __lTotalPrize, ref __list, __iMaxRank);
	}

	public static void MakeForMoney2(int __iPlayers, long __lTotalPrize, ref List<FPF_PrizeTable> __list, int __iMaxRank)
	{
		MakeMoneyRows(System.Math.Min(3, __iPlayers), __lTotalPrize, ref __list, __iMaxRank);
	}

	public static void MakeForTicket(uint __dwBuyin, long __lPrizePerTicket, long __lTotalPrize, ref List<FPF_PrizeTable> __list, int __iMaxRank)
	{
		if (__lPrizePerTicket <= 0)
			return;

		long lTickets = System.Math.Min(__lTotalPrize / __lPrizePerTicket, (long)__iMaxRank);
		for (int i = 0; i < lTickets; ++i)
		{
			__list.Add(NewRow(i + 1, FPDefineMC.MD_PT_TICKET, __lPrizePerTicket, __lTotalPrize));
		}

		long lRest = __lTotalPrize - lTickets * __lPrizePerTicket;
		if (lRest > 0 && lTickets < __iMaxRank)
		{
			__list.Add(NewRow((int)lTickets + 1, FPDefineMC.MD_PT_MONEY, lRest, __lTotalPrize));
		}
	}

	private static void MakeMoneyRows(int __iPaid, long __lTotalPrize, ref List<FPF_PrizeTable> __list, int __iMaxRank)
	{
		int iPaid = System.Math.Max(1, System.Math.Min(__iPaid, __iMaxRank));

		double dWeightSum = 0;
		for (int i = 1; i <= iPaid; ++i)
			dWeightSum += 1.0 / i;

		// The rounding rest goes to the winner, so the rows add up to the pool.
		long lPaid = 0;
		for (int i = 1; i <= iPaid; ++i)
		{
			long lPrize = (long)(__lTotalPrize * (1.0 / i) / dWeightSum);
			__list.Add(NewRow(i, FPDefineMC.MD_PT_MONEY, lPrize, __lTotalPrize));
			lPaid += lPrize;
		}
		__list[__list.Count - iPaid].lPrize += __lTotalPrize - lPaid;
	}

	private static FPF_PrizeTable NewRow(int __nRank, int __iPrizeType, long __lPrize, long __lTotalPrize)
	{
		FPF_PrizeTable row = new FPF_PrizeTable();
		row.nRank = __nRank;
		row.bPrizeType = (byte)__iPrizeType;
		row.lPrize = __lPrize;
		row.fRate = (__lTotalPrize > 0) ? (float)(__lPrize * 100.0 / __lTotalPrize) : 0f;
		return row;
	}
}
