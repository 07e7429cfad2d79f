/*
 * Ranks a poker hand of up to ten cards. GetValue splits each card into a number (N) and a shape
 * (P), counts shapes to find a suit held five times, and sorts. It then tests from the strongest
 * rank down: straight and straight flush through IsStraight and IsStraightFlush, quads and full
 * house through IsPair, flush, and finally triple, two pair, one pair and high card. It returns a
 * HAND_RANK ordinal and writes a tiebreak value to pVal. N, P, m_TotalCard and m_iGameKind are
 * shared state: init or ReSet must run first so unused slots hold zero, and m_iGameKind decides
 * how IsStraight scores the 2-3-4-5-14 straight.
 */
using UnityEngine;

public class HandCardRank: UnityEngine.MonoBehaviour
{
	/// <summary>
	/// GetValue returns these ordinals as plain ints, from 1 (POKER_NOPAIR) up to 16
	/// (POKER_SROYAL). POKER_DUMMY (0) comes back only when pCard is null or nNum is not positive.
	/// </summary>
	private enum HAND_RANK
	{
		POKER_DUMMY,
		POKER_NOPAIR,
		POKER_ONEPAIR,
		POKER_TWOPAIR,
		POKER_TRIPLE,
		POKER_STRAIGHT,
		POKER_BACKS,
		POKER_MOUNT,
		POKER_FLUSH,
		POKER_TITLE,
		POKER_QUADS,
		POKER_SFULSH,
		POKER_BSFLUSH,
		POKER_CROYAL,
		POKER_DROYAL,
		POKER_HROYAL,
		POKER_SROYAL,
	}
	private enum LOW_BADUKI
	{
		BADUKI_GOLF = 100000000,
		BADUKI_SECOND = 200000000,
		BADUKI_THIRD = 300000000,
		BADUKI_MADE = 400000000,
		BADUKI_BASE = 500000000,
		BADUKI_TWOBASE = 600000000,
		BADUKI_NONE = 700000000,
	}

	/// <summary>
	/// Matches the ten slots of N and P.
	/// </summary>
	public const int TOTAL_CARD = 10;

	/// <summary>
	/// Card numbers of the hand being ranked, filled by GetValue and sorted in place. IsStraight
	/// treats 14 as the card above 13 and 2 as the lowest, and IsPair and SameNum never count a 0
	/// slot as a match.
	/// </summary>
	private int[] N = new int[0xA];

	/// <summary>
	/// Shapes 0 to 3, paired index by index with N. GetValue counts them to find a shape held five
	/// or more times.
	/// </summary>
	private int[] P = new int[0xA];

	private int[] m_iCardHigh = new int[5];

	private int[] m_iCardHigh2 = new int[5];

	private int[] m_iCardLow = new int[5];

	/// <summary>
	/// Number of N slots that IsPair scans. It is set apart from the nNum passed to GetValue, so
	/// slots past nNum are read as well and must hold zero.
	/// </summary>
	private int m_TotalCard;

	/// <summary>
	/// Game variant code. When it is 4 or 6, IsStraight scores the 2-3-4-5-14 straight as 5; for
	/// other values it scores it as 15, and GetValue turns those two values into different ranks.
	/// </summary>
	private int m_iGameKind;

	/// <summary>
	/// Zeroes all ten N and P slots, sets IsPair to scan eight slots, and selects game kind 4. Run
	/// it before GetValue so leftover numbers from an earlier hand cannot form pairs.
	/// </summary>
	public void init()
	{
		for (int i = 0; i < 10; i++)
		{
			this.N[i] = 0;
			this.P[i] = 0;
		}
		this.m_TotalCard = 8;
		this.m_iGameKind = 4;
	}

	/// <summary>
	/// Switches the game kind and scan length, then zeroes only the first m_TotalCard slots of N
	/// and P; slots beyond that keep what they held.
	/// </summary>
	private void ReSet(int iGameKind)
	{
		this.m_iGameKind = iGameKind;
		this.m_TotalCard = this.GetTotalCardNum();
		for (int i = 0; i < this.m_TotalCard; i++)
		{
			this.N[i] = 0;
			this.P[i] = 0;
		}
	}

	/// <summary>
	/// Changes only the IsPair scan length; N and P are not cleared.
	/// </summary>
	private void InitCardNum(int iNum)
	{
		this.m_TotalCard = iNum;
	}

