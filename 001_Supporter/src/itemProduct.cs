/*
 * Fills one cell of the product list. Each SetItem_ method enables only the widgets it needs, sets
 * an icon, and writes a localized label. An expiry equal to NO_LIMIT_DAY switches the label to the
 * unlimited text.
 */
using UnityEngine;

public class itemProduct : MonoBehaviour
{
    public UILabel _lblText;
    public UISprite _sprImg;
    public UITexture _texAvatar;
    public UISprite _sprCard;
    /// <summary>
    /// An expiry day count equal to this value shows the unlimited string instead of a number of
    /// days.
    /// </summary>
    private const int NO_LIMIT_DAY = 10000;

    public void SetItem_Chip(long __lChip)
    {
        _sprImg.enabled = true;
        _lblText.enabled = true;

        _sprImg.spriteName = "rewardChip_0003";
        _lblText.text = string.Format(StringPack.GetString("STRING_PRODUCT_LIST2"), GameManager.Instance.ToStringMoney(__lChip, Define.eMoneyType.MONEY_ORIGIN, true, false, true));
    }


    public void SetItem_Ticket(string __strChip, string __strExpDay, string __strCount)
    {
        _sprImg.enabled = true;
        _lblText.enabled = true;

        _sprImg.spriteName = "inbox_item_003";
        // The chip string is parsed with long.Parse, so non-numeric text throws a FormatException.
        _lblText.text = string.Format(StringPack.GetString("STRING_PRODUCT_LIST3"), GameManager.Instance.ToStringMoney(long.Parse(__strChip), Define.eMoneyType.MONEY_ORIGIN, true, false, true), __strCount);
    }


    public void SetItem_Avatar(string __strUrl, string __strExpDay)
    {
        _texAvatar.enabled = true;
        _lblText.enabled = true;

        // Loads the avatar image from the URL into _texAvatar through the texture cache.
        TextureManager.Instance.WebDownloadCacheMemory(__strUrl, _texAvatar, null, true);
        // The expiry must be an integer string, or int.Parse throws.
        if (int.Parse(__strExpDay) == NO_LIMIT_DAY)
        {
            _lblText.text = string.Format(StringPack.GetString("STRING_PRODUCT_LIST7"));
            return;
        }
        _lblText.text = string.Format(StringPack.GetString("STRING_PRODUCT_LIST4"), __strExpDay);
    }

    public void SetItem_CardDeck(string __strIdx, string __strExpDay)
    {
        _sprCard.enabled = true;
        _lblText.enabled = true;
        // Pads the index to three digits, so "7" becomes "card_back_007".
        _sprCard.spriteName = string.Format("card_back_{0:000}", int.Parse(__strIdx));
        if (int.Parse(__strExpDay) == NO_LIMIT_DAY)
        {
            _lblText.text = string.Format(StringPack.GetString("STRING_PRODUCT_LIST8"));
            return;
        }
        _lblText.text = string.Format(StringPack.GetString("STRING_PRODUCT_LIST5"), __strExpDay);
    }
}
