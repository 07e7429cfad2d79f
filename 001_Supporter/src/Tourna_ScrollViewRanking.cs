/*
 * Supplies memory-game ranking rows to a generic scroll view base class. The rows are built from
 * the last stored ranking response, and the local player's row is flagged.
 */
using System.Collections.Generic;

public class Tourna_ScrollViewRanking : ADUI_Wrapper_ScrollView<itemTourna_BreakRanking, MS_MemoryRakingInfo>
{
    private List<MS_MemoryRakingInfo> _listEntrantData = new List<MS_MemoryRakingInfo>();

    /// <summary>
    /// Returns an empty list when no response is stored. Otherwise each entry's wRank is set to its
    /// position plus one, so the first received entry is rank 1. Sorting by those unique ranks
    /// keeps the received order.
    /// </summary>
    protected override List<MS_MemoryRakingInfo> LoadTDataList()
    {
        MPSC_MemoryRankingRes mPSC_MemoryRankingRes = DataHelperMultiple.Instance(-999).Find<MPSC_MemoryRankingRes>();
        if (mPSC_MemoryRankingRes == null)
        {
            UnityEngine.Debug.Log("MS_MemoryRakingInfo is null");
            return new List<MS_MemoryRakingInfo>();
        }
        // The same list instance is cleared and refilled on each call, and that instance is what
        // gets returned.
        _listEntrantData.Clear();
        for (int i = 0; i < mPSC_MemoryRankingRes.infos.Count; i++)
        {
            MS_MemoryRakingInfo item = mPSC_MemoryRankingRes.infos[i];
            item.wRank = (ushort)(i + 1);
            _listEntrantData.Add(item);
            UnityEngine.Debug.Log($"Tourna_ScrollViewRanking [{i}], wRank:{mPSC_MemoryRankingRes.infos[i].wRank} dwGamePoint:{mPSC_MemoryRankingRes.infos[i].dwGamePoint}");
        }
        _listEntrantData.Sort(delegate (MS_MemoryRakingInfo s, MS_MemoryRakingInfo d)
        {
            if (s.wRank.Equals(d.wRank))
            {
                s.dwGamePoint.CompareTo(d.dwGamePoint);
            }
            return s.wRank.CompareTo(d.wRank);
        });
        return _listEntrantData;
    }

    private void LogPrint()
    {
        _listEntrantData.ForEach(delegate (MS_MemoryRakingInfo item)
        {
            UnityEngine.Debug.Log("Tourna_ScrollViewRanking name:" + item.osNickName + " Rank:" + item.wRank + " Point:" + item.dwGamePoint);
        });
    }

    /// <summary>
    /// True for the entry whose osNickName equals GlobalData.g_strNickName.
    /// </summary>
    protected override bool IsUniqueItem(MS_MemoryRakingInfo __tData)
    {
        if (__tData.osNickName == GlobalData.g_strNickName)
        {
            return true;
        }
        return false;
    }
}
