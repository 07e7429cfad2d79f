/*
 * Response with a ReturnCode and a long RemainTime, both written out by PrintLog.
 */
using UnityEngine;

namespace syviTia.Event
{
	public class API_RecommenderRes : API_HEADER_RES
	{
		public int ReturnCode;
		public long RemainTime;		// 초

		public void PrintLog()
		{
			Debug.Log("API_RecommenderRes ReturnCode:" + ReturnCode + " RemainTime:" + RemainTime);
		}
	}
}
