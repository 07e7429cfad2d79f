/*
 * Shows a starter-pack offer for the first product in the list. The starter01, starter02 or
 * starter03 tag in its ID picks the background, the card-pack sprite and the remaining-days label.
 * The price is formatted by language as in the other shop popups. Start wires the purchase button
 * to pass curInfo to its onClick_Buy.
 */
using System.Collections.Generic;
using UnityEngine;

public class WelcomePopup : PopupBase, IPopupOption_CloseOnCurtainClick {


    public Texture2D[] tex_bg;
    
    public UITexture textrue_bg;

    public UIButton btn_Purchase;
    public UILabel lbl_resultPrice;
    public UISprite spr_CardPack;
    public UILabel lbl_RemainDay;
    private Info_Product curInfo;

    void Start()
    {
        EventDelegate.Add(btn_Purchase.onClick, OnClick_Purchase);
    }

    public void SetInfos(List<Info_Product> __infos)
    {
        // Only the first entry is read, and an empty list throws.
        curInfo = __infos[0];
        int temp = 0;
        // starter01 maps to texture 0, starter02 to 1, and starter03 or any unmatched ID to 2.
        if (curInfo.productID.Contains("starter01"))
        {
            temp = 0;
        }
        else if (curInfo.productID.Contains("starter02"))
        {
            temp = 1;
        }
        else if (curInfo.productID.Contains("starter03"))
        {
            temp = 2;
        }
        else
        {
            temp = 2;
        }
        textrue_bg.mainTexture = tex_bg[temp];
        if (GlobalDefine.eLanguage == GlobalDefine.eLANGUAGE.LANGUAGE_KOR)
            lbl_resultPrice.text = string.Format("￦ {0:#,###}", curInfo.resultPrice);
        else
            lbl_resultPrice.text = string.Format("$ {0:G}", curInfo.resultPrice);

        Update_CardPack(curInfo.productID);
    }

    public void OnClick_Purchase()
    {
        curInfo.onClick_Buy(curInfo);
    }

    public void Update_CardPack(string strID)
    {
        string __strSpriteName = "";
        // starter01 and starter02 show 7 days and starter03 shows 30. Any other ID gets an empty
        // sprite name and keeps the old day label.
        if (curInfo.productID.Contains("starter01"))
        {
            __strSpriteName = "Shop_cardpack_001";
            lbl_RemainDay.text = string.Format(StringPack.GetString("STRING_PURCHASE_CARDPACK_DAY"), 7);
        }
        else if (curInfo.productID.Contains("starter02"))
        {
            __strSpriteName = "Shop_cardpack_002";
            lbl_RemainDay.text = string.Format(StringPack.GetString("STRING_PURCHASE_CARDPACK_DAY"), 7);
        }
        else if (curInfo.productID.Contains("starter03"))
        {
            __strSpriteName = "Shop_cardpack_003";
            lbl_RemainDay.text = string.Format(StringPack.GetString("STRING_PURCHASE_CARDPACK_DAY"), 30);
        }
        else
        {
            __strSpriteName = "";
        }
        spr_CardPack.spriteName = __strSpriteName;
        spr_CardPack.gameObject.SetActive(true);
    }
}
