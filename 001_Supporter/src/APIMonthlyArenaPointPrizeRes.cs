/*
 * Response with an integer ReturnCode that PrintLog writes to the Unity console.
 */
using UnityEngine;

public class APIMonthlyArenaPointPrizeRes : API_HEADER_RES
{
	public int ReturnCode;

	public void PrintLog()
	{
		Debug.Log("APIMonthlyArenaPointPrizeRes ReturnCode:" + ReturnCode);
	}
}