	/// <summary>
	/// Ranks nNum cards from pCard and returns a HAND_RANK ordinal, with the tiebreak in pVal. pVal
	/// holds the group number for quads, triple or one pair, high*100+low for a full house or two
	/// pair, and the top card for a plain straight or high card. Tests run in a fixed order and the
	/// first match returns, so reordering them changes the rank a hand gets. nNum must not exceed
	/// ten, the size of N and P.
	/// </summary>
	private int GetValue(int[] pCard, int nNum, out int pVal, bool __is6plus = false)
	{
		int i;
		int l;
		bool postFlush;
		int pFlush;
		int pStrCount;
		int pOnlyStrCount;
		pVal = 0;
		if (pCard == null)
		{
			return 0;
		}
		if (nNum <= 0)
		{
			return 0;
		}
		// Result rank; stays 0 until a test assigns it.
		int num2 = 0;
		// Flush shape, or -1 while no shape has reached five cards.
		int num3 = -1;
		// Per-shape counts for shapes 3, 2, 1 and 0, in that order.
		int num4 = 0;
		int num5 = 0;
		int num6 = 0;
		int num7 = 0;
		// All four shape checks run for every card, so when two shapes both reach five (possible
		// with ten cards), the lower-numbered shape wins. Five of shape 3 and five of shape 1
		// leave num3 = 1.
		for (i = 0; i < nNum; i++)
		{
			int iCardN = pCard[i];
			this.N[i] = this.GetCardNumber(iCardN);
			this.P[i] = this.GetCardShape(iCardN);
			if (this.P[i] == 3)
			{
				num4++;
			}
			else if (this.P[i] == 2)
			{
				num5++;
			}
			else if (this.P[i] == 1)
			{
				num6++;
			}
			else if (this.P[i] == 0)
			{
				num7++;
			}
			if (num4 >= 5)
			{
				num3 = 3;
			}
			if (num5 >= 5)
			{
				num3 = 2;
			}
			if (num6 >= 5)
			{
				num3 = 1;
			}
			if (num7 >= 5)
			{
				num3 = 0;
			}
		}
		// IsPair and IsStraight read N as ascending, with equal numbers adjacent. P has to move
		// with N, because the flush helpers read both arrays together.
		this.BubbleSort(this.N, this.P, nNum);
		int pVal2 = 0;
		// Straights are tested first so straight flushes and royals can return at once. Quads and
		// full houses found inside this branch still replace a plain straight.
		if (this.IsStraight(this.N, nNum, out pVal2, __is6plus))
		{
			// A top value of 14 becomes POKER_MOUNT (7) and 15 becomes POKER_BACKS (6); both leave
			// pVal at 0. Any other top value is POKER_STRAIGHT (5) with pVal holding it, for
			// example 5 for the 2-3-4-5-14 straight in game kinds 4 and 6.
			if (pVal2 == 14)
			{
				num2 = 7;
			}
			else if (pVal2 == 15)
			{
				num2 = 6;
			}
			else
			{
				pVal = pVal2;
				num2 = 5;
			}
			// A flush shape is also present, so a straight flush is checked before any grouping.
			if (num3 >= 0)
			{
				pFlush = 0;
				postFlush = false;
				if (this.IsStraightFlush(this.N, this.P, nNum, num3, out pFlush, out postFlush, __is6plus))
				{
					// When IsStraightFlush sets postFlush, the shape picks a royal rank: shape 3
					// gives 16, 2 gives 14, 1 gives 15 and 0 gives 13.
					if (postFlush)
					{
						if (num3 == 3)
						{
							num2 = 16;
							return num2;
						}
						if (num3 == 2)
						{
							num2 = 14;
							return num2;
						}
						if (num3 == 1)
						{
							num2 = 15;
							return num2;
						}
						if (num3 == 0)
						{
							num2 = 13;
							return num2;
						}
					}
					else
					{
						// Otherwise a value of 15 from IsStraightFlush is POKER_BSFLUSH (12), and
						// any other value is POKER_SFULSH (11) with pVal set to that value.
						if (pFlush == 15)
						{
							num2 = 12;
							return num2;
						}
						pVal = pFlush;
						num2 = 11;
						return num2;
					}
				}
				else
				{
					// Straight plus flush shape without a straight flush. Quads and full houses
					// still outrank the flush, so the IsPair groups are checked before falling
					// back to POKER_FLUSH.
					int[] array;
					int[] array2;
					pStrCount = 0;
					pOnlyStrCount = 0;
					array=new int[5];
					array2=new int[5];
					for (l = 0; l < 5; l++)
					{
						array[l] = 0;
						array2[l] = 0;
					}
					if (this.IsPair(this.N, array, array2, out pStrCount))
					{
						// One group: only four of a kind counts here, since a lone triple or pair
						// does not beat the flush.
						if (pStrCount == 1)
						{
							int num8 = array[0];
							int num9 = array2[0];
							if (num9 == 4)
							{
								pVal = num8;
								num2 = 10;
								return num2;
							}
						}
						else if (pStrCount == 2)
						{
							// Two groups in ascending order. A four-count group gives POKER_QUADS
							// with its number, taking the higher group when both are quads.
							// Otherwise a three-count group makes a full house coded triple*100 +
							// pair: a pair of 4 with a triple of 9 gives 904, and a triple of 4
							// with a pair of 9 gives 409.
							int num10 = array[0];
							int num11 = array[1];
							int num12 = array2[0];
							int num13 = array2[1];
							if (num12 == 4 && num13 == 4)
							{
								pVal = num11;
								num2 = 10;
								return num2;
							}
							if (num12 == 4)
							{
								pVal = num10;
								num2 = 10;
								return num2;
							}
							if (num13 == 4)
							{
								pVal = num11;
								num2 = 10;
								return num2;
							}
							if (num13 == 3)
							{
								pVal = num11 * 100 + num10;
								num2 = 9;
								return num2;
							}
							if (num12 == 3)
							{
								pVal = num10 * 100 + num11;
								num2 = 9;
								return num2;
							}
						}
						else if (pStrCount == 3)
						{
							// Three groups. The quads checks run in a fixed order and the first
							// match sets pVal. For a full house the triple is joined with the
							// highest other group: pairs of 3 and 8 with a triple of 12 give 1208,
							// and a triple of 3 with pairs of 8 and 12 give 312.
							int num14 = array[0];
							int num15 = array[1];
							int num16 = array[2];
							int num17 = array2[0];
							int num18 = array2[1];
							int num19 = array2[2];
							if (num17 == 4 && num18 == 4)
							{
								pVal = num15;
								num2 = 10;
								return num2;
							}
							if (num17 == 4)
							{
								pVal = num14;
								num2 = 10;
								return num2;
							}
							if (num18 == 4)
							{
								pVal = num15;
								num2 = 10;
								return num2;
							}
							if (num19 == 4)
							{
								pVal = num16;
								num2 = 10;
								return num2;
							}
							if (num19 == 3)
							{
								pVal = num16 * 100 + num15;
								num2 = 9;
								return num2;
							}
							if (num18 == 3)
							{
								pVal = num15 * 100 + num16;
								num2 = 9;
								return num2;
							}
							if (num17 == 3)
							{
								pVal = num14 * 100 + num16;
								num2 = 9;
								return num2;
							}
						}
					}
					// No quads or full house, so the hand is a flush, scored by GetFlushVal for
					// shape num3.
					pVal = this.GetFlushVal(this.N, this.P, nNum, num3);
					num2 = 8;
					return num2;
				}
			}
			else
			{
				// Straight with no flush shape. Quads or a full house found here replace the
				// straight; any other grouping returns the straight rank already held in num2.
				int[] array2;
				int[] array3;
				pStrCount = 0;
				pOnlyStrCount = 0;
				array2= new int[5];
				array3= new int[5];
				for (l = 0; l < 5; l++)
				{
					array2[l] = 0;
					array3[l] = 0;
				}
				// Same group rules and pVal codes as the flush branch above.
				if (this.IsPair(this.N, array2, array3, out pOnlyStrCount))
				{
					if (pOnlyStrCount == 1)
					{
						int num8 = array2[0];
						int num9 = array3[0];
						if (num9 == 4)
						{
							pVal = num8;
							num2 = 10;
							return num2;
						}
					}
					else if (pOnlyStrCount == 2)
					{
						int num12 = array2[0];
						int num13 = array2[1];
						int num20 = array3[0];
						int num21 = array3[1];
						if (num20 == 4 && num21 == 4)
						{
							pVal = num13;
							num2 = 10;
							return num2;
						}
						if (num20 == 4)
						{
							pVal = num12;
							num2 = 10;
							return num2;
						}
						if (num21 == 4)
						{
							pVal = num13;
							num2 = 10;
							return num2;
						}
						if (num21 == 3)
						{
							pVal = num13 * 100 + num12;
							num2 = 9;
							return num2;
						}
						if (num20 == 3)
						{
							pVal = num12 * 100 + num13;
							num2 = 9;
							return num2;
						}
					}
					else if (pOnlyStrCount == 3)
					{
						int num14 = array2[0];
						int num15 = array2[1];
						int num16 = array2[2];
						int num22 = array3[0];
						int num23 = array3[1];
						int num24 = array3[2];
						if (num22 == 4 && num23 == 4)
						{
							pVal = num15;
							num2 = 10;
							return num2;
						}
						if (num22 == 4)
						{
							pVal = num14;
							num2 = 10;
							return num2;
						}
						if (num23 == 4)
						{
							pVal = num15;
							num2 = 10;
							return num2;
						}
						if (num24 == 4)
						{
							pVal = num16;
							num2 = 10;
							return num2;
						}
						if (num24 == 3)
						{
							pVal = num16 * 100 + num15;
							num2 = 9;
							return num2;
						}
						if (num23 == 3)
						{
							pVal = num15 * 100 + num16;
							num2 = 9;
							return num2;
						}
						if (num22 == 3)
						{
							pVal = num14 * 100 + num16;
							num2 = 9;
							return num2;
						}
					}
				}
				return num2;
			}
		}
		// No straight: the remaining ranks are tested from quads downward.
		int[] array4;
		int[] array5;
		pStrCount = 0;
		pOnlyStrCount = 0;
		array4= new int[5];
		array5= new int[5];
		for (l = 0; l < 5; l++)
		{
			array4[l] = 0;
			array5[l] = 0;
		}
		// flag2 is set to true on the next line on every path, so the full-house checks below run
		// whether or not __is6plus is set.
		bool flag = num3 >= 0;
		bool flag2 = !__is6plus || (__is6plus && !flag);
		flag2 = true;
		// Quads and full house use the same group rules and pVal codes as the straight branches.
		if (this.IsPair(this.N, array4, array5, out pStrCount))
		{
			if (pStrCount == 1)
			{
				int num8 = array4[0];
				int num25 = array5[0];
				if (num25 == 4)
				{
					pVal = num8;
					num2 = 10;
					return num2;
				}
			}
			else if (pStrCount == 2)
			{
				int num12 = array4[0];
				int num13 = array4[1];
				int num26 = array5[0];
				int num27 = array5[1];
				if (num26 == 4 && num27 == 4)
				{
					pVal = num13;
					num2 = 10;
					return num2;
				}
				if (num26 == 4)
				{
					pVal = num12;
					num2 = 10;
					return num2;
				}
				if (num27 == 4)
				{
					pVal = num13;
					num2 = 10;
					return num2;
				}
				if (flag2)
				{
					if (num27 == 3)
					{
						pVal = num13 * 100 + num12;
						num2 = 9;
						return num2;
					}
					if (num26 == 3)
					{
						pVal = num12 * 100 + num13;
						num2 = 9;
						return num2;
					}
				}
			}
			else if (pStrCount == 3)
			{
				int num14 = array4[0];
				int num15 = array4[1];
				int num16 = array4[2];
				int num29 = array5[0];
				int num30 = array5[1];
				int num31 = array5[2];
				if (num29 == 4 && num30 == 4)
				{
					pVal = num15;
					num2 = 10;
					return num2;
				}
				if (num29 == 4)
				{
					pVal = num14;
					num2 = 10;
					return num2;
				}
				if (num30 == 4)
				{
					pVal = num15;
					num2 = 10;
					return num2;
				}
				if (num31 == 4)
				{
					pVal = num16;
					num2 = 10;
					return num2;
				}
				if (flag2)
				{
					if (num31 == 3)
					{
						pVal = num16 * 100 + num15;
						num2 = 9;
						return num2;
					}
					if (num30 == 3)
					{
						pVal = num15 * 100 + num16;
						num2 = 9;
						return num2;
					}
					if (num29 == 3)
					{
						pVal = num14 * 100 + num16;
						num2 = 9;
						return num2;
					}
				}
			}
		}
		// With no quads or full house, a shape held five times makes POKER_FLUSH, which ranks
		// ahead of triples and pairs.
		if (num3 >= 0 && flag)
		{
			pVal = this.GetFlushVal(this.N, this.P, nNum, num3);
			num2 = 8;
			return num2;
		}
		int[] array6 = new int[5];
		int[] array7 = new int[5];
		int pStrCount2 = 0;
		for (i = 0; i < 5; i++)
		{
			array6[i] = 0;
			array7[i] = 0;
		}
		// A fresh IsPair pass for the weaker groupings. Quads and full houses have already
		// returned, so any three-count group reaching this point stands alone.
		if (this.IsPair(this.N, array6, array7, out pStrCount2))
		{
			// One group: a count of 3 is POKER_TRIPLE and a count of 2 is POKER_ONEPAIR, with pVal
			// holding the number.
			if (pStrCount2 == 1)
			{
				int num8 = array6[0];
				int num32 = array7[0];
				if (num32 == 3)
				{
					pVal = num8;
					num2 = 4;
					return num2;
				}
				if (num32 == 2)
				{
					pVal = num8;
					num2 = 2;
					return num2;
				}
			}
			else if (pStrCount2 == 2)
			{
				// Two pairs: pVal is high*100 + low, so pairs of 5 and 11 give 1105.
				int num12 = array6[0];
				int num14 = array6[1];
				int num33 = array7[0];
				int num34 = array7[1];
				if (num34 == 2)
				{
					pVal = num14 * 100 + num12;
					num2 = 3;
					return num2;
				}
			}
			else if (pStrCount2 == 3)
			{
				// With three or four pairs only the two highest are kept, so pairs of 3, 7 and 12
				// give 1207.
				int num15 = array6[0];
				int num16 = array6[1];
				int num17 = array6[2];
				int num35 = array7[0];
				int num36 = array7[1];
				int num37 = array7[2];
				if (num37 == 2)
				{
					pVal = num17 * 100 + num16;
					num2 = 3;
					return num2;
				}
			}
			else if (pStrCount2 == 4)
			{
				int num15 = array6[0];
				int num16 = array6[1];
				int num17 = array6[2];
				int num20 = array6[3];
				int num35 = array7[0];
				int num36 = array7[1];
				int num37 = array7[2];
				int num38 = array7[3];
				if (num38 == 2)
				{
					pVal = num20 * 100 + num17;
					num2 = 3;
					return num2;
				}
			}
		}
		// No group: POKER_NOPAIR, with pVal set to the last sorted number, which is the highest
		// card.
		pVal = this.N[nNum - 1];
		num2 = 1;
		return num2;
	}

