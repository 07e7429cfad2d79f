/*
 * Shows the special rebuy offer in a tournament. Request_RebuyPurchase asks PurchaseManager for
 * rebuy products. On success, it keeps the first product, shows its base value struck out, its
 * bonus value, price and bonus-based background, and sets the card pack label. The purchase button
 * then passes that kept product to its own buy handler.
 */
using UnityEngine;

public class TournamentRebuySpecialOfferUI : MonoBehaviour
{
    #region Inspector Variable
    [SerializeField]
    private UITexture _texSpecialOfferBackImage;
    [SerializeField]
    private UILabel _lblSpecialOfferOriginalGiftValue;
    [SerializeField]
    private GameObject _goSpecialOfferOriginalGiftValue_RedLine;
    [SerializeField]
    private UILabel _lblSpecialOfferSpecialGiftValue;
    [SerializeField]
    private UILabel _lblPurchaseCost;
    [SerializeField] UIButton _btn_Purchase = null;
    [SerializeField] UISprite _spr_CardPack = null;
    [SerializeField] UILabel _lbl_RemainDay = null;
    #endregion

    /// <summary>
    /// Indexes 0, 1 and 2 are the backgrounds for 80, 90 and 100 percent bonuses.
    /// </summary>
    public Texture[] _arrTextureBackImage;

    /// <summary>
    /// Set only by a successful product list reply; OnClick_Purchase uses it.
    /// </summary>
    Info_Product _curInfo = null;

    private const string STR_XMLKEY_TITLE = "POPUP_INGAME_TOURNAMENT_TITLE";

    private void Awake()
    {
        // The struck-out line and the labels stay hidden or blank until SetData runs.
        _goSpecialOfferOriginalGiftValue_RedLine.SetActive(false);
        _lblSpecialOfferOriginalGiftValue.text = string.Empty;
        _lblSpecialOfferSpecialGiftValue.text = string.Empty;
        _lblPurchaseCost.text = string.Empty;
    }

    private void Start()
    {
        EventDelegate.Add(_btn_Purchase.onClick, OnClick_Purchase);
    }

    public void Request_RebuyPurchase(long rebuyValue)
    {
        // The rebuy value is sent as a string. A failed reply changes nothing.
        PurchaseManager.Instance.ReqProductList_ByShopType(PurchaseManager.eSHOP_TYPE.REBUY, (__list, isPlus, __isSuccess) =>
        {
            if(__isSuccess)
            {
                // Only the first product in the reply is shown.
                _curInfo = __list[0];
                SetData((float)_curInfo.bonusPercent, (long)_curInfo.baseValue, (long)_curInfo.totalValue, (float)_curInfo.resultPrice);
                Update_CardPack(_curInfo.productID);
            }
        }, rebuyValue.ToString());
    }

    public void SetData(float _fSpecialPercentage, long _lOriginalGiftValue, long _lSpecialGiftValue, float _fPurchaseCost)
    {
        Debug.Log("TournamentRebuySpecialOfferUI::SetData _fSpecialPercentage:" + _fSpecialPercentage);
        _goSpecialOfferOriginalGiftValue_RedLine.SetActive(true);
        _lblSpecialOfferOriginalGiftValue.text = GameManager.Instance.ToStringMoney_FullExp(_lOriginalGiftValue, Define.eMoneyType.MONEY_DEFAULT);
        _lblSpecialOfferSpecialGiftValue.text = GameManager.Instance.ToStringMoney_FullExp(_lSpecialGiftValue, Define.eMoneyType.MONEY_DEFAULT);

        // The bonus is compared exactly with 80, 90 and 100. Any other value keeps the current
        // background.
        if (_fSpecialPercentage == 80.0f)
        {
            _texSpecialOfferBackImage.mainTexture = _arrTextureBackImage[0];
        }
        else if(_fSpecialPercentage == 90.0f)
        {
            _texSpecialOfferBackImage.mainTexture = _arrTextureBackImage[1];
        }
        else if(_fSpecialPercentage == 100.0f)
        {
            _texSpecialOfferBackImage.mainTexture = _arrTextureBackImage[2];
        }

        if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Kor)
        {
            // Korean prices use the won sign and thousands separators, for example 12000 becomes
            // "￦ 12,000". Under the "#,###" format, a price of 0 shows only the sign.
            _lblPurchaseCost.text = string.Format("￦ {0:#,###}", _fPurchaseCost);
        }
        else
        {
            // Other languages use a dollar sign with general number formatting.
            _lblPurchaseCost.text = string.Format("$ {0:G}", _fPurchaseCost);
        }
    }

    public void OnClick_Purchase()
    {
        _curInfo.onClick_Buy(_curInfo);
    }

    public void Update_CardPack(string strID)
    {
        string sprID = "";
        // The remaining-days count comes from a substring of the product ID: rebuy01 or rebuy02
        // gives 7 days, rebuy03 or rebuy04 gives 15, and rebuy05 or rebuy06 gives 30. Any other ID
        // leaves the label unchanged.
        if (strID.Contains("rebuy01") || strID.Contains("rebuy02"))
        {
            _lbl_RemainDay.text = string.Format(StringPack.GetString("STRING_PURCHASE_CARDPACK_DAY"), 7);
        }
        else if (strID.Contains("rebuy03") || strID.Contains("rebuy04"))
        {
            _lbl_RemainDay.text = string.Format(StringPack.GetString("STRING_PURCHASE_CARDPACK_DAY"), 15);
        }
        else if (strID.Contains("rebuy05") || strID.Contains("rebuy06"))
        {
            _lbl_RemainDay.text = string.Format(StringPack.GetString("STRING_PURCHASE_CARDPACK_DAY"), 30);
        }

        // The card pack sprite is the same for every product and is always shown.
        sprID = "Shop_cardpack_002";
        _spr_CardPack.spriteName = sprID;
        _spr_CardPack.gameObject.SetActive(true);
    }
}
