/*
 * Drives the lobby's web requests and button handling. On Start it fetches the marked-user lists
 * into a dictionary shared on GameManager. ApiAD fetches ad banners, and their images are then
 * downloaded one at a time. After the downloads it requests the opening popups and starts an
 * eight-second carousel across the two goAD slots. Opening popups go to LobbyManager's event list
 * and PopupManager's queue, and PopupOrderManager is told the banner order is registered on
 * success, on request failure, or from the error popup's callback. Buttons are dispatched by the
 * clicked object's name, and Process_PlayNow picks a table option from the player's money and the
 * lobby tab before asking LobbyManager to join.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// 로비에서 사용자의 입력 등 로비 관련 요청을 처리하는 클래스
/// </summary>
public class ProcessLobby : MonoBehaviour
{
	public LobbyScene _LobbyScene = null; //! LobbyScene object

	public GameObject goSportsRulesList = null;
	/// <summary>
	/// Indexed by eRIGHT_TAB values, so the array order must match the enum: buddy, option, channel
	/// info, sport.
	/// </summary>
	public GameObject[] goRightTap = null;
	public GameObject goMessage = null;
	public GameObject goTournaTicketList = null;
	/// <summary>
	/// The two carousel slots IEADRotation slides between; it indexes entries 0 and 1, so at least
	/// two are required.
	/// </summary>
	public GameObject[] goAD = null;

	/// <summary>
	/// Ad banners filled by CBApiBannerList and sorted highest SortNum first; OnClickBanner looks
	/// entries up by the index that IEADRotation writes into a slot's object name.
	/// </summary>
	List<EventPopInfo> _listBannerInfo = new List<EventPopInfo>();
	/// <summary>
	/// Textures added in banner order; a failed download adds nothing, so this can hold fewer
	/// entries than the banner list.
	/// </summary>
	List<Texture2D> _listADTexture = new List<Texture2D>();

	/// <summary>
	/// _bActiveAD is the slot (0 or 1) now on screen; _bTexIndex is the next texture to show and
	/// wraps to 0 after the last one.
	/// </summary>
	byte _bActiveAD = 0, _bTexIndex = 0;

	/// <summary>
	/// Option type codes passed to TableOptions.GetList for the Hold'em and Omaha tabs.
	/// </summary>
	const byte OPTION_TYPE_HOLDEM = 1;
	const byte OPTION_TYPE_OMAHA = 3;
	/// <summary>
	/// Option numbers Process_PlayNow uses when no recommended channel is found.
	/// </summary>
	const int DEFAULT_OPTION_NO_HOLDEM = 110;
	const int DEFAULT_OPTION_NO_OMAHA = 54;

	public enum eRIGHT_TAB
	{
		eRIGHT_BUDDY = 0,
		eRIGHT_OPTION,
		eRIGHT_CHANNELINFO,
		eRIGHT_SPORT,
	}

	/// <summary>
	/// Starts at channel info, so a first OnRightWindowTab call with that tab returns without
	/// touching any tab object.
	/// </summary>
	eRIGHT_TAB _eTabOld = eRIGHT_TAB.eRIGHT_CHANNELINFO;

	/// <summary>
	/// Orders tables by seed money from highest to lowest, and equal seeds compare as 0; for seeds
	/// 100 and 500 Compare returns 1, which puts 500 first.
	/// </summary>
	private class CmpTableSeedMoneyReverse : IComparer<GameTable>
	{
		public int Compare(GameTable lhs, GameTable rhs)
		{
			if (lhs.sOption.n64SeedMoney < rhs.sOption.n64SeedMoney)
			{
				return 1;
			}
			else if (lhs.sOption.n64SeedMoney > rhs.sOption.n64SeedMoney)
			{
				return -1;
			}
			return 0;
		}
	}

	void Start()
	{
        ApiGameMarkUserList();
    }


    /// <summary>
    /// GameMarkUserList API 호출
    /// </summary>
    void ApiGameMarkUserList()
    {
        string strUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_GameMarkUserList);
        // DownManager calls back by method name on this gameObject, so these strings must keep
        // matching the callback methods below.
        DownManager.Add(EDownManagerType.API, strUrl, false, gameObject, "CBApiMarkUserList", "CBApiFailMarkUserList");
    }

    /// <summary>
    /// Reads the FP array by position: entry 0 holds TeamPro, 1 POY, 2 FCOP and 3 Queen, each a
    /// list of user keys. The shared dictionary is cleared only on ResultCode 0, so a non-zero code
    /// keeps the previous marks and shows the code in an error popup.
    /// </summary>
    void CBApiMarkUserList(CDownManagerItem item)
    {
        JSONNode xmlBody = JSONNode.Parse(item.objDownloaded as string);
        if (xmlBody == null)
            return;

        int ret = xmlBody["ResultCode"].AsInt;
        if (ret == 0)
        {
            GameManager.Instance._listGameMarkFP.Clear();

            JSONNode jsonChannel = xmlBody["FP"];

            JSONNode teampro_list = jsonChannel[0]["TeamPro"];
            JSONNode poy_list = jsonChannel[1]["POY"];
            JSONNode fcop_list = jsonChannel[2]["FCOP"];
            JSONNode queen_list = jsonChannel[3]["Queen"];

            for (int i = 0; i < poy_list.Count; i++)
            {
                AddMarkUser(ref GameManager.Instance._listGameMarkFP, poy_list[i].AsInt, Define.eGMAEUSER.GAMEUSER_POY);
            }
            for (int i = 0; i < fcop_list.Count; i++)
            {
                AddMarkUser(ref GameManager.Instance._listGameMarkFP, fcop_list[i].AsInt, Define.eGMAEUSER.GAMEUSER_FCOP);
            }
            for (int i = 0; i < queen_list.Count; i++)
            {
                AddMarkUser(ref GameManager.Instance._listGameMarkFP, queen_list[i].AsInt, Define.eGMAEUSER.GAMEUSER_QUEEN);
            }
            // TeamPro is written last, so a user in another list too keeps the TeamPro mark the seats show.
            for (int i = 0; i < teampro_list.Count; i++)
            {
                AddMarkUser(ref GameManager.Instance._listGameMarkFP, teampro_list[i].AsInt, Define.eGMAEUSER.GAMEUSER_TEAMPRO);
            }
        }
        else
        {
            PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), ret));
        }
    }

    /// <summary>
    /// Inserts or overwrites, so the last call for a key wins. For example, key 7 added as POY and
    /// then as TeamPro ends as TeamPro. A null dictionary is logged and ignored.
    /// </summary>
    void AddMarkUser(ref Dictionary<int, Define.eGMAEUSER> __dic, int __iUsnKey, Define.eGMAEUSER __eGameUser)
    {
        if(__dic == null)
        {
            Debug.LogError("AddMarkUser failed. dictionary param is null.");
            return;
        }

        if (!__dic.ContainsKey(__iUsnKey))
        {
            __dic.Add(__iUsnKey, __eGameUser);
        }
        else
        {
            __dic[__iUsnKey] = __eGameUser;
        }
    }

    void CBApiFailMarkUserList()
    {

    }

    void ApiAD()
	{
		string strCurLang = Util.GetLanguageCode();
		// Sends Position=2 plus the bundle version; ApiOpeningPopup uses the same address with
		// Position=1 and no version.
		string strResult = string.Format("Position=2&Lang={0}&clientVersion={1}", strCurLang, GlobalDefine.iBundleVersion);
		string strUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_OpeningBannerPopup, strResult);
		DownManager.Add(EDownManagerType.API, strUrl, false, gameObject, "CBApiBannerList", "CBApiFailBannerList");
	}

	//////////////////////////////////////////////////////////////////////////
	/// For Opening 2016/7/18
	//////////////////////////////////////////////////////////////////////////

	//! 팝업 정보 api 호출
	public void ApiOpeningPopup()
	{
		string strCurLang = Util.GetLanguageCode();
		string strResult = string.Format("Position=1&Lang={0}", strCurLang);
		string strUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_OpeningBannerPopup, strResult);
		DownManager.Add(EDownManagerType.API, strUrl, false, gameObject, "CBApiOpeningPopup", "CBApiFailOpeningPopup");
	}

	/// <summary>
	/// Reports the banner order as registered even when the request fails, with no popups added.
	/// </summary>
	void CBApiFailOpeningPopup()
	{
		ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.OPEN_BANNER);
	}

	/// <summary>
	/// On Result 0 it rebuilds LobbyManager.listEventPop from scratch, sorts it highest SortNum
	/// first, and queues each entry on PopupManager in that order. OnClickBanner later looks up
	/// entries through LobbyManager.FindEventPopInfo.
	/// </summary>
	void CBApiOpeningPopup(CDownManagerItem item)
	{
		string strResult = item.objDownloaded as string;
		Debug.Log(string.Format("CBApiOpeningPopup => {0}", strResult));
		JSONNode jsonBody = JSONNode.Parse(strResult);
		if (jsonBody == null)
			return;

		int iResult = jsonBody["Result"].AsInt;
		if (iResult == 0)
		{
			LobbyManager.Instance.listEventPop.Clear();

			JSONNode jsonBanner = jsonBody["Banner"];
			for (int i = (jsonBanner.Count - 1); i >= 0; i--)
			{
				// 1행씩 읽는다
				int iNo = jsonBanner[i]["BannerSeq"].AsInt;
				string strImg = jsonBanner[i]["BannerImage"].Value;
				int iType = jsonBanner[i]["BannerType"].AsInt;
				string strContent = jsonBanner[i]["BannerContent"].Value;
				int iSortNum = jsonBanner[i]["SortNum"].AsInt;

				EventPopInfo info = new EventPopInfo(iNo, strImg, iType, strContent, iSortNum);

				LobbyManager.Instance.listEventPop.Add(info);
				Debug.Log("CBApiOpeningPopup url:" + strImg);
			}

			// 큰게 먼저오게끔 정렬한다.
			LobbyManager.Instance.listEventPop.Sort(delegate (EventPopInfo lhs, EventPopInfo rhs)
			{
				// Negating CompareTo makes the sort descending: for SortNum 5 and 2 it returns -1,
				// so 5 comes first.
				return -lhs.iSortNum.CompareTo(rhs.iSortNum);
			});

			for (int i = 0; i < LobbyManager.Instance.listEventPop.Count; i++)
			{
				PopupManager.Instance.AddOrderOpenBannerPopup(LobbyManager.Instance.listEventPop[i].iNo, LobbyManager.Instance.listEventPop[i].strImg, LobbyManager.Instance.listEventPop[i].iType, LobbyManager.Instance.listEventPop[i].strContent, false, LobbyManager.Instance.listEventPop[i].iSortNum);
			}
			ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.OPEN_BANNER);
		}
		else
		{
			// On a non-zero Result, the banner order is registered only from the error popup's
			// callback.
			PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), iResult),
				() =>
				{
					ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.OPEN_BANNER);
				});
		}
	}

	/// <summary>
	/// Each run swaps the visible slot. The old slot tweens x from 0 to -418 and the new one from
	/// 418 to 0, so with _bActiveAD at 0, slot 1 slides in and becomes active. The new slot gets
	/// the next texture. After eight seconds the coroutine starts itself again, so it keeps running
	/// until this component's coroutines are stopped.
	/// </summary>
	IEnumerator IEADRotation()
	{
		byte temp = _bActiveAD;
		_bActiveAD = (byte)(_bActiveAD == 0 ? 1 : 0);

		TweenPosition old = goAD[(int)temp].GetComponent<TweenPosition>();
		TweenPosition current = goAD[(int)_bActiveAD].GetComponent<TweenPosition>();

		old.enabled = true;
		old.from = new Vector3(0.0f, 0.0f, 0.0f);
		old.to = new Vector3(-418.0f, 0.0f, 0.0f);
		old.ResetToBeginning();

		current.enabled = true;
		current.from = new Vector3(418.0f, 0.0f, 0.0f);
		current.to = new Vector3(0.0f, 0.0f, 0.0f);
		current.ResetToBeginning();

		UITexture oldTex = goAD[temp].GetComponent<UITexture>();
		UITexture currentTex = goAD[_bActiveAD].GetComponent<UITexture>();
		if (currentTex != null && _listADTexture.Count > 0)
		{
			currentTex.mainTexture = _listADTexture[_bTexIndex];
			// OnClickBanner reads this name back with int.Parse, so it must stay numeric.
			currentTex.gameObject.name = _bTexIndex.ToString();
			_bTexIndex++;
			// With three textures, the shown indices go 0, 1, 2, 0.
			if (_bTexIndex >= _listADTexture.Count)
			{
				_bTexIndex = 0;
			}
		}

		yield return YieldCache.WaitForSeconds(8.0f);

		StartCoroutine("IEADRotation");
	}

	void CBApiFailBannerList()
	{
	}

	/// <summary>
	/// Appends to _listBannerInfo without clearing it, sorts the list highest SortNum first, then
	/// starts the texture downloads. A non-zero Result only shows the code in a popup, so no
	/// downloads, opening popups or carousel follow.
	/// </summary>
	void CBApiBannerList(CDownManagerItem item)
	{
		string strResult = item.objDownloaded as string;
        Debug.Log(string.Format("CBApiBannerList => {0}", strResult));
		JSONNode jsonBody = JSONNode.Parse(strResult);
		if (jsonBody == null)
			return;

		int iResult = jsonBody["Result"].AsInt;
		if (iResult == 0)
		{
			JSONNode jsonBanner = jsonBody["Banner"];
			for (int i = 0; i < jsonBanner.Count; i++)
			{
				// 1행씩 읽는다
				int iNo = jsonBanner[i]["BannerSeq"].AsInt;
				string strImg = jsonBanner[i]["BannerImage"].Value;
				int iType = jsonBanner[i]["BannerType"].AsInt;
				string strContent = jsonBanner[i]["BannerContent"].Value;
				int iSortNum = jsonBanner[i]["SortNum"].AsInt;
				Debug.Log("CBApiBannerList No:" + iNo + " url:" + strImg + " iType:" + iType + " Content:" + strContent);

				EventPopInfo info = new EventPopInfo(iNo, strImg, iType, strContent, iSortNum);
				_listBannerInfo.Add(info);
			}
			// 큰게 먼저오게끔 정렬한다.
			_listBannerInfo.Sort(delegate (EventPopInfo lhs, EventPopInfo rhs)
			{
				return -lhs.iSortNum.CompareTo(rhs.iSortNum);
			});
			WebADLoad();
		}
		else
		{
			PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), iResult));
		}
	}

	void WebADLoad()
	{
		StartCoroutine("IETextureWebLoad");
	}

	////! Lobby banner 버튼 event
	public void OnClickBanner()
	{
		// Only Normal banners act. Their content must parse as an integer (int.Parse throws
		// otherwise); it is used to look up LobbyManager's event info. That info is queued as a
		// popup with the flag set to true and shown at once through PopupOrderManager. Other
		// banner types do nothing.
		if (_listBannerInfo.Count <= 0)
			return;

		// UIEventTrigger.current is the object that raised the click, and its name is the index
		// IEADRotation wrote.
		int iIndex = int.Parse(UIEventTrigger.current.gameObject.name);
		if (_listBannerInfo.Count < iIndex)
			return;

		EventPopInfo info = _listBannerInfo[iIndex];

		Debug.Log("[neo:g]OnClickBanner Index:" + iIndex);

		switch (info.iType)
		{

            case (int)eBannerTypeCode.BannerType_Normal:
            {
                int iBannerSeq = int.Parse(info.strContent);
                EventPopInfo tempInfo = LobbyManager.Instance.FindEventPopInfo(iBannerSeq);
                if (tempInfo != null)
                {
                    PopupManager.Instance.AddOrderOpenBannerPopup(tempInfo.iNo, tempInfo.strImg, tempInfo.iType, tempInfo.strContent, true, tempInfo.iSortNum);
                    ClassSingleton<PopupOrderManager>.Instance.PopupOrderDequeue();//배너 출력
                }
            }
            break;

			case (int)eBannerTypeCode.BannerType_UserComment:
				break;
			case (int)eBannerTypeCode.BannerType_ChargingCompleteEvt:
			case (int)eBannerTypeCode.BannerType_ChargingCompleteGift:
			case (int)eBannerTypeCode.BannerType_OnlineCountCheckGift:
            break;
			case (int)eBannerTypeCode.BannerType_Postit:
				break;
			case (int)eBannerTypeCode.BannerType_TourPage:
				break;
		}
	}

	/// <summary>
	/// Downloads each banner image in turn and yields one frame between items; a failed download is
	/// logged and skipped. The opening popups are requested and the carousel started only after the
	/// whole list is done, so every texture that loaded is already in _listADTexture.
	/// </summary>
	IEnumerator IETextureWebLoad()
	{
		foreach (EventPopInfo info in _listBannerInfo)
		{
			string url = info.strImg;
			WWW download = new WWW(url);
			yield return download;

			if (download.error != null && download.error.Length > 0)
			{
				Debug.LogError("Error TextureWebLoad::IEDownLoad Msg:" + download.error + " url:" + url);
			}
			else
			{
				try
				{
					_listADTexture.Add(download.texture);
				}

				catch (Exception ex)
				{
					Debug.Log("Texturemanager::WebDownload Error :" + ex);
				}
			}

			// Releases each request before the next download begins.
			download.Dispose();
			download = null;

			yield return null;
		}

		ApiOpeningPopup();
		StartCoroutine("IEADRotation");
	}

	/// <summary>
	/// Plays the lobby button sound, then acts on the clicked object's name. Cancel, TestButton and
	/// unlisted names only play the sound; Hide deactivates the parent and Close destroys it.
	/// </summary>
	public void OnLobbyButton()
	{
		Debug.Log("OnLobbyButton ButtonName:" + UIButton.current.name);
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		switch (UIButton.current.name)
		{
			case "Hide":
				{
					UIButton.current.transform.parent.gameObject.SetActive(false);
				}
				break;
			case "Close":
				Destroy(UIButton.current.transform.parent.gameObject);
				break;
			case "DailyClose":
				{
					UIButton.current.transform.parent.gameObject.SendMessage("dailyChange", SendMessageOptions.DontRequireReceiver);
					// Stores today's date under the key "date" after the parent has been sent
					// dailyChange, which needs no receiver.
					PlayerPrefs.SetString("date", System.DateTime.Today.ToString());
					UIButton.current.transform.parent.gameObject.SetActive(false);
				}
				break;

			case "Btn_Request":
				{
					Facebook.Unity.FB.AppRequest("Fulpot Poker Gogo~!", null, null, null, null,
						null, "Play Friend Smash with me", appRequestCallback);
				}
				break;

			case "Quit":
				Application.Quit();
				break;
			case "Cancel":
				break;
			case "TestButton":
				break;
			case "Btn_Playnow":
				Process_PlayNow();
				break;
			case "Btn_TournaTicket":
				goTournaTicketList.SetActive(true);
				break;
			case "Btn_Notice":
				goMessage.SetActive(true);
				break;
		}
	}

	public void Error_FriendMatch(byte bErrorCode)
	{
		// Only the wrong-number and full-room codes show a toast; other codes do nothing.
		switch ((LMSC_FreeRoomInfoRes.eCode)bErrorCode)
		{
			case LMSC_FreeRoomInfoRes.eCode.WRONG_NUMBER:
				Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_SOCIAL_PRIVATE_ALERT_ERROR_WORNG_NUMBER"), ToastPopup.ePos.ePos_Center);
				Debug.Log("Wrong Number");
				break;
			case LMSC_FreeRoomInfoRes.eCode.FULL_ROOM:
				Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_POPUP_SOCIAL_PRIVATE_ALERT_CANT_NO_ROOM"), ToastPopup.ePos.ePos_Center);
				Debug.Log("Limit");
				break;
		}
	}


	/// <summary>
	/// The player's total account balance and the selected lobby tab pick a table option; any other
	/// tab is logged and treated as Hold'em. Options of that type are sorted by seed ascending
	/// before LobbyManager.RecommendSearchChannel chooses one, and a fixed default number is used
	/// if it finds none. Missing TableOptions data ends the call without joining.
	/// </summary>
	public void Process_PlayNow()
	{
		long lmyMoney = GlobalData.GetDBLoginInfo().n64TotalAccount;
		Debug.Log("ProcessLobby::Process_PlayNow MyMoney:" + lmyMoney);

		TableOptions options = DataHelper.Instance().Find<TableOptions>();
		if (options == null) return;

		// Lobby Info에서 선택되어진 Option Type을 가져옴
		byte eOptionType = (byte)0;
		switch (LobbyManager.Instance.LobbyTabKind)
		{
			case LobbyManager.eLobby_Tab_Type.Tab_Holdem:
				eOptionType = OPTION_TYPE_HOLDEM;
				break;

			case LobbyManager.eLobby_Tab_Type.Tab_Omaha:
				eOptionType = OPTION_TYPE_OMAHA;
				break;

			default:
				eOptionType = OPTION_TYPE_HOLDEM;
				Debug.LogError(LobbyManager.Instance.LobbyTabKind + " is wrong.");
				break;
		}

		List<TableOption> listOption = options.GetList(eOptionType);
		listOption.Sort(AssignManager.Instance.Sort_OptionSeed_Ascending);

		int iRecommendOptionNo = 0;

		TableOption pOptionInfo = LobbyManager.Instance.RecommendSearchChannel(lmyMoney, eOptionType, listOption);
		if (pOptionInfo == null)
			iRecommendOptionNo = (eOptionType == OPTION_TYPE_HOLDEM || eOptionType == 15) ? DEFAULT_OPTION_NO_HOLDEM : DEFAULT_OPTION_NO_OMAHA;
		else
			iRecommendOptionNo = pOptionInfo.wTableOptionNo;

		Debug.Log("ProcessLobby:: iRecommendOptionNo:" + iRecommendOptionNo);

		LobbyManager.Instance.OnJoinRecommendTable(iRecommendOptionNo);
	}

	private void appRequestCallback(IAppRequestResult result)
	{
		
	}

	/// <summary>
	/// Ignores a repeat of the current tab. Otherwise it deactivates every tab object and activates
	/// the one at the tab's index. The sports rules list is hidden for the first three tabs but
	/// left as it is for the sport tab.
	/// </summary>
	public void OnRightWindowTab(eRIGHT_TAB eTab)
	{
		if (eTab == _eTabOld)
			return;
		else
			_eTabOld = eTab;

		foreach (GameObject goTab in goRightTap)
			goTab.SetActive(false);

		switch (eTab)
		{
			case eRIGHT_TAB.eRIGHT_BUDDY:
				goRightTap[(int)eRIGHT_TAB.eRIGHT_BUDDY].SetActive(true);
				goSportsRulesList.SetActive(false);
				break;
			case eRIGHT_TAB.eRIGHT_OPTION:
				goRightTap[(int)eRIGHT_TAB.eRIGHT_OPTION].SetActive(true);
				goSportsRulesList.SetActive(false);
				break;
			case eRIGHT_TAB.eRIGHT_CHANNELINFO:
				goRightTap[(int)eRIGHT_TAB.eRIGHT_CHANNELINFO].SetActive(true);
				goSportsRulesList.SetActive(false);
				break;
			case eRIGHT_TAB.eRIGHT_SPORT:
				goRightTap[(int)eRIGHT_TAB.eRIGHT_SPORT].SetActive(true);
				break;
		}
	}

    /// <summary>
    /// Hides the button's parent only when the clicked button is Btn_Register, then requests
    /// tournament lobby info for LobbyManager's tournament room in every case.
    /// </summary>
    public void TournamentInfo()
	{
		if (UIButton.current.name == "Btn_Register")
			UIButton.current.transform.parent.gameObject.SetActive(false);

		SendPacketManager.Send_LMCS_TMLobbyInfoReq(LobbyManager.Instance.iTournaRoomNo);
	}
}
