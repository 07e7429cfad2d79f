/*
 * Fills one shop product row from an Info_Product and sends buy clicks back to that product.
 * SetItem stores the info first, picks the item texture from the first digit found in the product
 * ID, has Update_CardPack set the card-pack sprite and day label, and then writes the value, price
 * and bonus displays. Update_CardPack and OnClick_Buy both read curInfo, so SetItem must run
 * before either of them.
 */
using UnityEngine;

public class Item_Product : MonoBehaviour
{
    public Info_Product curInfo;

    public Texture2D[] tex_arrItems;
    public UITexture texture_Item;
    public UILabel lbl_baseValue;
    public UILabel lbl_TotalValue;
    public UISprite spr_Bonus;
    public UILabel lbl_resultPrice;
    public GameObject obj_ExtraBonus;
    public UILabel lbl_extraBonus;

    public UISprite spr_CardPack;
    public UILabel lbl_RemainDay;
    public Color[] color_RemainDay;
    
    public UIButton btn_Buy;

    void Start()
    {
        EventDelegate.Add(btn_Buy.onClick, OnClick_Buy);
    }


    public void SetItem(Info_Product info)
    {
        curInfo = info;

        int extraValue = 10;

        if(texture_Item != null)
        {
            // Digits are tested in order from 1 to 6 and the first match wins, so "basicchip03"
            // gives index 2, while an ID that contains both 1 and 3 gives 0. An ID with none of
            // these digits falls back to 5, so tex_arrItems needs six entries.
            int idx = 0;
            if (info.productID.Contains("1"))
            {
                idx = 0;
            }
            else if (info.productID.Contains("2"))
            {
                idx = 1;
            }
            else if (info.productID.Contains("3"))
            {
                idx = 2;
            }
            else if (info.productID.Contains("4"))
            {
                idx = 3;
            }
            else if (info.productID.Contains("5"))
            {
                idx = 4;
            }
            else if (info.productID.Contains("6"))
            {
                idx = 5;
            }
            else
            {
                idx = 5;
            }

            texture_Item.mainTexture = tex_arrItems[idx];
            texture_Item.MakePixelPerfect();

            // This runs only when texture_Item is set. It reads curInfo instead of its argument,
            // which is why curInfo is assigned at the top of SetItem.
            Update_CardPack(info.productID);

        }

        if (lbl_baseValue != null)
        {
            lbl_baseValue.text = GameManager.Instance.ToStringMoney_FullExp((long)info.baseValue, Define.eMoneyType.MONEY_DEFAULT, true);
        }

        if (lbl_TotalValue != null)
        {
            lbl_TotalValue.text = GameManager.Instance.ToStringMoney_FullExp((long)info.totalValue, Define.eMoneyType.MONEY_DEFAULT, true);
        }

        if (lbl_resultPrice != null)
        {
            // Korean prices use group separators and no decimals, so 12000 becomes "￦ 12,000".
            // Other prices use general format, so 4.99 becomes "$ 4.99".
            if ((GlobalDefine.GLanguageType)GlobalDefine.eLanguage == GlobalDefine.GLanguageType.eKorea)
            {
                lbl_resultPrice.text = string.Format("￦ {0:#,###}", info.resultPrice);
            }
            else
            {
                lbl_resultPrice.text = string.Format("$ {0:G}", info.resultPrice);
            }
        }

        if (spr_Bonus != null)
        {
            // The sprite name is rebuilt from every underscore-separated part except the last, and
            // a bonus number takes the place of that last part. With bonusPercent 30, "a_b_20"
            // becomes "a_b_30".
            string[] arrStr = spr_Bonus.spriteName.Split('_');

            string result = "";

            for (int i = 0; i < arrStr.Length; i++)
            {
                if(i == (arrStr.Length -1))
                {
                    // Below 5 percent the badge is hidden and its name is left unchanged. For
                    // plus-shop items the name gets bonusPercent minus extraValue (30 becomes 20),
                    // but the badge stays hidden while obj_ExtraBonus shows the full percentage.
                    if(info.bonusPercent < 5)
                    {
                        spr_Bonus.gameObject.SetActive(false);
                    }
                    else if(info.isPlusShop)
                    {
                        spr_Bonus.gameObject.SetActive(false);
                        result += (info.bonusPercent - extraValue);
                        spr_Bonus.spriteName = result;
                    }
                    else
                    {
                        spr_Bonus.gameObject.SetActive(true);
                        result += info.bonusPercent;
                        spr_Bonus.spriteName = result;
                    }
                    
                }
                else
                {
                    result += arrStr[i] + "_";
                }
            }


        }

        if(obj_ExtraBonus != null)
        {
            if (info.isPlusShop)
            {
                obj_ExtraBonus.gameObject.SetActive(true);
                lbl_extraBonus.text = string.Format("+{0}%", info.bonusPercent);
            }
        }
        // This runs even when texture_Item is missing, so the card-pack sprite is shown even when
        // Update_CardPack was skipped.
        spr_CardPack.gameObject.SetActive(true);
    }

    public void OnClick_Buy()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
        curInfo.onClick_Buy(curInfo);
    }

    public void Update_CardPack(string strID)
    {
        string spriteName = "";
        // Product IDs are grouped in pairs for both chip and special IDs: 01 and 02 map to pack
        // 001, 03 and 04 to 002, and 05 and 06 to 003. An ID that matches none of these keeps the
        // initial value.
        if (curInfo.productID.Contains("basicchip01") || curInfo.productID.Contains("basicchip02") || curInfo.productID.Contains("basicspecial01") || curInfo.productID.Contains("basicspecial02"))
        {
            spriteName = "Shop_cardpack_001";
        }
        else if (curInfo.productID.Contains("basicchip03") || curInfo.productID.Contains("basicchip04") || curInfo.productID.Contains("basicspecial03") || curInfo.productID.Contains("basicspecial04"))
        {
            spriteName = "Shop_cardpack_002";
        }
        else if (curInfo.productID.Contains("basicchip05") || curInfo.productID.Contains("basicchip06") || curInfo.productID.Contains("basicspecial05") || curInfo.productID.Contains("basicspecial06"))
        {
            spriteName = "Shop_cardpack_003";
        }
        // The day count passed to the localized format is always 7, whatever the product.
        lbl_RemainDay.text = string.Format(StringPack.GetString("STRING_PURCHASE_CARDPACK_DAY"), 7);
 
        spr_CardPack.spriteName = spriteName;
        spr_CardPack.gameObject.SetActive(true);
    }
}
