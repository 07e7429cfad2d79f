/*
 * Shows the chip-transfer receiver picker. SetEnable(true) clears the grid, resets the search box
 * and loads the player's online buddies through a coroutine web request. The search button instead
 * sends a nickname query through DownManager. Both paths fill _listBuddy and then call
 * CompleteOnlineBuddyList, which adds one grid item per buddy other than the player and
 * repositions the grid. _nUserNo is set only by SetLoadData, so SetEnable(true) must run before a
 * search for the request to carry the player's number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 기존 칩전송에서 보냄 버튼을 누른 후, 팝업 윈도우에서 사용자 검색 버튼을 누르면 실행되는 클래스
/// </summary>
public class SelectReceiver : MonoBehaviour
{
	public GameObject _refSearchItem;
	public UIGrid _Grid;
	public UIScrollView _Scroll;
	public UILabel _lblNoBuddy;
	public UIInput _intxtSearchNickName;
	public UIButton _btnSearch;

	int _nUserNo = -1;
	int _nPageNo = 1;
	/// <summary>
	/// Page 1 with size 800 is the only page requested.
	/// </summary>
	int _nPageSize = 800;

	List<stAPI_BUDDY_INFO> _listBuddy = new List<stAPI_BUDDY_INFO>();    

	void Start()
	{
		_lblNoBuddy.text = StringPack.GetString("STRING_CHIPS_TRANSFER_NO_BUDDY");
	}

	/// <summary>
	/// Clears both the data list and every child of the grid.
	/// </summary>
	void ClearBuddyList()
	{
		_listBuddy.Clear();
		foreach (Transform T in _Grid.transform)
		{
			DestroyObject(T.gameObject);
		}
	}

	/// <summary>
	/// Skips the entry whose iUsn equals the player's own number; any other entry becomes a new
	/// grid child that receives the info through SetUserInfo.
	/// </summary>
	public void AddItem(stAPI_BUDDY_INFO buddyInfo)
	{
		Debug.Log("AddItem");
		if (buddyInfo.iUsn != _nUserNo)
		{
			GameObject item = NGUITools.AddChild(_Grid.gameObject, _refSearchItem);
			item.SendMessage("SetUserInfo", buddyInfo, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SetEnable(bool isEnable)
	{
		if (isEnable == true)
		{
			this.gameObject.SetActive(true);
			ClearBuddyList();

			_intxtSearchNickName.value = string.Empty;
			_btnSearch.isEnabled = false;

			SetLoadData();
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	public void OnChangeInputSearch()
	{
		// Enables search at four or more characters; OnSearch checks again against byte length.
		if (_intxtSearchNickName.value.Length < 4)
		{
			_btnSearch.isEnabled = false;
		}
		else
		{
			_btnSearch.isEnabled = true;
		}
	}

    //! 검색버튼
	public void OnSearch()
	{
		if (string.IsNullOrEmpty(_intxtSearchNickName.value))
			return;

		// Counts bytes in the platform default encoding, so a multi-byte character counts as more
		// than one, and a three-character name made of such characters passes.
		byte[] chrByte = System.Text.Encoding.Default.GetBytes(_intxtSearchNickName.value);
		if (chrByte.Length < 4)
			return;

		ClearBuddyList();
		string strInput = _intxtSearchNickName.value;
		Debug.Log("SelectReceiver::OnSearch strInput:" + strInput);

		string strSearchNickName = strInput;

		string loginToken = GlobalData.GetDBLoginInfo().szLoginToken;
		// Only the first 32 characters of the login token are sent; a token shorter than 32 makes
		// Substring throw.
		loginToken = loginToken.Substring(0, 32);

		string strResult = string.Format("userUSN={0}&userLoginToken={1}&buddyNick={2}",
			_nUserNo, loginToken, strSearchNickName);
		string strUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqaddressType_BuddySearch, strResult);

		DownManager.Add(EDownManagerType.API, strUrl, false, gameObject, "CBApiSearch", "CBApiFailSearch");
	}

	/// <summary>
	/// Reads the BUDDY_RETURN rows into _listBuddy. ToString on a SimpleJSON string node keeps the
	/// surrounding quotes, which is why they are trimmed from the nickname.
	/// </summary>
	void CBApiSearch(CDownManagerItem p_item)
	{
		string strResult = p_item.objDownloaded as string;
		Debug.Log(string.Format("CBApiSearch => {0}", strResult));

		JSONNode jsonBody = JSONNode.Parse(strResult);
		if (jsonBody == null)
			return;

		JSONNode jsonBuddyReturn = jsonBody["BUDDY_RETURN"];
		if (jsonBuddyReturn != null)
		{
			Debug.Log("All :" + jsonBuddyReturn.ToString());
			for (int i = 0; i < jsonBuddyReturn.Count; i++)
			{
				stAPI_BUDDY_INFO item = new stAPI_BUDDY_INFO();
				item.iUsn = jsonBuddyReturn[i]["m_lusn"].AsInt;

				item.strNickName = jsonBuddyReturn[i]["m_szuseralias"].ToString();
				item.strNickName = item.strNickName.Trim(new char[] { '\"' });
				item.strAvataURL = jsonBuddyReturn[i]["m_szavatarurl"].ToString();
				item.iStateLogin = jsonBuddyReturn[i]["m_igamepos"].AsInt;

				Debug.Log("Item :" + item.iUsn + " NickName:" + item.strNickName + " Avata:" + item.strAvataURL + "LoginState:" + item.iStateLogin);
				_listBuddy.Add(item);
			}
			// SendMessage reaches CompleteOnlineBuddyList on this same object, which draws the
			// list.
			SendMessage("CompleteOnlineBuddyList", SendMessageOptions.DontRequireReceiver);
		}
	}

	void CBApiFailSearch()
	{
		Debug.Log("CBApiFailSearch");
	}

	public void OnClickUser(object obj)
	{
		Debug.Log("OnClickUser UserNo:" + (int)obj);
	}

	public void OnClose()
	{
		SetEnable(false);
	}

	private void SetLoadData()
	{
		_listBuddy.Clear();
		_nUserNo = GlobalData.GetDBLoginInfo().nUserNo;
		StartCoroutine("GetOnlineBuddyList");
	}

	/// <summary>
	/// Does not clear the grid itself, so SetEnable and OnSearch clear it before the list is
	/// filled.
	/// </summary>
	public void CompleteOnlineBuddyList()
	{
		_lblNoBuddy.enabled = false;
		for (int i = 0; i < _listBuddy.Count; i++)
		{
			AddItem(_listBuddy[i]);
		}
		_Grid.repositionNow = true;
	}

	/// <summary>
	/// Fetches the online buddy list with WWW directly and masks the token in the log. A proc_stat
	/// of 00 adds each row's index, number, alias and position to _listBuddy. A code of 90 shows
	/// the no-buddy label, and any other code, including a missing one that stays empty, shows an
	/// error popup with the code.
	/// </summary>
	IEnumerator GetOnlineBuddyList()
	{
		Debug.Log("GetOnlineBuddyList");

		string loginToken = GlobalData.GetDBLoginInfo().szLoginToken;
		loginToken = loginToken.Substring(0, 32);

		string strResult = string.Format("userUSN={0}&userLoginToken={1}&strPageNo={2}&strListSize={3}", _nUserNo, loginToken, _nPageNo, _nPageSize);
		string strUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_OnlineBuddyList, strResult);
		Debug.Log(string.Format("GetOnlineBuddyList URL:{0}", strResult.Replace(loginToken, "****")));

		using (WWW www = new WWW(strUrl))
		{
			yield return www;
			Debug.Log(string.Format("GetOnlineBuddyList Result:{0}", www.text));

			// Removes the loading popup as soon as the response arrives, whatever it holds.
			PopupManager.Instance.DeleteLoading();

			JSONNode jsonBody = JSON.Parse(www.text);
			if (jsonBody != null)
			{
				string szReturnCode = string.Empty;
				JSONNode jsonProcResult = jsonBody["proc_stat"];
				if (jsonProcResult != null)
				{
					szReturnCode = jsonProcResult.Value.Trim();
				}

				Debug.Log(string.Format("GetOnlineBuddyList 결과 코드 => {0}", szReturnCode));

				if (szReturnCode.Equals("00") == true) //조회된 내역이 있다면
				{
					int iBuddyCount = jsonBody["LOGIN_BUDDY"].Count;
					for (int i = 0; i < iBuddyCount; i++)
					{
						stAPI_BUDDY_INFO item = new stAPI_BUDDY_INFO();
						item.nNum = i;
						item.iUsn = jsonBody["LOGIN_BUDDY"][i]["buddy_usn"].AsInt;
						item.strNickName = jsonBody["LOGIN_BUDDY"][i]["buddy_alias"].Value;
						item.iStateLogin = jsonBody["LOGIN_BUDDY"][i]["position"].AsInt;
						_listBuddy.Add(item);
					}
					SendMessage("CompleteOnlineBuddyList", SendMessageOptions.DontRequireReceiver);
				}
				else if (szReturnCode == "90") //조회된 접속중인 버디가 없다면 안내 메시지 띄워줌
				{
					_lblNoBuddy.enabled = true;
				}
				else //error
				{
					string strErrorMsg = string.Format(StringPack.GetString("STRING_CHIPS_TRANSFER_RECV_ERROR"), szReturnCode);
					PopupManager.Instance.CreatePopup_Ok(strErrorMsg);
				}
			}
		}
	}
}
