/*
 * Builds the prize-pool list for the active server's tournament. It clears the existing rows,
 * instantiates one row from the first ChildPrefabSystem prefab per prize entry, gives ticket rows
 * the tournament's ticket name, then resets the scroll view and grid layout. It runs again on
 * every lobby reply.
 */
using UnityEngine;
using System.Collections.Generic;

public class TournamentDetailInfoScrollView_PrizePool : MonoBehaviour
{
    //초기 생성
    public void CreateScrollViewItems()
    {
        List<FPF_PrizeTable> listPrize = ClassSingleton<TournamentController>.Instance.Data.GetPrizeList(GameManager.Instance.ActiveServerID);

        if (listPrize == null)
        {
            Debug.LogError("[Debug:Tester]listPrize is null.");
            return;
        }

        // Only the first prefab model is used; its parent transform holds the rows.
        ChildPrefabSystem.ChildPrefabModel cpsModel = this.GetComponent<ChildPrefabSystem>().listChildPrefabModel[0];

        if (cpsModel.trsParent.childCount > 0)
        {
            // The old rows are removed first, so repeated calls do not duplicate them.
            NGUITools.DestroyChildren(cpsModel.trsParent);
        }

        var tournaInfo = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByServerID(GameManager.Instance.ActiveServerID);
        
        for (int i = 0; i < listPrize.Count; i++)
        {
            TournamentDetailInfoScrollItem_PrizePool item = Instantiate(cpsModel.refPrefab).GetComponent<TournamentDetailInfoScrollItem_PrizePool>();

            // A prefab without the row component stops the loop, so no further rows are created.
            if (item == null)
            {
                Debug.Log("[Debug:Tester] is wrong. TournamentDetailInfoScrollView_PrizePool::CreateScrollViewItems");
                break;
            }

            // Rows are named by index so the grid can keep them in list order.
            item.gameObject.name = i.ToString();
            item.transform.SetParent(cpsModel.trsParent);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;            

            if (listPrize[i].bPrizeType == (byte)Define.eTournament_Prize_Type.ePRIZE_KIND_TICKET)
            {
                // When the tournament info is missing, ticket rows keep an empty ticket name.
                if (tournaInfo != null)
                {
                    item.SetTicketName(tournaInfo.wszTicketName);
                }
            }
            item.SetItem(listPrize[i]);
        }

        // The layout is reset only when at least one row was expected.
        if (listPrize.Count > 0)
        {
            UIScrollView scroll = this.GetComponent<UIScrollView>();
            UIGrid grid = cpsModel.trsParent.GetComponent<UIGrid>();

            scroll.ResetPosition();
            grid.Reposition();
        }
    }
}
