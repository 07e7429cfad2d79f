/*
 * Runs the shop popup: a normal product list in a recycled scroll list, plus an optional
 * special-offer item beside it. Start calls UpdateOffer, which asks the server whether the event
 * and the offer are on and updates the lobby's top buttons. UpdateOffer reloads the normal list
 * when the event status has changed. It then either shows the offer product and shifts the scroll
 * panel's anchor to make room, or hides the offer and resets the anchor. Every product gets
 * Update_EventPurchaseComplete as its purchase callback, so any purchase runs the offer check
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ShopPopup : PopupBase, IPopupOption_CloseOnCurtainClick
{
    public bool isInGameShop = false;
	public UIScrollView scrview_store;
    private List<Info_Product> list_Product;

    public SuperScrollListWrapper wrapContents_normal;
    public SuperScrollListWrapper wrapContents_plus;
    public GameObject ref_Normal;
    public GameObject ref_Plus;
	public Item_Product_SpecialOffer item_Product_SpecialOffer;

    bool isPlusShop;
    bool isEvent;
    bool isOffer;

    void Start()
    {
        scrview_store.ResetPosition();
        scrview_store.UpdatePosition();

        list_Product = new List<Info_Product>();

		UpdateOffer();
    }

	void UpdateOffer() {
		// Looked up once before the request. It is null outside the lobby, and then the top
		// buttons are not updated.
		LobbyScene lobbyScene = FindObjectOfType<LobbyScene>();

		API_EventDateCheck_Req _sendData = new API_EventDateCheck_Req();
		_sendData.USN = GlobalData.g_iMyUserNo;
		_sendData.SiteKey = GlobalDefine.iSiteKey;

		// The response handler removes this loading indicator before doing anything else.
		PopupManager.Instance.AddLoading();
		Singleton<APIManager>.Instance.SendAPI<API_EventDateCheck_Res>(_sendData,
			(API_EventDateCheck_Res res) => {
				PopupManager.Instance.DeleteLoading();

				bool curgameSpecialOffer = res.EventYN == 1;
				bool curgameOffer = res.EventOfferYN == 1;
				if (lobbyScene != null) {
					lobbyScene.GetController<TopController>().Update_EventShopButton(curgameSpecialOffer, curgameOffer);
				}

				// Compares the server's EventYN, cast to the EventStatus enum, with the status
				// held locally. Example: EventYN 0 with a different local status shows the end
				// toast and reloads the list; matching values skip the reload.
				bool isEventStatusDifferent = AssignManager.Instance.eventStatus != (AssignManager.EventStatus)res.EventYN;

				if (curgameSpecialOffer == false && isEventStatusDifferent) {

					Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString(StringPack.KEY.STRING_EVENTCHANGE_END), ToastPopup.ePos.ePos_Center);

					UpdateList();
				} else if (curgameSpecialOffer && isEventStatusDifferent) {

					UpdateList();
				}

				// The offer products are requested only when both flags are 1; otherwise the else
				// branch hides the offer.
				if (curgameSpecialOffer && curgameOffer) {
					Singleton<PurchaseManager>.Instance.ReqProductList_ByShopType(PurchaseManager.eSHOP_TYPE.EVENT_SPECIAL_OFFER, (List<Info_Product> list, bool isSpecial, bool __isSuccess) => {
						// A failed request or an empty list sets the anchor offset back to 0 (the
						// top anchor in game, the left anchor in the lobby) and hides the offer
						// before refreshing the scroll view.
						if (__isSuccess == false || (list.Count == 0)) {

							if (isInGameShop) {
								scrview_store.panel.topAnchor.Set(scrview_store.transform.parent, 1f, 0f);
							} else {
								scrview_store.panel.leftAnchor.Set(scrview_store.transform.parent, 0f, 0f);

							}

							item_Product_SpecialOffer.gameObject.SetActive(false);

							scrview_store.panel.UpdateAnchors();
							scrview_store.UpdatePosition();
							scrview_store.ResetPosition();
							scrview_store.panel.Refresh();

							return;
						}
						// The first product becomes the featured offer. It is shown only if at
						// least one product in the list is buyable.
						Info_Product info_producttemp = list[0];

						bool isall_not_buyable = true;
						for (int i = 0; i < list.Count; i++) {
							if (list[i].buyAble == true) {
								isall_not_buyable = false;
								break;
                            }
						}
                        // When nothing is buyable, the offer is hidden, the anchor offset goes
                        // back to 0 and a toast is shown. The panel refresh below still runs.
                        if (isall_not_buyable == true)
						{
                            if (isInGameShop)
                            {
                                scrview_store.panel.topAnchor.Set(scrview_store.transform.parent, 1f, 0f);
                            }
                            else
                            {
                                scrview_store.panel.leftAnchor.Set(scrview_store.transform.parent, 0f, 0f);

                            }

                            item_Product_SpecialOffer.gameObject.SetActive(false);
							Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString(StringPack.KEY.STRING_BUYABLE), ToastPopup.ePos.ePos_Center);
						}

                        else if (info_producttemp != null)
                        {
                            // With this callback, a completed offer purchase runs UpdateOffer
                            // again.
                            info_producttemp.onPurchaseComplete = Update_EventPurchaseComplete;

                            if (isInGameShop) {
                                // These offsets make room for the offer item: the panel's top edge
                                // moves down 245 in game, or its left edge moves right 430 in the
                                // lobby.
                                scrview_store.panel.topAnchor.Set(scrview_store.transform.parent, 1f, -245f);
                            } else {
                                scrview_store.panel.leftAnchor.Set(scrview_store.transform.parent, 0f, 430f);

                            }
                            item_Product_SpecialOffer.gameObject.SetActive(true);
                            item_Product_SpecialOffer.SetItem(info_producttemp, isInGameShop);
                        }

                        // Anchors are applied before the position is updated and reset, so the
                        // scroll view fits the new panel edges.
                        scrview_store.panel.UpdateAnchors();
                        scrview_store.UpdatePosition();
                        scrview_store.ResetPosition();
                        scrview_store.panel.Refresh();

                    }, "");
				} else {
					// Same collapse as on the failure path: a zero anchor offset and a hidden
					// offer item.
					if (isInGameShop) {
						scrview_store.panel.topAnchor.Set(scrview_store.transform.parent, 1f, 0f);
					} else {
						scrview_store.panel.leftAnchor.Set(scrview_store.transform.parent, 0f, 0f);

					}
					item_Product_SpecialOffer.gameObject.SetActive(false);

					scrview_store.panel.UpdateAnchors();
					scrview_store.UpdatePosition();
					scrview_store.ResetPosition();
					scrview_store.panel.Refresh();
				}
			}
		, APIManager.eParamType.QueryString);
	}

	IEnumerator DelayAfterUpdate() {
		// Applies the anchors at once and resets the scroll position 0.3 seconds later.
		scrview_store.panel.UpdateAnchors();
		yield return new WaitForSeconds(0.3f);
		scrview_store.ResetPosition();
	}

    public void NormalShop()
    {
        // The close handler is added only when a LobbyScene exists.
        if (FindObjectOfType<LobbyScene>() != null)
        {
            onCloseCallback += Update_ShopClose;
        }

        UpdateList();
    }
    public void UpdateList()
    {
		// A failed request leaves the current list and items unchanged. Only wrapContents_normal
		// is filled; isPlus only chooses the ref_Plus prefab instead of ref_Normal.
		Singleton<PurchaseManager>.Instance.ReqProductList_ByShopType(PurchaseManager.eSHOP_TYPE.NORMAL, (List<Info_Product> __list, bool isPlus, bool __isSuccess) => {
            if (__isSuccess == true)
            {
                isPlusShop = isPlus;

                // The list is kept so OnItemRefresh can index into it. SpawnNewList is given the
                // same list's count, so every row index stays within range.
                list_Product = __list;

                for (int i = 0; i < __list.Count; i++)
                {
                    __list[i].onPurchaseComplete = Update_EventPurchaseComplete;
                }

                GameObject itemPrefab;

                if (isPlusShop == false)
                {
                    itemPrefab = ref_Normal;
                }
                else
                {
                    itemPrefab = ref_Plus;
                }

                wrapContents_normal.gameObject.SetActive(true);
                wrapContents_normal.SetRefreshCallback(OnItemRefresh);
                wrapContents_normal.SpawnNewList(itemPrefab, list_Product.Count);
                wrapContents_normal.RefreshAllItems();

            }

        },"");
    }
    void OnItemRefresh(GameObject go, int index)
    {
        go.GetComponent<Item_Product>().SetItem(list_Product[index]);
    }
    public void Update_ShopClose(PopupBase popupBase)
    {
        var lobbyScene = FindObjectOfType<LobbyScene>();
        var quick = PopupManager.Instance.GetSafePopupByType<GameQuickStart>(PopupManager.Popup_Type.GAME_QUICK_START_POPUP);

        if (null != quick)
        {
            quick.onChangeSliderUI();
            quick.setlblOk();
        }

        // The handler removes itself from the popup that closed, so it runs once for each
        // NormalShop subscription.
        popupBase.onCloseCallback -= Update_ShopClose;
        if (lobbyScene != null)
        {
            lobbyScene.GetController<TopController>().Check_EventShop();
        }
    }

    public void Update_EventPurchaseComplete()
    {
        UpdateOffer();
    }
}
