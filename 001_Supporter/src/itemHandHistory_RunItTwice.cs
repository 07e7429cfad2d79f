using System;
using System.Collections.Generic;
using UnityEngine;

public class itemHandHistory_RunItTwice : MonoBehaviour {
	public enum LINE {
		NONE = -1,
		ln1 = 0,
		ln2 = 1
	}
	[SerializeField]
	private itemHandHistory _user1;
	[SerializeField]
	private itemHandHistory _user2;
	[SerializeField]
	private UISprite _spr_Number;

	public void Set_Data(LINE __line, int __idxPage, List<HandHistoryUserInfo> __listUsers) {
		Set_BoardLineTag(__line);

		byte bSINo = HandHistoryData.GetFixedHandHIstoryData(__idxPage).bSINo;
		bool isRIT_Line2 = (LINE.ln2 == __line);

		// 내 정보가 있는 패킷인 경우 -- 내 정보를 앞으로.
		if (GlobalData.g_iMyUserNo == __listUsers[1].usn) {
			// Reverses the caller's list in place, so with two users the local player moves to
			// index 0. Only indexes 0 and 1 are drawn, so the list needs at least two users.
			__listUsers.Reverse();
		}
		else if (GlobalData.g_iMyUserNo != __listUsers[0].usn) {
			// When the local player is absent, the list is sorted in place by first-run result
			// enum value and then by user number.
			Sort_Users(__listUsers);
		}

		_user1.DrawField(__idxPage, __listUsers[0], bSINo, HandHistoryData.eMoneyType, HandHistoryData.is4ColorDeck, isRIT_Line2);
		_user2.DrawField(__idxPage, __listUsers[1], bSINo, HandHistoryData.eMoneyType, HandHistoryData.is4ColorDeck, isRIT_Line2);
	}

	private void Sort_Users(List<HandHistoryUserInfo> __Users) {
		__Users.Sort((x, y) => {
			int iComp = x.Get_Result(false).CompareTo(y.Get_Result(false));
			if (0 != iComp) {
				Debug.Log (string.Format("[Jorin.HandHistoryLog]iComp:{0}, x.Result:{1}, y.Result:{2}",iComp,x.Get_Result(false),y.Get_Result(false)));
				Debug.Log (string.Format("[Jorin.HandHistoryLog]x usn:{0}, name:{1}, {2}",x.usn,x.strName,"[result Compare]x유저."));
				Debug.Log (string.Format("[Jorin.HandHistoryLog]y usn:{0}, name:{1}, {2}",y.usn,y.strName,"[result Compare]y유저."));

				return iComp;
			}
			else {
				Debug.Log (string.Format("[Jorin.HandHistoryLog]x usn:{0}, name:{1}, {2}",x.usn,x.strName,"[usn Compare]x유저."));
				Debug.Log (string.Format("[Jorin.HandHistoryLog]y usn:{0}, name:{1}, {2}",y.usn,y.strName,"[usn Compare]y유저."));

				return x.usn.CompareTo(y.usn);
			}
		});
	
	}

	/// <summary>
	/// Any line other than ln1 or ln2 leaves the current number sprite unchanged.
	/// </summary>
	private void Set_BoardLineTag(LINE __line) {
		if (LINE.ln1 == __line) {
			_spr_Number.spriteName = "ingame_option_number_001";
		}
		else if (LINE.ln2 == __line) {
			_spr_Number.spriteName = "ingame_option_number_002";
		}
	}
}
