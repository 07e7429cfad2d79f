/*
 * Supplies the ranking scroll view with the stored entrants list. Each entrant's rank is assigned
 * from its list position, and the local user's entry is marked unique so it gets the highlight
 * background.
 */
using UnityEngine;
using System.Collections.Generic;

public class TournamentDetailInfoScrollView_Ranking : ADUI_Wrapper_ScrollView<TournamentDetailInfoScrollItem_Ranking, MS_T_EntrantInfo>
{

    private List<MS_T_EntrantInfo> _listEntrantData = new List<MS_T_EntrantInfo>();

    protected override List<MS_T_EntrantInfo> LoadTDataList()
    {
        LMSC_TLEntrantsInfo param = DataHelperMultiple.Instance(-999).Find<LMSC_TLEntrantsInfo>();

        if (param == null)
        {
            Debug.LogError("LMSC_TLEntrantsInfo is null");
            return new List<MS_T_EntrantInfo>();
        }

        // The same list instance is cleared and refilled on each load.
        _listEntrantData.Clear();
        for (int i = 0; i < param.infos.Count; i++)
        {
            var item = param.infos[i];
            // Rank follows list order: the first entry becomes rank 1, whatever rank it had
            // before.
            item.wRank = (ushort)(i + 1);
            _listEntrantData.Add(item);
        }

        return _listEntrantData;
    }

    protected override bool IsUniqueItem(MS_T_EntrantInfo __tData)
    {
        // The row is unique when its user number matches the local user's number.
        if(__tData.nUserNo.Equals(GlobalData.g_iMyUserNo))
        {
            return true;
        }
        return false;
    }
}
