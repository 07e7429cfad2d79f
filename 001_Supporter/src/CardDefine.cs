/*
 * Encodes a playing card as an integer: ids 1 to 52 hold four suits of 13 ranks in clover, heart,
 * diamond, spade order, 129 and 130 mark the jokers, and 0 and 128 mean no card. CX_MAKE_CARDNUM
 * builds an id from a suit and a zero-based rank. CX_CARD_SUIT and CX_CARD_NUMBER take an id
 * apart, and GETCARD uses both to build display text.
 */
using UnityEngine;

//////////////////////////////////////////////////////////////////////////

public class CardDefine
	{
	public const int CX_CARD_NOTUSE             = 0;
	public const int CX_CARD_STARTNO            = 1;
	public const int CX_CARD_BLANK              = 128;
	public const int CX_CARD_JOKER_BLACK        = 129;
	public const int CX_CARD_JOKER_RED          = 130;

	/// <summary>
	/// Counts the 52 suited cards plus the two jokers.
	/// </summary>
	public const int CX_CARD_TOTAL              = 54;
	public const int CX_CARD_SET                = 52;
	public const int CX_CARD_CLOVER             = 0;
	public const int CX_CARD_HEART              = 1;
	public const int CX_CARD_DIAMOND            = 2;
	public const int CX_CARD_SPADE              = 3;
	public const int CX_CARD_SUIT_JOKER         = 4;

	public enum CX_CARD_SHAPE
	{
		SHAPE_CLUB = CX_CARD_CLOVER,
		SHAPE_HEART = CX_CARD_HEART,
		SHAPE_DIA = CX_CARD_DIAMOND,
		SHAPE_SPADE = CX_CARD_SPADE,
	}
	
	//////////////////////////////////////////////////////////////////////////
	public static int CX_CARD_SUIT(int x)
    {
		// Subtracting CX_CARD_STARTNO makes ids zero-based before dividing by 13; id 27 gives (26
		// % 52) / 13 = 2, the diamond suit.
		return (((x) - CardDefine.CX_CARD_STARTNO) % CardDefine.CX_CARD_SET) / (CardDefine.CX_CARD_SET / 4);
    }
	public static int CX_CARD_NUMBER(int x)
	{
		// Gives a zero-based rank from 0 to 12; id 27 gives 26 % 13 = 0, an ace.
		return ((x) - CardDefine.CX_CARD_STARTNO) % (CardDefine.CX_CARD_SET / 4);
	}
	public static int CX_MAKE_CARDNUM(int suit, int number)
    {
		// Inverse of the two helpers above for suit 0 to 3 and rank 0 to 12; suit 3 with rank 12
		// gives 39 + 12 + 1 = 52.
		return ((suit * (CX_CARD_SET / 4)) + number + CX_CARD_STARTNO);
    }
	public static bool IS_VALID_CX_CARD_INDEX(int cd)
    {
		// True only for 1 to 52 and the two joker ids, so 0 and 128 are rejected.
		return (0 < (cd) && CardDefine.CX_CARD_SET >= (cd)) || CX_CARD_JOKER_BLACK == (cd) || CX_CARD_JOKER_RED == (cd);
    }



	///_________________________________________________________
	/// @brief        card id to display string (number followed by suit)
	public static string GETCARD(int nCardNum)
		{
		// Every result starts with this single space, and blank or 0 returns the space alone.
		string  str = " ";
		
		if(nCardNum == CardDefine.CX_CARD_BLANK || nCardNum == 0)
		{
			return str;
		}

        // Ranks 10, 11 and 12 map to J, Q and K, and rank 0 maps to A.
        switch (CardDefine.CX_CARD_NUMBER(nCardNum))
        {
            case 12:
                str += "K";
                break;

            case 11:
                str += "Q";
                break;

            case 10:
                str += "J";
                break;

            case 0:
                str += "A";
                break;

            default:
                // Ranks 1 to 9 print as 2 to 10; id 10 has rank 9 and shows as "10".
                str += (CardDefine.CX_CARD_NUMBER(nCardNum) + 1).ToString();
                break;
        }
		switch ( CardDefine.CX_CARD_SUIT(nCardNum))
        {
            case CardDefine.CX_CARD_CLOVER:
				str += "♣";
                break;

            case CardDefine.CX_CARD_HEART:
				str += "♥";
                break;

            case CardDefine.CX_CARD_DIAMOND:
				str += "♦";
                break;

            case CardDefine.CX_CARD_SPADE:
				str += "♠";
                break;
        }
		return str;
		}

	}
