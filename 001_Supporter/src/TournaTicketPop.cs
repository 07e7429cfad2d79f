/*
 * Ticket popup. When enabled, it asks the lobby server for the user's ticket list and the ticket
 * making list. SetScrollList binds LobbyManager.Instance._listTicket to the draggable list and
 * sends SetInfo to each row. OnClickHide plays the button sound and deactivates the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class TournaTicketPop : MonoBehaviour
{
    public UILabel _lblTicketCnt;
    public UIDraggablePanel2 _list;
    
    void Start ()
    {
	}

    void OnEnable()
    {
        SendPacketManager.Send_LMCS_UserTicketListReq();
        SendPacketManager.Send_LMCS_TicketMakingListReq2();
    }

    public void OnClickHide()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        gameObject.SetActive(false);
    }

    public void SetScrollList() 
    {
        List<MS_TicketInfo> listItem = LobbyManager.Instance._listTicket;
        
        int nTotTicketCnt = 0;

        _list.Init(listItem.Count,
        delegate(UIListItem item, int index) {
            Debug.Log("TournaTickInfo nTicketNo:" + listItem[index].nTicketNo + " tRemainTime:" + listItem[index].tRemainTime + " nTicketCnt:" + listItem[index].nTicketCnt + " bEnableChanging:" + listItem[index].bEnableChanging + " wszTicketName:" + listItem[index].wszTicketName);

            item.Target.SendMessage("SetInfo", listItem[index], SendMessageOptions.DontRequireReceiver);
            // The delegate adds each bound row's nTicketCnt to nTotTicketCnt, the value written to
            // _lblTicketCnt below.
            nTotTicketCnt += listItem[index].nTicketCnt;
        });

        _lblTicketCnt.text = nTotTicketCnt.ToString();
    }
}
