namespace DefineMC
{
	/// <summary>
	/// Picks the card a mini-game event ticket flies from: a nine among the player's hole cards,
	/// else a nine on the board, else the player's hand.
	/// </summary>
	public static class DiceColletor
	{
		public enum TargetPos
		{
			HAND,
			BOARD,
		}

		public class RET_EventCard
		{
			public TargetPos target = TargetPos.HAND;
			public int index = 0;
		}

		private const int EVENT_CARD_NUMBER = 8;	// CardDefine.CX_CARD_NUMBER: 0 에이스 ~ 12 킹, 8 = 9

		public static RET_EventCard Get_EventCard(TableCardInfo __cardInfo, sbyte __bMySeat, int __iHandCardCount)
		{
			RET_EventCard ret = new RET_EventCard();

			if (__cardInfo == null)
				return ret;

			if (__bMySeat >= 0 && __bMySeat < __cardInfo.bUserCard.GetLength(0))
			{
				for (int i = 0; i < __iHandCardCount && i < __cardInfo.bUserCard.GetLength(1); ++i)
				{
					if (IsEventCard(__cardInfo.bUserCard[__bMySeat, i]))
					{
						ret.target = TargetPos.HAND;
						ret.index = i;
						return ret;
					}
				}
			}

			for (int i = 0; i < __cardInfo.bTableCard.Length; ++i)
			{
				if (IsEventCard(__cardInfo.bTableCard[i]))
				{
					ret.target = TargetPos.BOARD;
					ret.index = i;
					return ret;
				}
			}

			return ret;
		}

		private static bool IsEventCard(byte __bCard)
		{
			// 0 is no card and 128 the back of a card.
			return __bCard != 0 && __bCard != 128 && CardDefine.CX_CARD_NUMBER(__bCard) == EVENT_CARD_NUMBER;
		}
	}
}
