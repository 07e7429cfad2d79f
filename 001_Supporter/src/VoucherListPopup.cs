/*
 * Lists the user's tickets that have a nonzero bGold field. Enabling the popup clears the list and
 * requests the ticket list; OnTicketListRes then filters the lobby manager's cached tickets and
 * rebuilds the scroll grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class VoucherListPopup : PopupBase, IPopupOption_CloseOnCurtainClick
{
    public GameObject _refItem;
    public UIScrollView _scrView;
    public UIGrid _grid;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Cleared on each opening so filtered tickets from an earlier response are not added
        // twice.
        _listVoucherList.Clear();
        SendPacketManager.Send_LMCS_UserTicketListReq();
    }

    public override void ClosePopup()
    {
        base.ClosePopup();


    }

    /// <summary>
    /// Expects LobbyManager's ticket list to be filled when called, after the request from
    /// OnEnable.
    /// </summary>
    public void OnTicketListRes()
    {
        List<MS_TicketInfo> Ticketlist = LobbyManager.Instance._listTicket;

        for(int i = 0;i< Ticketlist.Count; i++)
        {
            if(Ticketlist[i].bGold != 0)
                _listVoucherList.Add(Ticketlist[i]);
        }

        SetScrollList(_listVoucherList);
    }



    private List<MS_TicketInfo> _listVoucherList = new List<MS_TicketInfo>();
    public void SetScrollList(List<MS_TicketInfo> list)
    {
        if (_grid.transform.childCount > 0)
        {
            NGUITools.DestroyChildren(_grid.transform);
        }

        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = Instantiate(_refItem.gameObject);
            obj.transform.SetParent(_grid.transform);
            // SetParent here keeps the world transform, so the scale is reset to one after
            // reparenting.
            obj.transform.localScale = Vector3.one;
            obj.transform.position = Vector3.zero;
            
            obj.GetComponent<itemVoucher>().SetItem(list[i]);
        }

        _grid.Reposition();
        _scrView.ResetPosition();
    }
}
