/*
 * Builds a horizontally scrolling banner carousel from three web requests made one after another.
 * SetItemRecommend hooks the scroll view's centering event and starts the chain: position 4
 * (LAST), then 3 (FIRST), then 5 (RECOMMEND). Each success appends parsed banners to listInfo, and
 * each failure moves straight on to the next request. Whichever way the RECOMMEND request ends,
 * CreateItemEvent sorts the banners, lays out the items and navigation dots, and starts the
 * auto-scroll. Scrolling and OnCenter_CallBack both move the navigation icon through the shared
 * curNaviIndex.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class Item_Recommend_Event : MonoBehaviour {
	/// <summary>
	/// Values sent as the Position parameter of the banner request; they choose which banner group
	/// the server returns.
	/// </summary>
	public const int FIRST = 3;
	public const int LAST = 4;
	public const int RECOMMEND = 5;

	/// <summary>
	/// Item spacing. Items are placed at x = 260 * i and Scrolling moves the panel to x = -260 * i,
	/// so both must keep using this one value.
	/// </summary>
	public const float TOP_ITEM_PADDING = 260;
	public const float NAVIGATION_START_LOCAL_XPOS = -15;
	public const float NAVIGATION_BUTTON_PADDING = 30;

	public List<Item_Event> _ItemEvents = new List<Item_Event>();
	/// <summary>
	/// Collects the banners from every successful response in the chain; CreateItemEvent builds
	/// items from it.
	/// </summary>
	List<EventPopInfo> listInfo = new List<EventPopInfo>();

	public Item_Event			_RefItemEvent;
	public UIScrollView			_UIScrollView;
	public EventPopInfo			_curInfo;
	UICenterOnChild				_UICenterOnChild;
	/// <summary>
	/// The navigation slot the icon currently marks. Scrolling reads it to pick the next slot, and
	/// OnCenter_CallBack compares against it.
	/// </summary>
	int							curNaviIndex = 0;

    [Header("[Navigation Bar]")]
    public UIWidget con_NavigationBar;
    public UISprite spr_NavigationIcon;
	public UISprite	ref_NavigationSlot;
	UISprite[]		spr_NavigationSlots = null;

	[Header("[Otheers]")]
    [SerializeField] Transform		GroupReady;
	/// <summary>
	/// Must run before anything else, because it wires the centering callback and starts the
	/// request chain. Each call adds another onCenter subscription.
	/// </summary>
	public void SetItemRecommend() {
		_UICenterOnChild = _UIScrollView.GetComponent<UICenterOnChild>();

		if(_UICenterOnChild != null)
			_UICenterOnChild.onCenter += OnCenter_CallBack;

		ref_NavigationSlot.gameObject.SetActive (false);

		RequestEventLast ();
	}

	void CreateItemEvent(){
		// Sorts by iSortNum in descending order, so the highest sort number becomes item 0.
		listInfo.Sort ((EventPopInfo x, EventPopInfo y) => { return -x.iSortNum.CompareTo (y.iSortNum); } );

        //partions 재사용 안하고 지움
        if (listInfo.Count != _ItemEvents.Count) {
            _ItemEvents.Clear ();
            NGUITools.DestroyChildren (_UIScrollView.transform);

            for (int i = 0; i < listInfo.Count; i++) {
                Item_Event newEvent = Instantiate (_RefItemEvent) as Item_Event;
                // The number after the underscore is parsed back by OnCenter_CallBack, so this
                // naming pattern must be kept.
                newEvent.name = "Item_" + i;
                newEvent.transform.SetParent (_UIScrollView.transform, false);
                newEvent.transform.localPosition = new Vector3 (TOP_ITEM_PADDING * i, 0, newEvent.transform.localPosition.z);
                newEvent.SetItem (listInfo [i]);

                _ItemEvents.Add (newEvent);
            }

            Navigation_SetSlot (listInfo.Count);
        }

		// Auto-scroll and the navigation icon only make sense with two or more banners; with one
		// or none, any pending Scrolling invoke is cancelled.
		if (listInfo.Count > 1) {
			Start_Scrolling ();
			Navigation_IconMove (0);
            _UIScrollView.ResetPosition ();
		}
		else {
            CancelInvoke ("Scrolling");
            _UIScrollView.ResetPosition ();
		}

		GroupReady.gameObject.SetActive (false);
	}

	public void OnClick_EventItem( EventPopInfo __info ) {
		_curInfo = __info;
        ClassSingleton<ShortcutBannerController>.Instance.ProcessBannerLink(__info);
	}

    public void OnClick_BonusBoosterPopup() {
        Singleton<PurchaseManager>.Instance.ReqProductList_ByShopType( PurchaseManager.eSHOP_TYPE.EVENT_TAP, (List<Info_Product> __list, bool isPlus, bool __isSuccess) => {
            if ( true == __isSuccess ) {
                PopupManager.Instance.CreatePopup<BonusBoosterPopup>(PopupManager.Popup_Type.BONUS_BOOSTER_POPUP, PopupManager.Popup_ActionType.ScaleAction).SetInfos( __list );
            }
        }, "");
    }

	public void OnCenter_CallBack( GameObject centeredObj ){
		// Takes the index from the "Item_i" name, so a child without an underscore and a number
		// would make int.Parse fail.
		int index = int.Parse (centeredObj.name.Split ('_')[1]);

		if (curNaviIndex != index)
			Navigation_IconMove (index);
    }

    public void Navigation_SetSlot( int slotCount ) {
        NGUITools.DestroyChildren (con_NavigationBar.transform);

		// With 0 or 1 slots no dots are built and auto-scroll is stopped, so spr_NavigationSlots
		// keeps its previous value.
		if (slotCount > 1) {
			spr_NavigationSlots = null;
			spr_NavigationSlots = new UISprite[slotCount];
		}
		else {
			Navigation_Off ();
			return;
		}

		for (int i=0; i<slotCount; i++) {
			UISprite slot = Instantiate (ref_NavigationSlot) as UISprite;
			slot.gameObject.SetActive (true);
			slot.enabled = true;
			slot.transform.SetParent(con_NavigationBar.transform, false);
			slot.transform.localScale = Vector3.one;
			spr_NavigationSlots[i] = slot;
		}
		// Centers the dots around x = 0. For 3 slots the start is -15 * 2 = -30, giving -30, 0 and
		// 30.
		float startXpos = NAVIGATION_START_LOCAL_XPOS * (spr_NavigationSlots.Length-1);
		for (int i=0; i<spr_NavigationSlots.Length; i++) {
			float xPos = startXpos + NAVIGATION_BUTTON_PADDING * i;
			spr_NavigationSlots[i].transform.localPosition = new Vector3(xPos, 0, 0);
        }

		spr_NavigationIcon.gameObject.SetActive (true);
		spr_NavigationIcon.transform.localPosition = spr_NavigationSlots [0].transform.localPosition;
	}

	public void Start_Scrolling(){
		// Cancelling first keeps repeated calls from stacking several 5-second repeating invokes.
		CancelInvoke ("Scrolling");
		InvokeRepeating ("Scrolling", 5, 5);
	}

	public void Navigation_IconMove(int targetIndex){
		targetIndex = Mathf.Clamp (targetIndex, 0, spr_NavigationSlots.Length-1);

		curNaviIndex = targetIndex;

		spr_NavigationIcon.transform.localPosition = spr_NavigationSlots [targetIndex].transform.localPosition;
    }

	public void Scrolling() {
		// Wraps to the first banner after the last one. For example, with 3 slots, index 2 goes to
		// 0.
		int targetIndex = curNaviIndex+1;
		if (targetIndex == spr_NavigationSlots.Length) {
			targetIndex = 0;
		}

		// The content moves left to bring the target item into view. Index 2 gives x = -520.
		Vector3 targetPos = new Vector3 (-(TOP_ITEM_PADDING * targetIndex),0,0);
		SpringPanel.Begin( _UIScrollView.gameObject, targetPos, 10f );

		Navigation_IconMove (targetIndex);
	}

	public void Navigation_Off(){
		ref_NavigationSlot.gameObject.SetActive (false);
		spr_NavigationIcon.gameObject.SetActive (false);
		CancelInvoke ("Scrolling");
	}

	public void RequestEventFirst(){
		string lang = Util.GetLanguageCode();
		string bodyString = string.Format("Position={0}&Lang={1}", FIRST, lang );
		string weburl = GameManager.Instance.GetWebUrl( GameManager.eWebReqAddressType.eWebReqAddressType_OpeningBannerPopup, bodyString );
		// The success and failure callbacks are named by string, so each name must match a method
		// below exactly, or that step of the chain is lost.
		DownManager.Add( EDownManagerType.API, weburl, false, gameObject, "CBApiEventFirst", "CBApiFailEventFirst");
	}

	public void RequestEventLast(){
		string lang = Util.GetLanguageCode();
		string bodyString = string.Format("Position={0}&Lang={1}", LAST, lang );
		string weburl = GameManager.Instance.GetWebUrl( GameManager.eWebReqAddressType.eWebReqAddressType_OpeningBannerPopup, bodyString );
		DownManager.Add (EDownManagerType.API, weburl, false, gameObject, "CBApiEventLast", "CBApiFailEventLsst");
	}

	public void RequestEventRecommend(){
		string lang = Util.GetLanguageCode();
		string bodyString = string.Format("Position={0}&Lang={1}", RECOMMEND, lang );
		string weburl = GameManager.Instance.GetWebUrl( GameManager.eWebReqAddressType.eWebReqAddressType_OpeningBannerPopup, bodyString );
		DownManager.Add( EDownManagerType.API, weburl, false, gameObject, "CBApiEventRecommend", "CBApiFailEventRecommend");
	}

	/// <summary>
	/// A failed request skips its banners but keeps the chain going: LAST fails into FIRST, FIRST
	/// into RECOMMEND, and RECOMMEND into the build.
	/// </summary>
	void CBApiFailEventFirst() {
		RequestEventRecommend ();
	}

	void CBApiFailEventLsst() {
		RequestEventFirst ();
	}

	void CBApiFailEventRecommend() {
		CreateItemEvent ();
	}

	void CBApiEventFirst( CDownManagerItem item ) {
		string ret = item.objDownloaded as string;
		AddListBanner (ret);

		RequestEventRecommend ();
	}

	void CBApiEventLast( CDownManagerItem item ) {
		string ret = item.objDownloaded as string;
		AddListBanner (ret);

		RequestEventFirst ();
	}

	void CBApiEventRecommend( CDownManagerItem item ) {
		string ret = item.objDownloaded as string;
		AddListBanner (ret);

		CreateItemEvent ();
	}

	/// <summary>
	/// Parses one response. A null parse adds nothing, Result 0 adds its banners, and any other
	/// Result shows an error popup with that code.
	/// </summary>
	void AddListBanner( string szRet ) {
		JSONNode root = JSONNode.Parse(szRet);
		if (root == null) return;

		int value = root["Result"].AsInt;
		if (value == 0)
		{
			int cnt = listInfo.Count;

			JSONNode Banner = root["Banner"];

			// Banners are read last to first. Each SortNum is offset by the count already
			// collected: if 2 banners are stored, a SortNum of 1 becomes 3.
			for (int i = Banner.Count-1; i >= 0; --i)
			{
				int _BannerSeq = Banner[i]["BannerSeq"].AsInt;
				string _BannerImage = Banner[i]["BannerImage"].Value;
				int _BannerType = Banner[i]["BannerType"].AsInt;
				string _BannerContent = Banner[i]["BannerContent"].Value;
				int _sortNum = Banner[i]["SortNum"].AsInt;
				_sortNum += cnt;

				EventPopInfo info = new EventPopInfo(_BannerSeq, _BannerImage, _BannerType, _BannerContent, _sortNum);
				info.callback_Click = OnClick_EventItem;

				listInfo.Add(info);
			}
		}
		else {
			PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), value), null, 30);
		}
	}
}
