/*
 * Holds a rate, a max-rate flag, a time value and a tie value, all zeroed by the constructor.
 */
using UnityEngine;


public class RateInfo
{
	public float fRate;
	public bool isMaxRate;
	public float fLateTime;
    public float fTie;  // for Omaha8

    public RateInfo()
    {
        fRate = 0f;
        isMaxRate = false;
        fLateTime = 0f;
        fTie = 0f;

    }
}
