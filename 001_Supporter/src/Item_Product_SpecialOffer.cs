/*
 * Shows a special-offer product. It sets the localized price, picks one of two comma-separated
 * image URLs depending on whether it sits in the in-game shop, and loads that image into
 * texture_Item through TextureManager. A URL that contains "XMas" also turns on the snow effect.
 */
using UnityEngine;

public class Item_Product_SpecialOffer : MonoBehaviour
{
    public Info_Product curInfo;

    public UITexture texture_Item;
    public UILabel lbl_resultPrice;
    
    public UIButton btn_Buy;
    public GameObject goEffectSnow;

    void Start()
    {
        EventDelegate.Add(btn_Buy.onClick, OnClick_Buy);
    }

    public void SetItem(Info_Product info, bool inGameShop)
    {
        curInfo = info;

        if (lbl_resultPrice != null)
        {
            if ((GlobalDefine.GLanguageType)GlobalDefine.eLanguage == GlobalDefine.GLanguageType.eKorea)
                lbl_resultPrice.text = string.Format("￦ {0:#,###}", info.resultPrice); 
            else 
                lbl_resultPrice.text = string.Format("$ {0:G}", info.resultPrice); 
        }
          

        string url = "";
        // productImageURL needs at least two entries, because the log line reads both of them.
        // Index 0 serves the in-game shop and index 1 serves the other shop.
        string[] arrStr = info.productImageURL.Split(',');
        Debug.Log("Item_Product_SpecialOffer::SetItem 0:" + arrStr[0] + " 1:" + arrStr[1]);
        url = inGameShop == true ? arrStr[0] : arrStr[1];

        Singleton<TextureManager>.Instance.WebDownloadCacheMemory(url, texture_Item);


        if (url.Contains("XMas"))
        {
            if (goEffectSnow != null)
            {
                goEffectSnow.SetActive(true);
            }
        }
        
    }
     
    public void OnClick_Buy()
    {
       Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
       curInfo.onClick_Buy(curInfo);
    }
     
}