	private bool IsSpecial(HandCardRank.HAND_RANK eName, int ampersand_nVal)
	{
		return false;
	}

	private long GetSecondVal(int[] pCard, int n, HandCardRank.HAND_RANK eCard, int nVal)
	{
		return 0;
	}

	private string GetName(HandCardRank.HAND_RANK eName, int nVal, int pointer_nResult, bool b_Eng = false)
	{
		return "";
	}

	private int GetWinner(int[] pCardVal, long[] pSecVal, int[] pUser, int n)
	{
		return 0;
	}

	private long GetPairNum(int[] pCard, int n)
	{
		return 0;
	}

	private int GetFlushPic(int[] pic)
	{
		return 0;
	}

	private long GetStraightNum(int[] pCard, int nVal)
	{
		return 0;
	}

	private long GetFlushNum(int[] pCard, int n)
	{
		return 0;
	}

	private int GetFlushVal(int[] a, int[] b, int n, int nPic)
	{
		return 0;
	}

	private bool IsStraightFlush(int[] a, int[] b, int n, int nPic, out int pointer_pRes, out bool point_pRoyal, bool __is6plus = false)
	{
		pointer_pRes = 0;
		point_pRoyal = false;
		return false;
	}

	/// <summary>
	/// Returns the size of the largest group of equal nonzero values in the first n entries and
	/// writes to pointer_pStart the index the group is counted from. Each index counts matches only
	/// forward, so on sorted input the full count lands on a group's first slot, and the &lt;= test
	/// sends ties to the later group. For example, 4,4,8,8 gives 2 with start 2, all-distinct input
	/// gives 1 with start n-1, and null gives 0.
	/// </summary>
	private int SameNum(int[] a, out int pointer_pStart, int n = 7)
	{
		int num2 = 0;
		int num3 = 1;
		if (a == null)
		{
			pointer_pStart = num2;
			return 0;
		}
		for (int i = 0; i < n; i++)
		{
			int num4 = 1;
			int num5 = a[i];
			for (int j = i + 1; j < n; j++)
			{
				if (a[j] == num5 && a[j] != 0)
				{
					num4++;
				}
			}
			if (num3 <= num4)
			{
				num2 = i;
				num3 = num4;
			}
		}
		pointer_pStart = num2;
		return num3;
	}

