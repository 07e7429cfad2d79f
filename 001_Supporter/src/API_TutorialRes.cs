/*
 * Response with one integer ReturnCode, which PrintLog sends to Debug.Log.
 */
using UnityEngine;

public class API_TutorialRes : API_HEADER_RES
{
	public int ReturnCode;

	public void PrintLog()
	{
		Debug.Log("API_TutorialRes ReturnCode:" + ReturnCode);
	}
}
