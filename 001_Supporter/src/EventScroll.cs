/*
 * Shows two server-fed banner lists: a top carousel that snaps items to centre and auto-advances,
 * and a bottom grid whose first items slide in. Active_Scroll sends one request per position, and
 * each reply callback parses the JSON, sorts it by SortNum, and then either rebuilds the items or
 * refills the existing ones. The top list also drives a row of navigation dots whose icon follows
 * the centred item. curNaviIndex is shared state: centring, the five-second timer and the rebuild
 * all read or set it. Clicking any item stores its info and hands it to the banner link handler.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class EventScroll : MonoBehaviour
{
	/// <summary>
	/// Sent to the server as the Position value, and also used by Req_EventTap to choose which
	/// reply callback runs.
	/// </summary>
	public const int TOP = 3;
	public const int BOTTOM = 4;

	/// <summary>
	/// Spacing between top items, and the distance the spring panel moves per index, so item i sits
	/// at x = 784*i.
	/// </summary>
	public const float TOP_ITEM_PADDING = 784.0f;
	public const float BOTTOM_ITEM_PADDING = 268.0f; 

	public const float NAVIGATION_START_LOCAL_XPOS = 0.0f;
	public const float NAVIGATION_BUTTON_PADDING = 30.0f;

	[Header("Top")]
	public UIScrollView scrView_Top;								//Scroll View
	private UICenterOnChild conc;									//중앙 맞춤 script
	public Item_Event ref_Item_Event_Top;							//이벤트 item prefab

	private bool isScrolling;

	[Header("Top [Navigation Bar]")]
	public UIWidget con_NavigationBar;
	public UISprite ref_NavigationSlot;
	public UISprite spr_NavigationIcon;
	
	public UISprite[] spr_NavigationSlots;

	/// <summary>
	/// Index of the navigation slot the icon sits on; OnCenter_CallBack compares against it and
	/// TopScrolling advances from it.
	/// </summary>
	private int curNaviIndex;

	public List<Item_Event> listTopItem = new List<Item_Event>();
	public List<Item_Event> listBottomItem = new List<Item_Event>();

	[Header("Bottom")]
	public UIScrollView scrView_Bottom;
	public UIGrid grdView_Bottom;
	public Item_Event ref_Item_Event_Bottom;

	public EventPopInfo _curInfo;

	// Use this for initialization
	void Start ()
	{
		// The centring component is optional; without it, manual drags never update the navigation
		// icon.
		conc = scrView_Top.GetComponent<UICenterOnChild>();

		if(conc != null)
		{
			conc.onCenter += OnCenter_CallBack;
		}	
	}

	void OnDisable()
	{
		int targetCount = 0;
		
		// Stops the same tweens that Animation_appear and Animation_hide start, covering at most
		// the first three bottom items' first children.
		iTween.Stop(gameObject);

		if(listBottomItem.Count < 3) targetCount = listBottomItem.Count;
		else targetCount = 3;

		for(int i = 0; i < targetCount; i++)
		{
			iTween.Stop(listBottomItem[i].transform.GetChild(0).gameObject);
		}
	}

	public void Active_Scroll()
	{
		this.Req_EventTap(TOP);
		this.Req_EventTap(BOTTOM);
	}

	public void OnCenter_CallBack(GameObject centeredObj)
	{
		// Relies on top items being named "Item_<index>" in CBApiEventTap_Top, so "Item_2" parses
		// to 2.
		int index = int.Parse(centeredObj.name.Split('_')[1]);

		if(curNaviIndex != index)
		{
			this.Navigation_IconMove(index);
		}
	}

	public void Navigation_Off()
	{
	 	this.spr_NavigationIcon.gameObject.SetActive(false);
		this.CancelInvoke("TopScrolling");
	}

	public void Navigation_SetSlot(int slotCount)
	{
		NGUITools.DestroyChildren(this.con_NavigationBar.transform); 

		// With zero or one item no dots are built; the icon is hidden and auto-scrolling is
		// cancelled.
		if(slotCount > 1)
		{
			spr_NavigationSlots = null;	
			spr_NavigationSlots = new UISprite[slotCount];
		}
		else
		{
			Navigation_Off();
			return;
		}

		for(int i = 0 ; i < slotCount ; i++)
		{
			UISprite spr_Slot = GameObject.Instantiate(ref_NavigationSlot) as UISprite;
			spr_Slot.transform.SetParent(con_NavigationBar.transform, false);

			spr_NavigationSlots[i] = spr_Slot;
		}

		for(int i = 0; i < spr_NavigationSlots.Length; i++)
		{
			// Places the last slot at x 0 and earlier slots to its left, so four slots sit at -90,
			// -60, -30 and 0.
			float position = -NAVIGATION_BUTTON_PADDING * (spr_NavigationSlots.Length - 1 - i);

			spr_NavigationSlots[i].transform.localPosition = new Vector3(position, spr_NavigationSlots[i].transform.localPosition.y, spr_NavigationSlots[i].transform.localPosition.z);
		}
		
		spr_NavigationIcon.gameObject.SetActive(true);
		spr_NavigationIcon.transform.localPosition = spr_NavigationSlots[0].transform.localPosition;
	}

	public void Navigation_IconMove(int targetIndex)
	{
		this.curNaviIndex = targetIndex;
		// Throws if targetIndex is outside the slots built by Navigation_SetSlot.
		spr_NavigationIcon.transform.localPosition = spr_NavigationSlots[targetIndex].transform.localPosition;
	}

	public void Start_TopScrolling()
	{
		// Cancelling first keeps a single repeating timer; the first advance comes after five
		// seconds, then every five seconds.
		this.CancelInvoke("TopScrolling");
		this.InvokeRepeating("TopScrolling", 5.0f, 5.0f);

		if(this.isScrolling == false)
		{
			this.isScrolling = true;
		}
	}

	public void TopScrolling()
	{
		int targetIndex = curNaviIndex + 1;

		// Wraps from the last item back to the first.
		if(targetIndex == spr_NavigationSlots.Length)
			targetIndex = 0;

		SpringPanel tmp_Com_SpringPanel = scrView_Top.GetComponent<SpringPanel>();
		if(tmp_Com_SpringPanel != null)
		{
			// The panel moves opposite to the item offset, so index 2 targets x = -1568 and brings
			// Item_2 to the centre.
			tmp_Com_SpringPanel.target = new Vector3(-(TOP_ITEM_PADDING * targetIndex), 0.0f, 0.0f);
			tmp_Com_SpringPanel.enabled = true;
		}

		this.Navigation_IconMove(targetIndex);
		this.curNaviIndex = targetIndex;
	}

	public void Animation_appear()
	{
		int targetCount = 0;

		if(listBottomItem.Count < 3) targetCount = listBottomItem.Count;
		else targetCount = 3;

		for(int i = 0; i < targetCount; i++)
		{
			Transform targetTrans = listBottomItem[i].transform.GetChild(0);
			Vector3 targetPos = Vector3.zero;

			// Each item starts three widths to the left of its resting spot before it tweens back
			// to x 0.
			targetPos.x = -(targetTrans.GetComponent<UIWidget>().width * 3);

			targetTrans.localPosition = targetPos;

			iTween.Stop(targetTrans.gameObject);

			// The delay shrinks as i grows (0.16 s, 0.08 s, 0 s), so the third item starts first.
			iTween.MoveTo(targetTrans.gameObject, iTween.Hash("x", 0, "delay", (2 - i) * 0.08f, "time", 1.0f, "easeType", iTween.EaseType.easeOutBack, "isLocal", true));
		}

		PopupManager.Instance.DeleteLoading();
	}

	public void Animation_hide()
	{
		int targetCount = 0;

		if(listBottomItem.Count < 3) targetCount = listBottomItem.Count;
		else targetCount = 3;

		for(int i = 0; i < targetCount; i++)
		{
			Transform targetTrans = listBottomItem[i].transform.GetChild(0);
			
			iTween.Stop(targetTrans.gameObject);
			
			// onCompleteParams is true only for the third item (i = 2); with fewer than three
			// items, no call receives true.
			iTween.MoveTo(targetTrans.gameObject, iTween.Hash("x", targetTrans.GetComponent<UIWidget>().width * 3, "time", 0.5f, "easeType", iTween.EaseType.easeInCubic, "isLocal", true
			                                                 , "onComplete", "OnComplete_Hide", "onCompleteTarget", gameObject, "onCompleteParams", (3 == (i+1))));
		}
	}

	public void OnComplete_Hide(bool isLast)
	{
	}

	public void Req_EventTap(int __targetPosition)
	{
		string lang = Util.GetLanguageCode();
		
		// For the top list this builds "Position=3&Lang=<code>".
		string sendMessage = string.Format("Position={0}&Lang={1}", __targetPosition, lang);
		
		string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_OpeningBannerPopup, sendMessage);

		if(TOP == __targetPosition)
		{
			// DownManager calls back by method name on this GameObject, so the callback names must
			// match these strings.
			DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiEventTap_Top", "CBApiFailEventTap");	
		}
		else if(BOTTOM == __targetPosition)
		{
			DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiEventTap_Bottom", "CBApiFailEventTap");	
		}
	}
	
	private void CBApiFailEventTap()
	{
		PopupManager.Instance.DeleteLoading();
	}
	
	private void CBApiEventTap_Top(CDownManagerItem item)
	{
		JSONNode root = JSONNode.Parse(item.objDownloaded as string);
		if (root == null)
			return;
		
		int iResult = root["Result"].AsInt;
		
		// Only Result 0 counts as success; any other value is shown to the user as an error code.
		if(0 == iResult)
		{
			JSONNode banner = root["Banner"];
			
			List<EventPopInfo> topList = new List<EventPopInfo>();
			
			// The banner is read back to front, but the Sort below then sets the final order.
			for(int i = (banner.Count - 1); i >= 0 ; i--) 
			{
				int iIndex = banner[i]["BannerSeq"].AsInt;
				string strUrl = banner[i]["BannerImage"].Value;
				int iType = banner[i]["BannerType"].AsInt;
				string strContent = banner[i]["BannerContent"].Value;
				int iSortNum = banner[i]["SortNum"].AsInt;
				
				EventPopInfo info = new EventPopInfo(iIndex, strUrl, iType, strContent, iSortNum);
				info.callback_Click = OnClick_EventItem;
				
				topList.Add(info);
			}
			
			// Sorts by SortNum in descending order, so values 1, 5 and 3 become 5, 3, 1.
			topList.Sort((x, y) => {return (-x.iSortNum.CompareTo(y.iSortNum));});

			// Items are rebuilt only when the count changes; with the same count the existing
			// items are given the new data.
			if(topList.Count != listTopItem.Count)
			{
				listTopItem.Clear();
				
				// Old children are destroyed so the new items can be named and placed by index
				// from zero.
				NGUITools.DestroyChildren(scrView_Top.transform);
				
				for(int i = 0 ; i < topList.Count ; i++)
				{
					Item_Event item_Top = GameObject.Instantiate(ref_Item_Event_Top) as Item_Event;
					item_Top.name = "Item_"+i;
					
					item_Top.transform.SetParent(scrView_Top.transform, false);
					item_Top.transform.localPosition = new Vector3((TOP_ITEM_PADDING * i), 0, item_Top.transform.localPosition.z);
					
					item_Top.SetItem(topList[i] );
					listTopItem.Add(item_Top);
				}
				
				// Slots are rebuilt only on this path; when the count is the same, the existing
				// dots are kept.
				this.Navigation_SetSlot(topList.Count);
			}
			else
			{
				for(int i = 0 ; i < topList.Count ; i++)
				{
					listTopItem[i].SetItem(topList[i]);
				}
			}
			
			if(topList.Count > 1)
			{
				// With several items, auto-scrolling restarts and the icon returns to slot 0 to
				// match the reset scroll position.
				this.Start_TopScrolling();
				this.Navigation_IconMove(0);
				
				scrView_Top.ResetPosition();
			}
			else
			{
				this.CancelInvoke("TopScrolling");
				scrView_Top.ResetPosition();
			}
		}
		else
		{
			PopupManager.Instance.CreatePopup_Ok( string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), iResult) , null, 30);
		}
		
		PopupManager.Instance.DeleteLoading();
	}
	
	private void CBApiEventTap_Bottom(CDownManagerItem item)
	{
		JSONNode root = JSONNode.Parse(item.objDownloaded as string);
		if (root == null)
			return;
		
		int iResult = root["Result"].AsInt;
		
		if(0 == iResult)
		{
			JSONNode banner = root["Banner"];
			
			List<EventPopInfo> bottomList = new List<EventPopInfo>();
			
			for(int i = 0; i < banner.Count; i++) 
			{
				int iIndex = banner[i]["BannerSeq"].AsInt;
				string strUrl = banner[i]["BannerImage"].Value;
				int iType = banner[i]["BannerType"].AsInt;
				string strContent = banner[i]["BannerContent"].Value;
				int iSortNum = banner[i]["SortNum"].AsInt;
				
				EventPopInfo info = new EventPopInfo(iIndex, strUrl, iType, strContent, iSortNum);
				info.callback_Click = OnClick_EventItem;
				
				bottomList.Add(info);
			}
			
			// Uses the same descending SortNum order as the top list.
			bottomList.Sort((x, y) => {return (-x.iSortNum.CompareTo(y.iSortNum));});
			
			// As with the top list, an unchanged count keeps the existing items and gives them the
			// new data.
			if(listBottomItem.Count != bottomList.Count)
			{
				listBottomItem.Clear();
				
				if(grdView_Bottom != null)
				{
					NGUITools.DestroyChildren(grdView_Bottom.transform);
				}
				
				for(int i = 0; i < bottomList.Count; i++)
				{
					Item_Event item_Bottom = GameObject.Instantiate(ref_Item_Event_Bottom) as Item_Event;
					item_Bottom.name = ref_Item_Event_Top.name + "_" + i;
					
					item_Bottom.transform.SetParent(grdView_Bottom.transform, false);
					
					item_Bottom.SetItem( bottomList[i] );
					listBottomItem.Add(item_Bottom);
				}
				
				// The grid lays out the newly parented items before the scroll view resets, so the
				// reset measures the final layout.
				grdView_Bottom.Reposition();
				scrView_Bottom.ResetPosition();
			}
			else
			{
				for(int i = 0; i < bottomList.Count; i++)
				{
					listBottomItem[i].SetItem( bottomList[i] );
				}
			}

			// Plays the slide-in on both paths, so refreshed data also animates.
			this.Animation_appear();
		}
		else
		{
			PopupManager.Instance.CreatePopup_Ok( string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), iResult) , null, 30);
		}
		
		PopupManager.Instance.DeleteLoading();
	}
	
	public void OnClick_EventItem(EventPopInfo __info)
	{	
		this._curInfo = __info;
		// The clicked info is kept in _curInfo before the link handler acts on it.
		ClassSingleton<ShortcutBannerController>.Instance.ProcessBannerLink(__info);
	}
	
	public void OnClick_BonusBoosterPopup()
	{
		Singleton<PurchaseManager>.Instance.ReqProductList_ByShopType(PurchaseManager.eSHOP_TYPE.EVENT_TAP, (List<Info_Product> __list, bool isPlus , bool __isSuccess) => 
		                                                              {
			if(__isSuccess)
			{
				// The popup opens only when the product list request reports success.
				PopupManager.Instance.CreatePopup<BonusBoosterPopup>( PopupManager.Popup_Type.BONUS_BOOSTER_POPUP, PopupManager.Popup_ActionType.ScaleAction ).SetInfos( __list );
			}
			return;
		}
		,"");
		
		return;
	}
}
