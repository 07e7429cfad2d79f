/*
 * Fills one shared scroll-list wrapper with one of three kinds of lobby rows: regular and arena
 * tables, sit-and-go options or tournaments. Each Set method stores its data in its own list,
 * installs the matching refresh callback on the wrapper and then spawns that many row objects, so
 * the most recent Set call decides what every later refresh draws. The wrapper calls the refresh
 * callback with a row object and an index into the stored list, and the spawn callback hides each
 * new row's children.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChanelList_Controller : MonoBehaviour  {

    List<TableOption> list_Chanel;
    List<TournamentInfo> list_Tournament;
    List<Client_QuarevanOption> list_SitAndGo;
    public SuperScrollListWrapper wrapper;
    public GameObject ref_ListItem;




    public void SetList(List<TableOption> __tableOption)
    {
        list_Chanel = new List<TableOption>();

        // With the monthly arena on, an arena table is kept only if it matches the arena info
        // popped from the packet store, and every non-arena table is kept; otherwise the caller's
        // list object itself is used, not a copy.
        if (LobbyManager.Instance.isMonthlyArenaActive)
        {
            var previous = DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>().PopPacket_ArenaInfoData();
            foreach (var arena in __tableOption)
            {
                if (MonthlyArena.DEF.IsArena(arena.bSINo))
                {
                    if (previous.bSINo.Equals(arena.bSINo) && previous.wTableOptionNo.Equals(arena.wTableOptionNo))
                    {
                        list_Chanel.Add(arena);
                    }
                }
                else
                {
                    list_Chanel.Add(arena);
                }
            }
        }
        else
        {
            list_Chanel = __tableOption;
        }

        int count = list_Chanel.Count;

        wrapper.SetRefreshCallback(
            new SuperScrollListWrapper.OnItemRefresh(OnItemRefresh)
            );

        wrapper.SpawnNewList(ref_ListItem, count, 0f, false, (List<Transform> trList) =>
        {
            for (int i = 0; i < trList.Count; i++)
            {
                NGUITools.SetActiveChildren(trList[i].gameObject, false);
            }
        });
    }

    public void Update_SitAndGoList()
    {
        // Redraws every spawned row through whichever callback was installed last, without
        // respawning.
        wrapper.RefreshAllItems();
    }

    public static Client_QuarevanOption OptionToClient(MS_QuarevanOption p1)
    {
        return (Client_QuarevanOption)(object)p1;
    }


    public void SetSitAndGoList(List<MS_QuarevanOption> __SitAndGoList)
    {
        list_SitAndGo = new List<Client_QuarevanOption>();
        __SitAndGoList.ForEach( x => {
            list_SitAndGo.Add(new Client_QuarevanOption(x));
        } );

        wrapper.SetRefreshCallback(new SuperScrollListWrapper.OnItemRefresh(OnSitAndGoItemRefresh));

        wrapper.SpawnNewList(ref_ListItem, __SitAndGoList.Count, 0f, false, (List<Transform> trList) =>
        {
            for (int i = 0; i < trList.Count; i++)
            {
                NGUITools.SetActiveChildren(trList[i].gameObject, false);
            }
        });
    }
    

    public void SetTournamentList(List<TournamentInfo> __tournamentList)
    {
        if (list_Tournament == null)
            list_Tournament = new List<TournamentInfo>();
        else
            list_Tournament.Clear();

        list_Tournament = new List<TournamentInfo>(__tournamentList);

        wrapper.SetRefreshCallback(
            new SuperScrollListWrapper.OnItemRefresh(OnTournamentItemRefresh)
            );

        wrapper.SpawnNewList(ref_ListItem, __tournamentList.Count, 0f, false, (List<Transform> trList) =>
        {
            for (int i = 0; i < trList.Count; i++)
            {
                NGUITools.SetActiveChildren(trList[i].gameObject, false);
            }
        });
    }




    void OnItemRefresh(GameObject go, int index)
    {
        Item_Chanel item = go.GetComponent<Item_Chanel>();
        
        // ordinalIndex is the count of non-arena entries and is the same for every row: with 5
        // entries of which 1 is an arena, each row gets 4.
        int plusCount = 0;

        for (int i = 0; i < list_Chanel.Count; i++)
        {
            if (MonthlyArena.DEF.IsArena(list_Chanel[i].bSINo))
                plusCount++;
        }

        int ordinalIndex = list_Chanel.Count - plusCount;

        item.SetItem(list_Chanel[index], ordinalIndex);
    }

    void OnSitAndGoItemRefresh(GameObject go, int index)
    {
        item_SitAndGo chanel = go.GetComponent<item_SitAndGo>();
        
        // The second argument is true only for the option whose number equals the sit-and-go
        // option currently in play.
        chanel.SetItem(list_SitAndGo[index], list_SitAndGo[index].wQuarevanOptionNo == DataHelper.Instance().Find<SitAndGoList>().wInplayQuarevanOptionNo);

        int iTotalTicketCnt = 0;

        // Sums the ticket counts of every lobby ticket whose register money matches this row's,
        // read after SetItem has run: tickets (1000, 2), (1000, 1) and (5000, 4) give 3 for a 1000
        // row.
        LobbyManager.Instance._listTicket.ForEach( item => {
            
            if( item.n64RegisterMoney == chanel.n64RegisterMoney )
            {
                iTotalTicketCnt += item.nTicketCnt;
            }
        });

        chanel.SetUserPossibleTicket(iTotalTicketCnt);
    }

    void OnTournamentItemRefresh(GameObject go, int index)
    {
        Item_Tournament tournament = go.GetComponent<Item_Tournament>();

        tournament.SetItem(list_Tournament[index]);
    }


}