	/// <summary>
	/// Collects each run of equal numbers among the first m_TotalCard entries of a: the number goes
	/// into resV and its count into resN, in scan order, and the run count goes out through
	/// pointer_pNum. With m_TotalCard 6, the input 3,3,7,7,7,9 gives resV 3,7, resN 2,3 and a count
	/// of 2. resV and resN hold five entries, so at most five groups fit.
	/// </summary>
	private bool IsPair(int[] a, int[] resV, int[] resN, out int pointer_pNum)
	{
		bool result=false;
		int num=0;
		if (a == null || resV == null || resN == null)
		{
			pointer_pNum = num;
			return result;
		}
		bool flag = false;
		int num2 = 0;
		for (int i = 0; i < this.m_TotalCard; i++)
		{
			int num3 = 1;
			int num4 = a[i];
			for (int j = i + 1; j < this.m_TotalCard; j++)
			{
				// The a[j] != 0 test keeps zeroed unused slots from grouping with each other.
				if (a[j] == num4 && a[j] != 0)
				{
					num3++;
				}
			}
			if (num3 > 1)
			{
				resV[num2] = num4;
				resN[num2] = num3;
				num2++;
				// Jumps to the run's last slot, and the loop's i++ moves on to the next run. This
				// works only when equal values sit next to each other, as they do after sorting.
				i += num3 - 1;
				num = num2;
				flag = true;
			}
		}
		pointer_pNum = num;
		result = flag;
		return result;
	}

