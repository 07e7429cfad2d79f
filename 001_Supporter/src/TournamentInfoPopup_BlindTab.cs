/*
 * Fills the blind tab with one row per blind level from the cached blind data of the tournament,
 * inserting break rows between levels. Old rows are destroyed first, each row is cloned from
 * ref_Blind, and the grid and scroll view are reset once all rows exist.
 */
using UnityEngine;

//목록에서 참가 버튼 눌렀을 때.
public class TournamentInfoPopup_BlindTab : MonoBehaviour
{
    public UIScrollView scr_Blind;
    public UIGrid grid_Blind;
    public itemGoldTournaBlind ref_Blind;

    /// <summary>
    /// Rebuilds the blind list; a break row follows every bLevelForBreakTime levels, and a zero
    /// there means no break rows.
    /// </summary>
    public void SetBlind(LMSC_TMLobbyInfoRes info)
    {
        NGUITools.DestroyChildren(grid_Blind.transform);

        // Every level row shows the same level-up time from the packet as its minute column.
        uint value = info.t_semi_info.bLevelUpTime;
        // Shared by level and break rows so the row striping alternates across both kinds.
        int index = 0;
        int _level = 0;

        MS_T_BlindInfo blind = DataHelper.Instance().Find<TournaBlindData>().FindBlind(info.t_tour_info.nTournamentNo);

        for (int i = 0; i < blind.bLevelCount; i++)
        {
            _level = i + 1;
            Debug.Log("LMSC_TLBlindOption iLv:" + _level + " BigBlind:" + blind.dwBigBlind[i]);
            itemGoldTournaBlind _obj = Instantiate(ref_Blind) as itemGoldTournaBlind;
            _obj.transform.SetParent(grid_Blind.transform, false);

            // The small blind is half the big blind and the ante a tenth, e.g. big blind 200 gives
            // "100/200" with ante "20".
            string _lbl_blind = string.Format("{0:N0}/{1:N0}", blind.dwBigBlind[i] / 2, blind.dwBigBlind[i]);

            string _lbl_ante = string.Format("{0:N0}", blind.dwBigBlind[i] / 10);

            _obj.SetBlindInfo(_level, _lbl_blind, _lbl_ante, value, index++);

            //쉬는시간.
            if (info.t_semi_info.bLevelForBreakTime != 0 && _level % info.t_semi_info.bLevelForBreakTime == 0)
            {
                itemGoldTournaBlind _break = Instantiate(ref_Blind) as itemGoldTournaBlind;
                _break.transform.SetParent(grid_Blind.transform, false);
                // Level 0 marks a break row; its minute column shows the break time instead of the
                // level-up time.
                _break.SetBlindInfo(0, StringPack.GetString("STRING_SECOND_CURRENCY_TOURNAMENT49"), "", info.t_semi_info.bBreakTime, index++);
            }


        }

        scr_Blind.ResetPosition();
        grid_Blind.Reposition();
    }
}
