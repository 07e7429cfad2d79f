using System.Collections.Generic;

namespace MakeRoom
{
	/// <summary>
	/// Stakes of a gold room. A stake is the buy-in of a table option, fifty times its seed
	/// (TableOption's table money for channel options).
	/// </summary>
	public static class Buyin
	{
		/// <summary>
		/// Private rooms are made at this one stake.
		/// </summary>
		public static readonly long Blind_Private = 10000;

		public static long Calc_Buyin(long __lSeedMoney)
		{
			return __lSeedMoney * 50;
		}

		public static string GetStr_Blind(long __lBuyin)
		{
			return GameManager.Instance.GoldToStringMoney(__lBuyin, Define.eMoneyType.MONEY_DEFAULT, false, true);
		}

		public static string GetStr_Blind_Private()
		{
			return GetStr_Blind(Blind_Private);
		}

		/// <summary>
		/// Fills stake -> client type with the gold table options of the tab, the field types
		/// being those MakeRoomPopup.OnClick_OK looks them up by. The first option of a stake wins.
		/// </summary>
		public static void TakeOut_BuyinDict(GameKind.TYPE __type, ref Dictionary<long, byte> __dict)
		{
			byte clientType;
			byte fieldType;
			if (GameKind.TYPE.holdem == __type)
			{
				clientType = (byte)Define.SERVICEGAME.HOLDEM;
				fieldType = (byte)FieldGameRule.ENUM_FIELD_TYPE.FIELD_ELITE;
			}
			else if (GameKind.TYPE.omaha == __type)
			{
				clientType = (byte)Define.SERVICEGAME.OMAHAHILO;
				fieldType = (byte)FieldGameRule.ENUM_FIELD_TYPE.FIELD_OHILO;
			}
			else
			{
				return;
			}

			List<TableOption> list = DataHelper.Instance().FindOrCreateNew<TableOptions>().GetList_GoldGame(fieldType);
			for (int i = 0; i < list.Count; ++i)
			{
				long buyin = Calc_Buyin(list[i].n64SeedMoney);
				if (!__dict.ContainsKey(buyin))
					__dict.Add(buyin, clientType);
			}
		}
	}
}
