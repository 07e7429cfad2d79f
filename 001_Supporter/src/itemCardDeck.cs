/*
 * List entry for one card-back deck. SetInfo stores the deck info, shows its sprite and day label,
 * and adds the click callback to the button.
 */
using UnityEngine;

public class itemCardDeck : MonoBehaviour {
    public class CardDeckInfo {
        public int iIndex = 0;
        public int iLimitDay = 0;
        public CardDeckInfo() { }
    }

    [SerializeField]
    private UIButton _btn_Cards;
    [SerializeField]
    private UISprite _sprCardDeck;
    [SerializeField]
    private UILabel _lblCardLimitDay;

    CardDeckInfo _info;

    public void SetInfo(CardDeckInfo __info, EventDelegate.Callback __onClickMethod) {
        _info = __info;
        _sprCardDeck.spriteName = GetCardDeckFileName(__info.iIndex);
        // Days above 0 fill the limit-day format string; 0 or less shows the free text.
        if (__info.iLimitDay > 0) {
            _lblCardLimitDay.text = string.Format(StringPack.GetString("STRING_CARD_DECK_LIMIT_DAY"), __info.iLimitDay);
        }
        else {
            _lblCardLimitDay.text = StringPack.GetString("STRING_CARD_DECK_FREE_DAY");
        }
        EventDelegate.Add(_btn_Cards.onClick, __onClickMethod);
    }

    public int GetCardDeckNum() {
        return _info.iIndex;
    }

    public static string GetCardDeckFileName(int iCardIdx) {
        // The index is padded to three digits, so 7 gives card_back_007 and 1234 gives
        // card_back_1234.
        return string.Format("card_back_{0:000}", iCardIdx);
    }
}
