/*
 * Response with a Result code and an array of emoticon records, whose nested class is
 * Serializable; PrintLog logs both.
 */
using System;
using UnityEngine;

public class API_ActionEmoticon_Res : API_HEADER_RES
{
	public int Result;
	public ActionEmoticonInfo[] ActionEmoticonList;

	[Serializable]
	public class ActionEmoticonInfo
	{
		public string EmoticonIndex;	// "Action_Emoticon" + 번호
		public int GameChips;
		public int SortNum;
	}

	public void PrintLog()
	{
		// A null list logs a count of 0 instead of throwing.
		Debug.Log("API_ActionEmoticon_Res Result:" + Result + " Count:" + (ActionEmoticonList == null ? 0 : ActionEmoticonList.Length));
	}
}
