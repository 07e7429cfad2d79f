/*
 * Keeps a row of shortcut items, one per open table, each created from the _refShortcut prefab as
 * a child of this object. Each item's _prev/_next links follow the list order, and AddTable and
 * DelTable keep the two in step. Every change to the list ends in RepositionShortcut, which lays
 * the items out left to right and places or hides the add-table button. Game events reach items by
 * matching _iServerID, and wait-list events by matching _wTableNo.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MultiShortcut : MonoBehaviour 
{
	/// <summary>
	/// Display order: AddTable appends at the end, so index 0 is the oldest table still present.
	/// </summary>
	public List<ShortcutItem> _listShortcutItem = new List<ShortcutItem>();
	public GameObject _refShortcut;
	public GameObject _goAddTable;

	#region For Event Process
	/// <summary>
	/// Follows the matched item's _next link, and returns 0 both when the id is absent and when the
	/// item is last.
	/// </summary>
	public int GetNextServerID(int iCurrentSD)
	{
		foreach(ShortcutItem item in _listShortcutItem)
		{
			if(iCurrentSD == item._iServerID)
				return item._next == null ? 0 : item._next._iServerID;
		}
		return 0;
	}
	/// <summary>
	/// Works like GetNextServerID but follows _prev, so the first item yields 0.
	/// </summary>
	public int GetPrevServerID(int iCurrentSD)
	{
		foreach(ShortcutItem item in _listShortcutItem)
		{
			if(iCurrentSD == item._iServerID)
				return item._prev == null ? 0 : item._prev._iServerID;
		}
		return 0;
	}
	/// <summary>
	/// Compares the list positions of the two ids: -1 when the source is left of the destination, 1
	/// when it is right, 0 when they are equal. An id that is not in the list keeps index 0, so
	/// with items [7,9,4] the call (9,5) compares 1 with 0 and returns 1.
	/// </summary>
	public int GetSwitchType(int iSouServerId, int iDesServerId)
	{
		int iSouIndex = 0;
		int iDesIndex = 0;

		int iCurIndex = 0;
		foreach(ShortcutItem item in _listShortcutItem)
		{
			if(item._iServerID == iSouServerId) iSouIndex = iCurIndex;

			if(item._iServerID == iDesServerId) iDesIndex = iCurIndex;

			iCurIndex++;
		}

		if(iSouIndex < iDesIndex) return -1;
		if(iSouIndex > iDesIndex) return 1;
		return 0;
	}
    #endregion

	public void ClearTable()
	{
		// Destroy takes effect only at the end of the frame, so clearing the list here is what
		// stops later lookups from reaching the items.
		foreach (ShortcutItem item in _listShortcutItem)
			Destroy(item.gameObject);
		_listShortcutItem.Clear();
	}

     public void AddTable(int iId, UInt16 wTableNo, byte bSINo)
     {
         Debug.Log("AddTable ID:" + iId + " count:" + _listShortcutItem.Count);

         // Instantiates the prefab under this object, and the item is linked into the chain before
         // InitItem runs.
         ShortcutItem item = NGUITools.AddChild(gameObject, _refShortcut).GetComponent<ShortcutItem>();

         ShortcutItem prev = null;
         if (_listShortcutItem.Count > 0)
         {
             prev = _listShortcutItem[_listShortcutItem.Count - 1];
             // The old tail now points forward to the new item, so the links keep the same order
             // as the list.
             prev._next = item;
         }
         item._prev = prev;
         item._next = null;

         _listShortcutItem.Add(item);

         item.InitItem(iId, wTableNo, bSINo);

         RepositionShortcut();
     }

    public void DelTable(int iId)
    {
        Debug.Log("DelTable ID:" + iId);
        
        foreach (ShortcutItem item in _listShortcutItem)
        {
            if (item._iServerID == iId)
            {
                // Joins the neighbours around the item before it is destroyed. An id that matches
                // nothing changes nothing but still triggers a relayout.
                if (item._prev != null)
                    item._prev._next = item._next;

                if (item._next != null)
                    item._next._prev = item._prev;

                Destroy(item.gameObject);

                // Removing inside the foreach only works because of the break that follows:
                // enumerating a List after it is modified throws.
                _listShortcutItem.Remove(item);

                break;
            }
        }

        RepositionShortcut();
    }

     private void RepositionShortcut()
     {
         // ScrollView가 없어지고 2018.03.22자로 Add Table 자리 4자리로 다시 정렬.
         int iOriginPosX = -880;
         int iNextPosX = 170;
         int iCurCount = 0;

         foreach (ShortcutItem item in _listShortcutItem)
         {
             // Items step 170 units right from -880, so the item at index 2 lands at -540.
             item.gameObject.transform.localPosition = new Vector3(iOriginPosX + iNextPosX * iCurCount, 0, 0);
             iCurCount++;
         }

         // With up to four items, the add button takes the next slot, shifted 13 units left: with
         // three items it sits at -383. From five items on, it is hidden.
         if (iCurCount > 4)
             _goAddTable.SetActive(false);
         else
         {
             _goAddTable.SetActive(true);
             _goAddTable.transform.localPosition = new Vector3(iOriginPosX + iNextPosX * iCurCount - 13, 0, 0);
         }
     }

    #region MS_S_S_ACTIVE_GAMEROOM_RP
    /// <summary>
    /// Each matching item is switched on and every other item off, so an unknown id switches all of
    /// them off.
    /// </summary>
    public void UpdateActiveGameRoom(int iActiveServerId)
    {
        foreach (ShortcutItem item in _listShortcutItem)
        {
            if (item._iServerID == iActiveServerId)
                item.SetViewPoint(true);
            else
                item.SetViewPoint(false);
        }
    }
    #endregion

    public void SetCard(int iId, byte bCardIdx, byte bCard)
    {
        foreach (ShortcutItem item in _listShortcutItem)
        {
            if (item._iServerID == iId)
                item.SetCard(bCardIdx, bCard);
        }
    }

    public void SetChangeCard(int iId, byte bCardIdx)
    {
        foreach (ShortcutItem item in _listShortcutItem)
        {
            if (item._iServerID == iId)
                item.SetChangeCard(bCardIdx);
        }
    }

    public void HideCard(int iId)
    {
        foreach (ShortcutItem item in _listShortcutItem)
        {
            if (item._iServerID == iId)
            {
                item.HideCard();
                item.HideWinner();
            }
        }
    }

    public void SetTimeBank(int iId, byte bTime)
    {
    }

    public void SetTurn(int iId, UInt16 wTurnTime)
    {
    }

    public void SetWinner(int iId, byte bWinType)
    {
        foreach (ShortcutItem item in _listShortcutItem)
        {
            if (item._iServerID == iId)
                item.SetWinner(bWinType);
        }
    }

    #region MS_S_S_USER_WAITLIST_RP
    /// <summary>
    /// Matches on table number rather than server id, and every matching item gets the update.
    /// </summary>
    public void AddWaitUser(ushort wRoomNo, MS_Wait_UserInfo info)
    {
        foreach (ShortcutItem item in _listShortcutItem)
        {
            if (item._wTableNo == wRoomNo)
                item.AddWaitUser(info);
        }
    }

    public void DelWaitUser(ushort wRoomNo, int nUserNo)
    {
        foreach (ShortcutItem item in _listShortcutItem)
        {
            if (item._wTableNo == wRoomNo)
                item.DelWaitUser(nUserNo);
        }
    }

    public void SetWaitRoom(ushort wRoomNo, bool isReservation, byte bWaitTotCnt, MS_Wait_UserInfo [] waitInfo)
    {
        foreach (ShortcutItem item in _listShortcutItem)
        {
            if (item._wTableNo == wRoomNo)
                item.SetWaitInfo(isReservation, bWaitTotCnt, waitInfo);
        }
    }
    #endregion

    public void SetTableState(int iId, UInt32 dwState)
    {
        foreach (ShortcutItem item in _listShortcutItem)
        {
            if (item._iServerID == iId)
                item.SetTableState(dwState);
        }
    }
}
