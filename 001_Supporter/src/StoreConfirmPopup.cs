/*
 * Drives one store popup whose child panels cover avatar and diamond purchase confirmation,
 * success and failure. Every Set method activates the popup, hides all panels through AllEnable
 * and then shows exactly one. A diamond purchase first asks the server for the user's usable
 * payment limit and keeps Buy disabled until a successful reply stores it; OnClickBuyDia then
 * compares that limit with the price. An avatar purchase is sent straight to a web API with an MD5
 * check value, and the reply code picks the success panel, the failure panel or a message popup.
 */
using UnityEngine;
using SimpleJSON;

public class StoreConfirmPopup : PopupBase
{
    [Header("Avatar Confirm")]
    public GameObject _trAvatarConfirm;
    public UITexture _texAvatarConfirm_Avatar;
    public UILabel _lblAvatarConfirm_Name;
    public UILabel _lblAvatarConfirm_Bonus;
    public UILabel _lblAvatarConfirm_Price;

    [Header("Avatar Sucess")]
    public GameObject _trAvatarSucess;
    public GameObject _trLobbySceneBtn;
    public GameObject _trGameSceneBtn;

    [Header("Avatar Fail")]
    public GameObject _trAvatarFail;

    [Header("Cash Confirm")]
    public GameObject _trCashConfirm;
    public UITexture _texCashConfirm_Dia;
    public UILabel _lblCashConfirm_Cnt;
    public UILabel _lblCashConfirm_Price;
    public UIButton _btnCashConfirm_Buy;

    [Header("Cash Sucess")]
    public GameObject _trCashSucess;

    [Header("Chip Sucess")]
    public GameObject _trChipSucess;
    public UILabel _lblChipSuccess;

    [Header("Normal Success")]
    public GameObject _trNormalSuccess;

    [Header("Cash Fail")]
    public GameObject _trCashFail;
    public UILabel _lblCashFail_Limit;
    //Data

    CStoreItem _data = null;
    /// <summary>
    /// Remaining payment limit from the last successful limit check; it stays 0 until one arrives.
    /// _data is the item shown by the last confirm call, and the buy handlers read it.
    /// </summary>
    long _lUsableCash = 0;

    //-----------------------------------------------------------------------
    //초기화
    void AllEnable()
    {
        // Hides every panel so the caller can switch exactly one back on; every Set method calls
        // it first.
        _trAvatarConfirm.SetActive(false);
        _trAvatarSucess.SetActive(false);
        _trAvatarFail.SetActive(false);

        _trCashConfirm.SetActive(false);
        _trCashSucess.SetActive(false);

        _trChipSucess.SetActive(false);

        _trCashFail.SetActive(false);
        _trNormalSuccess.SetActive(false);
    }

    //-----------------------------------------------------------------------
    //Web Api 결과
    void CBApiFailPossiblePayment()
    {        
    }

