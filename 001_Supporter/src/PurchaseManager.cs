/*
 * Runs in-app purchases through Unity IAP and a game web API. OnClick_Buy stores the product in
 * _curInfo; in review mode it first asks the server how much cash the user may still spend. It
 * then either sends generated purchase data on the developer server or starts a real store
 * purchase. ProcessPurchase validates the store receipt locally and posts its fields through
 * Req_PurchaseValidate. CBApi_Purchase then confirms the pending store transaction, shows the
 * outcome and fires _curInfo's complete or fail callback. Separate requests fetch shop and
 * bonus-package product lists, pointing each product's buy action back at OnClick_Buy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using SimpleJSON;
using Protocols;

public class PurchaseManager :  Singleton<PurchaseManager>
    , IStoreListener
{
    public enum eSHOP_TYPE
    {
        ADD_ON = 1,
        NORMAL = 2,
        EVENT_TAP = 3,
        CHEERUP = 4,
        LEVELUP = 5,
        NORMA_PLUS = 6,
        STARTER_PACK = 7,
        PACKAGE = 8,
        TOURNAMEN_BUBBLE = 9,
        INBOX = 10,
        SUBSCRIPTION_DEAL = 11,
        EVENT_SPECIAL_OFFER = 12,
        REBUY = 13,
        MEGA_SPIN = 14,
        LEAGUE_RANKING = 15,
    }

    /// ----------------------------------------------
    public delegate void Callback_ProductList_Res(List<Info_Product> list, bool isPlus ,bool isSuccess);
    /// <summary>
    /// Bonus list callback: receives the packages and true, or null and false when the reply holds
    /// none.
    /// </summary>
    public delegate void Callback_ProductBonus   (List<Product_Bonus> list, bool isSuccess);

    // Unity IAP objects 
    private static IStoreController storeController;
    /// <summary>
    /// Static, and set only in OnInitialized. IsInitialized requires both before BuyProductID or
    /// RestorePurchase use the store; ConfirmPendingPurchase uses the controller directly.
    /// </summary>
    private static IExtensionProvider extensionProvider;

    private CrossPlatformValidator validator;
    private List<string> _list_productIDs = new List<string>();

    /// <summary>
    /// Product of the latest OnClick_Buy. The fail and complete callbacks of each later purchase
    /// step are read from it.
    /// </summary>
    private ProductBase _curInfo;
    /// <summary>
    /// Set when a store purchase starts in BuyProductID and only printed by ProcessPurchase's log.
    /// It is never set back to false.
    /// </summary>
    private bool _isUserPayment = false;

    public delegate void OnPurchaseComplete();
    void Start()
    {

    }

    /// <summary>
    /// True only for the developer server kind. There, EachServerPayment bypasses the store and
    /// sends generated values to the validation API through TestBuyProductID.
    /// </summary>
    private bool IsTestPurchaseServer()
    {
        if ((GlobalDefine._eServerKind == E_SERVER.DEVELOPER))
        {
            return true;
        }

        return false;
    }

    private void EachServerPayment()
    {
        if (IsTestPurchaseServer())
        {
            TestBuyProductID(_curInfo.productID);
            return;
        }

        BuyProductID(_curInfo.productID);
    }
    /// <summary>
    /// 상품 구매
    /// </summary>		
    /// <param name="__info"></param>
    public void OnClick_Buy(ProductBase __info)
    {
        // In review mode, the server's spending limit is checked first and the purchase continues
        // from its reply; otherwise it starts at once.
        _curInfo = null;
        _curInfo = __info;

        if (GlobalDefine.isReview)
        {
            PossiblePayment();
        }
        else
        {
            EachServerPayment();
        }
    }

    private void PossiblePayment()
    {
        // Asks the limit-payment API for the user's cash and continues only when ReturnCode is 0
        // and the price fits in UsableCash. A non-zero code shows the over-limit popup and fires
        // onPurchaseFail. A failed request only fires onPurchaseFail, and a null parse result
        // returns without any callback.
        string requestValue;
        requestValue = string.Format("USN={0}", GlobalData.g_iMyUserNo);

        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_StoreLimitPayment, requestValue);

        DownManager.AddDelegateCallback(EDownManagerType.API, url, false
            , delegate (CDownManagerItem json)
            {
                PopupManager.Instance.DeleteLoading();

                string iResultValue = json.objDownloaded as string;
                Debug.Log(string.Format("CBApiPossiblePayment => {0}", iResultValue));

                JSONNode Info = JSONNode.Parse(iResultValue);
                if (Info == null)
                    return;

                int ReturnCode = Info["ReturnCode"].AsInt;
                string UserId = Info["UserId"].ToString();
                int Cash = Info["Cash"].AsInt;
                int UsedCash = Info["UsedCash"].AsInt;
                int UsableCash = Info["UsableCash"].AsInt;
                string Token = Info["Token"].ToString();

                PopupManager.Instance.DeleteLoading();

                if (ReturnCode == 0)
                {
                    // Example: resultPrice 10 with UsableCash 12 continues to EachServerPayment,
                    // and an equal amount also passes. With UsableCash 8, the over-limit popup
                    // shows and onPurchaseFail fires.
                    if (_curInfo.resultPrice <= UsableCash)
                    {
                        EachServerPayment();
                    }
                    else
                    {
                        PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_PAYMENT_OVER"));
                        if (_curInfo.onPurchaseFail != null)
                        {
                            _curInfo.onPurchaseFail();
                        }
                        return;
                    }
                }
                else
                {
                    PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_PAYMENT_OVER"));
                    if (_curInfo.onPurchaseFail != null)
                    {
                        _curInfo.onPurchaseFail();
                    }
                    return;
                }

            }, delegate (CDownManagerItem json)
            {
                PopupManager.Instance.DeleteLoading();
                if (_curInfo.onPurchaseFail != null)
                {
                    _curInfo.onPurchaseFail();
                }
                return;
            });
    }

    /// <summary>
	/// Buy product 초기화 체크
	/// </summary>
	/// <returns></returns>
	bool IsInitialized()
    {
        return (storeController != null && extensionProvider != null);
    }

    public void InitPurchasing_WithProductList(List<string> list_productIDs)
    {
        // Replaces the stored IDs. Nothing reaches the store until RestorePurchasing registers
        // them.
        _list_productIDs.Clear();
        _list_productIDs.AddRange(list_productIDs);

        string sproductNames = "";
        for (int i = 0; i < list_productIDs.Count; ++i)
        {
            sproductNames += list_productIDs[i] + ", ";
        }
    }
    /// <summary>
    /// 초기화
    /// </summary>	
    
    public void RestorePurchasing()
    {
        // Registers every stored ID as a consumable whose GooglePlay ID equals its own, then
        // starts Unity IAP initialization. The outcome arrives later in OnInitialized or
        // OnInitializeFailed, and no store purchase can start before OnInitialized runs.
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for (int i = 0; i < _list_productIDs.Count; ++i)
        {
            builder.AddProduct(_list_productIDs[i], ProductType.Consumable, new IDs() { { _list_productIDs[i], "GooglePlay" }, });
        }

        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// 구입
    /// </summary>
    /// <param name="productId"></param>
    /// 
    public void TestBuyProductID(string productId)
    {
        // Sends random transaction and token values, with fixed values for the other fields, to
        // the same validation API a real receipt uses; no store is involved. Random.Range on ints
        // excludes the upper bound, so both values lie between 0 and 99999998.
        string transactionID = UnityEngine.Random.Range(0, 99999999).ToString();
        string pakageName = "pakageName";
        string strproductId = productId;
        string purchaseTime = 9999999.ToString();
        string purchaseState = "00";
        string purchaseToken = UnityEngine.Random.Range(0, 99999999).ToString();
        Req_PurchaseValidate(GlobalData.g_iMyUserNo, GlobalDefine.iSiteKey, transactionID, pakageName, productId, purchaseTime, purchaseState, purchaseToken);
    }

    /// <summary>
    /// 구입
    /// </summary>
    /// <param name="productId"></param>
    /// 
    public void BuyProductID(string productId)
    {
        try
        {
            Debug.Log(string.Format("BuyProductID => {0}", productId));
            // The overlay goes up before any check. Each failure below removes it, while a started
            // purchase leaves it for ProcessPurchase or OnPurchaseFailed to remove.
            PopupManager.Instance.AddLoading();

            if (IsInitialized())
            {
                Product product = storeController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                    _isUserPayment = true;
                    // The outcome arrives asynchronously through ProcessPurchase or
                    // OnPurchaseFailed.
                    storeController.InitiatePurchase(product);
                    return;
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");

                    if (_curInfo.onPurchaseFail != null)
                    {
                        _curInfo.onPurchaseFail();
                    }
                }
            }
            else
            {
                // When the store is not initialized, only the overlay is removed; onPurchaseFail
                // is not called on this path.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
            PopupManager.Instance.DeleteLoading();
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
            PopupManager.Instance.DeleteLoading();
            if (_curInfo.onPurchaseFail != null)
            {
                _curInfo.onPurchaseFail();
            }
        }
    }


    public void RestorePurchase()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Only iPhone and macOS players restore. Unity IAP hands each restored transaction to
        // ProcessPurchase, so it goes through the same server validation as a new purchase. Other
        // platforms only log.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = extensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result.ToString() +
                    ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// 초기화 성공
    /// </summary>
    /// <param name="sc"></param>
    /// <param name="ep"></param>
    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        // Storing both makes IsInitialized true, which enables BuyProductID and RestorePurchase.
        Debug.Log("OnInitialized : PASS");
        storeController = sc;
        extensionProvider = ep;
    }



    /// <summary>
    /// 초기화 실패
    /// </summary>
    /// <param name="reason"></param>
    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + reason);

        // Three known reasons map to a message for the debug API log; any other reason logs an
        // empty string. The overlay is removed in every case.
        var errorMessage = string.Empty;

        switch (reason)
        {
            case InitializationFailureReason.AppNotKnown:
                errorMessage = "Is your App correctly uploaded on the relevant publisher console?";
                break;

            case InitializationFailureReason.PurchasingUnavailable:
                errorMessage = "Billing disabled!";
                break;

            case InitializationFailureReason.NoProductsAvailable:
                errorMessage = "No products available for purchase!";
                break;

            default:
                break;
        }

        GameManager.Instance.DebugAPILog(errorMessage);
        PopupManager.Instance.DeleteLoading();
    }

    /// <summary>
    /// 구입 성공
    /// </summary> 
    /// <param name="args"></param>
    /// <returns></returns>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: {0} _isUserPayment:{1}", args.purchasedProduct.definition.id
            , _isUserPayment));

        // Removes the overlay that BuyProductID added.
        PopupManager.Instance.DeleteLoading();

        // Complete tells Unity IAP the transaction is done. Pending leaves it open until
        // ConfirmPendingPurchase, and the store hands it back on a later start. Pending comes only
        // from a receipt that fails local validation. A valid receipt returns Complete once the
        // server request is queued, without waiting for the reply.
        if(Req_ProductPurchse(args))
            return PurchaseProcessingResult.Complete;
        else
            return PurchaseProcessingResult.Pending;
    }

    /// <summary>
    /// 구입 실패
    /// </summary>
    /// <param name="product"></param>
    /// <param name="failureReason"></param>
    /// 
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Store-side failure or cancellation. Removes the overlay from BuyProductID, sends the
        // reason, store ID and transaction ID to the debug API log, and fires onPurchaseFail.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        PopupManager.Instance.DeleteLoading();
        string errorMessage = string.Format("Payment Fail : ErrorMsg({0} storeSpecificId({1}) transactionID({2}) ", failureReason.ToString(), product.definition.storeSpecificId, product.transactionID);
        GameManager.Instance.DebugAPILog(errorMessage);
        if (_curInfo.onPurchaseFail != null)
        {
            _curInfo.onPurchaseFail();
        }
    }

    /// <summary>
    /// 인앱구매 영수증 인증
    /// </summary>
    private bool Req_ProductPurchse(PurchaseEventArgs __args)
    {
        // The validator is built from the app identifier and the store key data on every call.
        string __packageName = Application.identifier;

        validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), __packageName);
        // Prepare the validator with the secrets we prepared in the Editor
        // obfuscation window.

        string transactionID = "";

        string packageName  = __packageName; //application package name
        // These fields stay empty unless a Google Play receipt fills them. purchaseTime is never
        // filled and is always sent empty.
        string productId    = "";
        string purchaseTime = "";
        string purchaseState = "";
        string purchaseToken = "";



        Debug.Log("__args.purchasedProduct.receipt : " + __args.purchasedProduct.receipt);

        // Validate throws IAPSecurityException for a receipt that fails, which the catch below
        // turns into a false result and so into Pending.
        try
        {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.

            IPurchaseReceipt[] result = validator.Validate(__args.purchasedProduct.receipt);
            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            GooglePlayReceipt google = null;
            // When several receipts are Google Play receipts, the last one's values are sent.
            foreach (IPurchaseReceipt productReceipt in result)
            {
                google = productReceipt as GooglePlayReceipt;
                if (null != google)
                {
                    transactionID = google.transactionID;          // 구글 인앱 구매 ID               
                    productId = google.productID;                   // 구글 인앱 구매 ProductID
                    purchaseState = google.purchaseState.ToString();           // 구매 상태값 0 PURCHASE 	1	CANCEL 	2	REFUND
                    purchaseToken = google.purchaseToken;           // 상품 구매 Token		
                }

            }
            // Reached only after Validate returned without throwing.
            Req_PurchaseValidate(GlobalData.g_iMyUserNo, GlobalDefine.iSiteKey, transactionID,packageName, productId, purchaseTime, purchaseState, purchaseToken);
        }
        catch (IAPSecurityException)
        {
            Debug.Log("Invalid receipt, not unlocking content");
            string errorMessage = string.Format("Req_ProductPurchse : Invalid receipt, not unlocking content(productID:{0})", _curInfo.productID);
            GameManager.Instance.DebugAPILog(errorMessage);
            return false;
        }

        return true;
    }

    public void Req_PurchaseValidate(int __usn, int __siteKey, string __orderId, string __packageName
        , string __productId, string __purchaseTime, string __purchaseState, string __purchaseToken)
    {
        // Posts the fields as a form to the shop-buy API and adds an overlay that the reply
        // handler removes. Double quotes are stripped from the token first. DownManager invokes
        // CBApi_Purchase or CBApi_FailPurchase on this GameObject by name, so those method names
        // must stay as they are.
        __purchaseToken = __purchaseToken.Replace("\"", "");
        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_GameChipShopBuy_V4_Set, null);

        WWWForm form = new WWWForm();
        form.AddField("USN", __usn);
        form.AddField("SiteKey", __siteKey);
        form.AddField("OrderId", __orderId);
        form.AddField("PackageName", __packageName);
        form.AddField("ProductId", __productId);
        form.AddField("PurchaseTime", __purchaseTime);
        form.AddField("PurchaseState", __purchaseState);
        form.AddField("PurchaseToken", __purchaseToken);
        PopupManager.Instance.AddLoading();

        Debug.Log("Req_PurchaseValidate Name:" + __packageName + " ProductID:" + __productId);
        DownManager.Add(EDownManagerType.API, url, form, false, this.gameObject, "CBApi_Purchase", "CBApi_FailPurchase");
    }

    /// <summary>
	/// Confrim Pending 처리
	/// </summary>
	private void ConfirmPendingPurchase(string __strProductID)
    {
        Debug.Log("PurchaseManager ProductID:" + __strProductID);
        Product product = storeController.products.WithID(__strProductID);
        storeController.ConfirmPendingPurchase(product);
    }

    private void CBApi_Purchase(CDownManagerItem item)
    {
        PopupManager.Instance.DeleteLoading();
        string iResultValue = item.objDownloaded as string;

        Debug.Log("CBApi_Purchase =>" + iResultValue);
        JSONNode Info = JSONNode.Parse(iResultValue);
        if (Info == null)
            return;

        int ReturnCode = Info["ReturnCode"].AsInt;
        string ReturnMsg = Info["ReturnMsg"].ToString();
        string ProductId = Info["ProductId"].Value;
        double ItemPrice = Info["ItemPrice"].AsDouble;
        int ItemPriceType = Info["ItemPriceType"].AsInt;
        int bFirstPurchase = Info["FirstPurchase"].AsInt;

        // The store transaction is confirmed whenever the reply names a product, before ReturnCode
        // is checked, so rejected purchases are closed as well.
        if (!string.IsNullOrEmpty(ProductId))
        {
            this.ConfirmPendingPurchase(ProductId);
        }

        if (ReturnCode == 0)
        {
            // Success path: plays the sound, sends the account check request, shows the
            // confirmation popup and fires onPurchaseComplete. It then tracks the purchase, with
            // an extra first-purchase event when FirstPurchase is 1.
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.PURCHASE_COMPLETE, 0, 0);

            SendPacketManager.Send_LMCS_AccountCheckReq();

            this.ConfirmProductPopup(ProductId);

            if (_curInfo != null && _curInfo.onPurchaseComplete != null)
            {
                _curInfo.onPurchaseComplete();
            }

            if (bFirstPurchase == 1)
            {
                TrackingManager.Instance.InAppPurchase_First("first_purchase", ItemPrice, ItemPriceType);
            }
            TrackingManager.Instance.InAppPurchase("purchase_inapp",
                ItemPrice, ItemPriceType);
            return;
        }
        else if (16 == ReturnCode)
        {
            // Code 16 shows the over-limit text, and every other non-zero code shows the server's
            // ReturnMsg. Each failure then logs the code and product and fires onPurchaseFail.
            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_PAYMENT_OVER"));
        }
        else if (15 == ReturnCode)
        {
            PopupManager.Instance.CreatePopup_Ok(ReturnMsg);
        }
        else if (1 == ReturnCode)
            PopupManager.Instance.CreatePopup_Ok(ReturnMsg);
        else
        {
            PopupManager.Instance.CreatePopup_Ok(ReturnMsg);
        }
        string errorMessage = string.Format("CBApi_Purchase Fail : ErrorCode({0}) strProductID({1})", ReturnCode, ProductId);
        GameManager.Instance.DebugAPILog(errorMessage);
        if (_curInfo.onPurchaseFail != null)
        {
            _curInfo.onPurchaseFail();
        }
    }

    private void CBApi_FailPurchase(CDownManagerItem item)
    {
        // Handles a failed request. The overlay is always removed, but the toast, the log and
        // onPurchaseFail follow only when the reply body parses.
        PopupManager.Instance.DeleteLoading();
        string iResultValue = item.objDownloaded as string;

        Debug.Log("CBApi_FailPurchase =>" + iResultValue);
        JSONNode Info = JSONNode.Parse(iResultValue);
        if (Info == null)
            return;

        int ReturnCode = Info["ReturnCode"].AsInt;

        string text = StringPack.GetString("STORE_FACEBOOK_PAYMENT_FAIL");
        Singleton<ToastPopup>.Instance.toastMessage(string.Format(text));
        string errorMessage = string.Format("Payment Fail CBApi_FailPurchase");
        GameManager.Instance.DebugAPILog(errorMessage);
        if (_curInfo.onPurchaseFail != null)
        {
            _curInfo.onPurchaseFail();
        }
    }
    /// <summary>
    /// 결제 완료 후 팝업 출력
    /// </summary>
    /// <param name="__strProductId"></param>
    private void ConfirmProductPopup(string __strProductId)
    {
        // A product found in the local ProductPack opens the confirm popup filled by
        // SetProductList; otherwise a generic success toast shows.
        XmlIO.ProductInfo productInfo = Singleton<ProductPack>.Instance.GetInfo(__strProductId);
        if (productInfo != null)
        {
            PopupManager.Instance.CreatePopup<ProductListPopup>(PopupManager.Popup_Type.PRODUCT_CONFIRM_POPUP, PopupManager.Popup_ActionType.ScaleAction).SetProductList(productInfo);
        }
        else
        {
            string text = StringPack.GetString("STORE_FACEBOOK_PAYMENT_SUCCESS");
            Singleton<ToastPopup>.Instance.toastMessage(text);
        }
    }
    //===============★============================================================
    // 공통 BonusPackage 상품리스트 가져오기
    //================================================================================
    public void ReqProductList_BonusPackage(Callback_ProductBonus __res)
    {
        API_BonusPackage_Req req = new API_BonusPackage_Req();
        req.USN = GlobalData.g_iMyUserNo;
        req.Platform = GlobalDefine.iPlatform;
        req.Lanuage = (int)GlobalDefine.eLanguage;

        Singleton<APIManager>.Instance.SendAPI<API_BonusPackage_Res>(req, (res) =>
        {
            // Removes a loading overlay and maps each package to a Product_Bonus whose buy action
            // is OnClick_Buy. An empty package array reports null and false, and a null callback
            // gets nothing.
            PopupManager.Instance.DeleteLoading();
            res.PrintLog();

            var productList = new List<Product_Bonus>();
            for (int i = 0; i < res.BonusPackageList.Length; ++i)
            {
                var item = new Product_Bonus();
                item.iPackageType = res.BonusPackageList[i].PackageType;
                item.iProductType = res.BonusPackageList[i].ProductsType;
                item.productID = res.BonusPackageList[i].MallCode;
                item.itemType = res.BonusPackageList[i].ItemType;
                item.itemCount = res.BonusPackageList[i].ItemCount;
                item.bonusPercent = res.BonusPackageList[i].BonusPercent;
                item.resultPrice = res.BonusPackageList[i].PackagePrice;
                item.productImageURL = res.BonusPackageList[i].PackageImageUrl;
                item.ibuyAble = res.BonusPackageList[i].BuyYN;
                item.iNextTimeSecond = res.BonusPackageList[i].NextTimeSecond;
                item.iLeftProductCount = res.BonusPackageList[i].LeftProductsCount;
                item.iEndTimeSecond = res.BonusPackageList[i].EndTimeSecond;
                item.iNextPackageTimeSecond = res.BonusPackageList[i].NextPackageLeftTime;
                item.sPackageText = res.BonusPackageList[i].PackageText;
                item.onClick_Buy = new ProductBase.OnClick_Buy(this.OnClick_Buy);
                productList.Add(item);
            }

            if (__res != null)
            {
                if (productList != null && productList.Count > 0)
                {
                    __res(productList, true);
                }
                else
                {
                    __res(null, false);
                }
            }


        }, APIManager.eParamType.Segment);
    }

    public void ReqProductList_ByShopType(eSHOP_TYPE type, Callback_ProductList_Res res, string checkValue = "")
    {
        // A null callback ends the request before anything is sent.
        if (res == null)
        {
            Debug.Log("ReqProductList_ByShopType.callback is null. type:" + type);
            return;
        }
        if(string.IsNullOrEmpty(checkValue))
        {
            checkValue = "0";
        }
        // Example: type NORMAL with an empty checkValue gives ShopType=2 and CheckValue=0 in the
        // query, alongside the site key, language, platform and user number.
        string requestValue = string.Format("SiteKey={0}&LangType={1}&Platform={2}&ShopType={3}&USN={4}&CheckValue={5}",
            GlobalDefine.iSiteKey, (int)GlobalDefine.eLanguage, GlobalDefine.iPlatform, (int)type, GlobalData.g_iMyUserNo, checkValue);

        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_GameChipShopList_V4_Get, requestValue);
        DownManager.AddDelegateCallback(EDownManagerType.API, url, false
            , delegate (CDownManagerItem json)
            {
                // Success replies go straight to CBApi_ProductList. On failure, the overlay is
                // removed and the failure is reported through CBApi_FailProductList.
                this.CBApi_ProductList(json, res);
            }
            , delegate (CDownManagerItem json)
            {
                PopupManager.Instance.DeleteLoading();
                this.CBApi_FailProductList(json, res);
            }
        );
    }

    private void CBApi_ProductList(CDownManagerItem json, Callback_ProductList_Res res)
    {
        List<Info_Product> _list_Products = new List<Info_Product>();
        bool isPlusProduct = false;

        JSONNode Info = JSONNode.Parse(json.objDownloaded as string);
        if (Info == null)
        {
            res(null, false, false);
            return;
        }

        // Only ReturnCode 0 fills the list; any other code falls through to the null, false, false
        // report below.
        if (Info["ReturnCode"].AsInt == 0)
        {
            JSONNode productList = Info["Cash"];
            if (productList.Count == 0 && Info == null)
            {
                res(null, false, false);
                return;
            }

            for (int i = 0; i < productList.Count; ++i)
            {
                var item = new Info_Product();
                item.productID = (string)productList[i]["MallCode"];
                item.itemType = productList[i]["ItemType"].AsInt;
                item.itemCount = productList[i]["ItemCount"].AsDouble;
                item.baseValue = productList[i]["BaseValue"].AsDouble;
                item.totalValue = productList[i]["TotalValue"].AsDouble;
                item.bonusPercent = productList[i]["BonusPercent"].AsInt;
                item.basePrice = productList[i]["BasePrice"].AsDouble;
                item.resultPrice = productList[i]["ResultPrice"].AsDouble;
                item.productName = (string)productList[i]["Name"];
                item.productImageURL = (string)productList[i]["Image"];
                item.TagType = (string)productList[i]["TagType"];
                // buyAble is true only when BuyYN is exactly 1; ibuyAble keeps the raw value.
                item.buyAble = productList[i]["BuyYN"].AsInt == 1 ? true : false;
                item.ibuyAble = productList[i]["BuyYN"].AsInt;
                item.onClick_Buy = new ProductBase.OnClick_Buy(this.OnClick_Buy);
                _list_Products.Add(item);

                // A product ID containing "special" or "plus" marks that product as a plus-shop
                // item. One such match is enough to make the whole list report isPlus as true.
                if(item.productID.Contains("special") || item.productID.Contains("basicspecial") ||
                    item.productID.Contains("plus"))
                {
                    isPlusProduct = true;
                    item.isPlusShop = true;
                }
            }

            JSONNode EventList = Info["Event"];
            for (int i = 0; i < EventList.Count; ++i)
            {
                CStoreItem itemInfo = new CStoreItem();
                itemInfo.objEvent = this.gameObject;
                itemInfo.strMallCode = (string)EventList[i]["MallCode"];
                itemInfo.strAvataURL = (string)EventList[i]["CashImage"];
            }
        }

        // An empty product list reports null, false, false even when ReturnCode was 0.
        if (res != null)
        {
            if (_list_Products != null && _list_Products.Count > 0)
            {
                res(_list_Products, isPlusProduct, true);
            }
            else
            {
                res(null, false, false);
            }
        }

        return;
    }



    private void CBApi_FailProductList(CDownManagerItem json, Callback_ProductList_Res res)
    {
        PopupManager.Instance.DeleteLoading();

        // Reports failure to the list callback, then also fails the current purchase if a product
        // was selected for buying.
        res(null,false, false);
        if (_curInfo != null && _curInfo.onPurchaseFail != null)
        {
            _curInfo.onPurchaseFail();
        }
    }
  
}
