/*
 * Fills the popup from the first product in the list. It sets a fixed background, the
 * language-dependent price, the base and total values, and a card-pack sprite with a
 * remaining-days label picked from the product ID. Start wires the purchase button to pass curInfo
 * to its onClick_Buy. Update_CardPack reads curInfo, so SetInfos must have set it first.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheerupPopup : PopupBase , IPopupOption_CloseOnCurtainClick
{
    public Texture2D[] tex_bg;
    public UITexture textrue_bg;
    public UILabel lbl_baseValue;
    public UILabel lbl_totalValue;

    public UILabel lbl_resultPrice;
    public UIButton btn_Purchase;
    public UISprite spr_CardPack;
    public UILabel lbl_RemainDay;

    private Info_Product curInfo;

    void Start()
    {
        EventDelegate.Add(btn_Purchase.onClick , OnClick_Purchase);
    }

    public void SetInfos(List<Info_Product> __infos)
    {
        // Only the first entry is used, and an empty list throws.
        Info_Product product = __infos[0];
        curInfo = product;
        textrue_bg.mainTexture = tex_bg[0];
        // Korean shows a won sign with thousands separators, so 33000 becomes "￦ 33,000". Other
        // languages use the general format, so 4.99 becomes "$ 4.99".
        if (GlobalDefine.eLanguage == GlobalDefine.eLANGUAGE.LANGUAGE_KOR)
            lbl_resultPrice.text = string.Format("￦ {0:#,###}", product.resultPrice);
        else
            lbl_resultPrice.text = string.Format("$ {0:G}", product.resultPrice);

        // The casts to long drop any fractional part before formatting.
        lbl_baseValue.text = GameManager.Instance.ToStringMoney_FullExp((long)product.baseValue, Define.eMoneyType.MONEY_DEFAULT, false);
        lbl_totalValue.text = GameManager.Instance.ToStringMoney_FullExp((long)product.totalValue, Define.eMoneyType.MONEY_DEFAULT, false);

        Update_CardPack(product .productID);


    }

    public void OnClick_Purchase()
    {
        curInfo.onClick_Buy(curInfo);
    }

    public void Update_CardPack(string strID)
    {
        string __strSpriteName = "";
        __strSpriteName = "Shop_cardpack_002";
        spr_CardPack.spriteName = __strSpriteName;
        // The product ID decides the day count: cheerup01/02/07 give 7, 03/04/08 give 15, and
        // 05/06 give 30. Any other ID keeps the previous label text.
        if (curInfo.productID.Contains("cheerup01") || curInfo.productID.Contains("cheerup02") || curInfo.productID.Contains("cheerup07"))
            lbl_RemainDay.text = string.Format(StringPack.GetString("STRING_PURCHASE_CARDPACK_DAY"),7);
        else if (curInfo.productID.Contains("cheerup04") || curInfo.productID.Contains("cheerup03") || curInfo.productID.Contains("cheerup08"))
            lbl_RemainDay.text = string.Format(StringPack.GetString("STRING_PURCHASE_CARDPACK_DAY"),15);
        else if (curInfo.productID.Contains("cheerup05") || curInfo.productID.Contains("cheerup06"))
            lbl_RemainDay.text = string.Format(StringPack.GetString("STRING_PURCHASE_CARDPACK_DAY"),30);
        spr_CardPack.gameObject.SetActive(true);
    }
}
