/*
 * Lets the player pick a new avatar from their avatar inventory. Enabling the object requests the
 * inventory list, and its callback fills _listAvatarInven and builds the scroll rows. Each row
 * reports clicks back through OnClickItem, which records the row whose UpdateSelect returned true.
 * OnClickChangeAvatar sends the chosen code and the escaped image URL; a ReturnCode of zero plays
 * a sound, shows a success popup and hides the panel. Disabling clears both lists and the scroll
 * rows, so the next enable starts from an empty inventory.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class ChangeAvatar : MonoBehaviour {

	public UIDraggablePanel2 _scroll = null;

	/// <summary>
	/// Row chosen by OnClickItem; while it is null, OnClickChangeAvatar does nothing.
	/// </summary>
	private itemAvatarChange _SelectItem = null;
	List<CAvatarInvenItem> _listAvatarInven = new List<CAvatarInvenItem>();
	List<itemAvatarChange> _listItem = new List<itemAvatarChange>();

	void Start () {
	}
	void OnDisable()
	{
		// Both the inventory callback and SetAvatarList only append, so without this clearing a
		// re-enable would add new entries and rows on top of the old ones.
		_listItem.Clear();
		_scroll.GetComponent<UIDraggablePanel2>().RemoveAll();
		_listAvatarInven.Clear();
	}
	void OnEnable()
	{
		OnApiAvatarListReq();
	}

	public void OnClickHide()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0);
		gameObject.SetActive(false);
	}

	public void OnClickChangeAvatar()
	{
		if (_SelectItem == null)
			return;
		Debug.Log(" AvatarCode:" + _SelectItem.AvatarCode + " url:" + _SelectItem.AvatarUrl);
		// The image URL is escaped because it is embedded as a query value; the user number and
		// avatar code are inserted as they are.
		string strData = string.Format("USN={0}&AvatarCode={1}&AvatarImage={2}", GlobalData.g_iMyUserNo, _SelectItem.AvatarCode, WWW.EscapeURL(_SelectItem.AvatarUrl));
		string strUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_AvatarChangeReq, strData);
		DownManager.Add(EDownManagerType.API, strUrl, false, gameObject, "CBApiAvatarChange", "CBApiFailAvatarChange");
	}
	void CBApiAvatarChange(CDownManagerItem json)
	{
		string strJson = json.objDownloaded as string;
		Debug.Log(string.Format("CBApiAvatarChange => {0}", strJson));
		
		JSONNode data = JSON.Parse(strJson);	
		if (data == null)
			return;
		
		// Zero means success; any other code is formatted into the failure text, for example 5
		// shown through LOBBY_AVATARCHANGE_FAIL.
		int iResult = data["ReturnCode"].AsInt;
		if (iResult == 0)
		{
			Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.ADD_ON , 0);
			PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("LOBBY_AVATARCHANGE_SUCCESS") , null, 30);
			OnClickHide();
		}
		else
		{
			PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("LOBBY_AVATARCHANGE_FAIL"), iResult), null, 30);
		}
	}
	void CBApiFailAvatarChange()
	{
		Debug.Log(string.Format("CBApiFailAvatarChange"));
	}

	public void OnClickItem(int iNum)
	{
		Debug.Log("OnClickItem name:" + iNum);
		foreach (itemAvatarChange temp in _listItem)
		{
			// Every row is given the clicked number, and the last row that returns true becomes
			// the selection; if no row does, the earlier selection stays.
			if (temp.UpdateSelect(iNum))
			{
				_SelectItem = temp;
			}
		}
	}

	#region AVATAR LIST

	void SetAvatarList()
	{
		int iNum = 0;
		Debug.Log("OnRegisterItemList Cnt:" + _listAvatarInven.Count);
		// Init gets 25 and a callback run once per row. The closure shares iNum across calls, so
		// the first row built gets 0, the next gets 1 and so on, while index picks the inventory
		// entry. Rows at or past the inventory count get no SetItem but are still added to
		// _listItem.
		_scroll.GetComponent<UIDraggablePanel2>().Init(25, delegate (UIListItem item, int index) {
			itemAvatarChange script = item.Target.GetComponent<itemAvatarChange>();
			script.InitItems(iNum++, gameObject);
			if (index < _listAvatarInven.Count)
				script.SetItem(_listAvatarInven[index]);
			_listItem.Add(script);
		});
		_scroll.GetComponent<UIDraggablePanel2>().UpdatePosition();
	}

	void OnApiAvatarListReq()
	{
		string strData = string.Format("USN={0}", GlobalData.g_iMyUserNo);
		string strUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_AvatarInvenListReq, strData);
		DownManager.Add(EDownManagerType.API, strUrl, false, gameObject, "CBApiAvatarInvenList", "CBApiFailAvatarInvenList");
	}
	void CBApiAvatarInvenList(CDownManagerItem json)
	{
		string strJson = json.objDownloaded as string;
		Debug.Log(string.Format("CBApiAvatarInvenList => {0}", strJson));
		
		JSONNode data = JSON.Parse(strJson);	
		if (data == null)
			return;
		
		int iResult = data["ReturnCode"].AsInt;
		if (iResult == 0)
		{
			// Each element of the Avatar array becomes one CAvatarInvenItem, with AvatarDate read
			// as an int.
			JSONNode data1 = data["Avatar"];

			for (int i = 0 ; i < data1.Count ; i++)
			{
				CAvatarInvenItem itemData = new CAvatarInvenItem();
				itemData.strCode = data1[i]["AvatarCode"].Value;
				itemData.strUrl = data1[i]["AvatarImage"].Value;
				itemData.iLimitDate = data1[i]["AvatarDate"].AsInt;
				_listAvatarInven.Add(itemData);
			}

			SetAvatarList();
		}
	}
	void CBApiFailAvatarInvenList()
	{
		
	}

	#endregion AVATAR LIST
}
