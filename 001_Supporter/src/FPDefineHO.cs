/*
 * Size limits for HO: 9 pots, 2 player cards, and 5 board and 5 result cards, matching the array
 * sizes in DRATATIA_HO_PCARD and DRATATIA_HO_BCARD.
 */
using UnityEngine;

public class FPDefineHO
{
	public const int HO_MAX_POT = 9;
	public const int HO_MAX_PCARD = 2;
	public const int HO_MAX_BCARD = 5;
	public const int HO_RESULT_CARD = 5;
}
