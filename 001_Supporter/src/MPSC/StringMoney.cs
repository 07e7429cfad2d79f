using System;
using System.Globalization;

namespace MPSC
{
	/// <summary>
	/// Money as text. Chips are scaled by FPDefine.MD_MULTIPLY_CHIPS and shortened to T/B/M/K with
	/// one decimal ("$ 2.5B"), or written in full with separators; tournament chips are written
	/// unscaled in full. Gold (a gold room or a gold amount) has no "$".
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
				long lValue = (long)(__lMoney * FPDefine.MD_MULTIPLY_CHIPS);
				strMoney = __isEngFullExp ? lValue.ToString("N0", CultureInfo.InvariantCulture) : Shorten(lValue, __isRounds);
				bool isGold = _isGoldRoom || __eTypeMoney == Define.eMoneyType.MONEY_GOLD;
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

		static string Shorten(long __lValue, bool __isRounds)
		{
			long[] arrUnit = { 1000000000000L, 1000000000L, 1000000L, 1000L };
			string[] arrMark = { "T", "B", "M", "K" };
			long lAbs = Math.Abs(__lValue);
			for (int i = 0; i < arrUnit.Length; i++)
			{
				if (lAbs >= arrUnit[i])
				{
					double dValue = (double)__lValue / arrUnit[i];
					dValue = __isRounds ? Math.Round(dValue, 1, MidpointRounding.AwayFromZero) : Math.Truncate(dValue * 10) / 10;
					return dValue.ToString("0.#", CultureInfo.InvariantCulture) + arrMark[i];
				}
			}
			return __lValue.ToString(CultureInfo.InvariantCulture);
		}
	}
}
