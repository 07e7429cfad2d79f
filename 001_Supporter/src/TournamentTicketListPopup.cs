/*
 * Shows the player's tournament tickets in a scrolling grid. Enabling the popup raises a static
 * flag and asks the server for the ticket list. SetScrollList rebuilds the grid from
 * LobbyManager's ticket list, cloning the template row for each ticket that is still valid.
 * ClosePopup clears the static connection field before the base close runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TournamentTicketListPopup : PopupBase, IPopupOption_CloseOnCurtainClick {
//Inspector
    public UIScrollView tournaTicketListView;
    public UIGrid tournaTicketGrid;
    public itemTicket _refTournaTicketItem;
    public UILabel lblNo;

    //Other
    public static bool isTicketListCall = false;
    public static object conn_TicketPop = null;
    #region Other Method
    protected override void OnEnable()
    {
        base.OnEnable();
        // Static, so it is shared by every instance; it is set before the request goes out and is
        // not cleared in this class.
        isTicketListCall = true;
        SendPacketManager.Send_LMCS_UserTicketListReq();
    }

    public override void ClosePopup()
    {
        conn_TicketPop = null;
        base.ClosePopup();
    }

    public void SetScrollList()
    {
        #region TournamentList
        List<MS_TicketInfo> TournaData = LobbyManager.Instance._listTicket;

        // Old rows are destroyed first so that calling this again does not stack duplicate rows.
        if (tournaTicketGrid.transform.childCount > 0)
            NGUITools.DestroyChildren(tournaTicketGrid.transform);
    
        for (int i = 0; i < TournaData.Count; i++)
        {
            // 기간이 유효하지 않으면 리스트에 보이지 않게 한다.
            DateTime date = new DateTime(1970, 1, 1, 9, 0, 0);
            // tRemainTime is added as seconds to the 1970-01-01 09:00 base, so 86400 gives
            // 1970-01-02 09:00; the result is compared with local DateTime.Now.
            date = date.AddSeconds(TournaData[i].tRemainTime);
            TimeSpan _interval = date.Subtract(DateTime.Now);

            // 1. 무조건 표시해야 할 때 (시간 0)
            // 2. 유효 시간 지나지 않았을 때 (0보다 기간이 큰 경우)
            if ((TournaData[i].tRemainTime <= 0) || _interval.TotalDays >= 0)
            {

                // A row is made when tRemainTime is zero or negative, or when the computed date is
                // not yet past (TotalDays >= 0).
                GameObject _goData = UnityEngine.Object.Instantiate (_refTournaTicketItem.gameObject);
                _goData.transform.SetParent (tournaTicketGrid.transform);
                _goData.transform.localScale = Vector3.one;
                _goData.transform.position = Vector3.zero;
                // DontRequireReceiver means a clone without a SetInfo method raises no error.
                _goData.SendMessage ("SetInfo", TournaData [i], SendMessageOptions.DontRequireReceiver);
            }
        }
        // Reposition lays out the new children, and ResetPosition scrolls the view back to its
        // start.
        tournaTicketGrid.Reposition ();
        tournaTicketListView.ResetPosition ();

        // This checks the raw list count, so the label stays hidden when every entry was filtered
        // out.
        if(TournaData.Count == 0)
            lblNo.gameObject.SetActive(true);
        else
            lblNo.gameObject.SetActive(false);

        #endregion TournamentList
    }

    #endregion Other Method
}
