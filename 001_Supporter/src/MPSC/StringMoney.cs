using System;
using System.Globalization;

namespace MPSC
{
	/// <summary>
	/// Money as text. Chips are scaled by FPDefine.MD_MULTIPLY_CHIPS and shortened to T/B/M/K with
	/// one decimal ("$ 2.5B"), or written in full with separators; tournament chips are written
	/// unscaled in full. Gold (a gold room's amounts at its table, or a gold amount) is scaled by
	/// FPDefine.MD_GOLD_CHIPS, its decimals cut to two as the gold text cuts them ("#,##0.##": 4,321
	/// gives "4.32", 1,750,000 gives "1.75K"), and has no "$".
	/// </summary>
	public class StringMoney
	{
		private bool _isGoldRoom = false;

		public void SetIsGoldRoom(bool __isGoldRoom)
		{
			_isGoldRoom = __isGoldRoom;
		}

		/// <summary>
		/// __isRounds rounds the decimal, else cuts it. The text also goes to __label when given.
		/// </summary>
		public string ToStringMoney(UILabel __label, long __lMoney, Define.eMoneyType __eTypeMoney, bool __isDollar, bool __isEngFullExp, bool __isRounds)
		{
			string strMoney;
			if (__eTypeMoney == Define.eMoneyType.MONEY_TOURNA)
			{
				strMoney = __lMoney.ToString("N0", CultureInfo.InvariantCulture);
			}
			else
			{
				bool isGold = (_isGoldRoom && GameManager.Instance.Stage == Define.eStage.STAGE_GAME) || __eTypeMoney == Define.eMoneyType.MONEY_GOLD;
				double dValue = isGold ? (double)(Math.Truncate(__lMoney * (decimal)FPDefine.MD_GOLD_CHIPS * 100) / 100) : (long)(__lMoney * FPDefine.MD_MULTIPLY_CHIPS);
				strMoney = __isEngFullExp ? dValue.ToString("#,##0.##", CultureInfo.InvariantCulture) : Shorten(dValue, isGold ? 2 : 1, __isRounds);
				if (__isDollar && isGold == false)
				{
					strMoney = "$ " + strMoney;
				}
			}

			if (__label != null)
			{
				__label.text = strMoney;
			}
			return strMoney;
		}

		static string Shorten(double __dValue, int __iDecimals, bool __isRounds)
		{
			long[] arrUnit = { 1000000000000L, 1000000000L, 1000000L, 1000L };
			string[] arrMark = { "T", "B", "M", "K" };
			double dAbs = Math.Abs(__dValue);
			double dPow = Math.Pow(10, __iDecimals);
			for (int i = 0; i < arrUnit.Length; i++)
			{
				if (dAbs >= arrUnit[i])
				{
					double dValue = __dValue / arrUnit[i];
					dValue = __isRounds ? Math.Round(dValue, __iDecimals, MidpointRounding.AwayFromZero) : Math.Truncate(dValue * dPow) / dPow;
					return dValue.ToString("0.##", CultureInfo.InvariantCulture) + arrMark[i];
				}
			}
			return __dValue.ToString("0.##", CultureInfo.InvariantCulture);
		}
	}
}
