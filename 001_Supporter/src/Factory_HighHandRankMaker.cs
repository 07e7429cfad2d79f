/*
 * Builds two fixed sample HighHandRankTable instances, a default one and a test one, filling each
 * hand-rank slot with card codes from the CARD enum. Both methods create and return a new table on
 * every call, so callers can change the result freely.
 */
using UnityEngine;

public class Factory_HighHandRankMaker
{
	/// <summary>
	/// The card codes run from NONE = 0, then clubs Ace to King = 1 to 13, hearts = 14 to 26,
	/// diamonds = 27 to 39 and spades = 40 to 52. For example, CARD.SK is 52 and CARD.DA is 27.
	/// </summary>
	public enum CARD : byte
	{
		NONE = 0,
		CA, C2, C3, C4, C5, C6, C7, C8, C9, C10, CJ, CQ, CK,
		HA, H2, H3, H4, H5, H6, H7, H8, H9, H10, HJ, HQ, HK,
		DA, D2, D3, D4, D5, D6, D7, D8, D9, D10, DJ, DQ, DK,
		SA, S2, S3, S4, S5, S6, S7, S8, S9, S10, SJ, SQ, SK
	};

	HighHandRankTable table = new HighHandRankTable();

	public HighHandRankTable GetDeafuleInfo()
	{
		// This local table hides the field above; the field is never filled.
		HighHandRankTable table = new HighHandRankTable();

		table.bHighCard = (byte)CARD.SK;

		table.bOnePair[0] = (byte)CARD.SA;
		table.bOnePair[1] = (byte)CARD.DA;

		table.bTwoPair[0] = (byte)CARD.CA;
		table.bTwoPair[1] = (byte)CARD.DA;
		table.bTwoPair[2] = (byte)CARD.CK;
		table.bTwoPair[3] = (byte)CARD.HK;

		table.bThreeOfaKind[0] = (byte)CARD.CK;
		table.bThreeOfaKind[1] = (byte)CARD.DK;
		table.bThreeOfaKind[2] = (byte)CARD.HK;

		// A five-high straight written from highest to lowest, with the Ace last as the low card;
		// the straight flush below uses the same order.
		table.bStraight[0] = (byte)CARD.C5;
		table.bStraight[1] = (byte)CARD.C4;
		table.bStraight[2] = (byte)CARD.S3;
		table.bStraight[3] = (byte)CARD.D2;
		table.bStraight[4] = (byte)CARD.CA;

		table.bFlush[0] = (byte)CARD.SJ;
		table.bFlush[1] = (byte)CARD.S10;
		table.bFlush[2] = (byte)CARD.S9;
		table.bFlush[3] = (byte)CARD.S7;
		table.bFlush[4] = (byte)CARD.S3;

		table.bFullHouse[0] = (byte)CARD.DK;
		table.bFullHouse[1] = (byte)CARD.HK;
		table.bFullHouse[2] = (byte)CARD.CK;
		table.bFullHouse[3] = (byte)CARD.CA;
		table.bFullHouse[4] = (byte)CARD.DA;

		// Only four of the five four-of-a-kind slots are filled, so the fifth stays 0 (NONE). The
		// test table below does the same.
		table.bFourOfaKind[0] = (byte)CARD.CK;
		table.bFourOfaKind[1] = (byte)CARD.DK;
		table.bFourOfaKind[2] = (byte)CARD.HK;
		table.bFourOfaKind[3] = (byte)CARD.SK;

		table.bStraightFlush[0] = (byte)CARD.C5;
		table.bStraightFlush[1] = (byte)CARD.C4;
		table.bStraightFlush[2] = (byte)CARD.C3;
		table.bStraightFlush[3] = (byte)CARD.C2;
		table.bStraightFlush[4] = (byte)CARD.CA;

		table.bRoyalFlush[0] = (byte)CARD.DA;
		table.bRoyalFlush[1] = (byte)CARD.DK;
		table.bRoyalFlush[2] = (byte)CARD.DQ;
		table.bRoyalFlush[3] = (byte)CARD.DJ;
		table.bRoyalFlush[4] = (byte)CARD.D10;

		return table;
	}

	/// <summary>
	/// Same layout as GetDeafuleInfo but with lower sample cards, such as an eight high card and a
	/// club royal flush.
	/// </summary>
	public HighHandRankTable GetTestInfo()
	{
		HighHandRankTable table = new HighHandRankTable();

		table.bHighCard = (byte)CARD.S8;

		table.bOnePair[0] = (byte)CARD.CJ;
		table.bOnePair[1] = (byte)CARD.DJ;

		table.bTwoPair[0] = (byte)CARD.S10;
		table.bTwoPair[1] = (byte)CARD.D10;
		table.bTwoPair[2] = (byte)CARD.S7;
		table.bTwoPair[3] = (byte)CARD.D7;

		table.bThreeOfaKind[0] = (byte)CARD.C5;
		table.bThreeOfaKind[1] = (byte)CARD.D5;
		table.bThreeOfaKind[2] = (byte)CARD.H5;

		table.bStraight[0] = (byte)CARD.C7;
		table.bStraight[1] = (byte)CARD.C6;
		table.bStraight[2] = (byte)CARD.S5;
		table.bStraight[3] = (byte)CARD.D4;
		table.bStraight[4] = (byte)CARD.C3;

		table.bFlush[0] = (byte)CARD.D8;
		table.bFlush[1] = (byte)CARD.D6;
		table.bFlush[2] = (byte)CARD.D5;
		table.bFlush[3] = (byte)CARD.D4;
		table.bFlush[4] = (byte)CARD.D3;

		table.bFullHouse[0] = (byte)CARD.D7;
		table.bFullHouse[1] = (byte)CARD.H7;
		table.bFullHouse[2] = (byte)CARD.C7;
		table.bFullHouse[3] = (byte)CARD.C10;
		table.bFullHouse[4] = (byte)CARD.D10;

		table.bFourOfaKind[0] = (byte)CARD.C5;
		table.bFourOfaKind[1] = (byte)CARD.D5;
		table.bFourOfaKind[2] = (byte)CARD.H5;
		table.bFourOfaKind[3] = (byte)CARD.S5;

		table.bStraightFlush[0] = (byte)CARD.S5;
		table.bStraightFlush[1] = (byte)CARD.S4;
		table.bStraightFlush[2] = (byte)CARD.S3;
		table.bStraightFlush[3] = (byte)CARD.S2;
		table.bStraightFlush[4] = (byte)CARD.SA;

		table.bRoyalFlush[0] = (byte)CARD.CA;
		table.bRoyalFlush[1] = (byte)CARD.CK;
		table.bRoyalFlush[2] = (byte)CARD.CQ;
		table.bRoyalFlush[3] = (byte)CARD.CJ;
		table.bRoyalFlush[4] = (byte)CARD.C10;

		return table;
	}
}
