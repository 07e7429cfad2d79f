/*
 * Runs the store popup, which has an avatar tab and a diamond (cash) tab. The first time a tab
 * opens, its item list is fetched from a web API and cached in this instance, so later visits only
 * rebind the cached list to the scrolling panel. Buying an item opens a StoreConfirmPopup whose
 * confirm mode follows the current tab, and OnEvent_BuySuccess reuses that popup for results. The
 * chip and free-refill labels come from global money totals and from values set by callers, and
 * the lobby user-info event refreshes the chips.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class StorePopup : PopupBase, IEventProcess
{

    public UILabel _lblChips;
    public UILabel _lblDiamond;
    public UILabel _lblFreeRefill;
    /// <summary>
    /// Cached lists, one per tab; an empty list means not yet fetched, so the tab is requested
    /// again until a reply fills it.
    /// </summary>
    List<CStoreItem> _listCash = new List<CStoreItem>();
    List<CStoreItem> _listAvata = new List<CStoreItem>();

    /// <summary>
    /// The current tab; it is set when a tab is selected, before any reply arrives, and the row
    /// binder and OnBuyItem read it.
    /// </summary>
    public eType_Store _eType;

    public UIDraggablePanel2 _sclScroll;

    public UISprite _sprTabAvatar;
    public UISprite _sprTabCash;

    public UISprite _sprAvatarNew;
    public UISprite _sprCashNew;
    #region Public Variables Method  
    public enum eType_Store
    {
        eType_Avata,
        eType_Cash
    }

    /// <summary>
    /// Free-refill amount and remaining count shown by Update_FreeRefill; both stay 0 until
    /// SetRefillMoney and SetRefilleCount are called.
    /// </summary>
    private long _lFreeRefillMoney;
    private int _iFreeRefillRemainCnt;

    #endregion Public Variables Method  

    #region Public Methods  

    public void SetData(eType_Store __eTypeStore)
    {
        base.gameObject.SetActive(true);

        // Opening the popup selects a tab, then fills the chip label with account plus play money
        // (1000 + 500 shows 1500) and the refill label with the stored values.
        if (__eTypeStore == eType_Store.eType_Avata)   //아바타
        {
            OnReqPaymentAvataList();
        }
        else  //캐시
        {
            OnReqPaymentCashList();
        }

        Update_Money(GlobalData.lAccountMoney + GlobalData.lPlayMoney);
        Update_FreeRefill();
    }

    public void SetRefillMoney(long lMoney)
    {
        _lFreeRefillMoney = lMoney;
    }

    public void SetRefilleCount(int iCount)
    {
        _iFreeRefillRemainCnt = iCount;
    }

    public void OnClickFreeRefill()
    {
        Debug.Log("OnClickFreeRefill");

        long lMoneyAccount = GlobalData.GetDBLoginInfo().n64TotalAccount;
        long lMoneyPlay = GlobalData.GetDBLoginInfo().n64TotalPlayMoney;

        // Sends the free-refill request packet; the refill label changes only through the setters
        // and Update_FreeRefill.
        SendPacketManager.Send_LMCS_FreeRefillSetReq();
    }

    public void OnClickAvataTab()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0);
        OnReqPaymentAvataList();
    }

    public void OnClickDiaTab()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0);
        OnReqPaymentCashList();
    }

    void OnRegisterItemList(List<CStoreItem> list)
    {
        Debug.Log("OnRegisterItemList Cnt:" + list.Count);
        // The panel receives the row count and calls back with each row and its index. The row
        // gets the matching item by SendMessage, through SetItemAvata or SetItemCash depending on
        // the current tab, and rows without that receiver stay unchanged.
        _sclScroll.GetComponent<UIDraggablePanel2>().Init(list.Count, (item, index) =>
        {
            if (_eType == eType_Store.eType_Avata)
            {
                item.Target.SendMessage("SetItemAvata", list[index], SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                item.Target.SendMessage("SetItemCash", list[index], SendMessageOptions.DontRequireReceiver);
            }
        });
        _sclScroll.GetComponent<UIDraggablePanel2>().UpdatePosition();
    }
    public override void ClosePopup()
    {

        base.ClosePopup();
    }

    public void OnBuyItem(CStoreItem item)
    {
        Debug.Log("OnBuyItem strName:" + item.strName + "strCode:" + item.strCode + " strMallCode:" + item.strMallCode + " Type:" + _eType);
        // The confirm mode follows the tab: avatar items get the avatar confirmation, and all
        // others get the diamond confirmation with its payment-limit check.
        if (_eType == eType_Store.eType_Avata)
        {
            StoreConfirmPopup _StoreConfirmPopup = PopupManager.Instance.CreatePopup<StoreConfirmPopup>(PopupManager.Popup_Type.STORECONFIRM_POPUP, PopupManager.Popup_ActionType.ScaleAction);
            _StoreConfirmPopup.SetAvatarConfirm(item);
        }
        else
        {
            StoreConfirmPopup _StoreConfirmPopup = PopupManager.Instance.CreatePopup<StoreConfirmPopup>(PopupManager.Popup_Type.STORECONFIRM_POPUP, PopupManager.Popup_ActionType.ScaleAction);
            _StoreConfirmPopup.SetDiaConfirm(item);
        }
    }
    
    
    #endregion Public Methods  

    //-----------------------------------------------------------------------
    //Private Methods

    void OnReqPaymentCashList()
    {
        // The tab state is set before the request, so the reply handler can tell whether the user
        // is still on this tab.
        _eType = eType_Store.eType_Cash;
        _sprTabAvatar.spriteName = "tap_avatar_off";
        _sprTabCash.spriteName = "tap_diamond_on";

        // The selected tab's NEW badge sits at y 35 and the other badge at y 20; selecting the
        // avatar tab swaps the two.
        _sprAvatarNew.transform.localPosition = new Vector3(110, 20, 0);
        _sprCashNew.transform.localPosition = new Vector3(110, 35, 0);

        if (_listCash.Count > 0)
        {
            OnRegisterItemList(_listCash);
            return;
        }       

        // The cash list request sends only the site key; the reply goes to CBApiPaymentCashList
        // and a failure goes to an empty handler.
        string strmParam = string.Format("SiteKey={0}",GlobalDefine.iSiteKey);

        string req = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_ReviewVersionCashPaymentReq, strmParam);
        DownManager.Add(EDownManagerType.API, req, null, false, this.gameObject, "CBApiPaymentCashList", "CBApiFailPaymentCashList");

        
    }

    //Web Api 결과
    void CBApiFailPaymentCashList()
    {        
    }

    void CBApiPaymentCashList(CDownManagerItem json)
    {
        string strData = json.objDownloaded as string;
        Debug.Log(string.Format("CBApiPaymentList => {0}", strData));
        // A null parse returns without touching the cache, so the list stays empty and the next
        // visit requests it again.
        var N = JSON.Parse(strData);
        if (N == null)
        {
            return;
        }

        int RCode = N["ReturnCode"].AsInt;
        if (RCode == 0)        //성공
        {
            bool bIsNew = false;
            var DiaList = N["Cash"];
            // Each server entry becomes one CStoreItem whose event target is this popup.
            for (int i = 0; i < DiaList.Count; i++)
            {
                CStoreItem item = new CStoreItem();
                item.objEvent = this.gameObject;
                item.strCode = (string)DiaList[i]["CashCode"];
                item.strMallCode = (string)DiaList[i]["MallCode"];
                // The name is read with ToString and then stripped of surrounding double quotes.
                item.strName = DiaList[i]["CashName"].ToString();
                item.strName = item.strName.Trim('\"');
                item.strAvataURL = (string)DiaList[i]["CashImage"];
                // BuyMoney is the diamond count and BuyCash the price; SetDiaConfirm shows both
                // with their money formats.
                item.lGameMoney = DiaList[i]["BuyMoney"].AsInt;
                item.fCash = DiaList[i]["BuyCash"].AsFloat;
                item.strTag1 = DiaList[i]["TagType1"].Value;
                item.strTag2 = DiaList[i]["TagType2"].Value;
                item.strTag3 = DiaList[i]["TagType3"].Value;
                item.strTag4 = DiaList[i]["TagType4"].Value;
                _listCash.Add(item);

                // The cash badge is shown if any entry's TagType1 is exactly NEW, compared
                // case-sensitively.
                if (item.strTag1.Equals("NEW"))
                {
                    bIsNew = true;
                }
            }
            _sprCashNew.enabled = bIsNew;

            // A reply that arrives after the user switched to the avatar tab is cached but not
            // bound.
            if (_eType == eType_Store.eType_Cash)
            {
                OnRegisterItemList(_listCash);
            }
        }
        else       //실패
        {
            // Any nonzero code shows the common error popup with that code.
            PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), RCode));
        }        
    }

    //-----------------------------------------------------------

    void OnReqPaymentAvataList()
    {
        _eType = eType_Store.eType_Avata;
        _sprTabAvatar.spriteName = "tap_avatar_on";
        _sprTabCash.spriteName = "tap_diamond_off";

        _sprAvatarNew.transform.localPosition = new Vector3(110, 35, 0);
        _sprCashNew.transform.localPosition = new Vector3(110, 20, 0);

        if (_listAvata.Count > 0)
        {
            OnRegisterItemList(_listAvata);
            return;
        }

        // The avatar list request also sends the bundle version along with the site key.
        string strmParam = string.Format("SiteKey={0}&ClientVer={1}",
            GlobalDefine.iSiteKey,
            GlobalDefine.iBundleVersion);

        string req = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_ReviewVersionAvataPaymentReq, strmParam);
        DownManager.Add(EDownManagerType.API, req, null, false, this.gameObject, "CBApiPaymentAvataList", "CBApiFailPaymentAvataList");
    }

    //Web Api 결과
    void CBApiFailPaymentAvataList()
    {        
    }

    void CBApiPaymentAvataList(CDownManagerItem json)
    {
        string strData = json.objDownloaded as string;
        Debug.Log(string.Format("CBApiPaymentAvataList => {0}", strData));
        var N = JSON.Parse(strData);
        if (N == null)
        {
            return;
        }

        int RCode = N["ReturnCode"].AsInt;
        if (RCode == 0)        //성공
        {
            bool bIsNew = false;
            // Avatar entries are read from the Diamond key of the reply.
            var AvataList = N["Diamond"];
            for (int i = 0; i < AvataList.Count; i++)
            {
                CStoreItem item = new CStoreItem();
                item.objEvent = this.gameObject;
                item.strCode = (string)AvataList[i]["AvatarCode"];
                item.strName = AvataList[i]["AvatarName"].ToString();
                item.strName = item.strName.Trim('\"');
                item.strAvataURL = (string)AvataList[i]["AvatarImage"];
                // UseDay goes to iDate, BuyDiamond (the price) to fCash and SendGameMoney (the
                // bonus) to lGameMoney, which is the amount SetAvatarConfirm displays.
                item.iDate = AvataList[i]["UseDay"].AsInt;
                item.fCash = AvataList[i]["BuyDiamond"].AsInt;
                item.lGameMoney = AvataList[i]["SendGameMoney"].AsInt;

                item.strTag1 = AvataList[i]["TagType1"].Value;
                item.strTag2 = AvataList[i]["TagType2"].Value;
                item.strTag3 = AvataList[i]["TagType3"].Value;
                item.strTag4 = AvataList[i]["TagType4"].Value;
                Debug.Log(" AvataCode:" + item.strCode + " AvataName:" + item.strName + " AvataImage:" + item.strAvataURL + " UserDay:" + item.iDate + " BuyDiamond:" + item.fCash + "SendGameMoney" + item.lGameMoney);
                _listAvata.Add(item);

                if (item.strTag1.Equals("NEW"))
                {
                    bIsNew = true;
                }
            }
            _sprAvatarNew.enabled = bIsNew;
            OnRegisterItemList(_listAvata);
        }
        else       //실패
        {
            PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), RCode));
        }
    }

    public void OnEvent_BuySuccess(eType_Store eType, bool isSuccess)
    {
        // Opens a confirm popup and shows the result panel for the type passed in, not for the
        // current tab.
        StoreConfirmPopup _StoreConfirmPopup = PopupManager.Instance.CreatePopup<StoreConfirmPopup>(PopupManager.Popup_Type.STORECONFIRM_POPUP, PopupManager.Popup_ActionType.ScaleAction);
        if (eType == eType_Store.eType_Avata)
        {
            if (isSuccess)
            {
                _StoreConfirmPopup.SetAvatarSuccess();
            }else
            {
                _StoreConfirmPopup.SetAvatarFail();
            }
        }
        else
        {
            if (isSuccess)
            {
                _StoreConfirmPopup.SetCashSuccess();
            }
            else
            {
                _StoreConfirmPopup.SetCashFail();
            }

        }
    }

    public void Update_Money(long lMoney)
    {
        this._lblChips.text = GameManager.Instance.ToStringMoney(lMoney, Define.eMoneyType.MONEY_DEFAULT, true, true, true);
    }

    public void Update_FreeRefill()
    {
        // The format receives the refill amount first, then the remaining count.
        this._lblFreeRefill.text = string.Format(StringPack.GetString("STRING_FREE_REFILL_LABEL"),
            GameManager.Instance.ToStringMoney(_lFreeRefillMoney, Define.eMoneyType.MONEY_DEFAULT, true, false, true),
            _iFreeRefillRemainCnt);
    }

    public System.Type GetDerivedClassType()
    {
        // Reports this type to the event system through IEventProcess.
        return typeof(StorePopup);
    }

    public void OnEventProcess(EParam eventType, string strParam0 = null)
    {
        // Only LobbyUserInfoChange is handled, which recomputes the chip total; all other events
        // are ignored.
        switch(eventType)
        {
            case EParam.LobbyUserInfoChange:
                {
                    Update_Money(GlobalData.lAccountMoney + GlobalData.lPlayMoney);
                    break;
                }
        }
    }
}
