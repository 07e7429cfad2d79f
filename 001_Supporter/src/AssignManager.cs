/*
 * Helper MonoBehaviour that callers reach through a static instance, which is found lazily in the
 * scene. It holds an inspector-filled list of action emoticons. A server response overwrites their
 * chip cost and sort order, then runs a stored callback and sets a loaded flag. It creates, shows
 * and destroys one dummy lobby user object, adds NGUI tweens that remove themselves, and offers
 * comparison methods for sorting table lists. It also sends web requests for card back, best hand,
 * daily quest and bonus spin data, stores the results in GameManager or other singletons, and in
 * Update forwards back-key presses to some scenes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AssignManager : MonoBehaviour
{
	public enum ACTION_MOVE_TYPE
	{
		TYPE_A,
		TYPE_B
	}

	/// <summary>
	/// One action emoticon entry. index is matched against the number taken from the server's
	/// EmoticonIndex, and only SortNum and GameChips are replaced by that response; the other
	/// fields keep their inspector values.
	/// </summary>
	[Serializable]
	public struct DataAcionEmoticon
	{
		public int index;

		public ACTION_MOVE_TYPE actionMoveType;

		public GameObject refPrefab;

		/// <summary>
		/// AdminPageHoldemWeb -> GameData -> ActionEmoticonInfo 테이블 ⓘ SortNum 값
		/// </summary>
		public int SortNum;

		/// <summary>
		/// AdminPageHoldemWeb -> GameData -> ActionEmoticonInfo 테이블 ⓘ GameChips 값
		/// </summary>
		public int GameChips;

        /// <summary>
        /// 액션 이모티콘당 사운드 타입
        /// </summary>
        public AudioModelEffect.E_Effect type;
	}

	[HeaderAttribute("┌ ActionEmoticon Guide ┐")]
	public GameObject _refActionEmoticonGuide;

	/// <summary>
	/// Filled in the inspector. Because this is a list of structs, an entry must be copied out,
	/// changed and written back by position, as CBApiActionEmoticonList does.
	/// </summary>
	[SerializeField] private List<DataAcionEmoticon> listActionEmoticon = new List<DataAcionEmoticon>();
	/// <summary>
	/// Set to true only after a successful response has been mapped and the callback has run.
	/// </summary>
	private bool _IsActionEmoticonInit;
	/// <summary>
	/// Holds only the latest callback passed to OnApiActionEmoticonListReq, so a second request
	/// sent before the first response replaces the earlier callback.
	/// </summary>
	private Action _ActionFunc;

	/// <summary>
	/// OMC보다 prefab배포가 늦게되면 null일 수 있기 때문에 inspector에 프리팹을 넣어놓음
	/// </summary>
	[HeaderAttribute("┌ Prefab _RefDummyUserInfo  ┐")]
	public GameObject _RefDummyUserInfo;

	/// <summary>
	/// Created once by InitDummyUserInfo and cleared by HideDummyUserInfo(true); the Open and Hide
	/// wrappers do nothing while it is null.
	/// </summary>
	public DummyUserInfo _DummyUserInfo;

	public GameObject _refPanelSimpleCurtain;

	private static AssignManager _instance;

	/// <summary>
	/// Searches with FindObjectOfType whenever the cached reference is null or points to a
	/// destroyed object, so it returns null when no AssignManager exists in the scene.
	/// </summary>
	public static AssignManager Instance
	{
		get
		{
			if (!_instance)
				_instance = FindObjectOfType(typeof(AssignManager)) as AssignManager;

			return _instance;
		}
	}

	public GameObject goCard;
	public GameObject goChip;
	public GameObject goWinMoney;

	public GameObject refSimpleCurtain;

	public Texture texBaseAvata;

	public List<GameObject> listEmoticon = new List<GameObject>();

	public int iListNum = 0;
	public GameObject goTableList = null;

	public bool bTryToLeaveGameRoom = false;

	public bool bOption = false;
	public bool bAutoSwitch = false;

	public GameObject goTempBack = null;

	/// <summary>
	/// Thresholds in ascending order starting at 0; many exceed int.MaxValue, which is why the
	/// elements are long.
	/// </summary>
	public long[] uFp_Level = new long[]
	{
		0,
		3000,
		9000,
		18000,
		33000,
		57000,
		97000,
		169000,
		283000,
		450000,
		730000,
		1160000,
		1740000,
		2470000,
		3350000,
		4380000,
		5560000,
		6890000,
		8370000,
		10000000,
		12680000,
		16760000,
		22240000,
		29120000,
		37400000,
		47080000,
		58160000,
		70640000,
		84520000,
		99800000,
		126000000,
		166367000,
		220901000,
		289601000,
		372468000,
		469502000,
		580702000,
		706069000,
		845603000,
		1000970000,
		1292170000,
		1723370000,
		2294570000,
		3005770000,
		3856970000,
		4848170000,
		5979370000,
		7250570000,
		8661770000,
		10212970000,
		12233261000,
		14544461000,
		17146571000,
		20039590000,
		23223518000,
		26698355000,
		30464101000,
		34520756000,
		38868320000,
		43506793000,
		48877253000,
		54695861000,
		60962617000,
		67677521000,
		74840573000,
		82451773000,   // LV.75
		90511122000,
		99018619000,
		107974264000,
		117378057000,
		127569257000,
		138360457000,
		149751657000,
		161742857000,
		174334057000,
		187525257000,  // LV.85
		201316457000,
		215707657000,
		230698857000,
		246290057000,
		262681257000,
		279972457000,
		298163657000,
		317254857000,
		337246057000,
		358137257000,  // LV.95
		379928457000,
		402619657000,
		426210857000,
		450702057000,
		476493257000,
		504084457000,
		533475657000,
		564666857000,
		597658057000,
		632449257000,  // LV.105
		669040457000,
		707431657000,
		747622857000,
		789614057000,
	};

	public List<TableOption> lTableOption = new List<TableOption>();

	public enum EventStatus
	{
		END = 0,
		LIVE,
		EXCHANGE,
		WAIT
	}
	public EventStatus eventStatus;

	public enum SpecialOfferStatus
	{
		END = 0,
		LIVE 
	}
	public SpecialOfferStatus offerStatus;

	/// <summary>
	/// Name given to the curtain child so that CreateSimpleCurtain can find an existing curtain
	/// under the same parent.
	/// </summary>
	private string strSimpleCurtainName = "refSimpleCurtain";

	/// <summary>
	/// AdminPageHoldemWeb -> GameData -> ActionEmoticonInfo 테이블 ⓘ 연결된 프리팹 반환
	/// </summary>
	public GameObject GetActionEmoticon(int iIdx)
	{
		// FindIndex returns the first entry with this index, so a duplicate index later in the
		// inspector list is never returned.
		int findIndex = listActionEmoticon.FindIndex(
			delegate (DataAcionEmoticon data) { return (data.index == iIdx); }
			);
		if (findIndex >= 0)
			return listActionEmoticon[findIndex].refPrefab;

		return null;
	}

	/// <summary>
	/// 프리팹 이름에 해당하는 액션 이모티콘의 이동 타입 반환
	/// </summary>
	/// <returns></returns>
	public ACTION_MOVE_TYPE GetMoveType(string refPrefabName)
	{
		// Matches by prefab name rather than by index; when nothing matches, TYPE_A is returned as
		// the fallback.
		int findIndex = listActionEmoticon.FindIndex(
			delegate (DataAcionEmoticon data) { return (data.refPrefab.name.Equals(refPrefabName)); }
			);
		if (findIndex >= 0)
			return listActionEmoticon[findIndex].actionMoveType;

		return ACTION_MOVE_TYPE.TYPE_A;
	}

	/// <summary>
	/// 서버 API에서 ActionEmoticonInfo 로드 여부 반환
	/// </summary>
	public bool GetIsActionEmoticonInit()
	{
		return _IsActionEmoticonInit;
	}

	/// <summary>
	/// AdminPageHoldemWeb -> GameData -> ActionEmoticonInfo 테이블 ⓘ GameChips 값 반환
	/// </summary>
	public int GetGameChip(int index)
	{
		// -1 signals that no entry has this index.
		int idx = listActionEmoticon.FindIndex(data => data.index == index);
		if (idx < 0)
			return -1;

		return listActionEmoticon[idx].GameChips;
	}

	/// <summary>
	/// AdminPageHoldemWeb -> GameData -> ActionEmoticonInfo 테이블 ⓘ SortNum 값 반환
	/// </summary>
	/// <returns></returns>
	public int GetSortNum(int index)
	{
		int idx = listActionEmoticon.FindIndex(data => data.index == index);
		if (idx < 0)
			return -1;

		return listActionEmoticon[idx].SortNum;
	}

	/// <summary>
	/// 특정 액션 이모티콘의 사운드 플레이
	/// </summary>
	/// <param name="refPrefabName"></param>
	public void PlaySoundActionEmoticon(string refPrefabName)
	{
		// No sound plays when no entry has a prefab with this name.
		int idx = listActionEmoticon.FindIndex(data => data.refPrefab.name.Equals(refPrefabName));
		if (idx >= 0)
			Singleton<AudioManager>.Instance.EFFECT.Play(listActionEmoticon[idx].type, 0, 0f);
	}

	/// <summary>
	/// AdminPageHoldemWeb -> GameData -> ActionEmoticonInfo 테이블 값 API 요청하고 응답 시, 데이터 매핑
	/// </summary>
	public void OnApiActionEmoticonListReq(Action ActionFunc)
	{
		_ActionFunc = ActionFunc;

		API_ActionEmoticon_Req req = new API_ActionEmoticon_Req();
		Singleton<APIManager>.Instance.SendAPI<API_ActionEmoticon_Res>(req, CBApiActionEmoticonList, APIManager.eParamType.Segment);
	}

	/// <summary>
	/// AdminPageHoldemWeb -> GameData -> ActionEmoticonInfo 테이블 값 API 응답 후 데이터 매핑
	/// </summary>
	public void CBApiActionEmoticonList(API_ActionEmoticon_Res res)
	{
		// A non-zero Result leaves the list and the loaded flag unchanged, and the stored callback
		// is not invoked.
		if (0 != res.Result)
			return;

		res.PrintLog();

		for (int i = 0; i < res.ActionEmoticonList.Length; i++)
		{
			// For example "Action_Emoticon12" becomes "12" and then 12; a remainder that is not a
			// number makes int.Parse throw, which stops the loop.
			int idx = int.Parse(res.ActionEmoticonList[i].EmoticonIndex.Replace("Action_Emoticon", ""));	// 문자열을 정수로,,
			int findIndex = listActionEmoticon.FindIndex(delegate (DataAcionEmoticon data) { return (data.index == idx); });    // Local 생성 로드를 위해서,,
			// Server entries with no matching local index are skipped, so the response can only
			// update emoticons already present in the inspector list.
			if (findIndex >= 0)
			{
				DataAcionEmoticon data = listActionEmoticon[findIndex];
				data.GameChips = res.ActionEmoticonList[i].GameChips;
				data.SortNum = res.ActionEmoticonList[i].SortNum;

				// The struct was copied out of the list, so it must be written back or the change
				// is lost.
				listActionEmoticon[findIndex] = data;
			}
		}

		// The callback runs before the flag is set, so GetIsActionEmoticonInit still returns false
		// inside it on the first load.
		if (null != _ActionFunc)
		{
			_ActionFunc();
		}

		_IsActionEmoticonInit = true;
	}

	/// <summary>
	/// 가상 로비유저 초기화
	/// </summary>
	public void InitDummyUserInfo(Transform parentTopLeft, Vector3 offSet)
	{
		// Instantiates only once; later calls are ignored until HideDummyUserInfo(true) clears the
		// instance, and nothing happens if no prefab is assigned.
		if (null != _RefDummyUserInfo && null == _DummyUserInfo)
		{
			_DummyUserInfo = Instantiate(_RefDummyUserInfo).GetComponent<DummyUserInfo>();
			_DummyUserInfo.InitDummyUserInfo(parentTopLeft, offSet);
		}
	}

	/// <summary>
	/// 가상 로비유저 초기화 체크 유무
	/// </summary>
	/// <returns></returns>
	public bool CheckDummyUserInfo()
	{
		return (null != _RefDummyUserInfo && null != _DummyUserInfo);
	}

	/// <summary>
	/// 가상 로비유저 open
	/// </summary>
	public void OpenDummyUserInfo(double chip = 0)
	{
		if (null != _DummyUserInfo)
			_DummyUserInfo.OpenDummyUserInfo(chip);
	}

	/// <summary>
	/// 가상 로비유저 가감 효과,, 문자열로,,
	/// </summary>
	public void OpenDummyUserInfoEffect(string chip = null)
	{
		if (null != _DummyUserInfo)
			_DummyUserInfo.OpenDummyUserInfoEffect(chip);
	}

	/// <summary>
	/// 가상 로비유저 가감 효과
	/// </summary>
	public void OpenDummyUserInfoEffectToString(long chip = 0)
	{
		if (null != _DummyUserInfo)
			_DummyUserInfo.OpenDummyUserInfoEffectToString(chip);
	}

	/// <summary>
	/// 가상 로비유저 가감 효과
	/// </summary>
	public void OpenDummyDeductChipEffect(long Account, long PlayMoney, long CapMoney)
	{
		if (null != _DummyUserInfo)
			_DummyUserInfo.OpenDummyDeductChipEffect(Account, PlayMoney, CapMoney);
	}

	/// <summary>
	/// 가상 로비유저 close
	/// </summary>
	public void HideDummyUserInfo(bool isDelete = false)
	{
		if (null != _DummyUserInfo)
		{
			_DummyUserInfo.HideDummyUserInfo();
			// Destroying and nulling the instance lets a later InitDummyUserInfo create a fresh
			// one.
			if (isDelete)
			{
				Util.SafeDestroy(_DummyUserInfo.gameObject);
				_DummyUserInfo = null;
			}
		}
	}

	public GameObject CreateSimpleCurtain(GameObject goParent, Action cbClose)
	{
		// Allows at most one curtain per parent: an existing child with this name is returned as
		// it is, and the cbClose passed in this call is not applied to it.
		Transform tfChild = goParent.transform.Find(strSimpleCurtainName);

		if (tfChild == null)
		{
			GameObject goChild = NGUITools.AddChild(goParent, refSimpleCurtain);
			goChild.name = strSimpleCurtainName;
			goChild.GetComponent<SimpleCurtain>().SetCurtain(cbClose);
			return goChild;
		}
		else
		{
			return tfChild.gameObject;
		}
	}

	#region Common Tween Function

	public void SetTweenScale(GameObject go)
	{
		// Each tween helper adds a new tween component and schedules its removal; here the 0.1 s
		// scale tween is removed after 1 s.
		TweenScale anim = go.AddComponent<TweenScale>();
		anim.from = new Vector3(0.1f, 0.1f, 0.1f);
		anim.to = new Vector3(1.0f, 1.0f, 1.0f);
		anim.duration = 0.1f;

		Destroy(anim, 1.0f);
	}

	public void SetTweenPosition(GameObject go, GameObject goPos)
	{
		TweenPosition anim = go.AddComponent<TweenPosition>();
		anim.from = go.transform.localPosition;
		anim.to = goPos.transform.localPosition;
		anim.duration = 0.3f;

		Destroy(anim, 1.0f);
	}

	public void SetTweenPosition(GameObject go, Vector3 from, Vector3 to, float duration)
	{
		TweenPosition anim = go.AddComponent<TweenPosition>();
		anim.from = from;
		anim.to = to;
		anim.duration = duration;

		// Removal waits 0.1 s past the tween's duration so the tween can finish; for example,
		// duration 0.5 removes the component at 0.6 s.
		Destroy(anim, duration + 0.1f);
	}

	public void SetTweenAnpha(GameObject go, float f1, float f2)
	{
		TweenAlpha anim = go.AddComponent<TweenAlpha>();
		anim.from = f1;
		anim.to = f2;
		anim.duration = 0.3f;

		Destroy(anim, 1.0f);
	}
	
	public void SetTweenAnpha(GameObject go, float f1, float f2, float duration)
	{
		TweenAlpha anim = go.AddComponent<TweenAlpha>();
		anim.from = f1;
		anim.to = f2;
		anim.duration = duration;

		Destroy(anim, duration + 0.1f);
	}
	#endregion

	#region Quick_Sort

	/// <summary>
	/// Comparison for List.Sort that puts lower seed money first and returns 0 for equal values.
	/// </summary>
	public int Sort_OptionSeed_Ascending(TableOption optionItem1, TableOption optionItem2)
	{
		if (optionItem1.n64SeedMoney > optionItem2.n64SeedMoney)
		{
			return 1;
		}
		else if (optionItem1.n64SeedMoney < optionItem2.n64SeedMoney)
		{
			return -1;
		}

		return 0;
	}

	/// <summary>
	/// Mirror of the ascending comparison that puts higher seed money first.
	/// </summary>
	public int Sort_OptionSeed_Descending(TableOption optionItem1, TableOption optionItem2)
	{
		if (optionItem1.n64SeedMoney < optionItem2.n64SeedMoney)
		{
			return 1;
		}
		else if (optionItem1.n64SeedMoney > optionItem2.n64SeedMoney)
		{
			return -1;
		}

		return 0;
	}

	public int Sort_QuarevanMoney_Ascending(MS_QuarevanOption optionItem1, MS_QuarevanOption optionItem2)
	{
		// Compares the total money per table. For example, 6 seats at 1000 gives 6000 and sorts
		// before 4 seats at 2000, which gives 8000.
		long nTotal1 = optionItem1.bMaxSeat * optionItem1.n64RegisterMoney;
		long nTotal2 = optionItem2.bMaxSeat * optionItem2.n64RegisterMoney;

		if (nTotal1 > nTotal2)
		{
			return 1;
		}
		else if (nTotal1 < nTotal2)
		{
			return -1;
		}

		return 0;
	}

	public int Sort_QuarevanMoney_Descending(MS_QuarevanOption optionItem1, MS_QuarevanOption optionItem2)
	{
		long nTotal1 = optionItem1.bMaxSeat * optionItem1.n64RegisterMoney;
		long nTotal2 = optionItem2.bMaxSeat * optionItem2.n64RegisterMoney;

		if (nTotal1 < nTotal2)
		{
			return 1;
		}
		else if (nTotal1 > nTotal2)
		{
			return -1;
		}

		return 0;
	}

	/// <summary>
	/// Higher big blind comes first, then more seats. Blinds of 100 and 200 put the 200 table
	/// first; equal blinds with 6 and 9 seats put the 9-seat table first.
	/// </summary>
	public int Quick_Sort(GameTable _gtList1, GameTable _gtList2)
	{
		if (_gtList1.BBlindMoney < _gtList2.BBlindMoney)
		{
			return 1;
		}
		else if (_gtList1.BBlindMoney == _gtList2.BBlindMoney)
		{
			if (_gtList1.bSeatCount < _gtList2.bSeatCount)
				return 1;
			else if (_gtList1.bSeatCount == _gtList2.bSeatCount)
				return 0;
			else
				return -1;
		}
		else
		{
			return -1;
		}
	}

	/// <summary>
	/// Orders tables by big blind from low to high. Ties are broken by seat count and by the QUAREVAN
	/// bit (8) of bSINo.
	/// </summary>
	public int Quick_Sort_Descending(GameTable _gtList1, GameTable _gtList2)
	{
		if (_gtList1.BBlindMoney < _gtList2.BBlindMoney)
		{
			return -1;
		}
		else if (_gtList1.BBlindMoney == _gtList2.BBlindMoney)
		{
			//QUAREVAN Check
			if (!Define.BITCOMPAREEQUAL(_gtList1.bSINo, 8u) && !Define.BITCOMPAREEQUAL(_gtList2.bSINo, 8u))
			{
				// When neither table has bit 8, the table with fewer seats comes first.
				if (_gtList1.bSeatCount < _gtList2.bSeatCount)
					return -1;
				else if (_gtList1.bSeatCount == _gtList2.bSeatCount)
					return 0;
				else
					return 1;
			}
			else if (Define.BITCOMPAREEQUAL(_gtList1.bSINo, 8u) && Define.BITCOMPAREEQUAL(_gtList2.bSINo, 8u))
			{
				if (_gtList1.bSeatCount < _gtList2.bSeatCount)
					return -1;
				else if (_gtList1.bSeatCount == _gtList2.bSeatCount)
					return 0;
				else
					return 1;
			}
			else if (!Define.BITCOMPAREEQUAL(_gtList1.bSINo, 8u) && Define.BITCOMPAREEQUAL(_gtList2.bSINo, 8u))
			{
				// When only the second table has bit 8 it goes first, and the fall-through -1
				// below puts the first table first when only that table has the bit. So at equal
				// blinds, tables with the bit come before tables without it.
				return 1;
			}
			return -1;
		}
		else
		{
			return 1;
		}
	}

	#endregion

	public GameObject GetEmoticon(int iIdx)
	{
		// Returns null when iIdx is at or past the end of the list.
		if (listEmoticon.Count > iIdx)
			return listEmoticon[iIdx];

		return null;
	}

	public void APIGetCardDeck()
	{
		// The callbacks are handed to DownManager as method-name strings that match the private
		// methods below, so renaming those methods means changing these strings as well.
		string strUrlPath = string.Format("USN={0}", GlobalData.g_iMyUserNo);

		string strParam = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_CardDeckSelect_Get, strUrlPath);
		DownManager.Add(EDownManagerType.API, strParam, false, gameObject, "CBApiGetCardDeck", "CBApiFailGetCardDeck");
	}

	private void CBApiGetCardDeck(CDownManagerItem json)
	{
		string str = json.objDownloaded as string;
		Debug.Log(string.Format("CBApiGetCardDeck => {0}", str));

		SimpleJSON.JSONNode jsonNode = SimpleJSON.JSONNode.Parse(str);

		if (null == jsonNode)
		{
			return;
		}

		// A non-zero ReturnCode leaves the card back file name and the end-date count as they
		// were.
		if (jsonNode["ReturnCode"].AsInt == 0)
		{
			string strReturnMsg = jsonNode["ReturnMsg"].Value;
			int iCardBackSelect = jsonNode["CardDeckNo"].AsInt;
			int iEndDateCount = jsonNode["EndDateCount"].AsInt;

			// The deck number is appended after a fixed prefix; for example, CardDeckNo 3 gives
			// "card_back_003".
			GameManager.Instance.strCardBackFileName = string.Format("card_back_00{0}", iCardBackSelect);
			GameManager.Instance.iCardBackEndDateCount = iEndDateCount;
		}
	}

	private void CBApiFailGetCardDeck()
	{
	}

	public void APISetBestHand(bool isGoldMoneyType, byte bSINo, string strBestHand)
	{
		// Game types 1, 20, 21 and 22 are all sent as 1, so they share one best-hand entry on the
		// server.
		if (bSINo == 1 || bSINo == 20 || bSINo == 21 || bSINo == 22)
		{
			bSINo = 1;
		}

		// The hand text is URL-escaped because it goes into the query string.
		string strUrlPath = string.Format("USN={0}&GameType={1}&Bestcard={2}", GlobalData.g_iMyUserNo, bSINo.ToString(), WWW.EscapeURL(strBestHand));
		string strParam = string.Empty;

		if (isGoldMoneyType)
		{
			strParam = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_BestHand_Gold_Set, strUrlPath);
			DownManager.Add(EDownManagerType.API, strParam, false, gameObject, "CBApiBestHandGoldDownload", "CBApiFailBestHandGoldDownload");
		}
		else
		{
			strParam = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_BestHand_Set, strUrlPath);
			DownManager.Add(EDownManagerType.API, strParam, false, gameObject, "CBApiBestHandDownload", "CBApiFailBestHandDownload");
		}
	}

	private void CBApiBestHandGoldDownload(CDownManagerItem json)
	{
		BestHandDownload(json, true);
	}

	private void CBApiBestHandDownload(CDownManagerItem json)
	{
		BestHandDownload(json, false);
	}

	public void APIGetBestHandDownload()
	{
		string strUrlPath = string.Format("USN={0}", GlobalData.g_iMyUserNo);

		string strParam = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_BestHand_Get, strUrlPath);
		// Sends two independent requests, one normal and one gold; each response reaches
		// BestHandDownload with the matching gold flag.
		DownManager.Add(EDownManagerType.API, strParam, null, false, gameObject, "CBApiBestHandDownload", "CBApiFailBestHandDownload");
        
        string strParamGold = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_BestHand_Gold_Get, strUrlPath);
        DownManager.Add(EDownManagerType.API, strParamGold, null, false, gameObject, "CBApiBestHandGoldDownload", "CBApiFailBestHandGoldDownload");
	}

	private void BestHandDownload(CDownManagerItem json, bool isGoldMoneyType)
	{
		string str = json.objDownloaded as string;

		SimpleJSON.JSONNode jsonNode = SimpleJSON.JSONNode.Parse(str);
		if (null == jsonNode)
		{
			return;
		}

		// Reads only the fixed game-type keys 1, 15, 3, 101, 16, 24 and 25, skips any key that is
		// missing or empty, and saves every hand with eHCP_BACK.
		if (jsonNode["ReturnCode"].AsInt == 0)
		{
			int bSINo;
			string strGameKindHand;
			List<byte> listHand = new List<byte>();
			uint uiGameKind;
			eHCP HCP_Get = eHCP.eHCP_BACK;

			// 텍사스 홀덤
			{
				bSINo = 1;
				strGameKindHand = jsonNode[bSINo.ToString()].Value;
				if (string.IsNullOrEmpty(strGameKindHand) == false)
				{
					// A new list is created for each game type so that every SaveBestHand call
					// receives its own list.
					listHand = new List<byte>();
					uiGameKind = GetApiToHandList(strGameKindHand, ref listHand);

					GameManager.Instance.SaveBestHand(isGoldMoneyType, (byte)bSINo, uiGameKind, listHand, HCP_Get);
				}
			}
			// SSS 카드 1
			{
				bSINo = 15;
				strGameKindHand = jsonNode[bSINo.ToString()].Value;
				if (string.IsNullOrEmpty(strGameKindHand) == false)
				{
					listHand = new List<byte>();
					uiGameKind = GetApiToHandList(strGameKindHand, ref listHand);

					GameManager.Instance.SaveBestHand(isGoldMoneyType, (byte)bSINo, uiGameKind, listHand, HCP_Get);
				}
			}
			// 원카드
			{
				bSINo = 3;
				strGameKindHand = jsonNode[bSINo.ToString()].Value;
				if (string.IsNullOrEmpty(strGameKindHand) == false)
				{
					listHand = new List<byte>();
					uiGameKind = GetApiToHandList(strGameKindHand, ref listHand);

					GameManager.Instance.SaveBestHand(isGoldMoneyType, (byte)bSINo, uiGameKind, listHand, HCP_Get);
				}
			}
			// ASIA POKER
			{
				bSINo = 101;
				strGameKindHand = jsonNode[bSINo.ToString()].Value;
				if (string.IsNullOrEmpty(strGameKindHand) == false)
				{
					listHand = new List<byte>();
					uiGameKind = GetApiToHandList(strGameKindHand, ref listHand);

					GameManager.Instance.SaveBestHand(isGoldMoneyType, (byte)bSINo, uiGameKind, listHand, HCP_Get);
				}
			}
			// 옴 포규
			{
				bSINo = 16;
				strGameKindHand = jsonNode[bSINo.ToString()].Value;
				if (string.IsNullOrEmpty(strGameKindHand) == false)
				{
					listHand = new List<byte>();
					uiGameKind = GetApiToHandList(strGameKindHand, ref listHand);

					GameManager.Instance.SaveBestHand(isGoldMoneyType, (byte)bSINo, uiGameKind, listHand, HCP_Get);
				}
			}


            // 쓰리카드 사이드 베팅
            {
                bSINo = 24;
                strGameKindHand = jsonNode[bSINo.ToString()].Value;
                if (string.IsNullOrEmpty(strGameKindHand) == false)
                {
                    listHand = new List<byte>();
                    uiGameKind = GetApiToHandList(strGameKindHand, ref listHand);

                    GameManager.Instance.SaveBestHand(isGoldMoneyType, (byte)bSINo, uiGameKind, listHand, HCP_Get);
                }
            }

            // Six포커
            {
                bSINo = 25;
                strGameKindHand = jsonNode[bSINo.ToString()].Value;
                if (string.IsNullOrEmpty(strGameKindHand) == false)
                {
                    listHand = new List<byte>();
                    uiGameKind = GetApiToHandList(strGameKindHand, ref listHand);

                    GameManager.Instance.SaveBestHand(isGoldMoneyType, (byte)bSINo, uiGameKind, listHand, HCP_Get);
                }
            }
        }
    }

	private void CBApiFailBestHandDownload()
	{
	}

	public uint GetApiToHandList(string __strGameKindHand, ref List<byte> __list)
	{
		// Expects "kind|card,card,...". For example, "7|12,25,38" returns 7 and appends 12, 25 and
		// 38 to the caller's list. Text without '|' throws IndexOutOfRangeException, and a card
		// value above 255 makes byte.Parse throw.
		string[] strGameKindHand = __strGameKindHand.Split(new char[] { '|' });

		uint uiGameKind = uint.Parse(strGameKindHand[0]);

		string[] strHands = strGameKindHand[1].Split(new char[] { ',' });
		foreach (string strtmp in strHands)
		{
			__list.Add(byte.Parse(strtmp));
		}

		return uiGameKind;
	}

	public void APIGetDailyQuestInfo()
	{
		int questVersion = 4;	// OMCVersion for Daily Quest
		APIDailyQuestInfoReq questReq = new APIDailyQuestInfoReq();
		questReq.ClientVersion = APIDefine.dailyQuestClientVersion;
		questReq.QuestVersion = questVersion;
		questReq.SiteKey = GlobalDefine.iSiteKey;

		// The response is handled by OnAPIDailyQuestInfo.
		Singleton<APIManager>.Instance.SendAPI<APIDailyQuestInfoRes>(questReq, OnAPIDailyQuestInfo, APIManager.eParamType.QueryString);
	}

	private void OnAPIDailyQuestInfo(APIDailyQuestInfoRes __res)
	{
		// Code 0 stores the table and writes it locally, 11 is ignored without a popup, 99 shows
		// an error popup with the code, and any other code does nothing.
		if (0 == __res.ReturnCode)
		{
			ClassSingleton<ObserverDailyQuest>.Instance.tableAdapter.SetTable(__res);
			ClassSingleton<ObserverDailyQuest>.Instance.tableAdapter.WriteToLocal();
		}
		else if (11 == __res.ReturnCode)
		{
			// 팝업 발생 없이 처리. 따로 작업 노노..
		}
		else if (99 == __res.ReturnCode)
		{
			PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), __res.ReturnCode), null, 30);
		}
	}

	private void CBApiFailDailyQuestInfo()
	{
	}

	void Update()
	{
		// Escape and Backspace both count as the back key. Only the SCardAndHiLo and OFC cases
		// forward it, by sending OnBackButton to the open scene object; DontRequireReceiver avoids
		// an error when that object has no such method.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace))
		{
            switch (SceneManager.Instance._eOpenScene)
            {
                case SceneManager.eScene.Login:
                case SceneManager.eScene.Lobby:
                case SceneManager.eScene.AntiHoldemGame:
                    break;
                case SceneManager.eScene.HoldemGame:
                    Debug.Log("[backbutton:b] KeyDown Holdem");
                    break;
                case SceneManager.eScene.FLHoldemGame:
                    Debug.Log("[backbutton:b] KeyDown FLHoldem");
                    break;
                case SceneManager.eScene.OmahaGame:
                    Debug.Log("[backbutton:b] KeyDown Omaha");
                    break;
                case SceneManager.eScene.SCardAndHiLo:
                    SceneManager.Instance.getOpenScene.SendMessage("OnBackButton", gameObject, SendMessageOptions.DontRequireReceiver);
                    Debug.Log("[backbutton:b] KeyDown SCardAndHiLo");
                    break;
                case SceneManager.eScene.OFC:
                    SceneManager.Instance.getOpenScene.SendMessage("OnBackButton", gameObject, SendMessageOptions.DontRequireReceiver);
                    Debug.Log("[backbutton:b] KeyDown SCardAndHiLo");
                    break;
                default:
                    break;
            }
		}
	}

    #region 매일매일 주사위 열쇠 BonusSpinPlayLog

    /// <summary>
    /// 주사위 열쇠 저장해야 하는 주기를 체크
    /// callback =>  true: 팝업 생성해야 함, false : 로컬 처리
    /// </summary>
    /// <param name="callback"></param>
    public void Check_BonusSpin(Action<bool, APIBonusSpin_PlayLogGet_Res> callback = null)
    {
        APIBonusSpin_PlayLogGet_Req req = new APIBonusSpin_PlayLogGet_Req();
        req.USN = GlobalData.g_iMyUserNo;

        Singleton<APIManager>.Instance.SendAPI<APIBonusSpin_PlayLogGet_Res>(req,
            (APIBonusSpin_PlayLogGet_Res __res) =>
            {
                // With code 0 and a callback, the callback gets true and the method returns;
                // without a callback, the bonus spin popup opens and execution continues to the
                // order registration at the end.
                if (0 == __res.ReturnCode)
                {
                    if (callback != null)
                    {
                        Debug.Log("APIBonusSpin_PlayLogGet_Req Success with callback");
                        callback(true, __res);
                        return;
                    }
                    else
                    {
                        // 팝업 발생
                        BonusSpinPopup popbon = PopupManager.Instance.CreatePopup<BonusSpinPopup>(PopupManager.Popup_Type.BONUS_SPIN_POPUP, PopupManager.Popup_ActionType.FadeInAction);
                        popbon.init((BonusSpin_ResultInfo)__res);
                    }
                    
                }
                else if (12 == __res.ReturnCode)
                {
                    // Code 12 returns without registering the order, reporting false to the
                    // callback if one was given.
                    if (callback != null)
                        callback(false, __res);
                    // 처리할 필요 없음 .. 저장할 수 없는 주기...지속적으로 네트워크만 타는 상황이니 처리하지 않는다.
                    return;
                }
                else if (99 == __res.ReturnCode)
                {
                    // Code 99 with a callback reports false and returns; without a callback, an
                    // error popup is shown and the order is still registered.
                    if (callback != null)
                    {
                        callback(false, __res);
                        return;
                    }
                    else
                    {
                        PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), __res.ReturnCode), null, 30);
                    }
                }
                else if (11 == __res.ReturnCode)
                {
                    // 처리할 필요 없음 .. 로컬에서 처리,,
                }
                // Reached for codes 0 and 99 when there is no callback, for code 11, and for any
                // code not listed.
                ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.BONUS_SPIN);
            }, APIManager.eParamType.QueryString);
        
    }
    #endregion
}
