/*
 * Ranks five-card poker hands and picks the best two of four Omaha hole cards. Cards are ints from
 * 1 to 52, with 0 meaning no card, and each splits into a suit and a grade from 2 to 14 with the
 * ace as 14. checker runs samefinder for pairs, trips, full houses and quads, falls back to
 * straightfinder when nothing matched, then upgrades the result to a flush rank through
 * flushfinder. Along the way it fills modi with the five cards in ranking order and sorts the
 * caller's array by grade. Check_FreFlopOmahaHand runs checker on each two-card pair padded with
 * empty slots and scores the results.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HandRanking_Calculator
{
    /// <summary>
    /// Values follow the suit blocks in order, 13 per suit with the ace first, so CA is 1, HA is
    /// 14, DA is 27 and SA is 40; NONE is 0 and marks an empty slot.
    /// </summary>
    public enum CARD
    {
        NONE = 0,
        CA, C2, C3, C4, C5, C6, C7, C8, C9, C10, CJ, CQ, CK,
        HA, H2, H3, H4, H5, H6, H7, H8, H9, H10, HJ, HQ, HK,
        DA, D2, D3, D4, D5, D6, D7, D8, D9, D10, DJ, DQ, DK,
        SA, S2, S3, S4, S5, S6, S7, S8, S9, S10, SJ, SQ, SK
    }

    public enum HAND_RANKING
    {
        HIGH_CARD = 0,
        ONE_FAIR,
        TWO_FAIR,
        THREE_OF_A_KINDS,
        STRAIGHT,
        FLUSH,
        FULL_HOUSE,
        FOUR_OF_A_KINDS,
        STRAIGHT_FLUSH,
        ROYAL_STRAIGHT_FLUSH
    }

    public const int CX_CARD_SET = 52;
    
    private const byte CAPACITY_MAX_CHECKCARD = 5;

    //Card Suit Function.. Grader is 0 ~ 3
    public static int CX_CARD_SUIT(int x)
    {
        // Maps the 13-card blocks to 0 through 3; for example, HQ (25) gives 24 % 52 / 13 = 1. For
        // 0 the remainder is -1, and integer division yields 0.
        return (x - 1) % CX_CARD_SET / 13;
    }

    //Get card Number Index..
    public static int CX_CARD_NUMBER(int x)
    {
        // Gives the position within the suit, from 0 (ace) to 12 (king); for example, HQ (25)
        // gives 11. NONE (0) gives -1 because the C# remainder keeps the sign.
        return (x - 1) % 13;
    }

    /// <summary>
    /// Needs at least five entries because indexes 0 to 4 are read. Returns false only when every
    /// entry is NONE, leaving result and modi untouched; otherwise result holds a HAND_RANKING
    /// value and modi holds the cards in ranking order. cardIndex is sorted in place.
    /// </summary>
    public bool checker(int[] cardIndex, ref int result, ref int[] modi)
    {
        int count = 0;
        int[] shapes;

        for (int i = 0; i < cardIndex.Length; i++)
        {
            if (cardIndex[i] == (int)CARD.NONE)
            {
                count++;
            }
        }

        if (count == cardIndex.Length)
        {
            return false;           
        }

        // Empty slots get suit -1, which no real card has, so any hand with an empty slot cannot
        // be a flush.
        shapes = new int[5];
        for (int i = 0; i < CAPACITY_MAX_CHECKCARD; i++)
        {
            if (cardIndex[i] == (int)CARD.NONE)
            {
                shapes[i] = -1;
            }
            else
            {
                shapes[i] = CardShaper(cardIndex[i]);
            }
        }

        result = samefinder(cardIndex, ref modi);
        if (result == (int)HAND_RANKING.HIGH_CARD)
        {
            // Straights are checked only when samefinder found no repeated grade, since a hand
            // with a pair cannot hold five consecutive grades; straightfinder receives the array
            // already sorted by samefinder.
            result = straightfinder(cardIndex, ref modi);
        }

        // Five cards of one suit cannot repeat a grade within one 52-card deck, so result can only
        // be HIGH_CARD or STRAIGHT when this branch is taken.
        if (flushfinder(shapes))
        {
            if (result == (int)HAND_RANKING.STRAIGHT)
            {
                // modi[0] is the straight's top card, so an ace there means 10 through ace; the
                // A-2-3-4-5 straight has 5 on top and stays a plain straight flush.
                if (CardGrader(modi[0]) == 14)
                {
                    result = (int)HAND_RANKING.ROYAL_STRAIGHT_FLUSH;
                }
                else
                {
                    result = (int)HAND_RANKING.STRAIGHT_FLUSH;
                }
            }
            else
            {
                result = (int)HAND_RANKING.FLUSH;
            }
        }

        return true;
    }

    /// <summary>
    /// Classifies repeats by counting equal pairs of positions: two equal cards add 1, three add 3
    /// and four add 6. Counts go to the first repeated grade met (same1) and to a second, different
    /// one (same2), so a full house gives 3 and 1 and two pair gives 1 and 1. It then fills modi
    /// for the chosen ranking.
    /// </summary>
    private int samefinder(int[] cardIndex, ref int[] modi)
    {
        int[] grades = new int[5];
        int same1_Grade = 0;
        int same2_Grade = 0;
        int same1_Count = 0;
        int same2_Count = 0;
        int handranking = 0;

        for (int i = 0; i < 5; i++)
        {
            grades[i] = CardGrader(cardIndex[i]);
        }

        for (int i = 0; i < 4; i++)
        {
            for (int j = i + 1; j < 5; j++)
            {
                if (grades[i] == grades[j])
                {
                    if (same1_Grade == 0)
                    {
                        same1_Grade = grades[i];
                    }
                    else if (same1_Grade != grades[i])
                    {
                        same2_Grade = grades[i];
                    }

                    if (grades[i] == same1_Grade)
                    {
                        // Grade 0 comes only from empty slots, so equal empty slots never count as
                        // a pair.
                        if(same1_Grade != 0)
                            same1_Count++;
                    }
                    else if (grades[i] == same2_Grade)
                    {
                        if (same2_Grade != 0)
                            same2_Count++;
                    }
                }
            }
        }

        if ((same1_Count == 0 && same2_Count == 1) || (same1_Count == 1 && same2_Count == 0))
        {
            handranking = (int)HAND_RANKING.ONE_FAIR;
        }
        else if (same1_Count == 1 && same2_Count == 1)
        {
            handranking = (int)HAND_RANKING.TWO_FAIR;
        }
        else if ((same1_Count == 0 && same2_Count == 3) || (same1_Count == 3 && same2_Count == 0))
        {
            handranking = (int)HAND_RANKING.THREE_OF_A_KINDS;
        }
        else if ((same1_Count == 1 && same2_Count == 3) || (same1_Count == 3 && same2_Count == 1))
        {
            handranking = (int)HAND_RANKING.FULL_HOUSE;
        }
        else if ((same1_Count == 0 && same2_Count == 6) || (same1_Count == 6 && same2_Count == 0))
        {
            handranking = (int)HAND_RANKING.FOUR_OF_A_KINDS;
        }
        else
        {
            handranking = (int)HAND_RANKING.HIGH_CARD;
        }

        // Sorts the caller's array by grade in ascending order, so the highest cards end up last;
        // the branches below read from the end to list high cards first. Cards of equal grade may
        // come out in any order.
        Array.Sort(cardIndex, delegate(int a, int b)
        {
            a = CardGrader(a);
            b = CardGrader(b);

            return a.CompareTo(b);
        });

        if (handranking == (int)HAND_RANKING.FULL_HOUSE)
        {
            int[] same1 = new int[3];
            int[] same2 = new int[2];
            int s1_count = 0;
            int s2_count = 0;

            // A count of 3 marks the triple; for example, K K K 4 4 gives same1_Count 3 because
            // the kings are met first, and modi gets the triple and then the pair.
            if (same1_Count == 3)
            {
                for (int i = 0; i < cardIndex.Length; i++)
                {
                    if (CardGrader(cardIndex[i]) == same1_Grade)
                    {
                        same1[s1_count] = cardIndex[i];
                        s1_count++;
                    }
                    else
                    {
                        same2[s2_count] = cardIndex[i];
                        s2_count++;
                    }
                }
            }
            else
            {
                for (int i = 0; i < cardIndex.Length; i++)
                {
                    if (CardGrader(cardIndex[i]) == same2_Grade)
                    {
                        same1[s1_count] = cardIndex[i];
                        s1_count++;
                    }
                    else
                    {
                        same2[s2_count] = cardIndex[i];
                        s2_count++;
                    }
                }
            }

            // FullHouse Hi card setting
            modi[0] = same1[2];
            modi[1] = same1[1];
            modi[2] = same1[0];
            modi[3] = same2[1];
            modi[4] = same2[0];

            return handranking;
        }
        else if (handranking == (int)HAND_RANKING.FOUR_OF_A_KINDS)
        {
            int[] same1 = new int[4];
            int res = 0;
            int s1_count = 0;

            // The quad's grade is whichever grade counted 6, and the one leftover card goes to
            // modi[4] as the kicker.
            if (same1_Count == 6)
            {
                for (int i = 0; i < cardIndex.Length; i++)
                {
                    if (CardGrader(cardIndex[i]) == same1_Grade)
                    {
                        same1[s1_count] = cardIndex[i];
                        s1_count++;
                    }
                    else
                    {
                        res = cardIndex[i];
                    }
                }
            }
            else
            {
                for (int i = 0; i < cardIndex.Length; i++)
                {
                    if (CardGrader(cardIndex[i]) == same2_Grade)
                    {
                        same1[s1_count] = cardIndex[i];
                        s1_count++;
                    }
                    else
                    {
                        res = cardIndex[i];
                    }
                }
            }

            // FourCard Hi card setting
            modi[0] = same1[3];
            modi[1] = same1[2];
            modi[2] = same1[1];
            modi[3] = same1[0];
            modi[4] = res;

            return handranking;
        }
        else if (handranking == (int)HAND_RANKING.THREE_OF_A_KINDS)
        {
            int[] same1 = new int[3];
            int[] same2 = new int[2];
            int s1_count = 0;
            int s2_count = 0;

            // The triple is always recorded in same1, since a grade becomes same1 on its first
            // repeat; the two other cards become kickers, higher first.
            for (int i = 0; i < cardIndex.Length; i++)
            {
                if (CardGrader(cardIndex[i]) == same1_Grade)
                {
                    same1[s1_count] = cardIndex[i];
                    s1_count++;
                }
                else
                {
                    same2[s2_count] = cardIndex[i];
                    s2_count++;
                }
            }

            modi[0] = same1[2];
            modi[1] = same1[1];
            modi[2] = same1[0];
            modi[3] = same2[1];
            modi[4] = same2[0];

            return handranking;            
        }
        else if (handranking == (int)HAND_RANKING.TWO_FAIR)
        {
            int[] same1 = new int[2];
            int[] same2 = new int[2];
            int s1_count = 0;
            int s2_count = 0;
            // The higher-graded pair goes first in modi whichever pair was found first, so 4 4 J J
            // 9 gives J J 4 4 9.
            if (same1_Grade > same2_Grade)
            {
                for (int i = 0; i < cardIndex.Length; i++)
                {
                    if (CardGrader(cardIndex[i]) == same1_Grade)
                    {
                        same1[s1_count] = cardIndex[i];
                        s1_count++;
                    }
                    else if (CardGrader(cardIndex[i]) == same2_Grade)
                    {
                        same2[s2_count] = cardIndex[i];
                        s2_count++;
                    }
                    else
                    {
                        modi[4] = cardIndex[i];
                    }
                }
            }
            else
            {
                for (int i = 0; i < cardIndex.Length; i++)
                {
                    if (CardGrader(cardIndex[i]) == same2_Grade)
                    {
                        same1[s1_count] = cardIndex[i];
                        s1_count++;
                    }
                    else if (CardGrader(cardIndex[i]) == same1_Grade)
                    {
                        same2[s2_count] = cardIndex[i];
                        s2_count++;
                    }
                    else
                    {
                        modi[4] = cardIndex[i];
                    }
                }
            }

            modi[0] = same1[1];
            modi[1] = same1[0];
            modi[2] = same2[1];
            modi[3] = same2[0];

            return handranking;
        }
        else if (handranking == (int)HAND_RANKING.ONE_FAIR)
        {
            int[] same1 = new int[2];
            int[] high = new int[3];
            int s1_count = 0;
            int high_count = 0;

            Debug.Log("same1_Grade : " + same1_Grade);
            Debug.Log("same2_Grade : " + same2_Grade);

            // For a pair, the three other cards fill modi[2] to modi[4], highest first; in
            // Check_FreFlopOmahaHand these are the empty slots.
            for (int i = 0; i < cardIndex.Length; i++)
            {
                if (CardGrader(cardIndex[i]) == same1_Grade)
                {
                    same1[s1_count] = cardIndex[i];
                    s1_count++;
                }
                else
                {
                    high[high_count] = cardIndex[i];
                    high_count++;
                }
            }

            // OneFair Hi card setting
            modi[0] = same1[1];
            modi[1] = same1[0];
            modi[2] = high[2];
            modi[3] = high[1];
            modi[4] = high[0];

            return handranking;
        }

        // For a high card, modi lists all five cards from highest grade to lowest.
        for (int i = 0; i < 5; i++)
        {
            modi[i] = cardIndex[4 - i];
        }

        return handranking;
    }

    /// <summary>
    /// Detects five consecutive grades, and empty slots get -1, so any hand with one fails the
    /// check. The grade sum decides how the ace is read: 10-J-Q-K-A sums to 60 and keeps the ace at
    /// 14. A-2-3-4-5 sums to 28, below 50, so the ace drops to 1 and the grades become 1 to 5.
    /// </summary>
    private int straightfinder(int[] cardIndex, ref int[] modif)
    {
        int[] grades = new int[CAPACITY_MAX_CHECKCARD];
        bool Aceflag;
        int iAceGradePower;

        for (int i = 0; i < CAPACITY_MAX_CHECKCARD; i++)
        {
            if (cardIndex[i] == (int)CARD.NONE)
            {
                grades[i] = -1;
            }
            else
            {
                grades[i] = CardGrader(cardIndex[i]);
            }
        }

        Array.Sort(grades);
        Aceflag = false;

        iAceGradePower = 0;
        for (int i = 0; i < grades.Length; i++) 
        {
            if (grades[i] == 14)
            {
                Aceflag = true;
            } 

            iAceGradePower += grades[i];
        }

        if (Aceflag && (iAceGradePower < 50))
        {
            Debug.Log("iAceGradePower" + iAceGradePower);

            for (int i = 0; i < grades.Length; i++)
            {
                if (grades[i] == 14)
                {
                    grades[i] = 1;
                    break;
                }
            }

            Array.Sort(grades);
        }
        else if(iAceGradePower >= 50)
        {
            Debug.Log("RoyalValue");
        }

        // Any gap returns HIGH_CARD before modif is touched, so modi keeps what samefinder put
        // there.
        for (int i = 0; i < 4; i++)
        {
            if (grades[i] + 1 != grades[i + 1])
            {
                return (int)HAND_RANKING.HIGH_CARD;
            }
        }

        // With the grades now highest first, each slot of modif gets the card of that grade; grade
        // 1 is matched by the card graded 14, so a low ace lands last.
        Array.Reverse(grades);
        for (int i = 0; i < grades.Length; i++)
        {
            for (int j = cardIndex.Length - 1; j >= 0; j--)
            {
                if (CardGrader(cardIndex[j]) == grades[i] || (CardGrader(cardIndex[j]) == 14 && (grades[i] == 1)))
                {
                    modif[i] = cardIndex[j];
                }
            }
        }

        return (int)HAND_RANKING.STRAIGHT;
    }

    /// <summary>
    /// Returns true only when all five suits are equal, comparing every pair of positions and
    /// returning false at the first mismatch.
    /// </summary>
    private static bool flushfinder(int[] shape)
    {
        for (int i = 0; i < 4; i++)
        {
            for (int j = i + 1; j < CAPACITY_MAX_CHECKCARD; j++)
            {
                if (shape[i] != shape[j])
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Turns a card value into a grade from 2 to 14 by moving the ace from 1 to 14; for example, HQ
    /// (25) gives 12, SA (40) gives 14 and NONE gives 0.
    /// </summary>
    public int CardGrader(int cardNumIndex)
    {
        int result = 0;

        result = CX_CARD_NUMBER(cardNumIndex);
        result += 1;

        if (result == 1)
        {
            result = 14;
        }

        return result;
    }

    public int CardShaper(int cardNumIndex)
    {
        return CX_CARD_SUIT(cardNumIndex);
    }


    /// <summary>
    /// Picks the best two of exactly four hole cards and returns them as bytes, or returns null
    /// with an error log for any other count. Each pair scores its grade sum plus a tenth of its
    /// suit sum, and the best score wins. When any pair has matching grades, only such pairs are
    /// scored.
    /// </summary>
    public byte[] Check_FreFlopOmahaHand(int[] handCardIndexs)
    {
        byte[] BestcardIndexs;
        int result = 0;
        int[] modifTmp = new int[5];
        List<int> resultRch = new List<int>();
        List<int[]> strResultRch = new List<int[]>();
        

        if (handCardIndexs.Length != 4)
        {
            Debug.LogError("Must be HandCards count over Four!!");
            return null;
        }

        BestcardIndexs = new byte[2];

        int[] tempHChf;
        // j runs below i, so each of the 6 unordered pairs is checked once: (1,0), (2,0), (2,1)
        // and so on.
        for (int i = 0; i < handCardIndexs.Length; i++)
        {
            for (int j = 0; j < i + 1; j++)
            {
                if (i != j)
                {
                    // The two cards sit in slots 0 and 1 with three empty slots after them.
                    // checker sorts the empty slots to the front, and modi[0] and modi[1] come
                    // back holding the two real cards, higher first.
                    tempHChf = new int[] { handCardIndexs[i], handCardIndexs[j], (int)CARD.NONE, (int)CARD.NONE, (int)CARD.NONE };
                    checker(tempHChf, ref result, ref modifTmp);

                    // modifTmp is reused by every checker call, so each result is copied before it
                    // is stored.
                    int[] tmpCardResult = new int[modifTmp.Length];
                    for(int n=0; n<modifTmp.Length; n++)
                    {
                        tmpCardResult[n] = modifTmp[n];
                    }

                    resultRch.Add(result);
                    strResultRch.Add(tmpCardResult);
                }
            }
        }

        List<int[]> onefairCards = new List<int[]>();

        //원페어가 있으면 원페어만 리스팅후 승부
        for(int i=0; i<resultRch.Count; i++)
        {
            // Two cards with empty slots can only come back as ONE_FAIR or HIGH_CARD, so a rank
            // above 0 means the two cards share a grade.
            if (resultRch[i] > 0)
            {
                onefairCards.Add(strResultRch[i]);
            }
        }

        float maxResultVhf = 0;
        int maxResultChf = 0;

        // 만약 원페어가 있다면 원페어 카드들 중에서만 체커를 해서 원페어 중 승부는 K 투페어 A
        //원페어, T페어 가 없다면 모든 카드 경우의수에서 체크
        if (onefairCards.Count != 0)
        {
            Debug.Log("Detect OneFair !!!");

            for (int i=0; i<onefairCards.Count; i++)
            {
                // 숫자 7.1 모양은 모양 승부 체크 소숫점이하 첫째짜리
                float resultVhf = CardGrader(onefairCards[i][0]) + CardGrader(onefairCards[i][1]) + ((CardShaper(onefairCards[i][0]) + CardShaper(onefairCards[i][1])) * 0.1f);

                // Real cards always score at least 4, so the absolute values equal the scores. On
                // an exact tie the earlier pair is kept, because the inner test needs a strictly
                // greater score.
                if (Math.Abs(resultVhf) >= Math.Abs(maxResultVhf))
                {
                    if (Math.Abs(resultVhf) == Math.Abs(maxResultVhf))
                    {
                        // 숫자와 모양 합쳐 계산된 경우는 플러스수 만 받는다.. RoyalValue : -12인 경우 예외처리.. 20151210
                        if (resultVhf > maxResultVhf)
                        {
                            maxResultVhf = resultVhf;
                            maxResultChf = i;
                        }
                    }
                    else
                    {
                        // 만약 숫자와 쉐입 합쳐계산됐을경우 -12나 음수가 나올수도 있기 때문에 예외처리 필요..
                        maxResultVhf = resultVhf;
                        maxResultChf = i;
                    }
                }
            }

            // maxResultChf starts at 0, so the first candidate wins when no later one scores
            // higher.
            BestcardIndexs[0] = (byte)onefairCards[maxResultChf][0];
            BestcardIndexs[1] = (byte)onefairCards[maxResultChf][1];
        }
        else
        
        {
            for (int i = 0; i < strResultRch.Count; i++)
            {
                // 숫자 7.1 모양은 모양 승부 체크 소숫점이하 첫째짜리
                float resultVhf = CardGrader(strResultRch[i][0]) + CardGrader(strResultRch[i][1]) + ((CardShaper(strResultRch[i][0]) + CardShaper(strResultRch[i][1])) * 0.1f);

                if (Math.Abs(resultVhf) >= Math.Abs(maxResultVhf))
                {
                    if(Math.Abs(resultVhf) == Math.Abs(maxResultVhf))
                    {
                        // 숫자와 모양 합쳐 계산된 경우는 플러스수 만 받는다.. RoyalValue : -12인 경우 예외처리.. 20151210
                        if (resultVhf > maxResultVhf)
                        {
                            maxResultVhf = resultVhf;
                            maxResultChf = i;
                        }
                    }
                    else
					{
                        // 만약 숫자와 쉐입 합쳐계산됐을경우 -12나 음수가 나올수도 있기 때문에 예외처리 필요..
                        maxResultVhf = resultVhf;
                        maxResultChf = i;
					}
                }
            }          

            BestcardIndexs[0] = (byte)strResultRch[maxResultChf][0];
            BestcardIndexs[1] = (byte)strResultRch[maxResultChf][1];

        }

        return BestcardIndexs;
    }
}
