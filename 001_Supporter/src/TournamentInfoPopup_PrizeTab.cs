/*
 * Fills the prize tab with the total prize text and one row per prize table entry from the
 * tournament controller's data. Old rows are destroyed first, then each entry is shown either as a
 * ticket prize or as a gold amount with its percentage. Rank text depends on the language setting.
 */
using System.Collections.Generic;
using UnityEngine;

//목록에서 참가 버튼 눌렀을 때.
public class TournamentInfoPopup_PrizeTab : MonoBehaviour
{
    public UILabel lbl_prizeInfo;
    public UIScrollView scr_Prize;
    public UIGrid grid_Prize;
    public itemGoldTournaPrize ref_Prize;

    public void SetPrize(LMSC_TMLobbyInfoRes info,string strPrize)
    {
        lbl_prizeInfo.text = strPrize;

        NGUITools.DestroyChildren(grid_Prize.transform);

        List<FPF_PrizeTable> _list = ClassSingleton<TournamentController>.Instance.Data.GetPrizeList(info);

        for (int i = 0; i < _list.Count; i++)
        {
            itemGoldTournaPrize _obj = Instantiate(ref_Prize) as itemGoldTournaPrize;
            _obj.transform.SetParent(grid_Prize.transform, false);

            // Type 2 rows show the ticket name with an empty percentage column; all other types
            // show the gold amount and the rate.
            if(_list[i].bPrizeType == 2)
            {
                if(GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
                    _obj.SetPrizeInfo(GameManager.Instance.GetOrdinalSuffix(_list[i].nRank), GameManager.Instance.ToStringTournament(info.wszTicketName, Define.eMoneyType.MONEY_DEFAULT), "", i);
                else
                    _obj.SetPrizeInfo(string.Format(StringPack.GetString("STRING_TOURNAINFO_RANKING"), _list[i].nRank.ToString()), GameManager.Instance.ToStringTournament(info.wszTicketName, Define.eMoneyType.MONEY_DEFAULT), "", i);
            }
            else
            {
                string per = string.Format("{0}%", _list[i].fRate);
                if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
                    _obj.SetPrizeInfo(_list[i].nRank.ToString(), GameManager.Instance.ToStringMoney(_list[i].lPrize, Define.eMoneyType.MONEY_GOLD), per, i);
                else
                    _obj.SetPrizeInfo(string.Format(StringPack.GetString("STRING_TOURNAINFO_RANKING"), _list[i].nRank.ToString()), GameManager.Instance.ToStringMoney(_list[i].lPrize, Define.eMoneyType.MONEY_GOLD), per, i);
            }
            
        }

        // Rows are added before the scroll view and grid are reset, so both see the final row
        // count.
        scr_Prize.ResetPosition();
        grid_Prize.Reposition();
    }
}
