/*
 * Fills a reward popup with a title sprite chosen from the title enum and either a chip row or a
 * ticket row, each labelled with the reward amount formatted as money. SetData is the only member
 * that sets this content, and it always shows exactly one of the two rows.
 */
using UnityEngine;

public class RewardPopup : PopupBase, IPopupOption_CloseOnCurtainClick
{
    /// <summary>
    /// NONE, or any value not listed in SetData's switch, hides the title entirely.
    /// </summary>
    public enum E_TitleMessage
    {
        NONE = -1,
        WELCOME_BONUS,
        PUSH_BONUS,
        SPECIAL_REWARD
    }

    [SerializeField]
    GameObject _goTitle;

    public GameObject _trChip;
    public UILabel _lblChips;
    public GameObject _trTicket;
    public UILabel _lblTicket;

    /// <summary>
    /// Atlas sprite names for each title, used exactly as written, spaces included.
    /// </summary>
    const string SPRITENAME_WELCOME_BONUS = "RewardPopup_TXT_Welcom BONUS";
    const string SPRITENAME_PUSH_BONUS = "RewardPopup_TXT_Push BONUS";
    const string SPRITENAME_SPECIAL_REWARD = "RewardPopup_TXT_Special BONUS";

    public void SetData(byte __bRewardType, long _lRewardChipCount, E_TitleMessage __eTitleMessage, int __iRewardTicketCount = 0)
    {
        Debug.Log(string.Format("__bRewardType:{0}, _lRewardChipCount:{1}, __eTitleMessage:{2}", __bRewardType, _lRewardChipCount, __eTitleMessage));

        switch(__eTitleMessage)
        {
            case E_TitleMessage.WELCOME_BONUS:
                _goTitle.SetActive(true);
                _goTitle.GetComponent<UISprite>().spriteName = SPRITENAME_WELCOME_BONUS;
                break;

            case E_TitleMessage.PUSH_BONUS:
                _goTitle.SetActive(true);
                _goTitle.GetComponent<UISprite>().spriteName = SPRITENAME_PUSH_BONUS;
                break;

            case E_TitleMessage.SPECIAL_REWARD:
                _goTitle.SetActive(true);
                _goTitle.GetComponent<UISprite>().spriteName = SPRITENAME_SPECIAL_REWARD;
                break;

            case E_TitleMessage.NONE:
            default:
                _goTitle.SetActive(false);
                break;
        }
        
        // Reward type 1 means chips, and every other value is treated as a ticket.
        if (__bRewardType == 1)     // 1: 칩
        {
            _trChip.SetActive(true);
            _trTicket.SetActive(false);
            _lblChips.text = string.Format(StringPack.GetString("STRING_REWARD_PUSH_CHIP"), GameManager.Instance.ToStringMoney(_lRewardChipCount, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
        }
        else                        // 기타: 티켓
        {
            _trTicket.SetActive(true);
            _trChip.SetActive(false);
            // Both ticket texts format _lRewardChipCount as the ticket's value. A count above 1
            // adds a multiplier suffix: a value of 5000 with a count of 3 shows the formatted 5000
            // followed by " x 3", while a count of 0 or 1 adds no suffix.
            if (__iRewardTicketCount > 1)
                _lblTicket.text = string.Format(StringPack.GetString("STRING_REWARD_PUSH_TICKET"), GameManager.Instance.ToStringMoney(_lRewardChipCount, Define.eMoneyType.MONEY_DEFAULT, true, false, true)) + " x " + __iRewardTicketCount.ToString();
            else
                _lblTicket.text = string.Format(StringPack.GetString("STRING_REWARD_PUSH_TICKET"), GameManager.Instance.ToStringMoney(_lRewardChipCount, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
        }
    }
}