    void CBApiPossiblePayment(CDownManagerItem item)
    {        
        // Handles the reply to the limit check queued in SetDiaConfirm; a null parse returns early
        // and leaves Buy disabled.
        string strData = item.objDownloaded as string;
        Debug.Log(string.Format("CBApiPossiblePayment => {0}", strData));
        var N = JSON.Parse(strData);
        if (N == null)
        {
            return;
        }
        int ReturnCode = N["ReturnCode"].AsInt;
        string UserId = N["UserId"].ToString();
        int Cash = N["Cash"].AsInt;
        int UsedCash = N["UsedCash"].AsInt;
        int UsableCash = N["UsableCash"].AsInt;
        string Token = N["Token"].ToString();
        // Only ReturnCode 0 stores UsableCash and enables Buy; any other code keeps the button
        // disabled from SetDiaConfirm.
        if (ReturnCode == 0)
        {
            _lUsableCash = UsableCash;
            _btnCashConfirm_Buy.isEnabled = true;
        }


    }
    //-----------------------------------------------------------------------
    //아바타 구매 확인용
    public void SetAvatarConfirm(CStoreItem item)
    {
        // Remembers the item for OnClickBuyAvatar, which reads its code.
        _data = item;

        base.gameObject.SetActive(true);

        AllEnable();

        TextureManager.Instance.WebDownloadCacheMemory(_data.strAvataURL, _texAvatarConfirm_Avatar);
        _lblAvatarConfirm_Name.text = item.strName;
        // strTag4 must parse as an integer, because int.Parse throws otherwise; 0 shows only the
        // bonus money, and any other value is inserted after it through the STORE_CONFIRM_ITEM
        // format.
        if (int.Parse(item.strTag4) == 0)
        {
            _lblAvatarConfirm_Bonus.text = GameManager.Instance.ToStringMoney(_data.lGameMoney, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
        }else
        {
            _lblAvatarConfirm_Bonus.text = string.Format(StringPack.GetString("STORE_CONFIRM_ITEM"), GameManager.Instance.ToStringMoney(_data.lGameMoney, Define.eMoneyType.MONEY_DEFAULT, true, false, true), item.strTag4);
        }
        
        // For avatar items fCash holds the diamond price read from BuyDiamond, so it is shown with
        // the diamond format.
        _lblAvatarConfirm_Price.text = string.Format(StringPack.GetString("MONEY_DIA_PRINT"), _data.fCash);

        _trAvatarConfirm.SetActive(true);
    }

    //-----------------------------------------------------------------------
    //다이아 구매를 위한 확인
    public void SetDiaConfirm(CStoreItem item)
    {
        // Buy starts disabled and only a successful CBApiPossiblePayment reply enables it, so a
        // purchase cannot begin before the limit is known.
        _btnCashConfirm_Buy.isEnabled = false;
        
        _data = item;
        base.gameObject.SetActive(true);

        AllEnable();

        TextureManager.Instance.WebDownloadCacheMemory(_data.strAvataURL, _texCashConfirm_Dia);
        _lblCashConfirm_Cnt.text = string.Format(StringPack.GetString("MONEY_DIA_PRINT"), _data.lGameMoney);
        _lblCashConfirm_Price.text = string.Format(StringPack.GetString("MONEY_WON_PRINT"), _data.fCash);

        _trCashConfirm.SetActive(true);

        // The limit check is keyed by the user number; the result arrives in CBApiPossiblePayment,
        // while a failure goes to CBApiFailPossiblePayment, which does nothing.
        string pur = string.Format("USN={0}", GlobalData.g_iMyUserNo);
        string cc = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_StoreLimitPayment, pur);
        DownManager.Add(EDownManagerType.API, cc, false, this.gameObject, "CBApiPossiblePayment","CBApiFailPossiblePayment");
    }

    //-----------------------------------------------------------------------
    //아바타 구매 결과
    public void SetAvatarSuccess()
    {
        base.gameObject.SetActive(true);

        AllEnable();

        _trAvatarSucess.SetActive(true);

        // After an avatar purchase the lobby shows the lobby button and any other open scene shows
        // the game button; exactly one of them is active.
        if(SceneManager.Instance._eOpenScene == SceneManager.eScene.Lobby)
        {
            _trLobbySceneBtn.SetActive(true);
            _trGameSceneBtn.SetActive(false);
        }else
        {
            _trLobbySceneBtn.SetActive(false);
            _trGameSceneBtn.SetActive(true);
        }
    }

    //-----------------------------------------------------------------------
    //노멀 성공
    public void SetNormalSuccess()
    {
        base.gameObject.SetActive(true);

        AllEnable();

        _trNormalSuccess.SetActive(true);
    }
    //-----------------------------------------------------------------------
    //다이아 구매 결과
    public void SetCashSuccess()
    {
        base.gameObject.SetActive(true);

        AllEnable();

        _trCashSucess.SetActive(true);
    }

    public void SetChipSuccess(long lMoney)
    {
        base.gameObject.SetActive(true);

        AllEnable();

        _trChipSucess.SetActive(true);
        // Inserts the purchased chip amount, formatted as money, into the PURCHASE_CHIP_SUCCESS
        // text.
        _lblChipSuccess.text = string.Format(StringPack.GetString("PURCHASE_CHIP_SUCCESS"), GameManager.Instance.ToStringMoney(lMoney, Define.eMoneyType.MONEY_DEFAULT, false, true, true));
    }
    //-----------------------------------------------------------------------
    //아바타 구매 실패
    public void SetAvatarFail()
    {
        base.gameObject.SetActive(true);

        AllEnable();
        
        _trAvatarFail.SetActive(true);
    }

    //다이아 구매 실패
    public void SetCashFail()
    {
        // The label is set from _lUsableCash before the panel shows, so it reports the last stored
        // limit, or 0 if no check succeeded.
        _lblCashFail_Limit.text = string.Format(StringPack.GetString("MONEY_PAYMENT_LIMIT"), _lUsableCash);

        base.gameObject.SetActive(true);

        AllEnable();

        _trCashFail.SetActive(true);
    }

    #region Public Methods  

