/*
 * Shows the add-on special offer. It requests the add-on product for a given value, then displays
 * the base and bonus amounts, the localized price and the card-pack duration, and buys the product
 * on click. Until a successful reply arrives, the labels stay empty and the strike line hidden, as
 * Awake leaves them.
 */
using System;
using UnityEngine;

public class TournamentAddOnSpecialOfferUI : MonoBehaviour
{
    [SerializeField]
    private UILabel _lblSpecialOfferOriginalGiftValue; // 원래 지급 되는 금액
    [SerializeField]
    private GameObject _goSpecialOfferOriginalGiftValue_RedLine; // 원래 지급 되는 금액 취소선 
    [SerializeField]
    private UILabel _lblSpecialOfferSpecialGiftValue; // 스페셜 오퍼로 받을 금액 
    [SerializeField]
    private UILabel _lblPurchaseCost; // 구매 가격
    [SerializeField]
    private UIButton _btn_Purchase;//구매 하기
    [SerializeField]
    private UISprite _spr_CardPack;//카드팩
    [SerializeField]
    private UILabel _lbl_RemainDay;//잔여 일

    Info_Product _curInfo;

    const string STR_XMLKEY_TITLE = "POPUP_INGAME_TOURNAMENT_TITLE";

    void Awake()
    {
        _goSpecialOfferOriginalGiftValue_RedLine.SetActive(false);
        _lblSpecialOfferOriginalGiftValue.text = string.Empty;
        _lblSpecialOfferSpecialGiftValue.text = string.Empty;
        _lblPurchaseCost.text = string.Empty;
    }
    void Start()
    {
        // The purchase handler is added in Start, after Awake has cleared the labels.
        EventDelegate.Add(_btn_Purchase.onClick, OnClick_Purchase);
    }

    /// <summary> 요청 </summary>
    public void Request_AddonPurchase(long addonValue)
    {
        // The add-on value is passed to the product request as a string. On failure nothing is
        // shown; on success only the first product in the list is used.
        Singleton<PurchaseManager>.Instance.ReqProductList_ByShopType(PurchaseManager.eSHOP_TYPE.ADD_ON, (__list, isPlus, __isSuccess) =>
        {
            if (__isSuccess)
            {
                _curInfo = __list[0];

                SetData(
                    _curInfo.bonusPercent,
                    (long)_curInfo.baseValue,
                    (long)_curInfo.totalValue,
                    (float)_curInfo.resultPrice);
                Update_CardPack(_curInfo.productID);
            }
        }, addonValue.ToString());
    }

    /// <summary> setting </summary>
    public void SetData(float _fSpecialPercentage, long _lOriginalGiftValue, long _lSpecialGiftValue, float _fPurchaseCost)
    {
        // The strike line over the base amount appears only once real data is shown.
        _goSpecialOfferOriginalGiftValue_RedLine.SetActive(true);

        _lblSpecialOfferOriginalGiftValue.text = GameManager.Instance.ToStringMoney_FullExp(_lOriginalGiftValue, Define.eMoneyType.MONEY_DEFAULT, false);
        _lblSpecialOfferSpecialGiftValue.text = GameManager.Instance.ToStringMoney_FullExp(_lSpecialGiftValue, Define.eMoneyType.MONEY_DEFAULT, false);

        // Korean uses #,### grouping with no decimals, e.g. 5500 gives ￦ 5,500. Other languages
        // use the general format, e.g. 4.99 gives $ 4.99.
        if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Kor)
            _lblPurchaseCost.text = string.Format("￦ {0:#,###}", _fPurchaseCost);
        else
            _lblPurchaseCost.text = string.Format("$ {0:G}", _fPurchaseCost);
    }

    /// <summary> 구매 클릭 </summary>
    public void OnClick_Purchase()
    {
        // Buys the product kept from the last successful reply.
        _curInfo.onClick_Buy(_curInfo);
    }

    //잔여일 체크 (product id로 알 수 있다.) = 7, 15, 30
    public void Update_CardPack(string strID)
    {
        string cardPackName = "";

        // The duration comes from the product id: addon01 or addon02 gives 7 days, addon03 or
        // addon04 gives 15, and addon05 or addon06 gives 30. Other ids leave the day label
        // unchanged, while the sprite is set and shown for every id.
        if (strID.Contains("addon01") || strID.Contains("addon02"))
        {
            _lbl_RemainDay.text = string.Format(StringPack.GetString("STRING_PURCHASE_CARDPACK_DAY"), 7);
        }
        else if (strID.Contains("addon03") || strID.Contains("addon04"))
        {
            _lbl_RemainDay.text = string.Format(StringPack.GetString("STRING_PURCHASE_CARDPACK_DAY"), 15);
        }
        else if (strID.Contains("addon05") || strID.Contains("addon06"))
        {
            _lbl_RemainDay.text = string.Format(StringPack.GetString("STRING_PURCHASE_CARDPACK_DAY"), 30);
        }

        cardPackName = "Shop_cardpack_003";

        _spr_CardPack.spriteName = cardPackName;
        _spr_CardPack.gameObject.SetActive(true);
    }
}
