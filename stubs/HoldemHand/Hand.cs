// Stand-in for the HoldemHand odds library: Hand.HandPlayerOpponentOdds estimates, by a fixed-seed random deal, how often the pocket cards beat one random opponent, per hand type.
using System;

namespace HoldemHand
{
    public class Hand
    {
        const int Trials = 20000;
        const string Ranks = "23456789TJQKA";
        const string Suits = "cdhs";

        /// <summary>
        /// player[type] is the share of deals the player wins holding that hand type (0 high card ... 8
        /// straight flush), opponent[type] the share the opponent wins; a tie counts half to each.
        /// Cards are written like "Ac Td", the board with 0 to 5 cards.
        /// </summary>
        public static void HandPlayerOpponentOdds(string pocket, string board, ref double[] player, ref double[] opponent)
        {
            int[] mine = Parse(pocket);
            int[] shared = Parse(board);
            Array.Clear(player, 0, player.Length);
            Array.Clear(opponent, 0, opponent.Length);

            int[] deck = new int[52];
            int left = 0;
            for (int c = 0; c < 52; c++)
            {
                if (Array.IndexOf(mine, c) < 0 && Array.IndexOf(shared, c) < 0)
                    deck[left++] = c;
            }

            Random random = new Random(1);
            int need = 2 + 5 - shared.Length;
            int[] p = new int[7];
            int[] o = new int[7];
            for (int trial = 0; trial < Trials; trial++)
            {
                // Partial shuffle: the first cards of the deck are the opponent's and the rest of the board.
                for (int i = 0; i < need; i++)
                {
                    int j = i + random.Next(left - i);
                    int swap = deck[i];
                    deck[i] = deck[j];
                    deck[j] = swap;
                }
                for (int i = 0; i < 5; i++)
                {
                    int card = i < shared.Length ? shared[i] : deck[2 + i - shared.Length];
                    p[i] = card;
                    o[i] = card;
                }
                p[5] = mine[0];
                p[6] = mine[1];
                o[5] = deck[0];
                o[6] = deck[1];
                int pv = Evaluate(p);
                int ov = Evaluate(o);
                if (pv > ov)
                    player[pv >> 20] += 1.0;
                else if (pv < ov)
                    opponent[ov >> 20] += 1.0;
                else
                {
                    player[pv >> 20] += 0.5;
                    opponent[ov >> 20] += 0.5;
                }
            }
            for (int i = 0; i < player.Length; i++)
            {
                player[i] /= Trials;
                opponent[i] /= Trials;
            }
        }

        static int[] Parse(string cards)
        {
            string[] parts = (cards ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int[] result = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                result[i] = Suits.IndexOf(char.ToLower(parts[i][1])) * 13 + Ranks.IndexOf(char.ToUpper(parts[i][0]));
            return result;
        }

        // Value of the best five of seven cards: hand type in bits 20 and up, then five ranks of 4 bits.
        static int Evaluate(int[] cards)
        {
            int[] count = new int[13];
            int[] suitMask = new int[4];
            int mask = 0;
            foreach (int c in cards)
            {
                count[c % 13]++;
                suitMask[c / 13] |= 1 << (c % 13);
                mask |= 1 << (c % 13);
            }
            foreach (int s in suitMask)
            {
                if (Bits(s) >= 5)
                {
                    int top = StraightTop(s);
                    return top >= 0 ? Make(8, top, 1) : Make(5, Add(0, s, 5), 5);
                }
            }
            int quad = -1, trip = -1, pair1 = -1, pair2 = -1;
            for (int r = 12; r >= 0; r--)
            {
                if (count[r] == 4)
                    quad = r;
                else if (count[r] == 3 && trip < 0)
                    trip = r;
                else if (count[r] >= 2 && pair1 < 0)
                    pair1 = r;
                else if (count[r] >= 2 && pair2 < 0)
                    pair2 = r;
            }
            if (quad >= 0)
                return Make(7, Add(quad, mask & ~(1 << quad), 1), 2);
            if (trip >= 0 && pair1 >= 0)
                return Make(6, trip * 16 + pair1, 2);
            int straight = StraightTop(mask);
            if (straight >= 0)
                return Make(4, straight, 1);
            if (trip >= 0)
                return Make(3, Add(trip, mask & ~(1 << trip), 2), 3);
            if (pair2 >= 0)
                return Make(2, Add(pair1 * 16 + pair2, mask & ~(1 << pair1) & ~(1 << pair2), 1), 3);
            if (pair1 >= 0)
                return Make(1, Add(pair1, mask & ~(1 << pair1), 3), 4);
            return Make(0, Add(0, mask, 5), 5);
        }

        static int Bits(int m)
        {
            int n = 0;
            for (; m != 0; m &= m - 1)
                n++;
            return n;
        }

        // Rank of the highest card of the best straight in the rank mask, or -1; the ace also plays low.
        static int StraightTop(int m)
        {
            for (int top = 12; top >= 4; top--)
            {
                int run = 0x1F << (top - 4);
                if ((m & run) == run)
                    return top;
            }
            int wheel = 0xF | (1 << 12);
            return (m & wheel) == wheel ? 3 : -1;
        }

        // Appends the n highest ranks of the mask to the packed ranks, 4 bits each.
        static int Add(int packed, int m, int n)
        {
            for (int r = 12; r >= 0 && n > 0; r--)
            {
                if ((m & (1 << r)) != 0)
                {
                    packed = packed * 16 + r;
                    n--;
                }
            }
            return packed;
        }

        // Left-aligns the given number of packed ranks to five, under the hand type.
        static int Make(int type, int packed, int ranks)
        {
            for (; ranks < 5; ranks++)
                packed <<= 4;
            return (type << 20) | packed;
        }
    }
}
