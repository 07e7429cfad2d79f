/*
 * Singleton store of tournament info lists grouped by a buy-in value, with a lookup by tournament
 * number across all groups.
 */
using System.Collections.Generic;

namespace TicketListData
{
    public class Data : ClassSingleton<Data>
    {
        Dictionary<long, List<MS_M_EnableRegTourInfo>> _dicTournaList = new Dictionary<long, List<MS_M_EnableRegTourInfo>>();

        public void Clear_TournaList()
        {
            this._dicTournaList.Clear();
        }

        /// <summary>
        /// Each call replaces the group's contents instead of adding to them, and reuses the
        /// existing list object for a known buy-in.
        /// </summary>
        public void AddRage_TournaInfo(long lBuyin, List<MS_M_EnableRegTourInfo> list)
        {
            if (false == this._dicTournaList.ContainsKey(lBuyin))
            {
                this._dicTournaList[lBuyin] = new List<MS_M_EnableRegTourInfo>();
            }

            this._dicTournaList[lBuyin].Clear();
            this._dicTournaList[lBuyin].AddRange(list);
        }

        public MS_M_EnableRegTourInfo GetTournaInfo(int iTournaNo)
        {
            MS_M_EnableRegTourInfo re = null;
            // Every group is scanned in full without stopping, so if a number appears more than
            // once, the last match visited is returned. No match gives null.
            foreach (var pair in this._dicTournaList)
            {
                pair.Value.ForEach(delegate(MS_M_EnableRegTourInfo item)
                {
                    if (iTournaNo == item.nTournamentNo)
                    {
                        re = item;
                    }
                });
            }
            return re;
        }

    }
}