	/// <summary>
	/// Looks for five consecutive values among the sorted first n entries of a, with n from 5 to 8,
	/// first removing duplicate numbers, and returns the straight's top value in pointer_pVal. Most
	/// branches try the highest window first. Outside game kinds 4 and 6, the 2-3-4-5-14 test can
	/// run first instead: with 2,3,4,5,6,14 in six cards, kinds 4 and 6 return 6 and other kinds
	/// return 15.
	/// </summary>
	private bool IsStraight(int[] a, int n, out int pointer_pVal, bool __is6plus = false)
	{
		pointer_pVal = 0;
		if (n < 5)
		{
			return false;
		}
		// num (2) and num2 (5) bound the 2-3-4-5-14 straight; num2 is its top value in game kinds
		// 4 and 6.
		int num = 2;
		int num2 = num + 3;
		if (n == 5)
		{
			if (a[0] + 1 == a[1] && a[1] + 1 == a[2] && a[2] + 1 == a[3] && a[3] + 1 == a[4])
			{
				pointer_pVal = a[4];
				return true;
			}
			if (a[0] == num && a[1] == num + 1 && a[2] == num + 2 && a[3] == num + 3 && a[4] == 14)
			{
				if (this.m_iGameKind == 4 || this.m_iGameKind == 6)
				{
					pointer_pVal = num2;
				}
				else
				{
					pointer_pVal = 15;
				}
				return true;
			}
			return false;
		}
		else if (n == 6)
		{
			// A group of three or more in six cards leaves at most four distinct numbers, which is
			// too few for a straight.
			int pointer_pStart = 0;
			int num3 = this.SameNum(a, out pointer_pStart, n);
			if (num3 > 2)
			{
				return false;
			}
			// Copies a while skipping one copy of the paired number, so the distinct values end up
			// in array[0..4]. For example, 3,4,5,5,6,7 has its pair at index 2, copies as
			// 3,4,5,6,7 and returns 7.
			if (num3 == 2)
			{
				int[] array;
				int num5;
				array= new int[6];
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = 0;
				}
				num5 = 0;
				for (int i=0;i<n;i++)
				{
					if (num5 >= 7)
					{
						break;
					}
					array[i] = a[num5];
					num5++;
					if (pointer_pStart == i)
					{
						num5++;
					}
				}
				if (this.m_iGameKind == 4 || this.m_iGameKind == 6)
				{
					if (array[0] + 1 == array[1] && array[1] + 1 == array[2] && array[2] + 1 == array[3] && array[3] + 1 == array[4])
					{
						pointer_pVal = array[4];
						return true;
					}
					if (array[0] == num && array[1] == num + 1 && array[2] == num + 2 && array[3] == num + 3 && array[4] == 14)
					{
						pointer_pVal = num2;
						return true;
					}
					return false;
				}
				else
				{
					if (array[0] == 2 && array[1] == 3 && array[2] == 4 && array[3] == 5 && array[4] == 14)
					{
						pointer_pVal = 15;
						return true;
					}
					if (array[0] + 1 == array[1] && array[1] + 1 == array[2] && array[2] + 1 == array[3] && array[3] + 1 == array[4])
					{
						pointer_pVal = array[4];
						return true;
					}
					return false;
				}
			}
			else if (this.m_iGameKind == 4 || this.m_iGameKind == 6)
			{
				if (a[1] + 1 == a[2] && a[2] + 1 == a[3] && a[3] + 1 == a[4] && a[4] + 1 == a[5])
				{
					pointer_pVal = a[5];
					return true;
				}
				if (a[0] + 1 == a[1] && a[1] + 1 == a[2] && a[2] + 1 == a[3] && a[3] + 1 == a[4])
				{
					pointer_pVal = a[4];
					return true;
				}
				if (a[0] == num && a[1] == num + 1 && a[2] == num + 2 && a[3] == num + 3 && a[5] == 14)
				{
					pointer_pVal = num2;
					return true;
				}
				return false;
			}
			else
			{
				if (a[0] == 2 && a[1] == 3 && a[2] == 4 && a[3] == 5 && a[5] == 14)
				{
					pointer_pVal = 15;
					return true;
				}
				if (a[1] + 1 == a[2] && a[2] + 1 == a[3] && a[3] + 1 == a[4] && a[4] + 1 == a[5])
				{
					pointer_pVal = a[5];
					return true;
				}
				if (a[0] + 1 == a[1] && a[1] + 1 == a[2] && a[2] + 1 == a[3] && a[3] + 1 == a[4])
				{
					pointer_pVal = a[4];
					return true;
				}
				return false;
			}
		}
		else if (n == 7)
		{
			// A group of four in seven cards leaves at most four distinct numbers.
			int pointer_pStart2 = 0;
			int num6 = this.SameNum(a, out pointer_pStart2, n);
			if (num6 > 3)
			{
				return false;
			}
			// Skips the two extra copies of the triple, so 4,5,6,6,6,7,8 copies as 4,5,6,7,8 and
			// returns 8.
			if (num6 == 3)
			{
				int[]array= new int[7];
				int num7 = 0;
				for (int i = 0; i < n; i++)
				{
					if (num7 >= 7)
					{
						break;
					}
					array[i] = a[num7];
					num7++;
					if (pointer_pStart2 == i)
					{
						num7 += 2;
					}
				}
				if (this.m_iGameKind == 4 || this.m_iGameKind == 6)
				{
					if (array[0] + 1 == array[1] && array[1] + 1 == array[2] && array[2] + 1 == array[3] && array[3] + 1 == array[4])
					{
						pointer_pVal = array[4];
						return true;
					}
					if (array[0] == num && array[1] == num + 1 && array[2] == num + 2 && array[3] == num + 3 && array[4] == 14)
					{
						pointer_pVal = num2;
						return true;
					}
					return false;
				}
				else
				{
					if (array[0] == 2 && array[1] == 3 && array[2] == 4 && array[3] == 5 && array[4] == 14)
					{
						pointer_pVal = 15;
						return true;
					}
					if (array[0] + 1 == array[1] && array[1] + 1 == array[2] && array[2] + 1 == array[3] && array[3] + 1 == array[4])
					{
						pointer_pVal = array[4];
						return true;
					}
					return false;
				}
			}
			else
			{
				// No pair at all: the windows ending at a[6], a[5] and a[4] are tested, along with
				// the 2-3-4-5-14 case, which comes first outside kinds 4 and 6.
				if (num6 != 2)
				{
					if (this.m_iGameKind == 4 || this.m_iGameKind == 6)
					{
						if (a[2] + 1 == a[3] && a[3] + 1 == a[4] && a[4] + 1 == a[5] && a[5] + 1 == a[6])
						{
							pointer_pVal = a[6];
							return true;
						}
						if (a[1] + 1 == a[2] && a[2] + 1 == a[3] && a[3] + 1 == a[4] && a[4] + 1 == a[5])
						{
							pointer_pVal = a[5];
							return true;
						}
						if (a[0] + 1 == a[1] && a[1] + 1 == a[2] && a[2] + 1 == a[3] && a[3] + 1 == a[4])
						{
							pointer_pVal = a[4];
							return true;
						}
						if (a[0] == num && a[1] == num + 1 && a[2] == num + 2 && a[3] == num + 3 && a[6] == 14)
						{
							pointer_pVal = num2;
							return true;
						}
						return false;
					}
					else
					{
						if (a[0] == 2 && a[1] == 3 && a[2] == 4 && a[3] == 5 && a[6] == 14)
						{
							pointer_pVal = 15;
							return true;
						}
						if (a[2] + 1 == a[3] && a[3] + 1 == a[4] && a[4] + 1 == a[5] && a[5] + 1 == a[6])
						{
							pointer_pVal = a[6];
							return true;
						}
						if (a[1] + 1 == a[2] && a[2] + 1 == a[3] && a[3] + 1 == a[4] && a[4] + 1 == a[5])
						{
							pointer_pVal = a[5];
							return true;
						}
						if (a[0] + 1 == a[1] && a[1] + 1 == a[2] && a[2] + 1 == a[3] && a[3] + 1 == a[4])
						{
							pointer_pVal = a[4];
							return true;
						}
						return false;
					}
				}
				// One or more pairs: IsPair, scanning m_TotalCard slots, gives how many. Three
				// pairs in seven cards leave only four distinct numbers.
				int[] array2;
				int[] array3;
				int pNum;
				int num8;
				array2=new int[5];
				array3=new int[5];
				pNum=0;
				this.IsPair(a, array2, array3, out pNum);
				if (pNum == 3)
				{
					return false;
				}
				// Two pairs: each time a copied value equals either pair, one source slot is
				// skipped. For example, 3,3,4,5,5,6,7 copies as 3,4,5,6,7 and returns 7.
				if (pNum == 2)
				{
					int[] array4 = new int[10];
					int num7 = 0;
					for (int i = 0; i < n; i++)
					{
						if (num7 >= 7)
						{
							break;
						}
						array4[i] = a[num7];
						num7++;
						if (array2[0] == array4[i] || array2[1] == array4[i])
						{
							num7++;
						}
					}
					if (this.m_iGameKind == 4 || this.m_iGameKind == 6)
					{
						if (array4[0] + 1 == array4[1] && array4[1] + 1 == array4[2] && array4[2] + 1 == array4[3] && array4[3] + 1 == array4[4])
						{
							pointer_pVal = array4[4];
							return true;
						}
						if (array4[0] == num && array4[1] == num + 1 && array4[2] == num + 2 && array4[3] == num + 3 && array4[4] == 14)
						{
							pointer_pVal = num2;
							return true;
						}
						return false;
					}
					else
					{
						if (array4[0] == 2 && array4[1] == 3 && array4[2] == 4 && array4[3] == 5 && array4[4] == 14)
						{
							pointer_pVal = 15;
							return true;
						}
						if (array4[0] + 1 == array4[1] && array4[1] + 1 == array4[2] && array4[2] + 1 == array4[3] && array4[3] + 1 == array4[4])
						{
							pointer_pVal = array4[4];
							return true;
						}
						return false;
					}
				}
				else if (pNum == 1)
				{
					int[] array5 = new int[10];
					int num7 = 0;
					for (int i = 0; i < n; i++)
					{
						if (num7 >= 7)
						{
							break;
						}
						array5[i] = a[num7];
						num7++;
						if (array2[0] == array5[i])
						{
							num7++;
						}
					}
					num8 = 0;
					if (this.SameNum(array5, out num8, 6) == 2)
					{
						int[] array6 = new int[10];
						num7 = 0;
						for (int i = 0; i < n; i++)
						{
							if (num7 >= 7)
							{
								break;
							}
							array6[i] = array5[num7];
							num7++;
							if (num8 == i)
							{
								num7++;
							}
						}
						if (this.m_iGameKind == 4 || this.m_iGameKind == 6)
						{
							if (array6[0] + 1 == array6[1] && array6[1] + 1 == array6[2] && array6[2] + 1 == array6[3] && array6[3] + 1 == array6[4])
							{
								pointer_pVal = array6[4];
								return true;
							}
							if (array6[0] == num && array6[1] == num + 1 && array6[2] == num + 2 && array6[3] == num + 3 && array6[4] == 14)
							{
								pointer_pVal = num2;
								return true;
							}
							return false;
						}
						else
						{
							if (array6[0] == 2 && array6[1] == 3 && array6[2] == 4 && array6[3] == 5 && array6[4] == 14)
							{
								pointer_pVal = 15;
								return true;
							}
							if (array6[0] + 1 == array6[1] && array6[1] + 1 == array6[2] && array6[2] + 1 == array6[3] && array6[3] + 1 == array6[4])
							{
								pointer_pVal = array6[4];
								return true;
							}
							return false;
						}
					}
					else
					{
						if (this.m_iGameKind == 4 || this.m_iGameKind == 6)
						{
							if (array5[1] + 1 == array5[2] && array5[2] + 1 == array5[3] && array5[3] + 1 == array5[4] && array5[4] + 1 == array5[5])
							{
								pointer_pVal = array5[5];
								return true;
							}
							if (array5[0] + 1 == array5[1] && array5[1] + 1 == array5[2] && array5[2] + 1 == array5[3] && array5[3] + 1 == array5[4])
							{
								pointer_pVal = array5[4];
								return true;
							}
							if (array5[0] == num && array5[1] == num + 1 && array5[2] == num + 2 && array5[3] == num + 3 && array5[5] == 14)
							{
								pointer_pVal = num2;
								return true;
							}
							return false;
						}
						else
						{
							if (array5[0] == 2 && array5[1] == 3 && array5[2] == 4 && array5[3] == 5 && array5[5] == 14)
							{
								pointer_pVal = 15;
								return true;
							}
							if (array5[1] + 1 == array5[2] && array5[2] + 1 == array5[3] && array5[3] + 1 == array5[4] && array5[4] + 1 == array5[5])
							{
								pointer_pVal = array5[5];
								return true;
							}
							if (array5[0] + 1 == array5[1] && array5[1] + 1 == array5[2] && array5[2] + 1 == array5[3] && array5[3] + 1 == array5[4])
							{
								pointer_pVal = array5[4];
								return true;
							}
							return false;
						}
					}
				}
			}
		}
		else if (n == 8)
		{
			// Eight cards: the number of IsPair groups decides the path, and four pairs leave too
			// few distinct numbers.
			int pNum2;
			int[] array9=new int[5];
			int[] array10=new int[5];
			pNum2=0;
			this.IsPair(a, array9, array10, out pNum2);
			if (pNum2 == 4)
			{
				return false;
			}
			if (pNum2 == 0)
			{
				// Keeps a value only when the next slot differs, which leaves the last copy of
				// each run. Slot a[8] is read for the final comparison and is expected to hold
				// zero. Fewer than five distinct values cannot form a straight.
				int[] array11 = new int[10];
				int num10 = 0;
				for (int j = 0; j < 8; j++)
				{
					if (a[j] != a[j + 1])
					{
						array11[num10] = a[j];
						num10++;
					}
				}
				if (num10 < 5)
				{
					return false;
				}
				// With eight distinct values the top window is tested first, then 2-3-4-5-14
				// (scored 15 here in every game kind), then the lower windows.
				if (array11[3] + 1 == array11[4] && array11[4] + 1 == array11[5] && array11[5] + 1 == array11[6] && array11[6] + 1 == array11[7])
				{
					pointer_pVal = array11[7];
					return true;
				}
				if (array11[0] == num && array11[1] == num + 1 && array11[2] == num + 2 && array11[3] == num + 3 && array11[7] == 14)
				{
					pointer_pVal = 15;
					return true;
				}
				if (array11[2] + 1 == array11[3] && array11[3] + 1 == array11[4] && array11[4] + 1 == array11[5] && array11[5] + 1 == array11[6])
				{
					pointer_pVal = array11[6];
					return true;
				}
				if (array11[1] + 1 == array11[2] && array11[2] + 1 == array11[3] && array11[3] + 1 == array11[4] && array11[4] + 1 == array11[5])
				{
					pointer_pVal = array11[5];
					return true;
				}
				if (array11[0] + 1 == array11[1] && array11[1] + 1 == array11[2] && array11[2] + 1 == array11[3] && array11[3] + 1 == array11[4])
				{
					pointer_pVal = array11[4];
					return true;
				}
				return false;
			}
			else if (pNum2 == 1)
			{
				int[] array12 = new int[10];
				int num11 = 0;
				for (int j = 0; j < 8; j++)
				{
					if (a[j] != a[j + 1])
					{
						array12[num11] = a[j];
						num11++;
					}
				}
				if (num11 < 5)
				{
					return false;
				}
				if (num11 == 7)
				{
					if (array12[2] + 1 == array12[3] && array12[3] + 1 == array12[4] && array12[4] + 1 == array12[5] && array12[5] + 1 == array12[6])
					{
						pointer_pVal = array12[6];
						return true;
					}
					if (array12[0] == num && array12[1] == num + 1 && array12[2] == num + 2 && array12[3] == num + 3 && array12[6] == 14)
					{
						pointer_pVal = 15;
						return true;
					}
					if (array12[1] + 1 == array12[2] && array12[2] + 1 == array12[3] && array12[3] + 1 == array12[4] && array12[4] + 1 == array12[5])
					{
						pointer_pVal = array12[5];
						return true;
					}
					if (array12[0] + 1 == array12[1] && array12[1] + 1 == array12[2] && array12[2] + 1 == array12[3] && array12[3] + 1 == array12[4])
					{
						pointer_pVal = array12[4];
						return true;
					}
					return false;
				}
				else if (num11 == 6)
				{
					if (array12[1] + 1 == array12[2] && array12[2] + 1 == array12[3] && array12[3] + 1 == array12[4] && array12[4] + 1 == array12[5])
					{
						pointer_pVal = array12[5];
						return true;
					}
					if (array12[0] == num && array12[1] == num + 1 && array12[2] == num + 2 && array12[3] == num + 3 && array12[5] == 14)
					{
						pointer_pVal = 15;
						return true;
					}
					if (array12[0] + 1 == array12[1] && array12[1] + 1 == array12[2] && array12[2] + 1 == array12[3] && array12[3] + 1 == array12[4])
					{
						pointer_pVal = array12[4];
						return true;
					}
					return false;
				}
				else if (num11 == 5)
				{
					if (array12[0] == num && array12[1] == num + 1 && array12[2] == num + 2 && array12[3] == num + 3 && array12[4] == 14)
					{
						pointer_pVal = 15;
						return true;
					}
					if (array12[0] + 1 == array12[1] && array12[1] + 1 == array12[2] && array12[2] + 1 == array12[3] && array12[3] + 1 == array12[4])
					{
						pointer_pVal = array12[4];
						return true;
					}
					return false;
				}
			}
			else if (pNum2 == 2)
			{
				int[] array13 = new int[10];
				int num12 = 0;
				for (int j = 0; j < 8; j++)
				{
					if (a[j] != a[j + 1])
					{
						array13[num12] = a[j];
						num12++;
					}
				}
				if (num12 < 5)
				{
					return false;
				}
				if (num12 == 5)
				{
					if (array13[0] == num && array13[1] == num + 1 && array13[2] == num + 2 && array13[3] == num + 3 && array13[4] == 14)
					{
						pointer_pVal = 15;
						return true;
					}
					if (array13[0] + 1 == array13[1] && array13[1] + 1 == array13[2] && array13[2] + 1 == array13[3] && array13[3] + 1 == array13[4])
					{
						pointer_pVal = array13[4];
						return true;
					}
					return false;
				}
				else if (num12 == 6)
				{
					if (array13[1] + 1 == array13[2] && array13[2] + 1 == array13[3] && array13[3] + 1 == array13[4] && array13[4] + 1 == array13[5])
					{
						pointer_pVal = array13[5];
						return true;
					}
					if (array13[0] == num && array13[1] == num + 1 && array13[2] == num + 2 && array13[3] == num + 3 && array13[5] == 14)
					{
						pointer_pVal = 15;
						return true;
					}
					if (array13[0] + 1 == array13[1] && array13[1] + 1 == array13[2] && array13[2] + 1 == array13[3] && array13[3] + 1 == array13[4])
					{
						pointer_pVal = array13[4];
						return true;
					}
					return false;
				}
				else if (num12 == 7)
				{
					if (array13[2] + 1 == array13[3] && array13[3] + 1 == array13[4] && array13[4] + 1 == array13[5] && array13[5] + 1 == array13[6])
					{
						pointer_pVal = array13[6];
						return true;
					}
					if (array13[0] == num && array13[1] == num + 1 && array13[2] == num + 2 && array13[3] == num + 3 && array13[6] == 14)
					{
						pointer_pVal = 15;
						return true;
					}
					if (array13[1] + 1 == array13[2] && array13[2] + 1 == array13[3] && array13[3] + 1 == array13[4] && array13[4] + 1 == array13[5])
					{
						pointer_pVal = array13[5];
						return true;
					}
					if (array13[0] + 1 == array13[1] && array13[1] + 1 == array13[2] && array13[2] + 1 == array13[3] && array13[3] + 1 == array13[4])
					{
						pointer_pVal = array13[4];
						return true;
					}
					return false;
				}
			}
			else if (pNum2 == 3)
			{
				int[] array14 = new int[10];
				int num13 = 0;
				for (int j = 0; j < 8; j++)
				{
					if (a[j] != a[j + 1])
					{
						array14[num13] = a[j];
						num13++;
					}
				}
				if (num13 < 5)
				{
					return false;
				}
				if (num13 == 5)
				{
					if (array14[0] == num && array14[1] == num + 1 && array14[2] == num + 2 && array14[3] == num + 3 && array14[4] == 14)
					{
						pointer_pVal = 15;
						return true;
					}
					if (array14[0] + 1 == array14[1] && array14[1] + 1 == array14[2] && array14[2] + 1 == array14[3] && array14[3] + 1 == array14[4])
					{
						pointer_pVal = array14[4];
						return true;
					}
					return false;
				}
				else if (num13 == 6)
				{
					if (array14[1] + 1 == array14[2] && array14[2] + 1 == array14[3] && array14[3] + 1 == array14[4] && array14[4] + 1 == array14[5])
					{
						pointer_pVal = array14[5];
						return true;
					}
					if (array14[0] == num && array14[1] == num + 1 && array14[2] == num + 2 && array14[3] == num + 3 && array14[5] == 14)
					{
						pointer_pVal = 15;
						return true;
					}
					if (array14[0] + 1 == array14[1] && array14[1] + 1 == array14[2] && array14[2] + 1 == array14[3] && array14[3] + 1 == array14[4])
					{
						pointer_pVal = array14[4];
						return true;
					}
					return false;
				}
				else if (num13 == 7)
				{
					if (array14[2] + 1 == array14[3] && array14[3] + 1 == array14[4] && array14[4] + 1 == array14[5] && array14[5] + 1 == array14[6])
					{
						pointer_pVal = array14[6];
						return true;
					}
					if (array14[0] == num && array14[1] == num + 1 && array14[2] == num + 2 && array14[3] == num + 3 && array14[6] == 14)
					{
						pointer_pVal = 15;
						return true;
					}
					if (array14[1] + 1 == array14[2] && array14[2] + 1 == array14[3] && array14[3] + 1 == array14[4] && array14[4] + 1 == array14[5])
					{
						pointer_pVal = array14[5];
						return true;
					}
					if (array14[0] + 1 == array14[1] && array14[1] + 1 == array14[2] && array14[2] + 1 == array14[3] && array14[3] + 1 == array14[4])
					{
						pointer_pVal = array14[4];
						return true;
					}
					return false;
				}
			}
		}
		// Card counts above eight, and eight-card layouts not matched above, end here as no
		// straight.
		return false;
	}

	private bool BubbleSort(int[] a, int[] b, int n)
	{
		return false;
	}

	private int GetTotalCardNum()
	{
		int totalCard =0;
		return totalCard;
	}

	private void GetJokboCard(int[] pCard, HandCardRank.HAND_RANK eName, int nVal, int ncardnum)
	{
	}

	private int GetLowValue(int[] pCard, int nNum)
	{
		return 0;
	}

	private string GetLowJokbo(int[] pCard, int nNum)
	{
		return "";
	}

	private string GetBadukiJokbo(int[] pCard)
	{
		return "";
	}

	private int GetPairNum(int[] iNum)
	{
		return 0;
	}

	private bool IsPairAsNumber(int[] iCardN, int[] iPairCardNum, int[] iSameCardCount, int fAmpersand_iPairCount, int iCardNum)
	{
		return false;
	}

	private bool IsPairAsShape(int[] iCardN, int[] iPairCardShape, int[] iSameCardCount, int fAmpersand_iPairCount, int iCardNum)
	{
		return false;
	}

	private int CaculateBadukiJokbo(int[] iCardN, int iTotalCardNum, string fPoint_szJokbo, int[] iJokboCard, int fAmpersand_fiMaxCardNumber)
	{
		return 0;
	}

	private bool IsGolf(int[] iCardN)
	{
		return false;
	}

	private bool IsSecond(int[] iCardN)
	{
		return false;
	}

	private bool IsThird(int[] iCardN)
	{
		return false;
	}

	private int GetCardSubValue(int[] iCardN)
	{
		return 0;
	}

	private int GetCardSubValueFromCard(int[] iCardN, int iCardCnt)
	{
		return 0;
	}

	private int GetCardNumber(int iCardN)
	{
		return 0;
	}

	private int GetCardShape(int iCardN)
	{
		return 0;
	}

	private int GetCardNumberForLow(int iCardN)
	{
		return 0;
	}
}
