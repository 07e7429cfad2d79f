/*
 * Store list entry that shows either an avatar product or a cash product from a CStoreItem.
 * SetItemAvata and SetItemCash each show one sub-panel and hide the other, fill the name, price
 * labels and image, and map the tag strings to badge sprites. OnClickBuy forwards the stored item,
 * so one of the two setters must run before it.
 */
using UnityEngine;

public class itemStore : cUIScrollListBase {
    public enum eType_Store {
        eType_Avata,    // 아바타
        eType_Cash,     // 캐쉬
    };
    protected eType_Store _eType;

    public GameObject _objAvata;        // 아바타 팝업
    public UILabel _lblAvataDai;
    public UILabel _lblAvataChip;
    public UILabel _lblTicket;
    public UILabel _lblAvataDate;

    public GameObject _objCash;         // 캐쉬 팝업
    public UILabel _lblCashSend;
    public UILabel _lblCashSum;

    public UISprite _sprTag1;
    public UISprite _sprTag2;
    public UISprite _sprTag3;

    public UITexture _texImg;
    public UILabel _lblName;

    CStoreItem _data = null;


    void Start() {

    }

    public void OnClickBuy() {
        // Plays the lobby button sound, then sends OnBuyItem with the item to data.objEvent. No
        // error is raised if that object has no such method.
        AudioManager.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        _data.objEvent.SendMessage("OnBuyItem", _data, SendMessageOptions.DontRequireReceiver);

    }

    // 아바타
    public void SetItemAvata(CStoreItem data) {
        _objAvata.SetActive(true);
        _objCash.SetActive(false);

        _data = data;
        _lblName.text = data.strName;
        // N0 rounds to a whole number and adds the current culture's group separator, so 12345.6
        // shows as 12,346 in English.
        _lblAvataDai.text = string.Format("{0:N0}", data.fCash);
        _lblAvataChip.text = GameManager.Instance.ToStringMoney(data.lGameMoney, Define.eMoneyType.MONEY_DEFAULT, true, true, true);
        // A date of 0 shows the no-limit text; other values fill the limit-date format string.
        if (data.iDate == 0) {
            _lblAvataDate.text = StringPack.GetString("STORE_AVATAR_NOLIMIT_DATE");
        }
        else {
            _lblAvataDate.text = string.Format(StringPack.GetString("STORE_AVATAR_LIMIT_DATE") , data.iDate);
        }

        // strTag4 must parse as an integer or int.Parse throws. A value of 0 shows the gray normal
        // text, and any other count shows the green ticket text with that count.
        if (int.Parse(data.strTag4) == 0) {
            _lblTicket.color = new Color(0.713f, 0.713f, 0.713f);
            _lblTicket.text = StringPack.GetString("STORE_AVATAR_NORAML");
        }
        else {
            _lblTicket.color = new Color(0.4f, 1f, 0.0f);
            _lblTicket.text = string.Format(StringPack.GetString("STORE_AVATAR_TICKET"), int.Parse(data.strTag4));
        }

        TextureManager.Instance.WebDownloadCacheMemory(data.strAvataURL, _texImg);

        // Matches are exact and case-sensitive. NEW, EVENT and HOT each pick a badge that
        // MakePixelPerfect resizes to the sprite's size. Any other value clears the sprite name.
        if (data.strTag1.Equals("NEW")) {
            _sprTag1.spriteName = "tap_new";
            _sprTag1.MakePixelPerfect();
        }
        else if (data.strTag1.Equals("EVENT")) {
            _sprTag1.spriteName = "tap_event";
            _sprTag1.MakePixelPerfect();
        }
        else if (data.strTag1.Equals("HOT")) {
            _sprTag1.spriteName = "box_tap_hot";
            _sprTag1.MakePixelPerfect();
        }
        else {
            _sprTag1.spriteName = "";
        }

        // Only the exact strings 10%, 5% and 3% map to bonus sprites.
        if (data.strTag2.Equals("10%")) {
            _sprTag2.spriteName = "bonus_10";
        }
        else if (data.strTag2.Equals("5%")) {
            _sprTag2.spriteName = "bonus_5";
        }
        else if (data.strTag2.Equals("3%")) {
            _sprTag2.spriteName = "bonus_3";
        }
        else {
            _sprTag2.spriteName = "";
        }

        if (data.strTag3.Equals("BEST")) {
            _sprTag3.spriteName = "box_price_best";
        }
        else if (data.strTag3.Equals("CHRISTMAS")) {
            _sprTag3.spriteName = "box_price_bell";
        }
        else {
            _sprTag3.spriteName = "";
        }
    }

    // 칩
    public void SetItemCash(CStoreItem data) {
        // Fills the same layout as SetItemAvata for cash products, but with fewer tag choices:
        // there is no EVENT or CHRISTMAS badge and no date or ticket label.
        _objAvata.SetActive(false);
        _objCash.SetActive(true);

        _data = data;
        _lblName.text = data.strName;
        _lblCashSend.text = string.Format(StringPack.GetString("MONEY_WON_PRINT"), data.fCash);
        _lblCashSum.text = string.Format(StringPack.GetString("MONEY_DIA_PRINT"), data.lGameMoney);

        Debug.Log("SetItemCash Name:"+data.strName + " iCash:"+ data.fCash + " lGameMoney:"+ data.lGameMoney);
        // The image still comes from strAvataURL.
        TextureManager.Instance.WebDownloadCacheMemory(data.strAvataURL, _texImg);

        if (data.strTag1.Equals("NEW")) {
            _sprTag1.spriteName = "tap_new";
            _sprTag1.MakePixelPerfect();
        }
        else if (data.strTag1.Equals("HOT")) {
            _sprTag1.spriteName = "box_tap_hot";
            _sprTag1.MakePixelPerfect();
        }
        else {
            _sprTag1.spriteName = "";
        }

        if (data.strTag2.Equals("10%")) {
            _sprTag2.spriteName = "bonus_10";
        }
        else if (data.strTag2.Equals("5%")) {
            _sprTag2.spriteName = "bonus_5";
        }
        else if (data.strTag2.Equals("3%")) {
            _sprTag2.spriteName = "bonus_3";
        }
        else {
            _sprTag2.spriteName = "";
        }

        if (data.strTag3.Equals("BEST")) {
            _sprTag3.spriteName = "box_price_best";
        }
        else {
            _sprTag3.spriteName = "";
        }
    }
}
