/*
 * Fills one prize-pool row. The background sprite depends on rank: gold, silver and bronze for
 * ranks 1 to 3, and purple for any higher rank. The reward shows either a chip amount or the
 * tournament's ticket name. For ticket prizes, SetTicketName must run before SetItem, because the
 * reward label reads the stored name.
 */
using UnityEngine;

public class TournamentDetailInfoScrollItem_PrizePool : MonoBehaviour
{
    [SerializeField] UILabel _lblRank;
    [SerializeField] UILabel _lblReward;
    
    /// <summary>
    /// Stays empty unless SetTicketName is called, and a ticket reward then shows the formatted
    /// empty name.
    /// </summary>
    string _strTicketName = string.Empty;

    public void SetTicketName(string strTicketName)
    {
        _strTicketName = strTicketName;
    }

    public void SetItem(FPF_PrizeTable prize)
    {
        long lValue = prize.lPrize;
        // Rows with a rank of 0 or less are left exactly as they were.
        if (prize.nRank > 0)
        {
            switch (prize.nRank)
            {
                case 1:
                    this.GetComponent<UISprite>().spriteName = "Tournament_list_bg_Goldbar";
                    break;
                case 2:
                    this.GetComponent<UISprite>().spriteName = "Tournament_list_bg_Silverbar";
                    break;
                case 3:
                    this.GetComponent<UISprite>().spriteName = "Tournament_list_bg_Bronzebar";
                    break;
                default:
                    this.GetComponent<UISprite>().spriteName = "Tournament_list_bg_Purple";
                    break;
            }

            if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
            {
                _lblRank.text = GameManager.Instance.GetOrdinalSuffix(prize.nRank);
            }
            else
            {
                _lblRank.text = string.Format(StringPack.GetString("STRING_DETAILINFO_RANK_OTHER"), prize.nRank);
            }

            // A prize type of 1 shows money. Any other value shows the ticket name.
            if (prize.bPrizeType == 1)
            {
                _lblReward.text = GameManager.Instance.ToStringMoney(lValue, Define.eMoneyType.MONEY_INGAME, true);
            }
            else
            {
                _lblReward.text = GameManager.Instance.ToStringTournament(_strTicketName);
            }
        }
    }
}
