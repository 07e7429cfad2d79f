using UnityEngine;

public class API_AdvertisingRes : API_HEADER_RES
{
	/*
	 * Result										Message
	 * 0											success
	 * 1											유저정보를 찾지 못했습니다
	 */
	public int Result;
	public int AdCount;
	//광고 한번 시청할때 보상량
	public int SendChip;
	//광고 시청 한번당 성공하고 다음 광고를 보기위한 남은 대기시간(초)
	public int RemainTime;

	/// <summary>
	/// Writes all four fields to the Unity console as one line.
	/// </summary>
	public void PrintLog()
    {
		Debug.Log("API_AdvertisingRes Result:" + Result + " AdCount:" + AdCount + " SendChip:" + SendChip + " RemainTime:" + RemainTime);
    }
}
