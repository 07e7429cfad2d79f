/*
 * Hi and lo version numbers, 1 and 5; with no access modifier the class is internal.
 */
using UnityEngine;

class FPDefineHO_T
{
	public const int MD_THO_HI_VERSION = 1;
	public const int MD_THO_LO_VERSION = 5;
}
