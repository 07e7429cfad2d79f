/*
 * Hi and lo version numbers, 1 and 8, with separate lo values for gold and gold tour.
 */
using UnityEngine;

public class FPDefineHO_R
{
	public const int MD_RHO_HI_VERSION	= 1;
	public const int MD_RHO_LO_VERSION	= 8;
	public const int MD_RHO_LO_VERSION_GOLD	= 7;
	public const int MD_RHO_LO_VERSION_GOLD_TOUR	= 8;
}
