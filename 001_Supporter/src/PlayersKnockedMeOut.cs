/*
 * Shows a scrolling list of tournament result users that a caller passes in. SetKnockedMeOut keeps
 * the list and rebuilds the view. The wrapper spawns one item per entry from the reference prefab
 * and calls OnItemRefresh with each item's index, which fills that item from the kept list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayersKnockedMeOut : MonoBehaviour
{
    #region inspector
    public SuperScrollListWrapper _listwrapper;
    public GameObject _ref_TournamentResultUserScrollItem;
    #endregion
    private List<sTournaResultUser> listKnockedOut;
    public void SetKnockedMeOut(List<sTournaResultUser> __listKnockedOut)
    {
        Debug.Log("[Debug:Tester]SetKnockedMeOut: " + __listKnockedOut.Count);
        // The list is kept rather than copied, because OnItemRefresh reads it by index after this
        // method returns.
        listKnockedOut = __listKnockedOut;
        SetScrollView();
    }
    public void SetScrollView()
    {
           _listwrapper.gameObject.SetActive(true);
            _listwrapper.SetRefreshCallback(OnItemRefresh);
            // The item count is fixed here from the current list size, so entries added to the
            // list later get no item until SetScrollView runs again.
            _listwrapper.SpawnNewList(_ref_TournamentResultUserScrollItem, listKnockedOut.Count, 0, false, (List<Transform> trList) =>
            {
                Debug.Log("dev : GetList" + trList.Count);
            });
            _listwrapper.RefreshAllItems();    
    }
    private void OnItemRefresh(GameObject go, int index)
    {
        TournamentResultUserScrollItem item = go.GetComponent<TournamentResultUserScrollItem>();
        // The index comes from the wrapper and is expected to lie between 0 and the list count
        // minus one.
        item.SetItem(listKnockedOut[index]);
    }
}