    public override void ClosePopup()
    {
        Debug.Log("OnClickClose");
        base.ClosePopup();
    }

    public void OnClcikAvatarStore()
    {
        Debug.Log("OnClcikAvatarStore");
        // Opens the store on the avatar tab, then closes this popup.
        StorePopup _StorePopup = PopupManager.Instance.CreatePopup<StorePopup>(PopupManager.Popup_Type.STORE_POPUP, PopupManager.Popup_ActionType.ScaleAction);
        _StorePopup.SetData(StorePopup.eType_Store.eType_Avata);   //아바타

        _StorePopup.OnClickAvataTab();

        ClosePopup();
    }

    public void OnClickAvatarChange()
    { 
        Debug.Log("OnClickAvatarChange");
        // Closes the store and this popup first; only in the lobby is the open scene asked, by
        // SendMessage without requiring a receiver, to show the avatar change.
        PopupManager.Instance.ClosePopup(PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.STORE_POPUP));
        ClosePopup();

        if(SceneManager.Instance._eOpenScene == SceneManager.eScene.Lobby)
        {
            SceneManager.Instance.getOpenScene.SendMessage("OnShowChangeAvatarPop", SendMessageOptions.DontRequireReceiver);
        }
            

    }

    public void OnClickCashStore()
    {
        Debug.Log("OnClickCashStore");
        // Hides this popup's object directly instead of calling ClosePopup, then opens the store
        // on the diamond tab.
        this.gameObject.SetActive(false);
        StorePopup store = PopupManager.Instance.CreatePopup<StorePopup>(PopupManager.Popup_Type.STORE_POPUP, PopupManager.Popup_ActionType.ScaleAction);
        store.OnClickDiaTab();
    }

    public void OnClickBuyAvatar()
    {        
        string strKey = "YOUR_CERT_KEY";
        Debug.Log("OnClickBuyAvatar usn:" + GlobalData.g_iMyUserNo + " name:" + _data.strCode);
        // The check value is the MD5 of the user number, the avatar code and the key joined
        // without separators; the server receives it as CertKey together with the same user number
        // and code.
        string uss = string.Format("{0}{1}{2}", GlobalData.g_iMyUserNo,_data.strCode,strKey);
        string md = GameManager.Instance.MD5Hash(uss);
        string pur = string.Format("USN={0}&AvatarCode={1}&CertKey={2}", GlobalData.g_iMyUserNo, _data.strCode, md);
        string cc = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_AvatarBuy, pur);
        DownManager.Add(EDownManagerType.API, cc, false, this.gameObject, "CBApiBuyAvatar",  "CBApiFailBuyAvatar");
    }   

    void CBApiFailBuyAvatar()
    {        
    }

    //Web Api 결과
    void CBApiBuyAvatar(CDownManagerItem item)
    {
        // Handles the reply to OnClickBuyAvatar: code 0 stores the returned diamond balance, tells
        // the open scene to refresh it and shows success; code 21 shows the avatar-fail panel; any
        // other code shows ReturnMsg in an OK popup.
        string strData = item.objDownloaded as string;
        Debug.Log(string.Format("CBApiBuyAvatar => {0}", strData));
        var N = JSON.Parse(strData);
        if(N == null)
        {
            return;
        }
        int ReturnCode = N["ReturnCode"].AsInt;
        string ReturnMsg = N["ReturnMsg"].Value;
        int Diamond = N["Diamond"].AsInt;
        if (ReturnCode == 0)
        {
            GlobalData.g_iDiamond = Diamond;
            SceneManager.Instance.getOpenScene.SendMessage("UpdateDiamond", SendMessageOptions.DontRequireReceiver);
            SetAvatarSuccess();
        }else if(ReturnCode == 21)
        {
            SetAvatarFail();
        }
        else
        {
            PopupManager.Instance.CreatePopup_Ok(ReturnMsg);
        }
    }

    public void OnClickBuyDia()
    {
        Debug.Log("OnClickBuyDia name" + _data.strMallCode + " Cash:" + _data.fCash + " UsableCash:" + _lUsableCash);
        // The long limit is compared with the float price: a limit of 50000 against a price of
        // 33000 starts the purchase with the mall code, while a limit of 10000 shows the cash-fail
        // panel with that limit.
        if(_lUsableCash >= _data.fCash)
        {
            PurchaseManager.Instance.BuyProductID(_data.strMallCode);
        }else
        {
            SetCashFail();
        }
        
    }

    #endregion Public Methods  

}
